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
