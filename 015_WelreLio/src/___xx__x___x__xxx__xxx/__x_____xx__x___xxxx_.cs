/*
 * Turns a text entry into a time picker. Getting focus opens a popup list of half-hour times,
 * starting at an optional offset and stopping before midnight, placed below the entry or above it
 * when there is no room. Picking a row or using the Up and Down keys writes that time into the
 * entry. Losing focus, clicking outside or toggling closes or hides the popup. The shared time
 * field is kept in step with the text through a parse step and a format step, and a change event
 * is raised whenever parsing or setting alters that time.
 */
using System;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx {
    // a text entry with popup for times...
    public class __x_____xx__x___xxxx_ : __xx_x__xx_xxx_xxx_
    {
        public TimeSpan __x__x_xx_xxx_xxx_xx__x_
        {
            // Reading re-parses the current text first, so a getter call can raise the change
            // event when the text was edited.
            get
            {
                ParseText();
                return _time;
            }
            set
            {
                // The first assignment always applies and updates the text but raises no event.
                // Later assignments act only when the value differs.
                if (!_timeSet || _time != value)
                {
                    _time = value;
                    UpdateText();
                    if (_timeSet)
                    {
                        RaiseTimeChanged();
                    }
                    _timeSet = true;
                }
            }
        }
        public __x_____xx__x___xxxx_()
        {
            // The global pointer handler is attached through a static member, so it receives
            // pointer events from outside this entry too.
            GotFocus += OnGotFocus;
            LostFocus += OnLostFocus;
            KeyPressed += OnKeyPressed;

            __x_xx_xxx_____xxx_xx_ += OnToggleRequested;
            __x_xx_xx__x___xxx__xx_.______xx____xxxxx____xx_ += OnGlobalPointer;
        }

        /// <summary>
        /// Null whenever the popup is missing or hidden.
        /// </summary>
        public Rectangle? __xxx_xx__xxxx_xxxxxx_
        {
            get
            {
                if (PopupVisible)
                {
                    return _popup.ScreenBounds;
                }
                return null;
            }
        }

        void OnGotFocus(object sender, EventArgs e) {
            var entry = sender as TextEntry;

            ClosePopup();
            // Rows carry a duration suffix when an offset is set, so the popup is given a wider
            // fixed width then.
            int width = _x_xx__x_x__x_xx_xx___x.HasValue ? 165 : ____xxxxxx_xxxx______x_x._xxx_xxx__x____x____xxx;
            _popup = new ____x__x_xx_x___xx_x___x (entry, width, 150)
            {
                BackgroundColor = _x_x_____x____xx___xx_.__xxx_x___xxx_x_x_xxx_,
                _xxxxxx__xxxxx_____x_x = _x_x_____x____xx___xx_._____xx__x_x_x_xxxxx_x_
            };

            var entryBounds = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetScreenBounds(entry);
            var location = entryBounds.Location;
            // Centres the popup on the entry and places it 5 px below. Example: entry at Y 700,
            // height 25, screen bottom 800: 730 + 150 = 880 > 800, so Y becomes 700 - 150 - 5 =
            // 545, above the entry.
            location.X += (entryBounds.Width - width) / 2;
            location.Y += entryBounds.Height + 5;

            var screenBounds = ParentWindow.Screen.VisibleBounds;
            if (location.Y + 150 > screenBounds.Bottom) {
                location.Y = entryBounds.Location.Y - 150 - 5;
            }

            _list = new ____xx_x_xxxxx_x__xxx_x_ ();

            // Parsing first makes the highlighted row reflect text typed since the last parse.
            ParseText();
            int selectedIndex = -1;

            var items = _list.Items;
            // Up to 48 half-hour slots. The loop stops once a slot reaches the next day. Example:
            // offset 20:00 gives index 8 = 24:00 with Days 1, so only the 8 rows 20:00 to 23:30
            // appear.
            for (int index = 0; index < 48; index++)
            {
                var time = GetTime(index);
                if (time.Days > 0)
                    break;
                // A row is highlighted only on an exact match; a time between slots leaves nothing
                // selected.
                if (_time == time)
                {
                    selectedIndex = index;
                }
                var label = FormatTime(index, true);
                items.Add(label);
            }
            if (selectedIndex != -1)
            {
                _list.SelectRow (selectedIndex);
				// The scroll is deferred through a callback and aims three rows past the
				// selection, capped at the last row, so rows after the chosen one stay visible.
				___x_xx_xx_x__xx______xx._x__x___xxx__________x__(1, () => {
					_list.ScrollToRow (Math.Min (items.Count - 1, selectedIndex + 3));
					return false;
				});
            }

			HBox box = new HBox();
            _list.Margin = 5;

            _list.SelectionChanged += (s, args) => 
            {
                // Rows are written without the duration suffix, so the entry text stays parseable.
                entry.Text = FormatTime (_list.SelectedRow, false);
            };

            box.PackStart (_list, true);
            _popup.Content = box;
            _popup.Location = location;
            _popup.Show();
        }

        ListBox _list;

        ____x__x_xx_x___xx_x___x _popup;

        /// <summary>
        /// Slot times are index × 30 minutes, plus the offset when one is set. Example: index 3
        /// with offset 9:00 gives 10:30.
        /// </summary>
        TimeSpan GetTime(int index) {
            var time = TimeSpan.FromHours(index * 0.5);
            if (_x_xx__x_x__x_xx_xx___x.HasValue) {
                time += _x_xx__x_x__x_xx_xx___x.Value;
            }
            return time;
        }

        public TimeSpan? _x_xx__x_x__x_xx_xx___x;

        /// <summary>
        /// Uses the same formatter flags as the entry text. The duration suffix is added only for
        /// list rows and only when an offset exists.
        /// </summary>
        string FormatTime(int index, bool withDuration) {
            var time = GetTime(index);
            var text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__._x_____xxx_x__x__x______ (DateTime.Now.Date + time, false, false, true, false);
            if (withDuration && _x_xx__x_x__x_xx_xx___x.HasValue) {
                text += Unscramble ("Ú*", "") + FormatDuration(time - _x_xx__x_x__x_xx_xx___x.Value) + Unscramble ("´", "\u0092~=OÆo");
            }
            return text;
        }

        /// <summary>
        /// Below 60 minutes, exactly one minute uses a fixed prefix and other values use the minute
        /// count. Exactly one hour uses fixed text, and anything longer prints TotalHours, which
        /// can be fractional. Example: 90 minutes gives TotalHours 1.5. Index 0 gives a zero
        /// duration, which takes the minute-count branch.
        /// </summary>
        string FormatDuration (TimeSpan duration) {
            string text = "";
            if (duration.TotalMinutes < 60 ) {
                if (duration.TotalMinutes == 1) {
                    text = Unscramble ("4,", "$ë\u0080teR") + WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (Unscramble ("", "\u0093\u008F\u0080\u007F"), 0, false);
                } else {
                    text = duration.TotalMinutes.ToString () + Unscramble ("\u0080", "H_") + WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (Unscramble ("", "bª§Ï*õ"), 0, false);
                }
            } else if (duration.TotalHours == 1) {
                text = Unscramble ("\u007Fu", "¸K]><Ø\u0081\u008B\u0094Ë¨\u00A0Ë") + WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (Unscramble ("-éêëùõÍÏ\u009FðÐ³¿", "\u0005°f]\u0002Ss"), 0, false);
            } else {
                text = duration.TotalHours.ToString () + Unscramble("K", "Ñýì½Ú\u009C\u0080µ·¬\u008F\u008C\u008C") + WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText (Unscramble ("ÐâÿüÌÎÀÐ\u0092\u008B¥¤ª¬", "\u008Ax"), 0, false);
            }
            return text;
        }

        static string Unscramble (string text, string key) {
            var seed = (char)(key [0] + key [1] + key [2] + key [3]);
            var chars = text.ToCharArray ();
            for (int i = 0; i < chars.Length; i++)
                chars [i] = (char)(chars [i] ^ ((seed + i * 7) % byte.MaxValue));
            return new string (chars);
        }

        /// <summary>
        /// Re-parsing and then reformatting normalises the text. Text that fails to parse is
        /// replaced by the last valid time.
        /// </summary>
        void OnLostFocus (object sender, EventArgs e) {
            ClosePopup ();
            ParseText();
            UpdateText ();
        }

        void OnKeyPressed (object sender, KeyEventArgs e) {
            if (e.Key == Key.Up || e.Key == Key.Down) {
                // Row changes go through SelectRow, so the list's selection handler rewrites the
                // entry text.
                var row = _list.SelectedRow;
                var scrollRow = row;
                if (e.Key == Key.Up) {
                    row--;
                    scrollRow -= 4;                 // force it to be `less`
                }
                if (e.Key == Key.Down) {   
                    row++;
                    scrollRow += 4;                 // force it to be `more`
                }
                _list.SelectRow (row);
                // The scroll target runs four rows ahead in the direction of travel and is clamped
                // to valid rows. Example: row 10 with Up selects 9 and scrolls to 6.
                scrollRow = Math.Min (Math.Max (0, scrollRow), _list.Items.Count - 1);
                _list.ScrollToRow (scrollRow);
                // The select-all is deferred so it runs after the text has been rewritten by the
                // selection change.
                ___x_xx_xx_x__xx______xx._x__x___xxx__________x__(1, () => {
                    SelectionStart = 0;
                    SelectionLength = Text.Length;
                    return false;
                });
            }
        }

        void OnToggleRequested (object sender, _x________x_____xxx___ e) {
            // Has no effect while no popup exists, because the setter ignores a missing popup.
            PopupVisible = !PopupVisible;
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            // Runs after base disposal and frees the popup window.
            ClosePopup ();
        }

        /// <summary>
        /// Only hides the popup and does not dispose it, so the toggle can show it again.
        /// </summary>
        void OnGlobalPointer (object sender, _x________x_____xxx___ e) {
            if (!PopupVisible)
                return;

            var entryBounds = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetScreenBounds(this);
            var popupBounds = _popup.ScreenBounds;
            var point = new Point (e.___xxx_____xx____x__xx_x, e._xxx_xxx_x_xxx____xxxx_);
            // Hides the popup only when the point lies outside both the entry and the popup.
            // Clicks inside either keep it open.
            if (!entryBounds.Contains(point) && !popupBounds.Contains(point)) {
                PopupVisible = false;
            }
        }

        public event EventHandler<_x_x_xxx_x_xx_xx_xx_xxx> _x__xx_x_xxxx_xx_xxx_xxx;

        public class _x_x_xxx_x_xx_xx_xx_xxx : EventArgs {
            public TimeSpan __xxxx_xx____xx__x___xxx {
                get;
                set;
            }
        }

        /// <summary>
        /// Reports false when no popup exists. Setting it is ignored in that case.
        /// </summary>
        bool PopupVisible {
            get => _popup != null && _popup.Visible;
            set {
                if (_popup != null) {
                    _popup.Visible = value;
                }
            }
        }

        /// <summary>
        /// Nulling the field after disposal makes later visibility checks report false instead of
        /// touching a disposed window.
        /// </summary>
        void ClosePopup () {
            if (_popup != null) {
                _popup.Dispose ();
                _popup = null;
            }
        }

        TimeSpan _time;

        /// <summary>
        /// Stays false until the property is first assigned; the setter uses it to skip the event
        /// on that first assignment.
        /// </summary>
        bool _timeSet;

        /// <summary>
        /// Formats today's date plus the stored time with the same flags as the list rows, so the
        /// result can be parsed back.
        /// </summary>
        void UpdateText () {
            var dateTime = DateTime.Now.Date + _time;
            Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__._x_____xxx_x__x__x______ (dateTime, false, false, true, false);
        }

        void ParseText () {
            var previous = _time;
            // Today's date, formatted with an unscrambled pattern, and a separator are put before
            // the trimmed text before parsing with the current culture. On failure the stored time
            // is left unchanged and no event is raised.
            if (DateTime.TryParse (DateTime.Now.Date.ToString (Unscramble ("®", "^±ãÖ;")) + Unscramble ("\u0001", "dñ[o3") + Text.Trim (), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out var parsed) ) {
                _time = parsed.TimeOfDay;
                if (_time != previous) {
                    RaiseTimeChanged ();
                }
            }
        }

        /// <summary>
        /// The event carries the stored time as it is when the event is raised, and is raised only
        /// when a handler is attached.
        /// </summary>
        void RaiseTimeChanged () {
            if (_x__xx_x_xxxx_xx_xxx_xxx != null) {
                var args = new _x_x_xxx_x_xx_xx_xx_xxx () {
                    __xxxx_xx____xx__x___xxx = _time
                };
                _x__xx_x_xxxx_xx_xxx_xxx(this, args);
            }
        }
    }
}
