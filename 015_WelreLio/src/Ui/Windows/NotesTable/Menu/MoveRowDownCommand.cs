/*
 * Moves the table row at the cursor, or at a context-menu cell, one row down in the active note
 * editor. When a context cell is set, the command shows only for non-column cells and is enabled
 * when the line below that cell is a table line. Without a context cell, it needs the cursor in a
 * table and not on its last line. Title and tooltip append a decoded suffix to the base text.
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

[ExportIxlerioCommand("NotesTable.MoveRowDown")]
public class MoveRowDownCommand : NotesTableCommand {
    public override bool IsEnabled(CommandContext context) {
        if (!base.IsEnabled(context)) {
            return false;
        }

        if (ContextCell != null) {
            // Only the line directly below the context cell is checked; the base check above must
            // already have passed.
            return NoteEditors.Active.Document.IsTableLine(ContextCell.Position.Line + 1);
        }
        else {
            var line = NoteEditors.Active.Selection.Start.Line;
            // The last row is a table line whose next line is not a table line, so there is
            // nothing to swap it with.
            var isLastRow = NoteEditors.Active.Document.IsTableLine(line) && !NoteEditors.Active.Document.IsTableLine(line + 1);
            return IsInTable && !isLastRow;
        }
    }
    
    public override bool IsVisible(CommandContext context) {
        if (ContextCell != null) {
            // This is the reverse of the column commands: row moves are hidden for column context
            // cells.
            return !ContextCell.IsColumn;
        }
        else {
            return base.IsVisible(context);
        }
    }
    
    public override string Title {
        get {
            if (ContextCell == null) {
                return base.Title;
            }
            else {
                return base.Title + Decode("M\u007Fs@B\\^", "TÁ/ÉyÜ¶h\u0084\u0019¼G\u008A");
            }
        }
    }
    
    public override string Tooltip {
        get {
            return base.Tooltip + Decode("ÊæøùÍÅÕ", "[óÏiJ\nê£½\u0091\u000C\u0090>f");
        }
    }
    
    public override void Execute(CommandTarget target, bool fromContextMenu) {
        var position = target.Editor.Selection.Start;
        // The context cell's position is used only for context-menu calls; other calls act on the
        // selection start.
        if (fromContextMenu && ContextCell != null) {
            position = ContextCell.Position;
        }
        target.Editor.MoveRowDown(position);
    }
    
    private static string Decode(string text, string key) {
        // Each char is XORed with (sum of the key's first four chars + 7*i) % 255.
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        var array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++) {
            array[i] = (char)(array[i] ^ (num + i * 7) % 255);
        }

        return new(array);
    }
}
