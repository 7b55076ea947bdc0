/*
 * Keeps a date-only DateTime behind a themed text entry, showing it as formatted text and opening
 * a calendar popup on focus. UpdateText turns the date into text, and ParseText turns text back
 * into the date; ParseText runs whenever Date is read and when focus is lost. Calendar selections,
 * the Date setter and valid typed text all update the date field, and DateChanged fires when it
 * moves. Clicks on the entry and a global mouse hook show or hide the popup, which is rebuilt on
 * each focus and disposed on focus loss or disposal.
 */
using System;
using System.Globalization;
using WelreLio;
using Xwt;

namespace WelreLio.Widgets
{
    // A TextEntry-based control that gets a DateTime and displays its Date.
    // It displays a calendar when the user clicks on it to select the date.
    // It also allows the user to enter the date manually and updates the date if the date entered is valid.
    public class DatePicker : ThemedTextEntry
    {
        // A component event
        public class DateChangedEventArgs : EventArgs
        {
            public DateTime Date
            {
                get;
                set;
            }
        }
        
        /// <summary>
        /// Raised from the Date setter only after the first assignment, and from ParseText whenever
        /// valid typed text changes the stored day.
        /// </summary>
        public event EventHandler<DateChangedEventArgs>
            DateChanged;

        /// <summary>
        /// Holds only the day part, because both the setter and ParseText store .Date, so its time
        /// of day is always midnight.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// Stays false until Date is first set, so that first assignment fills the text without
        /// raising DateChanged.
        /// </summary>
        private bool dateInitialized;
        private PopupWindow popup;
        private CalendarWidget calendar;

        public DateTime Date
        {
            get
            {
                // Reading syncs from the entry text first, so a getter call may update the field
                // and raise DateChanged for text typed since the last sync.
                ParseText();
                return date;
            }
            set
            {
                // The first assignment always goes through, even if it equals the field's current
                // value. Later ones pass only when the day differs, so setting 10:00 on the stored
                // day does nothing.
                if(!dateInitialized || date != value.Date)
                {
                    date = value.Date;
                    UpdateText();
                    if(dateInitialized)
                    {
                        RaiseDateChanged();
                    }
                    dateInitialized = true;
                }
            }
        }

        /// <summary>
        /// Days trimmed off both ends of the DateTime range that ParseText accepts. With 1, text
        /// naming DateTime.MinValue's own day is rejected; the default of 0 keeps the full range.
        /// </summary>
        public double DateMarginDays
        {
            get;
            set;
        }

        public DatePicker()
        {
            GotFocus +=
                HandleGotFocus;
            LostFocus +=
                HandleLostFocus;
            KeyPressed +=
                HandleKeyPressed;
            MouseClicked +=
                HandleMouseClicked;
            // Listens to presses anywhere, not only on this entry, so a click elsewhere can close
            // the popup.
            MouseHook.ButtonPressed +=
                HandleGlobalButtonPressed;
        }
        
        // Screen bounds of the calendar popup while it is shown
        public Rectangle? PopupScreenBounds
        {
            get
            {
                // Null whenever no popup exists or it is hidden.
                if(PopupVisible)
                {
                    return popup.ScreenBounds;
                }
                return null;
            }
        }

        /// <summary>
        /// Replaces any old popup with a new 180 by 180 one, centred horizontally under the entry
        /// with a 5-unit gap. A 100-wide entry gives an X offset of (100 - 180) / 2 = -40. If the
        /// popup's bottom would pass the screen's visible bottom, it goes 5 units above the entry
        /// instead.
        /// </summary>
        private void HandleGotFocus(object sender, EventArgs e)
        {
            Xwt.TextEntry entry = sender as Xwt.TextEntry;

            DisposePopup();
            popup =
                new PopupWindow(entry, 180, 180)
                {
                    BackgroundColor = ThemeColors.PopupBackground,
                    BorderColor = ThemeColors.PopupBorder
                };

            Xwt.Rectangle entryBounds = DesktopApp.Platform.GetScreenBounds(entry);
            Xwt.Point location = entryBounds.Location;
            location.X += (entryBounds.Width - 180) / 2.0;
            location.Y += entryBounds.Height + 5;

            Xwt.Rectangle screenBounds = ParentWindow.Screen.VisibleBounds;
            if(location.Y + 180 > screenBounds.Bottom)
            {
                location.Y = entryBounds.Location.Y - 180 - 5;
            }

            calendar =
                new CalendarWidget(DesktopApp.Preferences.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday)
                {
                    SelectedDate = date
                };

            calendar.DateSelected +=
                (calendarSender, args) =>
                {
                    // Going through the Date setter rewrites the text and raises DateChanged when
                    // the day differs.
                    Date = args.Date;
                };

            popup.Content = calendar;
            popup.Location = location;
            popup.Show();

            DesktopApp.Platform.AttachToParent(popup, Parent);
        }

