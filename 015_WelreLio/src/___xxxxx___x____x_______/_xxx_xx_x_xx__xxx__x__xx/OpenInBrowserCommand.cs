using WelreLio.Processors.Search;
using WelreLio.Search;
using WelreLio.Services;
using WelreLio.Tasks;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
    /// <summary>
    /// Implements a command for opening notes in a browser.
    /// </summary>
    [_xx_x__xx_____x_xx_x_xxx("Notes.OpenInBrowser")]
    public class OpenInBrowserCommand : WelreLio.CoreUi.PropertyBrowserCommand
    {
        public override void Run(WelreLio.CoreUi.TextAssistant document)
        {
            document.OpenInPropertyBrowser(false);
            document.OpenInExternalBrowser();
        }
    }
}
