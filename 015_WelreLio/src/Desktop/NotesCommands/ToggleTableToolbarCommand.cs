/*
 * Menu command that flips the ShowTableToolbar notes option, so each run reverses the previous
 * one.
 */
using WelreLio.Commands;
using WelreLio.Notes;
namespace WelreLio.Desktop.NotesCommands
{
    [MenuCommand("NotesTable.ToggleTableToolbar")]
    public class ToggleTableToolbarCommand : NotesCommand
    {
        public override void Execute(ItemMenuArg arg, bool singleOnly) {
            arg.NotesOptions.ShowTableToolbar = !arg.NotesOptions.ShowTableToolbar;
        }
    }
}
