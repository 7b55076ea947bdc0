/*
 * Menu command that merges tables in the active notes editor, enabled only when that editor
 * reports that a merge is possible.
 */
using System.Collections.Generic;
using WelreLio.Commands;
using WelreLio.Notes;
namespace WelreLio.Desktop.NotesCommands
{
    [MenuCommand("NotesTable.MergeTables")]
    public class MergeTablesCommand : NotesCommand
    {
        public override bool IsEnabled(MenuItem item) {
            // CanMergeTables also fills two lists through out parameters, but only its boolean
            // result is used here.
            List<int> AllSelected, AllTableIDs; return NotesPanel.ActiveEditor.CanMergeTables(out AllSelected, out AllTableIDs);
        }
        public override bool IsVisible(MenuItem item) {
            // The command is hidden whenever it is disabled or the notes panel is not editable.
            return IsEnabled(item) && NotesPanel.IsEditable;
        }
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            arg.NotesEditor.MergeTables();
        }
    }
}
