// Join: CollapsingLine (GUI/) loads its swap icons through GuiHelper.LoadImage(name, adaptToTheme) and defers its cursor
// update through GuiHelper.Timeout(ms, handler); declared nowhere: the image is the app's resource image as
// DistribHelpers.GetImage gives it, the timeout the UI loop's TimeoutInvoke. Its WidgetService.Instance (screen position,
// pointer grab, pass-through registration) is the host platform stand-in UiPlatform.
global using WidgetService = PlatformServices.UiPlatform;

namespace WelreLio.Gui
{
    internal static class GuiHelper
    {
        public static Xwt.Drawing.Image LoadImage(string name, bool adaptToTheme) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(name, adaptToTheme);

        public static System.IDisposable Timeout(int milliseconds, System.Func<bool> handler) => Xwt.Application.TimeoutInvoke(milliseconds, handler);
    }
}
