using WelreLio._xxx__xxxxx___x___x_x___x.__xx_x___x__x__x____xx;
using WelreLio.____x___xxxxx_x_xx_xxxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [WelreLio.Command("Notes.OpenInBrowser")]
    public class OpenInBrowser : WelreLio.CoreUi.PropertyBrowserCommand
    {
        public override void Run(WelreLio.CoreUi.TextAssistant editor)
        {
            editor.OpenInPropertyBrowser(false);
            editor.OpenInExternalBrowser();
        }
    }
}
