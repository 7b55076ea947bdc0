/*
 * A text entry that holds a time of day and offers a popup list of half-hour times. Gaining focus
 * builds the popup, and losing focus or pressing outside it closes or disposes it. The text and
 * the _time field are kept in step: ParseText reads the text into _time, UpdateText writes _time
 * back as formatted text, and either path raises the change event. When the optional start offset
 * is set, the list starts at that time and each row shows its duration from the start.
 */
using System;
using System.Globalization;
using Xwt;
using WelreLio._x__xx_xxx___x_xxxxx__xx;

namespace WelreLio._xxxxxx_x_x_____x______ {
	public class __x_x____xxxxxx__xx_xxxx : _x_x__x_x____x__x_xxx_x_ {
		private TimeSpan _time;
		private bool _initialized;
		private ListBox _list;
		/// <summary>
		/// An optional start time. When it is set, list rows begin at this value, the popup is 165
		/// wide, and rows show a duration.
		/// </summary>
		public TimeSpan? ___x_xx_xx___xx_x___x;
		public EventHandler<_xx_x__x___x_x_xxx_xx_> _x__x_x__x__x____x__x___;
		private _xxxxxx_x_xx__xx_xxx__ _popup;

		public TimeSpan _x__xxxx__xx__x_x__xxx_x {
			get {
				ParseText();
				return _time;

			}
			set {
				// The first assignment always runs, even when the value is unchanged, so the text
				// gets filled in. It does not raise the event, because _initialized is still false
				// at that point.
				if (_time != value || !_initialized) {

					_time = value;
					UpdateText();
					if (_initialized)
						RaiseTimeChanged();
					_initialized = true;
				}
			}
		}

		public __x_x____xxxxxx__xx_xxxx() {
			GotFocus += OnGotFocus;
			LostFocus += OnLostFocus;
			KeyPressed += OnKeyPressed;
			_xx__x_xx__xx__xx_x_xx__ += OnTogglePopup;
			_xx__xx__x_xxx_xx__xxx._xxx_xx__x_xx_x_xx_____ += OnOutsidePress;
		}

		public Rectangle? _____x_xx__xx____x_x_xx {
			get {
				if (PopupVisible)
					return _popup.ScreenBounds;
				return null;
			}
		}
		void OnGotFocus(object sender, EventArgs e) {

			var entry = sender as TextEntry;
			DisposePopup();
			// Any old popup is disposed first so that only one exists at a time.
			int width = (___x_xx_xx___xx_x___x != null) ? 165 : (int)__xx__x_xxx_x____xx_x_xx.__xxxx__xxxxxx____xxx_x;

			_popup = new _xxxxxx_x_xx__xx_xxx__(entry, width, 150) { BackgroundColor = _x_x_xx_x__xx___x_xxx_.__xx_xx_xx__x___x_x_xx__, __x__x_xx__xx_xx_ = _x_x_xx_x__xx___x_xxx_.__xxx_xx______x_xx__x_ };
			var entryBounds = ___xxxx_x_x_xx__x_____x.Platform.____xx_x__xxxxxx_x__xxx(entry);
			Point location = entryBounds.Location;
			// Centres the popup under the entry with a 5-pixel gap. For example, an entry 100 wide
			// and a popup 165 wide give an X shift of (100-165)/2 = -32.
			location.X += (entryBounds.Width - width) / 2;
			location.Y += entryBounds.Height + 5;

			Rectangle screenBounds = ParentWindow.Screen.VisibleBounds;
			// If the 150-high popup would go past the bottom of the screen, it is placed above the
			// entry instead, again with a 5-pixel gap.
			if (location.Y + 150 > screenBounds.Bottom)
				location.Y = entryBounds.Location.Y - 150 - 5;
			_list = new _xx_x_xxxx__xxxxx____();
			var stopwatch = new System.Diagnostics.Stopwatch();
			stopwatch.Start();


			ParseText();
			int selectedIndex = -1;
			var items = _list.Items;
			// There are at most 48 half-hour rows, and the loop stops once a time reaches the next
			// day. For example, with a start time of 20:00, index 8 gives 24:00, so only 8 rows
			// are added.
			for (int i = 0; i < 48; i++) {
				var time = GetTimeForIndex(i);
				if (time.Days > 0)
					break;
				if (_time == time)
					selectedIndex = i;
				var text = GetItemText(i, true);
				items.Add(text);
			}

			if (selectedIndex != -1) {

				_list.SelectRow(selectedIndex);
				// Scrolling is put off by one step and aims 3 rows past the selection, capped at
				// the last row.
				DistribHelpers._x_x____x__xxx_xx_x_x__x(1, () => {
					_list.ScrollToRow(Math.Min(items.Count - 1, selectedIndex + 3));
					return false;
				});

			}



			var box = new HBox();

			_list.Margin = 5;
			_list.SelectionChanged += (listSender, listArgs) => {
				// Picking a row writes its time without the duration suffix.
				entry.Text = GetItemText(_list.SelectedRow, false);
			};
			box.PackStart(_list, true);
			_popup.Content = box;
			_popup.Location = location;
			_popup.Show();
		}

		TimeSpan GetTimeForIndex(int index) {
			var time = TimeSpan.FromHours(index * 0.5);
			if (___x_xx_xx___xx_x___x != null)
				time += ___x_xx_xx___xx_x___x.Value;
			return time;
		}


