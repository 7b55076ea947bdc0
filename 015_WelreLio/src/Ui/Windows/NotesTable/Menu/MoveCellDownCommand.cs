/*
 * Moves the selected table cell, or the whole row, one row down in the active note editor.
 * IsEnabled and Execute each read the table at the selection's start line and the selected cell
 * range from GetSelectedCells. IsEnabled allows the move when the cursor is in a table above its
 * last line, or when a row exists below the selection. Execute chooses between a row move and a
 * cell move based on the selection's shape.
 */
using Ixlerio.Text;
using Ixlerio.Tables;
using WelreLio.Basic.Protos.Generated.DTOs;
using WelreLio.Basic.Services.UI.Components;
using WelreLio.Common.Services.PageFactory;
using WelreLio.Services.Api;
using WelreLio.Sys;
using WelreLio.UI.Components;
using WelreLio.UI.Components.Dialogs;

namespace WelreLio.UI.Windows.NotesTable.Menus;

[ExportIxlerioCommand("NotesTable.MoveCellDown")]
public class MoveCellDownCommand : NotesTableCommand {
    public override bool IsEnabled(CommandContext context) {
        if (!base.IsEnabled(context)) {
            return false;
        }

        var table = NoteEditors.Active.GetTableAt(NoteEditors.Active.Selection.Start.Line);
        NoteEditors.Active.GetSelectedCells(NoteEditors.Active.Selection.Start, NoteEditors.Active.Selection.End, out var startColumn, out var startRow, out var endColumn, out var endRow);
        // A row must exist below the last selected row, and endRow must not be -1; with RowCount
        // 5, endRow 3 passes (4 < 5) but endRow 4 fails.
        bool canMoveDown = table != null && (endRow + 1 < table.RowCount && endRow != -1);
        int line = NoteEditors.Active.Selection.Start.Line;
        // A line counts as the last row when it is a table line and the line after it is not.
        bool isLastRow = NoteEditors.Active.Document.IsTableLine(line) && !NoteEditors.Active.Document.IsTableLine(line + 1);
        // The non-short-circuit | evaluates both sides before combining them.
        return (IsInTable && !isLastRow) | canMoveDown;
    }

    public override string Tooltip {
        get {
            return base.Tooltip + Decode("æÂÜÝ©©©", "ºøC\u00AD%Ö\u0088Ò8µ");
        }
    }
    
    private static string Decode(string text, string key) {
        // The mask is (sum of the key's first four chars + 7*i) % 255, XORed onto each char in
        // turn.
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        var array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++) {
            array[i] = (char)(array[i] ^ (num + i * 7) % 255);
        }

        return new(array);
    }

    public override void Execute(CommandTarget target, bool fromContextMenu) {
        var table = NoteEditors.Active.GetTableAt(NoteEditors.Active.Selection.Start.Line);
        NoteEditors.Active.GetSelectedCells(NoteEditors.Active.Selection.Start, NoteEditors.Active.Selection.End, out var startColumn, out var startRow, out var endColumn, out var endRow);
        // A one-row selection that ends at column ColumnCount - 2 moves the whole row; for
        // example, with ColumnCount 6 and endColumn 4 on a single row, MoveRowDown runs. Any other
        // selection moves only the cell.
        if (startRow == endRow && endColumn == table.ColumnCount - 2) {
            target.Editor.MoveRowDown(target.Editor.Selection.Start);
        }
        else {
            target.Editor.MoveCellDown(target.Editor.Selection.Start);
        }
    }
}
