// Gaps of Desktop/Extensions: the names the colour-tag image (ColorTagImage.cs) draws with, declared nowhere. Its twin
// _xxx__xxxxxx___xx____xx/SwatchLabelImage.cs takes the check-mark switch from RuntimeOptions.UiTestingEnabled
// (DisplayMode.ShowCheckMarks here), loads the check mark through a loader that stands as DistribHelpers.GetImage
// (DrawingHelper.LoadImage), and colours the label with ThemeColors.Foreground (DrawingColors.LabelText). The swatch's
// border colour (DrawingColors.SwatchBorder) has no value in the tree: it stays unset until the theme gives it one.
namespace WelreLio.Desktop.Extensions
{
    public static class DisplayMode
    {
        public static bool ShowCheckMarks => WelreLio.Common.RuntimeOptions.UiTestingEnabled;
    }

    public static class DrawingHelper
    {
        public static Xwt.Drawing.Image LoadImage(string name, bool adaptToTheme) =>
            global::WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(name, adaptToTheme);
    }

    public static class DrawingColors
    {
        public static Xwt.Drawing.Color SwatchBorder { get; set; }

        public static Xwt.Drawing.Color LabelText => global::WelreLio.ThemeColors.Foreground;
    }
}
