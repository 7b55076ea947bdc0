// The character classes that the converters and the Markdown parser call as WelreLio.Text.CharacterClasses
// (also called WelreLio.TextUtilities.Characters and WelreLio.Text.TextHelper; no file declares it).
namespace WelreLio.Text
{
    public static class CharacterClasses
    {
        public static bool IsWhitespace(char c)
        {
            return char.IsWhiteSpace(c);
        }

        public static bool IsPunctuation(char c)
        {
            return char.IsPunctuation(c) || char.IsSymbol(c);
        }

        public static bool IsSeparator(char c)
        {
            return IsWhitespace(c) || IsPunctuation(c);
        }

        public static bool IsWordCharacter(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        public static bool IsWordStart(char c)
        {
            return char.IsLetterOrDigit(c);
        }
    }
}
