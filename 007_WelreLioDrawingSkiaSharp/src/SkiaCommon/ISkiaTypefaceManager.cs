using SkiaSharp;

namespace WelreLio.SkiaCommon
{
    /// <summary>
    /// Finds the typeface that text is drawn and measured with.
    /// </summary>
    public interface ISkiaTypefaceManager
    {
        SKTypeface GetTypeface(string familyName);
    }
}
