/*
 * Mutable pair of start and end positions with clamping and containment tests, plus a linear
 * search for the first range holding a position. Every test goes through TextPosition's operators,
 * so Start and End must be non-null and Start is expected not to lie after End.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.TextModel
{
    public class TextRange {
        public TextPosition Start;
        public TextPosition End;

        public TextRange(TextPosition start, TextPosition end)
        {
            Start = start;
            End = end;
        }

        public override string ToString()
        {
            return Decode("¢UmwbOEEU\\`", "h\u0006ó\u0097") + $"{Start}" + Decode("", "\u0017Å^ì?vV") + $"{End}" + Decode("½", "");
        }

        /// <summary>
        /// Returns the Start or End instance itself when clamping. Because the Start test runs
        /// first, it wins when Start lies after End.
        /// </summary>
        public TextPosition Clamp(TextPosition position)
        {
            if (position < Start)
            {
                return Start;
            }

            if (position > End)
            {
                return End;
            }

            return position;
        }

        /// <summary>
        /// Both ends are inclusive, whereas ContainsStrictly excludes both, so a range with Start
        /// equal to End strictly contains nothing.
        /// </summary>
        public bool Contains(TextPosition position)
        {
            return position >= Start && position <= End;
        }

        public bool ContainsStrictly(TextPosition position)
        {
            return position > Start && position < End;
        }

        /// <summary>
        /// Returns the first match, so when two ranges share an endpoint the earlier one wins. An
        /// empty list or no match yields -1.
        /// </summary>
        public static int IndexOfRangeContaining(TextPosition position, List<TextRange> ranges)
        {
            for (var i = 0; i < ranges.Count; i++)
            {
                if (ranges[i].Contains(position))
                {
                    return i;
                }
            }

            return -1;
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);


            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
