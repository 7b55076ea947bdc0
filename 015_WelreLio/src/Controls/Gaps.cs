// Join: the themed controls of WelreLio.Controls (StyledLabel; its copies' siblings StyledCheckBox, StyledPasswordEntry,
// StyledRadioButton) take their text colour from Theme.TextColor where their twins in WelreLio.Widgets take UiColors.Text;
// no colour set of that name stands in the tree, and WelreLio.Theme (src/Theme.cs, a menu action) would hide one.
namespace WelreLio.Controls
{
    internal static class Theme
    {
        public static Xwt.Drawing.Color TextColor => global::Styling.UiColors.Text;

        // Join: BrainTile's colour dot outlines itself in Theme.ButtonForeground; the value stands only as
        // ButtonForegroundColor in Desktop/_AppColors.cs (the AppColors version left out), whose light value it is.
        public static Xwt.Drawing.Color ButtonForeground { get; } = new Xwt.Drawing.Color(0, 0, 0);
    }
}

// Gap: TileBorder reads the display scale as AppSettings.DisplayScale (the preferences set it from their scale slider, in
// tenths: Desktop/PreferencesWindow.2.cs); declared nowhere, and inside WelreLio.Controls the name AppSettings would
// otherwise fall on the namespace WelreLio.AppSettings. Unscaled until the program sets it.
namespace WelreLio.Controls
{
    internal static class AppSettings
    {
    }
}
