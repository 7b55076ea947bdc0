/*
 * Flips the word-count display on the execution owner, and stays enabled only while note settings
 * report word count as available, whatever the visual mode.
 */
using WelreLio.Actions;
using WelreLio.Desktop;
namespace WelreLio.Desktop.ActionDeclarations
{
    [Id("Notes.ToggleShowWordCount")]
    public class ActionDeclarationNotesToggleShowWordCount : GenericActionDeclaration
    {
        public override void Run(ActionArgument argument)
        {
            argument.ExecutionOwner.ToggleShowWordCount();
        }
        public override bool IsEnabled(VisualMode visualMode)
        {
            return AppHost.NoteSettings.IsWordCountAvailable;
        }
    }
}
