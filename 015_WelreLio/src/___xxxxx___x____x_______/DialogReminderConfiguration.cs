/*
 * A modal dialog for editing a reminder's repeat rule. The constructor takes a recurrence and a
 * callback. It builds every widget once, copies the recurrence into them, and only then turns on
 * the `_initialized` guard and lays out the table. After that, each control change goes to
 * UpdateRecurrence, which rebuilds `_recurrence` from the widgets and refreshes the summary text.
 * Changes to the repeat type and the end option also go to UpdateLayout, which rebuilds the table
 * rows and the height for the chosen type. When the dialog is disposed, the callback gets the last
 * rebuilt recurrence unless the cancel method was called first.
 */
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using Xwt;
using Xwt.Drawing;
using ReminderRecurrence = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._____xx__x_xxxxx_xx__x_x;

namespace WelreLio.___xxxxx___x____x_______
{
	///--------------------------------------------------------------------------------
	/// <summary>
	/// Defines the <see cref="DialogReminderConfiguration" />.
	/// </summary>
	public class DialogReminderConfiguration : __xx__x__x_x__xx_____xxx, CancellableDialog
	{
		#region Constants

		/// <summary>
		/// Defines the width of the dialog.
		/// </summary>
		const int DialogWidth = 370;

		/// <summary>
		/// Defines the default height of the dialog.
		/// </summary>
		const int DefaultHeight = 225;

		/// <summary>
		/// Defines the height of the dialog when the reminder does not repeat.
		/// </summary>
		const int NoRepeatHeight = 95;

		/// <summary>
		/// Defines the height added for an extra row.
		/// </summary>
		const int ExtraRowHeight = 25;

		/// <summary>
		/// Defines the default number of occurrences.
		/// </summary>
		const int DefaultOccurrences = 5;

		/// <summary>
		/// Defines the height reduction applied on some platforms.
		/// </summary>
		const int HeightReduction = 20;

		#endregion Constants

		#region Fields

		/// <summary>
		/// Defines whether the dialog has been initialized.
		/// </summary>
		bool _initialized;

		/// <summary>
		/// Defines the layout table.
		/// </summary>
		Table _table;

		/// <summary>
		/// Defines the repeat type label.
		/// </summary>
		Label _repeatLabel;

		/// <summary>
		/// Defines the interval label.
		/// </summary>
		Label _intervalLabel;

		/// <summary>
		/// Defines the start date label.
		/// </summary>
		Label _startLabel;

		/// <summary>
		/// Defines the end label.
		/// </summary>
		Label _endLabel;

		/// <summary>
		/// Defines the weekdays label.
		/// </summary>
		Label _daysLabel;

		/// <summary>
		/// Defines the monthly mode label.
		/// </summary>
		Label _monthlyByLabel;

		/// <summary>
		/// Defines the summary caption label.
		/// </summary>
		Label _summaryLabel;

		/// <summary>
		/// Defines the start date picker.
		/// </summary>
		_x_x__x__xxxx__xxxxxxx_x _startDatePicker;

		/// <summary>
		/// Defines the summary text label.
		/// </summary>
		Label _summaryText;

		/// <summary>
		/// Defines the repeat type combo box.
		/// </summary>
		ComboBox _recurrenceTypeCombo;

		/// <summary>
		/// Defines the interval combo box.
		/// </summary>
		ComboBox _intervalCombo;

		/// <summary>
		/// Defines the interval unit label.
		/// </summary>
		Label _intervalUnitLabel;

		/// <summary>
		/// Defines the interval box.
		/// </summary>
		HBox _intervalBox;

		/// <summary>
		/// Defines the end option group.
		/// </summary>
		RadioButtonGroup _endGroup;

		/// <summary>
		/// Defines the never ending option.
		/// </summary>
		RadioButton _endNeverRadio;

		/// <summary>
		/// Defines the end after occurrences option.
		/// </summary>
		RadioButton _endAfterRadio;

		/// <summary>
		/// Defines the end on date option.
		/// </summary>
		RadioButton _endOnDateRadio;

		/// <summary>
		/// Defines the occurrences entry.
		/// </summary>
		TextEntry _occurrencesEntry;

		/// <summary>
		/// Defines the end date picker.
		/// </summary>
		_x_x__x__xxxx__xxxxxxx_x _endDatePicker;

		/// <summary>
		/// Defines the end options box.
		/// </summary>
		VBox _endBox;

		/// <summary>
		/// Defines the weekdays box.
		/// </summary>
		HBox _daysBox;

		/// <summary>
		/// Defines the monthly mode box.
		/// </summary>
		HBox _monthlyByBox;

		/// <summary>
		/// Defines the monthly mode group.
		/// </summary>
		RadioButtonGroup _monthlyByGroup;

		/// <summary>
		/// Defines the monthly by day of month option.
		/// </summary>
		RadioButton _byDayOfMonthRadio;

		/// <summary>
		/// Defines the monthly by day of week option.
		/// </summary>
		RadioButton _byDayOfWeekRadio;

