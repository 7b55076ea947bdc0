/*
 * Menu command that first shows the assistant in the property browser, not for its first target,
 * and then opens it in the external browser.
 */
using WelreLio.CoreUi;
using WelreLio.Core;
using WelreLio.Core.NotificationCommands;

namespace WelreLio.Commands.Notes
{
    [Command("Notes.OpenInBrowser")]
    public class OpenInBrowser : PropertyBrowserCommand
    {
        public override void Run(TextAssistant parent)
        {
            parent.OpenInPropertyBrowser(forFirstTarget: false);
            parent.OpenInExternalBrowser();
        }
    }
}