        private void HandleLostFocus(object sender, EventArgs e)
        {
            // Closing, parsing, then reformatting turns valid text into the standard format and
            // replaces unparseable or out-of-range text with the last valid date.
            DisposePopup();
            ParseText();
            UpdateText();
        }

        private void HandleKeyPressed(object sender, Xwt.KeyEventArgs e)
        {
            // Up moves the calendar one day earlier and Down one day later. The calendar is
            // assigned in HandleGotFocus, so this expects the entry to have gained focus before.
            if(e.Key == Xwt.Key.Up || e.Key == Xwt.Key.Down)
            {
                int days = 0;
                if(e.Key == Xwt.Key.Up)
                {
                    days = -1;
                }
                if(e.Key == Xwt.Key.Down)
                {
                    days = 1;
                }

                calendar.SelectedDate += TimeSpan.FromDays(days);
                // Selecting all the text is deferred through UiTimer, so it runs after this
                // handler returns.
                UiTimer.Schedule(1, () =>
                {
                    SelectionStart = 0;
                    SelectionLength = Text.Length;
                    return false;
                });
            }
        }

        private void HandleMouseClicked(object sender, PointerEventArgs e)
        {
            // Toggles the existing popup. Before one is created nothing happens, because the
            // PopupVisible setter ignores a null popup.
            PopupVisible = !PopupVisible;
        }

        private void HandleGlobalButtonPressed(object sender, PointerEventArgs e)
        {
            if(!PopupVisible)
            {
                return;
            }

            Xwt.Rectangle entryBounds = DesktopApp.Platform.GetScreenBounds(this);

            Xwt.Rectangle popupBounds = popup.ScreenBounds;
            Xwt.Point point = new Xwt.Point(e.ScreenX, e.ScreenY);
            // A press inside either the entry or the popup keeps the popup open; anywhere else
            // hides it.
            if(!entryBounds.Contains(point) && 
               !popupBounds.Contains(point))
            {
                PopupVisible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            DisposePopup();
        }

        private bool PopupVisible
        {
            get
            {
                // The setter does nothing when no popup exists.
                return popup != null && popup.Visible;
            }
            set
            {
                if(popup != null)
                {
                    popup.Visible = value;
                }
            }
        }

        private void DisposePopup()
        {
            if(popup != null)
            {
                popup.Dispose();
                // Clearing the field makes PopupVisible report false and leaves HandleGotFocus to
                // build a fresh popup.
                popup = null;
            }
        }

        private void UpdateText()
        {
            Text = WelreLio.Common.DateFormatting.FormatDate(date.ToLocalTime(), true, false, false);
        }

        private void ParseText()
        {
            DateTime minDate = DateTime.MinValue + TimeSpan.FromDays(DateMarginDays);
            DateTime maxDate = DateTime.MaxValue - TimeSpan.FromDays(DateMarginDays);
            
            DateTime previousDate = date;
            DateTime parsed;
            // Trims the text and parses it with the current culture, treating text without a time
            // zone as local time. Unparseable or out-of-range text leaves date unchanged, and the
            // event fires only when the stored day changes.
            if(DateTime.TryParse(Text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out parsed))
            {
                if(parsed >= minDate && parsed <= maxDate)
                {
                    date = parsed.Date;
                    if(date != previousDate)
                    {
                        RaiseDateChanged();
                    }
                }
            }
        }

        private void RaiseDateChanged()
        {
            // Event call
            if(DateChanged != null)
            {
                // The arguments carry the current date field; without subscribers nothing is
                // raised.
                DateChangedEventArgs args = new DateChangedEventArgs()
                {
                    Date = date
                };
                DateChanged(this, args);
            }
        }
    }
}