		/// <summary>
		/// Defines whether the dialog was cancelled.
		/// </summary>
		bool _cancelled;

		/// <summary>
		/// Defines the callback that receives the result.
		/// </summary>
		System.Action<ReminderRecurrence> _onClosed;

		/// <summary>
		/// Defines the edited recurrence.
		/// </summary>
		ReminderRecurrence _recurrence;

		/// <summary>
		/// Defines the widgets.
		/// </summary>
		System.Collections.Generic.List<Widget> _widgets = new System.Collections.Generic.List<Widget>();

		/// <summary>
		/// Defines the weekday check boxes.
		/// </summary>
		System.Collections.Generic.Dictionary<System.DayOfWeek, CheckBox> _dayCheckBoxes = new System.Collections.Generic.Dictionary<System.DayOfWeek, CheckBox>();

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DialogReminderConfiguration"/> class.
		/// </summary>
		/// <param name="parent">The parent<see cref="Widget"/>.</param>
		/// <param name="recurrence">The recurrence<see cref="ReminderRecurrence"/>.</param>
		/// <param name="onClosed">The onClosed<see cref="System.Action{ReminderRecurrence}"/>.</param>
		public DialogReminderConfiguration(Widget parent, ReminderRecurrence recurrence, System.Action<ReminderRecurrence> onClosed) : base(parent)
		{
			// The caller's object is kept only until the first UpdateRecurrence at the end of the
			// constructor; from then on this field holds objects built by the dialog.
			_recurrence = recurrence;
			_onClosed = onClosed;
			// BuildLayout must run first because LoadValues writes into the widgets it creates.
			BuildLayout();
			LoadValues();

			// The flag is set only after LoadValues, so the change events raised while loading
			// values return early from UpdateRecurrence and UpdateLayout without reading
			// half-filled widgets.
			_initialized = true;
			// This first call builds the table and replaces `_recurrence` with a value read back
			// from the widgets.
			UpdateLayout();
		}

