// Gap: the themed widgets read their colours from ThemeColors; the values are the light theme's
// BackgroundColor, ForegroundColor, AlertColor, BorderColor and DividerColor of WelreLio.Desktop.Colors (Desktop/Colors.cs).
using Xwt.Drawing;

namespace WelreLio
{
    public static class ThemeColors
    {
        public static Color Background { get; } = new Color(0.9, 0.9, 0.9);
        public static Color Foreground { get; } = new Color(0.0, 0.0, 0.0);
        public static Color Alert { get; } = new Color(1.0, 0.0, 0.0, 1.0);
        public static Color BorderColor { get; } = new Color(0.85, 0.85, 0.85);
        public static Color Divider { get; } = new Color(0.85, 0.85, 0.85);
        // The twin of Forms/BrainSettingsForm.cs, Desktop/Windows/SettingsDialog.cs, sets UiColors.PanelBackground at the same place.
        public static Color PanelBackground => global::Styling.UiColors.PanelBackground;
        // What EnsureVisibleColor (DistribHelpers) shows instead of a colour too close to the background: a mid grey, seen on light and dark.
        public static Color ContrastFallback { get; } = new Color(0.5, 0.5, 0.5);

        // Join: the same colours of the current theme that WelreLio.Desktop.Colors (Desktop/Colors.cs) holds under their own
        // names, as the other versions of the dialogs, panels and canvases read them here (ThemeColors.Text, .SecondaryText ...).
        public static Color Text => WelreLio.Desktop.Colors.TextColor;
        public static Color TextColor => WelreLio.Desktop.Colors.TextColor;
        public static Color SecondaryText => WelreLio.Desktop.Colors.SecondaryTextColor;
        public static Color DisabledText => WelreLio.Desktop.Colors.DisabledColor;
        public static Color WarningText => WelreLio.Desktop.Colors.WarningColor;
        public static Color Border => WelreLio.Desktop.Colors.BorderColor;
        public static Color Separator => WelreLio.Desktop.Colors.SeparatorColor;
        public static Color SeparatorColor => WelreLio.Desktop.Colors.SeparatorColor;
        public static Color Accent => WelreLio.Desktop.Colors.AccentColor;
        public static Color PopupBackground => WelreLio.Desktop.Colors.PopupBackgroundColor;
        public static Color WindowBackground => WelreLio.Desktop.Colors.WindowBackgroundColor;
        public static Color ToolbarBackground => WelreLio.Desktop.Colors.ToolbarBackgroundColor;
        public static Color HeaderBackground => WelreLio.Desktop.Colors.HeaderBackgroundColor;
        public static Color ListBackground => WelreLio.Desktop.Colors.ListBackgroundColor;
        public static Color AlternateRowBackground => WelreLio.Desktop.Colors.AlternateRowColor;
        public static Color ButtonBackground => WelreLio.Desktop.Colors.ButtonBackgroundColor;
        public static Color HoverColor => WelreLio.Desktop.Colors.HoverColor;
        // The table-size picker (Dialogs/TableSizePicker.cs) draws its grid in CellBackground outlined in CellBorder: the cell
        // background and the grid lines of the palette that names a cell colour, WelreLio.Desktop.AppColors (Desktop/AppColors.cs).
        public static Color CellBackground => WelreLio.Desktop.AppColors.CellBackgroundColor;
        public static Color CellBorder => WelreLio.Desktop.AppColors.GridLineColor;
    }
}
