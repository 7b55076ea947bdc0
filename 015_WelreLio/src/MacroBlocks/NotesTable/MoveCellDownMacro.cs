/*
 * Moves the selected table cell or cells down one row, or moves focus elsewhere in a specific
 * column case. CanApply works out the selection's cell range against the table at the selection
 * start and checks whether the caret sits on the table's last position. Execute repeats the range
 * lookup on the active editor host and then picks between AttemptToMoveFocus and MoveCellDown on
 * the invocation's editor.
 */
namespace WelreLio.MacroBlocks.NotesTable
{
  [Macro("NotesTable.MoveCellDown")]
  public class MoveCellDownMacro : NotesTableMacro
  {
    public override bool CanApply(MacroContext context)
    {
      if (!base.CanApply(context))
        return false;
      Ixlerio.Tables.TextTable table = NoteEditorHost.Active.FindTableAt(NoteEditorHost.Active.View.Selection.Start);
      int startColumn;
      int startRow;
      int endColumn;
      int endRow;
      NoteEditorHost.Active.GetCellRange(NoteEditorHost.Active.View.Selection, NoteEditorHost.Active.View.Anchor, out startColumn, out startRow, out endColumn, out endRow);
      // A row below must exist, and endRow must not be -1; with RowCount 4, an endRow of 2 passes
      // (3 < 4) and an endRow of 3 fails.
      bool canMoveWithinTable = table != null && endRow + 1 < table.RowCount && endRow != -1;
      int position = NoteEditorHost.Active.View.Selection.Start;
      // The position is treated as the table end when it is inside a table and the next position
      // is not.
      bool atTableEnd = NoteEditorHost.Active.Document.IsInTable(position) && !NoteEditorHost.Active.Document.IsInTable(position + 1);
      // The non-short-circuit | evaluates both sides, so the macro applies when the caret is in a
      // table away from its end, or when a lower row exists.
      return (CaretInTable && !atTableEnd) | canMoveWithinTable;
    }

    public override string DisplayName
    {
      get
      {
        return base.DisplayName + Unscramble("nZT%!!1", "@\u008BwèË/Õ");
      }
    }

    public override void Execute(MacroInvocation invocation, bool addStateInfo)
    {
      Ixlerio.Tables.TextTable table = NoteEditorHost.Active.FindTableAt(NoteEditorHost.Active.View.Selection.Start);
      int startColumn;
      int startRow;
      int endColumn;
      int endRow;
      NoteEditorHost.Active.GetCellRange(NoteEditorHost.Active.View.Selection, NoteEditorHost.Active.View.Anchor, out startColumn, out startRow, out endColumn, out endRow);
      // For a selection within one row, the focus branch is taken when endColumn equals
      // ColumnCount - 2; with 5 columns, an endColumn of 3 moves focus and any other column moves
      // the cell down.
      if (startRow == endRow && endColumn == table.ColumnCount - 2)
        invocation.Editor.AttemptToMoveFocus(invocation.Editor.View.Selection);
      else
        invocation.Editor.MoveCellDown(invocation.Editor.View.Selection);
    }

    private static string Unscramble(string text, string key)
    {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
      return new string(charArray);
    }

    public MoveCellDownMacro()
    {
    }
  }
}