		/// <summary>
		/// The BuildLayout.
		/// </summary>
		private void BuildLayout()
		{
			// These sizes are a starting point only, because UpdateLayout sets the final height
			// from the selected repeat type.
			Width = DialogWidth;
			Height = DefaultHeight;
			Padding = 0;
			_table = new Table
			{
				Margin = 10
			};
			// The table is the only widget added to this list in this class.
			_widgets.Add(_table);
			VBox mainBox = new VBox
			{
				Margin = 10
			};
			mainBox.PackStart(_table);

			Content = mainBox;
			// Each caption is a localized text plus a decoded suffix. Every bold caption in column
			// 0 is built the same way.
			_repeatLabel = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(DecodeString("j,!66\u0008\u0006\nX/áèçëÒÂÀÖÙí\u0098´¨º\u0087\u0099\u0087", "¬´Ï\r®\u0006N°¦b"), 0, false) + DecodeString("N", "\u0098F¿Õ\u0015"));
			_repeatLabel.Font = _repeatLabel.Font.WithWeight(FontWeight.Bold);
			_recurrenceTypeCombo = new _x____xxx_x_xx_xxxx__x();
			// Each item pairs a repeat-type value with its display text. UpdateLayout and
			// UpdateRecurrence compare the selected value with these same values, so the combo's
			// item values decide which rows appear.
			_recurrenceTypeCombo.Items.Add(__x___x________xx__xxxx_.____xx_xxx__x_x_xx_x_, ______x_x__xxxx_x_xx__.GetText(DecodeString("", "\u0018îIzí¥\u000C"), 0, false));
			_recurrenceTypeCombo.Items.Add(__x___x________xx__xxxx_._x__xx_xx__x_xx___x__, ______x_x__xxxx_x_xx__.GetText(DecodeString("EqrCA]U'g\u00022=\u0010\u001E\u0001\u001Fïëê¸ÙÅÂÞÀ", ""), 0, false));
			_recurrenceTypeCombo.Items.Add(__x___x________xx__xxxx_.____xxx__xxxxx___x_xx_, ______x_x__xxxx_x_xx__.GetText(DecodeString("", ""), 0, false));
			_recurrenceTypeCombo.Items.Add(__x___x________xx__xxxx_.___x_xx_x_x_x_xxxxx_xxx, ______x_x__xxxx_x_xx__.GetText(DecodeString("i-&75\t\t\u000B[.æéäêíÃÃ×Þì\u0084¿¹ª\u008D\u0080\u008A", "¨\r¸Î\u008BdT\"\u0011~"), 0, false));
			_recurrenceTypeCombo.Items.Add(__x___x________xx__xxxx_._xxxxx___xx_xxxxx__x, ______x_x__xxxx_x_xx__.GetText(DecodeString("°\u0082\u009F\u009Cmaas3vNQL25+;?\u0006D(\u001D\u001Eôáí", "D\u00966ÓK¼"), 0, false));
			// The repeat type changes which rows exist, so it goes to UpdateLayout, which updates
			// the recurrence as well.
			_recurrenceTypeCombo.SelectionChanged += OnLayoutChanged;
			_intervalLabel = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(DecodeString("ÞøõúÊÄÚÞì\u009Bµ´«\u0097\u009E\u0096\u0094al>E{UIRN\u0004>*$$", "Hô{Ñm\u0011º"), 0, false) + DecodeString("\u0091", "«#vf\u009CÄS"));
			_intervalLabel.Font = _intervalLabel.Font.WithWeight(FontWeight.Bold);
			_intervalCombo = new _x____xxx_x_xx_xxxx__x();
			_intervalCombo.SelectionChanged += OnValueChanged;
			// The interval can only be 1 to 30. UpdateRecurrence casts the selected item straight
			// to int.
			for (int interval = 1; interval <= 30; interval++)
			{
				_intervalCombo.Items.Add(interval);
			}
			_intervalUnitLabel = new __xx___xxx__x___x__xx__x();
			_intervalBox = new HBox();
			_intervalBox.PackStart(_intervalCombo);
			_intervalBox.PackStart(_intervalUnitLabel);
			_daysLabel = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(DecodeString("*ìáööÈÆÊ\u0098ï¡¨§«\u0092\u0082\u0080\u0096\u0099*YwiEFZzR", "\u0090Lëµ_;Z"), 0, false) + DecodeString("*", "Rð´\u0018Ì\u001B"));
			_daysLabel.Font = _daysLabel.Font.WithWeight(FontWeight.Bold);
			CheckBox sundayCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(DecodeString("5\u0001\u0002\u0013\u0011íå÷·òÂÍÀÎ±¯¿»ºÈ«\u009D\u0089p~]}kRHFh7'46'", "³î®\u0010\u00A0"), 0, false));

			sundayCheckBox.Toggled += OnDayToggled;
			// Each box is registered under its DayOfWeek so the weekly days can be read and
			// written by key. The dictionary is filled Sunday to Saturday.
			_dayCheckBoxes.Add(System.DayOfWeek.Sunday, sundayCheckBox);

			CheckBox mondayCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(DecodeString("\t\r\u0006\u0017\u0015ééë»ÎÆÉÄÊÍ££·¾Ì¯\u0099\u0085\u008DrAqoVLBzQ+(2#", "5~Çám"), 0, false));

			mondayCheckBox.Toggled += OnDayToggled;
			_dayCheckBoxes.Add(System.DayOfWeek.Monday, mondayCheckBox);

			CheckBox tuesdayCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(DecodeString("âÔ©®¾°\u008E\u0082À§\u0099g~`kEIMP\u0012\u0005##++*\u0008\0\u000FçûÄâûÖÈÒÃ", ""), 0, false));

			tuesdayCheckBox.Toggled += OnDayToggled;
			_dayCheckBoxes.Add(System.DayOfWeek.Tuesday, tuesdayCheckBox);

			CheckBox wednesdayCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(DecodeString("ÌöËÈØÒ¬¬þ\u0085»\u0086\u0099\u0081\u0088ggsr0cEAI5\u0004*\")\u0001\u0019%\u001CäéëæøÂÓ", ""), 0, false));

			wednesdayCheckBox.Toggled += OnDayToggled;
			_dayCheckBoxes.Add(System.DayOfWeek.Wednesday, wednesdayCheckBox);

			CheckBox thursdayCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(DecodeString("àÒ¯¬¼¾°\u0080Â¡\u009Fa|be{KOV\u0014\u0007!=%)(\u000E\u0006\råõÚýéÑÙÕÙÆ", ""), 0, false));

			thursdayCheckBox.Toggled += OnDayToggled;
			_dayCheckBoxes.Add(System.DayOfWeek.Thursday, thursdayCheckBox);

			CheckBox fridayCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(DecodeString("", "\n/*âù©KØ"), 0, false));

			fridayCheckBox.Toggled += OnDayToggled;
			_dayCheckBoxes.Add(System.DayOfWeek.Friday, fridayCheckBox);

			CheckBox saturdayCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(DecodeString("\u00037\u0008\t\u001F\u0013ïí¡ÄøÇÞÀË¥©\u00AD°ò¥\u0083\u0083\u008BtKkahFXbYK3?0:\u001B", ":CñçKr"), 0, false));

			saturdayCheckBox.Toggled += OnDayToggled;
			_dayCheckBoxes.Add(System.DayOfWeek.Saturday, saturdayCheckBox);

			// The check boxes are packed in the same Sunday-to-Saturday order as their keys.
			_daysBox = new HBox();
			_daysBox.PackStart(sundayCheckBox);
			_daysBox.PackStart(mondayCheckBox);
			_daysBox.PackStart(tuesdayCheckBox);
			_daysBox.PackStart(wednesdayCheckBox);
			_daysBox.PackStart(thursdayCheckBox);
			_daysBox.PackStart(fridayCheckBox);
			_daysBox.PackStart(saturdayCheckBox);
			_monthlyByLabel = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(DecodeString("'\u0013ìíãÿóÁ\u0085àÜ£²¼§¹\u008D\u0089\u0094ÖRb~p}WhH", ""), 0, false) + DecodeString("\u008D", "\u0082²§Úú\u008B%e±8k"));
			_monthlyByLabel.Font = _monthlyByLabel.Font.WithWeight(FontWeight.Bold);
			_monthlyByGroup = new RadioButtonGroup();
			// A change of monthly mode does not add or remove rows, so it only goes to
			// UpdateRecurrence.
			_monthlyByGroup.ActiveRadioButtonChanged += OnValueChanged;
			// The Tag holds the monthly-mode value that UpdateRecurrence reads back from the
			// group's active radio.
			_byDayOfMonthRadio = new __x____x___x_xxx_x____
			{
				Label = ______x_x__xxxx_x_xx__.GetText(DecodeString("\u0096\u00A0½²²\u008C\u0082\u0096ÔPlsblWI]Y$f\u000B7$+\r?\u0016îóæ", "\u001F/!S\u001A^"), 0, false),
				Group = _monthlyByGroup,
				Tag = ___xx____xx__x______.___xx__xxxx_x_x_x_x_
			};
			_byDayOfWeekRadio = new __x____x___x_xxx_x____
			{
				Label = ______x_x__xxxx_x_xx__.GetText(DecodeString("", "\u0081O¶1¹d²ÊPØ]þ\u0096"), 0, false),
				Group = _monthlyByGroup,
				Tag = ___xx____xx__x______.x__xx__x__xxx_x__x_x_
			};
			_monthlyByBox = new HBox();
			_monthlyByBox.PackStart(_byDayOfMonthRadio);
			_monthlyByBox.PackStart(_byDayOfWeekRadio);
			_startLabel = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(DecodeString("", "ð\u0012oÐï"), 0, false) + DecodeString("b", "ª¤\u000Eú:Y\u0091 s"));
			_startLabel.Font = _startLabel.Font.WithWeight(FontWeight.Bold);
			_startDatePicker = new _x_x__x__xxxx__xxxxxxx_x
			{
				_xx_xx___xx__x_x_x______ = 36500.0
			};
			_startDatePicker.WidthRequest = 100.0;
			_startDatePicker._xx____xxx_xxx_x_xx_x += OnValueChanged;
			_endLabel = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(DecodeString("Wc|}sOCQ\u0015\u0010,3\",\u0017\t\u001D\u0019ä¦Êøù×", "gd¾xp\u00AD"), 0, false) + DecodeString("Ç", "~3ª¡IUI\u0095"));
			_endLabel.Font = _endLabel.Font.WithWeight(FontWeight.Bold);
			_endGroup = new RadioButtonGroup();
			// The end option changes which inputs are enabled, so it goes to UpdateLayout rather
			// than only updating the value.
			_endGroup.ActiveRadioButtonChanged += OnLayoutChanged;
			// As with the monthly radios, the Tag holds the end-mode value that UpdateRecurrence
			// casts back from the active radio.
			_endNeverRadio = new __x____x___x_xxx_x____
			{
				Label = ______x_x__xxxx_x_xx__.GetText(DecodeString("JLAVV(&*x\u000F\u0001\u0008\u0007\u000Bòâàöù\u008DäÔÎÚ´", "\u0005&ì\u0006Ä"), 0, false),
				Group = _endGroup,
				Tag = _xxxx_xx_x_x___xx_xx_x.____x__xxx_x_x_x_x_
			};
			_endAfterRadio = new __x____x___x_xxx_x____
			{
				Label = ______x_x__xxxx_x_xx__.GetText(DecodeString("4:7::\u0098\u009E365-29 \u008BèòóõúÌèÖÐÎÙ¤", "xº×¸¾\u0097³I\u0091¬q\u0091\u0011"), 0, false),
				Group = _endGroup,
				Tag = _xxxx_xx_x_x___xx_xx_x.___xx__x___x__x_x_x_
			};
			_endOnDateRadio = new __x____x___x_xxx_x____
			{
				Label = ______x_x__xxxx_x_xx__.GetText(DecodeString("0279877\u008FÇ´³·º\u00AD", "m«XUñ¡\u00814"), 0, false),
				Group = _endGroup,
				Tag = _xxxx_xx_x_x___xx_xx_x.__x___xxx_xx__xxx__x_x_x___
			};
			_occurrencesEntry = new __x__x_x___x_xx_xxxx___x();
			_occurrencesEntry.WidthRequest = 30;
			_occurrencesEntry.Changed += OnValueChanged;
			_endDatePicker = new _x_x__x__xxxx__xxxxxxx_x
			{
				_xx_xx___xx__x_x_x______ = 36500.0
			};
			_endDatePicker._xx____xxx_xxx_x_xx_x += OnValueChanged;
			_endBox = new VBox();
			// Each end option that needs an input gets its own row, with the radio first and its
			// input beside it.
			HBox afterBox = new HBox();
			HBox onDateBox = new HBox();
			afterBox.PackStart(_endAfterRadio);
			afterBox.PackStart(_occurrencesEntry);
			afterBox.PackStart(new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(DecodeString("WCMBZ\u0018\r//\u0018&x,\u0003r", "Ê|ú\u0015\u001F\u008F+\t3\u00A0sTw\u001B¼"), 0, false)));
			onDateBox.PackStart(_endOnDateRadio);
			onDateBox.PackStart(_endDatePicker);
			_endBox.PackStart(_endNeverRadio);
			_endBox.PackStart(afterBox);
			_endBox.PackStart(onDateBox);
			_summaryLabel = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(DecodeString("8\u001A\u0017ääæøø\u008Aù×Úµµ¼°²\u0080\u008Fß«ujctnZ", "!17â\u0090H±Wýaî"), 0, false) + DecodeString("À", "\u009Få¯Åª, "));
			_summaryLabel.Font = _summaryLabel.Font.WithWeight(FontWeight.Bold);
			_summaryText = new __xx___xxx__x___x__xx__x()
			{
				Wrap = WrapMode.Word
			};
			_summaryText.Font = _summaryText.Font.WithWeight(FontWeight.Bold);
			// The handler runs each time the dialog is shown, not at construction.
			Shown += OnShown;

			// Activating the radios of one group in turn leaves the last one active: after-count
			// for the end group and by-weekday for the monthly group. This makes sure each group
			// has an active radio before LoadValues sets the real choice. UpdateRecurrence reads
			// the monthly group's active radio without a null check.
			_endNeverRadio.Active = true;
			_endAfterRadio.Active = true;
			_byDayOfMonthRadio.Active = true;
			_byDayOfWeekRadio.Active = true;
		}

		/// <summary>
		/// The OnShown.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="System.EventArgs"/>.</param>
		private void OnShown(object sender, System.EventArgs e)
		{
			// The widgets are passed in the same top-to-bottom order as the table rows, with the
			// days from Sunday to Saturday and each end radio followed by its input.
			_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._xx_x_____xxxx__x_x___(new Widget[]
			{
				_recurrenceTypeCombo,
				_intervalCombo,
				_dayCheckBoxes[System.DayOfWeek.Sunday],
				_dayCheckBoxes[System.DayOfWeek.Monday],
				_dayCheckBoxes[System.DayOfWeek.Tuesday],
				_dayCheckBoxes[System.DayOfWeek.Wednesday],
				_dayCheckBoxes[System.DayOfWeek.Thursday],
				_dayCheckBoxes[System.DayOfWeek.Friday],
				_dayCheckBoxes[System.DayOfWeek.Saturday],
				_byDayOfMonthRadio,
				_byDayOfWeekRadio,
				_startDatePicker,
				_endNeverRadio,
				_endAfterRadio,
				_occurrencesEntry,
				_endOnDateRadio,
				_endDatePicker
			});
		}

		/// <summary>
		/// The OnDayToggled.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="System.EventArgs"/>.</param>
		private void OnDayToggled(object sender, System.EventArgs e)
		{
			// The check runs after the toggle has changed the state, so it sees the new state of
			// every box.
			var anyChecked = false;
			foreach (var dayCheckBox in _dayCheckBoxes)
			{
				anyChecked = anyChecked || dayCheckBox.Value.State == CheckBoxState.On;
			}
			// If the user clears the last checked day, the box they clicked is switched back on,
			// so a weekly rule always has at least one day.
			if (!anyChecked)
			{
				(sender as CheckBox).State = CheckBoxState.On;
			}
			// The recurrence is rebuilt even when the toggle was undone, so the summary text
			// always matches the boxes.
			UpdateRecurrence();
		}

		/// <summary>
		/// The DecodeString.
		/// </summary>
		/// <param name="value">The value<see cref="string"/>.</param>
		/// <param name="key">The key<see cref="string"/>.</param>
		/// <returns>The <see cref="string"/>.</returns>
		static string DecodeString(string value, string key)
		{
			// The seed is the sum of the first four key characters, truncated to 16 bits by the
			// char cast. For example, characters with codes 10, 20, 30 and 40 give a seed of 100.
			char seed = (char)(key[0]
					+ key[1]
					+ key[2]
					+ key[3]);
			// The output has the same length as the value, and the key beyond its fourth character
			// is never read.
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with (seed + 7·i) mod 255, which lies between 0 and 254,
				// so only the low eight bits change. With seed 100, index 2 uses (100 + 14) mod
				// 255 = 114. Because XOR undoes itself, the same key turns the output back into
				// the input.
				chars[i] = (char)(chars[i]
						^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// The OnValueChanged.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="System.EventArgs"/>.</param>
		private void OnValueChanged(object sender, System.EventArgs e)
		{
			UpdateRecurrence();
		}

		/// <summary>
		/// The OnLayoutChanged.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="System.EventArgs"/>.</param>
		private void OnLayoutChanged(object sender, System.EventArgs e)
		{
			UpdateLayout();
		}

		/// <summary>
		/// The UpdateLayout.
		/// </summary>
		private void UpdateLayout()
		{
			// Skips the layout while the constructor is still filling the widgets.
			if (!_initialized)
			{
				return;
			}
			// The recurrence is rebuilt first so the type checks below see the type just selected
			// in the combo.
			UpdateRecurrence();
			// The table is emptied and refilled on every call, so each branch only adds the rows
			// its type needs.
			_table.Clear();

			// Height starts at 225. The no-repeat case overrides it with 95. Weekly and monthly
			// add 25, giving 250, for their extra row.
			int height = DefaultHeight;
			int row = 0;
			_table.Add(_repeatLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
			_table.Add(_recurrenceTypeCombo, 1, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
			// With no repeat, only the type row and the summary row are shown, in rows 0 and 1.
			if (_recurrence.___xxxx______xx_xx_xx_x == __x___x________xx__xxxx_.____xx_xxx__x_x_xx_x_)
			{
				height = NoRepeatHeight;
			}
			else
			{
				// Every repeating type gets the interval row. The unit label beside the combo is
				// retitled per type below.
				row++;
				_table.Add(_intervalLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
				_table.Add(_intervalBox, 1, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

				if (_recurrence.___xxxx______xx_xx_xx_x == __x___x________xx__xxxx_._x__xx_xx__x_xx___x__)
				{
					_intervalUnitLabel.Text = ______x_x__xxxx_x_xx__.GetText(DecodeString("", "\u0016|»Nx8¨"), 0, false);
				}
				else if (_recurrence.___xxxx______xx_xx_xx_x == __x___x________xx__xxxx_.____xxx__xxxxx___x_xx_)
				{
					// Weekly uses an extra row for the day check boxes.
					_intervalUnitLabel.Text = ______x_x__xxxx_x_xx__.GetText(DecodeString("`R/,<>0\0B!\u001FâýýäøÊÈ×\u0097\u0097¢«¾¯", "øA\u0002÷^Ïâa"), 0, false);
					row++;

					_table.Add(_daysLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
					_table.Add(_daysBox, 1, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

					// Only weekly and monthly add a row, so only they grow the height.
					height += ExtraRowHeight;
				}
				else if (_recurrence.___xxxx______xx_xx_xx_x == __x___x________xx__xxxx_.___x_xx_x_x_x_xxxxx_xxx)
				{
					_intervalUnitLabel.Text = ______x_x__xxxx_x_xx__.GetText(DecodeString("ÞøõúÊÄÚÞì\u009Bµ´«\u0097\u009E\u0096\u0094al>ZqKX[I", "·\u0094öGèïæ"), 0, false);
					row++;

					_table.Add(_monthlyByLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
					_table.Add(_monthlyByBox, 1, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

					height += ExtraRowHeight;
				}
				else if (_recurrence.___xxxx______xx_xx_xx_x == __x___x________xx__xxxx_._xxxxx___xx_xxxxx__x)
				{
					_intervalUnitLabel.Text = ______x_x__xxxx_x_xx__.GetText(DecodeString("", "c\u0007\u0003S|ô0tèÄXÔ\u0003"), 0, false);
				}
				// The start and end rows follow the optional extra row. For weekly this gives rows
				// 0 to 5 in total, with the summary row last.
				row++;
				_table.Add(_startLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
				_table.Add(_startDatePicker, 1, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

				row++;
				_table.Add(_endLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Start, -1, -1, -1, -1, -1);
				_table.Add(_endBox, 1, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
			}
			// The summary row is always last, whether or not the rule repeats.
			row++;
			_table.Add(_summaryLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
			_table.Add(_summaryText, 1, row, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

			// Only the input that belongs to the active end option can be edited. With
			// never-ending, both inputs are disabled.
			_occurrencesEntry.Sensitive = _recurrence.__xxxxxx____x__x__xx_x_x == _xxxx_xx_x_x___xx_xx_x.___xx__x___x__x_x_x_;
			_endDatePicker.Sensitive = _recurrence.__xxxxxx____x__x__xx_x_x == _xxxx_xx_x_x___xx_xx_x.__x___xxx_xx__xxx__x_x_x___;
			// When the platform flag is true, 20 is taken off. For example, weekly gives 250 − 20
			// = 230, and no repeat gives 95 − 20 = 75.
			Height = __xxxxxxx_x__xx____xx_x_._xx_x_x__xxxx___xxx__x ? height - HeightReduction : height;

			// The call on Screen happens only while the dialog is visible, and after the new
			// height is set.
			if (Visible)
			{
				__x__x_xx_x_x_x_x_x_x__(Screen);
			}
		}

		/// <summary>
		/// The UpdateRecurrence.
		/// </summary>
		private void UpdateRecurrence()
		{
			// Same guard as UpdateLayout. Before initialization the widgets do not yet hold loaded
			// values.
			if (!_initialized)
			{
				return;
			}
			// A new object is built on every call. Any value the widgets do not set comes from the
			// constructor defaults rather than from the previous recurrence.
			_recurrence = new ReminderRecurrence();
			_recurrence.___xxxx______xx_xx_xx_x = (__x___x________xx__xxxx_)_recurrenceTypeCombo.SelectedItem;
			// The cast expects an item to be selected, because the combo holds boxed ints from 1
			// to 30.
			_recurrence._xxx_xxx__xx__x___x__x = (int)_intervalCombo.SelectedItem;
			// With no active end radio, the rule falls back to never-ending.
			if (_endGroup.ActiveRadioButton != null)
			{
				_recurrence.__xxxxxx____x__x__xx_x_x = (_xxxx_xx_x_x___xx_xx_x)_endGroup.ActiveRadioButton.Tag;
			}
			else
			{
				_recurrence.__xxxxxx____x__x__xx_x_x = _xxxx_xx_x_x___xx_xx_x.____x__xxx_x_x_x_x_;
			}
			if (_recurrence.__xxxxxx____x__x__xx_x_x == _xxxx_xx_x_x___xx_xx_x.___xx__x___x__x_x_x_)
			{
				// A parsed count below 1 is raised to 1, so "0" and "-3" both store 1. The entry
				// text itself is not rewritten in that case.
				if (int.TryParse(_occurrencesEntry.Text, out int occurrences))
				{
					occurrences = occurrences < 1 ? 1 : occurrences;
					_recurrence._xxx__xx_x_xx____xxx = occurrences;
				}
				else
				{
					// Text that does not parse is replaced by the count the new object already
					// holds, which is its default, so the field never stays invalid.
					_occurrencesEntry.Text = _recurrence._xxx__xx_x_xx____xxx.ToString();
				}
			}
			else if (_recurrence.__xxxxxx____x__x__xx_x_x == _xxxx_xx_x_x___xx_xx_x.__x___xxx_xx__xxx__x_x_x___)
			{
				// The chosen end day is converted to UTC and extended by one day minus one second.
				// A picked time of 00:00 therefore becomes 23:59:59 later, so the end day itself
				// is included.
				_recurrence._xx_x__x______xx_xxx_xxx = _endDatePicker._x___x___x_xx__x_xxx_x_.ToUniversalTime().AddDays(1).AddSeconds(-1);
			}
			// The monthly mode is set for every type, not only monthly. It relies on one monthly
			// radio always being active.
			_recurrence.__xx_x_x__xxx_x_x_x__x__ = (___xx____xx__x______)_monthlyByGroup.ActiveRadioButton.Tag;
			// The start date is stored exactly as picked, with no UTC conversion, unlike the end
			// date above.
			_recurrence._xxx____xxxxx_xxx___x_x_ = _startDatePicker._x___x___x_xx__x_xxx_x_;

			// Weekdays are collected only for weekly rules, in the dictionary's order.
			if (_recurrence.___xxxx______xx_xx_xx_x == __x___x________xx__xxxx_.____xxx__xxxxx___x_xx_)
			{
				foreach (var dayCheckBox in _dayCheckBoxes)
				{
					if (dayCheckBox.Value.State == CheckBoxState.On)
					{
						_recurrence._xxx_xx___xx_x____x_xxx.Add(dayCheckBox.Key);
					}
				}
			}

			// Monthly by weekday is derived from the start date, not from the weekday boxes.
			if (_recurrence.___xxxx______xx_xx_xx_x == __x___x________xx__xxxx_.___x_xx_x_x_x_xxxxx_xxx
					&& _recurrence.__xx_x_x__xxx_x_x_x__x__ == ___xx____xx__x______.x__xx__x__xxx_x__x_x_)
			{
				System.DateTime startDate = _startDatePicker._x___x___x_xx__x_xxx_x_;
				// Days 1–7 give week 1, days 8–14 give week 2, and so on. For example, day 15
				// gives (14 / 7) + 1 = 3.
				int weekOfMonth = ((startDate.Day - 1) / 7) + 1;
				// Days 29–31 fall in week 5, which is stored as −1. For example, day 30 gives (29
				// / 7) + 1 = 5, which becomes −1.
				if (weekOfMonth == 5)
				{
					weekOfMonth = -1;
				}
				_recurrence.___x__x__x__x___x__x___x = weekOfMonth;
				// The single weekday of the start date is added alongside the week number.
				_recurrence._xxx_xx___xx_x____x_xxx.Add(_startDatePicker._x___x___x_xx__x_xxx_x_.DayOfWeek);
			}
			// The summary is rendered from the rebuilt recurrence, with the start date passed in.
			_summaryText.Text = _recurrence.____x____xx_x__xx__x_xx(_startDatePicker._x___x___x_xx__x_xxx_x_);
		}

		/// <summary>
		/// The LoadValues.
		/// </summary>
		private void LoadValues()
		{
			// The start date is loaded first because the end-date fallback and the empty-weekday
			// default below both reuse it.
			_startDatePicker._x___x___x_xx__x_xxx_x_ = _recurrence._xxx____xxxxx_xxx___x_x_;
			_recurrenceTypeCombo.SelectedItem = _recurrence.___xxxx______xx_xx_xx_x;
			_intervalCombo.SelectedItem = _recurrence._xxx_xxx__xx__x___x__x;
			// Exactly one of the three comparisons can be true, so this sets the end radio
			// matching the stored mode.
			_endNeverRadio.Active = _recurrence.__xxxxxx____x__x__xx_x_x == _xxxx_xx_x_x___xx_xx_x.____x__xxx_x_x_x_x_;
			_endAfterRadio.Active = _recurrence.__xxxxxx____x__x__xx_x_x == _xxxx_xx_x_x___xx_xx_x.___xx__x___x__x_x_x_;
			_endOnDateRadio.Active = _recurrence.__xxxxxx____x__x__xx_x_x == _xxxx_xx_x_x___xx_xx_x.__x___xxx_xx__xxx__x_x_x___;
			// The stored count is shown only when the rule ends after a count. Otherwise the entry
			// is preset to 5 for the case where the user switches to that option.
			if (_endAfterRadio.Active)
			{
				_occurrencesEntry.Text = _recurrence._xxx__xx_x_xx____xxx.ToString();
			}
			else
			{
				_occurrencesEntry.Text = DefaultOccurrences.ToString();
			}
			if (_endOnDateRadio.Active)
			{
				// The end date is shown in local time. This expects the stored value to be present
				// whenever the mode is end-on-date.
				_endDatePicker._x___x___x_xx__x_xxx_x_ = _recurrence._xx_x__x______xx_xxx_xxx.Value.ToLocalTime();
			}
			else
			{
				// Without a stored end date, the picker starts at the start date.
				_endDatePicker._x___x___x_xx__x_xxx_x_ = _recurrence._xxx____xxxxx_xxx___x_x_;
			}
			// The weekday radio is set before the day-of-month radio. If the stored mode matches
			// neither, the active radio stays as BuildLayout left it.
			_byDayOfWeekRadio.Active = _recurrence.__xx_x_x__xxx_x_x_x__x__ == ___xx____xx__x______.x__xx__x__xxx_x__x_x_;
			_byDayOfMonthRadio.Active = _recurrence.__xx_x_x__xxx_x_x_x__x__ == ___xx____xx__x______.___xx__xxxx_x_x_x_x_;

			// An empty weekday set is filled with the start date's weekday. This changes the
			// caller's recurrence object, and it means one box is always checked on load.
			if (_recurrence._xxx_xx___xx_x____x_xxx.Count == 0)
			{
				_recurrence._xxx_xx___xx_x____x_xxx.Add(_recurrence._xxx____xxxxx_xxx___x_x_.DayOfWeek);
			}
			// Each box is checked exactly when its day is in the set, and any box whose day is not
			// in the set is cleared.
			foreach (var dayCheckBox in _dayCheckBoxes)
			{
				dayCheckBox.Value.State = _recurrence._xxx_xx___xx_x____x_xxx.Contains(dayCheckBox.Key) ? CheckBoxState.On : CheckBoxState.Off;
			}
		}

		#endregion Constructors

		/// <summary>
		/// Marks the dialog as cancelled so that no result is reported.
		/// </summary>
		public void _xxxx____x__x_x_x_x___xx()
		{
			// Once set, the flag makes Dispose skip the callback, and it is never reset.
			_cancelled = true;
		}

		#region Properties

		/// <summary>
		/// Gets the areas of the open date pickers.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Rectangle> __xx________x_____xx_x
		{
			// Yields 0, 1 or 2 rectangles: the start picker's area and then the end picker's area,
			// each only when it has a value.
			get
			{
				if (_startDatePicker.___x_xx___xxxx_x__xx_xx != null)
				{
					yield return _startDatePicker.___x_xx___xxxx_x__xx_xx.Value;
				}
				if (_endDatePicker.___x_xx___xxxx_x__xx_xx != null)
				{
					yield return _endDatePicker.___x_xx___xxxx_x__xx_xx.Value;
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// The Dispose.
		/// </summary>
		/// <param name="disposing">The disposing<see cref="bool"/>.</param>
		protected override void Dispose(bool disposing)
		{
			// The callback gets the recurrence as last rebuilt from the widgets. It is not the
			// object given to the constructor.
			if (!_cancelled)
			{
				_onClosed.Invoke(_recurrence);
			}
			base.Dispose(disposing);
		}

		#endregion Methods

		/// <summary>
		/// Gets a value indicating whether no drop-down list is open.
		/// </summary>
		public override bool _____xxx_x__xxxx__x_x_xx => !_recurrenceTypeCombo.IsDropDownOpen && !_intervalCombo.IsDropDownOpen;
	}
}
