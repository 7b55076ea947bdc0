// Gap: the styled widgets read their colours from UiColors; the values are the light theme's of
// WelreLio.Desktop.Colors (Desktop/Colors.cs), under the names these callers use.
using Xwt.Drawing;

namespace Styling
{
    public static class UiColors
    {
        public static Color Text { get; } = new Color(0.0, 0.0, 0.0);
        public static Color ControlBackground { get; } = Colors.White;
        public static Color Highlight { get; } = new Color(0.30196078431372547, 0.5686274509803921, 0.9411764705882353, 0.5);
        public static Color PanelBackground { get; } = WelreLio.Common.PlatformInfo.IsWindows ? new Color(0.95, 0.95, 0.95) : new Color(0.9255, 0.9255, 0.9255);
    }
}
