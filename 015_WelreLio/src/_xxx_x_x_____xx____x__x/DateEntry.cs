/*
 * A text entry for a date that opens a calendar popup when it gains focus and keeps a
 * day-precision DateTime in step with the typed text. The text is parsed whenever Date is read and
 * when focus is lost, then rewritten in a fixed format. A day picked in the calendar is written
 * back through the Date setter. A global button handler hides the popup when a click lands outside
 * both the entry and the popup. DateChanged fires only when the stored day changes after the first
 * assignment.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Data;
using WelreLio.UI;
using System.Linq;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class DateEntry : GlobalClickWidget
    {
        /// <summary>
        /// Holds only the date part, because every write keeps just .Date.
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// False until the first Date assignment, so the initial set neither short-circuits nor
        /// raises DateChanged.
        /// </summary>
        private bool _dateInitialized;
        private _xx___xxx__xxxx__x__xxx_ _popupWindow;
        private _x_xx_____xxx_____xxx _calendar;

        public event EventHandler<DateChangedEventArgs> DateChanged;

        /// <summary>
        /// Reading Date reparses the current text first, so a read can itself raise DateChanged.
        /// </summary>
        public DateTime Date
        {
            get
            {
                ParseText();
                return _date;
            }
            set
            {
                // Example: setting 5 March 14:30 while 5 March is stored does nothing, because
                // only value.Date is compared.
                if (_dateInitialized && _date == value.Date)
                    return;
                _date = value.Date;
                UpdateText();
                if (_dateInitialized)
                    RaiseDateChanged();
                _dateInitialized = true;
            }
        }

        /// <summary>
        /// Parsed dates closer than this many days to DateTime.MinValue or MaxValue are ignored;
        /// the value must be non-negative, since MinValue plus a negative span throws.
        /// </summary>
        public double RangeMarginDays { get; set; }

        public DateEntry()
        {
            GotFocus += HandleGotFocus;
            LostFocus += HandleLostFocus;
            KeyPressed += HandleKeyPressed;
            ___x_x___xxx__x_x_xx_x__ += HandlePopupToggle;
            __x_xx__xx___xxxx__x_._xx__xxxxxxx_x___x___x += HandleGlobalButtonPressed;
        }

        /// <summary>
        /// Null while no popup exists or while it is hidden.
        /// </summary>
        public Rectangle? PopupBounds
        {
            get
            {
                if (IsPopupVisible)
                    return _popupWindow.ScreenBounds;
                return null;
            }
        }

        /// <summary>
        /// Each focus rebuilds the popup: the previous one is disposed, and a new 180x180 popup is
        /// centred under the entry with a 5-unit gap.
        /// </summary>
        void HandleGotFocus(object sender, EventArgs e)
        {
            TextEntry entry = sender as TextEntry;
            ClosePopup();
            _popupWindow = new _xx___xxx__xxxx__x__xxx_(entry, 180, 180)
            {
                BackgroundColor = _x_xx____xxxxxxxx_xx__.__x___xx_xx___x____xx_x,
                __xx_xx_xx___xx___xxx_x = _x_xx____xxxxxxxx_xx__.__x_xx_x_x_x_x_________
            };
            Rectangle entryBounds = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.___xx___x___xx_____xxx_x(entry);
            Point location = entryBounds.Location;
            // Example: a 100-wide entry gives (100 - 180) / 2 = -40, so the popup sticks out 40
            // units past each side of the entry.
            location.X += (entryBounds.Width - 180) / 2;
            location.Y += entryBounds.Height + 5;
            Rectangle screenBounds = ParentWindow.Screen.VisibleBounds;
            // Moves the popup above the entry, again with a 5-unit gap, when it would run past the
            // bottom of the visible screen area.
            if (location.Y + 180 > screenBounds.Bottom)
            {
                location.Y = entryBounds.Location.Y - 180 - 5;

            }
            // A flag picks Monday or Sunday as the first day of the week, and the calendar opens
            // on the stored date.
            _calendar = new _x_xx_____xxx_____xxx(__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__x__x_x______x_x___x__x ? DayOfWeek.Monday : DayOfWeek.Sunday)
            {
                _x__x__xxxxx___xxx_x_xx_ = _date
            };
            // A picked day goes through the Date setter, so the text and DateChanged follow the
            // same path as an assignment from code.
            _calendar._x_x_xxx_x_x___x__x___xx += (calendarSender, args) => {
                Date = args.__x_____x____xx______x;
            };
            _popupWindow.Content = _calendar;
            _popupWindow.Location = location;
            _popupWindow.Show();
            __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._xxxx___x__xxxx__x_xxx__(_popupWindow, Parent);
        }

        /// <summary>
        /// Parsing and then rewriting normalises the typed text; unparseable or out-of-range input
        /// is replaced by the last valid date.
        /// </summary>
        void HandleLostFocus(object sender, EventArgs e)
        {
            ClosePopup();
            ParseText();
            UpdateText();
        }

        /// <summary>
        /// Up moves the calendar's date one day back and Down one day forward; other keys are
        /// ignored.
        /// </summary>
        void HandleKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up
                 || e.Key == Key.Down)
            {
                int dayOffset = 0;
                if (e.Key == Key.Up)
                    dayOffset = -1;
                if (e.Key == Key.Down)
                    dayOffset = 1;
                _calendar._x__x__xxxxx___xxx_x_xx_ += TimeSpan.FromDays(dayOffset);
                // Selecting the whole text is done in a callback that returns false, not inline.
                __xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(1, delegate { SelectionStart = 0; SelectionLength = Text.Length; return false; });
            }
        }

        void HandlePopupToggle(object sender, _____x__x__x___x_xx_x e)
        {
            IsPopupVisible = !IsPopupVisible;
        }

        /// <summary>
        /// Hides the popup without disposing it, so the toggle handler can show it again.
        /// </summary>
        void HandleGlobalButtonPressed(object sender, _____x__x__x___x_xx_x e)
        {
            if (!IsPopupVisible)
                return;
            Rectangle entryBounds = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.___xx___x___xx_____xxx_x(this);
            Rectangle popupBounds = _popupWindow.ScreenBounds;
            Point position = new Point(e._xxxxxx___xxx__xxx_x_x, e._xx_xxxx___x____x_x_xxx);
            if (entryBounds.Contains(position) == false &&
                popupBounds.Contains(position) == false)
            {
                IsPopupVisible = false;
            }
        }

        /// <summary>
        /// The popup is a separate window, so it is disposed here along with the entry.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ClosePopup();
        }

        private bool IsPopupVisible
        {
            get { return _popupWindow != null && _popupWindow.Visible; }
            // Setting has no effect while no popup exists.
            set { if (_popupWindow != null) { _popupWindow.Visible = value; } }
        }

        private void ClosePopup()
        {
            if (_popupWindow != null)
            {
                _popupWindow.Dispose();
                _popupWindow = null;
            }
        }

        void UpdateText()
        {
            Text = garvabex._xx__xxx_xx_______xx__xx._xx__x_x_x___x_____xxxx(_date.ToLocalTime(), true, false, false);
        }

        /// <summary>
        /// Uses the current culture and assumes local time. Invalid or out-of-range text leaves
        /// _date unchanged and raises nothing.
        /// </summary>
        void ParseText()
        {
            DateTime minDate = DateTime.MinValue + TimeSpan.FromDays(RangeMarginDays);
            DateTime maxDate = DateTime.MaxValue - TimeSpan.FromDays(RangeMarginDays);
            DateTime previousDate = _date;
            DateTime parsed;
            if (DateTime.TryParse(Text.Trim(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out parsed))
            {
                if (parsed >= minDate && parsed <= maxDate)
                {
                    _date = parsed.Date;
                    if (_date != previousDate)
                        RaiseDateChanged();
                }
            }
        }

        /// <summary>
        /// The event args carry the stored day, not the raw parsed value.
        /// </summary>
        void RaiseDateChanged()
        {
            if (DateChanged != null)
            {
                DateChangedEventArgs args = new DateChangedEventArgs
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
