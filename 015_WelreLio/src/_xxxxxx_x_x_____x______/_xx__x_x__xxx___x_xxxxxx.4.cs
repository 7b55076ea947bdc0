/*
 * Saves and restores per-document view state for a VBox-based container and answers yes/no
 * questions about the current start/end range held by the inner component. A save step stores
 * entries in a dictionary keyed by a Guid. A restore step reads that entry back, or falls back to
 * a reset and a scroll offset of 0, then scrolls on the application thread. A scale value clamped
 * to 0.5–1.5 is stored both on a held object and in a global setting, and it drives two spacing
 * values on the inner component. A static hookup lets a popup edit that value. Positions are
 * sorted into one of four kinds, and the dispatcher picks an action from that kind.
 */
using System;
using System.Linq;
using SkiaSharp;
using Xwt;
using Xwt.Backends;
using Xwt.CairoBackend;
using Xwt.Drawing;
using Ixlerio;
using WelreLio.Core.Model;
using Ixlerio.Utils;
using WelreLio.Services;
using WelreLio.Core.Extensions;
using WelreLio.Utils;
using WelreLio.Desktop;
using WelreLio.UI;
using SkiaSharp.Views.Desktop;
namespace WelreLio._xxxxxx_x_x_____x______ {
    public partial class _xx__x_x__xxx___x_xxxxxx : VBox, Ixlerio._xxxxxx_xxxxx_xx_xx.IIxlerioNotesEditor {
        public Ixlerio._xxxxxx_xxxxx_xx_xx._xx_x_____x__x_x___x___x __xx_xxx_xxx__xx__x___xx { get; internal set; }
        /// <summary>
        /// Saves the current state at most once per second, measured from a stored UTC timestamp.
        /// It also does nothing while a particular field is set or while no Guid is current. An
        /// entry with the default Guid is therefore never stored. The dictionary write runs on the
        /// application thread and replaces any earlier entry for the same Guid, so only the latest
        /// state is kept.
        /// </summary>
        private void __xx_x__x_xx_x____x____() {
            if (DateTime.UtcNow - _x_xxxx_x___xx_x_____xx_ < TimeSpan.FromSeconds(1))
                return;
            if (___xx_xxxx____xxxx_xx_xx != null)
                return;
            if (_x___x_xx__x_xxx_xxx____ == Guid.Empty)
                return;
            Application.ExecuteOnApplicationThread(
                () => {
                    // The window width read here is the value the restore step compares against,
                    // to decide whether the stored pixel offset can be reused.
                    var rect = ____xxx_x_x_x___xxxx_xxx._xx_x____x_xxxx__xxxx__x();
                    __x____xxxx____x__x_x__[_x___x_xx__x_xxx_xxx____] =
                        new(__x____x_____x_xx__x_x.___xx_xxxxxx_x____xxxx_x,
                            ____xxx_x_x_x___xxxx_xxx._x_xxxxxxxx_xxx_____xx,
                            rect.Width,
                            __x____x_____x_xx__x_x._x_____xx____xxxx_xx_);
                });
        }
        /// <summary>
        /// Both arguments come from the same helper applied to the same field, so the two values
        /// passed are identical.
        /// </summary>
        private void __xxxxxxx_x__x____x__x__() {
            __x____x_____x_xx__x_x.____xxx__xx__xx___x__xxx(
                __x__xx__x__xxx____xx.___xxxxx_xxxx__x__x__xxx(____xx__x_x__xx____xx__),
                __x__xx__x__xxx____xx.___xxxxx_xxxx__x__x__xxx(____xx__x_x__xx____xx__)
            );
        }
        /// <summary>
        /// Picks a scroll offset and range, then scrolls on the application thread. Passing true
        /// forces a restore even when the global setting is off. An existing blocking field always
        /// forces a reset, whatever the flag.
        /// </summary>
        public void __x_x__x______xx_xxxxxx(bool _x__x____xx_xxx_xx__xx_x = false) {
            float scrollTop;
            if (___xx_xxxx____xxxx_xx_xx is not null
                || (!___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_xxx__x__x_xxxxxx_x && !_x__x____xx_xxx_xx__xx_x)) {
                __xxxxxxx_x__x____x__x__();
                scrollTop = 0;
            } else {
                var windowBounds = ____xxx_x_x_x___xxxx_xxx._xx_x____x_xxxx__xxxx__x();

                // With no saved entry for the current Guid, the code resets and scrolls to 0.
                if (__x____xxxx____x__x_x__.ContainsKey(_x___x_xx__x_xxx_xxx____)) {
                    var windowState = __x____xxxx____x__x_x__[_x___x_xx__x_xxx_xxx____];
                    // If the width is unchanged, the saved offset is reused as is. At a different
                    // width, for example 800 saved and 600 now, the offset is worked out again
                    // from the stored index, using the top of the rectangle the component reports
                    // for (index, 0).
                    if (windowBounds.Width == windowState._x_xxxx__xx___xx_x_x_x) {
                        scrollTop = windowState._xx____xx_xx__xx___x_x__;
                    } else {
                        // A stored index of 0 maps straight to offset 0, with no rectangle lookup.
                        if (windowState.__x____x__x___x_x__x_xx_ == 0) {
                            scrollTop = 0;
                        } else {
                            var rect =
                                __x____x_____x_xx__x_x.__xxxxx_x____xxxx_xx_x(
                                    new(windowState.__x____x__x___x_x__x_xx_, 0
                                    ));
                            // An empty rectangle means no location was found, so the code falls
                            // back to a reset and offset 0.
                            if (rect == SKRect.Empty) {
                                __xxxxxxx_x__x____x__x__();
                                scrollTop = 0;
                            } else {
                                scrollTop = rect.Top;
                            }
                        }
                    }

                    // The saved range is applied only when this check on its start and end returns
                    // false. Otherwise the code resets, the same way the no-entry path does.
                    if (__x__xx__x__xxx____xx._xx_xxxx_xx_xx_xx__x_(
                            windowState._xx_xxxxx_x__xxxx_____xx.__xxx__x__xx_x___x___x_,
                            windowState._xx_xxxxx_x__xxxx_____xx._x_xx__x__xxxxx_xx___x_x,
                            false,
                            false
                ) == false)
                        __x____x_____x_xx__x_x._xx_xx__xx_xx___x_xxx_(windowState._xx_xxxxx_x__xxxx_____xx, false);
                    else
                        __xxxxxxx_x__x____x__x__();
                } else {
                    __xxxxxxx_x__x____x__x__();
                    scrollTop = 0;
                }
            }

            // The scroll only happens if the widget check passes. The flag is set before the
            // scroll call. The target rectangle is 1 wide and as tall as the widget's screen
            // height, starting at the chosen offset.
            Application.ExecuteOnApplicationThread(() => {
                if (____xx___x_x__xxxxx_xx__._x_xx__x_xx__xx_xx_x_xxx(___x__xx____x____x__xx_)) {
                    __x____x_____x_xx__x_x._xxxxx__x__xx__xxxxx__x = true;
                    ____xxx_x_x_x___xxxx_xxx.___xx_x_xxxxx_xx_x_x_x__(
                        new SKRect(0, scrollTop, 1, scrollTop + (float)___x__xx____x____x__xx_.ScreenBounds.Height));
                }
            });
        }

