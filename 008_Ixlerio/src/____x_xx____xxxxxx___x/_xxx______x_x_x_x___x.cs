/*
 * Scans text for spans made of an opening token, a middle token and a closing token, all on one
 * line. It returns each span as three groups: the whole span, the text between the opening and
 * middle tokens, and the text after the middle token. The replace helper feeds these matches to
 * the base class. The tokens are built at run time by a character XOR routine.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public class _xxx______x_x_x_x___x : MarkdownFinderBase
    {
        /// <summary>
        /// Returns the matches in text order. Null text gives an empty list. The offsets assume the
        /// opening and middle tokens are each two characters long.
        /// </summary>
        public static List<MarkdownFinderBase.MarkdownFinderMatch> _x___xx_x_xx__________x_(string text)
        {
            List<MarkdownFinderBase.MarkdownFinderMatch> matches = new List<MarkdownFinderBase.MarkdownFinderMatch>();

            // Nil test
            if (text == null)
            {
                return matches;
            }

            // Loop finding stuff
            int searchStart = 0;
            // Each pass either rejects a candidate and retries one character after its opening
            // token, or records a match. It stops as soon as any token is missing.
            while (true)
            {
                // Find the opening token
                int openIndex = text.IndexOf(Decode("v\u0005", ""), searchStart);
                if (openIndex == -1)
                    break;

                // Get the Middle token
                int middleIndex = text.IndexOf(Decode("4X", "èªQ\u0084[\u0013"), openIndex);
                if (middleIndex == -1)
                    break;

                // Get the closing token
                int closeIndex = text.IndexOf(Decode("\u009E", "f6_»'Cªù"), middleIndex);
                if (closeIndex == -1)
                    break;

                // No newlines between them
                int newlineIndex = text.IndexOf('\n', openIndex);
                // A newline inside the span rejects it. A newline before openIndex gives a smaller
                // index and is ignored.
                if (newlineIndex > openIndex && newlineIndex < closeIndex)
                {
                    searchStart = openIndex + 1;
                    continue;
                }

                // No (s between them
                int parenIndex = text.IndexOf('(', middleIndex + 2);
                // A '(' anywhere in the third segment rejects the candidate.
                if (parenIndex > middleIndex + 2 && parenIndex < closeIndex)
                {
                    searchStart = openIndex + 1;
                    continue;
                }

                // Example: opening at 0, middle at 5, closing at 9 gives groups (0, length 10),
                // (2, length 3) and (7, length 2).
                MarkdownFinderMatch match = new MarkdownFinderMatch(new MarkdownFinderGroup[]
			    {
                    new MarkdownFinderGroup(openIndex, text.Substring(openIndex, (closeIndex - openIndex) + 1)),
                    new MarkdownFinderGroup(openIndex + 2, text.Substring(openIndex + 2, middleIndex - (openIndex + 2))),
                    new MarkdownFinderGroup(middleIndex + 2, text.Substring(middleIndex + 2, closeIndex - (middleIndex + 2))),
			    });
                matches.Add(match);

                // Resuming after the closing token keeps matches from overlapping.
                searchStart = closeIndex + 1;
            }

            return matches;
        }

        public static string Replace(string text, Func<MarkdownFinderMatch, string> replacer, int limit = -1, int offset = 0)
        {
            // limit and offset are passed through unchanged to the base Replace.
            return MarkdownFinderBase.Replace(text, _x___xx_x_xx__________x_(text), replacer, limit, offset);
        }

        private static string Decode(string encoded, string key)
        {
            // The seed is the sum of the first four key characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
