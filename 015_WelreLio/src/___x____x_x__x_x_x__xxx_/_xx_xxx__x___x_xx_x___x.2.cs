/*
 * Copies each value from one shared settings object into its preferences control, then attaches a
 * handler that writes the control's new value back to that same object. Some handlers also refresh
 * open items: they loop over collections returned by `__x__x_x__x__xx_xx____x_(Guid.Empty)` or
 * `__x__x_x_xxxxx_xxxxx_x__ ()`, or call helper methods of this class. Several controls depend on
 * a parent checkbox through `Sensitive` or `Opacity`, and the dependency is applied both at load
 * and on every toggle. Some bindings run only on macOS or Windows, and one combo box changes its
 * item layout depending on a platform check.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using _x_xx_xx_xxxx_x__;
using _xx_x__xxxxx__xx_xx;
using _xxxx_xxx_____x_x_xxx_xx_;
using _xxxxxx_xx____x___xxxx__x.___xx_x_xx__xxxxx__x;
using Ixlerio;
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio._xxx__x_x_x_xx____x;
using WelreLio.___x_xxx_x__x_x_____xxx;
using Xwt;
using WelreLio.Design;

namespace WelreLio.___x____x_x__x_x_x__xxx_ 
{
	public partial class _xx_xxx__x___x_xx_x___x : __xxxxxx__xxxxx___x_x_xx, ITabbedWindow 
	{
				/// <summary>
				/// Meant to run once, before the user interacts. Calling it again would subscribe
				/// every handler a second time, so each change would be written and refreshed
				/// twice.
				/// </summary>
				private void __x__x_xx__________x__ () 
				{
				// The settings object is read once into a local, and every lambda below captures
				// this local. Handlers therefore keep writing to the instance that was current at
				// setup, even if the static property later returns a different one.
				var SSettings = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____;

				// The slider works in tenths of the stored value: a setting of 1.5 shows as 15.
				// The handler reverses this by dividing by 10.0 and casting to float, so 15
				// becomes 1.5f.
				_xxx____xxxx__xxx_xx__x_.Value = SSettings.____x_xx_xx__x__xx___xx_ * 10f;
				_xxx____xxxx__xxx_xx__x_.ValueChanged += (sender, e) =>
				{
				SSettings.____x_xx_xx__x__xx___xx_ = (float) (_xxx____xxxx__xxx_xx__x_.Value / 10.0);
				};

				// Uses the same ×10 scale as the slider above. Its handler also calls a refresh
				// through `?.`, which is skipped whenever `_x_xxx_xx__xxxx__xxxxx` is null.
				__x__xx____x____x__x_.Value = SSettings._x__xx__xxxx_xxxxx__x__ * 10f;
				__x__xx____x____x__x_.ValueChanged += (sender, e) =>
				{
				SSettings._x__xx__xxxx_xxxxx__x__ = (float) (__x__xx____x____x__x_.Value / 10.0);
				__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx?._x_x_x___x__x__x__xx_xx ();
				};

				// The stored value goes through one helper to become the slider position. The
				// handler uses a second helper, `__xx_xxxxxxx__x_x_____x_`, to turn a position
				// back into the stored form.
				_xx__x_x__x_xx__xx_xxx__.Value = _x_x__xx_xxx___x__xxx__(SSettings.__xxx_xx________x___x);
				_xx__x_x__x_xx__xx_xxx__.ValueChanged += (sender, e) =>
				{
				// The step size for snapping the slider position.
				int Modulo = 5;
				// Rounds to the nearest multiple of 5. For 12: 12/5 = 2.4, which rounds to 2,
				// giving 10. For 13: 2.6 rounds to 3, giving 15. Math.Round on a double rounds
				// halves to even, so 12.5 gives 2.5, then 2, then 10, while 17.5 gives 3.5, then
				// 4, then 20.
				var closestVal = (double)Math.Round(_xx__x_x__x_xx__xx_xxx__.Value/Modulo)*Modulo;
				// The write and the refresh below run only inside this branch, after the position
				// has been moved onto the 5-step grid.
				if (_xx__x_x__x_xx__xx_xxx__.Value != closestVal) {
				    _xx__x_x__x_xx__xx_xxx__.Value = closestVal;
				    var v = __xx_xxxxxxx__x_x_____x_(_xx__x_x__x_xx__xx_xxx__.Value);
				    // Compares with the stored value first, so the refresh runs only when the
				    // converted value actually changes.
				    if (SSettings.__xxx_xx________x___x != v) { 
				        SSettings.__xxx_xx________x___x = v;
				        __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx?._x_x_x___x__x__x__xx_xx ();
				    }
				}
				};

				_ = __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx != null ? __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx.___________xxxxxx____xxx : SSettings.__xx___x__xx_x___xxxx_xx;
				_x_____x__xx____x___xx__.Value = (double) SSettings.___x_xxx_x_x________xx__;

				____xx_xxxx_xxxx_x__xxx ();

				// The dependent control's `Sensitive` mirrors this checkbox's setting. It is set
				// here for the loaded state and again in the handler on each toggle.
				_xx__x___xx__x___x___.State = SSettings.___x_x_xx__xx____xxxx ? CheckBoxState.On : CheckBoxState.Off;
				_xxxxx__x_x___x_xx_xxx__.Sensitive = SSettings.___x_x_xx__xx____xxxx;
				_xx__x___xx__x___x___.Toggled += (sender, e) =>
				{
				SSettings.___x_x_xx__xx____xxxx = _xx__x___xx__x___x___.State == CheckBoxState.On;
				_xxxxx__x_x___x_xx_xxx__.Sensitive = SSettings.___x_x_xx__xx____xxxx;
				};


				__x__xxxx_x_x_xx_x____x_ ();
				// The common pattern for a boolean setting: the checkbox shows On exactly when the
				// setting is true, and `Toggled` stores whether the state is now On. Later
				// checkboxes follow this same pattern.
				_x____xxx___xxx____xxx_x.State = SSettings._xxx_xx_____x_xxx_xx ? CheckBoxState.On : CheckBoxState.Off;
				_x____xxx___xxx____xxx_x.Toggled += (sender, e) =>
				{
				SSettings._xxx_xx_____x_xxx_xx = _x____xxx___xxx____xxx_x.State == CheckBoxState.On;
				};


				_x_x_x_x__x__________.State = SSettings._xxx_xxxx_xx_xxxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
				_x_x_x_x__x__________.Toggled += (sender, e) =>
				{
				SSettings._xxx_xxxx_xx_xxxx_x_ = _x_x_x_x__x__________.State == CheckBoxState.On;
				};


				_______x_xx_x_xx__x__x.State = SSettings.__xx__x_x_x__xxx_xxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
				_______x_xx_x_xx__x__x.Toggled += (sender, e) =>
				{
				SSettings.__xx__x_x_x__xxx_xxxxx_ = _______x_xx_x_xx__x__x.State == CheckBoxState.On;
				};


				// Parent of `____xx_xx__x___xxxxx_xx`. Toggling it enables or disables that child
				// but leaves the child's own setting untouched.
				_xxx__x__xx_x_____xx__x_.State = SSettings.____x__x___x___xx__x_x_x ? CheckBoxState.On : CheckBoxState.Off;
				_xxx__x__xx_x_____xx__x_.Toggled += (sender, e) =>
				{
				SSettings.____x__x___x___xx__x_x_x = _xxx__x__xx_x_____xx__x_.State == CheckBoxState.On;
				____xx_xx__x___xxxxx_xx.Sensitive = SSettings.____x__x___x___xx__x_x_x;
				};

				// The child's checked state comes from its own setting, while its `Sensitive`
				// follows the parent's setting.
				____xx_xx__x___xxxxx_xx.State = SSettings.____x_x_xxx_x_xxx____x_x ? CheckBoxState.On : CheckBoxState.Off;
				____xx_xx__x___xxxxx_xx.Sensitive = SSettings.____x__x___x___xx__x_x_x;
				____xx_xx__x___xxxxx_xx.Toggled += (sender, e) =>
				{
				SSettings.____x_x_xxx_x_xxx____x_x = ____xx_xx__x___xxxxx_xx.State == CheckBoxState.On;
				};


				____x___x_x_x_x_xx_xx_x_.State = SSettings._____xx_x_x_x___xxxx_ ? CheckBoxState.On : CheckBoxState.Off;
				____x___x_x_x_x_xx_xx_x_.Toggled += (sender, e) =>
				{
				SSettings._____xx_x_x_x___xxxx_ = ____x___x_x_x_x_xx_xx_x_.State == CheckBoxState.On;
				};


				_x_xxx_xxxxxxxx_____xx_.State = SSettings.__x_____x_x____xx_x_xx ? CheckBoxState.On : CheckBoxState.Off;
				_x_xxx_xxxxxxxx_____xx_.Toggled += (sender, e) =>
				{
				SSettings.__x_____x_x____xx_x_xx = _x_xxx_xxxxxxxx_____xx_.State == CheckBoxState.On;
				};


				__xxx____xx_x_x___x_____.State = SSettings.__x__x__x__x_x__xx ? CheckBoxState.On : CheckBoxState.Off;
				__xxx____xx_x_x___x_____.Toggled += (sender, e) =>
				{
				SSettings.__x__x__x__x_x__xx = __xxx____xx_x_x___x_____.State == CheckBoxState.On;
				};


				// On other platforms this checkbox gets neither its stored state nor a handler, so
				// it keeps whatever state it was built with.
				if (WelreLio.Common.ClientInfo.IsMacOS)
				{
				_x___xxxxxxx__x_.State = SSettings.__xx_______x___x_x_xxxxx ? CheckBoxState.On : CheckBoxState.Off;
				_x___xxxxxxx__x_.Toggled += (sender, e) =>
				{
				SSettings.__xx_______x___x_x_xxxxx = _x___xxxxxxx__x_.State == CheckBoxState.On;
				};
				}



				// After storing the value, the handler calls a method on
				// `___x___x_x__x__x__xxxx__` only when that member is non-null. It then updates
				// the sensitivity of `____xxx__xxxx___x_x_xxx`.
				_xxxxx___x__x___x_x___xx.State = SSettings.____x_xxx__x_x_xxx__x__ ? CheckBoxState.On : CheckBoxState.Off;
				_xxxxx___x__x___x_x___xx.Toggled += (sender, e) =>
				{
				SSettings.____x_xxx__x_x_xxx__x__ = _xxxxx___x__x___x_x___xx.State == CheckBoxState.On;
				if (__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null)
				    __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xxx_xxxxx___xx_____x_x_._x_x_____x________x_x__ ();
				____xxx__xxxx___x_x_xxx.Sensitive = SSettings.____x_xxx__x_x_xxx__x__;
				};

				// Dependent checkbox. Its handler triggers the same guarded call as the parent
				// checkbox above.
				____xxx__xxxx___x_x_xxx.State = SSettings.__x_x___x_x__xx__xx ? CheckBoxState.On : CheckBoxState.Off;
				____xxx__xxxx___x_x_xxx.Sensitive = SSettings.____x_xxx__x_x_xxx__x__;
				____xxx__xxxx___x_x_xxx.Toggled += (sender, e) =>
				{
				SSettings.__x_x___x_x__xx__xx = ____xxx__xxxx___x_x_xxx.State == CheckBoxState.On;
				if (__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null)
				    __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xxx_xxxxx___xx_____x_x_._x_x_____x________x_x__ ();
				};

				__x_xx_x_x_xx__xx___xx_.State = SSettings.___x_x__xxxxx_x_x___xxx_ ? CheckBoxState.On : CheckBoxState.Off;
				__x_xx_x_x_xx__xx___xx_.Toggled += (sender, e) =>
				{
				SSettings.___x_x__xxxxx_x_x___xxx_ = __x_xx_x_x_xx__xx___xx_.State == CheckBoxState.On;
				};


				__xxxxxxx_xxx_x_x_x__x__.State = SSettings.__x_xx_x__x__xxx___xxx ? CheckBoxState.On : CheckBoxState.Off;
				__xxxxxxx_xxx_x_x_x__x__.Toggled += (sender, e) =>
				{
				SSettings.__x_xx_x__x__xxx___xxx = __xxxxxxx_xxx_x_x_x__x__.State == CheckBoxState.On;
				};


				___xx_x_x_xxxxx_xx.State = SSettings._x__xxx__x___x_x_x___ ? CheckBoxState.On : CheckBoxState.Off;
				___xx_x_x_xxxxx_xx.Toggled += (sender, e) =>
				{
				SSettings._x__xxx__x___x_x_x___ = ___xx_x_x_xxxxx_xx.State == CheckBoxState.On;
				};


				_xxxx_x_xxx_xx_x_____.State = SSettings.____x__x__x__x_xx_xxx_x ? CheckBoxState.On : CheckBoxState.Off;
				_xxxx_x_xxx_xx_x_____.Toggled += (sender, e) =>
				{
				SSettings.____x__x__x__x_xx_xxx_x = _xxxx_x_xxx_xx_x_____.State == CheckBoxState.On;
				};


				// The initial state is read from a setting, but the handler writes no setting. It
				// obtains an object through the generic method `__xx____x__xxx____x___` and passes
				// it a new `_xx___xxxx_xx_x___x____`.
				_x__xx_xx_xx____xx_xxxxx.State = SSettings._xxxx__xxxx_xxxxxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
				_x__xx_xx_xx____xx_xxxxx.Toggled += (sender, e) =>
				{
				__xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xx__x_x___xx__xx__xxx__>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.__x___xx__xxx__xxxx__x_));
				};


				// After storing the value, the handler calls `_xx____x_____x__x____x__(false)` on
				// every item in the collection returned by `__x__x_x_xxxxx_xxxxx_x__`.
				_x_xxxxxx__x___x_xxx__xx.State = SSettings._x_x__x_x_x____xxx ? CheckBoxState.On : CheckBoxState.Off;
				_x_xxxxxx__x___x_xxx__xx.Toggled += (sender, e) =>
				{
				SSettings._x_x__x_x_x____xxx = _x_xxxxxx__x___x_xxx__xx.State == CheckBoxState.On;
				foreach (var s in __x_xx_x_____xx_x_xxxx_x.__x__x_x_xxxxx_xxxxx_x__ ())
				    s._xx____x_____x__x____x__ (false);
				};


				// Bound only on Windows. Elsewhere the checkbox is left as built.
				if (WelreLio.Common.ClientInfo.IsWindows)
				{
				__x__xx__x_x__x__xx____x.State = SSettings._xxxxx_xx_xxxxx_xx_x__xx ? CheckBoxState.On : CheckBoxState.Off;
				__x__xx__x_x__x__xx____x.Toggled += (sender, e) =>
				{
				SSettings._xxxxx_xx_xxxxx_xx_x__xx = __x__xx__x_x__x__xx____x.State == CheckBoxState.On;
				};
				}


				____xx_x___xxxxxxxxxx__x.State = SSettings.___xx_x_xx_____x_x______ ? CheckBoxState.On : CheckBoxState.Off;
				____xx_x___xxxxxxxxxx__x.Toggled += (sender, e) =>
				{
				SSettings.___xx_x_xx_____x_x______ = ____xx_x___xxxxxxxxxx__x.State == CheckBoxState.On;
				};


				___x__x__xx_______xxx_.State = SSettings.___x_x_x_x_xx_xxxxxx__x_ ? CheckBoxState.On : CheckBoxState.Off;
				___x__x__xx_______xxx_.Toggled += (sender, e) =>
				{
				SSettings.___x_x_x_x_xx_xxxxxx__x_ = ___x__x__xx_______xxx_.State == CheckBoxState.On;
				};


				_xx_xxxxxx_xx__x__xxx_x_.State = SSettings._x_xxxxxxxxxxx___x_xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
				_xx_xxxxxx_xx__x__xxx_x_.Toggled += (sender, e) =>
				{
				SSettings._x_xxxxxxxxxxx___x_xx_x_ = _xx_xxxxxx_xx__x__xxx_x_.State == CheckBoxState.On;
				};


				_xx_____xxxxxx_xxxxxx_.State = SSettings.__xx_x_x_xxxxxx_xxx_ ? CheckBoxState.On : CheckBoxState.Off;
				_xx_____xxxxxx_xxxxxx_.Toggled += (sender, e) =>
				{
				SSettings.__xx_x_x_xxxxxx_xxx_ = _xx_____xxxxxx_xxxxxx_.State == CheckBoxState.On;
				};


				// This checkbox controls whether three widgets show, using `Opacity` of 0 or 1
				// rather than `Sensitive`. Because of this, the widgets still take up space in the
				// layout.
				_x___x_xx_xx____xxxxxx.State = SSettings.__x__x__xx_xxx_____x_x_x ? CheckBoxState.On : CheckBoxState.Off;
				// The text field is filled before any visibility is applied, so it holds the
				// stored text even while hidden.
				__x_x_x_x__xx_xx___x___.Text = SSettings._x_xx_xx_xx__xxx_x_x_x_x;
				// At load, only the hidden case sets `Opacity`. When the setting is true, the
				// three widgets keep the opacity they already had.
				if (!SSettings.__x__x__xx_xxx_____x_x_x) {
				  __xxx__garvabex_.Opacity = 0;
				  __x_x_x_x__xx_xx___x___.Opacity = 0;
				  __x_x_xx__xxxxx__xx_x_x_.Opacity = 0;
				}
				_x___x_xx_xx____xxxxxx.Toggled += (sender, e) =>
				{
				var v = _x___x_xx_xx____xxxxxx.State == CheckBoxState.On;
				SSettings.__x__x__xx_xxx_____x_x_x = v;
				__xxx__garvabex_.Opacity = v ? 1 : 0;
				__x_x_x_x__xx_xx___x___.Opacity = v ? 1 : 0;
				__x_x_xx__xxxxx__xx_x_x_.Opacity = v ? 1 : 0;
				// The toggle handler also calls `_xx__xx_xx_____xx_______`, the same helper that
				// the text field's handler and the load step call.
				_xx__xx_xx_____xx_______ ();
				};
				__x_x_x_x__xx_xx___x___.Changed += (sender, e) =>
				{
				// The text is stored only when the static check accepts it. Input that fails the
				// check leaves the previous setting in place. The helper below runs in both cases.
				if (WelreLio.___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x_xx__x_xx_xxx__x______(__x_x_x_x__xx_xx___x___.Text)) {
				    SSettings._x_xx_xx_xx__xxx_x_x_x_x = __x_x_x_x__xx_xx___x___.Text;
				}
				_xx__xx_xx_____xx_______ ();
				};
				// Called once at load, so the widgets reflect the stored state before the user
				// makes any edit.
				_xx__xx_xx_____xx_______ ();

				_xxx_x___x__x_x_x____x.State = SSettings._xxx_xx____xxxx__xx___x_ ? CheckBoxState.On : CheckBoxState.Off;
				_xxx_x___x__x_x_x____x.Toggled += (sender, e) =>
				{
				SSettings._xxx_xx____xxxx__xx___x_ = _xxx_x___x__x_x_x____x.State == CheckBoxState.On;
				___x_x__x_xx_x_x_x_x___ ();
				};
				// Loaded values of two settings are copied into fields here.
				__xxxx___xx__xx_xx_xxxx_ = SSettings._x___x__x____xxx________;
				___x__x__xx__xx__xx___xx = SSettings.__x_xxx__x__x__x__xxx_;
				// The combo box layout depends on this platform check. When the check is false, it
				// has two positions, 0 and 1, that map directly to one boolean. When it is true,
				// it has three positions that encode two booleans.
				if (!_xxxxx_____x_xxxx___x.Platform.___x_xxxxx__xx___xxxxx_x()) {
				______x_xxx__x_xxxxxx__.SelectedIndex = SSettings.__x_xxx__x__x__x__xxx_ ? 1 : 0;
				______x_xxx__x_xxxxxx__.SelectionChanged += (sender, e) =>
				{
				SSettings.__x_xxx__x__x__x__xxx_ = ______x_xxx__x_xxxxxx__.SelectedIndex == 1;
				};
				}
				else
				{
				// Three-position layout: position 0 stands for the first flag being true, and the
				// second flag is then not shown. For example, first flag false and second flag
				// true selects position 2, while both false selects position 1.
				if (SSettings._x___x__x____xxx________)
				{
				    ______x_xxx__x_xxxxxx__.SelectedIndex = 0;
				}
				else
				{
				    ______x_xxx__x_xxxxxx__.SelectedIndex = SSettings.__x_xxx__x__x__x__xxx_ ? 2 : 1;
				}
				______x_xxx__x_xxxxxx__.SelectionChanged += (sender, e) =>
				{
				// Choosing position 0 sets only the first flag and returns early. The second flag
				// keeps its previous value, so it comes back if the user later picks position 1 or
				// 2.
				if (______x_xxx__x_xxxxxx__.SelectedIndex == 0)
				{
				    SSettings._x___x__x____xxx________ = true;
				    return;
				}
				SSettings._x___x__x____xxx________ = false;
				// Any position other than 0 clears the first flag, and position 2 sets the second
				// flag.
				SSettings.__x_xxx__x__x__x__xxx_ = ______x_xxx__x_xxxxxx__.SelectedIndex == 2;
				};
				}

				// Caches the loaded value in a field before the checkbox is bound.
				_xx___x___xx_x_x_xx_ = SSettings._x_x_xx_xx_xx_x__x_x_x_;
				____xx_x_x__x_x____x_.State = SSettings._x_x_xx_xx_xx_x__x_x_x_ ? CheckBoxState.On : CheckBoxState.Off;
				____xx_x_x__x_x____x_.Toggled += (sender, e) =>
				{
				SSettings._x_x_xx_xx_xx_x__x_x_x_ = ____xx_x_x__x_x____x_.State == CheckBoxState.On;
				};

				_xx__xxxxxx_x_xx___x__x_.State = SSettings._xxxx__xxxxxxx_x____x_x ? CheckBoxState.On : CheckBoxState.Off;
				_xx__xxxxxx_x_xx___x__x_.Toggled += (sender, e) =>
				{
				SSettings._xxxx__xxxxxxx_x____x_x = _xx__xxxxxx_x_xx___x__x_.State == CheckBoxState.On;
				_x_xxxxxxxxxxxx____x__x_ ();
				};


				____x_xx_xxx___xx__x__.State = SSettings.__xxxxxx_x___x_x___xxx ? CheckBoxState.On : CheckBoxState.Off;
				____x_xx_xxx___xx__x__.Toggled += (sender, e) =>
				{
				SSettings.__xxxxxx_x___x_x___xxx = ____x_xx_xxx___xx__x__.State == CheckBoxState.On;
				___x_x__x_xx_x_x_x_x___ ();
				};


				_xxx__xx__x__x_xx_x___x.State = SSettings.__xx_______xxx___x_x_ ? CheckBoxState.On : CheckBoxState.Off;
				_xxx__xx__x__x_xx_x___x.Toggled += (sender, e) =>
				{
				SSettings.__xx_______xxx___x_x_ = _xxx__xx__x__x_xx_x___x.State == CheckBoxState.On;
				};


				__xxxxxxxxx_x___x_xx___x.State = SSettings._______x__xx_xx_x_xxx__ ? CheckBoxState.On : CheckBoxState.Off;
				__xxxxxxxxx_x___x_xx___x.Toggled += (sender, e) =>
				{
				SSettings._______x__xx_xx_x_xxx__ = __xxxxxxxxx_x___x_xx___x.State == CheckBoxState.On;
				_x_xxxxxxxxxxxx____x__x_ ();
				};


				_x___xx_xx_xx_x__x__xxxx.State = SSettings.____x___xx_x___x____x_x ? CheckBoxState.On : CheckBoxState.Off;
				_x___xx_xx_xx_x__x__xxxx.Toggled += (sender, e) =>
				{
				SSettings.____x___xx_x___x____x_x = _x___xx_xx_xx_x__x__xxxx.State == CheckBoxState.On;
				_x_xxxxxxxxxxxx____x__x_ ();
				};


				_x_x__xxx___x_x___x.State = SSettings._x___x__xx_x_xx_xx__xx_x ? CheckBoxState.On : CheckBoxState.Off;
				_x_x__xxx___x_x___x.Toggled += (sender, e) =>
				{
				SSettings._x___x__xx_x_xx_xx__xx_x = _x_x__xxx___x_x___x.State == CheckBoxState.On;

				// Calls `_x_xxxxx_xxx___xxxx__(true)` on the nested member of every item returned
				// for `Guid.Empty`.
				foreach (var p in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
				p._xxx_xxxxx___xx_____x_x_._x_xxxxx_xxx___xxxx__ (true);
				};

				// The enum value is cast straight to a combo position and back. This only works if
				// the item order matches the enum's underlying values, because a C# enum cast does
				// not check whether a member with that value exists.
				__x_x_x_____x_xxxxx__x.SelectedIndex = (int)SSettings._x__x_x_x_x_xxx_____;
				__x_x_x_____x_xxxxx__x.SelectionChanged += (sender, e) =>
				{
				SSettings._x__x_x_x_x_xxx_____ = (WelreLio._xx_xx_x__xx______x____x.__x_x__x_x_x_xxxxxxx___x)__x_x_x_____x_xxxxx__x.SelectedIndex;

				// After storing the new mode, the handler tells the nested member of each returned
				// item to update.
				foreach (var p in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
					p._xxx_xxxxx___xx_____x_x_.__x_xx_xxxxx_xx___x__x_ ();
				};

				__xx__xxx____x____xx_xxx.SelectedIndex = (int)SSettings.____x___x_xx_x__xxxx_x__;
				__xx__xxx____x____xx_xxx.SelectionChanged += (sender, e) =>
				{
				// The same index-to-enum cast as above, using a different enum type.
				SSettings.____x___x_xx_x__xxxx_x__ = (Ixlerio._____x_x____x_x__x_x__)__xx__xxx____x____xx_xxx.SelectedIndex;
				};


				// The handler stores nothing itself. It acts only when the new checkbox state
				// differs from the stored setting, and then passes a new `_xx___xxxx_xx_x___x____`
				// to the object obtained through the generic method.
				_____xx___xxx__x_x_xx__.State = SSettings._x_x_xxxxxx_x____x_x_x_x ? CheckBoxState.On : CheckBoxState.Off;
				_____xx___xxx__x_x_xx__.Toggled += (sender, e) =>
				{
				if (SSettings._x_x_xxxxxx_x____x_x_x_x != (_____xx___xxx__x_x_xx__.State == CheckBoxState.On))
				    __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xx_x____x__x_x__xxxxxxx>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
				};

				_xxxx_xx_x_x_x____x_xx__.State = SSettings.____x___x__x_xxxxx___x ? CheckBoxState.On : CheckBoxState.Off;
				_xxxx_xx_x_x_x____x_xx__.Toggled += (sender, e) =>
				{
				SSettings.____x___x__x_xxxxx___x = _xxxx_xx_x_x_x____x_xx__.State == CheckBoxState.On;
				_x_xxxxxxxxxxxx____x__x_ ();
				};

				if (WelreLio.Common.ClientInfo.IsWindows)
				{
				// The checkbox is inverted: it shows On when the setting is false, and the handler
				// stores the negation of its state.
				_xxxxxxxx____xx_xxx_xx_x.State = !SSettings.___x_x_x_xxxxx_x_xxxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
				_xxxxxxxx____xx_xxx_xx_x.Toggled += (sender, e) =>
				{
				SSettings.___x_x_x_xxxxx_x_xxxxxx_ = !(_xxxxxxxx____xx_xxx_xx_x.State == CheckBoxState.On);
				_x_xxxxxxxxxxxx____x__x_ ();
				};
				}

				__xxx_xx______xx______xx.SelectedIndex = (int)SSettings.__xx_xx_x__x___x_x__xx_x;
				__xxx_xx______xx______xx.SelectionChanged += (sender, e) =>
				{
				SSettings.__xx_xx_x__x___x_x__xx_x = (WelreLio._xx_xx_x__xx______x____x._x__x_x__xx___xx_x___x)__xxx_xx______xx______xx.SelectedIndex;
				};


				// This combo box and the one at `_____x__x_____xxxxxx_xx_` cast their positions to
				// the same enum type. Each writes its own setting and calls
				// `_x_xxxxxxxxxxxx____x__x_`.
				__xxxxx___x____x__xx_xx.SelectedIndex = (int)SSettings.__x__x_x_____xxx__x__x;
				__xxxxx___x____x__xx_xx.SelectionChanged += (sender, e) =>
				{
				SSettings.__x__x_x_____xxx__x__x = (WelreLio._xx_xx_x__xx______x____x._xxx_xx_____x______xx_x_)__xxxxx___x____x__xx_xx.SelectedIndex;
				_x_xxxxxxxxxxxx____x__x_ ();
				};

				_____x__x_____xxxxxx_xx_.SelectedIndex = (int)SSettings.____xxxx___xx_xxx____x_;
				_____x__x_____xxxxxx_xx_.SelectionChanged += (sender, e) =>
				{
				SSettings.____xxxx___xx_xxx____x_ = (WelreLio._xx_xx_x__xx______x____x._xxx_xx_____x______xx_x_)_____x__x_____xxxxxx_xx_.SelectedIndex;
				_x_xxxxxxxxxxxx____x__x_ ();
				};

				// Each of the three listed modes selects its matching item. A value outside these
				// three cases leaves the combo box's selection unchanged.
				var mode = SSettings.__x___x_x__x__xx___xxx_x;
				switch (mode)
				{
				case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___.Table: 
				_x__x__x_x__xx_x_xxxx.SelectedItem = _x_x____xxx_xxx_x__x_;
				break;
				case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___.Cluster: 
				_x__x__x_x__xx_x_xxxx.SelectedItem = _x__x_x_x___x__xx_x__xx;
				break;
				case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___.Stream: 
				_x__x__x_x__xx_x_xxxx.SelectedItem = _x_x__xx_______xx_x_xx_;
				break;
				}
				// The selected item is compared against the three item objects in the order
				// Stream, Cluster, Table. An item that matches none of them leaves the stored mode
				// unchanged.
				_x__x__x_x__xx_x_xxxx.SelectionChanged += (sender, e) =>
				{
				if (_x__x__x_x__xx_x_xxxx.SelectedItem.Equals(_x_x__xx_______xx_x_xx_))
				    SSettings.__x___x_x__x__xx___xxx_x = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___.Stream;
				else if (_x__x__x_x__xx_x_xxxx.SelectedItem.Equals(_x__x_x_x___x__xx_x__xx))
				    SSettings.__x___x_x__x__xx___xxx_x = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___.Cluster;
				else if (_x__x__x_x__xx_x_xxxx.SelectedItem.Equals(_x_x____xxx_xxx_x__x_))
				    SSettings.__x___x_x__x__xx___xxx_x = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___.Table;
				};
				// Maps a boolean onto two items: `_x_x__xxx_x___x_xxx__xx` for true and
				// `_x______x___x____xx_xxx` for false. The handler stores whether the first one is
				// selected.
				__x_xx___x__xxx_x______x.SelectedItem = SSettings.__x___x__xxx__x_xx____ ? _x_x__xxx_x___x_xxx__xx : _x______x___x____xx_xxx;
				__x_xx___x__xxx_x______x.SelectionChanged += (sender, e) =>
				{
				SSettings.__x___x__xxx__x_xx____ = __x_xx___x__xxx_x______x.SelectedItem.Equals(_x_x__xxx_x___x_xxx__xx);
				};

				{
				// The three labels come from the text lookup. They are held in locals inside this
				// block so the handler below can compare against the same strings.
				var Normal = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("§\u0083\u0090\u0094o` EnFLTJZ(.1(L'\u0015\u0001\u001B÷", ""), 0, false);
				var b = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("àÂÓÕ¯\u00A0à\u0085®\u0086\u008C\u0094\u008Aeimpo\rk]O^?>", "ê3EAÙGSéaô¢"), 0, false);
				var i = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("GcptpA\u0003dI'/5%;\u000B\u000F\u0016\t¯ÇáúäâÙ×Ü\u0095·ª´¨\u0086\u0099", ""), 0, false);
				// Two flags encode three choices. If the first flag is false, `Normal` is chosen
				// whatever the second flag is. If the first is true and the second false, `b` is
				// chosen. If both are true, `i` is chosen.
				if (!SSettings.__x_x_xx_x____xxxx__)
				    _x_x_xxx_______x__x__x_x.SelectedItem = Normal;
				else if (!SSettings._x_x_x_x____x_xxx____)
				    _x_x_xxx_______x__x__x_x.SelectedItem = b;
				else
				    _x_x_xxx_______x__x__x_x.SelectedItem = i;
				_x_x_xxx_______x__x__x_x.SelectionChanged += (sender, e) =>
				{
				// The selected item's text is matched against the three labels. If it matches none
				// of them, both flags keep their values. The handler never writes the combination
				// of first flag false and second flag true.
				var t = _x_x_xxx_______x__x__x_x.SelectedItem.ToString();
				if (t == b)
				    {
				    SSettings.__x_x_xx_x____xxxx__ = true;
				    SSettings._x_x_x_x____x_xxx____ = false;
				    }
				else if (t == i)
				    {
				    SSettings.__x_x_xx_x____xxxx__ = true;
				    SSettings._x_x_x_x____x_xxx____ = true;
				    }
				else if (t == Normal)
				    {
				    SSettings.__x_x_xx_x____xxxx__ = false;
				    SSettings._x_x_x_x____x_xxx____ = false;
				    }
				};
				}

				// If the stored value is not one of the list's items, it is replaced with the
				// string form of the enum member whose underlying value is 3. The selection made
				// just below then always names a listed item.
				if (!_x__x_xxxx__x__xxxxxx__x.Items.Contains (SSettings.____x_x_x__xxx____x_xxx))
				SSettings.____x_x_x__xxx____x_xxx = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_xxxx_xx__x_x__xxx)3).ToString ();
				_x__x_xxxx__x__xxxxxx__x.SelectedItem = SSettings.____x_x_x__xxx____x_xxx;
				_x__x_xxxx__x__xxxxxx__x.SelectionChanged += (sender, e) =>
				{
				SSettings.____x_x_x__xxx____x_xxx = _x__x_xxxx__x__xxxxxx__x.SelectedItem.ToString ();
				};


				// This checkbox is bound only when the field holds a control.
				if (___x__x_xx___x__x_xxxx != null)
				{
					___x__x_xx___x__x_xxxx.State = SSettings._x__xx__x_x_xxx__x__x_x_ ? CheckBoxState.On : CheckBoxState.Off;
					___x__x_xx___x__x_xxxx.Toggled += (sender, e) =>
					{
					SSettings._x__xx__x_x_xxx__x__x_x_ = ___x__x_xx___x__x_xxxx.State == CheckBoxState.On;
					};
				}

				// Caches the loaded value in a field before its checkbox is bound.
				___x__xx___xx_x_x_____xx = SSettings._x__x_xx_x___xx_xx_x__x;

				// The handler is attached before the state is assigned below. If assigning `State`
				// raises `Toggled`, the handler also runs once at load and passes the stored value
				// to the platform call.
				_xxx__xxxxxxx_x___xxxx.Toggled += (sender, e) =>
				{
				SSettings._x__x_xx_x___xx_xx_x__x = _xxx__xxxxxxx_x___xxxx.State == CheckBoxState.On;
				// After storing the flag, the handler passes the same flag to a platform method.
				_xxxxx_____x_xxxx___x.Platform.___xxxx_x____x_xxxxxxx_(SSettings._x__x_xx_x___xx_xx_x__x);

				};

				_xxx__xxxxxxx_x___xxxx.State = SSettings._x__x_xx_x___xx_xx_x__x ? CheckBoxState.On : CheckBoxState.Off;

				// The same order as above: the value is cached in a field, the handler is
				// attached, and then the initial state is set.
				___x_x_xxx_xx____xxxxx_ = SSettings._x_x_x____x________x__;

				__xxxxx__xxx_______.Toggled += (sender, e) =>
				{
				SSettings._x_x_x____x________x__ = __xxxxx__xxx_______.State == CheckBoxState.On;
				};
				__xxxxx__xxx_______.State = SSettings._x_x_x____x________x__ ? CheckBoxState.On : CheckBoxState.Off;

				_x___xx____xx__xx_xx__x.Toggled += (sender, e) =>
				{
				// After storing the value, the handler calls two helpers,
				// `__xx_x_xx___x__x__xxx_x_` first and `_x_xxxxxxxxxxxx____x__x_` second.
				SSettings.___x___xx_x__xxx_x_x____ = _x___xx____xx__xx_xx__x.State == CheckBoxState.On;
				__xx_x_xx___x__x__xxx_x_ ();
				_x_xxxxxxxxxxxx____x__x_ ();
				};
				_x___xx____xx__xx_xx__x.State = SSettings.___x___xx_x__xxx_x_x____ ? CheckBoxState.On : CheckBoxState.Off;

				_xx__xxxx_x___xx_x____x_.Toggled += (sender, e) =>
				{
				SSettings.___x_xx_x_xx_x_xx__xxx = _xx__xxxx_x___xx_x____x_.State == CheckBoxState.On;
				_x_xxxxxxxxxxxx____x__x_ ();
				};
				_xx__xxxx_x___xx_x____x_.State = SSettings.___x_xx_x_xx_x_xx__xxx ? CheckBoxState.On : CheckBoxState.Off;

				// The stored value is located in a static list with `IndexOf`. A value that is not
				// in the list gives -1, which leaves no item selected.
				___x_x_x__xxx__x_____xxx = SSettings._x____xx_____xxxx__x___;
				_x__x_____xx__x_x__x___.SelectedIndex = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._xxxxx____x_xxx_xxxx____.IndexOf (SSettings._x____xx_____xxxx__x___);
				_x__x_____xx__x_x__x___.SelectionChanged += (sender, e) =>
				{
				// The selected position is used to index the same static list, so it has to be a
				// valid position in that list.
				SSettings._x____xx_____xxxx__x___ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._xxxxx____x_xxx_xxxx____[_x__x_____xx__x_x__x___.SelectedIndex];
				};

				_xxxxxx_xx___x_x_xxx__ = SSettings.__x_x_x___xxxxxxxxxxx__;
				// Uses the same lookup-by-position scheme as above, but with the list exposed by
				// `PlatformSpellChecker`.
				_x_x_x_x__x__x_x_x__x__x.SelectedIndex = Ixlerio.PlatformSpellChecker.__xxx_xx_xxxx_x___x_x_x.IndexOf (SSettings.__x_x_x___xxxxxxxxxxx__);
				_x_x_x_x__x__x_x_x__x__x.SelectionChanged += (sender, e) =>
				{
				SSettings.__x_x_x___xxxxxxxxxxx__ = Ixlerio.PlatformSpellChecker.__xxx_xx_xxxx_x___x_x_x[_x_x_x_x__x__x_x_x__x__x.SelectedIndex];
				};

				// The label is filled from a method result once, at load. It is not refreshed
				// later.
				_xxxxx__x____x__x_x.Text = _xxxxx_____x_xxxx___x.__xx_xx_x_x_xx___x__xxxx();

				_x___x__xx_xx_x_x_x_____.Clicked += (sender, e) =>
				{
				// The button first asks a question with two buttons. It goes on only when the
				// returned string equals the localized string used for comparison; any other
				// answer ends the handler there.
				if (_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(
				        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("ÅáîúòÃ\u0085âË¥¡«§¹\u008D\u0089\u0094\u008B.DftrDObLP4,3>.\u0006\u0013\u0016\nìãýÍÀÚÁßÓ£", ""), 0, false),
				        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("PrCE_P\u0010\u0015>6<\u0004\u001A\n\u0018\u001Eáø¼ÚÈÆÀÒÙ\u0090¾¾ª¾\u0081\u0088¸\u0094`keqpHzUI, >0", "ç9\u0017ÛÒG\u0015Y"), 1, false),
				        new string[] {
				            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("`\\DCQ+b\u0010;\u000F\u000B\n\u001A", ""), 0, false),
				            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("WiW^^V\u0011\t\u0006", "?ÒU\u00AD×\u0087"), 0, false) })
				    == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("ÈäìëÉÃ\u009Aô\u0089", "WkSt"), 0, false))
				{
				    // Folder picker with this window as owner. Cancelling returns without doing
				    // anything, and a chosen folder is passed on with `false` as the second
				    // argument.
				    var d = new SelectFolderDialog (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("ý©¦¢º»Íº\u0083\u009Dfb|pr@OB\u0016l#!18\u0016+\u0002\u0016\u0017ëÿÕõÍÌÊÄù\u00ADª¾¶\u0087³\u0087\u0081\u0090a", "\"\u001Dý|_"), 0, false));
				    if (!d.Run (__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx))
				        return;
				    _xxxxx_____x_xxxx___x.____xxx______x_xx_x_xx_x (d.Folder, false);
				}
				};

				// Caches the stored path in a field, and the label shows a path read from a
				// property.
				_xxxxxx______x___x_xx___ = SSettings.__xx_xx_____xxx_xxxx_;
				_x_xx__x________xx_x_x__.Text = _xxxxx_____x_xxxx___x.______x_x_xxxxxx___x_._x___xxxx__x_xxxx_xx_x__;
				_xxxx___xxxx__x_x__x_x_.Clicked += (sender, e) =>
				{
				// Picks a folder, appends a fixed name with `Path.Combine`, then shows the result
				// and stores it as the setting. Cancelling leaves both the label and the setting
				// unchanged.
				var d = new SelectFolderDialog (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("EanzrC\u0005bK%!+'9\r\t\u0014\u000BQÕèøþÁÝòÅß¬¢\u00A0\u009C\u008E\u0084\u008B\u0093\u008FAervNO{_I(.", "âMíâ¬±\u0011"), 0, false));
				if (!d.Run (__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx))
				    return;

				string s = Path.Combine (d.Folder, _xx___xx_x_x__xxx_xxxx__("m.:$?3\u0003", "\\È2â\u0087yip"));
				_x_xx__x________xx_x_x__.Text = s;
				SSettings.__xx_xx_____xxx_xxxx_ = s;
				};

				// The checkbox is On exactly when no custom path is stored (the setting is null).
				// `_x_xxx_xxxxxxxxx___xx___` runs at load and after every toggle.
				__x____xxx_x__xx________.State = SSettings.__xx_xx_____xxx_xxxx_ == null ? CheckBoxState.On : CheckBoxState.Off;
				_x_xxx_xxxxxxxxx___xx___ ();
				__x____xxx_x__xx________.Toggled += (sender, e) =>
				{
				// Turning the checkbox On clears any stored path. Turning it Off stores no path
				// here; a path is only stored through the folder button above.
				if (__x____xxx_x__xx________.State == CheckBoxState.On && SSettings.__xx_xx_____xxx_xxxx_ != null)
				{
				    SSettings.__xx_xx_____xxx_xxxx_ = null;
				}
				else if (__x____xxx_x__xx________.State == CheckBoxState.Off && _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(
				        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("", ""), 0, false),
				        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("", "ó(Åó²\u0013"), 1, false),
				        new string[] {
				            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("", "o2ó¶N"), 0, false),
				            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("ÕëÑØÜÔï\u0087\u0084", ""), 0, false) })
				    == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("\\PXGU/f\u000C73\u0007\u000E\u001E", ""), 0, false))
				{
				    // If the confirmation returns the compared string, the checkbox is switched
				    // back to On and no path is stored.
				    __x____xxx_x__xx________.State = CheckBoxState.On;
				}
				_x_xxx_xxxxxxxxx___xx___ ();
				};

				___x_x_xxxxx____x_x_xx.State = SSettings.__x__xx_xxxx___x_xx__xx ? CheckBoxState.On : CheckBoxState.Off;
				// This checkbox and the next each store their value, then call
				// `____xx_x_x_xx__x_xxxx__x` and the same static method on
				// `_xx_xx___xx__xxx__xxx_x`.
				___x_x_xxxxx____x_x_xx.Toggled += (sender, e) =>
				{
				SSettings.__x__xx_xxxx___x_xx__xx = ___x_x_xxxxx____x_x_xx.State == CheckBoxState.On;
				____xx_x_x_xx__x_xxxx__x ();
				_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._______x____xxx__xx___x ();
				};

				__x_xxxx__xx__xx_x_x___.State = SSettings.__x_xx_x___xx__xx_x__ ? CheckBoxState.On : CheckBoxState.Off;
				__x_xxxx__xx__xx_x_x___.Toggled += (sender, e) =>
				{
				SSettings.__x_xx_x___xx__xx_x__ = __x_xxxx__xx__xx_x_x___.State == CheckBoxState.On;
				____xx_x_x_xx__x_xxxx__x ();
				_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._______x____xxx__xx___x ();
				};

				_x____xx_x_xxxxx_______x.Text = SSettings.____x__x_xxx___xxx_x__x_;
				// `Changed` fires on each edit, so the setting and the static call are updated on
				// every keystroke, not just when editing ends.
				_x____xx_x_xxxxx_______x.Changed += (sender, e) =>
				{
				SSettings.____x__x_xxx___xxx_x__x_ = _x____xx_x_xxxxx_______x.Text;
				_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._______x____xxx__xx___x ();
				};

				____x__x_xxxx______xxx_x.Text = SSettings._____x_x_xxxx_xxx_xx_xxx;
				____x__x_xxxx______xxx_x.Changed += (sender, e) =>
				{
				SSettings._____x_x_xxxx_xxx_xx_xxx = ____x__x_xxxx______xxx_x.Text;
				_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._______x____xxx__xx___x ();
				};

				_xx___x_x____xxx_x_xxxx_.Text = SSettings.___x_xx_____x__xxxxx___x;
				_xx___x_x____xxx_x_xxxx_.Changed += (sender, e) =>
				{
				SSettings.___x_xx_____x__xxxxx___x = _xx___x_x____xxx_x_xxxx_.Text;
				_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._______x____xxx__xx___x ();
				};

				// Bound through the `Password` property. It otherwise follows the same
				// store-then-call sequence as the text fields above.
				___xx_x__x____x___xx_.Password = SSettings._x__x__xx_xxx__xx___x___;
				___xx_x__x____x___xx_.Changed += (sender, e) =>
				{
				SSettings._x__x__xx_xxx__xx___x___ = ___xx_x__x____x___xx_.Password;
				_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._______x____xxx__xx___x ();
				};

				// Called once at load, after all the fields above have been filled.
				____xx_x_x_xx__x_xxxx__x ();

				// The float is turned into an item string using a format, and the handler parses
				// it back. Both the formatting and `float.TryParse` use the current culture. If
				// parsing fails, neither the setting nor any item changes.
				___x_x____x__x_______x.SelectedItem = SSettings.__xxx__x__x______x___xxx.ToString (_xx___xx_x_x__xxx_xxxx__("\u0008\u0011v", "KzÃ®\u0019ýÁ}\u008F"));
				___x_x____x__x_______x.SelectionChanged += (sender, e) =>
				{
				if (float.TryParse (___x_x____x__x_______x.SelectedItem.ToString (), out float d))
				{
				    SSettings.__xxx__x__x______x___xxx = d;
				    // The parsed value is also pushed straight into a nested member of each item
				    // returned for `Guid.Empty`.
				    foreach (var a in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty)) a._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x._xx_xxxxx____x_____x_xxx = d;
				}
				};

				_xxxxxxxx__xxx_xx_x__x__.SelectedItem = SSettings._x__xxx__x_x____xx__xxxx;
				_xxxxxxxx__xxx_xx_x__x__.SelectionChanged += (sender, e) =>
				{
				// The selected item is unboxed directly to float, so every item must be a boxed
				// float. A boxed double or a string would throw `InvalidCastException`.
				SSettings._x__xxx__x_x____xx__xxxx = (float)_xxxxxxxx__xxx_xx_x__x__.SelectedItem;
				foreach (var s in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
				    s._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x._x___x__xx____xx_xx___x_ ();
				};

				_xx_xx_xxxx_x_x___xxx_xx.SelectedItem = SSettings._xxx_x__xxx_x__xxxx___xx;
				_xx_xx_xxxx_x_x___xxx_xx.SelectionChanged += (sender, e) =>
				{
				// The same direct unboxing applies here, this time to int.
				SSettings._xxx_x__xxx_x__xxxx___xx = (int)_xx_xx_xxxx_x_x___xxx_xx.SelectedItem;
				foreach (var s in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
				    s._xxx_xxxxx___xx_____x_x_.___xxx_x_xxx__x__x___x_x ();
				};

				__xx_xxx_xx_xxx_x_x___x.SelectedItem = SSettings.__x_x__xxxx__x____xxx_x_;
				__xx_xxx_xx_xxx_x_x___x.SelectionChanged += (sender, e) =>
				{
				// The item is cast to the enum type, then `__xx_x_xx___x__x__xxx_x_` runs.
				SSettings.__x_x__xxxx__x____xxx_x_ = (WelreLio._xx_xx_x__xx______x____x.__x___x__x_xx________)__xx_xxx_xx_xxx_x_x___x.SelectedItem;
				__xx_x_xx___x__x__xxx_x_ ();
				};

				_xxxx___xx__xxx_xxxx__.SelectedItem = SSettings._x__x___x_x_xx_____xx_x;
				_xxxx___xx__xxx_xxxx__.SelectionChanged += (sender, e) =>
				{
				// After storing, the handler calls `__x_x___xx_x_xxxx__xx_xx` on each item
				// returned for `Guid.Empty`.
				SSettings._x__x___x_x_xx_____xx_x = (Ixlerio._x_xxxx_xxx_xx_______x)_xxxx___xx__xxx_xxxx__.SelectedItem;
				foreach (var s in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
				    s.__x_x___xx_x_xxxx__xx_xx ();
				};

				__xx__xxxxx_xx_x_xxx__x_.State = SSettings.__xx_x_xxxxx__xx____x_x_ ? CheckBoxState.On : CheckBoxState.Off;
				__xx__xxxxx_xx_x_xxx__x_.Toggled += (sender, e) =>
				{
				SSettings.__xx_x_xxxxx__xx____x_x_ = __xx__xxxxx_xx_x_xxx__x_.State == CheckBoxState.On;
				};

				// After storing, the handler asks the nested member of each returned item to
				// recompute through `_x___x__xx____xx_xx___x_`.
				______x_xxxx_xx_xx_xx_.State = SSettings._x_xx__x__xx______x___x_ ? CheckBoxState.On : CheckBoxState.Off;
				______x_xxxx_xx_xx_xx_.Toggled += (sender, e) =>
				{
				SSettings._x_xx__x__xx______x___x_ = ______x_xxxx_xx_xx_xx_.State == CheckBoxState.On;
				foreach (var s in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
				    s._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x._x___x__xx____xx_xx___x_ ();
				};

				_x_x_xxxx_xxx___xx_xxxxx.State = SSettings._xxx_xx_xx___xxxx__x ? CheckBoxState.On : CheckBoxState.Off;
				_x_x_xxxx_xxx___xx_xxxxx.Toggled += (sender, e) =>
				{
				SSettings._xxx_xx_xx___xxxx__x = _x_x_xxxx_xxx___xx_xxxxx.State == CheckBoxState.On;
				};

				_x__xx__x_xx__xxxx_xx_.State = SSettings._x_x_xx_xx_x_xx_x_xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
				_x__xx__x_xx__xxxx_xx_.Toggled += (sender, e) =>
				{
				SSettings._x_x_xx_xx_x_xx_x_xxxx_x = _x__xx__x_xx__xxxx_xx_.State == CheckBoxState.On;
				};

				_x__xx__x__xxx_xxx_x_x__.State = SSettings._______xx_xx__xx_xxx__xx ? CheckBoxState.On : CheckBoxState.Off;
				_x__xx__x__xxx_xxx_x_x__.Toggled += (sender, e) =>
				{
				SSettings._______xx_xx__xx_xxx__xx = _x__xx__x__xxx_xxx_x_x__.State == CheckBoxState.On;
				};

				______xxx_xx_xx_xxx__.State = SSettings.__x___xxx_x__xxx_xx_xx_x ? CheckBoxState.On : CheckBoxState.Off;
				______xxx_xx_xx_xxx__.Toggled += (sender, e) =>
				{
				SSettings.__x___xxx_x__xxx_xx_xx_x = ______xxx_xx_xx_xxx__.State == CheckBoxState.On;
				};

				// Runs before the two handlers below are attached. Both handlers call it again
				// after each change they make.
				_xx____x___x__xx_x______ ();
				__xx_xxxxxxxx___x_xx___x.Toggled += (sender, e) =>
				{
				// Toggles on this checkbox are ignored while it is not sensitive, so its setting
				// changes only through the user when it is enabled.
				if (__xx_xxxxxxxx___x_xx___x.Sensitive)
				{
				    SSettings.__x_xxx__x_xx_x_xx___x = __xx_xxxxxxxx___x_xx___x.State == CheckBoxState.On;
				    _xx____x___x__xx_x______ ();
				}
				};
				_xxxx_x_xx_xx___xxxx__x.Toggled += (sender, e) =>
				{
				// The checkbox is inverted: the setting stores the opposite of its state.
				SSettings.__x_x_x_xx_x_xxx_xx = !(_xxxx_x_xx_xx___xxxx__x.State == CheckBoxState.On);
				_xx____x___x__xx_x______ ();
				};

				// Parent checkbox. It stores its value, calls `__xx_x_xx___x__x__xxx_x_`, and sets
				// `_xxxx___x_xxx_xxx_x_x__.Sensitive` from the new value.
				_xx_xx_xx_xxx_xxx___x_x_.State = SSettings.__x_x_____x__xx_xx__xxx ? CheckBoxState.On : CheckBoxState.Off;
				_xx_xx_xx_xxx_xxx___x_x_.Toggled += (sender, e) =>
				{
				SSettings.__x_x_____x__xx_xx__xxx = _xx_xx_xx_xxx_xxx___x_x_.State == CheckBoxState.On;
				__xx_x_xx___x__x__xxx_x_ ();
				_xxxx___x_xxx_xxx_x_x__.Sensitive = SSettings.__x_x_____x__xx_xx__xxx;
				};

				// The child's own state comes from its setting, while whether it can be used
				// follows the parent's setting.
				_xxxx___x_xxx_xxx_x_x__.State = SSettings.__x__xxx_x______xx__x_x ? CheckBoxState.On : CheckBoxState.Off;
				_xxxx___x_xxx_xxx_x_x__.Sensitive = SSettings.__x_x_____x__xx_xx__xxx;
				_xxxx___x_xxx_xxx_x_x__.Toggled += (sender, e) =>
				{
				SSettings.__x__xxx_x______xx__x_x = _xxxx___x_xxx_xxx_x_x__.State == CheckBoxState.On;
				__xx_x_xx___x__x__xxx_x_ ();
				};

				_x______x___x__xx__x_xx_.State = SSettings.____x__x_xx_xxx_xxx_____ ? CheckBoxState.On : CheckBoxState.Off;
				_x______x___x__xx__x_xx_.Toggled += (sender, e) =>
				{
				SSettings.____x__x_xx_xxx_xxx_____ = _x______x___x__xx__x_xx_.State == CheckBoxState.On;
				};

				_xx_xx_xx______xxxxx_xx_.State = SSettings.___x___xx__xxxx__xxxxx__ ? CheckBoxState.On : CheckBoxState.Off;
				_xx_xx_xx______xxxxx_xx_.Toggled += (sender, e) =>
				{
				// After storing, the handler asks each returned item's nested member to recompute,
				// the same as the handler at `______x_xxxx_xx_xx_xx_`.
				SSettings.___x___xx__xxxx__xxxxx__ = _xx_xx_xx______xxxxx_xx_.State == CheckBoxState.On;
				foreach (var s in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
				    s._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x._x___x__xx____xx_xx___x_ ();
				};

				_x___xxx__xx___xx___x_.State = SSettings.___x_x_x_xx_____x_xxx_ ? CheckBoxState.On : CheckBoxState.Off;
				_x___xxx__xx___xx___x_.Toggled += (sender, e) =>
				{
				SSettings.___x_x_x_xx_____x_xxx_ = _x___xxx__xx___xx___x_.State == CheckBoxState.On;
				};

				____x__x__xxx____x_____.State = SSettings.__xxxxx___xxxxxxx___xxx ? CheckBoxState.On : CheckBoxState.Off;
				____x__x__xxx____x_____.Toggled += (sender, e) =>
				{
				SSettings.__xxxxx___xxxxxxx___xxx = ____x__x__xxx____x_____.State == CheckBoxState.On;
				__xx_x_xx___x__x__xxx_x_ ();
				};

				// Maps a boolean onto two items. The handler stores true only when
				// `_______xxxxx__xx________` is the selected item.
				_______xxxxxx_xx_xx_xx_.SelectedItem = SSettings._x__xx_x_x_xx_x_x_xx_xxx ? _______xxxxx__xx________ : _x_xxx__x____xx______;
				_______xxxxxx_xx_xx_xx_.SelectionChanged += (sender, e) =>
				{
				SSettings._x__xx_x_x_xx_x_x_xx_xxx = _______xxxxxx_xx_xx_xx_.SelectedItem.Equals(_______xxxxx__xx________);
				};

				_x_x_xx____xxxx_x_x_xx_x.State = SSettings._________xxxxxx__x__xxx ? CheckBoxState.On : CheckBoxState.Off;
				_x_x_xx____xxxx_x_x_xx_x.Toggled += (sender, e) =>
				{
				SSettings._________xxxxxx__x__xxx = _x_x_xx____xxxx_x_x_xx_x.State == CheckBoxState.On;
				};

				_x_x_xx_x_xx___x_xx_xx__.State = SSettings.____xxxx_x___xxx__xxxxxx ? CheckBoxState.On : CheckBoxState.Off;
				_x_x_xx_x_xx___x_xx_xx__.Toggled += (sender, e) =>
				{
				SSettings.____xxxx_x___xxx__xxxxxx = _x_x_xx_x_xx___x_xx_xx__.State == CheckBoxState.On;
				};

				_______x_x_x_x_x_x__x_xx.State = SSettings._____xx__x___x__xx_xxxxx ? CheckBoxState.On : CheckBoxState.Off;
				_______x_x_x_x_x_x__x_xx.Toggled += (sender, e) =>
				{
				SSettings._____xx__x___x__xx_xxxxx = _______x_x_x_x_x_x__x_xx.State == CheckBoxState.On;
				// Calls `_x_xxxxx_xxx___xxxx__(true)` on each returned item's nested member, the
				// same call made by the checkbox at `_x_x__xxx___x_x___x`.
				foreach (var s in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
				    s._xxx_xxxxx___xx_____x_x_._x_xxxxx_xxx___xxxx__ (true);
				};

				_xxxx_x_xx___xx_x___x___.State = SSettings.__xx___xx___xxx_____x__ ? CheckBoxState.On : CheckBoxState.Off;
				_xxxx_x_xx___xx_x___x___.Toggled += (sender, e) =>
				{
				SSettings.__xx___xx___xxx_____x__ = _xxxx_x_xx___xx_x___x___.State == CheckBoxState.On;
				foreach (var s in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
				    s._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x._x___x__xx____xx_xx___x_ ();
				};

				// This checkbox and the next two each store their value and then call
				// `__xx_x_xx___x__x__xxx_x_`.
				_x___xxxxxx__xxxxx_xxx.State = SSettings._x___xx__xxx_x__xxx___xx ? CheckBoxState.On : CheckBoxState.Off;
				_x___xxxxxx__xxxxx_xxx.Toggled += (sender, e) =>
				{
				SSettings._x___xx__xxx_x__xxx___xx = _x___xxxxxx__xxxxx_xxx.State == CheckBoxState.On;
				__xx_x_xx___x__x__xxx_x_ ();
				};

				______xx_xxx_x_xxx_xxxx.State = SSettings._x__x_x_xxxxx___x_x__x__ ? CheckBoxState.On : CheckBoxState.Off;
				______xx_xxx_x_xxx_xxxx.Toggled += (sender, e) =>
				{
				SSettings._x__x_x_xxxxx___x_x__x__ = ______xx_xxx_x_xxx_xxxx.State == CheckBoxState.On;
				__xx_x_xx___x__x__xxx_x_ ();
				};

				_xxxx___xxx_x___x_xx__x.State = SSettings.______xx____x___x_x__ ? CheckBoxState.On : CheckBoxState.Off;
				_xxxx___xxx_x___x_xx__x.Toggled += (sender, e) =>
				{
				SSettings.______xx____x___x_x__ = _xxxx___xxx_x___x_xx__x.State == CheckBoxState.On;
				__xx_x_xx___x__x__xxx_x_ ();
				};

				// The remaining checkboxes follow the plain boolean pattern: they store the value
				// and make no further calls.
				_x_xxxxxx_____xxxx___xx.State = SSettings.__xx_xx_x_xx__x_x_xx__xx ? CheckBoxState.On : CheckBoxState.Off;
				_x_xxxxxx_____xxxx___xx.Toggled += (sender, e) =>
				{
				SSettings.__xx_xx_x_xx__x_x_xx__xx = _x_xxxxxx_____xxxx___xx.State == CheckBoxState.On;
				};

				_x_x_x_x_xxx_x__xx___x__.State = SSettings._x__xx_x__xxxx___x_x__ ? CheckBoxState.On : CheckBoxState.Off;
				_x_x_x_x_xxx_x__xx___x__.Toggled += (sender, e) =>
				{
				SSettings._x__xx_x__xxxx___x_x__ = _x_x_x_x_xxx_x__xx___x__.State == CheckBoxState.On;
				};

				_xxxxx___x_x_xx_xxxx__.State = SSettings.____xxx__xxxx___xxxx____ ? CheckBoxState.On : CheckBoxState.Off;
				_xxxxx___x_x_xx_xxxx__.Toggled += (sender, e) =>
				{
				SSettings.____xxx__xxxx___xxxx____ = _xxxxx___x_x_xx_xxxx__.State == CheckBoxState.On;
				};

				_x__x___xxxx__xx_xx_x_x.State = SSettings.____x____x_xx_x____x_xxx ? CheckBoxState.On : CheckBoxState.Off;
				_x__x___xxxx__xx_xx_x_x.Toggled += (sender, e) =>
				{
				SSettings.____x____x_xx_x____x_xxx = _x__x___xxxx__xx_xx_x_x.State == CheckBoxState.On;
				};

				_x_xx_x__xxxx__xx_xx__xx.State = SSettings._____xx_x_x____xxxx__ ? CheckBoxState.On : CheckBoxState.Off;
				_x_xx_x__xxxx__xx_xx__xx.Toggled += (sender, e) =>
				{
				SSettings._____xx_x_x____xxxx__ = _x_xx_x__xxxx__xx_xx__xx.State == CheckBoxState.On;
				};

				_x__xxx___xx_xx__xxx__xx.State = SSettings._xx_x____xx___x_xx_xxx__ ? CheckBoxState.On : CheckBoxState.Off;
				_x__xxx___xx_xx__xxx__xx.Toggled += (sender, e) =>
				{
				SSettings._xx_x____xx___x_xx_xxx__ = _x__xxx___xx_xx__xxx__xx.State == CheckBoxState.On;
				};
				}
	}
}
