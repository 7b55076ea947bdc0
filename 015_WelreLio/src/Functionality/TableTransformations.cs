/*
 * Defines table actions that set column, row and table-wide text justification, select the
 * interior rows, split or merge tables, and toggle the table action bar. The column and row
 * actions share one pattern. When an owner action is attached, they append a suffix to their text,
 * always report themselves available, and take their visibility from the owner's
 * RightClickSelectsTable flag. Column variants are shown when that flag is true and row variants
 * when it is false, so only one group appears at a time. Each justify action finds its target from
 * the table caret, unless a test run under an owner supplies the owner's ActiveValue instead.
 */
using System;
using Ixlerio;
using Xwt;
using HorizontalPosition = Ixlerio.HorizontalPosition;

namespace WelreLio.Functionality;

[Action("NotesTable.JustifyColumnCenter")]
public class JustifyColumnCenterAction : ActionInstance
{
    /// <summary>
    /// Without an owner the base text is used unchanged; with one, a decoded suffix is appended.
    /// </summary>
    public override string Text
    {
        get
        {
            if (_ownerAction == null)
                return base.Text;
            return base.Text + LazyString("KyyzLBT", "");
        }
    }

    /// <summary>
    /// The tooltip always gets a suffix, whether or not an owner is attached.
    /// </summary>
    public override string Tooltip => base.Tooltip + LazyString(@"Vm×q 8 £0£Ñü", "d]ñ\u001F »\u000E");

    public override bool IsVisible(ActionContext context)
    {
        // Column variants are shown only when RightClickSelectsTable is true, the opposite of the
        // row variants.
        if (_ownerAction != null)
            return _ownerAction.RightClickSelectsTable;
        return base.IsVisible(context);
    }

    public override bool IsAvailable(ActionContext context)
    {
        // Under an owner, availability is left to the owner; standalone, it also needs a specific
        // table selection.
        if (_ownerAction != null)
            return true;
        return base.IsAvailable(context) && IsSpecificTableSelection;
    }

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // The caret position picks which column is justified.
        var action = actionContext.Table.Selection.Caret;
        // Both conditions are needed: a test run with no owner still uses the caret.
        if (test && _ownerAction != null)
            action = _ownerAction.ActiveValue;
        actionContext.Table.SetColumnJustifications(action, HorizontalPosition.Center);
    }

    /// <summary>
    /// Same seed-and-XOR routine as in the theme module, kept private to this class.
    /// </summary>
    private static string LazyString(string x, string k)
    {
        var chark = (char)(k[0] + k[1] + k[2] + k[3]);
        var buffer = x.ToCharArray();
        for (var i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ ((chark + (i * 7)) % 255));
        }
        return new string(buffer);
    }
}

[Action("NotesTable.JustifyColumnRight")]
public class JustifyColumnRightAction : ActionInstance
{
    public override string Text
    {
        get
        {
            if (_ownerAction == null)
                return base.Text;
            // Same owner-only suffix rule as the center column action.
            return base.Text + LazyString("^JDUQQ!", "¿If¬û½");
        }
    }

    public override string Tooltip => base.Tooltip + LazyString("1\u0013ïìæøú", "");

    public override bool IsVisible(ActionContext context)
    {
        if (_ownerAction != null)
            return _ownerAction.RightClickSelectsTable;
        return base.IsVisible(context);
    }

    public override bool IsAvailable(ActionContext context)
    {
        // Identical availability rule to the other justify actions.
        if (_ownerAction != null)
            return true;
        return base.IsAvailable(context) && IsSpecificTableSelection;
    }

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // The caret gives the target column unless the owner's ActiveValue replaces it in a test
        // run.
        var action = actionContext.Table.Selection.Caret;
        if (test && _ownerAction != null)
            action = _ownerAction.ActiveValue;
        actionContext.Table.SetColumnJustifications(action, HorizontalPosition.Right);
    }

    /// <summary>
    /// Private copy of the shared seed-and-XOR string routine.
    /// </summary>
    private static string LazyString(string x, string k)
    {
        var chark = (char)(k[0] + k[1] + k[2] + k[3]);
        var buffer = x.ToCharArray();
        for (var i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ ((chark + (i * 7)) % 255));
        }
        return new string(buffer);
    }
}

[Action("NotesTable.JustifyRowLeft")]
public class JustifyRowLeftAction : ActionInstance
{
    public override string Text
    {
        get
        {
            if (_ownerAction == null)
                return base.Text;
            return base.Text + LazyString("¸kgt~pB", "");
        }
    }

    public override string Tooltip => base.Tooltip + LazyString("²\u009E\u0090bdz|", "Úæ\r\"");

