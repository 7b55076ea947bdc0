/*
 * Sortable key for messages. CompareTo orders keys by Line, then by the integer value of Kind,
 * then by id. id is a sequence number taken from a static counter that every constructor call
 * increments, so keys with equal line and kind sort in creation order. Equals compares only id, so
 * two separately built keys with identical fields are unequal, while copies of one value are
 * equal. The shifting constructor corrects the line through ShiftLine before delegating to the
 * plain constructor.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    /// <summary>
    /// 訊息的排序鍵
    /// </summary>
    public struct MessageKey : IComparable
    {
        public readonly _xx_xxxxx_x__xxx_xxxxxx Kind;  // 種類
        public readonly string Text;  // 須比對之字串
        public readonly string Key;  // 區分字串
        public readonly int Line;  // 行號
        public readonly bool IsString;  // 是否為字串

        /// <summary>
        /// Shared by all instances; Empty's static initializer runs after this one, so Empty takes
        /// id 1.
        /// </summary>
        private static int counter = 0;
        public readonly static MessageKey Empty =
            new MessageKey(_xx_xxxxx_x__xxx_xxxxxx.__xxxx_xxxxxxxxxxx___xxx, 0, false, null, null);

        /// <summary>
        /// shifts must not be null, since ShiftLine enumerates it with foreach.
        /// </summary>
        public MessageKey(_xx_xxxxx_x__xxx_xxxxxx kind, int line, List<Tuple<int, int>> shifts,
            bool isString, string text = null, string key = null)
            : this(kind, ShiftLine(line, shifts), isString, text, key)
        {
        }
        public MessageKey(_xx_xxxxx_x__xxx_xxxxxx kind, int line, bool isString, string text = null,
            string key = null)
        {
            Kind = kind;
            Line = line;
            IsString = isString;
            Text = text;
            Key = key;
            counter++;
            id = counter;
        }
        private readonly int id;  // 唯一碼

        /// <summary>
        /// 比較兩個鍵
        /// </summary>
        /// <param name="obj">參考用之鍵</param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // 1. 以行號排序
            int lineDiff = Line - ((MessageKey)obj).Line;
            if (lineDiff != 0)
                return lineDiff;
            // 2. 以種類排序
            int kindDiff = (int)Kind - (int)((MessageKey)obj).Kind;
            if (kindDiff != 0)
                return kindDiff;
            // 3. 以唯一碼排序
            return id - ((MessageKey)obj).id;
        }
        /// <summary>
        /// 依位移清單修正行號
        /// </summary>
        /// <param name="line"></param>
        /// <param name="shifts"></param>
        /// <returns></returns>
        private static int ShiftLine(int line, List<Tuple<int, int>> shifts)
        {
            foreach (Tuple<int, int> shift in shifts)
                if (shift.Item1 < line)
                    line += shift.Item2;
            return line;
        }
        /// <summary>
        /// 比較兩個鍵是否相等（依唯一碼）
        /// </summary>
        /// <param name="obj">參考用之鍵</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is MessageKey))
                return false;
            return ((MessageKey)obj).id == id;
        }
    }
}
