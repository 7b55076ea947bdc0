/*
 * Lets the user pick a theme for the table at the cursor and writes it as a style code on the
 * table's first line. Execute refreshes the table, shows TableThemeDialog, and looks for an
 * existing style code on that line with TableStyleParser.Find. A chosen theme then replaces the
 * found code, or is appended to the line end when none exists. A default choice is written only
 * when a code already exists.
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

[ExportIxlerioCommand("NotesTable.TableTheme")]
public class TableThemeCommand : NotesTableCommand {
    public override bool IsEnabled(CommandContext context) {
        // The command is enabled unconditionally, without consulting the base class.
        return true;
    }

    public override string Tooltip {
        get {
            return base.Tooltip + Decode("|,\"73\u000F\u000F", "");
        }
    }

    public override void Execute(CommandTarget target, bool fromContextMenu) {
        var table = NoteEditors.Active.GetTableAt(NoteEditors.Active.Selection.Start.Line);
        // The table is refreshed before the dialog opens and before StartLine is read for the
        // style lookup.
        table.Refresh();
        TableTheme theme = TableThemeDialog.Show(out bool isDefault);
        // Find reports where the existing code starts and how long it is; with codeStart 10 and
        // codeLength 6, the replaced span is (StartLine, 10) to (StartLine, 16).
        TableStyleCode existingCode = TableStyleParser.Find(NoteEditors.Active.Document.GetLineText(table.StartLine), out int codeStart, out int codeLength);
        TextPosition codeStartPosition = new(table.StartLine, codeStart);
        TextPosition codeEndPosition = new(table.StartLine, codeStart + codeLength);
        // A null theme leaves the document unchanged and skips invalidation.
        if (theme != null) {
            TableStyleCode code;
            bool changed;
            // For a default theme, an existing code is overwritten with the theme's output, and a
            // line without a code is left as it is; both paths return before the shared Invalidate
            // below.
            if (isDefault) {
                if (existingCode != null) {
                    code = new();
                    theme.WriteTo(code, true);
                    NoteEditors.Active.ReplaceText(code.ToString(), codeStartPosition, codeEndPosition, out changed, false);
                    NoteEditors.Active.Invalidate();
                    return;
                }
                return;
            }
            code = new();
            theme.WriteTo(code, true);
            // A non-default theme always produces new code, which either replaces the found span
            // or is appended after the last character of the start line.
            if (existingCode != null) {
                NoteEditors.Active.ReplaceText(code.ToString(), codeStartPosition, codeEndPosition, out changed, false);
            }
            else {
                // The line's length serves as the column, which places the insertion point just
                // past its end.
                TextPosition lineEndPosition = new(table.StartLine, NoteEditors.Active.Document.GetLineText(table.StartLine).Length);
                NoteEditors.Active.Document.Insert(lineEndPosition, code.ToString(), NoteEditors.Active.Selection, out changed, out bool ignoredBool, false);
            }

            NoteEditors.Active.Invalidate();
        }
    }
    
    private static string Decode(string text, string key) {
        // The mask is (sum of the key's first four chars + 7*i) % 255, XORed onto each char.
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        var array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++) {
            array[i] = (char)(array[i] ^ (num + i * 7) % 255);
        }

        return new(array);
    }
}
