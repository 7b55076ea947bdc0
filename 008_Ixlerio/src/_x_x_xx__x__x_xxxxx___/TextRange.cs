/*
 * Pairs two TextPosition bounds and answers whether a position falls inside them, inclusively or
 * strictly. It also clamps a position to the bounds and finds the first range in a list that
 * contains a position. All comparisons go through TextPosition's operators, which order by line
 * and then column. Start and End are public and mutable, and the results below hold when Start is
 * not after End.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    /// <summary>
    /// 由起點與終點組成的文字範圍
    /// </summary>
    public class TextRange
    {
        public TextPosition Start;
        public TextPosition End;

        public TextRange(TextPosition start, TextPosition end)
        {
            Start = start;
            End = end;
        }

        /// <returns></returns>
        public override string ToString()
        {
            return $@"{DecodeText("", "")}{Start}{DecodeText("wsHL", "")}{End}{DecodeText("[", "")}";
        }

        /// <summary>
        /// 將位置限制在範圍內
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public TextPosition Clamp(TextPosition position)
        {
            if (position < Start)
                return Start;
            if (position > End)
                return End;
            return position;
        }
        /// <summary>
        /// 位置落在範圍內（含頭尾）
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool Contains(TextPosition position)
        {
            return position >= Start && position <= End;
        }
        /// <summary>
        /// 位置落在範圍內（不含頭尾）
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool ContainsStrictly(TextPosition position)
        {
            // Excludes both ends: (2,5) is contained by (2,0)-(2,5) but not strictly.
            return position > Start && position < End;
        }

        #region 輔助方法
        /// <summary>
        /// 還原編碼過的字串
        /// </summary>
        /// <param name="text"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
        /// <summary>
        /// 在 list 中尋找包含此位置的範圍，回傳其索引，找不到時回傳 -1
        /// </summary>
        /// <param name="position"></param>
        /// <param name="ranges"></param>
        /// <returns></returns>
        public static int FindContaining(TextPosition position, List<TextRange> ranges)
        {
            // Returns the first match, so with overlapping ranges the earlier list entry wins; an
            // empty list gives -1.
            for (int i = 0; i < ranges.Count; i++)
                if (ranges[i].Contains(position))
                    return i;
            return -1;
        }
        #endregion
    }
}
