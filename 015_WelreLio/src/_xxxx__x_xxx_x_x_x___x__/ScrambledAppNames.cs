// Join: the app class _x_xx__xx__x_xxx___x_xx_ (54 files of this folder call it, declared nowhere) is the app facade
// WelreLio.App. Token alignment of its users with their readable twins names the members written here:
// _x___x_x___xxxx__xxxx__ is IsDarkTheme (_x______x___xxxx_x_x__x_.cs picks the dark/light background where
// Desktop/IconPickerPopup.cs reads DesktopApp.IsDarkTheme), _x_x____xxx_xxxx___x__ is IsLicensed (ActiveLicenseWindow.cs
// keeps it as wasLicensed; App.IsLicensed in the readable twins), _xxx_x_xx__x____x____x is the app's image loader
// (App.Images in the twins) whose calls _xxxx_xxx__xxx_xx__x__x_(path, width, height), ___xx__xx_x_xx_x(path, 200000),
// _x___xx___x__x__xxxxxxx(path, size) and _xx__xxx___x______x_xxxx(id) are its LoadImage, LoadImageOrIcon (200000 is its
// maxFileSize), LoadFileIcon and LoadResourceImage. _x_xx_xx_xx_xxxx__xxxxx_ is App.Services (the main window's twin
// Desktop/MainWindow.cs: Services.Get<T>() at the three places of _x_x_xxxx__xxx____x_xxxx<T>()), the service container
// with its look-up. Its other members have no readable member of a built class at their places and stay unwritten.
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public static class _x_xx__xx__x_xxx___x_xx_
    {
        public static bool _x___x_x___xxxx__xxxx__ => global::WelreLio.App.IsDarkTheme;
        public static bool _x_x____xxx_xxxx___x__ => global::WelreLio.App.IsLicensed;
        public static WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader _xxx_x_xx__x____x____x => global::WelreLio.App.Images;
        public static TinyIoC.TinyIoCContainer _x_xx_xx_xx_xxxx__xxxxx_ => global::WelreLio.App.Services;
    }

    public static class ScrambledAppServiceNames
    {
        public static T _x_x_xxxx__xxx____x_xxxx<T>(this TinyIoC.TinyIoCContainer container) where T : class => container.Resolve<T>();
    }

    public static class ScrambledImageLoaderNames
    {
        public static Xwt.Drawing.Image _xxxx_xxx__xxx_xx__x__x_(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string path, int width, int height) => loader.LoadImage(path, width, height);
        public static Xwt.Drawing.Image ___xx__xx_x_xx_x(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string path, long maxFileSize) => loader.LoadImageOrIcon(path, maxFileSize);
        public static Xwt.Drawing.Image _x___xx___x__x__xxxxxxx(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string path, int? size) => loader.LoadFileIcon(path, size);
        public static Xwt.Drawing.Image _xx__xxx___x______x_xxxx(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string resourceId) => loader.LoadResourceImage(resourceId);
    }
}
