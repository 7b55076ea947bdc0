// Gap: the text helper of WelreLio._xxx______xxxxx_xx__xxx_ that the search tokenizer (SearchTokenizer in
// SearchToken.cs beside this file) calls, declared nowhere; only the three members it calls. From its calls:
// every word and the search text go through ToLowerInvariant before they are compared (a term is matched without
// regard to case), a thought's name and the text the initials are taken from go through RemoveDiacritics first
// (its accents dropped, so "Café" and "Cafe" give one token), and WordSeparators are the characters words are
// split at, of which a text's first one, when it is not a space, keeps the text's leading chunk ("#todo") as a token.
using System.Globalization;
using System.Text;

namespace WelreLio._xxx______xxxxx_xx__xxx_
{
    public static partial class _____x__x___x_xxxx__x__
    {
        /// <summary>The word separators: white space and the punctuation that ends or opens a word.</summary>
        public static readonly char[] WordSeparators =
        {
            ' ', '\t', '\r', '\n', '.', ',', ';', ':', '!', '?', '"', '\'', '(', ')', '[', ']', '{', '}', '<', '>',
            '/', '\\', '|', '#', '@', '&', '*', '+', '=', '~', '^', '%', '$', '`',
        };

        /// <summary>The text as search terms compare it: lower case, culture-independent.</summary>
        public static string ToLowerInvariant(string text)
        {
            return text?.ToLowerInvariant();
        }

        /// <summary>The text without its accents and other combining marks.</summary>
        public static string RemoveDiacritics(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            string decomposed = text.Normalize(NormalizationForm.FormD);
            StringBuilder builder = new StringBuilder(decomposed.Length);
            foreach (char character in decomposed)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(character) != UnicodeCategory.NonSpacingMark)
                {
                    builder.Append(character);
                }
            }
            return builder.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
