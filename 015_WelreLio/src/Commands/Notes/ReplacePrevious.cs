/*
 * Menu command that calls the text buffer's RedoReplacing with undo set to false.
 */
using WelreLio.CoreUi;

namespace WelreLio.Commands.Notes
{
    [Command("Notes.ReplacePrevious")]
    public class ReplacePrevious : TextAssistantCommandBase
    {
        public override void Run(TextAssistant parent)
        {
            parent.textBuffer.RedoReplacing(undo: false);
        }
    }
}
