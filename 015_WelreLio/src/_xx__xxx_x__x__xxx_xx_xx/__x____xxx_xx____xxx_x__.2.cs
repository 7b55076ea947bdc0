/*
 * Binds the widgets of this partial window class to the object at
 * __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x, called the store below. In most sections a widget
 * first gets its stored value (check state, slider value, text or selected item) and only then
 * gets a handler that writes user changes back, so setting a start value does not fire that
 * widget's own handler. Many handlers then push the change out through a helper of this class, a
 * loop over the views that _x__x__x___x_x__xxxx_x returns, or a command sent through
 * _xx_xxxx_x_xxxxxxx___x. Some boxes enable or disable a sibling from a stored flag, and a few
 * sections run only on macOS or Windows. Every handler is attached with +=, so calling
 * _x_x_xxx_xxxxx___xxxx__ twice would write and push each change twice.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio._x_xx_xx_x__xx_x_xxxxx.__x____xx____x_x__x__x__;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.__xx_____xxxx__xxx_x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using WelreLio.Design;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public partial class __x____xxx_xx____xxx_x__ : __x_x_xxxxxxxxx__xxx_x_x, ITabbedWindow
	{
		/// <summary>
		/// Runs from top to bottom in a single pass. Each section touches only its own widgets,
		/// except for the pairs where one checkbox enables another, and the shared helpers that
		/// several handlers call after they write the store.
		/// </summary>
		void _x_x_xxx_xxxxx___xxxx__ ()
		{
			///////////////////////////////////////////////
			__xx____xx____xx_xx___x .Value = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____x__xxxxxxxxxxx__xxx_ * 10;
			
			// The slider works in tenths of the stored float. A stored 1.5 starts the slider at
			// 15, and the handler below divides by 10 to get back to the store's scale.
			__xx____xx____xx_xx___x .ValueChanged += (s, e) => {
				
				// Slider.Value is a double, so the code divides first and casts after, which keeps
				// the fraction. A slider value of 7 stores 0.7f.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____x__xxxxxxxxxxx__xxx_ = (float)(__xx____xx____xx_xx___x .Value / 10);
				
			};
			
			///////////////////////////////////////////////
			__x__xxxxx_xx__x_x_xx_xx .Value = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x_xxxxxxxxxx_xx_xxxx * 10;
			
			// Uses the same tenths scaling as the slider above. This one also calls out through an
			// object that may be null after it stores the value.
			__x__xxxxx_xx__x_x_xx_xx .ValueChanged += (s, e) => {
				
				// Stored before the call below, so anything that call reads from the store already
				// sees the new value.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x_xxxxxxxxxx_xx_xxxx = (float)(__x__xxxxx_xx__x_x_xx_xx .Value / 10);
				
				// The null-conditional call is skipped while __xx_x__xxxxx_x_x__x_x__ is null. The
				// store is still updated when there is nothing to call.
				_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__?.__x__x___x__x_xx();
				
			};

			///////////////////////////////////////////////
			__x__x__xxx_xxxx__x_x .Value = _x__x_xxxxxxx_x_xxxxxx__(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_xx__xx____x_x_xxx);
			
			// This slider snaps to multiples of 5 and keeps the store in a different scale. The
			// start value goes through _x__x_xxxxxxx_x_xxxxxx__, and each snapped position goes
			// through ___xx_xx_____x___xx_xxxx.
			__x__x__xxx_xxxx__x_x .ValueChanged += (s, e) => {
				
				// Snap width in slider units. Changing it changes every position where the slider
				// can rest after a change.
				const int step = 5;

				// Math.Round without a mode rounds halves to even. 12 gives 2.4 and snaps to 10;
				// 12.5 gives 2.5 and also snaps to 10; 17.5 gives 3.5 and snaps to 20.
				var rounded = Math.Round (__x__x__xxx_xxxx__x_x .Value / step) * step;

				// Only a position off the 5-step grid passes this check, and storing and notifying
				// happen only inside it.
				if (__x__x__xxx_xxxx__x_x .Value != rounded) {
					// If this assignment raises ValueChanged again, the nested call finds Value
					// equal to rounded and skips the block above, so the snap cannot loop.
					__x__x__xxx_xxxx__x_x .Value = rounded;

					// Read back from the control after the snap, so the mapped value always comes
					// from a grid position.
					var scaledValue = ___xx_xx_____x___xx_xxxx (__x__x__xxx_xxxx__x_x .Value);
					
					// A snapped position that maps to the value already stored causes no write and
					// no notification.
					if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_xx__xx____x_x_xxx != scaledValue) {
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_xx__xx____x_x_xxx = scaledValue;
						
						// The notification comes only after the store holds the new value. The
						// null-conditional skips it when there is no target.
						_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__?.__x__x___x__x_xx();
					}
				}
				
			};

			///////////////////////////////////////////////
			if (_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__ != null)
				_ = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxxxx__x__x____xxxxxxx_;
			else
				_ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx_xx_x_x_x__xxx__xxx;
			
			// This slider only gets its start value here. No handler in this method writes it back
			// to the store.
			_x__x__x_xx___xx_x___x_ .Value = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_x_x_xxxx__________x;
			
			_xx_________xx_x_x_x_xxx ();

			///////////////////////////////////////////////
			__xxx_xx__xxx_x__xxx___ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx____xxx____x_x_xxx_x ? CheckBoxState.On : CheckBoxState.Off;

			// The dependent control starts enabled only when the stored flag is true. The handler
			// below repeats the same assignment after each toggle, so the two stay in step.
			_x___x__xx_____xxx______ .Sensitive = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx____xxx____x_x_xxx_x;

			__xxx_xx__xxx_x__xxx___ .Toggled += (s, e) => {
				
				// State == On maps On to true, and both Off and Mixed to false. Most checkbox
				// handlers here use this test; the two inverted boxes negate it.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx____xxx____x_x_xxx_x = __xxx_xx__xxx_x__xxx___ .State == CheckBoxState.On;
				
				// Read from the store right after the write, so the enabled state follows the
				// stored flag, not the box itself.
				_x___x__xx_____xxx______ .Sensitive = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx____xxx____x_x_xxx_x;
				
			};

			///////////////////////////////////////////////
			__x__x_xx_____xx__xxx_x ();

			///////////////////////////////////////////////
			__xx__x___xx_xxx_xxx__xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x ? CheckBoxState.On : CheckBoxState.Off;

			// A plain two-way binding. The box starts from the stored flag, each toggle overwrites
			// the flag, and nothing else is notified.
			__xx__x___xx_xxx_xxx__xx .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx__x_____xxx_x_xx_x = __xx__x___xx_xxx_xxx__xx .State == CheckBoxState.On;
				
			};

			///////////////////////////////////////////////
			___x__x___x_x_xx_xx__x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx_xx__x__x____xx_xx ? CheckBoxState.On : CheckBoxState.Off;

			// Same plain binding. Only the store changes, and no view or helper is called.
			___x__x___x_x_xx_xx__x_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx_xx__x__x____xx_xx = ___x__x___x_x_xx_xx__x_ .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			_x_x__x____xx_xx____xxx_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_x_____xx_x__x__ ? CheckBoxState.On : CheckBoxState.Off;

			// The boxes from here up to the macOS block all use the same plain binding.
			_x_x__x____xx_xx____xxx_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_x_____xx_x__x__ = _x_x__x____xx_xx____xxx_ .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			_x_xxx_x__x__x__x_xx_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_xxx_xx_xx_x_xx___xx ? CheckBoxState.On : CheckBoxState.Off;

			_x_xxx_x__x__x__x_xx_x .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_xxx_xx_xx_x_xx___xx = _x_xxx_x__x__x__x_xx_x .State == CheckBoxState.On;
				
			};

			///////////////////////////////////////////////
			_x__xx____x_x___x_____x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx__xx____x_xxx___xx_ ? CheckBoxState.On : CheckBoxState.Off;

			_x__xx____x_x___x_____x .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx__xx____x_xxx___xx_ = _x__xx____x_x___x_____x .State == CheckBoxState.On;
				
			};

			///////////////////////////////////////////////
			_xxx_xxx____x__xxxx_x___ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x___x_xx______xxx___x_x ? CheckBoxState.On : CheckBoxState.Off;

			_xxx_xxx____x__xxxx_x___ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x___x_xx______xxx___x_x = _xxx_xxx____x__xxxx_x___ .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			___x_xxxxx_x_x_xxx_xxx_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx__xx__x_x___xxx_x_ ? CheckBoxState.On : CheckBoxState.Off;

			___x_xxxxx_x_x_xxx_xxx_x .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx__xx__x_x___xxx_x_ = ___x_xxxxx_x_x_xxx_xxx_x .State == CheckBoxState.On;
				
			};
			
			// Wired only on macOS. On other systems this box keeps the state it was created with,
			// and toggling it never reaches the store.
			if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
				
				///////////////////////////////////////////////
				_xx_x_x__xxxx__x___xxx_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x____xxxx___x_xx_x_ ? CheckBoxState.On : CheckBoxState.Off;

				// Attached inside the platform check, so on other systems there is no handler to
				// fire.
				_xx_x_x__xxxx__x___xxx_ .Toggled += (s, e) => {
					
					__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x____xxxx___x_xx_x_ = _xx_x_x__xxxx__x___xxx_ .State == CheckBoxState.On;
					
				};
			}
			
			///////////////////////////////////////////////
			_____x___xxxx_xx_xxxx__ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xxxx_x_______ ? CheckBoxState.On : CheckBoxState.Off;

			// Toggling this box writes its flag, calls _x_xxx_xx__x_x_x___xxxx_ when
			// _x_xx_xxxxxxxxxxxx_x__xx exists, and then enables or disables the second box below
			// to match.
			_____x___xxxx_xx_xxxx__ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xxxx_x_______ = _____x___xxxx_xx_xxxx__ .State == CheckBoxState.On;
				
				// The call is skipped while _x_xx_xxxxxxxxxxxx_x__xx is null. The flag is stored
				// either way.
				if (_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx != null)
				{
					_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx.___xxxx_xxxxx__xx_xxx_x._x_xxx_xx__x_x_x___xxxx_ ();
				}

				// The second box can be changed only while this flag is on. When it becomes
				// disabled, its own stored value stays as it was.
				_xx_x__x___xx__xxx__ .Sensitive = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xxxx_x_______;
				
			};
			
			// This box depends on the one above. It takes its check state from its own flag, but
			// whether it is enabled comes from the other box's flag.
			_xx_x__x___xx__xxx__ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx__xx_xx_______x___x__ ? CheckBoxState.On : CheckBoxState.Off;

			_xx_x__x___xx__xxx__ .Sensitive = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xxxx_x_______;

			// Toggling it never touches the first box or its flag.
			_xx_x__x___xx__xxx__ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx__xx_xx_______x___x__ = _xx_x__x___xx__xxx__ .State == CheckBoxState.On;

				// Both boxes of the pair make the same call after storing, so a change to either
				// one goes through one path.
				if (_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx != null) {
					_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx.___xxxx_xxxxx__xx_xxx_x._x_xxx_xx__x_x_x___xxxx_ ();
				}
				
			};

			///////////////////////////////////////////////
			_x_x__x___x_xx___xx__ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx__xx_x_xx__xx_x__xx ? CheckBoxState.On : CheckBoxState.Off;

			// The four boxes from here to the one that sends a command are plain bindings.
			_x_x__x___x_xx___xx__ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx__xx_x_xx__xx_x__xx = _x_x__x___x_xx___xx__ .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			__x___xxxx_x____xx_xx_x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx__x_xxxxx_x__x_x___ ? CheckBoxState.On : CheckBoxState.Off;

			__x___xxxx_x____xx_xx_x_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx__x_xxxxx_x__x_x___ = __x___xxxx_x____xx_xx_x_ .State == CheckBoxState.On;
				
			};

			///////////////////////////////////////////////
			_xx_xx___x_xx_xx_x__xx_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______xxx_x_x_____xxx___ ? CheckBoxState.On : CheckBoxState.Off;

			_xx_xx___x_xx_xx_x__xx_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______xxx_x_x_____xxx___ = _xx_xx___x_xx_xx_x__xx_ .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			___xxxxxxxx__xxxx_xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_____x__xxxxxxxxx__ ? CheckBoxState.On : CheckBoxState.Off;

			___xxxxxxxx__xxxx_xx .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_____x__xxxxxxxxx__ = ___xxxxxxxx__xxxx_xx .State == CheckBoxState.On;
				
			};

			///////////////////////////////////////////////
			_x_xx_xxx___x___xxxxx_xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x___xx_xx__x_____x_____ ? CheckBoxState.On : CheckBoxState.Off;

			// This box starts from a stored flag, but its handler never writes that flag. Each
			// toggle instead sends a new ___xxxxx____x_____xxx__x built from
			// ___xx_xxxxxx_xx_xxx_x._____x_x____x_xxxxxx_xxx through the object returned for type
			// __x__xx__xx__xx__x__.
			_x_xx_xxx___x___xxxxx_xx .Toggled += (s, e) => {
				
				// The box's new state is not passed along, so the command is the same whether the
				// box was turned on or off.
				_xx_xxxx_x_xxxxxxx___x
					.__x__x__xxx_x________<_x_x_____x__________x_x_.__x__xx__xx__xx__x__>()
					.____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x._____x_x____x_xxxxxx_xxx));
				
			};
			
			///////////////////////////////////////////////
			__x_____x__xxxxxx__x__xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x__x_x__x_xxx_x_x____ ? CheckBoxState.On : CheckBoxState.Off;

			__x_____x__xxxxxx__x__xx .Toggled += (s, e) => {
				
				// Stored first, so the views called below see the new flag if they read it.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x__x_x__x_xxx_x_x____ = __x_____x__xxxxxx__x__xx .State == CheckBoxState.On;

				// Each view returned by __xx___xxx_xx_x__x__x_x gets one call with false per
				// toggle. With no views, only the store changes.
				foreach (var view in _x__x__x___x_x__xxxx_x.__xx___xxx_xx_x__x__x_x ())
					view._x_x___xxx___x_x___x__x_ (false);
				
			};
			
			// Windows only, like the macOS block above. On other systems this box is never loaded
			// from or written to the store.
			if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows) {
				
				///////////////////////////////////////////////
				_x_xx_xx_____x__x_xx__xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xxxxxx___xx_xx__xxx_x ? CheckBoxState.On : CheckBoxState.Off;

				_x_xx_xx_____x__x_xx__xx .Toggled += (s, e) => {
					
					__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xxxxxx___xx_xx__xxx_x = _x_xx_xx_____x__x_xx__xx .State == CheckBoxState.On;
					
				};
			}
			
			///////////////////////////////////////////////
			_x__xx_xx___xx_x_______x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_x_x__x__xx__xx_x_xxx ? CheckBoxState.On : CheckBoxState.Off;

			// The four boxes before the visibility toggle are plain bindings as well.
			_x__xx_xx___xx_x_______x .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_x_x__x__xx__xx_x_xxx = _x__xx_xx___xx_x_______x .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			_xxxx_x_x_x__xx__xxx__x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xxx__x__x_x_x___x_ ? CheckBoxState.On : CheckBoxState.Off;

			_xxxx_x_x_x__xx__xxx__x_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xxx__x__x_x_x___x_ = _xxxx_x_x_x__xx__xxx__x_ .State == CheckBoxState.On;
				
			};

			///////////////////////////////////////////////
			__xxxx___xx_x_x_xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x_xx_x___xx____xx_ ? CheckBoxState.On : CheckBoxState.Off;

			__xxxx___xx_x_x_xx .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x_xx_x___xx____xx_ = __xxxx___xx_x_x_xx .State == CheckBoxState.On;
				
			};

			///////////////////////////////////////////////
			_x___x_x____x_______x_x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______xxxxxxxx_xx__x_x__ ? CheckBoxState.On : CheckBoxState.Off;

			_x___x_x____x_______x_x_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______xxxxxxxx_xx__x_x__ = _x___x_x____x_______x_x_ .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			_xxx_x_xxx_xx_x_x_x_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_xxx_xx_xxx__x_x_x_x ? CheckBoxState.On : CheckBoxState.Off;

			///////////////////////////////////////////////
			__x__x__x________xx__x_ .Text = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x____xx__x_x_xxx_xxxx;
			
			// When the stored flag is off, the three widgets start fully transparent. Opacity
			// hides them but leaves them in the layout, so the window keeps its size when they
			// reappear.
			if (!__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_xxx_xx_xxx__x_x_x_x) {
				___xx____x_x___x____x__ .Opacity = 0;
				__x__x__x________xx__x_ .Opacity = 0;
				_x_x__xx_x_____xxx_xx_xx .Opacity = 0;
			}

			///////////////////////////////////////////////
			_xxx_x_xxx_xx_x_x_x_x .Toggled += (s, e) => {
				
				// Reads the new state once and uses it for the store and for all three opacities,
				// so they cannot disagree.
				var visible = _xxx_x_xxx_xx_x_x_x_x .State == CheckBoxState.On;
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_xxx_xx_xxx__x_x_x_x = visible;
				
				// 1 is fully opaque and 0 is fully transparent. The three widgets are always
				// switched together, here and at setup.
				___xx____x_x___x____x__ .Opacity = visible ? 1 : 0;
				__x__x__x________xx__x_ .Opacity = visible ? 1 : 0;
				_x_x__xx_x_____xxx_xx_xx .Opacity = visible ? 1 : 0;

				// Runs after the store and the opacities are updated, so the helper works from the
				// new visibility.
				__x__xx______x_x_x____xx ();
				
			};

			///////////////////////////////////////////////
			__x__x__x________xx__x_ .Changed += (s, e) => {
				
				// The text reaches the store only if __x_xxxx___x__xxxx_x___x accepts it. Rejected
				// text stays in the box, while the store keeps the last accepted value.
				if (WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x.__x_xxxx___x__xxxx_x___x (__x__x__x________xx__x_ .Text))
					__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x____xx__x_x_xxx_xxxx = __x__x__x________xx__x_ .Text;
				
				// Called on every change, accepted or not, so whatever it updates can react even
				// to text the store has refused.
				__x__xx______x_x_x____xx ();

			};

			// Called once at setup, after both handlers are attached, so the helper's effect
			// matches the stored state before any edit.
			__x__xx______x_x_x____xx ();

			///////////////////////////////////////////////
			_xxxx_x_xx_xxx_xx_xxxx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___x__x__x_x_xxxxxxxx ? CheckBoxState.On : CheckBoxState.Off;

			_xxxx_x_xx_xxx_xx_xxxx .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___x__x__x_x_xxxxxxxx = _xxxx_x_xx_xxx_xx_xxxx .State == CheckBoxState.On;

				// The handler further down that writes _xxxx_x__xxxxxx_x__x_x__ also calls
				// ___xx____xx___xxxx_xxx, so both flags lead to the same follow-up.
				___xx____xx___xxxx_xxx ();
				
			};

			///////////////////////////////////////////////
			_______xxx_xx_____x_____ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_____xxx_xxx__x__x_;
			// These two fields copy stored flags at setup. The combo below may change the store
			// later, but the fields keep the values read here.
			_x__xxxx__xx_xx_xx_x_xxx = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_____xx__xxxxx__xxx;

			// The combo has two entries when _xx_xx_xx_x_____xx_xxx returns false and three
			// otherwise, and each layout maps its indexes to the two flags differently.
			if (!__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx_xx_xx_x_____xx_xxx()) {
				
				// In two-entry mode, index 1 means _x__x_____xx__xxxxx__xxx is true and index 0
				// means false. ___x_____xxx_xxx__x__x_ is neither shown nor written in this mode.
				__xxxx___x_ .SelectedIndex = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_____xx__xxxxx__xxx ? 1 : 0;
				__xxxx___x_ .SelectionChanged += (s, e) => __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_____xx__xxxxx__xxx = __xxxx___x_ .SelectedIndex == 1;
			
			} else {

				// Three-entry mode gives ___x_____xxx_xxx__x__x_ priority. With both flags true,
				// the combo still opens on index 0.
				if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_____xxx_xxx__x__x_) {
					__xxxx___x_ .SelectedIndex = 0;
				} else {
					// With the first flag false, the second flag picks index 2 when true and index
					// 1 when false.
					__xxxx___x_ .SelectedIndex = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_____xx__xxxxx__xxx ? 2 : 1;
				}

				__xxxx___x_ .SelectionChanged += (s, e) => {
					
					// Index 0 sets only the first flag and leaves the second as it was. Index 1
					// stores false and false, and index 2 stores false and true.
					if (__xxxx___x_ .SelectedIndex == 0) {
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_____xxx_xxx__x__x_ = true;
					} else {
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_____xxx_xxx__x__x_ = false;
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_____xx__xxxxx__xxx = __xxxx___x_ .SelectedIndex == 2;
					}
					
				};
			}
		
			///////////////////////////////////////////////
			_xx_xx___x_x__x__x_xx__x = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x_x_xxx_xx__x_x__x__x;
			
			// _xx_xx___x_x__x__x_xx__x, set just above, keeps the start value. The toggle below
			// updates only the store.
			_xxxxxxx__x__x_x_xx_xx__ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x_x_xxx_xx__x_x__x__x ? CheckBoxState.On : CheckBoxState.Off;

			_xxxxxxx__x__x_x_xx_xx__ .Toggled += (sender, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x_x_xxx_xx__x_x__x__x = _xxxxxxx__x__x_x_xx_xx__ .State == CheckBoxState.On;
				
			};
		
			///////////////////////////////////////////////
			______xxxx___xxxx___x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xxxxxxxxxx__xxx___ ? CheckBoxState.On : CheckBoxState.Off;

			// Like several handlers below, this one writes the store first and then calls
			// _x_xx_xxx_xx_x_x__x_xxx_, so the helper runs with the new value already in place.
			______xxxx___xxxx___x_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xxxxxxxxxx__xxx___ = ______xxxx___xxxx___x_ .State == CheckBoxState.On;
				
				_x_xx_xxx_xx_x_x__x_xxx_ ();

			};

			///////////////////////////////////////////////
			____xxxx__xx__xx___x_x_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx_x__xxxxxx_x__x_x__ ? CheckBoxState.On : CheckBoxState.Off;

			// Writes the store and then calls ___xx____xx___xxxx_xxx, the same follow-up as the
			// earlier toggle.
			____xxxx__xx__xx___x_x_x .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx_x__xxxxxx_x__x_x__ = ____xxxx__xx__xx___x_x_x .State == CheckBoxState.On;

				___xx____xx___xxxx_xxx ();
			};

			///////////////////////////////////////////////
			_____x__xx_xx_xx_xx___xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__x_xx__xx_xx_x__x ? CheckBoxState.On : CheckBoxState.Off;

			// Plain binding with no follow-up call.
			_____x__xx_xx_xx_xx___xx .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__x_xx__xx_xx_x__x = _____x__xx_xx_xx_xx___xx .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			__xxxxxxx__x_x___xxx_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_____x_x_x______x_x_xx ? CheckBoxState.On : CheckBoxState.Off;

			// Another caller of _x_xx_xxx_xx_x_x__x_xxx_, so one toggle runs the helper once.
			__xxxxxxx__x_x___xxx_x .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_____x_x_x______x_x_xx = __xxxxxxx__x_x___xxx_x .State == CheckBoxState.On;
				
				_x_xx_xxx_xx_x_x__x_xxx_ ();

			};
			
			///////////////////////////////////////////////
			_x___xx_x___x__x_x_x_xx_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_____x_x___x_xx_xx__x ? CheckBoxState.On : CheckBoxState.Off;

			// Same store-then-helper order as the two boxes above.
			_x___xx_x___x__x_x_x_xx_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_____x_x___x_xx_xx__x = _x___xx_x___x__x_x_x_xx_ .State == CheckBoxState.On;
				
				_x_xx_xxx_xx_x_x__x_xxx_ ();

			};

			///////////////////////////////////////////////
			_x___xxx_xxxxx_xx_x_x_xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx_xxx___xx_x__xxx_x_ ? CheckBoxState.On : CheckBoxState.Off;

			// The loop gets its views from _xx__xxxx___x_________xx called with Guid.Empty, and
			// each view receives true after the flag is stored.
			_x___xxx_xxxxx_xx_x_x_xx .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx_xxx___xx_x__xxx_x_ = _x___xxx_xxxxx_xx_x_x_xx .State == CheckBoxState.On;
				
				foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
					view.___xxxx_xxxxx__xx_xxx_x._x_x_x____xx_x_x__x_xx_x (true);
				
			};

			///////////////////////////////////////////////
			
			_x_xxx_____x____xxx_.SelectedIndex = (int)__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx__xx_x_xx_xxx_x;
			// The combo index and the enum value are cast straight into each other, so item i must
			// stand for the member whose value is i. Index 2 stores the member valued 2, and a
			// stored member valued 2 opens the combo on its third item.
			_x_xxx_____x____xxx_.SelectionChanged += (s, e) => {

				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx__xx_x_xx_xxx_x = (WelreLio.__xx__x___x_xxxx____x_x.____xxxxx__xxxxxxx__xx_)_x_xxx_____x____xxx_.SelectedIndex;

				// After the store write, each view returned for Guid.Empty has
				// __xxxx______x__xx_x__ called on its ___xxxx_xxxxx__xx_xxx_x member.
				foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
					view.___xxxx_xxxxx__xx_xxx_x.__xxxx______x__xx_x__ ();
			};

			///////////////////////////////////////////////
			
			___xxx_xx_x____xx_xx_.SelectedIndex = (int)__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x____x_x__x_x___xxx__;
			// Same index-to-enum cast as above, for a different enum. No view is notified.
			___xxx_xx_x____xx_xx_.SelectionChanged += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x____x_x__x_x___xxx__ = (Ixlerio._xxxx__x_x_____xx_____x_)___xxx_xx_x____xx_xx_.SelectedIndex;
				
			};

			///////////////////////////////////////////////
			
			___xx_x___x__x_xx__xxxx_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_x_x_x_x___xx__xx ? CheckBoxState.On : CheckBoxState.Off;
			// This box never writes its flag. It sends a command only when its new state differs
			// from the stored flag, and a toggle that leaves them equal sends nothing.
			___xx_x___x__x_xx__xxxx_ .Toggled += (s, e) => {
				
				// Example: with the stored flag true, turning the box off differs, so the command
				// goes out. If the box is turned back on before the store changes, the two match
				// again and nothing is sent.
				if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_x_x_x_x___xx__xx != (___xx_x___x__x_xx__xxxx_ .State == CheckBoxState.On))
					_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_._xxx_x___xx__x_xxxx___>()
						.____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
				
			};

			///////////////////////////////////////////////
			
			___xx__x____xxxx__x___x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_xxxxxx_xx_xxxxx_xx ? CheckBoxState.On : CheckBoxState.Off;
			// Writes the store and then calls the shared helper _x_xx_xxx_xx_x_x__x_xxx_.
			___xx__x____xxxx__x___x_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_xxxxxx_xx_xxxxx_xx = ___xx__x____xxxx__x___x_ .State == CheckBoxState.On;
				
				_x_xx_xxx_xx_x_x__x_xxx_ ();
				
			};

			///////////////////////////////////////////////

			if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows) {

				// Inverted binding: the box shows On when the stored flag is false. A stored false
				// starts the box checked, and unchecking it stores true.
				__x_xxxx_xx_xx_xx_xxx_x .State = !__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x___x__x____x____x___xx ? CheckBoxState.On : CheckBoxState.Off;
				
				// Attached only on Windows, like the start state above.
				__x_xxxx_xx_xx_xx_xxx_x .Toggled += (s, e) => {
					
					__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x___x__x____x____x___xx = !(__x_xxxx_xx_xx_xx_xxx_x .State == CheckBoxState.On);
					
					_x_xx_xxx_xx_x_x__x_xxx_ ();

				};
			}
			
			///////////////////////////////////////////////
			
			_xxx_____xxx__x___xx___x .SelectedIndex = (int)__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xx_x__xxx_____x_;
			// Same direct index cast, here to ClientLayout, so the combo items must follow that
			// enum's order.
			_xxx_____xxx__x___xx___x .SelectionChanged += (s, e) => __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xx_x__xxx_____x_ = (WelreLio.__xx__x___x_xxxx____x_x.ClientLayout)_xxx_____xxx__x___xx___x .SelectedIndex;

			///////////////////////////////////////////////
			
			__xxxxx____xxxxx__x_x___ .SelectedIndex = (int)__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_xxxxx_x______xxxxx_;
			// This combo and the next cast to the same enum type. Each writes its own property and
			// then calls _x_xx_xxx_xx_x_x__x_xxx_.
			__xxxxx____xxxxx__x_x___ .SelectionChanged += (s, e) => {

				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_xxxxx_x______xxxxx_ = (WelreLio.__xx__x___x_xxxx____x_x._xx_x__xx_____xx_x___x_)__xxxxx____xxxxx__x_x___ .SelectedIndex;

				_x_xx_xxx_xx_x_x__x_xxx_ ();

			};

			///////////////////////////////////////////////
			
			_xx__x_x__x__x__xx_xxx_ .SelectedIndex = (int)__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_x_x_x____xxx_xxx_x;
			_xx__x_x__x__x__xx_xxx_ .SelectionChanged += (s, e) => {

				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_x_x_x____xxx_xxx_x = (WelreLio.__xx__x___x_xxxx____x_x._xx_x__xx_____xx_x___x_)_xx__x_x__x__x__xx_xxx_ .SelectedIndex;

				_x_xx_xxx_xx_x_x__x_xxx_ ();

			};

			///////////////////////////////////////////////
			{
				// The braces keep size local to this block. The switch maps the stored size to one
				// of three item fields.
				WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx size = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x___x_x__xx_xxxxxxxxx;

				// A stored value outside the three cases selects nothing here and leaves the combo
				// as it was built.
				switch (size) {
					case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.Small01:
						___xxx__xx_x__x_x___xxx_ .SelectedItem = __x____x_xxx__xxx_xx__;
						break;

					case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.Medium02:
						___xxx__xx_x__x_x___xxx_ .SelectedItem = ____x___x_xx_x___x__x_x;
						break;

					case WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.Large03:
						___xxx__xx_x__x_x___xxx_ .SelectedItem = _xx_xx_x_x_xx_x___xx___x;
						break;

				}
				
				// Compares the selected item with the same three item fields. An item that matches
				// none of them leaves the store unchanged.
				___xxx__xx_x__x_x___xxx_ .SelectionChanged += (s, e) => {

					// Large03 is tested first, then Medium02, then Small01. The order would matter
					// only if two item fields were equal.
					if (((object)___xxx__xx_x__x_x___xxx_ .SelectedItem).Equals (_xx_xx_x_x_xx_x___xx___x))
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x___x_x__xx_xxxxxxxxx = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.Large03;
					else if (((object)___xxx__xx_x__x_x___xxx_ .SelectedItem).Equals (____x___x_xx_x___x__x_x))
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x___x_x__xx_xxxxxxxxx = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.Medium02;
					else if (((object)___xxx__xx_x__x_x___xxx_ .SelectedItem).Equals (__x____x_xxx__xxx_xx__))
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x___x_x__xx_xxxxxxxxx = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.Small01;
					
				};
			}
			///////////////////////////////////////////////

			_x_x___xx_xx___x_x__x_xx .SelectedItem = (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx_x_____xxxxxx__x_ ? __xxx___x__x_xxxxx_xx : __xxx__x_xx___xx_____xx);

			// Two items map to one flag: only __xxx___x__x_xxxxx_xx stores true, and any other
			// selection stores false. The start item is chosen from the flag the same way.
			_x_x___xx_xx___x_x__x_xx .SelectionChanged += (s, e) => __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx_x_____xxxxxx__x_ = ((object)_x_x___xx_xx___x_x__x_xx .SelectedItem).Equals (__xxx___x__x_xxxxx_xx);

			
			///////////////////////////////////////////////
				
			{
				// The three labels are fetched once at setup and captured by the handler below,
				// which tells the choices apart by comparing text with them.
				var plainLabel = 
					WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
						__xx_x_xxxx___x__xxxx_x_("¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y0àúöè", "Ä\u0018SÈ¸\u0087L$¬"), 0, false);
				
				var extendedLabel = 
					WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
						__xx_x_xxxx___x__xxxx_x_("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/Ica|]X", "\u001B.\u001F\u001A|}Ý"), 0, false);
				
				var fullLabel =
					WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
						__xx_x_xxxx___x__xxxx_x_("", ""), 0, false);

				// Two flags drive three choices, and the first flag is checked first: (false,
				// anything) shows plainLabel, (true, false) shows extendedLabel, and (true, true)
				// shows fullLabel. A stored (false, true) therefore shows plainLabel, and choosing
				// that item again stores (false, false).
				if (!__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx_xx_xx_x__x_xxxxxx_)
					___xxx_x____x___xx__xxxx .SelectedItem = plainLabel;
				else if (! __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x___x_xxx_x___xx_xxx)				
					___xxx_x____x___xx__xxxx .SelectedItem = extendedLabel;
				else
					___xxx_x____x___xx__xxxx .SelectedItem = fullLabel;
				
				___xxx_x____x___xx__xxxx .SelectionChanged += (s, e) => {

					// The choice is matched by its text using string equality, so the items must
					// render exactly as the labels fetched above.
					var selected = ((object)___xxx_x____x___xx__xxxx .SelectedItem).ToString ();
					
					// A text that matches no label leaves both flags unchanged.
					if (selected == extendedLabel) {
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx_xx_xx_x__x_xxxxxx_ = true;
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x___x_xxx_x___xx_xxx = false;
					} else if (selected == fullLabel) {
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx_xx_xx_x__x_xxxxxx_ = true;
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x___x_xxx_x___xx_xxx = true;
					} else if (selected == plainLabel) {
						// Choosing plainLabel clears both flags, so this handler never leaves the
						// second flag true while the first is false.
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx_xx_xx_x__x_xxxxxx_ = false;
						__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x___x_xxx_x___xx_xxx = false;
					}
					
				};
			}
			///////////////////////////////////////////////

			if (!_x___xx______xxx_x_x_x.Items.Contains (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx_xx___x_x__x_xx_x_))
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx_xx___x_x__x_xx_x_ = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx____x___xxxx__x_x_.master.ToString ();

			// The two lines above replace a stored value that the combo does not list with the
			// text of ___xx____x___xxxx__x_x_.master, and write that replacement into the store
			// before it is selected here.
			_x___xx______xxx_x_x_x .SelectedItem = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx_xx___x_x__x_xx_x_;

			// Stores the item's ToString text, the same string form that the Contains check at
			// setup compares against Items.
			_x___xx______xxx_x_x_x .SelectionChanged += (s, e) => __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx_xx___x_x__x_xx_x_ = ((object)_x___xx______xxx_x_x_x .SelectedItem).ToString ();

			///////////////////////////////////////////////

			if (_xxxx__x_xx___xxx__xx != null) {

				// This checkbox field can be null. In that case the block is skipped, and the
				// stored flag is neither read nor written here.
				_xxxx__x_xx___xxx__xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx__x_xxx_x_xxxx_xx_x_ ? CheckBoxState.On : CheckBoxState.Off;

				_xxxx__x_xx___xxx__xx .Toggled += (s, e) => 
					__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx__x_xxx_x_xxxx_xx_x_ = _xxxx__x_xx___xxx__xx .State == CheckBoxState.On;
			}
			///////////////////////////////////////////////

			_xx_xx_____x_xxx__xxxx = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__xxx____x____;

			// The field set just above and this box start from the same stored flag. The handler
			// below updates the store but not that field.
			____x_x___x_x_______x__ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__xxx____x____ ? CheckBoxState.On : CheckBoxState.Off;
			
			____x_x___x_x_______x__ .Toggled += (s, e) => {
	
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__xxx____x____ = ____x_x___x_x_______x__ .State == CheckBoxState.On;
				
				// Receives the value just stored, not the checkbox state, so the two cannot
				// differ.
				__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.____xx_x_x_x_x___xxx_x_(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__xxx____x____);

			};

			///////////////////////////////////////////////
			__xx_x__xx__x__x__x_x__ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xxxxxxx_x_____xx;
			
			_x__x_xx__x_xxx_x__xx_xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xxxxxxx_x_____xx ? CheckBoxState.On : CheckBoxState.Off;
			
			// Plain binding. The field copied just above keeps the start value.
			_x__x_xx__x_xxx_x__xx_xx .Toggled += (s, e) => {
	
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xxxxxxx_x_____xx = _x__x_xx__x_xxx_x__xx_xx .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			_xx_x_x_xxxxx_xx_xx_xxx_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx__xxxxx_x____xx___x ? CheckBoxState.On : CheckBoxState.Off;

			// Two follow-ups run in this order after the store write: _x__xx_x____xx___xxxxxxx
			// first, then the shared helper _x_xx_xxx_xx_x_x__x_xxx_.
			_xx_x_x_xxxxx_xx_xx_xxx_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx__xxxxx_x____xx___x = _xx_x_x_xxxxx_xx_xx_xxx_ .State == CheckBoxState.On;
				
				_x__xx_x____xx___xxxxxxx ();
				_x_xx_xxx_xx_x_x__x_xxx_ ();
				
			};

			///////////////////////////////////////////////
			_x__xx___x_xx___x_x_x_xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___x__xx_x___xxxx_xx ? CheckBoxState.On : CheckBoxState.Off;

			// Store, then the shared helper, as in the handlers above.
			_x__xx___x_xx___x_x_x_xx .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___x__xx_x___xxxx_xx = _x__xx___x_xx___x_x_x_xx .State == CheckBoxState.On;
				
				_x_xx_xxx_xx_x_x__x_xxx_ ();

			};
			
			___x_xxxxxxx___x_xx_xx_ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxxx_xx__xxx___x___x;

			// The combo position is the stored value's index in the list, so the combo items must
			// be in the list's order. A value not in the list makes IndexOf return -1.
			______xx___xx_x_x__x_xx_.SelectedIndex = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.____xxx_xxx_x________x_x.IndexOf(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxxx_xx__xxx___x___x);

			// The reverse lookup indexes the same list with the chosen position.
			______xx___xx_x_x__x_xx_ .SelectionChanged += (s, e) => __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxxx_xx__xxx___x___x = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.____xxx_xxx_x________x_x[______xx___xx_x_x__x_xx_ .SelectedIndex];

			____x_x_x_____xx_x___x = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xxxx_x__xxxx_x_xx__;
			
			// Same list-index binding as above, with the list held in Ixlerio.
			______x_x_x_x_xx_xxxxx_x .SelectedIndex = Ixlerio.___xxxxxx__x_x__xx__xx._xxx_x__x_x____xxxxx_x_x.IndexOf(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xxxx_x__xxxx_x_xx__);
			
			______x_x_x_x_xx_xxxxx_x .SelectionChanged += (s, e) => __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xxxx_x__xxxx_x_xx__ = Ixlerio.___xxxxxx__x_x__xx__xx._xxx_x__x_x____xxxxx_x_x[______x_x_x_x_xx_xxxxx_x .SelectedIndex];

			////////////////////////////////////

			_x_xx_xx__xxxx_x___x____ .Text = __x____x__x_xx_xxxx_xxx.________xxxxxx__xx__x__();

			// The folder dialog opens only when the question shown by __xxxx_x___x__x___xx_xxx
			// returns the text compared against it. Any other answer ends the click without
			// changes.
			_xx__xxx_xx__x__x_xx_xx_ .Clicked += (s, e) => {
				
				if (__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(
						WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("", ""), 0, false),
						WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("\u0087£°´°\u0081Ã¤\u0089fltjzHNQHl\n860\u0002\t \u000EîúîñøèÄÑØ´®¡»\u008B\u0082\u0098\u009F\u0091n`", "Ä6 ¨"), 1, false),
						new string[] {
							WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("{53::2M)\u0010\u0016\u001Cãá", "ô÷\u001E.þ\u0087"), 0, false),
							WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("", ""), 0, false)
						}) ==
					WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("-\u0003\tðäü·ïì", "<û[Ûqc¢"), 0, false))
				{
					// The dialog title comes from the same text lookup as the question above.
					var dialog = new SelectFolderDialog (WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("¹ÆÎÓÖ¹¶·ąŃŴŻŘźŨĲáŭȰŮٙݼݚݮܤ۳۔۷۸۹էխԯӲӒҡџʊȨ", "ˢ¡Ȯ"), 0, false));

					// Run returns false when no folder was chosen, and the handler then stops
					// without touching anything.
					if (! dialog.Run (_x__x__x___x_x__xxxx_x.MainWindow))
						return;
					
					// Hands the chosen folder and false to __xx__xxx___x___xx___xx.
					__x____x__x_xx_xxxx_xxx.__xx__xxx___x___xx___xx (dialog .Folder, false);
				}
				
			};

			// This field copies the stored path at setup. The handlers below change the store and
			// the label, but not this field.
			__xx_x__x_x___xx__xx_xxx = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___xxxx_x_x_xx_x_x__;
			
			_xx_xxx____xxx___xxx_ .Text = __x____x__x_xx_xxxx_xxx.____xx_xxx_x_____xx_x_x_._x_xxx___x_xxxx_x______x;

			// Picks a folder, appends a fixed file name with Path.Combine, and both shows and
			// stores the resulting path.
			_xxxx__xxx____xx_x___x_x .Clicked += (s, e) => {
				
				var dialog = new SelectFolderDialog (WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("\u0087£°´°\u0081Ã¤\u0089fltjzHNQHl\u001A5;;\u0006\u00181\u0008àááåÛËÇÖÜ²\u0083§´°\u008C\u008D¥\u0091tkk", "ôëÆ\u001CNº¯*[;\u008Fc¸Ö"), 0, false));
				
				// Cancelling leaves the label and the stored path as they were.
				if (!dialog.Run (_x__x__x___x_x__xxxx_x.MainWindow))
					return;

                // Path.Combine adds a separator only when the folder does not already end with
                // one, so both forms give the same path.
                var filePath = Path.Combine (dialog .Folder, __xx_x_xxxx___x__xxxx_x_("MNZD_S#", "ÌQ\u009F\\c"));
				_xx_xxx____xxx___xxx_.Text = filePath;
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___xxxx_x_x_xx_x_x__ = filePath;
			};
			
			// The box is On exactly when no path is stored, so checking it clears the path.
			__xxx_x_x__x_xxxx_x__xx_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___xxxx_x_x_xx_x_x__ == null ? CheckBoxState.On : CheckBoxState.Off;

			// Called once before the handler is attached, so the controls it updates match the
			// start state. The handler calls it again after each toggle.
			__xxx_x__x__xxxx__x_xx__ ();
				
			__xxx_x_x__x_xxxx_x__xx_ .Toggled += (s, e) => {
				
				// Checking the box while a path is stored clears the path. Unchecking asks a
				// question first, and the && shows that question only for Off. Only the matching
				// answer flips the box back to On; with any other answer the box stays Off and the
				// stored path is left as it is.
				if (__xxx_x_x__x_xxxx_x__xx_ .State == CheckBoxState.On && __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___xxxx_x_x_xx_x_x__ != null)
					__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___xxxx_x_x_xx_x_x__ = null;
				else if (__xxx_x_x__x_xxxx_x__xx_ .State == CheckBoxState.Off &&
					__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx (
						WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("", "O2§\u0083´"), 0, false),
						WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("\"\u0004\u0015\u0017íî¾ÇìÀÊÖÈ¤¦¬³®Ê¨\u009A\u0098oojArV@[W'\u0003''9\0\u001E\u001E\n\u0006ÑìæõËÇ×", ""), 1, false),
						new string[] {
							WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("ÛÕÓÚÚÒí\u0089°¶¼\u0083\u0081", "\nÌ<\u0086\u0097òÉªB\u0086tKa"), 0, false),
							WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("oAO6&>y\u0011.", "ù\u00ADö\u008E\"\u0084¦#¬Ø'Ë"), 0, false)
						}) ==
					WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("ª\u009A\u0082\u0089jb=Y@FLSQ", ""), 0, false))
					__xxx_x_x__x_xxxx_x__xx_ .State = CheckBoxState.On;
				
				// Runs after every toggle, including a nested one if reverting State raises
				// Toggled again, so the updated controls match the final state.
				__xxx_x__x__xxxx__x_xx__ ();
				
			};

			///////////////////////////////////////////////
			_x___xxxx__xxx___x______ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._____xxx_____xx___x ? CheckBoxState.On : CheckBoxState.Off;

			// This handler and the next store a flag, run __x_xx_x__x__xx________x, and then call
			// ______xxx_x_x___xxx_xx__ on ________x__xx_x_xx__xx_, in that order.
			_x___xxxx__xxx___x______ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._____xxx_____xx___x = _x___xxxx__xxx___x______ .State == CheckBoxState.On;
				
				__x_xx_x__x__xx________x ();
				__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.______xxx_x_x___xxx_xx__ ();

			};
			
			///////////////////////////////////////////////
			_xx__xxxxx__xx___xxx_x__ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xxx_x_xx_x__xx_xx_x ? CheckBoxState.On : CheckBoxState.Off;

			_xx__xxxxx__xx___xxx_x__ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xxx_x_xx_x__xx_xx_x = _xx__xxxxx__xx___xxx_x__ .State == CheckBoxState.On;
				
				// Same two follow-ups in the same order as the handler above.
				__x_xx_x__x__xx________x ();
				__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.______xxx_x_x___xxx_xx__ ();
				
			};

			///////////////////////////////////////////////
			_x_____x_x__x___x___ .Text = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xxx_xx_x_xx__xx;
			// The text fields below store on every Changed event. Each edit is written and
			// followed by the same call, once per change rather than once per finished entry.
			_x_____x_x__x___x___ .Changed += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xxx_xx_x_xx__xx = _x_____x_x__x___x___ .Text;
				
				__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.______xxx_x_x___xxx_xx__ ();

			};
			
			///////////////////////////////////////////////
			_xx___xxx___xx__x_xx_xx_ .Text = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_xxxxxxx_x____x__x_xx;
			_xx___xxx___xx__x_xx_xx_ .Changed += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_xxxxxxx_x____x__x_xx = _xx___xxx___xx__x_xx_xx_ .Text;
				
				__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.______xxx_x_x___xxx_xx__ ();

			};
			
			///////////////////////////////////////////////
			_xxxx_____xx__xxx_xxxx_x .Text = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_x_xxxx__xx_xx_x_x_;
			_xxxx_____xx__xxx_xxxx_x .Changed += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_x_xxxx__xx_xx_x_x_ = _xxxx_____xx__xxx_xxxx_x .Text;
				
				__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.______xxx_x_x___xxx_xx__ ();

			};

			///////////////////////////////////////////////
			
			_xxx_x__xxx__xxxx_xxxxxx .Password = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx___xxx__xxxx__xx;
			// The password box follows the same pattern and stores its Password text on each
			// change.
			_xxx_x__xxx__xxxx_xxxxxx .Changed += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx___xxx__xxxx__xx = _xxx_x__xxx__xxxx_xxxxxx .Password;

				__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.______xxx_x_x___xxx_xx__ ();

			};

			///////////////////////////////////////////////
			__x_xx_x__x__xx________x ();

			///////////////////////////////////////////////
			_xx_____x__x_x_xxx__x_x .SelectedItem = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x_xxxxxxxx__x__x_x_xx.ToString (__xx_x_xxxx___x__xxxx_x_("8!&", ""));

			// The start item is the stored float formatted with the given format string, and the
			// handler parses the item text back. Both steps use the current culture, so the round
			// trip matches as long as the culture stays the same.
			_xx_____x__x_x_xxx__x_x .SelectionChanged += (s, e) => {
				
				float parsed;
				
				// TryParse leaves the store and the views untouched when the text is not a number.
				if (float.TryParse (((object)_xx_____x__x_x_xxx__x_x .SelectedItem).ToString (), out parsed)) {
					
					__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x_xxxxxxxx__x__x_x_xx = parsed;
					
					// The parsed value is written straight into a property on each view returned
					// for Guid.Empty, not passed through a method call.
					foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
						view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._xx_xx_x_x____x_x___x_x = parsed;
				}
				
			};

			///////////////////////////////////////////////
			
			_x_xx___x__xxx_xxx__xx__ .SelectedItem = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxxxx_x_x___xx_xxxx__x;
			
			_x_xx___x__xxx_xxx__xx__ .SelectionChanged += (s, e) => {

				// Unboxing with (float)(object) needs the item to be a boxed float exactly. A
				// boxed double or int throws InvalidCastException.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxxxx_x_x___xx_xxxx__x = (float)(object)_x_xx___x__xxx_xxx__xx__ .SelectedItem;

				// The views are told to update after the store write, through the same member that
				// the float combo above writes.
				foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
					view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._____x_xxx_x_x____xx___x ();
			};

			///////////////////////////////////////////////
			
			_xxxx___x_x_xx_x_x_xxx_x .SelectedItem = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xx__xx_xxx____xxxx;
				
			_xxxx___x_x_xx_x_x_xxx_x .SelectionChanged += (s, e) => {

				// Same exact-type unboxing, here to int.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xx__xx_xxx____xxxx = (int)(object)_xxxx___x_x_xx_x_x_xxx_x .SelectedItem;

				foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
					view.___xxxx_xxxxx__xx_xxx_x._x_x__x_xx_xx____x___xx_ ();
				
			};

			///////////////////////////////////////////////
			
			__xxxx_x_xxx_xx__xxx__xx .SelectedItem = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x___x__xx_xxxx_x_x_xx;
			
			__xxxx_x_xxx_xx__xxx__xx .SelectionChanged += (s, e) => {

				// The items must be boxed ClientTheme values. After the store write,
				// _x__xx_x____xx___xxxxxxx runs.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x___x__xx_xxxx_x_x_xx = (WelreLio.__xx__x___x_xxxx____x_x.ClientTheme)(object)__xxxx_x_xxx_xx__xxx__xx .SelectedItem;

				_x__xx_x____xx___xxxxxxx ();

			};

			///////////////////////////////////////////////
			
			_x_xx__x__x_xxxxxxxx___x .SelectedItem = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx__xx___xx_xx_x_xxx;
				
			_x_xx__x__x_xxxxxxxx___x .SelectionChanged += (s, e) => {

				// Each view returned for Guid.Empty is called directly after the store write, not
				// through its ___xxxx_xxxxx__xx_xxx_x member as in the loops above.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx__xx___xx_xx_x_xxx = (Ixlerio._xxx_xxxxxx_xx_xx____x_)(object)_x_xx__x__x_xxxxxxxx___x .SelectedItem;

				foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
					view.____xx__xx___x__x_xxx__ ();
			};

			///////////////////////////////////////////////
			
			__x_xxx_xxx_______xxxx__ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx_xx_xxxxxx___xxxx__ ? CheckBoxState.On : CheckBoxState.Off;

			// A plain store write with no follow-up.
			__x_xxx_xxx_______xxxx__ .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx_xx_xxxxxx___xxxx__ = __x_xxx_xxx_______xxxx__ .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			_xx_xxx_____x_xx___x__x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_xxxx_____x_x__xx ? CheckBoxState.On : CheckBoxState.Off;

			_xx_xxx_____x_xx___x__x_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_xxxx_____x_x__xx = _xx_xxx_____x_xx___x__x_ .State == CheckBoxState.On;

				// Same per-view call as after the float combo above, so both changes reach the
				// views through _____x_xxx_x_x____xx___x.
				foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
					view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._____x_xxx_x_x____xx___x();
				
			};
	
			///////////////////////////////////////////////
			
			_xx_x_xx_x_xx___xx_x_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxxxxxx__x____x_x_xxx_ ? CheckBoxState.On : CheckBoxState.Off;

			// The four boxes from here are plain bindings.
			_xx_x_xx_x_xx___xx_x_x .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxxxxxx__x____x_x_xxx_ = _xx_x_xx_x_xx___xx_x_x .State == CheckBoxState.On;
				
			};

			///////////////////////////////////////////////
			
			_xx__x_xxx_xx______x_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______x__x___x_______x__ ? CheckBoxState.On : CheckBoxState.Off;

			_xx__x_xxx_xx______x_x .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.______x__x___x_______x__ = _xx__x_xxx_xx______x_x .State == CheckBoxState.On;
				
			};
			
			///////////////////////////////////////////////
			
			_x__xxxxxxx_xx_x_xxxx___ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx_xxxx___x_xx__x_x_ ? CheckBoxState.On : CheckBoxState.Off;

			_x__xxxxxxx_xx_x_xxxx___ .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx_xxxx___x_xx__x_x_ = _x__xxxxxxx_xx_x_xxxx___ .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			_xxx_x__x___xx__x____ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___xx_x_xxxx_x_x_xx__ ? CheckBoxState.On : CheckBoxState.Off;

			_xxx_x__x___xx__x____ .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___xx_x_xxxx_x_x_xx__ = _xxx_x__x___xx__x____ .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			__xx_x__xxx__xx___x_x_x_ ();
	
			///////////////////////////////////////////////
			_x__xx___x__xxx___xxx___ .Toggled += (s, e) => {
				
				// Changes count only while the box is enabled. A toggle while it is disabled, such
				// as a State change made by code, leaves the store and the helper alone.
				if (_x__xx___x__xxx___xxx___ .Sensitive) {
					__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxxxxxx______x_xxx__x = _x__xx___x__xxx___xxx___ .State == CheckBoxState.On;
					
					// __xx_x__xxx__xx___x_x_x_ runs after the write. It also ran once at setup
					// above, and the next handler calls it too.
					__xx_x__xxx__xx___x_x_x_ ();
				}
			};
			
			///////////////////////////////////////////////
			___x_xxx____xx_xx_x__xx_ .Toggled += (s, e) => {
				
				// Inverted like the Windows box: checking stores false. This method sets no start
				// State for this box before attaching the handler.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__x_x___xx_x_x_xx__ = !(___x_xxx____xx_xx_x__xx_ .State == CheckBoxState.On);
				
				__xx_x__xxx__xx___x_x_x_ ();
			};
			
			///////////////////////////////////////////////
			_x_x____xxx___xx__xxx__x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_xx_xxx__xx___x___ ? CheckBoxState.On : CheckBoxState.Off;

			_x_x____xxx___xx__xxx__x .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_xx_xxx__xx___x___ = _x_x____xxx___xx__xxx__x .State == CheckBoxState.On;

				_x__xx_x____xx___xxxxxxx ();

				// The dependent box below is enabled only while this flag is on, and its enabled
				// state is set again after each toggle.
				_x__x_x__xx_xxxxx__xxxx .Sensitive = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_xx_xxx__xx___x___;

			};

			///////////////////////////////////////////////
			_x__x_x__xx_xxxxx__xxxx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx_x__x___x___xx_xxx ? CheckBoxState.On : CheckBoxState.Off;
			
			// Its starting enabled state comes from the other box's flag, the same assignment that
			// the other box's handler repeats.
			_x__x_x__xx_xxxxx__xxxx .Sensitive = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____xx_xx_xxx__xx___x___;

			_x__x_x__xx_xxxxx__xxxx .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_xx_x__x___x___xx_xxx = _x__x_x__xx_xxxxx__xxxx .State == CheckBoxState.On;
				
				// Store, then _x__xx_x____xx___xxxxxxx, as in the handler above.
				_x__xx_x____xx___xxxxxxx ();

			};

			///////////////////////////////////////////////
			__xx_xxx_x_xx____x___xxx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx__x_x__xx_xxxx_xx ? CheckBoxState.On : CheckBoxState.Off;

			__xx_xxx_x_xx____x___xxx .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___xxx__x_x__xx_xxxx_xx = __xx_xxx_x_xx____x___xxx .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			_x___xxxxx_x__x_xxxxx_x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxxxx_x___x___xxx__x ? CheckBoxState.On : CheckBoxState.Off;

			_x___xxxxx_x__x_xxxxx_x_ .Toggled += (s, e) => {
				// Stored, then _____x_xxx_x_x____xx___x is called on each view, as several other
				// toggles do.
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxxxx_x___x___xxx__x = _x___xxxxx_x__x_xxxxx_x_ .State == CheckBoxState.On;
				
				foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
					view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._____x_xxx_x_x____xx___x ();
				
			};
			///////////////////////////////////////////////
			
			__xxx____x___x__xx_xxxx_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._____x_x_____xxxxxx__xx_ ? CheckBoxState.On : CheckBoxState.Off;

			__xxx____x___x__xx_xxxx_ .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._____x_x_____xxxxxx__xx_ = __xxx____x___x__xx_xxxx_ .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			_____x___x_x_xxx_xxx_x__ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx_x__x__xxxx____xxx_x ? CheckBoxState.On : CheckBoxState.Off;

			_____x___x_x_xxx_xxx_x__ .Toggled += (s, e) => {
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx_x__x__xxxx____xxx_x = _____x___x_x_xxx_xxx_x__ .State == CheckBoxState.On;
				
				// Like the theme combo, this toggle calls _x__xx_x____xx___xxxxxxx after the store
				// write.
				_x__xx_x____xx___xxxxxxx ();
				
			};
			
			///////////////////////////////////////////////
			
			__xxx_xx___xx__x_x_xxx .SelectedItem = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x__x__xx__xxx___x__x_ ? __xx_xxxxxx_x_xxxx__xx__ : ___x__xxxx__x__xx__x;

			// Two items, one flag: only __xx_xxxxxx_x_xxxx__xx__ stores true. The start item and
			// the stored value map one to one.
			__xxx_xx___xx__x_x_xxx .SelectionChanged += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x__x__xx__xxx___x__x_ = ((object)__xxx_xx___xx__x_x_xxx .SelectedItem).Equals (__xx_xxxxxx_x_xxxx__xx__);
			
			///////////////////////////////////////////////
			
			__xxxx___x_xx_xxxxxxx_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._____x__xx_____xxx__x__ ? CheckBoxState.On : CheckBoxState.Off;
			
			__xxxx___x_xx_xxxxxxx_x .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._____x__xx_____xxx__x__ = __xxxx___x_xx_xxxxxxx_x .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			___x_______xxx__x_xx_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_x____x___x______xxx ? CheckBoxState.On : CheckBoxState.Off;

			___x_______xxx__x_xx_x .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_x____x___x______xxx = ___x_______xxx__x_xx_x .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			__x___xxx__xx__xxx____xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx_____x_x_xxx_xx_x ? CheckBoxState.On : CheckBoxState.Off;

			__x___xxx__xx__xxx____xx .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx_____x_x_xxx_xx_x = __x___xxx__xx__xxx____xx .State == CheckBoxState.On;

				// Each view gets _x_x_x____xx_x_x__x_xx_x(true), the same call used by an earlier
				// toggle, after this flag is stored.
				foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
					view.___xxxx_xxxxx__xx_xxx_x._x_x_x____xx_x_x__x_xx_x (true);
				
			};

			///////////////////////////////////////////////
			
			_________x_x_xxx_xxx_xxx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx___x__xxx_x___xxxx_ ? CheckBoxState.On : CheckBoxState.Off;

			_________x_x_xxx_xxx_xxx .Toggled += (s, e) => {

				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx___x__xxx_x___xxxx_ = _________x_x_xxx_xxx_xxx .State == CheckBoxState.On;

				// The per-view update runs once for each toggle, after the store write.
				foreach (var view in _x__x__x___x_x__xxxx_x._xx__xxxx___x_________xx (Guid.Empty))
					view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._____x_xxx_x_x____xx___x ();
				
			};

			///////////////////////////////////////////////
			
			__x__x___x_______x_x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___x_x_xxxx_xx__x_xxx ? CheckBoxState.On : CheckBoxState.Off;

			// This box and the next two each store their flag and then call
			// _x__xx_x____xx___xxxxxxx.
			__x__x___x_______x_x_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___x_x_xxxx_xx__x_xxx = __x__x___x_______x_x_ .State == CheckBoxState.On;
				
				_x__xx_x____xx___xxxxxxx ();
				
			};
			
			///////////////////////////////////////////////
			
			______xx_xx_x_x___xxxx_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxxx__x_x_x______x__x ? CheckBoxState.On : CheckBoxState.Off;

			______xx_xx_x_x___xxxx_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxxx__x_x_x______x__x = ______xx_xx_x_x___xxxx_ .State == CheckBoxState.On;
				
				_x__xx_x____xx___xxxxxxx ();
			};
			
			///////////////////////////////////////////////
			
			__xx__xx__x_x__xx_x__x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._____xx_x__x__x_x_xxxxx_ ? CheckBoxState.On : CheckBoxState.Off;

			__xx__xx__x_x__xx_x__x_ .Toggled += (s, e) => {
				
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._____xx_x__x__x_x_xxxxx_ = __xx__xx__x_x__xx_x__x_ .State == CheckBoxState.On;
				
				_x__xx_x____xx___xxxxxxx ();
				
			};

			///////////////////////////////////////////////
			
			_x___x__x__x_xx____x__x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x__x_xxx_x__x___xx__ ? CheckBoxState.On : CheckBoxState.Off;

			// The remaining boxes are plain bindings. Each starts from its flag and stores every
			// toggle with no follow-up call.
			_x___x__x__x_xx____x__x .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x__x_xxx_x__x___xx__ = _x___x__x__x_xx____x__x .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			_xx_xx_x___x_x___xx___x_ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xx_xx___xxxx_xx_xx__ ? CheckBoxState.On : CheckBoxState.Off;

			_xx_xx_x___x_x___xx___x_ .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xx_xx___xxxx_xx_xx__ = _xx_xx_x___x_x___xx___x_ .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			__xx_x__xxxx_xx_xxx__x_x .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x__xxx_xx_xx_xx_x_ ? CheckBoxState.On : CheckBoxState.Off;

			__xx_x__xxxx_xx_xxx__x_x .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x__xxx_xx_xx_xx_x_ = __xx_x__xxxx_xx_xxx__x_x .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			_xxx______xx_xxx__xx__xx .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___x_xxxxx___xxx_xx ? CheckBoxState.On : CheckBoxState.Off;

			_xxx______xx_xxx__xx__xx .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___x_xxxxx___xxx_xx = _xxx______xx_xxx__xx__xx .State == CheckBoxState.On;
			
			///////////////////////////////////////////////
			
			____x__x__x_x__x__ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___x_xx_x__x____xxx_ ? CheckBoxState.On : CheckBoxState.Off;

			____x__x__x_x__x__ .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___x_xx_x__x____xxx_ = ____x__x__x_x__x__ .State == CheckBoxState.On;

			///////////////////////////////////////////////
			
			_xxxxxx___xxx_x_x_x_____ .State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__x_xxxx_x__xxx___x__ ? CheckBoxState.On : CheckBoxState.Off;

			_xxxxxx___xxx_x_x_x_____ .Toggled += (s, e) => 
				__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__x_xxxx_x__xxx___x__ = _xxxxxx___xxx_x_x_x_____ .State == CheckBoxState.On;
		}
	}
}
