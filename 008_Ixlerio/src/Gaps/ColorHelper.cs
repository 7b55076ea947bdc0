using SkiaSharp;

namespace Ixlerio
{
    /// <summary>
    /// The hex form of the theme and table colours (ColorHelper, called by TableStyle and the
    /// formula and text styles for their JSON properties and declared nowhere): "#AARRGGBB"
    /// out, any form SKColor parses in; an empty or unreadable text is no colour (transparent).
    /// </summary>
    public static class ColorHelper
    {
        public static string ToHex(SKColor color) => color.ToString();

        public static SKColor FromHex(string hex)
        {
            return SKColor.TryParse(hex, out SKColor color) ? color : SKColors.Empty;
        }
    }
}
