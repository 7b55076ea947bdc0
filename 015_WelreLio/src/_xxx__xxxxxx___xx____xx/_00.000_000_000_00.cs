/*
 * Text entry for a calendar date that opens a 180 by 180 calendar popup near the field each time
 * it gains focus. Reading Date first parses the text. Losing focus parses the text and then
 * rewrites it, and picking a day in the calendar sets Date. DateChanged fires when the stored day
 * changes after the first assignment. A press outside both the entry and the popup hides the
 * popup, and a toggle request flips its visibility.
 */
using System;

using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class DateEntry: _xx_x_x__x_xxx___x_x_x_x {

		DateTime date;
		/// <summary>
		/// The getter parses the current text first, so a typed value is returned even before focus
		/// leaves. The setter keeps only the date part. The first assignment always writes the text
		/// but raises no event, and later assignments act only when the day differs.
		/// </summary>
		public DateTime Date {
			get {
				ParseText();
				return date;
			}
			set {
				if (!dateInitialized || date != value.Date) {
					date = value.Date;
					UpdateText ();
					if (dateInitialized)
						RaiseDateChanged ();
					dateInitialized = true;
				}
			}
		}

		bool dateInitialized;

		/// <summary>
		/// The number of days trimmed from both ends of the DateTime range when parsed text is
		/// accepted; zero allows the full range.
		/// </summary>
		public double MarginDays { set; get;}

		public event EventHandler<DateChangedEventArgs> DateChanged;

		_x___xx_x__xxxxxxxxx_x__ popup;
		__x__x____x_x_x_x__x_xx_ calendar;

		public DateEntry () {
			this.GotFocus += HandleGotFocus;
			this.LostFocus += HandleLostFocus;
			this.KeyPressed += HandleKeyPressed;

			__x_xxxxxx_x_xx_x__x____ += HandleToggleRequested;
			_x__x_xx__x_x_____xxx_.__xx___x_x_x__xx_xxxxx_ += HandleGlobalMouseDown;
		}

		public Rectangle? PopupScreenBounds {
			get {
				return PopupVisible? popup.ScreenBounds: (Rectangle?) null;
			}
		}

		void HandleGotFocus (object sender, EventArgs e) {
			#pragma warning disable 618
			TextEntry entry = sender as TextEntry;
			#pragma warning restore 618

			// Any earlier popup is disposed first, so each entry holds at most one.
			DisposePopup ();
			popup = new _x___xx_x__xxxxxxxxx_x__ (entry, 180, 180) { BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_.__xx__x_xx____xx__x_x_x_, _xx__x___xxxxxx___xx_xxx = _x_xxx_x_xxx_xx_xx__x_x_._____x_x_xx___xxxxxx_xx_ };
			Rectangle entryBounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(entry);
			Point location = entryBounds.Location;
			// These steps center the 180-wide popup under the entry, so an entry 100 wide shifts X
			// by -40. The popup sits 5 below the entry.
			location.X += (entryBounds.Width - 180) / 2;
			location.Y += entryBounds.Height + 5;
			try {
				Rectangle screenBounds = ParentWindow.Screen.VisibleBounds;
				// If the popup would pass the screen's visible bottom, it goes above the entry
				// instead, with its top 185 above the entry's top.
				if (location.Y + 180 > screenBounds.Bottom)
					location.Y = entryBounds.Location.Y - 180 - 5;
			} catch (Exception ex) {	// yes, Screen.VisibleBounds can indeed throws an exception when the widget isn't on-screen, which isn't guarded against in its constructor ...
				// When this fails, only the message is logged, and the popup keeps its place below
				// the entry.
				Log.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decode("u[($*2}\u0010\u0004R\u001Eåó®æÿÑÏÔÖ\u009F¤¢¡µ\u0086\u009AÐ\u0091\u0091t-PzVLuYJ75s2\u0008\u0006\u001BV\níåöö×\u0087\u0083\u0095Õ¤¤¾ª¶\u0088\u008AÚÛFrr}oRD[Uxi", "") + ex.Message));
			}
			calendar = new __x__x____x_x_x_x__x_xx_(__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxxx____x_x__x_xx_____ ? DayOfWeek.Monday : DayOfWeek.Sunday) { _x____xx_xx_xxx______x = date };
			// A day picked in the calendar goes through the Date setter, which updates the text
			// and raises DateChanged.
			calendar._x___x__x__x_x__xxxx_x_x += delegate(object calendarSender, __x__x____x_x_x_x__x_xx_.__xx_x_xx_xx__x_xxx__xxx args) { Date = args._xx___x_xx__x_x____xxxxx; };
			popup.Content = calendar;
			popup.Location = location;
			popup.Show ();
			__x__x_xx__x_x_xx___x_x.Platform.___xxx_x___xxxx__xxx__xx(popup, Parent);
		}

		void HandleLostFocus (object sender, EventArgs e) {
			DisposePopup ();
			// Parsing and then rewriting the text means invalid or out-of-range text is replaced
			// by the last accepted date.
			ParseText ();
			UpdateText ();
		}

		void HandleKeyPressed (object sender, KeyEventArgs e) {
			// Up moves the calendar's date value, which was first taken from date, back one day,
			// and Down moves it forward one. Selecting the whole text is handed off as a scheduled
			// callback instead of being done here.
			if (e.Key == Key.Up || e.Key == Key.Down) {
				int days = 0;
				if (e.Key == Key.Up)
					days = -1;
				if (e.Key == Key.Down)
					days = 1;
				calendar._x____xx_xx_xxx______x += TimeSpan.FromDays (days);
				_x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx (1, () => {
					SelectionStart = 0;
					SelectionLength = Text.Length;
					return false;
				});
			}
		}

		protected override void Dispose (bool disposing) {
			base.Dispose (disposing);
			DisposePopup ();

		}

		bool PopupVisible { get {
				return popup != null && popup.Visible;}
			set {
				if (popup != null)
					popup.Visible = value;} }

		void HandleToggleRequested (object sender, _xx_x___x_x__xx_x_x__x_ e) {
			PopupVisible = !PopupVisible;
		}

		void HandleGlobalMouseDown (object sender, _xx_x___x_x__xx_x_x__x_ e) {
			if (!PopupVisible)
				return;
			Rectangle entryBounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(this);
			Rectangle popupBounds = popup.ScreenBounds;
			Point point = new Point(e.__xxx__x__xxxx__xx_, e._xx__xxxxx__x_x___xxx_x);
			// The popup is hidden only when the press falls outside both the entry's and the
			// popup's screen rectangles.
			if (!entryBounds.Contains (point) && !popupBounds.Contains (point) )
				PopupVisible = false;
		}

		void DisposePopup () {
			if (popup != null) {
				popup.Dispose ();
				popup = null;
			}
		}

		void UpdateText () {
			Text = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_._xx_xx___xxxxx_xxxxx_x__(date.ToLocalTime(), true, false, false);
		}

		void ParseText () {
			// With MarginDays set to 1, the accepted range runs from one day after
			// DateTime.MinValue to one day before DateTime.MaxValue.
			DateTime minDate = DateTime.MinValue + TimeSpan.FromDays(MarginDays);
			DateTime maxDate = DateTime.MaxValue - TimeSpan.FromDays(MarginDays);
			DateTime dt = date;
			DateTime parsed;
			// Text that fails to parse or falls outside the range leaves date unchanged and raises
			// nothing.
			if (DateTime.TryParse(Text.Trim(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out parsed) && parsed >= minDate && parsed <= maxDate) {
					date = parsed.Date;
				if (date != dt)
					RaiseDateChanged ();
				}
		}

		void RaiseDateChanged () {
			if (DateChanged != null) {
				var x = new DateChangedEventArgs { Date = date};
				DateChanged (this, x);
			}
		}

		static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Decode("\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V;çùñÞÌÝÂÎ", ""));
		/// <summary>
		/// Each character is XORed with (seed + 7i) mod 255, where the seed is the sum of the key's
		/// first four characters.
		/// </summary>
		static string Decode (string text, string key) { char seed = (char) (key [0] + key [1] + key [2] + key [3]); char [] chars = (text.ToCharArray ()); for (int i = 0; i < chars.Length; i++) chars [i] = (char) (chars [i] ^ ((seed + i * 7)) % 255); return new string (chars);}

		public class DateChangedEventArgs : EventArgs {
			public DateTime Date { get; set;}
		}
	}
}
