/*
 * Binds the controls of this window class to properties of one backing object,
 * `__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__`, which every handler reads and writes. Nearly
 * every control follows the same two steps: its state is first loaded from a property, then a
 * handler is attached that writes the control's new value back. Many handlers then push the change
 * onward, either to a refresh method of this class or to each view returned by
 * `_x_x_x_x_xx_____xxxx__xx(Guid.Empty)`. A few values are also copied into fields of this class
 * at load time, and the handlers never update those copies. Loading always comes before
 * subscribing, so the initial assignments never run these handlers.
 */
using System;
using System.IO;
using System.Linq;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public partial class _xxx_x__xxxxx_x__x_xx : _xxx_xx_x_x_xxxxxxx__x__, ITabbedWindow
    {
        /// <summary>
        /// Runs once per window instance. Every statement uses `+=`, so calling this method a
        /// second time would attach a second copy of each handler, and every event would then apply
        /// its write-back and refresh twice.
        /// </summary>
        private void _xxxx_x________xx_()
        {
            // The slider holds the property scaled by 10, so the slider's step grain becomes
            // tenths of the stored value. For example, a stored 1.5 shows as 15. The handler
            // reverses this: the `(float)` cast makes the division floating-point, so 15 becomes
            // 1.5f rather than an integer quotient.
            _xx_xxxxx_xxx___xxx__x_x.Value = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx___x_x_x__xxx__x__ * 10;
            _xx_xxxxx_xxx___xxx__x_x.ValueChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx___x_x_x__xxx__x__ = (float)_xx_xxxxx_xxx___xxx__x_x.Value / 10;
            };

            // Uses the same ×10 scaling as the slider above. After writing the property, the
            // handler also calls a refresh on `_x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__`.
            // The `?.` skips that call while the member is null.
            _xx_xxxxx_x______x_xxx_.Value = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx__x___x_____x______ * 10;
            _xx_xxxxx_x______x_xxx_.ValueChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx__x___x_____x______ = (float)_xx_xxxxx_x______x_xxx_.Value / 10;
                _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__?._xx_x__x__xx_x__x___x_x_();
            };

            // The stored value goes through one helper to become a slider position. The handler
            // below uses a second helper, `_x__x_x_x__xx____x__xxxx`, to convert a position back
            // before storing it.
            _xx_xxx_x____xx_______x.Value = _x_xx__xxxxx__x_x_x_x_x_(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx___x___xxxx_xx__x_x);

            _xx_xxx_x____xx_______x.ValueChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // The slider snaps to multiples of this step. `Math.Round` on a double rounds
                // midpoints to even. For example, 12 gives round(2.4)=2, so 10. A value of 13
                // gives round(2.6)=3, so 15. A value of 12.5 gives round(2.5)=2, so 10, while 17.5
                // gives round(3.5)=4, so 20.
                var _xxx_xxxxx__xx_x_xxxx___ = 5;
                var _x__xxxxxxx_xxx_x_x_x_x = Math.Round((_xx_xxx_x____xx_______x.Value) / _xxx_xxxxx__xx_x_xxxx___) * _xxx_xxxxx__xx_x_xxxx___;
                // Work is done only when the position is off the grid. Reassigning `Value` inside
                // its own `ValueChanged` handler can re-enter this handler. On re-entry the value
                // is already a multiple of 5, so this test fails and the recursion stops.
                if (_xx_xxx_x____xx_______x.Value != _x__xxxxxxx_xxx_x_x_x_x)
                {
                    _xx_xxx_x____xx_______x.Value = _x__xxxxxxx_xxx_x_x_x_x;

                    // The snapped position is converted back to the stored unit with the reverse
                    // helper.
                    var _xxxxx_xxxx_xxxx_____ = _x__x_x_x__xx____x__xxxx(_xx_xxx_x____xx_______x.Value);
                    // The property is written, and the refresh called, only when the converted
                    // value actually differs. This avoids a redundant refresh when several
                    // positions convert to the same stored value.
                    if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx___x___xxxx_xx__x_x != _xxxxx_xxxx_xxxx_____)
                    {
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx___x___xxxx_xx__x_x = _xxxxx_xxxx_xxxx_____;
                        _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__?._xx_x__x__xx_x__x___x_x_();
                    }
                }
            };

            // This control is loaded here but gets no change handler in this method.
            _xxx__xx_xxx_____x_____x.Value = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x__x_x_x_xx__x_x____;

            __xx_x____x______x_xx_xx();

            // The second control is enabled only while this checkbox is on. Sensitivity is set
            // both at load and in the handler, so the two controls agree from the start and after
            // every toggle.
            _xxxx____x____x__xxxx__x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxx______xx_x__xx___ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx_xx_xx__xx__x_xxx__.Sensitive = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxx______xx_x__xx___;
            _xxxx____x____x__xxxx__x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxx______xx_x__xx___ = _xxxx____x____x__xxxx__x.State == CheckBoxState.On;
                __xxx_xx_xx__xx__x_xxx__.Sensitive = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxx______xx_x__xx___;
            };

            _x_x_xxx_xxxx_xx___x_xxx();

            // From here on, most checkboxes map `CheckBoxState.On` to true and anything else to
            // false, both when loading and when writing back. A checkbox in a mixed state would
            // therefore be stored as false.
            _x_x_xxxxx_xx_xxx_x_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____x_x_____xxx_x_x__x_x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_xxxxx_xx_xxx_x_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____x_x_____xxx_x_x__x_x = _x_x_xxxxx_xx_xxx_x_x_.State == CheckBoxState.On;
            };

            _x__xxx_x_x_x_xxxxx_xx_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xxxx_xxx_xxxx_x__x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xxx_x_x_x_xxxxx_xx_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xxxx_xxx_xxxx_x__x_ = _x__xxx_x_x_x_xxxxx_xx_x.State == CheckBoxState.On;
            };

            ____xxxxx___xxxx_xx_x_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x____xx_x_xxxxx______ ? CheckBoxState.On : CheckBoxState.Off;
            ____xxxxx___xxxx_xx_x_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x____xx_x_xxxxx______ = ____xxxxx___xxxx_xx_x_x_.State == CheckBoxState.On;
            };

            // This checkbox gates the one configured a few lines below. Turning it off only makes
            // the dependent checkbox insensitive. The dependent checkbox's own stored flag is
            // kept, so turning this one back on restores the dependent checkbox's previous choice.
            __xxx__x___xx_xxxxxx_xxx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_______x_x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx__x___xx_xxxxxx_xxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_______x_x_x_ = __xxx__x___xx_xxxxxx_xxx.State == CheckBoxState.On;
                ___xx_x__x______x__xxx_x.Sensitive = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_______x_x_x_;
            };

            // The dependent checkbox loads its own flag. Its sensitivity comes from the gating
            // flag above, which keeps it consistent with the gating checkbox even before either is
            // toggled.
            ___xx_x__x______x__xxx_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xx__xxx_x_xxxxxxx__ ? CheckBoxState.On : CheckBoxState.Off;
            ___xx_x__x______x__xxx_x.Sensitive = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_______x_x_x_;
            ___xx_x__x______x__xxx_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xx__xxx_x_xxxxxxx__ = ___xx_x__x______x__xxx_x.State == CheckBoxState.On;
            };

            _x___x__x__xx______x__x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xxx__xx____xxx_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            _x___x__x__xx______x__x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xxx__xx____xxx_xxxx = _x___x__x__xx______x__x.State == CheckBoxState.On;
            };

            _xx_xx__xx_x_xxxxxxxxx_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x___xx____xxx___xxxxxx ? CheckBoxState.On : CheckBoxState.Off;
            _xx_xx__xx_x_xxxxxxxxx_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x___xx____xxx___xxxxxx = _xx_xx__xx_x_xxxxxxxxx_x.State == CheckBoxState.On;
            };

            _xx___xx___x_x___x_xx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__x_______x___xxx____x ? CheckBoxState.On : CheckBoxState.Off;
            _xx___xx___x_x___x_xx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__x_______x___xxx____x = _xx___xx___x_x___x_xx.State == CheckBoxState.On;
            };

            // Binding happens only when this flag on
            // `_xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x` is true. Otherwise the checkbox
            // gets neither a loaded state nor a handler from this method.
            if (_xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx)
            {
                _x_x_x__xxxxxx__xxx_x__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx__xxxxxx_xx__x__x ? CheckBoxState.On : CheckBoxState.Off;
                _x_x_x__xxxxxx__xxx_x__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
                {
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx__xxxxxx_xx__x__x = _x_x_x__xxxxxx__xxx_x__.State == CheckBoxState.On;
                };
            }

            // After storing the flag, the handler asks the member's nested object to refresh, but
            // only when the member is non-null. It also sets the next checkbox's sensitivity from
            // the same flag.
            _xxxxx___xx_x__x__xx_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___x_x__x__x__xxxxxxxx ? CheckBoxState.On : CheckBoxState.Off;
            _xxxxx___xx_x__x__xx_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___x_x__x__x__xxxxxxxx = _xxxxx___xx_x__x__xx_x_.State == CheckBoxState.On;
                if (_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_ != null)
                    _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_.___x___x_xx____xxx_xxx.__x__xx___xxx_xxxxx__();

                _xxxx_xxxx_xxxxx_xx_x_xx.Sensitive = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___x_x__x__x__xxxxxxxx;
            };

            // The checkbox's sensitivity is taken from the flag bound just above, so it can be
            // changed only while that flag is on. Its own toggle triggers the same null-guarded
            // refresh.
            _xxxx_xxxx_xxxxx_xx_x_xx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__xx__xxxx____x__xx ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx_xxxx_xxxxx_xx_x_xx.Sensitive = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___x_x__x__x__xxxxxxxx;
            _xxxx_xxxx_xxxxx_xx_x_xx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__xx__xxxx____x__xx = _xxxx_xxxx_xxxxx_xx_x_xx.State == CheckBoxState.On;
                if (_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_ != null)
                    _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_.___x___x_xx____xxx_xxx.__x__xx___xxx_xxxxx__();
            };

            _x_xx_x__x___xx__xxx___.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____xxxxxx_____x_x__xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_xx_x__x___xx__xxx___.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____xxxxxx_____x_x__xx_ = _x_xx_x__x___xx__xxx___.State == CheckBoxState.On;
            };

            _x_x_x____x_x____x_xx___.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxxxxx__x_x_x__x_xx ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x____x_x____x_xx___.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxxxxx__x_x_x__x_xx = _x_x_x____x_x____x_xx___.State == CheckBoxState.On;
            };

            _xx__xxx___x_x_xx_x_____.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxxx_x__x__x_____x____ ? CheckBoxState.On : CheckBoxState.Off;
            _xx__xxx___x_x_xx_x_____.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxxx_x__x__x_____x____ = _xx__xxx___x_x_xx_x_____.State == CheckBoxState.On;
            };

            _x_x_____x___x____x____x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xx_x___x____x______xx ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_____x___x____x____x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xx_x___x____x______xx = _x_x_____x___x____x____x.State == CheckBoxState.On;
            };

            // The state is loaded from the property, but the handler does not assign it. It only
            // passes a new object carrying a constant to `_xx____xx_____x_xx__xxx`, reached
            // through the generic lookup on `__xx__xx_xxxxxxx__xxxx__`. Whether the flag changes
            // is left to that call.
            _x__x_x_xxx_xxxxxxxxx_xx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x_x_x__xx_x______xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__x_x_xxx_xxxxxxxxx_xx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<___x__xxxxxx__xx_____.___xxx__xx_xxxx_____x___>()._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_.___xx__x_xxxx_xxx_xx__));
            };

            _xxx__x_xxx_xx_x_x__x___.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xxxx_x_x___xxx_xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxx__x_xxx_xx_x_x__x___.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // After the flag is stored, every item returned by `___x__xxx____x________x()`
                // receives `_xx_xx_xxxxx_xxx_x(false)`. This applies the new setting to each
                // existing item rather than only to items created later.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xxxx_x_x___xxx_xx_x_ = _xxx__x_xxx_xx_x_x__x___.State == CheckBoxState.On;
                foreach (_____x__xx__xx_xx____x _xx___x_x_x__xx_x_ in this._x___x__x_xxx_xxx__x__xx.___x__xxx____x________x())
                _xx___x_x_x__xx_x_._xx_xx_xxxxx_xxx_x(false);
            };

            // This checkbox is bound only when this flag is set; the same flag also guards a later
            // binding.
            if (_xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
            {
                ____xxxx_x__xx__xx_x_x__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xxx_xx___xx__x__ ? CheckBoxState.On : CheckBoxState.Off;
                ____xxxx_x__xx__xx_x_x__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
                {
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xxx_xx___xx__x__ = ____xxxx_x__xx__xx_x_x__.State == CheckBoxState.On;
                };
            }

            _xx______x_x_xxxxxx_x___.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._____xx__xx__x_xx_x__xx ? CheckBoxState.On : CheckBoxState.Off;
            _xx______x_x_xxxxxx_x___.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._____xx__xx__x_xx_x__xx = _xx______x_x_xxxxxx_x___.State == CheckBoxState.On;
            };

            __x____x__xxx___x__x_x_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x______x___x_x__x_ ? CheckBoxState.On : CheckBoxState.Off;
            __x____x__xxx___x__x_x_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x______x___x_x__x_ = __x____x__xxx___x__x_x_x.State == CheckBoxState.On;
            };

            __x__x__xxxx_xxxxx_xx__x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx__xxx_x__xx_x___ ? CheckBoxState.On : CheckBoxState.Off;
            __x__x__xxxx_xxxxx_xx__x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx__xxx_x__xx_x___ = __x__x__xxxx_xxxxx_xx__x.State == CheckBoxState.On;
            };

            ____xxx___xxxx_x_x__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx___x___x____x__xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
            ____xxx___xxxx_x_x__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx___x___x____x__xxxx_x = ____xxx___xxxx_x_x__.State == CheckBoxState.On;
            };

            // The checkbox's state also drives the opacity of three controls, 1 when on and 0 when
            // off. Opacity 0 hides them visually but leaves them in the layout, so the surrounding
            // controls do not move when the option is toggled.
            ______x_xxxx_xxx__x_x_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__xxx__x_xxxxxxx_xxx_ ? CheckBoxState.On : CheckBoxState.Off;

            // The text is loaded before the `Changed` handler is attached, so showing the stored
            // value does not run the validation below.
            __xx_x___xxx_xxx______x_.Text = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x__x_xxxx_xx__xxx_;
            // The hidden state is applied at load, so the three controls start consistent with the
            // stored flag rather than with their designer state.
            if (!__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__xxx__x_xxxxxxx_xxx_)
            {
                _x_x_xx_x_x__x_x_x____x_.Opacity = 0;
                __xx_x___xxx_xxx______x_.Opacity = 0;
                _xx_x_x_xx_xx__xxxxxxx_.Opacity = 0;
            }
            ______x_xxxx_xxx__x_x_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                var _x__xx_xx_x_xxxx__xxx__ = ______x_xxxx_xxx__x_x_x.State == CheckBoxState.On;
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__xxx__x_xxxxxxx_xxx_ = _x__xx_xx_x_xxxx__xxx__;
                _x_x_xx_x_x__x_x_x____x_.Opacity = _x__xx_xx_x_xxxx__xxx__ ? 1 : 0;
                __xx_x___xxx_xxx______x_.Opacity = _x__xx_xx_x_xxxx__xxx__ ? 1 : 0;
                _xx_x_x_xx_xx__xxxxxxx_.Opacity = _x__xx_xx_x_xxxx__xxx__ ? 1 : 0;
                // Called after every toggle, and also after every text change below.
                __________x_xxx___x_xxxx();
            };
            __xx_x___xxx_xxx______x_.Changed += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // The text is stored only when the static check accepts it, so the property keeps
                // its last accepted value while the user types something the check rejects. The
                // refresh on the next line runs whether or not the text was accepted.
                if (__x___x___xx__x_x_xxxxx._x_xxxxxx_x___x_xxx__x_.____x_x___xx_x__x___x_xx(__xx_x___xxx_xxx______x_.Text))
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x__x_xxxx_xx__xxx_ = __xx_x___xxx_xxx______x_.Text;
                __________x_xxx___x_xxxx();
            };
            // Called once at load so that whatever this method updates already matches the loaded
            // text and flag before any event occurs.
            __________x_xxx___x_xxxx();

            _x_x_x_xx_x___xxxxxx_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x_xxxx_xxx_xx_x_x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x_xx_x___xxxxxx_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x_xxxx_xxx_xx_x_x = _x_x_x_xx_x___xxxxxx_x.State == CheckBoxState.On;
                _xx_x_xx____x__x__x_xx();
            };

            // These two fields capture the values at load time; no handler in this method updates
            // them.
            ___x_____xx_xx_x_x_x___x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_xx_xxx___x_x_x__x;
            _xx___x__x___xxxxx_xx_x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xx_xxxxx__x__x_xxxx;
            // The combo holds two entries in this case and three in the other, depending on this
            // check. In the two-entry layout, index 1 means the second flag is true and index 0
            // means it is false; the first flag is not touched.
            if (!__xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xx______xxx_xx_x___x_xx())
            {
                _xx_xxxx__xxx_x___xxx_xx.SelectedIndex = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xx_xxxxx__x__x_xxxx ? 1 : 0;
                _xx_xxxx__xxx_x___xxx_xx.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
                {
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xx_xxxxx__x__x_xxxx = _xx_xxxx__xxx_x___xxx_xx.SelectedIndex == 1;
                };
            }
            else
            {
                // In the three-entry layout, index 0 stands for the first flag and overrides the
                // second. Index 1 means both flags are false, and index 2 means the first is false
                // and the second is true. For example, stored (true, x) selects 0, and stored
                // (false, true) selects 2.
                if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_xx_xxx___x_x_x__x)
                    _xx_xxxx__xxx_x___xxx_xx.SelectedIndex = 0;
                else
                    _xx_xxxx__xxx_x___xxx_xx.SelectedIndex = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xx_xxxxx__x__x_xxxx ? 2 : 1;
                _xx_xxxx__xxx_x___xxx_xx.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
                {
                    // Choosing index 0 sets only the first flag and returns, leaving the second
                    // flag as it was. Indices 1 and 2 clear the first flag and set the second from
                    // whether index 2 was chosen.
                    if (_xx_xxxx__xxx_x___xxx_xx.SelectedIndex == 0)
                    {
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_xx_xxx___x_x_x__x = true;
                        return;
                    }
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_xx_xxx___x_x_x__x = false;
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xx_xxxxx__x__x_xxxx = _xx_xxxx__xxx_x___xxx_xx.SelectedIndex == 2;
                };
            }

            // The load-time value is copied into a field before the checkbox is bound.
            __x_xxx_xxx_____x_x_x_x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x_x_xx_xx___x_xxx;
            _xx_____xxx_x_xx___x_xx_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x_x_xx_xx___x_xxx ? CheckBoxState.On : CheckBoxState.Off;
            _xx_____xxx_x_xx___x_xx_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x_x_xx_xx___x_xxx = _xx_____xxx_x_xx___x_xx_.State == CheckBoxState.On;
            };

            ______xx_x_x_xxxxxx_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xxx__x___x_xxxxx_x ? CheckBoxState.On : CheckBoxState.Off;
            ______xx_x_x_xxxxxx_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xxx__x___x_xxxxx_x = ______xx_x_x_xxxxxx_x.State == CheckBoxState.On;
                // Several checkboxes from here on call this same method after writing their flag,
                // so it sees every one of these changes.
                _xxx______x__xx_x__xx_();
            };

            __xx_x_x_xx__xx_xx_x__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._____x__xxx_xx_xxx__xx_x ? CheckBoxState.On : CheckBoxState.Off;
            __xx_x_x_xx__xx_xx_x__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._____x__xxx_xx_xxx__xx_x = __xx_x_x_xx__xx_xx_x__.State == CheckBoxState.On;
                _xx_x_xx____x__x__x_xx();
            };

            __xxx__xxxxx_x_xx_xxx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx____x_x_x_xx_xxx_x ? CheckBoxState.On : CheckBoxState.Off;
            __xxx__xxxxx_x_xx_xxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx____x_x_x_xx_xxx_x = __xxx__xxxxx_x_xx_xxx.State == CheckBoxState.On;
            };

            __x___x__x__x__xx_xxx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x____x_x_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            __x___x__x__x__xx_xxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x____x_x_xxxx = __x___x__x__x__xx_xxx.State == CheckBoxState.On;
                _xxx______x__xx_x__xx_();
            };

            __x___x_xx_x_x_xx_xxx_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x__xx_xx_xx_x__xxx ? CheckBoxState.On : CheckBoxState.Off;
            __x___x_xx_x_x_xx_xxx_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x__xx_xx_xx_x__xxx = __x___x_xx_x_x_xx_xxx_x_.State == CheckBoxState.On;
                _xxx______x__xx_x__xx_();
            };

            __x__xxx__xx__x_x_xxxxxx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_______x__xxx__xx_xx__ ? CheckBoxState.On : CheckBoxState.Off;
            __x__xxx__xx__x_x_xxxxxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_______x__xxx__xx_xx__ = __x__xxx__xx__x_x_xxxxxx.State == CheckBoxState.On;
                _xxx______x__xx_x__xx_();
            };

            _xx__xxx__x__x_xxxxx_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.________xx__x__xxx_____ ? CheckBoxState.On : CheckBoxState.Off;
            _xx__xxx__x__x_xxxxx_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.________xx__x__xxx_____ = _xx__xxx__x__x_xxxxx_x_.State == CheckBoxState.On;
                // After storing the flag, each view returned for `Guid.Empty` has
                // `________xx____x_xx_x___x(true)` called on its nested object.
                foreach (___xx__xx_xx_xx______x__ view in this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                    view.___x___x_xx____xxx_xxx.________xx____x_xx_x___x(true);
            };

            // The combo index is cast directly to and from the enum. This requires the combo's
            // item order to match the enum's underlying values, starting at 0. Reordering the
            // items, or the enum, would silently store the wrong member.
            _xxxx__x___xxx_xx__xx.SelectedIndex = (int)__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x_xx_xxx_xxx_xxx__x__;
            _xxxx__x___xxx_xx__xx.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // After the new enum value is stored, each view for `Guid.Empty` gets
                // `_x__xxxx_x_xx_x__x_x_x__()` called on its nested object.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x_xx_xxx_xxx_xxx__x__ = (WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xxxx__xxx_x_________)_xxxx__x___xxx_xx__xx.SelectedIndex;
                foreach (___xx__xx_xx_xx______x__ view in this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                    view.___x___x_xx____xxx_xxx._x__xxxx_x_xx_x__x_x_x__();
            };

            // This is the same index-to-enum cast as above, for a different enum; here the handler
            // triggers no refresh.
            _____x_x_x_x__xxx__xx__.SelectedIndex = (int)__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x______x__x_x_x_x___xx_;
            _____x_x_x_x__xxx__xx__.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x______x__x_x_x_x___xx_ = (Ixlerio._xxx_x__xxx_xxxx_x__x__)_____x_x_x_x__xxx__xx__.SelectedIndex;
            };

            // The stored string selects the matching item, and the handler stores the selected
            // item's text back as a string.
            _x_x__xx__x_____xx___x__.SelectedItem = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx_xx_xx_x_xx_x_xx_xx;
            _x_x__xx__x_____xx___x__.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx_xx_xx_x_xx_x_xx_xx = _x_x__xx__x_____xx___x__.SelectedText;
            };

            // The two items are localized strings from `GetText`, so the selection is made by
            // comparing text. The flag picks which of the two strings to select.
            _xxx__x___xxx_x____xxx_.SelectedItem = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx___xxxx____x____xx
                ? _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("µ\u0091akar2sXT^Z4(:8\u0007\u001A^;\u001FëèàùÀØÊ", "Ê`i]Ã{c)"), 0, false)
                : _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("ÞÈÉÃÙÚê\u009B\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7pH\\AN\"#%", ""), 0, false);
            _xxx__x___xxx_x____xxx_.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // The flag is rebuilt by comparing the selected text with a localized string, so
                // it becomes true only when the texts are exactly equal.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx___xxxx____x____xx = _xxx__x___xxx_x____xxx_.SelectedText == _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("", ""), 0, false);
            };

            // The checkbox loads the stored flag, but the handler never writes the flag itself.
            // When the new state differs from the stored flag, it passes a new object with a
            // constant to the generic lookup's `_xx____xx_____x_xx__xxx`. When the two already
            // agree, nothing happens.
            _x_____x_x_xxxx__xxx___.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx__xx_x____xx_x_____ ? CheckBoxState.On : CheckBoxState.Off;
            _x_____x_x_xxxx__xxx___.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx__xx_x____xx_x_____ != (_x_____x_x_xxxx__xxx___.State == CheckBoxState.On))
                    __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<___x__xxxxxx__xx_____._xxxx_xx_xx______xxxxx_x>()._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x));
            };

            _____xxx__x_x__x_x____x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxxx_x___x_x___xx ? CheckBoxState.On : CheckBoxState.Off;
            _____xxx__x_x__x_x____x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxxx_x___x_x___xx = _____xxx__x_x__x_x____x.State == CheckBoxState.On;
                _xxx______x__xx_x__xx_();
            };

            // This checkbox is bound only when the flag is set.
            if (_xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
            {
                // The mapping here is inverted: the box is checked when the stored flag is false.
                // For example, a stored false shows as On, and turning the box Off stores true.
                _xx_____x_xxx__xxxxx__x.State = !__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__x__xx___xxx_xxxx__ ? CheckBoxState.On : CheckBoxState.Off;
                _xx_____x_xxx__xxxxx__x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
                {
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__x__xx___xxx_xxxx__ = !(_xx_____x_xxx__xxxxx__x.State == CheckBoxState.On);
                    _xxx______x__xx_x__xx_();
                };
            }

            // This uses the same index-to-enum cast; the item order must match the enum values.
            ______x__xxxxxxxxx_xx__x.SelectedIndex = (int)__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xxxxxx_xxxxx__x_xxx;
            ______x__xxxxxxxxx_xx__x.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___xxxxxx_xxxxx__x_xxx = (WelreLio.___x_xx_xx_xx_xx_x___x__.__xxxxx_x____x___xx_x_x_)______x__xxxxxxxxx_xx__x.SelectedIndex;
            };

            // These two combos cast to the same enum type but store two different properties, and
            // both call the same refresh method afterwards.
            _x__x___x_x_x_x____xx__.SelectedIndex = (int)__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___x__xxxxxx___x____xx;
            _x__x___x_x_x_x____xx__.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___x__xxxxxx___x____xx = (WelreLio.___x_xx_xx_xx_xx_x___x__._x_x___x__xx__x_x__x_xx)_x__x___x_x_x_x____xx__.SelectedIndex;
                _xxx______x__xx_x__xx_();
            };

            __xxxx___x_x_x_xx_x_x__.SelectedIndex = (int)__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xxxxxxxx_xx____x___x;
            __xxxx___x_x_x_xx_x_x__.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xxxxxxxx_xx____x___x = (WelreLio.___x_xx_xx_xx_xx_x___x__._x_x___x__xx__x_x__x_xx)__xxxx___x_x_x_xx_x_x__.SelectedIndex;
                _xxx______x__xx_x__xx_();
            };

            // Each of the three enum members selects its own item. Any other value leaves the
            // combo's selection as it was.
            switch (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__x_x___xxx_x__x___)
            {
                case _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Native:
                    ___xxx__xx_____xx_x___x_.SelectedItem = _______xxxx__x___x_xx_x_;
                    break;
                case _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Flat:
                    ___xxx__xx_____xx_x___x_.SelectedItem = ___x___x__x__xxxx_xx___x;
                    break;
                case _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Stripes:
                    ___xxx__xx_____xx_x___x_.SelectedItem = _x_x__xx_x__x_x__x__xxx_;
                    break;
            }

            // The selected item is compared by `Equals` against the same three item objects used
            // above, in the order Stripes, Flat, Native. A selection that matches none of them
            // leaves the property unchanged.
            ___xxx__xx_____xx_x___x_.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                if (___xxx__xx_____xx_x___x_.SelectedItem.Equals(_x_x__xx_x__x_x__x__xxx_))
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__x_x___xxx_x__x___ = _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Stripes;
                else if (___xxx__xx_____xx_x___x_.SelectedItem.Equals(___x___x__x__xxxx_xx___x))
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__x_x___xxx_x__x___ = _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Flat;
                else if (___xxx__xx_____xx_x___x_.SelectedItem.Equals(_______xxxx__x___x_xx_x_))
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__x_x___xxx_x__x___ = _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx.Native;
            };

            // The flag picks one of two items, and the handler stores true exactly when the first
            // of them is selected.
            _xx__x__xx_xxx________x.SelectedItem = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x__xxx__xxx__x_xxx_xx ? _____xxx_x__x_xxx___x_x : _x__x___x__x_x__xx__x_xx;
            _xx__x__xx_xxx________x.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x__xxx__xxx__x_xxx_xx = _xx__x__xx_xxx________x.SelectedItem.Equals(_____xxx_x__x_xxx___x_x);
            };

            {
                // Three localized strings represent two flags as three choices. The first flag
                // false selects the first string. The first flag true with the second false
                // selects the second string. Both true selects the third. A stored (false, true)
                // also shows the first string.
                string _x_x__x_x__x_x_x__x_x__x = _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªÅ÷ïÅÕ", "Èáµ¥ú&"), 0, false);
                string ___xxx_xx_xx_x____x = _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("", "<S¿\u0015Sª\u0082"), 0, false);
                string __xxx_xx__xx_xxxx__x___ = _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__(";ïìøôÅ\u0087àÅÛ£©¡¿\u008F\u008B\u008A\u0085ÓJb\u007FcgZJSh4/3-\u0005\u0014", ""), 0, false);
                if (!__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x_x___x_x_______x_)
                    __xxxxxx__x_xxxx___xx__x.SelectedItem = _x_x__x_x__x_x_x__x_x__x;
                else if (!__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_xx__xx__xxxxx_xxxxx)
                    __xxxxxx__x_xxxx___xx__x.SelectedItem = ___xxx_xx_xx_x____x;
                else
                    __xxxxxx__x_xxxx___xx__x.SelectedItem = __xxx_xx__xx_xxxx__x___;

                __xxxxxx__x_xxxx___xx__x.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
                {
                    // Each choice writes both flags, mirroring the load mapping above. For
                    // example, the third string sets (true, true), and the first sets (false,
                    // false). An item matching none of the strings leaves both flags untouched.
                    string selected = __xxxxxx__x_xxxx___xx__x.SelectedItem.ToString();
                    if (selected == ___xxx_xx_xx_x____x)
                    {
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x_x___x_x_______x_ = true;
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_xx__xx__xxxxx_xxxxx = false;
                    }
                    else if (selected == __xxx_xx__xx_xxxx__x___)
                    {
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x_x___x_x_______x_ = true;
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_xx__xx__xxxxx_xxxxx = true;
                    }
                    else if (selected == _x_x__x_x__x_x_x__x_x__x)
                    {
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x_x___x_x_______x_ = false;
                        __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_xx__xx__xxxxx_xxxxx = false;
                    }
                };
            }

            // If the stored name is not among the combo's items, it is replaced with the name of
            // the enum's Default member before selecting. This guarantees the selection matches an
            // item. It is also the one place where loading writes the backing object.
            if (!__xx_xx_xxxxx_xx_xxx_x.Items.Contains(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__x_____xxx_x__xxx_xx))
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__x_____xxx_x__xxx_xx = _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xx_____xxxxxx__xxx_.Default.ToString();
            __xx_xx_xxxxx_xx_xxx_x.SelectedItem = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__x_____xxx_x__xxx_xx;
            __xx_xx_xxxxx_xx_xxx_x.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__x_____xxx_x__xxx_xx = __xx_xx_xxxxx_xx_xxx_x.SelectedItem.ToString();
            };

            // This control is optional. When it is null, it is neither loaded nor subscribed.
            if (_x_x___xxx__x__xx_x_xx != null)
            {
                _x_x___xxx__x__xx_x_xx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.______x_x_x_xxxxxx_xxxxx ? CheckBoxState.On : CheckBoxState.Off;
                _x_x___xxx__x__xx_x_xx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
                {
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.______x_x_x_xxxxxx_xxxxx = _x_x___xxx__x__xx_x_xx.State == CheckBoxState.On;
                };
            }

            // The load-time value is copied into a field. The handler passes the new flag to
            // `_xxxxxxxx_xxx_xx_xx_x__` on another member of the backing object.
            _xx__x_xx_xx_xx_x_x__xxx = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._________x___x___x_x__;
            __xx_x__xx___xx______.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._________x___x___x_x__ ? CheckBoxState.On : CheckBoxState.Off;
            __xx_x__xx___xx______.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._________x___x___x_x__ = __xx_x__xx___xx______.State == CheckBoxState.On;
                __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xxxxxxxx_xxx_xx_xx_x__(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._________x___x___x_x__);
            };
            _xxx_x_x___xx_xxx__xxx_x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xxx_x_x__xxx__xx_xx;
            ____xxxxxxxx____x___x_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xxx_x_x__xxx__xx_xx ? CheckBoxState.On : CheckBoxState.Off;
            ____xxxxxxxx____x___x_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xxx_x_x__xxx__xx_xx = ____xxxxxxxx____x___x_x_.State == CheckBoxState.On;
            };

            _x_x_x__xxx__x_x_xx_x__x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_x_xx___x__xx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x__xxx__x_x_xx_x__x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_x_xx___x__xx_xx_ = _x_x_x__xxx__x_x_xx_x__x.State == CheckBoxState.On;
                // This handler calls two refresh methods in sequence after storing the flag, as do
                // other toggles below.
                _xxx____xx_xx_xx__x____x();
                _xxx______x__xx_x__xx_();
            };

            _x__x__xxxx_xxx__xx__x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx__x___x________xx_x_x ? CheckBoxState.On : CheckBoxState.Off;
            _x__x__xxxx_xxx__xx__x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx__x___x________xx_x_x = _x__x__xxxx_xxx__xx__x.State == CheckBoxState.On;
                _xxx______x__xx_x__xx_();
            };

            // The stored value is copied into a field at load. The combo is then selected by the
            // value's position in `Languages`, so the combo's items must be in the same order as
            // that list. A value missing from the list gives `IndexOf` -1.
            _xx___xxx___x__x_x_x_x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x_xx_xxxxxx_xxx__xxx;
            __x___x__x_x_xxxxxxx___x.SelectedIndex = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.Languages.IndexOf(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x_xx_xxxxxx_xxx__xxx);

            __x___x__x_x_xxxxxxx___x.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // The handler reverses the lookup, indexing `Languages` with the selected position
                // and storing the entry found there.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x_xx_xxxxxx_xxx__xxx = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.Languages[
                  __x___x__x_x_xxxxxxx___x.SelectedIndex];
            };

            // The load-time copy and list-position binding work the same way here, against a
            // different list; again the combo's item order must match that list.
            _xx___xxxxx_xx__xxxxx_xx = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_xxx_xxxx_x_xxxxx;
            _x_xx__xxxxxxx__x____x.SelectedIndex = Ixlerio._xxx___xxxx_xxxx_x_xxx__.__x_xxxx_xx_x__x___xx__x.IndexOf(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_xxx_xxxx_x_xxxxx);

            _x_xx__xxxxxxx__x____x.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_xxx_xxxx_x_xxxxx = Ixlerio._xxx___xxxx_xxxx_x_xxx__.__x_xxxx_xx_x__x___xx__x[_x_xx__xxxxxxx__x____x.SelectedIndex];
            };

            // The label shows a value computed by a method on `__xx_x___xx_xxx_x____x`.
            _xxx____x__xx__x___xx_x_.Text = __xx_x___xx_xxx_x____x.___x_xxx__x_x_x_xx__x__x();
            __x___xx_x_x__xx_x__xx_.Clicked += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // A two-choice message is shown first. The folder dialog opens only when the
                // returned choice equals this localized text; any other answer ends the click.
                if (__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(
                      _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("ÖðÁËÁÒ\u0092\u0093¸´¾º\u0094\u0088\u009A\u0098fy?[wGCS^\u0011=?%?\u0002\t?\u0015âéûÿòÊüÓË®®\u00A0²", "eêOòÃíHÈyõ\u0086û"), 0, false),
                      _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("\u009C¶\u0087\u0081\u009B\u009C-Zc}yC_QU!,#y\u001D\r\r\u001D\u001DäÛûùïÅÌ×õ¯¤¯¡µ\u008C\u0084¦\u0099rig{{", ""), 1, false),
                      new string[]
                      {
                          _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("ÀüäãñË\u0082ðÛ¯«ªº", ""), 0, false),
                          _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("\u00048 /\r\u0007^85", ""), 0, false)
                      }) == _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("zJ29;5L&;", "\u000BØ'-\u0095ªÑ:ê¯=«"), 0, false))
                {
                    SelectFolderDialog _x__xxxxx_xx___x___x_ =
                      new SelectFolderDialog(_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("Dls", "\u0080È\rúo\u0003ð\u0007ÛVOÄÞ/à"), 0, false));
                    // `Run` returns false when the dialog is cancelled, and the handler then
                    // returns without calling anything.
                    if (!_x__xxxxx_xx___x___x_.Run(this._x___x__x_xxx_xxx__x__xx.Current)) return;
                    // The chosen folder is passed on with `false` as the second argument.
                    __xx_x___xx_xxx_x____x._xx_x_x_xxx_x_x__x____xx(_x__xxxxx_xx___x___x_.Folder, false);
                }
            };

            // The stored path is copied into a field at load, and the text control shows a
            // different value read from `_xxx___x_xx____x_x__xx_`.
            __xx_xxxxxx___x___x_x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._______x_x____xx_xxx;
            __x___xx___xxx______x__.Text = __xx_x___xx_xxx_x____x._xxx___x_xx____x_x__xx_.__xx_x__x_x_x_xx_xx_xx;
            _x_x_x____x_xxxx_xxx__.Clicked += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                SelectFolderDialog _x__xxxxx_xx___x___x_ =
                  new SelectFolderDialog(_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("«ñªç¯ômÙ\u009AÜ\u009C\u0095", "ã~½\t}\u000C"), 0, false));
                if (!_x__xxxxx_xx___x___x_.Run(this._x___x__x_xxx_xxx__x__xx.Current)) return;
                // The stored path is the chosen folder joined with a fixed relative name by
                // `Path.Combine`. That name is not the bare folder. The combined path is both
                // displayed and stored.
                var _xx_xxxx_xx__x_xxxx_x_x_ =
                  Path.Combine(_x__xxxxx_xx___x___x_.Folder, _x____xxx__("_1([!h4'\u001E\f\u007Fra~kox", ""));
                __x___xx___xxx______x__.Text = _xx_xxxx_xx__x_xxxx_x_x_;
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._______x_x____xx_xxx = _xx_xxxx_xx__x_xxxx_x_x_;
            };

            // The checkbox is On exactly when no path is stored (null). `_xx__xxx_x__x__xxxxxxxx`
            // runs right after loading, before the handler exists.
            _xx__x__xx__xx_xxxx_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._______x_x____xx_xxx == null ? CheckBoxState.On : CheckBoxState.Off;
            _xx__xxx_x__x__xxxxxxxx();
            _xx__x__xx__xx_xxxx_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // Turning the box On while a path is stored clears the path to null. Turning it On
                // with no path changes nothing.
                if (_xx__x__xx__xx_xxxx_x_.State == CheckBoxState.On &&
                     __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._______x_x____xx_xxx != null)
                {
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._______x_x____xx_xxx = null;
                }
                else if (_xx__x__xx__xx_xxxx_x_.State == CheckBoxState.Off && __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(
                  _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("TB_VAULTFOLDERSTRING_msg001", "Õû´Í\u0008\u0004_"), 0, false),
                  _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("\u0083§´°\u008C\u008Dß¨rbhpnFDR]Lh\u000E<:\u000C\u000E\u0015 \u0011÷çúôÆìÆÄØ§¿½«\u0099°\u008F\u0087\u0092meu", ""), 1, false),
                  new string[]
                  {
                      _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("Anduin\tLothar", "#Êà\u008Cj]Æ\u009E"), 0, false),
                      _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("qO5< 8s+ ", ""), 0, false)
                  }) ==
                  _xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(_x____xxx__("6:7TɨôÍ", ""), 0, false))
                    _xx__x__xx__xx_xxxx_x_.State = CheckBoxState.On;
                // This runs after every toggle, whichever branch was taken, including none.
                _xx__xxx_x__x__xxxxxxxx();
            };

            _x_x_xx_x_____xxx__xxx__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xx_xxxxxx__x__ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_xx_x_____xxx__xxx__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xx_xxxxxx__x__ = _x_x_xx_x_____xxx__xxx__.State == CheckBoxState.On;
                // Both of these toggles run the same local refresh and then
                // `__x___xx__xxxxx____x_xxx()` on another member, in that order.
                _x__xxx_x____x____x_x___();

                __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.__x___xx__xxxxx____x_xxx();
            };

            __xx___xxx_xxx____xxx_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx__x___x_x______x_ ? CheckBoxState.On : CheckBoxState.Off;
            __xx___xxx_xxx____xxx_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx__x___x_x______x_ = __xx___xxx_xxx____xxx_x_.State == CheckBoxState.On;
                _x__xxx_x____x____x_x___();

                __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.__x___xx__xxxxx____x_xxx();
            };

            // Each of these text entries stores its text and calls `__x___xx__xxxxx____x_xxx()` on
            // every `Changed` event. That means every keystroke, not only when editing finishes.
            _x_x_x__x__x__x__xx____.Text = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x___xx___x_x_x_xxxx_;
            _x_x_x__x__x__x__xx____.Changed += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x___xx___x_x_x_xxxx_ = _x_x_x__x__x__x__xx____.Text;
                __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.__x___xx__xxxxx____x_xxx();
            };

            __x_xx_xxx_x__x__x__x_xx.Text = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xx_xx__x_xxx_x___x__;
            __x_xx_xxx_x__x__x__x_xx.Changed += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xx_xx__x_xxx_x___x__ = __x_xx_xxx_x__x__x__x_xx.Text;
                __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.__x___xx__xxxxx____x_xxx();
            };

            _xx_xx_xx_xx_xxxxxx_xxxx.Text = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xx_xx_xxxxx_xx___xxx;
            _xx_xx_xx_xx_xxxxxx_xxxx.Changed += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xx_xx_xxxxx_xx___xxx = _xx_xx_xx_xx_xxxxxx_xxxx.Text;
                __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.__x___xx__xxxxx____x_xxx();
            };

            // The password entry is bound the same way, through its `Password` property.
            __xxxx_xx____xx____xx___.Password = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.______x___xxx_xxxx__x_xx;
            __xxxx_xx____xx____xx___.Changed += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.______x___xxx_xxxx__x_xx = __xxxx_xx____xx____xx___.Password;
                __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.__x___xx__xxxxx____x_xxx();
            };

            // This refresh is called after the text and password entries above are loaded.
            _x__xxx_x____x____x_x___();

            {
                // The item whose value equals the stored one is found with `SingleOrDefault`. That
                // method returns null when no item matches and throws if more than one item does,
                // so item values must be unique.
                var _xx_x_xx_xx_x_x__x__x_x_xx = _x___xxx_xx_x___xx_x_x.Items.SingleOrDefault(_xx_xx_xxxx___x_x_x_x_xxx_ => (_xx_xx_xxxx___x_x_x_x_xxx_ as _xxx_x__xxxxx_x__x_xx.___x___xxx___x_x_x___xx).__xx_x__x_xxx__xx_x_x_x_ == __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x__xxxxxx___x_x__x__x);
                // With no match, the first item is selected and its value is written back, so the
                // stored value and the selection agree. This requires the combo to have at least
                // one item.
                if (_xx_x_xx_xx_x_x__x__x_x_xx == null)
                {
                    _xx_x_xx_xx_x_x__x__x_x_xx = _x___xxx_xx_x___xx_x_x.Items[0];
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x__xxxxxx___x_x__x__x = ((_xxx_x__xxxxx_x__x_xx.___x___xxx___x_x_x___xx)_xx_x_xx_xx_x_x__x__x_x_xx).__xx_x__x_xxx__xx_x_x_x_;
                }

                _x___xxx_xx_x___xx_x_x.SelectedItem = _xx_x_xx_xx_x_x__x__x_x_xx;
                _x___xxx_xx_x___xx_x_x.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
                {
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x__xxxxxx___x_x__x__x = ((_xxx_x__xxxxx_x__x_xx.___x___xxx___x_x_x___xx)_x___xxx_xx_x___xx_x_x.SelectedItem).__xx_x__x_xxx__xx_x_x_x_;
                };
            }

            // The load-time value is copied into a field. Each toggle stores the flag, then calls
            // `__x__x_____xxx_xxx__x_()` and `__x___xx__xxxxx____x_xxx()`.
            _xx_xx__x_x__x_x__x__x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx___xx_x__xxxxx_xxx;
            _xxx______x__x__xxx__xxx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx___xx_x__xxxxx_xxx ? CheckBoxState.On : CheckBoxState.Off;
            _xxx______x__x__xxx__xxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx___xx_x__xxxxx_xxx = _xxx______x__x__xxx__xxx.State == CheckBoxState.On;
                __x__x_____xxx_xxx__x_();
                __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.__x___xx__xxxxx____x_xxx();
            };

            ____xxx_xx_xxxx__xx__xxx = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_x____x__x____x;
            // The entry shows the stored value passed through a helper, while the handler stores
            // the entry's raw text. `__x__x_____xxx_xxx__x_()` also runs once at load, after both
            // are set up.
            _x__x__x__x_x_____xx_xxx.Text = _xxx_xx___x_xxxxxx__xx(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_x____x__x____x);
            _x__x__x__x_x_____xx_xxx.Changed += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_x____x__x____x = _x__x__x__x_x_____xx_xxx.Text;
                __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_.__x___xx__xxxxx____x_xxx();
            };
            __x__x_____xxx_xxx__x_();

            // The float is formatted into the item text with a fixed format string, and the
            // handler parses the text back. `ToString(format)` and `float.TryParse(string)` both
            // use the current culture, so the decimal separator agrees in both directions.
            ___xx__xx_xxx_________x_.SelectedItem = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xxxx_xx_xxxxxx_x__xx_.ToString(_x____xxx__("1G/J<", "zF*¸\u000B"));
            ___xx__xx_xxx_________x_.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                float _xxxx________xx_;
                // Text that fails to parse leaves the stored value and the views untouched. A
                // parsed value is stored and also assigned directly into each `Guid.Empty` view's
                // nested object.
                if (float.TryParse(___xx__xx_xxx_________x_.SelectedItem.ToString(), out _xxxx________xx_))
                {
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xxxx_xx_xxxxxx_x__xx_ = _xxxx________xx_;
                    foreach (___xx__xx_xx_xx______x__ _xxxx_xxx_xxx___xx____x in this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                    _xxxx_xxx_xxx___xx____x.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_._xx_xx_x_xxx_xx_x_xx_xx_ = _xxxx________xx_;
                }
            };

            __x_x_xxxxx_x_xxxxxxxxx.SelectedItem = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x_xx_xxx_xxxx__xx;
            __x_x_xxxxx_x_xxxxxxxxx.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // The selected item is unboxed with `(float)`, so the items must be boxed float
                // values. Unboxing any other numeric type throws `InvalidCastException`.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x_xx_xxx_xxxx__xx = (float)__x_x_xxxxx_x_xxxxxxxxx.SelectedItem;
                foreach (var __xxxx_xxx_xx___x__x in this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                __xxxx_xxx_xx___x__x.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_.__x_x_xx___xx____();
            };

            ___x_xxxxx_x__xx_x_x_x.SelectedItem = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xxxx___x__xx___xxx_;
            ___x_xxxxx_x__xx_x_x_x.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // Items must likewise be boxed ints for this unboxing. After storing, each
                // `Guid.Empty` view gets `_xxx_x__xx____xxxxxxx_xx()` called on its nested object.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xxxx___x__xx___xxx_ = (int)___x_xxxxx_x__xx_x_x_x.SelectedItem;
                foreach (var __xxx_x_xxxx_x__xxx__x in this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                __xxx_x_xxxx_x__xxx__x.___x___x_xx____xxx_xxx._xxx_x__xx____xxxxxxx_xx();
            };

            _xxxx__xx__xx_x_x__x_xxx.SelectedItem = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x______x____xxx__;
            _xxxx__xx__xx_x_x__x_xxx.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // The selected item is cast straight to the enum, so the items must be values of
                // that enum type. The refresh method runs after storing.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x______x____xxx__ = (WelreLio.___x_xx_xx_xx_xx_x___x__.__x_xx___x_x_x__xxx)_xxxx__xx__xx_x_x__x_xxx.SelectedItem;
                this._xxx____xx_xx_xx__x____x();
            };

            _x_xxx____xx__xx__x__.SelectedItem = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_______x_x__x_x__x_x;
            _x_xxx____xx__xx__x__.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // After storing the enum, `_xx_xxx__x_x_x_xxx_x_x()` is called on each view for
                // `Guid.Empty`, directly on the view itself rather than on its nested object.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_______x_x__x_x__x_x = (Ixlerio.___xxx____xx___xxxxx_x_x)_x_xxx____xx__xx__x__.SelectedItem;
                foreach (var __xxx_x__x___xxxxx_x_x__x_x in this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                __xxx_x__x___xxxxx_x_x__x_x._xx_xxx__x_x_x_xxx_x_x();
            };

            _xx__xx_xxx_xx___xxx___x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x__x___xx_xxx_xx ? CheckBoxState.On : CheckBoxState.Off;
            _xx__xx_xxx_xx___xxx___x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x__x___xx_xxx_xx = _xx__xx_xxx_xx___xxx___x.State == CheckBoxState.On;
            };

            ____x___x__x__x_xxxx_xx_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.______xxxxx_xx_xx_xx__x_ ? CheckBoxState.On : CheckBoxState.Off;
            ____x___x__x__x_xxxx_xx_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // After this and several later toggles, each view's nested object gets
                // `__x_x_xx___xx____()` called.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.______xxxxx_xx_xx_xx__x_ = ____x___x__x__x_xxxx_xx_.State == CheckBoxState.On;
                foreach (var __x_x_x____x__xx_xx_x____ in this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                __x_x_x____x__xx_xx_x____.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_.__x_x_xx___xx____();
            };

            __xx_x____xxxx____xx_x__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_x__xx_xx__x_xx_x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            __xx_x____xxxx____xx_x__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_x__xx_xx__x_xx_x_x_ = __xx_x____xxxx____xx_x__.State == CheckBoxState.On;
            };

            _x____xx_x_xxxxxxxx__x_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._________xx_x__xxx_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            _x____xx_x_xxxxxxxx__x_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._________xx_x__xxx_xxxx = _x____xx_x_xxxxxxxx__x_x.State == CheckBoxState.On;
            };

            ___xxx__xxxxx_xxx____xx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xxxxx___x_x_x_x__ ? CheckBoxState.On : CheckBoxState.Off;
            ___xxx__xxxxx_xxx____xx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xxxxx___x_x_x_x__ = ___xxx__xxxxx_xxx____xx.State == CheckBoxState.On;
            };

            _xx_xxxx_xx__x_xxxx_x_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x___x_xx____xx_x_x__x ? CheckBoxState.On : CheckBoxState.Off;
            _xx_xxxx_xx__x_xxxx_x_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x___x_xx____xx_x_x__x = _xx_xxxx_xx__x_xxxx_x_x_.State == CheckBoxState.On;
            };

            // The two checkboxes below have their `State` neither loaded nor assigned in this
            // method. This call runs before their handlers are attached, and each handler calls it
            // again after a change.
            _x_x__x_x_xx___x__x_x_xx();
            __xx__xx_x_xxxxx_x_xx___.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // The flag is written only while the checkbox is sensitive, so state changes made
                // while the checkbox is disabled are not stored. The follow-up call also runs only
                // on that path.
                if (__xx__xx_x_xxxxx_x_xx___.Sensitive)
                {
                    __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x___xx_x___xx___xx_ = __xx__xx_x_xxxxx_x_xx___.State == CheckBoxState.On;
                    _x_x__x_x_xx___x__x_x_xx();
                }
            };
            _x____x_xx___xx___xx_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                // The mapping here is inverted: On stores false and Off stores true. The write
                // happens regardless of sensitivity.
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx___x__xx___x_x__xx_ = !(_x____x_xx___xx___xx_.State == CheckBoxState.On);
                _x_x__x_x_xx___x__x_x_xx();
            };

            _xxxxx__x_x__xxxxx_x__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x______x___x_x_x__x ? CheckBoxState.On : CheckBoxState.Off;
            _xxxxx__x_x__xxxxx_x__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x______x___x_x_x__x = _xxxxx__x_x__xxxxx_x__.State == CheckBoxState.On;
                _xxx____xx_xx_xx__x____x();
                // This flag also sets the next checkbox's sensitivity, after the refresh. The next
                // checkbox loads the same condition at startup, so the dependency holds before any
                // toggle.
                _x__x_xxx__x___x_xx_xx_x.Sensitive = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x______x___x_x_x__x;
            };

            _x__x_xxx__x___x_xx_xx_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxx_xxxxx_xx__x___x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__x_xxx__x___x_xx_xx_x.Sensitive = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x______x___x_x_x__x;
            _x__x_xxx__x___x_xx_xx_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxx_xxxxx_xx__x___x_ = _x__x_xxx__x___x_xx_xx_x.State == CheckBoxState.On;
                _xxx____xx_xx_xx__x____x();
            };

            _x_____xx__xx_xx__x__x__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____x_xx_x__xx_xxx__x___ ? CheckBoxState.On : CheckBoxState.Off;
            _x_____xx__xx_xx__x__x__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____x_xx_x__xx_xxx__x___ = _x_____xx__xx_xx__x__x__.State == CheckBoxState.On;
            };

            __xxx________x_x__xxxxxx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__xx_x_xxx_x______x_ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx________x_x__xxxxxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__xx_x_xxx_x______x_ = __xxx________x_x__xxxxxx.State == CheckBoxState.On;
                foreach (var __x_x_x____x__xx_xx_x____ in this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                __x_x_x____x__xx_xx_x____.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_.__x_x_xx___xx____();
            };

            _xxxx_xxxxx___x__x_x_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__x___x_xxxxx___xx__ ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx_xxxxx___x__x_x_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__x___x_xxxxx___xx__ = _xxxx_xxxxx___x__x_x_.State == CheckBoxState.On;
            };

            ___xxx_x_xx__xx_xxxxx_xx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx____x_xx__x__x__x_ ? CheckBoxState.On : CheckBoxState.Off;
            ___xxx_x_xx__xx_xxxxx_xx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx____x_xx__x__x__x_ = ___xxx_x_xx__xx_xxxxx_xx.State == CheckBoxState.On;
                _xxx____xx_xx_xx__x____x();
            };

            // The flag picks one of two items, and the handler stores true exactly when the first
            // of them is selected.
            _x___xxx_xxx_xxx_x__x__.SelectedItem =

              __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxxx_____xx__________ ?
                _xx_x__xx_x_x___xxxxxx__ : _x___x_x_____xxx_xxxx_x_;

            _x___xxx_xxx_xxx_x__x__.SelectionChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxxx_____xx__________ =
                  _x___xxx_xxx_xxx_x__x__.SelectedItem.Equals(_xx_x__xx_x_x___xxxxxx__);
            };

            _x__x_x__x__xx_xx__xx__x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___x_x_xxxx_xxxxx__x_x ? CheckBoxState.On : CheckBoxState.Off;
            _x__x_x__x__xx_xx__xx__x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___x_x_xxxx_xxxxx__x_x = _x__x_x__x__xx_xx__xx__x.State == CheckBoxState.On;
            };

            ___x_xxxx_x__xx__x_x_xx_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xx_xxxx_x__xx___x__ ? CheckBoxState.On : CheckBoxState.Off;
            ___x_xxxx_x__xx__x_x_xx_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xx_xxxx_x__xx___x__ = ___x_xxxx_x__xx__x_x_xx_.State == CheckBoxState.On;
            };

            __x___x_xxx____x____xxxx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xx__xxxxxx__x_xx___ ? CheckBoxState.On : CheckBoxState.Off;
            // Each view's nested object gets `________xx____x_xx_x___x(true)`, the same call the
            // earlier toggle makes.
            __x___x_xxx____x____xxxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) => {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xx__xxxxxx__x_xx___ = __x___x_xxx____x____xxxx.State == CheckBoxState.On;
                foreach (var __x_x_x____x__xx_xx_x____ in this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                    __x_x_x____x__xx_xx_x____.___x___x_xx____xxx_xxx.________xx____x_xx_x___x(true);
            };
            __xxx__x__xx_x_xxx_x___x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__x_x_xx________x_ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx__x__xx_x_xxx_x___x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_x__x_x_xx________x_ = __xxx__x__xx_x_xxx_x___x.State == CheckBoxState.On;
                foreach (var __x_x_x____x__xx_xx_x____ in
                  this._x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(Guid.Empty))
                __x_x_x____x__xx_xx_x____.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_.__x_x_xx___xx____();
            };

            // The next three toggles all store their flag and then call the same refresh method.
            __xxxxxxxx_x_xx____x_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x___xxxxx____xxx_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            __xxxxxxxx_x_xx____x_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x___xxxxx____xxx_xxxx = __xxxxxxxx_x_xx____x_x.State == CheckBoxState.On;
                _xxx____xx_xx_xx__x____x();
            };

            _xx_x_xx__x_x_x_xx___.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__xxxx_______xxxx__ ? CheckBoxState.On : CheckBoxState.Off;
            _xx_x_xx__x_x_x_xx___.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__xxxx_______xxxx__ = _xx_x_xx__x_x_x_xx___.State == CheckBoxState.On;
                _xxx____xx_xx_xx__x____x();
            };

            _xxxx_x___x_xx__x_x__x_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx__x___x_xx__x_x__xx_x ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx_x___x_xx__x_x__x_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx__x___x_xx__x_x__xx_x = _xxxx_x___x_xx__x_x__x_x.State == CheckBoxState.On;
                _xxx____xx_xx_xx__x____x();
            };

            // The remaining checkboxes are plain two-way bindings, with no refresh or dependent
            // controls.
            ___x_x_xxx___x____xx__xx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__xxxx_xxxx___xx__ ? CheckBoxState.On : CheckBoxState.Off;
            ___x_x_xxx___x____xx__xx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__xxxx_xxxx___xx__ = ___x_x_xxx___x____xx__xx.State == CheckBoxState.On;
            };

            _x___x_xxx_xxxxxxx_xxx__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx___x__xxx___xx__x ? CheckBoxState.On : CheckBoxState.Off;
            _x___x_xxx_xxxxxxx_xxx__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxxx___x__xxx___xx__x = _x___x_xxx_xxxxxxx_xxx__.State == CheckBoxState.On;
            };

            __xxxxxx_x_x_xxxx_x_x.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xxx_xxxx_xxxxx_x____ ? CheckBoxState.On : CheckBoxState.Off;
            __xxxxxx_x_x_xxxx_x_x.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xxx_xxxx_xxxxx_x____ = __xxxxxx_x_x_xxxx_x_x.State == CheckBoxState.On;
            };

            ___xx_xx___xx_x_x_xxx_.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xxx_x_x_x_xx_xx_x ? CheckBoxState.On : CheckBoxState.Off;
            ___xx_xx___xx_x_x_xxx_.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xxx_x_x_x_xx_xx_x = ___xx_xx___xx_x_x_xxx_.State == CheckBoxState.On;
            };

            _x_x_xx_xxxxxx_x__x_xxxx.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx__x____xxx_xxx_xx__xx ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_xx_xxxxxx_x__x_xxxx.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx__x____xxx_xxx_xx__xx = _x_x_xx_xxxxxx_x__x_xxxx.State == CheckBoxState.On;
            };

            _x___xx_xx_xx___xxxxxx__.State = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_xxxx__xxxx____x__x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x___xx_xx_xx___xxxxxx__.Toggled += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
            {
                __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_xxxx__xxxx____x__x_ = _x___xx_xx_xx___xxxxxx__.State == CheckBoxState.On;

            };
        }
    }
}
