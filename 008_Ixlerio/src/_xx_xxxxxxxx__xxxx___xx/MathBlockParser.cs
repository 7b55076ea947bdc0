/*
 * Scans text for blocks bounded by three marker strings decoded at run time, and turns each
 * accepted block into a three-group match result. Replace passes these matches, with the caller's
 * evaluator, to the base class's Replace. FindMatches walks the text from left to right, keeping a
 * search start that moves past each accepted block, or one character past each rejected candidate.
 * A candidate is rejected if it spans a newline or has an opening parenthesis in its body.
 */
using System;
using System.Collections.Generic;
using _x__xxxx_x__xx_xxxx_xx = Ixlerio.TextModel.MatchReplacer;


namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
    public class MathBlockParser : _x__xxxx_x__xx_xxxx_xx
    {
        public static List<_x__xxxx_x__xx_xxxx_xx.MatchResult> FindMatches(string text)
        {
            List<_x__xxxx_x__xx_xxxx_xx.MatchResult> matches = new List<_x__xxxx_x__xx_xxxx_xx.MatchResult>();
            if (text == null)
            {
                return matches;
            }
            int searchStart = 0;
            while (true)
            {
                int delimiterStart = text.IndexOf(DecodeString("o\u000E", "x\u0018>\u007Fp"), searchStart);
                // If any of the three markers cannot be found, the scan ends, and the matches
                // collected so far are still returned.
                if (delimiterStart == -1) break;
                int beginMath = text.IndexOf(DecodeString("½Ï", ""), delimiterStart);
                if (beginMath == -1) break;
                int endMath = text.IndexOf(DecodeString("-", ""), beginMath);
                if (endMath == -1) break;
                int newLine = text.IndexOf('\n', delimiterStart);
                // A newline after the opening marker but before the closing one rejects the
                // candidate. The search then resumes one character later, so a later opening
                // marker inside the same span can still start a match.
                if (newLine > delimiterStart && newLine < endMath)
                {
                    searchStart = delimiterStart + 1;
                }
                else
                {
                    int parenthesis = text.IndexOf('(', beginMath + 2);
                    // The comparison is strict, so a parenthesis at exactly beginMath + 2, the
                    // first body character, does not reject the candidate.
                    if (parenthesis > beginMath + 2 && parenthesis < endMath)
                    {
                        searchStart = delimiterStart + 1;
                    }
                    else
                    {
                        // The opening markers are treated as two characters wide. For example,
                        // with openings at 0 and 5 and the closing marker at 9, group 0 is the ten
                        // characters from 0 to 9 inclusive, group 1 is the three characters from
                        // 2, and group 2 is the two characters from 7.
                        _x__xxxx_x__xx_xxxx_xx.MatchResult fullMatch = new _x__xxxx_x__xx_xxxx_xx.MatchResult(new _x__xxxx_x__xx_xxxx_xx.MatchGroup[]
                        {
                            new _x__xxxx_x__xx_xxxx_xx.MatchGroup(delimiterStart, text.Substring(delimiterStart, endMath - delimiterStart + 1)),
                            new _x__xxxx_x__xx_xxxx_xx.MatchGroup(delimiterStart + 2, text.Substring(delimiterStart + 2, beginMath - (delimiterStart + 2))),
                            new _x__xxxx_x__xx_xxxx_xx.MatchGroup(beginMath + 2, text.Substring(beginMath + 2, endMath - (beginMath + 2)))
                        });
                        matches.Add(fullMatch);
                        searchStart = endMath + 1;
                    }
                }
            }
            return matches;
        }

        public static string Replace(string input, Func<_x__xxxx_x__xx_xxxx_xx.MatchResult, string> evaluator, int count = -1, int startAt = 0)
        {
            return _x__xxxx_x__xx_xxxx_xx.Replace(input, FindMatches(input), evaluator, count, startAt);
        }

        private static string DecodeString(string encoded, string seed)
        {
            // The key is the sum of the first four seed characters, truncated to a char. Each
            // character is then XORed with (key + 7 * i) % 255, so the mask changes with position.
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }

            return new string(chars);
        }

    }
}
