namespace Ixlerio
{
    /// <summary>
    /// The character classes the Markdown converters ask about (CharUtils, called by them and declared
    /// nowhere): white space, word characters (letters and digits) and punctuation, as .NET classes them.
    /// </summary>
    public static class CharUtils
    {
        public static bool IsWhiteSpace(char c) => char.IsWhiteSpace(c);

        public static bool IsWordCharacter(char c) => char.IsLetterOrDigit(c);

        public static bool IsPunctuation(char c) => char.IsPunctuation(c);
    }
}
