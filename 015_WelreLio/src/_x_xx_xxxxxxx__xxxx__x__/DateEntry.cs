/*
 * Text entry for a single calendar date that keeps the value in a date-only field and shows it as
 * formatted text. Focus opens a 180×180 calendar popup below the entry, or above it near the
 * screen bottom, and picking a day there sets Date. Reading Date first re-parses the text, so
 * typed edits are picked up and can raise DateChanged. Losing focus closes the popup and rewrites
 * the text from the stored date; Up and Down move the calendar by a day, and clicks outside both
 * the entry and the popup hide it.
 */
using System;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class DateEntry : __x___x_xx_xxxxxx_xx__x
    {
        #region Fields
        private DateTime date;
        /// <summary>
        /// False until the first Date assignment, which sets the text but raises no DateChanged.
        /// </summary>
        private bool dateInitialized;
        /// <summary>
        /// Replaced on every focus gain and disposed by ClosePopup; null when no popup exists.
        /// </summary>
        private _____xxxx_xx_x_xxx___x_ popup;
        private _x_x_x_x_x__x_x_xx__x_x calendar;
        #endregion

        #region Events
        public event EventHandler<DateChangedEventArgs> DateChanged;
        #endregion

        #region Properties
        public DateTime Date
        {
            get
            {
                // Parsing before returning means a read can change the stored date and raise
                // DateChanged if the text was edited since the last parse.
                ParseText();
                return date;
            }
            set
            {
                // Only the date part is compared, so after initialization setting the same day
                // with another time of day does nothing.
                if (!dateInitialized || date != value.Date)
                {
                    date = value.Date;

                    UpdateText();

                    // The first assignment is silent; later ones notify after the text has been
                    // updated.
                    if (dateInitialized)
                    {
                        RaiseDateChanged();
                    }

                    dateInitialized = true;
                }
            }
        }

        /// <summary>
        /// Narrows the range that ParseText accepts at both ends; 0 allows DateTime.MinValue to
        /// MaxValue, while 1 drops the first and last day.
        /// </summary>
        public double RangeMarginDays { get; set; }
        #endregion

        #region Constructors
        public DateEntry()
        {
            // Focus, key and popup-toggle handlers are wired here; the popup itself is only
            // created on focus.
            GotFocus += OnGotFocus;
            LostFocus += OnLostFocus;
            KeyPressed += OnKeyPressed;

            _xx__x___xxxxx___xxxx_x_ += OnTogglePopup;
            __x__xxxxxx_xxxx__xx._xxx__x_x___xxx_x_x_xx_ += OnMouseDown;
        }
        #endregion

        #region Properties
        public Rectangle? PopupScreenBounds
        {
            get
            {
                if (IsPopupVisible)
                {
                    // Screen bounds are reported only while the popup exists and is visible;
                    // otherwise null.
                    return popup.ScreenBounds;
                }

                return null;
            }
        }
        #endregion

        #region Methods
        private void OnGotFocus(object sender, EventArgs e)
        {
            var entry = sender as TextEntry;

            // Any earlier popup is disposed before a new one is built, so at most one is alive.
            ClosePopup();

            popup = new _____xxxx_xx_x_xxx___x_(entry, 180, 180)
            {
                BackgroundColor = _xxxxx_x_x_xx___xxxx._xx__xx___xx___xx_x__xx,
                _x__xx_xx___xxxx_x_xx__ = _xxxxx_x_x_xx___xxxx._x_x_____xxxx_x_xxxx_
            };

            var entryBounds = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x__xx_xxxxx_xxx__(entry);
            var location = entryBounds.Location;
            // Centers the 180-wide popup horizontally on the entry: width 300 shifts X by 60,
            // width 100 shifts it by -40.
            location.X += (entryBounds.Width - 180) / 2;
            // Places the popup 5 units below the entry's bottom edge.
            location.Y += entryBounds.Height + 5;

            var screenBounds = ParentWindow.Screen.VisibleBounds;

            // Flips above the entry when the popup would pass the visible screen bottom: an entry
            // at Y 900, height 25, with bottom 1000 gives 930 + 180 = 1110, so Y becomes 900 - 180
            // - 5 = 715.
            if (location.Y + 180 > screenBounds.Bottom)
            {
                location.Y = entryBounds.Location.Y - 180 - 5;
            }

            // The calendar starts on Monday or Sunday depending on the flag, and is seeded with
            // the stored date rather than re-parsed text.
            calendar = new _x_x_x_x_x__x_x_xx__x_x(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx____xx___x_xxxx_xx ? DayOfWeek.Monday : DayOfWeek.Sunday)
            {
                ____xxx_xx__x______xx___ = date
            };

            calendar.__x___xxx_x_x_x_xx_xx += (object calendarSender, _x_x_x_x_x__x_x_xx__x_x.__x_xx_x_xxx_xx_xxx_x_xx args) =>
            {
                // Routes the picked day through the Date setter, which updates the text and raises
                // DateChanged if the day differs.
                Date = args._xx_x__xxx___xxxxx_xxxx;
            };

            popup.Content = calendar;
            popup.Location = location;
            popup.Show();
            _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._x_x_xxxxx___xxx_x_x__xx(popup, Parent);
        }

        private void OnLostFocus(object sender, EventArgs e)
        {
            ClosePopup();

            // Parsing then reformatting normalizes the text; unparsable or out-of-range text is
            // replaced by the last valid date.
            ParseText();
            UpdateText();
        }

        private void OnKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                var days = 0;

                if (e.Key == Key.Up)
                {
                    // Up moves one day earlier and Down one day later.
                    days = -1;
                }

                if (e.Key == Key.Down)
                {
                    days = 1;
                }

                calendar.____xxx_xx__x______xx___ += TimeSpan.FromDays(days);

                // After the calendar is moved, a callback is scheduled that selects the entire
                // entry text.
                _x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(1, () =>
                {
                    SelectionStart = 0;
                    SelectionLength = Text.Length;

                    return false;
                });
            }
        }

        private void OnTogglePopup(object sender, __x__xxxxx__x_xx___xx_xx e)
        {
            // Has no effect before the first focus, since the setter ignores a null popup.
            IsPopupVisible = !IsPopupVisible;
        }

        private void OnMouseDown(object sender, __x__xxxxx__x_xx___xx_xx e)
        {
            if (!IsPopupVisible)
            {
                return;
            }

            var entryBounds = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x__xx_xxxxx_xxx__(this);
            var popupBounds = popup.ScreenBounds;
            var point = new Point(e._xxxx__x_xx_x___x_x___x_, e.__x_x__x__xx__xxxx_x____);

            // Hides the popup only when the click lands outside both the entry and the popup
            // screen rectangles.
            if (!entryBounds.Contains(point) && !popupBounds.Contains(point))
            {
                IsPopupVisible = false;
            }
        }
        #endregion

        #region Inherited Methods
        protected override void Dispose(bool disposing)
        {
            // The popup is disposed after the base dispose, and ClosePopup also clears the field.
            base.Dispose(disposing);

            ClosePopup();
        }
        #endregion

        #region Properties
        private bool IsPopupVisible
        {
            get
            {
                // False whenever no popup has been created or it has been closed.
                return popup != null && popup.Visible;
            }

            set
            {
                if (popup != null)
                {
                    popup.Visible = value;
                }
            }
        }
        #endregion

        #region Methods
        private void ClosePopup()
        {
            if (popup != null)
            {
                popup.Dispose();
                // Clearing the field lets IsPopupVisible and PopupScreenBounds report no popup.
                popup = null;
            }
        }

        private void UpdateText()
        {
            // Text is built from the local-time form of the stored date.
            Text = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____._x__xx_xx_x_x_xx_xx_x__(date.ToLocalTime(), true, false, false);
        }

        private void ParseText()
        {
            var minDate = DateTime.MinValue + TimeSpan.FromDays(RangeMarginDays);
            var maxDate = DateTime.MaxValue - TimeSpan.FromDays(RangeMarginDays);

            var previousDate = date;

            // Trimmed text is parsed with the current culture, treating zone-less input as local;
            // parse failures and out-of-range dates leave the stored date as it was.
            if (DateTime.TryParse(Text.Trim(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out var parsedDate) &&
                parsedDate >= minDate && parsedDate <= maxDate)
            {
                // Keeps only the date part, so typed times are dropped.
                date = parsedDate.Date;

                // Raises the event only on a real change of day.
                if (date != previousDate)
                {
                    RaiseDateChanged();
                }
            }
        }

        private void RaiseDateChanged()
        {
            // Without subscribers nothing is created or raised.
            if (DateChanged != null)
            {
                var args = new DateChangedEventArgs
                {
                    Date = date
                };

                DateChanged(this, args);
            }
        }
        #endregion

        #region Classes
        public class DateChangedEventArgs : EventArgs
        {
            #region Properties
            public DateTime Date { get; set; }
            #endregion
        }
        #endregion
    }
}
