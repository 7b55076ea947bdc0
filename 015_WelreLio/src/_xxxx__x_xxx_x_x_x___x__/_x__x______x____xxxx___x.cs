/*
 * Binds a settings page to the shared Settings object that is reached through
 * _x_xx__xx__x_xxx___x_xx_. For almost every control, the code copies the current setting into the
 * control and then subscribes a handler that writes the control's new value back to the same
 * setting. Many handlers then refresh something: the current selection, each view returned by
 * DesktopMainWindow.GetBrainViews, open dialogs, or a helper on this class that updates dependent
 * controls. Some controls are wired only on Mac or only on Windows, and a few settings are copied
 * into fields before any handler can change them.
 */
using System;
using WelreLioCore;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public partial class _x__x______x____xxxx___x : _xx_xx_xx_x__x_x___x_xxx, ITabbedWindow
	{
		/// <summary>
		/// Runs through the controls from top to bottom. Each control's value is assigned before
		/// its handler is attached, so loading the values does not run those handlers. A second
		/// call would attach a second copy of every handler, and each later change would then be
		/// written and refreshed twice.
		/// </summary>
		private void ____xx_xxxxx__xx_xxx___x()
		{
			// The slider works in tenths of the setting, so a stored 1.5 shows as 15.
			____x_xx____xx_x___x.Value = _x_xx__xx__x_xxx___x_xx_.Settings.___x___xxx_x__xxx_x_xx__ * 10.0f;
			____x_xx____xx_x___x.ValueChanged += delegate
			{
				// Value is a double and the int 10 is promoted, so 15 becomes 1.5 before the float
				// cast and nothing is lost to integer division.
				_x_xx__xx__x_xxx___x_xx_.Settings.___x___xxx_x__xxx_x_xx__ = (float)(____x_xx____xx_x___x.Value / 10);
			};

			// Uses the same tenfold scale as the slider above.
			___x_____xxx_xx_x_x_.Value = _x_xx__xx__x_xxx___x_xx_.Settings.__x_xx__x______xx__ * 10.0f;
			___x_____xxx_xx_x_x_.ValueChanged += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__x_xx__x______xx__ = (float)(___x_____xxx_xx_x_x_.Value / 10);
				// The null-conditional call refreshes the current selection only when there is
				// one. With nothing selected, only the setting changes.
				DesktopMainWindow.CurrentSelection?._xx_xx__xx_x___xxx___xx_();
			};

			// One helper converts the stored setting into slider units here, and
			// __x___xx_xxx__x____x__x converts slider units back in the handler, so the two
			// conversions must stay paired.
			___x_x__x___xxx__xxxxxx_.Value = _x_xx__xx__xx_xxx_x_x_xx(_x_xx__xx__x_xxx___x_xx_.Settings.____x____xxxxxxxxxx___xx);
			___x_x__x___xxx__xxxxxx_.ValueChanged += delegate
			{
				// Snaps the slider to the nearest multiple of 5. For example, 23 gives 23/5 = 4.6,
				// which rounds to 5, and 5 × 5 = 25. Math.Round rounds halves to even, so 12.5
				// gives 2.5, which rounds to 2 and snaps to 10, while 17.5 gives 3.5, which rounds
				// to 4 and snaps to 20.
				int _xx___x_xxx__x__x____xx = 5;
				double _x_x_x__xx___xx_xxxxxxx = Math.Round(___x_x__x___xxx__xxxxxx_.Value / _xx___x_xxx__x__x____xx) * _xx___x_xxx__x__x____xx;
				// A value already on a step of 5 skips the whole block, so the setting is written
				// only on the pass that had to snap the value. If writing Value below raises
				// ValueChanged again, that nested pass finds the value on a step and returns at
				// once.
				if (___x_x__x___xxx__xxxxxx_.Value != _x_x_x__xx___xx_xxxxxxx)
				{
					___x_x__x___xxx__xxxxxx_.Value = _x_x_x__xx___xx_xxxxxxx;

					double _x__x___x_x_x__xxx_xx = __x___xx_xxx__x____x__x(___x_x__x___xxx__xxxxxx_.Value);
					// The converted value is compared with the stored one first, so the selection
					// is refreshed only on a real change.
					if (_x_xx__xx__x_xxx___x_xx_.Settings.____x____xxxxxxxxxx___xx != _x__x___x_x_x__xxx_xx)
					{
						_x_xx__xx__x_xxx___x_xx_.Settings.____x____xxxxxxxxxx___xx = _x__x___x_x_x__xxx_xx;
						DesktopMainWindow.CurrentSelection?._xx_xx__xx_x___xxx___xx_();
					}
				}
			};

			if (DesktopMainWindow.CurrentSelection != null)
				_ = DesktopMainWindow.CurrentSelection._xx_x_x_xx_____x_xxxx_x_;
			else
				_ = _x_xx__xx__x_xxx___x_xx_.Settings._x_x_xx__x_xxxx_x_xx____;

			__x__x__xxxxxx___xxxxx_x.Value = _x_xx__xx__x_xxx___x_xx_.Settings._x__x_xx_x_x_xx__xxxxx_x;

			__x_x__xx__x___xxxx__();

			______xx____x_xxx_x__x.State = _x_xx__xx__x_xxx___x_xx_.Settings.___x____x____xxxxx___xx_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			// The checkbox state and the dependent control's sensitivity both come from the same
			// setting, both here and in the handler, so the two stay in step.
			_xx_xxxxxxxxx_x___xxxx__.Sensitive = _x_xx__xx__x_xxx___x_xx_.Settings.___x____x____xxxxx___xx_;
			______xx____x_xxx_x__x.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.___x____x____xxxxx___xx_ = ______xx____x_xxx_x__x.State == Xwt.CheckBoxState.On;
				_xx_xxxxxxxxx_x___xxxx__.Sensitive = _x_xx__xx__x_xxx___x_xx_.Settings.___x____x____xxxxx___xx_;
			};

			_xxxx_x_xxx__xx_x_xxx_x();

			// Plain two-way binding in which On means true. Most of the checkboxes below follow
			// this pattern and only write their setting.
			__xxxx___x_xxxx___x_xxxx.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xx_xx_x___x_xxxx___x_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xxxx___x_xxxx___x_xxxx.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xx_xx_x___x_xxxx___x_x = __xxxx___x_xxxx___x_xxxx.State == Xwt.CheckBoxState.On;
			};

			_xx__x__x_x__xxxx_x_.State = _x_xx__xx__x_xxx___x_xx_.Settings._xx__x_xx_x_xx_x_x__x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xx__x__x_x__xxxx_x_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xx__x_xx_x_xx_x_x__x_ = _xx__x__x_x__xxxx_x_.State == Xwt.CheckBoxState.On;
			};

			__x__x__x_x_xxx___x____x.State = _x_xx__xx__x_xxx___x_xx_.Settings._____x_xxx__xx__x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__x__x__x_x_xxx___x____x.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._____x_xxx__xx__x_ = __x__x__x_x_xxx___x____x.State == Xwt.CheckBoxState.On;
			};

			_xxx__x__x_____x__xxx___.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__xxx___xx___x_xx_____ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xxx__x__x_____x__xxx___.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xxx___xx___x_xx_____ = _xxx__x__x_____x__xxx___.State == Xwt.CheckBoxState.On;
				// Turning this box off greys out the checkbox bound next. That box keeps its own
				// stored value, so turning this one back on restores it unchanged.
				_x_xxxx_x_x_xxxx_xx_x_.Sensitive = _x_xx__xx__x_xxx___x_xx_.Settings._x__xxx___xx___x_xx_____;
			};

			_x_xxxx_x_x_xxxx_xx_x_.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxx_x_x_x__xxxx_x___xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			// Sensitivity at load comes from the parent checkbox's setting, not from this box's
			// own setting.
			_x_xxxx_x_x_xxxx_xx_x_.Sensitive = _x_xx__xx__x_xxx___x_xx_.Settings._x__xxx___xx___x_xx_____;
			_x_xxxx_x_x_xxxx_xx_x_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xxx_x_x_x__xxxx_x___xx = _x_xxxx_x_x_xxxx_xx_x_.State == Xwt.CheckBoxState.On;
			};

			__xx_x__xx_x__xx__x_x_x.State = _x_xx__xx__x_xxx___x_xx_.Settings._x_x____xx_x___xx__x_x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xx_x__xx_x__xx__x_x_x.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x_x____xx_x___xx__x_x_ = __xx_x__xx_x__xx__x_x_x.State == Xwt.CheckBoxState.On;
			};

			____xx__x__x_____xx__xx.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxx_xxxxxx______x___xxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			____xx__x__x_____xx__xx.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xxx_xxxxxx______x___xxx = ____xx__x__x_____xx__xx.State == Xwt.CheckBoxState.On;
			};

			___xxx______x__x__xxxx__.State = _x_xx__xx__x_xxx___x_xx_.Settings.___x__x_______x___xx__x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			___xxx______x__x__xxxx__.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.___x__x_______x___xx__x_ = ___xxx______x__x__xxxx__.State == Xwt.CheckBoxState.On;
			};

			// Mac only. On other platforms this checkbox gets neither its state nor a handler
			// here.
			if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
			{
				__xxx_____xx____x___x__x.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxxx_xx_x_x_xx_x_xxx_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
				__xxx_____xx____x___x__x.Toggled += delegate
				{
					_x_xx__xx__x_xxx___x_xx_.Settings._xxxx_xx_x_x_xx_x_xxx_x = __xxx_____xx____x___x__x.State == Xwt.CheckBoxState.On;
				};
			}

			_x__xx__xx__x_x_x____xxx.State = _x_xx__xx__x_xxx___x_xx_.Settings._xx___xx__x__x_x_______x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x__xx__xx__x_x_x____xxx.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xx___xx__x__x_x_______x = _x__xx__xx__x_x_x____xxx.State == Xwt.CheckBoxState.On;
				// When DesktopMainWindow has no such object, the refresh is skipped but the
				// setting is still written.
				if (DesktopMainWindow.___x___xxxxxx_x_xxx_xx__ != null)
					DesktopMainWindow.___x___xxxxxx_x_xxx_xx__._xxx__xxxxx_xxx___x_x__x._x_x_x___xx__x_xx_x_x__();

				// The checkbox bound next is enabled only while this setting is on. Its own
				// handler refreshes the same object after writing.
				___x____x__xx_xx__xxx__x.Sensitive = _x_xx__xx__x_xxx___x_xx_.Settings._xx___xx__x__x_x_______x;
			};

			___x____x__xx_xx__xxx__x.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__xxxxx_xxxx_xxx__x__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			___x____x__xx_xx__xxx__x.Sensitive = _x_xx__xx__x_xxx___x_xx_.Settings._xx___xx__x__x_x_______x;
			___x____x__xx_xx__xxx__x.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xxxxx_xxxx_xxx__x__x = ___x____x__xx_xx__xxx__x.State == Xwt.CheckBoxState.On;
				if (DesktopMainWindow.___x___xxxxxx_x_xxx_xx__ != null)
					DesktopMainWindow.___x___xxxxxx_x_xxx_xx__._xxx__xxxxx_xxx___x_x__x._x_x_x___xx__x_xx_x_x__();
			};

			__xx_xxxxx_xxxxx__xx__xx.State = _x_xx__xx__x_xxx___x_xx_.Settings.____x__x_xx_xx_xxx_x_xxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xx_xxxxx_xxxxx__xx__xx.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings.____x__x_xx_xx_xxx_x_xxx = __xx_xxxxx_xxxxx__xx__xx.State == Xwt.CheckBoxState.On;
			};

			_xx_x__x__xx__x____xx__.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__x__x__x___x___x__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xx_x__x__xx__x____xx__.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__x__x__x___x___x__x = _xx_x__x__xx__x____xx__.State == Xwt.CheckBoxState.On;
			};

			_xxxxxxx_x__________xxx_.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxxx_xxx___xxxxx__xxxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xxxxxxx_x__________xxx_.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xxxx_xxx___xxxxx__xxxx = _xxxxxxx_x__________xxx_.State == Xwt.CheckBoxState.On;
			};

			_x__x__xx______xxxx_xx.State = _x_xx__xx__x_xxx___x_xx_.Settings._x_____x__xxx___xxx__xx_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x__x__xx______xxxx_xx.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x_____x__xxx___xxx__xx_ = _x__x__xx______xxxx_xx.State == Xwt.CheckBoxState.On;
			};

			__xx_x_xx_xxxxx_xx__x_.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxxxxx_____xx___xxxx__ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xx_x_xx_xxxxx_xx__x_.Toggled += delegate

			{
				// This checkbox writes no setting itself. The toggle is handed to a menu item
				// fetched through MainMenu.Get, along with a new argument object, so the change
				// takes the same route as that menu item.
				MainMenu.Get<_xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.__x__xx__x__x____x_xx__>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.__x_x_x__x___x_xxx_x_xxx));
			};

			_xx_xxxxx_xx___x_x___xx_.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__x____xxx_x__x_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xx_xxxxx_xx___x_x___xx_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__x____xxx_x__x_x = _xx_xxxxx_xx___x_x___xx_.State == Xwt.CheckBoxState.On;
				// After the setting is written, each DialogView returned by DesktopMainWindow
				// receives the call with false.
				foreach (DialogView _x_xxx_x_x__xxxx_xx__xx in DesktopMainWindow.__x_____x_xx___x_xx_xxxx())
				{
					_x_xxx_x_x__xxxx_xx__xx.__x___x___xxxxx_x_xx___x(false);
				}
			};

			// Windows only, like the Mac-only checkbox above.
			if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
			{
				_xx_x_x__x____xx______x_.State = _x_xx__xx__x_xxx___x_xx_.Settings.___x__xx___xxxx___x_xx__ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
				_xx_x_x__x____xx______x_.Toggled += delegate
				{
					_x_xx__xx__x_xxx___x_xx_.Settings.___x__xx___xxxx___x_xx__ = _xx_x_x__x____xx______x_.State == Xwt.CheckBoxState.On;
				};
			}

			__x_x____xxx__x_xxx.State = _x_xx__xx__x_xxx___x_xx_.Settings._x___x_xx_xx___x_____ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__x_x____xxx__x_xxx.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x___x_xx_xx___x_____ = __x_x____xxx__x_xxx.State == Xwt.CheckBoxState.On;
			};

			____x__x_______x______x_.State = _x_xx__xx__x_xxx___x_xx_.Settings.__x_xxx_x__xxxxxx___xxx_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			____x__x_______x______x_.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__x_xxx_x__xxxxxx___xxx_ = ____x__x_______x______x_.State == Xwt.CheckBoxState.On;
			};

			__xxxx__xxxxxx_xxxxx_x_x.State = _x_xx__xx__x_xxx___x_xx_.Settings._x_____x_____xx__xx__x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xxxx__xxxxxx_xxxxx_x_x.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x_____x_____xx__xx__x_ = __xxxx__xxxxxx_xxxxx_x_x.State == Xwt.CheckBoxState.On;
			};

			__xxx_x_xxx_____xx___x_.State = _x_xx__xx__x_xxx___x_xx_.Settings.___x_x__x_x________x___ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xxx_x_xxx_____xx___x_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.___x_x__x_x________x___ = __xxx_x_xxx_____xx___x_.State == Xwt.CheckBoxState.On;
			};

			// The state is loaded here, but the handler is attached only after the three widgets'
			// opacity has been set.
			__x_xx_x__x_xxxx___x_xx.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxx_xxxxxx___xxxxx__x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xxxxxxx_xx___x_xx_.Text = _x_xx__xx__x_xxx___x_xx_.Settings._x_xx__xxx_xxxx_x__x___;
			// Only the off case is handled at load: the three widgets are hidden by setting their
			// opacity to 0. When the setting is on, their opacity is left as it was.
			if (!_x_xx__xx__x_xxx___x_xx_.Settings._xxx_xxxxxx___xxxxx__x_)
			{
				____x____xxx__x_x_x_x_x_.Opacity = 0.0;
				_xxxxxxx_xx___x_xx_.Opacity = 0.0;
				_xx__x___x____x_xxx__xx_.Opacity = 0.0;
			}

			__x_xx_x__x_xxxx___x_xx.Toggled += delegate
			{
				bool _x__x_xx__xx___x_x_xxx = (__x_xx_x__x_xxxx___x_xx.State == Xwt.CheckBoxState.On);
				_x_xx__xx__x_xxx___x_xx_.Settings._xxx_xxxxxx___xxxxx__x_ = _x__x_xx__xx___x_x_xxx;
				// The three widgets follow the checkbox through opacity, 1 when on and 0 when off,
				// and then the shared refresh helper runs.
				____x____xxx__x_x_x_x_x_.Opacity = (_x__x_xx__xx___x_x_xxx ? 1 : 0);
				_xxxxxxx_xx___x_xx_.Opacity = (_x__x_xx__xx___x_x_xxx ? 1 : 0);
				_xx__x___x____x_xxx__xx_.Opacity = (_x__x_xx__xx___x_x_xxx ? 1 : 0);
				___xxx___xx_x__x___xxx__();
			};

			_xxxxxxx_xx___x_xx_.Changed += delegate
			{
				// The text is stored only if the validator accepts it, so a rejected entry leaves
				// the previous setting in place. The refresh helper runs in either case.
				if (_____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___._xx_xxx_x_xxxxx____xxxx(_xxxxxxx_xx___x_xx_.Text))
					_x_xx__xx__x_xxx___x_xx_.Settings._x_xx__xxx_xxxx_x__x___ = _xxxxxxx_xx___x_xx_.Text;

				___xxx___xx_x__x___xxx__();
			};

			// Runs the refresh once so that the page starts in the state the loaded settings
			// imply.
			___xxx___xx_x__x___xxx__();

			_x__x_____x_xx_xx_xxx___.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__xxx_xxx___x__xxxx_xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x__x_____x_xx_xx_xxx___.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xxx_xxx___x__xxxx_xx = _x__x_____x_xx_xx_xxx___.State == Xwt.CheckBoxState.On;
				// After storing the flag, this calls _xxxxx_xxx_xxx____x_x, which another checkbox
				// below also calls.
				_xxxxx_xxx_xxx____x_x();
			};

			// These two settings are copied into fields before any handler can change them. The
			// combo below edits the same two settings.
			__x____x___x_xx___xx__xx = _x_xx__xx__x_xxx___x_xx_.Settings.__xxx_xxxxxx_xxxx;
			___x_x_xx__xxx_x_x_xxxx = _x_xx__xx__x_xxx___x_xx_.Settings._x_xxxx_xxx_xx___xx__x;

			// The combo has two layouts. When the platform check is false, it has two rows and
			// edits only the second setting: row 1 means true and row 0 means false.
			if (!_x_xx__xx__x_xxx___x_xx_.Platform._x_______x_x_x____xxx_xx())
			{
				___x_xxx___xx_xx_xxxxxx_.SelectedIndex = _x_xx__xx__x_xxx___x_xx_.Settings._x_xxxx_xxx_xx___xx__x ? 1 : 0;
				___x_xxx___xx_xx_xxxxxx_.SelectionChanged += delegate
				{
					_x_xx__xx__x_xxx___x_xx_.Settings._x_xxxx_xxx_xx___xx__x = ___x_xxx___xx_xx_xxxxxx_.SelectedIndex == 1;
				};
			}

			else
			{
				// With three rows, row 0 means the first setting is true whatever the second
				// holds. Rows 1 and 2 mean the first setting is false and the second is false or
				// true. For example, first false and second true selects row 2.
				if (_x_xx__xx__x_xxx___x_xx_.Settings.__xxx_xxxxxx_xxxx)
				{
					___x_xxx___xx_xx_xxxxxx_.SelectedIndex = 0;
				}
				else
				{
					___x_xxx___xx_xx_xxxxxx_.SelectedIndex = _x_xx__xx__x_xxx___x_xx_.Settings._x_xxxx_xxx_xx___xx__x ? 2 : 1;
				}
				___x_xxx___xx_xx_xxxxxx_.SelectionChanged += delegate
				{
					// Choosing row 0 sets only the first setting and leaves the second at its last
					// value. Switching to row 1 or 2 then overwrites the second setting.
					if (___x_xxx___xx_xx_xxxxxx_.SelectedIndex == 0)
					{
						_x_xx__xx__x_xxx___x_xx_.Settings.__xxx_xxxxxx_xxxx = true;
					}
					else
					{
						_x_xx__xx__x_xxx___x_xx_.Settings.__xxx_xxxxxx_xxxx = false;
						_x_xx__xx__x_xxx___x_xx_.Settings._x_xxxx_xxx_xx___xx__x = ___x_xxx___xx_xx_xxxxxx_.SelectedIndex == 2;
					}
				};
			}

			// The setting is copied into the field before the checkbox can change it.
			_xxxxx_x________xxxxx_x_ = _x_xx__xx__x_xxx___x_xx_.Settings.__xx_xx___xxx_x_xxx__x;
			_xx_xx___xxx_xx_xxx_xx.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xx_xx___xxx_x_xxx__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xx_xx___xxx_xx_xxx_xx.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xx_xx___xxx_x_xxx__x = _xx_xx___xxx_xx_xxx_xx.State == Xwt.CheckBoxState.On;
			};

			_xxxx___xxx_x_xxxx___xx_.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xx_xxx_xxxxx______x___ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xxxx___xxx_x_xxxx___xx_.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xx_xxx_xxxxx______x___ = _xxxx___xxx_x_xxxx___xx_.State == Xwt.CheckBoxState.On;
				// Writes the setting and then calls _x_x_____x_xx___xxxx_x__, the helper that
				// several checkboxes and combos below also call after writing.
				_x_x_____x_xx___xxxx_x__();
			};

			__xx__xxx_xxx_xxxxx_x___.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxxx_xx_xxx___x____xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xx__xxx_xxx_xxxxx_x___.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxxx_xx_xxx___x____xx = __xx__xxx_xxx_xxxxx_x___.State == Xwt.CheckBoxState.On;
				_xxxxx_xxx_xxx____x_x();
			};

			_x_x__xx_x__xxx__x_xx__x.State = _x_xx__xx__x_xxx___x_xx_.Settings.___x_xx____xx_xxx_____ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x_x__xx_x__xxx__x_xx__x.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings.___x_xx____xx_xxx_____ = _x_x__xx_x__xxx__x_xx__x.State == Xwt.CheckBoxState.On;
			};

			_x__x_xxx__x___x_x_x__.State = _x_xx__xx__x_xxx___x_xx_.Settings._x_xxx__xx_x_x__x_x__xx_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x__x_xxx__x___x_x_x__.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x_xxx__xx_x_x__x_x__xx_ = _x__x_xxx__x___x_x_x__.State == Xwt.CheckBoxState.On;
				_x_x_____x_xx___xxxx_x__();
			};

			_xx__xxx___xxx_x___x_.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__xxx_x_xxx_x____xx__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xx__xxx___xxx_x___x_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xxx_x_xxx_x____xx__x = _xx__xxx___xxx_x___x_.State == Xwt.CheckBoxState.On;
				_x_x_____x_xx___xxxx_x__();
			};

			__xxxxxx_xxx_xxxx_x_xx.State = _x_xx__xx__x_xxx___x_xx_.Settings._xx_x_xxxx_x_xxx___ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xxxxxx_xxx_xxxx_x_xx.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xx_x_xxxx_x_xxx___ = __xxxxxx_xxx_xxxx_x_xx.State == Xwt.CheckBoxState.On;

				// GetBrainViews is called with Guid.Empty, and each view it returns has its inner
				// object called with true.
				foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
				{
					_xx_x___xxxxx_xxx___x_x__x._xxx__xxxxx_xxx___x_x__x.__xxxxxx_____xx___xx(true);
				}

			};

			// The combo's row index is the enum's numeric value, so the rows must be in the same
			// order as the enum's values. The handler casts the index straight back to the enum.
			___xx_____x__xx__x_x_xxx.SelectedIndex = (int)(int)_x_xx__xx__x_xxx___x_xx_.Settings._x_x___x_x_x___x__xx__xx;
			___xx_____x__xx__x_x_xxx.SelectionChanged += delegate

			{
				// After the value is stored, each view returned by GetBrainViews has its inner
				// object updated through the same call.
				_x_xx__xx__x_xxx___x_xx_.Settings._x_x___x_x_x___x__xx__xx = (_xx_x_____x___x.__xx_x_x____xxxxxxxx____)___xx_____x__xx__x_x_xxx.SelectedIndex;
				foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
				{
					_xx_x___xxxxx_xxx___x_x__x._xxx__xxxxx_xxx___x_x__x.__xx_x__xxxxx__xx____xx_();
				}

			};

			__x__x__xxx___xx_x__x.SelectedIndex = (int)(int)_x_xx__xx__x_xxx___x_xx_.Settings.__xx__x______xx__x___;
			__x__x__xxx___xx_x__x.SelectionChanged += delegate
			{
				// Uses the same index-to-enum mapping as above, but with no refresh.
				_x_xx__xx__x_xxx___x_xx_.Settings.__xx__x______xx__x___ = (Ixlerio._________xxx__x__xx_x_)__x__x__xxx___xx_x__x.SelectedIndex;
			};

			_xxxxxx_xx_x_____xxx__xx.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxx___x___xx_____x_xxxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xxxxxx_xx_x_____xxx__xx.Toggled += delegate

			{
				// The menu command runs only when the new checkbox state differs from the stored
				// setting, so a state change that already matches the setting does nothing. The
				// handler itself writes no setting.
				if (_x_xx__xx__x_xxx___x_xx_.Settings._xxx___x___xx_____x_xxxx != (_xxxxxx_xx_x_____xxx__xx.State == Xwt.CheckBoxState.On))
				{
					MainMenu.Get<_xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._x__xx_x__x_xxx______xx>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
				}
			};

			____xxxxxxxxxxx_x_____.State = _x_xx__xx__x_xxx___x_xx_.Settings._xx__xxx___x_xxxxxx_xxxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			____xxxxxxxxxxx_x_____.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xx__xxx___x_xxxxxx_xxxx = ____xxxxxxxxxxx_x_____.State == Xwt.CheckBoxState.On;
				_x_x_____x_xx___xxxx_x__();
			};

			if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
			{
				// Inverted binding: the box is On when the setting is false, and the handler
				// stores the negation of the box state.
				___x__xxxx____x_____xx_.State = !_x_xx__xx__x_xxx___x_xx_.Settings._xx_xxxx_xx__xxxxxx_xx_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
				___x__xxxx____x_____xx_.Toggled += delegate
				{
					_x_xx__xx__x_xxx___x_xx_.Settings._xx_xxxx_xx__xxxxxx_xx_ = !(___x__xxxx____x_____xx_.State == Xwt.CheckBoxState.On);
					_x_x_____x_xx___xxxx_x__();
				};
			}

			// Follows the same rule that the row index equals the enum value. The two combos below
			// share one enum type but store separate settings.
			_xxxx_x_x_xx_x_x__x_____.SelectedIndex = (int)(int)_x_xx__xx__x_xxx___x_xx_.Settings._xx_x__x__xxx_xxxx__xxx;
			_xxxx_x_x_xx_x_x__x_____.SelectionChanged += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xx_x__x__xxx_xxxx__xxx = (_xx_x_____x___x._xxxxxxxxx_x_xxxxx_x_xxx)_xxxx_x_x_xx_x_x__x_____.SelectedIndex;
			};

			___x_x____x___xx.SelectedIndex = (int)(int)_x_xx__xx__x_xxx___x_xx_.Settings._xxx_x__x___x_x___xxxx_;
			___x_x____x___xx.SelectionChanged += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xxx_x__x___x_x___xxxx_ = (_xx_x_____x___x.__x__x_xxxx_x____x_____)___x_x____x___xx.SelectedIndex;
				_x_x_____x_xx___xxxx_x__();
			};

			____x__xx_xx_xx___x__x_.SelectedIndex = (int)(int)_x_xx__xx__x_xxx___x_xx_.Settings._______xx__x_xxxxxx__xx;
			____x__xx_xx_xx___x__x_.SelectionChanged += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._______xx__x_xxxxxx__xx = (_xx_x_____x___x.__x__x_xxxx_x____x_____)____x__xx_xx_xx___x__x_.SelectedIndex;
				_x_x_____x_xx___xxxx_x__();
			};

			// This combo is driven by item objects rather than indexes, so each of the three enum
			// values is matched to its item by hand. A stored value outside these three cases
			// leaves the combo's selection as it was.
			_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__ _x_xxxx_xx_xx_x_x_x__ = _x_xx__xx__x_xxx___x_xx_.Settings.____x___x___xxx___xx_x__;
			switch (_x_xxxx_xx_xx_x_x_x__)
			{
				case _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__.___x__x_xxxxxx___xx_x__:
				{
					__xx__x_xxxx__x_x___x_x.SelectedItem = _xx__x_xx_xx_xxxxxx__x_x;
					break;
				}

				case _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__.__x___x_xx_x____x___x_x:
				{
					__xx__x_xxxx__x_x___x_x.SelectedItem = _x_xxx_xx__xx__xx_x_xxx_;
					break;
				}

				case _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__.__xx_x__xx__xxxxx_x_:
				{
					__xx__x_xxxx__x_x___x_x.SelectedItem = _x__x_xx_xxx_____xx_x___;
					break;
				}
			}


			__xx__x_xxxx__x_x___x_x.SelectionChanged += delegate

			{
				// The reverse mapping compares the selected item with the same three items using
				// Equals. If none of them matches, the setting is left unchanged.
				if (__xx__x_xxxx__x_x___x_x.SelectedItem.Equals(_x__x_xx_xxx_____xx_x___))
				{
					_x_xx__xx__x_xxx___x_xx_.Settings.____x___x___xxx___xx_x__ = _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__.__xx_x__xx__xxxxx_x_;
				}

				else if (__xx__x_xxxx__x_x___x_x.SelectedItem.Equals(_x_xxx_xx__xx__xx_x_xxx_))
				{
					_x_xx__xx__x_xxx___x_xx_.Settings.____x___x___xxx___xx_x__ = _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__.__x___x_xx_x____x___x_x;
				}

				else if (__xx__x_xxxx__x_x___x_x.SelectedItem.Equals(_xx__x_xx_xx_xxxxxx__x_x))
				{
					_x_xx__xx__x_xxx___x_xx_.Settings.____x___x___xxx___xx_x__ = _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__.___x__x_xxxxxx___xx_x__;
				}
			};

			// A two-item combo that stands for a boolean: the first item means true, and any other
			// selection means false.
			__xxx__x_____xxxxx______.SelectedItem = _x_xx__xx__x_xxx___x_xx_.Settings._x_x_x____xxxx_____x_x_x ? __xx_xx_xx__x__xxxx_x___ : _x____x_______x_x_x_xx__;
			__xxx__x_____xxxxx______.SelectionChanged += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x_x_x____xxxx_____x_x_x = __xxx__x_____xxxxx______.SelectedItem.Equals(__xx_xx_xx__x__xxxx_x___);
			};

			{
				// The three labels are fetched once through GetText, and the handler compares
				// selections against these same local strings.
				string _xx__xx___x_x_xxxx_x_x_ = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("|V'!;<L9\u0002\u0012\u0018àþöôÂÍÜ\u0098ó¡½·«", ""), 0, false);
				string __xx_xxx__x___xxx____x = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("vP!+!2r3\u0018\u0014\u001E\u001AôèúøÇÚ\u009EöÒ²\u00ADª©", "W\t\u0094="), 0, false);
				string _x__x___x__x_xx_xxxxx_ = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç¿\u0099\u0092\u007FKf~G|@S_1) ", "ÁÃqt6Ðñ\u009B]Ü"), 0, false);
				// The combo encodes two flags. First flag off selects the first label whatever the
				// second flag holds. First on and second off selects the second label. Both on
				// selects the third label.
				if (!_x_xx__xx__x_xxx___x_xx_.Settings._xx_xxx__x_xx_xxx__x___x)
					__x__x___x_xxxx_x__xx___.SelectedItem = _xx__xx___x_x_xxxx_x_x_;

				else if (!_x_xx__xx__x_xxx___x_xx_.Settings.__x___xxxxxxx_xx_xxxxx__)
					__x__x___x_xxxx_x__xx___.SelectedItem = __xx_xxx__x___xxx____x;

				else
					__x__x___x_xxxx_x__xx___.SelectedItem = _x__x___x__x_xx_xxxxx_;

				__x__x___x_xxxx_x__xx___.SelectionChanged += delegate
				{
					// The item's ToString is compared with == on strings, which compares contents,
					// so an item only needs the same text as one of the labels. Choosing the first
					// label clears both flags.
					string _x_x_x__xx___xx_xxxxxxx = __x__x___x_xxxx_x__xx___.SelectedItem.ToString();

					if (_x_x_x__xx___xx_xxxxxxx == __xx_xxx__x___xxx____x)
					{
						_x_xx__xx__x_xxx___x_xx_.Settings._xx_xxx__x_xx_xxx__x___x = true;
						_x_xx__xx__x_xxx___x_xx_.Settings.__x___xxxxxxx_xx_xxxxx__ = false;
					}

					else if (_x_x_x__xx___xx_xxxxxxx == _x__x___x__x_xx_xxxxx_)
					{
						_x_xx__xx__x_xxx___x_xx_.Settings._xx_xxx__x_xx_xxx__x___x = true;
						_x_xx__xx__x_xxx___x_xx_.Settings.__x___xxxxxxx_xx_xxxxx__ = true;
					}

					else if (_x_x_x__xx___xx_xxxxxxx == _xx__xx___x_x_xxxx_x_x_)
					{
						_x_xx__xx__x_xxx___x_xx_.Settings._xx_xxx__x_xx_xxx__x___x = false;
						_x_xx__xx__x_xxx___x_xx_.Settings.__x___xxxxxxx_xx_xxxxx__ = false;
					}
				};
			}

			// A stored value that the combo does not list is replaced before it is selected. The
			// replacement is the enum value whose number is 3, turned into text, which gives its
			// member name, or the digits if the enum has no such member.
			if (!_____x_x_x_x_x__xx_xx_.Items.Contains(_x_xx__xx__x_xxx___x_xx_.Settings._x___x_x_x_xx_x__x_xxxxx))
				_x_xx__xx__x_xxx___x_xx_.Settings._x___x_x_x_xx_x__x_xxxxx = ((_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxx_x_x____x_x_xxx_x_x)3).ToString();

			_____x_x_x_x_x__xx_xx_.SelectedItem = _x_xx__xx__x_xxx___x_xx_.Settings._x___x_x_x_xx_x__x_xxxxx;
			_____x_x_x_x_x__xx_xx_.SelectionChanged += delegate
			{
				// Stores the item's text, which is the same string form checked above.
				_x_xx__xx__x_xxx___x_xx_.Settings._x___x_x_x_xx_x__x_xxxxx = _____x_x_x_x_x__xx_xx_.SelectedItem.ToString();
			};

			// This checkbox may be absent, so it is bound only when it exists.
			if (_xx____x___x___xxx__xx__ != null)
			{
				_xx____x___x___xxx__xx__.State = _x_xx__xx__x_xxx___x_xx_.Settings._____xxxxxxx___x___x_x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
				_xx____x___x___xxx__xx__.Toggled += delegate
				{
					_x_xx__xx__x_xxx___x_xx_.Settings._____xxxxxxx___x___x_x_ = _xx____x___x___xxx__xx__.State == Xwt.CheckBoxState.On;
				};
			}

			// The setting is copied into the field before the checkbox can change it.
			_x_x___xx____xx_________ = _x_xx__xx__x_xxx___x_xx_.Settings._x_xxxxxxxx____x__x_x_x_;
			____x___xx__xxx_.State = _x_xx__xx__x_xxx___x_xx_.Settings._x_xxxxxxxx____x__x_x_x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			____x___xx__xxx_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x_xxxxxxxx____x__x_x_x_ = ____x___xx__xxx_.State == Xwt.CheckBoxState.On;
				// The new value is stored first and then passed to the platform object, so the two
				// agree after each toggle.
				_x_xx__xx__x_xxx___x_xx_.Platform._x__x_______x___xxxx___(_x_xx__xx__x_xxx___x_xx_.Settings._x_xxxxxxxx____x__x_x_x_);
			};

			__xx____xxx____x_______ = _x_xx__xx__x_xxx___x_xx_.Settings.____x_xx______x_xx____xx;
			_xx_x__xx__x_xx__xx_x.State = _x_xx__xx__x_xxx___x_xx_.Settings.____x_xx______x_xx____xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xx_x__xx__x_xx__xx_x.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.____x_xx______x_xx____xx = _xx_x__xx__x_xx__xx_x.State == Xwt.CheckBoxState.On;
			};

			__xxxx_x__x___x__xxxx.State = _x_xx__xx__x_xxx___x_xx_.Settings._xx__x__xx_xx__xxx_xx_xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xxxx_x__x___x__xxxx.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xx__x__xx_xx__xxx_xx_xx = __xxxx_x__x___x__xxxx.State == Xwt.CheckBoxState.On;
				// After the write, two helpers run in this order: first _xx__xxxxx___xx__xx__,
				// then _x_x_____x_xx___xxxx_x__.
				_xx__xxxxx___xx__xx__();
				_x_x_____x_xx___xxxx_x__();
			};

			__x_x_x__x___xx_x_xx_.State = _x_xx__xx__x_xxx___x_xx_.Settings._xx____x__x_xxx_x_xxx__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__x_x_x__x___xx_x_xx_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xx____x__x_xxx_x_xxx__x = __x_x_x__x___xx_x_xx_.State == Xwt.CheckBoxState.On;
				_x_x_____x_xx___xxxx_x__();
			};

			// The stored value is copied into the field. The combo's rows follow the order of the
			// list on __xx__x___x__x__x_x____x, so the row is found with IndexOf and the value is
			// read back by index.
			_x_xx_xxxx____xxxxx__xx = _x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x_____xxx_____x_x_;
			__x___x______x__x_x.SelectedIndex = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x._x_xx_xxx_x_x_x______xx_.IndexOf(_x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x_____xxx_____x_x_);
			__x___x______x__x_x.SelectionChanged += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x_____xxx_____x_x_ = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x._x_xx_xxx_x_x_x______xx_[__x___x______x__x_x.SelectedIndex];
			};

			__x_______x_xxx__x__xx_ = _x_xx__xx__x_xxx___x_xx_.Settings._xx_x__xx_x_xx_xxxxx_x;
			// Uses the same list-position mapping, with a list on
			// Ixlerio._x_xxx_x___x_x_xxxxx_xxx.
			_x_x_xx__xx__x_xx_xxx_x.SelectedIndex = Ixlerio._x_xxx_x___x_x_xxxxx_xxx.______x__x__x__xxx_xx.IndexOf(_x_xx__xx__x_xxx___x_xx_.Settings._xx_x__xx_x_xx_xxxxx_x);
			_x_x_xx__xx__x_xx_xxx_x.SelectionChanged += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xx_x__xx_x_xx_xxxxx_x = Ixlerio._x_xxx_x___x_x_xxxxx_xxx.______x__x__x__xxx_xx[_x_x_xx__xx__x_xx_xxx_x.SelectedIndex];
			};

			// This text is filled once when the page loads.
			___x____xx___xx_x__xxxx.Text = _x_xx__xx__x_xxx___x_xx_._xx____xxxxx___xxxx_x_xx();

			_xx_x__x_x_x_xxxxxx_xx.Clicked += delegate
			{
				// Asks a question with two choices and continues only when the answer equals the
				// localized text of one particular choice. Any other answer does nothing.
				if (_x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("Ws@D@Q\u0013\u001497?\u0005\u0015\u000B\u001B\u001Fæù¿Û÷ÇÃÓÞ\u0091½¿¥¿\u0082\u0089¿\u0095ahd~qK{RH/!!1", "\u009B\u0015%=¾Ê\u000Bé`"), 0, false), _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("CgtpLM\u001FhM#+1)\u0007\u0007\u0013\u0012\r«ÏûûÏÏÊåÉ«¹³¾\u0085«\u0081\u0096\u009Dpb}wwF\\[U--", "áiLo6"), 1, false), new string[]
				{
					_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("_Q_FV.i\r42\0\u000F\u001D", "þL\u008FBb¡_d"), 0, false),
					_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("jZBI+%|\u0016+", ""), 0, false),
				}) == _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("1\u000Fõüàø³ëà", "Ii-\u0093|Ç\u0002Ù"), 0, false))
				{

					Xwt.SelectFolderDialog _xxx_x__xxxxxxxxx_ = new Xwt.SelectFolderDialog(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("", "§¤©çW¡\u0015µátñ\u009Bw"), 0, false));
					// Run returns false when the folder dialog is cancelled, and the handler then
					// stops without changing anything.
					if (!_xxx_x__xxxxxxxxx_.Run(DesktopMainWindow.Current))
						return;

					// Passes the chosen folder and false to the method on
					// _x_xx__xx__x_xxx___x_xx_.
					_x_xx__xx__x_xxx___x_xx_._x_xxxxxxx_xxx_xxx__xxxx(_xxx_x__xxxxxxxxx_.Folder, false);
				}
			};

			// The stored path is copied into the field before any handler below changes it.
			__xx___xx__x___x_x = _x_xx__xx__x_xxx___x_xx_.Settings.__x_____x__xxx_x_xx____x;
			_x_xx___x_x_x__xxx__xx_x.Text = _x_xx__xx__x_xxx___x_xx_.__xxx__x__xxx_xx___x___x._x__x_x__x_xxxx_x___xx__;
			__xxxxx_x_x__x___x__xx_x.Clicked += delegate

			{
				Xwt.SelectFolderDialog _xxx_x_xx_x__x___xxxxxx = new Xwt.SelectFolderDialog(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("", "\u001C¤/çpº¯\u001B¸Í"), 0, false));
				if (!_xxx_x_xx_x__x___xxxxxx.Run(DesktopMainWindow.Current))
					return;

				// The stored path is the chosen folder joined with a fixed name, not the folder
				// itself. The text box and the setting receive the same string.
				string _xx__x_______xxxxx___x = System.IO.Path.Combine(_xxx_x_xx_x__x___xxxxxx.Folder, _x_xx__x_x_x_____xx_x___("£\u0094qaxvx", ">7_ "));
				_x_xx___x_x_x__xxx__xx_x.Text = _xx__x_______xxxxx___x;
				_x_xx__xx__x_xxx___x_xx_.Settings.__x_____x__xxx_x_xx____x = _xx__x_______xxxxx___x;
			};

			// A null path means the checkbox is On, and a stored path means Off. The helper then
			// brings the dependent controls in line with the box.
			__xxxx____xx__x_xxxxx___.State = _x_xx__xx__x_xxx___x_xx_.Settings.__x_____x__xxx_x_xx____x == null ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x__x____x____xx_x___xxx();
			__xxxx____xx__x_xxxxx___.Toggled += delegate
			{
				// Ticking the box clears the stored path. Unticking does not store a path: it only
				// asks a question, and if the answer matches the expected choice the box is ticked
				// again. If that re-tick raises Toggled, the nested pass finds the path already
				// null and does nothing more. A path is stored only through the folder button.
				if (__xxxx____xx__x_xxxxx___.State == Xwt.CheckBoxState.On && _x_xx__xx__x_xxx___x_xx_.Settings.__x_____x__xxx_x_xx____x != null)
					_x_xx__xx__x_xxx___x_xx_.Settings.__x_____x__xxx_x_xx____x = null;

				else if (__xxxx____xx__x_xxxxx___.State == Xwt.CheckBoxState.Off && _x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("", ""), 0, false), _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("", "â¯kº±ñ\u001Dq¨"), 1, false), new string[]
				{
					_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("ûµ³ºº²Í©\u0090\u0096cbb", "(ª\u009FG/Â"), 0, false),
					_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("ðÌ´³¡»ò¬¡", "÷[g÷\u0005Áî\r"), 0, false),
				}) == _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x_xx__x_x_x_____xx_x___("´\u0088qx|t\u000FkNX^!'", "ÒniLª¤5\u0002\""), 0, false))

					__xxxx____xx__x_xxxxx___.State = Xwt.CheckBoxState.On;

				// Runs after either branch, so the dependent controls follow the box's final
				// state.
				_x__x____x____xx_x___xxx();
			};

			____x_x__xx_xxxxx_______.State = _x_xx__xx__x_xxx___x_xx_.Settings._x_x___xxx_x______xxx__ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			____x_x__xx_xxxxx_______.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x_x___xxx_x______xxx__ = ____x_x__xx_xxxxx_______.State == Xwt.CheckBoxState.On;
				// Both checkboxes here rerun the same helper and then the same method on
				// _x_x_xx___x_xx_xxxx_x__x.
				______xxx___xx____xx_x_x();
				_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xxxx______x_______x_xx_();
			};

			_xxxxxx_x__xx_x____xxxx_.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x____x__x___xxx_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xxxxxx_x__xx_x____xxxx_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x____x__x___xxx_x = _xxxxxx_x__xx_x____xxxx_.State == Xwt.CheckBoxState.On;
				______xxx___xx____xx_x_x();
				_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xxxx______x_______x_xx_();
			};

			_x_xx_xxx_x_x_x_xx___x.Text = _x_xx__xx__x_xxx___x_xx_.Settings.__xxxx___xxx___xxxxx_x_x;
			_x_xx_xxx_x_x_x_xx___x.Changed += delegate

			{
				// Changed fires on each edit of the text, so the setting write and the method call
				// happen once per change. The text boxes and the password box below work the same
				// way.
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxxx___xxx___xxxxx_x_x = _x_xx_xxx_x_x_x_xx___x.Text;
				_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xxxx______x_______x_xx_();
			};

			__xx_xx__x__x_xxxxx__x_x.Text = _x_xx__xx__x_xxx___x_xx_.Settings.___xx_xxx___x_xx_x_x_x__;
			__xx_xx__x__x_xxxxx__x_x.Changed += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.___xx_xxx___x_xx_x_x_x__ = __xx_xx__x__x_xxxxx__x_x.Text;
				_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xxxx______x_______x_xx_();
			};

			__x_____xx______xxx__xx_.Text = _x_xx__xx__x_xxx___x_xx_.Settings._x__xxxx__xx_xxx_x_xxxx;
			__x_____xx______xxx__xx_.Changed += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xxxx__xx_xxx_x_xxxx = __x_____xx______xxx__xx_.Text;
				_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xxxx______x_______x_xx_();
			};

			_____xx_____xxxxxxx_x__x.Password = _x_xx__xx__x_xxx___x_xx_.Settings._xx___xxx___xx__xx___x_x;
			_____xx_____xxxxxxx_x__x.Changed += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xx___xxx___xx__xx___x_x = _____xx_____xxxxxxx_x__x.Password;
				_x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x._xxxx______x_______x_xx_();
			};

			______xxx___xx____xx_x_x();
			// The helper runs before the selection is set. The selection is the stored float
			// formatted with a fixed format string, so the combo's items must use the same format
			// to match.
			_xx_x_xx______x__xxxx__.SelectedItem = _x_xx__xx__x_xxx___x_xx_.Settings._____xxx_xx__x_xxxxxx___.ToString(_x_xx__x_x_x_____xx_x___("ÛÜÉ", ""));

			_xx_x_xx______x__xxxx__.SelectionChanged += delegate
			{
				// TryParse uses the current culture. An item that does not parse leaves both the
				// setting and the views untouched. A parsed value is stored and then written
				// directly into each view's inner object.
				if (float.TryParse(_xx_x_xx______x__xxxx__.SelectedItem.ToString(), out float _x_x__x_x_x_xx_xxxxxx___))
				{
					_x_xx__xx__x_xxx___x_xx_.Settings._____xxx_xx__x_xxxxxx___ = _x_x__x_x_x_xx_xxxxxx___;
					foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
					{
						_xx_x___xxxxx_xxx___x_x__x._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__._x_x__x_x_x_xx_xxxxxx___ = _x_x__x_x_x_xx_xxxxxx___;
					}

				}

			};

			_x__xxx_x___xx_x___x_x_.SelectedItem = _x_xx__xx__x_xxx___x_xx_.Settings._xxxx_____x_xxx__xx__x_x;
			_x__xxx_x___xx_x___x_x_.SelectionChanged += delegate

			{
				// The selected item is unboxed with a float cast, so the combo's items must be
				// boxed float values. Any other type throws InvalidCastException.
				_x_xx__xx__x_xxx___x_xx_.Settings._xxxx_____x_xxx__xx__x_x = (float)_x__xxx_x___xx_x___x_x_.SelectedItem;
				foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
				{
					_xx_x___xxxxx_xxx___x_x__x._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__._x___x_xx_xx____xx_x_x_();
				}

			};

			__x__x__x_x_xxx___.SelectedItem = _x_xx__xx__x_xxx___x_xx_.Settings.___xx___xx_x_xx__x__;
			__x__x__x_x_xxx___.SelectionChanged += delegate
			{
				// Follows the same unboxing rule, but with int items.
				_x_xx__xx__x_xxx___x_xx_.Settings.___xx___xx_x_xx__x__ = (int)__x__x__x_x_xxx___.SelectedItem;
				foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
				{
					_xx_x___xxxxx_xxx___x_x__x._xxx__xxxxx_xxx___x_x__x.__xxx_x_x_x____xx_xxxxxx();
				}

			};

			_xx_xx__x_x__x__x___xx.SelectedItem = _x_xx__xx__x_xxx___x_xx_.Settings.__xxx____xxx_x_________;
			_xx_xx__x_x__x__x___xx.SelectionChanged += delegate
			{
				// The selected item is cast to the enum, so the items must be values of that enum
				// type. The helper runs after the value is stored.
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxx____xxx_x_________ = (WelreLio._xx_x_____x___x._x__xx___xx_x__x_x___x_x)_xx_xx__x_x__x__x___xx.SelectedItem;
				_xx__xxxxx___xx__xx__();
			};

			_xxx___x_xx_x___x__xx_x_.SelectedItem = _x_xx__xx__x_xxx___x_xx_.Settings.____xxx_xxxxxxx_xxx__x_x;
			_xxx___x_xx_x___x__xx_x_.SelectionChanged += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.____xxx_xxxxxxx_xxx__x_x = (Ixlerio.__xx__xxxx_x_____xxxxxx)_xxx___x_xx_x___x__xx_x_.SelectedItem;
				foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
				{
					// Here the call goes to each view itself, not to its inner object as in the
					// handlers above.
					_xx_x___xxxxx_xxx___x_x__x.__x__xx__x_xx_____xx_xx_();
				}

			};

			__xxx__x__xxx___x__x__.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxxx_xx_xx_x__xx____x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xxx__x__xxx___x__x__.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxxx_xx_xx_x__xx____x_ = __xxx__x__xxx___x__x__.State == Xwt.CheckBoxState.On;
			};

			_xx_x__xxxxx_x__xx_x__x_.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__xx___xxx_xx___x___xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xx_x__xxxxx_x__xx_x__x_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xx___xxx_xx___x___xx = _xx_x__xxxxx_x__xx_x__x_.State == Xwt.CheckBoxState.On;
				// Each view is refreshed through its inner object, using the same call as several
				// checkboxes below.
				foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
				{
					_xx_x___xxxxx_xxx___x_x__x._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__._x___x_xx_xx____xx_x_x_();
				}
			};

			_xxxxx_x__x__x_x____xxx_.State = _x_xx__xx__x_xxx___x_xx_.Settings.___xx_xx__xxx__x_x_xx__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xxxxx_x__x__x_x____xxx_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.___xx_xx__xxx__x_x_xx__x = _xxxxx_x__x__x_x____xxx_.State == Xwt.CheckBoxState.On;
			};

			_xxxx___xx____x____xxxx.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxx___x___x__x_____x_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xxxx___xx____x____xxxx.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xxx___x___x__x_____x_x = _xxxx___xx____x____xxxx.State == Xwt.CheckBoxState.On;
			};

			_x_x__xxx____xx_xxx__x.State = _x_xx__xx__x_xxx___x_xx_.Settings.__x_x_x_xx____xx___x_xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x_x__xxx____xx_xxx__x.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__x_x_x_xx____xx___x_xx = _x_x__xxx____xx_xxx__x.State == Xwt.CheckBoxState.On;
			};

			__x_xxx__xx_xx___x_____x.State = _x_xx__xx__x_xxx___x_xx_.Settings.__x_x__x_x_x___xx_x___x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__x_xxx__xx_xx___x_____x.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__x_x__x_x_x___xx_x___x_ = __x_xxx__xx_xx___x_____x.State == Xwt.CheckBoxState.On;
			};

			// The helper runs once before the two handlers below are attached.
			__xx_xx__xxx___x_x___x_x();
			_xxx___x_x_x__xxxx__xx__.Toggled += delegate
			{
				// Toggles that happen while the box is insensitive are ignored, so a state placed
				// on it while it is disabled never reaches the setting. An accepted toggle reruns
				// the helper.
				if (_xxx___x_x_x__xxxx__xx__.Sensitive)
				{
					_x_xx__xx__x_xxx___x_xx_.Settings.__x____x_x_xx_xxx____x__ = _xxx___x_x_x__xxxx__xx__.State == Xwt.CheckBoxState.On;
					__xx_xx__xxx___x_x___x_x();
				}
			};

			__xxx_xx_xx___x__xxxxx_.Toggled += delegate
			{
				// Inverted binding: On stores false. The same helper reruns after each toggle.
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxx__xxxxx__x_xxx_xx = !(__xxx_xx_xx___x__xxxxx_.State == Xwt.CheckBoxState.On);
				__xx_xx__xxx___x_x___x_x();

			};

			_____x_x_x_x_x__x_____xx.State = _x_xx__xx__x_xxx___x_xx_.Settings.____xx_xx_xxx___x_x_____ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_____x_x_x_x_x__x_____xx.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.____xx_xx_xxx___x_x_____ = _____x_x_x_x_x__x_____xx.State == Xwt.CheckBoxState.On;
				_xx__xxxxx___xx__xx__();
				// Parent–child binding: this box enables the next checkbox, which keeps its own
				// value while greyed out.
				____xx____x_xx__x__x.Sensitive = _x_xx__xx__x_xxx___x_xx_.Settings.____xx_xx_xxx___x_x_____;
			};

			____xx____x_xx__x__x.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxx_x_xxxx___xx____xx_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			____xx____x_xx__x__x.Sensitive = _x_xx__xx__x_xxx___x_xx_.Settings.____xx_xx_xxx___x_x_____;
			____xx____x_xx__x__x.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xxx_x_xxxx___xx____xx_x = ____xx____x_xx__x__x.State == Xwt.CheckBoxState.On;
				_xx__xxxxx___xx__xx__();
			};

			__x____xxx_x__xxxxxx___.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxxxxx_x___x_x__x___ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;

			__x____xxx_x__xxxxxx___.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxxxxx_x___x_x__x___ = __x____xxx_x__xxxxxx___.State == Xwt.CheckBoxState.On;
			};

			_xxx_xx_xxxx___x_x_x_x_.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xx__x_____xxx__x_x____ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xxx_xx_xxxx___x_x_x_x_.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xx__x_____xxx__x_x____ = _xxx_xx_xxxx___x_x_x_x_.State == Xwt.CheckBoxState.On;

				// After the write, each view's inner object is refreshed.
				foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
				{
					_xx_x___xxxxx_xxx___x_x__x._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__._x___x_xx_xx____xx_x_x_();
				}

			};

			_x__x__xx_xx__x_x_x___x_.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxxxx___xxx____xxx_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x__x__xx_xx__x_x_x___x_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xxxxx___xxx____xxx_x = _x__x__xx_xx__x_x_x___x_.State == Xwt.CheckBoxState.On;
			};

			__xxxx_xxx__xxxxxx_xx_.State = _x_xx__xx__x_xxx___x_xx_.Settings.___x_xxx__x___x__xxxx_x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xxxx_xxx__xxxxxx_xx_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.___x_xxx__x___x__xxxx_x_ = __xxxx_xxx__xxxxxx_xx_.State == Xwt.CheckBoxState.On;
				_xx__xxxxx___xx__xx__();
			};

			// A two-item combo that stands for a boolean: the first item means true, and any other
			// selection means false.
			_xxxx___x__xx__x_xxxxxx_.SelectedItem = _x_xx__xx__x_xxx___x_xx_.Settings.__x__xx_x__xxx_xxx_xx_x_ ? _xx___x_x____x_xxx____ : ___xxx__x_xx___x__xxxx_x;
			_xxxx___x__xx__x_xxxxxx_.SelectionChanged += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__x__xx_x__xxx_xxx_xx_x_ = _xxxx___x__xx__x_xxxxxx_.SelectedItem.Equals(_xx___x_x____x_xxx____);
			};


			__xxx____x_x_x__x__xxxxx.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxxxx_x_x_xxx_xxxxx_xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xxx____x_x_x__x__xxxxx.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xxxxx_x_x_xxx_xxxxx_xx = __xxx____x_x_x__x__xxxxx.State == Xwt.CheckBoxState.On;
			};

			_____x_xxxx_xxx___x_xxx_.State = _x_xx__xx__x_xxx___x_xx_.Settings.____xxx__xxx__xxx_x_x_xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_____x_xxxx_xxx___x_xxx_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.____xxx__xxx__xxx_x_x_xx = _____x_xxxx_xxx___x_xxx_.State == Xwt.CheckBoxState.On;
			};

			_xx__x__x_xxxx____x_x___.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxxxx__x___x_xxxx__xxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xx__x__x_xxxx____x_x___.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxxxx__x___x_xxxx__xxx = _xx__x__x_xxxx____x_x___.State == Xwt.CheckBoxState.On;

				foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
				{
					// Makes the same call with true on each view's inner object, as an earlier
					// checkbox does.
					_xx_x___xxxxx_xxx___x_x__x._xxx__xxxxx_xxx___x_x__x.__xxxxxx_____xx___xx(true);
				}

			};

			__xx__xx___x__x____xx_.State = _x_xx__xx__x_xxx___x_xx_.Settings.__x___x_x_xx_xxxxxxx___ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xx__xx___x__x____xx_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__x___x_x_xx_xxxxxxx___ = __xx__xx___x__x____xx_.State == Xwt.CheckBoxState.On;

				foreach (_x___xxx_xxx_x_xx_x___xx _xx_x___xxxxx_xxx___x_x__x in DesktopMainWindow.GetBrainViews(Guid.Empty))
				{
					_xx_x___xxxxx_xxx___x_x__x._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__._x___x_xx_xx____xx_x_x_();
				}

			};

			_x_x_x__x__xx___x_x___.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxxxx_x__xxx______x___ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x_x_x__x__xx___x_x___.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxxxx_x__xxx______x___ = _x_x_x__x__xx___x_x___.State == Xwt.CheckBoxState.On;
				// These three checkboxes each rerun _xx__xxxxx___xx__xx__ after writing their
				// setting.
				_xx__xxxxx___xx__xx__();
			};

			_____x______x_x__xx_x_xx.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xx_xx_xxxxx_xxx_x____x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_____x______x_x__xx_x_xx.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xx_xx_xxxxx_xxx_x____x = _____x______x_x__xx_x_xx.State == Xwt.CheckBoxState.On;
				_xx__xxxxx___xx__xx__();
			};

			_x___xx___x___x_x_x__x_x.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxx____xxx_x___xxxx__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_x___xx___x___x_x_x__x_x.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxx____xxx_x___xxxx__x = _x___xx___x___x_x_x__x_x.State == Xwt.CheckBoxState.On;
				_xx__xxxxx___xx__xx__();
			};

			// From here to the end, each checkbox is a plain binding that only writes its own
			// setting.
			__xxx_x_xxx___xx___x_x__.State = _x_xx__xx__x_xxx___x_xx_.Settings._x_xx_xxx___xx_xxxx__xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xxx_x_xxx___xx___x_x__.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x_xx_xxx___xx_xxxx__xx = __xxx_x_xxx___xx___x_x__.State == Xwt.CheckBoxState.On;
			};

			__xx_x__xxxxxx_____x__.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__x__xxx__x_x_____x__ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			__xx_x__xxxxxx_____x__.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__x__xxx__x_x_____x__ = __xx_x__xxxxxx_____x__.State == Xwt.CheckBoxState.On;
			};

			____xx____x_x_____x_xx_.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__xxx_x________xxxxxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			____xx____x_x_____x_xx_.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xxx_x________xxxxxx = ____xx____x_x_____x_xx_.State == Xwt.CheckBoxState.On;
			};

			___x_xx_x_x_x__xxxxx__.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x_xxxxx_xxx___x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			___x_xx_x_x_x__xxxxx__.Toggled += delegate

			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x_xxxxx_xxx___x_ = ___x_xx_x_x_x__xxxxx__.State == Xwt.CheckBoxState.On;
			};

			_xx___x_xxx_xx__xx___x__.State = _x_xx__xx__x_xxx___x_xx_.Settings._xxx_xxxxxxxx_x___xxx_x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			_xx___x_xxx_xx__xx___x__.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._xxx_xxxxxxxx_x___xxx_x_ = _xx___x_xxx_xx__xx___x__.State == Xwt.CheckBoxState.On;
			};

			___xx_____x_xx_xxx_xx__x.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__xx___x___x__xx_xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			___xx_____x_xx_xxx_xx__x.Toggled += delegate
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xx___x___x__xx_xx = ___xx_____x_xx_xxx_xx__x.State == Xwt.CheckBoxState.On;
			};
		}
	}
}
