/*
 * Restores the view state of a note editor, maps a zoom factor onto the inner text control and
 * answers questions about the current selection, all through one inner text control. When a note
 * is shown, a saved scroll offset and selection are looked up by key and reapplied, with the
 * scroll done later on the application thread. A position in the text is sorted into one of four
 * action kinds, and the dispatcher acts on it: it passes a link address on, acts on an item,
 * reports a link state or posts a prompt. Link editing opens a dialog whose completion handler
 * writes the chosen link back at the original position.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using Ixlerio;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using Ixlerio._xx__xxxx_xxxxx_xxx_____;
using WelreLio;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using SKRect = SkiaSharp.SKRect;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    using Core = WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__;

    public partial class _______x__xx_x_xx______x : Xwt.VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Computes the same value twice from the same input and passes it as both of the first two
        /// arguments, with false as the third. The restore logic below calls this as its fallback
        /// whenever no saved state can be applied.
        /// </summary>
        void _xxxx____x_____x__x__x()
        {
            _x___x____xxx__x_x__x._x___xxx______xx_x_xx__x(
                ___x_xxxxxx_x__x_x_x__x_._x_x__xxxx_xx_xx__xx_x_x(__xx_x____xx_x_x_xx__xxx),
                ___x_xxxxxx_x__x_x_x__x_._x_x__xxxx_xx_xx__xx_x_x(__xx_x____xx_x_x_xx__xxx),
                false);
        }

        /// <summary>
        /// Either resets the control through the helper above with a zero offset, or takes the
        /// offset and selection from the saved entry. The reset happens when the first field is
        /// set, or when the shared flag is off and force is false. Passing force as true lets a
        /// restore run even with the flag off.
        /// </summary>
        public void _xxx___x_xx_x__xx_xxx_x_(bool force = false)
        {
            float offsetY;
            if (_x_xxxxxx_x______x_x != null
                || (!___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.____x___xxxxx_x_xx_x_x_
                    && !force))
            {
                _xxxx____x_____x__x__x();
                offsetY = 0;
            }
            else
            {
                // The current view width is compared with the saved width to decide whether the
                // saved pixel offset is still valid.
                SKRect viewBounds = _x__xx__xx__x___x_x_xx_x
                    ._x__xx_xxxx___xx__x_xxxx();

                if (______xx_x__xx_xxxx_x_x.ContainsKey(_x___x_xxxx____xxxx__x__))
                {
                    var savedState = ______xx_x__xx_xxxx_x_x[_x___x_xxxx____xxxx__x__];
                    // Same width means the layout should match, so the stored offset can be reused
                    // as is.
                    if (viewBounds.Width == savedState._xxx_xx_xxx_x__xx__x___x)
                    {
                        offsetY = savedState.__x_______x_xxxx__x_x_;
                    }
                    else if (savedState.___x_xx_xx__xx___x_x_xxx == 0)
                    {
                        offsetY = 0;
                    }
                    else
                    {
                        var lineBounds = _x___x____xxx__x_x__x._x_xxxx_xxxx_x_x_______(
                            new ____xxx_xx__x_x__xxx____(savedState.___x_xx_xx__xx___x_x_xxx, 0)
                        );

                        // Empty bounds means the line could not be measured, so the code falls
                        // back to a reset at offset zero.
                        if (lineBounds == SKRect.Empty)
                        {
                            _xxxx____x_____x__x__x();
                            offsetY = 0;
                        }
                        else
                        {
                            offsetY = lineBounds.Top;
                        }
                    }

                    // The saved selection is reapplied only when this check on its two positions
                    // returns false. Otherwise the selection is reset through the helper.
                    if (!___x_xxxxxx_x__x_x_x__x_._x__xx_xxxxxx_x___x_xxx(
                        savedState._____x_______x_x_____xxx._x_x__x____x_xxx__x_xx,
                        savedState._____x_______x_x_____xxx.____xx_x_x__x___x__xx_x_, false, false))
                    {
                        _x___x____xxx__x_x__x._xx_x_xxxx__x___x_x__x(
                            savedState._____x_______x_x_____xxx, false);
                    }
                    else
                    {
                        _xxxx____x_____x__x__x();
                    }
                }
                else
                {
                    _xxxx____x_____x__x__x();
                    offsetY = 0;
                }
            }

            // Scrolling is queued on the application thread, so offsetY is applied after this
            // method returns. The target rectangle is one unit wide and as tall as the widget's
            // screen bounds, starting at offsetY.
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                if (__x_x_x_xx__xxx___xx_x._xxxx_____x_xx_xx_x_xx(_x______xx__xx_x_x___x_))
                {
                    // This flag is set on the inner control before the scroll request, and only
                    // when the check on the widget passes.
                    _x___x____xxx__x_x__x._x__xx_xxx______x_x_x_x = true;
                    _x__xx__xx__x___x_x_xx_x._x__x__x_x__x_____x_x__x(
                        new SKRect(
                            0, offsetY,
                            1, offsetY + (float) _x______xx__xx_x_x___x_.ScreenBounds.Height));
                }
            }, true);
        }


        internal void ______x____xxx__xxxx_x__(int amount)
        {
            _x___x____xxx__x_x__x.___x__xx__x__x_xxxx__x_(amount);
        }

        /// <summary>
        /// Wires a button so that each activation opens at most one popup for adjusting the owning
        /// editor's zoom. The popup variable is captured per button, so it survives between
        /// activations of that button.
        /// </summary>
        public static void _xx_x_x_xx__x_xx__xx_xx(_xxxxxx_x___xx_x___x_xx_ button)
        {
            ___x__xxx__x______xxxx_x popup = null;

            button._xx__x_xx__xx___xx_x___x += delegate
            {
                // An existing popup whose flag is set blocks a second one from opening.
                if (popup != null && popup._xx___xxx_____x_xxx_xx_)
                {
                    return;
                }

                var editor
                    = _x__xxx_x_x__x_x_x_x_xx_(button);

                if (editor == null)
                {
                    return;
                }

                // The popup works on a range shifted down by 0.5, so the zoom's clamped range of
                // 0.5 to 1.5 appears as 0 to 1. For example, a zoom of 1.0 is shown as 0.5, and a
                // popup value of 0.8 sets the zoom to 1.3.
                popup = new ___x__xxx__x______xxxx_x(editor, editor.____x_x_xx__x__xxxxx__xx - 0.5,
                    value =>
                    {
                        editor.____x_x_xx__x__xxxxx__xx = value + 0.5;
                    });

                var location = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xx__x____xxx__xxxx___(button);

                // Moves the popup down by the button's height so it opens just below the button.
                location.Y += button.ScreenBounds.Height;

                popup.Location = location;
                popup.Show();
            };
        }

        /// <summary>
        /// The editor is expected three parents above the widget. The as cast yields null for any
        /// other type, and the caller then gives up.
        /// </summary>
        static _______x__xx_x_xx______x _x__xxx_x_x__x_x_x_x_xx_(_xxxxxx_x___xx_x___x_xx_ widget)
        {
            return widget.Parent.Parent.Parent as _______x__xx_x_xx______x;
        }

        /// <summary>
        /// Zoom factor. The getter prefers the nonzero value stored on the object and otherwise
        /// falls back to the shared setting, which is also used when the object is null or its
        /// value is 0.
        /// </summary>
        public double ____x_x_xx__x__xxxxx__xx
        {
            get
            {
                if (_xx__xx_x_x_____x__xx_x != null)
                {
                    if (((Core)_xx__xx_x_x_____x__xx_x)._xx_xx_xxxxx__xx_xx__xx != 0)
                    {
                        return ((Core)_xx__xx_x_x_____x__xx_x)._xx_xx_xxxxx__xx_xx__xx;
                    }
                    return ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx___x___xx_x_xx__x__;
                }
                return ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx___x___xx_x_xx__x__;
            }
            set
            {
                // When the object is null, nothing is stored. The refresh below still runs and
                // then reads the shared setting through the getter.
                if (_xx__xx_x_x_____x__xx_x != null)
                {
                    double zoom = value;

                    // Clamps to 0.5 to 1.5. For example, a value of 2.0 is stored as 1.5 both on
                    // the object and in the shared setting.
                    if (zoom < 0.5)
                    {
                        zoom = 0.5;
                    }

                    if (zoom > 1.5)
                    {
                        zoom = 1.5;
                    }

                    ((Core)_xx__xx_x_x_____x__xx_x)._xx_xx_xxxxx__xx_xx__xx
                        = zoom;

                    ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx___x___xx_x_xx__x__ = zoom;
                }

                // Pushes the new zoom into the inner control's derived values.
                __xxxxx_x_xxx__x___xxxxx();
            }
        }


        /// <summary>
        /// True if any line from the first selection position's line to the second's, inclusive, is
        /// a code line. When the first line number is larger, the loop does not run and the result
        /// is false.
        /// </summary>
        public bool __x____xxxxxx__x__x_xx_
        {
            get
            {
                for (int line = _x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line;
                    line <= _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Line;
                    line++)
                {
                    if (___x_xxxxxx_x__x_x_x__x_.IsCodeLine(
                        line))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool __x__xxx_xx_xx_xxxx_x_
        {
            get
            {
                // Compares the block of the first selection position's line with a stored value.
                // The property below does the same against a different stored value.
                return ___x_xxxxxx_x__x_x_x__x_.GetLineBlock
                    (_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx) == _x__xxx__x_xx_x_x__x__xx;
            }
        }

        public bool _x_x_x_xx_x_____x____xxx
        {
            get
            {
                return ___x_xxxxxx_x__x_x_x__x_.GetLineBlock
                    (_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx) == _x_xxx_xx__x___x___xx_x;
            }
        }

        public bool _x___x_x_x____x___xx_x__
        {
            get
            {
                // Returns the same check on the two selection positions that the restore logic
                // uses to decide whether to reapply a saved selection.
                return ___x_xxxxxx_x__x_x_x__x_._x__xx_xxxxxx_x___x_xxx(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_, false, false);
            }
        }

        public bool __x_x_xx___xxxxxxxx_x_xx
        {
            get
            {
                for (int line = _x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line;
                    line <= _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Line;
                    line++)
                {
                    // Only the first table line found decides the result, and later lines are not
                    // examined.
                    if (___x_xxxxxx_x__x_x_x__x_.IsTableLine(line))
                    {
                        // If this check on the two selection positions passes, the answer is
                        // false. Otherwise it is true when there is no selection or the control's
                        // test on the selection fails.
                        if (___x_xxxxxx_x__x_x_x__x_.__x_x_____x______x_x_x_(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_))
                        {
                            return false;
                        }
                        return !_x___x____xxx__x_x__x.____x_x______xxx____x_xx.HasSelection || !_x___x____xxx__x_x__x._xx__x_xx__xxxxxx_x___(_x___x____xxx__x_x__x.____x_x______xxx____x_xx);
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// True when the first selection position lies strictly inside a code span on its line, or
        /// the second does on its own line.
        /// </summary>
        public bool ____xx_xxx__xxx
        {
            get
            {
                var startText = ___x_xxxxxx_x__x_x_x__x_
                    .GetLineText(_x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line);
                var endText = ___x_xxxxxx_x__x_x_x__x_
                    .GetLineText(_x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Line);

                var startInfo = MarkdownLineParser
                    .FindCodeSpans(startText);
                var endInfo = MarkdownLineParser
                    .FindCodeSpans(endText);

                // Both the column and the column before it must fall in a span. For example, a
                // start column of 5 needs columns 4 and 5 to be covered.
                bool atStart =
                    startInfo.Contains(
                        _x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Column
                    )
                    &&
                    startInfo.Contains(
                        _x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Column - 1
                    );
                // At the second position the column after it is tested instead of the one before.
                bool atEnd =
                    endInfo.Contains(
                        _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Column
                    )
                    &&
                    endInfo.Contains(
                        _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Column + 1
                    );

                return atStart || atEnd;
            }
        }

        public bool _xx_x_x__xx_xxx_x_x_x__
        {
            get
            {
                // A quick test at the two selection positions. If either one reports a tag, the
                // text scan below is skipped.
                if (___x_xxxxxx_x__x_x_x__x_.__xxxxxxxxxxxx_xx_xx__x_(
                    _x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,
                    out var tag) ||
                    ___x_xxxxxx_x__x_x_x__x_.__xxxxxxxxxxxx_xx_xx__x_(
                        _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_,
                        out tag))
                {
                    return true;
                }

                string selectedText =
                    ___x_xxxxxx_x__x_x_x__x_.GetText(
                        _x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx,
                        _x___x____xxx__x_x__x.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_, false);

                // Each regex match in the selected text is mapped back to a position by adding its
                // index to the first position's column on that position's line. For example, a
                // match at index 3 with a start column of 10 is tested at column 13.
                foreach (System.Text.RegularExpressions.Match match in
                    MarkdownLineParser.__x______x__xxx___xx_x_x.Matches(selectedText))
                {
                    if (___x_xxxxxx_x__x_x_x__x_.__xxxxxxxxxxxx_xx_xx__x_(
                        new ____xxx_xx__x_x__xxx____(
                            _x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line,
                            _x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Column + match.Index),
                            out tag))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        void __xxxxx_x_xxx__x___xxxxx()
        {
            // Derives the control's value from the zoom. For example, zoom 1.0 gives (1.0 - 0.25)
            // * 200 = 150, zoom 0.5 gives 50 and zoom 1.5 gives 250.
            _x___x____xxx__x_x__x._x__x_x_x_x_x_x_xx__x_x = (int)((____x_x_xx__x__xxxxx__xx - 0.25) * 200);

            var d = _xx___x___xx_x_xx_x_x_x_;

            // The same derived amount is passed for all four arguments.
            _x___x____xxx__x_x__x._______x______x_xx__x(d, d, d, d);
        }

        int _xx___x___xx_x_xx_x_x_x_
        {
            // Zoom times 40, truncated by the int cast. This gives 40 at zoom 1.0, 20 at 0.5 and
            // 60 at 1.5.
            get { return (int)(____x_x_xx__x__xxxxx__xx * 40); }
        }

        public __xxx__xx_xxxx___xx____x _x__x_x_xx__xxxxxx____x_ { get; internal set; }


        /// <summary>
        /// Sorts a position into one of four action kinds by priority. The first kind wins when the
        /// position lies within the parsed line text, or when linking is possible and there is
        /// neither a link nor an item. After that come a link, then an item, and finally the
        /// fallback.
        /// </summary>
        internal _x___xx_________x_x__xx_ _x_____xxx__x_x__xxxx_x_(
            ____xxx_xx__x_x__xxx____ position)
        {
            bool hasLink
                = _xx_x___xx_x_x_x__xx_x_x(position, out _);
            bool canConnect
                = _xxx__x__x_xxxx_xx_xxxx(position);
            bool hasItem
                = _x___x____xxx__x_x__x.___x_x__x__x_x__xxxx__xx(position) != null;
            bool withinText
                = false;

            // The parsed length is only computed when linking is possible. Otherwise withinText
            // stays false.
            if (canConnect)
            {
                LineType kind = default;
                string text = default;
                int length =
                    MarkdownLineParser._x__x_xxxx_x_xx_x_xxx__x(
                        ___x_xxxxxx_x__x_x_x__x_.GetLineText(position.Line),
                        ref kind, ref text);

                // For example, column 3 on a line whose parsed length is 10 counts as within the
                // text. Column 12 on that line does not.
                withinText =
                    position.Column <= length;
            }

            if (withinText ||
                (canConnect && !hasLink && !hasItem))
            {
                return _______x__xx_x_xx______x._x___xx_________x_x__xx_._____x_____xxxx_x__xx_x_;
            }

            if (hasLink)
            {
                return _______x__xx_x_xx______x._x___xx_________x_x__xx_.__x____xx_x_x__x__x__x_x;
            }

            if (hasItem)
            {
                return _______x__xx_x_xx______x._x___xx_________x_x__xx_._xx_xx_____xxxx___xx__;
            }

            return _______x__xx_x_xx______x._x___xx_________x_x__xx_.__x_x_xx__xxxxx__xx_x___;
        }

        /// <summary>
        /// Reports whether a link with an address exists at the position. It hands back the link's
        /// target position, and the remaining outputs are discarded.
        /// </summary>
        internal bool _xx_x___xx_x_x_x__xx_x_x(
            ____xxx_xx__x_x__xxx____ position,
            out ____xxx_xx__x_x__xxx____ target)
        {
            _x___x____xxx__x_x__x.___x__xxx__xx__x_xxxxx(
                position,
                out string name,
                out string address,
                out target,
                out ____xxx_xx__x_x__xxx____ _,
                out bool _);

            return address != null;
        }

        internal bool _______xxxx___x_x___x__x(____xxx_xx__x_x__xxx____ position)
        {
            _x___x____xxx__x_x__x.___x__xxx__xx__x_xxxxx(
                position,
                out _,
                out string address,
                out _,
                out _,
                out _);

            // True only for a non-null address that starts with the given prefix, ignoring case.
            return address != null
                && address.StartsWith(WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_x_xxxx__x__xx_x___,
                    StringComparison.OrdinalIgnoreCase);
        }

        internal bool _xxx__x__x_xxxx_xx_xxxx(
            ____xxx_xx__x_x__xxx____ position)
        {
            // Builds a zero-width selection at the position so the query below evaluates just that
            // one point.
            SelectionStateSnapshot request =
                new SelectionStateSnapshot(
                    new __xx___xx_xx_x_____x_xx()
                    {
                        Start = position,
                        End = position,
                        Caret = position,
                    });

            _x___x____xxx__x_x__x._x_xxx_xx__xxx_xx___xx._x_x_x__xxx_xx_xx____xx(
                request, out __xxxxxx__xxx_x_x_x___ path,
                out ___xx____xx_xxxxx__x_x_x _);

            // The flag read from the returned path is the result. It is also what the classifier
            // treats as whether linking is possible.
            return path.___x______x___xxx_____x;
        }

        internal void __x__xxx__x__x__xxx_xx_()
        {
            _xx_x_xx____xx_xx_xxx(
                __xx__xxx__xx__x_xx___x_);
        }

        /// <summary>
        /// Classifies the position, then performs the matching action. Every unrecognised kind
        /// falls through to the prompt branch.
        /// </summary>
        internal void ___xxxx_xx_xx_x_____xx(
            ____xxx_xx__x_x__xxx____ position)
        {
            var action = _x_____xxx__x_x__xxxx_x_(position);

            switch (action)
            {

                case _______x__xx_x_xx______x._x___xx_________x_x__xx_.__x____xx_x_x__x__x__x_x:
                    _x___x____xxx__x_x__x.___x__xxx__xx__x_xxxxx(
                        position,
                        out string linkName,
                        out string address,
                        out ____xxx_xx__x_x__xxx____ linkTarget,
                        out ____xxx_xx__x_x__xxx____ _,
                        out bool _);

                    // The link address is wrapped in a request with zero numeric fields and no
                    // position, then handed to the handler with this editor as sender.
                    var openRequest = new _xx_x__xxxxx__x__xx_xx(address,
                        0, 0, ____xxx_xx__x_x__xxx____.None, false);

                    _xxxxx_x_xx__x_x_x_xx___(this, openRequest);
                    break;
                case _______x__xx_x_xx______x._x___xx_________x_x__xx_._xx_xx_____xxxx___xx__:

                    _x___x____xxx__x_x__x.___x_x__x__x_x__xxxx__xx(position);

                    // The callback receives an id and forwards it to the core object with true.
                    ___xx_xxx_xx_xx__xxxxx(
                        (Guid thoughtId) =>
                    {
                        ((Core)_xx__xx_x_x_____x__xx_x).__xxx_x__x___x__xxx_xx__(thoughtId, true);
                    });
                    break;
                case _______x__xx_x_xx______x._x___xx_________x_x__xx_._____x_____xxxx_x__xx_x_:
                    // Runs the same zero-width query at the position again, this time to read the
                    // path's state.
                    _x___x____xxx__x_x__x._x_xxx_xx__xxx_xx___xx._x_x_x__xxx_xx_xx____xx(
                        new SelectionStateSnapshot(new __xx___xx_xx_x_____x_xx()
                        {
                            Start = position,
                            End = position,
                            Caret = position,
                        }),
                        out __xxxxxx__xxx_x_x_x___ path,
                        out ___xx____xx_xxxxx__x_x_x _);

                    // An Existing state reports LinkExists, and any other state reports
                    // LinkNotAllowed.
                    if (path.__xxx_x_x__xxxxxxx__x_xx == _xxxxxxx_xx_xx__x_____.Existing)
                    {
                        _x___x____xxx__x_x__x.___xx_x_xxx___x_____(LineType.LinkExists);
                    }
                    else
                    {
                        _x___x____xxx__x_x__x.___xx_x_xxx___x_____(LineType.LinkNotAllowed);
                    }

                    break;
                case _______x__xx_x_xx______x._x___xx_________x_x__xx_.__x_x_xx__xxxxx__xx_x___:
                default:
                    // Builds a prompt entry from looked-up text and the core object's value, with
                    // normal level, and posts it through the shared service.
                    var entry = WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx.__x_x__x______x_x_xxxxxx(
                            WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                                ______xx_x__x_xx_xxx__x("kCG_2\r+?)\u000B\u0019\\7ïÆíáõÌÄá×Ìµ¤¶·\u0087", "µ¾oAå/"),
                                0, false),
                            ((Core)_xx__xx_x_x_____x__xx_x).____x_xx___xx_xxx_xxxx_,
                            WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Prompt,
                            WelreLio._xxxxxx___xxx____xx_x__x.___xxxx_xxx__x_xxx_x_xx.Normal);
                    ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__x__xx___xx______xx_x(entry);
                    break;
            }
        }

        /// <summary>
        /// Opens a dialog to edit the link at the position. Without a link address the method
        /// returns and no dialog is shown.
        /// </summary>
        internal void _xx_x_xx____xx_xx_xxx(
            ____xxx_xx__x_x__xxx____ position)
        {
            _x___x____xxx__x_x__x.___x__xxx__xx__x_xxxxx(
                position,
                out string name,
                out string address,
                out ____xxx_xx__x_x__xxx____ linkStart,
                out ____xxx_xx__x_x__xxx____ linkEnd,
                out bool isLink);

            if (address == null)
            {
                return;
            }

            var thoughtName = "";
            Guid brainId = default;
            Guid thoughtId = default;

            // For addresses with the prefix, the ids are parsed out of the address.
            if (address.StartsWith(WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_x_xxxx__x__xx_x___,
                StringComparison.OrdinalIgnoreCase))
            {
                WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_.___xx__xx____xxx_x__xxxx(
                    address,
                    ref brainId,
                    ref thoughtId);

                // The thought name is looked up only when the parsed id is empty or matches the
                // core object's own id, and only when the lookup succeeds. In every other case the
                // raw address is shown in the dialog.
                if (brainId == Guid.Empty || brainId == ((Core)_xx__xx_x_x_____x__xx_x).__xx_xx_xxxxx___xx_xxx__)
                {
                    var thoughtResult =
                        ((Core)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(thoughtId);
                    if (thoughtResult.Succeeded())
                    {
                        thoughtName = thoughtResult.Thought.___x__xx____xxxxx_xxxx;
                    }
                }
            }

            var dialog = new __xxx_x_x_xxx__xx___x___(___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__,
                true,
                true,
                true);
            dialog.________x_xx_____xx_xxx_(__xxx___xx_____x_x__x___(
                linkStart, false));

            if (thoughtName != "")
            {
                dialog.____xx__x_____xxxx_xxx__._xxxx_xx__xx_xx______xxx
                   = thoughtName;
            }
            else
            {
                dialog.____xx__x_____xxxx_xxx__._xxxx_xx__xx_xx______xxx = address;
            }

            dialog.____xx__x_____xxxx_xxx__._x___xx____x_____x__x_xx();
            // The completion handler tries its options in order. First, exactly one selected entry
            // is linked. Next, a set value causes a new child thought to be created and linked.
            // Otherwise a non-empty text field is written as the link, or, if another field is
            // empty, null is written.
            dialog
                .___x__x_x__xx_xx__xxxx_x += delegate
            {
                if (dialog.__x___xx___xx_xx__xx__x.Count == 1)
                {
                    var thought = ((Core)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(dialog.__x___xx___xx_xx__xx__x[0]._x__xxxx__x_x_____x_x)
                        .Thought;
                    string link = _x___x_x_x___x____x_xx_(
                        thought);

                    _x___x____xxx__x_x__x.__xxx_xx_xx___xx_x__xx_(
                        position, name, link);
                    return;
                }

                if (dialog._xxxxx__x_x_xxx___xx_xx_ != null)
                {
                    var created = ((Core)_xx__xx_x_x_____x__xx_x)._xxxxxxxxx_xx__xx_xxx__x(
                            ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)((Core)_xx__xx_x_x_____x__xx_x).___xx_xxxxxxxx_xx__x__)
                            .Id,
                        WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xx_xx_____xxxxxx_x_x_x.__xx___xx_x_x_xxx____x_(),
                        dialog._xxxxx__x_x_xxx___xx_xx_,
                        WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Child,
                        default(Guid?),
                        ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x,
                        false,
                        ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx_______x_xx____xx___);

                    // If creation yields no thoughts, the handler ends without writing any link.
                    if (created.Thoughts.Count > 0)
                    {
                        string link = _x___x_x_x___x____x_xx_(
                            created.Thoughts[0]);

                        _x___x____xxx__x_x__x.__xxx_xx_xx___xx_x__xx_(
                            position, name, link);
                        return;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(dialog._xxx_xx_xx___xxxx_xxx_x))
                    {
                        _x___x____xxx__x_x__x.__xxx_xx_xx___xx_x__xx_(
                            position, name,
                            dialog._xxx_xx_xx___xxxx_xxx_x);
                        return;
                    }

                    // Writing null here happens only when the other field is empty. When that
                    // field has text, the position is left unchanged.
                    if (
                        string.IsNullOrEmpty(dialog._xxx__xxxxx_x_______x_x_))
                    {
                        _x___x____xxx__x_x__x.__xxx_xx_xx___xx_x__xx_(
                            position, name, null);
                    }
                }
            };
            dialog.Show();
        }
    }
}
