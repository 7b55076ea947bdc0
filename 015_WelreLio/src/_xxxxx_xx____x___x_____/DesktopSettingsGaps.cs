// Gap: the kinds the desktop settings (__x_xxxxxx__x__xx____x_.cs, Messenger in the readable Desktop/Initializers.cs) store and
// default to, declared nowhere under any name; only the members it names (the first named is the first value, the default).
// Its window bounds type (CoreFx.System.Drawing._xx_xx__x_xxx_xx_____x_x, an area built from a point and a size with an Empty
// value, as 014's pop-up areas use it) is the built CoreFx.System.Drawing.RectangleF: the settings point at it.
// The licence level (___x___xxxx__x___xx__x_x) is what the licence-date check takes with the date (LicenseActivationWindow.cs
// passes the licence's code there; its readable twin Licensing/LicenseActivationDialog.cs LicenseCode).
// The search engine (SearchEngine, WelreLio.Model.SearchEngine in the readable Dialogs/WebSearchDialog.cs) has its
// default list only: no file names the default engines, so none are listed.
namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
{
    public enum ___x___xxxx__x___xx__x_x
    {
        _x__xxxxxx_x_xxxx_x___xx,
    }

    public enum ImportSource
    {
        _x__xxxxxx_x_xxxx_x___xx,
        None,
        Web,
        // Named by the brain client and its base (010 ___xxxx____x___x___xx_x_/_____xxx__x_x____x___x_.cs, ___x__x_x____xxxx__x_xxx.4.cs
        // and .6.cs): where an imported item comes from and how it is taken in (ImportSource.File, a link, a move; the
        // readable Sync/ThoughtServiceBase_partial.cs and Client/WelreLioClient.cs), and the kind a stored attachment is added with.
        File,
        Link,
        Move,
        ______xxx_x__x_x__xxx_x,
    }

    public enum _xxxxxxx__x___x_xxx__xxx
    {
        Web,
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public class SearchEngine
    {
        public static readonly System.Collections.Generic.List<SearchEngine> _x____x__xxx___x____x_x = new System.Collections.Generic.List<SearchEngine>();
    }

    public enum _xx__x_xx____xx_x_x_x__x
    {
    }
}

namespace WelreLio._xxxxx_xx____x___x_____
{
    /// <summary>A saved window of the session (WindowSessionState.cs keeps a list of them).</summary>
    public class _x_x_____xx_xxxx_x_x_x
    {
    }

    public enum _xx__x_xx______x__xxxx
    {
        _xx______xxx__x_x_xxx__,
    }
}
