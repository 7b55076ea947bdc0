/*
 * Finds link-like spans in text without using a regex. Each span has a two-character opener, a
 * two-character separator and a one-character closer. Candidates that contain a line break, or
 * have an opening parenthesis after the separator, are skipped. Every hit becomes a MatchResult
 * with three groups, and Replace passes these matches to MatchReplacer.Replace.
 */
using System;
using System.Collections.Generic;
using Ixlerio.TextModel;

namespace Ixlerio.Content
{
    public class LinkPatternRegex : MatchReplacer
    {
        public static List<MatchReplacer.MatchResult> Matches(string input)
        {
            List<MatchReplacer.MatchResult> matches = new List<MatchReplacer.MatchResult>();
            if (input == null)
            {
                // Null input gives an empty list rather than an exception.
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
                // If no separator or closer follows an opener, the whole scan stops, even if later
                // openers exist.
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
                // A newline inside the span rejects this opener only, and the search resumes one
                // character after it.
                if (lineBreak > start && lineBreak < end)
                {
                    searchFrom = start + 1;
                    continue;
                }
                int openParen = input.IndexOf('(', separator + 2);
                // A parenthesis right at separator+2 is allowed; one later in the target text
                // rejects the candidate.
                if (openParen > separator + 2 && openParen < end)
                {
                    searchFrom = start + 1;
                    continue;
                }
                // Group 0 is the whole span with the closer included, group 1 the text between
                // opener and separator, and group 2 the text between separator and closer. With
                // opener 10, separator 15 and closer 20, the groups start at 10, 12 and 17, with
                // lengths 11, 3 and 3.
                MatchReplacer.MatchResult match = new MatchReplacer.MatchResult(new MatchReplacer.MatchGroup[] { new MatchReplacer.MatchGroup(start, input.Substring(start, end - start + 1)), new MatchReplacer.MatchGroup(start + 2, input.Substring(start + 2, separator - (start + 2))), new MatchReplacer.MatchGroup(separator + 2, input.Substring(separator + 2, end - (separator + 2))) });
                matches.Add(match);
                // Resuming after the closer keeps matches from overlapping.
                searchFrom = end + 1;
            }
            return matches;
        }

        public static string Replace(string input, Func<MatchReplacer.MatchResult, string> evaluator, int count = -1, int startat = 0)
        {
            // Matches are computed over the whole input, and count and startat are passed through
            // unchanged.
            return MatchReplacer.Replace(input, Matches(input), evaluator, count, startat);
        }

        private static string Decode(string text, string key)
        {
            // Same scheme as in FileCache: a seed from four key characters, then a
            // position-dependent XOR mask modulo 255.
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
