/*
 * A text entry for a calendar date that keeps its typed text and a stored date in step, with a
 * calendar popup. Gaining focus opens a fresh popup below the entry and losing focus disposes it.
 * A click on the entry toggles the popup, and a global mouse press outside both entry and popup
 * hides it. Up and Down move the calendar's selection, and the calendar's DateSelected writes back
 * through Date, which reformats the text and raises DateChanged.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Sys;

namespace WelreLio.Desktop
{
	public class DateEntry : ThemedTextEntry
	{
		public class DateChangedEventArgs : EventArgs
		{
			public DateTime Date {
				get;
				set;
			}
		}

		DateTime date;

		public DateTime Date {
			get {
				// Reading Date parses the current text first, so a typed but unconfirmed value is
				// picked up and may raise DateChanged.
				ParseText();

				return date;
			}

			set {

				// The first assignment always stores and formats the value but raises no event;
				// later ones act only when the calendar day differs, since the time of day is
				// dropped.
				if ( !dateInitialized || date.Date != value.Date ) {
					date = value.Date;

					UpdateText();
					if ( dateInitialized )
						RaiseDateChanged();
					dateInitialized = true;

				}
			}
		}

		public double RangeMarginDays {
			get;
			set;
		}

		public event EventHandler<DateChangedEventArgs> DateChanged;

		public DateEntry ()
		{
			GotFocus += HandleGotFocus;
			LostFocus += HandleLostFocus;

			KeyPressed += HandleKeyPressed;

			MouseClicked += HandleMouseClicked;
			// Presses anywhere on screen reach this handler so that clicks outside can close the
			// popup.
			GlobalMouse.ButtonPressed += HandleGlobalButtonPressed;
		}

		public Rectangle? PopupScreenBounds
		{
			get
			{
				if ( IsPopupVisible )
					return popup.ScreenBounds;

				return null;
			}
		}

		void HandleGotFocus( object sender, EventArgs e )
		{
			TextEntry entry = sender as TextEntry;
			DisposePopup();

			popup = new DropDownWindow (entry, 180, 180) { BackgroundColor = ThemeColors.PopupBackground ,
			   OverButtonColor = ThemeColors.PopupButtonHover
                };
			
			Rectangle entryBounds = DesktopPlatform.Native.GetScreenBounds (entry);
			Point location = entryBounds.Location;
			// Centers the 180-wide popup under the entry: for a 100-wide entry at X=50, X becomes
			// 50 + (100 - 180) / 2 = 10, and Y sits 5 below the entry's bottom edge.
			location.X += (entryBounds.Width - 180) / 2;
			location.Y += entryBounds.Height + 5;

			Rectangle screenBounds = ParentWindow.Screen.VisibleBounds;
			// If the popup would run past the bottom of the visible screen, it is placed to end 5
			// above the entry instead.
			if ( location.Y + 180 > screenBounds.Bottom ) {
				location.Y = entryBounds.Location.Y - 180 - 5;
			}


			calendar = new CalendarWidget( DesktopPlatform.Settings.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday ) {
            	SelectedDate = date
                };
			calendar.DateSelected += (calendarSender, args) =>
				{
					Date = args.Date;
				};
			popup.Content = calendar;

			popup.Location = location;
			popup.Show();

			DesktopPlatform.Native.AttachPopup ( popup, Parent );
		}

		void HandleLostFocus( object sender, EventArgs e )
		{
			DisposePopup();

			ParseText();
			UpdateText();
		}

		void HandleKeyPressed ( object sender, KeyEventArgs e )
		{
			if ( e.Key == Key.Up || e.Key == Key.Down )
			{
				int days = 0;
				// Up steps the calendar one day back and Down one day forward.
				if (e.Key == Key.Up)
					days = -1;
				if( e.Key == Key.Down )
					days = 1;

				calendar.SelectedDate += TimeSpan.FromDays( days );

				UiTimer.Schedule( 1, () => {
					SelectionStart = 0;
					SelectionLength = Text.Length;
					return false;
				} );
			}
		}

		void HandleMouseClicked ( object sender, ScreenMouseEventArgs e )
		{
			IsPopupVisible = !IsPopupVisible;
		}

		void HandleGlobalButtonPressed ( object sender, ScreenMouseEventArgs e )
		{
			if ( !IsPopupVisible )
				return;

			Rectangle entryBounds = DesktopPlatform.Native.GetScreenBounds( this );
			Rectangle popupBounds = popup.ScreenBounds;
			Point point = new Point( e.ScreenX, e.ScreenY );

			// Only a press outside both the entry and the popup hides the popup.
			if ( !entryBounds.Contains ( point ) && !popupBounds.Contains ( point ) )
			{
				IsPopupVisible = false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );

			DisposePopup();
		}

		DropDownWindow popup;

		CalendarWidget calendar;
	
		bool IsPopupVisible {
			get {
				return popup != null && popup.Visible;
			}

			set {

				if ( popup != null )
					popup.Visible = value;
			}
		}
	
		void DisposePopup()
		{
			if ( popup != null )
			{
				popup.Dispose();
				popup = null;
			}
		}

		void UpdateText()
		{
			Text = WelreLio.Sys.DateFormatter.Format( date.ToLocalTime(), true, false, false );
		}

		void ParseText()
		{
			// A parsed date must lie at least RangeMarginDays inside DateTime's full range; with a
			// margin of 1, DateTime.MinValue itself is rejected.
			DateTime minDate = DateTime.MinValue + TimeSpan.FromDays( RangeMarginDays );
			DateTime maxDate = DateTime.MaxValue - TimeSpan.FromDays( RangeMarginDays );

			DateTime previous = date;
		
			DateTime parsed;
			// Text that does not parse or is out of range leaves date unchanged, so the UpdateText
			// after losing focus restores the last valid text.
			if ( DateTime.TryParse ( this.Text.Trim(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out parsed ) && !( parsed < minDate ) && !( parsed > maxDate ) )
			{
				// Only the date part is kept, and DateChanged fires only when it differs from the
				// value held before parsing.
				date = parsed.Date;

				if ( date != previous )
					RaiseDateChanged();
			}
		}

		bool dateInitialized;

		void RaiseDateChanged()
		{
			if ( DateChanged != null )
			{
				var args = new DateEntry.DateChangedEventArgs();
				args.Date = date;
				DateChanged( this, args );
			}
		}
	}
}
