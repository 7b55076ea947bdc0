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
    /// <summary>The hex form of the colours under the name the Markdown table styles call (ColorHelper's).</summary>
    public static class SkiaColorHelper
    {
        public static string ToHexString(SKColor color) => ColorHelper.ToHex(color);

        public static SKColor FromHexString(string hex) => ColorHelper.FromHex(hex);
    }

    /// <summary>The hex form of the colours under the name Ixlerio.Models.TableStyle calls (ColorHelper's).</summary>
    public static class ColorHex
    {
        public static string ToHexString(SKColor color) => ColorHelper.ToHex(color);

        public static SKColor FromHexString(string hex) => ColorHelper.FromHex(hex);
    }

    /// <summary>The hex form of the colours under the scrambled names the table themes call (ColorHelper's).</summary>
    public static class ___x__xxxx__x_xxx_xxxx
    {
        public static string _x__x___x_xx__x____x____(SKColor color) => ColorHelper.ToHex(color);

        public static SKColor _x__xxx___xx__xxx____x_(string hex) => ColorHelper.FromHex(hex);
    }
}
