// Join: the app class of this folder, ___xxxx_x_x_xx__x_____x (its own files ___xxxx_x_x_xx__x_____x.cs / .2.cs are not
// built yet), as LoadingSpinner reads it; its twin Widgets/BusySpinner.cs reads the same through DesktopApp at the
// same places: .Platform is the host platform (DesktopApp.Platform, UiPlatform.Instance), on which this
// version subscribes to the animation clock, and .____xx_____xxx___xxx_xx is DesktopApp.IsDarkMode.
// The app class ___xxxx_x_x_xx__x_____x is the one Desktop/DesktopServices.cs holds (its built piece ___xxxx_x_x_xx__x_____x.2.cs
// is listed as that file's copy): the name is joined to it and the members stand on it.
global using ___xxxx_x_x_xx__x_____x = WelreLio.Desktop.DesktopServices;

namespace WelreLio.Desktop
{
    public partial class DesktopServices
    {
        internal static PlatformServices.UiPlatform Platform => PlatformServices.UiPlatform.Instance;

        // DownloadingImageCanvas.cs against its twins (__x_x__xxx_x_______xxx_/AttachmentItem.cs, AttachmentDownload.cs):
        // the app's image loader (App.Images, whose _xx_xxxxxx___x_xxx__x___(path, width, height) is LoadImage) and its temporary
        // files (App.TempFiles, whose _x_xx__xx_xx__xx_xxx__(name) is GetPath).
        internal static WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader Images => global::WelreLio.App.Images;

        internal static WelreLio.TempFiles TempFiles => global::WelreLio.App.TempFiles;
    }
}

namespace WelreLio._xxxxxx_x_x_____x______
{
    internal static class ScrambledAppMemberNamesB
    {
        public static Xwt.Drawing.Image _xx_xxxxxx___x_xxx__x___(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string path, int width, int height) => loader.LoadImage(path, width, height);

        public static string _x_xx__xx_xx__xx_xxx__(this WelreLio.TempFiles tempFiles, string name) => tempFiles.GetPath(name);
    }

    /// <summary>Where the twins call a canvas' SetChildBounds(child, bounds), this folder's files call this helper with the canvas.</summary>
    internal static class ____xx___x_x__xxxxx_xx__
    {
        public static void _x_x_xxx__x_xxx__xxx_(Xwt.Canvas canvas, Xwt.Widget child, Xwt.Rectangle bounds) => canvas.SetChildBounds(child, bounds);
    }
}
