/*
 * Implements a text entry for choosing a time of day. Focusing it opens a popup list of half-hour
 * rows, and picking a row writes that time into the text. Leaving the entry parses the text back
 * into the stored TimeSpan and rewrites it in one standard format. When the nullable
 * _x_____x_xxxx_xx_x____ is set, rows start at that time instead of midnight and each row also
 * shows its distance from it. UpdateText turns time into text, ParseText turns text into time, and
 * the change handler fires when a parse changes the value or when the setter changes it after its
 * first assignment.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x________xx_;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class __xxx____xxx___x_x__xx__ : _xx_x_x_x_xx_x___xxx__xx
    {
        /// <summary>
        /// Holds the last successfully parsed or assigned time of day; a failed parse leaves it
        /// unchanged.
        /// </summary>
        TimeSpan time;
        /// <summary>
        /// Stays false until the setter first runs, so the first assignment always writes the text
        /// but raises no change.
        /// </summary>
        bool timeInitialized;
        ListBox timeList;
        __x_x__x_xxxxxx___x_xxx_ popup;

        /// <summary>
        /// This offset is added to every row time, and it also decides the popup width and whether
        /// rows show a duration.
        /// </summary>
        public TimeSpan? _x_____x_xxxx_xx_x____;


        public TimeSpan ___x___xxx_____x_x_
        {
            // Reading parses the current text first, so a getter call can update time and fire the
            // change handler.
            get
            {
                ParseText();
                return time;
            }
            set
            {
                // The first assignment gets through even when the value equals the default, so the
                // text is always written once.
                if (!timeInitialized || time != value)
                {
                    time = value;
                    UpdateText();
                    if (timeInitialized)
                        RaiseTimeChanged();
                    timeInitialized = true;
                }
            }
        }

        /// <summary>
        /// This is a public field, not an event, so outside code can replace or clear the handler;
        /// RaiseTimeChanged checks it for null.
        /// </summary>
        public EventHandler<__x_xxxx_x_x_xx_x__xx__>
            _x_x_xxxxxx_x_x_xxx_xx;

        public class __x_xxxx_x_x_xx_x__xx__ : EventArgs
        {
            public TimeSpan _x____x__x_x_x__x_x_ { get; set; }
        }


        public __xxx____xxx___x_x__xx__()
        {
            GotFocus += OnGotFocus;
            LostFocus += OnLostFocus;
            KeyPressed += OnKeyPressed;
            ____x__x__xxx_xxxxxxx_ += OnTogglePopup;
            // Pointer events from anywhere reach OnGlobalPointerEvent, which hides the popup when
            // a click lands outside it.
            _x__x____x__x__xx____x__._x_xx_x_____x__x_x_x_xxx += OnGlobalPointerEvent;
        }


        public Rectangle? ___xxxx____xx_xxx_x_x
        {
            get
            {
                // Returns null while no popup exists or while it is hidden.
                if (PopupVisible)
                    return popup.ScreenBounds;
                return null;
            }
        }

        void OnGotFocus(
            object sender,
            EventArgs e)
        {
            TextEntry entry =
                sender as TextEntry;

            // Discards any popup left from an earlier focus, so each focus builds a fresh list
            // that matches the current text.
            ClosePopup();

            var width =
                _x_____x_xxxx_xx_x____ != null
                    ? 165
                    : _xx_xxxx__xx___xx_x_xx__._xx_xx____x___xx_xxx_;

            popup = new __x_x__x_xxxxxx___x_xxx_(entry, width, 150)
            {
                BackgroundColor = ___xxxxxxxxxxxx____x____.___xx__x_____x__xx___x_x,
                _x__xxxx_xx_xx__xx_x__x = ___xxxxxxxxxxxx____x____.___xx_xx___x__xxx_x_xxx_
            };

            var entryBounds =
                __x_xx___x__xxx____xx_
                    ._xxx_xxx_x_xxxx___xxxx_
                    .__xxx_xxxxxx__x_x_x__xxx(
                        entry);

            var location = entryBounds.Location;
            // Centres the popup under the entry with a 5-unit gap. With a 200-wide entry and a
            // 165-wide popup, the shift is (200 - 165) / 2.
            location.X +=
                (entryBounds.Width - width) / 2;
            location.Y += entryBounds.Height + 5;


            var screenBounds =
                ParentWindow.Screen.VisibleBounds;

            // If a 150-high popup would pass the bottom of the visible screen, it goes above the
            // entry with the same 5-unit gap instead.
            if (location.Y + 150 > screenBounds.Bottom)
                location.Y = entryBounds.Location.Y - 150 - 5;


            timeList = new
                _xxx__xx_xx____xx_xxxxx_();

            var stopwatch = Stopwatch.StartNew();
            // Parses first so that the row matching the typed time can be preselected.
            ParseText();
            var selectedIndex = -1;

            var items = timeList.Items;
            // 48 half-hour rows span 24 hours.
            for (var row = 0;
                row < 48;
                row++)
            {
                var rowTime =
                    GetTimeForRow(
                        row);

                // Stops at the next day's midnight. With an offset of 20:00, row 8 gives 24:00 and
                // Days is 1, so only eight rows are listed, 20:00 to 23:30.
                if (rowTime.Days > 0)
                    break;

                // Only an exact match selects a row; a time such as 10:15 leaves selectedIndex at
                // -1 and nothing selected.
                if (time == rowTime)
                    selectedIndex = row;

                var rowText = FormatRow(
                    row,
                    true);
                items.Add(
                    rowText);
            }

            if (selectedIndex != -1)
            {
                timeList.SelectRow(selectedIndex);
                // The scroll is deferred through a callback that returns false. It aims three rows
                // past the selection, clamped to the last row, so the selected row does not sit at
                // the list's edge.
                ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(
                    1,
                    () =>
                    {
                        timeList.ScrollToRow(
                            Math.Min(
                                items.Count - 1,
                                selectedIndex + 3));
                        return false;
                    });
            }

            var box = new HBox();
            timeList.Margin = 5;
            timeList.SelectionChanged +=
                (listSender, listArgs) =>
                {
                    // Picking a row replaces the entry text with that row's time without the
                    // duration suffix, so the text stays parseable.
                    entry.Text =
                        FormatRow(
                            timeList.SelectedRow, false);
                };

            box.PackStart(timeList, true);

            popup.Content = box;

            popup.Location = location;
            popup.Show();
        }

        TimeSpan GetTimeForRow(int row)
        {
            // Row n is n half-hours past the offset, or past midnight when there is none; row 3
            // with an offset of 9:00 gives 10:30.
            var result = TimeSpan.FromHours(row * .5);
            if (_x_____x_xxxx_xx_x____.HasValue)
                result += _x_____x_xxxx_xx_x____.Value;
            return result;
        }


        string FormatRow(int row, bool withDuration)
        {
            var rowTime = GetTimeForRow(row);
            // This is the same formatter call as in UpdateText, so row text and entry text share
            // one format.
            var text = _xxx_xx_x_x__xx__x_____x.__x_x________xxxxxxx_x__(
                DateTime.Now.Date + rowTime, false, false, true, false);

            if (withDuration && _x_____x_xxxx_xx_x____ != null)
            {
                // This is the time from the offset to this row; row 3 gives 1:30.
                var duration =
                    rowTime -
                    _x_____x_xxxx_xx_x____.Value;
                text +=
                    DecodeString("\u0096\u0095", "o~K}CûÒ") +
                    FormatDuration(duration) +
                    DecodeString("\u0001", "3/®\u0017f0\u0091s¨");
            }

            return text;
        }


        string FormatDuration(TimeSpan duration)
        {
            var text = "";
            // Durations under an hour are written in minutes, with exactly one minute worded
            // separately; longer ones are written in hours, with exactly one hour worded
            // separately. A 1:30 duration fails both the minute test and the one-hour test, so
            // TotalHours prints as 1.5. Row 0 gives 0 minutes, which takes the general minute
            // branch.
            if (duration.TotalMinutes < 60)
            {
                if (duration.TotalMinutes == 1)
                    text =
                        DecodeString("_U", "\u00AFÑÒ÷\u0010t\u0010X\u0086") +
                        _xxx_xx_x_x__xx__x_____x.GetText(
                            DecodeString("\u0014.#00\n\u0004\u0014V2ïãáïÇ", "\u001A4º7\u00824ÝS\u0091i±^À"), 0, false);
                else
                    text =
                        duration.TotalMinutes.ToString() + DecodeString("\u000B", "óùý?\u001BïÓ\u00A0") +
                        _xxx_xx_x_x__xx__x_____x.GetText(
                            DecodeString("$\u0010èª.Ûç\u0099°Øqæ", "4[HºHZ?ó"), 0, false);
            }
            else if (duration.TotalHours == 1)
                text =
                    DecodeString("jB", "úÇÓ¢à°wÓÙ¿ÿ") + _xxx_xx_x_x__xx__x_____x.GetText(
                        DecodeString("÷ÃÜÝÓ¯£±õª\u0086\u0085\u0085", "¡²uÙø<\u001C[¡\u007F7Aù\u0085\u00AD"), 0, false);
            else
                text =
                    duration.TotalHours + DecodeString("@", "WÉÊ×årÏÝ¤") +
                    _xxx_xx_x_x__xx__x_____x.GetText(
                        DecodeString("Wc|}sOCQ\u0015\n&%%-", "\u00B1ÚÆØÖ£³Î¼µÆõ"), 0, false);
            return text;
        }


        void OnLostFocus(
            object sender,
            EventArgs e
        )
        {
            // The popup closes first; parsing and then rewriting normalise typed input to the
            // standard format. If parsing fails, UpdateText puts back the last valid time.
            ClosePopup();
            ParseText();
            UpdateText();
        }


        void OnKeyPressed(object sender, KeyEventArgs e)
        {
            // The arrow keys move the popup list's selection by one row, and its SelectionChanged
            // handler then rewrites the entry text.
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                var row = timeList.SelectedRow;
                var scrollRow = row;
                if (e.Key == Key.Up)
                {
                    row--;
                    // Scrolls four rows beyond the new row in the direction of travel so that
                    // upcoming rows stay visible; the target is clamped to 0 through Count - 1
                    // below.
                    scrollRow -= 4;
                }
                if (e.Key == Key.Down)
                {
                    row++;
                    scrollRow += 4;
                }
                timeList.SelectRow(row);
                scrollRow
                    = Math.Min(
                        Math.Max(0, scrollRow),
                        timeList.Items.Count - 1);
                timeList.ScrollToRow(scrollRow);

                // Selects the whole rewritten text on a deferred callback, so the next typed key
                // replaces it.
                ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(
                    1,
                    () =>
                    {
                        SelectionStart = 0;
                        SelectionLength = Text.Length;
                        return false;
                    });
            }
        }


        /// <summary>
        /// Needs a key of at least four chars. The seed is the sum of those four, and each char is
        /// XORed with (seed + index * 7) % 255.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            var seed = (char) (key[0] + key[1] +
                               key[2] +
                               key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] =
                    (char) (chars[index] ^
                            ((seed +
                              (index * 7)) % 255));
            return new string(chars);
        }


        void OnTogglePopup(object sender,
            _x_xx_x__xx____xx___x_ e)
        {
            // Only shows or hides an existing popup; with no popup, nothing happens.
            PopupVisible = !PopupVisible;
        }


        void OnGlobalPointerEvent(
            object sender,
            _x_xx_x__xx____xx___x_ e)
        {
            if (!PopupVisible)
                return;

            var entryBounds = __x_xx___x__xxx____xx_
                ._xxx_xxx_x_xxxx___xxxx_
                .__xxx_xxxxxx__x_x_x__xxx(this);

            var popupBounds = popup.ScreenBounds;

            var point = new Point(
                e._xx__x__xx___x_____x_xxx,
                e._x_x_xxxxx_____x___xx__x);

            // Hides the popup for a pointer event outside both the entry and the popup. This only
            // hides it; disposal waits for focus loss or Dispose.
            if (!entryBounds.Contains(point)
                &&
                !popupBounds.Contains(point))
                PopupVisible = false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The popup is disposed after the base, so it does not outlive the entry.
            ClosePopup();
        }

        bool PopupVisible
        {
            // Reports false when no popup exists, so callers need no null check.
            get => popup != null && popup.Visible;
            set
            {
                if (popup != null)
                    popup.Visible = value;
            }
        }


        void ClosePopup()
        {
            if (popup != null)
            {
                popup.Dispose();
                // Nulling the field makes PopupVisible report false afterwards.
                popup = null;
            }
        }

        void UpdateText()
        {
            // Adds the stored time to today's date so the date-time formatter can render its time
            // part.
            var dateTime =
                DateTime.Now.Date + time;
            Text = _xxx_xx_x_x__xx__x_____x.__x_x________xxxxxxx_x__(
                dateTime, false, false, true, false);
        }

        void ParseText()
        {
            var previous = time;

            // Builds a string of today's date, formatted with a decoded format string, then a
            // second decoded string, then the trimmed text. TryParse reads it under the current
            // culture, and TimeOfDay then drops the date.
            if (DateTime.TryParse(
                    DateTime.Now.Date.ToString(DecodeString("\u008B", "\u001C,\u0086!êªÅ¯âÇ")) + DecodeString(".", "@\u00A0\u0089£@?Ñy\u0099wù") + Text.Trim(),
                    CultureInfo.CurrentCulture,
                    DateTimeStyles.AssumeLocal,
                    out var parsed))
            {
                time = parsed.TimeOfDay;
                // Fires the handler only on an actual change; unparseable text returns without
                // touching time.
                if (time != previous)
                    RaiseTimeChanged();
            }
            else
            {
                return;
            }
        }


        void RaiseTimeChanged()
        {
            // Skipped when no handler is set; the arguments carry the current stored time.
            if (_x_x_xxxxxx_x_x_xxx_xx != null)
            {
                var args = new
                    __x_xxxx_x_x_xx_x__xx__()
                    {
                        _x____x__x_x_x__x_x_ = time
                    };
                _x_x_xxxxxx_x_x_xxx_xx(this, args);
            }
        }
    }
}
