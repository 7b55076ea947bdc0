/*
 * Binds a long list of option controls (check boxes, numeric controls, combo boxes, text and
 * password entries, buttons) to fields of the shared object
 * `_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_`. Each control first takes its initial state
 * from the stored field, and only then gets a handler that writes user changes back. No handler
 * exists yet while initial states are assigned, so setup does not write anything back. Many
 * handlers also push the change onward: they call refresh helpers of this partial class, walk the
 * items returned by `_xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty)`, or hand a
 * message to an object obtained from `AppController`. Some controls are bound only on Windows,
 * only under an `AppDescription` flag, or only when the control exists. Several controls enable or
 * disable a dependent control from a parent flag.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Numerics;
using ICSharpCode.SharpZipLib.Zip;
using Ixlerio;
using SkiaSharp;
using WelreLio._xxxxx_xx____x___x_____._x_____x_x___xx_x_x__x_x;
using WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__;
using WelreLio._xxxxx_xx____x___x_____._xx_x___xx_____xxx_x;
using WelreLio._xxxxx_xx____x___x_____._xxxx__xxxx_x__xxx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.Core;
using WelreLio.Core.Data;
using static WelreLio.Core.Utils;
using WelreLio.SkiaCommon;
using WelreLio.Sys;
using Xwt;
using Xwt.Drawing;
using static WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__;
using static WelreLio._xxxxxx__x_xxxxx__xxx__._xx___xxx_xxxx_x_x;
using static WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using Console = System.Console;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class ____x_xxxx_xx____xxx_xx_ : _xxx_x_x_xx_xxx__x______, ITabbedWindow
    {
        /// <summary>
        /// Runs once to bind every control to its stored field. Each block follows the same order:
        /// read the stored value into the control, then subscribe a handler. For check boxes, a
        /// stored `true` maps to `CheckBoxState.On`, and the handler stores `State ==
        /// CheckBoxState.On`. Exceptions are marked where a mapping is inverted, scaled, converted
        /// or routed elsewhere. Calling this again would subscribe every handler a second time, so
        /// one change would then run each handler twice.
        /// </summary>
        void __x_xx_xx__x_____x_x_xx_()
        {
            // The control works in tenths: the stored float is multiplied by 10 for display, and
            // the handler divides by 10 before storing. A stored 1.5 shows as 15, and a control
            // value of 15 stores 1.5f.
            _xx_xxx_xxx___xxx__xx.Value = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x__xx_x_xxx__x____ * 10;
            _xx_xxx_xxx___xxx__xx.ValueChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x__xx_x_xxx__x____ = (float) (_xx_xxx_xxx___xxx__xx.Value / 10);
            };

            // Uses the same tenfold scaling as the control above. After storing, this handler also
            // refreshes through `_xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_`, and the `?.`
            // skips that call when the member is null.
            _x_xx_____xxx_x_x__xx_xx.Value = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_xxxx_xx___xx_xxx__ * 10;
            _x_xx_____xxx_x_x__xx_xx.ValueChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_xxxx_xx___xx_xxx__ = (float) (_x_xx_____xxx_x_x__xx_xx.Value / 10);
                _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_?._xxxxxx__xxx_x_____x_x();
            };


            // The stored value is shown through `___xxxxx_xxx__x__xx____` and stored back through
            // `__x_x_xx_x___x__xx__xx_`, so the control and the stored field use different units
            // or scales.
            _____x__x_x___x___x.Value = ___xxxxx_xxx__x__xx____(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x__x_x__xx_xxxx___x);
            _____x__x_x___x___x.ValueChanged += delegate
            {
                // Snaps the control to multiples of 5 with `Math.Round`, whose default rounds a
                // midpoint to the even neighbour. 23 gives 23/5 = 4.6, rounded to 5, so 25. 12.5
                // gives 2.5, rounded to 2, so 10. 17.5 gives 3.5, rounded to 4, so 20.
                int step = 5;
                var rounded = Math.Round(_____x__x_x___x___x.Value / step) * step;
                // Writes the control only when its value is off the 5-step grid, so a value that
                // is already snapped is not assigned again.
                if (_____x__x_x___x___x.Value != rounded)
                    _____x__x_x___x___x.Value = rounded;

                var converted = __x_x_xx_x___x__xx__xx_(_____x__x_x___x___x.Value);
                // Stores and refreshes only when the converted value differs from the stored one.
                // Events that arrive with an unchanged value do nothing, and the `?.` refresh is
                // skipped when its target is null.
                if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x__x_x__xx_xxxx___x != converted)
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x__x_x__xx_xxxx___x = converted;
                    _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_?._xxxxxx__xxx_x_____x_x();
                }
            };

            _ = _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_ != null ? _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_._xxxx_xxxx__xxx__xxx_x_x : _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___x____x_____x_x__xx;
            _x_xxxxxx___x_x_x__x___.Value = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx__xxx_xxxxxx_xx__x_xx;


            _x_xxx_____x_x__xx_x__x_();
            // Both at setup and on every toggle, `__x_xxxxxxxx_xxxx__xxxxx` is enabled exactly
            // when this flag is set. The dependent control keeps its own state while it is
            // disabled.
            _______xxx_____x__xxx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_xxxxxxx___xxx__x_ ? CheckBoxState.On : CheckBoxState.Off;
            __x_xxxxxxxx_xxxx__xxxxx.Sensitive = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_xxxxxxx___xxx__x_;

            _______xxx_____x__xxx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_xxxxxxx___xxx__x_ = _______xxx_____x__xxx.State == CheckBoxState.On;
                __x_xxxxxxxx_xxxx__xxxxx.Sensitive = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_xxxxxxx___xxx__x_;
            };

            __x_xxxxx_xxx_xxxx_x_x_x();
            _xx__x__x_x_x_xx_x_x__x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x_x_xxxx___xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _xx__x__x_x_x_xx_x_x__x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x_x_xxxx___xx_ = _xx__x__x_x_x_xx_x_x__x.State == CheckBoxState.On;
            };

            __x___xxx____x_xxx_xxx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xx_xxxxx___x_xx_x_x__ ? CheckBoxState.On : CheckBoxState.Off;
            __x___xxx____x_xxx_xxx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xx_xxxxx___x_xx_x_x__ = __x___xxx____x_xxx_xxx.State == CheckBoxState.On;
            };

            _x___xxx_x___x__x_x_xx_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx__xxxxx__xxx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x___xxx_x___x__x_x_xx_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx__xxxxx__xxx_ = _x___xxx_x___x__x_x_xx_x.State == CheckBoxState.On;
            };

            // Toggling this flag also enables or disables `_x__xxx___x_xx___x__xx`. That control's
            // own flag is kept as is, but it can only be edited while this parent flag is on.
            _x___x_xx_xxxxx___xx___x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xxx_xxxxx_xx__ ? CheckBoxState.On : CheckBoxState.Off;
            _x___x_xx_xxxxx___xx___x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xxx_xxxxx_xx__ = _x___x_xx_xxxxx___xx___x.State == CheckBoxState.On;
                _x__xxx___x_xx___x__xx.Sensitive = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xxx_xxxxx_xx__;
            };

            _x__xxx___x_xx___x__xx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_x_xxxx___xx_x_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            // Repeats the parent dependency at setup, so the child starts disabled when the parent
            // flag is stored as off.
            _x__xxx___x_xx___x__xx.Sensitive = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xxx_xxxxx_xx__;
            _x__xxx___x_xx___x__xx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_x_xxxx___xx_x_xxxx = _x__xxx___x_xx___x__xx.State == CheckBoxState.On;
            };

            _x_x___xx__x_xx__xxxx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_xx____xx_xxx_x__x_x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x___xx__x_xx__xxxx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_xx____xx_xxx_x__x_x = _x_x___xx__x_xx__xxxx.State == CheckBoxState.On;
            };

            _x__x__x_xxx__xx_xxx_x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxxx_x_x_x_x_xxx ? CheckBoxState.On : CheckBoxState.Off;
            _x__x__x_xxx__xx_xxx_x_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxxx_x_x_x_x_xxx = _x__x__x_xxx__xx_xxx_x_.State == CheckBoxState.On;
            };

            __x__xxx_x______xx__xxx_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.______xxx___x_x___x_xx ? CheckBoxState.On : CheckBoxState.Off;
            __x__xxx_x______xx__xxx_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.______xxx___x_x___x_xx = __x__xxx_x______xx__xxx_.State == CheckBoxState.On;
            };


            // These bindings exist only when `AppDescription._x_x___xx__x_xxx_____x_` is true.
            // Otherwise the check box keeps its default state and toggling it stores nothing.
            if (AppDescription._x_x___xx__x_xxx_____x_)
            {
                _x___xx___x_x_xx_xx_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_x_x_x_xxx___x__x_x ? CheckBoxState.On : CheckBoxState.Off;
                _x___xx___x_x_xx_xx_x.Toggled += delegate
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_x_x_x_xxx___x__x_x = _x___xx___x_x_xx_xx_x.State == CheckBoxState.On;
                };
            }

            _x____________x_x_xx___x.State =
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_______xx_x__xx_x__ ? CheckBoxState.On : CheckBoxState.Off;
            _x____________x_x_xx___x.Toggled += delegate
            {
                // Store the flag first, then run `__xxx__xxxx_x_xxxx_x__x_` through the `?.`
                // chain, so the refresh reads the new value. When `__x__x_xxx__xx__x_xxxx__` is
                // null the refresh is skipped, but the dependent check box is still enabled or
                // disabled.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_______xx_x__xx_x__ = _x____________x_x_xx___x.State == CheckBoxState.On;
                _xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__?.___xx__xxx___x__x_xxxxx_.__xxx__xxxx_x_xxxx_x__x_();
                _x______xx____xxx_x____.Sensitive = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_______xx_x__xx_x__;
            };

            // The child flag is only editable while the parent flag above is on. Its own toggle
            // runs the same `?.` refresh as the parent's.
            _x______xx____xxx_x____.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x__xx__x___x__xxx___ ? CheckBoxState.On : CheckBoxState.Off;
            _x______xx____xxx_x____.Sensitive = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_______xx_x__xx_x__;
            _x______xx____xxx_x____.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x__xx__x___x__xxx___ = _x______xx____xxx_x____.State == CheckBoxState.On;
                _xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__?.___xx__xxx___x__x_xxxxx_.__xxx__xxxx_x_xxxx_x__x_();
            };

            ___x_x_x__xx_x_xxx__x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xx__xxxx___x_x___ ? CheckBoxState.On : CheckBoxState.Off;
            ___x_x_x__xx_x_xxx__x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xx__xxxx___x_x___ = ___x_x_x__xx_x_xxx__x.State == CheckBoxState.On;
            };

            __x_xx____x____xx_xx_x_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_____x__x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            __x_xx____x____xx_xx_x_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_____x__x_x_ = __x_xx____x____xx_xx_x_x.State == CheckBoxState.On;
            };

            ___xxxxxx_x_xxx_xxxxxx_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x___x_x_x__xx_xxx ? CheckBoxState.On : CheckBoxState.Off;
            ___xxxxxx_x_xxx_xxxxxx_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x___x_x_x__xx_xxx = ___xxxxxx_x_xxx_xxxxxx_.State == CheckBoxState.On;
            };

            __xxxxx_xx_x__x_____xxx_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x___xxxx___xxx___x__x ? CheckBoxState.On : CheckBoxState.Off;
            __xxxxx_xx_x__x_____xxx_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x___xxxx___xxx___x__x = __xxxxx_xx_x__x_____xxx_.State == CheckBoxState.On;
            };

            _x_xxx_____xx_xxxxxx_x_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_x______x__x_xxx_ ? CheckBoxState.On : CheckBoxState.Off;
            // This toggle does not copy `State` into the stored `_x_xx_x______x__x_xxx_`; that
            // field is read only for the initial state. Instead each toggle hands a new
            // `_xx_xx___x_xxxxx_xx__x__` carrying
            // `__x_x__x_xxxxx__x__xx_.___x____x_x_xxxx_xxx_x_x` to the `__xxxx__xxxx_x__xxx_`
            // instance that `AppController` returns.
            _x_xxx_____xx_xxxxxx_x_x.Toggled += delegate
            {
                AppController.__xx_x__xx__xxxx_xx_xxx_<WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xxxx__xxxx_x__xxx_>().__xx___x__x_x____x_xx_x_(new _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_.___x____x_x_xxxx_xxx_x_x));
            };

            _x_xx_x_xx_____xxx_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx_x_x_xxxx_x_xxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_xx_x_xx_____xxx_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx_x_x_xxxx_x_xxxxx_ = _x_xx_x_xx_____xxx_x.State == CheckBoxState.On;
                // After the flag is stored, every item from `__x_x___x_xxx___xx_xxxx_()` gets
                // `____xx__x_x__x___xxxx_x(false)`, so items that already exist pick up the
                // change.
                foreach (var item in _xx_x___xxx__x_x_x_xx_x_.__x_x___x_xxx___xx_xxxx_())
                    item.____xx__x_x__x___xxxx_x(false);
            };

            // Bound only on Windows. On other platforms the check box keeps its default state and
            // its toggles are not stored.
            if (AppDescription.IsWindows)
            {
                _x__xx_x__xx_xxx__xx_x_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____x_xxx_x__x_x_x_x__ ? CheckBoxState.On : CheckBoxState.Off;
                _x__xx_x__xx_xxx__xx_x_x.Toggled += delegate
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____x_xxx_x__x_x_x_x__ = _x__xx_x__xx_xxx__xx_x_x.State == CheckBoxState.On;
                };
            }

            _______x__x_xx______.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__xxxxx___xx__xxx_ ? CheckBoxState.On : CheckBoxState.Off;
            _______x__x_xx______.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__xxxxx___xx__xxx_ = _______x__x_xx______.State == CheckBoxState.On;
            };


            _xxx__xx____xxx_xx_x____.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x___xx_xxxx__xxx_x_x___ ? CheckBoxState.On : CheckBoxState.Off;
            _xxx__xx____xxx_xx_x____.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x___xx_xxxx__xxx_x_x___ = _xxx__xx____xxx_xx_x____.State == CheckBoxState.On;
            };

            __xx_xxxx___x_x____xxx__.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxxx___xxxx_x_x_x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            __xx_xxxx___x_x____xxx__.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxxx___xxxx_x_x_x_xx_ = __xx_xxxx___x_x____xxx__.State == CheckBoxState.On;
            };

            _xx_x_xxxxx__xx_x_____x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x____x___xxxx_xx___ ? CheckBoxState.On : CheckBoxState.Off;
            _xx_x_xxxxx__xx_x_____x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x____x___xxxx_xx___ = _xx_x_xxxxx__xx_x_____x.State == CheckBoxState.On;
            };

            _x_xxx_xx___x__x___xx__x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xxxx_x___xx_xx_xxxx ? CheckBoxState.On : CheckBoxState.Off;

            _xxx_x__xx____xx__xx_xx.Text = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__xxx_xx____x_xx_xx_x;

            // When the stored flag is off, the three related controls start fully transparent
            // (Opacity 0) instead of being removed from the window.
            if (!_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xxxx_x___xx_xx_xxxx)
            {
                _xx___x___xx__x____x__x.Opacity = 0;
                _xxx_x__xx____xx__xx_xx.Opacity = 0;
                _x__xx_xxx_x_x___x_xx___.Opacity = 0;
            }

            _x_xxx_xx___x__x___xx__x.Toggled += delegate
            {
                // Stores the flag and sets the three controls' opacity to 1 or 0 from it. Then it
                // reruns `_x_xxxxx__xx_xxxxxx__x_x` so anything derived from the flag is updated.
                var enabled = _x_xxx_xx___x__x___xx__x.State == CheckBoxState.On;
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xxxx_x___xx_xx_xxxx = enabled;
                _xx___x___xx__x____x__x.Opacity = enabled ? 1 : 0;
                _xxx_x__xx____xx__xx_xx.Opacity = enabled ? 1 : 0;
                _x__xx_xxx_x_x___x_xx___.Opacity = enabled ? 1 : 0;
                _x_xxxxx__xx_xxxxxx__x_x();
            };

            _xxx_x__xx____xx__xx_xx.Changed += delegate
            {
                // Only text accepted by `_x_x____x_x_x____xxx_x` is stored. Rejected text stays in
                // the entry, while the stored field keeps the last accepted value.
                // `_x_xxxxx__xx_xxxxxx__x_x` runs on every edit, whether the text was accepted or
                // not.
                if (WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._x_x____x_x_x____xxx_x(_xxx_x__xx____xx__xx_xx.Text))
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__xxx_xx____x_xx_xx_x = _xxx_x__xx____xx__xx_xx.Text;
                _x_xxxxx__xx_xxxxxx__x_x();
            };

            // Runs once at setup, so anything it derives matches the initial flag and text before
            // the user edits them.
            _x_xxxxx__xx_xxxxxx__x_x();

            __xx_x_xx_x_x_xxxxx__xx_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx__x_x_x_x__x_x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            __xx_x_xx_x_x_xxxxx__xx_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx__x_x_x_x__x_x_xx_ = __xx_x_xx_x_x_xxxxx__xx_.State == CheckBoxState.On;

                // After storing the flag, `___x__x___xx__xx___xxx__` is called. The toggle at
                // `_xxxxx_xxx_x___x__xx__x` below does the same.
                ___x__x___xx__xx___xxx__();
            };

            // Caches the two stored flags in fields of this class as they were at setup time.
            // Later edits through the combo below change only the stored fields, not these cached
            // copies.
            _x___x__x_x_x_xxxx_xx___ = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x__xxx_x_x___xxx_xx;
            __x_x_x___xx_x___xxxx___ = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxxxx_xxxxxxx_x___x_x_;

            // The combo `_xx__x__x_x___x__x_xx` has two layouts, depending on
            // `WindowManager._x_x__x____x__xx_x_x__x_()`. When that returns false, the combo holds
            // two entries and covers only `__xxxxx_xxxxxxx_x___x_x_`.
            if (!_x_xxx____x___x__x_____x.WindowManager._x_x__x____x__xx_x_x__x_())
            {
                // Two-entry layout: index 0 stores false and index 1 stores true.
                _xx__x__x_x___x__x_xx.SelectedIndex = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxxxx_xxxxxxx_x___x_x_ ? 1 : 0;
                _xx__x__x_x___x__x_xx.SelectionChanged += delegate
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxxxx_xxxxxxx_x___x_x_ = _xx__x__x_x___x__x_xx.SelectedIndex == 1;
                };
            }
            else
            {
                // Three-entry layout. Index 0 means `___x__xxx_x_x___xxx_xx` is set, and it wins
                // over the other flag at setup. With that flag false, the other flag picks index 2
                // when true and index 1 when false. For example, stored (false, true) shows index
                // 2.
                if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x__xxx_x_x___xxx_xx)
                    _xx__x__x_x___x__x_xx.SelectedIndex = 0;
                else _xx__x__x_x___x__x_xx.SelectedIndex = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxxxx_xxxxxxx_x___x_x_ ? 2 : 1;

                _xx__x__x_x___x__x_xx.SelectionChanged += delegate
                {
                    // Selecting index 0 sets only the first flag and leaves
                    // `__xxxxx_xxxxxxx_x___x_x_` as it was. Index 1 stores (false, false) and
                    // index 2 stores (false, true).
                    if (_xx__x__x_x___x__x_xx.SelectedIndex == 0)
                        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x__xxx_x_x___xxx_xx = true;
                    else
                    {
                        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x__xxx_x_x___xxx_xx = false;
                        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxxxx_xxxxxxx_x___x_x_ = _xx__x__x_x___x__x_xx.SelectedIndex == 2;
                    }
                };
            }

            // Caches the setup-time value in `_____x___xx__xxxxx_x__`; the check box below edits
            // only the stored field.
            _____x___xx__xxxxx_x__ = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xxxx__xxxx__xxxxx_;
            __x__xx_x__xxxxx____xxx_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xxxx__xxxx__xxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            __x__xx_x__xxxxx____xxx_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xxxx__xxxx__xxxxx_ = __x__xx_x__xxxxx____xxx_.State == CheckBoxState.On;
            };

            _x__x_____x_x_xxx_x_xx__.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____xx__x___xxxx__x__x ? CheckBoxState.On : CheckBoxState.Off;
            _x__x_____x_x_xxx_x_xx__.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____xx__x___xxxx__x__x = _x__x_____x_x_xxx_x_xx__.State == CheckBoxState.On;
                // Several toggles below also call `___xx_xx____xxx_________()` after storing. The
                // flag is written first, so that call sees the new value.
                ___xx_xx____xxx_________();
            };

            _xxxxx_xxx_x___x__xx__x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_____xx__xx_x___ ? CheckBoxState.On : CheckBoxState.Off;
            _xxxxx_xxx_x___x__xx__x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_____xx__xx_x___ = _xxxxx_xxx_x___x__xx__x.State == CheckBoxState.On;
                ___x__x___xx__xx___xxx__();
            };

            __x_____xxxxxx_xx_xx_xxx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_x_x_xxx_xxx__xxx___ ? CheckBoxState.On : CheckBoxState.Off;
            __x_____xxxxxx_xx_xx_xxx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_x_x_xxx_xxx__xxx___ = __x_____xxxxxx_xx_xx_xxx.State == CheckBoxState.On;
            };

            __x_x_xx__xxx___xxxx__x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._____x_x__x____x__x_x_x ? CheckBoxState.On : CheckBoxState.Off;
            __x_x_xx__xxx___xxxx__x_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._____x_x__x____x__x_x_x = __x_x_xx__xxx___xxxx__x_.State == CheckBoxState.On;
                ___xx_xx____xxx_________();
            };

            __xx____x_xx__xx_xx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xxx__x___x_x__x____ ? CheckBoxState.On : CheckBoxState.Off;
            __xx____x_xx__xx_xx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xxx__x___x_x__x____ = __xx____x_xx__xx_xx.State == CheckBoxState.On;
                ___xx_xx____xxx_________();
            };

            _xxx____xxxxx__xx_x__x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____x_x_xxx__x__xx_xxx_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxx____xxxxx__xx_x__x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____x_x_xxx__x__xx_xxx_ = _xxx____xxxxx__xx_x__x.State == CheckBoxState.On;
                ___xx_xx____xxx_________();
            };

            ___x____xx____xxxxx_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_x____xxx___x___x_ ? CheckBoxState.On : CheckBoxState.Off;
            ___x____xx____xxxxx_x.Toggled += delegate
            {
                // Stores the flag, then calls `_xxxx_xxxx_x__xx___xx_(true)` on the
                // `___xx__xxx___x__x_xxxxx_` of every item that
                // `_x__x_xx_x__xxxx_x_xx__x(Guid.Empty)` returns, so existing items apply it at
                // once.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_x____xxx___x___x_ = ___x____xx____xxxxx_x.State == CheckBoxState.On;
                foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                    vehicle.___xx__xxx___x__x_xxxxx_._xxxx_xxxx_x__xx___xx_(true);
            };

            // Enum and index are linked by their integer value. Combo entry n corresponds to the
            // `TraceColorTarget` value whose integer is n, so the order of the combo entries must
            // follow the enum's values.
            _xx_xx___xx_x_x__xx_x__.SelectedIndex = (int) _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x___xxxxxxx__xx____;
            _xx_xx___xx_x_x__xx_x__.SelectionChanged += delegate
            {
                // After storing, each item from `_x__x_xx_x__xxxx_x_xx__x(Guid.Empty)` reruns
                // `__x____xx_xx_x____x__()` on its `___xx__xxx___x__x_xxxxx_`.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x___xxxxxxx__xx____ = (TraceColorTarget)_xx_xx___xx_x_x__xx_x__.SelectedIndex;
                foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                    vehicle.___xx__xxx___x__x_xxxxx_.__x____xx_xx_x____x__();
            };
            // Same index-to-enum link as above, here with `PanelPosition`. Nothing beyond the
            // stored field is refreshed on change.
            ____xxxx__x_xxxx___.SelectedIndex = (int) _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x_x_x____xx_____x;
            ____xxxx__x_xxxx___.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x_x_x____xx_____x = (PanelPosition)____xxxx__x_xxxx___.SelectedIndex;
            };

            // The stored value is the item's display string. It is written back from
            // `SelectedText`, so it must equal one of the combo's texts to be shown at setup.
            _xxxx__x_______x__xx_x.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_xx_x__x_x__;
            _xxxx__x_______x__xx_x.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_xx_x__x_x__ = _xxxx__x_______x__xx_x.SelectedText;
            };

            // The stored bool picks one of two localized texts from `GetText`. The handler stores
            // true only when the selected text equals the text it looks up, and stores false for
            // any other entry.
            _x___x_x____xxx.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x___x_xx_xxx_xx___ ? _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("ÖðÁËÁÒ\u0092\u0093¸´¾º\u0094\u0088\u009A\u0098fy?T~HIGX#95", "¦qÈ±×/Õ\u0019"), 0, false) : _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("", "#)\u0095ÞØýjeÒ"), 0, false);
            _x___x_x____xxx.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x___x_xx_xxx_xx___ = _x___x_x____xxx.SelectedText == _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("", "\u0093\u000FHpÖò"), 0, false);
            };

            ____x__xx_xxx___xx_xx__.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_xx___x_xx__x_xx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            ____x__xx_xxx___xx_xx__.Toggled += delegate
            {
                // Acts only when the new state differs from the stored flag. It does not write the
                // flag here; it hands a new `_xx_xx___x_xxxxx_xx__x__` with
                // `_x____xx_x_x____x_xxxx__` to the `_x_____x_x___xx_x_x__x_x` instance from
                // `AppController`.
                if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_xx___x_xx__x_xx_xx_ != (____x__xx_xxx___xx_xx__.State == CheckBoxState.On))
                    AppController.__xx_x__xx__xxxx_xx_xxx_<WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__._x_____x_x___xx_x_x__x_x>().__xx___x__x_x____x_xx_x_(new _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_._x____xx_x_x____x_xxxx__));
            };

            _xxx___x__xxxx_x_x___x_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xx_xx_____x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxx___x__xxxx_x_x___x_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_xx_xx_____x_x_ = _xxx___x__xxxx_x_x___x_x.State == CheckBoxState.On;
                ___xx_xx____xxx_________();
            };

            if (AppDescription.IsWindows)
            {
                // Inverted mapping: the check box shows On when `__x__x_xxxxxx___x_xx_x_` is
                // false, and checking it stores false. The binding exists only on Windows.
                _xxxx___xx_xxx_xxx_x_x.State = !_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x_xxxxxx___x_xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
                _xxxx___xx_xxx_xxx_x_x.Toggled += delegate
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x_xxxxxx___x_xx_x_ =
                        _xxxx___xx_xxx_xxx_x_x.State != CheckBoxState.On;
                    ___xx_xx____xxx_________();
                };
            }

            // Same index-to-enum link as above, with `ResolutionMode`.
            _xxx_x_xxxxxxxx__x_xx_x.SelectedIndex = (int) _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xxx_x__xxx_____xx;
            _xxx_x_xxxxxxxx__x_xx_x.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xxx_x__xxx_____xx =
                    (ResolutionMode) _xxx_x_xxxxxxxx__x_xx_x.SelectedIndex;
            };

            // This combo and the next one both map their index to `CutMessagesMode`, but each
            // writes a different stored field. Both call `___xx_xx____xxx_________()` after
            // storing.
            _x__xx_x____xxxxx_x_____.SelectedIndex = (int) _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx__xxx_x__x_xxxx_xxx;
            _x__xx_x____xxxxx_x_____.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx__xxx_x__x_xxxx_xxx =
                    (CutMessagesMode) _x__xx_x____xxxxx_x_____.SelectedIndex;
                ___xx_xx____xxx_________();
            };

            _____xxxx____xx_xx_x_xx_.SelectedIndex = (int) _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____xx____x__x_x_x___x_x;
            _____xxxx____xx_xx_x_xx_.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____xx____x__x_x_x___x_x =
                    (CutMessagesMode) _____xxxx____xx_xx_x_xx_.SelectedIndex;
                ___xx_xx____xxx_________();
            };

            // Maps the stored `VehicleType` to one of three combo items. Any other value leaves
            // the combo's selection as it was.
            switch (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_x_xxxx___xx_x___x_)
            {
                case VehicleType.Kdev_VD: ____x_x__x_x_xxx__x_x__x.SelectedItem = _xxx_xx_x_x___x_x__x; break;
                case VehicleType.KDev_3x6: ____x_x__x_x_xxx__x_x__x.SelectedItem = _x_x__x_x__xx__xxx_x____; break;
                case VehicleType.FalconLion: ____x_x__x_x_xxx__x_x__x.SelectedItem = ___xx__x__xx__x__xx_xx_; break;
            }

            ____x_x__x_x_xxx__x_x__x.SelectionChanged += delegate
            {
                // Compares the selected item with each of the three items through `Equals`. When
                // none matches, the stored type is not changed.
                if (____x_x__x_x_xxx__x_x__x.SelectedItem.Equals(___xx__x__xx__x__xx_xx_))
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_x_xxxx___xx_x___x_ = VehicleType.FalconLion;

                else if (____x_x__x_x_xxx__x_x__x.SelectedItem.Equals(_x_x__x_x__xx__xxx_x____))
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_x_xxxx___xx_x___x_ = VehicleType.KDev_3x6;

                else if (____x_x__x_x_xxx__x_x__x.SelectedItem.Equals(_xxx_xx_x_x___x_x__x))
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_x_xxxx___xx_x___x_ = VehicleType.Kdev_VD;
            };

            // The stored bool picks between `_xxx_xxxxxx__x_xx__xxxx` (true) and
            // `______x_x___x_x___x____x` (false). The handler stores true only when the first of
            // these is selected.
            _x__xxx__x___xxx_____xxx.SelectedItem =
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x___xxxx_x__x_x_x____x
                    ? _xxx_xxxxxx__x_xx__xxxx
                    : ______x_x___x_x___x____x;
            _x__xxx__x___xxx_____xxx.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x___xxxx_x__x_x_x____x =
                    _x__xxx__x___xxx_____xxx.SelectedItem.Equals(_xxx_xxxxxx__x_xx__xxxx);
            };

            {
                // Three localized texts encode two stored flags: off is (false, any), partial is
                // (true, false) and full is (true, true). The texts are looked up once, so the
                // handler compares against the same strings that were placed in the combo.
                var offText = _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("", "¾Á&%áÜP"), 0, false);
                var partialText = _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("", "êNãvÁ\u001B\""), 0, false);
                
                var fullText = _x___x_xx____xxx_x_xxx__.GetText(
                    _xx________x_xxxx__x_x_x(
                        "\u00173\0\u0004\0\u0011SÔù÷ÿÅÕËÛß¦¹ÿ\u0097±\u008A\u0094²\u0089foDh{GYQH",
                        "ï\u007F6\u00AD´Ò\u0085"), 0, false);
                // The first flag decides off on its own. A stored (false, true) therefore shows as
                // off, and the second flag matters only when the first is true.
                if (!_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_xxx_xx_xx_x_x__xx_)
                    __x__x_xx_x___x_x_____x.SelectedItem = offText;
                else if (!_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__x__x________x__x_x)
                    __x__x_xx_x___x_x_____x.SelectedItem = partialText;
                else
                    __x__x_xx_x___x_x_____x.SelectedItem = fullText;
                
                __x__x_xx_x___x_x_____x.SelectionChanged += delegate
                {
                    // Matches the selected text against the three texts and writes both flags
                    // together. Selecting off clears the second flag as well, and any text that
                    // matches none of the three changes nothing.
                    var selectedText = __x__x_xx_x___x_x_____x.SelectedItem.ToString();
                    if (selectedText == partialText)
                    {
                        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_xxx_xx_xx_x_x__xx_ = true;
                        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__x__x________x__x_x = false;
                    }
                    else if (selectedText == fullText)
                    {
                        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_xxx_xx_xx_x_x__xx_ = true;
                        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__x__x________x__x_x = true;
                    }
                    else if (selectedText == offText)
                    {
                        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_xxx_xx_xx_x_x__xx_ = false;
                        _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__x__x________x__x_x = false;
                    }
                };
            }

            // When the stored text is not one of the combo's items, it is replaced by
            // `OpusApplication.OPUS_APPLICATION_RESTRICTED_LOWDELAY.ToString()` before selecting.
            // That way the stored value and the selection agree from the start.
            if (!_xxxxxxx_x______x___x___.Items.Contains(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_xx__xx_xx__xx___x__))
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_xx__xx_xx__xx___x__ = OpusApplication.OPUS_APPLICATION_RESTRICTED_LOWDELAY.ToString();

            _xxxxxxx_x______x___x___.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_xx__xx_xx__xx___x__;
            _xxxxxxx_x______x___x___.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_xx__xx_xx__xx___x__ = _xxxxxxx_x______x___x___.SelectedItem.ToString();
            };

            // This check box may be null, and it is bound only when present. Otherwise its stored
            // flag is not editable here.
            if (_xxxxxx__x__xxxxx__x_ != null)
            {
                _xxxxxx__x__xxxxx__x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x____xxx__xxx_x_x_x__ ? CheckBoxState.On : CheckBoxState.Off;
                _xxxxxx__x__xxxxx__x_.Toggled += delegate
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x____xxx__xxx_x_x_x__ = _xxxxxx__x__xxxxx__x_.State == CheckBoxState.On;
                };
            }

            // Caches the setup-time value in `__x____xxxx__xx__x___xx`; the toggle below updates
            // only the stored field.
            __x____xxxx__xx__x___xx = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__xx__xxxx_xx__x__x__;

            _x__x_xx__xx__x__xxx___.State =
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__xx__xxxx_xx__x__x__
                    ? CheckBoxState.On
                    : CheckBoxState.Off;
            _x__x_xx__xx__x__xxx___.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__xx__xxxx_xx__x__x__ = _x__x_xx__xx__x__xxx___.State == CheckBoxState.On;

                // Stores the flag, then passes the new value to
                // `WindowManager.__x_xx__xx___xx__x___x_` so the change takes effect now rather
                // than being left for a later read.
                _x_xxx____x___x__x_____x.WindowManager.__x_xx__xx___xx__x___x_(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__xx__xxxx_xx__x__x__);
            };

            // Caches the setup-time value in `_xx_xxx___x__x_xxx_xxxx_`, like the other cached
            // fields.
            _xx_xxx___x__x_xxx_xxxx_ = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__x_x_xxx__xxxxx___x;

            __xx_x_x_______xx_xxxxxx.State =
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__x_x_xxx__xxxxx___x
                    ? CheckBoxState.On
                    : CheckBoxState.Off;
            __xx_x_x_______xx_xxxxxx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__x_x_xxx__xxxxx___x = __xx_x_x_______xx_xxxxxx.State == CheckBoxState.On;
            };

            __x_xxxx_xx__xx_x___x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxxxx__xxx_xx__xxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            __x_xxxx_xx__xx_x___x_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxxxx__xxx_xx__xxxxx_ = __x_xxxx_xx__xx_x___x_.State == CheckBoxState.On;
                // Store first, then run `_x____xxx_______x___x_x()` and after it
                // `___xx_xx____xxx_________()`, so both helpers read the new value.
                _x____xxx_______x___x_x();
                ___xx_xx____xxx_________();
            };

            ___x__x__x___x_xx_____x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x_x_xxx_xxx_xx ? CheckBoxState.On : CheckBoxState.Off;
            ___x__x__x___x_xx_____x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x_x_xxx_xxx_xx = ___x__x__x___x_xx_____x.State == CheckBoxState.On;
                ___xx_xx____xxx_________();
            };

            // Caches the setup-time value in `______xxxxx__xxxxxxxx`.
            ______xxxxx__xxxxxxxx = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x__xxx_x_xxxx________;

            // The combo index is the stored value's position in `_x_x__x_xx_xx_xxxxx_x_xx`. When
            // the stored value is absent, `IndexOf` returns -1 and that is what the combo
            // receives. For a list [a, b, c] with b stored, index 1 is selected.
            _____x_xx___x_xx_xxxx_.SelectedIndex =
                _x___x_xx____xxx_x_xxx__._x_x__x_xx_xx_xxxxx_x_xx.IndexOf(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x__xxx_x_xxxx________);

            _____x_xx___x_xx_xxxx_.SelectionChanged += delegate
            {
                // Looks the stored value up by index in the same list, so the combo's entries must
                // be in the list's order.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x__xxx_x_xxxx________ =
                    _x___x_xx____xxx_x_xxx__._x_x__x_xx_xx_xxxxx_x_xx[_____x_xx___x_xx_xxxx_.SelectedIndex];
            };

            // Same pattern as the one above, using the list
            // `Ixlerio.____xxxxxxxx__xxx_xx_._x__xx_xxxx_x____x___x__`. Index and value are linked
            // by position, and a stored value that is missing from the list gives index -1.
            __xxx_x_x_x_x_x______x = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xx__xxxxx_xxxxx_x_xx;
            
            __xxx_x_xxx_x_x__x_x_x_x.SelectedIndex = Ixlerio.____xxxxxxxx__xxx_xx_._x__xx_xxxx_x____x___x__.IndexOf(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xx__xxxxx_xxxxx_x_xx);

            __xxx_x_xxx_x_x__x_x_x_x.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xx__xxxxx_xxxxx_x_xx = Ixlerio.____xxxxxxxx__xxx_xx_._x__xx_xxxx_x____x___x__[__xxx_x_xxx_x_x__x_x_x_x.SelectedIndex];
            };

            // Shows the text returned by `_xx__x_xxxxxx___xx_xxx_x()`. It is set once here and is
            // not updated by this method.
            __xxxx__xxx_x__x__xx____.Text = _x_xxx____x___x__x_____x._xx__x_xxxxxx___xx_xxx_x();
            __xx_____x_x_x_xxxxx_xx.Clicked += delegate
            {
                // Asks for confirmation with two button texts and continues only when the returned
                // button text equals the localized text on the right. Any other answer, including
                // closing the dialog, does nothing.
                if (_x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(_x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("", "\u009E+>2\nó"), 0, false),
                        _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("", "2À{ÉP\u0094+\u008FÍÀ"), 1, false),
                        new string[]
                        {
                            _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("", "otH¨ô"), 0, false),
                            _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("OaoVF^\u0019q\u000E", "ÅÁÜ¨²²ô\u00AD¥ÓíC"), 0, false), 
                        }) == _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("äØÀÏ\u00AD§þ\u0098\u0095", "\u009EíWÂKù\u0085w´"), 0, false))
                {
                    // After confirmation, a folder is chosen. A cancelled folder dialog returns
                    // without calling anything, so `___x___xxx__x______xx__x` runs only with a
                    // folder the user selected, passing `false` as its second argument.
                    var folderDialog = new SelectFolderDialog(_x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("", "BªM¤ KäK\u0090\u009F"), 0, false));
                    if (!folderDialog.Run(_xx_x___xxx__x_x_x_xx_x_.Current))
                        return;
                    _x_xxx____x___x__x_____x.___x___xxx__x______xx__x(folderDialog.Folder, false);
                }
            };

            // Caches the setup-time stored path in `_xx_x___x__x_x_x_xxxx_`.
            _xx_x___x__x_x_x_xxxx_ = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xxxx___x_x__x_x_xxxx;

            // The label starts from `ShortRootFolder`. Choosing a folder later replaces it with
            // the full combined path.
            ___x_xx__x__xx__x__xxx.Text = _x_xxx____x___x__x_____x.__xxx__xx__xxx_xx__x.ShortRootFolder;
            _xx__xx_x_xx____xx_____x.Clicked += delegate
            {
                var folderDialog = new SelectFolderDialog(_x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("^HICYZj\u001B <\u0006\u0002\u001C\u0010\u0012àïâ¶ÌÃÁÑØ¶\u008B¢¶·\u008B\u009Fµ\u0095nmueZLM_U&\u001C&\"1\u0001", "\\\u00A0PÌ\u008D"), 0, false));
                if (!folderDialog.Run(_xx_x___xxx__x_x_x_xx_x_.Current))
                    return;
                // Appends a fixed subfolder name, built by `_xx________x_xxxx__x_x_x`, to the
                // chosen folder. The result is shown in the label and stored as the path.
                var folderPath = Path.Combine(folderDialog.Folder, _xx________x_xxxx__x_x_x("®nzd\u007FsC", "Q\u000Ep*Cð\u0004"));
                ___x_xx__x__xx__x__xxx.Text = folderPath;
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xxxx___x_x__x_x_xxxx = folderPath;
            };

            // A null stored path is shown as On, so On means no custom path is set.
            ___xx_xx_______x_x_xxx__.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xxxx___x_x__x_x_xxxx == null ? CheckBoxState.On : CheckBoxState.Off;
                       
            // Runs once after the initial state is set, and again after every toggle below, so
            // whatever it derives follows the check box.
            ___xxxxxx_____xxx___x_x_();

            ___xx_xx_______x_x_xxx__.Toggled += delegate
            {
                // Turning On with a custom path present clears the path to null. Turning Off asks
                // for confirmation, and when the answer matches the text on the right, the check
                // box is forced back to On. The stored path itself is set only by the folder
                // button above.
                if (___xx_xx_______x_x_xxx__.State == CheckBoxState.On && _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xxxx___x_x__x_x_xxxx != null)
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xxxx___x_x__x_x_xxxx = null;
                else if (___xx_xx_______x_x_xxx__.State == CheckBoxState.Off && _x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(_x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("8êëý÷ø\u0088ýÆÞ¤¬¢²°\u0086\u0089\u0080ÔAaqyy@{\\H*!!1\u0019\r\u0019\u0017\u001AôèüìËÂØßÑÑ¡", ""), 0, false),
                        _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("\u000C&71\u000B\u000C\\)òâèðîÆÄÒÝÌè\u008E¼º\u008C\u008E\u0095\u00A0\u0091tf}uEmYE[&8<(\u0018?\u000E\u0004\u0013íåõ", "¯û| ä"), 1, false),
                        new string[]
                        {
                            _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("HdlkIC\u001Ax#'322", "l1%GÄ\r»\u00ADW"), 0, false),
                            _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("", ""), 0, false),
                        }) == _x___x_xx____xxx_x_xxx__.GetText(_xx________x_xxxx__x_x_x("KecjJB\u001Dy &,31", ""), 0, false))
                    ___xx_xx_______x_x_xxx__.State = CheckBoxState.On;
                
                // Runs after either branch, and also when neither branch applied.
                ___xxxxxx_____xxx___x_x_();
                
            };


            __xxx___x_xxxx___xx.State =
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx_x____x__x__xx_x_x_
                    ? CheckBoxState.On
                    : CheckBoxState.Off;
            __xxx___x_xxxx___xx.Toggled += delegate
            {
                // Each of the following bindings stores its value and then calls
                // `_x___x__x_x_xxx_xx_xx__x()` on `_xxx___xxxx__xx_x_x_xx_x`. These two toggles
                // also run `_____x____x__xx__xx_xx__()` first.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx_x____x__x__xx_x_x_ = __xxx___x_xxxx___xx.State == CheckBoxState.On;
                _____x____x__xx__xx_xx__();
                _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._x___x__x_x_xxx_xx_xx__x();
            };

            _x____xxx_xx_xx_x_x_xxx_.State =
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____x___xxx__x___x__xx
                    ? CheckBoxState.On
                    : CheckBoxState.Off;
            _x____xxx_xx_xx_x_x_xxx_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____x___xxx__x___x__xx = _x____xxx_xx_xx_x_x_xxx_.State == CheckBoxState.On;
                _____x____x__xx__xx_xx__();
                _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._x___x__x_x_xxx_xx_xx__x();
            };

            ____x_xx_x_xxxxx_xxx_x_.Text = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x_x___x__xxxxxxxx__;
            ____x_xx_x_xxxxx_xxx_x_.Changed += delegate
            {
                // Every edit is stored as typed, with no validation, and then triggers the same
                // `_x___x__x_x_xxx_xx_xx__x()` call, once per change event.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x_x___x__xxxxxxxx__ = ____x_xx_x_xxxxx_xxx_x_.Text;
                _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._x___x__x_x_xxx_xx_xx__x();
            };

            _xx___x__x_x____xxxx_x_x.Text = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx____xx_xxx_x_x______;
            _xx___x__x_x____xxxx_x_x.Changed += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx____xx_xxx_x_x______ = _xx___x__x_x____xxxx_x_x.Text;
                _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._x___x__x_x_xxx_xx_xx__x();
            };

            _x___xx___x__xxx_xx_xx_x.Text = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x_x__xx____xx_x__x_;
            _x___xx___x__xxx_xx_xx_x.Changed += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x_x__xx____xx_x__x_ = _x___xx___x__xxx_xx_xx_x.Text;
                _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._x___x__x_x_xxx_xx_xx__x();
            };

            // Bound through `Password` instead of `Text`. Each change is stored and followed by
            // the same `_x___x__x_x_xxx_xx_xx__x()` call.
            __xx______xxx___x_x_.Password = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx__xxx____xxxx_x_xx_;
            __xx______xxx___x_x_.Changed += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx__xxx____xxxx_x_xx_ = __xx______xxx___x_x_.Password;
                _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._x___x__x_x_xxx_xx_xx__x();
            };

            // Runs once at setup, after the two check boxes above have their initial states. They
            // run it again on every toggle.
            _____x____x__xx__xx_xx__();

            // Finds the item whose `_xxx___x__xx___x_x_xx` equals the stored key.
            // `SingleOrDefault` throws `InvalidOperationException` when two items carry the same
            // key, and returns null when none does.
            var selectedItem = __xx__x_x__x_xxx_xx____.Items.SingleOrDefault(item => (item as ____x_xxxx_xx____xxx_xx_.__xxxx___x_x_xxx_____x__)._xxx___x__xx___x_x_xx == _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx);

            if (selectedItem == null)
            {
                // With no match, the first item is selected and its key is written back into the
                // stored field, so the stored key and the selection agree. The list must hold at
                // least one item for `Items[0]`.
                selectedItem = __xx__x_x__x_xxx_xx____.Items[0];
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx = ((____x_xxxx_xx____xxx_xx_.__xxxx___x_x_xxx_____x__)selectedItem)._xxx___x__xx___x_x_xx;
            }

            __xx__x_x__x_xxx_xx____.SelectedItem = selectedItem;
            __xx__x_x__x_xxx_xx____.SelectionChanged += delegate
            {
                // Stores the key of the selected item rather than the item itself. The item is
                // cast to `__xxxx___x_x_xxx_____x__`, so every entry must be of that type.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx____xxx___x__xx__xx =
                    ((____x_xxxx_xx____xxx_xx_.__xxxx___x_x_xxx_____x__)__xx__x_x__x_xxx_xx____.SelectedItem)
                    ._xxx___x__xx___x_x_xx;
            };

            // Caches the setup-time value in `____x_xxxx_xxxxx__x__xxx`.
            ____x_xxxx_xxxxx__x__xxx = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.________xx____xx____x_;

            __xxxx_x___x___xx____xx_.State =
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.________xx____xx____x_
                    ? CheckBoxState.On
                    : CheckBoxState.Off;
            
            __xxxx_x___x___xx____xx_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.________xx____xx____x_ = __xxxx_x___x___xx____xx_.State == CheckBoxState.On;
                // Runs `__x____xxxxxx_x_xxx_xxxx()` before the shared `_x___x__x_x_xxx_xx_xx__x()`
                // call. The same helper also runs once at setup, right after the entry below is
                // bound.
                __x____xxxxxx_x_xxx_xxxx();
                _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._x___x__x_x_xxx_xx_xx__x();
            };

            // Caches the setup-time value in `______x__x_xxxxxxxxx___x`.
            ______x__x_xxxxxxxxx___x = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x______xx_xx___x____x_x;

            // Shown text is the stored value passed through `_x___x__xx_x___xx__x__x_`. Edits
            // store the entry's text as typed, without that conversion, and then trigger the
            // shared `_x___x__x_x_xxx_xx_xx__x()` call.
            _xx__x_xx___xxx_xxxx_xxx.Text = _x___x__xx_x___xx__x__x_(_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x______xx_xx___x____x_x);
            _xx__x_xx___xxx_xxxx_xxx.Changed += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x______xx_xx___x____x_x = _xx__x_xx___xxx_xxxx_xxx.Text;
                _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._x___x__x_x_xxx_xx_xx__x();
            };

            __x____xxxxxx_x_xxx_xxxx();

            // The selected item is the stored float formatted with a format string from
            // `_xx________x_xxxx__x_x_x`. It therefore has to match one of the combo's entry texts
            // exactly to be shown.
            ____xx__xx_x__x_x_xx.SelectedItem =
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x___x_xx____x_xxx_xxx.ToString(_xx________x_xxxx__x_x_x("\u000Cmz", "\"Bñå#þx\u008FM"));

            ____xx__xx_x__x_x_xx.SelectionChanged += delegate
            {
                // Parses the selected text with `float.TryParse` under the current culture. Text
                // that does not parse leaves the stored value and every item unchanged, while
                // "1.5" would store 1.5f.
                if (float.TryParse(____xx__xx_x__x_x_xx.SelectedItem.ToString(),
                        out var parsedValue))
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x___x_xx____x_xxx_xxx = parsedValue;

                    // The parsed value is also written straight into
                    // `___xxxxx_xxxxx_xxxx_xxx_._xx_x_xxx__x__xxxxx_xx__` of each item, so
                    // existing items get it without a separate refresh call.
                    foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                        vehicle.___xx__xxx___x__x_xxxxx_.___xxxxx_xxxxx_xxxx_xxx_._xx_x_xxx__x__xxxxx_xx__ = parsedValue;
                }
            };

            _xx__x_x_xx__xx__xx__x_.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x_x_x___x___xxxxx____;

            _xx__x_x_xx__xx__xx__x_.SelectionChanged += delegate
            {
                // The entries are boxed floats, and `(float)` unboxes them. An entry of any other
                // type would make this cast throw `InvalidCastException`. After storing, each item
                // reruns `_____x_xxxx_x_xxxx__x_x_()`.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x_x_x___x___xxxxx____ = (float) _xx__x_x_xx__xx__xx__x_.SelectedItem;

                foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                    vehicle.___xx__xxx___x__x_xxxxx_.___xxxxx_xxxxx_xxxx_xxx_._____x_xxxx_x_xxxx__x_x_();
            };

            _xxxxxxx_xx__x_x__x_x.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx___xx_x_x___x___x_x;

            _xxxxxxx_xx__x_x__x_x.SelectionChanged += delegate
            {
                // Unboxes the entry as `int`, so the entries must be boxed ints. Each item then
                // reruns `______x__x_x__x_____xxx_()` on its `___xx__xxx___x__x_xxxxx_`.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx___xx_x_x___x___x_x = (int) _xxxxxxx_xx__x_x__x_x.SelectedItem;

                foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                    vehicle.___xx__xxx___x__x_xxxxx_.______x__x_x__x_____xxx_();
            };


            _xxx_x__x_____x__x.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx____x__xxx__xx______;
            _xxx_x__x_____x__x.SelectionChanged += delegate
            {
                // Entries are `DrawMode` values cast back directly. After storing,
                // `_x____xxx_______x___x_x()` runs.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx____x__xxx__xx______ = (DrawMode) _xxx_x__x_____x__x.SelectedItem;
                _x____xxx_______x___x_x();
            };

            ___xx___x____xx________.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x____x___xx__xxxx_x_x;
            ___xx___x____xx________.SelectionChanged += delegate
            {
                // Entries are `MapSize` values. After storing, each item from
                // `_x__x_xx_x__xxxx_x_xx__x(Guid.Empty)` calls its own
                // `_xxxx__x_x__x_xx_x_____x()`.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x____x___xx__xxxx_x_x = (MapSize)___xx___x____xx________.SelectedItem;
                foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                    vehicle._xxxx__x_x__x_xx_x_____x();
            };

            _xx______xx_xxx_x_xx_x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x___xx___x______xxx ? CheckBoxState.On : CheckBoxState.Off;
            _xx______xx_xxx_x_xx_x_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x___xx___x______xxx = _xx______xx_xxx_x_xx_x_.State == CheckBoxState.On;
            };

            _xx__x___xxxxx_x_x_xxx__.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx____x__xxx_________xx ? CheckBoxState.On : CheckBoxState.Off;
            _xx__x___xxxxx_x_x_xxx__.Toggled += delegate
            {
                // Stores the flag, then each item reruns `_____x_xxxx_x_xxxx__x_x_()`, the same
                // call the size combo above triggers.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx____x__xxx_________xx = _xx__x___xxxxx_x_x_xxx__.State == CheckBoxState.On;
                foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                    vehicle.___xx__xxx___x__x_xxxxx_.___xxxxx_xxxxx_xxxx_xxx_._____x_xxxx_x_xxxx__x_x_();
            };

            ___x_xx_xxxx_______xxx_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____x_x_____x__xx_xxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            ___x_xx_xxxx_______xxx_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____x_x_____x__xx_xxxxx_ = ___x_xx_xxxx_______xxx_x.State == CheckBoxState.On;
            };

            _____xxx___x_xx_xx_x___x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx__x_xxxx____xxx___ ? CheckBoxState.On : CheckBoxState.Off;
            _____xxx___x_xx_xx_x___x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx__x_xxxx____xxx___ = _____xxx___x_xx_xx_x___x.State == CheckBoxState.On;
            };

            _x_x_x__x_x_x__xx_xx__xx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____xx_xx__xx__x_x_x_xx ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x__x_x_x__xx_xx__xx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.____xx_xx__xx__x_x_x_xx = _x_x_x__x_x_x__xx_xx__xx.State == CheckBoxState.On;
            };

            _x_____xx_xx_xxxxx__x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x_____x____xx_xxx_x ? CheckBoxState.On : CheckBoxState.Off;
            _x_____xx_xx_xxxxx__x_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x__x_____x____xx_xxx_x = _x_____xx_xx_xxxxx__x_.State == CheckBoxState.On;
            };

            // Brings the two check boxes below in line with the stored values. Their `State` is
            // not assigned in this method; `___xxx_x____xx_xx_x__xx_()` is called here and again
            // after each of their toggles.
            ___xxx_x____xx_xx_x__xx_();

            __x__x___x__xxx__xx___x_.Toggled += delegate
            {
                // Stores only while the check box is enabled, so a toggle that happens while it is
                // disabled does not change the stored flag.
                if (__x__x___x__xxx__xx___x_.Sensitive)
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xxxx_xx__xx_xxx = __x__x___x__xxx__xx___x_.State == CheckBoxState.On;
                    ___xxx_x____xx_xx_x__xx_();
                }
            };

            _x_x_x_xxx___xx___x___x.Toggled += delegate
            {
                // Inverted mapping: checking this box stores false in `_xx___xxx_x______x_xx__x`.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___xxx_x______x_xx__x = _x_x_x_xxx___xx___x___x.State != CheckBoxState.On;
                ___xxx_x____xx_xx_x__xx_();
            };

            _xxxxxx_xx__xx_x_xxx_xxx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x_x_xx_x____xxxxxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxxxxx_xx__xx_x_xxx_xxx.Toggled += delegate
            {
                // Stores the parent flag, runs `_x____xxx_______x___x_x()`, and then enables or
                // disables `________x__x_x_xxx_xx` from it.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x_x_xx_x____xxxxxx_x_ = _xxxxxx_xx__xx_x_xxx_xxx.State == CheckBoxState.On;
                _x____xxx_______x___x_x();
                ________x__x_x_xxx_xx.Sensitive = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x_x_xx_x____xxxxxx_x_;
            };

            ________x__x_x_xxx_xx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxxxxxx__xx_xxx_____x ? CheckBoxState.On : CheckBoxState.Off;
            // At setup, the child starts enabled only when the parent flag above is set. Its own
            // toggles also run `_x____xxx_______x___x_x()`.
            ________x__x_x_xxx_xx.Sensitive = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x_x_xx_x____xxxxxx_x_;

            ________x__x_x_xxx_xx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxxxxxx__xx_xxx_____x = ________x__x_x_xxx_xx.State == CheckBoxState.On;
                _x____xxx_______x___x_x();
            };

            _x__xx______x_xxxx____x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_x__x_xx_xxxx___xx__ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xx______x_xxxx____x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxx_x__x_xx_xxxx___xx__ = _x__xx______x_xxxx____x.State == CheckBoxState.On;
            };

            _xx_xx_xxxxx__x___x_xxxx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xxx_x_xx_x___xxxx__x ? CheckBoxState.On : CheckBoxState.Off;
            _xx_xx_xxxxx__x___x_xxxx.Toggled += delegate
            {
                // Stores the flag, then each item reruns `_____x_xxxx_x_xxxx__x_x_()` so the
                // change shows on items that already exist.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xxx_x_xx_x___xxxx__x = _xx_xx_xxxxx__x___x_xxxx.State == CheckBoxState.On;
                foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                    vehicle.___xx__xxx___x__x_xxxxx_.___xxxxx_xxxxx_xxxx_xxx_._____x_xxxx_x_xxxx__x_x_();
            };

            _xx___xx____x_xxxxx__x_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_xxxx___x_x_x______x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xx___xx____x_xxxxx__x_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_xxxx___x_x_x______x_ = _xx___xx____x_xxxxx__x_x.State == CheckBoxState.On;
            };

            __xx___x_xx_xx__xxx_xx.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x_xxxx_x_x_x___xx___ ? CheckBoxState.On : CheckBoxState.Off;
            __xx___x_xx_xx__xxx_xx.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x_xxxx_x_x_x___xx___ = __xx___x_xx_xx__xxx_xx.State == CheckBoxState.On;
                _x____xxx_______x___x_x();
            };

            // The stored bool picks `___xxx_xx____x_xx__xx_` (true) or `__x__x_x_xxxx__xx___x_xx`
            // (false). The handler stores true only when the first of these is selected.
            __x___xx____xx_x_x___xx_.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x__xxx_xx_x_xx__x_ ? ___xxx_xx____x_xx__xx_ : __x__x_x_xxxx__xx___x_xx;
            __x___xx____xx_x_x___xx_.SelectionChanged += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x__xxx_xx_x_xx__x_ = __x___xx____xx_x_x___xx_.SelectedItem.Equals(___xxx_xx____x_xx__xx_);
            };

            _x___xx___x___xx_xxxx_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx__xxx__x_x____xx ? CheckBoxState.On : CheckBoxState.Off;
            _x___xx___x___xx_xxxx_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx__xxx__x_x____xx = _x___xx___x___xx_xxxx_x.State == CheckBoxState.On;
            };

            __x_xxxx_xx_xxx__xxx____.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_xx__x___x__xx_xxxxx ? CheckBoxState.On : CheckBoxState.Off;
            __x_xxxx_xx_xxx__xxx____.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_xx__x___x__xx_xxxxx = __x_xxxx_xx_xxx__xxx____.State == CheckBoxState.On;
            };

            __xxxx____xx__x__x_____x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_x__xx____x__xxx_x ? CheckBoxState.On : CheckBoxState.Off;
            __xxxx____xx__x__x_____x.Toggled += delegate
            {
                // Same push as the earlier `_xxxx_xxxx_x__xx___xx_(true)` loop: store the flag,
                // then call it on every item.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_x__xx____x__xxx_x = __xxxx____xx__x__x_____x.State == CheckBoxState.On;
                foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                    vehicle.___xx__xxx___x__x_xxxxx_._xxxx_xxxx_x__xx___xx_(true);
            };

            ___x_xx_x__xx_____x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.______xx_xx___x_x__x__ ? CheckBoxState.On : CheckBoxState.Off;
            ___x_xx_x__xx_____x_.Toggled += delegate
            {
                // Store the flag, then every item reruns `_____x_xxxx_x_xxxx__x_x_()`.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.______xx_xx___x_x__x__ = ___x_xx_x__xx_____x_.State == CheckBoxState.On;
                foreach (var vehicle in _xx_x___xxx__x_x_x_xx_x_._x__x_xx_x__xxxx_x_xx__x(Guid.Empty))
                    vehicle.___xx__xxx___x__x_xxxxx_.___xxxxx_xxxxx_xxxx_xxx_._____x_xxxx_x_xxxx__x_x_();
            };

            __xxx_x__xx_xx___x___x__.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_xxxxx__xx_xx__x_x ? CheckBoxState.On : CheckBoxState.Off;
            __xxx_x__xx_xx___x___x__.Toggled += delegate
            {
                // This toggle and the next two each store their flag and then run
                // `_x____xxx_______x___x_x()`, so that helper always reads the new value.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_xxxxx__xx_xx__x_x = __xxx_x__xx_xx___x___x__.State == CheckBoxState.On;
                _x____xxx_______x___x_x();
            };

            _x_x_xx_xxx__xx_x__x__x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_xx___xx____x__x_xxx ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_xx_xxx__xx_x__x__x_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_xx___xx____x__x_xxx = _x_x_xx_xxx__xx_x__x__x_.State == CheckBoxState.On;
                _x____xxx_______x___x_x();
            };

            _x_x__x___xxxx___xx_xxx_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xxx_____xx_x__x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x__x___xxxx___xx_xxx_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__xxx_____xx_x__x = _x_x__x___xxxx___xx_xxx_.State == CheckBoxState.On;
                _x____xxx_______x___x_x();
            };

            // This toggle and the remaining ones in the method only store their flag. No helper or
            // item loop runs here, so a change takes effect only where the stored field is read
            // later.
            _x_x____x_xx___xx_x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxxx____x__x_xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x____x_xx___xx_x_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxxx____x__x_xxxx_x = _x_x____x_xx___xx_x_.State == CheckBoxState.On;
            };

            ___xxxxx_xxxxx_x_xx___x_.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx___xxxx__x__x___x_x ? CheckBoxState.On : CheckBoxState.Off;
            ___xxxxx_xxxxx_x_xx___x_.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx___xxxx__x__x___x_x = ___xxxxx_xxxxx_x_xx___x_.State == CheckBoxState.On;
            };

            __xx__x_xx___x___x_xx_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx___xx_xx__x_x ? CheckBoxState.On : CheckBoxState.Off;
            __xx__x_xx___x___x_xx_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxx___xx_xx__x_x = __xx__x_xx___x___x_xx_x.State == CheckBoxState.On;
            };

            ____xxx__xxxxx_xxxx__x_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__xx_xx__x_x___x__xx ? CheckBoxState.On : CheckBoxState.Off;
            ____xxx__xxxxx_xxxx__x_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__xx_xx__x_x___x__xx = ____xxx__xxxxx_xxxx__x_x.State == CheckBoxState.On;
            };

            _x__xxxxx__x_xxx_xxx_x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_xxxxxx_xx_xx__x__x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xxxxx__x_xxx_xxx_x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_xxxxxx_xx_xx__x__x_ = _x__xxxxx__x_xxx_xxx_x.State == CheckBoxState.On;
            };

            // Last binding in the method, with the same read-then-subscribe order as the others.
            // Its initial state is set before the handler exists, so setup does not store
            // anything.
            ____xx__x_x_xxx_xx__x.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_xxxx_xxx____x_xx__x_ ? CheckBoxState.On : CheckBoxState.Off;
            ____xx__x_x_xxx_xx__x.Toggled += delegate
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_xxxx_xxx____x_xx__x_ = ____xx__x_x_xxx_xx__x.State == CheckBoxState.On;
            };
        }
    }
}
