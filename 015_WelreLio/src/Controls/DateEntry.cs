/*
 * A text entry holding one calendar day, which keeps a day-only DateTime in step with its
 * formatted text and shows a calendar popup while it has focus. Gaining focus builds the popup,
 * and losing focus disposes it and then reparses and reformats the text. Typed text is parsed only
 * when Date is read or focus is lost, and a change of day raises DateChanged. A global mouse-down
 * hook hides the popup when a press lands outside both the entry and the popup.
 */
using Xwt;
using Xwt.Drawing;
using System;
using System.Globalization;
using SkiaSharp;
using WelreLio.Core.Logging;

namespace WelreLio.Controls;

public class DateEntry : StyledTextEntry
{
	public class DateChangedEventArgs : EventArgs
	{
		public DateTime Date
		{
			get;
			set;
		}
	}

	private DateTime date;
	/// <summary>
	/// Stays false until the first Date assignment, so that first assignment always writes the text
	/// but never raises DateChanged.
	/// </summary>
	private bool dateInitialized;
	private PopupWindow popup;
	private CalendarView calendar;

	public event EventHandler<DateChangedEventArgs> DateChanged;

	public DateTime  Date
	{
		get
		{
			// Reading Date reparses the current text first, so it can raise DateChanged as a side
			// effect of a plain read.
			ParseText();

			return date;
		}
		set
		{
			// Only the day part is compared and stored, so once initialized, setting 14:30 on the
			// day already held does nothing.
			if (!dateInitialized || date != value.Date)
			{
				date = value.Date;

				UpdateText();

				if (dateInitialized)
				{
					RaiseDateChanged();
				}

				dateInitialized = true;
			}
		}
	}

	/// <summary>
	/// Days trimmed from both ends of the DateTime range in ParseText; with 1, text parsing to the
	/// very first or last representable day is rejected.
	/// </summary>
	public Double  RangeMarginDays
	{
		get;
		set;
	}

	public DateEntry()
	{
		GotFocus += HandleGotFocus;
		LostFocus += HandleLostFocus;
		KeyPressed += HandleKeyPressed;

		MouseClicked += HandleMouseClicked;

		MouseMonitor.MouseDown +=
				HandleGlobalMouseDown;
	}

