/*
 * Scans text for segments made of an opening marker, a middle marker and a closing marker, which
 * Decode builds at runtime, and returns each accepted segment as a CodeMatch with three groups:
 * the whole span, the text between the opening and middle markers, and the text between the middle
 * and closing markers. A candidate is rejected if a newline or an opening parenthesis falls inside
 * it. Replace hands these matches and a caller's replacer to the base-class routine.
 */
using static Ixlerio._x_x_xxxx______xx___x__x.CodeReplacerBase;

namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public class CodeMatcher : CodeReplacerBase
    {
        public static System.Collections.Generic.List<
            CodeReplacerBase.CodeMatch
            > FindMatches(string text)
        {
            System.Collections.Generic.List
                <CodeReplacerBase.CodeMatch>
                matches = new System.Collections.Generic.List
                <CodeReplacerBase.CodeMatch>();
            int position = 0;
            while (true)
            {
                // The search resumes at position, which moves one character past a rejected start
                // or just past an accepted match's closing marker, so accepted matches never
                // overlap.
                int start = text.IndexOf(Decode(">}", "D\u0089\u0086Êëúh\t}Ù8\u000B"), position);
                if (start == -1)
                {
                    break;
                }
                int middle = text.IndexOf(
                    Decode("fj", "Vü¤C|3\u0099\u001B"), start);
                if (middle == -1)
                {
                    break;
                }
                int end = text.IndexOf(Decode("/", "²F±[>o\u0086m"), middle);
                if (end == -1)
                {
                    break;
                }
                // A newline after start but before the closing marker rejects this candidate and
                // retries one character later; the lineBreak > start test also discards -1,
                // meaning no newline at all.
                int lineBreak = text.IndexOf('\n', start);
                if (lineBreak > start && lineBreak < end)
                {
                    position = start + 1;
                }
                else
                {
                    // The search begins two characters past middle, the same width the group
                    // offsets below use for the middle marker.
                    int bracket = text.IndexOf('(', middle + 2);
                    if (bracket > middle + 2 && bracket < end)
                    {
                        position = start + 1;
                    }
                    else
                    {
                        // Example: start=10, middle=15, end=20 gives a whole group at 10 of length
                        // 11, a second group at 12 of length 3, and a third at 17 of length 3.
                        matches.Add(
                            new CodeReplacerBase.CodeMatch(
                            new CodeReplacerBase.CodeMatchGroup(start,
                            text.Substring(start, end - start + 1)),
                            new CodeReplacerBase.CodeMatchGroup(start + 2,
                            text.Substring(start + 2, middle - (start + 2))),
                            new CodeReplacerBase.CodeMatchGroup(middle + 2,
                            text.Substring(middle + 2, end - (middle + 2))))
                         );
                        position = end + 1;
                    }
                }
            }
            return matches;
        }
        public static string Replace(string
            text,
            System.Func<CodeReplacerBase.CodeMatch, string
                > replacer,
            int count = -1, int startIndex = 0)
        {
            // Every match in the whole text is passed; count and startIndex go through unchanged,
            // defaulting to -1 and 0.
            return CodeReplacerBase.__xxx_xxxx__x_xx_xx____(text,
                FindMatches(text),
                replacer, count, startIndex);
        }
        /// <summary>
        /// Each output char is the input char XORed with (seed + i*7) % 255, where seed is the sum
        /// of the key's first four chars, so the key needs at least four chars and the output has
        /// the input's length; with seed 300, char 0 uses 45 and char 1 uses 52.
        /// </summary>
        private static string Decode(string
            text, string key)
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
