/*
 * Keeps a single date, to the day, in _date and shows it as formatted text in this entry. Reading
 * Date parses the text again first, so typed input is picked up and can raise DateChanged. Gaining
 * focus opens a 180 by 180 calendar popup, and a day picked there is written back through the Date
 * setter. Losing focus, a toggle or a click outside closes or hides the popup.
 */
using System;
using WelreLio.____xx__x__x__x__x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class DateEntry : __xx___x____x__x__xxxxx
    {
        private static readonly ILogger Logger = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("TokWnBC_\u0016{#>?/\r\u0019^3\u001FñéÖôÕÚÖ", "\u00A0ÐX6)\u009B"));

        public event EventHandler<DateChangedEventArgs> DateChanged;
        private DateTime _date;
        /// <summary>
        /// Stays false until the first assignment, which stores the date and updates the text
        /// without raising DateChanged.
        /// </summary>
        private bool _dateSet;
        private __xx_xx_x__x__xxxx____xx _popup;
        private ___x___xx_xx__xxx_xx_ _calendar;

        public DateTime Date
        {
            get
            {
                ParseText();
                return _date;
            }
            set
            {
                // Later assignments act only when the day differs. Only the time is dropped, so
                // 09:00 and 15:30 on the same day count as no change.
                if (false == _dateSet || _date != value.Date)
                {
                    _date = value.Date;
                    UpdateText();
                    if (_dateSet)
                    {
                        RaiseDateChanged();
                    }
                    _dateSet = true;
                }
            }
        }

        /// <summary>
        /// A margin of 2 rejects typed dates within two days of DateTime.MinValue or MaxValue. A
        /// negative or overly large margin makes the date arithmetic in ParseText throw.
        /// </summary>
        public double RangeMarginDays { get; set; }

        /// <summary>
        /// XORs character i with (seed + 7i) mod 255, where seed is the sum of the first four
        /// characters of key, so key needs at least four characters. With a seed of 300, characters
        /// 0 and 1 are masked with 45 and 52.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public DateEntry()
        {
            this.GotFocus += HandleGotFocus;
            LostFocus += HandleLostFocus;
            KeyPressed += HandleKeyPressed;
            ____x___x_x_xxxx__x___ += HandlePopupToggle;
            ____x_x__xx__x__x_x_xx__._x_____x__x_x_xxx_x____x += HandleGlobalClick;
        }

        public Rectangle? PopupScreenBounds
        {
            get
            {
                if (PopupVisible)
                    return _popup.ScreenBounds;

                return null;
            }
        }

        private void HandleGotFocus(object sender, EventArgs e)
        {
            var tb = sender as TextEntry;

            // Disposing any earlier popup first stops repeated focus events from opening a second
            // one.
            ClosePopup();

            _popup = new __xx_xx_x__x__xxxx____xx(tb, 180, 180)
            {
                BackgroundColor = _xx_xxxx__x_____xx_x__x._xxxx_x__xx__x_xx_,
                _x_xx_x_x__xx_x_xx_____x = _xx_xxxx__x_____xx_x__x._xxxxxxxx_x____xx_xxx_x
            };

            var entryBounds = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_(tb);
            var location = entryBounds.Location;
            // Centres the popup under the entry with a 5-pixel gap. A 100-wide entry gives an X
            // offset of (100 - 180) / 2 = -40.
            location.X += (entryBounds.Width - 180) / 2;
            location.Y += entryBounds.Height + 5;

            try
            {
                var screenBounds = ParentWindow.Screen.VisibleBounds;
                // If the popup would pass the bottom of the visible screen, it moves to 185 above
                // the entry's top. If the screen lookup throws, the error is logged and the lower
                // position stays.
                if (location.Y + 180 > screenBounds.Bottom)
                {
                    location.Y = entryBounds.Location.Y - 180 - 5;
                }
            }
            catch (Exception ex)
            {
                Logger._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("", "÷æ\u0086~É\u0011Â¬Ð\"1n") + ex.Message));
            }

            _calendar = new ___x___xx_xx__xxx_xx_(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx__x_x___xx ? DayOfWeek.Monday : DayOfWeek.Sunday)
            {
                ____x___x_x__x_x__xxxx_ = _date
            };
            // Picks go through the Date setter, so the text updates and DateChanged fires only for
            // a different day.
            _calendar._x__x__x__xx__x_xxxx_x_x += (calendarSender, args) =>
            {
                Date = args.__x____xxxxxx_xxxxx____x;
            };

            _popup.Content = _calendar;
            ((WindowFrame)_popup).Location = location;
            ((WindowFrame)_popup).Show();

            __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x_____x_xxx_x_xxx___xx(_popup, this.Parent);
        }

        private void HandleLostFocus(object sender, EventArgs e)
        {
            ClosePopup();

            // Parsing and then reformatting normalises valid text and replaces unparsable or
            // out-of-range text with the last accepted date.
            ParseText();
            UpdateText();
        }

        private void HandleKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                int offset = 0;
                if (e.Key == Key.Down)
                {
                    offset = 1;
                }
                if (e.Key == Key.Up)
                {
                    offset = -1;
                }

                // Down adds one day to the calendar's date and Up subtracts one.
                _calendar.____x___x_x__x_x__xxxx_ += TimeSpan.FromDays(offset);
                _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(1, () =>
                {
                    SelectionStart = 0;
                    SelectionLength = Text.Length;

                    return false;
                });
            }
        }

        private void HandlePopupToggle(object sender, _x_xx_x____xx__x_xx___x_ e)
        {
            PopupVisible = !PopupVisible;
        }

        /// <summary>
        /// Hides the popup, without disposing it, when a click lands outside both the entry's and
        /// the popup's screen bounds.
        /// </summary>
        private void HandleGlobalClick(object sender, _x_xx_x____xx__x_xx___x_ e)
        {
            if (!PopupVisible)
            {
                return;
            }

            var entryBounds = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_(this);
            var popupBounds = _popup.ScreenBounds;
            var point = new Point(e._x____x_xxxxxxx__xxx, e.____x___x___x__xx__xx);
            if (!entryBounds.Contains(point) && !popupBounds.Contains(point))
            {
                PopupVisible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ClosePopup();
        }

        /// <summary>
        /// Reads false while no popup exists, and setting it then does nothing.
        /// </summary>
        private bool PopupVisible
        {
            set
            {
                if (_popup != null)
                {
                    ((WindowFrame)_popup).Visible = value;
                }
            }
            get
            {
                return null != _popup && ((WindowFrame)_popup).Visible;
            }
        }

        private void ClosePopup()
        {
            if (_popup != null)
            {
                ((System.ComponentModel.Component)_popup).Dispose();
                _popup = null;
            }
        }

        private void UpdateText()
        {
            Text = _x__x__x_xx_x__x_x.____x__x__xx__x_x__x_x_x(_date.ToLocalTime(), true, false, false);
        }

        /// <summary>
        /// Parses the trimmed text in the current culture as local time. A failed parse, or a
        /// result outside the margin window, leaves _date unchanged and raises nothing.
        /// </summary>
        private void ParseText()
        {
            var minDate = DateTime.MinValue + TimeSpan.FromDays(RangeMarginDays);
            var maxDate = DateTime.MaxValue - TimeSpan.FromDays(RangeMarginDays);
            var previousDate = _date;

            if (DateTime.TryParse(Text.Trim(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out var parsed) && !(parsed < minDate || parsed > maxDate))
            {
                _date = parsed.Date;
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
                var args = new DateChangedEventArgs
                {
                    Date = _date,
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
