/*
 * Table commands, each registered under a command string, share one abstract base that decides
 * when they apply and routes execution. The base's invoke override turns the invocation arguments
 * into a flag saying whether a table handle triggered the call, then calls ExecuteOnTable. Most
 * subclasses take the caret's selection start, or the active handle's position when that flag is
 * set and a handle exists, and pass it to one editor operation. The context checks read the
 * selection through a shared static entry point, while execution uses the editor passed in. When a
 * handle is present, several checks consult the handle instead of the selection.
 */
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

/// <summary>
/// Subclasses supply ExecuteOnTable and may override the two context checks; the helpers below all
/// read state through the shared static entry point, not through an instance field.
/// </summary>
public abstract class NotesTableCommandBase : __xxxx_xxxx_x___x_xxxxxx
{
    /// <summary>
    /// fromTableHandle is true only when the invoking argument matches the single enum value tested
    /// in the invoke override; implementations still need to null-check ActiveTableHandle, because
    /// the flag does not guarantee a handle.
    /// </summary>
    public abstract void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle);

    /// <summary>
    /// Because of the null-conditional access, this is null whenever the intermediate object is
    /// null, not only when no handle is set.
    /// </summary>
    internal __x_xx_xx_x_x__x_xxx_x ActiveTableHandle => _x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__?._x__x__xx__x_xxxxxx_x_;

    /// <summary>
    /// A position counts as first when the position predicate holds there but not one step earlier;
    /// for example, if it is false at 4 and true at 5, IsFirstRow(5) is true and IsFirstRow(6) is
    /// false.
    /// </summary>
    internal bool IsFirstRow(int position)
    {
        return _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx._____xx____x______x__x_x(position) && !_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx._____xx____x______x__x_x(position - 1);
    }

    /// <summary>
    /// The lookup result goes to a static helper with false as its second argument, and the
    /// sequence becomes a List so callers can use Count and index into it.
    /// </summary>
    internal List<int> GetTableColumnPositions(int position)
    {
        return _xxxxx_x___xx___xx_____x._xx_xx__xx_xx_____x_x(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx.____x_xx_x____xxx__xxxx_(position), false).ToList();
    }

    /// <summary>
    /// Passes both ends of the current selection, so the result depends on the whole range and not
    /// only on the caret.
    /// </summary>
    internal bool IsSelectionInTable => _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx._x__xx_x_x_xx__xx_xx__x(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x);

    protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx args)
    {
        // Any other value of this argument member is treated as a normal invocation and gives
        // false.
        var fromTableHandle = args.__xxx____xx_x_xx___x_x_ == _x___xx__x_x__x_x__x_x_x.______xx_x_xxxx_xxx_x_;
        ExecuteOnTable(_x_xxxxx___xx_xxx_xx_, fromTableHandle);
    }

    /// <summary>
    /// Accepts the anchor value itself or either neighbour; for example, with the predicate false
    /// at 7 and true at 8, a value of 7 counts as just before the table and returns true.
    /// </summary>
    public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        var column = _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____;

        var isInTable = _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx._____xx____x______x__x_x(column);
        var isBeforeTable = !isInTable && _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx._____xx____x______x__x_x(column + 1);
        var isAfterTable = !isInTable && _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx._____xx____x______x__x_x(column - 1);

        return isInTable || isAfterTable || isBeforeTable;
    }

    /// <summary>
    /// Stricter than the neighbour test above: the base check must pass and the predicate must hold
    /// at the anchor value itself.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context) => base.__x_xxx_____xx__xx_xx(context) && _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx._____xx____x______x__x_x(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____);

    protected NotesTableCommandBase() { }
}

[NotesCommand("NotesTable.InsertColumn")]
public class InsertColumnCommand : NotesTableCommandBase
{
    /// <summary>
    /// The handle position is used only when both conditions hold; if the handle has gone, the
    /// caret position is used even for a handle-triggered call.
    /// </summary>
    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var position = editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        if (fromTableHandle && ActiveTableHandle != null)
        {
            position = ActiveTableHandle.__xxx__x____x____xxxx__;
        }

        editor._xxx___x_x____x____x_xx_.___xxx_xxxxx__x__xx_(position);
    }
}

[NotesCommand("NotesTable.DeleteColumn")]
public class DeleteColumnCommand : NotesTableCommandBase
{
    /// <summary>
    /// &amp;&amp; binds tighter than ||, so an active handle enables the command on its own and
    /// skips the base check entirely.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context) => 
        ActiveTableHandle != null ||
        base.__x_xxx_____xx__xx_xx(context) && IsSelectionInTable;

    /// <summary>
    /// With a handle, the handle's flag is returned directly; the row commands return its negation,
    /// so for any handle exactly one of the two groups passes this check.
    /// </summary>
    public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (ActiveTableHandle != null)
        {
            return ActiveTableHandle.__x_xx____xx__xx____x__;
        }

