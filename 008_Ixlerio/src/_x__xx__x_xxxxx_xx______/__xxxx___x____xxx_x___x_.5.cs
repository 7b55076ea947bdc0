using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_xx_xx_x_x_xx_xxx__;
using Ixlerio._x______xx__xxxxxxx_xxx;
using Ixlerio._x___x_xx_xxxx_x_xx_x__;
using Ixlerio._x___x_xx_xxxx_x_xx_x__.Workspace;
using System.Text.RegularExpressions;

namespace Ixlerio._x__xx__x_xxxxx_xx______
{
    public partial class __xxxx___x____xxx_x___x_
    {
        /// <summary>
        /// Immutable record of one markup occurrence: the piece, its start and length, whether it
        /// opens and whether it closes, its property type and its operation; the constructor sets
        /// every field once.
        /// </summary>
        private class _x_x_x_xx___xxx_x___xx__
        {
            public readonly _xxxxx_xx_xx___xxxxx___x _xx_x__x_x___x__xxxxx_x;
            public readonly int ____xxxxxxx__x__xx__xx_;
            public readonly int _xxxx_x_xxx_____xx__x__x;
            public readonly bool _x_xxx__x_xx_xxxx___;
            public readonly bool ___xxxx___x_xxx___x_x_xx;
            public readonly __x___x____x_x___xxxx__x _xx_x_x______x__xx;
            public readonly _xxxxx_xx_____x__ _x_x__x_______xx_x_xxx;
            public _x_x_x_xx___xxx_x___xx__(_xxxxx_xx_xx___xxxxx___x markup, int start, int length, bool isOpening, bool isClosing, __x___x____x_x___xxxx__x propertyType, _xxxxx_xx_____x__ operation)
            {
                _xx_x__x_x___x__xxxxx_x = markup;
                ____xxxxxxx__x__xx__xx_ = start;
                _xxxx_x_xxx_____xx__x__x = length;
                _x_xxx__x_xx_xxxx___ = isOpening;
                ___xxxx___x_xxx___x_x_xx = isClosing;
                _xx_x_x______x__xx = propertyType;
                _x_x__x_______xx_x_xxx = operation;
            }
        }
        /// <summary>
        /// Pairs a character with its index; the constructor is internal, so code outside this
        /// assembly can read one but can only create the all-default value.
        /// </summary>
        public struct __xxx_x_xx_x_x___xxx__
        {
            public readonly int _____xxxxx____x______xx;
            public readonly char _____xxxx__xx_xxx__x____;
            internal __xxx_x_xx_x_x___xxx__(char character, int index)
            {
                _____xxxx__xx_xxx__x____ = character;
                _____xxxxx____x______xx = index;
            }
        }
        /// <summary>
        /// Returns one type for the lines from start to end and sets style. With useOrganizer no
        /// scan happens here: the result comes from a callback run on an organizer object over that
        /// object's own range. Otherwise each line or group of lines yields a type and style that
        /// are merged. A line matched by either of the first two tests ends the scan with Unknown
        /// if it disagrees with an earlier type, while bullet groups merge more leniently.
        /// </summary>
        public __xxxx____x_x___xx_xxx _xx___x_xx_xxx__xx(_xx_x________x___xxxxx_x start, _xx_x________x___xxxxx_x end, out __x____x____xxxx___xxx_x style, bool useOrganizer = false)
        {
            __xxxx____x_x___xx_xxx organizerType;
            __x____x____xxxx___xxx_x organizerStyle = __x____x____xxxx___xxx_x.Unknown;
            if (useOrganizer)
            {
                int textStart;
                string textInfo;
                string sr = __xx_xxx___x__x__xxx__(start, true, out textStart, out textInfo);
                // Stays Unknown, with style also Unknown, if the callback is never invoked.
                organizerType = __xxxx____x_x___xx_xxx.Unknown;
                // The anonymous delegate assigns the captured locals organizerType and
                // organizerStyle; if it runs more than once, the last run wins.
                _xxxxx_xx__xxx_x___xxx_x._xx__xxxx_x_xxx_xxxxxxx_(sr, false, delegate (IIxlerioOrganizer organizer)
                {
                    organizerType = organizer._xx_xxx_x_____xx___xx__._xx___x_xx_xxx__xx(organizer._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, organizer._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x, out organizerStyle, useOrganizer);
                });
                style = organizerStyle;
                return organizerType;
            }
            // Result starts as Normal, so a range that yields no type returns Normal, for example
            // when the start line is after the end line or when every group's first string is
            // empty.
            int line = start.____x_x___x__xxxxx_x_x_;
            __xxxx____x_x___xx_xxx result = __xxxx____x_x___xx_xxx.Normal;
            bool typeFound = false;
            bool styleFound = false;
            style = __x____x____xxxx___xxx_x.Unknown;
            while (line <= end.____x_x___x__xxxxx_x_x_)
            {
                // Lines passing __x_xx__x___xx___x__x__ count as Code with Default style, one line
                // at a time.
                if (__x_xx__x___xx___x__x__(line) && !useOrganizer)
                {
                    // Inline code
                    __xxxx____x_x___xx_xxx codeType = __xxxx____x_x___xx_xxx.Code;
                    style = __x____x____xxxx___xxx_x.Default;
                    styleFound = true;
                    // Example: a line that set result to Normal, followed by a line of this kind,
                    // returns Unknown at once, with style already set to Default.
                    if (typeFound && codeType != result)
                    {
                        // Mixed modes
                        return __xxxx____x_x___xx_xxx.Unknown;
                    }
                    result = codeType;
                    typeFound = true;
                    line++;
                }
                else if (__xx___xxx__xxx___x_xxxx(line) && !useOrganizer)
                {
                    int headerLine;
                    int column;
                    int count;
                    Ixlerio._x______xx__xxxxxxx_xxx._x_xx__x_xxxxx____xx_x_x._x___x__xx__xxxxxx_xx(this, line, out headerLine, out column, out count);
                    _x_____xxxx_xxx___x__xx_._x__x_xxx____x____xxxxxx(__xx____x_xxxxxx_x_xx_x_(line), false);
                    // The style is taken from the string of headerLine, as filled by the call
                    // above, not from the current line.
                    __x____x____xxxx___xxx_x lineStyle = _x_____xxxx_xxx___x__xx_.____xx__x__x___xxx_xx__(__xx____x_xxxxxx_x_xx_x_(headerLine), out string styleText);
                    // These lines always count as Normal, so any earlier type other than Normal
                    // makes the scan end with Unknown.
                    __xxxx____x_x___xx_xxx lineType = __xxxx____x_x___xx_xxx.Normal;
                    style = lineStyle;
                    styleFound = true;
                    if (typeFound && lineType != result)
                    {
                        // Mixed modes
                        return __xxxx____x_x___xx_xxx.Unknown;
                    }
                    result = lineType;
                    typeFound = true;
                    line++;
                }
                else
                {
                    int nextLine;
                    // Reads a group of strings starting at line; nextLine and the group size
                    // together decide where the scan continues.
                    List<string> lines = ___x_x_x_x_xxx__xx_x_x(line, out nextLine);
                    string firstLine = lines[0];
                    line = nextLine;
                    // A group whose first string is empty adds neither a type nor a style.
                    if (firstLine.Length > 0)
                    {
                        __xxxx____x_x___xx_xxx bulletType = _x_____xxxx_xxx___x__xx_._x_xx_x_x_xx_xx_xx_xx___(firstLine, __xx___xxx__xxx___x_xxxx(line), out __x____x____xxxx___xxx_x bulletStyle, out int bulletStart, out int bulletLength, out int bulletEnd, ___x__x__x_xx_xxx_xxx__x);
                        // Style merge: the first style seen is kept, and any later different one
                        // gives Unknown, which then stays because later styles differ from it.
                        // Styles A, A give A; A, B, A give Unknown.
                        if (!styleFound)
                        {
                            style = bulletStyle;
                        }
                        else if (bulletStyle != style)
                        {
                            style = __x____x____xxxx___xxx_x.Unknown;
                        }
                        styleFound = true;
                        if (typeFound)
                        {
                            if (bulletType != result && (bulletType == __xxxx____x_x___xx_xxx.BulletTodo || bulletType == __xxxx____x_x___xx_xxx.BulletDone) && (result == __xxxx____x_x___xx_xxx.BulletTodo || result == __xxxx____x_x___xx_xxx.BulletDone))
                            {
                                // Mixing done and todo results in todo
                                result = __xxxx____x_x___xx_xxx.BulletTodo;
                            }
                        }
                        else
                        {
                            result = bulletType;
                        }
                        typeFound = true;
                        styleFound = true;
                    }
                    // The scan continues at nextLine plus the group size; nextLine 10 with three
                    // strings resumes at 13.
                    line += lines.Count;
                }
            }
            // Reached only when no line set a style, for example when the loop never ran or every
            // group's first string was empty.
            if (!styleFound)
            {
                // Use default
                style = __x____x____xxxx___xxx_x.Default;
            }
            return result;
        }
        /// <summary>
        /// Stores text on the entry for id and immediately rewrites that entry's end line to carry
        /// it.
        /// </summary>
        public void _x___xxxx_x_x___xx____(Guid id, string text)
        {
            _x_x_xx_xxxx___x_xx__xx[id].___xxxx__x____xxx_xxxxx = text;
            ______x__x_________xx_x_(id);
        }
        public string __x__x__x__x____x_xxx_x_(Guid id)
        {
            return _x_x_xx_xxxx___x_xx__xx[id].___xxxx__x____xxx_xxxxx;
        }
        private void ______x__x_________xx_x_(Guid id)
        {
            lock (__x__xxxx_x_xx___x__)
            {
                _xx_x________x___xxxxx_x start;
                _xx_x________x___xxxxx_x end;
                _______xx__xxxx_xx_xx_x_(id, false, out start, out end);
                string text = __xx____x_xxxxxx_x_xx_x_(end.____x_x___x__xxxxx_x_x_);
                text = ___xx__xx_x__x__x___x__x(text);
                if (!string.IsNullOrEmpty(_x_x_xx_xxxx___x_xx__xx[id].___xxxx__x____xxx_xxxxx))
                {
                    string attached = _x_x_xx_xxxx___x_xx__xx[id].___xxxx__x____xxx_xxxxx.Replace(___xx_x_xxxxx_x_xx_xx__("\u001A", "ÍB¨W©\u0099ÝYð\u0086Õ"), ___xx_x_xxxxx_x_xx_xx__("\u0011", ""));
                    attached = attached.Replace(___xx_x_xxxxx_x_xx_xx__("\"", ""), "");
                    text = string.Format("{0}{1}{2}{3}", text, '\uF406', attached, '\uF406');
                    _xx___xx__xxxxxx___x_xx(end.____x_x___x__xxxxx_x_x_, text);
                }
                _xx_xx_xx_x___x_xx_x___(end.____x_x___x__xxxxx_x_x_, __x___x____x_x___xxxx__x.___xx__x_x___xxx_x_xx__x, new _xxxxx_xx_____x__(new ___xxxxx_x____x_xxxxxxxx()));
            }
        }
        private string _xx_x_x____xx__xxxx_xx__(string text)
        {
            if (text == null || WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_.Contains(text, '\uF403') || WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_.Contains(text, '\uF405'))
            {
                return null;
            }
            text = ___xx__xx_x__x__x___x__x(text);
            text = _xx____x_xx_xx_x_xx_.___x______xx___xxx__xxx_(text);
            return text;
        }
        private string ___xx__xx_x__x__x___x__x(string text)
        {
            int index = text.IndexOf('\uF406');
            if (index != -1)
            {
                text = text.Remove(index);
            }
            return text;
        }
        /// <summary>
        /// Maps the line to its entry id, then returns that entry's ___x__x___xxxx_x___xxx_ flag.
        /// </summary>
        internal bool ____x__xxx____x___xxxxx(int line)
        {
            Guid id = _x___xx_xx___xx___x__xxx(line);
            return _x_x_xx_xxxx___x_xx__xx[id].___x__x___xxxx_x___xxx_;
        }
        /// <summary>
        /// Applies styleName, propertyName and value to the range. nested marks the per-line calls
        /// made by the multi-line branch; a non-nested call with start equal to end styles the
        /// whole line.
        /// </summary>
        internal void __xxxxx__x____x___xx_x_x(_xx_x________x___xxxxx_x start, _xx_x________x___xxxxx_x end, string styleName, string propertyName, string value, _xxxxx_xx_____x__ operation, bool nested = false)
        {
            if (start.____x_x___x__xxxxx_x_x_ < end.____x_x___x__xxxxx_x_x_)
            {
                // Multiple lines.
                _x____x_x__x_xx__xx(operation, ___xx_x_xxxxx_x_xx_xx__("H`gr\\mGN3!-#)\u0001?\u001D+áééð", "a7ã\u008Cò"), false);
                __xxxxx__x____x___xx_x_x(start, new _xx_x________x___xxxxx_x(start.____x_x___x__xxxxx_x_x_, __xx____x_xxxxxx_x_xx_x_(start.____x_x___x__xxxxx_x_x_).Length), styleName, propertyName, value, operation, true);
                for (int lineIndex = start.____x_x___x__xxxxx_x_x_ + 1; lineIndex <= end.____x_x___x__xxxxx_x_x_ - 1; lineIndex++)
                {
                    __xxxxx__x____x___xx_x_x(new _xx_x________x___xxxxx_x(lineIndex, 0), new _xx_x________x___xxxxx_x(lineIndex, __xx____x_xxxxxx_x_xx_x_(lineIndex).Length), styleName, propertyName, value, operation, true);
                }
                __xxxxx__x____x___xx_x_x(new _xx_x________x___xxxxx_x(end.____x_x___x__xxxxx_x_x_, 0), end, styleName, propertyName, value, operation, true);
                __x____x_xxxx___x____x__(operation, ___xx_x_xxxxx_x_xx_xx__("", "3ÜòZ\u0012\u0008"));
                return;
            }
            else if (nested && start == end)
            {
                return;
            }

            string lineText = __xx____x_xxxxxx_x_xx_x_(start.____x_x___x__xxxxx_x_x_);

            if (WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_.Contains(lineText, '\uF408'))
            {
                return;
            }
            _x____x_x__x_xx__xx(operation, ___xx_x_xxxxx_x_xx_xx__("", "8ª-a´Û"), false);
            // Only one line.
            if (start == end)
            {
                start = new _xx_x________x___xxxxx_x(start.____x_x___x__xxxxx_x_x_, 0);
                end = new _xx_x________x___xxxxx_x(start.____x_x___x__xxxxx_x_x_, lineText.Length);
            }
            // Widening applies only to a non-empty range that is not the whole line: on a
            // 10-character line, (0,10) skips it and (2,6) goes through it.
            bool adjust = start != end && (start.______xxx___x__x__x__x_x != 0 || !(end.______xxx___x__x__x__x_x == lineText.Length));
            if (adjust)
            {
                // Avoid external markup; change start and end to avoid any selection that intersects with any markup piece.
                MatchCollection matches = _x_____xxxx_xxx___x__xx_.___xx____x_x__x_xxxxx_x.Matches(lineText);
                // Repeats until stable: a match ending exactly at start pulls start back to the
                // match's index, and a match beginning exactly at end pushes end past the match.
                // With a match at 3 of length 2 and start 5, start becomes 3. The matches come
                // from the string read before widening, which does not change inside this loop.
                bool changed = true;
                while (changed)
                {
                    changed = false;
                    foreach (Match match in matches)
                    {
                        if (match.Index + match.Length == start.______xxx___x__x__x__x_x)
                        {
                            start = new _xx_x________x___xxxxx_x(start.____x_x___x__xxxxx_x_x_, match.Index);
                            changed = true;
                        }
                        if (match.Index == end.______xxx___x__x__x__x_x)
                        {
                            end = new _xx_x________x___xxxxx_x(end.____x_x___x__xxxxx_x_x_, match.Index + match.Length);
                            changed = true;
                        }
                    }
                }
                // If the opening pattern is found at start or one or two columns before it, and
                // the closing pattern likewise at end, nothing is inserted around the range.
                bool startInside = _x_____xxxx_xxx___x__xx_.___xx_x_x_x_x_xx__x_x_x_(lineText, _x_____xxxx_xxx___x__xx_._x_xxx__xxx_x_xxxx__x_x, start.______xxx___x__x__x__x_x) || _x_____xxxx_xxx___x__xx_.___xx_x_x_x_x_xx__x_x_x_(lineText, _x_____xxxx_xxx___x__xx_._x_xxx__xxx_x_xxxx__x_x, start.______xxx___x__x__x__x_x - 1) || _x_____xxxx_xxx___x__xx_.___xx_x_x_x_x_xx__x_x_x_(lineText, _x_____xxxx_xxx___x__xx_._x_xxx__xxx_x_xxxx__x_x, start.______xxx___x__x__x__x_x - 2);
                var endInside = _x_____xxxx_xxx___x__xx_.___xx_x_x_x_x_xx__x_x_x_(lineText, _x_____xxxx_xxx___x__xx_.__xxxx_x_xxxx_xxxx_x_xxx, end.______xxx___x__x__x__x_x) || _x_____xxxx_xxx___x__xx_.___xx_x_x_x_x_xx__x_x_x_(lineText, _x_____xxxx_xxx___x__xx_.__xxxx_x_xxxx_xxxx_x_xxx, end.______xxx___x__x__x__x_x - 1) || _x_____xxxx_xxx___x__xx_.___xx_x_x_x_x_xx__x_x_x_(lineText, _x_____xxxx_xxx___x__xx_.__xxxx_x_xxxx_xxxx_x_xxx, end.______xxx___x__x__x__x_x - 2);
                if (startInside && endInside)
                {
                    adjust = false;
                }
            }
            if (adjust)
            {
                // Inserts the opening text at start. End is shifted before start, so both shifts
                // use the original start as the insertion point. The closing text then goes in at
                // the shifted end.
                _xxx_xx__x_x_xxx__x_x___(start, _x_____xxxx_xxx___x__xx_._x_xxx__xxx_x_xxxx__x_x, operation, out var insertedStart, out var insertedEnd, false);
                end = end._xxx_x_x__x_____x_x_xx_(start, _x_____xxxx_xxx___x__xx_._x_xxx__xxx_x_xxxx__x_x);
                start = start._xxx_x_x__x_____x_x_xx_(start, _x_____xxxx_xxx___x__xx_._x_xxx__xxx_x_xxxx__x_x);
                _xxx_xx__x_x_xxx__x_x___(end, _x_____xxxx_xxx___x__xx_.__xxxx_x_xxxx_xxxx_x_xxx, operation, out insertedEnd, out insertedStart, false);
            }
            // Re-reads the line because the insertions above may have changed it.
            lineText = __xx____x_xxxxxx_x_xx_x_(start.____x_x___x__xxxxx_x_x_);
            // Searches only the substring from start to end; markupStart is an offset within that
            // substring.
            _x_xxxxx_xx_xx_xx_xxxx_x markup = _x_____xxxx_xxx___x__xx_._x_x_xx_xx_xxx_xxxx___x_(lineText.Substring(start.______xxx___x__x__x__x_x, end.______xxx___x__x__x__x_x - start.______xxx___x__x__x__x_x), out int markupStart, out int markupLength);
            if (markup == null)
            {
                // With no markup in the range, a new empty markup object is filled instead.
                markup = new _x_xxxxx_xx_xx_xx_xxxx_x();
            }
            else
            {
                _x_xxxxx_xx_xx_xx_xxxx_x next = markup;
                // Each found piece is removed from the line and end is pulled back by its length,
                // then the shortened range is searched again until none is left. The properties
                // below go onto the first piece found.
                while (next != null)
                {
                    _xx_x________x___xxxxx_x markupPosition = _xx_x________x___xxxxx_x._xxxx_x__xxx___x_x_____x(start, markupStart);
                    _x_xx____x_xxx__xx_xxx_(markupPosition, markupLength, operation, out var removed);
                    end = end._xxx___x_____xx_xx______(markupPosition, markupLength);
                    lineText = __xx____x_xxxxxx_x_xx_x_(start.____x_x___x__xxxxx_x_x_);
                    next = _x_____xxxx_xxx___x__xx_._x_x_xx_xx_xxx_xxxx___x_(lineText.Substring(start.______xxx___x__x__x__x_x, end.______xxx___x__x__x__x_x - start.______xxx___x__x__x__x_x), out markupStart, out markupLength);
                }
            }
            // The serialized markup is inserted at end, after the range text; an empty
            // serialization inserts nothing.
            markup._x_x___x___xxx___xx___(styleName, propertyName, value);
            lineText = markup.ToString();
            if (lineText.Length != 0)
            {
                _xxx_xx__x_x_xxx__x_x___(end, lineText, operation, out var insertedStart, out var insertedEnd, false);
            }
            // Closes the pair opened before the single-line edit.
            __x____x_xxxx___x____x__(operation, ___xx_x_xxxxx_x_xx_xx__("¼u|\u007Fc`\\[DT&>&<4\u0008<\u0014\u0012äï£", "x°hlûJ\u0013ÓÞ´"));
        }
        /// <summary>
        /// XOR routine used for the literal arguments above. The seed is the sum of the first four
        /// key characters, truncated to a char, and character i is XORed with (seed + 7i) % 255.
        /// Only four key characters are read, and applying it twice with the same key restores the
        /// input. Example: seed 400 and i = 2 give (400 + 14) % 255 = 159.
        /// </summary>
        private static string ___xx_x_xxxxx_x_xx_xx__(string encrypted, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encrypted.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Per-entry state: the level comes from the caller, strings start empty, the integer
        /// counters at zero, the double at 0.0, one flag false and three flags true.
        /// </summary>
        private class _x_x_xx_x_xx__x_x_x_x_
        {
            public readonly Guid __x__xx_xx____x___xx__x;
            public bool __x__x___xxxx_x__xx_x___;
            public string __x_xx_x_xxxxx____xx_;
            public int __x__x_x__x_xx___x__xx;
            public int _x__x_xxxx___xxxx___x__;
            public string ___xxxx__x____xxx_xxxxx;
            public int __xx__x___x__x_x___x_xx_;
            public double _x__x___xx_xxxxxx_x__x_x;
            public bool ___x__x___xxxx_x___xxx_;
            public bool _x__x_x___xxxx_x________;
            public bool __xx_xxxxxx__xxx__x___x_;

            public _x_x_xx_x_xx__x_x_x_x_(int level, Guid? id)
            {
                // Without an id a fresh Guid is generated, so the entry gets a new identity rather
                // than reusing one.
                __x__xx_xx____x___xx__x = id.HasValue ? id.Value : Guid.NewGuid();
                __x__x___xxxx_x__xx_x___ = false;
                __x_xx_x_xxxxx____xx_ = "";
                _x__x_xxxx___xxxx___x__ = 0;
                __x__x_x__x_xx___x__xx = 0;
                ___xxxx__x____xxx_xxxxx = "";
                __xx__x___x__x_x___x_xx_ = level;
                _x__x___xx_xxxxxx_x__x_x = 0.0;
                ___x__x___xxxx_x___xxx_ = true;
                _x__x_x___xxxx_x________ = true;
                __xx_xxxxxx__xxx__x___x_ = true;
            }
        }

        /// <summary>
        /// Associates an item with a start and length; the state field starts at
        /// __x___x__xx__xxxx_xx_xxx and, like the other fields, can be reassigned later.
        /// </summary>
        private class ___xx_xxx__xx__xx__x_x_x
        {
            public __xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__ _x__x_xx_x_xx__x____x__;
            public int __x__________xxx___xxx__;
            public int __x_____xxxx_xx_x____xx;
            public __xxxx___x____xxx_x___x_._x_xxx_xx__xx___x_____ _x_x_xx_x_x_x_x__xxx_x_;

            public ___xx_xxx__xx__xx__x_x_x(__xxxx___x____xxx_x___x_.__xx_x_xxx__xxx_xx_x__ item, int start, int length)
            {
                _x__x_xx_x_xx__x____x__ = item;
                __x__________xxx___xxx__ = start;
                __x_____xxxx_xx_x____xx = length;
                _x_x_xx_x_x_x_x__xxx_x_ = __xxxx___x____xxx_x___x_._x_xxx_xx__xx___x_____.__x___x__xx__xxxx_xx_xxx;
            }
        }

        private partial class __x__x_x_xx__xxxx__xxx__
        {
            public __xxxx___x____xxx_x___x_._xxxxxxxxxxxx___x__x__x _x_xxxxx____xxx___xx_x_;
            public int _xxxxxx_xx__x_x__xx_xx_;
            public int _x____xxx___x_xx__xxx_x;
        }
    }
}
