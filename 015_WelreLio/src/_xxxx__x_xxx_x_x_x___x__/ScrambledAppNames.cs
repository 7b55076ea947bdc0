// Join: the app class _x_xx__xx__x_xxx___x_xx_ (54 files of this folder call it, declared nowhere) is the app facade
// WelreLio.App. Its users' readable twins name the members written here:
// IsDarkTheme is IsDarkTheme (_x______x___xxxx_x_x__x_.cs picks the dark/light background where
// Desktop/IconPickerPopup.cs reads DesktopApp.IsDarkTheme), _x_x____xxx_xxxx___x__ is IsLicensed (ActiveLicenseWindow.cs
// keeps it as wasLicensed; App.IsLicensed in the readable twins), Images is the app's image loader
// (App.Images in the twins) whose calls _xxxx_xxx__xxx_xx__x__x_(path, width, height), ___xx__xx_x_xx_x(path, 200000),
// _x___xx___x__x__xxxxxxx(path, size) and _xx__xxx___x______x_xxxx(id) are its LoadImage, LoadImageOrIcon (200000 is its
// maxFileSize), LoadFileIcon and LoadResourceImage. Services is App.Services (the main window's twin
// Desktop/MainWindow.cs: Services.Get<T>() at the three places of _x_x_xxxx__xxx____x_xxxx<T>()), the service container
// with its look-up. Platform is App.Platform, the host platform (XwtExtensions.cs of this folder against its
// twin Ui/WidgetExtensions.cs: App.Platform.IsWidgetRealized / GetScreenPosition / SetMenuStyle stand at the places of its
// ____xxx__x_x_xxx__xx / _xxx_xx__x_____x_xx_xx / __xx__x_xxx_xx_x__xxx_x_, and the main window's twin Desktop/MainWindow.cs
// calls GetScreenBounds(widget) where this folder's main window calls _x__xx_xx_x______x_xx_x_); those four calls hand on
// to the platform's members. __xxx_x_x_xxxx__x__xx__(window) stands where the twins give a window the host's look
// (KeyHandlingWindow.cs against Desktop/...KeyAwareWindow: WindowStyling.Current.Apply(this)). StartupFinished is the start's finished flag (006 SingleInstance.cs waits
// on it where its twins wait on AppHost.IsInitialized): DesktopApp's startupFinished. Its other members have no readable member of a built class at their places and stay unwritten.
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public static partial class _x_xx__xx__x_xxx___x_xx_
    {
        public static bool IsDarkTheme => global::WelreLio.App.IsDarkTheme;
        public static bool _x_x____xxx_xxxx___x__ => global::WelreLio.App.IsLicensed;
        public static WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader Images => global::WelreLio.App.Images;
        public static TinyIoC.TinyIoCContainer Services => global::WelreLio.App.Services;
        public static global::PlatformServices.UiPlatform Platform => global::WelreLio.App.Platform;

        /// <summary>The UI's start has finished (the Windows start's SingleInstance waits on it before handing a message on;
        /// twins: AppHost.IsInitialized): DesktopApp's startupFinished.</summary>
        public static bool StartupFinished => global::WelreLio.Desktop.DesktopApp.StartupFinished;
    }

    public static class ScrambledPlatformNames
    {
        public static Xwt.Point _xxx_xx__x_____x_xx_xx(this global::PlatformServices.UiPlatform platform, Xwt.Widget widget) => platform.GetScreenPosition(widget);
        public static void __xx__x_xxx_xx_x__xxx_x_(this global::PlatformServices.UiPlatform platform, Xwt.Menu menu, string styleName) => platform.SetMenuStyle(menu, styleName);
        public static void __xxx_x_x_xxxx__x__xx__(this global::PlatformServices.UiPlatform platform, Xwt.Window window) => global::WelreLio.Desktop.WindowStyling.Current.Apply(window);
        public static Xwt.Rectangle _x__xx_xx_x______x_xx_x_(this global::PlatformServices.UiPlatform platform, Xwt.Widget widget) => platform.GetScreenBounds(widget);
    }

    public static class ScrambledAppServiceNames
    {
        public static T _x_x_xxxx__xxx____x_xxxx<T>(this TinyIoC.TinyIoCContainer container) where T : class => container.Resolve<T>();
    }

    public static class ScrambledImageLoaderNames
    {
        public static Xwt.Drawing.Image ___xx__xx_x_xx_x(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string path, long maxFileSize) => loader.LoadImageOrIcon(path, maxFileSize);
        public static Xwt.Drawing.Image _x___xx___x__x__xxxxxxx(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string path, int? size) => loader.LoadFileIcon(path, size);
        public static Xwt.Drawing.Image _xx__xxx___x______x_xxxx(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string resourceId) => loader.LoadResourceImage(resourceId);
    }
}
