// Gap: what RoundedPopupWindow.cs (the base of this folder's rounded popups) calls and nobody declares.
// _x_x_x__xxx__x___x_x_ is this folder's Util (its LaunchUrl(url, true) and clipboard calls stand where the twins call
// DistribHelpers); RoundedPopupWindow shows its content through its timeout TimeoutInvoke(50, handler), where its
// twin _xxx__xxxxxx___xx____xx/AlertDialog.cs calls its folder's timer, and the main window folder's Util hands the same
// call to the UI loop's timer (UiTimer.TimeoutInvoke): a handler that answers false runs once.
// The three host-platform calls it makes as it opens (App.Platform, ScrambledAppNames.cs) are those AlertDialog makes on
// its folder's platform and the macOS desktop utilities hold (005 NativeDesktopUtilities.cs: MakeWindowTransparent,
// SetWantsLayer, SetCornerRadius): a stand-in for the front ends' native window layer, as WindowStyling is
// (Desktop/WindowKeyGaps.cs); the headless toolkit has no native layer, so they change nothing.
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public static class _x_x_x__xxx__x___x_x_
    {
        public static System.IDisposable TimeoutInvoke(int milliseconds, System.Func<bool> handler) => global::WelreLio.UiTimer.TimeoutInvoke(milliseconds, handler);
    }

    public static class ScrambledWindowLayerNames
    {
        /// <summary>MakeWindowTransparent: the window's own background is clear, so only what its content paints shows.</summary>
        public static void MakeWindowTransparent(this global::PlatformServices.UiPlatform platform, Xwt.Window window)
        {
        }

        /// <summary>SetWantsLayer: the widget is drawn on a layer of its own.</summary>
        public static void SetWantsLayer(this global::PlatformServices.UiPlatform platform, Xwt.Widget widget, bool value)
        {
        }

        /// <summary>SetCornerRadius: the widget's layer is clipped to rounded corners.</summary>
        public static void SetCornerRadius(this global::PlatformServices.UiPlatform platform, Xwt.Widget widget, float radius)
        {
        }
    }
}
