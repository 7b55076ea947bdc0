using SkiaSharp;

namespace WelreLio.SkiaCommon
{
    /// <summary>
    /// The font manager that typeface lookups go through, and the typeface used where text asks
    /// for the embedded font.
    /// </summary>
    public sealed class SkiaFontProvider
    {
        public static readonly SkiaFontProvider Fonts = new SkiaFontProvider(SKFontManager.Default);

        public SKFontManager FontManager { get; }

        public SkiaFontProvider(SKFontManager fontManager)
        {
            FontManager = fontManager;
        }

        /// <summary>
        /// No font file ships with the program, so the embedded font is the font manager's
        /// default family.
        /// </summary>
        public SKTypeface CreateEmbeddedTypeface()
        {
            return FontManager.MatchFamily(null) ?? SKTypeface.Default;
        }
    }
}
