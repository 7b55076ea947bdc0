/*
 * Rebuilds a string by replacing supplied matches with text from a caller-supplied evaluator and
 * copying the unmatched stretches between them unchanged. MatchResult wraps an array of MatchGroup
 * values, and group 0 supplies the overall index, value and length. Replace uses only group 0's
 * span, while the evaluator can read every group. Matches must arrive sorted by index, must not
 * overlap, and must start at or after startAt, because each step copies from the current position
 * up to the next match's index.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.TextModel
{
    public class MatchReplacer {
        /// <summary>
        /// A count of -1, or any negative value, never equals replaced, so every match is replaced.
        /// For example, input "a1b2c3" with matches at index 1 and index 3, each of length 1, and
        /// count 1 gives "a" + replacement + "b2c3".
        /// </summary>
        internal static string Replace(string input, List<MatchResult> matches, Func<MatchResult, string> evaluator, int count = -1, int startAt = 0)
        {
            // A count of zero returns the input before the evaluator is ever called.
            if (count == 0)
            {
                return input;
            }

            var builder = new StringBuilder();

            // The prefix before startAt is copied verbatim, and position then starts at startAt.
            if (startAt > 0)
            {
                builder.Append(input.Substring(0, startAt));
            }

            var position = startAt;
            var replaced = 0;

            foreach (var match in matches)
            {
                // If a match index precedes the current position, the length argument is negative
                // and Substring throws ArgumentOutOfRangeException. This is why ordered,
                // non-overlapping matches are required.
                builder.Append(input.Substring(position, match.Index - position));
                var replacement = evaluator(match);
                builder.Append(replacement);
                position = match.Index + match.Length;
                
                replaced++;
                if (replaced == count)
                {
                    break;
                }
            }

            // Copies everything after the last replaced match, including any matches left
            // untouched because count was reached.
            builder.Append(input.Substring(position));
            return builder.ToString();
        }

        /// <summary>
        /// Length is derived from Value, so Value must be non-null for Length to work.
        /// </summary>
        public class MatchGroup
        {
            public readonly int Index;
            public readonly string Value;
            public int Length => Value.Length;
            public MatchGroup(int index, string value)
            {
                Index = index;
                Value = value;
            }
        }

        public class MatchResult
        {
            public readonly MatchGroup[] Groups;
            /// <summary>
            /// Index, Value and Length all read Groups[0], so an empty group array throws on
            /// access.
            /// </summary>
            public int Index => Groups[0].Index;
            public string Value => Groups[0].Value;
            public int Length => Groups[0].Length;
            public MatchResult(MatchGroup[] groups)
            {
                Groups = groups;
            }
        }
    }
}
