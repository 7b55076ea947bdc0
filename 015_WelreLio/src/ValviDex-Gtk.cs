/*
 * Wraps Xwt widgets with the application's theme colours and platform-specific setup, and adds two
 * composite controls. CanvasContainer hosts one child widget, lays it out again whenever its
 * bounds change, and paints through a caller-supplied delegate. DatePickerView is a text entry
 * that opens a month-picker popup on focus. The text and the stored date stay in step in both
 * directions: typed text is parsed into the date, and a set date is written back as formatted
 * text. The remaining classes mostly subclass an Xwt control and apply colours or a macOS
 * accessibility title in their constructors.
 */
using System;
using System.Linq;

using Xwt;
using Xwt.Drawing;

using WelreLio.Core;

namespace WelreLio
{
	namespace UI
	{
		/// <summary>
		/// Canvas that holds at most one content widget and paints itself through the delegate
		/// given to its constructor.
		/// </summary>
		public class CanvasContainer : Canvas
		{
			Widget _content;

			public Widget Content {
				get { return _content; }
				// Swaps the hosted widget by detaching the old one before attaching the new one,
				// then lays it out at the current Bounds; assigning null simply leaves the canvas
				// empty.
				set {
					if (_content != null) {
						RemoveChild (_content);
					}
					_content = value;
					if (_content != null) {
						AddChild (_content);
					}
					_UpdateDrawRoutineCache ();
				}
			}

			DrawRoutine _drawUroutine;

			public delegate void DrawRoutine (Context ctx, Rectangle dirtyRect, Rectangle bounds);

			/// <summary>
			/// Nothing is painted when the constructor was given a null routine; otherwise the
			/// routine receives the full Bounds along with the dirty area.
			/// </summary>
			protected override void OnDraw (Context ctx, Rectangle dirtyRect)
			{
				if (_drawUroutine == null) {
					return;
				}
				_drawUroutine (ctx, dirtyRect, Bounds);
			}

			/// <summary>
			/// Lays out the content over the whole canvas, and skips the work when there is no
			/// content or it is not yet a child.
			/// </summary>
			void _UpdateDrawRoutineCache ()
			{
				if (_content == null || !Children.Contains (_content)) {
					return;
				}
				LayoutTools._SetLayout (this, _content, Bounds);
			}

			public CanvasContainer (DrawRoutine drawUroutine)
			{
				_drawUroutine = drawUroutine;
				// Layout runs again on every resize so the content always fills the canvas.
				this.BoundsChanged += (object sender, EventArgs e) => {
					_UpdateDrawRoutineCache ();
				};
			}
		}

		public class DatePickerView : CustomTextEntry
		{
			public event EventHandler<ChangedHandlerArgs> _onChanged;

			DateTime _date;

			bool _didSetFirstTime;

			CleanWindow _window;

			MonthPickerView _monthPicker;

			/// <summary>
			/// Reading the date first parses the current text, so typed but uncommitted input is
			/// picked up and may raise the change event.
			/// </summary>
			public DateTime Date {
				get {
					_UpdateDate ();
					return _date;
				}
				set {
					// The first assignment is always applied and formats the text without raising
					// the event; later ones act only when the date part differs, so a different
					// time of day on the same date is ignored.
					if (!_didSetFirstTime || _date != value.Date) {
						_date = value.Date;
						_UpdateText ();
						if (_didSetFirstTime) {
							_InvokeOnChanged ();
						}
						_didSetFirstTime = true;
					}
				}
			}

			public double MaxTotalDaysOff {
				get;
				set;
			}

			public DatePickerView ()
			{
				GotFocus += _GotFocus;
				LostFocus += _LostFocus;
				KeyPressed += _KeyPressed;
				_onClicked += _DidChangeMonthHandler;
				GUIMouse.MouseDown += _DidSelectHandler;
			}

			public Rectangle? ParentBounds {
				get {
					if (_pickerIsVisible) {
						return _window.ScreenBounds;
					}
					return null;
				}
			}

