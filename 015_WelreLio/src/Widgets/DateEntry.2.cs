/*
 * A text entry holding a date that opens a calendar popup next to itself on focus and keeps the
 * text, the calendar and the stored date in step. Gaining focus builds the popup and calendar.
 * Picking a day writes Date, which reformats the text and raises DateChanged. Losing focus closes
 * the popup and re-parses the typed text. Reading Date parses the text first, so typed edits count
 * before focus leaves, and a global pointer hook hides the popup on clicks outside both the entry
 * and the popup.
 */
using System;

using Styling;
using PlatformServices;

using Xwt;

namespace WelreLio.Widgets
{
    public class DateEntry : StyledTextEntry
    {
        /// <summary>
        /// Holds a day with no time part, since both the Date setter and ParseText truncate with
        /// .Date.
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// False until the first Date assignment, which fills the text without raising DateChanged.
        /// </summary>
        private bool _dateInitialized;
        private PopupWindow _popup;
        private CalendarView _calendar;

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
                // The first assignment always goes through, even when it equals the default date,
                // so the text gets filled; later ones only when the day differs.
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

        /// <summary>
        /// Days kept clear of DateTime.MinValue and MaxValue when accepting parsed text.
        /// </summary>
        public double DateMarginDays
        {
            get;
            set;
        }

        public DateEntry()
        {
            base.GotFocus += OnGotFocus;
            base.LostFocus += OnLostFocus;
            base.KeyPressed += OnKeyPressed;
            PointerPressed += OnPointerPressed;
            GlobalPointer.PointerPressed += OnGlobalPointerPressed;
        }

        public Rectangle? PopupScreenBounds
        {
            get
            {
                if (IsPopupVisible)
                {
                    return _popup.ScreenBounds;
                }
                return null;
            }
        }

        private void OnGotFocus
            (object sender, EventArgs e)
        {
            TextEntry entry = sender as TextEntry;
            // Disposes any earlier popup so each entry has at most one.
            ClosePopup();
            _popup = new PopupWindow
                (entry, 180, 180)
            {
                BackgroundColor = UiColors.PopupBackground,
                BorderColor = UiColors.PopupBorder
            };
            Rectangle anchorBounds = UiPlatform.Instance.GetScreenBounds(entry);
            Point location = anchorBounds.Location;
            // Centres the 180-wide popup under the entry, 5 units below it; e.g. an entry 300 wide
            // at X 100 gives X = 100 + 60 = 160.
            location.X += (anchorBounds.Width - 180) / 2;
            location.Y += anchorBounds.Height + 5;
            Rectangle screenBounds = base.ParentWindow.Screen.VisibleBounds;
            // If the popup would run past the bottom of the visible screen area, it is moved to
            // sit 5 units above the entry instead.
            if (location.Y + 180 > screenBounds.Bottom)
            {
                location.Y = anchorBounds.Location.Y - 180 - 5;
            }
            _calendar = new CalendarView
                (UiPlatform.Settings.WeekStartsOnMonday ?
                DayOfWeek.Monday : DayOfWeek.Sunday)
            {
                SelectedDate = _date
            };
            // Routes the pick through the Date setter, so the text updates and DateChanged fires.
            _calendar.SelectedDateChanged += delegate
            (object calendarSender, CalendarView
                .DateEventArgs calendarArgs)
            {
                Date = calendarArgs
                    .Date;
            };
            _popup.Content = _calendar;
            _popup.Location = location;
            _popup.Show();
            UiPlatform.Instance
                .RegisterPopup(_popup, base.Parent);
        }

        private void OnLostFocus
            (object sender, EventArgs e)
        {
            ClosePopup();
            ParseText();
            UpdateText();
        }

        private void OnKeyPressed
            (object sender, KeyEventArgs e)
        {
            // Up moves the calendar selection back one day and Down forward one; the calendar's
            // change event then sets Date.
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                int dayOffset = 0;
                if (e.Key == Key.Up)
                {
                    dayOffset = -1;
                }
                if (e.Key == Key.Down)
                {
                    dayOffset = 1;
                }
                _calendar.SelectedDate +=
                    TimeSpan.FromDays(dayOffset);
                // Deferred by a 1 ms timeout so the whole new text is selected after the key's own
                // handling; returning false stops it repeating.
                UiDispatcher.AddTimeout(1, delegate
                {
                    this.SelectionStart = 0;
                    this.SelectionLength = this.Text.Length;
                    return false;
                });
            }
        }

        private void OnPointerPressed
            (object sender, PointerEventArgs e)
        {
            // Clicking the entry toggles an existing popup and does nothing when none has been
            // built.
            IsPopupVisible = !IsPopupVisible;
        }

        private void OnGlobalPointerPressed
            (object sender, PointerEventArgs e)
        {
            if (!IsPopupVisible)
            {
                return;
            }
            Rectangle entryBounds = UiPlatform.Instance.GetScreenBounds(this);
            Rectangle popupBounds = _popup.ScreenBounds;
            Point pointer = new Point(e.X,
                e.Y);
            // Hides the popup but keeps the object, so a later click on the entry can show it
            // again.
            if (!entryBounds.Contains(pointer) &&
                !popupBounds.Contains(pointer))
            {
                IsPopupVisible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ClosePopup();
        }

        private bool IsPopupVisible
        {
            get
            {
                return _popup != null
                   && _popup.Visible;
            }
            set
            {
                if (_popup != null)
                {
                    _popup.Visible = value;
                }
            }
        }

        /// <summary>
        /// Does nothing when no popup exists, so it can be called repeatedly.
        /// </summary>
        private void ClosePopup()
        {
            if (_popup != null)
            {
                _popup.Dispose();
                _popup = null;
            }
        }

        private void UpdateText()
        {
            // Formats the stored date in local time.
            Text = WelreLio.Common.DateFormatting.Format(_date.ToLocalTime(), true, false, false);
        }

        private void ParseText()
        {
            // With DateMarginDays 2, the earliest accepted value is two days after
            // DateTime.MinValue.
            DateTime minDate = DateTime.MinValue + TimeSpan.FromDays(DateMarginDays);
            DateTime maxDate = DateTime.MaxValue - TimeSpan.FromDays(DateMarginDays);
            DateTime previousDate = _date;
            // Unparseable or out-of-range text leaves _date unchanged, and OnLostFocus then
            // rewrites the text from it.
            if (DateTime.TryParse(Text.Trim(), null,
                System.Globalization.DateTimeStyles.AssumeLocal, out DateTime parsedDate) &&
                parsedDate >= minDate &&
                parsedDate <= maxDate)
            {
                _date = parsedDate.Date;
                // Fires only when the day differs, so repeated Date reads don't raise it again.
                if (_date != previousDate)
                {
                    RaiseDateChanged();
                }
            }
        }

        private void RaiseDateChanged()
        {
            if (DateChanged != null)
            {
                var args = new DateChangedEventArgs()
                {
                    Date = _date
                };
                DateChanged(this, args);
            }
        }

        public class DateChangedEventArgs : EventArgs
        {
            public DateTime Date { get; set; }
        }
    }
}
