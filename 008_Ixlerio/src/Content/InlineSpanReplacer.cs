/*
 * Finds inline spans built from an opening marker, a middle separator and a closing marker, and
 * hands them to the shared token replacement in the base class. FindMatches scans left to right
 * and turns each span into a three-group match. Replace runs it over the whole text before passing
 * the matches on.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.Content
{
    public class InlineSpanReplacer : TokenReplacerBase
    {
        /// <summary>
        /// A candidate is dropped, and scanning resumes one character past its opening, when a
        /// newline lies inside it or a parenthesis appears after the first character of its third
        /// part. For opening 5, separator 10 and closing 20, the groups are the span at 5 with
        /// length 16, the part at 7 with length 3, and the part at 12 with length 8.
        /// </summary>
        public static List<TokenMatch> FindMatches(string text)
        {
            List<TokenMatch> list = new List<TokenMatch>();
            if (text == null)
            {
                return list;
            }
            int num = 0;
            while (true)
            {
                int num2 = text.IndexOf(Decode("[Ú", "iË1\u0014Í/F\r\u007F\t]]"), num);
                if (num2 == -1)
                {
                    break;
                }
                int num3 = text.IndexOf(Decode("\u0003M", "óã¾ÇÚêîJ¯\u001F\u009A/"), num2);
                if (num3 == -1)
                {
                    break;
                }
                int num4 = text.IndexOf(Decode("\u008A", "g»\u0093ì:"), num3);
                if (num4 == -1)
                {
                    break;
                }
                int num5 = text.IndexOf('\n', num2);
                if (num5 > num2 && num5 < num4)
                {
                    num = num2 + 1;
                    continue;
                }
                int num6 = text.IndexOf('(', num3 + 2);
                if (num6 > num3 + 2 && num6 < num4)
                {
                    num = num2 + 1;
                    continue;
                }
                TokenMatch item = new TokenMatch(new TokenGroup[3]
                {
                    new TokenGroup(num2, text.Substring(num2, num4 - num2 + 1)),
                    new TokenGroup(num2 + 2, text.Substring(num2 + 2, num3 - (num2 + 2))),
                    new TokenGroup(num3 + 2, text.Substring(num3 + 2, num4 - (num3 + 2)))
                });
                list.Add(item);
                // Resuming after the closing marker keeps matches from overlapping.
                num = num4 + 1;
            }
            return list;
        }

        public static string Replace(string text, Func<TokenMatch, string> replacement, int maxCount = -1, int startIndex = 0)
        {
            return TokenReplacerBase.Replace(text, FindMatches(text), replacement, maxCount, startIndex);
        }

        /// <summary>
        /// XORs each character with the sum of the key's first four characters plus seven times its
        /// index, modulo 255, so the output keeps the input's length.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
