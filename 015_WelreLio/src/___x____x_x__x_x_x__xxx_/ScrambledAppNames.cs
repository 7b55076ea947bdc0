// Join: the app class _xxxxx_____x_xxxx___x (66 files of this folder call it, declared nowhere) is the app facade
// WelreLio.App. Its users' readable twins name the members written here:
// IsDarkTheme is IsDarkTheme (the dark/light background of the popups: Desktop/IconPickerPopup.cs
// DesktopApp.IsDarkTheme at the same place as _x_x_x_xx_____x_x_x_x__x.cs), Services is the service
// container with its look-up __xxxxx_x_xx_x_x_x___<T>() (Controls/AboutDialog.cs Platform.Services.Get<T>,
// Desktop/ImportDialog.5.cs DesktopApp.Services.Resolve<T>), Platform is the app's host platform
// App.Platform (RoundedPopupWindow.cs makes its window transparent and rounds its canvas through it where its twin
// _xxx__xxxxxx___xx____xx/AlertDialog.cs calls the host platform of its folder, joined to App.Platform in
// ScrambledKeyNamesD.cs); Images is the
// app's image loader (Platform.ImageLoader in the twins; App.Images) whose calls _xxx_xxx_xx_x_x_xxxx_xx(assembly, id) /
// (id) and _xxx_xx__xx__x_x__xx_x__(path[, width, height]) are its LoadResourceImage and LoadImage. Its other members, and the other
// calls on Platform, have no readable member of a built class at their places and stay unwritten.
using TinyIoC;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public static class _xxxxx_____x_xxxx___x
    {
        public static bool IsDarkTheme => global::WelreLio.App.IsDarkTheme;
        public static TinyIoCContainer Services => global::WelreLio.App.Services;
        public static global::PlatformServices.UiPlatform Platform => global::WelreLio.App.Platform;
        public static WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader Images => global::WelreLio.App.Images;
    }

    public static class ScrambledImageLoaderNames
    {
        public static Xwt.Drawing.Image _xxx_xxx_xx_x_x_xxxx_xx(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, System.Reflection.Assembly assembly, string resourceId) => loader.LoadResourceImage(assembly, resourceId);
        public static Xwt.Drawing.Image _xxx_xxx_xx_x_x_xxxx_xx(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string resourceId) => loader.LoadResourceImage(resourceId);
    }

    public static class ScrambledServiceLookups
    {
        public static T __xxxxx_x_xx_x_x_x___<T>(this TinyIoCContainer container) where T : class => container.Resolve<T>();
    }
}