        internal void ___x_xxx__xx_____xxxx_(int index) {
            __x____x_____x_xx__x_x.__x_xxx__x_x____xxxxx(index);
        }

        /// <summary>
        /// Attaches a handler that opens a popup. The popup variable is captured by the closure, so
        /// it is shared by every firing of the handler on this control. While the last popup
        /// reports its flag as true, no second popup opens.
        /// </summary>
        public static void __xxxxx_x_______x_x___x(_x_x__xx__x__x__xxxxxx__ ____x_xxxxxxx_____x_xx_) {
            _x_xx_x_xx__x___xx_x_xx_ ? popup = null;
            ____x_xxxxxxx_____x_xx_._xx_xxxxxxx_x__xxx__ += (sender, args) => {
                if (popup != null && popup._____x_xx___x__xxxx__)
                    return;

                var wrapper = _xx_x___xxx__x_x_xx_x__x(____x_xxxxxxx_____x_xx_);

                if (wrapper == null) return;

                // The popup works on a range shifted down by 0.5. With the clamped 0.5–1.5 value,
                // a value of 1.0 shows as 0.5, and a popup result of 0.8 writes back 1.3.
                popup = new(wrapper, wrapper.__x_____x_x_xxxx_xxx__xx - 0.5, value => {
                    wrapper.__x_____x_x_xxxx_xxx__xx = value + 0.5;
                });

                var location = ___xxxx_x_x_xx__x_____x.Platform.____xxx_x__x_____xxx__(____x_xxxxxxx_____x_xx_);
                // Moves the popup down by the control's height, so it opens just below the
                // control.
                location.Y += ____x_xxxxxxx_____x_xx_.ScreenBounds.Height;
                popup.Location = location;
                popup.Show();
            };
        }
        /// <summary>
        /// Goes up exactly three Parent links. The as cast returns null when that ancestor is not
        /// this container type, and the caller stops in that case.
        /// </summary>
        private static _xx__x_x__xxx___x_xxxxxx _xx_x___xxx__x_x_xx_x__x(_x_x__xx__x__x__xxxxxx__ control) => control.Parent.Parent.Parent as _xx__x_x__xxx___x_xxxxxx;
        /// <summary>
        /// A stored value of 0 on the held object counts as unset, and the getter falls back to the
        /// global setting. With no held object, the global setting is always used.
        /// </summary>
        public double __x_____x_x_xxxx_xxx__xx {
            get {
                if (_xxxxxxx___x_x_xxx___x_ is not null)
                    return _xxxxxxx___x_x_xxx___x_.__xxx___x__xx____xxx__x != 0
                        ? _xxxxxxx___x_x_xxx___x_.__xxx___x__xx____xxx__x
                        : ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx__x______x_x_xx__x__;

                return ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx__x______x_x_xx__x__;
            }
            // Clamps to 0.5–1.5, so 2.0 is stored as 1.5 and 0.2 as 0.5. It only stores when the
            // held object exists, but it always reapplies the spacing.
            set {
                if (_xxxxxxx___x_x_xxx___x_ is not null) {
                    var zoom = value;
                    if (zoom < 0.5) zoom = 0.5;
                    if (zoom > 1.5) zoom = 1.5;

                    _xxxxxxx___x_x_xxx___x_.__xxx___x__xx____xxx__x = zoom;
                    ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx__x______x_x_xx__x__ = zoom;
                }
                __x_xx_xx___x__xx_x__x_();
            }
        }
        /// <summary>
        /// Scans every first-component index from the range start to the range end, inclusive. It
        /// returns true at the first index that passes the check. If the start is past the end, the
        /// loop never runs and the result is false.
        /// </summary>
        public bool ______x___x__x_x__x_x__ {
            get {
                for (var i = __x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx;
                 i <= __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx;
                 i++) {
                    if (__x__xx__x__xxx____xx.__x__xx_xxxx__xx_xx_xxx(i))
                        return true;
                }
                return false;
            }
        }
        public bool ___xxx___x___xxx_x_x_x_ =>
            __x__xx__x__xxx____xx._xxxxxx____xx_xxxxx_x__x(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_) ==
            _xxxxx___x___xxxx__xxx_;
        public bool _xx_x_x_xxxxx_xxx_xx_xxx =>
            __x__xx__x__xxx____xx._xxxxxx____xx_xxxxx_x__x(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_) ==
            _xx____xxx___x_x_x___xx;
        /// <summary>
        /// Uses the same check, with both flags false, that the restore step uses to decide whether
        /// to apply a saved range.
        /// </summary>
        public bool ___xxx__xxx__x__x___x_xx =>
            __x__xx__x__xxx____xx._xx_xxxx_xx_xx_xx__x_(
                __x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_,
                __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x,
                false,
                false
            );
        /// <summary>
        /// Only the first index in the range that passes the first check decides the result. At
        /// that index, a positive range check gives false. Otherwise the result is true when the
        /// range flag is off or the component check fails. If no index matches, the result is
        /// false.
        /// </summary>
        public bool __xxx__xxx____x____ {
            get {
                for (var i = __x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx;
                 i <= __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx;
                 i++) {
                    if (__x__xx__x__xxx____xx.___xxxxx_x__x__x_xx__(i)) {
                        if (__x__xx__x__xxx____xx._xx_xxx_x__xx_xxxxxxxxx(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_,
                            __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x))
                            return false;

                        return !__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_ ||
                            !__x____x_____x_xx__x_x._xx____x_x___x_____x_xxx(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_);
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Looks up objects for the start and end first components. It returns true when both the
        /// start column and the column before it pass the check, or when both the end column and
        /// the column after it pass.
        /// </summary>
        public bool _xxx_____x_xxx_xxxxx__x {
            get {
                var id1 = __x__xx__x__xxx____xx._x__xx_x_xx_x_____xxx_x(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx);
                var id2 = __x__xx__x__xxx____xx._x__xx_x_xx_x_____xxx_x(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx);
                var rel1 = Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._xxx__xxxxxx_xx__x_xx_x_(id1);
                var rel2 = Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._xxx__xxxxxx_xx__x_xx_x_(id2);
                var sin = rel1._x_xx__x_____xx_x__xx_(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_x_xxx__xx__xx___x____) &&
                    rel1._x_xx__x_____xx_x__xx_(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_x_xxx__xx__xx___x____ - 1);
                var par = rel2._x_xx__x_____xx_x__xx_(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_x_xxx__xx__xx___x____) &&
                    rel2._x_xx__x_____xx_x__xx_(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_x_xxx__xx__xx___x____ + 1);
                return sin || par;
            }
        }
        /// <summary>
        /// Returns true right away if either endpoint passes. Otherwise every regex match in the
        /// range's text is turned into a position on the start's first component, at the start
        /// column plus the match index, and checked. This assumes the text offsets line up with
        /// columns from the start.
        /// </summary>
        public bool ___x__x___xxxxxxx_x_xx {
            get {
                if (__x__xx__x__xxx____xx._____x_x_x_x__xxx__x_x__(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, out _)
                 || __x__xx__x__xxx____xx._____x_x_x_x__xxx__x_x__(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, out _))
                    return true;

                var html = __x__xx__x__xxx____xx._xx___x_______x____x__(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_,
                    __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, false);
                foreach (System.Text.RegularExpressions.Match match in Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_.___x___xxx_x_x_x__x_x_xx.Matches(html)) {
                    if (__x__xx__x__xxx____xx._____x_x_x_x__xxx__x_x__(new(
                            __x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx,
                            __x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_x_xxx__xx__xx___x____ + match.Index), out _))
                        return true;
                }

                return false;
            }
        }
        private void __x_xx_xx___x__xx_x__x_() {
            // Maps the scale linearly and truncates toward zero: 0.5 gives 50, 1.0 gives 150, 1.5
            // gives 250.
            __x____x_____x_xx__x_x.__xx____x_xxxxxxx__x__x_ = (int)((__x_____x_x_xxxx_xxx__xx - 0.25) * 200);
            // The same value, 40 times the scale, is passed for all four sides, for example 40 at
            // a scale of 1.0.
            var r = _x_xxxx____xxx__x______x;
            __x____x_____x_xx__x_x._______xx_x_x____xxxxxx_(r, r, r, r);
        }
        private int _x_xxxx____xxx__x______x => (int)(__x_____x_x_xxxx_xxx__xx * 40);
        /// <summary>
        /// Sorts a position into one of four kinds. s4 can only become true when s2 holds, since it
        /// compares the column with a looked-up limit. s4, or s2 without s1 and without s3, wins
        /// over everything else. After that, s1 comes before s3, and the fourth kind is the
        /// fallback.
        /// </summary>
        internal _xx__x_x__xxx___x_xxxxxx.___x_xx__x__x__xxxx_xx__ ___x___xx_x_____x______x(Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ position) {
            var s1 = _x__x_xxx_xxx____x__(position, out _);
            var s2 = _xx_xxx__x_xx_xx____xx_x(position);
            var s3 = __x____x_____x_xx__x_x.____xx_xx__xx___x__x__xx(position) is not null;
            bool s4 = false;

            if (s2) {
                var va = Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_.__x__xx_x__xx_x__x__x_x_(__x__xx__x__xxx____xx._x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx),
                    out Ixlerio._x__xx__xxx___x_xx__xx_x _, out var zz);
                s4 = position._x_x_xxx__xx__xx___x____ <= va;
            }
            if (s4 || (s2 && !s1 && !s3)) {
                return _xx__x_x__xxx___x_xxxxxx.___x_xx__x__x__xxxx_xx__._x_x_xx_x__xx_xxx_xx_x_;
            } else {
                if (s1) return _xx__x_x__xxx___x_xxxxxx.___x_xx__x__x__xxxx_xx__._xxxxxx___x_x__x_x_xxx_x;
                else if (s3) return _xx__x_x__xxx___x_xxxxxx.___x_xx__x__x__xxxx_xx__.__xx_x__xx___x__x_xxx;
                else return _xx__x_x__xxx___x_xxxxxx.___x_xx__x__x__xxxx_xx__.__xxxxxxxxx_xxxxx_x_x__;
            }
        }
        internal bool _x__x_xxx_xxx____x__(Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ position, out Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ resolved) {
            // Of the six outputs, only the status and the resolved position are used. A non-null
            // status is the sole test.
            __x____x_____x_xx__x_x._xx_x_x_x_x_x___xx_xxx(position, out var _, out var status, out resolved, out _, out _);
            return status != null;
        }
        internal bool ___x___xx_xx__x__xx__x_(Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ position) {
            __x____x_____x_xx__x_x._xx_x_x_x_x_x___xx_xxx(position, out var _, out var status, out _, out _, out _);
            // A null status gives false. Otherwise the match is a case-insensitive ordinal prefix
            // comparison.
            return status is not null &&
                status.StartsWith(WelreLio._x__xx_xxx___x_xxxxx__xx.____x___x_x_xxxxxx_x.__x_xx__x____xxx___xxxxx, StringComparison.OrdinalIgnoreCase);
        }
        internal bool _xx_xxx__x_xx_xx____xx_x(Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ position) {
            // Builds a zero-length reference whose three positions are all the given position, and
            // reads only one flag from the relation the component returns.
            var reference = new Ixlerio.__x__x_xx__xx___x_x__xx.__x_______xx__x___xxx___(new() {
                _x__x_xxx_x__x_xxxx__ = position,
                __x______xx___xx__xxx__ = position,
                _x_x_xxxxxxx__xxxxxxxx__ = position
            });
            __x____x_____x_xx__x_x._xx____x___x__x__xx__xx_._xx_xx____xxxxx_xx_x__x(reference, out var relation, out _);
            return relation.__xx_x__x___xx_xxx__xxx;
        }
        internal void _____x___xxx__x_x__xxxx() {
            __xx_xxx_xx__x_x_____xx(___x_x_x_xx_xxxxxx__x);
        }
        /// <summary>
        /// Acts on the kind returned by the classifier. Each branch queries the component again
        /// rather than reusing the classifier's intermediate results. Default covers only the
        /// fourth kind, because the classifier returns no other value.
        /// </summary>
        internal void ___x_x_x_x_xx____xx__xxx(Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ position) {
            var a = ___x___xx_x_____x______x(position);
            switch (a) {
                case _xx__x_x__xxx___x_xxxxxx.___x_xx__x__x__xxxx_xx__._xxxxxx___x_x__x_x_xxx_x:

                    __x____x_____x_xx__x_x._xx_x_x_x_x_x___xx_xxx(position, out var x, out var y, out var z, out _, out _);
                    // The second output of the component lookup becomes the target's first
                    // argument. The other values are fixed at 0, 0 and a constant.
                    var target = new Ixlerio._xxxxxx_xxxxx_xx_xx._xxx_xx_xx__xxx__xxx__(y, 0, 0,
                        Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_);
                    __x_____xxx_xxxx_xx___(this, target);
                    break;
                case _xx__x_x__xxx___x_xxxxxx.___x_xx__x__x__xxxx_xx__.__xx_x__xx___x__x_xxx:
                    // This call's result is discarded here, although the classifier used the same
                    // call's non-null result to choose this case.
                    __x____x_____x_xx__x_x.____xx_xx__xx___x__x__xx(position);
                    __x_x_x__xxxx__xxxxxxx__(id => {
                        _xxxxxxx___x_x_xxx___x_._x___xxx____x_x_xxxxxx(id, true, null);
                    });
                    break;
                case _xx__x_x__xxx___x_xxxxxx.___x_xx__x__x__xxxx_xx__._x_x_xx_x__xx_xxx_xx_x_:
                    var kref4 = new Ixlerio.__x__x_xx__xx___x_x__xx.__x_______xx__x___xxx___(new() {
                        _x__x_xxx_x__x_xxxx__ = position,
                        __x______xx___xx__xxx__ = position,
                        _x_x_xxxxxxx__xxxxxxxx__ = position
                    });
                    __x____x_____x_xx__x_x._xx____x___x__x__xx__xx_._xx_xx____xxxxx_xx_x__x(kref4, out var rel, out _);
                    // The relation kind decides which of the two constants is sent to the
                    // component.
                    if (rel._x_xx_xxxx_x__x_xx_ == Ixlerio.__x__x_xx__xx___x_x__xx.___xxxx__xxx_xx_x___.__xxxxxx_xxxx_xx__xx_) {
                        __x____x_____x_xx__x_x._xxx_xxx_xxxx__x____x_(Ixlerio._x__xx__xxx___x_xx__xx_x._xxx___x_x_xxx____xx_x_);
                    } else {
                        __x____x_____x_xx__x_x._xxx_xxx_xxxx__x____x_(Ixlerio._x__xx__xxx___x_xx__xx_x._xx__x_x____xxx_xx_x);
                    }
                    break;
                default:
                    var message = WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_xx_xx___x_xxx_xxx_x_(
                        WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(
                            ___xx_xx___x_xx_xx_xx__x("´m}ud[AEGU3f\u00019\u001C\u0007\u001F\u001B\u0016î×áæïÊÈÝÝ", ""),
                            0, false),
                        ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).___xxxx___xxxxxx____x_xx,
                            WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_._xx_xxxxxxxx_,
                            WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.__xx_x____x_xxxx__
                    );
                    ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.___x___xxx__x_x_x_x_xxx_(message);
                    break;
            }
        }
    }
}
