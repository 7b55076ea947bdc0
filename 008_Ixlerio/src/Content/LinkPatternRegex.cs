using System;
using System.Collections.Generic;

namespace Ixlerio.Content
{
    public class LinkPatternRegex : CustomRegex
    {
        public static List<CustomRegex.Match> Matches(string input)
        {
            List<CustomRegex.Match> matches = new List<CustomRegex.Match>();
            if (input == null)
            {
                return matches;
            }
            int searchFrom = 0;
            while (true)
            {
                int start = input.IndexOf(Decode("ú¹", "n7º{*WýúK®e#"), searchFrom);
                if (start == -1)
                {
                    break;
                }
                int separator = input.IndexOf(Decode("K5", "\u009Bßë®ñ8"), start);
                if (separator == -1)
                {
                    break;
                }
                int end = input.IndexOf(Decode("i", "AT|.ì"), separator);
                if (end == -1)
                {
                    break;
                }
                int lineBreak = input.IndexOf('\n', start);
                if (lineBreak > start && lineBreak < end)
                {
                    searchFrom = start + 1;
                    continue;
                }
                int openParen = input.IndexOf('(', separator + 2);
                if (openParen > separator + 2 && openParen < end)
                {
                    searchFrom = start + 1;
                    continue;
                }
                CustomRegex.Match match = new CustomRegex.Match(new CustomRegex.Group[] { new CustomRegex.Group(start, input.Substring(start, end - start + 1)), new CustomRegex.Group(start + 2, input.Substring(start + 2, separator - (start + 2))), new CustomRegex.Group(separator + 2, input.Substring(separator + 2, end - (separator + 2))) });
                matches.Add(match);
                searchFrom = end + 1;
            }
            return matches;
        }

        public static string Replace(string input, Func<CustomRegex.Match, string> evaluator, int count = -1, int startat = 0)
        {
            return CustomRegex.Replace(input, Matches(input), evaluator, count, startat);
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
