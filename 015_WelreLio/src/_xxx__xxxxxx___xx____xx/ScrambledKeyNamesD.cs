// Join: the names the key router of this folder (__xxx_xxxxxx_xxx____x__x.cs: KeyDownEventHandler and KeyHandlingWindow)
// calls, declared nowhere under these names. Token alignment with its twin _xxxxxx_x_x_____x______/WindowKeyPressManager.cs
// (94%) pairs _x__xx_xxx___x____xx__._x____xxx____x__xx__x_() with PopupManager.CloseTopmost(), the folder's facade member
// ______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx with OperationTracker.Current and its _x_____xx_xx_x_x__xxxx__() with
// Cancel(), and __x__x_xx__x_x_xx___x_x.___x_____xx_x____xx.__xx_x_xx_xx__xx(window) with WindowStyling.Current.Apply(window).
// ___x_____xx_x____xx is the app's host platform (72 calls in this folder: _xx____x__x_x___x___xx__(widget) gives the
// widget's screen rectangle, __x__x___x_x_x__x__x__x_(view) its screen origin), App.Platform, as the main window folder's
// ___x_________xxxx_x_xxxx is; its Apply hands on to the window styling, as there. Only these calls are joined.
namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public partial class __x__x_xx__x_x_xx___x_x
    {
        public static global::PlatformServices.UiPlatform ___x_____xx_x____xx => global::WelreLio.App.Platform;
    }

    public static class ______x_xxx____xx__xx_xx
    {
        public static global::WelreLio.Desktop.OperationTracker __xx_xxxxxxx__x___xxxxxx => global::WelreLio.Desktop.OperationTracker.Current;
    }

    public static class _x__xx_xxx___x____xx__
    {
        public static bool _x____xxx____x__xx__x_() => global::WelreLio.Desktop.PopupManager.CloseTopmost();
    }

    public static class ScrambledKeyNames
    {
        public static void _x_____xx_xx_x_x__xxxx__(this global::WelreLio.Desktop.OperationTracker operation) => operation.Cancel();

        public static void __xx_x_xx_xx__xx(this global::PlatformServices.UiPlatform platform, Xwt.Window window) => global::WelreLio.Desktop.WindowStyling.Current.Apply(window);

        /// <summary>The widget's rectangle on the screen (RoundedTextButtonImage measures its button with it, the tab host
        /// its window's area): the platform's GetScreenBounds.</summary>
        public static Xwt.Rectangle ___xx__xxx__xx__xxxx__xx(this global::PlatformServices.UiPlatform platform, Xwt.Widget widget) => platform.GetScreenBounds(widget);
    }
}

// Join: ThemedCheckBoxMenuItem.cs styles a new checked menu item through the folder's app class (partial, its parts not
// built yet) as _x_x_x__x_xx_x_x_____x(item), declared in none of its parts; its twin _xxxxxxxxxx____xx_xxxxxx/
// ThemedCheckBoxMenuItem.cs (87%) calls MenuStyling.Apply at that place. This part of the class hands it on.
namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public partial class _x_xxxxxxxxx_xxx_x_xx_x
    {
        public static void _x_x_x__x_xx_x_x_____x(Xwt.MenuItem item) => global::WelreLio.Widgets.MenuStyling.Apply(item);
    }
}
