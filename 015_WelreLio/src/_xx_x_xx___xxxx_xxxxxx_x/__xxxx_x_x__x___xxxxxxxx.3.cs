/*
 * Routes clicks on links inside a notes editor widget and builds the text and context menus that
 * the editor shows. The click handler and the menu entry point both parse a URL into a link object
 * stored in a shared property, then act on the link's kind: a menu, an editor command, a calendar
 * event, navigation to a thought, or opening the URL. Note display text is fetched, cut to a line
 * limit and prefixed with an optional header, label and details. Its rendered height is cached per
 * thought and index in a static dictionary that the static clear method empties. A link that
 * carries positional arguments edits a note only while the note's modified time still equals the
 * time encoded in the link.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    using System;
    using System.Collections.Generic;
    using WelreLio.___xx_x_x_x_x__xx____x__;
    using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
    using WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____;
    using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
    using Ixlerio.__xxx__x_x___xxx___x__x_;
    using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
    using Xwt;
    using Xwt.Drawing;

    public partial class __xxxx_x_x__x___xxxxxxxx : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Tests the clicked URL in order: link prefix, a second fixed prefix, the event's flag
        /// branch, a predicate plus setting, and a fallback. Only the first matching branch runs.
        /// </summary>
        private void _x_xxx______xx__x_xxxx__(object sender, __x_x__xxxxx_x__xx_xxxx_ e)
        {
            if (e.__x_xxxxxxx_x_x_______xx.StartsWith(WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx.__x_xxx______x___x___xxx))
            {
                // Clears this property before the new link object replaces the shared one. Later
                // branches and the menu method read the link's kind from that shared property.
                __x__xx___xxx__x_xx_____.__xx_xxxx_xx_xx_x_xxx_ = null;
                _____xx_xx_x____xx_x___ = new WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx(e.__x_xxxxxxx_x_x_______xx) { _x_xx_____xx____x_x____ = e.__xx_x___xxx_xx_xxx_xxx };
                switch (_____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____)
                {
                    case _________x_xx_x___xx__x_.__xxx___x____xx_xx_x__xx:
                        // The click coordinates from the event position the menu; no extra menu
                        // items are passed.
                        _x_x__xxx__xx__________x(__xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_.__xxx___x____xx_xx_x__xx, e._xx___x___x_xxxxx_x__, e._x___xx_xxxx__xxx_x_, null);
                        break;
                    case _________x_xx_x___xx__x_._xxx___xx___x___xx_x___x:
                        // The setting alone can force the first command type. Otherwise the item
                        // lookup below decides.
                        bool useNoteEditor = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____x_xxx__x_____xxxx__;
                        if (!useNoteEditor)
                        {
                            ___xx_x_x_x_x__xx____x__.___xxxxxxxxxxx_xxxxx item = ___xx_xx_____xx____x_xxx.___x_xx_x_xxx_x_____x(_____xx_xx_x____xx_x___.___xx_x_x____x______xx__.Value);
                            // Falls back to the first command type when the count for the item is
                            // zero and the item fails the kind check below. Any nonzero count, or
                            // a passing kind check, keeps the second command type.
                            if (__x__xx___xxx__x_xx_____.____x_x_xx__xx_xx_xx_x__(item) == 0 && !_x_x_xx__xx_x_xx__x__xx(item))
                            {
                                useNoteEditor = true;
                            }
                        }
                        if (useNoteEditor)
                        {
                            _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<__x_xx_x___xxxxxx____xx_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
                        }
                        else
                        {
                            _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<____xxxx____x_xxx___xx_>().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
                        }
                        break;
                    case _________x_xx_x___xx__x_._xxx___xx_xxx___xx_x:
                        // Dereferences the link's Guid value with .Value, so a link of this kind
                        // with no Guid throws here.
                        WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x calendarEvent = ___xx_xx_____xx____x_xxx.__xxxx______xx___xx___x_(_____xx_xx_x____xx_x___.___xx__x__xxx_x__xxxxxx.Value).CalendarEvent;
                        // The null-conditional call skips silently when the target object is
                        // absent.
                        ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x?._x__xxxxxxx____xx______x(calendarEvent);
                        break;
                    default:
                        // Any link kind not listed above stops the handler by throwing, so the
                        // handled flag at the end is not set for it.
                        throw new Exception(nameof(_____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____) + string.Format("{0}", _____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____));
                }
            }
            else if (e.__x_xxxxxxx_x_x_______xx.StartsWith(__xxx__xx__xxx_xxxx_xx_x("N", "%Àî\u0098\u0094²È")))
            {
                // Passes the URL without its first character to the method.
                _x_xxxxxxxx_xxx_xx_._x_xxx___x_xx_xxx___xx_(e.__x_xxxxxxx_x_x_______xx.Substring(1));
            }
            else if (e._____xx__xx_x_xxx_x___)
            {
                Guid brainId = Guid.Empty;
                Guid thoughtId = Guid.Empty;
                // Fills brainId and thoughtId by ref and returns the link type. Both start as
                // Guid.Empty so unparsed parts stay empty.
                WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_x__xxxxxxx_xxxxxx_x_ linkType = WelreLio.___xx_x_x_x_x__xx____x__.WebLinks._x_x_x__xx____xx_x__xxxx(e.__x_xxxxxxx_x_x_______xx, ref brainId, ref thoughtId);
                if (linkType == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_x__xxxxxxx_xxxxxx_x_.________x___x__xx___xxx__x_x_xxx)
                {
                    ___xx_xx_____xx____x_xxx.__x__x_x__x_xxxxx_x__x._xx_x_____xxxxx__x_xxx__(new List<Guid> { thoughtId }, true);
                }
                else if (linkType == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_x__xxxxxxx_xxxxxx_x_.________xxxxx_x_xx___x_x__)
                {
                    // A link of the second type navigates only when its brain matches the current
                    // one. Otherwise this branch does nothing, and the URL is not opened either.
                    if (brainId == ___xx_xx_____xx____x_xxx.____xxxx_x_xx_x__x____)
                    {
                        ___xx_xx_____xx____x_xxx.__x__x_x__x_xxxxx_x__x._xx_x_____xxxxx__x_xxx__(new List<Guid> { thoughtId }, true);
                    }
                }
                else
                {
                    // Any other link type is handed to the open call as the raw URL.
                    ____x___x_xx___xxx_xx_xx.__x_xxxxx_xxxx____(e.__x_xxxxxxx_x_x_______xx, true);
                }
            }
            else if (WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.__xxx__x_xx_____x_xx__x(e.__x_xxxxxxx_x_x_______xx) && _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxx_x_______xxx_x_x__ && __x__xx___xxx__x_xx_____ != null)
            {
                __x__xx___xxx__x_xx_____._x__xxx__x_xx__xx___xx_x(e.__x_xxxxxxx_x_x_______xx);
            }
            else
            {
                Guid brainId = Guid.Empty;
                Guid thoughtId = Guid.Empty;
                WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_x__xxxxxxx_xxxxxx_x_ linkType = WelreLio.___xx_x_x_x_x__xx____x__.WebLinks._x_x_x__xx____xx_x__xxxx(e.__x_xxxxxxx_x_x_______xx, ref brainId, ref thoughtId);
                // Stays null unless the URL parses to a thought in the current brain. It then
                // decides whether a click record is stored before the URL is opened.
                Guid? targetThoughtId = null;
                if (linkType == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_x__xxxxxxx_xxxxxx_x_.________x___x__xx___xxx__x_x_xxx)
                {
                    targetThoughtId = thoughtId;
                }
                else if (linkType == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_x__xxxxxxx_xxxxxx_x_.________xxxxx_x_xx___x_x__ && brainId == ___xx_xx_____xx____x_xxx.____xxxx_x_xx_x__x____)
                {
                    targetThoughtId = thoughtId;
                }
                if (targetThoughtId.HasValue)
                {
                    // Records the target thought with the click coordinates in a field. The URL is
                    // still opened afterwards in every case.
                    _________xx___x_x____xxx = new __xxxx_x_x__x___xxxxxxxx._xxxxxxxxx__xx__x__xxxx_(targetThoughtId.Value, e._xx___x___x_xxxxx_x__, e._x___xx_xxxx__xxx_x_);
                }
                ____x___x_xx___xxx_xx_xx.__x_xxxxx_xxxx____(e.__x_xxxxxxx_x_x_______xx, true);
            }
            // Reached by every branch except the throwing default. It marks the event as handled.
            e._x_xx_x_xxx_xx___xxx_x_x = true;
        }

        /// <summary>
        /// Returns true only when both global flags are set and the item's kind is one of the three
        /// listed values. Otherwise it returns false.
        /// </summary>
        private bool _x_x_xx__xx_x_xx__x__xx(WelreLio.___xx_x_x_x_x__xx____x__.___xxxxxxxxxxx_xxxxx item)
        {
            if (!WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x || !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxx_xxx__x_xx__x__xx)
            {
                return false;
            }
            if (item._x_xxx___xxxxx_____xx__ != _xx_xx__xxxxx_x_xxxxx_x.__xx_x__xxx_xx_x__xx && item._x_xxx___xxxxx_____xx__ != _xx_xx__xxxxx_x_xxxxx_x.___xx__xxxxx___x_x_x && item._x_xxx___xxxxx_____xx__ != _xx_xx__xxxxx_x_xxxxx_x.__xx_x_xxx__x_x_xxx_x)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a key built from index and thoughtId, and renders only when the cache says so.
        /// The out parameter rendered tells the caller whether a render happened; height always
        /// comes from the cache entry.
        /// </summary>
        public string ___x_x_x____x_______xxx_(Guid thoughtId, int index, out int height, out bool rendered)
        {
            string key = _x__x_x_xx____x____xx_xx.__xxxxxx_xxxxxxxxxxx_x__.__xx________x__x_xxxxxx(__xxx__xx__xxx_xxxx_xx_x(">\u0018\nà¡", "~\u000BY\u008D\u00896>â;") + index + __xxx__xx__xxx_xxxx_xx_x("6", "") + thoughtId + __xxx__xx__xxx_xxxx_xx_x("\u008CÙÞÐ", ""));
            int lineIndex = index;
            // Uses the same text assembly as the method below, which also reports the note's
            // modified time for the freshness check.
            string noteText = _xxxxxx__x___x_x_x___x__(thoughtId, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__xx___xx_xx___xxxxx___x, out DateTime modified);
            Tuple<Guid, int> cacheKey = new Tuple<Guid, int>(thoughtId, index);
            Tuple<DateTime, int> cached;
            // Renders again when no entry exists for this (thoughtId, index) pair, or when the
            // note was modified after the entry's stored time.
            if (!___x__x__x__xx_x_xx_.TryGetValue(cacheKey, out cached) || cached.Item1 < modified)
            {
                // Passes fixed arguments 10, 216 and 1.2f, and gets the height back through the
                // out parameter.
                __x_x_x_xx___xx_x____(noteText, ___xx_xx_____xx____x_xxx.___xxxxxx___xx_xxxxx_x_x(thoughtId), key, index, lineIndex, 10, 216, out height, 1.2f, _x_xx_x_x_xx__x__x_xx_x_());
                // Stores the current UTC time, not the note's modified time, as the entry's
                // timestamp.
                cached = new Tuple<DateTime, int>(DateTime.UtcNow, height);
                ___x__x__x__xx_x_xx_[cacheKey] = cached;
                rendered = true;
            }
            else
            {
                rendered = false;
            }
            // On a cache hit this is the stored height. After a render it is the value just
            // stored, so both paths set height the same way.
            height = cached.Item2;
            return key;
        }

        /// <summary>
        /// Empties the height cache shared by all instances, so every thought and index renders
        /// again on its next request.
        /// </summary>
        public static void __xxx___xxxx_xx_xx_x__x()
        {
            ___x__x__x__xx_x_xx_.Clear();
        }

        /// <summary>
        /// Builds display text in the order header, label, details, then the note text. A prefix
        /// part is empty when its flag is off, or, for details, when it has no content.
        /// </summary>
        public string _xxxxxx__x___x_x_x___x__(Guid thoughtId, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ kind, out DateTime modified)
        {
            string text = ___xx_xx_____xx____x_xxx.__xx_xxxxx___x_x_x(thoughtId, kind, out _, out modified, false);
            int lineCount = 0;
            // Counts newlines but stops before the last character, so a final newline is never the
            // cut point. With limit 2 and "a\nb\nc\nd", the third newline at index 5 exceeds the
            // limit and the text becomes "a\nb\nc\n".
            for (int i = 0; i < text.Length - 1; i++)
            {
                if (text[i] == '\n')
                {
                    lineCount++;
                    if (lineCount > _x____xxxx_xx_xx_xxx_x__)
                    {
                        // Keeps the newline that crossed the limit and drops everything after it.
                        text = text.Remove(i + 1);
                        break;
                    }
                }
            }
            string header = "";
            if (_xx_xxxxx___x__x_xx___)
            {
                header = _____x_x_xx_xxx_xxxxxx_x._xxx_____x_xxxx__xx___x(thoughtId, kind) + __xxx__xx__xxx_xxxx_xx_x("\u0080", "ë\u0089ø\u001C");
            }
            string label = "";
            // The label is added only when the flag is set and this lookup for the thought returns
            // a non-empty string.
            if (_x_____xxxxxxx_xx______x && !string.IsNullOrEmpty(___xx_xx_____xx____x_xxx._xxx_xx_x__xx__xx_x___x(thoughtId, kind)))
            {
                label = _____x_x_xx_xxx_xxxxxx_x._x_________xxx_xxxxx_x__(thoughtId, kind) + __xxx__xx__xxx_xxxx_xx_x(" ", "");
            }
            string details = _____x_x_xx_xxx_xxxxxx_x._x_x_xx_xx_x__xxxxx___x(thoughtId, kind);
            // The suffix is appended only when details is non-empty, so an empty details part adds
            // nothing.
            if (details.Length > 0)
            {
                details += __xxx__xx__xxx_xxxx_xx_x("r", "\u009Dd[\u001BK]\u0088óÔ\u000Czl»T");
            }
            // Either removes one trailing character when the text ends with the first string, or
            // appends a suffix when it does not end with the second. Text that already ends with
            // the second string is left alone.
            if (text.EndsWith(__xxx__xx__xxx_xxxx_xx_x("\u001E\u0011", "Â©XOí&©\u0004MÑ\u001FBJC\u0092\u0085¯ú")))
            {
                text = text.Remove(text.Length - 1);
            }
            else if (!text.EndsWith(__xxx__xx__xxx_xxxx_xx_x("4", "ø^çþ½\u0082Ä®[\u009D")))
            {
                text += __xxx__xx__xxx_xxxx_xx_x("6", "");
            }
            return header + label + details + text;
        }

        /// <summary>
        /// Set only by the menu method, from the text position passed to it.
        /// </summary>
        public Ixlerio.__xxx__x_x___xxx___x__x_.__x_xxxx__x__x__x__x___x _xx__x___xx_x____x__x_x_ { get; private set; }

        /// <summary>
        /// The link last parsed by a click or a menu request. The menu method resets it to null so
        /// a stale link is not reused.
        /// </summary>
        public WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx _____xx_xx_x____xx_x___ { get; set; }

        #region IIxlerioNotesEditor
        /// <summary>
        /// Stores the position, resolves any link under it, then chooses a menu. The choice depends
        /// on whether the position check succeeds, then on the selection range or the link kind.
        /// </summary>
        public void _xxx__x_xx_xxx_x__x_xxx(float x, float y, Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx position)
        {
            ____x____xxxx________xxx = position;
            _xx__x___xx_x____x__x_x_ = _x_xxxxxxxx_xxx_xx_.__x_x_x_x____xx__x__x_x_(position);
            _____xx_xx_x____xx_x___ = null;
            string text;
            string url;
            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx end;
            bool flag;
            // Reads the text, URL, end position and flag at the position. Only the URL is used
            // afterwards; end is overwritten below.
            _x_xxxxxxxx_xxx_xx_._____x___xxx___x__xx__x_(position, out text, out url, out end, out flag);
            if (url != null && url.StartsWith(WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx.__x_xxx______x___x___xxx))
            {
                __x__xx___xxx__x_xx_____.__xx_xxxx_xx_xx_x_xxx_ = null;
                _____xx_xx_x____xx_x___ = new WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx(url) { _x_xx_____xx____x_x____ = position };
            }
            // The same stored position is passed as both arguments. A false result leads to the
            // selection-based menus, which carry the built menu items.
            if (!____xx___xx_x_____.___x_xxx_xx_x__x_x__xx_x(____x____xxxx________xxx, ____x____xxxx________xxx, false, false))
            {
                Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx selectionStart;
                // The two calls fill selectionStart and selectionEnd from two different fields.
                // The unused out value of each is written into end.
                ____xx___xx_x_____._____x_x_xxx_xxx____x_(____xx__x_xxx_xx____xx__, false, out selectionStart, out end);
                Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx selectionEnd;
                ____xx___xx_x_____._____x_x_xxx_xxx____x_(_x__xx_x__xxx_xx_x__x_x, false, out end, out selectionEnd);
                List<MenuItem> menuItems = _xx_x__xx__xxx_x_xxx_x._xxxxx__xx____x____x__x_(position, _x_xxxxxxxx_xxx_xx_);
                // An inclusive range test: a position equal to either end of the selection counts
                // as inside it.
                if (____x____xxxx________xxx >= selectionStart && ____x____xxxx________xxx <= selectionEnd)
                {
                    _x_x__xxx__xx__________x(__xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_._xxx__x____xxxx____x_x_, x, y, menuItems);
                }
                else
                {
                    _x_x__xxx__xx__________x(__xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_._x_xxxxxxx___xxxx_x_x___, x, y, menuItems);
                }
            }
            else
            {
                if (_____xx_xx_x____xx_x___ == null)
                {
                    _x_x__xxx__xx__________x(__xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_.__xxxx_xxx___xxxx___xx_x, x, y, null);
                }
                else if (_____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____ == _________x_xx_x___xx__x_._xxx___xx___x___xx_x___x)
                {
                    // This link kind runs a method directly instead of opening a menu.
                    _xx_x__xx__xxx_x_xxx_x._x_xxxx___x____x__xxx_xx(null, false);
                }
                else if (_____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____ == _________x_xx_x___xx__x_._xxx___xx_xxx___xx_x)
                {
                    // Copies the link's Guid into a property before the menu opens, so the menu
                    // can act on that item.
                    ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x.___x__x__xx_x___x_x_xxx._xxxx__x_x__xxxxx_._xxx__x_xxx_x___xx___xx_ = _____xx_xx_x____xx_x___.___xx__x__xxx_x__xxxxxx;
                    _x_x__xxx__xx__________x(__xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_._______xx__xxxx_x__x__x, x, y, null);
                }
                else if (_____xx_xx_x____xx_x___._xx_xx___xx__xx_xx_____ == _________x_xx_x___xx__x_.__xxx___x____xx_xx_x__xx)
                {
                    _x_x__xxx__xx__________x(__xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_.__xxx___x____xx_xx_x__xx, x, y, null);
                }
            }
        }

        /// <summary>
        /// Items of any other type are ignored; no menu opens and the stored item is unchanged.
        /// </summary>
        public void __x__xx_x_xx__x_x____x__(float x, float y, _x_____xx_x_x__x_xxxx_ item)
        {
            if (item is _x__x_xx_x_____xxxxx__)
            {
                __x__xxx__xxxx___xxxxxxx = item;
                _x_x__xxx__xx__________x(__xxxx_x_x__x___xxxxxxxx._xxxxxxxxx________xxx_x_._xxx_xxxx_xx__xxxx_x___x, x, y, null);
            }
        }

        public void ___x__x_xx_x_x_xx__xxxx(float x, float y, _x_____xx_x_x__x_xxxx_ item)
        {
            // Each call flips the boolean, so two calls in a row restore the original value.
            ____xx_xx_xxx__xxx___xx_._xx__x__x___x_xx_x__x_x_ = !____xx_xx_xxx__xxx___xx_._xx__x__x___x_xx_x__x_x_;
        }
        #endregion

        /// <summary>
        /// Expects six string arguments: source thought, note thought, line index, start, length
        /// and modified ticks. Parse calls throw on malformed values, and Substring throws if the
        /// range falls outside the line.
        /// </summary>
        private void _xx__x___x___xx_xx_(WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____._x_xxxxx___x_x_xxxx_x_xx link)
        {
            Guid sourceThoughtId = Guid.Parse(link._x__x_xxxxxx__xxxxx_[0]);
            Guid noteThoughtId = Guid.Parse(link._x__x_xxxxxx__xxxxx_[1]);
            int lineIndex = int.Parse(link._x__x_xxxxxx__xxxxx_[2]);
            int start = int.Parse(link._x__x_xxxxxx__xxxxx_[3]);
            int length = int.Parse(link._x__x_xxxxxx__xxxxx_[4]);
            DateTime expectedModified = new DateTime(long.Parse(link._x__x_xxxxxx__xxxxx_[5]));
            string noteText = ___xx_xx_____xx____x_xxx.__xx_xxxxx___x_x_x(noteThoughtId, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__xx___xx_xx___xxxxx___x, out _, out DateTime modified, false);
            // Refuses the edit when the note changed after the link was made. It logs with code
            // 1107 and shows a localized message, so offsets built for older text are never
            // applied.
            if (expectedModified != modified)
            {
                ____xx_x_xxx_xxx_xxx__xx._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxx__xx__xxx_xxxx_xx_x("dReJ-+i8.eQaUx]1\r\t¼¼²é´NLRO¥¡¨¹¢hjr|w\u0082CGV^S\\K", "¨Z\bÈ\u0018>I{\t") + noteThoughtId + "]", new object[0]), 1107);
                string title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("XrPNA|$.::.M)\u0010\u0016\u0011éùØòÌÂýÒÐ±¥¼´¯\u0087\u009B\u0093°jhz|HMK", "-:~06\u001BËªþ\u008C\u008C1º"), 0, false);
                string message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("^xj@_v^(< $s'\n\u001C\u0017ïóÂüòÈçÔÖË¯¢º\u0095\u008D\u009D\u0095º\u0091bdrrGM", "ß\u001DÍEÙ"), 1, false);
                _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(title, message);
                return;
            }
            string[] lines = noteText.Split('\n');
            WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ thought = ___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__(sourceThoughtId).Thought;
            string thoughtName = _xxxxxxxxxxx_xx_xx__x_(thought);
            string line = lines[lineIndex];
            // For line "hello world" with start 6 and length 5, selected is "world", before is
            // "hello " and after is "".
            string selected = line.Substring(start, length);
            // Wraps the selected text and the source thought's name between fixed strings. The
            // combined text replaces the selection inside the same line.
            string insert = __xxx__xx__xxx_xxxx_xx_x("\t", "ïy«=\u009D\u0086") + selected + __xxx__xx__xxx_xxxx_xx_x("0\\", "¹n\u009E¦Ø-\u0081'²") + thoughtName + __xxx__xx__xxx_xxxx_xx_x("7", "");
            string before = line.Remove(start);
            string after = line.Substring(start + length);
            line = before + insert + after;
            lines[lineIndex] = line;
            noteText = string.Join(__xxx__xx__xxx_xxxx_xx_x("æ", "yè>L\u0004z\u000B"), lines);
            // Saves the whole note text back after joining the lines with a fixed separator.
            ___xx_xx_____xx____x_xxx.__xx_x_xx___x__x__xx(noteThoughtId, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.__xx___xx_xx___xxxxx___x, noteText, false, __x_xx_xxx_xxx_xxx__xx_x.________xx__x_x__x);
            _xxxx_xx___x_xx_xx_(___xx_x_____x_xxx_xxx, ___x_x_x___x_xx_xx_x___, false);
        }

        /// <summary>
        /// Forwards the event's value with two fields when the flag is set or the item has the
        /// listed kind. Otherwise it does nothing.
        /// </summary>
        private void __x_xxxxx_x_x__xx______x(object sender, __xxx_____xxxxx_x_xx_x_x e)
        {
            if (_xx___x_xx_xx_x_x___x_xx || _x_x___x____x__xxx__x._x_xxx___xxxxx_____xx__ == _xx_xx__xxxxx_x_xxxxx_x.___xx__xxxxx___x_x_x)
            {
                ___xx_xx_____xx____x_xxx._x_x__xx___xx__xx_x__x_x(e._x_x__x___x_x___x_x__x__, ___xx_x_____x_xxx_xxx, ___x_x_x___x_xx_xx_x___);
            }
        }

        /// <summary>
        /// Does nothing when the current object is null.
        /// </summary>
        public void _x_xx_x_xxxx_x_x_x_xxx_(object sender, EventArgs e)
        {
            if (___xx_xx_____xx____x_xxx._x___x_x__x____xx_x__xxx != null)
            {
                string noteId = ___xx_xx_____xx____x_xxx._x___x_x__x____xx_x__xxx.______xxxxx_x_xx_xxxx_xx;
                if (string.IsNullOrWhiteSpace(noteId))
                {
                    // A blank note id loads a new empty note object instead of looking one up.
                    _x_xxxxxxxx_xxx_xx_.__xx__x___x_x_xx____x__(new __x_xx____xxxxx_xxxx__x(), false);
                    return;
                }
                __x_xx____xxxxx_xxxx__x note = _x__xxxxxx_xxxxxx___x__.___x_xx_xx_xx___xx__xxx_(noteId);
                if (note == null)
                {
                    // The second lookup runs only when the first one returns null.
                    note = __x_xx____xxxxx_xxxx__x._xx_xxxxxx_x__xx_xx_(noteId);
                }
                if (note != null)
                {
                    _x_xxxxxxxx_xxx_xx_.__xx__x___x_x_xx____x__(note, false);
                    // The event is raised only after a note was found and loaded. Each
                    // null-conditional step skips it quietly when an object is absent.
                    ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x?.______x___x__xxx__xxx__x?.___xx_x___x_x_x_______(this, EventArgs.Empty);
                }
                else
                {
                    // When both lookups fail, logs the id with code 1157 and leaves the editor's
                    // content unchanged.
                    ____xx_x_xxx_xxx_xxx__xx._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_("Unable to find note with Id: " + noteId, new object[0]), 1157);
                }
            }
        }
    }
}
