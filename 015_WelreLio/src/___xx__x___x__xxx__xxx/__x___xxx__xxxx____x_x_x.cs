/*
 * Binds the controls of a settings page to the fields of one shared settings object, reached
 * through _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_. All of it happens in a single method
 * that walks the page one control at a time. For most controls the method first copies the stored
 * value into the control: a check box state, a slider value, a combo selection or the text of an
 * entry. Only after that does it attach a handler that writes the user's change back. Many
 * handlers also enable, disable or hide dependent controls, call refresh helpers of this class, or
 * walk the open views returned by static members of this class and push the new value into each
 * one. Some options are bound only under a platform flag, and some act through confirmation and
 * folder dialogs or a dispatched object instead of a direct write.
 */
using __x___xx_xxxxxx_x_xx___;
using __xx___xxxx____x_____;
using ___xxx__xx___xxx_xxx__;
using ___xxxx_x____x__x___x_;
using __x_xx_x___xxx__x_xxx;
using System;
using __xx__xx__xx_x_x____x;
using System.IO;
using System.Reflection.Emit;
using System.ComponentModel.Design;
using WelreLio;
using Xwt;
using WelreLio.___xx__x___x__xxx__xxx;
using WelreLio.Design;
namespace WelreLio.___xx__x___x__xxx__xxx {
    using _x_xxx____x_x_x_xxxx_xxx = global::WelreLio.___xx__x___x__xxx__xxx.__x___xxx__xxxx____x_x_x;
    public partial class __x___xxx__xxxx____x_x_x : __x_xxx_______xxxxxx__, ITabbedWindow {
        /// <summary>
        /// Runs once to load the stored settings into the page's controls and attach their change
        /// handlers. Within each block, the control gets its stored value before its handler is
        /// attached, so that first assignment cannot run the handler. If an attach were moved above
        /// its initial assignment, loading the page could write values back and trigger refreshes
        /// and view updates. The refresh helpers called here on their own (__x__x_x___xxx_x_xx_xx,
        /// _x___x_xx__x____xxxx_xxx, __xx_x__x__x___xxxxxx and others) therefore see the loaded
        /// values.
        /// </summary>
        void _x_xx_xx_x___xxxxx__xx() {
            // This slider works in tenths of the stored float. A stored 1.5 shows as 15, and the
            // handler divides by 10 again, so moving the slider to 7 stores 0.7f.
            ___xxxxx_x__x____x___x_.Value = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x___x_x_xxxx____x___x * 10;
            ___xxxxx_x__x____x___x_.ValueChanged += delegate {
                // The division is done in double and then narrowed to float. The stored value can
                // therefore differ from the slider position / 10 only by float rounding.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x___x_x_xxxx____x___x = (float)(___xxxxx_x__x____x___x_.Value/10);
            };

            // Uses the same ×10 scaling as the slider above, so a stored 2.0 shows as 20.
            __xx_x_xx____x_x_____xx_.Value = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_xx_x_x_xxx_xx__x*10;
            __xx_x_xx____x_x_____xx_.ValueChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_xx_x_x_xxx_xx__x = (float)(__xx_x_xx____x_x_____xx_.Value/10);
                // The null-conditional call means the refresh is skipped while the static member
                // __x_xx_x___x_x_x_xxxx_ is null. The setting is stored either way.
                _x_xxx____x_x_x_xxxx_xxx.__x_xx_x___x_x_x_xxxx_?.___xxx_x_x_x_xxx__xx_x_();
            };

            // _xx_xx_____xx______x__ converts the stored value to a slider position, and the
            // handler converts back with ____xxx__xx_xxxxx_x___xx. A loaded value survives a round
            // trip only if the two conversions agree.
            _x_xxxxxxxx__xxxxx_xx_.Value = _xx_xx_____xx______x__(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_x__xx_x__xxx______x__);
            _x_xxxxxxxx__xxxxx_xx_.ValueChanged += delegate {
				double step = 5;
				// Snaps the slider to multiples of 5. Math.Round rounds halves to even, so 12
				// gives 12/5 = 2.4 → 2 → 10, 17.5 gives 3.5 → 4 → 20, and 12.5 gives 2.5 → 2 → 10.
				double newValue = Math.Round(_x_xxxxxxxx__xxxxx_xx_.Value / step) * step;
				// The write-back, the mapping and the settings update all sit inside this test.
				// They run only when the raw value was off the 5-step grid and snapping actually
				// moved it.
				if (_x_xxxxxxxx__xxxxx_xx_.Value != newValue) {
					_x_xxxxxxxx__xxxxx_xx_.Value = newValue;
                    double mapped = ____xxx__xx_xxxxx_x___xx(_x_xxxxxxxx__xxxxx_xx_.Value);
                    // Comparing first skips both the store and the refresh call when the mapped
                    // value already equals the setting.
                    if (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_x__xx_x__xxx______x__ != mapped) {
                        _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_x__xx_x__xxx______x__ = mapped;
                        _x_xxx____x_x_x_xxxx_xxx.__x_xx_x___x_x_x_xxxx_?.___xxx_x_x_x_xxx__xx_x_();
                    }
				}
			};

            _xx_x__x_x__xx__x____x.Value = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__x__x_xx____xxxxxxx;
            // Runs once here, after the sliders are loaded and before the check boxes below are
            // set.
            __x__x_x___xxx_x_xx_xx();
            // The control _xxx__xx____xx_x__xx___x is enabled only while this setting is true. The
            // load and the handler both set its Sensitive from the same field, so the two stay in
            // step.
            _x_x__xxx___xx_xxxx__x_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_____xx_x_xxx_xx__ ? CheckBoxState.On : CheckBoxState.Off;
            _xxx__xx____xx_x__xx___x.Sensitive = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_____xx_x_xxx_xx__;
            _x_x__xxx___xx_xxxx__x_x.Toggled += delegate {
                // The handler stores the value first and then reads the stored field back for
                // Sensitive. The dependent control therefore follows the setting, not the box
                // directly.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_____xx_x_xxx_xx__ = _x_x__xxx___xx_xxxx__x_x.State == CheckBoxState.On;
                _xxx__xx____xx_x__xx___x.Sensitive = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_____xx_x_xxx_xx__;
            };

            // Runs once before the next group of check boxes is loaded.
            _x___x_xx__x____xxxx_xxx();
            // This is a plain two-way binding, the pattern most boxes below follow: On maps to
            // true and Off to false. Because the handler tests State == On, any other
            // CheckBoxState stores false.
            __xxxx___x__xxx__x___x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx_xxx_x_x_xx_x_x_xxx ? CheckBoxState.On : CheckBoxState.Off;
            __xxxx___x__xxx__x___x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx_xxx_x_x_xx_x_x_xxx = __xxxx___x__xxx__x___x.State == CheckBoxState.On;
            };

