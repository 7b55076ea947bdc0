// Types that the style files of this folder name and no file declares (their paragraph styles, heading
// lines and justification are the editor's BlockType, EdgeLines and TextAlignment, aliased in each file).
using SkiaSharp;

namespace Ixlerio.Styles
{
    /// <summary>The colours a style applies (DocumentStyle.ApplyColors): text, background, link, cursor,
    /// desktop, paper edge and the six heading colours.</summary>
    public class ColorScheme
    {
        public SKColor TextColor;
        public SKColor BackgroundColor;
        public SKColor LinkColor;
        public SKColor CursorColor;
        public SKColor DesktopColor;
        public SKColor PaperEdgeColor;
        public SKColor H1Color, H2Color, H3Color, H4Color, H5Color, H6Color;

        // Called after the base colours are set; among the colours the callers read none derives from
        // another (the headings are set by the caller afterwards).
        public void UpdateDerivedColors()
        {
        }
    }

    /// <summary>The font weights a style writes (CSS numbers, as SkiaSharp's).</summary>
    public static class FontWeights
    {
        public static readonly int Regular = (int)SKFontStyleWeight.Normal;
        public static readonly int Normal = (int)SKFontStyleWeight.Normal;
        public static readonly int Bold = (int)SKFontStyleWeight.Bold;
    }

    /// <summary>The CSS element selector of a paragraph style ("" for a style with no element of its own).</summary>
    public static class StyleSelectors
    {
        public static string GetSelector(BlockType style)
        {
            if (style == BlockType.Normal)
            {
                return "p";
            }
            if (style >= BlockType.H1 && style <= BlockType.H6)
            {
                return "h" + (style - BlockType.H1 + 1);
            }
            return "";
        }
    }
}

namespace Ixlerio.Common.Properties
{
    /// <summary>The resource strings DocumentStyle reads (the default font families), looked up in the
    /// library's resources as a generated resource class does.</summary>
    internal static class Resources
    {
        private static readonly System.Resources.ResourceManager ResourceManager =
            new System.Resources.ResourceManager("Ixlerio.Common.Properties.Resources", typeof(Resources).Assembly);

        internal static string PrimaryFontFamily => ResourceManager.GetString("PrimaryFontFamily");

        internal static string DefaultFontFamily => ResourceManager.GetString("DefaultFontFamily");
    }
}
