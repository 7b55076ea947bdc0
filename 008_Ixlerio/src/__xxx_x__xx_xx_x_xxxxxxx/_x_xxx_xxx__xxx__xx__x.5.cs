/*
 * Builds the lines of a code block around one row, splits them into the text before, at and after
 * that row, and handles a keyboard edit request on a single row. An edit strips styling markup in
 * five fixed passes and writes the row back only when its text changed. The file also converts
 * cursors to and from packed long indices and flat character offsets, and uses the per-row list of
 * unstyled visible characters to resolve columns. All of this reads the shared line count and the
 * row text getter kept elsewhere in the class.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using ReverseMarkdown;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
/// 啟筧核心程式碼
{
    public partial class _x_xxx_xxx__xxx__xx__x
    {
        /// 自索引值回應程式碼列表以及該行列首索引
        /// 夾帶輸出列首索引提供編輯器進行計算。
        public List<string> _____xx__x_xxxxxx_xxxx_x(int index, out int firstIndex)
        {
            // When the row does not qualify as a block, or the optional expansion is off, the
            // result holds only that row. Otherwise rows are gathered backward until a boundary
            // row, then the current row, then rows forward until the next boundary. firstIndex
            // reports which row lines[0] came from. An index at or past the line count yields an
            // empty list with firstIndex equal to index.
            List<string> lines = new List<string>();
            LinkedList<string> preceding = new LinkedList<string>();
            firstIndex = index;

            // 當程式沒有到行底時進行工作。
            if (index < __xxx_x_____xxxx_xxx___x)
            {

                // 遇到呈現式時，取得呈現式的值。
                string line = _x_xxxx__xxx_x____xxxx__(index);
                // The row text may be replaced by another form of itself before any boundary test,
                // so the boundary checks below see the replaced text.
                if (_xxxx_x__xx___x__xx___x(line)) line = __x_xxxx_xx_xx__xx___xx_(line, index);
                // The row is added alone when the expansion flag is off or when the row itself
                // passes the boundary test.
                if (!__xxxx_x___xx_______x__x || _____x__xx____x_x___xxxx._xxx___x_xx_x__xx_x__xx(line))
                {
                    lines.Add(line);
                }
                else
                {
                    /// 1 倒過來搜尋先前各列
                    int row = index - 1;
                    // This stays true when there are no earlier rows, or when every earlier row up
                    // to the boundary starts with the tested prefix. In that case the earlier rows
                    // are dropped below.
                    bool allPrefixed = true;
                    for (; row >= 0; row--)
                    {
                        string previous = _x_xxxx__xxx_x____xxxx__(row);
                        if (_____x__xx____x_x___xxxx._xxx___x_xx_x__xx_x__xx(previous))
                        {
                            break;
                        }
                        // The prefix test ignores case.
                        if (!previous.StartsWith(__xxxxxxx____x__xx___xx_("$+29", "if)\u000B¢\u008B,Ç"), StringComparison.OrdinalIgnoreCase))
                        {
                            allPrefixed = false;
                        }
                        // AddFirst keeps the earlier rows in top-to-bottom order even though the
                        // scan runs upward. Each one gets a suffix appended.
                        firstIndex = row;
                        preceding.AddFirst(previous + __xxxxxxx____x__xx___xx_("0", "\u0002Á\u008C¿ä{,Rµ@\u009C\u001FHisþ¬"));
                    }
                    // When only prefixed rows precede, firstIndex is reset so it still matches
                    // lines[0], which is now the current row.
                    if (allPrefixed)
                    {
                        firstIndex = index;
                    }
                    else
                    {
                        lines.AddRange(preceding);
                    }

                    /// 2 列出本列的計算。
                    lines.Add(line);

                    /// 3 如果本列就是整個程式碼檔，而本列有錯誤訊息時，就不要展開後續本列所造成的程式碼檔案。
                    if (!allPrefixed || !line.StartsWith(__xxxxxxx____x__xx___xx_("X_¦\u00AD", ""), StringComparison.OrdinalIgnoreCase))
                    {
                        // Forward rows are added without a suffix. The scan stops at the first
                        // boundary row, which is not included, or at the end of the code.
                        row = index + 1;
                        for (; row < __xxx_x_____xxxx_xxx___x; row++)
                        {
                            string next = _x_xxxx__xxx_x____xxxx__(row);
                            if (_____x__xx____x_x___xxxx._xxx___x_xx_x__xx_x__xx(next)) break;
                            lines.Add(next);
                        }
                    }
                }
            }

            /// 回應結果。
            return lines;
        }

        /// 自索引 index 取得程式碼指定索引處的項次 c，並拆分成索引之前的部份 ca 與索引之後的部份 cb
        public void ____x_xx__xx_x__xxx__(int index, out string c, out string ca, out string cb)
        {
            List<string> lines; // 程式碼的顯示資料列
            int firstIndex; // 顯示資料列列首索引
            // For the index arithmetic below to work, lines[0] must correspond to row firstIndex.
            lines = _____xx__x_xxxxxx_xxxx_x(index, out firstIndex);
            // An empty list only happens when index is past the last row. All three outputs are
            // then empty strings.
            if (lines.Count == 0) // 發生錯誤，不響應。
            {
                c = "";
                ca = cb = "";
                return;
            }

            StringBuilder afterBuilder = new StringBuilder();
            StringBuilder beforeBuilder = new StringBuilder();
            // Example: firstIndex 3, index 5 and four lines give two rows before (lines[0] and
            // lines[1]), c = lines[2], and one row after (lines[3]).
            for (int row = firstIndex; row < index; row++)
            {
                // Each earlier row is followed by a separator, so ca ends with one.
                beforeBuilder.Append(lines[row - firstIndex] + __xxxxxxx____x__xx___xx_("\u0013", "Ãnö\nµ6\t"));
            }
            // Each later row is preceded by a separator, so cb starts with one when it is not
            // empty.
            c = lines[index - firstIndex];

            for (int row = index + 1; row - firstIndex < lines.Count; row++)
            {
                afterBuilder.Append(__xxxxxxx____x__xx___xx_("À", "_¸ëÜ4Å\u00938") + lines[row - firstIndex]);
            }
            ca = beforeBuilder.ToString();
            cb = afterBuilder.ToString();
        }

        /// 鍵盤資料，如果沒有指派，就採取預設鍵盤資料。
        public __x___xx_xxx__xx__x___x_[] _x____xxx_x____xx___xxx_
        {
            get
            {
                // One mode value returns a fixed array. A second mode picks between two arrays by
                // a flag. Any other mode yields null.
                if (____xx___xxx_xxxxx_xxxxx == ____xxx__x____xx___x_x_x._xxx_xx_xxx_xxxx_xx___x_)
                {
                    return _____x__xx____x_x___xxxx.__x____x_x__xxxxxx_x_xxx;
                }
                else if (____xx___xxx_xxxxx_xxxxx == ____xxx__x____xx___x_x_x._x_xx__xx__x_x_x__x___x_)
                {
                    if (_x__xxxx_x__xxx_xxx.__xx_xxx_xxxxxx___x_x_x)
                    {
                        return _____x__xx____x_x___xxxx.__xxxxxx____x_x_xxxxx_xx;
                    }
                    else
                    {
                        return _____x__xx____x_x___xxxx._x__xx__xxxx_____xx_x___;
                    }
                }
                else
                {
                    // Callers such as the edit handler pass this value on as it is, so null
                    // reaches them too.
                    return null;
                }
            }
        }

        /// 功能按鍵面板資料
        public __x___xx_xxx__xx__x___x_[] __x__xx_x__xxxx_x_xxx__x
        {
            get
            {
                return _____x__xx____x_x___xxxx._xxx__xxxxxxx_xx_xxxx_xx;
            }
        }

        /// 起始游標
        /// 
        /// 這會被用在程式剛剛啟構時，用以初始化游標於
        /// 程式碼的起點。
        private _x__x_xxx_x_x_x_xxxxxx _x_xx_xxxxx__xx_x_x_xx_
        {
            get
            {
                // A new cursor at row 0, column 0 is built on each read.
                return new _x__x_xxx_x_x_x_xxxxxx(0, 0);
            }
        }

        /// 結尾游標
        private _x__x_xxx_x_x_x_xxxxxx _x__xx___x__x_x____xx_
        {
            get
            {
                // With no rows the end cursor is the same as the start cursor.
                if (__xxx_x_____xxxx_xxx___x == 0)
                    return new _x__x_xxx_x_x_x_xxxxxx(0, 0);

                // The cursor sits after the last character of the last row. For example, three
                // rows with a last row of length 3 give (2, 3).
                return new _x__x_xxx_x_x_x_xxxxxx(__xxx_x_____xxxx_xxx___x - 1, _x_xxxx__xxx_x____xxxx__(__xxx_x_____xxxx_xxx___x - 1).Length);
            }
        }

        /// 解析鍵的歧義
        /// 
        /// valueType 輸入要求。
        /// 
        /// 這會被 __xxx______x_xx_x__x_xx 函式所呼叫以解析鍵的歧義。
        private ___x__xxxxxxxx__x_x____ __xxxx__x__x_x_xxxx_x__(____xx_xx______xxx__x__x valueType)
        {
            // This resolver always answers Default, whatever type is asked for. It is handed to
            // the row parser as a callback.
            return ___x__xxxxxxxx__x_x____.Default;
        }

        /// 回應鍵盤要求
        /// 
        /// row 行索引
        /// 
        /// request 輸入要求。
        public void __xxx______x_xx_x__x_xx(int row, _xx__xx_x___xxx__xxxxxxx request)
        {
            /// 程式碼或計算結果不能編輯時，就不要理會該編輯請求。
            if (_x_xxx__xxx___x__x_x_x__)
                return;

            string text = _x_xxxx__xxx_x____xxxx__(row);
            // The untouched text is kept so the change test and the length of the replaced range
            // refer to the row before editing.
            string original = text;
            // Rows with an error or rows recognised as code skip parsing. For those rows start and
            // end stay 0.
            bool isCode = ___x__x_x_xx_x_x_xxxxx(row) || _____x__xx____x_x___xxxx._x_xxx_xx_x_xx__xx___x_x(text);
            int start = 0; // 輸入或取代處，第一個被強風格化的呈現式的起始索引
            int end = 0;
            ____xx_xx______xxx__x__x valueType;
            ___x__xxxxxxxx__x_x____ value;
            int extra;
            valueType = isCode ? ____xx_xx______xxx__x__x.Code : _____x__xx____x_x___xxxx.___x__xx___x_x_xx__xx_x(text, _xx__x_x__x____x_x_xxxx(row), out value, out start, out end, out extra, new Func<____xx_xx______xxx__x__x, ___x__xxxxxxxx__x_x____>(__xxxx__x__x_x_xxxx_x__));
            // The two key panel arrays are passed in one order here and swapped when the text is
            // converted back after stripping.
            text = _____x__xx____x_x___xxxx._x_xxx__x__x___x__x_(text, "", "", valueType, start, end, _x____xxx_x____xx___xxx_, __x__xx_x__xxxx_x_xxx__x);
            // Each pass removes the spans of one style from text in place. The start and end given
            // to the later passes are the values found before any removal.
            _xxxxx__x_______xx___x_x(______xx____x_xxx____xx_.____x_xx__x___xx_xx__x, ref text, start, end, valueType);
            _xxxxx__x_______xx___x_x(______xx____x_xxx____xx_.___xx____x__xxxx_x_xxxxx, ref text, start, end, valueType);
            _xxxxx__x_______xx___x_x(______xx____x_xxx____xx_._xxxx_xx__x____x__x_x__, ref text, start, end, valueType);
            _xxxxx__x_______xx___x_x(______xx____x_xxx____xx_.____xx_xxx___xx_xxx_x__x, ref text, start, end, valueType);
            _xxxxx__x_______xx___x_x(______xx____x_xxx____xx_.__xxx____xxxx__xxxxxx___, ref text, start, end, valueType);
            text = _____x__xx____x_x___xxxx._x_xxx__x__x___x__x_(text, "", "", valueType, start, end, __x__xx_x__xxxx_x_xxx__x, _x____xxx_x____xx___xxx_); /// 把鍵盤資料反過來，隱藏回歸計算需要的資料。
            // The request is issued only when stripping changed the row, so unchanged rows produce
            // no edit.
            if (original != text)
            {
                _x__x_xxx_x_x_x_xxxxxx cursor = new _x__x_xxx_x_x_x_xxxxxx(row, 0);
                __x_xxx_x___x__xx_xx_x(request, __xxxxxxx____x__xx___xx_("ÿÑÖ\u00AD¿µ\u0085»\u0081\u0099\u009D\u009EcgdQqWARN5!!1\t\u0005\u000C\u0001", "g@î\u0017ë\u001D=·ÂP"), false);
                // The range starts at column 0 of the row and spans the original row length, and
                // the stripped text is then given at the same cursor.
                _xx_xxxx____x_x__xxx___(cursor, original.Length, request, out _);
                ____xx__xxx__xx_x_x_x__(cursor, text, request, out _, out _, false);
                ___xxxxxx_xx_x___x_xx__(request, __xxxxxxx____x__xx___xx_("", "Àä\u008C?\u000B"));
            }
        }

        /// <summary>
        /// Finds the spans of one style and deletes them from text. Spans are (start, length) pairs
        /// that must be ascending and non-overlapping, or Substring gets a negative length and
        /// throws. Example: "a**b**" with spans (1,2) and (4,2) becomes "ab". The returned spans
        /// still use positions in the text before removal.
        /// </summary>
        private List<Tuple<int, int>> _xxxxx__x_______xx___x_x(______xx____x_xxx____xx_ style, ref string text, int start, int end, ____xx_xx______xxx__x__x valueType)
        {
            List<Tuple<int, int>> spans = _____x__xx____x_x___xxxx.__xxxx___x_____xx__x__xx(style, text, valueType, start, end, __x__xx_x__xxxx_x_xxx__x);

            /// 刪除前一字元不是風格化字元的語法
            if (spans.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                int position = 0;
                foreach (Tuple<int, int> span in spans)
                {
                    // Each step copies the gap between the end of the previous span and the start
                    // of this one.
                    string part = text.Substring(position, span.Item1 - position);
                    position = span.Item1 + span.Item2;
                    builder.Append(part);
                }
                // The tail after the last span is kept.
                builder.Append(text.Substring(position));
                text = builder.ToString();
            }
            return spans;
        }

        /// 將游標合成為行列首索引
        public long _xxxxxx____xxxx__x(_x__x_xxx_x_x_x_xxxxxx cursor)
        {
            // Packs a cursor as row times the multiplier plus column. With a multiplier of 1000,
            // row 2 column 5 gives 2005.
            return cursor._xxxx__x_x_____x____xx_ * _______x_____x__x__xxx_x + cursor._____xxxx_x_xx_x____x_x;
        }

        /// 取得游標的行列首索引
        public int _x__xx____x__x_____x_x__(_x__x_xxx_x_x_x_xxxxxx cursor)
        {
            // This counts offsets from row 0 of the shared line list, so the result is a flat
            // character offset into the whole code.
            return _x___xxx_xxxx_x______x_(__x__x_x_xx_____xx_xx_x_, 0, cursor);
        }

        /// 標定 lindex 載入編輯器。
        public _x__x_xxx_x_x_x_xxxxxx ______x_xx_xx_xx___xxxxx(long lindex)
        {
            // Inverse of the packing. A column above the threshold is read as a negative offset
            // belonging to the following row.
            int row = (int)(lindex / _______x_____x__x__xxx_x);
            int column = (int)(lindex % _______x_____x__x__xxx_x);
            // Example with a multiplier of 1000: 1998 gives row 1, column 998. If that is above
            // the threshold, the column becomes -2 and the row becomes 2.
            if (column > _x_x_x__x_____x_x__x_)
            {
                column -= (int)_______x_____x__x__xxx_x;
                row++;
            }
            // The column is applied as a move from the start of the row, so a negative column
            // steps backward from there.
            return _x_xxx__xx____x___xxx__x(new _x__x_xxx_x_x_x_xxxxxx(row, 0), column, true);
        }

        public List<_x_xxx_xxx__xxx__xx__x._xx_____x__xxxx__xxx___> _x_x___x__xxxx_x_x_x_x_x(int row)
        {
            string text = _x_xxxx__xxx_x____xxxx__(row); // 行的內部文字
            bool hasError = ___x__x_x_xx_x_x_xxxxx(row); // 是否錯誤
            ____xx_xx______xxx__x__x valueType; // 解析內部文字的輸出值類別
            List<____xxxxx__x_x___x__xx> marks; // 解析內部文字的錯誤標示
            ___x__xxxxxxxx__x_x____ value; // 行本身的計算結果值
            int start, end, extra; // 解析內部文字的開始可能 PlainFont 值的索引
            // Error rows are treated as plain code and get no marks. Other rows are parsed and
            // then marked.
            valueType = hasError ? ____xx_xx______xxx__x__x.Code : _____x__xx____x_x___xxxx.___x__xx___x_x_xx__xx_x(text, _xx__x_x__x____x_x_xxxx(row), out value, out start, out end, out extra, new Func<____xx_xx______xxx__x__x, ___x__xxxxxxxx__x_x____>(__xxxx__x__x_x_xxxx_x__));
            if (!hasError) marks = ____xxx_xxx_x_xx_xx_x_x(row, text);
            else marks = new List<____xxxxx__x_x___x__xx>();

            /// 強風格化程式碼
            return _x_x___x__xxxx_x_x_x_x_x(text, valueType, marks);
        }
        /// <summary>
        /// Returns only the characters that lie outside every styled span, each paired with its
        /// index in text. A final entry '\0' at text.Length is included when the text ends outside
        /// any span. Example: length 4 with an open mark at 1 and a close mark at 3 yields index 0,
        /// index 3 and a '\0' at 4.
        /// </summary>
        private List<_x_xxx_xxx__xxx__xx__x._xx_____x__xxxx__xxx___> _x_x___x__xxxx_x_x_x_x_x(string text, ____xx_xx______xxx__x__x valueType, List<____xxxxx__x_x___x__xx> marks)
        {
            List<_x_xxx_xxx__xxx__xx__x._xx_____x__xxxx__xxx___> result = new List<_x_xxx_xxx__xxx__xx__x._xx_____x__xxxx__xxx___>();
            // Marks whose style is not in the allowed set are discarded before the depth count.
            marks = marks.Where((____xxxxx__x_x___x__xx item) => {
                return _x_xx_xx__x_xx__x.Contains(item.___x_x_xxxx_______xxxxxx);
            }).ToList();

            /// 各風格加上樣式
            /// 加上起始樣式
            List<____xxxxx__x_x___x__xx> extraMarks = new List<____xxxxx__x_x___x__xx>();
            foreach (____xxxxx__x_x___x__xx mark in marks)
            {
                // Each closing mark of this style adds an open and close pair one character wide
                // at its position, so the character at that position is hidden.
                if (mark.___x_x_xxxx_______xxxxxx == ______xx____x_xxx____xx_._xxxx_xxxxxxxxx___x_xx && !mark.__x_x_x__xxxx__x__xxxxxx)
                {
                    extraMarks.Add(new ____xxxxx__x_x___x__xx(______xx____x_xxx____xx_._xx_x_x_x_xxx_x_xxxx, mark._____xx_x_xxx_xx__xxxx__, true, null, null));
                    extraMarks.Add(new ____xxxxx__x_x___x__xx(______xx____x_xxx____xx_._xx_x_x_x_xxx_x_xxxx, mark._____xx_x_xxx_xx__xxxx__ + 1, false, null, null));
                }
            }
            // The opening mark past the end forces the scan to emit whatever trails the last span,
            // including the '\0' entry at text.Length.
            extraMarks.Add(new ____xxxxx__x_x___x__xx(______xx____x_xxx____xx_._xx_x_x_x_xxx_x_xxxx, text.Length + 1, true, null, null));
            marks.AddRange(extraMarks);

            /// 排序
            marks.Sort();

            /// 加上風格化標示
            int depth = 0;
            // Opening marks raise the depth and closing marks lower it. After the sort, characters
            // are emitted only when the depth rises from 0, for the run since the previous mark.
            int position = 0;
            for (int i = 0; i < marks.Count; i++)
            {
                ____xxxxx__x_x___x__xx current = marks[i];
                int nextDepth = depth + (current.__x_x_x__xxxx__x__xxxxxx ? 1 : -1);
                if (nextDepth > 0 && depth == 0)
                {
                    for (int k = position; k < current._____xx_x_xxx_xx__xxxx__; k++)
                    {
                        // Index text.Length has no character, so '\0' stands for the line end.
                        if (k == text.Length)
                        {
                            result.Add(new _x_xxx_xxx__xxx__xx__x._xx_____x__xxxx__xxx___('\0', k));
                        }
                        else
                        {
                            result.Add(new _x_xxx_xxx__xxx__xx__x._xx_____x__xxxx__xxx___(text[k], k));
                        }
                    }
                }
                position = current._____xx_x_xxx_xx__xxxx__;
                depth = nextDepth;
            }

            /// 回應強風格化的程式碼
            return result;
        }

        /// 分割行列首索引
        public _x__x_xxx_x_x_x_xxxxxx _xxxxxx_xxxxxx_____(long lindex)
        {
            // Unlike the decoding used to load the editor, a column above the threshold here steps
            // the row back by one.
            int row = (int)(lindex / _______x_____x__x__xxx_x);
            int column = (int)(lindex % _______x_____x__x__xxx_x);
            if (column > _x_x_x__x_____x_x__x_)
            {
                column -= (int)_______x_____x__x__xxx_x;
                row--;
            }
            // Rows past the code return the shared end cursor instead of reading a missing row.
            if (row >= __xxx_x_____xxxx_xxx___x)
            {
                return _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx; // 結尾游標
            }
            List<_x_xxx_xxx__xxx__xx__x._xx_____x__xxxx__xxx___> chars = _x_x___x__xxxx_x_x_x_x_x(row);
            // A negative column counts from the end of the visible characters. For example, -1
            // with five entries selects entry 4.
            if (column < 0)
            {
                column = chars.Count + column;
            }
            // Columns at or beyond the visible count also map to the end cursor.
            if (column >= chars.Count)
            {
                return _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx; // 結尾游標
            }
            // A positive column lands just after the previous visible character, so a hidden
            // character that follows it is skipped.
            if (column > 0)
            {
                return new _x__x_xxx_x_x_x_xxxxxx(row, chars[column - 1]._x__x_xx___xxxx___xxxx__ + 1);
            }
            return new _x__x_xxx_x_x_x_xxxxxx(row, chars[column]._x__x_xx___xxxx___xxxx__);
        }

        /// 標定 index 載入編輯器。
        public _x__x_xxx_x_x_x_xxxxxx ____xxxxxxx____xx_xx(int index)
        {
            // Moves from row 0, column 0 by index characters.
            return _x_xxx__xx____x___xxx__x(_x_xx_xxxxx__xx_x_x_xx_, index, true);
        }

        /// 在程式碼列表 lines 中回應自起始行 firstRow 至游標 cursor 的行列首索引
        private int _x___xxx_xxxx_x______x_(List<string> lines, int firstRow, _x__x_xxx_x_x_x_xxxxxx cursor)
        {
            // Only the rows before the cursor row are summed, and lines[0] is taken as row
            // firstRow.
            int rowCount = cursor._xxxx__x_x_____x____xx_ - firstRow;
            int offset = cursor._____xxxx_x_xx_x____x_x;
            for (int i = 0; i < rowCount; i++)
            {
                // The extra 1 counts the line break. Example: rows "ab" and "cde" with a cursor at
                // row 2, column 1 give 1 + 3 + 4 = 8.
                offset += lines[i].Length + 1;
            }
            return offset;
        }

        /// 移動游標
        /// 
        /// pos 現在游標
        /// 
        /// context 解析器計算的上下文
        /// 
        /// reverse 游標在顯示時是否向前移動
        /// 
        /// collapsed 游標是否折疊
        /// 
        /// stop 按字元跳轉
        /// 
        /// lineMove 是否處理跨行游標為，换行後 x 不變。
        public _x__x_xxx_x_x_x_xxxxxx ____xxx_____x_x_x__x___(_x__x_xxx_x_x_x_xxxxxx pos, __x____x____xxx__xxxx_xx context, bool reverse, bool collapsed = false, bool stop = false, bool lineMove = false)
        {
            /// context: 解析器計算的上下文
            return __xxxxx______xxxxxxxx___(pos, context, reverse, collapsed, stop, lineMove, new HashSet<_x__x_xxx_x_x_x_xxxxxx>(), new HashSet<_x__x_xxx_x_x_x_xxxxxx>());
        }
    } /// 啟筧計算核心類別
}  /// 啟筧命名空間
