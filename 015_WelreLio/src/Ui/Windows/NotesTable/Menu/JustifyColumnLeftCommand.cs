/*
 * Adds a command that left-aligns a single table column in the note editor. If a context cell is
 * set, the command appears only for column cells and is always enabled; otherwise the base class
 * and IsInTable decide. Execute picks the context cell's position or the selection start and hands
 * it to the editor's JustifyColumn.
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

[ExportIxlerioCommand("NotesTable.JustifyColumnLeft")]
public class JustifyColumnLeftCommand : NotesTableCommand {
    public override string Title {
        get {
            if (ContextCell == null) {
                return base.Title;
            }
            else {
                return base.Title + Decode("ãÁÁÒÔª¬", "9w®B«");
            }
        }
    }
    
    public override string Tooltip {
        get {
            return base.Tooltip + Decode("", "Y\u008C¡D\u0098_æT");
        }
    }

    public override bool IsVisible(CommandContext context) {
        if (ContextCell != null) {
            return ContextCell.IsColumn;
        }
        else {
            return base.IsVisible(context);
        }
    }
    
    public override bool IsEnabled(CommandContext context) {
        // Operator precedence reads this as ContextCell != null || (base enabled && IsInTable), so
        // a context cell alone enables the command.
        return ContextCell != null || base.IsEnabled(context) && IsInTable;
    }

    public override void Execute(CommandTarget target, bool fromContextMenu) {
        var position = target.Editor.Selection.Start;
        // The context cell's position replaces the selection start only for context-menu calls;
        // other calls keep the selection start even while a context cell is set.
        if (fromContextMenu && ContextCell != null) {
            position = ContextCell.Position;
        }
        target.Editor.JustifyColumn(position, Ixlerio.ColumnAlignment.Left);
    }
    
    private static string Decode(string text, string key) {
        // The mask for index i is (sum of the key's first four chars, wrapped to a char, plus 7*i)
        // % 255, XORed onto that char; with a sum of 100, index 0 uses 100 and index 1 uses 107.
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        var array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++) {
            array[i] = (char)(array[i] ^ (num + i * 7) % 255);
        }

        return new(array);
    }
}
