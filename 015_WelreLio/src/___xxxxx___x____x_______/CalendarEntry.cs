/*
 * A text entry that holds one date and shows a calendar popup below itself while it has focus. The
 * Date property and ParseText keep the private _date in step with the typed text, storing only the
 * day and raising DateChanged when the stored day changes. Gaining focus builds and places a fresh
 * popup, losing focus disposes it and rewrites the text, and application-wide clicks outside the
 * entry and popup hide it. Reading Date reparses the text first, so a read can raise DateChanged.
 */
using System;
using Xwt;
using Point = Xwt.Point;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CalendarEntry : _x____xx_x______x_xx___x
	{
		private static readonly WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger Logger = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(DecodeString("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ?ãýõÒðÑÞÊ", "¼Í)P\r\u0093"));
		public class DateChangedEventArgs : EventArgs
		{
			public DateTime Date { get; set; }
		}

		private DateTime _date;
		private Boolean _dateInitialized;
		private _xx____xx_x__xx_xxx_____ _calendarPopup;
		private ___xxx____x_x__x___xxx_ _calendar;

		public event EventHandler<DateChangedEventArgs> DateChanged;

		public DateTime Date
		{
			get
			{
				ParseText();

				return _date;
			}
			set
			{
				// Only the day part is kept, so setting the same day again at another hour changes
				// nothing; the first assignment always updates the text but raises no event.
				if (!_dateInitialized || _date != value.Date)
				{
					_date = value.Date;

					UpdateText();

					if (_dateInitialized)
					{
						RaiseDateChanged();
					}

					_dateInitialized = true;
				}
			}
		}
		
		// in days
		public Double DayMargin { get; set; }

		public CalendarEntry()
		{
			GotFocus += HandleGotFocus;
			LostFocus += HandleLostFocus;
			KeyPressed += HandleKeyPressed;
			_____x__xxx__xx_xxx_x__x += HandleCalendarToggle;
			_xxxx___xxx___xxxx_____._xx_x_x__x_x_x_xxx_x_x__ += HandleApplicationClick;
		}

		/// <summary>
		/// Null whenever the popup is absent or hidden, so a point can be tested against it only
		/// while the calendar shows.
		/// </summary>
		public Rectangle? CalendarBounds { get { return IsCalendarVisible ? (Rectangle?)_calendarPopup.ScreenBounds : null; } }

		static String DecodeString(String text, String key)
		{
			// The key needs at least four characters, whose sum seeds the mask (seed + 7·i) mod
			// 255; with a sum of 300, positions 0, 1 and 2 are XORed with 45, 52 and 59, and a
			// second pass restores the input.
			Char seed = (Char)(key[0] + key[1]
			+ key[2] + key[3]);

			Char[] chars = text.ToCharArray();

			for (Int32 i = 0; i < chars.Length; i++)
			{
				chars[i] = (Char)(chars[i]^((seed + i * 7) % 255));
			}

			return new String(chars);
		}

		private void HandleGotFocus(Object sender, EventArgs e)
		{
			TextEntry entry = sender as TextEntry;

			// Discarding any earlier popup first keeps at most one popup per entry.
			DisposeCalendarPopup();
			_calendarPopup = new _xx____xx_x__xx_xxx_____(entry, 180, 180)
			{
				BackgroundColor = __xx___xx__xx_xxxxx_x_.__xx_xxxxx__x_x_xxxx__x,
				_xx_xx_x_x_x_xxx__x_x_ = __xx___xx__xx_xxxxx_x_.__xxx_x_x__x____xx_x___
			};

			Rectangle entryBounds = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.
				__xxx_x_xxx___x_xxxxxxx_(entry);
			Point location = entryBounds.Location;

			// Centres the 180-unit popup under the entry, 5 units below it; an entry 300 wide
			// gives an X offset of (300 − 180) / 2 = 60.
			location.X += (entryBounds.Width - 180) / 2;
			location.Y += entryBounds.Height + 5;

			try
			{
				Rectangle screenBounds = ParentWindow.Screen.VisibleBounds;

				// Check for overlapping the bottom of the screen.
				if ((location.Y + 180) > screenBounds.Bottom)
				{
					location.Y = entryBounds.Location.Y - 180 - 5;
				}
			}
			catch (Exception ex)
			{
				Logger._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("ÊòóÍÍË\u0096É«ëµ¼\u0094Ç\u009D\u0096\u008Ean|9BH[[X0j77-F)\u0015\u000FçÌþãìÜ\u008CÛÓ¯¼ï¡´\u008A\u008F\u009D\u008E!%/\u007FzJD@P. `u\u0019\u001B\t\u0014\u0008\u000Bïâú¡\u0082", "") + ex.Message, Array.Empty<Object>()), 78);
			}


			// The calendar opens on the stored day, with Monday or Sunday as first weekday
			// depending on a flag.
			_calendar = new ___xxx____x_x__x___xxx_(_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._____x______x_xxx___ ? DayOfWeek.Monday : DayOfWeek.Sunday)
			{
				____xx____x_xxxxx_x___xx = _date
			};
			// Picking a day goes through the Date setter, so the text is rewritten and DateChanged
			// fires only when the day differs.
			_calendar._xxx___x_xxxx__x_____xxx += (calendarSender, args) =>
			{
				Date = args.__x_xx_x_xx__x_xxx______;
			};
			_calendarPopup.Content = _calendar;
			_calendarPopup.Location = location;
			_calendarPopup.Show();
			_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._____xxxx_xxx_xxx____x_x(_calendarPopup, Parent);
		}

		private void HandleLostFocus(Object sender, EventArgs e)
		{
			// Need to validate and change the time stamp if it's not a valid date,
			// or destroy the calendar window (as it's unfocussed).

			DisposeCalendarPopup();
			// Rewriting after parsing replaces unparsable or out-of-range input with the last
			// accepted day in the standard format.
			ParseText();

			UpdateText();
		}

		private void HandleKeyPressed(Object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Up || e.Key == Key.Down)
			{
				Int32 sign = 0;

				if (e.Key == Key.Up)
				{
					sign = -1;
				}

				if (e.Key == Key.Down)
				{
					sign = +1;
				}

				_calendar.____xx____x_xxxxx_x___xx += TimeSpan.FromDays(sign);

				___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(1, delegate()
				{
					SelectionStart = 0;
					SelectionLength = Text.Length;

					return false;
				});
			}
		}

		private void HandleCalendarToggle(Object sender, _x___x_xx_xxx_xx_xx__x e)
		{
			IsCalendarVisible = !IsCalendarVisible;
		}

		private void HandleApplicationClick(Object sender, _x___x_xx_xxx_xx_xx__x e)
		{
			if (!IsCalendarVisible)
			{
				return;
			}

			Rectangle entryBounds = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.
				__xxx_x_xxx___x_xxxxxxx_(this);
			// Need to get the frame bounds for the calendar.
			Rectangle calendarBounds = _calendarPopup.ScreenBounds;
			Point clickPoint = new Point(e.__x__x_x__x_____xx_x__x,
				e.__x_xxx__xxx___xx__xx_);
			
			// Only a click outside both rectangles hides the calendar; it stays undisposed until
			// focus is lost.
			if (!entryBounds.Contains(clickPoint) && !calendarBounds.Contains(clickPoint))
			{
				IsCalendarVisible = false;
			}
		}

		protected override void Dispose(Boolean disposing)
		{
			base.Dispose(disposing);

			DisposeCalendarPopup();
		}

		private Boolean IsCalendarVisible
		{
			get { return _calendarPopup != null && _calendarPopup.Visible; }
			set { if (_calendarPopup != null) { _calendarPopup.Visible = value; } }
		}

		private void DisposeCalendarPopup()
		{
			if (_calendarPopup != null)
			{
				_calendarPopup.Dispose();

				_calendarPopup = null;
			}
		}

		private void UpdateText()
		{
			Text = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.__x___xxxxx_xxxxxxxxx_x_(_date.ToLocalTime(),
				true, false, false);
		}

		private void ParseText()
		{
			// DayMargin trims that many days off both ends of the DateTime range, so with a margin
			// of 1 the first and last days are rejected; a negative margin makes these lines
			// throw.
			DateTime minDate = DateTime.MinValue + TimeSpan.FromDays(DayMargin);
			DateTime maxDate = DateTime.MaxValue - TimeSpan.FromDays(DayMargin);
			DateTime previousDate = _date;
			DateTime parsedDate;

			// Failed or out-of-range text leaves _date unchanged and raises nothing; text naming
			// no zone is read in the current culture as local time.
			if (DateTime.TryParse(Text.Trim(), global::System.Globalization.CultureInfo.CurrentCulture,
				global::System.Globalization.DateTimeStyles.AssumeLocal, out parsedDate) &&
				parsedDate >= minDate && parsedDate <= maxDate)
			{
				_date = parsedDate.Date;

				if (_date != previousDate)
				{
					RaiseDateChanged();
				}
			}
		}

		private void RaiseDateChanged()
		{
			if (DateChanged != null )
			{
				DateChangedEventArgs args = new DateChangedEventArgs()
				{
					Date = _date
				};

				DateChanged(this, args);
			}
		}
	}
}
