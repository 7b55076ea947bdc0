/*
 * Shows a modal popup for editing a recurrence: repeat type, interval, weekdays or monthly mode,
 * start date and how the series ends. The constructor first copies the incoming
 * TimeframePropertiesParameters into the widgets. It then sets _showing so that, from then on,
 * every edit rebuilds a fresh parameters object from the widgets and refreshes the description
 * label. Changing the repeat type or the end choice also rebuilds the table rows and the popup
 * height. When the popup is disposed, the current parameters go to the confirmation callback
 * unless Cancel was called first.
 */
using System;
using System.Collections.Generic;
using WelreLio.Data;
using WelreLio.Data.Recurrence;
using WelreLio.Data.Recurrence.Timeframes;
using Xwt;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// The result is delivered from Dispose, not from a button handler, so a caller that wants to
    /// discard the edits must call Cancel before disposing.
    /// </summary>
    public class TimeframeProperties : ModalPopup, CancellableDialog
    {
        /// <summary>
        /// Popup sizes in pixels: the first is used as the fixed width, and the height is rebuilt
        /// per layout from the mini height plus one extra row height for weekly or monthly.
        /// </summary>
        private const int FULL_VIEW_HEIGHT = 370;
        private const int MINI_VIEW_HEIGHT = 225;
        private const int LIMITED_NAVIGATOR_UNITS_VIEW_HEIGHT = 95;
        private const int DAY_PROP_UNIT_HEIGHT = 25;
        /// <summary>
        /// Count shown in the occurrences entry whenever the incoming parameters do not already end
        /// after a number of occurrences.
        /// </summary>
        private const int DEFAULT_OCCURRENCE_COUNT = 5;
        private const int VIEW_HEIGHT_PADDING = 20;

        private readonly List<Widget> _contensList;

        /// <summary>
        /// Keyed Sunday to Saturday; it orders the checkbox row and supplies the DayOfWeek keys
        /// copied into the parameters.
        /// </summary>
        private readonly Dictionary<DayOfWeek, CheckBox> _daysOfWeekList = new Dictionary<DayOfWeek, CheckBox>();
        private bool _canceled = false;
        private Table _contents;
        private Action<TimeframePropertiesParameters> _onConfirmation;
        /// <summary>
        /// Replaced wholesale by UpdateParameters on each edit, and this latest object is what
        /// Dispose hands to the confirmation callback.
        /// </summary>
        private TimeframePropertiesParameters _parameters;
        private Label _prop_date_beginning_label;
        private Label _prop_date_conf_label;
        private Label _prop_date_desc_label;
        private Label _prop_date_ending_label;
        private Label _prop_date_label;
        private Label _prop_date_long_desc_label;
        private Label _prop_date_monthly_label;
        private Label _prop_date_period_fixed_label;
        private Label _prop_date_period_label;
        private DateTimePicker _prop_date_beginning_value;
        private DateTimePicker _prop_date_period_total_fixed_value;
        private ComboBox _prop_date_period_total_unit_combo;
        private TextEntry _prop_date_period_total_value;
        private HBox _prop_date_period_hbox;
        private VBox _prop_period_views;
        private HBox _prop_repeat_all_hbox;
        private HBox _prop_repeat_both_hbox;
        private RadioButtonGroup _prop_repeat_choice_radios;
        private RadioButtonGroup _prop_monthly_mode_radios;
        private RadioButton _prop_monthly_day_of_month_radio;
        private RadioButton _prop_monthly_day_of_week_radio;
        private ComboBox _prop_repetition_type_combo;
        private RadioButton _prop_repetition_for_radio;
        private RadioButton _prop_repetition_unlimited_radio;
        private RadioButton _prop_repetition_until_radio;

        /// <summary>
        /// Stays false while the constructor fills the widgets, so change events raised during
        /// setup cannot rebuild _parameters from half-set widgets before ShowTimeframeProperties
        /// has read it.
        /// </summary>
        private bool _showing;

        /// <summary>
        /// The order matters: build the widgets, load the parameters into them, enable _showing,
        /// then do the first layout, which also takes the first snapshot of the parameters.
        /// </summary>
        public TimeframeProperties(Widget modalParent, TimeframePropertiesParameters parameters, Action<TimeframePropertiesParameters> onConfirmation)
            : base(modalParent)
        {
            _parameters = parameters;
            _onConfirmation = onConfirmation;
            _contensList = new List<Widget>();
            InitializeComponent();
            ShowTimeframeProperties();
            _showing = true;
            UpdateRecurrenceViewComponentsVisibility();
        }

        #region InitializeComponent

        /// <summary>
        /// Only creates and wires the widgets; they are placed in the table later by
        /// UpdateRecurrenceViewComponentsVisibility.
        /// </summary>
        private void InitializeComponent()
        {
            Width = FULL_VIEW_HEIGHT;
            Height = MINI_VIEW_HEIGHT;
            Padding = 0;

            // The Conts object that contain all the elements
            _contents = new Table
            {
                Margin = 10
            };
            _contensList.Add(_contents);

            var content_box = new VBox
            {
                Margin = 10
            };
            content_box.PackStart(_contents);
            Content = content_box;

            _prop_date_label = new StyledLabel(TimeframeLocalizer.ShowLabelBehaviour.Localize() + ":");
            _prop_date_label.Font = _prop_date_label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            #region Visibility BEHAVIOUR

            // ShowLabelBehaviour (Behaviour that shows a recurrent date)
            _prop_repetition_type_combo = new StyledComboBox();
            _prop_repetition_type_combo.Items.Add(ShowLabelBehaviourEnum.Once, TimeframeLocalizer.ShowLabelBehaviour_Once.Localize());
            _prop_repetition_type_combo.Items.Add(ShowLabelBehaviourEnum.Daily, TimeframeLocalizer.ShowLabelBehaviour_Daily.Localize());
            _prop_repetition_type_combo.Items.Add(ShowLabelBehaviourEnum.Weekly, TimeframeLocalizer.ShowLabelBehaviour_Weekly.Localize());
            _prop_repetition_type_combo.Items.Add(ShowLabelBehaviourEnum.Monthly, TimeframeLocalizer.ShowLabelBehaviour_Monthly.Localize());
            _prop_repetition_type_combo.Items.Add(ShowLabelBehaviourEnum.Yearly, TimeframeLocalizer.ShowLabelBehaviour_Yearly.Localize());
            _prop_repetition_type_combo.SelectionChanged += RepetitionLayoutChangedHandler;

            _prop_date_conf_label = new StyledLabel(TimeframeLocalizer.RepetitionPeriod.Localize() + ":");
            _prop_date_conf_label.Font = _prop_date_conf_label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            // Comboboxes
            _prop_date_period_total_unit_combo = new StyledComboBox();
            _prop_date_period_total_unit_combo.SelectionChanged += ComponentsValueChangedHandler;
            for (var index = 1; index <= 30; index++)
                _prop_date_period_total_unit_combo.Items.Add(index);

            _prop_date_period_fixed_label = new StyledLabel();
            _prop_date_period_hbox = new HBox();
            _prop_date_period_hbox.PackStart(_prop_date_period_total_unit_combo);
            _prop_date_period_hbox.PackStart(_prop_date_period_fixed_label);

            _prop_date_period_label = new StyledLabel(TimeframeLocalizer.RepetitionPeriod.Localize() + ":");
            _prop_date_period_label.Font = _prop_date_period_label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            CheckBox cbox;

            // Sunday
            cbox = new RecurrenceCheckBox(TimeframeLocalizer.Sunday.Localize());
            cbox.Toggled += EnsureAtLeastOneDayOfWeekIsSelectedEventHandler;
            _daysOfWeekList.Add(DayOfWeek.Sunday, cbox);

            // Monday
            cbox = new RecurrenceCheckBox(TimeframeLocalizer.Monday.Localize());
            cbox.Toggled += EnsureAtLeastOneDayOfWeekIsSelectedEventHandler;
            _daysOfWeekList.Add(DayOfWeek.Monday, cbox);

            // Tuesday
            cbox = new RecurrenceCheckBox(TimeframeLocalizer.Tuesday.Localize());
            cbox.Toggled += EnsureAtLeastOneDayOfWeekIsSelectedEventHandler;
            _daysOfWeekList.Add(DayOfWeek.Tuesday, cbox);

            // Wednesday
            cbox = new RecurrenceCheckBox(TimeframeLocalizer.Wednesday.Localize());
            cbox.Toggled += EnsureAtLeastOneDayOfWeekIsSelectedEventHandler;
            _daysOfWeekList.Add(DayOfWeek.Wednesday, cbox);

            // Thursday
            cbox = new RecurrenceCheckBox(TimeframeLocalizer.Thursday.Localize());
            cbox.Toggled += EnsureAtLeastOneDayOfWeekIsSelectedEventHandler;
            _daysOfWeekList.Add(DayOfWeek.Thursday, cbox);

            // Friday
            cbox = new RecurrenceCheckBox(TimeframeLocalizer.Friday.Localize());
            cbox.Toggled += EnsureAtLeastOneDayOfWeekIsSelectedEventHandler;
            _daysOfWeekList.Add(DayOfWeek.Friday, cbox);

            // Saturday
            cbox = new RecurrenceCheckBox(TimeframeLocalizer.Saturday.Localize());
            cbox.Toggled += EnsureAtLeastOneDayOfWeekIsSelectedEventHandler;
            _daysOfWeekList.Add(DayOfWeek.Saturday, cbox);

            // Days of week row
            _prop_repeat_all_hbox = new HBox();
            _prop_repeat_all_hbox.PackStart(_daysOfWeekList[DayOfWeek.Sunday]);
            _prop_repeat_all_hbox.PackStart(_daysOfWeekList[DayOfWeek.Monday]);
            _prop_repeat_all_hbox.PackStart(_daysOfWeekList[DayOfWeek.Tuesday]);
            _prop_repeat_all_hbox.PackStart(_daysOfWeekList[DayOfWeek.Wednesday]);
            _prop_repeat_all_hbox.PackStart(_daysOfWeekList[DayOfWeek.Thursday]);
            _prop_repeat_all_hbox.PackStart(_daysOfWeekList[DayOfWeek.Friday]);
            _prop_repeat_all_hbox.PackStart(_daysOfWeekList[DayOfWeek.Saturday]);

            _prop_date_monthly_label = new StyledLabel(TimeframeLocalizer.RepeatBy.Localize() + ":");
            _prop_date_monthly_label.Font = _prop_date_monthly_label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            // Monthly mode radios
            _prop_monthly_mode_radios = new RadioButtonGroup();
            _prop_monthly_mode_radios.ActiveRadioButtonChanged += ComponentsValueChangedHandler;

            _prop_monthly_day_of_month_radio = new RecurrenceRadioButton
            {
                Label = TimeframeLocalizer.SameDayOfMonth.Localize(),
                Group = _prop_monthly_mode_radios,
                Tag = MonthlyRecurrenceMode.DayOfMonth
            };

            _prop_monthly_day_of_week_radio = new RecurrenceRadioButton
            {
                Label = TimeframeLocalizer.SameWeekdayOfMonth.Localize(),
                Group = _prop_monthly_mode_radios,
                Tag = MonthlyRecurrenceMode.DayOfWeek
            };

            _prop_repeat_both_hbox = new HBox();
            _prop_repeat_both_hbox.PackStart(_prop_monthly_day_of_month_radio);
            _prop_repeat_both_hbox.PackStart(_prop_monthly_day_of_week_radio);

            #endregion

            #region the beginning and ending options

            _prop_date_beginning_label = new StyledLabel(TimeframeLocalizer.Beginning.Localize() + ":");
            _prop_date_beginning_label.Font = _prop_date_beginning_label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            _prop_date_beginning_value = new DateTimePicker { MaxDays = 36500 };
            _prop_date_beginning_value.WidthRequest = 100;
            _prop_date_beginning_value.ValueChanged += ComponentsValueChangedHandler;

            _prop_date_ending_label = new StyledLabel(TimeframeLocalizer.Ending.Localize() + ":");
            _prop_date_ending_label.Font = _prop_date_ending_label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            _prop_repeat_choice_radios = new RadioButtonGroup();
            _prop_repeat_choice_radios.ActiveRadioButtonChanged += RepetitionLayoutChangedHandler;

            // Repetition unlimited
            _prop_repetition_unlimited_radio = new RecurrenceRadioButton
            {
                Label = TimeframeLocalizer.Forever.Localize(),
                Group = _prop_repeat_choice_radios,
                Tag = ShowLabelBehaviourOptionEnum.Unlimited
            };

            // Repetition after a number of occurrences
            _prop_repetition_until_radio = new RecurrenceRadioButton
            {
                Label = TimeframeLocalizer.After.Localize(),
                Group = _prop_repeat_choice_radios,
                Tag = ShowLabelBehaviourOptionEnum.Until
            };

            // Repetition until a date
            _prop_repetition_for_radio = new RecurrenceRadioButton
            {
                Label = TimeframeLocalizer.Until.Localize(),
                Group = _prop_repeat_choice_radios,
                Tag = ShowLabelBehaviourOptionEnum.For
            };

            _prop_date_period_total_value = new RecurrenceEntryOnlyNumbers();
            _prop_date_period_total_value.WidthRequest = 30;
            _prop_date_period_total_value.Changed += ComponentsValueChangedHandler;

            _prop_date_period_total_fixed_value = new DateTimePicker { MaxDays = 36500 };
            _prop_date_period_total_fixed_value.ValueChanged += ComponentsValueChangedHandler;

            _prop_period_views = new VBox();

            var prop_date_period_ending_interval_boxes = new HBox();
            var prop_date_period_ending_date_boxes = new HBox();

            prop_date_period_ending_interval_boxes.PackStart(_prop_repetition_until_radio);
            prop_date_period_ending_interval_boxes.PackStart(_prop_date_period_total_value);
            prop_date_period_ending_interval_boxes.PackStart(new StyledLabel(TimeframeLocalizer.Occurrences.Localize()));

            prop_date_period_ending_date_boxes.PackStart(_prop_repetition_for_radio);
            prop_date_period_ending_date_boxes.PackStart(_prop_date_period_total_fixed_value);

            _prop_period_views.PackStart(_prop_repetition_unlimited_radio);
            _prop_period_views.PackStart(prop_date_period_ending_interval_boxes);
            _prop_period_views.PackStart(prop_date_period_ending_date_boxes);

            #endregion

            _prop_date_desc_label = new StyledLabel(TimeframeLocalizer.ShowLabelBehaviourParameters.Localize() + ":");
            _prop_date_desc_label.Font = _prop_date_desc_label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            _prop_date_long_desc_label = new StyledLabel { Wrap = WrapMode.Word };
            _prop_date_long_desc_label.Font = _prop_date_long_desc_label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            Shown += ShownHandler;
            _prop_repetition_unlimited_radio.Active = true;
            _prop_repetition_until_radio.Active = true;
            _prop_monthly_day_of_month_radio.Active = true;
            _prop_monthly_day_of_week_radio.Active = true;
        }

        #endregion

        /// <summary>
        /// Yields zero, one or two rectangles, one for each date picker whose drop-down popup
        /// currently has bounds.
        /// </summary>
        public override IEnumerable<Rectangle> PopupRegions
        {
            get
            {
                if (_prop_date_beginning_value.PopupBounds.HasValue)
                    yield return _prop_date_beginning_value.PopupBounds.Value;

                if (_prop_date_period_total_fixed_value.PopupBounds.HasValue)
                    yield return _prop_date_period_total_fixed_value.PopupBounds.Value;
            }
        }

        /// <summary>
        /// True only while neither combo box has its drop-down open.
        /// </summary>
        public override bool KeepOpenOnItemSelection => !_prop_repetition_type_combo.IsDropDownOpen && !_prop_date_period_total_unit_combo.IsDropDownOpen;

        /// <summary>
        /// The tab order lists every input in the order of its row, including rows that the current
        /// layout does not show.
        /// </summary>
        private void ShownHandler(object? sender, EventArgs e)
        {
            TabOrderManager.Instance.SetTabOrder(new Widget[]
            {
                _prop_repetition_type_combo,
                _prop_date_period_total_unit_combo,
                _daysOfWeekList[DayOfWeek.Sunday],
                _daysOfWeekList[DayOfWeek.Monday],
                _daysOfWeekList[DayOfWeek.Tuesday],
                _daysOfWeekList[DayOfWeek.Wednesday],
                _daysOfWeekList[DayOfWeek.Thursday],
                _daysOfWeekList[DayOfWeek.Friday],
                _daysOfWeekList[DayOfWeek.Saturday],
                _prop_monthly_day_of_month_radio,
                _prop_monthly_day_of_week_radio,
                _prop_date_beginning_value,
                _prop_repetition_unlimited_radio,
                _prop_repetition_until_radio,
                _prop_date_period_total_value,
                _prop_repetition_for_radio,
                _prop_date_period_total_fixed_value
            });
        }

        /// <summary>
        /// Wired to the repeat type combo and the end-choice radios, because those two inputs
        /// change which rows exist.
        /// </summary>
        private void RepetitionLayoutChangedHandler(object? sender, EventArgs e)
        {
            UpdateRecurrenceViewComponentsVisibility();
        }

        /// <summary>
        /// Wired to inputs that do not change the layout, so only the parameters and description
        /// are refreshed.
        /// </summary>
        private void ComponentsValueChangedHandler(object? sender, EventArgs e)
        {
            UpdateParameters();
        }

        /// <summary>
        /// Runs after the toggle has already happened: if that toggle cleared the last checked day,
        /// the sender is switched back on, so the weekly set never becomes empty.
        /// </summary>
        private void EnsureAtLeastOneDayOfWeekIsSelectedEventHandler(object? sender, EventArgs e)
        {
            var at_least_one_selected = false;
            foreach (var val in _daysOfWeekList)
            {
                at_least_one_selected = at_least_one_selected || val.Value.State == CheckBoxState.On;
            }

            if (!at_least_one_selected)
            {
                (sender as CheckBox).State = CheckBoxState.On;
            }

            UpdateParameters();
        }

        /// <summary>
        /// Does nothing until the constructor sets _showing, and refreshes _parameters first so the
        /// row choice below reads the current repeat type.
        /// </summary>
        private void UpdateRecurrenceViewComponentsVisibility()
        {
            if (!_showing)
                return;

            UpdateParameters();
            _contents.Clear();
            // Example: weekly gives 225 + 25 = 250, or 230 in compact layout; once gives 95, or 75
            // in compact layout.
            var double_height = MINI_VIEW_HEIGHT;
            var row = 0;

            _contents.Add(_prop_date_label, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
            _contents.Add(_prop_repetition_type_combo, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

            // Once shows only the type row and the description row.
            if (_parameters.PropRepetition == ShowLabelBehaviourEnum.Once)
                double_height = LIMITED_NAVIGATOR_UNITS_VIEW_HEIGHT;
            else
            {
                row++;
                _contents.Add(_prop_date_conf_label, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                _contents.Add(_prop_date_period_hbox, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

                // Daily and yearly only relabel the interval row, while weekly and monthly each
                // add one extra row below it.
                if (_parameters.PropRepetition == ShowLabelBehaviourEnum.Daily)
                    _prop_date_period_fixed_label.Text = TimeframeLocalizer.PeriodBetweenOccurrences.Localize();
                else if (_parameters.PropRepetition == ShowLabelBehaviourEnum.Weekly)
                {
                    _prop_date_period_fixed_label.Text = TimeframeLocalizer.WeekDaysTaken.Localize();
                    row++;
                    _contents.Add(_prop_date_period_label, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                    _contents.Add(_prop_repeat_all_hbox, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
                    double_height += DAY_PROP_UNIT_HEIGHT;
                }
                else if (_parameters.PropRepetition == ShowLabelBehaviourEnum.Monthly)
                {
                    _prop_date_period_fixed_label.Text = TimeframeLocalizer.EachMonth.Localize();
                    row++;
                    _contents.Add(_prop_date_monthly_label, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                    _contents.Add(_prop_repeat_both_hbox, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
                    double_height += DAY_PROP_UNIT_HEIGHT;
                }
                else if (_parameters.PropRepetition == ShowLabelBehaviourEnum.Yearly)
                    _prop_date_period_fixed_label.Text = TimeframeLocalizer.EachYear.Localize();

                row++;
                _contents.Add(_prop_date_beginning_label, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                _contents.Add(_prop_date_beginning_value, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

                row++;
                _contents.Add(_prop_date_ending_label, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Start);
                _contents.Add(_prop_period_views, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            }

            // The description row is always last, whatever rows come before it.
            row++;
            _contents.Add(_prop_date_desc_label, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
            _contents.Add(_prop_date_long_desc_label, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

            // Only the input that matches the chosen end option can be edited.
            _prop_date_period_total_value.Sensitive = _parameters.RepetitionEnd == ShowLabelBehaviourOptionEnum.Until;
            _prop_date_period_total_fixed_value.Sensitive = _parameters.RepetitionEnd == ShowLabelBehaviourOptionEnum.For;

            Height = GlobalTimeframeData.CompactLayout ? double_height - VIEW_HEIGHT_PADDING : double_height;

            // Repositions the popup after the height change, but only while it is on screen.
            if (Visible)
                UpdatePosition(Screen);
        }

        /// <summary>
        /// Only sets a flag; Dispose reads it, so Cancel must be called before Dispose.
        /// </summary>
        public void Cancel()
        {
            _canceled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (!_canceled)
                _onConfirmation.Invoke(_parameters);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a new parameters object each time rather than editing the old one, so any field
        /// not set below keeps the new object's default.
        /// </summary>
        private void UpdateParameters()
        {
            if (!_showing) return;

            _parameters = new TimeframePropertiesParameters();
            _parameters.PropRepetition = (ShowLabelBehaviourEnum)_prop_repetition_type_combo.SelectedItem;
            _parameters.RepetitionInterval = (int)_prop_date_period_total_unit_combo.SelectedItem;

            // With no active end radio the series is treated as unlimited.
            if (_prop_repeat_choice_radios.ActiveRadioButton != null)
                _parameters.RepetitionEnd = (ShowLabelBehaviourOptionEnum)_prop_repeat_choice_radios.ActiveRadioButton.Tag;
            else
                _parameters.RepetitionEnd = ShowLabelBehaviourOptionEnum.Unlimited;

            if (_parameters.RepetitionEnd == ShowLabelBehaviourOptionEnum.Until)
            {
                if (int.TryParse(_prop_date_period_total_value.Text, out var value))
                {
                    // Non-positive input is raised to 1: for example, "0" or "-3" both store a
                    // count of 1.
                    value = value < 1 ? 1 : value;
                    _parameters.OccurrenceCount = value;
                }
                else
                {
                    // Text that does not parse is replaced with the count held by the freshly
                    // created parameters object.
                    _prop_date_period_total_value.Text = _parameters.OccurrenceCount.ToString();
                }
            }
            else if (_parameters.RepetitionEnd == ShowLabelBehaviourOptionEnum.For)
            {
                // The end is stored as the last second of the day that starts at the picked value
                // converted to UTC; for example, a value at 00:00 becomes 23:59:59 of the same
                // day.
                var local_time = _prop_date_period_total_fixed_value.Value.ToUniversalTime();
                local_time = local_time.AddDays(1);
                _parameters.EndDate = local_time.AddSeconds(-1);
            }

            // Read for every repeat type, so the monthly radio group must always have an active
            // button, which the Active assignments at the end of InitializeComponent provide.
            _parameters.MonthlyMode = (MonthlyRecurrenceMode)_prop_monthly_mode_radios.ActiveRadioButton.Tag;
            _parameters.StartDate = _prop_date_beginning_value.Value;

            // Weekdays are collected only for weekly; other types leave DaysOfWeek as the new
            // object created it, except the monthly weekday case below.
            if (_parameters.PropRepetition == ShowLabelBehaviourEnum.Weekly)
            {
                foreach (var val in _daysOfWeekList)
                {
                    if (val.Value.State == CheckBoxState.On)
                    {
                        _parameters.DaysOfWeek.Add(val.Key);
                    }
                }
            }

            if (_parameters.PropRepetition == ShowLabelBehaviourEnum.Monthly && _parameters.MonthlyMode == MonthlyRecurrenceMode.DayOfWeek)
            {
                var local_time = _prop_date_beginning_value.Value;
                // Week index within the month from the start day: days 1–7 give 1, 8–14 give 2,
                // and so on. For example, day 17 gives 16 / 7 + 1 = 3. Days 29–31 give 5, which is
                // stored as -1.
                var occurrence = (local_time.Day - 1) / 7 + 1;
                if (occurrence == 5)
                {
                    occurrence = -1;
                }

                _parameters.WeekOfMonth = occurrence;
                _parameters.DaysOfWeek.Add(_prop_date_beginning_value.Value.DayOfWeek);
            }

            _prop_date_long_desc_label.Text = _parameters.GetDescription(_prop_date_beginning_value.Value);
        }

        /// <summary>
        /// Runs before _showing is set, so the value changes made here do not overwrite
        /// _parameters.
        /// </summary>
        private void ShowTimeframeProperties()
        {
            _prop_date_beginning_value.Value = _parameters.StartDate;
            _prop_repetition_type_combo.SelectedItem = _parameters.PropRepetition;
            _prop_date_period_total_unit_combo.SelectedItem = _parameters.RepetitionInterval;

            _prop_repetition_unlimited_radio.Active = _parameters.RepetitionEnd == ShowLabelBehaviourOptionEnum.Unlimited;
            _prop_repetition_until_radio.Active = _parameters.RepetitionEnd == ShowLabelBehaviourOptionEnum.Until;
            _prop_repetition_for_radio.Active = _parameters.RepetitionEnd == ShowLabelBehaviourOptionEnum.For;

            // The occurrences entry and the end picker get useful starting values even when they
            // are not the active choice, so switching to them later shows a count of 5 or the
            // start date.
            if (_prop_repetition_until_radio.Active)
                _prop_date_period_total_value.Text = _parameters.OccurrenceCount.ToString();
            else
                _prop_date_period_total_value.Text = DEFAULT_OCCURRENCE_COUNT.ToString();

            if (_prop_repetition_for_radio.Active)
                _prop_date_period_total_fixed_value.Value = _parameters.EndDate.Value.ToLocalTime();
            else
                _prop_date_period_total_fixed_value.Value = _parameters.StartDate;

            _prop_monthly_day_of_week_radio.Active = _parameters.MonthlyMode == MonthlyRecurrenceMode.DayOfWeek;
            _prop_monthly_day_of_month_radio.Active = _parameters.MonthlyMode == MonthlyRecurrenceMode.DayOfMonth;

            // An empty weekday set is filled with the start date's weekday on the passed-in
            // object, so at least one checkbox starts checked.
            if (_parameters.DaysOfWeek.Count == 0)
                _parameters.DaysOfWeek.Add(_parameters.StartDate.DayOfWeek);

            foreach (var val in _daysOfWeekList)
            {
                val.Value.State = _parameters.DaysOfWeek.Contains(val.Key) ? CheckBoxState.On : CheckBoxState.Off;
            }
        }
    }
}