    public override bool IsVisible(ActionContext context)
    {
        // Row variants are shown only when the owner does not select the whole table on right
        // click.
        if (_ownerAction != null)
            return !_ownerAction.RightClickSelectsTable;
        return base.IsVisible(context);
    }

    public override bool IsAvailable(ActionContext context)
    {
        if (_ownerAction != null)
            return true;
        return base.IsAvailable(context) && IsSpecificTableSelection;
    }

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // The caret position here picks the row whose justification is changed.
        var action = actionContext.Table.Selection.Caret;
        if (test && _ownerAction != null)
            action = _ownerAction.ActiveValue;
        // Row justification uses SetRowJustifications rather than the column setter.
        actionContext.Table.SetRowJustifications(action, HorizontalPosition.Left);
    }

    /// <summary>
    /// Same string routine, private to this class.
    /// </summary>
    private static string LazyString(string x, string k)
    {
        var chark = (char)(k[0] + k[1] + k[2] + k[3]);
        var buffer = x.ToCharArray();
        for (var i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ ((chark + (i * 7)) % 255));
        }
        return new string(buffer);
    }
}

[Action("NotesTable.JustifyRowCenter")]
public class JustifyRowCenterAction : ActionInstance
{
    public override string Text
    {
        get
        {
            if (_ownerAction == null)
                return base.Text;
            return base.Text + LazyString("Éû÷ÄÎÀÒ", "\u008Fð§cyp½À<Õ¸öÊ\u001EÁ");
        }
    }

    public override string Tooltip => base.Tooltip + LazyString(@"QK<¶»DÍÇ×\u0098[³§{CvuÝ,ÙJ", "\u0011U®P¡á^");

    public override bool IsVisible(ActionContext context)
    {
        // Negated flag, matching the other row actions.
        if (_ownerAction != null)
            return !_ownerAction.RightClickSelectsTable;
        return base.IsVisible(context);
    }

    public override bool IsAvailable(ActionContext context)
    {
        if (_ownerAction != null)
            return true;
        return base.IsAvailable(context) && IsSpecificTableSelection;
    }

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // The owner's ActiveValue overrides the caret only when test is true.
        var action = actionContext.Table.Selection.Caret;
        if (test && _ownerAction != null)
            action = _ownerAction.ActiveValue;
        actionContext.Table.SetRowJustifications(action, HorizontalPosition.Center);
    }

    /// <summary>
    /// Private copy of the shared string routine.
    /// </summary>
    private static string LazyString(string x, string k)
    {
        var chark = (char)(k[0] + k[1] + k[2] + k[3]);
        var buffer = x.ToCharArray();
        for (var i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ ((chark + (i * 7)) % 255));
        }
        return new string(buffer);
    }
}

[Action("NotesTable.JustifyRowRight")]
public class JustifyRowRightAction : ActionInstance
{
    public override string Text
    {
        get
        {
            if (_ownerAction == null)
                return base.Text;
            return base.Text + LazyString("PpNCG[[", ".åâ\u001Bl%");
        }
    }

    public override string Tooltip => base.Tooltip + LazyString("wU-.868", "\u00A0j\u0086£Z°ð0\u000Bäó\u000B´");

    public override bool IsVisible(ActionContext context)
    {
        // Visible under an owner only when RightClickSelectsTable is false.
        if (_ownerAction != null)
            return !_ownerAction.RightClickSelectsTable;
        return base.IsVisible(context);
    }

    public override bool IsAvailable(ActionContext context)
    {
        if (_ownerAction != null)
            return true;
        return base.IsAvailable(context) && IsSpecificTableSelection;
    }

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        var action = actionContext.Table.Selection.Caret;
        if (test && _ownerAction != null)
            action = _ownerAction.ActiveValue;
        // Right justification for the row found from the caret or the owner value.
        actionContext.Table.SetRowJustifications(action, HorizontalPosition.Right);
    }

    /// <summary>
    /// Private copy of the shared string routine.
    /// </summary>
    private static string LazyString(string x, string k)
    {
        var chark = (char)(k[0] + k[1] + k[2] + k[3]);
        var buffer = x.ToCharArray();
        for (var i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ ((chark + (i * 7)) % 255));
        }
        return new string(buffer);
    }
}

/// <summary>
/// Table-wide actions override neither visibility nor availability, so both come from
/// ActionInstance.
/// </summary>
[Action("NotesTable.JustifyTableLeft")]
public class JustifyTableLeftAction : ActionInstance
{
    public override string Tooltip => base.Tooltip + LazyString("ØÈÆËßÓ£", "@é'Iäé<àä\u009BK");

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // Sets the default justification for the whole table holding the caret; the test flag is
        // ignored.
        actionContext.Table.SetDefaultTableJustifications(actionContext.Table.Selection.Caret, HorizontalPosition.Left);
    }

    /// <summary>
    /// Private copy of the shared string routine.
    /// </summary>
    private static string LazyString(string x, string k)
    {
        var chark = (char)(k[0] + k[1] + k[2] + k[3]);
        var buffer = x.ToCharArray();
        for (var i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ ((chark + (i * 7)) % 255));
        }
        return new string(buffer);
    }
}

