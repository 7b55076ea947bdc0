// Join: the app class ___x__x___xxx__xxxx_____ (66 files of this folder call it, declared nowhere) is the app facade
// WelreLio.App. Its users' readable twins name the members written here:
// ____xxxxx_____x_xxxx_ is IsDarkTheme (App.UseDarkTheme / DesktopApp.IsDarkMode / AppState.IsDarkTheme in the twins),
// Services is App.Services (12 places) with its look-up _xx_xx_xxx__x_xx_x_x<T>(), and
// Images is App.Images (10 places), the image loader whose calls __x_____x___xx_xxxx___(id) /
// (assembly, id), __x_x____xx__x__x_xxx_xx(path, width, height), _x____x_x__________xx__x(path, 200000L) and
// _x_x_x_x____xx__xxxxxx_(path, int?) are its LoadResourceImage, LoadImage, LoadImageOrIcon (200000 is its maxFileSize)
// and LoadFileIcon. Its other members have no readable member of a built class at their places and stay unwritten.
using TinyIoC;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public static class ___x__x___xxx__xxxx_____
    {
        public static TinyIoCContainer Services => global::WelreLio.App.Services;
        public static ImageLoader Images => global::WelreLio.App.Images;
        public static global::WelreLio.DialogManager WindowManager => global::WelreLio.App.WindowManager;
    }

    public static class ScrambledAppServiceNames
    {
        public static T _xx_xx_xxx__x_xx_x_x<T>(this TinyIoCContainer container) where T : class => container.Resolve<T>();
        public static Xwt.Drawing.Image __x_x____xx__x__x_xxx_xx(this ImageLoader loader, string path, int width = -1, int height = -1) => loader.LoadImage(path, width, height);
    }
}
