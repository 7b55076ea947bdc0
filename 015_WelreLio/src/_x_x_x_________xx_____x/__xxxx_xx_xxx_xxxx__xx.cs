/*
 * Binds the controls of a window tab to values held on the shared store reached through
 * __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx, all inside the single method
 * __x_x_x_xxx_x_x_x__x__xx. For most controls the method first copies the stored value into the
 * control and then attaches a handler that writes the control's new value back. A bool becomes
 * CheckBoxState.On or Off, an enum becomes a list index or item, and some numbers are scaled or
 * converted. Many handlers then call a method of this class, or walk the views returned by
 * GetBrainViews(Guid.Empty) so that open views get the new value at once. Some controls are wired
 * only on Windows or macOS, or only when the control field is not null. A few handlers do not
 * write the store directly but pass a new ___x_x_x__x____x__xxxx__ to another object instead.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_.___x_xxxxx_xx_xx____xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._x__xxx__x__xxx_x_xx___.__xxxxxxxxxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_._x_x_x__xx__x___x__x;
using WelreLio._x__xxx__x__xxx_x_xx___.___xx_xxx_x_x__x_x;
using WelreLio.__x__x_xx____x______x_x_;
using Xwt;
using Xwt.Drawing;
using static WelreLio._x_x_x________xxx__xx_;
using static WelreLio.__xx_____x__xxx_xx___xx;
using static WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx;
using System.Reflection.Metadata;
using System.Linq.Expressions;
using Ixlerio;
using WelreLio._x__xxx_x_x_x__xx_x__xxx;

namespace WelreLio._x_x_x_________xx_____x
{
	public partial class __xxxx_xx_xxx_xxxx__xx : _xxx__xxx___xx___x_xxx, ITabbedWindow
	{
		/// <summary>
		/// Each stored value is read into its control before that control's change event is
		/// subscribed, so any event raised by the initial assignment finds no handler from this
		/// method and cannot write back or trigger a refresh. Handlers are added with +=, so
		/// running this method twice on the same instance would attach every handler twice, and
		/// each change would then be written and followed up twice.
		/// </summary>
		void __x_x_x_xxx_x_x_x__x__xx()
		{
			// The control works in tenths of the stored float. A stored 1.5 shows as 15, and the
			// handler divides by 10 and casts back, so moving the control to 15 stores 1.5f.
			__x___x___xxx_xxxxxx___.Value = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x___xx_x____x__x__x_ * 10;
			__x___x___xxx_xxxxxx___.ValueChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x___xx_x____x__x__x_ = (float)(__x___x___xxx_xxxxxx___.Value / 10);
			};

			// Uses the same ×10 scaling as the control before it, so a stored 0.8 shows as 8;
			// unlike that control, each change here is also followed by a refresh call.
			_x___x_x_x_xx_xxx___.Value = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx__x_x____xx__xxx_ * 10;
			_x___x_x_x_xx_xxx___.ValueChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx__x_x____xx__xxx_ = (float)(_x___x_x_x_xx_xxx___.Value / 10);
				// The ?. skips the call when _xxxxxxx__x_xxx__x_xx_ is null; the store has already
				// been written on the line above, so only the follow-up is lost in that case.
				__x_xx__xxxx_x___xxxx__._xxxxxxx__x_xxx__x_xx_?._xx_____x__xx___xx___();
			};
			// The stored value passes through _x_xx_xx__xx_xxxxx__x before it reaches the control,
			// and the handler maps control values back with __xxxx_xx__xxxxx_x___x__, so the
			// number shown by the control and the number in the store need not be equal.
			_xxx_x___xx_xxxx____xxx.Value = _x_xx_xx__xx_xxxxx__x_x(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx___xx_x_x_x_xxxx____);
			_xxx_x___xx_xxxx____xxx.ValueChanged += (sender, e) =>
			{
				// The handler forces the control onto multiples of step. For example, 13 gives
				// 13/5 = 2.6, which rounds to 3, and 3 × 5 = 15. Math.Round with no mode rounds
				// halves to even, so 12.5 becomes 10 and 17.5 becomes 20.
				int step = 5;
				double snapped = Math.Round(_xxx_x___xx_xxxx____xxx.Value / step) * step;
				// The store is written only inside this branch, which runs when the raw value was
				// off the grid and had to be snapped. The control is moved to the snapped value
				// first, so the stored number is derived from the grid value and not from the raw
				// one.
				if (_xxx_x___xx_xxxx____xxx.Value != snapped)
				{
					_xxx_x___xx_xxxx____xxx.Value = snapped;
					double value = __xxxx_xx__xxxxx_x___x__(_xxx_x___xx_xxxx____xxx.Value);
					// Comparing the converted value with the stored one keeps the refresh call
					// from running when snapping lands on the value already stored. For example,
					// moving from 15 to 16 snaps back to 15 and leaves the store untouched.
					if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx___xx_x_x_x_xxxx____ != value)
					{
						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx___xx_x_x_x_xxxx____ = value;
						__x_xx__xxxx_x___xxxx__._xxxxxxx__x_xxx__x_xx_?._xx_____x__xx___xx___();
					}
				}
			};

			// The control is loaded from the store and then __xxx_x___x__xxx_xx_xxx runs; this
			// method attaches no change handler to this control.
			__xx_____xx_____x_x_xx__.Value = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx____xxx____xx___;
			__xxx_x___x__xxx_xx_xxx();

			// This checkbox and _xxx__xx_xx_x__x_x_xx_x_ share one flag: the checkbox shows it,
			// and the other control is enabled only while it is true. The toggle handler updates
			// both together so they cannot drift apart.
			_xx_x_x_x_xxxxxx_xx_xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxx_xx__x__x_x__xx__ ? CheckBoxState.On : CheckBoxState.Off;
			_xxx__xx_xx_x__x_x_xx_x_.Sensitive = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxx_xx__x__x_x__xx__;
			_xx_x_x_x_xxxxxx_xx_xx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxx_xx__x__x_x__xx__ = _xx_x_x_x_xxxxxx_xx_xx.State == CheckBoxState.On;
				_xxx__xx_xx_x__x_x_xx_x_.Sensitive = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxx_xx__x__x_x__xx__;
			};

			_x__x_x_x_xx__xx___x__x();
			// This is a plain two-way binding where On means true. Many checkboxes further down
			// follow the same pattern and differ only in the field they mirror.
			_____xx_xx_x__xxxxxxxx_x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx____xx_xx___xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
			_____xx_xx_x__xxxxxxxx_x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx____xx_xx___xx_x_ = _____xx_xx_x__xxxxxxxx_x.State == CheckBoxState.On;
			};

			___xx___x__x___x___xxxx_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____x_xx_x__x_xx_xx_x ? CheckBoxState.On : CheckBoxState.Off;
			___xx___x__x___x___xxxx_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____x_xx_x__x_xx_xx_x = ___xx___x__x___x___xxxx_.State == CheckBoxState.On;
			};

			_x_____x_x_x____xx_x_x_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxxx___xx___x_x_____x_ ? CheckBoxState.On : CheckBoxState.Off;
			_x_____x_x_x____xx_x_x_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxxx___xx___x_x_____x_ = _x_____x_x_x____xx_x_x_.State == CheckBoxState.On;
			};


			// This is a master and dependent pair: ____________xx__x__x_xx keeps its own stored
			// flag but can be changed only while this checkbox's flag is true. Disabling the
			// dependent does not clear its flag, so its value survives the master being switched
			// off and on again.
			__xxx___x__x_xx___x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxx___xxxx___xxx ? CheckBoxState.On : CheckBoxState.Off;
			__xxx___x__x_xx___x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxx___xxxx___xxx = __xxx___x__x_xx___x.State == CheckBoxState.On;
				____________xx__x__x_xx.Sensitive = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxx___xxxx___xxx;
			};
			// The dependent's sensitivity is set from the master flag here as well as in the
			// master's handler, so it starts in the right state before any toggle happens.
			____________xx__x__x_xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____xx___x____x___x_x ? CheckBoxState.On : CheckBoxState.Off;
			____________xx__x__x_xx.Sensitive = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxx___xxxx___xxx;
			____________xx__x__x_xx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____xx___x____x___x_x = ____________xx__x__x_xx.State == CheckBoxState.On;
			};

			___xxx_xx_xx___xx___x__.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_______xx_xx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
			___xxx_xx_xx___xx___x__.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_______xx_xx_xx_ = ___xxx_xx_xx___xx___x__.State == CheckBoxState.On;
			};

			__x_xxx_xx_xx_xxx_xxx___.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x__xx_x__xxx_xx__xx__ ? CheckBoxState.On : CheckBoxState.Off;
			__x_xxx_xx_xx_xxx_xxx___.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x__xx_x__xxx_xx__xx__ = __x_xxx_xx_xx_xxx_xxx___.State == CheckBoxState.On;
			};

			_x_x__xxx_____xx_xxx____.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xxx__x_xxxx___x_x ? CheckBoxState.On : CheckBoxState.Off;
			_x_x__xxx_____xx_xxx____.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xxx__x_xxxx___x_x = _x_x__xxx_____xx_xxx____.State == CheckBoxState.On;
			};

			// This checkbox is loaded and wired only on macOS. On other platforms its state is
			// left as created, and toggling it changes nothing in the store.
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
			{
				__x__x__x__x_xxxxx_xx_x_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx__xxxx____x__xx_x ? CheckBoxState.On : CheckBoxState.Off;
				__x__x__x__x_xxxxx_xx_x_.Toggled += (sender, e) =>
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx__xxxx____x__xx_x = __x__x__x__x_xxxxx_xx_x_.State == CheckBoxState.On;
				};
			}

			____x___xxxxx__xx__x_xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_x___xx__x__xx_x__xx ? CheckBoxState.On : CheckBoxState.Off;
			____x___xxxxx__xx__x_xx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_x___xx__x__xx_x__xx = ____x___xxxxx__xx__x_xx.State == CheckBoxState.On;

				// The ?. stops the whole chain when __x____x__xx_xxx_xx___x is null. In that case
				// no refresh happens, but the flag written just before is still kept.
				__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x?._xxxx___xxx_xxxx_x_x___x._x___x_xx_x___xx_____x__();

				__xx___xxx_x___xx_xx_xxx.Sensitive = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_x___xx__x__xx_x__xx;
			};

			// This checkbox depends on the flag of the checkbox above: it is enabled only while
			// that flag is true, and its own toggle triggers the same refresh chain through ?..
			__xx___xxx_x___xx_xx_xxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx____x__x____________ ? CheckBoxState.On : CheckBoxState.Off;
			__xx___xxx_x___xx_xx_xxx.Sensitive = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_x___xx__x__xx_x__xx;
			__xx___xxx_x___xx_xx_xxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx____x__x____________ = __xx___xxx_x___xx_xx_xxx.State == CheckBoxState.On;

				__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x?._xxxx___xxx_xxxx_x_x___x._x___x_xx_x___xx_____x__();
			};

			__xx_x___x_x____x___x___.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx__xxx_x_xx_xx__xx ? CheckBoxState.On : CheckBoxState.Off;
			__xx_x___x_x____x___x___.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx__xxx_x_xx_xx__xx = __xx_x___x_x____x___x___.State == CheckBoxState.On;
			};

			_x_x__xx_xx_x_xxxxxxxx_x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx_xxx__xxxxxxx_x__xx ? CheckBoxState.On : CheckBoxState.Off;
			_x_x__xx_xx_x_xxxxxxxx_x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx_xxx__xxxxxxx_x__xx = _x_x__xx_xx_x_xxxxxxxx_x.State == CheckBoxState.On;
			};

			_xx__x__xxxx__xxx_xxxx_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_x_x_____xxxxx_x_xx ? CheckBoxState.On : CheckBoxState.Off;
			_xx__x__xxxx__xxx_xxxx_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_x_x_____xxxxx_x_xx = _xx__x__xxxx__xxx_xxxx_.State == CheckBoxState.On;
			};

			_x_x__xx_x__xx_xxxx____.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_______x___x_x_x_xx ? CheckBoxState.On : CheckBoxState.Off;
			_x_x__xx_x__xx_xxxx____.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_______x___x_x_x_xx = _x_x__xx_x__xx_xxxx____.State == CheckBoxState.On;
			};


			// This checkbox is loaded from the store, but its handler does not write that field.
			// On every toggle, in either direction, it fetches an object through the generic
			// _xx_x__x_x__x_____xxx_xx method and passes it a new ___x_x_x__x____x__xxxx__ built
			// from _xx______xxx_x_x_xx__x__.____xxx__x______x_xx____. The stored flag is therefore
			// not changed by this handler itself.
			_xxxxx_x_xxxxxx_xx_x_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_________xxx_xx_xx_x_x ? CheckBoxState.On : CheckBoxState.Off;
			_xxxxx_x_xxxxxx_xx_x_.Toggled += (sender, e) =>
			{
				__xxx___x_x_xxxxxxx_x_x_._xx_x__x_x__x_____xxx_xx<_x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_.___x_x_x__xx_x____xx>().__xxx____xxxx_xx_xxxx(new ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__.____xxx__x______x_xx____));
			};

			_x_xxxx__xx___x_xx_x____.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxx__xxx__xx____x_ ? CheckBoxState.On : CheckBoxState.Off;
			_x_xxxx__xx___x_xx_x____.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxx__xxx__xx____x_ = _x_xxxx__xx___x_xx_x____.State == CheckBoxState.On;

				// After the flag is stored, each view returned by ____x_xx_xx___xx_x_xx_x gets
				// ____xxx____x_x__x__xx___(false). The views are fetched at toggle time, so views
				// opened after this method ran are included.
				foreach (_x__xx_xx__xx__xxx_xxxx_ view in __x_xx__xxxx_x___xxxx__.____x_xx_xx___xx_x_xx_x())
					view.____xxx____x_x__x__xx___(false);
			};

			// This option is Windows-only; on other platforms the control is neither loaded nor
			// wired.
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows)
			{
				_x_xxxxx__xx_x_x_xxx_xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx__x_x__xx______x ? CheckBoxState.On : CheckBoxState.Off;
				_x_xxxxx__xx_x_x_xxx_xx.Toggled += (sender, e) =>
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx__x_x__xx______x = _x_xxxxx__xx_x_x_xxx_xx.State == CheckBoxState.On;
				};
			}

			__xx_x_x__xx_x_x_xxx____.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_x__xxx_x_x__x__xx ? CheckBoxState.On : CheckBoxState.Off;
			__xx_x_x__xx_x_x_xxx____.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_x__xxx_x_x__x__xx = __xx_x_x__xx_x_x_xxx____.State == CheckBoxState.On;
			};

			______xxxx__xx_xxx_x__.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x____xx__x___xx__xx___ ? CheckBoxState.On : CheckBoxState.Off;
			______xxxx__xx_xxx_x__.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x____xx__x___xx__xx___ = ______xxxx__xx_xxx_x__.State == CheckBoxState.On;
			};


			_xx__x____xx_xx_x___x___.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.________xx_xx___x_x_xxxx ? CheckBoxState.On : CheckBoxState.Off;
			_xx__x____xx_xx_x___x___.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.________xx_xx___x_x_xxxx = _xx__x____xx_xx_x___x___.State == CheckBoxState.On;
			};


			__x_xxxxx_xx_x___x_xxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_xx__xxxx_____x___x__ ? CheckBoxState.On : CheckBoxState.Off;
			__x_xxxxx_xx_x___x_xxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_xx__xxxx_____x___x__ = __x_xxxxx_xx_x___x_xxx.State == CheckBoxState.On;
			};


			// The flag controls whether three controls are visible by setting their Opacity, where
			// 0 hides them and 1 shows them, instead of removing them. The stored text is put into
			// __x_x__xxx_xx_xx__x___xx before the check, so it is already present when the
			// controls are revealed.
			_x_xx___x___xxxx___x_xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_xxx__xx___xx_x___ ? CheckBoxState.On : CheckBoxState.Off;
			__x_x__xxx_xx_xx__x___xx.Text = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x___xx______xxxx__xx_;
			if (!__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_xxx__xx___xx_x___)
			{
				// 0x00 is simply 0; the handler further down uses 1 and 0 for the same three
				// controls.
				_____xxx____xx_xxxxx.Opacity = 0x00;
				__x_x__xxx_xx_xx__x___xx.Opacity = 0x00;
				_x___xxxxxxx_xx__xx_x.Opacity = 0x00;
			}
			_x_xx___x___xxxx___x_xx.Toggled += (sender, e) =>
			{
				var enabled = _x_xx___x___xxxx___x_xx.State == CheckBoxState.On;
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_xxx__xx___xx_x___ = enabled;
				_____xxx____xx_xxxxx.Opacity = enabled ? 1 : 0;
				__x_x__xxx_xx_xx__x___xx.Opacity = enabled ? 1 : 0;
				_x___xxxxxxx_xx__xx_x.Opacity = enabled ? 1 : 0;
				// _____x__x__xx__xxxxxxx runs after each flag change, after each text edit and
				// once more after wiring, so it sees the latest flag and text each time.
				_____x__x__xx__xxxxxxx();
			};
			__x_x__xxx_xx_xx__x___xx.Changed += (sender, e) =>
			{
				// Text is stored only when _xx________x_x_xxx_x_x accepts it. Rejected text stays
				// in the entry while the store keeps the last accepted value, and
				// _____x__x__xx__xxxxxxx still runs for every edit.
				if (__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x._xx________x_x_xxx_x_x(__x_x__xxx_xx_xx__x___xx.Text))
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x___xx______xxxx__xx_ = __x_x__xxx_xx_xx__x___xx.Text;
				_____x__x__xx__xxxxxxx();
			};
			// Runs _____x__x__xx__xxxxxxx once with the loaded flag and text, since the two
			// handlers above call it only after a change.
			_____x__x__xx__xxxxxxx();

			___x______x_xx_x____xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_x_xxx__xxxx_x__xxxxx ? CheckBoxState.On : CheckBoxState.Off;

			___x______x_xx_x____xx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_x_xxx__xxxx_x__xxxxx = ___x______x_xx_x____xx.State == CheckBoxState.On;
				// ___x__xxxx_____x_x_xxxxx is also called by a later toggle, so both flags feed
				// into the same follow-up after they are stored.
				___x__xxxx_____x_x_xxxxx();
			};

			// These are copies of both stored values, taken before the selector below can change
			// them. The selector's handlers update only the store and not these fields, so the
			// fields keep the values from load time.
			______x_x_xx__xxxxx_ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._______x__xxx_x_x_xx___;
			__x__xxxx_xx_xxx___xx_ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__xxx_xxxxxx__x_x__;
			// The selector's layout depends on ______x__xx_x_____xxxx_(). When it returns false,
			// only indexes 0 and 1 are used, and index 1 means the second flag is true. Otherwise
			// index 0 stands for the first flag, and the second flag's two choices move up to
			// indexes 1 and 2.
			if (!__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.______x__xx_x_____xxxx_())
			{
				_xxx___x_xxx_xxxxx__x.SelectedIndex = (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__xxx_xxxxxx__x_x__ ? 1 : 0);

				_xxx___x_xxx_xxxxx__x.SelectionChanged += (sender, e) =>
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__xxx_xxxxxx__x_x__ = _xxx___x_xxx_xxxxx__x.SelectedIndex == 1;
				};
			}
			else
			{
				// With the first flag set, index 0 is shown whatever the second flag holds.
				// Otherwise the second flag picks index 2 when true or 1 when false, so first
				// false and second true gives index 2.
				if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._______x__xxx_x_x_xx___)
					_xxx___x_xxx_xxxxx__x.SelectedIndex = 0;
				else
					_xxx___x_xxx_xxxxx__x.SelectedIndex = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__xxx_xxxxxx__x_x__ ? 2 : 1;

				_xxx___x_xxx_xxxxx__x.SelectionChanged += (sender, e) =>
				{
					// Picking index 0 sets only the first flag and leaves the second as it was.
					// Picking 1 or 2 clears the first flag and sets the second to whether index 2
					// was picked, which overwrites whatever it held.
					if (_xxx___x_xxx_xxxxx__x.SelectedIndex == 0)
						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._______x__xxx_x_x_xx___ = true;
					else
					{
						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._______x__xxx_x_x_xx___ = false;

						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__xxx_xxxxxx__x_x__ = _xxx___x_xxx_xxxxx__x.SelectedIndex == 2;
					}
				};
			}
			// This is a load-time copy of the flag, taken before its checkbox is wired; the toggle
			// handler writes only the store, so the field keeps the value it had when this method
			// ran.
			_x_x_x_xx_xxx_xx_xx___x_ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x___xxxx___xxx__xxx;

			___xxxxxxx___xx_x_xx__xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x___xxxx___xxx__xxx ? CheckBoxState.On : CheckBoxState.Off;
			___xxxxxxx___xx_x_xx__xx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x___xxxx___xxx__xxx = ___xxxxxxx___xx_x_xx__xx.State == CheckBoxState.On;
			};


			_x___x_____xxx_xxx__x__x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_x__x___xx_x_x_xx_x ? CheckBoxState.On : CheckBoxState.Off;
			_x___x_____xxx_xxx__x__x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_x__x___xx_x_x_xx_x = _x___x_____xxx_xxx__x__x.State == CheckBoxState.On;
				// __xx_xx____x_x__x__x__ is called after several different toggles and selections
				// in this method, so each of those options feeds the same follow-up once its value
				// is stored.
				__xx_xx____x_x__x__x__();
			};

			// This toggle and an earlier one both call ___x__xxxx_____x_x_xxxxx after writing
			// their own flag.
			_x___xxxx_x___xx__x____x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__x_x____x___x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
			_x___xxxx_x___xx__x____x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__x_x____x___x_xx_ = _x___xxxx_x___xx__x____x.State == CheckBoxState.On;
				___x__xxxx_____x_x_xxxxx();
			};


			_x__x__x_xx_xx____xxxxxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x___xxx____xxx____xxx ? CheckBoxState.On : CheckBoxState.Off;
			_x__x__x_xx_xx____xxxxxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x___xxx____xxx____xxx = _x__x__x_xx_xx____xxxxxx.State == CheckBoxState.On;
			};

			_x__xx___x_x_x_x_xxx_x_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx_x_x_x_xx_xx_xxxxx ? CheckBoxState.On : CheckBoxState.Off;
			_x__xx___x_x_x_x_xxx_x_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx_x_x_x_xx_xx_xxxxx = _x__xx___x_x_x_x_xxx_x_.State == CheckBoxState.On;
				__xx_xx____x_x__x__x__();
			};

			___x_x__xxxxx_x__x_xxxxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx__xx____xxxx__x_xxx_x ? CheckBoxState.On : CheckBoxState.Off;
			___x_x__xxxxx_x__x_xxxxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx__xx____xxxx__x_xxx_x = ___x_x__xxxxx_x__x_xxxxx.State == CheckBoxState.On;
				__xx_xx____x_x__x__x__();
			};

			_x_x_xxx__x_xxxxx___xx_x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xx____x_x____xxx_xx ? CheckBoxState.On : CheckBoxState.Off;
			_x_x_xxx__x_xxxxx___xx_x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xx____x_x____xxx_xx = _x_x_xxx__x_xxxxx___xx_x.State == CheckBoxState.On;
				__xx_xx____x_x__x__x__();
			};

			_xxxxxxx_xx_xxx__xxx_xxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_x_x_x_x__xx__xxx__x ? CheckBoxState.On : CheckBoxState.Off;
			_xxxxxxx_xx_xxx__xxx_xxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_x_x_x_x__xx__xxx__x = _xxxxxxx_xx_xxx__xxx_xxx.State == CheckBoxState.On;

				// Guid.Empty is passed to GetBrainViews. Each returned window's
				// _xxxx___xxx_xxxx_x_x___x then gets ____x___xxx_x_xxxxx_xx(true) right after the
				// flag is stored, the same call that a later toggle makes.
				foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
					window._xxxx___xxx_xxxx_x_x___x.____x___xxx_x_xxxxx_xx(true);
			};


			// The enum is cast to its underlying int and used directly as a list index, so the
			// items must be listed in the order of the LinkCurveStyle values. The member with
			// value 2, for example, must be the third item; after a change every view gets
			// _x__x_x_x_x__x_x____x___().
			___xx_xx_x__xx__x_x_x___.SelectedIndex = (int)__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xxx_xxx_x____x_xxx;
			___xx_xx_x__xx__x_x_x___.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xxx_xxx_x____x_xxx = (WelreLio.__x__x_xx____x______x_x_.LinkCurveStyle)___xx_xx_x__xx__x_x_x___.SelectedIndex;

				foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
					window._xxxx___xxx_xxxx_x_x___x._x__x_x_x_x__x_x____x___();
			};


			// The same rule, index equals enum value, applies for ___xxxx_xxxxxx___; this handler
			// only stores the value and triggers no refresh.
			_xxxxxx__x_x___x_xx_xx__.SelectedIndex = (int)__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__x_xxxxx__xxxxx__;
			_xxxxxx__x_x___x_xx_xx__.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__x_xxxxx__xxxxx__ = (___xxxx_xxxxxx___)_xxxxxx__x_x___x_xx_xx__.SelectedIndex;
			};


			// The item is matched on load, but the handler stores SelectedText, so an item's text
			// must equal the stored string for the saved value to be reselected next time.
			_xxxxx____xxxx_x_x_xx.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx_xx_x___x_x_x_x_;
			_xxxxx____xxxx_x_x_xx.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx_xx_x___x_x_x_x_ = _xxxxx____xxxx_x_x_xx.SelectedText;
			};


			// Which of two localized strings is selected depends on the flag. On change, the flag
			// becomes true only when the selected text equals the localized string looked up
			// inside the handler; any other text stores false.
			__x_xx____xx_____x_x_.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x___x_xxxx_x_x_ ? WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("±\u0095eg}~\u000Ew\\PZ&846<\u0003\u001EZ7ãçôäýÄÜÖ", "3ÆªQ"), 0, false) : WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("\u000E893\t\nZ+ðìöòìÀÂÐß²æ\u009F¹¯\u0090\u0099\u0093\u0090u", "ãkPª/c"), 0, false);
			__x_xx____xx_____x_x_.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x___x_xxxx_x_x_ = __x_xx____xx_____x_x_.SelectedText == WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x(";ïìøôÅ\u0087àÅÛ£©¡¿\u008F\u008B\u008A\u0085ÓIm}~RKNFX", "[à\u007FÃ\u001Eh¡Áåz"), 0, false);
			};


			_xx__xxx_xxxx__x__xxx__.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xx_xxx_____xx__x___ ? CheckBoxState.On : CheckBoxState.Off;
			_xx__xxx_xxxx__x__xxx__.Toggled += (sender, e) =>
			{
				// The handler acts only when the checkbox disagrees with the stored flag, and even
				// then it does not write the flag. Instead it passes a new
				// ___x_x_x__x____x__xxxx__ built from _x_x_x___x__x_xxx___xx_x to the object from
				// _xx_x__x_x__x_____xxx_xx. If the store is unchanged afterwards, toggling back
				// makes the two agree again, and nothing is sent.
				if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xx_xxx_____xx__x___ != (_xx__xxx_xxxx__x__xxx__.State == CheckBoxState.On))
					__xxx___x_x_xxxxxxx_x_x_._xx_x__x_x__x_____xxx_xx<WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_._xx___xxxx_x____xx___xx_>().__xxx____xxxx_xx_xxxx(new ___x_x_x__x____x__xxxx__(_xx______xxx_x_x_xx__x__._x_x_x___x__x_xxx___xx_x));
			};


			__x_xxxxx___x__x_xxxxx__.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_______xx_xxxxxxxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
			__x_xxxxx___x__x_xxxxx__.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_______xx_xxxxxxxx_x_ = __x_xxxxx___x__x_xxxxx__.State == CheckBoxState.On;
				__xx_xx____x_x__x__x__();
			};

			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows)
			{
				// This is an inverted binding: the checkbox is On when the stored flag is false,
				// and the handler stores the negation, so checking it stores false. It is wired
				// only on Windows, and each toggle is followed by __xx_xx____x_x__x__x__.
				_xxx_xxx_x__x_xxx_xx__x.State = !__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____x___x__x__x_x_xx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
				_xxx_xxx_x__x_xxx_xx__x.Toggled += (sender, e) =>
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____x___x__x__x_x_xx_xx_ = !(_xxx_xxx_x__x_xxx_xx__x.State == CheckBoxState.On);
					__xx_xx____x_x__x__x__();
				};
			}


			__xx___xx_x___x__xxxxx_x.SelectedIndex = (int)__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_x_x_xxxx_________x_;
			__xx___xx_x___x__xxxxx_x.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_x_x_xxxx_________x_ = (WelreLio.__x__x_xx____x______x_x_._x___x__xx___x__xx___xxx)__xx___xx_x___x__xxxxx_x.SelectedIndex;
			};


			// The index equals the LabelVisibility value. Both this selector and the next store
			// through that enum and call __xx_xx____x_x__x__x__ after writing.
			___xxx___xxx___xx_xx__x.SelectedIndex = (int)__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_x__xx_xxx_x____xx;
			___xxx___xxx___xx_xx__x.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx_x__xx_xxx_x____xx = (WelreLio.__x__x_xx____x______x_x_.LabelVisibility)___xxx___xxx___xx_xx__x.SelectedIndex;
				__xx_xx____x_x__x__x__();
			};

			_x_x_xx_xxx_xxxx__xxxx_.SelectedIndex = (int)__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx_xx_x__xx__xxx___;
			_x_x_xx_xxx_xxxx__xxxx_.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx_xx_x__xx__xxx___ = (WelreLio.__x__x_xx____x______x_x_.LabelVisibility)_x_x_xx_xxx_xxxx__xxxx_.SelectedIndex;
				__xx_xx____x_x__x__x__();
			};

			// Maps the stored enum to one of three item objects; a value other than Unknown, File
			// or Folder leaves the selection as it was created.
			switch (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xxxx_xxxx__xx__)
			{
				case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx____x__x__x_x_xxx_xx.Unknown:
					_xx____x___xx_xx___xxx.SelectedItem = __xxx_xx_x__x_x_____x_;
					break;
				case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx____x__x__x_x_xxx_xx.File:
					_xx____x___xx_xx___xxx.SelectedItem = __xxx___x_xx_xxxx_x_xxx_;
					break;
				case WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx____x__x__x_x_xxx_xx.Folder:
					_xx____x___xx_xx___xxx.SelectedItem = _______x__xxx__xx___xxxx;
					break;
			}
			_xx____x___xx_xx___xxx.SelectionChanged += (sender, e) =>
			{
				// Items are recognised by Equals against the same three objects used in the
				// switch. A selection that matches none of them leaves the stored enum unchanged.
				if (_xx____x___xx_xx___xxx.SelectedItem.Equals(_______x__xxx__xx___xxxx))
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xxxx_xxxx__xx__ = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx____x__x__x_x_xxx_xx.Folder;
				else if (_xx____x___xx_xx___xxx.SelectedItem.Equals(__xxx___x_xx_xxxx_x_xxx_))
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xxxx_xxxx__xx__ = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx____x__x__x_x_xxx_xx.File;
				else if (_xx____x___xx_xx___xxx.SelectedItem.Equals(__xxx_xx_x__x_x_____x_))
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxxx_xxxx_xxxx__xx__ = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx____x__x__x_x_xxx_xx.Unknown;
			};

			// This is a two-item choice stored as a bool: true selects _xxx__x_x_x_x_____x_x_x_,
			// and the handler stores true only for that item.
			__xxxxx_xxx_xx__x_x_x_x_.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx__x_x___xx_xxxxx_x_ ? _xxx__x_x_x_x_____x_x_x_ : ____x_x_xx__xxxxxxxxx_x;
			__xxxxx_xxx_xx__x_x_x_x_.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx__x_x___xx_xxxxx_x_ = __xxxxx_xxx_xx__x_x_x_x_.SelectedItem.Equals(_xxx__x_x_x_x_____x_x_x_);
			};

			{
				// The three option strings are looked up once and captured by the handler, so the
				// initial selection and later comparisons use the same strings. The surrounding
				// braces keep these locals out of the rest of the method.
				string noneOption = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐHhb~P", "pM0\u0092Eñ\u008BÃ î¼i¯SÆ"), 0, false);
				string firstOption = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("öÐ¡«¡²ò³\u0098\u0094\u009Eeuk{\u007FFY\u001FyS1,-(", "\u0019âôÁ>\u0091íÐ"), 0, false);
				string bothOption = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("", "TýïÓ¾<óÅ'"), 0, false);
				// Two flags are shown as three options. First false gives noneOption whatever the
				// second flag holds, first true with second false gives firstOption, and both true
				// gives bothOption. So stored values of false and true also display as noneOption.
				if (!__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xx________x_x_x)
					_xx___x_xx___xxxxxxxx__x.SelectedItem = noneOption;
				else
				{
					if (!__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____x__x__x_x_x__x_xxx)
						_xx___x_xx___xxxxxxxx__x.SelectedItem = firstOption;
					else
						_xx___x_xx___xxxxxxxx__x.SelectedItem = bothOption;
				}

				_xx___x_xx___xxxxxxxx__x.SelectionChanged += (sender, e) =>
				{
					// The options are compared by string content with ==, so a text matching none
					// of the three leaves both flags as they were. Choosing noneOption clears the
					// second flag as well as the first.
					var selected = _xx___x_xx___xxxxxxxx__x.SelectedItem.ToString();

					if (selected == firstOption)
					{
						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xx________x_x_x = true;
						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____x__x__x_x_x__x_xxx = false;
					}
					else if (selected == bothOption)
					{
						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xx________x_x_x = true;
						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____x__x__x_x_x__x_xxx = true;
					}
					else if (selected == noneOption)
					{
						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xx________x_x_x = false;
						__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____x__x__x_x_x__x_xxx = false;
					}
				};

			}
			// A stored value that is not among the items is replaced, before it is shown, by the
			// text of the __xxx_x_x__xxxxxxxxxx__ member whose value is 3. This rewrites the store
			// even if the user changes nothing.
			if (!_xxxxx__xx_xx_xxx_____xx.Items.Contains(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x_xx_xx____x__x_x__))
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x_xx_xx____x__x_x__ = ((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxx_x_x__xxxxxxxxxx__)3).ToString();

			_xxxxx__xx_xx_xxx_____xx.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x_xx_xx____x__x_x__;
			_xxxxx__xx_xx_xxx_____xx.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x_xx_xx____x__x_x__ = _xxxxx__xx_xx_xxx_____xx.SelectedItem.ToString();
			};

			// This checkbox is optional: when the field is null it is skipped entirely, with no
			// load and no handler.
			if (___xxxxxx___x_xxxxxx_x_ != null)
			{
				___xxxxxx___x_xxxxxx_x_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx___x_xx__x___xx___x ? CheckBoxState.On : CheckBoxState.Off;

				___xxxxxx___x_xxxxxx_x_.Toggled += (sender, e) =>
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx___x_xx__x___xx___x = ___xxxxxx___x_xxxxxx_x_.State == CheckBoxState.On;
				};
			}
			// This is a load-time copy of the flag; the handler below changes only the store and
			// the native setting.
			__x_x_x_xx___xxx___x_x_x = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxxxx__xx_x_x____x_xx;

			__x_xxxxx__x____x_x_x_x_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxxxx__xx_x_x____x_xx ? CheckBoxState.On : CheckBoxState.Off;
			__x_xxxxx__x____x_x_x_x_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxxxx__xx_x_x____x_xx = __x_xxxxx__x____x_x_x_x_.State == CheckBoxState.On;
				// After the flag is stored, the new value is also handed to
				// NativeUtilities.___x__xxxxx_xx_xx__x_x_, so the native side follows each toggle
				// and not only the store.
				__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.___x__xxxxx_xx_xx__x_x_(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxxxx__xx_x_x____x_xx);
			};

			_xx__x____x____xxx___x_x = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxxx_x____x__xxx__;

			_x_x_xx___x__x__xxx__x_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxxx_x____x__xxx__ ? CheckBoxState.On : CheckBoxState.Off;
			_x_x_xx___x__x__xxx__x_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxxx_x____x__xxx__ = _x_x_xx___x__x__xxx__x_.State == CheckBoxState.On;
			};

			__xxxx_x_____xxx_x_x____.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._______x_x_____x_xxx_x__ ? CheckBoxState.On : CheckBoxState.Off;
			__xxxx_x_____xxx_x_x____.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._______x_x_____x_xxx_x__ = __xxxx_x_____xxx_x_x____.State == CheckBoxState.On;
				// Both ___xxxx_x__xx____xx_x__ and __xx_xx____x_x__x__x__ run here, in that order,
				// after the flag is written, so each of them sees the new value.
				___xxxx_x__xx____xx_x__();
				__xx_xx____x_x__x__x__();
			};
			__x__xx_xx_xxxxxxx___x_x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_x_xxx_____xxxxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
			__x__xx_xx_xxxxxxx___x_x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_x_xxx_____xxxxx_x_ = __x__xx_xx_xxxxxxx___x_x.State == CheckBoxState.On;
				__xx_xx____x_x__x__x__();
			};

			_x__x____x_____xx__xx__ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x___x_x___xxx___xxxx;


			// The stored entry is looked up by its position in Languages, and the handler reads
			// the same list at the selected index, so the list order defines the mapping. IndexOf
			// returns -1 for an entry that is not in the list.
			__xx_x___x_x__xxxxxxx.SelectedIndex = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.Languages.IndexOf(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x___x_x___xxx___xxxx);
			__xx_x___x_x__xxxxxxx.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x___x_x___xxx___xxxx = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.Languages[__xx_x___x_x__xxxxxxx.SelectedIndex];
			};

			__xxxx_xxxx___xx__xx___ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_x__x_x___xxx_xxxx_x;
			// This uses the same position mapping against Ixlerio's list ________xx_x_xx_xx__x___,
			// which is read again at the selected index on each change.
			_x__xx_xx___xxxx__x___.SelectedIndex = Ixlerio._xxxx__xxxxxxxx__xx_xx.________xx_x_xx_xx__x___.IndexOf(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_x__x_x___xxx_xxxx_x);
			_x__xx_xx___xxxx__x___.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_x__x_x___xxx_xxxx_x = Ixlerio._xxxx__xxxxxxxx__xx_xx.________xx_x_xx_xx__x___[_x__xx_xx___xxxx__x___.SelectedIndex];
			};

			// The text shows GetDataFolder() as it was when this method ran; nothing in this
			// method sets it again after ChangeDataFolderAsync.
			_x__xxx__xx__x____xx__xx.Text = __x_xxx_xx_x_xxxxxxxx_.GetDataFolder();
			_x__x_xxxxxxx_xxxx_xxxxx.Clicked += (sender, e) =>
			{
				// A question is shown first, offering two answer texts. The folder dialog opens
				// only when the returned text equals a third localized string, and cancelling that
				// dialog returns without any change.
				if (__x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__x__x__xxxxxx___xxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß»hf`ryp^^J^!(\u00184\u0001\u0008\u0004\u001E\u0011ëÛòèÏÁÁÑ", "òQô:\u0002q?\u0004"), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("-\u0019\u0016\u0012êë½ÊÓÍÉÓÏ¡¥±¼\u0093É\u00AD\u009D\u009DjlwJTH\\T[&\u0006>;>\u0012\u0004\u001B\u0015Õèâù÷ËË", "ËÂÀ\u001Aì\u009F"), 1, false), new string[] { WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("5\u000Bñøüô\u008FëÎØÞ¡§", "*Aà+/ª\u0014a\rn;#±\u009D"), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("F~fmOI\0zw", "N)ë\u00A0\u000Cv\u008CÖùìÞ«·\u001D½Ïú\\@"), 0, false) }) == WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("»t|{ys\ndy", "ª/JÕ\u009Cú(ä±\u00AD"), 0, false))
				{
					SelectFolderDialog dialog = new SelectFolderDialog(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("", "¥y\u001D\u0003äM[qèe\u0008xMð."), 0, false));
					if (!dialog.Run(__x_xx__xxxx_x___xxxx__.Current)) return;

					// ChangeDataFolderAsync is called without await and its result is not
					// inspected, with false as the second argument, so the handler does not wait
					// for it to finish.
					__x_xxx_xx_x_xxxxxxxx_.ChangeDataFolderAsync(dialog.Folder, false);
				}
			};

			// This is a load-time copy of the stored path, which may be null.
			_x__xx_xx___xxxx___xx__ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx____xx_xx_x__x___x_;
			_x__xx___x_x___xxx____x_.Text = __x_xxx_xx_x_xxxxxxxx_.___x__xxxxxx_xx___x_____.__xxxxxx_x__xx_____xxx_;

			_xxxxx_____x_x_x_x_x_x_.Clicked += (sender, e) =>
			{
				// The chosen folder is combined with a second string to form the stored path. The
				// text box and the store are updated together so they match, and cancelling leaves
				// both unchanged.
				SelectFolderDialog dialog = new SelectFolderDialog(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("", ""), 0, false));
				if (!dialog.Run(__x_xx__xxxx_x___xxxx__.Current)) return;
				string path = Path.Combine(dialog.Folder, ____xxxxxxx_xxx_xxxxx__x("", ""));
				_x__xx___x_x___xxx____x_.Text = path;
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx____xx_xx_x__x___x_ = path;
			};
			// On means the stored path is null. Switching on clears the path, while switching off
			// first asks a question and puts the checkbox back On when the answer text matches.
			// Switching off never sets a path itself; in this method only the browse button does
			// that. __x_x____xxx__xxxxxxxxx runs once here and at the end of every toggle.
			_x____x_xx_xx_xx__x___x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx____xx_xx_x__x___x_ == null ? CheckBoxState.On : CheckBoxState.Off;
			__x_x____xxx__xxxxxxxxx();
			_x____x_xx_xx_xx__x___x.Toggled += (sender, e) =>
			{
				if (_x____x_xx_xx_xx__x___x.State == CheckBoxState.On && __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx____xx_xx_x__x___x_ != null)
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx____xx_xx_x__x___x_ = null;
				else if (_x____x_xx_xx_xx__x___x.State == CheckBoxState.Off && __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__x__x__xxxxxx___xxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("\u008E¸¹³\u0089\u008AÚ«qow}mCCW^1g\u0013??\u000B\u000B\u0016-îúäÿóÃïÛË¥¤ºº®\u009A½\u0090\u008Ann`r", ""), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/KgwsCNeV2,';;'\u0003\u0003\u001D\u001CòâæâõÈÂÙ×««", ""), 1, false), new string[] { WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("", "\u0018\u0090ö¥è2\\3î"), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("hDLK)#z\u0014)", "µá×º\u001CÏ\u0082o4"), 0, false) }) == WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(____xxxxxxx_xxx_xxxxx__x("PlTSA[\u0012\0+?;:\n", "¼Þ\u001B[|u"), 0, false))
					_x____x_xx_xx_xx__x___x.State = CheckBoxState.On;
				__x_x____xxx__xxxxxxxxx();
			};

			_x____xx__xxx_____x__x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xx__x_xxxxx__x_x__x__ ? CheckBoxState.On : CheckBoxState.Off;
			_x____xx__xxx_____x__x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xx__x_xxxxx__x_x__x__ = _x____xx__xxx_____x__x.State == CheckBoxState.On;
				// Refreshes through _xx_______xx___x__x____ and then calls _x_x_x____xx_x_x______x
				// on ___x_xxx_x_x_x____x_xx_x; the text and password fields further down make the
				// same second call on every edit.
				_xx_______xx___x__x____();
				__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_x_x____xx_x_x______x();
			};

			_____xx_x__x_x_x__x__x_x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx__x__xx_xx_xx___x___ ? CheckBoxState.On : CheckBoxState.Off;
			_____xx_x__x_x_x__x__x_x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx__x__xx_xx_xx___x___ = _____xx_x__x_x_x__x__x_x.State == CheckBoxState.On;
				_xx_______xx___x__x____();
				__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_x_x____xx_x_x______x();
			};


			___x_xx___xx__xx__xxx__x.Text = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_xxxxxxx_x_x__xx_x_x;
			___x_xx___xx__xx__xxx__x.Changed += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_xxxxxxx_x_x__xx_x_x = ___x_xx___xx__xx__xxx__x.Text;
				__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_x_x____xx_x_x______x();
			};


			___xx_x_xx__xx_xxxxx__x.Text = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_xx_xx___x_x_x___x;
			___xx_x_xx__xx_xxxxx__x.Changed += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_xx_xx___x_x_x___x = ___xx_x_xx__xx_xxxxx__x.Text;
				__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_x_x____xx_x_x______x();
			};


			______x__xx__x_x___x_x_x.Text = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__x_xxxx____xxxx__x_;
			______x__xx__x_x___x_x_x.Changed += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__x_xxxx____xxxx__x_ = ______x__xx__x_x___x_x_x.Text;
				__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_x_x____xx_x_x______x();
			};


			// The password entry writes through Changed on every change to its content, so
			// _x_x_x____xx_x_x______x runs once per edit and not only when editing ends.
			_x__x__x___x__xx_x___xxx.Password = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxxx_x__xx___x_xx_x___;
			_x__x__x___x__xx_x___xxx.Changed += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxxx_x__xx___x_xx_x___ = _x__x__x___x__xx_x___xxx.Password;
				__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_x_x____xx_x_x______x();
			};

			// This is one more call with the loaded values, since the two toggle handlers above
			// call _xx_______xx___x__x____ only after a change.
			_xx_______xx___x__x____();

			// Each item is expected to be a _x__x_xx__x_x_x_xxx___xx with a distinct key.
			// SingleOrDefault returns null when no item matches and throws when more than one
			// does.
			var selectedItem = _x_xxxx_x_xx__x_xx_x__x_.Items.SingleOrDefault((item) => (item as __xxxx_xx_xxx_xxxx__xx._x__x_xx__x_x_x_xxx___xx)._xx_xx__x_x__xx___xxxx == __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__x_x___xx_x__xx_x__);
			// With no match, the first item is selected and its key is written back, so the store
			// then holds a value that the list contains; Items[0] requires the list to be
			// non-empty.
			if (selectedItem == null)
			{
				selectedItem = _x_xxxx_x_xx__x_xx_x__x_.Items[0];
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__x_x___xx_x__xx_x__ = ((__xxxx_xx_xxx_xxxx__xx._x__x_xx__x_x_x_xxx___xx)selectedItem)._xx_xx__x_x__xx___xxxx;
			}

			_x_xxxx_x_xx__x_xx_x__x_.SelectedItem = selectedItem;
			_x_xxxx_x_xx__x_xx_x__x_.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__x_x___xx_x__xx_x__ = ((__xxxx_xx_xxx_xxxx__xx._x__x_xx__x_x_x_xxx___xx)_x_xxxx_x_xx__x_xx_x__x_.SelectedItem)._xx_xx__x_x__xx___xxxx;
			};

			___x__x__xxxxxx_xx_x_xx_ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_xx_x_x___x___xx_x;

			__xxx__x_xx_xx__xxx____.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_xx_x_x___x___xx_x ? CheckBoxState.On : CheckBoxState.Off;
			__xxx__x_xx_xx__xxx____.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_xx_x_x___x___xx_x = __xxx__x_xx_xx__xxx____.State == CheckBoxState.On;
				__x___x__xxx__x_x___x_xx();
				__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_x_x____xx_x_x______x();
			};

			_____x__x___xx_xxx_xx___ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xxxx__x_xxxx_____xx_;

			// The entry shows the stored text after it passes through _x_xxx_xx____x_xx_xx__xx,
			// but the handler stores the entry text as typed, without any reverse step.
			_xx_____xxx_x_x_xxx_____.Text = _x_xxx_xx____x_xx_xx__xx(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xxxx__x_xxxx_____xx_);
			_xx_____xxx_x_x_xxx_____.Changed += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xxxx__x_xxxx_____xx_ = _xx_____xxx_x_x_xxx_____.Text;
				__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_x_x____xx_x_x______x();
			};


			// Runs __x___x__xxx__x_x___x_xx once with the loaded flag; the toggle above calls the
			// same method on each change.
			__x___x__xxx__x_x___x_xx();

			// The float is formatted with a format string from ____xxxxxxx_xxx_xxxxx__x so that it
			// matches an item's text, and TryParse reads the selection back. Text that does not
			// parse leaves the store and the views unchanged, while an item "1.5" stores 1.5f and
			// assigns it to each view's __x_x__xxx__x_x_xxxxxx_x.
			__xx_x_xx___x_x_xx_x_xx.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x_______xx__xx.ToString(____xxxxxxx_xxx_xxxxx__x("\u0083\u0094ñ", "\u0004<:9RL|ÅP¬óm"));
			__xx_x_xx___x_x_xx_x_xx.SelectionChanged += (sender, e) =>
			{
				if (float.TryParse(__xx_x_xx___x_x_xx_x_xx.SelectedItem.ToString(), out float parsed))
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xx__x_______xx__xx = parsed;
					foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
						window._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx.__x_x__xxx__x_x_xxxxxx_x = parsed;
				}
			};
			__x_______x__xx__x_____x.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x___xx__xxx_x__xxx__x_x;
			__x_______x__xx__x_____x.SelectionChanged += (sender, e) =>
			{
				// The cast unboxes SelectedItem, so the items must be boxed floats; an item held
				// as a double or an int would make the cast throw InvalidCastException.
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x___xx__xxx_x__xxx__x_x = (float)__x_______x__xx__x_____x.SelectedItem;
				foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
					window._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx._xx___x__x_xxx___xxx___x();
			};
			_x_x__x_xx_x_x_x________.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx__xxxxxx_xxxxx_xxx__;
			_x_x__x_xx_x_x_x________.SelectionChanged += (sender, e) =>
			{
				// The same unboxing rule applies here with int items. The trailing return ends the
				// lambda where it would end anyway.
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx__xxxxxx_xxxxx_xxx__ = (int)_x_x__x_xx_x_x_x________.SelectedItem;
				foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
					window._xxxx___xxx_xxxx_x_x___x._x_xxxxxxxxxxxx_xxxx();
				return;
			};

			__x_x__x___xx__x_x_x_.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x__x_x__x_x_x___x;
			__x_x__x___xx__x_x_x_.SelectionChanged += (sender, e) =>
			{
				// The items here are ExpansionMode values themselves, not indexes, so the cast
				// unboxes the item; ___xxxx_x__xx____xx_x__ then runs with the new mode already
				// stored.
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x__x_x__x_x_x___x = (WelreLio.__x__x_xx____x______x_x_.ExpansionMode)__x_x__x___xx__x_x_x_.SelectedItem;
				___xxxx_x__xx____xx_x__();
			};

			___xx___x_xx_xxx_x_x__xx.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxx____x__xx_xxx_x_;
			___xx___x_xx_xxx_x_x__xx.SelectionChanged += (sender, e) =>
			{
				// Each returned view's _x__xx_____x_x_x____xx() runs only after the store has been
				// written, so the views see the new value.
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxx____x__xx_xxx_x_ = (___xx_x_x___xxxx______xx)___xx___x_xx_xxx_x_x__xx.SelectedItem;
				foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
					window._x__xx_____x_x_x____xx();
			};

			_xxx_xxx_x_x__x__x_xx_x_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x_x_x__x___x__x__x_ ? CheckBoxState.On : CheckBoxState.Off;
			_xxx_xxx_x_x__x__x_xx_x_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____x_x_x__x___x__x__x_ = _xxx_xxx_x_x__x__x_xx_x_.State == CheckBoxState.On;
			};

			___xxx__xxxx_xx________x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xxxxx_x_xx__x__x ? CheckBoxState.On : CheckBoxState.Off;
			___xxx__xxxx_xx________x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xxxxx_x_xx__x__x = ___xxx__xxxx_xx________x.State == CheckBoxState.On;

				foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
					window._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx._xx___x__x_xxx___xxx___x();
			};


			_x__xxx__xx___xxx_x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_xx___xx___xxx___x ? CheckBoxState.On : CheckBoxState.Off;
			_x__xxx__xx___xxx_x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_xx___xx___xxx___x = _x__xxx__xx___xxx_x.State == CheckBoxState.On;
			};


			__xx_xx____x_xxxxx_x_xx_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx_x_xxxxxx_xxx__xx_x ? CheckBoxState.On : CheckBoxState.Off;
			__xx_xx____x_xxxxx_x_xx_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx_x_xxxxxx_xxx__xx_x = __xx_xx____x_xxxxx_x_xx_.State == CheckBoxState.On;
			};


			_xx___xx__x_xxxx__x__x__.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxx_xx___xx_xx_x___ ? CheckBoxState.On : CheckBoxState.Off;
			_xx___xx__x_xxxx__x__x__.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxx_xx___xx_xx_x___ = _xx___xx__x_xxxx__x__x__.State == CheckBoxState.On;
			};


			_x_x_xxx_x__x______xx_xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_x_x___xx__xxxxx__xx ? CheckBoxState.On : CheckBoxState.Off;
			_x_x_xxx_x__x______xx_xx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_x_x_x___xx__xxxxx__xx = _x_x_xxx_x__x______xx_xx.State == CheckBoxState.On;
			};

			_x_x_x__xx____x_x__x_x_x();

			// No initial state is given to this checkbox or the next one in this method.
			// _x_x_x__xx____x_x__x_x_x runs once before their handlers are attached and again
			// after each of their toggles.
			_xx____x__x_xxxxxxxx____.Toggled += (sender, e) =>
			{
				// While the checkbox is insensitive its Toggled events are ignored, so a state
				// change made while it is disabled never reaches the store.
				if (_xx____x__x_xxxxxxxx____.Sensitive)
				{
					__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx__x___x__xxxxxx__ = _xx____x__x_xxxxxxxx____.State == CheckBoxState.On;
					_x_x_x__xx____x_x__x_x_x();
				}
			};

			__xx_xx___x_x_x_xx__x__.Toggled += (sender, e) =>
			{
				// This is inverted: On stores false and Off stores true.
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_xx_xxx____x_x_x_x_x = !(__xx_xx___x_x_x_xx__x__.State == CheckBoxState.On);
				_x_x_x__xx____x_x__x_x_x();
			};


			// This is a master and dependent pair again: __x_x__x_xxxx__xxx__ is enabled only
			// while this flag is true, and both toggles call ___xxxx_x__xx____xx_x__ after
			// writing.
			__xxx_xx_x__x___x_x___.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____xxxx____xxx_xx__x__ ? CheckBoxState.On : CheckBoxState.Off;
			__xxx_xx_x__x___x_x___.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____xxxx____xxx_xx__x__ = __xxx_xx_x__x___x_x___.State == CheckBoxState.On;
				___xxxx_x__xx____xx_x__();

				__x_x__x_xxxx__xxx__.Sensitive = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____xxxx____xxx_xx__x__;
			};

			__x_x__x_xxxx__xxx__.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxx_x__x___xx___x___x ? CheckBoxState.On : CheckBoxState.Off;
			__x_x__x_xxxx__xxx__.Sensitive = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._____xxxx____xxx_xx__x__;
			__x_x__x_xxxx__xxx__.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xxx_x__x___xx___x___x = __x_x__x_xxxx__xxx__.State == CheckBoxState.On;
				___xxxx_x__xx____xx_x__();
			};

			_xx____x__x_xxx_xxxx__x_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__x__xxx_____x_x_xxxx_ ? CheckBoxState.On : CheckBoxState.Off;
			_xx____x__x_xxx_xxxx__x_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__x__xxx_____x_x_xxxx_ = _xx____x__x_xxx_xxxx__x_.State == CheckBoxState.On;
			};

			_xxx_xxxx__xx___xx_xxxxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__x____xxx__xxx_x_x_ ? CheckBoxState.On : CheckBoxState.Off;
			_xxx_xxxx__xx___xx_xxxxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__x____xxx__xxx_x_x_ = _xxx_xxxx__xx___xx_xxxxx.State == CheckBoxState.On;

				// Each view's _xxxx__xxx__xxxx_xx___xx._xx___x__x_xxx___xxx___x() runs after the
				// flag is stored, the same call made by several other toggles in this method.
				foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
					window._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx._xx___x__x_xxx___xxx___x();
			};


			__xxxx_xxxxxxx__x__xx__x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_x___x_xx__x_xx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
			__xxxx_xxxxxxx__x__xx__x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xxx_x___x_xx__x_xx_xx_ = __xxxx_xxxxxxx__x__xx__x.State == CheckBoxState.On;
			};


			_xxx__xx_xxxxxx__x_xxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xxxx____x_______x ? CheckBoxState.On : CheckBoxState.Off;
			_xxx__xx_xxxxxx__x_xxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xxxx____x_______x = _xxx__xx_xxxxxx__x_xxx.State == CheckBoxState.On;
				___xxxx_x__xx____xx_x__();
			};


			// This is a two-item choice stored as a bool: true selects __xx_x__x_xxx__xxxx__x__,
			// and any other item stores false.
			__x__x__xx_x_x_xx___xx_x.SelectedItem = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x_x___xx_xxx_x_x_xx ? __xx_x__x_xxx__xxxx__x__ : _xx__x_xxx_xxxx__xx_xxx_;
			__x__x__xx_x_x_xx___xx_x.SelectionChanged += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x_x___xx_xxx_x_x_xx = __x__x__xx_x_x_xx___xx_x.SelectedItem.Equals(__xx_x__x_xxx__xxxx__x__);
			};


			__x_____x__xxx__x_x___x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__xxx_x__xx_xxx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
			__x_____x__xxx__x_x___x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__xxx_x__xx_xxx_xx_ = __x_____x__xxx__x_x___x.State == CheckBoxState.On;
			};


			_x__xx_x_x_x__x__x___x__.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx__x______xx_x_xxxx__x ? CheckBoxState.On : CheckBoxState.Off;
			_x__xx_x_x_x__x__x___x__.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx__x______xx_x_xxxx__x = _x__xx_x_x_x__x__x___x__.State == CheckBoxState.On;
			};


			_x_xxx_xx___xxx_____.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__xxxxx__xxx__xxx__x ? CheckBoxState.On : CheckBoxState.Off;
			_x_xxx_xx___xxx_____.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__xxxxx__xxx__xxx__x = _x_xxx_xx___xxx_____.State == CheckBoxState.On;

				// Makes the same per-view call with true as an earlier toggle, so both flags reach
				// open views in the same way.
				foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
					window._xxxx___xxx_xxxx_x_x___x.____x___xxx_x_xxxxx_xx(true);
			};


			_xxxx_xx_x_xx__xxxxxxxx_.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xx_x_______x__xx__ ? CheckBoxState.On : CheckBoxState.Off;
			_xxxx_xx_x_xx__xxxxxxxx_.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.____xx_x_______x__xx__ = _xxxx_xx_x_xx__xxxxxxxx_.State == CheckBoxState.On;

				foreach (_x____xxx_x____xx___xxx window in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
					window._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx._xx___x__x_xxx___xxx___x();
			};


			_x_xx_x_____x__xxxx_xxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx__xxxxxxxx__x_____xx_ ? CheckBoxState.On : CheckBoxState.Off;
			_x_xx_x_____x__xxxx_xxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx__xxxxxxxx__x_____xx_ = _x_xx_x_____x__xxxx_xxx.State == CheckBoxState.On;
				// This toggle and the next two each call ___xxxx_x__xx____xx_x__ after writing
				// their flag.
				___xxxx_x__xx____xx_x__();
			};


			__xx__xx_xxx__xx__x__x__.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxxxxx_x_x_xx_x_xxx__ ? CheckBoxState.On : CheckBoxState.Off;
			__xx__xx_xxx__xx__x__x__.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxxxxx_x_x_xx_x_xxx__ = __xx__xx_xxx__xx__x__x__.State == CheckBoxState.On;
				___xxxx_x__xx____xx_x__();
			};


			__xx__xx_x_xxxx_x___xxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x_x__x_x_xx_xx_x___x ? CheckBoxState.On : CheckBoxState.Off;
			__xx__xx_x_xxxx_x___xxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x_x__x_x_xx_xx_x___x = __xx__xx_x_xxxx_x___xxx.State == CheckBoxState.On;
				___xxxx_x__xx____xx_x__();
			};


			// The remaining checkboxes are plain two-way bindings: each writes only its own flag
			// and triggers no follow-up in this method.
			_xxx_x__x_x_xx__xx_xx__.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xxxxx________xxxx ? CheckBoxState.On : CheckBoxState.Off;
			_xxx_x__x_x_xx__xx_xx__.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xxxxx________xxxx = _xxx_x__x_x_xx__xx_xx__.State == CheckBoxState.On;
			};

			_______xxx___x__x__xxxxx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__xx__x_x_x_xx____xx ? CheckBoxState.On : CheckBoxState.Off;
			_______xxx___x__x__xxxxx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__xx__x_x_x_xx____xx = _______xxx___x__x__xxxxx.State == CheckBoxState.On;
			};


			__xxx_x_x_x____xx_x___x.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xx___xxxxx_xxxxxxx ? CheckBoxState.On : CheckBoxState.Off;
			__xxx_x_x_x____xx_x___x.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xx___xxxxx_xxxxxxx = __xxx_x_x_x____xx_x___x.State == CheckBoxState.On;
			};


			_x_x_x__xx_x_xxx______xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx__xx__xx_x_x__x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
			_x_x_x__xx_x_xxx______xx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx__xx__xx_x_x__x_xx_ = _x_x_x__xx_x_xxx______xx.State == CheckBoxState.On;
			};


			___x____x__x_x_xx_x_x___.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__xxxx__xx_______x____ ? CheckBoxState.On : CheckBoxState.Off;
			___x____x__x_x_xx_x_x___.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__xxxx__xx_______x____ = ___x____x__x_x_xx_x_x___.State == CheckBoxState.On;
			};


			___xxxx_x_______x_x__xx.State = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__xx___xx_______x__x ? CheckBoxState.On : CheckBoxState.Off;
			___xxxx_x_______x_x__xx.Toggled += (sender, e) =>
			{
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__xx___xx_______x__x = ___xxxx_x_______x_x__xx.State == CheckBoxState.On;
			};

		}
	}
}
