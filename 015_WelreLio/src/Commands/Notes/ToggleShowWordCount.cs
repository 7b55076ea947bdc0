/*
 * Menu command that toggles the word count display through the text buffer.
 */
using WelreLio.CoreUi;

namespace WelreLio.Commands.Notes
{
    [Command("Notes.ToggleShowWordCount")]
    public class ToggleShowWordCount : TextAssistantCommandBase
    {
        public override void Run(TextAssistant parent)
        {
            parent.textBuffer.ToggleShowWordCount();
        }

        public override bool IsChecked(MenuWindow window)
        {
            // The check mark is read from the preferences, not from the buffer.
            return AssemblyState.Preferences.ShowWordCount;
        }
    }
}
