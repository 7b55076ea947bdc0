/*
 * A text entry for a time of day that opens a list of half-hour slots whenever it gains focus. The
 * text is what counts: the Time getter re-parses it before returning, and losing focus parses and
 * reformats it, raising TimeChanged when the parsed value differs. When ReferenceTime is set,
 * slots start from it, stop before midnight and show their offset from it; otherwise they run from
 * midnight to 23:30. Choosing a row writes its text into the entry, Up and Down move the
 * selection, a click on the entry toggles the popup, and a mouse event outside entry and popup
 * hides it.
 */
using System;
using System.Globalization;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class TimeEntry : _xxxx__x_x_x__xx_x_xxx__
    {
        /// <summary>
        /// Reading parses the current text first, so typed input is reflected in the returned
        /// value.
        /// </summary>
        public TimeSpan Time
        {
            get
            {
                UpdateTimeDate();
                return m_Time;
            }
            set
            {
                // The first assignment always formats the text but raises no event. Later
                // assignments format and raise only when the value changes.
                if (!m_TimeInitialized || m_Time != value)
                {
                    m_Time = value;
                    UpdateText();
                    if (m_TimeInitialized)
                    {
                        RaiseTimeChanged();
                    }
                    m_TimeInitialized = true;
                }
            }
        }

        private TimeSpan m_Time;
        private bool m_TimeInitialized;
        private ListBox m_ListBox;

        public TimeEntry()
        {
            GotFocus += OnGotFocus;
            LostFocus += OnLostFocus;
            KeyPressed += OnKeyPressed;
            _xxxx_x_xx__xxxx_____xx += OnClicked;
            _x_x_xxx___xxx_________.__xxx__x_____xxxxx_xxxx += OnGlobalMouseEvent;
        }

        /// <summary>
        /// When set, slots start at this offset, the popup is 165 wide, and each row shows its
        /// distance from it. Null starts slots at midnight.
        /// </summary>
        public TimeSpan? ReferenceTime;

        private _xxx__xx_x_xx_x_____x m_Popup;

        public class TimeChangedEventArgs : System.EventArgs
        {
            public TimeSpan Time { get; set; }
        }

        /// <summary>
        /// This is a public delegate field, not an event, so callers can also assign or invoke it
        /// directly.
        /// </summary>
        public EventHandler<TimeChangedEventArgs> TimeChanged;

        /// <summary>
        /// Setting this only toggles an existing popup and never creates one. It has no effect
        /// before the first focus or after ClosePopup.
        /// </summary>
        private bool IsPopupVisible
        {
            get => m_Popup != null && m_Popup.Visible;
            set { if (m_Popup != null) m_Popup.Visible = value; }
        }

        public Rectangle? PopupBounds
        {
            get
            {
                if (IsPopupVisible)
                {
                    return m_Popup.ScreenBounds;
                }
                return null;
            }
        }

        /// <summary>
        /// Every focus discards the old popup and builds a new one, so the list reflects the
        /// current text and ReferenceTime.
        /// </summary>
        private void OnGotFocus(object sender, EventArgs e)
        {
            var entry = sender as TextEntry;
            ClosePopup();

            var width = ReferenceTime.HasValue ? 165 : _x__x_x__x__x_x_____._xxxx_x____x_x__xx__xx;
            m_Popup = new _xxx__xx_x_xx_x_____x(entry,
                width,
                150)
            {
                BackgroundColor = _x_xx__xxxx_x_xxxxxxx__.____xx__x__x_xx___xxx__,
                __x____x___x_x_x_x______ = _x_xx__xxxx_x_xxxxxxx__._x_x_xxxx__xxxx_x_xx__xx,
            };
            var entryBounds = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.__x_xxx_x_x_____x_xx_xx_(entry);
            var location = entryBounds.Location;
            // Centers the popup under the entry with a 5 pixel gap, so a narrower entry gives a
            // negative shift. If the 150 high popup would pass the bottom of the visible screen,
            // it goes 5 pixels above the entry instead.
            location.X += (entryBounds.Width - width) / 2;
            location.Y += entryBounds.Height + 5;
            var screen_rect = ParentWindow.Screen.VisibleBounds;
            if (location.Y + 150 > screen_rect.Bottom)
                location.Y = entryBounds.Location.Y - 150 - 5;

            m_ListBox = new ____xxxx_xx_xxx____xxxxx();
            // Parses the text first so the matching slot can be preselected.
            UpdateTimeDate();
            var selectedIndex = -1;
            var items = m_ListBox.Items;
            for (var index = 0; index < 48; ++index)
            {
                var time = GetTimeAt(index);
                // Stops once a slot crosses midnight. With ReferenceTime 20:00, index 8 gives
                // 1.00:00, so only 8 rows are added.
                if (time.Days > 0) break;
                // Only an exact match selects a row. A time such as 10:15 leaves nothing selected
                // and skips the scroll.
                if (m_Time == time) selectedIndex = index;
                var itemText = GetItemText(index, true);
                items.Add(itemText);
            }

            if (selectedIndex != -1)
            {
                m_ListBox.SelectRow(selectedIndex);
                ____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(1, () =>
                {
                    // Scrolls three rows past the selection, clamped to the last row, so some
                    // later slots show below it.
                    m_ListBox.ScrollToRow(
                        Math.Min(items.Count - 1, selectedIndex + 3));
                    return false;
                });
            }

            var main_box = new HBox();
            m_ListBox.Margin = 5;
            m_ListBox.SelectionChanged += (s, args) =>
            {
                // Writes the time without its duration suffix. Time picks it up the next time it
                // is read or when focus leaves.
                entry.Text = GetItemText(m_ListBox.SelectedRow, false);
            };
            main_box.PackStart(m_ListBox, true);

            m_Popup.Content = main_box;
            m_Popup.Location = location;
            m_Popup.Show();
        }

        private TimeSpan GetTimeAt(int index)
        {
            // The slot index times half an hour, plus ReferenceTime when set; for example, index 3
            // with no reference is 1:30.
            var time = TimeSpan.FromHours(index * .5);
            if (ReferenceTime.HasValue)
            {
                time += ReferenceTime.Value;
            }

            return time;
        }

        private string GetItemText(int index, bool withDuration)
        {
            var time = GetTimeAt(index);
            string text = WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(
                DateTime.Now.Date + time,
                false,
                false,
                true,
                false);
            // The duration suffix appears only in list rows and only when ReferenceTime is set.
            // Index 0 gives a duration of zero.
            if (withDuration &&
                ReferenceTime.HasValue)
            {
                var duration = time - ReferenceTime.Value;
                text = text + Decode("Ú*", "") + FormatDuration(duration) + Decode("\u009A", "æ»\u0003\u000EOrwða");
            }
            return text;
        }

        private string FormatDuration(TimeSpan duration)
        {
            var text = "";
            // Below an hour the duration is shown in minutes, and exactly one minute and exactly
            // one hour get their own text. Other values print TotalHours in the current culture's
            // number format, so 90 minutes becomes 1.5.
            if (duration.TotalMinutes < 60)
            {
                if (duration.TotalMinutes == 1)
                    text = Decode("\u0088à", "\u0018µÎ\u001Dlé~ro")
                           + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("é\u00AD¦·µ\u0089\u0089\u008BÛ±megmE", ""), 0, false);
                else
                    text = duration.TotalMinutes.ToString() + Decode("\\", "ê¨H\u00A0/\\#M\u0096\u0094u\\í")
                           + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);
            }
            else if (duration.TotalHours == 1)
            {
                text = Decode("^V", "")
                       + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("°\u0082\u009F\u009Cmaas3lDGK", ""), 0, false);
            }
            else
            {
                text = duration.TotalHours.ToString()
                       + Decode("Ý", "&Ëe¦ö\u0097Ã")
                       + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("gS,-#?3\u0001E:\u0016õõý", "Uvþh©ó\u000Eâiî°\r\u001A"), 0, false);
            }

            return text;
        }


        private void OnLostFocus(object sender, EventArgs e)
        {
            // Parsing before UpdateText puts the text back in the standard format. If parsing
            // fails, m_Time keeps its value and the text reverts to the last valid time.
            ClosePopup();
            UpdateTimeDate();
            UpdateText();
        }

        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void OnKeyPressed(object sender, KeyEventArgs e)
        {
            // Moves the selection by one row and scrolls four rows ahead in that direction,
            // clamped to the list. The selection change also rewrites Text through the
            // SelectionChanged handler.
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                var row = m_ListBox.SelectedRow;
                var scrollRow = row;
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
                m_ListBox.SelectRow(row);
                scrollRow = Math.Min(Math.Max(0, scrollRow), m_ListBox.Items.Count - 1);
                m_ListBox.ScrollToRow(scrollRow);
                ____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(1, () =>
                {
                    // Selects all of the text, so the next keystroke replaces it.
                    SelectionStart = 0;
                    SelectionLength = Text.Length;
                    return false;
                });
            }
        }

        private void OnClicked(object sender, _x_x___xx_x_x_xx__xxx__x e)
        {
            // Only toggles the popup. After ClosePopup, a new popup appears only on the next
            // focus.
            IsPopupVisible = !IsPopupVisible;
        }

        private void OnGlobalMouseEvent(object sender, _x_x___xx_x_x_xx__xxx__x e)
        {
            if (!IsPopupVisible)
            {
                return;
            }
            var entryBounds = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.__x_xxx_x_x_____x_xx_xx_(this);
            var popupBounds = m_Popup.ScreenBounds;
            var point = new Point(e._x_x_x_x_x__xxxx___xx__x, e.__xxx___xx___xxx___);
            // Hides the popup without disposing it when the event's screen point falls outside
            // both the entry and the popup.
            if (!entryBounds.Contains(point) && !popupBounds.Contains(point))
            {
                IsPopupVisible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // ClosePopup does nothing if the popup is already gone, so calling it after base
            // disposal is harmless.
            ClosePopup();
        }

        #region DATE_PROPERTIES

        private void ClosePopup()
        {
            if (m_Popup != null)
            {
                m_Popup.Dispose();
                // Clearing the field makes IsPopupVisible false and PopupBounds null, and makes
                // repeated calls harmless.
                m_Popup = null;
            }
        }


        private void UpdateText()
        {
            // Adds the time to today's date so the same formatter used for the list rows builds
            // the entry text.
            var dateTime =
                DateTime.Now.Date +
                m_Time;
            Text =
                WelreLio.___xx_xxx_________xx_x__.Localization.FormatShortDate(dateTime,
                    false,
                    false,
                    true,
                    false);
        }

        private void UpdateTimeDate()
        {
            var previousTime = m_Time;

            DateTime parsed;
            // Puts today's date in front of the trimmed text so TryParse reads a full date and
            // time in the current culture. Only TimeOfDay is kept.
            var text =
                DateTime.Now.Date.ToString(Decode("\u008A", "")) + Decode("ó", "¿q4ny·8^") + Text.Trim();
            if (DateTime.TryParse(text,
                CultureInfo.CurrentCulture,
                DateTimeStyles.AssumeLocal,
                out parsed))
            {
                // A failed parse leaves m_Time unchanged and raises nothing.
                m_Time = parsed.TimeOfDay;
                if (m_Time != previousTime)
                {
                    RaiseTimeChanged();
                }
            }
        }

        private void RaiseTimeChanged()
        {
            // The local copy stops the handler from changing between the null check and the call.
            var handler = TimeChanged;
            if (handler != null)
            {
                var args = new TimeChangedEventArgs
                {
                    Time = m_Time
                };
                handler(this, args);
            }
        }

        #endregion
    }
}