[Action("NotesTable.JustifyTableCenter")]
public class JustifyTableCenterAction : ActionInstance
{
    public override string Tooltip => base.Tooltip + LazyString("ÓññÂÄÚÜ", "a\u00A0EJ3Æt»\u0006/");

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // Same table-wide call as the left variant, with Center.
        actionContext.Table.SetDefaultTableJustifications(actionContext.Table.Selection.Caret, HorizontalPosition.Center);
    }

    private static string LazyString(string x, string k)
    {
        var chark = (char)(k[0] + k[1] + k[2] + k[3]);
        var buffer = x.ToCharArray();
        for (var i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ ((chark + (i * 7)) % 255));
        }
        return new string(buffer);
    }
}

[Action("NotesTable.JustifyTableRight")]
public class JustifyTableRightAction : ActionInstance
{
    public override string Tooltip => base.Tooltip + LazyString("m_S \"<>", "8ô?Âíç\u0096y&\u0085z");

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // Same table-wide call, with Right; test is not read.
        actionContext.Table.SetDefaultTableJustifications(actionContext.Table.Selection.Caret, HorizontalPosition.Right);
    }

    /// <summary>
    /// Private copy of the shared string routine.
    /// </summary>
    private static string LazyString(string x, string k)
    {
        var chark = (char)(k[0] + k[1] + k[2] + k[3]);
        var buffer = x.ToCharArray();
        for (var i = 0; i < buffer.Length; i++)
        {
            buffer[i] = (char)(buffer[i] ^ ((chark + (i * 7)) % 255));
        }
        return new string(buffer);
    }
}

[Action("NotesTable.SelectAllInTable")]
public class SelectAllInTableAction : ActionInstance
{
    public override bool IsVisible(ActionContext context)
    {
        // Needs a current table selection, a caret inside the table, and a specific table
        // selection; the null check comes first so the later members are safe to read.
        return CurrentTableSel != null && CurrentTableSel.IsCaretInTable && IsSpecificTableSelection;
    }

    public override bool IsAvailable(ActionContext context)
    {
        // Availability mirrors visibility exactly.
        return IsVisible(context);
    }

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // The outer range is found from the container that holds the caret, not from the current
        // selection bounds.
        var actualRange = PopoverModule.ActiveTableSelection.GetOuterSelectionFromInnerContainer(PopoverModule.ActiveTableSelection.Selection.Caret.Container);
        // Starts at row 1, column 0, so the first row is skipped. In a 5-row, 3-column range the
        // selection covers rows 1 to 3 and columns 0 to 2.
        var spStart = actualRange.GetCellRange(1, 0).Start;
        // Ends at the second-to-last row in the last column, so the final row is skipped as well.
        var spEnd = actualRange.GetCellRange(actualRange.RowCount - 2, actualRange.ColumnCount - 1).End;
        PopoverModule.ActiveTableSelection.SetSelection(spStart, spEnd, true);
    }
}

[Action("NotesTable.SplitTable")]
public class SplitTableAction : ActionInstance
{
    public override bool IsAvailable(ActionContext context)
    {
        return base.IsAvailable(context) && IsSpecificTableSelection;
    }

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // Splits by inserting a note between rows at the caret position.
        actionContext.Table.InsertNoteBetweenRows(actionContext.Table.Selection.Caret);
    }
}

[Action("NotesTable.MergeTables")]
public class MergeTablesAction : ActionInstance
{
    public override bool IsVisible(ActionContext context)
    {
        // Both out values of CanMerge are discarded; only the yes/no answer decides visibility.
        return (PopoverModule.ActiveTableSelection.CanMerge(out _, out _));
    }

    public override bool IsAvailable(ActionContext context)
    {
        // Availability needs visibility plus CanMergeExtended, so the action can be shown but
        // disabled.
        return (IsVisible(context) && PopoverModule.CanMergeExtended);
    }

    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // Merges the current table with its neighbours.
        actionContext.Table.MergeWithNeighbours();
    }
}

[Action("NotesTable.ToggleTableToolbar")]
public class ShowToolbarAction : ActionInstance
{
    public override void Execute(ActionExecutionContext actionContext, bool test)
    {
        // Each run flips the stored setting, so two runs restore the original state.
        actionContext.Settings.IsShowingTableActionBar = !actionContext.Settings.IsShowingTableActionBar;
    }
}