            _xx_x__xx_x_xxxxxxxx___x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxx__x__x__xxxx_x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xx_x__xx_x_xxxxxxxx___x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxx__x__x__xxxx_x_x_ = _xx_x__xx_x_xxxxxxxx___x.State == CheckBoxState.On;
            };

            _xxxx__x_x____xx_x_xx__x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xxxx___xx__x__x___x_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxxx__x_x____xx_x_xx__x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xxxx___xx__x__x___x_ = _xxxx__x_x____xx_x_xx__x.State == CheckBoxState.On;
            };

            _x_x______x__x__x_xx_xx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxxxx__xx__x_xx__x_x__ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x______x__x__x_xx_xx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxxxx__xx__x_xx__x_x__ = _x_x______x__x__x_xx_xx_.State == CheckBoxState.On;
                // Same dependency as above: _xxxx___x____x_x__x_x is sensitive only while this
                // setting is true.
                _xxxx___x____x_x__x_x.Sensitive = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxxxx__xx__x_xx__x_x__;
            };

            _xxxx___x____x_x__x_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xx_xxxx__xx_xxxxx ? CheckBoxState.On : CheckBoxState.Off;
            // The dependent box gets its stored state and sensitivity before its own handler is
            // attached. Its stored value is kept unchanged while it is disabled.
            _xxxx___x____x_x__x_x.Sensitive = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxxxx__xx__x_xx__x_x__;
            _xxxx___x____x_x__x_x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xx_xxxx__xx_xxxxx = _xxxx___x____x_x__x_x.State == CheckBoxState.On;
            };

            _xxx_xxxxx__x_x__x____x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__x_x__xxx_xxx_______ ? CheckBoxState.On : CheckBoxState.Off;
            _xxx_xxxxx__x_x__x____x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__x_x__xxx_xxx_______ = _xxx_xxxxx__x_x__x____x.State == CheckBoxState.On;
            };

            __xxxx_x__xx__xxx_x_____.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xx______xxx_xx_x__x ? CheckBoxState.On : CheckBoxState.Off;
            __xxxx_x__xx__xxx_x_____.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xx______xxx_xx_x__x = __xxxx_x__xx__xxx_x_____.State == CheckBoxState.On;
            };

            ____x___x___xx_xxxx_x_xx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxx____x_xx_xxx_x_x__ ? CheckBoxState.On : CheckBoxState.Off;
            ____x___x___xx_xxxx_x_xx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxx____x_xx_xxx_x_x__ = ____x___x___xx_xxxx_x_xx.State == CheckBoxState.On;
            };

            // This box is loaded and wired only when the static flag is true. Otherwise its state
            // and handlers are left as they were, and this page never changes its setting.
            if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
            {
                ______x____xx__x__xxx_x_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_x_xxxx____x_xxx_xx_x ? CheckBoxState.On : CheckBoxState.Off;
                ______x____xx__x__xxx_x_.Toggled += delegate {
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_x_xxxx____x_xxx_xx_x = ______x____xx__x__xxx_x_.State == CheckBoxState.On;
                };
            }

            _____x_xx_x_xx__x__x_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxx_xxx_____xx__ ? CheckBoxState.On : CheckBoxState.Off;
            _____x_xx_x_xx__x__x_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxx_xxx_____xx__ = _____x_xx_x_xx__x__x_.State == CheckBoxState.On;
                // After storing, the chain through the static _x_x__xxx_x_xx__xxxx____ is called
                // only when that member isn't null, so with no such instance only the setting
                // changes.
                if (_x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____ != null) _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____._x_x_xxxx___x_x_x_xxx._xxx__x_xxx__x__x______x();
                // The next box is enabled only while this setting is true, as its own load below
                // also applies.
                _x_xx___xx__xxx___x__x.Sensitive = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxx_xxx_____xx__;
            };

            _x_xx___xx__xxx___x__x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx_x_x_x___xx___x__x_ ? CheckBoxState.On : CheckBoxState.Off;
            // The dependent box is made sensitive from the parent setting at load time, which
            // matches what the parent's handler does on every toggle.
            _x_xx___xx__xxx___x__x.Sensitive = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxx_xxx_____xx__;
            _x_xx___xx__xxx___x__x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx_x_x_x___xx___x__x_ = _x_xx___xx__xxx___x__x.State == CheckBoxState.On;
                // Makes the same guarded call as the parent box above, so changing either of the
                // two settings triggers it.
                if (_x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____ != null) _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____._x_x_xxxx___x_x_x_xxx._xxx__x_xxx__x__x______x();
            };

            _____xxxx___xxxx_x_x_xx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxxxxx_x_xxx_xxx_x_xxx ? CheckBoxState.On : CheckBoxState.Off;
            _____xxxx___xxxx_x_x_xx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxxxxx_x_xxx_xxx_x_xxx = _____xxxx___xxxx_x_x_xx_.State == CheckBoxState.On;
            };

            _x_x______x__xxxxxx__x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_xxx_xx_____x___x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x______x__xxxxxx__x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_xxx_xx_____x___x_ = _x_x______x__xxxxxx__x.State == CheckBoxState.On;
            };

            _x__xxx___xx__xx_xxxxx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxxxx___x__xxx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xxx___xx__xx_xxxxx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxxxx___x__xxx_xx_ = _x__xxx___xx__xx_xxxxx_.State == CheckBoxState.On;
            };

            _xx___xxxxx___xxx_x_xxx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x_____x_____x___xxx ? CheckBoxState.On : CheckBoxState.Off;
            _xx___xxxxx___xxx_x_xxx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x_____x_____x___xxx = _xx___xxxxx___xxx_x_xxx_.State == CheckBoxState.On;
            };

            _x_x___xx_____xx_x__xxx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_x_x_x__x_x___x_____x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x___xx_____xx_x__xxx_.Toggled += delegate {
                // This handler stores nothing itself. It gets an instance through the generic
                // _xx_x_x__x___x__x_xx_x__ for the type given and passes a new
                // _x__x__x__xxxx__x_x__xx, built from a constant of _x_x___x_x_xx_x__xxx__xx, to
                // ___x__xxx____x_xxx_x__x_. The box reflects the stored field only at load time.
                __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x._xxxxxxxx__x___x_x___xx_>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx.___xx___xx____xxx__x__xx));
            };

            __x_xx_xx_x__xxx_x_____.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._____x_xx___x_xx___x___ ? CheckBoxState.On : CheckBoxState.Off;
            __x_xx_xx_x__xxx_x_____.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._____x_xx___x_xx___x___ = __x_xx_xx_x__xxx_x_____.State == CheckBoxState.On;
                // Each view returned by the static __xxxxx_xx___x_xxxxx_x_x is told of the change
                // by calling _x__xxxxx_x_xx_x____xx_x with false.
                foreach (__xxx______x_xxx_____x view in _x_xxx____x_x_x_xxxx_xxx.__xxxxx_xx___x_xxxxx_x_x())
                    view._x__xxxxx_x_xx_x____xx_x (false);
            };

            // This box is loaded and wired only when IsMac is true.
            if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac)
            {
                _xxx__xxx___xxxx_xx_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxxxxxxx_xxxxxxx_x_x ? CheckBoxState.On : CheckBoxState.Off;
                _xxx__xxx___xxxx_xx_x.Toggled += delegate {
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxxxxxxx_xxxxxxx_x_x = _xxx__xxx___xxxx_xx_x.State == CheckBoxState.On;
                };
            }


            _x_x_xxxx_xxxx_xx__xx__x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx__xx__xxx_____xxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_xxxx_xxxx_xx__xx__x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx__xx__xxx_____xxxx_ = _x_x_xxxx_xxxx_xx__xx__x.State == CheckBoxState.On;
            };

			_xxxxxx_x_____xx_xxxxxx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx_xx___x__x___x__x ? CheckBoxState.On : CheckBoxState.Off;
			// Lambda form of the same two-way binding. Its parameters are named _ and __, and
			// neither is used.
			_xxxxxx_x_____xx_xxxxxx_.Toggled += (_ ,__) => _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx_xx___x__x___x__x = _xxxxxx_x_____xx_xxxxxx_.State == CheckBoxState.On;

            _x_xx_xxx_xxx_x_xx_x_xx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xxxx____x_xx_x_x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_xx_xxx_xxx_x_xx_x_xx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xxxx____x_xx_x_x_x_ = _x_xx_xxx_xxx_x_xx_x_xx.State == CheckBoxState.On;
            };

            ____xxxx_xxxxx_xxx_xx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xxxxx_x_xxx_xx__xx_ ? CheckBoxState.On : CheckBoxState.Off;
            ____xxxx_xxxxx_xxx_xx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xxxxx_x_xxx_xx__xx_ = ____xxxx_xxxxx_xxx_xx_.State == CheckBoxState.On;
            };

            // Only the state is loaded here. The handler is attached after the three dependent
            // controls' opacity and the entry text have been set.
            _x_x_x__x_x_x_x___xx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxxxx_x____xxx____ ? CheckBoxState.On : CheckBoxState.Off;
            __x_xx__x_x_____x___xx_x.Text = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xxxxx___xx_x_x_xx__x;
            // When the setting is off, the three dependent controls are set to opacity 0 instead
            // of being made insensitive.
            if (!_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxxxx_x____xxx____)
            {
                _x_____xxx_xx__xx_xx___x.Opacity = 0;
                __x_xx__x_x_____x___xx_x.Opacity = 0;
                __x___xxx_x__x__x__xx_.Opacity = 0;
            }
            _x_x_x__x_x_x_x___xx_.Toggled += delegate {
                bool isOn = _x_x_x__x_x_x_x___xx_.State == CheckBoxState.On;
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxxxx_x____xxx____ = isOn;
                // Opacity is either 1 or 0, matching the load above. The three controls always
                // show or hide together.
                _x_____xxx_xx__xx_xx___x.Opacity = isOn ? 1 : 0;
                __x_xx__x_x_____x___xx_x.Opacity = isOn ? 1 : 0;
                __x___xxx_x__x__x__xx_.Opacity = isOn ? 1 : 0;
                // __xx_x__x__x___xxxxxx runs after a toggle, after every edit of the entry, and
                // once at load below.
                __xx_x__x__x___xxxxxx();
            };
            __x_xx__x_x_____x___xx_x.Changed += delegate {
                // Text is stored only when the static check _xx_x_xx_xxxxxx_xxx_x__x accepts it.
                // Rejected text stays in the entry while the setting keeps its last accepted
                // value, and the refresh below still runs.
                if (WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._xx_x_xx_xxxxxx_xxx_x__x(__x_xx__x_x_____x___xx_x.Text))
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xxxxx___xx_x_x_xx__x = __x_xx__x_x_____x___xx_x.Text;
                __xx_x__x__x___xxxxxx();
            };
            // Runs after both handlers are attached and the entry text is set, so the first
            // refresh sees the loaded state.
            __xx_x__x__x___xxxxxx();

            ____xx___xx__xxx_xx_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx_x_____x_xx_x_x__x ? CheckBoxState.On : CheckBoxState.Off;
            ____xx___xx__xxx_xx_x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx_x_____x_xx_x_x__x = ____xx___xx__xxx_xx_x.State == CheckBoxState.On;
                // _xx____xx_xx__xx__xxxx__ is called after this setting changes. The same call
                // also follows a second check box further down.
                _xx____xx_xx__xx__xxxx__();
            };

            // A copy of the loaded value is kept in a member of this class before the combo
            // handler below can change the setting.
            __x_xx_____xx____x__x_xx = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_xx_______xx__x___x_;
            _______xxxx__xxx___x_ = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx__x___x_x___x__x__;
            // The combo encodes one or two settings depending on the predicate on
            // _xxxxxx_x__xxxx_xx___xx_. When the predicate is false it maps one flag to two
            // choices; when it is true it maps two flags to three choices.
            if (!_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.___xx_xx__xx_x__x__x_x__())
            {
                // In two-choice mode, index 1 stands for _x__xx__x___x_x___x__x__ being true and
                // index 0 for false. Any other index stores false.
                __x__x__x_xxx_xxxxx__.SelectedIndex = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx__x___x_x___x__x__ ? 1 : 0;
                __x__x__x_xxx_xxxxx__.SelectionChanged += delegate {
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx__x___x_x___x__x__ = __x__x__x_xxx_xxxxx__.SelectedIndex == 1;
                };
            }
            else
            {
                // In three-choice mode, index 0 means _xxx_xx_______xx__x___x_ is true, whatever
                // the second flag holds. Indexes 1 and 2 mean the first flag is false and the
                // second is false or true. For example, loaded values false and true select index
                // 2.
                if (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_xx_______xx__x___x_)
                    __x__x__x_xxx_xxxxx__.SelectedIndex = 0;
                else
                    __x__x__x_xxx_xxxxx__.SelectedIndex = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx__x___x_x___x__x__ ? 2 : 1;
                __x__x__x_xxx_xxxxx__.SelectionChanged += delegate {
                    // Picking index 0 sets only the first flag and returns. The second flag keeps
                    // its previous value, and when the first flag is cleared again that value
                    // decides between index 1 and 2.
                    if (__x__x__x_xxx_xxxxx__.SelectedIndex == 0) {
                        _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_xx_______xx__x___x_ = true;
                        return;
                    }
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_xx_______xx__x___x_ = false;
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx__x___x_x___x__x__ = __x__x__x_xxx_xxxxx__.SelectedIndex == 2;
                };
            }

            // The loaded value is copied to a member before the check box handler is attached.
            __xx____xxxx_xx_xxxx__xx = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xxx________xx_x___x;
            _x_x_xx_xx__x__xx_xx__xx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xxx________xx_x___x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_xx_xx__x__xx_xx__xx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xxx________xx_x___x = _x_x_xx_xx__x__xx_xx__xx.State == CheckBoxState.On;
            };

            _xx__x_x__x_xxx__xx_x_xx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__x____x_x_xx__xx ? CheckBoxState.On : CheckBoxState.Off;
            _xx__x_x__x_xxx__xx_x_xx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__x____x_x_xx__xx = _xx__x_x__x_xxx__xx_x_xx.State == CheckBoxState.On;
                // Many settings from here on call __x_xxx___xx_xx_xx_xx__x after storing, so it
                // runs once for each change to any of them.
                __x_xxx___xx_xx_xx_xx__x();
            };

            _xx__x_x__x__x_____x___.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_xx_xx___xxx___xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _xx__x_x__x__x_____x___.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_xx_xx___xxx___xx_ = _xx__x_x__x__x_____x___.State == CheckBoxState.On;
                // Same follow-up call as the first box that uses _xx____xx_xx__xx__xxxx__.
                _xx____xx_xx__xx__xxxx__();
            };

            _x___x_xxxxx_xx_xxxx_x_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x__x__xxx___x___x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x___x_xxxxx_xx_xxxx_x_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x__x__xxx___x___x_x_ = _x___x_xxxxx_xx_xxxx_x_.State == CheckBoxState.On;
            };

            _xx_____x___x_x_x_xx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__x_xxxx__x__xxx_xxx ? CheckBoxState.On : CheckBoxState.Off;
            _xx_____x___x_x_x_xx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__x_xxxx__x__xxx_xxx = _xx_____x___x_x_x_xx_.State == CheckBoxState.On;
                __x_xxx___xx_xx_xx_xx__x();
            };

            ____xxxx_x___xx__xx_xxxx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__x__x_xxxxxxx___x ? CheckBoxState.On : CheckBoxState.Off;
            ____xxxx_x___xx__xx_xxxx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__x__x_xxxxxxx___x = ____xxxx_x___xx__xx_xxxx.State == CheckBoxState.On;
                __x_xxx___xx_xx_xx_xx__x();
            };

            __x_xx_x__xxxxx_x_x_xx_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__xxxxx__x_x_xx_xxx_ ? CheckBoxState.On : CheckBoxState.Off;
            __x_xx_x__xxxxx_x_x_xx_x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__xxxxx__x_x_xx_xxx_ = __x_xx_x__xxxxx_x_x_xx_x.State == CheckBoxState.On;
                __x_xxx___xx_xx_xx_xx__x();
            };

            ________x____xxxxxxxx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__x__x_____x_x__x__xx_ ? CheckBoxState.On : CheckBoxState.Off;
            ________x____xxxxxxxx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__x__x_____x_x__x__xx_ = ________x____xxxxxxxx.State == CheckBoxState.On;
                // Passing Guid.Empty to the static _x___xxxx_x__xx_xx_x___x returns the views to
                // update. Each view's _x__xx_______x__xxx__x_ is called with true after the
                // setting changes.
                foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                    view._x_x_xxxx___x_x_x_xxx._x__xx_______x__xxx__x_(true);
            };

            // The combo index is cast straight to the enum and back. The items must therefore be
            // in the enum's numeric order: item 0 is the member with value 0, item 1 the member
            // with value 1, and so on.
            _____xxxx___xxx_xxxxxx.SelectedIndex = (int)_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__xxxxxxx___xx__x___;
            _____xxxx___xxx_xxxxxx.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__xxxxxxx___xx__x___ = (___x__xx_xxx__x__xx_xx_.__x_xx__x_xxx_x_x__xxxx_)_____xxxx___xxx_xxxxxx.SelectedIndex;
                // After storing, each returned view gets _x_xxxxx__x_x__xx___x___, which pushes
                // the new value to views that are already open.
                foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                    view._x_x_xxxx___x_x_x_xxx._x_xxxxx__x_x__xx___x___();
            };

            __xx__x___x____x__xxx_xx.SelectedIndex = (int)_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__xx___xxx_x__x_x_x_;
            __xx__x___x____x__xxx_xx.SelectionChanged += delegate {
                // Uses the same index-to-enum cast, so the item order must follow the numeric
                // values of Ixlerio._xxxx__xx_xx_x__xx_x.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__xx___xxx_x__x_x_x_ = (Ixlerio._xxxx__xx_xx_x__xx_x)__xx__x___x____x__xxx_xx.SelectedIndex;
            };

            // The stored string selects the item with that text. The handler overwrites the
            // setting with SelectedText on every selection change.
            _x_xxxxx___x__x_xxxx_x__.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x_xx_x__xx___xx____;
            _x_xxxxx___x__x_xxxx_x__.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x_xx_x__xx___xx____ = _x_xxxxx___x__x_xxxx_x__.SelectedText;
            };

            // The stored boolean picks one of two translated GetText strings as the initial item,
            // the first one for true.
            ______x_xxx_xxx_x__xx_.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xxx_xx______xxxxx____
                ? WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("\u00AD\u0099\u0096\u0092ij:KPLVRL \"0?\u0012F#\u0017\u0013àøñøÐÂ", ""), 0, false)
                : WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,Y\u007FejWMZN", "@D\u000Cò!Îþ\u0003\u0094C"), 0, false);
            ______x_xxx_xxx_x__xx_.SelectionChanged += delegate {
                // The setting becomes true exactly when SelectedText equals the string this
                // GetText call returns. Any other selection stores false.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xxx_xx______xxxxx____ = ______x_xxx_xxx_x__xx_.SelectedText == WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("", "màQ¥¾\u009AüCQW\r"), 0, false);
            };

            _x__xx_______x__xxx_xx_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx___x__xx__xxxx___ ? CheckBoxState.On : CheckBoxState.Off;
            _x__xx_______x__xxx_xx_x.Toggled += (_ , __) => {
                // This handler stores nothing. It acts only when the box disagrees with the stored
                // value, and then dispatches a new _x__x__x__xxxx__x_x__xx to the instance from
                // the generic getter. A toggle that already matches the setting is ignored.
                if (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx___x__xx__xxxx___ != (_x__xx_______x__xxx_xx_x.State == CheckBoxState.On))
                {
                    __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x._xx_x_x_________xx__xx>().___x__xxx____x_xxx_x__x_(new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
                }
            };

            __x___x___x_xxxxxxxxxx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx__xxxxxx_x__xx__xx_ ? CheckBoxState.On : CheckBoxState.Off;
            __x___x___x_xxxxxxxxxx.Toggled += (_ , __) => {
                // Lambda form with parameters _ and __, followed by the shared refresh call.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx__xxxxxx_x__xx__xx_ = __x___x___x_xxxxxxxxxx.State == CheckBoxState.On;
                __x_xxx___xx_xx_xx_xx__x();
            };

            if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac)
            {
                // Inverted binding, wired only when IsMac is true: On shows and stores false, and
                // Off stands for true.
                ___xx_x_____x_x____x__x.State = !_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_x__xx__x______x_xxxxx ? CheckBoxState.On : CheckBoxState.Off;
                ___xx_x_____x_x____x__x.Toggled += delegate {
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_x__xx__x______x_xxxxx = !(___xx_x_____x_x____x__x.State == CheckBoxState.On);
                    __x_xxx___xx_xx_xx_xx__x();
                };
            }

            // Another index-to-enum combo, so the items must follow the numeric values of
            // ___x__xx_xxx__x__xx_xx_._xxx_xxxxxx__xx___x_x.
            _x_xx_x__xx__x____x___.SelectedIndex = (int)_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____x____xxx_x_______xx_;
            _x_xx_x__xx__x____x___.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____x____xxx_x_______xx_ = (___x__xx_xxx__x__xx_xx_._xxx_xxxxxx__xx___x_x)_x_xx_x__xx__x____x___.SelectedIndex;
            };

            // This combo and the next both cast to ___x__xx_xxx__x__xx_xx_.__x___xx_x__xx_xxx_x,
            // so they must list the same items in the same order.
            __x_x_xxx_xxx____xxx_x_.SelectedIndex = (int)_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx___xxxxxx___xxxxxx_;
            __x_x_xxx_xxx____xxx_x_.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx___xxxxxx___xxxxxx_ = (___x__xx_xxx__x__xx_xx_.__x___xx_x__xx_xxx_x)__x_x_xxx_xxx____xxx_x_.SelectedIndex;
                __x_xxx___xx_xx_xx_xx__x();
            };

            _xxxxxx_____xxx____x_xxx.SelectedIndex = (int)_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx_xx_xx____x_xx_;
            _xxxxxx_____xxx____x_xxx.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xx_xx_xx____x_xx_ = (___x__xx_xxx__x__xx_xx_.__x___xx_x__xx_xxx_x)_xxxxxx_____xxx____x_xxx.SelectedIndex;
                __x_xxx___xx_xx_xx_xx__x();
            };


            // The stored mode selects one of three item fields. A value that matches no case
            // leaves the selection as it was.
            WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx selectedMode = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.________x___x_xx_xxxx;

			switch (selectedMode) {
			case WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.___xx_x______x_____x:
				_xxxx___xxxx__x_xxx_xxx_.SelectedItem = _xx_____xxx__xx_x_x__;
				break;
			case WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.____x_x_x_xx_x_______:
				_xxxx___xxxx__x_xxx_xxx_.SelectedItem = ____x_x_xxxxxxxx___x;
				break;
			case WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.________xxxx_x_x___x:
				_xxxx___xxxx__x_xxx_xxx_.SelectedItem = _x__x__x__xx_xxx_x_x__x_;
				break;
			}
            
            // The handler compares the selected item with the same three fields through Equals.
            // The tests are separate ifs, and an item equal to none of them leaves the mode
            // unchanged.
            _xxxx___xxxx__x_xxx_xxx_.SelectionChanged += delegate {
                if(_xxxx___xxxx__x_xxx_xxx_.SelectedItem.Equals(_x__x__x__xx_xxx_x_x__x_))
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.________x___x_xx_xxxx = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.________xxxx_x_x___x;
                if (_xxxx___xxxx__x_xxx_xxx_.SelectedItem.Equals(____x_x_xxxxxxxx___x))
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.________x___x_xx_xxxx = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.____x_x_x_xx_x_______;
                if (_xxxx___xxxx__x_xxx_xxx_.SelectedItem.Equals(_xx_____xxx__xx_x_x__))
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.________x___x_xx_xxxx = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.___xx_x______x_____x;
            };

            // Two fixed item fields stand for the two values: ___xxxxxxx____x__xx_x_x_ means true,
            // and selecting anything else stores false.
            _xx___xxx__xxx__x___x_x_.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__x_____xx_x___x__x_x ? ___xxxxxxx____x__xx_x_x_ : ___xxxx_xx_x_x_x_x_xx__x;
            _xx___xxx__xxx__x___x_x_.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__x_____xx_x___x__x_x = _xx___xxx__xxx__x___x_x_.SelectedItem.Equals(___xxxxxxx____x__xx_x_x_);
            };

            {
                // The three translated strings are locals of this block, so the selection handler
                // compares against exactly the texts used for the initial selection.
                string optionNone = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("rT%'=>N7\u001C\u0010\u001AæøôöüÃÞ\u009Aõ§¿µ¥", "]=(sô\u00124ÝôÍi\u008E"), 0, false);
                string optionFirst = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("", ""), 0, false);
                string optionBoth = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("\u009A\u008C\u008D\u009F\u0095e'@e{CIA_/+*%s+\u0005\u001E\0ÆõëðÉÓÎÐÌÚµ", "X¹B\u008A²+"), 0, false);
                // Two flags map to three choices. A first flag of false shows optionNone whatever
                // the second holds; true and false shows optionFirst; both true shows optionBoth.
                if (!_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x______xx_x_xx_xxx__x_)
                    ___x__x__xx_xx__x_xx__x_.SelectedItem = optionNone;
                else if (!_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx___x_____x__x___x_x)
                    ___x__x__xx_xx__x_xx__x_.SelectedItem = optionFirst;
                else
                    ___x__x__xx_xx__x_xx__x_.SelectedItem = optionBoth;
                ___x__x__xx_xx__x_xx__x_.SelectionChanged += delegate {
                    // The handler compares the item's ToString with the strings in the order
                    // first, both, none, and returns on the first match. An item that matches none
                    // changes neither flag.
                    string selected = ___x__x__xx_xx__x_xx__x_.SelectedItem.ToString();
                    if (selected == optionFirst) {
                        _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x______xx_x_xx_xxx__x_ = true;
                        _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx___x_____x__x___x_x = false;
                        return;
                    }
                    if (selected == optionBoth) {
                        _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x______xx_x_xx_xxx__x_ = true;
                        _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx___x_____x__x___x_x = true;
                        return;
                    }
                    if (selected == optionNone) {
                        _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x______xx_x_xx_xxx__x_ = false;
                        _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx___x_____x__x___x_x = false;
                    }
                };
            }

            // If the saved string isn't among the combo's items, the setting is replaced with the
            // name of the Default enum member before the selection is made.
            if (!____x______xxxx_xx_____.Items.Contains(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx___x__xx_x_x_x__xx))
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx___x__xx_x_x_x__xx = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xxxxx______xxx_xx__x.Default.ToString();
            // The selection is stored back as the item's ToString, so the setting holds the item's
            // text.
            ____x______xxxx_xx_____.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx___x__xx_x_x_x__xx;
            ____x______xxxx_xx_____.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx___x__xx_x_x_x__xx = ____x______xxxx_xx_____.SelectedItem.ToString();
            };

            // This check box is bound only when the control isn't null. Without it, this page
            // neither shows nor changes its setting.
            if (_____x____xxxxxx_x_xxx_x != null)
            {
                _____x____xxxxxx_x_xxx_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xx___xx_xx__xx__xxx ? CheckBoxState.On : CheckBoxState.Off;
                _____x____xxxxxx_x_xxx_x.Toggled += delegate {
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xx___xx_xx__xx__xxx = _____x____xxxxxx_x_xxx_x.State == CheckBoxState.On;
                };
            }

            __xx__xxx_xxxxxxx_____ = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxxxxx_xx_xx__xx;
            __xxxxxx_xx__x__xxx_xx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxxxxx_xx_xx__xx ? CheckBoxState.On : CheckBoxState.Off;
            __xxxxxx_xx__x__xxx_xx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxxxxx_xx_xx__xx = __xxxxxx_xx__x__xxx_xx.State == CheckBoxState.On;
                // After storing, the new value is also passed to ____x__xxxxx__xx_xxx__x on the
                // object at _xxxxxx_x__xxxx_xx___xx_.
                _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.____x__xxxxx__xx_xxx__x(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___xxxxxx_xx_xx__xx);
            };

            // The loaded value is copied to a member before the handler can change the setting.
            _xxxx__x_x___xxx__x__xxx = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_x____x_xx__xxxx_____x;
            _x____xx___xxxxxx_xx_xx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_x____x_xx__xxxx_____x ? CheckBoxState.On : CheckBoxState.Off;
            _x____xx___xxxxxx_xx_xx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_x____x_xx__xxxx_____x = _x____xx___xxxxxx_xx_xx_.State == CheckBoxState.On;
            };

            _xx______x_____x____x_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_x_x_x_____xx______xx ? CheckBoxState.On : CheckBoxState.Off;
            _xx______x_____x____x_x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_x_x_x_____xx______xx = _xx______x_____x____x_x.State == CheckBoxState.On;
                // Two helpers run after this change, _xxxxxxx_x_x_xx___x_xx_ first and then
                // __x_xxx___xx_xx_xx_xx__x.
                _xxxxxxx_x_x_xx___x_xx_();
                __x_xxx___xx_xx_xx_xx__x();
            };

            __x_xxx_xx__xx_xxx____.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx_x______x_x_x_xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
            __x_xxx_xx__xx_xxx____.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx_x______x_x_x_xxxx_x = __x_xxx_xx__xx_xxx____.State == CheckBoxState.On;
                __x_xxx___xx_xx_xx_xx__x();
            };

            _xx_xxxx__xx_xx_x_x_xx__ = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_x____xxxxxx_xx_x;
            // Selection is by position in the static list __x_x__xx_x_x___xx__xx_x. IndexOf
            // returns -1 when the stored value isn't in the list, and the handler reads the list
            // at SelectedIndex, so the combo's items must be in the same order as the list.
            _x_xxxx______x___x_xx_xx.SelectedIndex = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.__x_x__xx_x_x___xx__xx_x.IndexOf(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_x____xxxxxx_xx_x);
            _x_xxxx______x___x_xx_xx.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_x____xxxxxx_xx_x = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.__x_x__xx_x_x___xx__xx_x[_x_xxxx______x___x_xx_xx.SelectedIndex];
            };

            _xx__x___xx_____x__xxx = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_x__x______xxx_x_xx_x;
            // Same positional mapping, against the list ___xxx___xxxxx__xx_xx___ of
            // Ixlerio.____x___x_____xxxx_____.
            _xx_x_xxx_______xx___x_x.SelectedIndex = Ixlerio.____x___x_____xxxx_____.___xxx___xxxxx__xx_xx___.IndexOf(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_x__x______xxx_x_xx_x);
            _xx_x_xxx_______xx___x_x.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_x__x______xxx_x_xx_x = Ixlerio.____x___x_____xxxx_____.___xxx___xxxxx__xx_xx___[_xx_x_xxx_______xx___x_x.SelectedIndex];
            };

            // The label shows the text returned by ___xxxx_x_x_xx__x_x_xx__ at load. Nothing in
            // this method updates it afterwards.
            ____x__x_x_x___xx_x_xxxx.Text = _xx_____xx_xxxx_xx__xxx_.___xxxx_x_x_xx__x_x_xx__();
            _____x_x_x______xxxx_xxx.Clicked += (_ , __) => {
                // A two-button confirmation comes first. The handler goes on only when the
                // returned answer equals the translated text given after the call; any other
                // answer returns with nothing changed.
                if (_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__.__x_xx_x___xxx_xx_xx_xxx(
                        WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("øª«½·¸È½\u0086\u009Eeoc}qEHG\u0015\u0001!199\0?\u0007\u0015óéèóÑËÈÓÍ©¨\u00A0\u0082½\u0091\u0084\u0098\u0096g", "\u0003¶b\u00A0Y\n"), 0, false),
                        WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("", "sÌc/#AkoW\u0005"), 1, false),
                        new string[] {
                            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("ÈäìëÉÃ\u009Aø£§³²²", ""), 0, false),
                            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("L`hWE_\u0016p\r", "ô}UF®]\u009B"), 0, false)
                        }) != WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("¨\u0084\u008Cth`;Sh", "S5sîþÁ!4"), 0, false))
                    return;

                // The folder dialog is run over the static parent __x_x_xxxxx_x____x_x__xx. A
                // false result ends the handler with nothing changed.
                var folderDialog = new SelectFolderDialog(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("", ";lìÆÚ;û"), 0, false));
                if (!folderDialog.Run(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx)) return;

                // The chosen folder is passed, together with false, to ______x_____x_xx____xx_.
                _xx_____xx_xxxx_xx__xxx_.______x_____x_xx____xx_(folderDialog.Folder, false);
            };

            // The loaded path is copied to a member before the button and check box below can
            // change it.
            _xxxxx__x_x____x_x_x_xxx = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x____x__x_xx_x___xxx;
            _x__x___xxx_x_xxx_xx_.Text = _xx_____xx_xxxx_xx__xxx_.__x_x___x__xxxxxxxxxx.__xx____xx___xx__x__x_x;
            _x__xxx__xxxxx_xxxx__xxx.Clicked += (_ , __) => {
                var folderDialog = new SelectFolderDialog(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("ZLM_U&f\u001F$8\u0002\u000E\0\u001Cîäëæ²ðÏÝÝÜ²\u008F¦º\u008B\u0087\u0083±\u0091jiqif@Q[Q\"\u0018:.\r\r", "\u0090ûËÅÊ"), 0, false));
                if (!folderDialog.Run(_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx)) return;

                // Path.Combine appends a fixed name to the chosen folder, so the stored path
                // points inside the folder, not at it. The label and the setting receive the same
                // string.
                string path = Path.Combine(folderDialog.Folder, _xx____x______xxxxxxxx_("Vg}}tJL", "[/\u0097Þ\u001E5~ì÷~g"));
                _x__x___xxx_x_xxx_xx_.Text = path;
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x____x__x_xx_x___xxx = path;
            };

            // The box is on exactly when no path is stored (null). ___xxx_xxxx__xx__x__x__ runs
            // once with that state before the handler is attached.
            _x___x__x_xx__x_xx_xx_x_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x____x__x_xx_x___xxx == null ? CheckBoxState.On : CheckBoxState.Off;
            ___xxx_xxxx__xx__x__x__();
            _x___x__x_xx__x_xx_xx_x_.Toggled += delegate {
                // Turning the box on while a path is stored clears the path to null. Turning it on
                // with no path stored changes nothing.
                if (_x___x__x_xx__x_xx_xx_x_.State == CheckBoxState.On && _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x____x__x_xx_x___xxx != null)
                {
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x____x__x_xx_x___xxx = null;
                }
                else if (_x___x__x_xx__x_xx_xx_x_.State == CheckBoxState.Off && _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__.__x_xx_x___xxx_xx_xx_xxx(
                        WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("5\u0011\u001EêâóµòÛÕÑÛ·©½¹\u0084\u009BÁµ\u0095dbt\u007FvG]]T*,\u00160\u0012\u0002\r\u0001\u0013ñóÆùíÈÄÚÜ", "àÒ¡\u001C\u0001é\"EIÅ}\u0012L³"), 0, false),
                        WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("ÙÍÊÞÖ§é\u009E§¹\u0085\u008F\u0083\u009Dndkf2`BPVX#\u001A;)\t\0\u001E\u0010:ìþöùÕÇÝÏê¥¹¼°\u008E\u0080", "|É,+ã1rú"), 1, false),
                        new string[] {
                            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("¬\u0080\u0088pd|7cF@VY/", "24×°çÈ\u0004g/"), 0, false),
                            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("l@H7%?v\u0010-", ""), 0, false)
                        }) == WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx____x______xxxxxxxx_("", "¼\u008C1«ÔGö\u0005 "), 0, false))
                {
                    // Turning the box off asks for confirmation. If the answer equals the text
                    // given after the call, the box is set back to On; otherwise it stays off, and
                    // the path stays null until one is chosen with the button above.
                    _x___x__x_xx__x_xx_xx_x_.State = CheckBoxState.On;
                }
                // ___xxx_xxxx__xx__x__x__ runs after every toggle, whichever branch was taken.
                ___xxx_xxxx__xx__x__x__();
            };

            ___xx_xxx____x_xxx_xxx_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx___x_x___x__xx__x ? CheckBoxState.On : CheckBoxState.Off;
            ___xx_xxx____x_xxx_xxx_x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx___x_x___x__xx__x = ___xx_xxx____x_xxx_xxx_x.State == CheckBoxState.On;
                // After storing, ____xx__x__xx_x_x_xxx_x_ runs, followed by
                // __xxxx_xxxx_xxxx___xx_xx on __xx__x__x_xx_x_xx__xx__.
                ____xx__x__xx_x_x_xxx_x_();
                // The four entries below make this same call on every edit.
                _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__xxxx_xxxx_xxxx___xx_xx();
            };

            _xxx_x___x_xxx_x_xx__xxx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._____x_xx_x_xxx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
            _xxx_x___x_xxx_x_xx__xxx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._____x_xx_x_xxx_xx_ = _xxx_x___x_xxx_x_xx__xxx.State == CheckBoxState.On;
                ____xx__x__xx_x_x_xxx_x_();
                _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__xxxx_xxxx_xxxx___xx_xx();
            };

            _xx___xx__xxxxxxx__x____.Text = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx____xxxxx____x__x;
            _xx___xx__xxxxxxx__x____.Changed += delegate {
                // Every edit stores the whole text. Nothing is validated or trimmed here.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx____xxxxx____x__x = _xx___xx__xxxxxxx__x____.Text;
                _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__xxxx_xxxx_xxxx___xx_xx();
            };

            _xxx___xx_x_x_x___xx_xxx.Text = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x______xx_x_x__xx_x;
            _xxx___xx_x_x_x___xx_xxx.Changed += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x______xx_x_x__xx_x = _xxx___xx_x_x_x___xx_xxx.Text;
                _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__xxxx_xxxx_xxxx___xx_xx();
            };

            ____xx_______xxx___xx__x.Text = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx____x___xxxx_x_x___x_;
            ____xx_______xxx___xx__x.Changed += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx____x___xxxx_x_x___x_ = ____xx_______xxx___xx__x.Text;
                _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__xxxx_xxxx_xxxx___xx_xx();
            };


            // A password entry bound through its Password property. The value is stored as typed
            // on each change.
            _xxxx_xx_xx_x_xx_xx____x.Password = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__x_xxx_x__xxxxxxx_x;
            _xxxx_xx_xx_x_xx_xx____x.Changed += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__x_xxx_x__xxxxxxx_x = _xxxx_xx_xx_x_xx_xx____x.Password;
                _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__xxxx_xxxx_xxxx___xx_xx();
            };

            // Runs once after the two check boxes and the four entries above are loaded. Both box
            // handlers make the same call.
            ____xx__x__xx_x_x_xxx_x_();

            // Enumerable.Single picks the item whose _xxx_x__x___x_xxx__x_xx equals the stored
            // value. It throws when no item or more than one item matches. Because each item is
            // read with as, every item must be a __x____xx__xx_x_xxxxx_ for the property access to
            // succeed.
            _x__xxx__xx__xxxxxx__xx_.SelectedItem = System.Linq.Enumerable.Single(_x__xxx__xx__xxxxxx__xx_.Items, delegate(object obj) { return (obj as __x___xxx__xxxx____x_x_x.__x____xx__xx_x_xxxxx_)._xxx_x__x___x_xxx__x_xx == _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx; });
            _x__xxx__xx__xxxxxx__xx_.SelectionChanged += delegate {
                // The selected item is cast directly, so only items of that nested type may appear
                // in the list.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx = ((__x___xxx__xxxx____x_x_x.__x____xx__xx_x_xxxxx_)_x__xxx__xx__xxxxxx__xx_.SelectedItem)._xxx_x__x___x_xxx__x_xx;
            };

            // The loaded value is copied to a member before the handler is attached.
            _xx_x_x_x_xx______xxx_x = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__xxxx__x_x____x;
            _x_x_xxxx_xx___xx______.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__xxxx__x_x____x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_xxxx_xx___xx______.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__xxxx__x_x____x = _x_x_xxxx_xx___xx______.State == CheckBoxState.On;
                // After storing, _x_x___xx_____x_xxxx_xxx runs before the shared call on
                // __xx__x__x_xx_x_xx__xx__. It also runs once at load below.
                _x_x___xx_____x_xxxx_xxx();
                _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__xxxx_xxxx_xxxx___xx_xx();
            };

            __x__x___xx_xxx___x_x_x_ = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxxxxxx_x___x_x____x;
            // The entry shows the stored value formatted by _________x__x__x__xx_xx_, but the
            // handler stores the raw entry text as typed.
            _x__x_xx__x_____xxxxx_xx.Text = _________x__x__x__xx_xx_(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxxxxxx_x___x_x____x);
            _x__x_xx__x_____xxxxx_xx.Changed += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxxxxxx_x___x_x____x = _x__x_xx__x_____xxxxx_xx.Text;
				_xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__xxxx_xxxx_xxxx___xx_xx();
            };

            // Runs once after the entry text is set and before the combos below are loaded.
            _x_x___xx_____x_xxxx_xxx();
            // The float is formatted with a format string returned by _xx____x______xxxxxxxx_. The
            // result must equal an item's text for anything to be selected.
            ___xxx_xx_x_x__xxx__xxx_.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxx_x_x____xx__xxx_x_.ToString(_xx____x______xxxxxxxx_("\u001D\u001A\u000B", ""));
            ___xxx_xx_x_x__xxx__xxx_.SelectionChanged += delegate {
                float x;
                // float.TryParse uses the current culture. An item that doesn't parse leaves both
                // the setting and the views unchanged.
                if (float.TryParse(___xxx_xx_x_x__xxx__xxx_.SelectedItem.ToString(), out x))
                {
                    _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxx_x_x____xx__xxx_x_ = x;
                    foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                        view._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x._____xxxxxx_x__x_xxxx__ = x;
                }
            };

            ____x__x_x_x_x_xx_x___x_.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx__x____xx___x_x_x_;
            ____x__x_x_x_x_xx_x___x_.SelectionChanged += delegate {
                // SelectedItem is unboxed with a float cast, so the items must be boxed floats; an
                // int or string item would throw InvalidCastException.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx__x____xx___x_x_x_ = (float)____x__x_x_x_x_xx_x___x_.SelectedItem;
                // After storing, each view's _x____x___xx____x____x__ is called. Several later
                // boxes make the same call.
                foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                    view._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x._x____x___xx____x____x__();
            };

            _x_x___xx_x_xx____x__x_x.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx_x_xxxxxxx_xxx_____x;
            _x_x___xx_x_xx____x__x_x.SelectionChanged += delegate {
                // Unboxed with an int cast, so the items must be boxed ints.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx_x_xxxxxxx_xxx_____x = (int)_x_x___xx_x_xx____x__x_x.SelectedItem;
                foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                    view._x_x_xxxx___x_x_x_xxx._xx__x_x___x_xxxx__xx___();
            };


            ___x__x_x____xxxxxxx__x_.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxx____x_xx_x_x__x__;
            ___x__x_x____xxxxxxx__x_.SelectionChanged += delegate {
                // Unboxed to the enum, so the items must be boxed values of
                // ___x__xx_xxx__x__xx_xx_.__xxxxxxx_xxxxx_x___x_.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxx____x_xx_x_x__x__ = (___x__xx_xxx__x__xx_xx_.__xxxxxxx_xxxxx_x___x_)___x__x_x____xxxxxxx__x_.SelectedItem;
                // Followed by _xxxxxxx_x_x_xx___x_xx_, as other settings further down are.
                _xxxxxxx_x_x_xx___x_xx_();
            };

            ___xx_xx_x_x______x____.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_x_x_xx__x__xx_;
            ___xx_xx_x_x______x____.SelectionChanged += delegate {
                // Unboxed to Ixlerio._xxx___x_____x__xx__x__x, so the items must be boxed values
                // of that enum.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_x_x_xx__x__xx_ = (Ixlerio._xxx___x_____x__xx__x__x)___xx_xx_x_x______x____.SelectedItem;
                // Each returned view's own ___xx_xx_x__xxx_xx___ is called after storing.
                foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                    view.___xx_xx_x__xxx_xx___();
            };


            _____xx_x______x_x__x_x_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx__xx_____xx_xxx_x_x ? CheckBoxState.On : CheckBoxState.Off;
            _____xx_x______x_x__x_x_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx__xx_____xx_xxx_x_x = _____xx_x______x_x__x_x_.State == CheckBoxState.On;
            };

            _xx__xxxx__xx___x_x___x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x__xxx__xx_xxx___x_x ? CheckBoxState.On : CheckBoxState.Off;
            // After storing, each view's _x____x___xx____x____x__ is called, as for the float
            // combo above.
            _xx__xxxx__xx___x_x___x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x__xxx__xx_xxx___x_x = _xx__xxxx__xx___x_x___x.State == CheckBoxState.On;
                foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                    view._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x._x____x___xx____x____x__();
            };

            ______xx________xx_xxxx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxx_xxx_xxxxx_____xx ? CheckBoxState.On : CheckBoxState.Off;
            ______xx________xx_xxxx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxx_xxx_xxxxx_____xx = ______xx________xx_xxxx_.State == CheckBoxState.On;
            };

            _x_x_x_xxx_xxx__________.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx____xx____xxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_x_xxx_xxx__________.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx____xx____xxx_x_ = _x_x_x_xxx_xxx__________.State == CheckBoxState.On;
            };

            _x___xx_xx___x__x_xxxx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xx_xx______xx_x_xx ? CheckBoxState.On : CheckBoxState.Off;
            _x___xx_xx___x__x_xxxx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xx_xx______xx_x_xx = _x___xx_xx___x__x_xxxx.State == CheckBoxState.On;
            };

            ___x____xx__x_xx_xxx_xx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxx_xxx_xx____x_xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
            ___x____xx__x_xx_xxx_xx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxxx_xxx_xx____x_xxxx_x = ___x____xx__x_xx_xxx_xx.State == CheckBoxState.On;
            };

            // _x__x_xx______xxxxx__x_ runs once before the two handlers that also call it are
            // attached.
            _x__x_xx______xxxxx__x_();
            __xxxx___x____x_x_xxxxx.Toggled += delegate {
                // A toggle raised while the box is insensitive returns before storing or
                // refreshing.
                if (!__xxxx___x____x_x_xxxxx.Sensitive) return;
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x__x____xxx_x_x_ = __xxxx___x____x_x_xxxxx.State == CheckBoxState.On;
                _x__x_xx______xxxxx__x_();
            };

            ______x_xx____x____x_.Toggled += delegate {
                // Inverted: On stores false. The handler refreshes through the same helper as the
                // box above.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x____x___xxx_x_xx = !(______x_xx____x____x_.State == CheckBoxState.On);
                _x__x_xx______xxxxx__x_();
            };

            _xxxx_xx___x__x_xxxxxx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xxx_xxx____xx__xx___x ? CheckBoxState.On : CheckBoxState.Off;
            // Store, then _xxxxxxx_x_x_xx___x_xx_, then set the dependent box's sensitivity from
            // the stored field.
            _xxxx_xx___x__x_xxxxxx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xxx_xxx____xx__xx___x = _xxxx_xx___x__x_xxxxxx.State == CheckBoxState.On;
                _xxxxxxx_x_x_xx___x_xx_();
                __xxxxx_xx____x_x_x_____.Sensitive = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xxx_xxx____xx__xx___x;
            };

            __xxxxx_xx____x_x_x_____.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xxx__xx__xx__xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
            // The dependent box is sensitive only while _x_xxx_xxx____xx__xx___x is true, both at
            // load and after each toggle of the parent.
            __xxxxx_xx____x_x_x_____.Sensitive = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xxx_xxx____xx__xx___x;
            __xxxxx_xx____x_x_x_____.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xxx__xx__xx__xxxx_x = __xxxxx_xx____x_x_x_____.State == CheckBoxState.On;
                // The dependent box makes the same _xxxxxxx_x_x_xx___x_xx_ call as its parent.
                _xxxxxxx_x_x_xx___x_xx_();
            };

            __xx_x__x_xxx__x_xxxxxx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.________xxx__x_x_x_xx ? CheckBoxState.On : CheckBoxState.Off;
            __xx_x__x_xxx__x_xxxxxx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.________xxx__x_x_x_xx = __xx_x__x_xxx__x_xxxxxx.State == CheckBoxState.On;
            };

            __xx_xxxxx_xx_x_xxxx_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xx_xx___xx___xx_x___ ? CheckBoxState.On : CheckBoxState.Off;
            __xx_xxxxx_xx_x_xxxx_x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xx_xx___xx___xx_x___ = __xx_xxxxx_xx_x_xxxx_x.State == CheckBoxState.On;
				// Pushes the change to each returned view through _x____x___xx____x____x__.
				foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
				    view._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x._x____x___xx____x____x__();
            };

            _________xxx_____xx_xxx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_xxx_xx_xx_x___x_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            _________xxx_____xx_xxx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_xxx_xx_xx_x___x_xxxx = _________xxx_____xx_xxx_.State == CheckBoxState.On;
            };

            ____xx__xxxxxxxx_x_x_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_x_xxx_________xx__ ? CheckBoxState.On : CheckBoxState.Off;
            ____xx__xxxxxxxx_x_x_x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_x_xxx_________xx__ = ____xx__xxxxxxxx_x_x_x.State == CheckBoxState.On;
                _xxxxxxx_x_x_xx___x_xx_();
            };

            // Two fixed items again: __xx___x_x_x__x_x__xx___ means true, and any other selection
            // stores false.
            _____xxx_____x__x_xx_x_x.SelectedItem = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xxxx_xxx_xxxx___x_x_ ? __xx___x_x_x__x_x__xx___ : _xx______x__xx_x_xx_xx__;
            _____xxx_____x__x_xx_x_x.SelectionChanged += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xxxx_xxx_xxxx___x_x_ = _____xxx_____x__x_xx_x_x.SelectedItem.Equals(__xx___x_x_x__x_x__xx___);
            };

            _x_xx_x_x___xxx____x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_x_xx__x_xx__xx_xxx ? CheckBoxState.On : CheckBoxState.Off;
            _x_xx_x_x___xxx____x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_x_xx__x_xx__xx_xxx = _x_xx_x_x___xxx____x.State == CheckBoxState.On;
            };

            __xxx_xx__xxxxx____xxx_x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__xxx_x_xxxxxx____x ? CheckBoxState.On : CheckBoxState.Off;
            __xxx_xx__xxxxx____xxx_x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x__xxx_x_xxxxxx____x = __xxx_xx__xxxxx____xxx_x.State == CheckBoxState.On;
            };

            _xx_x__xx_x___x_xx__xx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x___x_x_xxx_xxx_xxx__ ? CheckBoxState.On : CheckBoxState.Off;
            _xx_x__xx_x___x_xx__xx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x___x_x_xxx_xxx_xxx__ = _xx_x__xx_x___x_xx__xx_.State == CheckBoxState.On;
				// As in the earlier view loop, each view's _x__xx_______x__xxx__x_ is called with
				// true after storing.
				foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
				    view._x_x_xxxx___x_x_x_xxx._x__xx_______x__xxx__x_(true);
            };

            ___x__xx_x__xx_x_xxxx__x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__x________xx_____x__ ? CheckBoxState.On : CheckBoxState.Off;
            ___x__xx_x__xx_x_xxxx__x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__x________xx_____x__ = ___x__xx_x__xx_x_xxxx__x.State == CheckBoxState.On;
                // Each view's _x____x___xx____x____x__ is called after this setting changes.
                foreach (__x__xxx_xx___x_xx__x___ view in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
                    view._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x._x____x___xx____x____x__();
            };

            ____xxxxxxxx_x__x_xx_x_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x____x_x_x_xxx_xx ? CheckBoxState.On : CheckBoxState.Off;
            ____xxxxxxxx_x__x_xx_x_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x____x_x_x_xxx_xx = ____xxxxxxxx_x__x_xx_x_.State == CheckBoxState.On;
                // _xxxxxxx_x_x_xx___x_xx_ follows this change, and the next two boxes make the
                // same call.
                _xxxxxxx_x_x_xx___x_xx_();
            };
            
            __x__x_xx__x_x__x_x____x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__x_x_xx_xxxxx_____x ? CheckBoxState.On : CheckBoxState.Off;
            __x__x_xx__x_x__x_x____x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx__x_x_xx_xxxxx_____x = __x__x_xx__x_x__x_x____x.State == CheckBoxState.On;
                _xxxxxxx_x_x_xx___x_xx_();
            };


            _x_xx_xxxx__xxx___x__x.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx__xx__xx_x_x___xx ? CheckBoxState.On : CheckBoxState.Off;
            _x_xx_xxxx__xxx___x__x.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx__xx__xx_x_x___xx = _x_xx_xxxx__xxx___x__x.State == CheckBoxState.On;
                _xxxxxxx_x_x_xx___x_xx_();
            };

            __xxxxxxxxxx__x_x_x_xxx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx__x____xxx___xxxxx__ ? CheckBoxState.On : CheckBoxState.Off;
            __xxxxxxxxxx__x_x_x_xxx_.Toggled += delegate {
                // A plain binding with no follow-up call.
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xx__x____xxx___xxxxx__ = __xxxxxxxxxx__x_x_x_xxx_.State == CheckBoxState.On;
            };


            // The remaining check boxes are plain On/Off bindings that store the value and make no
            // further calls.
            __x________x_xx_xxxx_xx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_x_xx_x__x_x__xx__x ? CheckBoxState.On : CheckBoxState.Off;
            __x________x_xx_xxxx_xx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_x_xx_x__x_x__xx__x = __x________x_xx_xxxx_xx.State == CheckBoxState.On;
            };

            _____xx__x_xxxx___xx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xx_xxx_x_x__xx__x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            _____xx__x_xxxx___xx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.____xx_xxx_x_x__xx__x_x_ = _____xx__x_xxxx___xx_.State == CheckBoxState.On;
            };

            __x_xx_x___x_xx_.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._______xx_x_xxx___xx__x ? CheckBoxState.On : CheckBoxState.Off;
            __x_xx_x___x_xx_.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._______xx_x_xxx___xx__x = __x_xx_x___x_xx_.State == CheckBoxState.On;
            };

            _x_x_xxx__xx_______xx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xxx_x____xxx__x_x_xx ? CheckBoxState.On : CheckBoxState.Off;
            _x_x_xxx__xx_______xx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x__xxx_x____xxx__x_x_xx = _x_x_xxx__xx_______xx.State == CheckBoxState.On;
            };

            _x_x__xx_x__xxxxx___xx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___x_xxxx____xx_xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
            _x_x__xx_x__xxxxx___xx.Toggled += delegate {
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x___x_xxxx____xx_xxxx_x = _x_x__xx_x__xxxxx___xx.State == CheckBoxState.On;
            };
        }
    }
}
