// Join: the app class of this folder, _x_xxx____x___x__x_____x (its own files _x_xxx____x___x__x_____x.cs / .2.cs are not
// built yet), as the spinner _xxxxx_xxxxxxxxx_x_x_xx.cs reads it. Token alignment of the spinner with its twin
// _xxxxxx_x_x_____x______/LoadingSpinner.cs (74%) pairs its members with those the twin reads from its own app class
// (joined in that folder's ScrambledAppNames.cs): ._xxxxxx_x__x_xxxxxxxx_x is the host platform (UiPlatform.Instance; this
// folder also asks it a widget's screen rectangle), on which __x___x___x_xx__xx_x_xx / __xxx___xx_____xx_x___x_ subscribe to
// and leave the animation clock, and .__xx_x__xx_x_x_xxxx_x___ is DesktopApp.IsDarkMode.
using System;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x_xxx____x___x__x_____x
    {
        internal static PlatformServices.UiPlatform _xxxxxx_x__x_xxxxxxxx_x => PlatformServices.UiPlatform.Instance;

        internal static bool __xx_x__xx_x_x_xxxx_x___ => WelreLio.Widgets.DesktopApp.IsDarkMode;
    }

    public static class ScrambledPlatformNames
    {
        public static void __x___x___x_xx__xx_x_xx(this PlatformServices.UiPlatform platform, EventHandler handler) => WelreLio.Widgets.DesktopApp.AnimationTimer.Subscribe(handler);

        public static void __xxx___xx_____xx_x___x_(this PlatformServices.UiPlatform platform, EventHandler handler) => WelreLio.Widgets.DesktopApp.AnimationTimer.Unsubscribe(handler);
    }
}
