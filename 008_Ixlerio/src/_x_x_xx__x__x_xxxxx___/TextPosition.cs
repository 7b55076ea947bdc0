using System;

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    /// <summary>
    /// 定義一個文字位置（行、欄）的類別
    /// </summary>
    public class TextPosition : IComparable, IEquatable<TextPosition>
    {
        public readonly int Line;
        public readonly int Column;

        public TextPosition(int line, int column)
        {
            Line = line;
            Column = column;
        }

        #region 基本操作

        public readonly static TextPosition None =
            new TextPosition(-1, 0);

        public static TextPosition Shift(
                TextPosition position, int offset)
        {
            return new TextPosition(
                    position.Line,
                    position.Column + offset);
        }

        /// <summary>
        /// 回傳 ToString 的狀態
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return $@"{Line}{DecodeText(@"¥", "Óï\"¹A¦\u009AºH^Ñ\u0082")}{Column}";
        }

        /// <summary>
        /// 比較兩個物件時，需要利用 Equals
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            TextPosition other = obj as TextPosition;
            if (other == null)
                return false;
            return Line == other.Line
            && Column == other.Column;
        }

        /// <summary>
        /// 當成為 Hash key 時，需要這個值來取得 hash key，高位為行(16位元)，低位為欄
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Line * 65536 +
                Column;
        }

        /// <summary>
        /// 比較兩個位置的前後，
        /// ret &lt; 0 則 this 較小，
        /// ret &gt; 0 則 this 較大，
        /// ret: 0 則 this 等於 obj。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            TextPosition other = obj as TextPosition;
            if (Line != other.Line)
                return Line - other.Line;
            return Column - other.Column;
        }
        #endregion

        #region IEquatable.Equals 方法
        /// <summary>
        /// 檢查相等時 - 與 Equals(object) 相同
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(TextPosition other)
        {
            return Line == other.Line
            && Column == other.Column;
        }
        #endregion

        #region 讓此類別可以進行運算，使用上較乾淨明確一些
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
        /// 若左邊較大，輔助用
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator >(TextPosition left, TextPosition right)
        {
            return left.CompareTo(right) > 0;
        }
        /// <summary>
        /// 若左邊較小，輔助用
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator <(TextPosition left, TextPosition right)
        {
            return left.CompareTo(right) < 0;
        }

        /// <summary>
        /// 若左邊較大等於，輔助用
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator >=(TextPosition left, TextPosition right)
        {
            return left.CompareTo(right) >= 0;
        }
        /// <summary>
        /// 若左邊較小等於，輔助用
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator <=(TextPosition left, TextPosition right)
        {
            return left.CompareTo(right) <= 0;
        }
        /// <summary>
        /// 若兩者相等則傳回 true，輔助用
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(TextPosition left, TextPosition right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (((object)left) == null)
                return false;
            if (((object)right) == null)
                return false;
            return left.Line == right.Line
                && left.Column == right.Column;
        }
        /// <summary>
        /// 若兩者不相等則傳回 true，輔助用
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(TextPosition left, TextPosition right)
        {
            return !(left == right);
        }

        /// <summary>
        /// 取得自 start 刪除 length 個字元後此位置的新位置
        /// </summary>
        /// <param name="start"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        internal TextPosition AdjustForDeletion(TextPosition start, int length)
        {
            if (start.Line != Line
                    || start.Column >= Column) return this;
            if (start.Column + length >= Column)
                return new TextPosition(Line, start.Column);
            return new TextPosition(Line,
                    Column - length);
        }

        /// <summary>
        /// 取得刪除 start 至 end 區塊後此位置的新位置
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        internal TextPosition AdjustForDeletion(TextPosition start, TextPosition end)
        {
            if (start >= this) return this;  // 位於刪除區塊之前，傳回自己
            if (this <= end) return start;
            int column, lineDelta;
            if (Line == end.Line)
            {
                // 情況 1，與區塊尾端同行，需計算縮短的偏移字數
                int shift;
                if (start.Line != end.Line)
                    shift = end.Column;
                else
                    shift = end.Column - start.Column;
                column = Column - shift;
            }
            else
            {
                // 情況 2，與區塊尾端不同行
                column = Column;
            }
            lineDelta = end.Line - start.Line;
            return new TextPosition(Line - lineDelta, column);
        }
        /// <summary>
        /// 取得自 start 補上 length 個字元後此位置的新位置
        /// </summary>
        /// <param name="start"></param>
        /// <param name="length"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        internal TextPosition AdjustForInsertion(TextPosition start, int length, _xx__xx__x_xx__x___x_xx_ document)
        {
            if (start > this) return this; // 原本就完全在該區塊之前，不用修改，返回本身
            var end = document._xx____x_x____x_xx_xxx_x(start, length, false);
            var inserted = document._____xx_xxxx_x_x__xx__xx(start, end, false);
            return AdjustForInsertion(start, inserted);
        }

        /// <summary>
        /// 以已知之補上的字串計算此位置的新位置
        /// </summary>
        /// <param name="start"></param>
        /// <param name="inserted"></param>
        /// <returns></returns>
        internal TextPosition AdjustForInsertion(TextPosition start, string inserted)
        {
            if (start > this) return this; // 原本就完全在該區塊之前，不用修改，返回本身
            // 計算換行數與最後一個換行字元之位置
            int searchFrom, newLines, lastNewLine, index;
            searchFrom = 0;
            newLines = 0;
            lastNewLine = -1;
            while ((index = inserted.IndexOf('\n', searchFrom)) != -1)
            {
                searchFrom = index + 1;
                newLines++;
                lastNewLine = index;
            }
            if (start.Line != Line)
            {
                // 與補上處不同行
                if (newLines == 0)
                {
                    // 若無換行，直接返回本身即可
                    return this;
                }
                else
                {
                    // 否則回傳新的行號
                    return new TextPosition(Line + newLines, Column);
                }
            }
            else
            {
                // 與補上處同行
                if (newLines == 0)
                {
                    // 未換到新行，直接傳回 行+0、欄+補上字串長度即可
                    return new TextPosition(Line, Column + inserted.Length);
                }
                else
                {
                    // 最後一個換行字元之後的字元長度
                    int tailLength = inserted.Length - lastNewLine - 1;
                    // 原本位於補上處之後的字元數
                    int offset = Column - start.Column;
                    return new TextPosition(Line + newLines, tailLength + offset);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 自定義的 exception
    /// </summary>
    public class TextPositionException : Exception
    {
        /// <param name="message">例外事件的訊息</param>
        public TextPositionException(string message) : base(message) { }
    }
}