        return base._x_x__x__xxx_x___x_x__x(context);
    }

    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var position = editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        if (fromTableHandle && ActiveTableHandle != null)
        {
            position = ActiveTableHandle.__xxx__x____x____xxxx__;
        }

        editor._xxx___x_x____x____x_xx_.__xx_x__x_____x_______x_(position);
    }
}

[NotesCommand("NotesTable.DuplicateColumn")]
public class DuplicateColumnCommand : NotesTableCommandBase
{
    /// <summary>
    /// Same rule as DeleteColumnCommand: an active handle is enough, otherwise the base check and a
    /// selection inside the table are both needed.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context) =>
        ActiveTableHandle != null ||
        base.__x_xxx_____xx__xx_xx(context) && IsSelectionInTable;

    /// <summary>
    /// Returns the handle's flag, matching the other column commands.
    /// </summary>
    public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (ActiveTableHandle != null)
        {
            return ActiveTableHandle.__x_xx____xx__xx____x__;
        }
        return base._x_x__x__xxx_x___x_x__x(context);
    }

    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var position = editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        if (fromTableHandle && ActiveTableHandle != null)
        {
            position = ActiveTableHandle.__xxx__x____x____xxxx__;
        }

        editor._xxx___x_x____x____x_xx_.__xx_x_xx_x_x_x____xx_(position);
    }
}

[NotesCommand("NotesTable.DuplicateColumnOrRow")]
public class DuplicateColumnOrRowCommand : NotesTableCommandBase
{
    /// <summary>
    /// The base check runs first so the table and range lookups happen only when it passes.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (!base.__x_xxx_____xx__xx_xx(context))
        {
            return false;
        }

        var table = _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___._x_xx_x___x_____x__x__xx(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____);

        int startRow, startColumn, endRow, endColumn;
        // The four out values give the selection's rectangular range in row and column indices.
        _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___._xx___x_xx_xxxx__xxxx_x(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x, out startRow, out startColumn, out endRow, out endColumn);

        // A whole row spans columns 0 to the column count minus 1; a whole column spans rows 1 to
        // the row count minus 2, leaving out the first and last rows. For example, with a row
        // count of 5, a single column selected from row 1 to row 3 qualifies, but one from row 0
        // to row 4 does not.
        return startRow == endRow && startColumn == 0 && endColumn == table._x_xx___x___x___xxx_x__x - 1 ||
            startColumn == endColumn && startRow == 1 && endRow == table._x_________xxx_xxxxx_xxx - 2;
    }

    /// <summary>
    /// The handle flag is ignored here and the caret is always used; both tests repeat the check
    /// above, so the two must be changed together.
    /// </summary>
    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var table = _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___._x_xx_x___x_____x__x__xx(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____);

        int startRow, startColumn, endRow, endColumn;
        _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___._xx___x_xx_xxxx__xxxx_x(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x, out startRow, out startColumn, out endRow, out endColumn);

        var isWholeRow = startRow == endRow && startColumn == 0 && endColumn == table._x_xx___x___x___xxx_x__x - 1;
        var isWholeColumn = startColumn == endColumn && startRow == 1 && endRow == table._x_________xxx_xxxxx_xxx - 2;

        // The early return means the column case is tested only for selections that are not whole
        // rows; if neither test holds, nothing is done.
        if (isWholeRow)
        {
            editor._xxx___x_x____x____x_xx_.__xx_x_xx_x_x_x____xx_(editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_);
            return;
        }

        if (isWholeColumn)
        {
            editor._xxx___x_x____x____x_xx_.__xxx___xxxxxx_xxx_xx__x(editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_);
        }
    }
}

[NotesCommand("NotesTable.InsertRow")]
public class InsertRowCommand : NotesTableCommandBase
{
    /// <summary>
    /// Enabled when the selection lies in the table or sits just after it; for example, with the
    /// predicate false at row value 10 and true at 9, an anchor at 10 counts as after the table.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (!base.__x_xxx_____xx__xx_xx(context))
        {
            return false;
        }

        var row = _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____;
        var isAfterTable = !_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx._____xx____x______x__x_x(row) && _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_x_x_x_x_xxx__xxx_xx._____xx____x______x__x_x(row - 1);

        return IsSelectionInTable || isAfterTable;
    }

    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var position = editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        if (fromTableHandle && ActiveTableHandle != null)
        {
            position = ActiveTableHandle.__xxx__x____x____xxxx__;
        }

        editor._xxx___x_x____x____x_xx_._xxx________xxx_x__x_xxx(position);
    }
}

