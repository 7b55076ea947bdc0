// The character test that the converters call as WelreLio.Text.TextHelper (no file declares it).
namespace WelreLio.Text
{
    public static class TextHelper
    {
        public static bool IsWhiteSpace(char c)
        {
            return char.IsWhiteSpace(c);
        }
    }
}
