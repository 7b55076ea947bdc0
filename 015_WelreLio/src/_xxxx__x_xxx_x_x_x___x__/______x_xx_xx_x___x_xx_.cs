/*
 * Provides a text entry for a time of day that opens a dropdown list of half-hour slots when it
 * gains focus. The value is held in _time and kept in step with Text in both directions: ParseText
 * reads the typed text into _time, and UpdateText writes _time back as formatted text. Either path
 * raises the change event only when the value differs. OnGotFocus rebuilds the popup, selects the
 * slot equal to the current time, and copies any picked row into the entry. Losing focus closes
 * the popup and rewrites the text, and a pointer press outside both the entry and the popup hides
 * it.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    using System;
    using System.Globalization;
    using Xwt;

    public class ______x_xx_xx_x___x_xx_ : __x_xx_x__x_x_____xx_
    {
        /// <summary>
        /// The last parsed or assigned time of day. _timeInitialized stops the change event from
        /// firing on the first assignment.
        /// </summary>
        TimeSpan _time;
        bool _timeInitialized;
        ListBox _list;
        _x_____xxxx_xxxx______xx _popup;

        /// <summary>
        /// The getter reparses the text first, so it returns whatever was typed. For example,
        /// setting 09:00 the first time updates the text without an event, and setting 09:00 again
        /// does nothing.
        /// </summary>
        public TimeSpan __x_xx_xxx____xx__xxxxx_
        {
            get
            {
                ParseText();
                return _time;
            }
            set
            {
                if (!_timeInitialized || _time != value)
                {
                    _time = value;
                    UpdateText();

                    if (_timeInitialized)
                    {
                        RaiseTimeChanged();
                    }

                    _timeInitialized = true;
                }
            }
        }

        /// <summary>
        /// An optional base offset. When it is set, slots start at this time, items show their
        /// duration since it, and the popup is 165 wide.
        /// </summary>
        public TimeSpan? _xxxxxx_xxxx___xxx____x;
        /// <summary>
        /// A public delegate field that RaiseTimeChanged invokes with the new time.
        /// </summary>
        public EventHandler<_x_xx_xxxxx__x_xxx_xxx_x> _x__xx__xxxxx_x_xxxxx_;

        public ______x_xx_xx_x___x_xx_() : base()
        {
            GotFocus += OnGotFocus;
            LostFocus += OnLostFocus;
            KeyPressed += OnKeyPressed;

            ____x_xxx__x____xxx__x__ += OnToggleRequested;
            _xxx_x_xx__x_x___xxx__.__xx_x_xx_____xx_x_xxx__ += OnPointerPressed;
        }

        public Rectangle? _xx_x___x_x_xxxx__x_xxx
        {
            get
            {
                if (IsPopupVisible)
                    return _popup.ScreenBounds;

                return null;
            }
        }

        void OnGotFocus(object sender, EventArgs e)
        {
            var entry = sender as TextEntry;

            // Disposes any earlier popup so that only one exists at a time.
            ClosePopup();

            var width = _xxxxxx_xxxx___xxx____x.HasValue ? 165 : DesktopConstants._xxx___x_xx___xx_x_xx__x;
            _popup = new _x_____xxxx_xxxx______xx(entry, width, 150) {
                BackgroundColor = GuiColors.___xxx_x_xxxxxx__xx_x_xx,
                _x__x___x_____x__x_xxx_ = GuiColors._xxx__x__xx__xxx____xx__
            };

            var bounds = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(entry);
            Point location = bounds.Location;
            // Centres the popup under the entry with a 5-unit gap. For example, an entry 200 wide
            // and a popup 165 wide shift X by 17.5.
            location.X += (bounds.Width - width) / 2d;
            location.Y += bounds.Height + 5;

            var screenBounds = ParentWindow.Screen.VisibleBounds;
            // If the 150-high popup would pass the bottom of the visible screen, it is placed
            // above the entry with the same gap.
            if (location.Y + 150 > screenBounds.Bottom)
            {
                location.Y = bounds.Location.Y - 150 - 5;
            }

            _list = new _xx__xxxx_xx_x_________();

            // Parses first so that _time reflects the typed text before slots are compared with
            // it.
            ParseText();

            int selectedIndex = -1;
            var items = _list.Items;

            // Forty-eight half-hour slots cover one day, and an offset stops the loop at the first
            // slot reaching the next day. For example, offset 20:00 gives 20:00 to 23:30, then
            // index 8 is 24:00 and breaks.
            for (int i = 0; i < 48; i++)
            {
                var time = GetTime(i);
                if (time.Days > 0)
                    break;

                // Only an exact match selects a row, so a time between slots leaves nothing
                // selected.
                if (_time == time)
                {
                    selectedIndex = i;
                }

                string text = FormatItem(i, true);
                items.Add(text);
            }

            if (selectedIndex != -1)
            {
                _list.SelectRow(selectedIndex);
                // Scrolling is deferred by a timeout and aims three rows past the selection,
                // clamped to the last item.
                _xx_x_x______x____xx__.TimeoutInvoke(1, () =>
                {
                    _list.ScrollToRow(Math.Min(items.Count - 1, selectedIndex + 3));
                    return false;
                });
            }

            var box = new HBox();
            _list.Margin = 5;

            // Writes the plain time, without a duration, into the entry. _time itself is updated
            // only when the text is parsed later.
            _list.SelectionChanged += delegate(object listSender, EventArgs args)
            {
                entry.Text = FormatItem(_list.SelectedRow, false);
            };

            box.PackStart(_list, true);
            _popup.Content = box;


            _popup.Location = location;
            _popup.Show();
        }

        /// <summary>
        /// The slot time is index × 30 minutes plus the offset. For example, index 3 with offset
        /// 08:00 gives 09:30.
        /// </summary>
        TimeSpan GetTime(int index)
        {
            TimeSpan time = TimeSpan.FromHours(index * 0.5);

            if (_xxxxxx_xxxx___xxx____x.HasValue)
                time += _xxxxxx_xxxx___xxx____x.Value;

            return time;
        }

        /// <summary>
        /// Formats the slot as today's date plus the time through the shared formatter. With a
        /// duration, it appends the time since the offset, which is index × 30 minutes, followed by
        /// ")".
        /// </summary>
        string FormatItem(int index, bool withDuration)
        {
            TimeSpan time = GetTime(index);
            string text = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x._xx_x_xxxxx_x_x___xx_x(DateTime.Now.Date + time, false, false, true, false);
            if (withDuration && _xxxxxx_xxxx___xxx____x.HasValue)
            {
                TimeSpan duration = time - _xxxxxx_xxxx___xxx____x.Value;
                text = text + Decode("\u0005\u0004", "é\\\u0083[ýÒ>~\u00AD") + FormatDuration(duration) + ")";
            }

            return text;
        }

        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where the seed is the sum of the key's
        /// first four characters truncated to a char.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Below 60 minutes the text shows minutes, with a separate branch for exactly 1. Exactly 1
        /// hour has its own text, and otherwise TotalHours is shown using the current culture. For
        /// example, 90 minutes gives "1.5".
        /// </summary>
        string FormatDuration(TimeSpan duration)
        {
            string text = "";

            if (duration.TotalMinutes < 60)
            {
                if (duration.TotalMinutes == 1)
                {
                    text = Decode("îÆ", "") + WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("ÐâÿüÌÎÀÐ\u0092\u008E£¿\u00AD«\u0083", ""), 0, false);
                }
                else
                {
                    text = duration.TotalMinutes.ToString() + Decode("X", "´\u0083Æy\u0090¸8ÈNzCË") + WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("©lavvHFJ\u0018p-%'-\u0005\u0014", "}4üOÃ_4Ö\u0088Ø\u009E÷&"), 0, false);
                }
            }
            else if (duration.TotalHours == 1)
            {
                text = Decode("ÞÖ", "") + WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("#\u0017èéÿóÏÍ\u0081þÒ±¹", "ÁòsOLü\u0086"), 0, false);
            }
            else
            {
                text = duration.TotalHours.ToString() + Decode("\u009B", "") + WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("wC\\]S/#1u*\u0006\u0005\u0005\r", "(¢}Ú\u0083E\u0099|O?"), 0, false);
            }

            return text;
        }

        void OnLostFocus(object sender, EventArgs e)
        {
            ClosePopup();
            // Parses and then reformats, so valid input is shown in canonical form and unparsable
            // input is replaced by the last good _time.
            ParseText();
            UpdateText();
        }

        void OnKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Moves the selection by one row and scrolls four rows ahead. The new selection
                // fires SelectionChanged, which rewrites the entry text.
                int row = _list.SelectedRow;
                int scrollRow = row;

                if (e.Key == Key.Up)
                {
                    row--;
                    scrollRow -= 4;
                }

                if (e.Key == Key.Down)
                {
                    row++;
                    scrollRow += 4;
                }

                _list.SelectRow(row);

                // Clamps the scroll target to the range 0 to Count-1.
                scrollRow = Math.Min(Math.Max(0, scrollRow), _list.Items.Count - 1);
                _list.ScrollToRow(scrollRow);

                // Selecting all the text is deferred so that it runs after the selection handler
                // has changed Text.
                _xx_x_x______x____xx__.TimeoutInvoke(1, () =>
                {
                    SelectionStart = 0;
                    SelectionLength = Text.Length;
                    return false;
                });
            }
        }

        void OnToggleRequested(object sender, __xx_x______xx_xxxxx____ e)
        {
            // Has an effect only when a popup exists, because the setter ignores a null popup.
            IsPopupVisible = !IsPopupVisible;
        }

        void OnPointerPressed(object sender, __xx_x______xx_xxxxx____ e)
        {
            if (!IsPopupVisible)
                return;

            var ownBounds = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(this);
            var popupBounds = _popup.ScreenBounds;

            var point = new Point(e._x_x__x_xx____x____x___, e._xxxxxxxx_x__x_xxx___xxx);
            // A press inside either the entry or the popup keeps the popup open.
            if (!ownBounds.Contains(point) && !popupBounds.Contains(point))
            {
                IsPopupVisible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            ClosePopup();
        }

        /// <summary>
        /// The popup counts as visible only when it exists and is shown.
        /// </summary>
        bool IsPopupVisible
        {
            get
            {
                return _popup != null && _popup.Visible;
            }
            set
            {
                if (_popup != null)
                    _popup.Visible = value;
            }
        }

        void ClosePopup()
        {
            if (_popup != null)
            {
                _popup.Dispose();
                // Nulling the field lets the later null checks treat the popup as gone.
                _popup = null;
            }
        }

        void UpdateText()
        {
            // Uses the same formatter as the list items, so the entry text matches the row text.
            DateTime date = DateTime.Now.Date + _time;
            Text = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x._xx_x_xxxxx_x_x___xx_x(date, false, false, true, false);
        }

        void ParseText()
        {
            TimeSpan previous = _time;
            DateTime parsed;

            // Prefixes today's date to the trimmed text and parses it in the current culture,
            // keeping only the time of day. If parsing fails, _time is left unchanged and no event
            // is raised.
            if (DateTime.TryParse(DateTime.Now.Date.ToString(Decode("\u008B", "")) + Decode("\u001B", "Lx§Î$M*") + Text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out parsed))
            {
                _time = parsed.TimeOfDay;

                if (_time != previous)
                {
                    RaiseTimeChanged();
                }
            }
        }

        void RaiseTimeChanged()
        {
            if (_x__xx__xxxxx_x_xxxxx_ != null)
            {
                _x_xx_xxxxx__x_xxx_xxx_x args = new _x_xx_xxxxx__x_xxx_xxx_x()
                {
                    ___xxxx__x_xxx_xxxx__x = _time
                };
                _x__xx__xxxxx_x_xxxxx_(this, args);
            }
        }

        /// <summary>
        /// Event arguments carrying the time that was current when the event was raised.
        /// </summary>
        public class _x_xx_xxxxx__x_xxx_xxx_x : EventArgs
        {
            public TimeSpan ___xxxx__x_xxx_xxxx__x { get; set; }
        }
    }
}
