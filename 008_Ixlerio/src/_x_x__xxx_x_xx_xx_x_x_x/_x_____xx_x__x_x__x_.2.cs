using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using _x__xx_xxx_x__xx___x_x_;
using __xx___xx_x_x_xx_x__x_;
using _xxx_x_xxxx__x__xxx_xxx_;
using _xx_xxxxx_xxx_x_x_xxxx_;
using _xx__xx__x_x__x_x_xx_x_;
using _xxxxx_xx__x__x_xx_xx_x_;
using WelreLio;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_.Common;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio.__x___xxxx_x___xx_xxx_x_;
using WelreLio._x__xxxx_xx_xxxx_x__x_;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public partial class _x_____xx_x__x_x__x_
    {
        #region Internal

        /// <summary>
        /// Walks the items once and toggles an open flag at each item of kind
        /// ___xx____xxxxxx___x_x_x. The first item of a pair gets __xxxx_xxxxx___xxx_x_x_x and the
        /// second gets _x__x_x___xxxx_xxx_x_xx_. Items between them get __xx____x_xxxx_xxxx_x_x_,
        /// and all other items get __x___x___xxx__xxxx_x_. For paired-kind items at indices 1, 4
        /// and 6, items 2 and 3 are in between, and item 6 opens a pair that is never closed.
        /// </summary>
        private void _x_x___x__xxx__x_x_xxx_x()
        {
            bool isOpen = false;
            int openerIndex = -1;
            
            for (int index = 0; index < _xx_x_xx___xx____xxxx_xx.Count; index++)
            {
                var item = _xx_x_xx___xx____xxxx_xx[index];
                
                if (item._xx___x__xxxx__x_x_x_ == _x_____xx_x__x_x__x_._x___xx_x_x______xxx__xx.___xx____xxxxxx___x_x_x)
                {
                    item.__xxxx__xx_x______x__xx = isOpen
                        ? _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__._x__x_x___xxxx_xxx_x_xx_
                        : _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__.__xxxx_xxxxx___xxx_x_x_x;
                    isOpen = !isOpen;
                    openerIndex = index;
                }
                else if (isOpen)
                {
                    item.__xxxx__xx_x______x__xx = _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__.__xx____x_xxxx_xxxx_x_x_;
                }
                else
                {
                    item.__xxxx__xx_x______x__xx = _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__.__x___x___xxx__xxxx_x_;
                }
            }

            // An opener with no partner gets the in-between state itself. Every item after it is
            // reset to __x___x___xxx__xxxx_x_, undoing the in-between marking the loop gave them.
            if (isOpen)
            {
                _xx_x_xx___xx____xxxx_xx[openerIndex].__xxxx__xx_x______x__xx = _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__.__xx____x_xxxx_xxxx_x_x_;
                
                isOpen = false;
                
                for (int index = openerIndex + 1; index < _xx_x_xx___xx____xxxx_xx.Count; index++)
                {
                    _xx_x_xx___xx____xxxx_xx[index].__xxxx__xx_x______x__xx = _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__.__x___x___xxx__xxxx_x_;
                }
            }
            
            // Cleared only after all states have been rebuilt.
            _xx_xx_xxx_xx_xxx__x_xx = false;
        }
        
        public bool __x_xxxxx_x__xxxxxxx___x(int line)
        {
            return ____x___x_____x_xxx_x_(line, _x_____xx_x__x_x__x_._x___xx_x_x______xxx__xx.___xx____xxxxxx___x_x_x);
        }

        /// <summary>
        /// The same region scan for ____x_xx___xxxxx__x__xx_ items. _x_x___x__xxx__x_x_xxx_x never
        /// gives these the opening or closing state, so a match needs an item in state
        /// __x___x___xxx__xxxx_x_ on exactly this line.
        /// </summary>
        public bool _x_xxx_x__xxx_x_xxx__xx(int line)
        {
            return ____x___x_____x_xxx_x_(line, _x_____xx_x__x_x__x_._x___xx_x_x______xxx__xx.____x_xx___xxxxx__x__xx_);
        }
        
        /// <summary>
        /// Collapsed form of the range lookup, with the same position passed as both ends.
        /// </summary>
        public bool _xxx_x__x__x__x____x__xx(_xxx_xx__x__xx__xxxx position,
            out _xxx_x____xx__xxxxx_x_ range)
        {
            return __xxxx_x_xx__xx_x_xx_x(position, position, out range);
        }

        public bool __xxxx_x_xx__xx_x_xx_x(_xxx_xx__x__xx__xxxx start,
            _xxx_xx__x__xx__xxxx end,
            out _xxx_x____xx__xxxxx_x_ range)
        {
            // Rejects the request when _xx_x__xx__xx____xx_xxx_ is off, when the two ends sit on
            // different lines, or when the line lies inside a paired region.
            if (!_xx_x__xx__xx____xx_xxx_
                || start._xxxx__x___xxx_x__x___x_ != end._xxxx__x___xxx_x__x___x_
                || __x_xxxxx_x__xxxxxxx___x(start._xxxx__x___xxx_x__x___x_))
            {
                range = null;
                return false;
            }

            var text = __xxxxx_x_xx___xxx_x__x(start._xxxx__x___xxx_x__x___x_);

            // Group 2 of a match must cover both columns, with the end included. Group 2 at index
            // 4 with length 3 spans 4..7, so columns 5 to 7 succeed and column 8 does not. The
            // first covering match wins.
            foreach (Match match in _xxxx_xxx___xxxx____x__x.__x_x_xxx__xx______x_xx.Matches(text))
            {
                var groupStart = match.Groups[2].Index;
                var groupEnd = groupStart + match.Groups[2].Length;

                if (groupStart <= start.___xx______xx__xx_xx_xx_
                    && groupEnd >= end.___xx______xx__xx_xx_xx_)
                {
                    range = new _xxx_x____xx__xxxxx_x_(
                        new _xxx_xx__x__xx__xxxx(
                            start._xxxx__x___xxx_x__x___x_,
                            groupStart),
                        new _xxx_xx__x__xx__xxxx(
                            start._xxxx__x___xxx_x__x___x_,
                            groupEnd));

                    return true;
                }
            }

            range = null;
            return false;
        }

        /// <summary>
        /// Accepts the positions only when both end lines hold ____x_xx___xxxxx__x__xx_ items
        /// outside any pair and both columns lie within bounds taken from the start line. A
        /// non-empty selection must also contain no match of the second regex.
        /// </summary>
        public bool _____x_xxx___x_x_x__x_x(_xxx_xx__x__xx__xxxx start,
            _xxx_xx__x__xx__xxxx end)
        {
            if (!_xx_x__xx__xx____xx_xxx_
                || !_x_xxx_x__xxx_x_xxx__xx(start._xxxx__x___xxx_x__x___x_)
                || !_x_xxx_x__xxx_x_xxx__xx(end._xxxx__x___xxx_x__x___x_))
            {
                return false;
            }

            // The bounds come from the start line's text only. Usable columns run from bounds[1]
            // inclusive to the second-to-last entry exclusive, so with bounds {0, 2, 9, 11}
            // columns 2 through 8 pass.
            var bounds = _xxxx_xxx___xxxx____x__x.__x_x_xxx___xxx_xxxxx_xx(__xxxxx_x_xx___xxx_x__x(start._xxxx__x___xxx_x__x___x_), true);
            
            if (start.___xx______xx__xx_xx_xx_ < bounds[1]
                || start.___xx______xx__xx_xx_xx_ >= bounds[bounds.Length - 2]
                || end.___xx______xx__xx_xx_xx_ < bounds[1]
                || end.___xx______xx__xx_xx_xx_ >= bounds[bounds.Length - 2])
            {
                return false;
            }
            
            // A collapsed position skips the regex check because it selects no text.
            if (start != end)
            {
                var selection = _xxx__x___xxx__xx_x_x_(start, end, false);
                return _xxxx_xxx___xxxx____x__x._x_xx___xxx_xxxxx____x_x.Matches(selection).Count == 0;
            }

            return true;
        }

        /// <summary>
        /// The same region scan for _xxxxxx___xxx_x_xx_x__xx items.
        /// </summary>
        public bool _xx_xx_x_x____xx_______(int line)
        {
            return ____x___x_____x_xxx_x_(line, _x_____xx_x__x_x__x_._x___xx_x_x______xxx__xx._xxxxxx___xxx_x_xx_x__xx);
        }

        /// <summary>
        /// Tracks the latest region implied by items of the given kind up to the line. An item in
        /// state __x___x___xxx__xxxx_x_ makes its own line the whole region. An opening item starts
        /// a region on the next line with no end yet, and a closing item ends it on the line before
        /// itself. Items of that kind in any other state change nothing.
        /// </summary>
        private bool ____x___x_____x_xxx_x_(int line, _x_____xx_x__x_x__x_._x___xx_x_x______xxx__xx kind)
        {
            if (!_xx_x__xx__xx____xx_xxx_)
            {
                return false;
            }

            // MaxValue for both bounds stands for no region, so ordinary line numbers fail the
            // final test until an item of the kind sets them.
            int regionStart = int.MaxValue;
            int regionEnd = int.MaxValue;

            for (int index = 0; index < _xx_x_xx___xx____xxxx_xx.Count; index++)
            {
                var item = _xx_x_xx___xx____xxxx_xx[index];

                // Null entries are logged with code 1079 and skipped, so the scan continues past
                // them.
                if (item == null)
                {
                    _xx__x_____xxx_x_______._xx_x_xx____xxxxxx_x_xx_(
                        _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                            $"{___xx____xxxx_xxx__xx("", "S\u0015\u009C¢öm\u00AD")}{index}{___xx____xxxx_xxx__xx("·÷Ö\u008CÝÏ\u00AD¤áö\u0089\u008C\u0082\u0081Ùh{/csASB\\#3+1r", "")}"),
                        1079);
                    continue;
                }

                if (item._xx___x__xxxx__x_x_x_ == kind)
                {
                    if (item.__xxxx__xx_x______x__xx == _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__.__x___x___xxx__xxxx_x_)
                    {
                        regionStart = regionEnd = item.__xx___xx__xxxx__x_x___;
                    }
                    else if (item.__xxxx__xx_x______x__xx == _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__.__xxxx_xxxxx___xxx_x_x_x)
                    {
                        regionStart = item.__xx___xx__xxxx__x_x___ + 1;
                        regionEnd = int.MaxValue;
                    }
                    else if (item.__xxxx__xx_x______x__xx == _x_____xx_x__x_x__x_._x_____x_x_x____x__x_x__._x__x_x___xxxx_xxx_x_xx_)
                    {
                        regionEnd = item.__xx___xx__xxxx__x_x___ - 1;
                    }
                }

                if (item.__xx___xx__xxxx__x_x___ >= line)
                {
                    break;
                }
            }

            return line >= regionStart && line <= regionEnd;
        }

        /// <summary>
        /// Exact-line lookup: the first item on the line decides the result by its kind. The scan
        /// gives up as soon as an item lies past the line.
        /// </summary>
        public bool _x_xx_x___xxx__x__x____(int line)
        {
            for (int index = 0; index < _xx_x_xx___xx____xxxx_xx.Count; index++)
            {
                var item = _xx_x_xx___xx____xxxx_xx[index];

                if (item.__xx___xx__xxxx__x_x___ == line)
                {
                    return item._xx___x__xxxx__x_x_x_ == _x_____xx_x__x_x__x_._x___xx_x_x______xxx__xx.__x_x_xx__xxx_x_x_xx_xx_;
                }

                if (item.__xx___xx__xxxx__x_x___ > line)
                {
                    return false;
                }
            }

            return false;
        }
        
        public void __xx__x___xx_x__xx_x__(
            _xxx_xx__x__xx__xxxx start,
            _xxx_xx__x__xx__xxxx end,
            out List<int> lines)
        {
            // Only the kind is filtered here; the state of each item is not checked.
            var items = _xx_x_xx___xx____xxxx_xx.FindAll(x => x._xx___x__xxxx__x_x_x_ == _x_____xx_x__x_x__x_._x___xx_x_x______xxx__xx.____x_xx___xxxxx__x__xx_);

            lines = new List<int>();

            foreach (var item in items)
            {
                // Keeps items whose line lies between the start and end lines inclusive, in list
                // order; columns play no part.
                if (item.__xx___xx__xxxx__x_x___ >= start._xxxx__x___xxx_x__x___x_
                    && item.__xx___xx__xxxx__x_x___ <= end._xxxx__x___xxx_x__x___x_)
                {
                    lines.Add(item.__xx___xx__xxxx__x_x___);
                }
            }
        }
        
        #endregion

        #region Common

        /// <summary>
        /// Reads through to ___x_____xxx____x_x____x but reports false while
        /// _x_x_x______xxx__xx_xxx is set.
        /// </summary>
        public bool __xxx___x_xx_xxxxxx__x_
        {
            get => !_x_x_x______xxx__xx_xxx && ___x_____xxx____x_x____x.__xx_xx__x__xx_x___xx_x;
        }

        /// <summary>
        /// Same gating as the property above, applied to a different helper value.
        /// </summary>
        public bool _________x____x__x_xx
        {
            get => !_x_x_x______xxx__xx_xxx && ___x_____xxx____x_x____x._x_x_x_xx_xxxxx__x_x__x_;
        }

        public bool ___xxxx__xx__xxx____xxx => ___x_____xxx____x_x____x._x___xxx_x_x_xxx_xxx_xx_;

        public string __x_xxx_xx_x_x_xxx_____x => ___x_____xxx____x_x____x._xx_xxx_xxxx__x___x_x__;
        
        /// <summary>
        /// Returns without calling the helper, so the callback is not passed on, while
        /// _x_x_x______xxx__xx_xxx is set.
        /// </summary>
        public void __xx__xxxx_x__xx_x_____x(_xx_x_x___x____xxx_x_x_ content,
            Action<_xx_x_x___x____xxx_x_x_> callback)
        {
            if (_x_x_x______xxx__xx_xxx)
            {
                return;
            }
            ___x_____xxx____x_x____x.____x_xxxxxxxx_x_x_x_(content, callback);
        }
        
        /// <summary>
        /// Forwarded without the _x_x_x______xxx__xx_xxx check that the neighbouring methods apply.
        /// </summary>
        public void _xx__x_xx_x_x_xxx_x____()
        {
            ___x_____xxx____x_x____x._xxx__x_xxx__x__xxx_();
        }
        
        public void __x__xxxx_____x___xx___x(_xx_x_x___x____xxx_x_x_ content,
            Action<_xx_x_x___x____xxx_x_x_> callback)
        {
            if (_x_x_x______xxx__xx_xxx)
            {
                return;
            }
            ___x_____xxx____x_x____x._x__xxx___xxx__xx_x____(content,
                callback);
        }
        
        #endregion

        #region Feature
        
        public string _xxx__xx___x_xxx_xx_xxx_ { get; private set; } = "";

        /// <summary>
        /// Membership test on the section dictionary; the accessors near the end of the class index
        /// it directly without this check.
        /// </summary>
        public bool __x____xx__x_x_x_____x_(Guid sectionId)
        {
            return ____xxx_xx__xxxx___xx_x.ContainsKey(sectionId);
        }
        
        /// <summary>
        /// Creates the first section with no predecessor, or otherwise places the new section after
        /// the one whose header comes last in the line list.
        /// </summary>
        public Guid _____xxx_xx_x__x_xxx___x(int kind,
            Guid? linkedId = null)
        {
            if (____xxx_xx__xxxx___xx_x.Count == 0)
            {
                return __xxxx_xx_x_xxxx_xxx_x_x(null, kind, linkedId);
            }

            return __xxxx_xx_x_xxxx_xxx_x_x(_x_xxxxxx_xx__xx_xx, kind,
                linkedId);
        }

        /// <summary>
        /// Registers the new section under its own id, writes its header line, resets its flag, and
        /// returns the id.
        /// </summary>
        public Guid __xxxx_xx_x_xxxx_xxx_x_x(Guid? afterId,
            int kind,
            Guid? linkedId = null)
        {
            var section = new _x_xxx____x_xxxx_x_x_x_x(kind,
                linkedId);

            ____xxx_xx__xxxx___xx_x.Add(section._x__xx__x_x___x_x_____,
                section);

            if (afterId == null)
            {
                // A header plus one empty line are appended, with one entry added to
                // ___xx______xxx_xx_x_xxx_ for each, keeping that list in step with the lines. The
                // empty line gives the section one content line, so its start (Count-1, 0) and end
                // (Count-1, 0) coincide and start does not pass end.
                _xxxxx_xx__x_x_x___x_.Add($"{'\uF405'}{section._x__xx__x_x___x_x_____}");
                _xxxxx_xx__x_x_x___x_.Add("");

                ___xx______xxx_xx_x_xxx_.Add(
                    new _x___xx_xxxxx_xxxx__xx(__xxx__xxx_xx_xx_x_____x
                        ._x__x_xxxx_x__xxxx__x__x, 0, 0));

                ___xx______xxx_xx_x_xxx_.Add(
                    new _x___xx_xxxxx_xxxx__xx(__xxx__xxx_xx_xx_x_____x
                        ._x__x_xxxx_x__xxxx__x__x, 0, 0));

                // Count - 2 points back at the header line just appended.
                __xx_x___xxx_x_x_x__xx(_xxxxx_xx__x_x_x___x_.Count - 2);
                
                ___xxx___xx__x__x_x_xxxx?.Invoke(this, new _______xx_xx__x_xxxx__x(
                    _x___x___xx___xx__xxx_x_.___x__xxx__x___xxx__x_x,
                    0, 2,
                    true, true,
                    ____x__xxxx______xx_xxx.__xx_x_xxx__xxxxxxx_x__,
                    new _xx_x_x___x____xxx_x_x_(new _xx_xx_xxxx__x_x__xxxx())));
            }
            else
            {
                // The preceding section's __x_xxxxxxx_xxx_x______ value is captured before the
                // edit. False is passed to ____xxxxxx_xx_xx_xxx__x_ afterwards only when that
                // value was false, so a section that was already true keeps whatever the edit
                // left.
                var wasFlagged = __x_xxxxxxx_xxx_x______(afterId.Value);

                _x____xxxx__xxxxxxxx__x(afterId.Value, false, out var afterStart,
                    out var afterEnd);

                // The header text, wrapped in the strings returned by ___xx____xxxx_xxx__xx, is
                // inserted at the preceding section's end position.
                __xx_xxxx_xx_xx_x_x___x(afterEnd,
                    $"{___xx____xxxx_xxx__xx("Á", "")}{'\uF405'}{section._x__xx__x_x___x_x_____}{___xx____xxxx_xxx__xx("ã", "gl\u009Ewtë\u0002")}", new _xx_x_x___x____xxx_x_x_(new _xx_xx_xxxx__x_x__xxxx()), out _, out _);

                if (!wasFlagged)
                {
                    ____xxxxxx_xx_xx_xxx__x_(afterId.Value, false);       
                }
            }

            // Reset on the new section after either path; _x_x___x__x__xxxx_____x_ resets the same
            // value after replacing a section's text.
            section._xx_xxx_xx___xxxx_xx_xx = false;
            return section._x__xx__x_x___x_x_____;
        }
        
        /// <summary>
        /// Reads the whole section range with the true flag of _xxx__x___xxx__xx_x_x_ and passes it
        /// through __x_x____x__x__xx___xx_x before returning it.
        /// </summary>
        public string __xxx_x__xxx_x__x_____(Guid sectionId)
        {
            _x____xxxx__xxxxxxxx__x(sectionId, false, out var start, out var end);
            
            var text = _xxx__x___xxx__xx_x_x_(start, end, true);

            return __x_x____x__x__xx___xx_x(text);
        }

        /// <summary>
        /// Returns the text of the regex group around the position, or a fixed fallback string when
        /// no group covers it.
        /// </summary>
        public string ___xxx_x__x___x___xxxx_x(_xxx_xx__x__xx__xxxx position)
        {
            if (_xxx_x__x__x__x____x__xx(position, out var range))
            {
                return _xxx__x___xxx__xx_x_x_(range.___x_x_xxxxx_xx_xx_x___x,
                    range.__xx__xxxx_x__x___x___, false);
            }

            return ___xx____xxxx_xxx__xx("Ijfq\0SKMHc$>,\u007F\0\u0002\u0001\u0015æ§¾¹", "\u009C\u0084g{Ø");
        }

        public List<_xxx_xx__x__xx__xxxx> _x___x___xx__xxx___xxxxx(Guid sectionId)
        {
            var result = new List<_xxx_xx__x__xx__xxxx>();
            
            _x____xxxx__xxxxxxxx__x(sectionId, false, out var start,
                out var end);
            
            for (var line = start._xxxx__x___xxx_x__x___x_;
                 line <= end._xxxx__x___xxx_x__x___x_;
                 line++)
            {
                var text = __xxxxx_x_xx___xxx_x__x(line);
                
                var position = -1;
                while (true)
                {
                    position = text.IndexOf('\uF407', position + 1);
                    if (position == -1)
                    {
                        break;
                    }
                    result.Add(new _xxx_xx__x__xx__xxxx(line, position));

                    position = text.IndexOf('\uF407', position + 1);
                    if (position == -1)
                    {
                        throw new Exception($"{___xx____xxxx_xxx__xx("~S2;&8:D/\0\u0016ð×áæõ×ÃÞÖë©ª³·\u0087ª\u0098\u0096\u008Cgn`~P\tYY\u001E)%=?A", "")}{line}");
                    }
                }
            }
            
            return result;
        }

        public void _x_x___x__x__xxxx_____x_(Guid sectionId, string text)
        {
            // The whole replacement runs under _x_xx____x_x__x___xx_x_x: the old range is deleted,
            // the new text is inserted at its start, and the change is reported to
            // ___x_____xxx____x_x____x.
            lock (_x_xx____x_x__x___xx_x_x)
            {
                // Null is turned into empty text, so the delete-then-insert path still runs and
                // clears the section.
                if (text == null)
                {
                    text = "";
                }

                _x____xxxx__xxxxxxxx__x(sectionId, false, out var start,
                    out var end);

                _x_x_____x_xxxx_x_x___(start, end, ____x__xxxx______xx_xxx.__xx_x_xxx__xxxxxxx_x__, new _xx_x_x___x____xxx_x_x_(new _xx_xx_xxxx__x_x__xxxx()), out _, false);
                
                text = text.Replace(___xx____xxxx_xxx__xx("íí", "ÜÑ+\u0007,\u0088\u001Bé\u000C×"), ___xx____xxxx_xxx__xx("\u008E", "\t\nº¶màë9"));
                
                __xx_xxxx_xx_xx_x_x___x(start, text, new _xx_x_x___x____xxx_x_x_(new _xx_xx_xxxx__x_x__xxxx()), out _, out _);

                // _xx_xxx_x_____x__xx__x runs on the new content before the flag reset and the
                // notification.
                _xx_xxx_x_____x__xx__x(sectionId);

                ____xxx_xx__xxxx___xx_x[sectionId]._xx_xxx_xx___xxxx_xx_xx = false;

                // The helper receives the range as it was before the edit, so end here is the old
                // end.
                ___x_____xxx____x_x____x._____x_x__xxxx__x_xx_(start, end);

                _x____xxxx__xxxxxxxx__x(sectionId, false, out _, out var newEnd);
                
                var lineDelta = newEnd._xxxx__x___xxx_x__x___x_ - end._xxxx__x___xxx_x__x___x_;
                
                if (lineDelta != 0)
                {
                    ___x_____xxx____x_x____x._x_x_xx______x__x_xxxx(start, lineDelta);
                }
            }
        }

        /// <summary>
        /// Passes startOnly, so the scan stops at the header and end is left at its default.
        /// </summary>
        public _xxx_xx__x__xx__xxxx __x_xxxx_xxx_xx_x__xxxx(Guid sectionId)
        {
            _x____xxxx__xxxxxxxx__x(sectionId, true, out var start, out _);
            return start;
        }

        public _xxx_xx__x__xx__xxxx _x_x_x_xx_xx_x__x__xx_(Guid sectionId)
        {
            _x____xxxx__xxxxxxxx__x(sectionId, false, out _, out var end);
            return end;
        }
        
        public void _x____xxxx__xxxxxxxx__x(
            Guid sectionId, 
            bool startOnly,
            out _xxx_xx__x__xx__xxxx start,
            out _xxx_xx__x__xx__xxxx end)
        {
            var headerLine = -1;
            var lastLine = -1;
            
            // Both outputs begin as ___xx____x_x__xx_x__x___, and end keeps that value when
            // startOnly returns early.
            start = end = _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___;
            
            for (var index = 0; index < _xxxxx_xx__x_x_x___x_.Count; index++)
            {
                if (_xxxxx_xx__x_x_x___x_[index].Length == _xxx_x_x___xx_xx_x____
                    && _xxxxx_xx__x_x_x___x_[index][0] == '\uF405')
                {
                    // Guid.Parse throws for a header-shaped line whose tail is not a Guid.
                    var lineId = Guid.Parse(_xxxxx_xx__x_x_x___x_[index].Substring(1));

                    if (lineId == sectionId)
                    {
                        if (headerLine == -1)
                        {
                            headerLine = index;
                            start = new _xxx_xx__x__xx__xxxx(index + 1, 0);
                            
                            if (startOnly)
                            {
                                return;
                            }
                        }
                        else 
                        {
                            // A second header with the same id throws, reporting the id and the
                            // line index.
                            throw new Exception($"{___xx____xxxx_xxx__xx("", "´;\u00A00\u0085")}{lineId}{___xx____xxxx_xxx__xx("¦ìà»", ")\u008C\u001E²!")}{index}");
                        }
                    }
                    else if (headerLine != -1)
                    {
                        // The first header of another section after ours closes the range on the
                        // line just above it.
                        lastLine = index - 1;
                        break;
                    }
                }
            }

            if (lastLine == -1)
            {
                lastLine = _xxxxx_xx__x_x_x___x_.Count - 1;
            }

            // A missing section throws here, even when startOnly is set.
            if (headerLine == -1)
            {
                throw new Exception($"{___xx____xxxx_xxx__xx("", "\u009Dì\u0019<õûèî")}{sectionId}");
            }
            
            end = new _xxx_xx__x__xx__xxxx(lastLine, _xxxxx_xx__x_x_x___x_[lastLine].Length);
        }
        
        /// <summary>
        /// Maps a line to the last header at or before it. Because the test is line &lt; index, a
        /// header line belongs to its own section. A line before the first header throws, and a
        /// line past the last header maps to the last section.
        /// </summary>
        public Guid _xx_xx_x_x___xxx__xx__x(int line)
        {
            Guid? currentId = null;

            for (var index = 0; index < _xxxxx_xx__x_x_x___x_.Count; index++)
            {
                if (_xxxxx_xx__x_x_x___x_[index].Length == _xxx_x_x___xx_xx_x____
                    && _xxxxx_xx__x_x_x___x_[index][0] == '\uF405')
                {
                    if (line < index)
                    {
                        if (currentId == null)
                        {
                            throw new Exception($"{___xx____xxxx_xxx__xx("", "à÷W\u0086>¹")}{line}");
                        }
                        
                        return currentId.Value;
                    }
                    currentId = Guid.Parse(_xxxxx_xx__x_x_x___x_[index].Substring(1));
                }
            }

            if (currentId == null)
            {
                // Reached only when the list has no header lines at all.
                throw new Exception(___xx____xxxx_xxx__xx("^L]YE[e(<9\u0014\u0005\n\u0018\t¤ãóý\u0080ÉÁ\u0095Õ§¹", "W¨6ä-\u009F"));
            }
            
            return currentId.Value;
        }

        public Guid _xx_xx_x_x___xxx__xx__x(_xxx_xx__x__xx__xxxx position)
        {
            return _xx_xx_x_x___xxx__xx__x(position._xxxx__x___xxx_x__x___x_);
        }
        
        public Guid __xxxxxxx__x_xxx_____xx_
        {
            get
            {
                if (_xxxxx_xx__x_x_x___x_[0].Length != _xxx_x_x___xx_xx_x____ || _xxxxx_xx__x_x_x___x_[0][0]
                    != '\uF405')
                {
                    throw new Exception(___xx____xxxx_xxx__xx("ÖþìÖØ\u0093É¤«»¿²\u008AË\u009B\u008A!f`b=@NTP.\"*", "âM9'JnÊâJ\u0095\u0092$L"));
                }
                
                return Guid.Parse(_xxxxx_xx__x_x_x___x_[0].Substring(1));
            }
        }
        
        /// <summary>
        /// Scans backward for the last header in the list and throws when there is none.
        /// </summary>
        public Guid _x_xxxxxx_xx__xx_xx
        {
            get
            {
                for (var index = _xxxxx_xx__x_x_x___x_.Count - 1; 
                     index >= 0; index--)
                {
                    if (_xxxxx_xx__x_x_x___x_[index].Length == _xxx_x_x___xx_xx_x____
                        && _xxxxx_xx__x_x_x___x_[index][0] == '\uF405')
                    {
                        return Guid.Parse(_xxxxx_xx__x_x_x___x_[index].Substring(1));
                    }       
                }
                    
                throw new Exception(___xx____xxxx_xxx__xx("", "æ~K1©Ùð¢6g,ZU"));
            }
        }
        
        /// <summary>
        /// These accessors index the section dictionary directly, so the id must already be
        /// registered; __x____xx__x_x_x_____x_ can test that first.
        /// </summary>
        public void _xxx__xx____x___x_x_x_x_(Guid sectionId, string value)
        {
            ____xxx_xx__xxxx___xx_x[sectionId]._x_x_xxxx_xxxx_x__x_xx_x = value;
        }
        
        public string __xx__x___xxx_x_xx_x___(Guid sectionId)
        {
            return ____xxx_xx__xxxx___xx_x[sectionId]._x_x_xxxx_xxxx_x__x_xx_x;
        }
        
        public void _xx_x___x_x__xxx_xxx_xx_(Guid sectionId, bool value)
        {
            ____xxx_xx__xxxx___xx_x[sectionId]._xx___xxxxxxxx_xx___x_x_ = value;
        }
        
        public void _xxxxxx___xxx_x_x__xx_x_(Guid sectionId, bool value)
        {
            ____xxx_xx__xxxx___xx_x[sectionId].____xxxx___________xx_x = value;
        }
        
        public bool _x__x_xxxx__xx_xxx__x_(Guid sectionId)
        {
            return ____xxx_xx__xxxx___xx_x[sectionId]._xx___xxxxxxxx_xx___x_x_;
        }
        
        public void _xxxxxxxx__x_xxxx__x_(Guid sectionId, bool value)
        {
            ____xxx_xx__xxxx___xx_x[sectionId].___xx__xxxxxx_______xx_x = value;
        }
        
        public bool _x___xxxx_x__xx_x_x__xx(Guid sectionId)
        {
            return ____xxx_xx__xxxx___xx_x[sectionId].___xx__xxxxxx_______xx_x;
        }
        
        public void ____x__x__xx_xxx_x_x_x_(Guid sectionId, double value)
        {
            ____xxx_xx__xxxx___xx_x[sectionId].___xx_x_x_x___x___xxx__x = value;
        }
        
        #endregion
    }
}
