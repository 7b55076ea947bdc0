using SkiaSharp;

namespace WelreLio.SkiaCommon
{
    /// <summary>
    /// Finds the typeface that text is drawn and measured with.
    /// </summary>
    public interface ISkiaTypefaceManager
    {
        SKTypeface GetTypeface(string familyName);

        /// <summary>
        /// The typeface of the family, or a fallback, that can draw the character.
        /// </summary>
        SKTypeface GetTypefaceForCharacter(string familyName, bool useEmbeddedFont, char character);
    }
}
