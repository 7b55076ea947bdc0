/*
 * Part of a notes editor widget: it remembers and restores the scroll offset and selection for
 * each Guid key, and handles zoom. It also answers questions about the current selection and
 * decides what activating a text position does. StoreScrollState writes a state entry into a
 * dictionary keyed by the Guid field, and the restore method reads that entry back. Both move
 * their view work onto the application thread. The zoom property is the single source for the
 * clamped zoom factor, and ApplyZoom turns it into an editor value and padding. The zoom popup
 * reads and writes only through this property.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Text.RegularExpressions;
using Ixlerio.__xxxxx__x______x____xx;
using SkiaSharp;
using Xwt;
using IxlerioText = Ixlerio._xxx_x__xxx___x___x_xxx;
using TextPosition = Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_;
using TextParser = Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__xxxx_xx__x_x____;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class _xx_____x____x_xxx__x_x : VBox, IIxlerioNotesEditor
    {
        public void _x_x___xx_____xxxx_xx_x()
        {
            _______x_xxxxxxxx__xxxx.___x_xx_x_x____xxx_x_x_x(___x_xx__x__xxx_x_xx___, _xxx_x__x_xx_xxx_x_x_);
        }

        /// <summary>
        /// Does nothing unless the flag is set. When it is, two helper calls run in order on the
        /// same Guid key and field. The first passes the AND of two flags, and the second passes
        /// true twice.
        /// </summary>
        public void _____x___xxxxx__x_x_x___()
        {
            if (_xxx_xx_____x_x___x_x__)
            {
                _______x_xxxxxxxx__xxxx._xx_x___xxxxxx__x_x_x_x(___x_xx__x__xxx_x_xx___, _xxx_x__x_xx_xxx_x_x_, __xxxxxxx_xxxxx_xxx_x_ && _x_xxx______x_x_x_x__xx_);
                _______x_xxxxxxxx__xxxx.______x__x__xxx__x__xx_(___x_xx__x__xxx_x_xx___, _xxx_x__x_xx_xxx_x_x_, true, true);
            }
        }

        /// <summary>
        /// Saves the current scroll and selection state for the Guid key so the restore method can
        /// bring it back later.
        /// </summary>
        private void StoreScrollState()
        {
            // Skips the save in three cases: less than one second has passed since the stored
            // timestamp, the guarding field is non-null, or there is no key (Guid.Empty). A second
            // call inside that window is simply dropped.
            if ((DateTime.UtcNow - _____x_x_x__xxx_x______x).TotalSeconds < 1d || _x_x_x____xxxx_x_xxxxx_ != null || ___x_xx__x__xxx_x_xx___ == Guid.Empty)
            {
                return;
            }
            // The view is read on the application thread. The final true argument makes this call
            // wait until the lambda has run.
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                // The state keeps the view width at save time. The restore method compares that
                // width against the current width to decide whether the stored offset still
                // applies.
                _xxx__x_x_x_x____x__xx state = new _xxx__x_x_x_x____x__xx(_x_xxx_xxx_x__x_xx_x_x._x__x__xx_xx__xxx_x_x_xx, ______xxx__xxx__x_xxx_._xx_x__xx__x___x_xxx__xx, ______xxx__xxx__x_xxx_.___xx___xxxx_x___x__xxxx().Width, _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__);
                // The indexer overwrites any earlier entry for the same key, so only the latest
                // state per key is kept.
                _x______xxxxxx_xxxx__[___x_xx__x__xxx_x_xx___] = state;
            }, true);
        }

        /// <summary>
        /// Collapses the selection by passing the same helper-derived position as both ends.
        /// </summary>
        private void ResetSelection()
        {
            _x_xxx_xxx_x__x_xx_x_x._xxx__xxxxxx________x_x_(__x_x_xxxx_xxx___xx__x__.__x__x___x_xxx__x_xx_(_x__x___xxx__xxxxxxxxxxx), __x_x_xxxx_xxx___xx__x__.__x__x___x_xxx__x_xx_(_x__x___xxx__xxxxxxxxxxx), false);
        }

        /// <summary>
        /// Restores the saved scroll offset and selection for the Guid key, then scrolls the view.
        /// If there is no usable state, it resets the selection and scrolls to the top. Passing
        /// force bypasses only the setting check, not the guarding field.
        /// </summary>
        public void __x__x____x_x_xxx__xxx__(bool force = false)
        {
            float top;
            // Parsed as "field non-null OR (setting off AND not forced)". A non-null field always
            // resets, even when force is true.
            if (_x_x_x____xxxx_x_xxxxx_ != null || !__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.___xx_xxx_xxxxxxxx_xxxx && !force)
            {
                ResetSelection();
                top = 0f;
            }
            else
            {
                SKRect viewBounds = ______xxx__xxx__x_xxx_.___xx___xxxx_x___x__xxxx();
                if (_x______xxxxxx_xxxx__.ContainsKey(___x_xx__x__xxx_x_xx___))
                {
                    _xxx__x_x_x_x____x__xx state = _x______xxxxxx_xxxx__[___x_xx__x__xxx_x_xx___];
                    // When the width is unchanged, the stored offset is reused directly, because
                    // line wrapping and therefore line positions should match.
                    if (viewBounds.Width == state.__x__x__xxxxx_x___x_x_)
                    {
                        top = state._x__xxxx__x_xxx_xx__xxx_;
                    }
                    else if (state._xx__x_x_____xxxxx______ == 0)
                    {
                        top = 0f;
                    }
                    else
                    {
                        // When the width has changed, the stored offset is stale. The stored line
                        // number is looked up again at column 0 to get its current top. For
                        // example, a line stored as 12 is measured again after re-wrapping.
                        SKRect lineBounds = _x_xxx_xxx_x__x_xx_x_x._xx___xx__xx_x_xx_x_xx_x(new TextPosition(state._xx__x_x_____xxxxx______, 0));
                        // An empty rectangle means the line could not be measured, for instance
                        // because it no longer exists. The code then falls back to the top with a
                        // reset selection.
                        if (lineBounds == SKRect.Empty)
                        {
                            ResetSelection();
                            top = 0f;
                        }
                        else
                        {
                            top = lineBounds.Top;
                        }
                    }
                    // The stored selection is reapplied only when the helper check on its start
                    // and end returns false. Otherwise the selection is reset, although the
                    // computed top is still used.
                    if (!__x_x_xxxx_xxx___xx__x__._____x_____x_x_x_(state._xx_xxxx_xx__x_x_x_x_x__._xx_x_xx____xx_____x__x_, state._xx_xxxx_xx__x_x_x_x_x__._x__xxxxx_xxxxxxx_xx, false, false))
                    {
                        _x_xxx_xxx_x__x_xx_x_x._x__xxxxxx_x__x_x_____x(state._xx_xxxx_xx__x_x_x_x_x__, false);
                    }
                    else
                    {
                        ResetSelection();
                    }
                }
                else
                {
                    // No state was ever stored for this key, so the view starts at the top.
                    ResetSelection();
                    top = 0f;
                }
            }
            // Scrolling happens on the application thread and waits for completion. It only runs
            // when the widget check passes, and the editor flag is raised before the scroll.
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                if (_xxxxxxxxxxx_xx_x___xx_x.__xx_xxxx__xxxx_xx_x_xx(__xx_x_x_xxx__x__xxx__))
                {
                    _x_xxx_xxx_x__x_xx_x_x._x__x__xx_x_xx___x___x__ = true;
                    // Scrolls to a rectangle one unit wide starting at top and as tall as the
                    // widget's on-screen height, so the target line lands at the top edge. For
                    // example, top 300 on a 500-high widget gives the rectangle 300 to 800.
                    ______xxx__xxx__x_xxx_._xx___xxxx_x___xxx__xx_x(new SKRect(0f, top, 1f, top + (float)__xx_x_x_xxx__x__xxx__.ScreenBounds.Height));
                }
            }, true);
        }

        internal void SetOrganizerValue(int value)
        {
            _x_xxx_xxx_x__x_xx_x_x._xx___x___xxxx_xx___xx(value);
        }

        /// <summary>
        /// Wires a button to open the zoom popup. The popup variable is captured by the handler, so
        /// each button keeps at most one live popup across clicks.
        /// </summary>
        public static void _x_x_x_____xx_______x(______________xxxx__x_x_ button)
        {
            _xx_xx_____xxxxx____xx_x popup = null;
            button.________xxx_______xx += (sender, e) =>
            {
                // A click while the current popup still reports the flag as true is ignored, so a
                // second popup is not opened.
                if (popup != null && popup.___xxx___x_xxxx_xx_xxx__)
                {
                    return;
                }
                _xx_____x____x_xxx__x_x editor = FindEditor(button);
                if (editor == null)
                {
                    return;
                }
                // The popup works on a range shifted down by 0.5, and the callback shifts it back.
                // Zoom 1.0 shows as 0.5, and a popup value of 0.8 sets zoom 1.3. The setter then
                // clamps the result to 0.5 to 1.5.
                popup = new _xx_xx_____xxxxx____xx_x(editor, editor._xx_x_x_____xx_____x__ - 0.5, value =>
                {
                    editor._xx_x_x_____xx_____x__ = value + 0.5;
                });
                Point location = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x_xxxxxx_x_x__xx____xx_(button);
                // Places the popup directly below the button by adding the button's height to its
                // screen location.
                location.Y += button.ScreenBounds.Height;
                popup.Location = location;
                popup.Show();
            };
        }

        private static _xx_____x____x_xxx__x_x FindEditor(______________xxxx__x_x_ button)
        {
            // The editor is expected three containers above the button. If that ancestor is a
            // different type, the result is null and the click handler does nothing.
            return button.Parent.Parent.Parent as _xx_____x____x_xxx__x_x;
        }

        /// <summary>
        /// Zoom factor. A non-zero value on the cast object takes priority; otherwise the global
        /// setting is used, which is also the fallback when there is no object.
        /// </summary>
        public double _xx_x_x_____xx_____x__
        {
            get
            {
                if (_xx___xx_x_x_x_xx_x_x != null)
                {
                    if (((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._x_x_____xx___x_xx_____x != 0d)
                    {
                        return ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._x_x_____xx___x_xx_____x;
                    }
                    return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx___x_____xx_xx_xxxx_;
                }
                return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx___x_____xx_xx_xxxx_;
            }
            set
            {
                // Without the object, nothing is stored, but ApplyZoom still runs using the global
                // value from the getter.
                if (_xx___xx_x_x_x_xx_x_x != null)
                {
                    double zoom = value;
                    // Clamps to 0.5 to 1.5, so a value of 2.0 is stored as 1.5. The clamped value
                    // is written to both the object and the global setting.
                    if (zoom < 0.5)
                    {
                        zoom = 0.5;
                    }
                    if (zoom > 1.5)
                    {
                        zoom = 1.5;
                    }
                    ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._x_x_____xx___x_xx_____x = zoom;
                    __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx___x_____xx_xx_xxxx_ = zoom;
                }
                ApplyZoom();
            }
        }

        public bool ___xx_xx___xx_x_x_xxx_xx
        {
            get
            {
                // Checks every line from the selection's start line to its end line inclusive. It
                // returns true at the first line the helper accepts and false for none.
                for (int line = _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx; line <= _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx; line++)
                {
                    if (__x_x_xxxx_xxx___xx__x__._x_xx_x__x__xx_x_x_xx_(line))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool ___x_x_xxxx_xxxx____xx
        {
            get
            {
                // True when the helper result for the selection start equals one field. The next
                // property compares the same result against another field.
                return __x_x_xxxx_xxx___xx__x__.___x_xxx_x___x_x__x_xxxx(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_) == __xx_____xxx_x____x_xxxx;
            }
        }

        public bool _xxxxx___xx___x__xx_____
        {
            get
            {
                return __x_x_xxxx_xxx___xx__x__.___x_xxx_x___x_x__x_xxxx(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_) == _xx__x__x_xx__xx_;
            }
        }

        public bool __xxx__xxxx_x__x__x_x__x
        {
            get
            {
                return __x_x_xxxx_xxx___xx__x__._____x_____x_x_x_(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx, false, false);
            }
        }

        public bool _x_x_x_x__x_x_x____x__x_
        {
            get
            {
                // Only the first line in the selection that passes the first check decides the
                // result, and later lines are not examined. If no line passes, the result is
                // false.
                for (int line = _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx; line <= _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx; line++)
                {
                    if (__x_x_xxxx_xxx___xx__x__.__x_____x__x_x_xxxx_x_xx(line))
                    {
                        // A pass on the whole-selection check makes the result false straight
                        // away.
                        if (__x_x_xxxx_xxx___xx__x__._x__xxxxxx_x___x____x___(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx))
                        {
                            return false;
                        }
                        // Otherwise the result is true when either the selection flag is off or
                        // the editor rejects the selection.
                        return !_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx___xxx_x_xxxx_x__xx__ || !_x_xxx_xxx_x__x_xx_x_x._xxx_x___x____xxx_x___xx(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__);
                    }
                }
                return false;
            }
        }

        public bool _x_xxxx_xx_xx__xx_____xx
        {
            get
            {
                // Each end of the selection is judged against its own line's text, so a multi-line
                // selection parses two different lines.
                string startText = __x_x_xxxx_xxx___xx__x__.__x_xxxx_xx_xxx__x_x___(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx);
                string endText = __x_x_xxxx_xxx___xx__x__.__x_xxxx_xx_xxx__x_x___(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx._xxx_x_x_x_x_xxx____xx);
                TextParser.__xx_xxxxx_x__x_xxxx_x_x startLine = TextParser.____xx____xxx_xxx_xx(startText);
                TextParser.__xx_xxxxx_x__x_xxxx_x_x endLine = TextParser.____xx____xxx_xxx_xx(endText);
                // The start counts when the parsed line accepts both the start column and the
                // column just before it. For example, start column 5 tests 5 and 4.
                bool atStart = startLine._xxx_x_x__x_xxx_____xx_x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx)
                               && startLine._xxx_x_x__x_xxx_____xx_x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx - 1);
                // The end counts when the end line accepts both the end column and the column
                // after it. For example, end column 9 tests 9 and 10.
                bool atEnd = endLine._xxx_x_x__x_xxx_____xx_x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx._x____xx_xx___x___x__xxx)
                             && endLine._xxx_x_x__x_xxx_____xx_x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx._x____xx_xx___x___x__xxx + 1);
                // The result is true when either boundary qualifies.
                return atStart | atEnd;
            }
        }

        public bool _x___x____xx_xxxx_x__
        {
            get
            {
                IxlerioText.__x___x_x_xxx__x_xxxxx_x image;
                // The selection start and end are checked first. A hit at either one settles the
                // answer without scanning the text.
                if (__x_x_xxxx_xxx___xx__x__.__xxx__xxxxxx__x__xx_x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, out image) || __x_x_xxxx_xxx___xx__x__.__xxx__xxxxxx__x__xx_x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx, out image))
                {
                    return true;
                }
                string text = __x_x_xxxx_xxx___xx__x__.__xx___x_xx____xxxxx___x(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_, _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx, false);
                // Each regex match in the text between start and end is tested at the start line,
                // at the start column plus the match's index. For example, start column 3 and
                // match index 7 test column 10.
                foreach (Match match in TextParser._x_x__x_xxx_____x__xx__x.Matches(text))
                {
                    if (__x_x_xxxx_xxx___xx__x__.__xxx__xxxxxx__x__xx_x(new TextPosition(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx, _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx + match.Index), out image))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private void ApplyZoom()
        {
            // Maps zoom linearly onto an integer: (zoom − 0.25) × 200. Zoom 0.5 gives 50, 1.0
            // gives 150 and 1.5 gives 250, with the fraction truncated.
            _x_xxx_xxx_x__x_xx_x_x.___xx__x_____x___xx___x = (int)((_xx_x_x_____xx_____x__ - 0.25) * 200d);
            int padding = ZoomPadding;
            // The same padding goes on all four sides.
            _x_xxx_xxx_x__x_xx_x_x.__xx__xx_x__xx_x__x_x_xx(padding, padding, padding, padding);
        }

        private int ZoomPadding
        {
            get
            {
                // Padding grows with zoom: 0.5 gives 20, 1.0 gives 40 and 1.5 gives 60.
                return (int)(_xx_x_x_____xx_____x__ * 40d);
            }
        }

        public _x__xxxx_xxxxx_xxx__xxx ___xx_x_x_xx_____x_xxx_x { get; internal set; }

        /// <summary>
        /// Classifies what activating a position would do. ActivateAt switches on this result.
        /// </summary>
        internal _x___x___xx__xx__x_xxx_x GetLinkKind(TextPosition position)
        {
            bool isUrl, isToggle, isThought, onMarker;
            TextPosition linkStart;
            isUrl = IsUrlLink(position, out linkStart);
            isToggle = IsToggleItem(position);
            // A position counts as a thought when the editor lookup returns a non-null value
            // there.
            isThought = _x_xxx_xxx_x__x_xx_x_x.__xxx_x_xxxxx_xx_x_xx_(position) != null;
            onMarker = false;
            if (isToggle)
            {
                int markerEnd;
                Ixlerio.__x_____________xxxxxxx_ lineType;
                string content;
                // Only for toggle items, the line is parsed to find where its leading marker ends,
                // so the position can be tested against it.
                markerEnd = TextParser._xx_xxxx_x__x_xx_x_x____(__x_x_xxxx_xxx___xx__x__.__x_xxxx_xx_xxx__x_x___(position._xxx_x_x_x_x_xxx____xx), out lineType, out content);
                // The comparison is inclusive, so a column equal to markerEnd still counts as on
                // the marker.
                onMarker = position._x____xx_xx___x___x__xxx <= markerEnd;
            }
            // Parsed as "onMarker OR (toggle AND no URL AND no thought)". A URL or thought inside
            // a toggle line wins unless the position is on the marker itself.
            if (onMarker || isToggle && !isUrl && !isThought)
            {
                return _x___x___xx__xx__x_xxx_x._x_x_xx__x__x__x_xxxxxx_;
            }
            if (isUrl)
            {
                return _x___x___xx__xx__x_xxx_x.__xx___x__x_x__x_x__xx__;
            }
            if (isThought)
            {
                return _x___x___xx__xx__x_xxx_x.____xx_xxxx___xx_xxx____;
            }
            return _x___x___xx__xx__x_xxx_x.___x_xx_x_xxxx_xxxx_;
        }

        internal bool IsUrlLink(TextPosition position, out TextPosition linkStart)
        {
            string url, label;
            TextPosition linkEnd;
            bool isMarkdown;
            // The editor fills label, URL, start, end and markdown flag. Only the URL's presence
            // decides the result, and linkStart is passed back to the caller.
            _x_xxx_xxx_x__x_xx_x_x._xx__x__x___x_xx_____x_x(position, out label, out url, out linkStart, out linkEnd, out isMarkdown);
            return url != null;
        }

        internal bool IsSchemeLink(TextPosition position)
        {
            string url, label;
            TextPosition linkStart, linkEnd;
            bool isMarkdown;
            _x_xxx_xxx_x__x_xx_x_x._xx__x__x___x_xx_____x_x(position, out label, out url, out linkStart, out linkEnd, out isMarkdown);
            // A URL only qualifies if it starts with the shared prefix, compared ordinally and
            // ignoring case. A null URL gives false.
            return url != null && url.StartsWith(WelreLio._xxxxx_xxxx__x_xx____x._xxx__x_xx____x__x___xxx._x_x___xxx_____x_x__xxx, StringComparison.OrdinalIgnoreCase);
        }

        internal bool IsToggleItem(TextPosition position)
        {
            // Builds a zero-length range with all three positions at the same spot, so the query
            // describes just that point.
            IxlerioText.__x__x___x_xxxxx_xxx__x_ range = new IxlerioText.__x__x___x_xxxxx_xxx__x_(new IxlerioText._xx__x_xxxxxxx__xx___xx
            {
                _xxx____xxx___x_x__x = position,
                ___xx_x_xx__x_x______xx = position,
                ___xx_x_xxxxx_x_xxx_x_x_ = position
            });
            IxlerioText.____x__x__xxx___xx_xx_xx result;
            IxlerioText._x_x__xx_xx_x__x_x_x__ info;
            _x_xxx_xxx_x__x_xx_x_x._xxx_xx_x_x__x_xx_x_x___._x___xxx_x_x_x__xxxxxxx_(range, out result, out info);
            // Reports the toggle flag from the editor's query result for that point.
            return result.___xxx____xx_x____x_xx_;
        }

        internal void ActivateAtCaret()
        {
            __x_xxx_x_xx_x_x_x_xxx__(__xxx___xx__x_xxxx_xx__);
        }

        internal void ActivateAt(TextPosition position)
        {
            // Branches on the kind from GetLinkKind, so its priority rules also decide the action
            // here.
            _x___x___xx__xx__x_xxx_x kind = GetLinkKind(position);
            switch (kind)
            {
                case _x___x___xx__xx__x_xxx_x.__xx___x__x_x__x_x__xx__:
                    {
                        string url;
                        Ixlerio.__xxxxx__x______x____xx._xx_xx_x_x__x_xxx__x_xxx linkArgs;
                        string label;
                        TextPosition linkStart, linkEnd;
                        bool isMarkdown;
                        // The link is looked up again to get the URL, because GetLinkKind keeps
                        // only the kind.
                        _x_xxx_xxx_x__x_xx_x_x._xx__x__x___x_xx_____x_x(position, out label, out url, out linkStart, out linkEnd, out isMarkdown);
                        // The link arguments carry only the URL. The coordinates are zero, the
                        // position is the shared static value and the flag is false.
                        linkArgs = new Ixlerio.__xxxxx__x______x____xx._xx_xx_x_x__x_xxx__x_xxx(url, 0f, 0f, TextPosition._xx_____xx_xxxxxx__xxxx, false);
                        __x__x_x_xxxxx_____x_x(this, linkArgs);
                        return;
                    }
                case _x___x___xx__xx__x_xxx_x.____xx_xxxx___xx_xxx____:
                    {
                        _x_xxx_xxx_x__x_xx_x_x.__xxx_x_xxxxx_xx_x_xx_(position);
                        // Each id the callback receives is passed, with true and a null third
                        // argument, to the same cast object the zoom getter reads.
                        ____x_xxx_______x_______(thoughtId =>
                        {
                            ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).___xxxx_x_x__xx__x____(thoughtId, true, (WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx.__x_xxxx_xxxxx_xx_x_xxx_)null);
                        });
                        return;
                    }
                case _x___x___xx__xx__x_xxx_x._x_x_xx__x__x__x_xxxxxx_:
                    {
                        IxlerioText.__x__x___x_xxxxx_xxx__x_ range = new IxlerioText.__x__x___x_xxxxx_xxx__x_(new IxlerioText._xx__x_xxxxxxx__xx___xx
                        {
                            _xxx____xxx___x_x__x = position,
                            ___xx_x_xx__x_x______xx = position,
                            ___xx_x_xxxxx_x_xxx_x_x_ = position
                        });
                        IxlerioText.____x__x__xxx___xx_xx_xx result;
                        IxlerioText._x_x__xx_xx_x__x_x_x__ info;
                        _x_xxx_xxx_x__x_xx_x_x._xxx_xx_x_x__x_xx_x_x___._x___xxx_x_x_x__xxxxxxx_(range, out result, out info);
                        // Flips the check state: a checked item becomes unchecked, and any other
                        // state becomes checked.
                        if (result.__x____xx___xxx____xxx == IxlerioText._x___x_____x__xxx__xx_.Checked)
                        {
                            _x_xxx_xxx_x__x_xx_x_x._x__x_xxx_xxxxx_x__x___x(Ixlerio.__x_____________xxxxxxx_.UncheckedItem);
                            return;
                        }
                        _x_xxx_xxx_x__x_xx_x_x._x__x_xxx_xxxxx_x__x___x(Ixlerio.__x_____________xxxxxxx_.CheckedItem);
                        return;
                    }
                default:
                    {
                        // When the position has no activatable link, it builds an informational
                        // message with a single OK button from a localized text and a value of the
                        // cast object.
                        WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x message = WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x.__x_x_xx_______x_x_x_x_x(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(__xxx_x_x_x_x__x_x_xx_x("ËãçÿÒíËßÉ«¹ü\u0097\u008F¦\u008D\u0081\u0095keBvSTGWP&", "E\u001AbÃØ\t¿ê\u008AFzbMÜ"), 0, false), ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._x_xx__x_xx__x_xx_xxxx_, WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Information, WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x.Ok);
                        // Hands the message to the global to be shown.
                        __x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(message);
                        return;
                    }
            }
        }
    }
}
