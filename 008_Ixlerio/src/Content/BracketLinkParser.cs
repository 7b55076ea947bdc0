/*
 * Finds bracketed link patterns in text and passes them to a shared replacement routine.
 * FindMatches scans left to right for an opening, a middle and a closing marker, and records each
 * accepted match as three groups with their start offsets. ReplaceAll feeds these matches,
 * together with the caller's callback, count and start arguments, into the base class routine.
 */
using WelreLio._xx_x_C_____x__x__x___.__x__x___x__xxx_;

namespace Ixlerio.Content
{
    public class BracketLinkParser : BracketLinkReplacerBase
    {
        /// <summary>
        /// Null text gives an empty list. Accepted matches never overlap, because the search
        /// resumes after the closing marker.
        /// </summary>
        public static List<BracketLinkMatch> FindMatches(string text)
        {
            var matches = new List<BracketLinkMatch>();
            if (text == null)
            {
                return matches;
            }

            var searchStart = 0;
            for (
                ; ;
            )
            {
                // A missing marker ends the whole scan, and matches found earlier are still
                // returned.
                var openIndex = text.IndexOf(Decode("ê\u0089", "½ø\u0086\u008E"), searchStart);
                if (openIndex == -1)
                {
                    break;
                }

                var middleIndex = text.IndexOf(Decode("\u0011{", "\u0004}¾\u000Cï\u001C"), openIndex);
                if (middleIndex == -1)
                {
                    break;
                }

                var closeIndex = text.IndexOf(Decode("²", "Òà¿(5Oó¦q¬"), middleIndex);
                if (closeIndex == -1)
                {
                    break;
                }

                // A candidate is rejected in two cases: a newline lies between the opening and
                // closing markers, or a '(' lies after the first character following the middle
                // marker and before the close. The scan then retries one character past this
                // opening marker.
                if (text.IndexOf('\n', openIndex) is var newLineIndex && newLineIndex > openIndex && newLineIndex < closeIndex)
                {
                    searchStart = openIndex + 1;
                }
                else if (text.IndexOf('(', middleIndex + 2) is var parenIndex && parenIndex > middleIndex + 2 && parenIndex < closeIndex)
                {
                    searchStart = openIndex + 1;
                }
                else
                {
                    // The three groups are the whole match including both ends, the text between
                    // the opening and middle markers, and the text between the middle and closing
                    // markers. For example, open at 5, middle at 12 and close at 20 gives (5,
                    // text[5..21]), (7, text[7..12]) and (14, text[14..20]).
                    matches.Add(new(
                        new[]
                        {
                            new BracketLinkGroup(openIndex, text[openIndex..(closeIndex + 1)]), new BracketLinkGroup(openIndex + 2, text[(openIndex + 2)..middleIndex]), new BracketLinkGroup(middleIndex + 2, text[(middleIndex + 2)..closeIndex])
                        }));
                    searchStart = closeIndex + 1;
                }
            }

            return matches;
        }

        public static string ReplaceAll(string text, Func<BracketLinkMatch, string> replacement, int maxCount = -1, int startIndex = 0)
        {
            return BracketLinkReplacerBase._xx_____xxxx_xx_xxxxxx(text, FindMatches(text), replacement, maxCount, startIndex);
        }

        private static string Decode(string cipherText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = cipherText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