[NotesCommand("NotesTable.DeleteRow")]
public class DeleteRowCommand : NotesTableCommandBase
{
    /// <summary>
    /// An active handle alone enables the command; otherwise the base check and a selection inside
    /// the table are both required.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context) =>
        ActiveTableHandle != null ||
        base.__x_xxx_____xx__xx_xx(context) && IsSelectionInTable;

    /// <summary>
    /// Negates the handle flag that the column commands return as is.
    /// </summary>
    public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (ActiveTableHandle != null)
        {
            return !ActiveTableHandle.__x_xx____xx__xx____x__;
        }
        return base._x_x__x__xxx_x___x_x__x(context);
    }

    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var position = editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        if (fromTableHandle && ActiveTableHandle != null)
        {
            position = ActiveTableHandle.__xxx__x____x____xxxx__;
        }

        editor._xxx___x_x____x____x_xx_.____x_xx____x_xxx__x_(position);
    }
}

[NotesCommand("NotesTable.DuplicateRow")]
public class DuplicateRowCommand : NotesTableCommandBase
{
    /// <summary>
    /// Same enabling rule as the other delete and duplicate commands.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context) =>
        ActiveTableHandle != null ||
        base.__x_xxx_____xx__xx_xx(context) && IsSelectionInTable;

    /// <summary>
    /// Uses the negated handle flag, like the other row commands.
    /// </summary>
    public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (ActiveTableHandle != null)
        {
            return !ActiveTableHandle.__x_xx____xx__xx____x__;
        }
        return base._x_x__x__xxx_x___x_x__x(context);
    }

    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var position = editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        if (fromTableHandle && ActiveTableHandle != null)
        {
            position = ActiveTableHandle.__xxx__x____x____xxxx__;
        }

        editor._xxx___x_x____x____x_xx_.__xxx___xxxxxx_xxx_xx__x(position);
    }
}

[NotesCommand("NotesTable.MoveColumnLeft")]
public class MoveColumnLeftCommand : NotesTableCommandBase
{
    /// <summary>
    /// With a handle, only the handle's value is compared and the base check is skipped; for
    /// example, a value of 2 allows the move and 1 does not.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (ActiveTableHandle != null)
        {
            return ActiveTableHandle._xx___xx___xx____xxx__xx.__xx___xxx___xxx___xx > 1;
        }

        if (!base.__x_xxx_____xx__xx_xx(context))
        {
            return false;
        }

        var columnPositions = GetTableColumnPositions(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____);

        // This guard keeps the index 2 read below in range.
        if (columnPositions.Count < 3)
        {
            return false;
        }

        var thirdColumn = columnPositions[2];
        // The selection must start at or beyond the third entry; with positions 0, 4, 9 and
        // onwards, a start of 9 or more is allowed.
        return IsSelectionInTable && _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____ >= thirdColumn;
    }

    public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (ActiveTableHandle != null)
        {
            return ActiveTableHandle.__x_xx____xx__xx____x__;
        }
        return base._x_x__x__xxx_x___x_x__x(context);
    }

    /// <summary>
    /// The decoded suffix is appended only while a handle is active; the next property always
    /// appends it.
    /// </summary>
    public override string _x__x__xx_____xx_x__ => ActiveTableHandle == null ? base._x__x__xx_____xx_x__ : base._x__x__xx_____xx_x__ + Decode("©\u009B\u0097eaaq", "[6ãvlå6\u001CÃK\u0017ñ");
    public override string _xx_xxx__x_xxx__xxx_xxxx => base._xx_xxx__x_xxx__xxx_xxxx + Decode("©\u009B\u0097eaaq", "[6ãvlå6\u001CÃK\u0017ñ");

    /// <summary>
    /// The first four key characters are summed into one char, and each value character i is XORed
    /// with (sum + 7i) % 255, since % binds tighter than ^. Applying it twice with the same key
    /// gives back the input, and the key needs at least four characters.
    /// </summary>
    private static string Decode(string value, string key) { var hash = (char)(key [0] + key[1] + key [2] + key [3]); var chars = value.ToCharArray(); for (var i = 0; i < chars.Length; i ++) chars [i] = (char) (chars [i] ^ (hash + i * 7) % 255); return new string (chars); }

    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var position = editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        if (fromTableHandle && ActiveTableHandle != null)
        {
            position = ActiveTableHandle.__xxx__x____x____xxxx__;
        }

        editor._xxx___x_x____x____x_xx_.__xx_xxxxx_xx_x_x_x_xxx_(position);
    }
}

[NotesCommand("NotesTable.MoveColumnRight")]
public class MoveColumnRightCommand : NotesTableCommandBase
{
    /// <summary>
    /// Unlike the left move, the base check comes first here even when a handle is present.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (!base.__x_xxx_____xx__xx_xx(context))
        {
            return false;
        }

