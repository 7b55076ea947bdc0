/*
 * Hosts the notes text view (held in _xxxx_xx__x_x___xx_x__x) inside an Xwt.VBox and adds several
 * kinds of behaviour around it. It restores a saved scroll offset and range for the current key.
 * It keeps a scale value clamped between 0.5 and 1.5, which sets the view's size value and
 * padding. It answers yes/no questions about the view's current range and sorts a position into
 * one of four kinds. The action method uses that same sorting, so a new kind has to be added in
 * both places. Setting the scale always ends in a layout refresh, so the view's size value and
 * padding follow every assignment.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using __x__x____xx__x___x___xx;
using Xwt.Drawing;
using Ixlerio.______xxxx_xx__xx_x____;
using WelreLio.__xxxxxx_x__x_x_x_x_x__;
using Ixlerio;
using static WelreLio.__xx_x__x_x_x____x_xxx_x_._xx_x__x_xx___x___xxx;
using WelreLio.__x_x_x_x_x_xx_xxx_x_x__;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._x_xx_x__x___x_xx__x____;
using WelreLio.__xx____x__xx_xxxxx__x_x;
using static WelreLio.___x__x_x___x___x__x___._____x_xxxxxx___x;
#nullable enable

namespace WelreLio.__xx____x__xx_xxxxx__x_x {
    /// <summary>
    /// Notes editor shown on the desktop
    /// </summary>
    public partial class _xx_xx_x_xxxx____x_x__ : Xwt.VBox, IIxlerioNotesEditor {

        #region Methods

        private void __x_x__xx_xxxxx_xx_xx___() {
            // Passes the same value, computed twice from one field, as both arguments with false.
            // The restore method uses this as its fallback whenever a saved state cannot be
            // applied.
            _xxxx_xx__x_x___xx_x__x.__x_x_x_x_xxx_x__x_xx__(___x____xxxx___x____xx__._x_x_xx__x_x___x_x_(_xxxx_xx___xx___xx__xx_), ___x____xxxx___x____xx__._x_x_xx__x_x___x_x_(_xxxx_xx___xx___xx__xx_), false);
        }

        /// <summary>
        /// Update our request on which item to show.
        /// </summary>
        public void ____x_x_xx__xx_xx_x_x___(bool _x__xxxx_xxx__x__xxx_x__ = false) {
            // Vertical offset handed to the scroll call at the end; every branch below assigns it,
            // so the lambda never sees an unset value.
            float top;

            // Restoring is skipped when the field is non-null, or when the global setting is off
            // and the caller did not pass true to force it; the fallback placement is used and the
            // scroll goes to offset 0.
            if (__x_x___x_xx_x_____x_ != null || (!__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x____xx___xxxxxx_x_x && !_x__xxxx_xxx__x__xxx_x__))
            {
                __x_x__xx_xxxxx_xx_xx___();
                top = 0;
            }
            else
            {
                // The current width of the scroll host is compared with the width saved alongside
                // the state, which decides whether the saved offset is still valid.
                SkiaSharp.SKRect bounds = __x_x___xx____xxx___x.__x__xx_xx____x_xx_x___x();


                // A key with no saved entry gets the fallback placement at offset 0.
                if (__xx_x__x__x___x__xx____.ContainsKey(____x___xxx_xxx_x___xx_))
                {

                    _____xx____xx_____x_xx__ stored = __xx_x__x__x___x__xx____[____x___xxx_xxx_x___xx_];

                    // With an unchanged width the layout is assumed identical, so the saved offset
                    // is reused directly; otherwise it is stale and recomputed from the saved
                    // index.
                    if (bounds.Width == stored._____xx___x____xx__xxxxx)
                    {
                        top = stored.____xx______x_x_xx____xx;
                    }
                    else
                    {
                        // A saved index of 0 maps straight to offset 0 without asking the view.
                        if (stored._xx____x__xxx_xxxxx____ == 0)
                        {
                            top = 0;
                        }
                        else
                        {
                            // Maps position (saved index, 0) to a screen rectangle; SKRect.Empty
                            // means the view could not place it, which is handled below.
                            SkiaSharp.SKRect screenBounds = _xxxx_xx__x_x___xx_x__x.__x_x__xxxx___x__x_x___x(new Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__(stored._xx____x__xxx_xxxxx____, 0));

                            if (screenBounds == SkiaSharp.SKRect.Empty)
                            {
                                __x_x__xx_xxxxx_xx_xx___();
                                top = 0;
                            }
                            else
                            {
                                top = screenBounds.Top;
                            }
                        }
                    }

                    // The saved range is reapplied only when this check on its start and end
                    // returns false; when the check returns true, the fallback placement is used
                    // instead, while the offset chosen above is kept.
                    if (!___x____xxxx___x____xx__._xx__xx_x_xx__xx_xx_x__x(stored.____xxxx______xx_xx__._xx___xxxx__x_______x_x, stored.____xxxx______xx_xx__._xx_x_xx___xxxx__xxxxx__, false, false))
                    {
                        _xxxx_xx__x_x___xx_x__x.___x_x___xxxx___x_x__x__(stored.____xxxx______xx_xx__, false);
                    }
                    else
                    {
                        __x_x__xx_xxxxx_xx_xx___();
                    }
                }
                else
                {
                    __x_x__xx_xxxxx_xx_xx___();
                    top = 0;
                }
            }

            // Runs on the application thread so the widget calls happen on the UI thread. The
            // scroll rectangle is one unit wide and as tall as the widget; for example, top 120
            // and height 400 give (0, 120, 1, 520).
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                if (_x__xxx_xx____xx__x__x._x__xxx_x_x__x_x_x_xxxx(____x__x__x_xx__xxxxxx__))
                {
                    // The view flag is set before the scroll request is made.
                    _xxxx_xx__x_x___xx_x__x.____xxx___xx__x_xx_x____ = true;

                    __x_x___xx____xxx___x._x_x____xxxxx_xxx_x___x
                        (new SkiaSharp.SKRect(0, top, 1, top + (float)____x__x__x_xx__xxxxxx__.ScreenBounds.Height));
                }
            }, true);
        }

        internal void ___xx_x__xxx___x_x_xx(int amount) {
            // Forwards the amount unchanged to the view.
            _xxxx_xx__x_x___xx_x__x._x_xxx__xx_x_x_x___x__xx(amount);
        }

        /// <summary>
        /// Register an event handler with a control so that the user can
        /// adjust the editor's scale through a popup.
        /// </summary>
        public static void _x_xx_x_x__x_x__x_x__x__(
            _xxx_xxx_xx__xx__xxxx_xx ___xx________xx_xx___xx
        ) {

            // A single popup variable is captured by the handler for this control, so repeated
            // activations share it and a second popup is not opened while the first reports the
            // flag as true.
            _xxx__x___x___x__x__x_x_? popup = null;

            ___xx________xx_xx___xx._xxx_x_xxxxxxx__xxx_ += (sender, args) => {
                if (popup != null && popup._______xx___x_x__xx_xx_) {
                    return;
                }

                // The editor is found from the control's position in the widget tree; if none is
                // found the activation is ignored.
                _xx_xx_x_xxxx____x_x__? editor = _xx_x_xx__xx_xx__xx__x__(___xx________xx_xx___xx);
                if (editor == null) {
                    return;
                }

                // The popup works on the scale shifted down by 0.5, and its callback adds 0.5
                // back. This maps the scale range 0.5–1.5 onto 0–1; for example, scale 1.2 is
                // shown as 0.7. Values written back go through the clamping setter.
                popup = new(
                    editor,
                    editor._xx_x_____xx__x____x_xx - 0.5d,
                    value => {
                        editor._xx_x_____xx__x____x_xx = value + 0.5;
                    }
                );

                // Places the popup at the control's screen location, moved down by the control's
                // height so it opens just below the control.
                Xwt.Point loc = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x_xxx__x___x_x_x_xx_xxx(___xx________xx_xx___xx);
                loc.Y = loc.Y + ___xx________xx_xx___xx.ScreenBounds.Height;

                popup.Location =
                    loc;
                popup.Show();
            };
        }

        /// <summary>
        /// Depends on the control sitting exactly three Parent levels below the editor; a different
        /// nesting gives null, or an exception if an intermediate Parent is null.
        /// </summary>
        private static _xx_xx_x_xxxx____x_x__? _xx_x_xx__xx_xx__xx__x__(
            _xxx_xxx_xx__xx__xxxx_xx control
        ) => control.Parent.Parent.Parent as _xx_xx_x_xxxx____x_x__;

        public double _xx_x_____xx__x____x_xx {
            get {
                // A stored value of 0 counts as unset, so the global default is returned instead;
                // with no settings object the global default is always used.
                if (_x__xxxxx__xx_xxxx_x___ != null)
                {
                    if (_x__xxxxx__xx_xxxx_x___._xxxx__xx_xx__x__x != 0)
                    {
                        return _x__xxxxx__xx_xxxx_x___._xxxx__xx_xx__x__x;
                    }
                    return __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_x__x__x_xxxx_xx__;
                }
                else
                {
                    return __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_x__x__x_xxxx_xx__;
                }
            }
            set {
                if (_x__xxxxx__xx_xxxx_x___ != null)
                {
                    // Clamps to [0.5, 1.5] (2.0 becomes 1.5, 0.2 becomes 0.5) and writes the
                    // result both per item and as the global default, so later editors start from
                    // the same value.
                    double clamped = value;
                    if (clamped < 0.5d)
                    {
                        clamped = 0.5d;
                    }
                    if (clamped > 1.5d)
                    {
                        clamped = 1.5d;
                    }

                    _x__xxxxx__xx_xxxx_x___._xxxx__xx_xx__x__x = clamped;
                    __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_x__x__x_xxxx_xx__ = clamped;
                }
                // Runs even when no settings object exists, so the view's size value and padding
                // are recomputed from whatever the getter returns.
                _x__xx__xx__xx_xx_x_xx__();
            }
        }

        public bool __xx_xxx__xxxx_x_xxx___ {
            get {
                // Tests each line index from the range start's index to the end's index inclusive,
                // returning true at the first match; a one-line range checks only that line.
                for (int index = _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____;
                index <= _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____;
                index++)
                {
                    if (___x____xxxx___x____xx__._____xx__x___x___xxx_x(index))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Compares a value computed for the range start with one constant; the next property does
        /// the same against another constant, so at most one of the two can be true.
        /// </summary>
        public bool _xx___xxx__xxx_x_xxx__ =>
                ___x____xxxx___x____xx__.__xx_x__x_x_x____x_xxx_x(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x)
                ==
                _____x__x__xxx_x_x___x_;

        public bool _xxxxxxx_x___x_xxx_xx_xx =>
                    ___x____xxxx___x____xx__.__xx_x__x_x_x____x_xxx_x(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x)
                    ==
                    ___x_xxxxx_x___xxx__x___;

        /// <summary>
        /// Same start/end check the restore method uses to decide whether a saved range can be
        /// reapplied.
        /// </summary>
        public bool _x__x_xxx_xxx__x__xxxx_x =>
                    ___x____xxxx___x____xx__._xx__xx_x_xx__xx_xx_x__x(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, false, false);

        public bool _xx__xxx_x____x__x__xx_ {
            get {
                for (int index = _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____;
                index <= _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____;
                index++)
                {
                    // The first index that passes this test decides the whole result; later lines
                    // are not examined.
                    if (___x____xxxx___x____xx__._x__xxxxx_x__xx_xxx(index))
                    {
                        if (___x____xxxx___x____xx__._x___xx___xx_x_xxxxxx_(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__))
                        {
                            return false;
                        }

                        // Returns true unless both the range's own flag and the view's check on
                        // the range are true.
                        return !_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_ || !_xxxx_xx__x_x___xx_x__x._xxxxxxxxx_xx________xxx(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_);
                    }
                }

                return false;
            }
        }

        public bool ____x_xxxx____xxx_____x_ {
            get {
                // Only the first and last lines of the range are read, whatever lies between them.
                string firstText = ___x____xxxx___x____xx__.__x_xxxxx_x_x__xx___x_x_(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____);
                string lastText = ___x____xxxx___x____xx__.__x_xxxxx_x_x__xx___x_x_(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____);

                Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.___xxxxx_xx__x__x__xxx first =
                Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x._x___x_xx_xx_x_____xxx_x(firstText);

                Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.___xxxxx_xx__x__x__xxx last =
                Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x._x___x_xx_xx_x_____xxx_x(lastText);


                // The start matches only when both its offset and the offset before it satisfy the
                // test, and the end only when its offset and the one after it do; either match
                // alone makes the property true.
                bool firstMatches = first.__xx_x______xxx_xx_xx__x(

                    _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x._xx_xx_xx_xx_xx_x__x_

                ) && first.__xx_x______xxx_xx_xx__x(

                  _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x._xx_xx_xx_xx_xx_x__x_ - 1
                );

                bool lastMatches = last.__xx_x______xxx_xx_xx__x(

                    _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__._xx_xx_xx_xx_xx_x__x_
                ) && last.__xx_x______xxx_xx_xx__x(

                   _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__._xx_xx_xx_xx_xx_x__x_ + 1
                );

                return firstMatches || lastMatches;
            }
        }

        public bool _x_____xxxx__xxx_x__x {
            get {
                Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xx_xx_x____xxxx_x___x_x link;
                // Returns true as soon as either endpoint resolves through the out parameter; the
                // value written to link is not used.
                if (___x____xxxx___x____xx__._xxxx__x___x_x_x___xx_xx(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, out link)
                   ||
                    ___x____xxxx___x____xx__._xxxx__x___x_x_x___xx_xx(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, out link)
                )
                {
                    return true;
                }

                string text = ___x____xxxx___x____xx__._xx___xx___x_x__xxx_x_(
                        _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x,
                        _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, false);

                // Each regex match in the text between the endpoints is tested at a position on
                // the start's line, at the start offset plus the match index; for example, start
                // offset 4 and a match at index 10 test offset 14.
                foreach (System.Text.RegularExpressions.Match m in Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x._x_______xxx__xxxx_x__x_.Matches(text))
                {

                    if (___x____xxxx___x____xx__._xxxx__x___x_x_x___xx_xx(new Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__(

                        _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____, _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x._xx_xx_xx_xx_xx_x__x_ + m.Index), out link))

                        return true;
                }

                return false;
            }
        }

        private void _x__xx__xx__xx_xx_x_xx__() {
            // Size value = (scale − 0.25) × 200, truncated: scale 0.5 gives 50, 1.0 gives 150 and
            // 1.5 gives 250.
            _xxxx_xx__x_x___xx_x__x._xx_xxxxxx________x_xxx_ = (int)((_xx_x_____xx__x____x_xx - 0.25d) * 200d);
            int padding = ____x_xx___x_xx__xx__x;
            // The same padding value is applied to all four sides.
            _xxxx_xx__x_x___xx_x__x.___x_____xx_xxxxx_x__xxx(padding, padding, padding, padding);
        }

        private int ____x_xx___x_xx__xx__x {
            get {
                // Padding is the scale times 40, truncated: 0.5 gives 20, 1.0 gives 40 and 1.5
                // gives 60.
                return (int)(_xx_x_____xx__x____x_xx * 0x28);
            }
        }

        /// <summary>
        /// Can be read publicly but set only from within the assembly.
        /// </summary>
        public Ixlerio.______xxxx_xx__xx_x____._x__x____x__x__x____x__ _x___x__x___xxx_x___x__x { get; internal set; }

        internal _x______xxx_xx_xxxxx__x __xx___xxxx_x___x__xxxxx(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ position) {

            // Three independent tests on the same position feed the classification below.
            var isv = _x_x_xxxx_x_x__x__xx__x(position, out var anyprov);
            var iscalc = __xxxx__x_x___x_xxxxxx__(position);
            var ishotlinktextprov = _xxxx_xx__x_x___xx_x__x._xxx_xx__x___xx_x__xx_(position) != null;

            bool isnote = false;
            int ps = 0;
            Ixlerio.___x__xx_______xx__xx_ mode = default;
            string? word = null;
            if (iscalc)
            {
                // The parse reads the position's whole line text and returns a boundary offset;
                // the position counts as inside when its offset is at or before that boundary.
                ps = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.__xx_x_x_x___xx_xxxx(___x____xxxx___x____xx__.__x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____), ref mode, ref word);
                isnote = position._xx_xx_xx_xx_xx_x__x_ <= ps;
            }

            // && binds tighter than ||, so the first kind applies when the position is inside, or
            // when the calculation test holds and neither of the other two tests does. Order then
            // gives the second test priority over the hotlink-provider test; for example,
            // calculation true and second test true (not inside) yields the second kind.
            if (
                isnote || iscalc && !isv && !ishotlinktextprov
                )
            {
                return _x______xxx_xx_xxxxx__x._x_x__xxxx___xx_x_xx__;
            }
            else if (isv)
            {
                return _x______xxx_xx_xxxxx__x.__x__xx__xx___xx____xxx;
            }
            else if (ishotlinktextprov)
            {
                return _x______xxx_xx_xxxxx__x._xx___x_x__x_x_x_x___x_x;
            }
            else
            {
                return _x______xxx_xx_xxxxx__x._x_x____x________xx__xx_;
            }
        }

        internal bool _x_x_xxxx_x_x__x__xx__x(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ position, out Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ anchor) {
            // Only the second output decides the result; the anchor is passed out to the caller,
            // and the remaining outputs are discarded.
            _xxxx_xx__x_x___xx_x__x.___xxxx_x______x_x______(position, out var from, out var to, out anchor, out var viewport, out var changedFrag);
            return to != null;
        }

        internal bool _____xxxxx_xx_x___xx____(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ position) {
            _xxxx_xx__x_x___xx_x__x.___xxxx_x______x_x______(position, out var from, out var id, out var viewfrom, out var viewto, out var viewchanged);
            // A null id gives false; otherwise the prefix test ignores case.
            return
                   id != null
                   &&

                   id.StartsWith(
                       WelreLio._xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.__xx___x_x__xx_x__xxx_xx
                       , StringComparison.OrdinalIgnoreCase);
        }

        internal bool __xxxx__x_x___x_xxxxxx__(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ position) {
            // Builds a range whose three positions all equal the given position, so the lookup is
            // made at a single point.
            var vc = new Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.RemarkRange(new Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.____x__xx__x____xxx__x_x()
            {
                __xxxx____xxx_____x_xx_x = position,
                __xxxxxx____x___xxxxxx__ = position,
                __xx_x_xx__xxx_x____x_x = position
            });

            _xxxx_xx__x_x___xx_x__x._xx_x______x_____xx__.______xx___xxxx_xx_x(vc,
            out var from, out var to);

            // Only the flag on the start result is returned; the end result is unused.
            return from._x___x__xxx_xxx____xx__;
        }

        internal void _xxxxx_xx_x__x_xx___xxxx() {
            // Passes the field straight to the method.
            ___xx_xxxx_x_xxx__x__xx(_x_x____x_x_x_xxx___xx__);
        }

        internal void __x__x_x_x__xx_______xx_(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ position) {
            // Each case mirrors a result of the classifier, so both must be kept in step when
            // kinds change.
            switch (__xx___xxxx_x___x__xxxxx(position)) {
                case _x______xxx_xx_xxxxx__x.__x__xx__xx___xx____xxx:

                    // Only the name output of the lookup is used; it is wrapped with zero values,
                    // a static position and false, then passed on together with this editor.
                    _xxxx_xx__x_x___xx_x__x.___xxxx_x______x_x______(position, out _, out var name, out _, out _, out _);


                    var text = new Ixlerio.______xxxx_xx__xx_x____.___xxx__xxx_x_xx___x_x_x(name, 0, 0, Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_, false);

                    _xxxxx_____x___x_x__x_x_(this, text);
                    break;

                case _x______xxx_xx_xxxxx__x._xx___x_x__x_x_x_x___x_x:
                    // The return value of this call is discarded before the callback is
                    // registered.
                    _xxxx_xx__x_x___xx_x__x._xxx_xx__x___xx_x__xx_(position);

                    // The callback hands each id it receives to the settings object with true and
                    // null.
                    _x_x_xxx______x_xxxxxx_(brainId =>
                    {
                        _x__xxxxx__xx_xxxx_x___._x_xx_xxx_xxx__x__x_x__x(brainId, true, null);
                    });

                    break;

                case _x______xxx_xx_xxxxx__x._x_x__xxxx___xx_x_xx__:

                    // Same single-point range as the calculation test; the start result's value
                    // chooses which of two modes is sent to the view.
                    var qrfc = new Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.RemarkRange(new Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.____x__xx__x____xxx__x_x()
                    {
                        __xxxx____xxx_____x_xx_x = position,
                        __xxxxxx____x___xxxxxx__ = position,
                        __xx_x_xx__xxx_x____x_x = position
                    });

                    _xxxx_xx__x_x___xx_x__x._xx_x______x_____xx__.______xx___xxxx_xx_x(qrfc,
                    out var from, out var to);

                    if (from.___x_xxxx_x_xx_x__x_x_xx == Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.__xxxxx__x_xxx__xxx_xxx.__xx_x_xxx_x_x______xx___x_x_x___x__) {
                        _xxxx_xx__x_x___xx_x__x._belretec__x_xx_(Ixlerio.___x__xx_______xx__xx_._xx_xxx_xx_xxxx__x);
                    } else {
                        _xxxx_xx__x_x___xx_x__x._belretec__x_xx_(Ixlerio.___x__xx_______xx__xx_.__xx____xxx__x_x__x__x__x_xxx);
                    }

                    break;

                default:

                    // Any other kind builds an action from text fetched with two empty strings,
                    // the settings object's value and two constants, then hands it to the global
                    // handler.
                    ____xxxx____x_xx_x_x_xx action = ____xxxx____x_xx_x_x_xx.____xx____x__xx__x_x__x_(___xxx_x_xxxx_x____x___x.GetText(______xxx___xxx__xxxx("", ""), 0, false), _x__xxxxx__xx_xxxx_x___.________xxxxxxxxxx_x_x__,
                        ____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.____xx____x__xx__x_x__x_x, _xxxxx_x_xx_x__x__xx____.____xx____x_x_xxx______x__x);
                    __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(action);

                    break;
            }
        }

        #endregion
    }

}
