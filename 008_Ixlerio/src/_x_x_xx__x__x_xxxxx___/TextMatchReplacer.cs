/*
 * Rebuilds a string by copying the text between matches verbatim and putting the evaluator's
 * output in place of each match span. MatchResult and MatchGroup hold match data, and a match's
 * Index, Value and Length come from its first group. Matches must be ordered by Index, must not
 * overlap, and must start at or after startAt, or Substring receives a negative length.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    public class TextMatchReplacer
    {
        /// <param name="input">須替換的原字串</param>
        /// <param name="matches">待替換的匹配結果</param>
        /// <param name="evaluator">由匹配結果產生替換文字</param>
        /// <param name="count">最多替換多少個匹配，-1時全部都換，0時即不換</param>
        /// <param name="startAt">自第幾個字元開始替換，一般為0</param>
        internal static string ReplaceMatches(string input, List<MatchResult> matches, Func<MatchResult, string> evaluator, int count = -1, int startAt = 0)
        {
            if (count == 0)
                return input;

            var builder = new StringBuilder();
            // Text before startAt is copied unchanged.
            if (startAt > 0)
                builder.Append(input.Substring(0, startAt));
            var lastEnd = startAt; // 上次到哪，自此開始附加上下文字元
            var replaced = 0;

            // Example: input "abcdef", matches (1,"bc") and (4,"e"), evaluator returning "X". The
            // loop appends "a", "X", "d", "X", then the tail "f" is added after the loop, giving
            // "aXdXf".
            foreach (var match in matches)
            {
                // 把每個 match 之前的字串塞進去
                builder.Append(
                        input.Substring(lastEnd,
                                match.Index - lastEnd));

                // 把每個 match 的替換內容塞進去
                string replacement = evaluator(match);
                builder.Append(replacement);

                // 記錄該輪 match 的原字串尾端位置，下一輪把這中間文字塞進去
                lastEnd = match.Index +
                    match.Length;
                replaced++;
                // replaced is at least 1 here, so a negative count never matches and every match
                // is replaced; with count 1 the example above stops after the first match and
                // gives "aXdef".
                if (replaced == count)
                    break;
            }

            // 最後把原字串收尾部份塞進去
            builder.Append(input.Substring(lastEnd));

            return builder.ToString();
        }

        /// <summary>
        /// 用來存放群組結果的類別，一如C#系統的 Group
        /// </summary>
        public class MatchGroup
        {
            public readonly int Index;
            public readonly string Value;
            public int Length { get { return Value.Length; } }
            public MatchGroup(int index, string value)
            {
                Index = index;
                Value = value;
            }
        }

        /// <summary>
        /// 用來存放匹配結果的類別，一如C#系統的 Match
        /// </summary>
        public class MatchResult
        {
            /// <summary>
            /// 所有群組
            /// </summary>
            public readonly MatchGroup[] Groups;
            /// <summary>
            /// 第一個 Group 的 Index，實際上使用上也相當於配對到之字串的開始位置
            /// </summary>
            public int Index { get { return Groups[0].Index; } }

            /// <summary>
            /// 第一個 Group 匹配成功的文字，實際上使用上也相當於配對到之字串
            /// </summary>
            public string Value { get { return Groups[0].Value; } }

            /// <summary>
            /// 第一個 Group 匹配成功的文字長度，實際上使用上也相當於配對到之字串的長度
            /// </summary>
            public int Length { get { return Groups[0].Length; } }

            /// <summary>
            /// groups must hold at least one element, since Index, Value and Length all read
            /// Groups[0].
            /// </summary>
            public MatchResult(MatchGroup[] groups)
            {
                Groups = groups;
            }
        }
    }
}
