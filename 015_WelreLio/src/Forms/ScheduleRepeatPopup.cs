/*
 * Builds a popup for editing a reminder's repeat settings, then hands the result back through a
 * callback when the popup is disposed. The constructor builds every widget once, copies the
 * incoming settings into them, and only then turns on the initialized flag and lays out the table.
 * After that, each control change either rebuilds the table rows for the chosen repeat type or
 * just re-reads the controls. Every re-read replaces the held settings with a fresh object and
 * refreshes the summary text. Unless Cancel was called first, Dispose passes the last settings
 * read to the close callback.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Core.Reminders;
using WelreLio.Forms.Controls;

namespace WelreLio.Forms
{
	public class ScheduleRepeatPopup : APopup, CancellableDialog
	{
		/// <summary>
		/// Base popup height, used unchanged for the daily and yearly layouts.
		/// </summary>
		const int WIDTH = 370;
		const int HEIGHT = 225;
		/// <summary>
		/// Height used for the one-time layout, which shows only the type row and the summary row.
		/// </summary>
		const int ONCE_HEIGHT = 95;
		/// <summary>
		/// Extra height added for the weekly days row or the monthly mode row.
		/// </summary>
		const int ROW_HEIGHT = 25;
		/// <summary>
		/// Subtracted from the computed height on Mac only.
		/// </summary>
		const int TITLE_HEIGHT = 20;
		/// <summary>
		/// Stays false until the constructor has loaded the settings, so ReadSettings and
		/// UpdateLayout ignore events raised while the controls are being filled.
		/// </summary>
		bool _initialized;
		Table _table;
		Label _repeatLabel;
		Label _everyLabel;
		Label _startLabel;
		Label _endsLabel;
		Label _daysLabel;
		Label _monthlyModeLabel;
		Label _summaryTitleLabel;
		DatePicker _startDatePicker;
		Label _summaryLabel;
		ComboBox _typeCombo;
		ComboBox _intervalCombo;
		Label _intervalUnitLabel;
		HBox _intervalBox;
		RadioButtonGroup _endingGroup;
		RadioButton _neverEndsRadio;
		RadioButton _afterTimesRadio;
		RadioButton _untilDateRadio;
		TextEntry _timesEntry;
		DatePicker _endDatePicker;
		VBox _endsBox;
		HBox _daysBox;
		HBox _monthlyModeBox;
		RadioButtonGroup _monthlyModeGroup;
		RadioButton _dayOfMonthRadio;
		RadioButton _weekdayOfMonthRadio;
		bool _cancelled;
		Action<Reminder.RepeatSettings> _onClose;
		/// <summary>
		/// Replaced by a new object on every ReadSettings, so it always mirrors the controls once
		/// the popup is initialized.
		/// </summary>
		Reminder.RepeatSettings _settings;
		/// <summary>
		/// Holds only the table.
		/// </summary>
		List<Widget> _widgets = new List<Widget>();
		/// <summary>
		/// Maps each weekday to its checkbox; ReadSettings and LoadSettings both go through it to
		/// translate between Days and checkbox states.
		/// </summary>
		Dictionary<DayOfWeek, CheckBox> _dayCheckBoxes = new Dictionary<DayOfWeek, CheckBox>();

		/// <summary>
		/// The order matters: UpdateLayout calls ReadSettings, which would overwrite the incoming
		/// settings with control defaults if it ran before LoadSettings.
		/// </summary>
		public ScheduleRepeatPopup(Widget owner, Reminder.RepeatSettings settings, Action<Reminder.RepeatSettings> onClose) : base(owner) {
			_settings = settings;
			_onClose = onClose;

			BuildUi();
			LoadSettings();
			_initialized = true;
			UpdateLayout();
		}

		void BuildUi () {
			Width = WIDTH;
			Height = HEIGHT;
			Padding = 0;

			_table = new Table() { Margin = 10 };
			_widgets.Add(_table);
			var content = new VBox () { Margin = 10 };
			content.PackStart(_table);
			Content = content;

			_repeatLabel = new PopupLabel(Localization.GetText(Unscramble("Y}vGEYY[k\u001E69\u0014\u001A\u001D\u0013\u0013çî¼ËÅ×ËÔÈ°", ""), 0, false) + Unscramble("s", "ð´Àâõ.\u0010rå\u001C·"));
			_repeatLabel.Font = _repeatLabel.Font.WithWeight (FontWeight.Bold);

			_typeCombo = new PopupComboBox();
			_typeCombo.Items.Add(RepeatType.Once, Localization.GetText(Unscramble("", "6Z¢µ\u001D{\u0084×Ê"), 0, false));
			_typeCombo.Items.Add(RepeatType.Daily, Localization.GetText(Unscramble("ñÅÞß\u00AD¡¡³ó¶\u008E\u0091\u008Cszjx~A\u0005vX)+7", "iÚtì"), 0, false));
			_typeCombo.Items.Add(RepeatType.Weekly, Localization.GetText(Unscramble("8\u001A\u0017ääæøø\u008Aù×Úµµ¼°²\u0080\u008Fß¯ebeye", "·ó\u0096*+\u000E©2ËX±\u001Eø"), 0, false));
			_typeCombo.Items.Add(RepeatType.Monthly, Localization.GetText(Unscramble("z\\Q&&86:H?\u0011\u0018÷ûâòðÆÉ\u009D÷®¦»¾±\u009D", ""), 0, false));
			_typeCombo.Items.Add(RepeatType.Yearly, Localization.GetText(Unscramble("<\u0006\u001B\u0018èâüü\u008EõËÖÉ±¸´¶¼\u0083Ã\u00AD\u009Ebx}a", ""), 0, false));
			// A type change adds or removes whole rows, so it triggers a full relayout rather than
			// only a value refresh.
			_typeCombo.SelectionChanged += OnLayoutChanged;

			_everyLabel = new PopupLabel(Localization.GetText(Unscramble("º\u009C\u0091ag{wE\t|P_68#=1\u0005\u0008Z)çùõöêàÚÖÈ¸", "|\u00830¾"), 0, false) + Unscramble("\u0084", ""));
			_everyLabel.Font = _everyLabel.Font.WithWeight (FontWeight.Bold);

			_intervalCombo = new PopupComboBox();
			_intervalCombo.SelectionChanged += OnValueChanged;
			// Offers intervals 1 to 30; ReadSettings casts the selected item straight back to int.
			for (int i = 1; i <= 30; i++) {
				_intervalCombo.Items.Add(i);
			}

			_intervalUnitLabel = new PopupLabel();
			_intervalBox = new HBox();
			_intervalBox.PackStart(_intervalCombo);
			_intervalBox.PackStart(_intervalUnitLabel);
			// week day rows
			_daysLabel = new PopupLabel(Localization.GetText(Unscramble("EqrCA]U'g\u00022=\u0010\u001E\u0001\u001Fïëê¸ÏÁÛ×Ø´\u0088\u00A0", ""), 0, false) + Unscramble("\u000B", ""));
			_daysLabel.Font = _daysLabel.Font.WithWeight (FontWeight.Bold);

			var sunday = new PopupCheckBox (Localization.GetText(Unscramble("_{tEKG[Ym\u00184;*\u0014\u001F\u0011\u0015áì¾Ñ÷×ßÇö¤¼»³¯·\u009E\u009C\u009D`q", ""), 0, false));
			sunday.Toggled += OnDayToggled;
			_dayCheckBoxes.Add (DayOfWeek.Sunday, sunday);

			var monday = new PopupCheckBox (Localization.GetText(Unscramble("æÐ\u00AD¢¢¼²\u0086Ä£\u009Dcr|gyMIT\u0016y/?'/.\u000C\u0004\u0003\u001B÷ÁüôÅÉÖ", ""), 0, false));
			monday.Toggled += OnDayToggled;
			_dayCheckBoxes.Add (DayOfWeek.Monday, monday);

			var tuesday = new PopupCheckBox (Localization.GetText(Unscramble("óÇØÙ¯£¿½ñ´\u0088\u0097\u008Eqxtv|C\u0003rR0:$\u001B;\u0011\u0018\u0016\u0008ÕýêåùÅÒ", "\u0081ÅÞ\u0081ø(9d\u0015h¤Îç"), 0, false));
			tuesday.Toggled += OnDayToggled;
			_dayCheckBoxes.Add (DayOfWeek.Tuesday, tuesday);

			var wednesday = new PopupCheckBox (Localization.GetText(Unscramble("æÐ\u00AD¢¢¼²\u0086Ä£\u009Dcr|gyMIT\u0016y/?'/.\u000C\u0004\u0003\u001B÷ÛöþÏÍÜÒÜ½", "t]¶*Åä"), 0, false));
			wednesday.Toggled += OnDayToggled;
			_dayCheckBoxes.Add (DayOfWeek.Wednesday, wednesday);

			var thursday = new PopupCheckBox (Localization.GetText(Unscramble("", ""), 0, false));
			thursday.Toggled += OnDayToggled;
			_dayCheckBoxes.Add (DayOfWeek.Thursday, thursday);

			var friday = new PopupCheckBox (Localization.GetText(Unscramble("", "Ó°\u0017µ"), 0, false));
			friday.Toggled += OnDayToggled;
			_dayCheckBoxes.Add (DayOfWeek.Friday, friday);

			var saturday = new PopupCheckBox (Localization.GetText(Unscramble("", "\u009FhÖî"), 0, false));
			saturday.Toggled += OnDayToggled;
			_dayCheckBoxes.Add (DayOfWeek.Saturday, saturday);

			_daysBox = new HBox();
			_daysBox.PackStart(sunday);
			_daysBox.PackStart(monday);
			_daysBox.PackStart(tuesday);
			_daysBox.PackStart(wednesday);
			_daysBox.PackStart(thursday);
			_daysBox.PackStart(friday);
			_daysBox.PackStart(saturday);

			// monthly repeat
			_monthlyModeLabel = new PopupLabel(Localization.GetText(Unscramble("", "°¾X\u0002ôË³K"), 0, false) + Unscramble("\u0005", "7ÃÜg²Çá\u0099"));
			_monthlyModeLabel.Font = _monthlyModeLabel.Font.WithWeight (FontWeight.Bold);

			_monthlyModeGroup = new RadioButtonGroup();
			// The monthly mode changes only values, not rows, so it only re-reads the settings.
			_monthlyModeGroup.ActiveRadioButtonChanged += OnValueChanged;
			_dayOfMonthRadio = new PopupRadioButton {
				Label = Localization.GetText(Unscramble("IMFWU))+{\u000E\u0006\t\u0004\n\rãã÷þ\u008CíÑÎñ£\u0081¼´\u0095\u0080", "V~%#+'PÚñ;¢`Sã"), 0, false),
				Group = _monthlyModeGroup,
				Tag = MonthlyRepeatMode.DayOfMonth
			};
			_weekdayOfMonthRadio = new PopupRadioButton {
				Label = Localization.GetText(Unscramble("", "äÂ\u0004\u009C²³u+Ý³"), 0, false),
				Group = _monthlyModeGroup,
				Tag = MonthlyRepeatMode.WeekdayOfMonth
			};

			_monthlyModeBox = new HBox();
			_monthlyModeBox.PackStart(_dayOfMonthRadio);
			_monthlyModeBox.PackStart(_weekdayOfMonthRadio);

			// start date row
			_startLabel = new PopupLabel(Localization.GetText(Unscramble("", "0w\u000B01\u0007"), 0, false) + Unscramble("5", "bó\n®_Á"));
			_startLabel.Font = _startLabel.Font.WithWeight (FontWeight.Bold);

			_startDatePicker = new DatePicker { MaxDays = 36500 };
			_startDatePicker.WidthRequest = 100;
			_startDatePicker.DateChanged += OnValueChanged;

			// ending rows
			_endsLabel = new PopupLabel(Localization.GetText(Unscramble("é\u00AD¦·µ\u0089\u0089\u008BÛ®ahgkRB@VYm\u000F?<,", "îÉá#ë©\u001Bî\u008CI±VXb"), 0, false) + Unscramble("\u0089", "¨ø_²¡"));
			_endsLabel.Font = _endsLabel.Font.WithWeight (FontWeight.Bold);
			_endingGroup = new RadioButtonGroup();
			// The ending choice toggles which of the times entry and end date picker is enabled,
			// so it goes through UpdateLayout.
			_endingGroup.ActiveRadioButtonChanged += OnLayoutChanged;
			_neverEndsRadio = new PopupRadioButton {
				Label = Localization.GetText(Unscramble("\t\r\u0006\u0017\u0015ééë»ÎÆÉÄÊÍ££·¾Ì§\u0095\u0081\u009Bt", "Ï\u0089+Øª\u007FÜ"), 0, false),
				Group = _endingGroup,
				Tag = RepeatEnding.Never
			};
			_afterTimesRadio = new PopupRadioButton {
				Label = Localization.GetText(Unscramble("ÊÌÁÖÖ¨¦ªø\u008F\u0081\u0088\u0087\u008Bsmaux\njTM%5", "åfëf(4Õ\u0010£\u0092Ñ"), 0, false),
				Group = _endingGroup,
				Tag = RepeatEnding.Times
			};
			_untilDateRadio = new PopupRadioButton {
				Label = Localization.GetText(Unscramble("", "í«j¯ä1"), 0, false),
				Group = _endingGroup,
				Tag = RepeatEnding.OnDate
			};
			_timesEntry = new PopupTextEntry();
			_timesEntry.WidthRequest = 30;
			_timesEntry.Changed += OnValueChanged;
			_endDatePicker = new DatePicker { MaxDays = 36500 };
			_endDatePicker.DateChanged += OnValueChanged;

			_endsBox = new VBox();
			var timesRow = new HBox();
			var dateRow = new HBox();
			timesRow.PackStart(_afterTimesRadio);
			timesRow.PackStart(_timesEntry);
			// This unit label is passed to localization as plain text.
			timesRow.PackStart(new PopupLabel(Localization.GetText(" days", 0, false)));
			dateRow.PackStart(_untilDateRadio);
			dateRow.PackStart(_endDatePicker);
			_endsBox.PackStart(_neverEndsRadio);
			_endsBox.PackStart(timesRow);
			_endsBox.PackStart(dateRow);

			// summary of the repeat settings
			_summaryTitleLabel = new PopupLabel(Localization.GetText(Unscramble("\r\t\n\u000B\u0019\u0015íï¿ÊúÅØÆÉ§§³²ð¶\u0099\u009E\u0097c{i", ""), 0, false) + Unscramble("\u001E", ""));
			_summaryTitleLabel.Font = _summaryTitleLabel.Font.WithWeight (FontWeight.Bold);
			_summaryLabel = new PopupLabel() { Wrap = WrapMode.Word };
			_summaryLabel.Font = _summaryLabel.Font.WithWeight (FontWeight.Bold);
			// Styling is applied in OnShown, after the popup is shown.
			Shown += OnShown;

			// Setting each group's radios active in turn leaves the last one in each group active,
			// as a default until LoadSettings sets the real choice; the events this raises do
			// nothing while the popup is uninitialized.
			_neverEndsRadio.Active = true;
			_afterTimesRadio.Active = true;
			_dayOfMonthRadio.Active = true;
			_weekdayOfMonthRadio.Active = true;
		}

		void OnShown (object sender, EventArgs e) {
			// Styles only the interactive controls; labels keep their PopupLabel look and bold
			// fonts.
			Styles.Instance.Apply (new Widget[] { _typeCombo, _intervalCombo,
				_dayCheckBoxes[DayOfWeek.Sunday],
				_dayCheckBoxes[DayOfWeek.Monday],
				_dayCheckBoxes[DayOfWeek.Tuesday],
				_dayCheckBoxes[DayOfWeek.Wednesday],
				_dayCheckBoxes[DayOfWeek.Thursday],
				_dayCheckBoxes[DayOfWeek.Friday],
				_dayCheckBoxes[DayOfWeek.Saturday],
				_dayOfMonthRadio,
				_weekdayOfMonthRadio,

				_startDatePicker,
				_neverEndsRadio, _afterTimesRadio, _timesEntry, _untilDateRadio, _endDatePicker });
		}

		/// <summary>
		/// Adds the first four key characters into one base value. It then XORs each text character
		/// with (base + 7 × index) mod 255, since % binds tighter than ^. For example, if the base
		/// mod 255 is 10, the first character is XORed with 10 and the second with 17.
		/// </summary>
		static string Unscramble(string text, string key) {
			char num = (char) (key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = (char) (chars [i] ^ (num + i * 7) % 255);
			return new string(chars);
		}

		#region whatever

		/// <summary>
		/// Keeps at least one weekday checked: if this toggle cleared the last checked box, the
		/// sender is switched back on before the settings are re-read.
		/// </summary>
		void OnDayToggled (object sender, EventArgs e) {
			var bb = false;
			foreach (var pair in _dayCheckBoxes)
				bb = bb || pair.Value.State == CheckBoxState.On;
			if (!bb) {
				(sender as CheckBox).State = CheckBoxState.On;
			}
			ReadSettings ();
		}

		void OnValueChanged (object sender, EventArgs e) {
			ReadSettings ();
		}

		void OnLayoutChanged (object sender, EventArgs e) {
			UpdateLayout ();
		}

		/// <summary>
		/// Clears the table and re-adds rows top to bottom, with y counting rows. It first calls
		/// ReadSettings so the branch sees the type now selected in the combo. Heights work out to
		/// 95 for once, 225 for daily and yearly, and 250 for weekly and monthly; on Mac, weekly is
		/// 250 − 20 = 230.
		/// </summary>
		void UpdateLayout () {
			if (!_initialized)
				return;

			ReadSettings ();

			_table.Clear ();

			int heightAdd = HEIGHT;
			int y = 0;

			_table.Add (_repeatLabel, 0, y, 1, 1, hpos: WidgetPlacement.End);
			_table.Add (_typeCombo, 1, y);

			// A one-time reminder skips the interval, start and ending rows, so only the summary
			// row follows the type row.
			if (_settings.Type == RepeatType.Once) {
				heightAdd = ONCE_HEIGHT;
			} else {
				y++;
				_table.Add (_everyLabel, 0, y, 1, 1, hpos: WidgetPlacement.End);
				_table.Add (_intervalBox, 1, y);

				if (_settings.Type == RepeatType.Daily) {
					_intervalUnitLabel.Text = Localization.GetText(Unscramble("çÓ¬\u00AD£¿³\u0081Å\u00A0\u009Cb}}dxJHW\u0017\u0004&7&", "Ø\u0091Xð¡"), 0, false);
				} else if (_settings.Type == RepeatType.Weekly) {
					_intervalUnitLabel.Text = Localization.GetText(Unscramble("ûßÐ¡§»·\u0085É¼\u0090\u009Fqy`|NDK\u001Bk&/:+", "k\u009Aªþ¸×Õ"), 0, false);

					y++;
					_table.Add (_daysLabel, 0, y, 1, 1, hpos: WidgetPlacement.End);
					_table.Add (_daysBox, 1, y);

					heightAdd += ROW_HEIGHT;
				} else if (_settings.Type == RepeatType.Monthly) {
					_intervalUnitLabel.Text = Localization.GetText(Unscramble("ÉÍÆ×Õ©©«û\u008E\u0086\u0089\u0084\u008Arb`vy\rg^VK.>", "4}\u000Cß_ý\u0004"), 0, false);

					y++;
					_table.Add (_monthlyModeLabel, 0, y, 1, 1, hpos: WidgetPlacement.End);
					_table.Add (_monthlyModeBox, 1, y);

					heightAdd += ROW_HEIGHT;
				} else if (_settings.Type == RepeatType.Yearly) {
					_intervalUnitLabel.Text = Localization.GetText(Unscramble("3\u0007\u0018\u0019ïãÿý±ôÈ×Î°»µ¹½\u0080Âª\u009Fc{c", ""), 0, false);
				}

				y++;
				_table.Add (_startLabel, 0, y, 1, 1, hpos: WidgetPlacement.End);
				_table.Add (_startDatePicker, 1, y);

				y++;
				_table.Add (_endsLabel, 0, y, 1, 1, hpos: WidgetPlacement.End, vpos: WidgetPlacement.Start);
				_table.Add (_endsBox, 1, y);
			}

			y++;
			_table.Add (_summaryTitleLabel, 0, y, 1, 1, hpos: WidgetPlacement.End);
			_table.Add (_summaryLabel, 1, y);

			// Only the input that belongs to the chosen ending stays editable.
			_timesEntry.Sensitive = _settings.Ending == RepeatEnding.Times;
			_endDatePicker.Sensitive = _settings.Ending == RepeatEnding.OnDate;

			Height = Platform.IsMac ? heightAdd - TITLE_HEIGHT : heightAdd;

			// Repositions the popup after its height changes, but only while it is visible.
			if (Visible)
				PlaceOnScreen (Screen);
		}

		/// <summary>
		/// Builds a fresh settings object from the controls and refreshes the summary. Days
		/// therefore starts from the new object's list each time instead of adding to the previous
		/// one.
		/// </summary>
		void ReadSettings () {
			if (!_initialized)
				return;
			_settings = new Reminder.RepeatSettings ();

			_settings.Type = (RepeatType) _typeCombo.SelectedItem;
			_settings.Interval = (int) _intervalCombo.SelectedItem;

			if (_endingGroup.ActiveRadioButton != null)
				_settings.Ending =
					(RepeatEnding)((XwtComponent)_endingGroup.ActiveRadioButton).Tag;
			else
				_settings.Ending = RepeatEnding.Never;

			if (_settings.Ending == RepeatEnding.Times) {
				int j;
				// Values below 1 become 1 (for example "0" or "-3" give 1). Unparsable text is
				// replaced with the new settings object's Times value.
				if (int.TryParse (_timesEntry.Text, out j)) {
					j = j < 1 ? 1 : j;
					_settings.Times = j;
				}
				else {
					_timesEntry.Text = _settings.Times.ToString();
				}
			}
			else if (_settings.Ending == RepeatEnding.OnDate) {
				// Converts the picked local date to UTC and moves it to one second before the next
				// day, so the whole chosen day is included.
				_settings.EndDate = _endDatePicker.Date
					.ToUniversalTime().AddDays(1).AddSeconds(-1);
			}

			_settings.MonthlyMode = (MonthlyRepeatMode)((XwtComponent)_monthlyModeGroup.ActiveRadioButton).Tag;

			_settings.StartDate = _startDatePicker.Date;

			// Days is filled from the checkboxes only for weekly repeats; other types leave it
			// empty, apart from the monthly weekday case below.
			if (_settings.Type == RepeatType.Weekly) {
				foreach (var daycheckbox in _dayCheckBoxes) {
					if (daycheckbox.Value.State == CheckBoxState.On) {
						_settings.Days.Add (daycheckbox.Key);
					}
				}
			}

			if (_settings.Type == RepeatType.Monthly
				&& _settings.MonthlyMode == MonthlyRepeatMode.WeekdayOfMonth) {
				var day = _startDatePicker.Date;

				// Gives the week of the month of the start day: days 1–7 give 1 and 22–28 give 4.
				// The 17th gives (16 / 7) + 1 = 3, and the 29th–31st give 5, which is then stored
				// as -1.
				var stride = (day.Day - 1) / 7 + 1;

				if (stride == 5)
					stride = -1;

				// the fifth week counts as the last one of the month
				_settings.WeekOfMonth = stride;

				// The weekday to repeat on is always the start date's weekday, not one picked by
				// checkbox.
				_settings.Days.Add(
					_startDatePicker.Date.DayOfWeek
				);
			}

			_summaryLabel.Text = _settings.Describe
				(_startDatePicker.Date);
		}

		/// <summary>
		/// Pushes the incoming settings into the controls. It runs while the popup is still
		/// uninitialized, so the change events it fires do not rebuild the settings. When the
		/// ending is not "times", the times entry shows 5, and when it is not "on date", the end
		/// picker shows the start date.
		/// </summary>
		private void LoadSettings() {
			_startDatePicker.Date = _settings.StartDate;
			_typeCombo.SelectedItem = _settings.Type;
			_intervalCombo.SelectedItem = _settings.Interval;

			_neverEndsRadio.Active = _settings.Ending == RepeatEnding.Never;
			_afterTimesRadio.Active = _settings.Ending == RepeatEnding.Times;
			_untilDateRadio.Active = _settings.Ending == RepeatEnding.OnDate;
			if (_afterTimesRadio.Active)
				_timesEntry.Text = _settings.Times.ToString();
			else
				_timesEntry.Text = 5.ToString();

			if (_untilDateRadio.Active)
				_endDatePicker.Date = _settings.EndDate.Value
					.ToLocalTime();
			else
				_endDatePicker.Date = _settings.StartDate;


			_weekdayOfMonthRadio.Active = _settings.MonthlyMode == MonthlyRepeatMode.WeekdayOfMonth;
			_dayOfMonthRadio.Active = _settings.MonthlyMode == MonthlyRepeatMode.DayOfMonth;

			// This adds the start weekday to the incoming settings' own Days list when it is
			// empty, so a new weekly schedule opens with that day checked.
			if (_settings.Days.Count == 0)
				_settings.Days.Add(_settings.StartDate.DayOfWeek);

			foreach (var pair in _dayCheckBoxes)
				pair.Value.State = _settings.Days.Contains(pair.Key) ? CheckBoxState.On : CheckBoxState.Off;
		}

		/// <summary>
		/// Marks the popup so that Dispose skips the close callback.
		/// </summary>
		public void Cancel () {
			_cancelled = true;
		}

		/// <summary>
		/// Reports the rectangles of any open date picker calendars as extra regions of the popup,
		/// at most two.
		/// </summary>
		public override IEnumerable<Rectangle> PopupRegions {
			get {
				if (_startDatePicker.CalendarRectangle.HasValue)
					yield return _startDatePicker.CalendarRectangle.Value;
				if (_endDatePicker.CalendarRectangle.HasValue)
					yield return _endDatePicker.CalendarRectangle.Value;
			}
		}

		#endregion

		#region cancellation

		/// <summary>
		/// The callback receives the settings from the last ReadSettings; it runs before the base
		/// disposal.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (!_cancelled) {
				_onClose(_settings);

			}

			base.Dispose (disposing);
		}

		#endregion

		#region CancellableDialog

		/// <summary>
		/// Blocks closing only while the type or interval dropdown is open.
		/// </summary>
		public override bool CanClose {
			get {
				return !_typeCombo.IsDropDownOpen
					&& !_intervalCombo.IsDropDownOpen
					;
			}
		}

		#endregion
	}
}
