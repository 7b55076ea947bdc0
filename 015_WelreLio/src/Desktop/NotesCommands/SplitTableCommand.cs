/*
 * Menu command that splits the editor's table at the selection start; it is shown only when base
 * visibility holds and the notes area has focus, and its enablement comes from the base class.
 */
using WelreLio.Commands;
using WelreLio.Notes;
namespace WelreLio.Desktop.NotesCommands
{
    [MenuCommand("NotesTable.SplitTable")]
    public class SplitTableCommand : NotesCommand
    {
        public override bool IsVisible(MenuItem item) {
            return base.IsVisible(item) && IsNotesFocused;
        }
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            arg.NotesEditor.SplitTable(arg.NotesEditor.Selection.Start);
        }
    }
}
