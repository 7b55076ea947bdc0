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
    public class OpenInBrowserCommand : ___xx_x_x____________xx
    {
        public override void ___x_xx_x_xx_x_x_x_x_(____x_xx__xx____x__xxxx_ document)
        {
            document.___x____xx___x_x_xx__xx_(false);
            document._xx_x_x_________x_x__xx_();
        }
    }
}
