/*
 * Copies each stored setting into its control on this settings window, then hooks that control so
 * later edits write straight back. Every setting lives on the shared object reached through
 * ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x. The single method ___x_____x_x__xx____xx_ does all
 * the binding in one pass, region by region. Each control is loaded before its handler is
 * attached, so the load itself does not run the write-back code. Some handlers also run refresh
 * helpers, toggle the Sensitive flag of a dependent control, or push the new value to every
 * instance returned by _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty). A few
 * controls are bound only on Mac or only on Windows.
 */
using System;
using Ixlerio;
using WelreLio._xxxxxx_x_x_____x______._xxxx___xx_x___xx_x_xx;
using WelreLio._xxxxxx_x_x_____x______._xxxxxxxxxxx_xxxx__xxi;
using WelreLio._xxxxxx_x_x_____x______._xxxxx_x_x_x_x__x_xxx;
using WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;
using WelreLio._xxxxxx_x_x_____x______.______________x__x_xxx;
using WelreLio._xxxxxx_x_x_____x______.____x_xxxxx__xx_xxxx__x_x____;
using WelreLio._xxxxxx_x_x_____x______._x__xx__xxxxxx_x__xxx;
using WelreLio._xxxxxx_x_x_____x______._xxxxxx_xx___x__xxxx____x_;
using WelreLio._xxxxxx_x_x_____x______.___xx__x__xx_xx__xx___x__x_;
using WelreLio._xxxxxx_x_x_____x______._____x____x___xxx_xx___x;
using WelreLio._xxxxxx_x_x_____x______.________x______xx____xx_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x______x____xxxx_x___xx___x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x___xx_x__xx_xxxx_.___________x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x______xx_x__x_x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_x_xxx____x__xxxx___;
using WelreLio._x__xx_xxx___x_xxxxx__xx.______x______xx_x______x;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__xxx_xx_____x__x_xx___xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.___x____xx__x__x__xx___x___;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.___________x__x_xx__;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx._x___x___x_x__x__xx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.x__;
using WelreLio.x.____x._x;
using WelreLio;
using WelreLio.World;
using WelreLio.____xxxxx_x_x__x_x___._________x___xxxxx_xx_;
using WelreLio.____xxxxx_x_x__x_x___._____xxx__xxxx___x____x;
using WelreLio.____xxxxx_x_x__x_x___.___x_x_x_xx_xx_xxx_;
using WelreLio.____xxxxx_x_x__x_x___.____xx_xx_xxxxx_xxxx_;
using WelreLio.____xxxxx_x_x__x_x___._xxx_x_____xx___x_____x_;
using WelreLio.____xxxxx_x_x__x_x___._x_x_x_xx_x_____x_____x__;
using WelreLio.World.Control;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxx_x_x_____x______
{
	public partial class ___xxx_x_x______xx__x_x_ : _xx__x___xxxx_xxxx__x, ITabbedWindow
	{
		/// <summary>
		/// Pairs the controls to their corresponding settings.
		/// </summary>
		#region first row
		#region b/w audio
		void ___x_____x_x__xx____xx_()
		{
			// audio
			__x__xx__xxx_x_x_xx__x.Value = (double)(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____xxxx_xx__xxx * 10f);

			// The slider shows the stored float multiplied by ten. A stored 0.5 appears as 5, and
			// the handler divides by ten to go back.
			__x__xx__xxx_x_x_xx__x.ValueChanged += delegate (object sender, EventArgs e)
			{
				// Converts the slider back to the stored scale, so a slider value of 7 is stored
				// as 0.7f. The round trip through float and double can leave tiny rounding
				// differences in the stored value.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____xxxx_xx__xxx = (float)(__x__xx__xxx_x_x_xx__x.Value / 10d);
			};

			// volume
			_xxx__xx_x_x_x_xxxx_xxx_.Value = (double)(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____xxx_xx____x___xxxx_ * 10f);

			// Uses the same ten-times scaling as the audio slider above. In addition, each change
			// triggers a refresh further down.
			_xxx__xx_x_x_x_xxxx_xxx_.ValueChanged += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____xxx_xx____x___xxxx_ = (float)(_xxx__xx_x_x_x_xxxx_xxx_.Value / 10d);
				// The null-conditional call skips the refresh entirely while
				// __x_xx__x___xxxxx__xxxx_ is null, so changing this slider before that object
				// exists only updates the setting.
				_x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_?._x_xxxx____x_xx__x_xxxx();
			};

			// Resolution.
			_x_x___xx____xx_x_x___xx.Value = __xxx_xxxx__x____xxxx_(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxxx_xx_xxx_____x___);

			// The slider shows a value made by __xxx_xxxx__x____xxxx_ from the stored resolution.
			// The handler maps the slider back with _x_xxx_xx_xxx__xx___xx__, so those two
			// functions must stay inverse to each other for the slider to round-trip.
			_x_x___xx____xx_x_x___xx.ValueChanged += delegate (object sender, EventArgs e)
			{
				// Round to nearest multiple of 5
				int step = 5;
				// Snaps the slider to a multiple of five. For example, 23 gives 23/5 = 4.6, which
				// rounds to 5 and yields 25. Math.Round uses banker's rounding here, so 12.5 gives
				// 2.5, which rounds to 2 and yields 10, while 17.5 gives 3.5, which rounds to 4
				// and yields 20.
				double rounded = Math.Round(_x_x___xx____xx_x_x___xx.Value / step) * step;
				// Writes the slider only when snapping changed it. If that assignment raises
				// ValueChanged again, the re-entered handler finds the value already rounded and
				// skips this branch, so the handler does not loop.
				if (_x_x___xx____xx_x_x___xx.Value != rounded)
					_x_x___xx____xx_x_x___xx.Value = rounded;

				// The conversion runs on the snapped value, not the raw position the user dragged
				// to.
				double resolution = _x_xxx_xx_xxx__xx___xx__(_x_x___xx____xx_x_x___xx.Value);
				// Stores the value and refreshes only when the converted resolution actually
				// differs. Slider moves that map to the stored resolution cause no refresh.
				if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxxx_xx_xxx_____x___ != resolution)
				{
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxxx_xx_xxx_____x___ = resolution;
					// Uses the same null-conditional refresh as the volume handler, so nothing is
					// refreshed while that object is null.
					_x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_?._x_xxxx____x_xx__x_xxxx();
				}
			};
			#endregion // b/w audio
			#region symbols
			// The stored value is loaded into this slider before __xx_x_xxx_x_xx_x__x_x runs, so
			// that call sees the stored value rather than the slider's default.
			_x___xxx_____x____x____x.Value = (double)___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx__xx_x_x_xx_x_x___;
			__xx_x_xxx_x_xx_x__x_x();

			// This checkbox gates _xxxx____xx_x__xx_x_____. The dependent control is made
			// insensitive whenever the stored flag is false, both at load and on every toggle.
			____xx__xx_x_x_x_x_xxxxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_____xx__x__xx_x_xxx ? CheckBoxState.On : CheckBoxState.Off;
			_xxxx____xx_x__xx_x_____.Sensitive = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_____xx__x__xx_x_xxx;
			____xx__xx_x_x_x_x_xxxxx.Toggled += delegate (object sender, EventArgs e)
			{
				// Stores the flag first and then recomputes the dependent control's sensitivity
				// from the stored value, so the widget and the setting cannot disagree.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_____xx__x__xx_x_xxx = ____xx__xx_x_x_x_x_xxxxx.State == CheckBoxState.On;
				_xxxx____xx_x__xx_x_____.Sensitive = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_____xx__x__xx_x_xxx;
			};

			// Runs once during binding, between the gating checkbox above and the checkbox below.
			_x_x_xxxx____xx___x_x__();
			// This checkbox and the several that follow use the plain two-way pattern. State On or
			// Off mirrors the stored bool, and Toggled writes State == On back with nothing else
			// attached.
			_xxxxx__x_x____x_x___x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_xxx_xx___x_x__xx__ ? CheckBoxState.On : CheckBoxState.Off;
			_xxxxx__x_x____x_x___x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_xxx_xx___x_x__xx__ = _xxxxx__x_x____x_x___x.State == CheckBoxState.On;
			};

			_xxxx_xx__xx_xx___xx___x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____x___x_x__xx_xxxx___ ? CheckBoxState.On : CheckBoxState.Off;
			_xxxx_xx__xx_xx___xx___x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____x___x_x__xx_xxxx___ = _xxxx_xx__xx_xx___xx___x.State == CheckBoxState.On;
			};

			__xx__xxx_x___xx_____xx_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx____xx__x___xxxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
			__xx__xxx_x___xx_____xx_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx____xx__x___xxxx_x_ = __xx__xxx_x___xx_____xx_.State == CheckBoxState.On;
			};

			// Parent of _x_xxxx_xxx___xx___x_x__. The child stays clickable only while this flag
			// is true, but the child keeps its own stored flag whatever the parent is set to.
			___x_xxx_xx__xxx__x_xx_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx__xx_x_x___x____x__ ? CheckBoxState.On : CheckBoxState.Off;
			___x_xxx_xx__xxx__x_xx_x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx__xx_x_x___x____x__ = ___x_xxx_xx__xxx__x_xx_x.State == CheckBoxState.On;
				// Updates the child's sensitivity only. Its State and stored value are left
				// untouched, so re-enabling the parent restores the child as it was.
				_x_xxxx_xxx___xx___x_x__.Sensitive = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx__xx_x_x___x____x__;
			};

			// The child's initial sensitivity comes from the parent flag, the same rule its
			// parent's handler applies on every toggle.
			_x_xxxx_xxx___xx___x_x__.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxxx__x_xxxxxx_x__xx ? CheckBoxState.On : CheckBoxState.Off;
			_x_xxxx_xxx___xx___x_x__.Sensitive = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx__xx_x_x___x____x__;
			_x_xxxx_xxx___xx___x_x__.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxxx__x_xxxxxx_x__xx = _x_xxxx_xxx___xx___x_x__.State == CheckBoxState.On;
			};

			__xxx_x_xxx_xxx__xx_xx_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_____x__x___xx_xxx__ ? CheckBoxState.On : CheckBoxState.Off;
			__xxx_x_xxx_xxx__xx_xx_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_____x__x___xx_xxx__ = __xxx_x_xxx_xxx__xx_xx_.State == CheckBoxState.On;
			};

			_xx_x______x___x__xx_xxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx___xx_______xxx_xx ? CheckBoxState.On : CheckBoxState.Off;
			_xx_x______x___x__xx_xxx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx___xx_______xxx_xx = _xx_x______x___x__xx_xxx.State == CheckBoxState.On;
			};

			___x_x__x_x_x_____xx__.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xx_xx__xx_xx___xx_x ? CheckBoxState.On : CheckBoxState.Off;
			___x_x__x_x_x_____xx__.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xx_xx__xx_xx___xx_x = ___x_x__x_x_x_____xx__.State == CheckBoxState.On;
			};

			// This checkbox is bound only on Mac. On other platforms it gets neither a loaded
			// state nor a handler, so toggling it there changes no setting.
			if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
			{
				_x__x_x_xx_x__xx__xx__.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___x__xxx_____x__x_xx ? CheckBoxState.On : CheckBoxState.Off;
				_x__x_x_xx_x__xx__xx__.Toggled += delegate (object sender, EventArgs e)
				{
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___x__xxx_____x__x_xx = _x__x_x_xx_x__xx__xx__.State == CheckBoxState.On;
				};
			}

			// Besides storing its flag, this checkbox refreshes _xx______x_x_x__xx_x___ and gates
			// __x__x_x_x______xxx__x_x, whose initial sensitivity is set from the same flag below.
			_____x_x_x_xx_xxx_xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_____x_xxx_x___xxx_xxx ? CheckBoxState.On : CheckBoxState.Off;
			_____x_x_x_xx_xxx_xx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_____x_xxx_x___xxx_xxx = _____x_x_x_xx_xxx_xx.State == CheckBoxState.On;

				// Refreshes only when the target exists. When it is null, the flag is still stored
				// and the dependent checkbox's sensitivity is still updated.
				if (_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___ != null)
				{
					_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__xx__xxx__x__x_x__xxxx_.__xxx_x_x_x_x___xx__();
				}

				__x__x_x_x______xxx__x_x.Sensitive = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_____x_xxx_x___xxx_xxx;
			};

			// Dependent of the checkbox above: it is insensitive while that flag is false. Its own
			// toggle also triggers the same guarded refresh.
			__x__x_x_x______xxx__x_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x_xxx_x_x_xx_______x ? CheckBoxState.On : CheckBoxState.Off;
			__x__x_x_x______xxx__x_x.Sensitive = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_____x_xxx_x___xxx_xxx;
			__x__x_x_x______xxx__x_x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x_xxx_x_x_xx_______x = __x__x_x_x______xxx__x_x.State == CheckBoxState.On;

				// Uses the same null guard as the parent handler, so toggling before the target
				// exists only stores the flag.
				if (_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___ != null)
				{
					_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__xx__xxx__x__x_x__xxxx_.__xxx_x_x_x_x___xx__();
				}
			};

			_x_xxxxx_____x__xx_x_x_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x_xxx_xx_x___xx___x_xx ? CheckBoxState.On : CheckBoxState.Off;
			_x_xxxxx_____x__xx_x_x_x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x_xxx_xx_x___xx___x_xx = _x_xxxxx_____x__xx_x_x_x.State == CheckBoxState.On;
			};

			_x___x_____x_x_x____x__x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_x_x_xxxx_xxx____x_ ? CheckBoxState.On : CheckBoxState.Off;
			_x___x_____x_x_x____x__x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_x_x_xxxx_xxx____x_ = _x___x_____x_x_x____x__x.State == CheckBoxState.On;
			};

			__x_xx_______x___xxx_x_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xxxxxx_xxxxxx___xx ? CheckBoxState.On : CheckBoxState.Off;
			__x_xx_______x___xxx_x_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xxxxxx_xxxxxx___xx = __x_xx_______x___xxx_x_.State == CheckBoxState.On;
			};

			____xxxx_x_xx_x__x___xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx__xx_xxx_xx_x__x_xx__ ? CheckBoxState.On : CheckBoxState.Off;
			____xxxx_x_xx_x__x___xx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx__xx_xxx_xx_x__x_xx__ = ____xxxx_x_xx_x__x___xx.State == CheckBoxState.On;
			};

			// The stored flag sets this checkbox's initial state, but the handler never reads
			// State or writes the setting. It only sends a message, so any change to the stored
			// flag has to come from whatever receives that message.
			____xx_____x_x_xxxxxxxxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx____x_____x___x_x_xx_ ? CheckBoxState.On : CheckBoxState.Off;
			____xx_____x_x_xxxxxxxxx.Toggled += delegate (object sender, EventArgs e)
			{
				// Passes a new ____x__x_xx_x____xxx___x, built from
				// _xxxxxx_____xx__xxx__.____x__xx_x_x_xx_____, to the object returned for type
				// ___x_xx__x_______xx___x through ___xxxxx_xx___x_x____x_x.
				___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_.___x_xx__x_______xx___x>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__.____x__xx_x_x_xx_____));
			};

			_xx_x_xxxx_____xxxx____.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx__xx____x_xx__xx_x ? CheckBoxState.On : CheckBoxState.Off;
			_xx_x_xxxx_____xxxx____.Toggled += delegate (object sender, EventArgs e)
			{
				// Stores the flag before the loop, so each entry's method can already read the new
				// value.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx__xx____x_xx__xx_x = _xx_x_xxxx_____xxxx____.State == CheckBoxState.On;

				// Calls ____xx_x_xx_____x_xxxxxx(false) on every entry returned by
				// ____xxx_x_xxx_x_xx_x__x(). When that sequence is empty, only the flag changes.
				foreach (_x_xx_xxxx__x_x__xx__xx entry in _x_xxx_xxx___xx___xxxxx_.____xxx_x_xxx_x_xx_x__x())
					entry.____xx_x_xx_____x_xxxxxx(false);
			};

			// This checkbox is bound only on Windows, the counterpart of the Mac-only block above.
			if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows)
			{
				___x_xxxx__x__x_xxxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x_x__x_xx__x____xx_ ? CheckBoxState.On : CheckBoxState.Off;
				___x_xxxx__x__x_xxxx.Toggled += delegate (object sender, EventArgs e)
				{
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x_x__x_xx__x____xx_ = ___x_xxxx__x__x_xxxx.State == CheckBoxState.On;
				};
			}

			___x_x___xxx_xxxx_x_xxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x____x__x_x___xx__x_x ? CheckBoxState.On : CheckBoxState.Off;
			___x_x___xxx_xxxx_x_xxx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x____x__x_x___xx__x_x = ___x_x___xxx_xxxx_x_xxx.State == CheckBoxState.On;
			};
			#endregion // symbols
			#region module toggles
			// This starts the module toggles, which use the plain two-way checkbox binding.
			_x_xxx_x_x__x_xx_x_xxx_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_xx_xx___xxx__xxxxx ? CheckBoxState.On : CheckBoxState.Off;
			_x_xxx_x_x__x_xx_x_xxx_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_xx_xx___xxx__xxxxx = _x_xxx_x_x__x_xx_x_xxx_.State == CheckBoxState.On;
			};

			_x_x_______x_x___xxx_xxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x___x_xxxxx__xx_xx_ ? CheckBoxState.On : CheckBoxState.Off;
			_x_x_______x_x___xxx_xxx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x___x_xxxxx__xx_xx_ = _x_x_______x_x___xxx_xxx.State == CheckBoxState.On;
			};

			_x___xx_x_xxx_xx___x_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.______x_xx_______x__x ? CheckBoxState.On : CheckBoxState.Off;
			_x___xx_x_xxx_xx___x_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.______x_xx_______x__x = _x___xx_x_xxx_xx___x_.State == CheckBoxState.On;
			};

			// This toggle hides its three related controls through Opacity rather than Sensitive.
			// They keep their place in the layout whether shown or not.
			____xx_x___x_x_xxxxxxxx_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxxxx_xxxxxxxx__xxx ? CheckBoxState.On : CheckBoxState.Off;
			// The text entry is filled from the stored value even when the module is off and the
			// entry is invisible.
			_xxxxx_x_______x___x_x_x.Text = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxx____x__xxx_x____x_;

			// Hides the controls at load only when the flag is false. When it is true, they keep
			// whatever opacity they already have.
			if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxxxx_xxxxxxxx__xxx == false)
			{
				_xxx______xx_xx_x_____x.Opacity = 0d;
				_xxxxx_x_______x___x_x_x.Opacity = 0d;
				_x_xxxx_xxxx___xxx_x_x.Opacity = 0d;
			}

			____xx_x___x_x_xxxxxxxx_.Toggled += delegate (object sender, EventArgs e)
			{
				// The toggle's state is computed once and reused for the setting and for all three
				// opacities.
				bool enabled = ____xx_x___x_x_xxxxxxxx_.State == CheckBoxState.On;
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxxxx_xxxxxxxx__xxx = enabled;
				// Opacity switches between fully shown (1) and fully hidden (0). No value in
				// between is used.
				_xxx______xx_xx_x_____x.Opacity = enabled ? 1 : 0;
				_xxxxx_x_______x___x_x_x.Opacity = enabled ? 1 : 0;
				_x_xxxx_xxxx___xxx_x_x.Opacity = enabled ? 1 : 0;
				// The refresh runs after both the flag and the opacities are updated, so it sees
				// the final state.
				__x__xxx__x_xx_xx__x_x__();
			};

			// Text is stored only when __xxxxxx_xx____x_xxxxx accepts it. Rejected text stays in
			// the entry while the setting keeps the last accepted value.
			_xxxxx_x_______x___x_x_x.Changed += delegate (object sender, EventArgs e)
			{
				if (__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__xxxxxx_xx____x_xxxxx(_xxxxx_x_______x___x_x_x.Text))
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxx____x__xxx_x____x_ = _xxxxx_x_______x___x_x_x.Text;
				// The refresh runs on every edit, accepted or not, so it can react to text the
				// setting did not take.
				__x__xxx__x_xx_xx__x_x__();
			};
			// A single refresh at the end of setup reflects the loaded flag and text before the
			// user touches anything.
			__x__xxx__x_xx_xx__x_x__();
			#endregion // module toggles
			#region inputs
			____x____xx_xx_xx___xx_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___xxxx____x_x_xxx___ ? CheckBoxState.On : CheckBoxState.Off;
			____x____xx_xx_xx___xx_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___xxxx____x_x_xxx___ = ____x____xx_xx_xx___xx_.State == CheckBoxState.On;
				// After storing the flag, _xxxx_x__x_x__xx_x_x_x__ runs. The same call follows
				// another checkbox in the world region.
				_xxxx_x__x_x__xx_x_x_x__();
			};

			// Copies two input settings into window fields at bind time. The handlers below update
			// only the settings object, not these copies.
			_xxxx__xxx_xx_xx__x____x = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._______x_x____x_xxx____x;
			_xx__xx__xx_x_xx__x_xx_x = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx__x__x__xx___xx_;

			// The combo offers two entries when __xxxx__xx_xxx_xxxx____x() is false and three when
			// it is true. The index mapping differs between the two cases.
			if (___xxxx_x_x_xx__x_____x.Platform.__xxxx__xx_xxx_xxxx____x() == false)
			{
				// In the two-entry case, index 0 means __xxx__x__x__xx___xx_ is false and index 1
				// means it is true. _______x_x____x_xxx____x is neither read nor written here.
				_x_x__xxx_x_x__xxxxxxx_.SelectedIndex = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx__x__x__xx___xx_ ? 1 : 0;
				_x_x__xxx_x_x__xxxxxxx_.SelectionChanged += delegate (object sender, EventArgs e)
				{
					// Any index other than 1 stores false, so a cleared selection counts as index
					// 0.
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx__x__x__xx___xx_ = _x_x__xxx_x_x__xxxxxxx_.SelectedIndex == 1;
				};
			}
			else
			{
				// In the three-entry case, a true _______x_x____x_xxx____x wins over everything
				// else and selects index 0. Otherwise the second flag picks index 2 when true or
				// index 1 when false.
				if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._______x_x____x_xxx____x)
					_x_x__xxx_x_x__xxxxxxx_.SelectedIndex = 0;
				else
					_x_x__xxx_x_x__xxxxxxx_.SelectedIndex = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx__x__x__xx___xx_ ? 2 : 1;

				_x_x__xxx_x_x__xxxxxxx_.SelectionChanged += delegate (object sender, EventArgs e)
				{
					// Index 0 sets only the first flag and leaves the second flag with its
					// previous value, so returning to index 1 or 2 rewrites it.
					if (_x_x__xxx_x_x__xxxxxxx_.SelectedIndex == 0)
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._______x_x____x_xxx____x = true;
					else
					{
						// Indexes 1 and 2 clear the first flag and set the second from the index.
						// For example, index 2 gives false and true, and index 1 gives false and
						// false.
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._______x_x____x_xxx____x = false;
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx__x__x__xx___xx_ = _x_x__xxx_x_x__xxxxxxx_.SelectedIndex == 2;
					}
				};
			}
			#endregion // inputs
			#endregion // first row
			#region second row
			#region world
			// Copies the first world setting into a window field at bind time. The checkbox
			// handler below does not update this copy.
			__x__xxx_x_x_x_x_xxx___x = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___x___x_xx_xxx__xx___;

			____xx_xx_x_xx___xxxx_x_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___x___x_xx_xxx__xx___ ? CheckBoxState.On : CheckBoxState.Off;
			____xx_xx_x_xx___xxxx_x_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___x___x_xx_xxx__xx___ = ____xx_xx_x_xx___xxxx_x_.State == CheckBoxState.On;
			};

			_xx__xxxxxxx__x_____xx__.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx__xxxx_xxx__x___xx ? CheckBoxState.On : CheckBoxState.Off;
			_xx__xxxxxxx__x_____xx__.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx__xxxx_xxx__x___xx = _xx__xxxxxxx__x_____xx__.State == CheckBoxState.On;
				// Several world toggles call __x_xxx____x_xx_x__x__x() after storing their flag.
				// The call comes after the store so it sees the new value.
				__x_xxx____x_xx_x__x__x();
			};

			_x__x_x___x__x__xxx____.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx__xx_xxxxx_xxxxx__x__ ? CheckBoxState.On : CheckBoxState.Off;
			_x__x_x___x__x__xxx____.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx__xx_xxxxx_xxxxx__x__ = _x__x_x___x__x__xxx____.State == CheckBoxState.On;
				// This world toggle calls _xxxx_x__x_x__xx_x_x_x__ instead, the same call used by
				// the inputs checkbox.
				_xxxx_x__x_x__xx_x_x_x__();
			};

			__xxx___x__xxxx__xx__x__.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_x__xxx_____x___x__x ? CheckBoxState.On : CheckBoxState.Off;
			__xxx___x__xxxx__xx__x__.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_x__xxx_____x___x__x = __xxx___x__xxxx__xx__x__.State == CheckBoxState.On;
			};

			_x___xx_xx___xx_x______.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx_xx_x__xx_x__xx_xx ? CheckBoxState.On : CheckBoxState.Off;
			_x___xx_xx___xx_x______.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx_xx_x__xx_x__xx_xx = _x___xx_xx___xx_x______.State == CheckBoxState.On;
				__x_xxx____x_xx_x__x__x();
			};

			____x_xxxx__xx_xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxxx____xxxx_xxxx____ ? CheckBoxState.On : CheckBoxState.Off;
			____x_xxxx__xx_xx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxxx____xxxx_xxxx____ = ____x_xxxx__xx_xx.State == CheckBoxState.On;
				__x_xxx____x_xx_x__x__x();
			};

			__x___xxx_x__x__xxxxxx_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_x_xx_x__x_x_x____xx ? CheckBoxState.On : CheckBoxState.Off;
			__x___xxx_x__x__xxxxxx_x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_x_xx_x__x_x_x____xx = __x___xxx_x__x__xxxxxx_x.State == CheckBoxState.On;
				__x_xxx____x_xx_x__x__x();
			};

			__x_x__xx____xx__xxxxxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x__x___x___x_x__x_ ? CheckBoxState.On : CheckBoxState.Off;
			__x_x__xx____xx__xxxxxx.Toggled += delegate (object sender, EventArgs e)
			{
				// The flag is stored first so every instance reads the new value in the call that
				// follows.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x__x___x___x_x__x_ = __x_x__xx____xx__xxxxxx.State == CheckBoxState.On;

				// Reaches every instance returned for Guid.Empty and calls
				// ___xxxxx______x___xxx__x(true) on each one's __xx__xxx__x__x_x__xxxx_. The same
				// loop is used by a fourth-row toggle.
				foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
				{
					instance.__xx__xxx__x__x_x__xxxx_.___xxxxx______x___xxx__x(true);
				}
			};
			#endregion // world
			#region quick UI
			// The combo index and the enum share numbers. Item order must match the enum's values,
			// so index 2 stands for the member whose value is 2.
			_xxx___xx_x____x_xx_xxx.SelectedIndex = (int)___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx___x__xxx_xxxx__xx;
			_xxx___xx_x____x_xx_xxx.SelectionChanged += delegate (object sender, EventArgs e)
			{
				// Casts the index back to the enum, then runs _xx_x__xx_x_xxxxx_x__x__() on every
				// instance's __xx__xxx__x__x_x__xxxx_ so each one applies the new choice.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx___x__xxx_xxxx__xx = (____xxxxx_x_x__x_x___._____xx_x__x__xx_x__x__x)_xxx___xx_x____x_xx_xxx.SelectedIndex;

				foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
				{
					instance.__xx__xxx__x__x_x__xxxx_._xx_x__xx_x_xxxxx_x__x__();
				}
			};

			// Uses the same index-to-enum pairing with Ixlerio.__xxx__xx_xx_x___x_x_xx. No refresh
			// follows the change.
			___x_xxxxx____xx_x_x____.SelectedIndex = (int)___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x_xx_xxxxx_xxxxxxxx;
			___x_xxxxx____xx_x_x____.SelectionChanged += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x_xx_xxxxx_xxxxxxxx = (Ixlerio.__xxx__xx_xx_x___x_x_xx)___x_xxxxx____xx_x_x____.SelectedIndex;
			};

			// The stored string is used directly as the selected item, and the handler stores
			// SelectedText. Both rely on the item text matching the stored string.
			__xx___xx_xx_x___xx_____.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx__x____x_xxxx_x_;
			__xx___xx_xx_x___xx_____.SelectionChanged += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx__x____x_xxxx_x_ = __xx___xx_xx_x___xx_____.SelectedText;
			};

			// The stored bool picks one of two localized texts through GetText. The combo is
			// therefore matched by display text, not by position.
			________xxx___x_.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx___xx__xx_xx__xxxx_ ?
				_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("Âäõ÷ÍÎ\u009EçÌ\u00A0ª¶¨\u0084\u0086\u008C\u0093\u008E+@rtE[LWM!", "ÐöZdü}z["), 0, false) :
				_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("", ""), 0, false);

			________xxx___x_.SelectionChanged += delegate (object sender, EventArgs e)
			{
				// The flag becomes true only when the selected text equals the looked-up text. Any
				// other entry, or no selection, stores false.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx___xx__xx_xx__xxxx_ = ________xxx___x_.SelectedText == _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ±dbwiBI_S", "á`Tá\u0004!"), 0, false);
			};

			____xx___x_xx_x_x__x__xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xx__x_x___x_____xx ? CheckBoxState.On : CheckBoxState.Off;
			____xx___x_xx_x_x__x__xx.Toggled += delegate (object sender, EventArgs e)
			{
				// Acts only when the new state differs from the stored flag, so a toggle that
				// matches the setting sends nothing. The setting itself is not written here.
				if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xx__x_x___x_____xx != (____xx___x_xx_x_x__x__xx.State == CheckBoxState.On))
				{
					// Sends a new ____x__x_xx_x____xxx___x built from
					// _xxxxxx_____xx__xxx__._x_xxx___xx__xx____xxxx_ to the object returned for
					// type ____x_____x_x_xxxxxxx.
					___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_.____x_____x_x_xxxxxxx>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__._x_xxx___xx__xx____xxxx_));
				}
			};

			_x_x___xxxx_x__x___xxx_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x_x_x_x_x__x___xx____ ? CheckBoxState.On : CheckBoxState.Off;
			_x_x___xxxx_x__x___xxx_x.Toggled += delegate (object sender, EventArgs e)
			{
				// Stores the flag and then refreshes through __x_xxx____x_xx_x__x__x(), the same
				// helper the world toggles call.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x_x_x_x_x__x___xx____ = _x_x___xxxx_x__x___xxx_x.State == CheckBoxState.On;
				__x_xxx____x_xx_x__x__x();
			};

			if (_x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows)
			{
				// This Windows-only checkbox is inverted. It shows On when __xxx____xxx_x_x__x_ is
				// false.
				_x_x___x___x_xxx__xx__x.State = !___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx____xxx_x_x__x_ ? CheckBoxState.On : CheckBoxState.Off;
				_x_x___x___x_xxx__xx__x.Toggled += delegate (object sender, EventArgs e)
				{
					// Stores the negated state, keeping the inversion. Checking the box stores
					// false.
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx____xxx_x_x__x_ = !(_x_x___x___x_xxx__xx__x.State == CheckBoxState.On);
					__x_xxx____x_xx_x__x__x();
				};
			}

			// Uses the enum-by-index pairing, so the combo's item order must follow the values of
			// ____x___x_xxx_____xx_.
			__x_x__x____x_x___x_xxx_.SelectedIndex = (int)___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____xxxxxxx_xxxxx__xx_xx;
			__x_x__x____x_x___x_xxx_.SelectionChanged += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____xxxxxxx_xxxxx__xx_xx = (____xxxxx_x_x__x_x___.____x___x_xxx_____xx_)__x_x__x____x_x___x_xxx_.SelectedIndex;
			};

			// Both of these combos cast their index to _xxxxxxx__x__xx__x______, so each must list
			// the items in that enum's value order. Both handlers refresh after storing.
			___xx_x_xxx__xx__xxx__xx.SelectedIndex = (int)___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_x__xx_xx___x_____x_x;
			___xx_x_xxx__xx__xxx__xx.SelectionChanged += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_x__xx_xx___x_____x_x = (_xxxxxxx__x__xx__x______)___xx_x_xxx__xx__xxx__xx.SelectedIndex;
				__x_xxx____x_xx_x__x__x();
			};

			_______x____x__xxx_x__xx.SelectedIndex = (int)___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x___x_x__xx_____xxx_x;
			_______x____x__xxx_x__xx.SelectionChanged += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x___x_x__xx_____xxx_x = (_xxxxxxx__x__xx__x______)_______x____x__xxx_x__xx.SelectedIndex;
				__x_xxx____x_xx_x__x__x();
			};

			var gender = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx__x_x__xx___x____;

			// Selects the item matching the stored value. A value outside these three cases leaves
			// the combo's selection as it was.
			switch (gender)
			{
				case _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.___x__x__x_xx__x_x______:
					__x_xx_x__x__x___xxxxxxx.SelectedItem = __x__x__x___xx_x___x_x__;
					break;

				case _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.______xx__x__x_x__x_x__:
					__x_xx_x__x__x___xxxxxxx.SelectedItem = _xx__xxx_xxxx__x___x_x__;
					break;

				case _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.__________xx__xx__x_xx_:
					__x_xx_x__x__x___xxxxxxx.SelectedItem = _xx__x_xx_x___xx__x_xx_;
					break;
			}

			// Maps the selected item back by comparing it with the same three item objects used
			// above. A selection matching none of them leaves the setting unchanged.
			__x_xx_x__x__x___xxxxxxx.SelectionChanged += delegate (object sender, EventArgs e)
			{
				if (__x_xx_x__x__x___xxxxxxx.SelectedItem.Equals(_xx__x_xx_x___xx__x_xx_))
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx__x_x__xx___x____ = _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.__________xx__xx__x_xx_;
				else if (__x_xx_x__x__x___xxxxxxx.SelectedItem.Equals(_xx__xxx_xxxx__x___x_x__))
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx__x_x__xx___x____ = _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.______xx__x__x_x__x_x__;
				else if (__x_xx_x__x__x___xxxxxxx.SelectedItem.Equals(__x__x__x___xx_x___x_x__))
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx__x_x__xx___x____ = _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x.___x__x__x_xx__x_x______;
			};

			// The stored bool chooses between two item objects. The handler stores true only when
			// ___xxxx_xx__x____x__x_x_ is selected.
			_xxx_x_x_x________x___xx.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.______x_xxx_x___x_x__x_ ? ___xxxx_xx__x____x__x_x_ : _xxx___xxx___xxx__xxx;
			_xxx_x_x_x________x___xx.SelectionChanged += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.______x_xxx_x___x_x__x_ = _xxx_x_x_x________x___xx.SelectedItem.Equals(___xxxx_xx__x____x__x_x_);
			};

			{
				// The three labels are looked up once and captured by the handler below. This
				// works only if GetText returns the same text as the combo items hold.
				string offOption = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("aERV./a\u0006/\u0001\r\u0017\u000Båéíðï\u008DäÔÎÚ´", "n¥\u009Fq3ùÃQ\u0015Ã"), 0, false);
				string partialOption = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("\u0002$57\r\u000E^'\u000CàêöèÄÆÌÓÎê\u008A¾®\u0081\u009E\u009D", "ë¬5xgL"), 0, false);
				string fullOption = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("\u00151>\n\u0002\u0013UÒûõñû×ÉÝÙ¤»á\u0099³\u0088\u0092´\u008BdmZfyE_WJ", "Mé\u009E{\u008B<}"), 0, false);

				// Two flags map onto three choices. When the first flag is false, the combo shows
				// the off entry whatever the second flag holds, so the combination false and true
				// is displayed as off.
				if (!___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x___x_x__xxx_xxx)
					_____x__x_xx_x____xx____.SelectedItem = offOption;
				else if (!___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x__xxx___xxx_xx_x_xx_)
					_____x__x_xx_x____xx____.SelectedItem = partialOption;
				else
					_____x__x_xx_x____xx____.SelectedItem = fullOption;

				_____x__x_xx_x____xx____.SelectionChanged += delegate (object sender, EventArgs e)
				{
					// The handler compares display text, so it relies on those three lookups
					// giving distinct strings.
					string selected = _____x__x_xx_x____xx____.SelectedItem.ToString();

					// Partial turns the first flag on and the second off. Full turns both on, and
					// off turns both off. Text matching none of the three changes nothing.
					if (selected == partialOption)
					{
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x___x_x__xxx_xxx = true;
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x__xxx___xxx_xx_x_xx_ = false;
					}
					else if (selected == fullOption)
					{
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x___x_x__xxx_xxx = true;
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x__xxx___xxx_xx_x_xx_ = true;
					}
					else if (selected == offOption)
					{
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x___x_x__xxx_xxx = false;
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x__xxx___xxx_xx_x_xx_ = false;
					}
				};
			}

			// A stored value missing from the list is replaced with the Default value's ToString()
			// before selection. This rewrites the setting itself, not only what the combo shows.
			if (!_x_xxxx_xxxxx_x__x_x_x_.Items.Contains(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____xx_xx______x_xxxxx_))
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____xx_xx______x_xxxxx_ = _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x__x____xxxx_xxx_xx__.Default.ToString();

			_x_xxxx_xxxxx_x__x_x_x_.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____xx_xx______x_xxxxx_;
			_x_xxxx_xxxxx_x__x_x_x_.SelectionChanged += delegate (object sender, EventArgs e)
			{
				// Stores the item's ToString(), the same string form the membership check above
				// compares against.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____xx_xx______x_xxxxx_ = _x_xxxx_xxxxx_x__x_x_x_.SelectedItem.ToString();
			};

			// This checkbox may not exist. It is bound only when the field is non-null, and
			// otherwise the setting is left alone.
			if (_xx_x___xxxxx_x_x__xxx_x != null)
			{
				_xx_x___xxxxx_x_x__xxx_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx__x_x_xx_x___xx__ ? CheckBoxState.On : CheckBoxState.Off;
				_xx_x___xxxxx_x_x__xxx_x.Toggled += delegate (object sender, EventArgs e)
				{
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx__x_x_xx_x___xx__ = _xx_x___xxxxx_x_x__xxx_x.State == CheckBoxState.On;
				};
			}
			#endregion // quick UI
			#region notifications

			// Copies the value into a window field at bind time. The handler below updates only
			// the settings object and the platform.
			_x______xxxxx__xxx__xx = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xx___xx___x_xx__;

			__xx_x__x_x______x_x_xx_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xx___xx___x_xx__ ? CheckBoxState.On : CheckBoxState.Off;
			__xx_x__x_x______x_x_xx_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xx___xx___x_xx__ = __xx_x__x_x______x_x_xx_.State == CheckBoxState.On;
				// Passes the newly stored value to the platform object, so the change takes effect
				// there right away and not only in the saved setting.
				___xxxx_x_x_xx__x_____x.Platform._x_x___x___x_xxx__xxxx_(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xx___xx___x_xx__);
			};

			// Copies the value into a window field at bind time, like the other notification
			// fields. Later toggles do not update the copy.
			___xx_xxxxxxx_x_x__xx__x = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x_x___xx__xxx_xx_x__;

			_xxxx_x_x_x__________xxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x_x___xx__xxx_xx_x__ ? CheckBoxState.On : CheckBoxState.Off;
			_xxxx_x_x_x__________xxx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x_x___xx__xxx_xx_x__ = _xxxx_x_x_x__________xxx.State == CheckBoxState.On;
			};

			_________xxxxxx__xxxxx__.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_____x_x_xxx_xx_x_x ? CheckBoxState.On : CheckBoxState.Off;
			_________xxxxxx__xxxxx__.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_____x_x_xxx_xx_x_x = _________xxxxxx__xxxxx__.State == CheckBoxState.On;
				// Runs two refresh helpers in turn after storing the flag. _x_xxxx____x_xx_xx_x_x_
				// is also called by several fourth-row toggles.
				_x_xxxx____x_xx_xx_x_x_();
				__x_xxx____x_xx_x__x__x();
			};

			_____x__xxx_x_x_x_xxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx___x_xxxx__xxxxxxx ? CheckBoxState.On : CheckBoxState.Off;
			_____x__xxx_x_x_x_xxx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx___x_xxxx__xxxxxxx = _____x__xxx_x_x_x_xxx.State == CheckBoxState.On;
				__x_xxx____x_xx_x__x__x();
			};

			// Copies the value into a window field at bind time. The combo handler below writes
			// only the settings object.
			_xx________xx_x__xxxx__ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x___________x__x_xxx;

			// The combo index is the value's position in __xx__x_xxxx__x__xxxxxx_. IndexOf yields
			// -1 when the stored value is not in that list.
			__xx__x_x_xx_x____xx_xx_.SelectedIndex = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.__xx__x_xxxx__x__xxxxxx_.IndexOf(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x___________x__x_xxx);
			__xx__x_x_xx_x____xx_xx_.SelectionChanged += delegate (object sender, EventArgs e)
			{
				// Reads the value back from the same list by index, so the combo items must appear
				// in exactly that list's order.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x___________x__x_xxx = _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.__xx__x_xxxx__x__xxxxxx_[__xx__x_x_xx_x____xx_xx_.SelectedIndex];
			};

			// Copies the value into a window field at bind time, like the cached field above.
			__x_x_xx__xx_xxx__xxxxxx = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__xxx___x_x_x__xxx_;

			// Uses the same position-in-list pairing, here against
			// Ixlerio._x_x_xxxxxx_xxx_xxxxxx__._xx__x_x_xx__x_______xxx.
			___xxx_xx___xx__xx____xx.SelectedIndex = Ixlerio._x_x_xxxxxx_xxx_xxxxxx__._xx__x_x_xx__x_______xxx.IndexOf(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__xxx___x_x_x__xxx_);
			___xxx_xx___xx__xx____xx.SelectionChanged += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__xxx___x_x_x__xxx_ = Ixlerio._x_x_xxxxxx_xxx_xxxxxx__._xx__x_x_xx__x_______xxx[___xxx_xx___xx__xx____xx.SelectedIndex];
			};

			// The label's text comes once from __x____xx_x_xxxxx_x___x() during binding and is not
			// updated again here.
			___xx___x__x_xx_xx_.Text = ___xxxx_x_x_xx__x_____x.__x____xx_x_xxxxx_x___x();
			_xxx_____xx_x__xxx_x_x__.Clicked += delegate (object sender, EventArgs e)
			{
				// Shows a question with two answer texts. The work below runs only when the
				// returned answer equals the looked-up confirming text.
				if (___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.____x_xx_x_x_xx_x__x__x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("PrCE_P\u0010\u0015>6<\u0004\u001A\n\u0018\u001Eáø¼ÚÈÆÀÒÙ\u0090¾¾ª¾\u0081\u0088¸\u0094`keqpHzUI, >0", "¢¬áâÔâ"), 0, false), _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("", ""), 1, false), new string[] {
					_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("", ""), 0, false),
					_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("", "eRayFrB\u0091ÎÛ"), 0, false)
				}) == _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("êÚÂÉ«¥ü\u0096«", ",JàQ\u0099¶1\u0088"), 0, false))
				{
					// Opens a folder picker with a localized title, parented to
					// _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.
					var dialog = new SelectFolderDialog(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("", ""), 0, false));

					// Cancelling the picker returns early, so nothing is passed on.
					if (!dialog.Run(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx))
						return;

					// Hands the chosen folder and false to _x__xx_xxxx_x_xx_x____x on the shared
					// object.
					___xxxx_x_x_xx__x_____x._x__xx_xxxx_x_xx_x____x(dialog.Folder, false);
				}
			};

			// Copies the stored path into a window field at bind time. The browse handler and the
			// checkbox below update only the settings object.
			_xxx__xxxxx__xx_xx_x___ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___xx_xxxx_xx_____xx__;
			// The path entry is filled from _x_xx___xx_xxxxxxxx___x_._x_____x_x____xx___xx___, not
			// from the stored path setting.
			___xxxx_x_xxxx__x_xxx_x_.Text = ___xxxx_x_x_xx__x_____x._x_xx___xx_xxxxxxxx___x_._x_____x_x____xx___xx___;

			_xx___x_xxxx__xx_x_x_x_.Clicked += delegate (object sender, EventArgs e)
			{
				var dialog = new SelectFolderDialog(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("I}zNFW\u0019n7)5?\u0013\r\u0001\u0015\u0018÷¥ÁüÌÂÍÁþ±«¸¶¬\u00A0\u0082\u0098\u009FfxUq~JBSo+=<2", "¾¬å»"), 0, false));

				if (!dialog.Run(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx))
					return;

				// The stored path is the chosen folder joined with a fixed file name. The entry
				// and the setting both get this full path, not just the folder.
				string path = System.IO.Path.Combine(dialog.Folder, _x___xx_____x_x____x_x__("#\u0014ðâùùù", ""));
				___xxxx_x_xxxx__x_xxx_x_.Text = path;
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___xx_xxxx_xx_____xx__ = path;
			};

			// This checkbox is On exactly when no path is stored (null).
			_x_x___x_x_xxxx_x_x___x_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___xx_xxxx_xx_____xx__ == null ? CheckBoxState.On : CheckBoxState.Off;
			// Runs once so the window reflects the loaded state. The same call ends every toggle
			// below.
			_x_xxxxxxxxxx___x_xxx__x();
			_x_x___x_x_xxxx_x_x___x_.Toggled += delegate (object sender, EventArgs e)
			{
				// Checking the box clears a stored path to null. When no path was stored, this
				// branch does nothing.
				if (_x_x___x_x_xxxx_x_x___x_.State == CheckBoxState.On && ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___xx_xxxx_xx_____xx__ != null)
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___xx_xxxx_xx_____xx__ = null;
				else if (_x_x___x_x_xxxx_x_x___x_.State == CheckBoxState.Off && ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.____x_xx_x_x_xx_x__x__x(_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("", "\u0006Ù\u0097éu©$k"), 0, false), _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("", "\u0005úõ¹+\u0090ó"), 1, false), new string[] {
					_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("ÓíëÒÂÚ\u0095\u0081¨¾´»\u0089", ""), 0, false),
					_x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("gYGN.&a\u0019\u0016", "eþúÅ´)gc"), 0, false)
				}) == _x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("\0<$#1\u000BB0\u001Bïëêú", "¼í\u000E\u0089è"), 0, false)) {
					// Unchecking asks for confirmation. When the answer equals the given text, the
					// box is set back to On, undoing the uncheck. If that re-raises Toggled, the
					// path is still null, so neither branch runs and only the refresh repeats.
					_x_x___x_x_xxxx_x_x___x_.State = CheckBoxState.On;
				}

				// The refresh runs after every toggle, whichever branch ran.
				_x_xxxxxxxxxx___x_xxx__x();
			};

			__x___x_x____xxx_____x_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x__x__xxx_x_xxxx__ ? CheckBoxState.On : CheckBoxState.Off;
			__x___x_x____xxx_____x_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x__x__xxx_x_xxxx__ = __x___x_x____xxx_____x_.State == CheckBoxState.On;
				// After storing the flag, this handler rebuilds dependent state through
				// __xxxx___xxx________xxx_ and then calls _xx__xxxx_xxxx__xxxxx___ on
				// ___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x.
				__xxxx___xxx________xxx_();
				___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xx__xxxx_xxxx__xxxxx___();
			};

			___x_xx_x_x_xx______xx_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_xx_xxx_xx___xxxx__x ? CheckBoxState.On : CheckBoxState.Off;
			___x_xx_x_x_xx______xx_x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_xx_xxx_xx___xxxx__x = ___x_xx_x_x_xx______xx_x.State == CheckBoxState.On;
				__xxxx___xxx________xxx_();
				___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xx__xxxx_xxxx__xxxxx___();
			};

			_xx_xx__xx__x__xxx_xxx.Text = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x__xxx_xx_xxxx__;
			_xx_xx__xx__x__xxx_xxx.Changed += delegate (object sender, EventArgs e)
			{
				// Changed fires on each edit, so every keystroke stores the text and calls the
				// same _xx__xxxx_xxxx__xxxxx___ as the toggles above. The next three entries
				// behave the same way.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x__xxx_xx_xxxx__ = _xx_xx__xx__x__xxx_xxx.Text;
				___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xx__xxxx_xxxx__xxxxx___();
			};

			____xx_x_x___xx_xxx_xx_x.Text = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx__xxx__xxx_xx__xx_;
			____xx_x_x___xx_xxx_xx_x.Changed += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx__xxx__xxx_xx__xx_ = ____xx_x_x___xx_xxx_xx_x.Text;
				___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xx__xxxx_xxxx__xxxxx___();
			};

			_x_x_xxxxxxx_x____xxxx.Text = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xxxxx__x_x__xxxxxx__;
			_x_x_xxxxxxx_x____xxxx.Changed += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xxxxx__x_x__xxxxxx__ = _x_x_xxxxxxx_x____xxxx.Text;
				___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xx__xxxx_xxxx__xxxxx___();
			};

			// This is a password entry. The stored value goes into Password, and each change
			// writes it back and calls the same method.
			__x_____x_x___x___xx_x.Password = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_____xx_xxx_xx_____x;
			__x_____x_x___x___xx_x.Changed += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_____xx_xxx_xx_____x = __x_____x_x___x___xx_x.Password;
				___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xx__xxxx_xxxx__xxxxx___();
			};
			#endregion // notifications
			// A single __xxxx___xxx________xxx_ call after all notification bindings makes the
			// initial state match the loaded flags, as the two toggles above do on each change.
			__xxxx___xxx________xxx_();
			#endregion // second row
			#region third row

			#region camera profiles
			// Finds the combo item whose _x__x___x____x__x__xxx equals the stored key.
			// SingleOrDefault gives null when none match and throws when two match, so item keys
			// have to be unique.
			var profile = System.Linq.Enumerable.SingleOrDefault<object>(_xx____xx_xx____x__x_xx_.Items, item => (item as ___xxx_x_x______xx__x_x_._xxx____xxxxxx__x___x__)._x__x___x____x__x__xxx == ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___);

			// An unknown key falls back to the first item and rewrites the setting with that
			// item's key. This needs the combo to hold at least one item.
			if (profile == null)
			{
				profile = _xx____xx_xx____x__x_xx_.Items[0];
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___ = ((___xxx_x_x______xx__x_x_._xxx____xxxxxx__x___x__)profile)._x__x___x____x__x__xxx;
			}

			_xx____xx_xx____x__x_xx_.SelectedItem = profile;
			_xx____xx_xx____x__x_xx_.SelectionChanged += delegate (object sender, EventArgs e)
			{
				// Stores the key of the chosen _xxx____xxxxxx__x___x__ item, the same field used
				// for the lookup above.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___ = ((___xxx_x_x______xx__x_x_._xxx____xxxxxx__x___x__)_xx____xx_xx____x__x_xx_.SelectedItem)._x__x___x____x__x__xxx;
			};

			// Copies the flag into a window field at bind time, like the other cached values.
			_xx_____xx_xxxx__x_____ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x______x_x________x__x_;

			_x_xxx__xx_xxxx__xxxx_x_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x______x_x________x__x_ ? CheckBoxState.On : CheckBoxState.Off;
			_x_xxx__xx_xxxx__xxxx_x_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x______x_x________x__x_ = _x_xxx__xx_xxxx__xxxx_x_.State == CheckBoxState.On;
				// Runs __x_xx__x_xxx_x_x__xxx__ again, the same method called once further down,
				// and then notifies __x_x_______x_x_xxx_x__x.
				__x_xx__x_xxx_x_x__xxx__();
				___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xx__xxxx_xxxx__xxxxx___();
			};
			#endregion // camera profiles
			#region links escape
			// Copies the stored text into a window field at bind time. The handler below does not
			// update this copy.
			_____x__x__xx__x_x___xx_ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x__x__x_x___x___xx;

			// The entry shows the stored text after passing it through ____xx___x_xxx___xxxx___.
			// The handler stores the entry's text as typed, without passing it back through that
			// function.
			__x__x__x___x_xxx____x__.Text = ____xx___x_xxx___xxxx___(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x__x__x_x___x___xx);
			__x__x__x___x_xxx____x__.Changed += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x__x__x_x___x___xx = __x__x__x___x_xxx____x__.Text;
				___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xx__xxxx_xxxx__xxxxx___();
			};
			#endregion // links escape
			#region hub plugin side
			// Runs __x_xx__x_xxx_x_x__xxx__ once at bind time so its state matches the loaded
			// settings.
			__x_xx__x_xxx_x_x__xxx__();
			#endregion // hub plugin side

			// The float is shown as a string using the format passed to ToString, and that string
			// must match one of the combo's items for anything to be selected.
			_xxx___xx_xxx_xx_xxx_xx_.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxx_xxx________xx_xx_.ToString(_x___xx_____x_x____x_x__("", ""));
			_xxx___xx_xxx_xx_xxx_xx_.SelectionChanged += delegate (object sender, EventArgs e)
			{
				float parsed;
				// Text that does not parse as a float is ignored, leaving both the setting and the
				// instances unchanged.
				if (float.TryParse(_xxx___xx_xxx_xx_xxx_xx_.SelectedItem.ToString(), out parsed))
				{
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxx_xxx________xx_xx_ = parsed;

					// Writes the parsed value straight into each instance's
					// __x____x_____x_xx__x_x._xxxxx____x___xx__xxxx, not through the settings
					// object.
					foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
						instance.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x._xxxxx____x___xx__xxxx = parsed;
				}
			};

			__x____xx_x____x_x_xx__.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x___xx__x_xxx___x__x_;
			__x____xx_x____x_x_xx__.SelectionChanged += delegate (object sender, EventArgs e)
			{
				// The (float) unboxing cast needs the combo items to be boxed floats. An item of
				// another numeric type would fail this cast.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x___xx__x_xxx___x__x_ = (float)__x____xx_x____x_x_xx__.SelectedItem;

				foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
				{
					// Calls _xx__xxxx__xxxx____xx__x on every instance's __x____x_____x_xx__x_x.
					// Three toggles in the fourth row repeat this same loop.
					instance.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x._xx__xxxx__xxxx____xx__x();
				}
			};

			_xxxxxxx_xx_x____xxx_xx_.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx___x___x_xx__x__x_x_;
			_xxxxxxx_xx_x____xxx_xx_.SelectionChanged += delegate (object sender, EventArgs e)
			{
				// Here the items must be boxed ints for the (int) cast. Each instance then runs
				// _xxx_x_x__xxxx__xxxx_xxx().
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx___x___x_xx__x__x_x_ = (int)_xxxxxxx_xx_x____xxx_xx_.SelectedItem;

				foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
				{
					instance.__xx__xxx__x__x_x__xxxx_._xxx_x_x__xxxx__xxxx_xxx();
				}
			};
			#endregion // third row
			#region fourth row

			__xxxxxx_xxxxx_x___xxxx.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x__xxx_xx_xx__x_xx;
			__xxxxxx_xxxxx_x___xxxx.SelectionChanged += delegate (object sender, EventArgs e)
			{
				// The selected item is cast directly to the enum, so the combo holds enum values
				// rather than display strings. _x_xxxx____x_xx_xx_x_x_ runs afterwards.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x__xxx_xx_xx__x_xx = (____xxxxx_x_x__x_x___.___xx__x_x_xx_x___xxx___)__xxxxxx_xxxxx_x___xxxx.SelectedItem;
				_x_xxxx____x_xx_xx_x_x_();
			};

			_x__xxx_xx__xx_x_____xx.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx____xxx___x_xxxxxx;
			_x__xxx_xx__xx_x_____xx.SelectionChanged += delegate (object sender, EventArgs e)
			{
				// Casts the item to Ixlerio.__x_x__xxx__x___x_xxxxx_ and then calls
				// __xxxxxx__xxxxx_xxxx__x() directly on each instance.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx____xxx___x_xxxxxx = (Ixlerio.__x_x__xxx__x___x_xxxxx_)_x__xxx_xx__xx_x_____xx.SelectedItem;

				foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
				{
					instance.__xxxxxx__xxxxx_xxxx__x();
				}
			};

			_xx_x____x_xx_xxxxxx_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x____x_xx___x___xxxx ? CheckBoxState.On : CheckBoxState.Off;
			_xx_x____x_xx_xxxxxx_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x____x_xx___x___xxxx = _xx_x____x_xx_xxxxxx_.State == CheckBoxState.On;
			};

			_x___x___xx_xx_xx_x_x_xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x___x_x___x__x_ ? CheckBoxState.On : CheckBoxState.Off;
			_x___x___xx_xx_xx_x_x_xx.Toggled += delegate (object sender, EventArgs e)
			{
				// Stores the flag, then runs the shared _xx__xxxx__xxxx____xx__x loop so every
				// instance applies it.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_x___x_x___x__x_ = _x___x___xx_xx_xx_x_x_xx.State == CheckBoxState.On;

				foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
				{
					instance.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x._xx__xxxx__xxxx____xx__x();
				}
			};

			__x_xxxxxx_xx___x_xx__.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxx__xx__x_xx_____x_x_ ? CheckBoxState.On : CheckBoxState.Off;
			__x_xxxxxx_xx___x_xx__.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxx__xx__x_xx_____x_x_ = __x_xxxxxx_xx___x_xx__.State == CheckBoxState.On;
			};

			_xx_x_xxxxxx_xx____xxx_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_xxx__x__x_xxxxxx_x ? CheckBoxState.On : CheckBoxState.Off;
			_xx_x_xxxxxx_xx____xxx_x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_xxx__x__x_xxxxxx_x = _xx_x_xxxxxx_xx____xxx_x.State == CheckBoxState.On;
			};

			__x_____x__xxx_xx_x_xx_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_x__xxx___x___x__x_ ? CheckBoxState.On : CheckBoxState.Off;
			__x_____x__xxx_xx_x_xx_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_x__xxx___x___x__x_ = __x_____x__xxx_xx_x_xx_.State == CheckBoxState.On;
			};

			_xx_x__xxx_xxx_____xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxxxx___x_xx_______ ? CheckBoxState.On : CheckBoxState.Off;
			_xx_x__xxx_xxx_____xx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxxxx___x_xx_______ = _xx_x__xxx_xxx_____xx.State == CheckBoxState.On;
			};

			// Runs ___xxxx____xxxxxxx_____x before the next two handlers are attached. Both
			// handlers call it again after each change.
			___xxxx____xxxxxxx_____x();
			_x___x_xx_x__xx_x__x___x.Toggled += delegate (object sender, EventArgs e)
			{
				// Toggles that arrive while this checkbox is insensitive are ignored. Only a state
				// the user could change is stored.
				if (_x___x_xx_x__xx_x__x___x.Sensitive)
				{
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_______x____x_x__ = _x___x_xx_x__xx_x__x___x.State == CheckBoxState.On;
					___xxxx____xxxxxxx_____x();
				}
			};

			_x_xx_xxxxxx_x____x_x_x_.Toggled += delegate (object sender, EventArgs e)
			{
				// Inverted binding: the stored flag is the negation of the checkbox, so On stores
				// false. This checkbox gets no initial State from this method.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx = !(_x_xx_xxxxxx_x____x_x_x_.State == CheckBoxState.On);
				___xxxx____xxxxxxx_____x();
			};

			// Parent of _xxx____xxx__x____x___. The child is sensitive only while this flag is
			// true, and both handlers run _x_xxxx____x_xx_xx_x_x_.
			__xxxx__xxx__x_____xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xxxx__xxx_xxx__x___ ? CheckBoxState.On : CheckBoxState.Off;
			__xxxx__xxx__x_____xx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xxxx__xxx_xxx__x___ = __xxxx__xxx__x_____xx.State == CheckBoxState.On;
				_x_xxxx____x_xx_xx_x_x_();
				_xxx____xxx__x____x___.Sensitive = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xxxx__xxx_xxx__x___;
			};

			_xxx____xxx__x____x___.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx___x____x___x_xxxx_ ? CheckBoxState.On : CheckBoxState.Off;
			// The child's initial sensitivity comes from the parent flag, matching the rule the
			// parent's handler applies on each toggle.
			_xxx____xxx__x____x___.Sensitive = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x__xxxx__xxx_xxx__x___;
			_xxx____xxx__x____x___.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx___x____x___x_xxxx_ = _xxx____xxx__x____x___.State == CheckBoxState.On;
				_x_xxxx____x_xx_xx_x_x_();
			};

			____xx___x_x____x_x__x_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_xx_xxx_x_x__xx_xx ? CheckBoxState.On : CheckBoxState.Off;
			____xx___x_x____x_x__x_x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_xx_xxx_x_x__xx_xx = ____xx___x_x____x_x__x_x.State == CheckBoxState.On;
			};
			#region camera zoom

			_xxxx_x___x____xxx_x__x_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_______xxx_xx__x_x ? CheckBoxState.On : CheckBoxState.Off;
			_xxxx_x___x____xxx_x__x_.Toggled += delegate (object sender, EventArgs e)
			{
				// Stores the flag first, so the _xx__xxxx__xxxx____xx__x loop below reads the new
				// value.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_______xxx_xx__x_x = _xxxx_x___x____xxx_x__x_.State == CheckBoxState.On;

				foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
				{
					instance.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x._xx__xxxx__xxxx____xx__x();
				}
			};
			#endregion // camera zoom

			_xxxxx_xx__x___x_x__xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x___xxx_x____x____x_ ? CheckBoxState.On : CheckBoxState.Off;
			_xxxxx_xx__x___x_x__xx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x___xxx_x____x____x_ = _xxxxx_xx__x___x_x__xx.State == CheckBoxState.On;
			};

			___xxxx_xxxx___.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_____xxxx___xx__xx____ ? CheckBoxState.On : CheckBoxState.Off;
			___xxxx_xxxx___.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_____xxxx___xx__xx____ = ___xxxx_xxxx___.State == CheckBoxState.On;
				// Like several other toggles in this row, it runs _x_xxxx____x_xx_xx_x_x_ after
				// storing its flag.
				_x_xxxx____x_xx_xx_x_x_();
			};

			// The bool chooses between two item objects. Only ____x_xxx_x_xxxx___xxx__ maps back
			// to true.
			___xx____xxxx_xxx_____x_.SelectedItem = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xxxx___xx__x___xx ? ____x_xxx_x_xxxx___xxx__ : __x__xx_x___x_x________x;
			___xx____xxxx_xxx_____x_.SelectionChanged += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xxxx___xx__x___xx = ___xx____xxxx_xxx_____x_.SelectedItem.Equals(____x_xxx_x_xxxx___xxx__);
			};

			________xxx___x__x___xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__x_xxxx__x_xx_xx_x_ ? CheckBoxState.On : CheckBoxState.Off;
			________xxx___x__x___xx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__x_xxxx__x_xx_xx_x_ = ________xxx___x__x___xx.State == CheckBoxState.On;
			};

			___xx_xx____x____xxxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____x_xx_x___xx___xxx_ ? CheckBoxState.On : CheckBoxState.Off;
			___xx_xx____x____xxxx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____x_xx_x___xx___xxx_ = ___xx_xx____x____xxxx.State == CheckBoxState.On;
			};

			_xx___x_____xx_xxx_xxx_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_xx_x___xx_xxx_xxx_ ? CheckBoxState.On : CheckBoxState.Off;
			_xx___x_____xx_xxx_xxx_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_xx_x___xx_xxx_xxx_ = _xx___x_____xx_xxx_xxx_.State == CheckBoxState.On;

				// Stores the flag, then calls ___xxxxx______x___xxx__x(true) on each instance, the
				// same loop used by the world-region toggle.
				foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
				{
					instance.__xx__xxx__x__x_x__xxxx_.___xxxxx______x___xxx__x(true);
				}
			};

			__x__x____x_x_x__xxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_x__xx_____xx__xxxxxx ? CheckBoxState.On : CheckBoxState.Off;
			__x__x____x_x_x__xxx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_x__xx_____xx__xxxxxx = __x__x____x_x_x__xxx.State == CheckBoxState.On;

				// Stores the flag, then runs the shared _xx__xxxx__xxxx____xx__x loop on each
				// instance.
				foreach (___xxx__x__x_x__x_xxx___ instance in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
				{
					instance.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x._xx__xxxx__xxxx____xx__x();
				}
			};

			_xx___xx__xx_xxxxx_xx__.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx_xx_x_xx_xxx__x_x__ ? CheckBoxState.On : CheckBoxState.Off;
			_xx___xx__xx_xxxxx_xx__.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx_xx_x_xx_xxx__x_x__ = _xx___xx__xx_xxxxx_xx__.State == CheckBoxState.On;
				// These three toggles each store their flag and then run _x_xxxx____x_xx_xx_x_x_.
				_x_xxxx____x_xx_xx_x_x_();
			};

			_x__x___xx_____x_xxxx_x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx_xxxx__xxx_x_xxx__ ? CheckBoxState.On : CheckBoxState.Off;
			_x__x___xx_____x_xxxx_x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xx_xxxx__xxx_x_xxx__ = _x__x___xx_____x_xxxx_x.State == CheckBoxState.On;
				_x_xxxx____x_xx_xx_x_x_();
			};

			_xxx_______xxxx_xx__xxxx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x_xx__x_xxxxx_xx__x_ ? CheckBoxState.On : CheckBoxState.Off;
			_xxx_______xxxx_xx__xxxx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x_xx__x_xxxxx_xx__x_ = _xxx_______xxxx_xx__xxxx.State == CheckBoxState.On;
				_x_xxxx____x_xx_xx_x_x_();
			};

			// The remaining checkboxes use the plain two-way binding with no refresh or push to
			// instances.
			_x_xx__x_x_x__x_x_____xx.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx__xx_xxx_x__x_xxx_x ? CheckBoxState.On : CheckBoxState.Off;
			_x_xx__x_x_x__x_x_____xx.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx__xx_xxx_x__x_xxx_x = _x_xx__x_x_x__x_x_____xx.State == CheckBoxState.On;
			};

			____xxx___x_xxx__xxxx__x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx_xx_x____xxx____ ? CheckBoxState.On : CheckBoxState.Off;
			____xxx___x_xxx__xxxx__x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xxx_xx_x____xxx____ = ____xxx___x_xxx__xxxx__x.State == CheckBoxState.On;
			};

			___xx_xx_xx__xx_____x___.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_xx_xx_x__xxxxxx_xx_x ? CheckBoxState.On : CheckBoxState.Off;
			___xx_xx_xx__xx_____x___.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx_xx_xx_x__xxxxxx_xx_x = ___xx_xx_xx__xx_____x___.State == CheckBoxState.On;
			};

			_xx_xx___x_xx___x__x_x_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_x_xxx_xx__x____x_x ? CheckBoxState.On : CheckBoxState.Off;
			_xx_xx___x_xx___x__x_x_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_x_xxx_xx__x____x_x = _xx_xx___x_xx___x__x_x_.State == CheckBoxState.On;
			};

			__x__xxxx___xxxxxx_x__x_.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxx_x_x_x_x_xxx__x ? CheckBoxState.On : CheckBoxState.Off;
			__x__xxxx___xxxxxx_x__x_.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxxx_x_x_x_x_xxx__x = __x__xxxx___xxxxxx_x__x_.State == CheckBoxState.On;
			};

			__xx_x____x_x_xx___x___x.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xx_x_xx_xx__xx_x_x ? CheckBoxState.On : CheckBoxState.Off;
			__xx_x____x_x_xx___x___x.Toggled += delegate (object sender, EventArgs e)
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x__xx_x_xx_xx__xx_x_x = __xx_x____x_x_xx___x___x.State == CheckBoxState.On;
			};
			#endregion // fourth row
		}
	}
}