    /// <summary>
    /// Adds the first four key characters into a char seed, which wraps at 65536, so the key needs
    /// at least four characters. Each character i is XORed with (seed + 7i) % 255, and % binds
    /// tighter than ^. With seed 100, character 0 is XORed with 100 and character 1 with 107, so
    /// applying it again with the same key restores the input.
    /// </summary>
    static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
         {
             chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
         }
        return new string(chars);
     }
	public Rectangle? PopupScreenBounds
	{
		get
		{
			// Null when no popup exists or when it is hidden.
			if (PopupVisible)
				return popup.ScreenBounds;
			
			return null;
		}
	}

	private void HandleGotFocus(object sender, EventArgs e)
	{
		var anchor = sender as TextEntry;

		// Any earlier popup is disposed first, so at most one popup exists per entry.
		DisposePopup();

		popup =
			new PopupWindow(anchor, 180d, 180d)
			{
				BackgroundColor =
					Theme.PopupBackgroundColor,

				BorderColor =
					Theme.PopupBorderColor
			};

		var anchorBounds = Ui.Backend.GetScreenBounds(anchor);

		var location = anchorBounds.Location;

		// Centers the 180-wide popup under the entry; a 100-wide entry shifts it 40 to the left,
		// and it sits 5 below the entry's bottom edge.
		location.X += (anchorBounds.Width - 180d) / 2d;
		location.Y += anchorBounds.Height + 5d;

		try
		{
			var visibleBounds = ParentWindow.Screen.VisibleBounds;
			
			// If the popup would pass the bottom of the visible screen area, it flips above the
			// entry, 5 clear of its top edge.
			if (location.Y + 180d > visibleBounds.Bottom)
			{
				location.Y = anchorBounds.Location.Y - 180d - 5d;
			}
		}
		catch (Exception ex)
		{
			// When the screen lookup fails, the popup keeps its below-entry position and only a
			// warning is logged; the exception is not rethrown.
			Logger
				.Warning(LogFormat.Format(Unscramble("êÒÓ\u00AD\u00AD«ö©\u008BË\u0095\u009Cu(|uoAN\\\u0019\"(;;8\u0010J\u0017\u0017\r¦ÉõïÇìÞÃÌ¼ì»³\u008F\u009CÏ\u0081\u0094kh|m\u0001\u0005\u000F_Z*$ 0\u000E\0@U9ûéôèëÏÂÚ\u0081â", "8\u0090D\u009F?1Õ²Á\\Ö") + ex.Message, Array.Empty<object>()),
				78);
		}

		// The week starts on Monday or Sunday per preference, and the stored date field is
		// preselected without reparsing the text.
		calendar =
			new CalendarView(
				Ui.Preferences.WeekStartsOnMonday ?
					DayOfWeek.Monday :
					DayOfWeek.Sunday)
			{
				SelectedDate = date
			};

		calendar.DateSelected +=
			(source, args) =>
				{
					// Picking a day goes through the Date setter, so the text updates, and
					// DateChanged fires only if the day differs.
					Date = args.Date;
				};

		popup.Content = calendar;

	
		popup.Location = location;

	
		popup.Show();

		Ui.Backend.AttachPopup(popup, Parent);
	}

	private void HandleLostFocus(object sender, EventArgs e)
	{
		DisposePopup();

		// Parsing before UpdateText means valid text is normalized to the formatted form, while
		// unparsable text is overwritten with the last valid date.
		ParseText();

		UpdateText();
	}

	private void HandleKeyPressed(object sender, KeyEventArgs e)
	{
		if (e.Key == Key.Down ||
			e.Key == Key.Up)
		{
			// Up moves one day back and Down one day forward, changing only the calendar's
			// selection here.
			Int32 days = 0;

			if (e.Key == Key.Up)
				days = -1;

			if (e.Key == Key.Down)
				days = +1;

			calendar.SelectedDate += TimeSpan.FromDays(days);

			// Selecting the whole text is deferred through UiTimer instead of being done inline.
			UiTimer.Execute
				(
					1,

					() =>
					{
						SelectionStart = 0;
						SelectionLength = Text.Length;
						return false;
					}
				);
		}
	}

	private void HandleMouseClicked(object sender, ScreenMouseEventArgs e)
	{
		// A click toggles the popup; with no popup, the PopupVisible setter ignores it.
		PopupVisible = !PopupVisible;
	}

	private void HandleGlobalMouseDown(object sender, ScreenMouseEventArgs e)
	{
		if (!PopupVisible)
			return;

		var entryBounds = Ui.Backend.GetScreenBounds(this);

		var popupBounds = popup.ScreenBounds;

		var point = new Point(e.X, e.Y);

		// Hides the popup only when the press is outside both the entry and the popup, so clicks
		// inside either keep it open.
		if (!entryBounds.Contains(point) &&
			!popupBounds.Contains(point))
		{
			PopupVisible = false;
		}
	}

	protected override void Dispose(Boolean disposing)
	{
		base.Dispose(disposing);

		DisposePopup();
	}

	private Boolean  PopupVisible
	{
		get
		{
			return popup != null && popup.Visible;
		}
		set
		{
			if (popup != null)
				popup.Visible = value;
		}
	}

	private void DisposePopup()
	{
		if (popup != null)
		{
			popup.Dispose();

			popup = null;
		}
	}

	private void UpdateText()
	{
		// Formats the stored day converted with ToLocalTime; a Local-kind value from parsing
		// passes through unchanged.
		Text = Utils.DateFormatter.Format(date.ToLocalTime(), true, false, false);
	}

	private void ParseText()
	{
		var minDate      = DateTime.MinValue + TimeSpan.FromDays(RangeMarginDays);
		var maxDate      = DateTime.MaxValue - TimeSpan.FromDays(RangeMarginDays);

		var previousDate = date;

		DateTime parsed;

		// Uses the current culture and assumes local time; accepted dates lie inclusively between
		// minDate and maxDate, and anything else leaves date as it was, silently.
		if (DateTime.TryParse(Text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out parsed))
			if (!(parsed < minDate))
				if (!(parsed > maxDate))
				{
					date = parsed.Date;

					// Raised only when the day actually changes; unlike the setter, this path does
					// not check dateInitialized.
					if (date != previousDate)
						RaiseDateChanged();
				}
	}

	private void RaiseDateChanged()
	{
		if (DateChanged != null)
		{
			var args = new DateChangedEventArgs
				{
					Date = date
				};

			DateChanged(this, args);
		}
	}

	/// <summary>
	/// Created once per type from a name passed through Unscramble.
	/// </summary>
	private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085Ò@jf|eIZGE",
			    "Ý\u0086\u00A0\u0087"));
}