			/// <summary>
			/// Rebuilds the popup on every focus gain. It is a 180×180 window centred under the
			/// entry, 5 units below it. For example, an entry at X=50 that is 300 wide puts the
			/// popup at X=50+(300-180)/2=110.
			/// </summary>
			void _GotFocus (object sender, EventArgs e)
			{
				TextEntry self = (sender as TextEntry);
				_DisposeWindow ();
				_window = new CleanWindow (self, 180, 180) { BackgroundColor = ThemeColors.DefaultBackgroundColor, BorderColor = ThemeColors.PopupBorderColor };
				Rectangle parentBounds = GUITools.BaseWindow._GetBounds (self);
				Point point = parentBounds.Location;
				point.X += (parentBounds.Width - 180) / 2;
				point.Y += parentBounds.Height + 5;

				Rectangle maxBounds = ParentWindow.Screen.VisibleBounds;
				// When the popup would run past the bottom of the visible screen, it is placed 5
				// units above the entry instead.
				if (point.Y + 180 > maxBounds.Bottom) {
					point.Y = parentBounds.Location.Y - 180 - 5;
				}

				_monthPicker = new MonthPickerView (GUITools.Locale.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday) {
					_selectedDate = _date,
				};
				// Picking a day goes through the Date setter, so the text updates and the change
				// event fires.
				_monthPicker.onDidSelectDate += (object sender1, MonthPickerView.HandlerArgs e1) => {
					Date = e1.Date;
				};
				_window.Content = _monthPicker;
				_window.Location = point;
				_window.Show ();

				GUITools.BaseWindow._BecomeParentWindow (_window, this.Parent);
			}

			/// <summary>
			/// Closing the popup before re-parsing means that losing focus commits the typed text
			/// and then reformats it.
			/// </summary>
			void _LostFocus (object sender, EventArgs e)
			{
				_DisposeWindow ();
				_UpdateDate ();
				_UpdateText ();
			}

			void _KeyPressed (object sender, KeyEventArgs e)
			{
				// Up moves the picker's selected date back one day and Down moves it forward one
				// day.
				if (e.Key == Key.Up || e.Key == Key.Down) {
					int delta = 0;
					if (e.Key == Key.Up) {
						delta = -1;
					}
					if (e.Key == Key.Down) {
						delta = 1;
					}
					_monthPicker._selectedDate += TimeSpan.FromDays (delta);

					// Select-all is deferred by a short timeout so it runs after the key press has
					// been handled; returning false makes it run once.
					MainLoop.AddTimeout (1, delegate {
						this.SelectionStart = 0;
						this.SelectionLength = this.Text.Length;

						return false;
					});
				}
			}

			void _DidChangeMonthHandler (object sender, GUIMouseEventArgs e)
			{
				_pickerIsVisible = !_pickerIsVisible;
			}

			/// <summary>
			/// Any mouse press outside both the entry and the popup hides the popup, though the
			/// popup is not disposed.
			/// </summary>
			void _DidSelectHandler (object sender, GUIMouseEventArgs e)
			{
				if (!_pickerIsVisible) {
					return;
				}
				Rectangle parentBounds = GUITools.BaseWindow._GetBounds (this);
				Rectangle windowBounds = _window.ScreenBounds;

				Point mousePoint = new Point (e.X, e.Y);

				if (!parentBounds.Contains (mousePoint) &&
					!windowBounds.Contains (mousePoint)) {
					_pickerIsVisible = false;
				}
			}

			protected override void Dispose (bool disposing)
			{
				base.Dispose (disposing);
				_DisposeWindow ();
			}

			/// <summary>
			/// Visible only when a popup exists and is shown; setting the value has no effect when
			/// there is no popup.
			/// </summary>
			bool _pickerIsVisible {
				get {
					return _window != null && _window.Visible;
				}
				set {
					if (_window != null) {
						_window.Visible = value;
					}
				}
			}

			void _DisposeWindow ()
			{
				if (_window != null) {
					_window.Dispose ();
					_window = null;
				}
			}

			void _UpdateText ()
			{
				this.Text = WelreLio.AppEnv.DateFormat.ToText (_date.ToLocalTime (), true, false, false);
			}

			void _UpdateDate ()
			{
				// MaxTotalDaysOff shrinks the accepted range from both ends of DateTime. With 0,
				// the whole range is accepted; with 10, dates within 10 days of either extreme are
				// rejected.
				DateTime lowerValue = DateTime.MinValue + TimeSpan.FromDays (MaxTotalDaysOff);
				DateTime upperValue = DateTime.MaxValue - TimeSpan.FromDays (MaxTotalDaysOff);

				DateTime prevDate = _date;

				DateTime newDate;
				// Text that cannot be parsed, or that falls out of range, leaves the stored date
				// unchanged. Only the date part is kept, and the event fires only on an actual
				// change.
				if (DateTime.TryParse (this.Text.Trim (), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out newDate)) {
					if (lowerValue <= newDate && newDate <= upperValue) {
						_date = newDate.Date;
						if (_date != prevDate) {
							_InvokeOnChanged ();
						}
					}
				}
			}

