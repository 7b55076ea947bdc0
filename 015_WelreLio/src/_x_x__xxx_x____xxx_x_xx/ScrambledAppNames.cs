// Join: this folder's app class _xxx_x__x__x__xxxx__xx__ (42 files of this folder call it, declared nowhere) is the app
// facade WelreLio.App: its users, set against their readable twins, pair it with App / DesktopApp (AttachmentDownload.cs
// against Desktop/ImageDownloadCanvas.cs and Desktop/RemoteImageView.cs), its member Images with the image loader
// (Images / ImageLoader) whose call ___x_xxx__x____x__x___x(path, width, height) is LoadImage, and TempFiles with
// TempFiles, whose call __xx________xx___x__x(name) is GetTempFilePath (App.TempFiles.GetPath). Its other members have no readable
// member of a built class at their places and stay unwritten.
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public static class _xxx_x__x__x__xxxx__xx__
    {
        public static WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader Images => global::WelreLio.App.Images;
        public static WelreLio.TempFiles TempFiles => global::WelreLio.App.TempFiles;
    }

    public static class ScrambledAppMemberNames
    {
        public static Xwt.Drawing.Image ___x_xxx__x____x__x___x(this WelreLio._xx_x_xx___xxxx_xxxxxx_x.ImageLoader loader, string path, int width = -1, int height = -1) => loader.LoadImage(path, width, height);
        public static string __xx________xx___x__x(this WelreLio.TempFiles tempFiles, string name) => tempFiles.GetPath(name);
    }
}
