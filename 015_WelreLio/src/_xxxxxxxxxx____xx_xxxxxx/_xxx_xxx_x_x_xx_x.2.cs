/*
 * Ties a text editor control to its document model. It restores the scroll offset and selection
 * saved per key, and keeps a zoom value that sets the editor's scale and padding. It also answers
 * questions about the current selection and decides what activating a position does. Zoom changes
 * go through the setter into both the object and the global setting, then through the apply step.
 * A static hookup lets a child control open a popup that edits the same zoom. Activation first
 * classifies the position as marked line, link, item or plain, then dispatches to a link handler,
 * an item lookup, an editor request or a fallback dialog; link editing writes the dialog's choice
 * back at the same position.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Xwt;
using Xwt.Drawing;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Ixlerio;
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
using Ixlerio.____x_x_xxxxxx___x_x;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;
using SkiaSharp;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class _xxx_xxx_x_x_xx_x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Collapses the selection to a single point: both ends are the position the document
        /// derives from the same field, and false is passed through. Every restore path falls back
        /// to this when no usable saved state exists.
        /// </summary>
        void __x_xxxx___x___x_____xx()
        {
            __xxx____x_x_xxxx_xx.
            _xxxx___xxxxx____xx_x__x(_xx_xx___x__x_x_x_xxxx._xx_x__xxxx_x_x_xxx(__xxxx____x__xx__xxx__),
                _xx_xx___x__x_x_x_xxxx._xx_x__xxxx_x_x_xxx(__xxxx____x__xx__xxx__), false);
        }

        /// <summary>
        /// Restores the scroll offset and selection saved for the current key, or falls back to the
        /// default caret and the top of the view. force bypasses only the settings flag, not the
        /// non-null check on the first field.
        /// </summary>
        public void _xxx___xxx_x_x_x_xxxx___(bool force = false)
        {
            float scrollTop;
            // A non-null value in that field, or the settings flag being off without force, skips
            // restoration entirely.
            if (___x_xxx__x___x_x_xx____ != null || (!__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._____x__xxx_x__xxx___xx_ && !force))
            {
                __x_xxxx___x___x_____xx();
                scrollTop = 0;
            }
            else
            {
                var viewRect = _x____x__xxx__xx_xxx__x_.__xxx_xx__xx___xxxxx_x_();
                // A missing entry for the current key is treated like a fresh view.
                if (_____xxx_x___x_xx_x____x.ContainsKey(___xx_x__xxx_x____xxx_x_))
                {
                    var savedState = _____xxx_x___x_xx_x____x[___xx_x__xxx_x____xxx_x_];
                    // The saved pixel offset is reused only when the view width is unchanged,
                    // since a different width can rewrap lines and move everything below them.
                    if (viewRect.Width == savedState.___xx_xx_xx___xxx__xxx_)
                    {
                        scrollTop = savedState.____x__xxx___x_xx__xxx__;
                    }
                    else if (savedState.___xxx__xx_x_x__x___x_xx == 0)
                    {
                        // A saved line of 0 means the top, so no layout lookup is needed.
                        scrollTop = 0;
                    }
                    else
                    {
                        var lineRect = __xxx____x_x_xxxx_xx._xx_x_x__xx____xxx_x_xx(new ___xx_____xxx___xxx(savedState.___xxx__xx_x_x__x___x_xx, 0));
                        // An empty rectangle means the line has no layout, so both the caret and
                        // the scroll fall back to the defaults.
                        if (lineRect == SKRect.Empty)
                        {
                            __x_xxxx___x___x_____xx();
                            scrollTop = 0;
                        }
                        else
                        {
                            scrollTop = lineRect.Top;
                        }
                    }

                    // The saved selection is reapplied only when the document check on its start
                    // and end returns false. Otherwise the caret is reset, though the scroll
                    // offset computed above is kept.
                    if (!_xx_xx___x__x_x_x_xxxx.__x_xxxx__xx__xxx_xx_x_x(savedState._xx____xx__x_x___x__x_x_.__xxx_x_xxxxx_x__x___xx_, savedState._xx____xx__x_x___x__x_x_.___x____x_xx__xxx__xx__, false, false))
                    {
                        __xxx____x_x_xxxx_xx._xxxx__x_xx__x_x_xx_(savedState._xx____xx__x_x___x__x_x_, false);
                    }
                    else
                    {
                        __x_xxxx___x___x_____xx();
                    }
                }
                else
                {
                    __x_xxxx___x___x_____xx();
                    scrollTop = 0;
                }
            }

            // Scrolling is queued on the application thread with the second argument true, so it
            // follows the caret or selection changes above. The visible rectangle spans one widget
            // height from scrollTop: scrollTop 120 and height 400 give 120 to 520.
            Application.ExecuteOnApplicationThread(() =>
            {
                if (_x__x_x______xx__xxx__x._______xx_xxx__x_xx(_x__x___x___x__x_x_x__))
                {
                    // The editor flag is set just before scrolling; nothing in this method clears
                    // it.
                    __xxx____x_x_xxxx_xx.___x_xx__x___xxxxx_xx_ = true;
                    _x____x__xxx__xx_xxx__x_.________xx_x_xx_xx____(new SKRect(0, scrollTop, 1,
                        scrollTop + (float)_x__x___x___x__x_x_x__.ScreenBounds.Height));
                }
            }, true);
        }

        /// <summary>
        /// Forwards the value to the editor control without any range check.
        /// </summary>
        internal void ______xx_______x_x___xx_(int value)
        {
            __xxx____x_x_xxxx_xx.____xx_x_x_x_xx_x_xx__x(value);
        }

        /// <summary>
        /// Makes the control's event open a zoom popup for the enclosing editor. The popup variable
        /// is captured by the handler, so each control tracks its own last popup. No new popup
        /// opens while the previous one reports its flag as true.
        /// </summary>
        public static void __xx_x__xx__x_x__x_xxx_(_x_xx______x_x_xxx___x_x control)
        {
            ____xxxxx_xx____xxxx_xx popup = null;
            control._x_x___xxxxxxx__________ += (sender, e) =>
            {
                if (popup != null && popup._xxx___x___x__xxx__xx___)
                {
                    return;
                }

                // The editor is found by walking up the parent chain; if the nesting differs, no
                // popup opens.
                var editor = _xx_______xxxx_x_xx_x__x(control);
                if (editor == null)
                {
                    return;
                }

                // The popup works on a range shifted down by 0.5, and the callback shifts it back.
                // Zoom 1.0 is shown as 0.5, and a popup value of 0.75 sets zoom 1.25, which the
                // setter then clamps to 0.5..1.5.
                popup = new ____xxxxx_xx____xxxx_xx(editor,
                    editor.__x___x____xxx_xx___x___ - 0.5, value =>
                    {
                        editor.__x___x____xxx_xx___x___ = value + 0.5;
                    });
                var location = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__xxx___x_xxxx__xxx__x(control);
                // The screen location from the helper is moved down by the control's height, so
                // the popup opens directly below the control.
                location.Y += control.ScreenBounds.Height;
                popup.Location = location;
                popup.Show();
            };
        }

        /// <summary>
        /// Assumes the control sits exactly three levels below this editor; the as cast yields null
        /// when the ancestor at that level is another type.
        /// </summary>
        static _xxx_xxx_x_x_xx_x _xx_______xxxx_x_xx_x__x(_x_xx______x_x_xxx___x_x control)
        {
            return control.Parent.Parent.Parent as _xxx_xxx_x_x_xx_x;
        }

        /// <summary>
        /// The getter prefers the value on the object in the field when the field is set and the
        /// value is nonzero. It falls back to the global setting when the field is null or the
        /// value is 0.
        /// </summary>
        public double __x___x____xxx_xx___x___
        {
            get
            {
                if (_x___xx___xxx_x_x____xx != null)
                {
                    if (((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).____xxxxx___xxxx____x__x != 0d)
                        return ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).____xxxxx___xxxx____x__x;
                    return __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_x_x___xx_x_x_xxx;
                }

                return __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_x_x___xx_x_x_xxx;
            }
            set
            {
                // Values are stored only when the field is non-null. The apply step below runs
                // either way, using whatever the getter then returns.
                if (_x___xx___xxx_x_x____xx != null)
                {
                    // The value is clamped to 0.5..1.5, so 2.0 becomes 1.5 and 0.2 becomes 0.5. It
                    // is written both to the object and to the global setting.
                    double clamped = value;
                    if (clamped < 0.5)
                        clamped = 0.5;
                    if (clamped > 1.5)
                        clamped = 1.5;

                    ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).____xxxxx___xxxx____x__x = clamped;
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_x_x___xx_x_x_xxx = clamped;
                }

                ___x___xx_xx_xxxx__x____();
            }
        }

        /// <summary>
        /// True when at least one line from the selection's start line to its end line, inclusive,
        /// satisfies the document predicate. If the start line exceeds the end line, nothing is
        /// checked and the result is false.
        /// </summary>
        public bool __x_x_x__xx_x_x__xxxx__x
        {
            get
            {
                for (int line = __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                         .__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x;
                     line <= __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                         .___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x;
                     line++)
                {
                    if (_xx_xx___x__x_x_x_xxxx._____x_x_x__xxx___xxxxx(line))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Compares the document's value at the selection start with a field; only the start is
        /// inspected, not the rest of the selection.
        /// </summary>
        public bool __x___xx__x__x_x__x__x__
        {
            get
            {
                return _xx_xx___x__x_x_x_xxxx.___x__xxx____xxx__xx___x(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                           .__xxx_x_xxxxx_x__x___xx_) ==
                       _x___x__xx_xxx___x___x_x;
            }
        }

        /// <summary>
        /// Same comparison as above against a different field, again at the selection start only.
        /// </summary>
        public bool __xx_x_xxx_xx__xx_xx_xx_
        {
            get
            {
                return _xx_xx___x__x_x_x_xxxx.___x__xxx____xxx__xx___x(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                           .__xxx_x_xxxxx_x__x___xx_) ==
                       _xxx_xx_xxx_____xx_x_x__;
            }
        }

        /// <summary>
        /// Passes both selection ends to the document check with both flags false. The restore path
        /// makes this same call before it reapplies a saved selection.
        /// </summary>
        public bool ___xx___x_x_____xx_x_x_x
        {
            get
            {
                return _xx_xx___x__x_x_x_xxxx.__x_xxxx__xx__xxx_xx_x_x(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                    .__xxx_x_xxxxx_x__x___xx_, __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                    .___x____x_xx__xxx__xx__, false, false);
            }
        }

        /// <summary>
        /// Only the first line in the selection that satisfies the predicate decides the result; if
        /// no line does, the result is false.
        /// </summary>
        public bool __x_____x__xx_xx__x__x_
        {
            get
            {
                for (int line = __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                         .__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x;
                     line <= __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                         .___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x;
                     line++)
                {
                    if (_xx_xx___x__x_x_x_xxxx.___xxxxxx_x_x_xxxxx__(line))
                    {
                        // If this check over the whole selection returns true, the answer is false
                        // regardless of the editor state.
                        if (_xx_xx___x__x_x_x_xxxx.___xx_____xx_x_xxx__x_(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                                .__xxx_x_xxxxx_x__x___xx_, __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                                .___x____x_xx__xxx__xx__))
                        {
                            return false;
                        }

                        // Otherwise the result is true when the editor flag is off, or when the
                        // flag is on but the editor method returns false for the current
                        // selection.
                        return
                            !__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x ||
                            !__xxx____x_x_xxxx_xx._xxx_x_x__xx_xx_xx___x__(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx);
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Parses the text of the selection's start and end lines and tests the columns beside each
        /// end: the start line at its column and one before, the end line at its column and one
        /// after. With start column 5 and end column 9, that tests 5 and 4, then 9 and 10; either
        /// pair matching gives true.
        /// </summary>
        public bool ___x__x__xx__xxxx_x_
        {
            get
            {
                var startLineText = _xx_xx___x__x_x_x_xxxx._x_x_xxxxx___x_____x__x(
                    __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x);
                var idString = _xx_xx___x__x_x_x_xxxx._x_x_xxxxx___x_____x__x(
                    __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x);
                _x____xx____x_xxx_xx_x._xxx_xxxxx__x_x_x_____xx startLine =
                    _x____xx____x_xxx_xx_x._x_x_xxxxx_xx_x_xxxx__x(startLineText);
                _x____xx____x_xxx_xx_x._xxx_xxxxx__x_x_x_____xx endLine =
                    _x____xx____x_xxx_xx_x._x_x_xxxxx_xx_x_xxxx__x(idString);
                bool startMatches =
                    startLine._xxx__xx_xx_xxxx__xxxxxx(
                        __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xx___xxxxxx___xx__xxx) &&
                    startLine._xxx__xx_xx_xxxx__xxxxxx(
                        __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xx___xxxxxx___xx__xxx -
                        1);
                bool endMatches = endLine._xxx__xx_xx_xxxx__xxxxxx(
                                      __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__
                                          .__xx___xxxxxx___xx__xxx) &&
                                  endLine._xxx__xx_xx_xxxx__xxxxxx(
                                      __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__
                                          .__xx___xxxxxx___xx__xxx + 1);
                return startMatches || endMatches;
            }
        }

        /// <summary>
        /// True if the document finds an item at the selection start, at the selection end, or at
        /// any regex match inside the selected text.
        /// </summary>
        public bool _xx____xx_xxxx_xx__x__x
        {
            get
            {
                _x_x_xx_xxx_x_xx__xxx_x_ item;
                if (_xx_xx___x__x_x_x_xxxx._xx_x__x_x_xxxx_xxxx_xxx(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                    .__xxx_x_xxxxx_x__x___xx_,
                    out item))
                {
                    return true;
                }

                if (_xx_xx___x__x_x_x_xxxx._xx_x__x_x_xxxx_xxxx_xxx(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx
                    .___x____x_xx__xxx__xx__, out item))
                {
                    return true;
                }

                // The selected text is fetched so the regex can find candidates that touch neither
                // end of the selection.
                var selectedText = _xx_xx___x__x_x_x_xxxx._x_x__x__xxx_xx_x___xx__(__xxx____x_x_xxxx_xx
                        ._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_, __xxx____x_x_xxxx_xx
                        ._x__xx__x_xxx_x__x____xx
                        .___x____x_xx__xxx__xx__,
                    false);
                foreach (Match match in _x____xx____x_xxx_xx_x
                             ._x_x___xxx_x____x__x__x.Matches(selectedText))
                {
                    // Each match offset is added to the start column on the start line. For
                    // example, start column 10 and a match at index 3 probe column 13. The first
                    // hit ends the search.
                    if (_xx_xx___x__x_x_x_xxxx._xx_x__x_x_xxxx_xxxx_xxx(new ___xx_____xxx___xxx(
                            __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x,
                            __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xx___xxxxxx___xx__xxx + match.Index), out item))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Derives the editor's scale and padding from the zoom as (zoom − 0.25) × 200 and zoom ×
        /// 40, truncated to int. Zoom 1.0 gives 150 and 40, 0.5 gives 50 and 20, and 1.5 gives 250
        /// and 60.
        /// </summary>
        void ___x___xx_xx_xxxx__x____()
        {
            __xxx____x_x_xxxx_xx._xxx_x__x___x__xx__x_x_ = (int)((__x___x____xxx_xx___x___ - 0.25) * 200);
            int padding = _xxxx_________x_xx_xxx;
            // The same padding is applied to all four sides.
            __xxx____x_x_xxxx_xx._x_x____x__xxx_xxxx__xxx(padding, padding,
                padding, padding);
        }

        /// <summary>
        /// Padding grows linearly with zoom; the int cast truncates, so 1.03 × 40 = 41.2 becomes
        /// 41.
        /// </summary>
        int _xxxx_________x_xx_xxx
        {
            get
            {
                return (int)(__x___x____xxx_xx___x___ * 40);
            }
        }

        public ___xx__x__xx___x__xx_xxx
            __x__xxx__xxx____xx___xx { get; internal set; }


        /// <summary>
        /// Classifies what activating a position should do. The marked-line kind wins when the
        /// column is within the limit parsed from that line's text, or when the line is marked and
        /// has neither a link nor an item. Otherwise a link beats an item, and a position with
        /// neither gets the last kind.
        /// </summary>
        internal ____x_x___x_xx_xxxxxxx_x ___xxxxx_xxx___x___xx__(
            ___xx_____xxx___xxx position)
        {
            bool hasLink =
                __x_xxx__x_x_xxxxxxx_xxx(position, out ___xx_____xxx___xxx linkTarget);
            bool isMarkedLine =
                _xx_xx___xx_x_xx_x_x__x(position);
            bool hasItem =
                __xxx____x_x_xxxx_xx._x_xxxxx___x___xxxx___xx(position) != null;
            bool withinLimit = false;
            if (isMarkedLine)
            {
                __xx__x_x_xxxx__x__x_xx_ kind = default;
                string message = default;
                // The parser fills kind and message by reference, but only the returned column
                // limit is used here.
                int limit =
                    _x____xx____x_xxx_xx_x._x_x_x_x__xxx___xxx_x_x_(
                        _xx_xx___x__x_x_x_xxxx._x_x_xxxxx___x_____x__x(position
                            .__xxx__xxxx_xx_xxxxx_x),
                        ref kind, ref message);
                // The bound is inclusive: with limit 3, columns 0 to 3 are within it and column 4
                // is not. So a marked line with a link, clicked at column 7 with limit 3, yields
                // the link kind.
                withinLimit = position.__xx___xxxxxx___xx__xxx <=
                              limit;
            }

            if (withinLimit || (isMarkedLine && !hasLink && !hasItem))
            {
                return ____x_x___x_xx_xxxxxxx_x._xx_x_xxxxxxx_x____x__xx;
            }

            if (hasLink)
            {
                return ____x_x___x_xx_xxxxxxx_x._xx__xx_xx_x_xx____x_x;
            }

            if (hasItem)
            {
                return ____x_x___x_xx_xxxxxxx_x.___xx___x_xx__xxxxxxxx_;
            }

            return ____x_x___x_xx_xxxxxxx_x.__xx_xxx__xxx_x_x_xx;
        }

        /// <summary>
        /// True when the editor reports a link URL at the position. The link's target comes back
        /// through the out parameter; the name, end and flag are discarded.
        /// </summary>
        internal bool __x_xxx__x_x_xxxxxxx_xxx(___xx_____xxx___xxx position, out ___xx_____xxx___xxx target)
        {
            string name, url;
            ___xx_____xxx___xxx end;
            bool flag;
            __xxx____x_x_xxxx_xx._xxxxx___x__x__xx__xx_x(position,
                out name, out url, out target, out end, out flag);
            return url != null;
        }

        /// <summary>
        /// Same lookup as above, but only URLs starting with the constant prefix count, compared
        /// case-insensitively.
        /// </summary>
        internal bool _x____x_xx_x_xxx_xx__x__(___xx_____xxx___xxx position)
        {
            string name, url;
            ___xx_____xxx___xxx target, end;
            bool flag;
            __xxx____x_x_xxxx_xx._xxxxx___x__x__xx__xx_x(position,
                out name, out url, out target, out end, out flag);
            return url != null && url.StartsWith(__xx___x_x__xxxx__x_xxxx.____x_xx_x__xxxxxxxx__, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sends the editor's sub-component a request whose three positions all equal the given
        /// one, and returns a flag from its result; the details output is ignored.
        /// </summary>
        internal bool _xx_xx___xx_x_xx_x_x__x(___xx_____xxx___xxx position)
        {
            ContainerBox request = new ContainerBox(new ___x_xx__x_____x_xxxxx_()
            {
                _xxxx_xx_____x____xxx_x = position,
                _xx_xxxxxx__x_x_xx_xx_x_ = position,
                __x_xx_x__x__xx_x_xx__x = position
            });
            ___xx__x__xxx_____xx___ result;
            _xxxxxxx____xx__ details;
            __xxx____x_x_xxxx_xx._xx__x_x_x___xxxxxx_xx._xx___x_xxx_xxx_xx__x__x(request, out result,
                out details);
            return result._xxxx___xx__x___x_xxxxx;
        }

        /// <summary>
        /// Opens link editing at the position stored in the field.
        /// </summary>
        internal void __xx_xxxx_xxxxx_x_xx_x()
        {
            _xxx_xxxxx_x___xxxx_xxxx(_xxx_x____x__x_xx_x_x__x);
        }

        /// <summary>
        /// Carries out the action the classifier picks for the position. The link lookup is
        /// repeated here because the classifier keeps only whether a link exists.
        /// </summary>
        internal void __xx___x_xx__xx_x__xxxx(___xx_____xxx___xxx position)
        {
            ____x_x___x_xx_xxxxxxx_x action = ___xxxxx_xxx___x___xx__(position);
            switch (action)
            {
                case ____x_x___x_xx_xxxxxxx_x._xx__xx_xx_x_xx____x_x:
                    string linkName,
                        linkUrl;
                    ___xx_____xxx___xxx linkTarget, linkEnd;
                    bool linkFlag;
                    __xxx____x_x_xxxx_xx._xxxxx___x__x__xx__xx_x(position,
                        out linkName, out linkUrl, out linkTarget,
                        out linkEnd, out linkFlag);
                    // The link object carries only the URL; its coordinates are zero and its
                    // position is the type's static value.
                    var link = new _x___x_xxx_xx__x____x_xx(linkUrl,
                        0f, 0f, ___xx_____xxx___xxx.____x_xx___x__xx_x___x, false);
                    _x____x_x_xx_xx_x_xxxxx(this, link);
                    break;

                case ____x_x___x_xx_xxxxxxx_x.___xx___x_xx__xxxxxxxx_:
                    // The return value of the editor call is discarded. The callback passes the id
                    // it receives on to the object, with true and a null third argument.
                    __xxx____x_x_xxxx_xx._x_xxxxx___x___xxxx___xx(position);
                    __xx_xxx__x__xx__x_x____(thoughtId => {
                        ((__xxxxx_xxx__x_x_xxx_xxx) _x___xx___xxx_x_x____xx)
                            .________xx_x_xx__x_xxxx_(thoughtId, true, (_x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xx__x___x___x__x__xx)null);
                    });

                    break;

                case ____x_x___x_xx_xxxxxxx_x._xx_x_xxxxxxx_x____x__xx:
                    // Reissues the same single-position request the marked-line check sends. Its
                    // result picks which of two values is passed to the editor.
                    ContainerBox request =
                        new ContainerBox(new ___x_xx__x_____x_xxxxx_()
                        {
                            _xxxx_xx_____x____xxx_x = position,
                            _xx_xxxxxx__x_x_xx_xx_x_ = position,
                            __x_xx_x__x__xx_x_xx__x = position
                        });
                    ___xx__x__xxx_____xx___ result;
                    _xxxxxxx____xx__ details;
                    __xxx____x_x_xxxx_xx._xx__x_x_x___xxxxxx_xx._xx___x_xxx_xxx_xx__x__x(request,
                        out result,
                        out details);
                    if (result.___xx__xx_x___x_x____x ==
                        __xx_____x_________x__.___x____xxx__x_xx_x__xx)
                    {
                        __xxx____x_x_xxxx_xx.__x__x_x_x_xxxxxxx_x____(__xx__x_x_xxxx__x__x_xx_
                            .__x_xx___xxx___x_x__xxxx);
                        return;
                    }

                    __xxx____x_x_xxxx_xx.__x__x_x_x_xxxxxxx_x____(__xx__x_x_xxxx__x__x_xx_
                        .__xx__x_xxxxxxx___x__x);
                    break;

                case ____x_x___x_xx_xxxxxxx_x.__xx_xxx__xxx_x_x_xx:
                // Any other value, including unknown ones, builds a number dialog seeded with a
                // value from the object and hands it to the shared presenter.
                default:
                    var dialog = _xx__xxx__x__x_x____x__x.___xx__xx____x__xx____(
                        _x__x__x_xx_x__x_x
                            .GetText(_x___xx_x______x_x_xxx("ÕÍÝÕÄû¡¥§µ\u0093Æ¡\u0099¼fxzuOx@EN-)><",
                                ""), 0, false),
                        ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).___xxxx_xxxx_xxx_x_xx__x, _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Number,
                        _xxxx_____x_x_x_xxxx_xxx.Default);
                    __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(dialog);

                    break;
            }
        }

        /// <summary>
        /// Opens a dialog to edit the link at the position and writes the choice back when the
        /// dialog's event fires. The name from the first lookup is reused for every write, so only
        /// the link target changes.
        /// </summary>
        internal void _xxx_xxxxx_x___xxxx_xxxx(___xx_____xxx___xxx position)
        {

            __xxx____x_x_xxxx_xx._xxxxx___x__x__xx__xx_x(position, out string name,
                out string url, out ___xx_____xxx___xxx target,
                out ___xx_____xxx___xxx end, out bool flag);
            // A position without a link URL opens nothing.
            if (url == null)
            {
                return;
            }

            var title = "";
            Guid brainId = default, thoughtId = default;
            // For URLs with the prefix, the two ids are parsed out. A title is looked up only when
            // the brain id is empty or equals the current object's id, because the lookup goes
            // through that object.
            if (url.StartsWith(__xx___x_x__xxxx__x_xxxx.____x_xx_x__xxxxxxxx__,
                    StringComparison.OrdinalIgnoreCase))
            {
                __xx___x_x__xxxx__x_xxxx.___xxxxxxx_x__x___xxx_x(url, ref brainId,
                    ref thoughtId);

                if (brainId == Guid.Empty ||
                    brainId == ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._x___x_xx___x_x__xx___x_)
                {
                    var found = ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).
                        ___xx__x_xx___xxx___x_x_(thoughtId);
                    if (found._x_xx_x__xx_xxx__xx_x())
                    {
                        title = found.Thought.____xxxx____xx___x_xxx_x;
                    }
                }
            }

            ___xxxxxxxx_x_x_x__xxx dialog =
                new ___xxxxxxxx_x_x_x__xxx(__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______, true, true, true);

            // The dialog starts from the link's target position, converted by the helper with
            // false.
            dialog._xxxx_x____xxx__x_x____(_x_x_xx__xxx_xx_xx____x_(target, false));

            // The text field shows the found title, or the raw URL when no title was found.
            if (title != "")
            {
                dialog.___xx_x___x______xxx____._x__xx_xx_xxxx_xx_x__x = title;
            }
            else
            {
                dialog.___xx_x___x______xxx____._x__xx_xx_xxxx_xx_x__x = url;
            }

            dialog.___xx_x___x______xxx____._xxx_x__xx_x__xx_x__x_x_();

            // The handler tries its sources in order: exactly one selected entry, then the search
            // text, then the typed field. With no entry or several entries selected and no search
            // text, it falls through to the typed field.
            dialog.__xx___xxxx___xx_xx__xx += (sender, args) =>
            {
                if (dialog._xx_x_x____xx_____x__x.Count == 1)
                {
                    var thought = ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).
                        ___xx__x_xx___xxx___x_x_
                        (dialog._xx_x_x____xx_____x__x[0]._x_x_x___x___xx_x__xxxx_).Thought;
                    var belleRen = _x_x_xx_xxxxx____x_xx_(thought);
                    __xxx____x_x_xxxx_xx.____x_x_xxxxx_xxx(position, name,
                        belleRen);
                }
                else if (dialog._xx_____xx__x__xxx_x_x != null)
                {
                    // The search runs over the full scope, and only its first thought is used; an
                    // empty result writes nothing.
                    var searchResult = ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)
                        ._xx_xxx_xx_x_xx__xx_xx__
                        (((____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x) ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)
                            ._x_x_x_xx_xx__xx___x_x_).Id, ____x_x__x______________._x__xx__xx_x_x_xx__xxx_.___xx__x____x__xx__x(),
                        dialog._xx_____xx__x__xxx_x_x, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx_x_xx__x__xxx____x_.Full_Brain,
                        (Guid?)null, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__, false,
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_xx__x_xxxx_x_);
                    if (searchResult.Thoughts.Count > 0)
                    {
                        var foundLink = _x_x_xx_xxxxx____x_xx_(searchResult.Thoughts[0]);
                        __xxx____x_x_xxxx_xx.____x_x_xxxxx_xxx(position, name,
                            foundLink);
                    }
                }
                else
                {
                    // A non-empty typed value is written as is. If it is empty, null is written
                    // only when the other field is empty too; otherwise nothing changes.
                    if (!String.IsNullOrEmpty(dialog._x__xxxxxx_x__xxx__x_))
                    {
                        __xxx____x_x_xxxx_xx.____x_x_xxxxx_xxx(position, name,
                            dialog._x__xxxxxx_x__xxx__x_);
                    }
                    else if (String.IsNullOrEmpty(dialog._xx__x_x___x_____xx_xx__))
                    {
                        __xxx____x_x_xxxx_xx.____x_x_xxxxx_xxx(position, name,
                            (String) null);
                    }
                }
            };
            dialog.Show();
        }
    }
}