			void _InvokeOnChanged ()
			{
				if (_onChanged != null) {
					ChangedHandlerArgs args = new ChangedHandlerArgs () { Date = _date };
					_onChanged (this, args);
				}
			}

			public class ChangedHandlerArgs : EventArgs
			{
				public DateTime Date {
					get;
					set;
				}
			}
		}

		#region XwtHelpers
		public class Button : Xwt.Button
		{
			public Button () : base ()
			{
				ConfigureOSX ();
			}

			public Button (string label) : base (label)
			{
				ConfigureOSX ();
			}

			public Button (Xwt.Drawing.Image image) : base (image)
			{
				ConfigureOSX ();
			}

			/// <summary>
			/// On macOS only, passes one of two fixed symbols, chosen by the light or dark theme,
			/// as the accessibility title.
			/// </summary>
			void ConfigureOSX ()
			{
				if (AppEnv.Platform.IsMac) {
					GUITools.BaseWindow._SetAccessibilityTitle (this, GUITools.IsLightTheme ? "𓇼" : "✘", null);
				}
			}

			/// <summary>
			/// Raises the Clicked handling directly, as if the user had pressed the button.
			/// </summary>
			public void SimulateClick ()
			{
				OnClicked (EventArgs.Empty);
			}
		}

		public class CheckBox : Xwt.CheckBox
		{
			public CheckBox () : base ()
			{
				SetupColor ();
			}

			public CheckBox (string txt) : base (txt)
			{
				SetupColor ();
			}

			/// <summary>
			/// The background colour is set on Windows only, while the text colour is set on every
			/// platform.
			/// </summary>
			void SetupColor ()
			{
				if (AppEnv.Platform.IsWindows) {
					this.BackgroundColor = ThemeColors.HighlightedTextBackgroundColor;
				}
				if (AppEnv.Platform.IsMac) {
					GUITools.BaseWindow._SetAccessibilityTitle (this, GUITools.IsLightTheme ? "✔" : "🗸", null);
				}
				this.TextColor = ThemeColors.DefaultTextColor;
			}
		}

		public class ComboBox : Xwt.ComboBox
		{
			public ComboBox () : base ()
			{
				SetupColor ();
			}

			void SetupColor ()
			{
				if (AppEnv.Platform.IsMac && GUITools.IsLightTheme) {
					GUITools.BaseWindow._SetAccessibilityTitle (this, null, "");
				}
			}
		}

		public class Label : Xwt.Label
		{
			public Label () : base ()
			{
				SetupColor ();
			}

			public Label (string txt) : base (txt)
			{
				SetupColor ();
			}

			void SetupColor ()
			{
				this.TextColor = ThemeColors.DefaultTextColor;
			}
		}

		public class ListBox : Xwt.ListBox
		{
			public ListBox () : base ()
			{
				SetupColor ();
			}

			void SetupColor ()
			{
				if (AppEnv.Platform.IsMac && GUITools.IsLightTheme) {
					GUITools.BaseWindow._SetAccessibilityTitle (this, null, "");
				}
			}
		}

		class Menu : Xwt.Menu
		{
			public override void Popup (Widget parentWidget)
			{
				base.Popup (parentWidget);
				GUITools.BaseWindow._AdjustNSMenuPosition (this, AppEnv.Platform.IsMac ? "Ƿ" : "✘");
			}
			/// <summary>
			/// Moves the menu down by 4 when GUIMouse reports that the position came from the
			/// mouse, then adjusts it with a platform-chosen string.
			/// </summary>
			public override void Popup (Widget parentWidget, double x, double y)
			{
				base.Popup (parentWidget, x, y + (GUIMouse._didSetPosByMouse ? 4 : 0));
				GUITools.BaseWindow._AdjustNSMenuPosition (this, AppEnv.Platform.IsMac ? "✉" : "+/- ");
			}
		}