        List<int> columnPositions;
        if (ActiveTableHandle != null)
        {
            // Column positions come from the handle's own position, not from the caret.
            columnPositions = GetTableColumnPositions(ActiveTableHandle.__xxx__x____x____xxxx__.__xx__xxx___x__x_x_____);

            // No count guard is needed in this branch because nothing is indexed; for example,
            // with 6 positions the handle value must be below 3.
            return ActiveTableHandle._xx___xx___xx____xxx__xx.__xx___xxx___xxx___xx < columnPositions.Count - 3;
        }

        columnPositions = GetTableColumnPositions(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____);

        // Keeps the Count - 3 index below from going negative.
        if (columnPositions.Count < 3)
        {
            return false;
        }

        // For positions 0, 4, 9, 14 and 20 the count is 5, entry 2 is 9, and the last movable
        // start is 8.
        var lastMovablePosition = columnPositions[columnPositions.Count - 3] - 1;

        return IsSelectionInTable && _x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____ <= lastMovablePosition;
    }

    public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (ActiveTableHandle != null)
        {
            return ActiveTableHandle.__x_xx____xx__xx____x__;
        }
        return base._x_x__x__xxx_x___x_x__x(context);
    }

    /// <summary>
    /// As with the left move, the display suffix depends on whether a handle is active, while the
    /// next property appends its suffix unconditionally.
    /// </summary>
    public override string _x__x__xx_____xx_x__ => ActiveTableHandle == null ? base._x__x__xx_____xx_x__ : base._x__x__xx_____xx_x__ + Decode("5\u0017ëèúôÆ", "¡\u0005gi\u0019Aû");
    public override string _xx_xxx__x_xxx__xxx_xxxx => base._xx_xxx__x_xxx__xxx_xxxx + Decode(")\u001B\u0017äîàò", ")\u001B\u0017äîàò");

    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var position = editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        if (fromTableHandle && ActiveTableHandle != null)
        {
            position = ActiveTableHandle.__xxx__x____x____xxxx__;
        }

        editor._xxx___x_x____x____x_xx_._xxxx___xxx___x______x_x(position);
    }

    /// <summary>
    /// Same algorithm as MoveColumnLeftCommand.Decode, kept private to each class.
    /// </summary>
    private static string Decode(string value, string key) { var hash = (char)(key[0] + key[1] + key[2] + key[3]); var chars = value.ToCharArray(); for (var i = 0; i < chars.Length; i ++) chars [i] = (char) (chars [i] ^ (hash + i * 7) % 255); return new string (chars); }
}

[NotesCommand("NotesTable.MoveRowUp")]
public class MoveRowUpCommand : NotesTableCommandBase
{
    /// <summary>
    /// With a handle, only its position is checked and the base check is skipped; without one, all
    /// three conditions must hold.
    /// </summary>
    public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (ActiveTableHandle != null)
        {
            return !IsFirstRow(ActiveTableHandle.__xxx__x____x____xxxx__.__xx__xxx___x__x_x_____);
        }

        return base.__x_xxx_____xx__xx_xx(context) && IsSelectionInTable && !IsFirstRow(_x_x_x__xx__xxx___x_xx__._xxx_x_x_xxx__x___x___.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____);
    }

    /// <summary>
    /// Negated handle flag, consistent with the other row commands.
    /// </summary>
    public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
    {
        if (ActiveTableHandle != null)
        {
            return !ActiveTableHandle.__x_xx____xx__xx____x__;
        }
        return base._x_x__x__xxx_x___x_x__x(context);
    }

    public override string _x__x__xx_____xx_x__ => ActiveTableHandle == null ? base._x__x__xx_____xx_x__ : base._x__x__xx_____xx_x__ + Decode("ÇåýþÈÆÈ", "");
    public override string _xx_xxx__x_xxx__xxx_xxxx => base._xx_xxx__x_xxx__xxx_xxxx + Decode("ÇåýþÈÆÈ", "\\-Ø#z");

    /// <summary>
    /// Position choice follows the same fallback rule as every other command here.
    /// </summary>
    public override void ExecuteOnTable(_x_xxx__x_x_xx_x____x__x editor, bool fromTableHandle)
    {
        var position = editor._xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_;
        if (fromTableHandle && ActiveTableHandle != null)
        {
            position = ActiveTableHandle.__xxx__x____x____xxxx__;
        }

        editor._xxx___x_x____x____x_xx_.__xxx_xxxxx_x_x_xx_x___(position);
    }

    /// <summary>
    /// Same XOR routine as in the two column-move classes.
    /// </summary>
    private static string Decode(string value, string key) { var hash = (char)(key[0] + key[1] + key[2] + key[3]); var chars = value.ToCharArray(); for (var i = 0; i < chars.Length; i ++) chars [i] = (char) (chars [i] ^ (hash + i * 7) % 255); return new string (chars); }
}
