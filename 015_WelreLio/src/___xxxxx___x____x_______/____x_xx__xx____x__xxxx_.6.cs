/*
 * Restores a saved scroll offset and selection for the current key, answers yes/no questions about
 * the current selection, keeps a double property clamped to 0.5–1.5 that sets the inner control's
 * margins, and classifies and acts on a text position that may hold a link. Most members read or
 * drive the inner control `__x____x____xx__x_xxx__` together with the static helper
 * `_x________xx_x_xxx____x`, passing paragraph/offset positions taken from the selection's start
 * and end. The scroll restore works out a vertical offset first and then applies it on the
 * application thread. The link members share one lookup, `_____xxx__x_x__xx_xxxxxx`, and branch on
 * whether it returned a URL. The popup registration keeps one popup per button through a captured
 * local.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio;
using Ixlerio._xx_xxxxxxxx__xxxx___xx;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using SkiaSharp;
using System;
using System.Text.RegularExpressions;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
    // Summary:
    //     Controls the layout and positioning of an IIxlerioNotesEditor.
    public partial class ____x_xx__xx____x__xxxx_ : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Collapses the selection by passing the same computed position as both ends, so nothing
        /// stays selected.
        /// </summary>
        private void ResetSelection()
        {
            __x____x____xx__x_xxx__.__xxxx__x__x__x_xx__xx_x(_x________xx_x_xxx____x.___x_xxxx_x_x__x_xxx_x(__x__xx__x____x_xx___x_x), _x________xx_x_xxx____x.___x_xxxx_x_x__x_xxx_x(__x__xx__x____x_xx___x_x), false);
        }

        /// <summary>
        /// Works out scrollTop first, then scrolls. The saved state is skipped (selection
        /// collapsed, offset 0) when ___x_xx___xxxx_xxxxx_x_x is non-null, or when the setting flag
        /// is off and forceRestore is false. forceRestore therefore overrides only the setting, not
        /// the non-null field.
        /// </summary>
        public void ___x__x__xxx_x____xxx(bool forceRestore = false)
        {
            // Every branch below must assign this, because the delegate at the end captures it.
            float scrollTop;
            if (___x_xx___xxxx_xxxxx_x_x != null || (!_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x___x_xx__xxx___x_____x && !forceRestore))
            {
                ResetSelection();
                scrollTop = 0f;
            }
            else
            {
                // Only the Width of these bounds is used, to tell whether the saved offset still
                // matches the current layout.
                SKRect bounds = ____xxx__xx_____x_x___xx._x___xx_xxxxx_______x();
                // State is kept per key; a missing entry means the view starts at the top with no
                // selection.
                if (_xxxxx_xxxx_xx__xxxx____.ContainsKey(_xxxxxx__xx_xx__x_____))
                {
                    _xx_xxxxx___x___x_xxx_x state = _xxxxx_xxxx_xx__xxxx____[_xxxxxx__xx_xx__x_____];
                    // Exact float equality: an unchanged width reuses the stored offset as is,
                    // while any other width recomputes the offset from the saved paragraph index.
                    if (bounds.Width == state._x__x____xx______x__xx_x)
                    {
                        scrollTop = state._xxx__x_xx__x_xx___x_x_x;
                    }
                    else if (state._xx_xx__x___x_x_xx__xxx_ == 0)
                    {
                        // Paragraph index 0 maps straight to offset 0 without a bounds lookup.
                        scrollTop = 0f;
                    }
                    else
                    {
                        // Asks for the bounds of offset 0 in the saved paragraph. SKRect.Empty
                        // means no bounds were found, so the view falls back to the top.
                        SKRect paragraphBounds = __x____x____xx__x_xxx__.__x____x_xx_xxx_x_x_xx(new __x_____xx____x_x____x_(state._xx_xx__x___x_x_xx__xxx_, 0));
                        if (paragraphBounds == SKRect.Empty)
                        {
                            ResetSelection();
                            scrollTop = 0f;
                        }
                        else
                        {
                            // For example, a paragraph whose top is at 320 gives scrollTop 320.
                            scrollTop = paragraphBounds.Top;
                        }
                    }
                    // Runs after whichever offset branch was taken. Even when the paragraph lookup
                    // failed and the selection was collapsed, a saved selection whose start/end
                    // check returns false is still applied here; otherwise the selection is
                    // collapsed.
                    if (!_x________xx_x_xxx____x.___x__x_x_xxx__xxxxx__x_(state.___x_x__x__x__x_xxx___.__x_xxxxx_xxxxx___xx_xx, state.___x_x__x__x__x_xxx___._x_x_x______xx____xxxx__, false, false))
                    {
                        __x____x____xx__x_xxx__.___xxxx_xx___x__xx___x(state.___x_x__x__x__x_xxx___, false);
                    }
                    else
                    {
                        ResetSelection();
                    }
                }
                else
                {
                    ResetSelection();
                    scrollTop = 0f;
                }
            }
            // The scroll is posted to the application thread, and it uses the scrollTop value
            // computed above.
            Application.ExecuteOnApplicationThread(delegate
            {
                // The flag on the inner control is set before scrolling, and only when the check
                // on _x_x_xx___xxx__xx_ passes.
                if (__xx____x___xxx____x_xx.__x____x_xxx_______(_x_x_xx___xxx__xx_))
                {
                    __x____x____xx__x_xxx__.____x___xxxxx_xx_xxxx_xx = true;
                    // The target rect runs from scrollTop down by the control's screen height;
                    // scrollTop 320 with height 600 gives top 320 and bottom 920.
                    ____xxx__xx_____x_x___xx._x_x__x_x____xxx_x_x____(new SKRect(0f, scrollTop, 1f, scrollTop + (float)_x_x_xx___xxx__xx_.ScreenBounds.Height));
                }
            }, true);
        }

        /// <summary>
        /// Forwards the value unchanged to the inner control.
        /// </summary>
        internal void _x____xxx_xxxx__x_xx_x_x(int value)
        {
            __x____x____xx__x_xxx__._xxx__x_xx_xx___x_x_xxx_(value);
        }

        /// <summary>
        /// Attaches a handler to the button once. The popup variable is shared across every firing
        /// of that handler, so a new popup is not built while the previous one reports its flag as
        /// true.
        /// </summary>
        public static void __x__x__x_xxxx_xxxx_x_xx(_xxxx_x_x_x_xxxxx__xx_x button)
        {
            __x_xx___x___xxx_xx_xx_x popup = null;
            button._x___xxxx___x_x_x____xx += delegate (object sender, EventArgs e)
            {
                if (popup != null && popup.__x_x___x__x_x__x_____x_)
                {
                    return;
                }
                // The view is found when the event fires, not when the handler is attached; a null
                // result means the button is not where FindView expects, and nothing happens.
                ____x_xx__xx____x__xxxx_ view = FindView(button);
                if (view == null)
                {
                    return;
                }
                // The popup works on the value shifted down by 0.5, and its callback adds 0.5
                // back: a current 1.0 is passed as 0.5, and a reported 0.7 is stored as 1.2, which
                // the setter then clamps.
                popup = new __x_xx___x___xxx_xx_xx_x(view, view._x_xxxxx_xxxxxxx___x_xxx - 0.5, delegate (double value)
                {
                    view._x_xxxxx_xxxxxxx___x_xxx = value + 0.5;
                });
                Point location = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x____x_x__x_x___x__x_(button);
                // Moves the popup down by the button's height so it opens directly below the
                // button.
                location.Y += button.ScreenBounds.Height;
                popup.Location = location;
                popup.Show();
            };
        }

        private static ____x_xx__xx____x__xxxx_ FindView(_xxxx_x_x_x_xxxxx__xx_x button)
        {
            // Walks exactly three parent levels up. The `as` cast gives null when the third
            // ancestor is another type, but a null parent at an earlier level would throw.
            return button.Parent.Parent.Parent as ____x_xx__xx____x__xxxx_;
        }

        /// <summary>
        /// The getter returns the object's own value when it is non-zero, so 0.0 means no value of
        /// its own and falls back to the global setting. The same fallback applies when the field
        /// is null.
        /// </summary>
        public double _x_xxxxx_xxxxxxx___x_xxx
        {
            get
            {
                if (____x___x_x__xx___xx_x__ != null)
                {
                    if (((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__x_x_x__xxx_xx__xxxx__ != 0.0)
                    {
                        return ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__x_x_x__xxx_xx__xxxx__;
                    }
                    return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x_x__xx__x_x_xx___xx_x;
                }
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x_x__xx__x_x_xx___xx_x;
            }
            set
            {
                // Values are clamped to [0.5, 1.5] and written to both the object and the global
                // setting, e.g. 2.0 becomes 1.5 and 0.3 becomes 0.5. With a null field nothing is
                // stored, but the margins are still recomputed from the getter's fallback.
                if ((object)____x___x_x__xx___xx_x__ != null)
                {
                    double num = value;
                    if (num < 0.5)
                    {
                        num = 0.5;
                    }
                    if (num > 1.5)
                    {
                        num = 1.5;
                    }
                    ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__x_x_x__xxx_xx__xxxx__ = num;
                    _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x_x__xx__x_x_xx___xx_x = num;
                }
                UpdateMargins();
            }
        }

        public bool _x___xxxx__x__x_x___xxx
        {
            get
            {
                // Checks every paragraph from the selection's start paragraph through its end
                // paragraph, inclusive, and returns true at the first one that passes.
                for (int i = __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_; i <= __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_; i++)
                {
                    if (_x________xx_x_xxx____x._______xxxx___xx_x_x_x(i))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Compares the value the helper reports for the selection's start position with one fixed
        /// field.
        /// </summary>
        public bool _x_xxx__xx_x_x_xx_xx_x => _x________xx_x_xxx____x._xx_x__xx_____x_x_x_____(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx) == _x_x_____xxxxx___xx___x_;

        /// <summary>
        /// Same start-position lookup as the property above, compared with a different field.
        /// </summary>
        public bool ___xxxxxx_xx_xxxxx_xxxx_ => _x________xx_x_xxx____x._xx_x__xx_____x_x_x_____(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx) == _xx__x_x__x__x_x_xxx__x_;

        /// <summary>
        /// Uses the same start/end check as the selection restore in the method above, applied to
        /// the current selection.
        /// </summary>
        public bool __x_x____xxxxx__xx_x__x => _x________xx_x_xxx____x.___x__x_x_xxx__xxxxx__x_(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__, false, false);

        public bool _xx_x__xx__xx_x___xx_xx
        {
            get
            {
                // Only the first paragraph in the range that passes __x_x__xxxx__x_x_x_xxxxx
                // decides the result; later paragraphs are never looked at.
                for (int i = __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_; i <= __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_; i++)
                {
                    if (_x________xx_x_xxx____x.__x_x__xxxx__x_x_x_xxxxx(i))
                    {
                        if (_x________xx_x_xxx____x.__xxxxx_x_x__x_xxxxx___x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__))
                        {
                            return false;
                        }
                        // Returns true unless the selection flag is set and the inner control's
                        // check on the selection also passes.
                        return !__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx || !__x____x____xx__x_xxx__.___x__xx_x___xx___xx(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x);
                    }
                }
                return false;
            }
        }

        public bool __x_x__xx___xxxx_x_xxx_x
        {
            get
            {
                // Reads the text of the start paragraph and the end paragraph separately, because
                // each end is tested against its own text.
                string url = _x________xx_x_xxx____x._xx__xx________x______(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_);
                string url2 = _x________xx_x_xxx____x._xx__xx________x______(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.___x__x_x_xx____x_x_x_x_);
                __x__x_xx_x__xx_____x_ keyPath = ____xxxx_x_x___x__x__.__x_xx_x_xxxxxxx___x_xx(url);
                __x__x_xx_x__xx_____x_ keyPath2 = ____xxxx_x_x___x__x__.__x_xx_x_xxxxxxx___x_xx(url2);
                // For a start offset of 5, positions 5 and 4 must both pass; for an end offset of
                // 9, positions 9 and 10 must both pass. Either pair is enough.
                bool flag = keyPath._xx__x__xxxx_____xxx__x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x) && keyPath._xx__x__xxxx_____xxx__x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x - 1);
                bool flag2 = keyPath2._xx__x__xxxx_____xxx__x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.________xxx_x__x___xx__x) && keyPath2._xx__x__xxxx_____xxx__x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__.________xxx_x__x___xx__x + 1);
                return flag || flag2;
            }
        }

        public bool _xxxx_x___xxxxx_xx_x_xxx
        {
            get
            {
                // Either end of the selection passing the position check is enough, and the regex
                // scan is skipped.
                if (_x________xx_x_xxx____x.___xxx_x__xxx_x__xx_x___(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, out var _) || _x________xx_x_xxx____x.___xxx_x__xxx_x__xx_x___(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__, out _))
                {
                    return true;
                }
                // Takes the selected text from start to end with the trailing argument false; the
                // matches below are found in this text.
                string text = _x________xx_x_xxx____x.___xxx_x_x_x___x_xxxx___(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx, __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__, false);
                // Each regex match in the selected text is tested at its index, counted from the
                // selection start within the start paragraph.
                foreach (Match item in ____xxxx_x_x___x__x__._xx___xx_____x_x__xx_.Matches(text))
                {
                    if (_x________xx_x_xxx____x.___xxx_x__xxx_x__xx_x___(new __x_____xx____x_x____x_(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_, __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x + item.Index), out _))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private void UpdateMargins()
        {
            // The int cast truncates: a value of 1.0 gives (1.0 - 0.25) * 200 = 150, 0.5 gives 50,
            // and 1.5 gives 250.
            __x____x____xx__x_xxx__._x_x_x_x__x_____x______ = (int)((_x_xxxxx_xxxxxxx___x_xxx - 0.25) * 200.0);
            int margin = MarginSize;
            // The same margin goes on all four sides.
            __x____x____xx__x_xxx__._xx_x___x__xx__xxx__x_xx(margin, margin, margin, margin);
        }

        /// <summary>
        /// For example, 1.0 gives 40, 1.25 gives 50, and the clamped range 0.5–1.5 gives 20 to 60.
        /// </summary>
        private int MarginSize => (int)(_x_xxxxx_xxxxxxx___x_xxx * 40.0);

        /// <summary>
        /// Anyone can read this, but it can only be set from inside the assembly.
        /// </summary>
        public __x_xx_x_____xxx___xxx_x _xx____x_x___x______
        {
            get;
            internal set;
        }

        /// <summary>
        /// Classifies a position using three probes. The first kind wins when the offset is at or
        /// before the number computed from the paragraph text, or when ___x_x___x_____x_x_x_xxx
        /// passes with no link and no flag3 hit. After that come link, then flag3, then the
        /// default.
        /// </summary>
        internal _xxx_xx_xxx____x_xx____ _xx_________xxxxx_____(__x_____xx____x_x____x_ position)
        {
            bool flag = _xx___x_x___x____xxx__(position, out var _);
            bool flag2 = ___x_x___x_____x_x_x_xxx(position);
            bool flag3 = __x____x____xx__x_xxx__.__xxxx_x_x_x____x_x__x_x(position) != null;
            bool flag4 = false;
            if (flag2)
            {
                // Only computed when flag2 is true. For example, num 3 and offset 2 give the first
                // kind even when a link is also present.
                int num = ____xxxx_x_x___x__x__.____xx_x___x_x_xxx_x_(_x________xx_x_xxx____x._xx__xx________x______(position.___x__x_x_xx____x_x_x_x_), out var _, out var _);
                flag4 = position.________xxx_x__x___xx__x <= num;
            }
            if (flag4 || (flag2 && !flag && !flag3))
            {
                return _xxx_xx_xxx____x_xx____._xx_x___x_x__xx_x__x___x;
            }
            if (flag)
            {
                return _xxx_xx_xxx____x_xx____._xxx_xx___xx_xx_x______x;
            }
            if (flag3)
            {
                return _xxx_xx_xxx____x_xx____._x_x_x_xx_xxx_xxxx____x;
            }
            return _xxx_xx_xxx____x_xx____.___xxx_xxx_x_xxxx__x;
        }

        internal bool _xx___x_x___x____xxx__(__x_____xx____x_x____x_ position, out __x_____xx____x_x____x_ linkStart)
        {
            // True whenever the lookup returns any URL; linkStart comes straight from that lookup.
            __x____x____xx__x_xxx__._____xxx__x_x__xx_xxxxxx(position, out var _, out var url, out linkStart, out var _, out var _);
            return url != null;
        }

        internal bool ___x_x_x__xxx___x__xx___(__x_____xx____x_x____x_ position)
        {
            __x____x____xx__x_xxx__._____xxx__x_x__xx_xxxxxx(position, out var _, out var url, out var _, out var _, out var _);
            if (url != null)
            {
                // Case-insensitive prefix test; any other URL, or no URL at all, gives false.
                return url.StartsWith(WelreLio._x_xx__xx_____xxx___x__x.__x_xxx_xxxx_xxxx_x_x__.__xx___xxx_xxx__xx______, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        internal bool ___x_x___x_____x_x_x_xxx(__x_____xx____x_x____x_ position)
        {
            // All three positions in the request are set to the one given position, so the query
            // covers a single point.
            __x__x_xxxx____xxx____ request = new __x__x_xxxx____xxx____(new __x____x___xxxx_x___x_xx
            {
                ___xxxx____xx___x_xx__ = position,
                _xx__x___xxxx_xxxx__xx = position,
                __x______xx_xx_x___xxxx = position
            });
            __x____x____xx__x_xxx__._xx______x__x__x____x_xx.____xx__x_x___xxxx_xx__x(request, out var res, out var _);
            return res._x__x____xx_xxx__xxxxx;
        }

        internal void _x_xx__xx_xx_x_____()
        {
            // Runs the link editor on the position stored in the _______x__x_xx__x___x_x_ field.
            _xx___xx_xxx_x_x_xx_xxxx(_______x__x_xx__x___x_x_);
        }

        /// <summary>
        /// Acts according to the classification from _xx_________xxxxx_____, so its precedence
        /// decides which branch runs.
        /// </summary>
        internal void _x_x__xx___x__x_____xxx_(__x_____xx____x_x____x_ position)
        {
            _xxx_xx_xxx____x_xx____ val = _xx_________xxxxx_____(position);
            switch (val)
            {
                case _xxx_xx_xxx____x_xx____._xxx_xx___xx_xx_x______x:
                    {
                        __x____x____xx__x_xxx__._____xxx__x_x__xx_xxxxxx(position, out var _, out var url, out var _, out var _, out var _);
                        // The info carries the URL, two zero floats, the ____x____xxxxxxx__xx__x_
                        // position value and false, and is passed on with this object as the
                        // source.
                        _xxxxx_xxx__x__x__xx____ info = new _xxxxx_xxx__x__x__xx____(url, 0f, 0f, __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_, false);
                        __x_xx__x_x___x_xxx__(this, info);
                        break;
                    }
                case _xxx_xx_xxx____x_xx____._x_x_x_xx_xxx_xxxx____x:
                    {
                        __x____x____xx__x_xxx__.__xxxx_x_x_x____x_x__x_x(position);
                        // The callback hands the received Guid to the ___x__x__xx__xxxxx__xxxx
                        // method on the field, with true and null.
                        _x__x_x__x___x_x__xx_x__(delegate (Guid thoughtId)
                        {
                            ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).___x__x__xx__xxxxx__xxxx(thoughtId, true, null);
                        });
                        break;
                    }
                case _xxx_xx_xxx____x_xx____._xx_x___x_x__xx_x__x___x:
                    {
                        __x__x_xxxx____xxx____ request = new __x__x_xxxx____xxx____(new __x____x___xxxx_x___x_xx
                        {
                            ___xxxx____xx___x_xx__ = position,
                            _xx__x___xxxx_xxxx__xx = position,
                            __x______xx_xx_x___xxxx = position
                        });
                        __x____x____xx__x_xxx__._xx______x__x__x____x_xx.____xx__x_x___xxxx_xx__x(request, out var res, out var _);
                        // Builds the same single-position request as ___x_x___x_____x_x_x_xxx,
                        // then chooses one of two command values from the result.
                        if (res._xxx_x__x_x_xx_x_xx____x == __x_xx__x_x________x__.____xxx_x_x_x__xxxx_xxx_)
                        {
                            __x____x____xx__x_xxx__._xxxxxx_xxxxxx___xx__x_(_x___x_xxxx__xxx_xx_.__xxx__x_x__xx__xxxxxx_);
                        }
                        else
                        {
                            __x____x____xx__x_xxx__._xxxxxx_xxxxxx___xx__x_(_x___x_xxxx__xxx_xx_.__x______x_xxx__x__xx_x_);
                        }
                        break;
                    }
                default:
                    {
                        // Any other kind shows a warning with an Ok button. Its text comes from
                        // GetText, and its other string argument is read from the field.
                        _x_xxxxx___xxxx_x__x_x message = _x_xxxxx___xxxx_x__x_x.___xxxx_xxxxxx___x_x__x(______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("Lfdrm`HZN.:a\u00182%\u0008\u0006\u0010ïéÞúïÐÃÓÔÚ", "Ò×ðfÞ#:+.2"), 0, false), ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._xxxx__xxxx___x_xxx___x_, _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Warning, ___x___xx_xx__x____xx_xx.Ok);
                        _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(message);
                        break;
                    }
            }
        }

        internal void _xx___xx_xxx_x_x_xx_xxxx(__x_____xx____x_x____x_ position)
        {
            // No URL at this position means no dialog opens.
            __x____x____xx__x_xxx__._____xxx__x_x__xx_xxxxxx(position, out var name, out var url, out var linkStart, out var _, out var _);
            if (url == null)
            {
                return;
            }
            string title = "";
            if (url.StartsWith(WelreLio._x_xx__xx_____xxx___x__x.__x_xxx_xxxx_xxxx_x_x__.__xx___xxx_xxx__xx______, StringComparison.OrdinalIgnoreCase))
            {
                // Only URLs with the prefix are parsed into brainId and thoughtId.
                WelreLio._x_xx__xx_____xxx___x__x.__x_xxx_xxxx_xxxx_x_x__._xx_x_x_x_xxxx__xxxx_(url, out var brainId, out var thoughtId);
                // The thought's title is used only when brainId is empty or equal to the field's
                // own id, and the looked-up thought passes its check.
                if (brainId == Guid.Empty || brainId == ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._xx__x___x__x__xx____x_)
                {
                    _x__x_xx__xx_xx_xxxx_x_ ixlerioBaseThought = ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xxx__x____x__xx_xx___x(thoughtId);
                    if (((__x_xx_x_xxx__xx_x_xx_xx<_x__x_xx__xx_xx_xxxx_x_>)ixlerioBaseThought).___xxx_xxxxx___x_xxx_xxx())
                    {
                        title = ixlerioBaseThought.Thought.__xxxxx_____x_x_x_x__x_;
                    }
                }
            }
            __xxx__xx_xx____xxxx_xxx dialog = new __xxx__xx_xx____xxxx_xxx(__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x, true, true, true);
            // The dialog starts from the link's start position, not from the position that was
            // passed in.
            dialog.____xx__x_____xxx____xx_(_xxx_xxx__x_x_x_x_x_x_(linkStart, false));
            // When no thought title was found, the raw URL is shown instead.
            if (title != "")
            {
                dialog.___x___xx_xx_x_xx_xx___.____x_____x__x_xx__x___ = title;
            }
            else
            {
                dialog.___x___xx_xx_x_xx_xx___.____x_____x__x_xx__x___ = url;
            }
            dialog.___x___xx_xx_x_xx_xx___._x_xxxx__x__xx___xxx_x();
            // Branches are tried in order. Exactly one selected item links to that thought. A new
            // name creates a child and links to the first result. Non-empty URL text is used as
            // is. If the other text field is empty, null is passed as the URL. If none of these
            // holds, nothing changes.
            dialog._xxxxx_xx__x_xx__xx__xx_ += delegate
            {
                if (dialog.__xxxx__x_xxx_x____xxxx_.Count == 1)
                {
                    _xxx_xxx__xxx___xx_x___x selectedThought = ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xxx__x____x__xx_xx___x(dialog.__xxxx__x_xxx_x____xxxx_[0].__xx_xx_x______x__xxxxxx).Thought;
                    string url2 = _x_xx_xxx_x_____x_xxxx_x(selectedThought);
                    __x____x____xx__x_xxx__.____xxxx_____x__x__xxx__(position, name, url2);
                }
                else if (dialog._xxx__xxxxxx__xxxxx__x_x != null)
                {
                    // The new thought is created as a Child, using the global settings for two of
                    // its arguments; if nothing is created, the link is left alone.
                    _x____xx_xxx_____xxx__x created = ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__x_xxxxxxxx__x_xxx(((______x__xx_x_x__xxx__x_)((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._xxx__x__xxx_xx__xx_____).Id, _xxx_xx_x_xx__xxx__x__xx.______xxxxxx__x_xxx_x__._xxx___xx__xx_x_x_xxxxxx(), dialog._xxx__xxxxxx__xxxxx__x_x, ___xx___xxx_xxxx__xxxx_x.Child, null, _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxxx___x_x_x____xxxxx, false, _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.______________x___xx_x_x);
                    if (created.Thoughts.Count > 0)
                    {
                        string url3 = _x_xx_xxx_x_____x_xxxx_x(created.Thoughts[0]);
                        __x____x____xx__x_xxx__.____xxxx_____x__x__xxx__(position, name, url3);
                    }
                }
                else if (!string.IsNullOrEmpty(dialog.____xx__xxx_xxxxx__x_xxx))
                {
                    __x____x____xx__x_xxx__.____xxxx_____x__x__xxx__(position, name, dialog.____xx__xxx_xxxxx__x_xxx);
                }
                else if (string.IsNullOrEmpty(dialog.____x_xxxx__x___x_xx_x))
                {
                    __x____x____xx__x_xxx__.____xxxx_____x__x__xxx__(position, name, null);
                }
            };
            // Shown only after the handler is attached, so the handler is in place before the
            // dialog is displayed.
            dialog.Show();
        }
    }
}
