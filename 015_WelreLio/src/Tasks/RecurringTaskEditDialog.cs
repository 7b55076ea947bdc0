/*
 * Edits a task's recurrence rule in a dialog. The constructor builds the widgets, copies the
 * passed-in TaskRecurrence.EditModel into them, then lays out only the rows that suit the chosen
 * frequency. After that, any widget change rebuilds a fresh model from the widget states and
 * refreshes the summary text from it. Frequency and end-type changes also rebuild the table and
 * resize the window. When the dialog is disposed, the latest model goes to the commit callback
 * unless Cancel was called first.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Recurrence;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Tasks
{
    public class RecurringTaskEditDialog : DialogWindow, CancellableDialog
    {
        private const int DIALOG_WIDTH = 370;
        private const int DIALOG_HEIGHT = 225;

        /// <summary>
        /// Window heights in pixels. 95 is used when only the frequency and summary rows show. Each
        /// weekday or monthly-mode row adds 25 on top of DIALOG_HEIGHT.
        /// </summary>
        private const int COLLAPSED_HEIGHT = 95;
        private const int WIDEN_HEIGHT_BY_SINGLE_LINE = 25;

        private const int COMPENSATE_DEFALT_SPACER_HEIGHT = 5;
        /// <summary>
        /// Subtracted from the computed height when running on Mac.
        /// </summary>
        private const int COMPENSATE_MAC_UI_METRICS = 20;

        private const WidgetPlacement DefaultPlacement = (WidgetPlacement)4;

        /// <summary>
        /// Stays false while the constructor loads widgets, so UpdateModel and UpdateLayout return
        /// at once if handlers fire during loading.
        /// </summary>
        private bool _initialized;
        private Table _layoutTable;
        private Label _frequencyLabel;
        private Label _intervalLabel;
        private Label _startLabel;
        private Label _endLabel;
        private Label _weekdaysLabel;
        private Label _monthlyLabel;
        private Label _summaryTitleLabel;
        private DatePicker _startDatePicker;
        private Label _summaryLabel;
        private ComboBox _frequencyCombo;
        private ComboBox _intervalCombo;
        private Label _intervalUnitLabel;
        private HBox _intervalBox;
        private RadioButtonGroup _endGroup;
        private RadioButton _noEndRadio;
        private RadioButton _endAfterCountRadio;
        private RadioButton _endByDateRadio;
        private TextEntry _endCountEntry;
        private DatePicker _endDatePicker;
        private VBox _endBox;
        private HBox _weekdaysBox;
        private HBox _monthlyBox;
        private RadioButtonGroup _monthlyGroup;
        private RadioButton _monthlyDayNumberRadio;
        private RadioButton _monthlyWeekPatternRadio;

        private bool _cancelled = false;
        private Action<TaskRecurrence.EditModel> _commitModelChanges;
        /// <summary>
        /// UpdateModel replaces this with a new instance on every call. Whatever instance is held
        /// at disposal is the one committed.
        /// </summary>
        private TaskRecurrence.EditModel _model;
        private List<Widget> _widgets = new List<Widget>();
        /// <summary>
        /// Keyed by day, so model days map straight to their boxes, and OnShown can fetch them in
        /// Sunday-to-Saturday order.
        /// </summary>
        private Dictionary<DayOfWeek, CheckBox> _dayCheckBoxes = new Dictionary<DayOfWeek, CheckBox>();

        public RecurringTaskEditDialog(Widget parentWindow, TaskRecurrence.EditModel model, Action<TaskRecurrence.EditModel> commitModelChanges) :
            base(parentWindow)
        {
            _model = model;
            _commitModelChanges = commitModelChanges;
            // Order matters here: widgets must exist before LoadModel fills them. The flag is set
            // only afterwards, so UpdateLayout runs once and then derives the model and summary
            // from the loaded widgets.
            InitializeComponent();
            LoadModel();
            _initialized = true;
            UpdateLayout();
        }

        /// <summary>
        /// Creates the widgets and wires their handlers but puts none of them in the table, since
        /// UpdateLayout does the placing. Frequency and end-type changes go to OnLayoutChanged
        /// because they change which rows or inputs apply. The other inputs only refresh the model.
        /// </summary>
        private void InitializeComponent()
        {
            this.Width = DIALOG_WIDTH;
            this.Height = DIALOG_HEIGHT;
            this.Padding = 0;

            _layoutTable = new Table()
            {
                Margin = 10
            };

            _widgets.Add(_layoutTable);
            VBox box = new VBox()
            {
                Margin = 10
            };
            box.PackStart(_layoutTable);
            this.Content = box;

            // frequency
            _frequencyLabel = new ThemedLabel(Localization.GetText(Unscramble("UabsqMEW\u0017\u0012\"- .\u0011\u000F\u001F\u001B\u001A¨ßñëÇÈÄÄ", "\u0017sÌ©Òµ"), 0, false) + Unscramble("©", "bg\u00A0)ûd"));
            _frequencyLabel.Font = _frequencyLabel.Font.WithWeight(FontWeight.Bold);

            // repetition strategy
            _frequencyCombo = new ThemedComboBox();
            _frequencyCombo.Items.Add(RecurrenceFrequency.Once, Localization.GetText(Unscramble("°\u0082\u009F\u009Cmaas3vNQL25+;?\u0006D?\u001D\tãÿ", "\nô!Ä\u0002\u00A0ÍÕ\u001D"), 0, false));
            _frequencyCombo.Items.Add(RecurrenceFrequency.Daily, Localization.GetText(Unscramble("UabsqMEW\u0017\u0012\"- .\u0011\u000F\u001F\u001B\u001A¨ÉõòÎÐ", "\u009Et1¼k¬q)(m\u000CZ"), 0, false));
            _frequencyCombo.Items.Add(RecurrenceFrequency.Weekly, Localization.GetText(Unscramble("", "/Î\u0082IÝ×\u009A"), 0, false));
            _frequencyCombo.Items.Add(RecurrenceFrequency.Monthly, Localization.GetText(Unscramble("JLAVV(&*x\u000F\u0001\u0008\u0007\u000Bòâàöù\u008DçÞÖË®¡\u00AD", "\u0008\u000Bú\u0010\\Þ"), 0, false));
            _frequencyCombo.Items.Add(RecurrenceFrequency.Annually, Localization.GetText(Unscramble("\u00A0\u0092no}qqC\u0003f^!<\"%;\u000B\u000F\u0016TØíîäñÝ", "\u009DÛ\u001C_èÌ÷ÌÈ"), 0, false));

            _frequencyCombo.SelectionChanged += OnLayoutChanged;

            _intervalLabel = new ThemedLabel(Localization.GetText(Unscramble("", "ðÁ\u0017àWF"), 0, false) + Unscramble("Í", "\nóÏ*¥Q¤\u0098V"));
            _intervalLabel.Font = _intervalLabel.Font.WithWeight(FontWeight.Bold);

            // time
            _intervalCombo = new ThemedComboBox();
            _intervalCombo.SelectionChanged += OnValueChanged;
            for (int i = 1; i <= 30; i++)
            {
                _intervalCombo.Items.Add(i);
            }

            _intervalUnitLabel = new ThemedLabel();
            _intervalBox = new HBox();
            _intervalBox.PackStart(_intervalCombo);
            _intervalBox.PackStart(_intervalUnitLabel);

            // weekly
            _weekdaysLabel = new ThemedLabel(Localization.GetText(Unscramble("ÐâÿüÌÎÀÐ\u0092\u0091¯²\u00AD\u00AD\u0094\u0088\u009A\u0098f$C}oCL@t,", "\u009D¨²\u008B9I["), 0, false) + Unscramble("u", ""));
            _weekdaysLabel.Font = _weekdaysLabel.Font.WithWeight(FontWeight.Bold);

            CheckBox sun = new ThemedCheckBox(Localization.GetText(Unscramble(".èåêúôÊÎ\u009Cë¥¤»§®\u0086\u0084\u0092\u009D.AggoWfTLK#?\u0007.\u000C\r\u0011\u000E", "\u0008eg¥aw\u001C"), 0, false));
            sun.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Sunday, sun);
            CheckBox mon = new ThemedCheckBox(Localization.GetText(Unscramble("ÂôÉÎÞÐ®¢à\u0087¹\u0080\u009F\u0083\u008Aeimp2eCCKK\n( /\u0007\u001B=\u0018\u0010áíê", ":r\u0096S\u0088"), 0, false));
            mon.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Monday, mon);
            CheckBox tue = new ThemedCheckBox(Localization.GetText(Unscramble("~XUZ*$:>L;\u0015\u0014\u000B÷þöôÂÍ\u0081ðÔ¶¸¦\u0095\u0085\u0093\u009A\u0090\u008EP~wjDFW", "zm\u0007;1\u0093Õaâ"), 0, false));
            tue.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Tuesday, tue);
            CheckBox wed = new ThemedCheckBox(Localization.GetText(Unscramble("~9<q*57\u0018?991.", "Ó|»ZÙ£8\u0097ÉÔÑcd\u0007"), 0, false));
            wed.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Wednesday, wed);
            CheckBox thu = new ThemedCheckBox(Localization.GetText(Unscramble("bT).>0\u000E\u0002@'\u0019àÿãêúÈÎÑ\u0095\u0084\u00A0¢¤ª©\u0089\u0087\u008Eg{D\u007FkW_W[8", ""), 0, false));
            thu.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Thursday, thu);
            CheckBox fri = new ThemedCheckBox(Localization.GetText(Unscramble("·\u0083\u009C\u009Dln`p2qORMM4(:8\u0007G6\u001E\u000CöøßÿÕÜÊÄû¶¢¶¸\u0099", "\u0098\u001FT×Ý"), 0, false));
            fri.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Friday, fri);
            CheckBox sat = new ThemedCheckBox(Localization.GetText(Unscramble("D~s@@ZT$f\u001D3>\u0011\u0019\0\u001Cîäë»ÚÊØÂÌó£¹\u00A0¾\u0090º\u0091\u0083\u008Btiub", ""), 0, false));
            sat.Toggled += OnDayToggled;
            _dayCheckBoxes.Add(DayOfWeek.Saturday, sat);

            _weekdaysBox = new HBox();
            _weekdaysBox.PackStart(sun);
            _weekdaysBox.PackStart(mon);
            _weekdaysBox.PackStart(tue);
            _weekdaysBox.PackStart(wed);
            _weekdaysBox.PackStart(thu);
            _weekdaysBox.PackStart(fri);
            _weekdaysBox.PackStart(sat);

            // monthly
            _monthlyLabel = new ThemedLabel(Localization.GetText(Unscramble("xÎØ×ÙÙåã÷ÝöôÆÇÞÔÕÉÎ", ""), 0, false) + Unscramble("G", ""));
            _monthlyLabel.Font = _monthlyLabel.Font.WithWeight(FontWeight.Bold);

            // Sets the functions to be executed when a radio button is selected.
            _monthlyGroup = new RadioButtonGroup();
            _monthlyGroup.ActiveRadioButtonChanged += OnValueChanged;

            _monthlyDayNumberRadio = new ThemedRadioButton
            {
                Label = Localization.GetText(Unscramble("Øú÷ÄÄÆØØê\u0099·º\u0095\u0095\u009C\u0090\u0092gn<]A^aSq,$%0", "ðQxÑÙá"), 0, false),
                Group = _monthlyGroup,
                Tag = MonthlyRecurrenceMode.DayNumber
            };

            _monthlyWeekPatternRadio = new ThemedRadioButton
            {
                Label = Localization.GetText(Unscramble("»\u009F\u0090``ztD\u0006}S^19 <\u000E\u0004\u000B[8âóÞþÈÃÈß", ""), 0, false),
                Group = _monthlyGroup,
                Tag = MonthlyRecurrenceMode.WeeklyPattern
            };

            _monthlyBox = new HBox();
            _monthlyBox.PackStart(_monthlyDayNumberRadio);
            _monthlyBox.PackStart(_monthlyWeekPatternRadio);

            _startLabel = new ThemedLabel(Localization.GetText(Unscramble("j,!66\u0008\u0006\nX/áèçëÒÂÀÖÙí\u0099¥¹\u00AD\u0092\u009E»\u0095", ""), 0, false) + Unscramble("¹", ""));
            _startLabel.Font = _startLabel.Font.WithWeight(FontWeight.Bold);

            _startDatePicker = new DatePicker
            {
                MaxDays = 36500
            };
            _startDatePicker.WidthRequest = 100;
            _startDatePicker.DateChanged += OnValueChanged;

            // end date and time.
            _endLabel = new ThemedLabel(Localization.GetText(Unscramble("\u0010\"?<\u000C\u000E\0\u0010RÑïòííÔÈÚØ§ç\u0095¹º\u0096", ""), 0, false) + Unscramble("S", ""));
            _endLabel.Font = _endLabel.Font.WithWeight(FontWeight.Bold);

            _endGroup = new RadioButtonGroup();
            _endGroup.ActiveRadioButtonChanged += OnLayoutChanged;
            _noEndRadio = new ThemedRadioButton { Label = Localization.GetText(Unscramble("øÚ×¤¤¦¸¸Ê¹\u0097\u009Atz}ssGN\u001Cw%1+'", "þ\u0011ÂÙ@äÜ"), 0, false), Group = _endGroup, Tag = RecurrenceEnd.NoEnd };
            _endAfterCountRadio = new ThemedRadioButton { Label = Localization.GetText(Unscramble("ºÈî", "ÙgÞ1\u009D@"), 0, false), Group = _endGroup, Tag = RecurrenceEnd.ByCount };
            _endByDateRadio = new ThemedRadioButton { Label = Localization.GetText(Unscramble("8á", "¾HÏXºÉz"), 0, false), Group = _endGroup, Tag = RecurrenceEnd.ByDate };

            _endCountEntry = new ThemedTextEntry();
            _endCountEntry.WidthRequest = 30;
            _endCountEntry.Changed += OnValueChanged;

            _endDatePicker = new DatePicker
            {
                MaxDays = 36500
            };
            _endDatePicker.DateChanged += OnValueChanged;

            _endBox = new VBox();
            HBox horiBox = new HBox();
            HBox x_time = new HBox();
            horiBox.PackStart(_endAfterCountRadio);
            horiBox.PackStart(_endCountEntry);
            horiBox.PackStart(new ThemedLabel(Localization.GetText(Unscramble("%á\u0086\u009A\u0083\u008Dëú", "n5A9ÑyÞ¶"), 0, false)));
            x_time.PackStart(_endByDateRadio);
            x_time.PackStart(_endDatePicker);
            _endBox.PackStart(_noEndRadio);
            _endBox.PackStart(horiBox);
            _endBox.PackStart(x_time);

            _summaryTitleLabel = new ThemedLabel(Localization.GetText(Unscramble("=>Ú^Ú\u00A0Ù½˜µú·\u008Eà·À t5", "xé.H@â\u0097="), 0, false) + Unscramble("_", "\nr\u008A^\u00A0é\u009Cí\u001BÄ¥¡"));
            _summaryTitleLabel.Font = _summaryTitleLabel.Font.WithWeight(FontWeight.Bold);

            _summaryLabel = new ThemedLabel();
            _summaryLabel.Wrap = WrapMode.Word;
            _summaryLabel.Font = _summaryLabel.Font.WithWeight(FontWeight.Bold);

            this.Shown += OnShown;

            _noEndRadio.Active = true;
            _endAfterCountRadio.Active = true;
            _monthlyDayNumberRadio.Active = true;
            _monthlyWeekPatternRadio.Active = true;
        }

        private void OnShown(object sender, EventArgs e)
        {
            // Sets keyboard focus order to follow the visual order, including widgets that
            // UpdateLayout may not have placed for the current frequency.
            Accessibility.TabOrder.Apply(new Widget[]
            {
                _frequencyCombo,
                _intervalCombo,
                _dayCheckBoxes[DayOfWeek.Sunday],
                _dayCheckBoxes[DayOfWeek.Monday],
                _dayCheckBoxes[DayOfWeek.Tuesday],
                _dayCheckBoxes[DayOfWeek.Wednesday],
                _dayCheckBoxes[DayOfWeek.Thursday],
                _dayCheckBoxes[DayOfWeek.Friday],
                _dayCheckBoxes[DayOfWeek.Saturday],
                _monthlyDayNumberRadio,
                _monthlyWeekPatternRadio,
                _startDatePicker,
                _noEndRadio,
                _endAfterCountRadio,
                _endCountEntry,
                _endByDateRadio,
                _endDatePicker
            });
        }

        private void OnDayToggled(object sender, EventArgs e)
        {
            // Keeps at least one weekday checked. If this toggle cleared the last checked box, the
            // sender is switched back on before the model is rebuilt.
            bool anyDaySelected = false;
            foreach (var keyValue in _dayCheckBoxes)
            {
                anyDaySelected |= keyValue.Value.State == CheckBoxState.On;
            }

            if (!anyDaySelected)
            {
                (sender as Xwt.CheckBox).State = CheckBoxState.On;
            }

            UpdateModel();
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateModel();
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Clears and refills the table row by row; rowNo counts rows and rowY accumulates the
        /// window height.
        /// </summary>
        private void UpdateLayout()
        {
            if (!_initialized)
            {
                return;
            }
            // The model is rebuilt first because the branches below read Frequency and EndType
            // from the current widget state, not the loaded model.
            UpdateModel();
            _layoutTable.Clear();

            // Worked heights: Once gives 95, Daily or Annually 225, Weekly or Monthly 225 + 25 =
            // 250. On Mac, 20 is then taken off, so Weekly there is 230.
            int rowY = DIALOG_HEIGHT;
            int rowNo = 0;

            _layoutTable.Add(_frequencyLabel, 0, rowNo, 1, 1, false, false, WidgetPlacement.End, DefaultPlacement);
            _layoutTable.Add(_frequencyCombo, 1, rowNo, 1, 1, false, false, DefaultPlacement, DefaultPlacement);

            if (_model.Frequency == RecurrenceFrequency.Once)
            {
                rowY = COLLAPSED_HEIGHT;
            }
            else
            {
                rowNo++;
                _layoutTable.Add(_intervalLabel, 0, rowNo, 1, 1, false, false, WidgetPlacement.End, DefaultPlacement);
                _layoutTable.Add(_intervalBox, 1, rowNo, 1, 1, false, false, DefaultPlacement, DefaultPlacement);

                if (_model.Frequency == RecurrenceFrequency.Daily)
                {
                    _intervalUnitLabel.Text = Localization.GetText(Unscramble("!\u0015îïýññÃ\u0083æÞ¡¼¢¥»\u008B\u008F\u0096ÔFhid", ""), 0, false);
                }
                else if (_model.Frequency == RecurrenceFrequency.Weekly)
                {
                    _intervalUnitLabel.Text = Localization.GetText(Unscramble(".èåêúôÊÎ\u009Cë¥¤»§®\u0086\u0084\u0092\u009D.PkpwP", "%k\u008E[¦ü/Á"), 0, false);

                    rowNo++;
                    _layoutTable.Add(_weekdaysLabel, 0, rowNo, 1, 1, false, false, WidgetPlacement.End, DefaultPlacement);
                    _layoutTable.Add(_weekdaysBox, 1, rowNo, 1, 1, false, false, DefaultPlacement, DefaultPlacement);
                    rowY += WIDEN_HEIGHT_BY_SINGLE_LINE;
                }
                else if (_model.Frequency == RecurrenceFrequency.Monthly)
                {
                    _intervalUnitLabel.Text = Localization.GetText(Unscramble(".èåêúôÊÎ\u009Cë¥¤»§®\u0086\u0084\u0092\u009D.'!(4/=9\u0010'8%3WiomízY", "ãs\u001B(X\u0018Í\u0003ó\u0083'3¸"), 0, false);

                    rowNo++;
                    _layoutTable.Add(_monthlyLabel, 0, rowNo, 1, 1, false, false, WidgetPlacement.End, DefaultPlacement);
                    _layoutTable.Add(_monthlyBox, 1, rowNo, 1, 1, false, false, DefaultPlacement, DefaultPlacement);
                    rowY += WIDEN_HEIGHT_BY_SINGLE_LINE;
                }
                else if (_model.Frequency == RecurrenceFrequency.Annually)
                {
                    _intervalUnitLabel.Text = Localization.GetText(Unscramble("Gg\u008Bt\u0080vc1\u0089Ç¡ª\u00B4¿½Ð@äñø;-7/\0\u00129??1ã\u0083f½\u0080\u0081", ""), 0, false);
                }

                rowNo++;
                _layoutTable.Add(_startLabel, 0, rowNo, 1, 1, false, false, WidgetPlacement.End, DefaultPlacement);
                _layoutTable.Add(_startDatePicker, 1, rowNo, 1, 1, false, false, DefaultPlacement, DefaultPlacement);


                rowNo++;
                _layoutTable.Add(_endLabel, 0, rowNo, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Start);
                _layoutTable.Add(_endBox, 1, rowNo, 1, 1, false, false, DefaultPlacement, DefaultPlacement);
            }

            rowNo++;
            _layoutTable.Add(_summaryTitleLabel, 0, rowNo, 1, 1, false, false, WidgetPlacement.End, DefaultPlacement);
            _layoutTable.Add(_summaryLabel, 1, rowNo, 1, 1, false, false, DefaultPlacement, DefaultPlacement);

            // Only the input belonging to the selected end option can be edited.
            _endCountEntry.Sensitive = _model.EndType == RecurrenceEnd.ByCount;
            _endDatePicker.Sensitive = _model.EndType == RecurrenceEnd.ByDate;

            this.Height = Platform.IsMac ? rowY - COMPENSATE_MAC_UI_METRICS : rowY;

            if (Visible)
            {
                FitToScreen(this.Screen);
            }
        }

        /// <summary>
        /// Builds a new EditModel from scratch, so every field it does not set keeps the new
        /// instance's default. The summary label is then regenerated from the result.
        /// </summary>
        private void UpdateModel()
        {
            if (!_initialized)
            {
                return;
            }
            _model = new TaskRecurrence.EditModel();
            _model.Frequency = (RecurrenceFrequency)_frequencyCombo.SelectedItem;
            _model.Interval = (int)_intervalCombo.SelectedItem;
            if (_endGroup.ActiveRadioButton != null)
            {
                _model.EndType = (RecurrenceEnd)_endGroup.ActiveRadioButton.Tag;
            }
            else
            {
                _model.EndType = RecurrenceEnd.NoEnd;
            }

            if (_model.EndType == RecurrenceEnd.ByCount)
            {
                // Counts below one are clamped, so "0" or "-3" store 1 while the entry text stays
                // as typed. Unparsable text is overwritten with the fresh model's EndCount.
                if (int.TryParse(_endCountEntry.Text, out int tempInt))
                {
                    tempInt = tempInt < 1 ? 1 : tempInt;
                    _model.EndCount = tempInt;
                }
                else
                {
                    _endCountEntry.Text = _model.EndCount.ToString();
                }
            }
            else if (_model.EndType == RecurrenceEnd.ByDate)
            {
                DateTime endDate = _endDatePicker.Date;
                // Converts the picked local date to UTC, then moves it to one second before the
                // next day. A picker value at midnight thus ends at 23:59:59 of that day, so the
                // whole chosen day is included.
                _model.EndDate = endDate.ToUniversalTime().AddDays(1).AddSeconds(-1);
            }

            _model.MonthlyMode = (MonthlyRecurrenceMode)_monthlyGroup.ActiveRadioButton.Tag;
            _model.StartDate = _startDatePicker.Date;

            // Weekday boxes count only for weekly recurrence; otherwise DaysOfWeek is left
            // untouched here.
            if (_model.Frequency == RecurrenceFrequency.Weekly)
            {
                foreach (var keyValue in _dayCheckBoxes)
                {
                    if (keyValue.Value.State == CheckBoxState.On)
                    {
                        _model.DaysOfWeek.Add(keyValue.Key);
                    }
                }
            }

            if (_model.Frequency == RecurrenceFrequency.Monthly
                && _model.MonthlyMode == MonthlyRecurrenceMode.WeeklyPattern)
            {
                // Takes the week of the month from the start date's day number: days 1–7 give 1,
                // 8–14 give 2, and day 15 gives (14 / 7) + 1 = 3. Days 29–31 give 5, which is
                // stored as -1.
                int whichWeek = (_startDatePicker.Date.Day - 1) / 7 + 1;
                if (whichWeek == 5)
                {
                    whichWeek = -1;
                }

                _model.WeekOfMonth = whichWeek;

                // In week-pattern mode, the weekday also comes from the start date, not from the
                // weekday boxes.
                _model.DaysOfWeek.Add(_startDatePicker.Date.DayOfWeek);
            }
            _summaryLabel.Text = _model.Describe(_startDatePicker.Date);

        }

        /// <summary>
        /// Runs while _initialized is false, so the events raised by setting each widget do not
        /// rebuild the model mid-load.
        /// </summary>
        private void LoadModel()
        {
            _startDatePicker.Date = _model.StartDate;
            _frequencyCombo.SelectedItem = _model.Frequency;
            _intervalCombo.SelectedItem = _model.Interval;
            _noEndRadio.Active = _model.EndType == RecurrenceEnd.NoEnd;
            _endAfterCountRadio.Active = _model.EndType == RecurrenceEnd.ByCount;
            _endByDateRadio.Active = _model.EndType == RecurrenceEnd.ByDate;

            if (_endAfterCountRadio.Active)
            {
                _endCountEntry.Text = _model.EndCount.ToString();
            }
            else
            {
                // With no count end, the count entry is prefilled with 5, ready if the user
                // switches to that option.
                _endCountEntry.Text = 5.ToString();
            }

            if (_endByDateRadio.Active)
            {
                // Stored end dates are UTC; they are turned back to local time to match the
                // conversion in UpdateModel.
                _endDatePicker.Date = _model.EndDate.Value.ToLocalTime();
            }
            else
            {
                _endDatePicker.Date = _model.StartDate;
            }

            _monthlyWeekPatternRadio.Active = _model.MonthlyMode == MonthlyRecurrenceMode.WeeklyPattern;
            _monthlyDayNumberRadio.Active = _model.MonthlyMode == MonthlyRecurrenceMode.DayNumber;

            // A model with no weekdays gets its start date's weekday, so the weekly row opens with
            // one box checked.
            if (_model.DaysOfWeek.Count == 0)
            {
                _model.DaysOfWeek.Add(_model.StartDate.DayOfWeek);
            }
            foreach (var keyValue in _dayCheckBoxes)
            {
                keyValue.Value.State = _model.DaysOfWeek.Contains(keyValue.Key) ? CheckBoxState.On : CheckBoxState.Off;
            }
        }

        /// <summary>
        /// Only sets the flag; Dispose checks it to skip the commit callback.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;
        }

        /// <summary>
        /// Yields the screen bounds of whichever date-picker popups are open, from zero to two
        /// rectangles.
        /// </summary>
        public override IEnumerable<Rectangle> PopupRegions
        {
            get
            {
                if (_startDatePicker.PopupBounds.HasValue)
                {
                    yield return _startDatePicker.PopupBounds.Value;
                }

                if (_endDatePicker.PopupBounds.HasValue)
                {
                    yield return _endDatePicker.PopupBounds.Value;
                }
            }
        }

        /// <summary>
        /// Closing the dialog by any means other than Cancel commits the most recently built model
        /// before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_cancelled)
            {
                _commitModelChanges(_model);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Escape closes the dialog only when neither combo box has its drop-down open.
        /// </summary>
        public override bool CanCloseOnEscape
        {
            get
            {
                return !_frequencyCombo.IsDropDownOpen && !_intervalCombo.IsDropDownOpen;
            }
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the first four key
        /// characters summed into a char. At index 2, for example, the mask is (seed + 14) % 255.
        /// Running it again with the same key gives back the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