		class CheckBoxMenuItem : Xwt.CheckBoxMenuItem
		{
			/// <summary>
			/// The private constructor forces creation through Create, so every item is registered
			/// with KeyboardLayout.
			/// </summary>
			CheckBoxMenuItem () : base ()
			{
			}

			public static CheckBoxMenuItem Create (string label, bool check = false)
			{
				CheckBoxMenuItem item = new CheckBoxMenuItem () { Label = label, Checked = check };
				KeyboardLayout._Add (item);

				return item;
			}
		}

		public class PasswordEntry : Xwt.PasswordEntry
		{
			public PasswordEntry () : base ()
			{
				this.BackgroundColor = ThemeColors.HighlightedTextBackgroundColor;
				this.TextColor = ThemeColors.DefaultTextColor;
				if (AppEnv.Platform.IsMac && GUITools.IsLightTheme) {
					GUITools.BaseWindow._SetAccessibilityTitle (this, null, DecodeString ("&\u0005ðþôõ±ñÄÚß\u00AD¾£ù\u009D\u008A\u0082\u0087\u0088mec9ND_@M.:+\u00142\u001C", "ÎUÊ\u0086I"));
				}
			}

			/// <summary>
			/// Sums the first four key characters into a seed, then XORs each character with (seed
			/// + 7·index) mod 255. Any key characters after the fourth are unused, and the key
			/// needs at least four characters.
			/// </summary>
			static string DecodeString (string text, string key)
			{
				char seed = (char)(key [0] + key [1] + key [2] + key [3]);
				char[] chars = text.ToCharArray ();
				for (int i = 0; i < chars.Length; i++) {
					chars [i] = (char)(chars [i] ^ ((seed + i * 7) % 255));
				}
				return new string (chars);
			}
		}

		public class RadioButton : Xwt.RadioButton
		{
			public RadioButton () : base ()
			{
				SetupColor ();
			}

			public RadioButton (string txt) : base (txt)
			{
				SetupColor ();

				// Only the constructor that takes a label sets the accessibility title.
				if (AppEnv.Platform.IsMac && GUITools.IsLightTheme) {
					GUITools.BaseWindow._SetAccessibilityTitle (this, null, DecodeString ("¥\u0084vxvw\u000F\u007FFXY+<!w#\u0008\0\u0001\u000Eìæâ¶ÍÇÉÝÔ\u0080¼¤£±\u008B", "p\u0003p\u0013Ð"));
				}
			}

			void SetupColor ()
			{
				this.TextColor = ThemeColors.DefaultTextColor;
			}

			static string DecodeString (string text, string key)
			{
				char seed = (char)(key [0] + key [1] + key [2] + key [3]);
				char[] chars = text.ToCharArray ();
				for (int i = 0; i < chars.Length; i++) {
					chars [i] = (char)(chars [i] ^ ((seed + i * 7) % 255));
				}
				return new string (chars);
			}
		}

		public class ScrollView : Xwt.ScrollView
		{
			public ScrollView () : base ()
			{
				ConfigCocoa ();
			}

			void ConfigCocoa ()
			{
				if (AppEnv.Platform.IsMac && GUITools.IsLightTheme) {
					GUITools.BaseWindow._SetAccessibilityTitle (this, null, DecodeString ("\u009C¯®\u0090\u008E\u009F×VaarrSX\u001Cz/):'3\u000F\u0019_+\u001Côâø÷ôÀÕÀÛ·", "â\u008E\u0094ÉåÂt"));
				}
			}

			static string DecodeString (string text, string key)
			{
				char seed = (char)(key [0] + key [1] + key [2] + key [3]);
				char[] chars = text.ToCharArray ();
				for (int i = 0; i < chars.Length; i++) {
					chars [i] = (char)(chars [i] ^ ((seed + i * 7) % 255));
				}
				return new string (chars);
			}
		}

		/// <summary>
		/// Horizontal slider; the macOS title is set only in the light theme.
		/// </summary>
		public class Slider : Xwt.HSlider
		{
			public Slider () : base ()
			{
				ConfigCocoa ();
			}

			void ConfigCocoa ()
			{
				if (AppEnv.Platform.IsMac && GUITools.IsLightTheme) {
					GUITools.BaseWindow._SetAccessibilityTitle (this, null, "⁊");
				}
			}
		}
		#endregion
	}
}
