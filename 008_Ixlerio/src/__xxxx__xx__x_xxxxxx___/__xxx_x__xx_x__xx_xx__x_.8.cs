using Ixlerio._x____x_x_xx_xxxx__xxxx;
using System;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio.______x_xxx__x__x_xx;
using System.Collections.Generic;
using WelreLio.__x_______x_x_x___x;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    public partial class __xxx_x__xx_x__xx_xx__x_
    {
        /// <summary>
        /// Detect type and style of the lines between two positions
        /// </summary>
        public ____xxxxx_xxx_x__xx_xx_x __xx_x__xxxx__x__x__xx_(__xxx_x___x__xxx__x_x_xx start, __xxx_x___x__xxx__x_x_xx end, out __x__x_xxx_xxx_x_xxxxxxx style, bool nested = false)
        {
            // In nested mode the line loop is skipped: the text at start is handed to an organizer
            // callback, which runs this same method on the organizer's own range with nested still
            // true, and the callback's results come back through the captured locals.
            if (nested)
            {
                string text = _x___x____xx_xx__xx_x_(start, true, out int ignoredIndex, out string ignoredText);
                var result = ____xxxxx_xxx_x__xx_xx_x.Unknown;
                var innerStyle = __x__x_xxx_xxx_x_xxxxxxx.Unknown;
                _xx__xxx___x__x______._x_xxxxx__x____x_x_xxxxx(text, false, (IIxlerioOrganizer organizer) =>
                {
                    // The lambda writes into result and innerStyle by closure, so they are valid
                    // only after the call on the line above has run the callback.
                    result = organizer._x_x__x_xxx___x____xxxx.__xx_x__xxxx__x__x__xx_(organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, organizer.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out innerStyle, nested);
                });
                style = innerStyle;
                return result;
            }
            // Each iteration either consumes a code-block line, a block line, or a group of rows,
            // and merges what it finds into type and style; typeFound and styleFound separate
            // "nothing seen yet" from a real Normal or Unknown value.
            int line = start.___x____x__x__x_x_xx__x_;
            var type = ____xxxxx_xxx_x__xx_xx_x.Normal;
            bool typeFound = false;
            bool styleFound = false;
            style = __x__x_xxx_xxx_x_xxxxxxx.Unknown;
            while (line <= end.___x____x__x__x_x_xx__x_)
            {
                // Code block begining
                if (__x________x__xx__xxx___(line) && !nested)
                {
                    var codeType = ____xxxxx_xxx_x__xx_xx_x.Code;

                    // A code block fixes the style to Default no matter what other lines reported.
                    style = __x__x_xxx_xxx_x_xxxxxxx.Default;
                    styleFound = true;
                    // Once a type has been set, any line whose type differs makes the whole range
                    // Unknown at once, so a range that mixes code and plain rows returns Unknown
                    // with whatever style has been set so far.
                    if (typeFound && codeType != type)
                    {

                        return ____xxxxx_xxx_x__xx_xx_x.Unknown;
                    }

                    type = codeType;
                    typeFound = true;
                    line++;
                    continue;
                }

                else if (_xx_____xx_x__xx_xxx__x_(line) && !nested)
                {
                    // The block's extent is looked up first because its style is read from the
                    // text of its end line, not from the line where it starts.
                    _x_x_x__x__x_________x__.__xxx_xxx___xxx_x__xxxxx(this, line, out var blockEndLine, out int blockStartColumn, out int blockEndColumn);
                    __x__x__xxxx__x_xxxx__.___x__x_xx__x__x__x_x_xx(_____x_x___x_xx_xxxxxx__(line), false);
                    
                    var blockStyle = __x__x__xxxx__x_xxxx__._x_xxxxxx___x_xxxx___(_____x_x___x_xx_xxxxxx__(blockEndLine), out string blockText);
                    var blockType = ____xxxxx_xxx_x__xx_xx_x.Normal;
                    style = blockStyle;
                    styleFound = true;
                    if (typeFound && blockType != type)
                    {

                        return ____xxxxx_xxx_x__xx_xx_x.Unknown;
                    }

                    type = blockType;
                    typeFound = true;
                    line++;
                    continue;
                }

                var rows = _xxx_xx_x___xx___x_x_(line, out int nextLine);
                // Only the first row of the group decides its type and style; rows with empty
                // first text are skipped but still advance line.
                var firstRow = rows[0];
                line = nextLine;
                if (firstRow.Length > 0)
                {
                    var rowType = __x__x__xxxx__x_xxxx__._x_xxx__xx__xx__x___x___(firstRow, _xx_____xx_x__xx_xxx__x_(line), out var rowStyle, out int rowColumn, out int rowLevel, out int rowIndent, _x____x_____xxxxxxxx_xx);

                    // The first style seen is kept, and any later row with a different style turns
                    // the range style into Unknown, which then sticks because Unknown differs from
                    // every real row style.
                    if (!styleFound)
                    {
                        style = rowStyle;
                    }
                    else if (rowStyle != style)
                    {

                        style = __x__x_xxx_xxx_x_xxxxxxx.Unknown;
                    }
                    styleFound = true;
                    if (typeFound)
                    {
                        if (rowType != type && (rowType == ____xxxxx_xxx_x__xx_xx_x.BulletTodo || rowType == ____xxxxx_xxx_x__xx_xx_x.BulletDone) && (type == ____xxxxx_xxx_x__xx_xx_x.BulletTodo || type == ____xxxxx_xxx_x__xx_xx_x.BulletDone))
                        {
                            type = ____xxxxx_xxx_x__xx_xx_x.BulletTodo;
                        }
                    }
                    else
                    {
                        type = rowType;
                    }
                    typeFound = true;
                    styleFound = true;
                }
                line += rows.Count;
            }
            // An empty range, or one whose rows are all empty, reports Default style together with
            // type Normal.
            if (!styleFound)
            {
                style = __x__x_xxx_xxx_x_xxxxxxx.Default;
            }
            return type;
        }

        /// <summary>
        /// Stores the value on the entry for id and then rewrites that entry's line so the change
        /// shows in the text; the id must already have an entry.
        /// </summary>
        public void _xx__x_x_xxxx_x___x__xx(Guid id, string value)
        {
            ____x__x_____xx__x____[id].___xx_______x_xxx_x_xxxx = value;
            __x_x_x__x__x_xx__xxxx_(id);
        }

        public string _x__x__xx_xxxx___x_x____(Guid id)
        {
            return ____x__x_____xx__x____[id].___xx_______x_xxx_x_xxxx;
        }

        /// <summary>
        /// The lock keeps two updates to the same line from interleaving their read, strip and
        /// write.
        /// </summary>
        private void __x_x_x__x__x_xx__xxxx_(Guid id)
        {
            lock (__xx_x__xxx_x_x__x___xx_)
            {
                _xx_____xxx__xx_x_xxxx(id, false, out __xxx_x___x__xxx__x_x_xx start, out __xxx_x___x__xxx__x_x_xx end);
                string lineText = _____x_x___x_xx_xxxxxx__(end.___x____x__x__x_x_xx__x_);
                lineText = _xxxx_x__x_x__x_x__x__xx(lineText);
                if (!string.IsNullOrEmpty(____x__x_____xx__x____[id].___xx_______x_xxx_x_xxxx))
                {
                    string suffix = ____x__x_____xx__x____[id].___xx_______x_xxx_x_xxxx.Replace(_xxx_x_x_xxx__xx_x__x_x("¥", "\u0083ÀU\u0016Â"), _xxx_x_x_xxx__xx_x__x_x("\u0088", "øh!&âo¯\u008A¬£("));
                    suffix = suffix.Replace(_xxx_x_x_xxx__xx_x__x_x("ï", "\u001AñòãB\u0004I\u0086EcFrz"), "");
                    lineText = $"{lineText}{'\uF406'}{suffix}{'\uF406'}";
                    _x__x___xx_____xx____x_x(end.___x____x__x__x_x_xx__x_, lineText);
                }
                // Runs after the optional rewrite and is called even when the value is empty, with
                // a fresh history holding a ContainerBoxState.
                _xxxx___xx__x_xxxx_x_x__(end.___x____x__x__x_x_xx__x_, _x_xx__xxxx_x__xx____xxx.___xxxxx_xx_xxx___x_x_, new _xx___x___xxx_xx_xx_xx_(new ContainerBoxState()));
            }
        }

        private string _xxx_x_x_xx___xx_x_x__xx(string text)
        {
            if (text == null || text.Contains('\uF403') || text.Contains('\uF405'))
            {
                return null;
            }
            text = _xxxx_x__x_x__x_x__x__xx(text);
            text = _x_xx_xxxx_xxxx__x___xxx._xxx_xxx_x_xxx__x__x(text);
            return text;
        }

        private string _xxxx_x__x_x__x_x__x__xx(string text)
        {
            int markerIndex = text.IndexOf('\uF406');
            if (markerIndex != -1)
            {
                text = text.Remove(markerIndex);
            }
            return text;
        }

        /// <summary>
        /// Maps the line to its entry id and reads one flag from that entry; that flag defaults to
        /// true on a new entry.
        /// </summary>
        internal bool _x_x_x____xxx__x_xxx_(int line)
        {
            Guid id = _x_xx_xxx_x____xx___(line);
            return ____x__x_____xx__x____[id]._____x_xxxxx_____xxxx___;
        }

        internal void _xxx__x___x_x__x_x_(__xxx_x___x__xxx__x_x_xx start, __xxx_x___x__xxx__x_x_xx end, string tagName, string attributeName, string value, _xx___x___xxx_xx_xx_xx_ history, bool isPart = false)
        {
            // A range spanning several lines is wrapped in one history group. Each line is handled
            // by a recursive call marked isPart: the first line from start to its end, middle
            // lines whole, and the last line from column 0 to end.
            if (start.___x____x__x__x_x_xx__x_ < end.___x____x__x__x_x_xx__x_)
            {
                _xx__xx_xxx__x_x____xxx(history, _xxx_x_x_xxx__xx_x__x_x("<ôûþàáÓÚÇÕ¡¿¥½\u008B\u0089¿\u0095\u0095do", "U\u0091l*\u0089,Ý"), false);
                _xxx__x___x_x__x_x_(start, new __xxx_x___x__xxx__x_x_xx(start.___x____x__x__x_x_xx__x_, _____x_x___x_xx_xxxxxx__(start.___x____x__x__x_x_xx__x_).Length), tagName, attributeName, value, history, true);
                for (int line = start.___x____x__x__x_x_xx__x_ + 1; line <= end.___x____x__x__x_x_xx__x_ - 1; line++)
                {
                    _xxx__x___x_x__x_x_(new __xxx_x___x__xxx__x_x_xx(line, 0), new __xxx_x___x__xxx__x_x_xx(line, _____x_x___x_xx_xxxxxx__(line).Length), tagName, attributeName, value, history, true);
                }
                _xxx__x___x_x__x_x_(new __xxx_x___x__xxx__x_x_xx(end.___x____x__x__x_x_xx__x_, 0), end, tagName, attributeName, value, history, true);
                __xxx_x___xx_xxxx_______(history, "");
                return;
            }
            // An empty piece of a multi-line range is skipped; a direct call with start equal to
            // end instead selects the whole line below.
            if (isPart && start == end)
            {
                return;
            }
            string lineText = _____x_x___x_xx_xxxxxx__(start.___x____x__x__x_x_xx__x_);
            if (lineText.Contains('\uF408'))
            {
                return;
            }
            _xx__xx_xxx__x_x____xxx(history, _xxx_x_x_xxx__xx_x__x_x("", "½íù\u008A¢ÇÄé¶"), false);
            if (start == end)
            {
                start = new __xxx_x___x__xxx__x_x_xx(start.___x____x__x__x_x_xx__x_, 0);
                end = new __xxx_x___x__xxx__x_x_xx(start.___x____x__x__x_x_xx__x_, lineText.Length);
            }
            // Markers are needed only when the selection does not already cover the whole line.
            // For example, on a 10-character line, columns 0 to 10 give wrap false and columns 2
            // to 10 give wrap true.
            bool wrap = start != end && (start._x_x__x__xx__xxxxx__xx__ != 0 || !(end._x_x__x__xx__xxxxx__xx__ == lineText.Length));
            if (wrap)
            {
                // The matches are computed once on the original text, and the loop repeats until
                // no boundary moves. A start at column 5 next to a match at index 2 of length 3
                // moves to 2, which may then touch another match.
                System.Text.RegularExpressions.MatchCollection matches = __x__x__xxxx__x_xxxx__._xx______xx_____xx_xxx.Matches(lineText);
                bool changed = true;
                while (changed)
                {
                    changed = false;
                    foreach (System.Text.RegularExpressions.Match match in matches)
                    {
                        if (match.Index + match.Length == start._x_x__x__xx__xxxxx__xx__)
                        {
                            start = new __xxx_x___x__xxx__x_x_xx(start.___x____x__x__x_x_xx__x_, match.Index);
                            changed = true;
                        }
                        if (match.Index == end._x_x__x__xx__xxxxx__xx__)
                        {
                            end = new __xxx_x___x__xxx__x_x_xx(end.___x____x__x__x_x_xx__x_, match.Index + match.Length);
                            changed = true;
                        }
                    }
                }
                // Checks the start column and the two columns before it for an opening marker, and
                // the end for a closing one. Only when both are found is wrapping dropped, so an
                // already wrapped selection is not wrapped again.
                bool startInside = __x__x__xxxx__x_xxxx__.__xxx_xx____x__x____xx_x(lineText, __x__x__xxxx__x_xxxx__._x_x__xx_xxx_xx__x__x_, start._x_x__x__xx__xxxxx__xx__) || __x__x__xxxx__x_xxxx__.__xxx_xx____x__x____xx_x(lineText, __x__x__xxxx__x_xxxx__._x_x__xx_xxx_xx__x__x_, start._x_x__x__xx__xxxxx__xx__ - 1) || __x__x__xxxx__x_xxxx__.__xxx_xx____x__x____xx_x(lineText, __x__x__xxxx__x_xxxx__._x_x__xx_xxx_xx__x__x_, start._x_x__x__xx__xxxxx__xx__ - 2);
                bool endInside = __x__x__xxxx__x_xxxx__.__xxx_xx____x__x____xx_x(lineText, __x__x__xxxx__x_xxxx__.__xx__x__xxx___xxxxxx, end._x_x__x__xx__xxxxx__xx__) || __x__x__xxxx__x_xxxx__.__xxx_xx____x__x____xx_x(lineText, __x__x__xxxx__x_xxxx__.__xx__x__xxx___xxxxxx, end._x_x__x__xx__xxxxx__xx__ - 1) || __x__x__xxxx__x_xxxx__.__xxx_xx____x__x____xx_x(lineText, __x__x__xxxx__x_xxxx__.__xx__x__xxx___xxxxxx, end._x_x__x__xx__xxxxx__xx__ - 2);
                if (startInside & endInside)
                {
                    wrap = false;
                }
            }
            bool flag1, flag2;
            if (wrap)
            {
                ___x______x__xx___x__x_x(start, __x__x__xxxx__x_xxxx__._x_x__xx_xxx_xx__x__x_, history, out flag1, out flag2, false);
                // End is adjusted against the original start before start itself is adjusted, and
                // only then is the closing marker inserted at end, so the second insertion lands
                // after the selected text.
                end = end.AdjustForInsert(start, __x__x__xxxx__x_xxxx__._x_x__xx_xxx_xx__x__x_);
                start = start.AdjustForInsert(start, __x__x__xxxx__x_xxxx__._x_x__xx_xxx_xx__x__x_);
                ___x______x__xx___x__x_x(end, __x__x__xxxx__x_xxxx__.__xx__x__xxx___xxxxxx, history, out flag2, out flag1, false);
            }
            lineText = _____x_x___x_xx_xxxxxx__(start.___x____x__x__x_x_xx__x_);
            // Line text is read again because the marker inserts changed it, and the tag search
            // runs only on the selected substring.
            ______x___xx_x_x_xx_x_xx tag = __x__x__xxxx__x_xxxx__.__x____xx_xxx___xxxx(lineText.Substring(start._x_x__x__xx__xxxxx__xx__, end._x_x__x__xx__xxxxx__xx__ - start._x_x__x__xx__xxxxx__xx__), out int tagStart, out int tagLength);
            if (tag == null)
            {
                tag = new ______x___xx_x_x_xx_x_xx();
            }
            else
            {
                ______x___xx_x_x_xx_x_xx current = tag;
                // Every tag found inside the selection is deleted one at a time, shrinking end by
                // its length and searching again, so the attributes end up in a single new tag.
                while (current != null)
                {
                    __xxx_x___x__xxx__x_x_xx position = __xxx_x___x__xxx__x_x_xx.__x____x___x____xxxxx__x(start, tagStart);
                    _xxxx__xxx__xx_xx__xx_x(position, tagLength, history, out flag1);
                    end = end.AdjustForDelete(position, tagLength);
                    lineText = _____x_x___x_xx_xxxxxx__(start.___x____x__x__x_x_xx__x_);
                    current = __x__x__xxxx__x_xxxx__.__x____xx_xxx___xxxx(lineText.Substring(start._x_x__x__xx__xxxxx__xx__, end._x_x__x__xx__xxxxx__xx__ - start._x_x__x__xx__xxxxx__xx__), out tagStart, out tagLength);
                }
            }
            tag.___x_xx___xx_x_xxx___xxx(tagName, attributeName, value);
            string tagText = tag.ToString();
            // Only a non-empty tag rendering is inserted, at the end of the selection.
            if (tagText.Length != 0)
            {
                ___x______x__xx___x__x_x(end, tagText, history, out flag1, out flag2, false);
            }
            __xxx_x___xx_xxxx_______(history, _xxx_x_x_xxx__xx_x__x_x("", "C\u0085Ý½d¶"));
        }

        /// <summary>
        /// Each char is XORed with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key chars. For example, with seed 10 the char at index 2 is XORed with 24. Applying it
        /// twice with the same key restores the text. The key needs at least four chars, and an
        /// empty text returns an empty string.
        /// </summary>
        private static string _xxx_x_x_xxx__xx_x__x_x(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly ILogger _xxx___x_xxx_x__x__x_x_ = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(_xxx_x_x_xxx__xx_x__x_x("cJL\\j\u0006==\u0005\u000B@1\u0013àÿüýñÒ", "eÎu~q?"));
        public static readonly string ______x__xxx___xx__x_x_ = _xxx_x_x_xxx__xx_x__x_x("¸Å\u0085\u0097c(S", "6g¼\u0089Lä®Sp");
        public static readonly string _____x__x__xx___x__xxxxx = _xxx_x_x_xxx__xx_x__x_x("N3@_CKP4b\t", "\u001DÓe¾G¯ú¿\\è");
        public static readonly string ____x_x_xx___xx_______xx = _xxx_x_x_xxx__xx_x__x_x("#PåøæèÍÛõÙÚê\u0091", "};7\u0088");
        public static readonly string __x______xxxx____xxxx___ = "   ";
        /// <summary>
        /// Starts as null and is not assigned anywhere in this code.
        /// </summary>
        private static System.Timers.Timer ___x__x_x_x_x____xx__x__ = null;
        private static readonly string _xxx_xxx_xx____xxxxx____ = _xxx_x_x_xxx__xx_x__x_x("\u0081", "Á>»ÏQÊ\u0018¹\u00AD&à");
        /// <summary>
        /// Evaluates to 37, because Guid.Empty.ToString() gives 36 characters.
        /// </summary>
        private static readonly int _xx_x_xx____xx____xx___x = 1 + Guid.Empty.ToString().Length;

        private static readonly string ____xx_x_xxx_x_xxxx_xxx = _xxx_x_x_xxx__xx_x__x_x("\u0087", "i·\u001Aj?ü");
        public static readonly string _x_x_xx_x_xx_xx___xx__ = _xxx_x_x_xxx__xx_x__x_x("ª¿íÑÕßßüê©¹³\u0090Æ\u0081\u0090{m5\"-\u0001\t\u001B\u0003", "÷FVû\u000Eó\u009A");
        public static readonly string _xxx_x__xxx__xx__x_x_x_ = _xxx_x_x_xxx__xx_x__x_x("", "¾&\u0092há~yk£");
        public static readonly string _xx__xx_xxx__x = _xxx_x_x_xxx__xx_x__x_x("", "~ÉHÀ\u0006ÃI");
        public static readonly string __xxxxxx_xx__x_x_xx__x__ = _xxx_x_x_xxx__xx_x__x_x("", "\u0096ù\u001F8ÇqÇR'|pò");
        public static readonly string __xx_xxxxx__x____xxx_xxx = "";
        public static readonly string _xxx__xxx__xx_xxx__x_x_ = _xxx_x_x_xxx__xx_x__x_x("ÙÜ\u0095", "\u0006ïdPÔNb6");
        public static readonly string _xx_______x__x_x______ = _xxx_x_x_xxx__xx_x__x_x("", ">¢p\u0008³¬,U");
        public static readonly string _xxx_xx_x_xxx_x__x___xx_ = _xxx_x_x_xxx__xx_x__x_x("", "LÉ\u0015vO¬¼\u0082ÖXK\u000B");
        public static readonly string _x____xxx_xx_x___xx_xx = _xxx_x_x_xxx__xx_x__x_x("", "\u001D¢h2¯á\\ó°\u0081");
        public static readonly string _xx_x_x_x_xx___x__x____x = _xxx_x_x_xxx__xx_x__x_x("qDRN\u001BI%)><M\u000B\u0007\u001B\u0019®ääõ²", "ÒÕ¤Ìî±|ÆVÒ");
        public static readonly string _xx___xxxx_x_x___x___x = "";
        public static readonly string __x_xxxx___x__xx_x_____ = "";
        private static readonly string ___x_x__xxxx__xx__xx_xx = "";
        private static readonly string __x__x_xx_xxxx_xxxxxx_x_ = "";
        private static readonly string __xxx___xx_xxx_xxxx_xx_ = _xxx_x_x_xxx__xx_x__x_x("MC7}shU\u001E\u0014\r}aL0.&©\u00A0ÔÈÁÊ÷\u009Bäêøç\u0089õ", "ö®D'Ö");
        /// <summary>
        /// Static initializers run in textual order, so the pattern field above must stay before
        /// this regex or it would be compiled from null.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex __xxx_xxx_x___xx_x_x_xxx = new System.Text.RegularExpressions.Regex(__xxx___xx_xxx_xxxx_xx_, System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Immutable record: every field is readonly and set once by the constructor from its
        /// matching argument.
        /// </summary>
        private class ___xxx_xxxxxxxx_x_x
        {
            public readonly _xxx_x_xx__xxxxx_xx_x___ _x_xx_x_x__xx_xxxx_xx__;
            public readonly int ___x__x__x____xxxx_x_x__;
            public readonly int _x_xxx___x_xx__x_xx____;
            public readonly bool ___x__xx__x___x__xxx_x;
            public readonly bool _xxxxxx____xx_x_xxxx___x;
            public readonly _x_xx__xxxx_x__xx____xxx ___xx__xx_x_xx_x____;
            public readonly _xx___x___xxx_xx_xx_xx_ _xx_xxxx___x_xx___;
            public ___xxx_xxxxxxxx_x_x(_xxx_x_xx__xxxxx_xx_x___ source, int first, int second, bool firstFlag, bool secondFlag, _x_xx__xxxx_x__xx____xxx kind, _xx___x___xxx_xx_xx_xx_ history)
            {
                _x_xx_x_x__xx_xxxx_xx__ = source;
                ___x__x__x____xxxx_x_x__ = first;
                _x_xxx___x_xx__x_xx____ = second;
                ___x__xx__x___x__xxx_x = firstFlag;
                _xxxxxx____xx_x_xxxx___x = secondFlag;
                ___xx__xx_x_xx_x____ = kind;
                _xx_xxxx___x_xx___ = history;
            }
        }

        /// <summary>
        /// Pairs a character with a position; the constructor is internal, so code outside the
        /// assembly can only get the default value.
        /// </summary>
        public struct _x_xx__x_x__xx_x__
        {
            public readonly int _x_xx_xx_x____x___xx_x__;
            public readonly char _x__xxxx__xx_x_xxxx_x___;
            internal _x_xx__x_x__xx_x__(char character, int position)
            {
                _x__xxxx__xx_x_xxxx_x___ = character;
                _x_xx_xx_x____x___xx_x__ = position;
            }
        }

        private partial class _x_x___xxxx___x__xxx_x
        {
            /// <summary>
            /// Fixed at construction, so an entry's id never changes after it is created.
            /// </summary>
            public readonly Guid _x_x___x___xxx_xx___x_xx;
            public bool __x__x__xxxxxxx___x__xx_ = false;
            public string _x_xx_____x_x___xx____x = "";
            public int _xx_xxx__x_____x_______ = 0;
            public int _xxx______xxx__xxxx__x_x = 0;
            public string ___xx_______x_xxx_x_xxxx = "";
            public int _x________xxx_xx_____x_ = 0;
            public double _x_x_x_x_xxxxx__x___x__ = 0;
            /// <summary>
            /// These three flags start true on every new entry, while the numeric and string fields
            /// start at zero or "".
            /// </summary>
            public bool _____x_xxxxx_____xxxx___ = true;
            public bool ________xxx_x___________ = true;
            public bool __x_____x_x_x__xx_xxxx__ = true;
            public _x_x___xxxx___x__xxx_x(int line, Guid? id)
            {
                // An existing id is reused when one is given, otherwise a new Guid is made, so
                // callers can recreate an entry under a known id.
                _x_x___x___xxx_xx___x_xx = id.HasValue ? id.Value : Guid.NewGuid();
                _x________xxx_xx_____x_ = line;
            }
        }
    }
}
