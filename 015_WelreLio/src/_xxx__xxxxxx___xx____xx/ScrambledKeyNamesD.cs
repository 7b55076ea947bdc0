// Join: the names RoundedTextButtonImage.cs of this folder calls, declared nowhere under these names.
// Platform is the app's host platform (72 calls in this folder: _xx____x__x_x___x___xx__(widget) gives the
// widget's screen rectangle, __x__x___x_x_x__x__x__x_(view) its screen origin), App.Platform, as the main window folder's
// Platform is. Only these calls are joined.
namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public partial class __x__x_xx__x_x_xx___x_x
    {
        public static global::PlatformServices.UiPlatform Platform => global::WelreLio.App.Platform;
    }

    public static class ScrambledKeyNames
    {
        /// <summary>The widget's rectangle on the screen (RoundedTextButtonImage measures its button with it, the tab host
        /// its window's area): the platform's GetScreenBounds.</summary>
        public static Xwt.Rectangle ___xx__xxx__xx__xxxx__xx(this global::PlatformServices.UiPlatform platform, Xwt.Widget widget) => platform.GetScreenBounds(widget);
    }
}

// Join: ThemedCheckBoxMenuItem.cs styles a new checked menu item through the folder's app class (partial, its parts not
// built yet) as Apply(item), declared in none of its parts; its twin _xxxxxxxxxx____xx_xxxxxx/
// ThemedCheckBoxMenuItem.cs calls MenuStyling.Apply at that place. This part of the class hands it on.
namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public partial class _x_xxxxxxxxx_xxx_x_xx_x
    {
        public static void Apply(Xwt.MenuItem item) => global::WelreLio.Widgets.MenuStyling.Apply(item);
    }
}
