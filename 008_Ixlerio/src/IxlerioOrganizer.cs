/*
 * Parses, annotates and edits the organizer's numbered lines and its per-title records keyed by
 * Guid. ParseRange walks the lines from one position to another and folds each line's type and
 * quality into a single result. SetContent stores a title's content and then AppendAnchor rewrites
 * the title's last line, which holds any anchor after a U+F406 separator; RemovePositionInUri and
 * GetLinkFromText cut that suffix off again when reading. ApplyTaskAttribute splits a range over
 * several lines into one call per line, all between two calls on the same change object, and edits
 * each line by inserting markers, removing parsed pieces and inserting rebuilt text. The nested
 * types are small holders for pending changes, characters at positions, title state, spans and
 * markers.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;

namespace Ixlerio
{
    public partial class IxlerioOrganizer
    {
        /// <summary>
        /// Forwards text and key unchanged to the shared table decoder, so every literal passed
        /// below goes through this one call.
        /// </summary>
        private static string _xx_xx____x_xx_x_x_x____(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Determines the common type of the lines from start to end and the quality of the parse.
        /// </summary>
        /// <returns>The type shared by the lines, or Unknown when they differ.</returns>
        /// <param name="start">Start.</param>
        /// <param name="end">End.</param>
        /// <param name="quality">Quality of the parse.</param>
        /// <param name="debug_">Parse a copy of the text in a separate organizer.</param>
        public __x_xxxx_xx__x ParseRange(_x__xxx_xxx_xx____xx___ start,
                                _x__xxx_xxx_xx____xx___ end, out _xx_x_xxx___xx____xxxxxx quality,
                                bool debug_ = false)
        {
            __x_xxxx_xx__x debugType;
            // Starts as Unknown and is only written in the debug path, where the nested ParseRange
            // call fills it through its out argument.
            _xx_x_xxx___xx____xxxxxx result = _xx_x_xxx___xx____xxxxxx.Unknown;
            int index;
            __x_xxxx_xx__x type;
            bool hasType;
            bool hasQuality;

            // for debugging
            if (debug_)
            {
                // The debug path parses a copy: the text from start is handed to a second
                // organizer, and the callback runs ParseRange there over that organizer's own
                // start and end with debug_ still true, so the two code-block checks below are
                // skipped inside it.
                String content = ___xxxxx____x_____x_x__(start, true, out _, out _);

                // Stays Unknown if the callback is never invoked, in which case quality is
                // returned as Unknown too.
                debugType = __x_xxxx_xx__x.Unknown;
                __x_x_x_xx__x_xx__xxx._xx_____xxxxx_x_x_x__x(content, false,
                    (_x_xxx__xxx___x_x.IIxlerioOrganizer organizer) =>
                    {
                        debugType = organizer._x___xxxxxx_xx_xxx_x_x.ParseRange(
                                organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__,
                                organizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_,
                                out result, debug_);
                    });

                quality = result;

                return debugType;
            }

            // index is the line of start; the loop treats end's line as inclusive.
            index = start._xxx_x__x_xx_xx_x_x_x_;

            // Normal is only the fallback: hasType is false, so the first classified line replaces
            // it, and Normal is returned only when no line is classified.
            type = __x_xxxx_xx__x.Normal;

            hasType = false;
            hasQuality = false;

            quality = _xx_x_xxx___xx____xxxxxx.Unknown;

            while (index <= end._xxx_x__x_xx_xx_x_x_x_)
            {
                // A line matched by the first check counts as Code with Default quality,
                // overwriting whatever quality earlier lines produced, even Unknown.
                if (_______xxxxxx__xxxxxxxx_(index) && !debug_)
                {
                    // in the case of code-block
                    __x_xxxx_xx__x lineType = __x_xxxx_xx__x.Code;
                    quality = _xx_x_xxx___xx____xxxxxx.Default;
                    hasQuality = true;

                    // In this branch and the next, a type that differs from an earlier line ends
                    // the parse at once with Unknown, and quality keeps the value just assigned.
                    if (hasType && lineType != type)
                    {
                        return __x_xxxx_xx__x.Unknown;
                    }

                    type = lineType;
                    hasType = true;
                    index++;
                }
                else if (________x__xx___xxxxx___(index) && !debug_)
                {
                    int blockEnd;

                    _x_xxx__xxx___x_x._x_xxx_xx___xxxxx_____x_._xx_____x___xx__x_x_x_xx(this, index,
                        out blockEnd, out _, out _);
                    _x_xxxx_x_x__x__xx___._xx__x_xx_xx____xx__(__x___x_x___xx_x_x_x_xxx(index), false);

                    _xx_x_xxx___xx____xxxxxx lineQuality =
                        _x_xxxx_x_x__x__xx___.___xxx__x_xx__x_xxx___x(__x___x_x___xx_x_x_x_xxx(blockEnd), out _);
                    __x_xxxx_xx__x lineType = __x_xxxx_xx__x.Normal;

                    quality = lineQuality;
                    hasQuality = true;

                    if (hasType && lineType != type)
                    {
                        return __x_xxxx_xx__x.Unknown;
                    }

                    type = lineType;
                    hasType = true;
                    index++;
                }
                else
                {
                    int next;
                    // The helper returns a group of lines starting at index plus the next index;
                    // lines[0] is read unchecked, so it must return at least one line.
                    List<string> lines = __x___xxx_x_xx__x____x_(index, out next);
                    string firstLine = lines[0];

                    // index is set to next here and then raised again by the number of returned
                    // lines at the end of this branch; the classifier below is passed the check
                    // evaluated at this updated index.
                    index = next;

                    // An empty first line contributes neither type nor quality.
                    if (firstLine.Length > 0)
                    {
                        _xx_x_xxx___xx____xxxxxx lineQuality;
                        __x_xxxx_xx__x lineType = _x_xxxx_x_x__x__xx___.__x___x_xx_xx_x__x_x__x_(firstLine,
                                    ________x__xx___xxxxx___(index), out lineQuality, out _, out _, out _,
                                    new Func<__x_xxxx_xx__x, _xx_x_xxx___xx____xxxxxx>(_xxxxxx_x_x__xxxxxxxxxxx));

                        // Quality fold: the first line sets it, and any later line with a
                        // different quality makes it Unknown; for example Default then Default
                        // stays Default, while Default then another value gives Unknown.
                        if (!hasQuality)
                        {
                            quality = lineQuality;
                        }
                        else if (lineQuality != quality)
                        {
                            quality = _xx_x_xxx___xx____xxxxxx.Unknown;
                        }

                        hasQuality = true;

                        if (hasType)
                        {
                            // todo and done bullets are combined into todo
                            if (lineType != type
                                && (lineType == __x_xxxx_xx__x.BulletTodo || lineType == __x_xxxx_xx__x.BulletDone)
                                && (type == __x_xxxx_xx__x.BulletTodo || type == __x_xxxx_xx__x.BulletDone))
                            {
                                type = __x_xxxx_xx__x.BulletTodo;
                            }
                        }
                        else
                        {
                            type = lineType;
                        }

                        hasType = true;
                        hasQuality = true;
                    }

                    index += lines.Count;
                }
            }

            // When no line set a quality, for example a range of only empty lines, Default is
            // reported.
            if (!hasQuality)
            {
                quality = _xx_x_xxx___xx____xxxxxx.Default;
            }

            return type;
        }

        public void SetContent(Guid title, String content)
        {
            // The content is stored before AppendAnchor runs because AppendAnchor reads it back
            // from the same record.
            __x___x___x_x_xxxx___xx[title].Content = content;
            AppendAnchor(title);
        }

        public String GetContent(Guid title)
        {
            return __x___x___x_x_xxxx___xx[title].Content;
        }

        /// <summary>
        /// Writes the stored anchor of the title at the end of its last line.
        /// </summary>
        /// <param name="title">Title.</param>
        private void AppendAnchor(Guid title)
        {
            // The lock covers the whole read, strip and write of the title's last line, so another
            // caller holding the same lock cannot interleave with it.
            lock (__xxxxxx_xx__x__x__xxx_x)
            {
                _x__xxx_xxx_xx____xx___ titleStart;
                _x__xxx_xxx_xx____xx___ titleEnd;

                // get title content range

                _xx_____x__xxxx___x___x(title, false, out titleStart, out titleEnd);

                // content
                String content = __x___x_x___xx_x_x_x_xxx(titleEnd._xxx_x__x_xx_xx_x_x_x_);
                // Everything from the first U+F406 is cut first, so repeated calls replace the
                // anchor instead of stacking a second one.
                content = RemovePositionInUri(content);

                // With empty stored content the stripped text is not written back, and the line
                // keeps its previous suffix.
                if (!String.IsNullOrEmpty(__x___x___x_x_xxxx___xx[title].Content))
                {
                    String anchor = __x___x___x_x_xxxx___xx[title].Content.Replace(
                                            _xx_xx____x_xx_x_x_x____("z", ""),
                                                _xx_xx____x_xx_x_x_x____("^", "æ$â\u0090ÜE<"));
                    anchor = anchor.Replace(_xx_xx____x_xx_x_x_x____("y", "\u0005\u0098²$à<"), "");

                    content = String.Format("{0}{1}{2}{3}", content, '\uF406', anchor, '\uF406');
                    _x_xx___x_x___x__xx_x_xx(titleEnd._xxx_x__x_xx_xx_x_x_x_, content);
                }

                // current 
                _xxxx__xxxxxxxxxx_xx__x_(titleEnd._xxx_x__x_xx_xx_x_x_x_,
                      _x____xxxxxxxxxxx__x_x_x.___xx__x__x__x_x__x_x__x, new _x_x___x_x____x_xxxxx_x
                            (new _xx_xxxx__xx___x____xx_()));
            }
        }

        /// <summary>
        /// Gets the text without its position part, converted; null when the text is null or holds a marker.
        /// </summary>
        /// <returns>The converted text or null.</returns>
        /// <param name="text">Text.</param>
        private String GetLinkFromText(String text)
        {
            // Text containing U+F403 or U+F405 yields no link at all, as does null.
            if (text == null
                || ____xxx_xx_____xx.Contains(text, '\uF403')
                || ____xxx_xx_____xx.Contains(text, '\uF405'))
                return null;

            // The suffix is stripped before conversion, so the converter never sees the anchor
            // part.
            text = RemovePositionInUri(text);
            text = __xxx_______x__x_xx__._xx_x___xx__xxxxx____x_x(text);

            return text;
        }

        private String RemovePositionInUri(String text)
        {
            // text without position in URI
            int posSeparator = text.IndexOf('\uF406');

            if (posSeparator != -1)
                text = text.Remove(posSeparator);

            return text;
        }

        internal Boolean IsTitleVisible(Int32 line)
        {
            // The line is first mapped to its title's Guid, and the flag is read from that title's
            // record.
            Guid title = _x_x__xx__x__x__xxxxx__x(line);

            return __x___x___x_x_xxxx___xx[title].IsVisible;
        }

        /// <summary>
        /// Applies the task attribute to the range; a range over several lines is handled line by line.
        /// </summary>
        /// <param name="rangeStart">Range start.</param>
        /// <param name="rangeEnd">Range end.</param>
        /// <param name="attribute">Attribute.</param>
        /// <param name="subAttribute">Sub attribute.</param>
        /// <param name="value">Value.</param>
        /// <param name="change">Change that records the edits.</param>
        /// <param name="isPart">True when called for one line of a longer range.</param>
        internal void ApplyTaskAttribute(_x__xxx_xxx_xx____xx___ rangeStart, _x__xxx_xxx_xx____xx___ rangeEnd,
                    string attribute, string subAttribute,
                    string value, _x_x___x_x____x_xxxxx_x change, Boolean isPart = false)
        {
            String due;
            Boolean isPartial;
            __x_x_xx_xxxxxxxxxx___xx taskResult;
            int offset;
            int length;

            if (rangeStart._xxx_x__x_xx_xx_x_x_x_ < rangeEnd._xxx_x__x_xx_xx_x_x_x_)
            {
                ___x________x_x__xx_x_x(change, _xx_xx____x_xx_x_x_x____("", "\u001C±ir¯\u0010`µ\tÙ"), false);

                // first
                ApplyTaskAttribute(rangeStart,
                    new _x__xxx_xxx_xx____xx___(rangeStart._xxx_x__x_xx_xx_x_x_x_,
                            __x___x_x___xx_x_x_x_xxx(rangeStart._xxx_x__x_xx_xx_x_x_x_).Length),
                    attribute, subAttribute, value, change, true);

                // lines in between
                for (int line = rangeStart._xxx_x__x_xx_xx_x_x_x_ + 1; line <= rangeEnd._xxx_x__x_xx_xx_x_x_x_ - 1; line++)
                {
                    ApplyTaskAttribute(new _x__xxx_xxx_xx____xx___(line, 0),
                        new _x__xxx_xxx_xx____xx___(line, __x___x_x___xx_x_x_x_xxx(line).Length),
                        attribute, subAttribute, value, change, true);
                }

                // last
                ApplyTaskAttribute(new _x__xxx_xxx_xx____xx___(rangeEnd._xxx_x__x_xx_xx_x_x_x_, 0), rangeEnd,
                    attribute, subAttribute, value, change, true);

                _xx____x__x_x__x_xxxx(change, _xx_xx____x_xx_x_x_x____("`X_ZD\u0005?&+\t\u0005\u001B\u0001\u0019×åÃùñÁÈ", ""));
                return;
            }

            // In a per-line call an empty range is skipped, for example the last line when the end
            // column is 0, whereas a direct call with an empty range means the whole line.
            if (isPart == true &&
                       rangeStart == rangeEnd)
            {
                return;
            }

            due = __x___x_x___xx_x_x_x_xxx(rangeStart._xxx_x__x_xx_xx_x_x_x_);

            // A line containing U+F408 is left untouched; the return comes before the opening call
            // on change, so no unmatched call is left on it.
            if (____xxx_xx_____xx.Contains(due, '\uF408') == true)
                return;

            ___x________x_x__xx_x_x(change, _xx_xx____x_xx_x_x_x____("ü´»¾\u00A0¡\u0093\u009A\u0087\u0095f~f|tH|TR$/c", "RùL%ZgoO\u000E"), false);

            // an empty range means the whole line
            if (rangeStart == rangeEnd)
            {
                rangeStart = new _x__xxx_xxx_xx____xx___(rangeStart._xxx_x__x_xx_xx_x_x_x_, 0);
                rangeEnd = new _x__xxx_xxx_xx____xx___(rangeStart._xxx_x__x_xx_xx_x_x_x_, due.Length);
            }

            // Partial means non-empty and not covering the line from column 0 to its length.
            isPartial = rangeStart != rangeEnd
                && (rangeStart.__xxxx__xx___x___xx____ != 0 || !(rangeEnd.__xxxx__xx___x___xx____ == due.Length));

            if (isPartial)
            {
                // The range grows over regex matches that touch it: a match ending exactly at the
                // start pulls the start back to its beginning, and a match beginning exactly at
                // the end pushes the end forward; the loop repeats until nothing moves, so
                // adjacent matches chain together.
                MatchCollection matches = _x_xxxx_x_x__x__xx___.__xxx____x_x_xxxxxxx_x.Matches(due);

                Boolean moved = true;
                Boolean hasPost;
                while (moved == true)
                {
                    moved = false;
                    foreach (Match match in matches)
                    {
                        if (match.Index + match.Length ==
                                rangeStart.__xxxx__xx___x___xx____)
                        {
                            rangeStart = new _x__xxx_xxx_xx____xx___
                                (rangeStart._xxx_x__x_xx_xx_x_x_x_, match.Index);

                            moved = true;
                        }

                        if (match.Index == rangeEnd.__xxxx__xx___x___xx____)
                        {
                            rangeEnd = new _x__xxx_xxx_xx____xx___
                                (rangeEnd._xxx_x__x_xx_xx_x_x_x_, match.Index + match.Length);

                            moved = true;
                        }
                    }
                }

                // Each check is tried at the column itself and up to two columns before it, for
                // the opening marker at the start and the closing marker at the end; when both
                // hold, the range is treated as whole and no markers are inserted.
                Boolean hasPrev =
                        _x_xxxx_x_x__x__xx___.____x_xxx_xx_______xxxx(due, _x_xxxx_x_x__x__xx___._x__xxxx__xxxx___x_xx_x_,
                                    rangeStart.__xxxx__xx___x___xx____) ||
                        _x_xxxx_x_x__x__xx___.____x_xxx_xx_______xxxx(due, _x_xxxx_x_x__x__xx___._x__xxxx__xxxx___x_xx_x_,
                                    rangeStart.__xxxx__xx___x___xx____ - 1) ||
                        _x_xxxx_x_x__x__xx___.____x_xxx_xx_______xxxx(due, _x_xxxx_x_x__x__xx___._x__xxxx__xxxx___x_xx_x_,
                                    rangeStart.__xxxx__xx___x___xx____ - 2);

                hasPost =
                        _x_xxxx_x_x__x__xx___.____x_xxx_xx_______xxxx(due, _x_xxxx_x_x__x__xx___._xx_x_xx_x__x_x_xx_xx_x,
                                    rangeEnd.__xxxx__xx___x___xx____) ||
                        _x_xxxx_x_x__x__xx___.____x_xxx_xx_______xxxx(due, _x_xxxx_x_x__x__xx___._xx_x_xx_x__x_x_xx_xx_x,
                                    rangeEnd.__xxxx__xx___x___xx____ - 1) ||
                        _x_xxxx_x_x__x__xx___.____x_xxx_xx_______xxxx(due, _x_xxxx_x_x__x__xx___._xx_x_xx_x__x_x_xx_xx_x,
                                    rangeEnd.__xxxx__xx___x___xx____ - 2);

                if (hasPrev & hasPost)
                {
                    isPartial = false;
                }
            }

            if (isPartial)
            {
                // After the opening marker is inserted, the end is shifted first using the old
                // start as reference and then the start itself, so both positions follow the
                // inserted text before the closing marker goes in at the adjusted end.
                _x_xxxx____x____x_x___(rangeStart,
                    _x_xxxx_x_x__x__xx___._x__xxxx__xxxx___x_xx_x_,
                                        change, out _, out _, false);

                rangeEnd = rangeEnd._x___x____xxx__x_xx_x__x(
                                rangeStart, _x_xxxx_x_x__x__xx___._x__xxxx__xxxx___x_xx_x_);
                rangeStart = rangeStart._x___x____xxx__x_xx_x__x(
                                rangeStart, _x_xxxx_x_x__x__xx___._x__xxxx__xxxx___x_xx_x_);

                _x_xxxx____x____x_x___(rangeEnd,
                            _x_xxxx_x_x__x__xx___._xx_x_xx_x__x_x_xx_xx_x,
                                        change, out _, out _, false);
            }

            String tmp = __x___x_x___xx_x_x_x_xxx(rangeStart._xxx_x__x_xx_xx_x_x_x_);
            // The parse works on the selected substring, so offset is relative to the range start.
            taskResult = _x_xxxx_x_x__x__xx___.__xx__x__x____x_x_x___x_(tmp.Substring(rangeStart.__xxxx__xx___x___xx____,
                                                rangeEnd.__xxxx__xx___x___xx____ - rangeStart.__xxxx__xx___x___xx____),
                                                out offset, out length);

            // Without a parsed result an empty one is created, so the attribute is still applied
            // and its text inserted.
            if (taskResult == null)
            {
                taskResult = new __x_x_xx_xxxxxxxxxx___xx();
            }
            else
            {
                __x_x_xx_xxxxxxxxxx___xx tmpTaskResult = taskResult;

                // Each parsed piece is removed at rangeStart plus offset, the end is pulled back
                // by its length, and the shortened selection is parsed again until nothing more is
                // found; the first result is kept and receives the attribute.
                while (tmpTaskResult != null)
                {
                    _x__xxx_xxx_xx____xx___ tmpStart = _x__xxx_xxx_xx____xx___
                        .__xx__xx_x__x__x_____xx(rangeStart, offset);
                    __x_x_xxx__x___xxx__xxxx(tmpStart,
                                length, change, out _);

                    rangeEnd = rangeEnd._xxxxx__x__xx___xxx_x_x_
                                        (tmpStart, length);

                    tmp = __x___x_x___xx_x_x_x_xxx(rangeStart._xxx_x__x_xx_xx_x_x_x_);
                    tmpTaskResult = _x_xxxx_x_x__x__xx___.__xx__x__x____x_x_x___x_(tmp.Substring(rangeStart.__xxxx__xx___x___xx____,
                                      rangeEnd.__xxxx__xx___x___xx____ - rangeStart.__xxxx__xx___x___xx____), 
                                          out offset, out length);
                }
            }

            taskResult._x_xxxxxx__xx_xxx_xx__x(attribute, subAttribute, value);

            String newContent = taskResult.ToString();

            // add new content
            if (newContent.Length != 0)
            {
                _x_xxxx____x____x_x___(rangeEnd, newContent,
                   change, out _, out _, false);
            }

            _xx____x__x_x__x_xxxx(change, _xx_xx____x_xx_x_x_x____("\u0091§®\u0089\u0095²\u008Ev{yukQIgU\u0013)!18V", "-\u00A0AÁ"));
        }

        /// <summary>
        /// Every field is readonly and set once in the constructor, so an instance cannot change
        /// after it is built.
        /// </summary>
        private class PendingChange
        {
            public readonly ___x_xxx__xxxxxx_xx__x__ Kind;
            public readonly int Line;
            public readonly int Column;
            public readonly Boolean IsFirst;
            public readonly Boolean IsLast;
            public readonly _x____xxxxxxxxxxx__x_x_x ChangeKind;
            public readonly _x_x___x_x____x_xxxxx_x Change;

            public PendingChange(
                                ___x_xxx__xxxxxx_xx__x__ kind,
                                int line, int column,
                                Boolean isFirst,
                                Boolean isLast,
                                _x____xxxxxxxxxxx__x_x_x changeKind,
                                _x_x___x_x____x_xxxxx_x change)
            {
                Kind = kind;
                Line = line;
                Column = column;
                IsFirst = isFirst;
                IsLast = isLast;
                ChangeKind = changeKind;
                Change = change;
            }
        }

        /// <summary>
        /// The constructor is internal, so code outside the assembly can only obtain this pair
        /// through members of this assembly or as a default value.
        /// </summary>
        public struct CharAtPosition
        {
            public readonly int Position;
            public readonly char Character;

            internal CharAtPosition(char character,
                                    int position)
            {
                Character = character;
                Position = position;
            }
        }

        private class TitleInfo
        {
            public readonly Guid Id;
            public Boolean IsMarked;
            public String Label;
            public int State;
            public int SubState;
            public String Content;
            public int Level;
            public double Weight;
            public Boolean IsVisible;
            public Boolean IsExpanded;
            public Boolean IsEnabled;

            public TitleInfo(int level,
                             Guid? id)
            {
                // A missing id gets a fresh Guid, so each record built without one has its own
                // key.
                Id = id.HasValue ? id.Value : Guid.NewGuid();
                IsMarked = false;
                Label = "";
                SubState = 0;
                State = 0;
                Content = "";
                Level = level;
                Weight = 0;

                // New titles start visible, expanded and enabled, with empty label and content and
                // zero states and weight.
                IsVisible = true;
                IsExpanded = true;
                IsEnabled = true;
            }

            private static String Decode(String text, String key)
            {
                char h = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((h + (i * 7)) % 255));
                }
                return new String(chars);
            }
        }

        private class SpanInfo
        {
            public _xx_x____xx_x_x_x_x_x_xx Kind;
            public int Start;
            public int End;
            public _x_x_xxxxxx__x____xxx_x_ State;

            public SpanInfo
                                (_xx_x____xx_x_x_x_x_x_xx kind,
                                     int start,
                                     int end)
            {
                Kind = kind;
                Start = start;
                End = end;
                // Every new span starts in the same fixed state whatever its kind and bounds.
                State = _x_x_xxxxxx__x____xxx_x_._____xxxxxx____x_xxx_xx_;
            }
        }

        private class MarkerInfo
        {
            /// <summary>
            /// A marker is described by its kind together with its start and length; the
            /// constructor stores all three unchanged.
            /// </summary>
            public _xxx__x__x__xx__x__xxxx Kind;
            public int Length;
            public int Start;

            public MarkerInfo(_xxx__x__x__xx__x__xxxx kind,
                                        int length,
                                        int start)
            {
                Kind = kind;
                Length = length;
                Start = start;
            }
        }
    }
}
