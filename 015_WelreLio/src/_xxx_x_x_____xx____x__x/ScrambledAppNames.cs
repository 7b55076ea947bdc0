// Join: the themed controls of this folder (ThemedButton, ThemedComboBox, ThemedHSlider, ThemedListBox, ThemedMenu,
// ThemedRadioButton, ThemedScrollView) register themselves for UI testing through names declared nowhere; their built twins
// in WelreLio.Widgets (ThemedRadioButton.2.cs, ThemedMenu.2.cs) do the same with the readable ones (token alignment):
// - garvabex._x________xxxx_x_x_x__x (the app settings; 010 holds instances of it) ._x_xx__xxxxx____x____xxx is
//   RuntimeOptions.UiTestingEnabled, .__xxxx___x__x_xx_xx__x_ is RuntimeOptions.IsWindows (the menu's 4-pixel offset);
// - this folder's app class __x_x_____xx___x___xx_xx .__xx__x___x_x_x_xxxx_x_ is the host platform (DesktopApp.Platform,
//   UiPlatform.Instance) and .______x__x____xxxx__xxx_ is DesktopApp.AlternateTestNames;
// - the colour scheme _x_xx____xxxxxxxx_xx__ gives the themed controls' text colour (_xx_xx_x_xxxxxx_xxxxx_xx) and background
//   (_x_x_x_xxx_____x_xx_x_x_), which the twins (ThemedCheckBox.2.cs, ThemedPasswordEntry.2.cs) take from ThemeColors.
namespace WelreLio.garvabex
{
    public partial class _x________xxxx_x_x_x__x
    {
        public static bool _x_xx__xxxxx____x____xxx => WelreLio.Common.RuntimeOptions.UiTestingEnabled;

        public static bool __xxxx___x__x_xx_xx__x_ => WelreLio.Common.RuntimeOptions.IsWindows;
    }
}

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public partial class __x_x_____xx___x___xx_xx
    {
        internal static PlatformServices.UiPlatform __xx__x___x_x_x_xxxx_x_ => PlatformServices.UiPlatform.Instance;

        internal static bool ______x__x____xxxx__xxx_ => WelreLio.DesktopIntegration.UseAlternateLabels;
    }

    internal static class _x_xx____xxxxxxxx_xx__
    {
        public static Xwt.Drawing.Color _xx_xx_x_xxxxxx_xxxxx_xx => WelreLio.ThemeColors.Foreground;

        public static Xwt.Drawing.Color _x_x_x_xxx_____x_xx_x_x_ => WelreLio.ThemeColors.Background;
    }
}