		string GetItemText(int index, bool withDuration) {

			var time = GetTimeForIndex(index);
			var text = _xxxx_x_x__xx_x___x____.FormatShortDate(System.DateTime.Now.Date + time, false, false, true, false);
			if (withDuration) {
				if (___x_xx_xx___xx_x___x != null) {
					// The duration is index times 30 minutes, so it is 0 for the first row and 90
					// minutes for index 3.
					var duration = time - ___x_xx_xx___xx_x___x.Value;
					text += Decode("¨§", "\\^íßE\u009F,¦¸ÄÂÄÔ") + FormatDuration(duration) + Decode("º", "òeåUÂ\u008B\u0001 ¿a");
				}

			}

			return text;

		}

		static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			return new string(chars);
		}

		string FormatDuration(TimeSpan duration) {
			string text = "";
			// Under an hour the minutes are shown, with a separate form for exactly 1 minute.
			// Otherwise the hours are shown; because rows are half-hour steps these can be
			// fractional, such as 1.5, formatted by the current culture.
			if (duration.TotalMinutes < 60) {

				if (duration.TotalMinutes == 1) {
					text = Decode("6.", "/®Q×\u0093ô") + _xxxx_x_x__xx_x___x____.GetText(Decode("ÝùúûÉÅÝßï\u0085¦¸¨\u0090\u008E", ""), 0, false);
				}
				else
					text = duration.TotalMinutes.ToString() + Decode("]", "\u0085\u00148«¶Ï(ßý") + _xxxx_x_x__xx_x___x____.GetText(Decode("o+$5;7\u000B\t]7èæúâø×", "2§\u0081ßó\u0083ß"), 0, false);
			}
			else if (duration.TotalHours == 1) {
				text = Decode("\u0017\r", "É\u0082Ç\u0012Ý¨") + _xxxx_x_x__xx_x___x____.GetText(Decode("§\u0093ol|~p@\u0002{U4:", "á¼/&Xv&ÔX\u00057¦\u009D¾Þ{\u00830"), 0, false);
			}
			else
				text = duration.TotalHours.ToString() + Decode("ó", "") + _xxxx_x_x__xx_x___x____.GetText(Decode("i-&75\t\t\u000B[4ìÿãë", "Ç\u009Ajpì$Ìç\u0019`ç"), 0, false);

			return text;
		}

		void OnLostFocus(object sender, EventArgs e) {
			// On blur the text is parsed and then rewritten, which normalises whatever was typed
			// into the standard format.
			DisposePopup();
			ParseText();
			UpdateText();
		}

		void OnKeyPressed(object sender, Xwt.KeyEventArgs e) {
			if (e.Key == Key.Up || e.Key == Key.Down) {
				int row = _list.SelectedRow;
				var scrollRow = row;
				if (e.Key == Key.Up) {
					row--; scrollRow -= 4;
				}
				if (e.Key == Key.Down) {
					row++; scrollRow += 4;
				}
				_list.SelectRow(row);
				// The selection moves one row, while the scroll target moves 4 rows ahead and is
				// clamped to the rows that exist. Select-all on the text is put off so that it
				// runs after the key is handled.
				scrollRow = Math.Min(Math.Max(0, scrollRow), _list.Items.Count - 1);
				_list.ScrollToRow(scrollRow);
				DistribHelpers._x_x____x__xxx_xx_x_x__x(1, () => {
					base.SelectionStart = 0;
					base.SelectionLength = base.Text.Length;
					return false;
				});
			}

		}

		void OnTogglePopup(object sender, __xx_xxxx_x_xxxxx___xxx e) {
			PopupVisible = !PopupVisible;
		}

		void OnOutsidePress(object sender, __xx_xxxx_x_xxxxx___xxx e) {
			if (!PopupVisible)
				return;
			var entryBounds = ___xxxx_x_x_xx__x_____x.Platform.____xx_x__xxxxxx_x__xxx(this);
			var popupBounds = _popup.ScreenBounds;
			var point = new Point(e._xx_x_xxx_xx_xx_x__xxxxx, e._xxxx_xx____xx___x_xx);
			// The popup is hidden only when the press falls outside both the entry and the popup.
			if (!entryBounds.Contains(point) && !popupBounds.Contains(point))
				PopupVisible = false;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the Xwt.Widget and optionally releases the managed resources.
		/// </summary>
		/// <param name='disposing'>
		/// True to release both managed and unmanaged resources; false to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			DisposePopup();
		}

		bool PopupVisible {
			get {
				return _popup != null && _popup.Visible;
			}
			set {
				if (_popup != null)
					_popup.Visible = value;
			}
		}
		void DisposePopup() {
			if (_popup != null) {
				_popup.Dispose();
				_popup = null;
			}
		}

		void UpdateText() {
			var dateTime = System.DateTime.Now.Date + _time;
			Text = _xxxx_x_x__xx_x___x____.FormatShortDate(dateTime, false, false, true, false);

		}
		void ParseText() {
			var previous = _time;
			DateTime parsed;
			DateTime today = System.DateTime.Now.Date;
			// Today's date, in a coded format plus a separator, is put before the trimmed text so
			// that TryParse reads it as a time today. If parsing fails, _time keeps its old value
			// and no event is raised.
			if (DateTime.TryParse(today.ToString(Decode("ê", "")) + Decode("\n", "") + this.Text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out parsed)) {
				_time = parsed.TimeOfDay;
				if (_time != previous)
					RaiseTimeChanged();
			}
		}
		void RaiseTimeChanged() {
			// The event is raised only when there are handlers, and it carries the current _time.
			if (this._x__x_x__x__x____x__x___ != null) {
				var args = new _xx_x__x___x_x_xxx_xx_();
				args.___x_x____x_x__xxxxx____ = _time;
				_x__x_x__x__x____x__x___(this, args);
			}
		}

		public class _xx_x__x___x_x_xxx_xx_ : EventArgs {
			public TimeSpan ___x_x____x_x__xxxxx____ {
				get;
				set;
			}
		}
	}
}
