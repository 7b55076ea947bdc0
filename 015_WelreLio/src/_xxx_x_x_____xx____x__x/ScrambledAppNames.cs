// Join: the themed controls of this folder (ThemedButton, ThemedComboBox, ThemedHSlider, ThemedListBox, ThemedMenu,
// ThemedRadioButton, ThemedScrollView) register themselves for UI testing through names declared nowhere; their built twins
// in WelreLio.Widgets (ThemedRadioButton.2.cs, ThemedMenu.2.cs) do the same with the readable ones at the same places:
// - garvabex._x________xxxx_x_x_x__x (the app settings; 010 holds instances of it) .UiTestingEnabled is
//   RuntimeOptions.UiTestingEnabled, .IsWindows is RuntimeOptions.IsWindows (the menu's 4-pixel offset);
// - the colour scheme _x_xx____xxxxxxxx_xx__ gives the themed controls' text colour (_xx_xx_x_xxxxxx_xxxxx_xx) and background
//   (_x_x_x_xxx_____x_xx_x_x_), which the twins (ThemedCheckBox.2.cs, ThemedPasswordEntry.2.cs) take from ThemeColors;
// - the localized text lookup garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(key, index, fallback) (324 calls here and
//   in 010) is the built Localization's GetText, its date formatter with four flags Localization.FormatShortDate;
// - the dialogs' window base ______x_x__xx_xx_xxx_ (EntriesDialog, LinkedItemsDialog, SettingsDialog ...) is BaseWindow, as
//   for their twins' bases (__xxxx_xx_x__x___x_x_xx, __xxxxxx__xxxxx___x_x_xx in ScrambledWindowBases.cs).
// - the label and the button its dialogs make from a text (__x__x______x_xxxx_, 15 files: Wrap, TextAlignment; __xxx_____x__x_x_x___,
//   12 files: Clicked) are this folder's ThemedLabel and ThemedButton (the twins of InfoLinkPanel name a label there).
global using ______x_x__xx_xx_xxx_ = WelreLio.BaseWindow;
global using __x__x______x_xxxx_ = WelreLio.Widgets.ThemedLabel; // the label; its copy in this folder is listed out
global using __xxx_____x__x_x_x___ = WelreLio.___xxxxx___x____x_______.CustomButton; // the button; its copy in this folder is listed out

namespace WelreLio.garvabex
{
    public partial class _x________xxxx_x_x_x__x
    {
        public static bool UiTestingEnabled => WelreLio.Common.RuntimeOptions.UiTestingEnabled;

        public static bool IsWindows => WelreLio.Common.RuntimeOptions.IsWindows;
    }

    public static class _xx__xxx_xx_______xx__xx
    {
        public static string _x_x_x_xx_xxxxx__x__x__x(string key, int index = 0, bool useFallback = false)
            => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, useFallback);
    }
}

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public partial class _x_____x_x__x_xx_xxx_xx
    {
    }

    internal static class _x_xx____xxxxxxxx_xx__
    {
    }
}
