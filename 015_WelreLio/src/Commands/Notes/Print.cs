/*
 * Menu command that passes printing to the TextAssistant's Print method.
 */
using WelreLio.CoreUi;

namespace WelreLio.Commands.Notes
{
    [Command("Notes.Print")]
    public class Print : TextAssistantCommandBase
    {
        public override void Run(TextAssistant parent)
        {
            parent.Print();
        }
    }
}
