// Join: the app class of this folder, ___xxxx_x_x_xx__x_____x (its own files ___xxxx_x_x_xx__x_____x.cs / .2.cs are not
// built yet), as LoadingSpinner reads it; its twin Widgets/BusySpinner.cs reads the same through DesktopApp (token
// alignment): ._xx_xxx_x_x_xx_xxx___xx is the host platform (DesktopApp.Platform, UiPlatform.Instance), on which this
// version subscribes to the animation clock, and .____xx_____xxx___xxx_xx is DesktopApp.IsDarkMode.
namespace WelreLio._xxxxxx_x_x_____x______
{
    public partial class ___xxxx_x_x_xx__x_____x
    {
        internal static PlatformServices.UiPlatform _xx_xxx_x_x_xx_xxx___xx => PlatformServices.UiPlatform.Instance;

        internal static bool ____xx_____xxx___xxx_xx => WelreLio.Widgets.DesktopApp.IsDarkMode;

        /// <summary>ShareDialog's twin ModTools/ModPublishDialog.cs reads ModSettings.PreferLocalMod at this place.</summary>
        internal static bool _______xxx_xx_xx_x_x___x => WelreLio.ModTools.ModSettings.PreferLocalMod;
    }
}
