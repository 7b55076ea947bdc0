/*
 * A text entry for choosing a date, with a calendar popup shown while it has focus. Gaining focus
 * builds a fresh popup below the entry, or above it when it would pass the screen's bottom; losing
 * focus disposes the popup and rewrites the typed text. The date field holds the value: typed text
 * is parsed back into it on every read and on focus loss, and the calendar's selection event
 * writes it through SelectedDate, which refreshes the text and raises SelectedDateChanged. A
 * global button-press handler hides the popup when a click lands outside both the entry and the
 * popup.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio._x__xx__x_xx__xxx._x__x_x_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.Components._x__x_xxx__x_x_xxx;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
	public class DateEntry : ___x____xxx___xxx___
	{
		public class SelectedDateChangedEventArgs : EventArgs
		{
			public DateTime SelectedDate
			{
				get;
				set;
			}
		}

		private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Log = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger("jQA\\ÙþØ\u008BÖÞ");

		private DateTime date;
		/// <summary>
		/// Stays false until the first SelectedDate assignment, so that first assignment always
		/// sets the text but raises no event.
		/// </summary>
		private bool dateInitialized;
		private _xxx_xxx_xx______x___xxx popupWindow;
		private __x____xx_x__x____x__x calendar;


		public event EventHandler<SelectedDateChangedEventArgs> SelectedDateChanged;

		public DateTime SelectedDate
		{
			get
			{
				// Parsing on read picks up text the user has typed but not yet left, and that read
				// can itself raise SelectedDateChanged.
				ParseText();
				return date;
			}
			set
			{
				// Only the date part is compared and kept; for example, assigning 14:30 on the day
				// already selected changes nothing and raises no event.
				if (!dateInitialized || date != value.Date)
				{
					date = value.Date;
					UpdateText();
					if (dateInitialized)
					{
						RaiseSelectedDateChanged();
					}
					dateInitialized = true;
				}
			}
		}

		/// <summary>
		/// Number of days kept clear of DateTime.MinValue and MaxValue when typed text is parsed; a
		/// date inside that margin is rejected.
		/// </summary>
		public double RangeMarginDays
		{
			get;
			set;
		}

		public Rectangle? PopupScreenBounds
		{
			get
			{
				if (IsPopupVisible)
				{
					return popupWindow.ScreenBounds;
				}
				return null;
			}
		}

		private bool IsPopupVisible
		{
			get
			{
				return popupWindow != null && ((WindowFrame)popupWindow).Visible;
			}
			set
			{
				// With no popup created yet, setting this does nothing.
				if (popupWindow != null)
				{
					((WindowFrame)popupWindow).Visible = value;
				}
			}
		}

		public DateEntry()
		{
			base.GotFocus += HandleGotFocus;
			base.LostFocus += HandleLostFocus;
			base.KeyPressed += HandleKeyPressed;
			_x__xx__xxxxxx_x___xx__ += HandleButtonPressed;
			_______xx__xx_x_x__x__xx._xxxxxxx__xxx_______x__x += HandleGlobalButtonPressed;
		}

		private void HandleGotFocus(object sender, EventArgs e)
		{
			TextEntry entry = sender as TextEntry;
			ClosePopup();
			// A new 180 by 180 popup is built on every focus gain, after ClosePopup has disposed
			// any earlier one.
			popupWindow = new _xxx_xxx_xx______x___xxx(entry, 180.0, 180.0)
			{
				BackgroundColor = _xxx__xx__x_xxxxxxxx_x__._x_x______xx_xxx_x_xxxx,
				_x_____x___xxxxx__xx__x = _xxx__xx__x_xxxxxxxx_x__._xx_xxx__xxx_xx__x_xx_xx
			};
			Rectangle entryBounds = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.GetWidgetScreenBounds(entry);
			Point location = entryBounds.Location;
			// Centres the popup under the entry; for example, an entry 100 wide gives an offset of
			// -40, so the popup overhangs each side by 40.
			location.X += (entryBounds.Width - 180.0) / 2.0;
			location.Y += entryBounds.Height + 5.0;
			// If the screen lookup throws, the error is only logged and the popup keeps its place
			// below the entry.
			try
			{
				Rectangle screenBounds = base.ParentWindow.Screen.VisibleBounds;
				if (location.Y + 180.0 > screenBounds.Bottom)
				{
					// Flips the popup above the entry with the same 5-unit gap.
					location.Y = entryBounds.Location.Y - 180.0 - 5.0;
				}
			}
			catch (Exception ex)
			{
				Log._x_______xx_____x___xx(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_("Z\u0018\u0012°\u0091\u008C[\u0095]R+xàh=\u008CCn>B¾7«v2I/" + ex.Message, Array.Empty<object>()), 77);
			}
			// A flag picks Monday or Sunday as the first day of the week; the calendar opens on
			// the current date.
			calendar = new __x____xx_x__x____x__x(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_x_xxx__xxxx_x__xxxxx ? DayOfWeek.Monday : DayOfWeek.Sunday)
			{
				_xxxx_xx_x___x___ = date
			};
			calendar.____x_______x__x_xxxxx_x += delegate(object calendarSender, __x____xx_x__x____x__x._xx____x_x___x_xx__x_xx args)
			{
				// Going through SelectedDate keeps the text in step and raises the change event.
				SelectedDate = args._xxxx__x_xx_x__x__xx_xxx;
			};
			popupWindow.Content = calendar;
			((WindowFrame)popupWindow).Location = location;
			((WindowFrame)popupWindow).Show();
			__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.__xxxx_x_x__xx_xx__xxx_x(popupWindow, base.Parent);
		}

		private void HandleLostFocus(object sender, EventArgs e)
		{
			ClosePopup();
			// Parsing and then rewriting puts the text in the standard format, and text that does
			// not parse is replaced by the last valid date.
			ParseText();
			UpdateText();
		}

		private void HandleKeyPressed(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Up || e.Key == Key.Down)
			{
				// Up moves the calendar one day earlier and Down one day later; other keys are
				// ignored.
				int offset = 0;
				if (e.Key == Key.Up)
				{
					offset = -1;
				}
				if (e.Key == Key.Down)
				{
					offset = 1;
				}
				calendar._xxxx_xx_x___x___ += TimeSpan.FromDays(offset);
				___x_xx___xxxxxxx__x_x_._______xx_x_xx__xxxx_x_x(1, () =>
				{
					// Selecting the whole text lets the next typed input replace it.
					SelectionStart = 0;
					SelectionLength = Text.Length;
					return false;
				});
			}
		}

		private void HandleButtonPressed(object sender, _____x_xxx__xx__x_xx_x e)
		{
			// Toggles visibility without disposing, so the same popup is reused until focus is
			// lost.
			IsPopupVisible = !IsPopupVisible;
		}

		private void HandleGlobalButtonPressed(object sender, _____x_xxx__xx__x_xx_x e)
		{
			if (IsPopupVisible)
			{
				Rectangle entryBounds = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.GetWidgetScreenBounds(this);
				Rectangle popupBounds = popupWindow.ScreenBounds;
				Point point = new Point(e.___x_xxxxxx_x____, e.___x_xx_x__x_xx__x_x____);
				// A click outside both rectangles only hides the popup; it is disposed later on
				// focus loss or Dispose.
				if (!entryBounds.Contains(point) && !popupBounds.Contains(point))
				{
					IsPopupVisible = false;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			ClosePopup();
		}

		private void ClosePopup()
		{
			if (popupWindow != null)
			{
				((Component)popupWindow).Dispose();
				// Clearing the field lets IsPopupVisible and PopupScreenBounds report no popup
				// afterwards.
				popupWindow = null;
			}
		}

		private void UpdateText()
		{
			base.Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x_x___xxxxxx____xx__x(date.ToLocalTime(), true, false, false);
		}

		private void ParseText()
		{
			DateTime minDate = DateTime.MinValue + TimeSpan.FromDays(RangeMarginDays);
			DateTime maxDate = DateTime.MaxValue - TimeSpan.FromDays(RangeMarginDays);
			DateTime previousDate = date;
			// The text is trimmed and parsed in the current culture, with no zone treated as
			// local. A failed parse or an out-of-range result leaves date unchanged; for example,
			// with a margin of 1, a typed 1/1/0001 is rejected.
			if (DateTime.TryParse(base.Text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out var parsed) && !(parsed < minDate) && !(parsed > maxDate))
			{
				date = parsed.Date;
				if (date != previousDate)
				{
					RaiseSelectedDateChanged();
				}
			}
		}

		private void RaiseSelectedDateChanged()
		{
			// With no subscribers nothing is built or raised.
			if (SelectedDateChanged != null)
			{
				SelectedDateChangedEventArgs args = new SelectedDateChangedEventArgs
				{
					SelectedDate = date
				};
				SelectedDateChanged(this, args);
			}
		}
	}
}
