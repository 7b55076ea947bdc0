/*
 * Fills each control of this window from a property on one shared object, then attaches a handler
 * that writes the control's new value back to that same property, so the shared object stays the
 * one place the values live. Most controls get their starting value before their handler is
 * attached, so loading the window cannot run those handlers. Several handlers do more: they enable
 * or disable a dependent control, call refresh helpers of this class, or walk the views returned
 * by another object and update each one. Some controls are bound only behind a feature flag or a
 * null check, and a few values are also copied into fields as they stood at load time.
 */
using System;
using System.IO;
using WelreLio._xx______x_____xxxxx__xxxxx_x.___xxxxxxx_x_x_xx_x;
using Ixlerio;
using WelreLio;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_________x__x_xxxxx;
using WelreLio._x_xxx___xxx_xxxx_x_____;
using WelreLio._x_x_xxx__x_x__x__;
using Xwt;
using Xwt.Backends;
using static _xxxxx_x___x_xx__x_xxx.____x___x__x_x___x_xxx;
using WelreLio.___xx__x_xx_____xxxx__x;
using System.Runtime.CompilerServices;
using _xxxxx_x___x_xx__x_xxx;
using System.Linq;
using WelreLio.____xx__x__x__x__x._xx__xx____xx_xxx__x;
using _x_x___x_xx_xx_xx______x;
using WelreLio._x____xxxx__x_xx____x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.Design;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class _xx_xx___x__xxx__xx__x_x : ___xx_x_x_xxxxx__xxx_x_, ITabbedWindow
    {
        /// <summary>
        /// Loads every control and subscribes its handler, one pair at a time. A new control added
        /// here should keep the same order, value first and handler second, so the initial
        /// assignment can never reach its own handler.
        /// </summary>
        private void _x_xx_x___x__x___xxxxxx()
        {
            // The slider works in tenths of the stored float: a stored 1.5 shows as 15, and the
            // handler divides by 10 to store it back.
            __xx_x_xx_x_x__xxx__x___.Value = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxxxxx____x___xx_x__x * 10;
            __xx_x_xx_x_x__xxx__x___.ValueChanged += (sender, e) =>
            {
                // Dividing by 10 reverses the load scaling: a slider value of 15 becomes 1.5f. The
                // result is cast to float because the slider's Value is a double.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxxxxx____x___xx_x__x = (float)(__xx_x_xx_x_x__xxx__x___.Value / 10);
            };
            // Uses the same tenfold scale as the slider above; a stored 0.8 appears as 8.
            _xx__x_xxxx______x_x__x.Value = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x___x_x__xxx_xx_ * 10;
            _xx__x_xxxx______x_x__x.ValueChanged += (sender, e) =>
            {
                // The stored float is written first, and only then is the refresh call made. That
                // way the refresh runs against the new value.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x___x_x__xxx_xx_ = (float)(_xx__x_xxxx______x_x__x.Value / 10);
                // The null-conditional call skips the refresh when the target object is absent,
                // while the new value is still stored.
                __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_?.__xxxx__x__x___xxxxxx__();
            };
            // The stored value goes through a conversion helper before it reaches the slider. The
            // handler uses a second helper for the reverse step, so the slider and the stored
            // property are not on the same scale.
            ___x_x_xxx______xxx___xx.Value = ___xxxx__xxx__x_xxx__x_(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x____x____x_xxx_x___x);
            ___x_x_xxx______xxx___xx.ValueChanged += (sender, e) =>
            {
                // Snaps the slider to multiples of 5. Math.Round on a double rounds halves to
                // even: 12 gives 2.4, which rounds to 2, so 10; 13 gives 2.6, which rounds to 3,
                // so 15; 12.5 gives 2.5, which rounds to 2, so 10.
                int step = 5;
                var rounded = Math.Round(___x_x_xxx______xxx___xx.Value / step) * step;
                // The work is done only when the slider sits off a multiple of 5. Assigning the
                // snapped value raises ValueChanged again, and on that second pass the value
                // already equals its rounded form, so the handler does nothing and the recursion
                // stops.
                if (___x_x_xxx______xxx___xx.Value != rounded)
                {
                    ___x_x_xxx______xxx___xx.Value = rounded;
                    // Converts the snapped slider position back into the stored unit with the
                    // helper that pairs with the one used at load.
                    double snapped = ____xxxxxxxx___x_xxx__(___x_x_xxx______xxx___xx.Value);
                    // Comparing before writing keeps the refresh call from running when snapping
                    // lands on the value already stored.
                    if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x____x____x_xxx_x___x != snapped)
                    {
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x____x____x_xxx_x___x = snapped;
                        __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_?.__xxxx__x__x___xxxxxx__();
                    }
                }
            };
            if (__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_ != null)
            {
                _ = __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._________x__xxxxx_x__x;
            }
            else
            {
                _ = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx_xx_x_x___x_xxxx___;
            }
            // The value is assigned before the helper call on the next line, so that helper sees
            // the loaded value when it runs.
            _x_x__xxxxxx__xx_x_xxxxx.Value = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xx_x_x__x__xxx____x;
            __x__x_xx_x_x___xxxxx___();
            // The check box and the control that depends on it are loaded from the same stored
            // flag. The dependent control starts disabled whenever the flag is off.
            _xx_x_x__x_x_xx_x_x_xx_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x_x_x___x__x__x_x__ ? CheckBoxState.On : CheckBoxState.Off;
            __x_x______x_x_x_x_xx_.Sensitive = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x_x_x___x__x__x_x__;
            // Each toggle writes the flag and then copies it to the dependent control's Sensitive.
            // This keeps that control usable only while the box is checked.
            _xx_x_x__x_x_xx_x_x_xx_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x_x_x___x__x__x_x__ = _xx_x_x__x_x_xx_x_x_xx_.State == CheckBoxState.On;
                __x_x______x_x_x_x_xx_.Sensitive = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x_x_x___x__x__x_x__;
            };
            __xx_x_xxx_____x_x____x_();
            // From here on, most check boxes follow one form: State is On exactly when the stored
            // bool is true, and Toggled writes State == On back. Only the handlers that differ
            // from this form are commented below.
            _x_____xxxx__xx__x_x_x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__ ? CheckBoxState.On : CheckBoxState.Off;
            _x_____xxxx__xx__x_x_x_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__ = _x_____xxxx__xx__x_x_x_.State == CheckBoxState.On;
            };
            _x__xx__x___xxxx_x_xxx__.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_xx__x_xxxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xx__x___xxxx_x_xxx__.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_xx__x_xxxx_x_ = _x__xx__x___xxxx_x_xxx__.State == CheckBoxState.On;
            };
            __x__xxxx_x_____xx____.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____x___xx_x___xxx_x__ ? CheckBoxState.On : CheckBoxState.Off;
            __x__xxxx_x_____xx____.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____x___xx_x___xxx_x__ = __x__xxxx_x_____xx____.State == CheckBoxState.On;
            };
            _xx_x_xxx___________xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x___xx_x__xxx_x__x ? CheckBoxState.On : CheckBoxState.Off;
            // Besides storing its own flag, this box enables or disables the check box loaded just
            // below it. Disabling does not clear that box's own stored value.
            _xx_x_xxx___________xx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x___xx_x__xxx_x__x = _xx_x_xxx___________xx.State == CheckBoxState.On;
                ____xxx_x________xx_x_x.Sensitive = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x___xx_x__xxx_x__x;
            };
            // The second box takes its State from its own flag but its Sensitive from the first
            // box's flag. A checked but disabled box therefore keeps its stored value untouched.
            ____xxx_x________xx_x_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx___x_x___xx_xx___ ? CheckBoxState.On : CheckBoxState.Off;
            ____xxx_x________xx_x_x.Sensitive = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x___xx_x__xxx_x__x;
            ____xxx_x________xx_x_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx___x_x___xx_xx___ = ____xxx_x________xx_x_x.State == CheckBoxState.On;
            };
            __xxx__xxxx_xx__xx_xx__.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__x_xxx_x_x___x_x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx__xxxx_xx__xx_xx__.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__x_xxx_x_x___x_x_xx_ = __xxx__xxxx_xx__xx_xx__.State == CheckBoxState.On;
            };
            ____x_x_x___x____xx_xxx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xxxxx_x_xxx_xx_x_xx ? CheckBoxState.On : CheckBoxState.Off;
            ____x_x_x___x____xx_xxx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xxxxx_x_xxx_xx_x_xx = ____x_x_x___x____xx_xxx.State == CheckBoxState.On;
            };
            _xx___xx_x___xxx_xx_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_x___xxxx_xxx__xx ? CheckBoxState.On : CheckBoxState.Off;
            _xx___xx_x___xxx_xx_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_x___xxxx_xxx__xx = _xx___xx_x___xxx_xx_.State == CheckBoxState.On;
            };
            // This box is loaded and wired only when the feature flag is on. When the flag is off,
            // the control keeps its default state and changes to it are never stored.
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
            {
                _x____xx_x____x_xxx__x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x__x_x__x_x_xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
                _x____xx_x____x_xxx__x_.Toggled += (sender, e) =>
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x__x_x__x_x_xx_x_ = _x____xx_x____x_xxx__x_.State == CheckBoxState.On;
                };
            }
            // After storing the flag, the handler refreshes the optional object when it exists,
            // then enables or disables the dependent box below according to the new value.
            ___x_xx_xx____xx_xxx___x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx______x_x__x__x_x__xx ? CheckBoxState.On : CheckBoxState.Off;
            ___x_xx_xx____xx_xxx___x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx______x_x__x__x_x__xx = ___x_xx_xx____xx_xxx___x.State == CheckBoxState.On;
                // The null check lets the flag be changed even when that object has not been
                // created; the refresh is simply skipped then.
                if (__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______ != null)
                {
                    __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______._x____xx____x_xxxx_xx_x._xxxx__xxxxxxxx___xx__xx();
                }
                ____x_xxxxx_xxx__xxxxxx.Sensitive = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx______x_x__x__x_x__xx;
            };
            // The dependent box starts disabled when the controlling flag above is off, whatever
            // its own stored value is.
            ____x_xxxxx_xxx__xxxxxx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxxx_x___x_xxx_xx__xx ? CheckBoxState.On : CheckBoxState.Off;
            ____x_xxxxx_xxx__xxxxxx.Sensitive = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx______x_x__x__x_x__xx;
            ____x_xxxxx_xxx__xxxxxx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxxx_x___x_xxx_xx__xx = ____x_xxxxx_xxx__xxxxxx.State == CheckBoxState.On;
                // This toggle triggers the same refresh as the controlling box, so either flag
                // changing updates that object.
                if (__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______ != null)
                {
                    __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______._x____xx____x_xxxx_xx_x._xxxx__xxxxxxxx___xx__xx();
                }
            };
            _x__xxxxx__xxxxxxx_x_x_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_xxx_x_xx__xxxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xxxxx__xxxxxxx_x_x_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_xxx_x_xx__xxxx_x_ = _x__xxxxx__xxxxxxx_x_x_x.State == CheckBoxState.On;
            };
            ____xx__xx__xx__xxx____.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xx_xxx_x_xxx________x ? CheckBoxState.On : CheckBoxState.Off;
            ____xx__xx__xx__xxx____.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xx_xxx_x_xxx________x = ____xx__xx__xx__xxx____.State == CheckBoxState.On;
            };
            __x_xxx___x_x_xx__x____x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xxxx_x_xx_x_x_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            __x_xxx___x_x_xx__x____x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xxxx_x_xx_x_x_xxxx = __x_xxx___x_x_xx__x____x.State == CheckBoxState.On;
            };
            _x_x_x___x__xxx_xxxxxx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_xx_xxxxxx_x_x_x_____ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x___x__xxx_xxxxxx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_xx_xxxxxx_x_x_x_____ = _x_x_x___x__xxx_xxxxxx.State == CheckBoxState.On;
            };
            // Only this box's State is loaded from the stored flag.
            __xxx_x__xxx_x_x_____xxx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._____x_xx____xx_xx_xx_x ? CheckBoxState.On : CheckBoxState.Off;
            __xxx_x__xxx_x_x_____xxx.Toggled += (sender, e) =>
            {
                // Unlike its neighbours, this handler does not assign the stored flag. It builds a
                // new ___xx__x__xxx_xx_xx___xx from a constant and passes it to the object
                // returned by the generic lookup, leaving any change of state to that object.
                _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________.__x_x__x_xxxxxx_xx_xx_x>()._x____xx_xx__x__xxxxx(new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x._x_x_xxx_xx__x___xx__x));
            };
            _x_x_x_x_xxxx_x_xxxxx_x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x____xxx___x_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            // After storing the flag, every item returned by the enumeration is told to update
            // through a call with false, so items that already exist pick up the change.
            _x_x_x_x_xxxx_x_xxxxx_x_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x____xxx___x_xxxx = _x_x_x_x_xxxx_x_xxxxx_x_.State == CheckBoxState.On;
                foreach (var item in __x_xx____xxx_x__xx___x.___x_x__x_xxx_x_x_x____())
                {
                    item.___x_x__xxx___x__xxxx___(false);
                }
            };
            // Bound only when the accessibility feature flag is on; when it is off, this box keeps
            // its default state and is not wired.
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
            {
                _xxxx_x___xxxxxxx__xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx___x_xx__x____xx_x___ ? CheckBoxState.On : CheckBoxState.Off;
                _xxxx_x___xxxxxxx__xx.Toggled += (sender, e) =>
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx___x_xx__x____xx_x___ = _xxxx_x___xxxxxxx__xx.State == CheckBoxState.On;
                };
            }
            _x___x__xxx_x_x__x__xxx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx__xxx_xx_______xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x___x__xxx_x_x__x__xxx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx__xxx_xx_______xx_x_ = _x___x__xxx_x_x__x__xxx.State == CheckBoxState.On;
            };
            _xxxx__x__xxx_xx_xx_x__.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx____xxx_xxx_xxxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx__x__xxx_xx_xx_x__.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx____xxx_xxx_xxxxxx_ = _xxxx__x__xxx_xx_xx_x__.State == CheckBoxState.On;
            };
            __xx___xx_x__xxxxx_x_x__.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x__xxx_x_____xxxxxx__ ? CheckBoxState.On : CheckBoxState.Off;
            __xx___xx_x__xxxxx_x_x__.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x__xxx_x_____xxxxxx__ = __xx___xx_x__xxxxx_x_x__.State == CheckBoxState.On;
            };
            __x_xx__xx_x_x__xx__xx_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xx__xxx_xx_xxx_x_x_x ? CheckBoxState.On : CheckBoxState.Off;
            __x_xx__xx_x_x__xx__xx_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xx__xxx_xx_xxx_x_x_x = __x_xx__xx_x_x__xx__xx_x.State == CheckBoxState.On;
            };
            // The box state and the text field are both loaded before the visibility check. As a
            // result, the hidden field still holds the stored text.
            _x_____xx__x__xxx_xxx_xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx_xx_xxxx_x_x_xx_x__ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx_xxx___x____xxxx_.Text = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x____xxx_____xx_xx_x_x;
            // When the flag is off, the three related controls are made fully transparent rather
            // than removed, so they keep their place in the layout.
            if (!__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx_xx_xxxx_x_x_xx_x__)
            {
                _x_xxx__xx_x_x__x___xx__.Opacity = 0;
                __xxx_xxx___x____xxxx_.Opacity = 0;
                __xx__xxx_x____x_x___.Opacity = 0;
            }
            // Toggling sets the opacity of all three controls to 1 or 0 to match and stores the
            // flag. The refresh helper then runs, so its output reflects the new visibility.
            _x_____xx__x__xxx_xxx_xx.Toggled += (sender, e) =>
            {
                var visible = _x_____xx__x__xxx_xxx_xx.State == CheckBoxState.On;
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx_xx_xxxx_x_x_xx_x__ = visible;
                _x_xxx__xx_x_x__x___xx__.Opacity = visible ? 1 : 0;
                __xxx_xxx___x____xxxx_.Opacity = visible ? 1 : 0;
                __xx__xxx_x____x_x___.Opacity = visible ? 1 : 0;
                _xxxxx_xxx_xx__xx___xx_x();
            };
            __xxx_xxx___x____xxxx_.Changed += (sender, e) =>
            {
                // The text is stored only when the validator accepts it. Invalid text stays in the
                // field but the stored value keeps its last accepted text.
                if (_xxx_x_x_xxx__xxxx__x_xx.______xx_xxxxx___x_x____.___x___xxx_x_x__x__xxx__(__xxx_xxx___x____xxxx_.Text))
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x____xxx_____xx_xx_x_x = __xxx_xxx___x____xxxx_.Text;
                }
                // The helper runs on every edit, valid or not, so whatever it derives from the
                // field is updated even while the text is rejected.
                _xxxxx_xxx_xx__xx___xx_x();
            };
            // Running the helper once here makes its output match the values loaded above before
            // the user changes anything.
            _xxxxx_xxx_xx__xx___xx_x();
            _xxxx_x_xx_xx_xx____xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx__x_x___xx ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx_x_xx_xx_xx____xx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx__x_x___xx = _xxxx_x_xx_xx_xx____xx.State == CheckBoxState.On;
                // Storing the flag comes first so that the helper reads the updated value.
                _xxx____x____xxxx_x___x_();
            };
            // These two fields keep the values as they were when the window was filled. The combo
            // handler below changes only the stored properties, not these fields.
            __xxxx_x_xxx_xxx_xx_x = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx__x___x_x___x_xx__;
            __x__x_xxx_xxxxxxx = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx_x_____xx__x___xxx;
            // The combo is laid out in one of two ways depending on this check. In the two-entry
            // form, index 1 means the second flag is true and index 0 means false.
            if (!__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x_x_xxxxxx____x_x_x_x())
            {
                _xx____x__x_xx_x_xx__xxx.SelectedIndex = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx_x_____xx__x___xxx ? 1 : 0;
                _xx____x__x_xx_x_xx__xxx.SelectionChanged += (sender, e) =>
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx_x_____xx__x___xxx = _xx____x__x_xx_x_xx__xxx.SelectedIndex == 1;
                };
            }
            else
            {
                // In the three-entry form, index 0 stands for the first flag being on. Indexes 1
                // and 2 both mean it is off, and they then choose the second flag: 2 gives true
                // and 1 gives false. For example, first false and second true loads index 2.
                if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx__x___x_x___x_xx__)
                {
                    _xx____x__x_xx_x_xx__xxx.SelectedIndex = 0;
                }
                else
                {
                    _xx____x__x_xx_x_xx__xxx.SelectedIndex = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx_x_____xx__x___xxx ? 2 : 1;
                }
                _xx____x__x_xx_x_xx__xxx.SelectionChanged += (sender, e) =>
                {
                    // Choosing index 0 sets only the first flag and leaves the second as it was,
                    // so returning to index 1 or 2 later overwrites it.
                    if (_xx____x__x_xx_x_xx__xxx.SelectedIndex == 0)
                    {
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx__x___x_x___x_xx__ = true;
                    }
                    else
                    {
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx__x___x_x___x_xx__ = false;
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx_x_____xx__x___xxx = _xx____x__x_xx_x_xx__xxx.SelectedIndex == 2;
                    }
                };
            }
            // Caches the stored flag in a field at load time, next to the box that edits the
            // stored value itself.
            _x_xxx_xx_x___x__x = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx______xx_x_xxx_x_;
            _xx_xx__xx___xxxxxxx__xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx______xx_x_xxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xx_xx__xx___xxxxxxx__xx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx______xx_x_xxx_x_ = _xx_xx__xx___xxxxxxx__xx.State == CheckBoxState.On;
            };
            _x__xxxxx___x__x_x_xxx_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx____xxx_xxxxxx_xxxx__ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xxxxx___x__x_x_xxx_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx____xxx_xxxxxx_xxxx__ = _x__xxxxx___x__x_x_xxx_x.State == CheckBoxState.On;
                // After storing the flag, the helper runs so that state derived from it is
                // recomputed. The same helper follows several toggles below.
                ______x_x_xx__xxxxxxx__x();
            };
            ___xx______xx_____xxx_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____x____xx___xxx___x_ ? CheckBoxState.On : CheckBoxState.Off;
            ___xx______xx_____xxx_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____x____xx___xxx___x_ = ___xx______xx_____xxx_x.State == CheckBoxState.On;
                _xxx____x____xxxx_x___x_();
            };
            _x_xxx__x_x__x_x__xxxx_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x_x_x___x__xx_xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
            _x_xxx__x_x__x_x__xxxx_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x_x_x___x__xx_xxxx_x = _x_xxx__x_x__x_x__xxxx_x.State == CheckBoxState.On;
            };
            __xx_xxx_xxxxx__x_x___xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x__x_x_x__x_xx____x_ ? CheckBoxState.On : CheckBoxState.Off;
            __xx_xxx_xxxxx__x_x___xx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x__x_x_x__x_xx____x_ = __xx_xxx_xxxxx__x_x___xx.State == CheckBoxState.On;
                ______x_x_xx__xxxxxxx__x();
            };
            ___xxx__x__x__x_xxxxx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x____xxx_xx_xx___x__x ? CheckBoxState.On : CheckBoxState.Off;
            ___xxx__x__x__x_xxxxx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x____xxx_xx_xx___x__x = ___xxx__x__x__x_xxxxx.State == CheckBoxState.On;
                ______x_x_xx__xxxxxxx__x();
            };
            ___x_xxxxx_x______xxx_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x_xx__x_xx_xxx___x ? CheckBoxState.On : CheckBoxState.Off;
            ___x_xxxxx_x______xxx_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x_xx__x_xx_xxx___x = ___x_xxxxx_x______xxx_x.State == CheckBoxState.On;
                ______x_x_xx__xxxxxxx__x();
            };
            ____x__x_xx__xx_x__xx_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x__x_xx_xx__xx__x__xx ? CheckBoxState.On : CheckBoxState.Off;
            ____x__x_xx__xx_x__xx_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x__x_xx_xx__xx__x__xx = ____x__x_xx__xx_x__xx_.State == CheckBoxState.On;
                // Guid.Empty is passed to get the views, and each one is told to update with true,
                // so open views pick up the new flag without being reopened.
                foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                {
                    view._x____xx____x_xxxx_xx_x.__xx___xx__x_x_x_x_xx__x(true);
                }
            };
            // The enum value is used directly as the combo index, so the combo's items must stay
            // in the same order as the enum's numeric values.
            ____x__x_xxxx_xxxxx__x_.SelectedIndex = (int)__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____x__xx___x__xxxx_xxx_;
            ____x__x_xxxx_xxxxx__x_.SelectionChanged += (sender, e) =>
            {
                // The reverse cast turns the selected index back into the enum, then each view
                // returned for Guid.Empty is asked to update.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____x__xx___x__xxxx_xxx_ = (WelreLio._x_x___x_xx_xx_xx______x.__xxx_x__x_xx_xxxxx_xxx_)____x__x_xxxx_xxxxx__x_.SelectedIndex;
                foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                {
                    view._x____xx____x_xxxx_xx_x.__xxxxxx_xx___x_xxxx__();
                }
            };
            ___xx_x_x_x___x___xxxxxx.SelectedIndex = (int)__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x__x_x_xxx_xxxxxx___;
            ___xx_x_x_x___x___xxxxxx.SelectionChanged += (sender, e) =>
            {
                // Relies on the same index-to-enum ordering as the load above; an index with no
                // matching member would still be cast without error.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x__x_x_xxx_xxxxxx___ = (Ixlerio.___xxxx_x_________x__)___xx_x_x_x___x___xxxxxx.SelectedIndex;
            };
            // Selects by the stored string, and the handler stores SelectedText back, so the
            // stored value is always one of the combo's displayed texts.
            _____xx_x_x__xxx_x_.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx___x_____xx_xx___x;
            _____xx_x_x__xxx_x_.SelectionChanged += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx___x_____xx_xx___x = _____xx_x_x__xxx_x_.SelectedText;
            };
            // Shows one of two localized texts depending on the flag. Both texts come from GetText
            // with index 0 and false.
            _xxxx_x___xx__x__xx_____.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxx_x_xxxx_xx__x ? WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("", ""), 0, false) : WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("mYVR*+}\n\u0013\r\t\u0013\u000FáåñüÓ\u0089þÚÎ·¸°±«", "¹\u0017^ùº³D¹@"), 0, false);
            _xxxx_x___xx__x__xx_____.SelectionChanged += (sender, e) =>
            {
                // The flag becomes true exactly when the selected text equals the looked-up text.
                // Any other selection stores false.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxx_x_xxxx_xx__x = _xxxx_x___xx__x__xx_____.SelectedText == WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("¬\u0086\u0097\u0091jk=JSMISO!%1<\u0013I\"\u0014\u0012çùòùïÃ", "\u0087+\r)5|\"0\u008A"), 0, false);
            };
            _xx__x______xx_xxxx__x_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx_x__x__xxx__xx__xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _xx__x______xx_xxxx__x_x.Toggled += (sender, e) =>
            {
                // A command is sent only when the new state differs from the stored flag. This
                // handler never assigns the flag itself, so repeated toggles back to the stored
                // value do nothing.
                if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx_x__x__xxx__xx__xx_ != (_xx__x______xx_xxxx__x_x.State == CheckBoxState.On))
                {
                    _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________._xxxxxxxxx_x__x__x_x_xxx>()._x____xx_xx__x__xxxxx(new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
                }
            };
            ___xx_xxxx_xx_x__x__xxx_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_____xxxxxxxxxxxx_xxx_ ? CheckBoxState.On : CheckBoxState.Off;
            ___xx_xxxx_xx_x__x__xxx_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_____xxxxxxxxxxxx_xxx_ = ___xx_xxxx_xx_x__x__xxx_.State == CheckBoxState.On;
                ______x_x_xx__xxxxxxx__x();
            };
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
            {
                // This box is inverted: checked means the stored flag is false. The handler
                // negates the state back the same way before storing it.
                _xxx___xxx__x___xx______.State = !__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx__x_____xxxxx_xxx ? CheckBoxState.On : CheckBoxState.Off;
                _xxx___xxx__x___xx______.Toggled += (sender, e) =>
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx__x_____xxxxx_xxx = !(_xxx___xxx__x___xx______.State == CheckBoxState.On);
                    ______x_x_xx__xxxxxxx__x();
                };
            }
            // Another index-as-enum binding; the combo's item order must match the enum's values.
            _xxxx_x_x___xxxx_____x_.SelectedIndex = (int)__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__x_xx__x___x__xx_xxx;
            _xxxx_x_x___xxxx_____x_.SelectionChanged += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__x_xx__x___x__xx_xxx = (WelreLio._x_x___x_xx_xx_xx______x.____x__xxxxx_x_xxx_x__)_xxxx_x_x___xxxx_____x_.SelectedIndex;
            };
            ___xx____xxx_xx__xxx_x__.SelectedIndex = (int)__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_x_xxx__xxx__x____;
            ___xx____xxx_xx__xxx_x__.SelectionChanged += (sender, e) =>
            {
                // The two combos here share an enum type but write different properties. Each one
                // runs the refresh helper after storing.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_x_xxx__xxx__x____ = (WelreLio._x_x___x_xx_xx_xx______x._x_x_x__xx_xx_x___x)___xx____xxx_xx__xxx_x__.SelectedIndex;
                ______x_x_xx__xxxxxxx__x();
            };
            _x__xxxxxx__xxx______xx_.SelectedIndex = (int)__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x____x__xx_x___xxx___x_;
            _x__xxxxxx__xxx______xx_.SelectionChanged += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x____x__xx_x___xxx___x_ = (WelreLio._x_x___x_xx_xx_xx______x._x_x_x__xx_xx_x___x)_x__xxxxxx__xxx______xx_.SelectedIndex;
                ______x_x_xx__xxxxxxx__x();
            };
            // Each of the three enum values selects its own item object. Any other value leaves
            // the combo's selection as it was.
            var renderer = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_xx_x___xx___x_x;
            switch (renderer)
            {
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.XWT:
                    __xxxx__xx_xx_x_xx_xxx.SelectedItem = ___x_x_xx_xx__xx_x___;
                    break;
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.Unity3d:
                    __xxxx__xx_xx_x_xx_xxx.SelectedItem = __x___xx__x_____x_x_xx__;
                    break;
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.WPF:
                    __xxxx__xx_xx_x_xx_xxx.SelectedItem = _x_x_x__x_xxxxx_x_x__xx_;
                    break;
            }
            __xxxx__xx_xx_x_xx_xxx.SelectionChanged += (sender, e) =>
            {
                // The handler maps the selected item back by comparing it with the same three item
                // objects. A selection that matches none of them leaves the stored value
                // unchanged.
                if (__xxxx__xx_xx_x_xx_xxx.SelectedItem.Equals(_x_x_x__x_xxxxx_x_x__xx_))
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_xx_x___xx___x_x = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.WPF;
                }
                else if (__xxxx__xx_xx_x_xx_xxx.SelectedItem.Equals(__x___xx__x_____x_x_xx__))
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_xx_x___xx___x_x = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.Unity3d;
                }
                else if (__xxxx__xx_xx_x_xx_xxx.SelectedItem.Equals(___x_x_xx_xx__xx_x___))
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_xx_x___xx___x_x = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.XWT;
                }
            };
            // Two item objects stand for true and false; the handler stores true only when the
            // first one is selected.
            __xx_x__xxxx_____xx____.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xxx_x_x_x__x_x__x___ ? _xxx_x_xxxx_xx_x_x_xxx__ : _____x____x__x______xx__;
            __xx_x__xxxx_____xx____.SelectionChanged += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xxx_x_x_x__x_x__x___ = __xx_x__xxxx_____xx____.SelectedItem.Equals(_xxx_x_xxxx_xx_x_x_xxx__);
            };
            {
                // The braces scope these three texts so that both the load code and the handler
                // closure compare against the same strings.
                string offText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("ëßÜ¨¤µ÷°\u0095\u008B\u0093\u0099vn|zET\0{Y5/#", "\u0007p\u000C,\u009DA"), 0, false);
                string onText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("PrCE_P\u0010\u0015>6<\u0004\u001A\n\u0018\u001Eáø¼ØÌÐÏÌÏ", "@'TXÑå"), 0, false);
                string allText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("\u0084®¯¹³\u0084Ä¡\u008AeakgyMITK\u0011\t#8\"$\u001B\u0015\u0012+õèòîÄÛ", "íò\u009BD±SÓ\u0019V"), 0, false);
                // The two flags map to three choices. First flag off shows the first text whatever
                // the second flag is. First on and second off shows the second text, and both on
                // shows the third.
                if (!__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_xxx_x_x_x_x__x__x_)
                {
                    _x__x_x_xx_x_xxx_x_x__x_.SelectedItem = offText;
                }
                else if (!__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_xx_x____xx___)
                {
                    _x__x_x_xx_x_xxx_x_x__x_.SelectedItem = onText;
                }
                else
                {
                    _x__x_x_xx_x_xxx_x_x__x_.SelectedItem = allText;
                }
                _x__x_x_xx_x_xxx_x_x__x_.SelectionChanged += (sender, e) =>
                {
                    // The selection is turned into a string and compared with the three texts.
                    // Each match writes both flags, so the pair false/true is never produced by
                    // this control.
                    var selected = ((object)_x__x_x_xx_x_xxx_x_x__x_.SelectedItem).ToString();
                    if (selected == onText)
                    {
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_xxx_x_x_x_x__x__x_ = true;
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_xx_x____xx___ = false;
                    }
                    else if (selected == allText)
                    {
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_xxx_x_x_x_x__x__x_ = true;
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_xx_x____xx___ = true;
                    }
                    else if (selected == offText)
                    {
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_xxx_x_x_x_x__x__x_ = false;
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_xx_x____xx___ = false;
                    }
                };
            }
            // A stored value that is not among the items is replaced with the Information member's
            // name before selecting, so the combo always starts on an item from its own list.
            if (!_xx_x_x__x__x____x_x_xx.Items.Contains(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x_x_x__xxx_xx_xxx_x))
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x_x_x__xxx_xx_xxx_x = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xx__x__x_x__x_x___x_.Information.ToString();
            }
            _xx_x_x__x__x____x_x_xx.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x_x_x__xxx_xx_xxx_x;
            _xx_x_x__x__x____x_x_xx.SelectionChanged += (sender, e) =>
            {
                // The selected item is stored as its ToString text, which matches the strings the
                // list holds.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_x_x_x__xxx_xx_xxx_x = _xx_x_x__x__x____x_x_xx.SelectedItem.ToString();
            };
            // This check box may be null, so it is loaded and wired only when it exists.
            if (__x___x_x_x___xx___x_xx_ != null)
            {
                __x___x_x_x___xx___x_xx_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx____x_____xxx_xxxx ? CheckBoxState.On : CheckBoxState.Off;
                __x___x_x_x___xx___x_xx_.Toggled += (sender, e) =>
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx____x_____xxx_xxxx = __x___x_x_x___xx___x_xx_.State == CheckBoxState.On;
                };
            }
            // The field keeps the value from load time, while the handler below changes the stored
            // property.
            _x__xxx_xx__x__x__xxxxx = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_;
            _xx_x_xx_xxxxx_x______x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xx_x_xx_xxxxx_x______x_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_ = _xx_x_xx_xxxxx_x______x_.State == CheckBoxState.On;
                // The new value is also passed on to another object's method right away, so that
                // object does not need to read the stored property again.
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x____x_x_x__xxxx___x__(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_);
            };
            ___x_x____xx_____x_x____ = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___xxx_____x_x__x___;
            ___x__x_xxxx_x_xx_x___.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___xxx_____x_x__x___ ? CheckBoxState.On : CheckBoxState.Off;
            ___x__x_xxxx_x_xx_x___.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___xxx_____x_x__x___ = ___x__x_xxxx_x_xx_x___.State == CheckBoxState.On;
            };
            __xxx_xxx__x__x____x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx_xxxxx______xx__x_ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx_xxx__x__x____x_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx_xxxxx______xx__x_ = __xxx_xxx__x__x____x_.State == CheckBoxState.On;
                // Two helpers run after storing; this one comes before the general refresh helper.
                _xxxx___xxx_x_x_xxx___xx();
                ______x_x_xx__xxxxxxx__x();
            };
            _x_x_xx__x_xxxx_x_x_x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_xx__x_xxxx_xx__x__ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_xx__x_xxxx_x_x_x_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_xx__x_xxxx_xx__x__ = _x_x_xx__x_xxxx_x_x_x_.State == CheckBoxState.On;
                ______x_x_xx__xxxxxxx__x();
            };
            // Keeps the load-time value in a field before the combo is bound.
            _xx_xxxx_x_xxx__xx__xx__ = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x____x_xxxx_x_xxxxx;
            // The combo index is the stored value's position in the shared list, and IndexOf
            // returns -1 when the value is missing. The handler indexes the same list, so the
            // combo's items must stay in the list's order.
            _x_xxxxx_xxxxx_____xx__x.SelectedIndex = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.__xx__x_xx_x___xxx__xx.IndexOf(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x____x_xxxx_x_xxxxx);
            _x_xxxxx_xxxxx_____xx__x.SelectionChanged += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x____x_xxxx_x_xxxxx = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.__xx__x_xx_x___xxx__xx[_x_xxxxx_xxxxx_____xx__x.SelectedIndex];
            };
            _xx____x_____xx__x_x_xxx = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xx___x__x_x______;
            // Same position-in-list binding, against a different list and property.
            __xxx__x_____xx_xxxx_.SelectedIndex = Ixlerio.__xxx_x_xxxxxxx_x______._xx__x__xx_xx__x____x__.IndexOf(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xx___x__x_x______);
            __xxx__x_____xx_xxxx_.SelectionChanged += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xx___x__x_x______ = Ixlerio.__xxx_x_xxxxxxx_x______._xx__x__xx_xx__x____x__[__xxx__x_____xx_xxxx_.SelectedIndex];
            };
            // The label text comes from a method call and is set only once here; nothing below
            // updates it.
            ___x__xxxxxx__xx_xx_xxx_.Text = __x_x_xx____x____xx_x_x.__x_____xx_xx_x_________();
            __x_xx_x_x_xxx_x___xxx_.Clicked += (sender, e) =>
            {
                // A question with two localized choices is shown, and the folder dialog opens only
                // when the returned answer equals one specific localized text.
                if (__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("=éæâúû\u008DúÃÝÙ£¿±µ\u0081\u008C\u0083Ù½nlz|GzDXL$+6\u0016\u000E\u000B\u000E\u0002\u0014ëåÅøÒÉÇÛÛ", "¥ýmh\u0002²y\u0080·\txÜè"), 0, false), WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("àÂÓÕ¯\u00A0à\u0085®\u0086\u008C\u0094\u008Aeimpo\riYYQ!(\u0007/\r\u001B\u0011\u0010\u001BÉãðûÕÁÀØê¥¹¼°\u008E\u0080", "7\u008A\u001BÇ;2\n4¨"), 1, false), new string[] { WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("", "ux;\u00AD¬yÖ"), 0, false), WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("", "\u0093WôùÉ-ûZFy"), 0, false) }) == WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("µ\u008Bry{u\u000Cf{", "àw\u0091\u000Eg¨Â"), 0, false))
                {
                    var dialog = new SelectFolderDialog(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("|V'!;<L9\u0002\u0012\u0018àþöôÂÍÜ\u0098î¡§·º\u0094¥\u009C\u0094\u0095jxTvLCKGx*+=782\u0004\0\u0017ç", ""), 0, false));
                    // Cancelling the dialog returns before anything is passed on, so the method
                    // below is called only with a chosen folder.
                    if (!dialog.Run(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x))
                    {
                        return;
                    }
                    // The chosen folder goes to the method together with false.
                    __x_x_xx____x____xx_x_x.__x____x__xx_x_x__xxxxx_(dialog.Folder, false);
                }
            };
            // Keeps the stored path as it was at load in a field; the button and box below change
            // only the stored property.
            __xx_xx__xx_xx_xx___x__x = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x_xxx_x_xx_;
            _xx_____x_xxxxx_x_xx_.Text = __x_x_xx____x____xx_x_x._x__x_xxx__x__x_xxxx__._x_xx__x_xx__x__x_x___x;
            __x____xxx_x_xxxx__xxx__.Clicked += (sender, e) =>
            {
                var dialog = new SelectFolderDialog(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("\b:;\r\u0007\u0008X-öîôüÒÂÀÖÙ°ä\u0082½³\u0083\u008E\u0080¹qkxvl`BX_\';\u0014>?\t\u0003\u0014.èüãó", "©Ãhv\u0012ê¿AIý\u0007"), 0, false));
                if (!dialog.Run(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x))
                {
                    return;
                }
                // Adds a fixed name to the chosen folder. The same combined path is written both
                // to the text field and to the stored property.
                var path = Path.Combine(dialog.Folder, _x____x__x_xx_x__x____x_("", "õQºÞè×"));
                _xx_____x_xxxxx_x_xx_.Text = path;
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x_xxx_x_xx_ = path;
            };
            // The box is checked exactly when no path is stored. The helper then runs once so
            // dependent controls match.
            __xx____x_x_xxx_xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x_xxx_x_xx_ == null ? CheckBoxState.On : CheckBoxState.Off;
            __xxx_xxx_x_xxxxxxxxx__x();
            __xx____x_x_xxx_xx.Toggled += (sender, e) =>
            {
                // Checking the box clears a stored path. When no path was set, there is nothing to
                // clear.
                if (__xx____x_x_xxx_xx.State == CheckBoxState.On && __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x_xxx_x_xx_ != null)
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x_xxx_x_xx_ = null;
                }
                else if (__xx____x_x_xxx_xx.State == CheckBoxState.Off && __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("\u000E893\t\nZ+ðìöòìÀÂÐß²æ\u008C¾¼\u008A\u008C\u0097®nzd\u007FsCo[K%$::.\u001A=\u0010\n\u0011ïãó", "\u009Ag\"&5tad\u008Dc"), 0, false), WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("", ""), 1, false), new string[] { WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("ÔèÐßÝ×î\u0084¯»¿\u0086\u0086", "¨á1Úúó¼È"), 0, false), WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("úÊ²¹»µÌ¦»", ""), 0, false) }) == WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x____x__x_xx_x__x____x_("", "ô1²\u0004±%"), 0, false))
                {
                    __xx____x_x_xxx_xx.State = CheckBoxState.On;
                }
                // The helper runs at the end of every toggle, whichever branch was taken.
                __xxx_xxx_x_xxxxxxxxx__x();
            };
            _xx__x__xxx_xxx___xxx_x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x___x_x___x_xx__x_x ? CheckBoxState.On : CheckBoxState.Off;
            _xx__x__xxx_xxx___xxx_x_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x___x_x___x_xx__x_x = _xx__x__xxx_xxx___xxx_x_.State == CheckBoxState.On;
                // After storing, this class's helper runs and then the method on the other object.
                // The four text fields below end with the same method call.
                ___x__xx__xxxx___xx__xxx();
                __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_xxxxx__x_xx_xxxx__();
            };
            ___xx_xxxx_xxxxxxx____x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx_xxx_x___xxx_____x ? CheckBoxState.On : CheckBoxState.Off;
            ___xx_xxxx_xxxxxxx____x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx_xxx_x___xxx_____x = ___xx_xxxx_xxxxxxx____x.State == CheckBoxState.On;
                ___x__xx__xxxx___xx__xxx();
                __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_xxxxx__x_xx_xxxx__();
            };
            _xxx_x_xxxx_x_x_xxx___.Text = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx_xxx_xx___x_x__xxxx;
            _xxx_x_xxxx_x_x_xxx___.Changed += (sender, e) =>
            {
                // Every edit stores the raw text at once and calls the same method, so the other
                // object is updated on each keystroke.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx_xxx_xx___x_x__xxxx = _xxx_x_xxxx_x_x_xxx___.Text;
                __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_xxxxx__x_xx_xxxx__();
            };
            __x__xx_xxx__xxxxxxxx_x_.Text = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xx_x_x______xxx___x__;
            __x__xx_xxx__xxxxxxxx_x_.Changed += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xx_x_x______xxx___x__ = __x__xx_xxx__xxxxxxxx_x_.Text;
                __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_xxxxx__x_xx_xxxx__();
            };
            _x_x_xxx_xx__xx_x__x__xx.Text = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x__xxx___xx_x__x_;
            _x_x_xxx_xx__xx_x__x__xx.Changed += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x__xxx___xx_x__x_ = _x_x_xxx_xx__xx_x__x__xx.Text;
                __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_xxxxx__x_xx_xxxx__();
            };
            // The password field binds through Password rather than Text, in the same
            // store-then-update way.
            _x_xxxx__xx__x_x___xx_.Password = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx_xxxxxxx__xx___x_;
            _x_xxxx__xx__x_x___xx_.Changed += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx_xxxxxxx__xx___x_ = _x_xxxx__xx__x_x___xx_.Password;
                __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_xxxxx__x_xx_xxxx__();
            };
            // Runs the helper once after all of the fields above are filled, so its output matches
            // them.
            ___x__xx__xxxx___xx__xxx();
            // Finds the item whose key equals the stored key. SingleOrDefault throws if more than
            // one item matches and returns null if none does.
            object selectedItem = __________x_x_x_x__x_.Items.SingleOrDefault(item => (item as _xx_xx___x__xxx__xx__x_x.___xxx_xxx_xxxxxxx_x____)._x_x__x______x__x__x__xx == __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_);
            if (selectedItem == null)
            {
                // When nothing matches, the first item is chosen and its key written back, so the
                // stored key always names an existing item. This requires the list to hold at
                // least one item.
                selectedItem = __________x_x_x_x__x_.Items[0];
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_ = ((_xx_xx___x__xxx__xx__x_x.___xxx_xxx_xxxxxxx_x____)selectedItem)._x_x__x______x__x__x__xx;
            }
            __________x_x_x_x__x_.SelectedItem = selectedItem;
            __________x_x_x_x__x_.SelectionChanged += (sender, e) =>
            {
                // Stores the key of the newly selected item, cast to the same item type used when
                // loading.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x___x_x_xxx_x_xxxxx_ = ((_xx_xx___x__xxx__xx__x_x.___xxx_xxx_xxxxxxx_x____)__________x_x_x_x__x_.SelectedItem)._x_x__x______x__x__x__xx;
            };
            // Keeps the load-time flag in a field. After storing, the toggle runs the helper and
            // then the method on the other object.
            _x__xxxx____xx_x_x_xx_xx = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__xx_x____x__xxx_;
            _x_x__xxx_x_x__xxx____xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__xx_x____x__xxx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x__xxx_x_x__xxx____xx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__xx_x____x__xxx_ = _x_x__xxx_x_x__xxx____xx.State == CheckBoxState.On;
                _xxx___x_xxx_____x_x_xxx();
                __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_xxxxx__x_xx_xxxx__();
            };
            __xxx_xxxx__x___xxxx_x_ = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx___x_____x__xxxx_xxx;
            // The field keeps the raw stored text, but the box shows it after a formatting helper.
            // Edits then store the box's text as typed.
            _x_xx_x_xxx__x_xx_x__xx.Text = __xxxx_xx_xx____xx_x__(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx___x_____x__xxxx_xxx);
            _x_xx_x_xxx__x_xx_x__xx.Changed += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx___x_____x__xxxx_xxx = _x_xx_x_xxx__x_xx_x__xx.Text;
                __x_x_xx____x____xx_x_x._xxx_xxxxx__xxx_xx_._xxxx_xxxxx__x_xx_xxxx__();
            };
            // Called once after the field is filled so the state derived from the flag above
            // matches what was loaded.
            _xxx___x_xxx_____x_x_xxx();
            // The stored number is formatted with the format string the helper returns, so the
            // item text must match the combo's entries exactly for one of them to be selected.
            _xxx_____xx______xx__xx.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___xxxxx_x__x_x_x_____.ToString(_x____x__x_xx_x__x____x_("\u0008\u0011v", "b~\u0092Ä\u0081e´"));
            _xxx_____xx______xx__xx.SelectionChanged += (sender, e) =>
            {
                // Only text that parses as a float is applied. When parsing fails, nothing is
                // stored or sent to the views.
                if (float.TryParse(_xxx_____xx______xx__xx.SelectedItem.ToString(), out var size))
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___xxxxx_x__x_x_x_____ = size;
                    foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                    {
                        // Each view's nested value is set directly to the parsed size, so the
                        // views change without reloading.
                        view._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx.___x____xxx___x___x_xxxx = size;
                    }
                }
            };
            _xxx__x_x___x_____xx__x.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx______xx__xxx_x_x;
            _xxx__x_x___x_____xx__x.SelectionChanged += (sender, e) =>
            {
                // Unboxing needs the exact type, so the items of this combo must be boxed floats;
                // the views are then asked to refresh.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx______xx__xxx_x_x = (float)_xxx__x_x___x_____xx__x.SelectedItem;
                foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                {
                    view._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x_xxxxxx______x___x_xxx();
                }
            };
            __xx_xx____x___xxxxxxxx.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x_xx__x__xxxx_x_x__;
            __xx_xx____x___xxxxxxxx.SelectionChanged += (sender, e) =>
            {
                // Same unboxing rule: the items must be boxed ints for this cast to succeed.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x_xx__x__xxxx_x_x__ = (int)__xx_xx____x___xxxxxxxx.SelectedItem;
                foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                {
                    view._x____xx____x_xxxx_xx_x.___xx_xxx_x_____x__xxxx();
                }
            };
            ___x_xx_xxx__x__xxx_x_xx.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxx_x_xxxxx_xxx__x_xx_;
            ___x_xx_xxx__x__xxx_x_xx.SelectionChanged += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxx_x_xxxxx_xxx__x_xx_ = (WelreLio._x_x___x_xx_xx_xx______x.____xxx_x___x___x_x_x_x_)___x_xx_xxx__x__xxx_x_xx.SelectedItem;
                _xxxx___xxx_x_x_xxx___xx();
            };
            _x_xxx__xxx_xxxx_xx_.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._____x_x_x_xx___x_xxx;
            _x_xxx__xxx_xxxx_xx_.SelectionChanged += (sender, e) =>
            {
                // The selected item is cast to the enum and stored. Each view then runs its own
                // update method.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._____x_x_x_xx___x_xxx = (Ixlerio.___x_x__xxxx_xx_____xx_)_x_xxx__xxx_xxxx_xx_.SelectedItem;
                foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                {
                    view._xxxx____xx_xxx__x_x__x();
                }
            };
            ____xxxx_____xx_xx_xx__x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxxx___xx__x__xx___ ? CheckBoxState.On : CheckBoxState.Off;
            ____xxxx_____xx_xx_xx__x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxxx___xx__x__xx___ = ____xxxx_____xx_xx_xx__x.State == CheckBoxState.On;
            };
            ___xx__x_x___x_xxxxx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_____x_xx_x_x__x___ ? CheckBoxState.On : CheckBoxState.Off;
            ___xx__x_x___x_xxxxx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_____x_xx_x_x__x___ = ___xx__x_x___x_xxxxx.State == CheckBoxState.On;
                // After storing, each view's nested object is asked to refresh. Several toggles
                // below use the same call.
                foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                {
                    view._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x_xxxxxx______x___x_xxx();
                }
            };
            _x__x____xx___xxx__xxx_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_xxx_xxx__xx_x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__x____xx___xxx__xxx_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_xxx_xxx__xx_x_x_ = _x__x____xx___xxx__xxx_.State == CheckBoxState.On;
            };
            _x____xxxxxxxx_xxxx_x___.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._____x__xxx_x__xxx___xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x____xxxxxxxx_xxxx_x___.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._____x__xxx_x__xxx___xx_ = _x____xxxxxxxx_xxxx_x___.State == CheckBoxState.On;
            };
            __xxx___x____xxx___x_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__x___xxxxxxxxx ? CheckBoxState.On : CheckBoxState.Off;
            __xxx___x____xxx___x_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__x___xxxxxxxxx = __xxx___x____xxx___x_x.State == CheckBoxState.On;
            };
            __xx_x_xxxx_x__x_x_x_x_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_xxx_xxxx_xxx_____x ? CheckBoxState.On : CheckBoxState.Off;
            __xx_x_xxxx_x__x_x_x_x_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_xxx_xxxx_xxx_____x = __xx_x_xxxx_x__x_x_x_x_x.State == CheckBoxState.On;
            };
            // The helper runs before the next two handlers are attached, so whatever it sets on
            // these controls cannot reach them.
            _xxx_x__x__xxxxx__xx____();
            __xx__xx__xxx_xx__x__xx.Toggled += (sender, e) =>
            {
                // Toggles are ignored while the box is insensitive, so state changed while it is
                // disabled never reaches the stored flag.
                if (__xx__xx__xxx_xx__x__xx.Sensitive)
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxxxx_x__x__xxx__ = __xx__xx__xxx_xx__x__xx.State == CheckBoxState.On;
                    _xxx_x__x__xxxxx__xx____();
                }
            };
            ___x_xx__x_x_____xx_x_.Toggled += (sender, e) =>
            {
                // This box is inverted: checked stores false. The helper then runs to bring the
                // related controls up to date.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx____x__x_xxx__xxxx = !(___x_xx__x_x_____xx_x_.State == CheckBoxState.On);
                _xxx_x__x__xxxxx__xx____();
            };
            _xxxx__xxxx_x_x_x_xx_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx_x__x__________xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx__xxxx_x_x_x_xx_x.Toggled += (sender, e) =>
            {
                // Stores the flag, runs the helper, then enables or disables the dependent box
                // below.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx_x__x__________xx_ = _xxxx__xxxx_x_x_x_xx_x.State == CheckBoxState.On;
                _xxxx___xxx_x_x_xxx___xx();
                __xx_x_xxxx_x_xx_xx__.Sensitive = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx_x__x__________xx_;
            };
            __xx_x_xxxx_x_xx_xx__.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx_xxxxxxx_x__x_xx_x__ ? CheckBoxState.On : CheckBoxState.Off;
            // The dependent box takes its Sensitive from the controlling flag above. Its own
            // stored value is kept whether or not it is enabled.
            __xx_x_xxxx_x_xx_xx__.Sensitive = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx_x__x__________xx_;
            __xx_x_xxxx_x_xx_xx__.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx_xxxxxxx_x__x_xx_x__ = __xx_x_xxxx_x_xx_xx__.State == CheckBoxState.On;
                _xxxx___xxx_x_x_xxx___xx();
            };
            __x__xx__x______xx_xxx_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x__x_xx_xxx_xxxx__xx ? CheckBoxState.On : CheckBoxState.Off;
            __x__xx__x______xx_xxx_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x__x_xx_xxx_xxxx__xx = __x__xx__x______xx_xxx_x.State == CheckBoxState.On;
            };
            ____x__x_x_x_x_xx_____x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x____xx_x_xxx__xxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            ____x__x_x_x_x_xx_____x_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x____xx_x_xxx__xxxxx_ = ____x__x_x_x_x_xx_____x_.State == CheckBoxState.On;
                foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                {
                    view._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x_xxxxxx______x___x_xxx();
                }
            };
            __xxx_x__x___xx_x_x___x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x____xxxx__x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            __xxx_x__x___xx_x_x___x_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x____xxxx__x_xx_ = __xxx_x__x___xx_x_x___x_.State == CheckBoxState.On;
            };
            _x_x_x__xx_x_x_____xx_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx____x___x_x_xxxx_xxx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x__xx_x_x_____xx_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx____x___x_x_xxxx_xxx_ = _x_x_x__xx_x_x_____xx_x.State == CheckBoxState.On;
                _xxxx___xxx_x_x_xxx___xx();
            };
            // Two item objects stand for the stored bool, and the handler stores true only when
            // the first one is selected.
            _xx____xx_x_x___x_____x_.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xxx__x_xxx_xxx__x___x ? __x__x_xx_xxxxx__xxxx___ : _x____________xx__x_x_x_;
            _xx____xx_x_x___x_____x_.SelectionChanged += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xxx__x_xxx_xxx__x___x = _xx____xx_x_x___x_____x_.SelectedItem.Equals(__x__x_xx_xxxxx__xxxx___);
            };
            _xxxxxxxx_xx___x_xx____x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x__x_xx_x_xx_____xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxxxxxxx_xx___x_xx____x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x__x_xx_x_xx_____xx_ = _xxxxxxxx_xx___x_xx____x.State == CheckBoxState.On;
            };
            _x__xx_x__x__xxx____x___.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____x__xxxxxx___x__x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xx_x__x__xxx____x___.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____x__xxxxxx___x__x_ = _x__xx_x__x__xxx____x___.State == CheckBoxState.On;
            };
            _x_x_x_x____x____x__xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._____xx_x___x____xxxx ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x_x____x____x__xx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._____xx_x___x____xxxx = _x_x_x_x____x____x__xx.State == CheckBoxState.On;
                foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                {
                    // Each view is told to update with true, the same call used by the earlier box
                    // that updates views this way.
                    view._x____xx____x_xxxx_xx_x.__xx___xx__x_x_x_x_xx__x(true);
                }
            };
            ___xxxxx__xxx_xx__xxxx_x.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx_x____xxx___x_xxx_x ? CheckBoxState.On : CheckBoxState.Off;
            ___xxxxx__xxx_xx__xxxx_x.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx_x____xxx___x_xxx_x = ___xxxxx__xxx_xx__xxxx_x.State == CheckBoxState.On;
                foreach (var view in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
                {
                    view._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x_xxxxxx______x___x_xxx();
                }
            };
            ___x_____x_xx_x_xx_x___.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx_xx__x____x__x__x_ ? CheckBoxState.On : CheckBoxState.Off;
            ___x_____x_xx_x_xx_x___.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx_xx__x____x__x__x_ = ___x_____x_xx_x_xx_x___.State == CheckBoxState.On;
                // Several of the boxes that follow store their flag and then run the same helper
                // so the state derived from them stays current.
                _xxxx___xxx_x_x_xxx___xx();
            };
            __x_x__xxxxxx_x_x_xxx__.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_x_x__xxx_xx_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            __x_x__xxxxxx_x_x_xxx__.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_x_x__xxx_xx_xxxx = __x_x__xxxxxx_x_x_xxx__.State == CheckBoxState.On;
                _xxxx___xxx_x_x_xxx___xx();
            };
            _x____xx_xx_____xxxxx_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxx_xx_x_xx__x___x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x____xx_xx_____xxxxx_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxx_xx_x_xx__x___x_x_ = _x____xx_xx_____xxxxx_.State == CheckBoxState.On;
                _xxxx___xxx_x_x_xxx___xx();
            };
            ____x_x___xxx_______xxxx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx__xx_x_xx_x_x__xxx ? CheckBoxState.On : CheckBoxState.Off;
            ____x_x___xxx_______xxxx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx__xx_x_xx_x_x__xxx = ____x_x___xxx_______xxxx.State == CheckBoxState.On;
            };
            _xxxx___xxxx_xx_x_xx____.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_x____xxx_x____x__x ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx___xxxx_xx_x_xx____.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_x____xxx_x____x__x = _xxxx___xxxx_xx_x_xx____.State == CheckBoxState.On;
            };
            __x__xxxx_x_xxxxxx_xx___.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x______x_x_x____x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            __x__xxxx_x_xxxxxx_xx___.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x______x_x_x____x_xx_ = __x__xxxx_x_xxxxxx_xx___.State == CheckBoxState.On;
            };
            _xx_x__xx_xxxx___xx_x_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xxx_xxxx____xxxx ? CheckBoxState.On : CheckBoxState.Off;
            _xx_x__xx_xxxx___xx_x_.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xxx_xxxx____xxxx = _xx_x__xx_xxxx___xx_x_.State == CheckBoxState.On;
            };
            ___xxxx__x__x_____x___xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx___x_xx_____xx___ ? CheckBoxState.On : CheckBoxState.Off;
            ___xxxx__x__x_____x___xx.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx___x_xx_____xx___ = ___xxxx__x__x_____x___xx.State == CheckBoxState.On;
            };
            _x___xxxxx___x_x__xxxxx_.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x______x_x_x_xx___x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x___xxxxx___x_x__xxxxx_.Toggled += (sender, e) =>
            {
                // The last plain binding. Like the others, it writes the state straight to the
                // stored flag with no further call.
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x______x_x_x_xx___x_xx_ = _x___xxxxx___x_x__xxxxx_.State == CheckBoxState.On;
            };
        }
    }
}
