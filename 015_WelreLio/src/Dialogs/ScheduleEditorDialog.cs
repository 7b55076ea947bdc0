/*
 * Edits a recurring Rules.Schedule in a popup. The constructor builds the widgets, copies the
 * incoming schedule into them, sets the initialized flag and only then lays out the rows for the
 * current frequency. Edits to values go through UpdateSchedule, which builds a new schedule from
 * the widgets and refreshes the summary text. Changes to the frequency combo or the end-type
 * radios go through UpdateLayout, which also rebuilds the table rows and the window height. When
 * the dialog is disposed, the latest schedule is passed to the callback unless Cancel was called
 * first.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Scheduling;
using WelreLio.Scheduling.Recurrence;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// Dialog editing a recurring schedule
    /// </summary>
    public class ScheduleEditorDialog : PopupDialog, CancellableDialog
    {
        #region Fields
        /// <summary>
        /// Base height for the frequency, interval, start, end and summary rows; UpdateLayout adds
        /// RowHeight for the weekday or monthly row and uses CompactHeight when nothing repeats.
        /// </summary>
        private const int WindowWidth = 370;
        private const int WindowHeight = 225;
        private const int CompactHeight = 95;
        private const int RowHeight = 25;
        /// <summary>
        /// Text placed in the occurrences entry when the loaded schedule does not end after a
        /// count.
        /// </summary>
        private const int DefaultOccurrences = 5;
        /// <summary>
        /// Subtracted from the computed height on Mac, so a weekly layout of 225 + 25 = 250 becomes
        /// 230 there.
        /// </summary>
        private const int PlatformHeightOffset = 20;

        /// <summary>
        /// Stays false while LoadSchedule fills the widgets, so the events those assignments raise
        /// do not rebuild the schedule or layout from half-filled widgets.
        /// </summary>
        private bool initialized;
        private Xwt.Table layoutTable;
        private Xwt.Label frequencyLabel;
        private Xwt.Label intervalLabel;
        private Xwt.Label startLabel;
        private Xwt.Label endLabel;
        private Xwt.Label weekDaysLabel;
        private Xwt.Label monthlyLabel;
        private Xwt.Label summaryLabel;
        private ThemedDatePicker startDatePicker;
        private Xwt.Label summaryText;
        private Xwt.ComboBox frequencyCombo;
        private Xwt.ComboBox intervalCombo;
        private Xwt.Label intervalUnitLabel;
        private Xwt.HBox intervalBox;
        private Xwt.RadioButtonGroup endGroup;
        private Xwt.RadioButton neverRadio;
        private Xwt.RadioButton afterRadio;
        private Xwt.RadioButton onDateRadio;
        private Xwt.TextEntry occurrencesEntry;
        private ThemedDatePicker endDatePicker;
        private Xwt.VBox endBox;
        private Xwt.HBox weekDaysBox;
        private Xwt.HBox monthlyBox;
        private Xwt.RadioButtonGroup monthlyGroup;
        private Xwt.RadioButton dayOfMonthRadio;
        private Xwt.RadioButton dayOfWeekRadio;
        /// <summary>
        /// Set by Cancel; Dispose checks it to decide whether the callback runs.
        /// </summary>
        private bool cancelled;
        private Action<Rules.Schedule> onScheduleChanged;
        /// <summary>
        /// Starts as the caller's object, but UpdateSchedule replaces it with a new instance on
        /// every edit, and the callback receives that latest one.
        /// </summary>
        private Rules.Schedule schedule;
        private List<Xwt.Widget> widgets = new List<Xwt.Widget>();
        /// <summary>
        /// Lets OnDayToggled, UpdateSchedule and LoadSchedule go from each DayOfWeek to its
        /// checkbox and back.
        /// </summary>
        private Dictionary<DayOfWeek, Xwt.CheckBox> dayCheckBoxes = new Dictionary<DayOfWeek, Xwt.CheckBox>();
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleEditorDialog"/> class.
        /// </summary>
        /// <param name="parent">Parent window</param>
        /// <param name="schedule">Schedule</param>
        /// <param name="onScheduleChanged">Action to execute after the schedule is updated</param>
        public ScheduleEditorDialog(Widget parent,
            Rules.Schedule schedule,
            Action<Rules.Schedule> onScheduleChanged) : base(parent)
        {
            this.schedule = schedule;
            this.onScheduleChanged = onScheduleChanged;

            // Widgets must exist before LoadSchedule writes into them, and initialized is set only
            // afterwards, so the single UpdateLayout call builds the first layout from the loaded
            // values.
            InitializeLayout();
            LoadSchedule();
            initialized = true;
            UpdateLayout();
        }
        /// <summary>
        /// Initiates the widget layout
        /// </summary>
        private void InitializeLayout()
        {
            Width = WindowWidth;
            Height = WindowHeight;
            Padding = 0;

            layoutTable = new Xwt.Table()
            {
                Margin = 10
            };
            widgets.Add(layoutTable);
            var mainBox = new Xwt.VBox()
            {
                Margin = 10
            };
            mainBox.PackStart(layoutTable);
            Content = mainBox;

            frequencyLabel = new ThemedLabel(Localizer.GetText(Decode("", ""), 0, false) + Decode("A", "r\u001F\u0007âZmAXO°g"));
            frequencyLabel.Font = frequencyLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            // Each item pairs a RepeatFrequency value with its label; UpdateSchedule casts
            // SelectedItem straight back to RepeatFrequency.
            frequencyCombo = new ThemedComboBox()
            {
                Items =
                {
                    {RepeatFrequency.None, Localizer.GetText(Decode("äÞÓ\u00A0\u00A0º´\u0084Æ½\u0093\u009Ep~a\u007FOKJ\u0018s!=7+", ""), 0, false) },
                    {RepeatFrequency.Daily, Localizer.GetText(Decode("ÛÿðÁÇÛ×¥é\u009C°¿\u0096\u0098\u0083\u009Dndk;XBC]A", "\u0001o9åaÞ"), 0, false) },
                    {RepeatFrequency.Weekly, Localizer.GetText(Decode("", ""), 0, false) },
                    {RepeatFrequency.Monthly, Localizer.GetText(Decode("ÁõÎÏÝÑÑ£ã\u0086¾\u0081\u009C\u0082\u0085\u009Bhnq5oF^CV)5", "è\u000Ff7ß"), 0, false) },
                    {RepeatFrequency.Yearly, Localizer.GetText(Decode("", ""), 0, false) }
                }
            };
            // The visible rows depend on the frequency, so this goes to UpdateLayout rather than
            // only UpdateSchedule.
            frequencyCombo.SelectionChanged += OnFrequencyChanged;

            intervalLabel = new ThemedLabel(Localizer.GetText(Decode("ÄþóÀÀÚÔ¤æ\u009D³¾\u0091\u0099\u0080\u009Cokj8OA[WX4\u000280.\u001A", ",\u008AÞúçuqÚ\u009E"), 0, false) + Decode("$", "d\\G\u0016«$¹T²"));
            intervalLabel.Font = intervalLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            intervalCombo = new ThemedComboBox();
            intervalCombo.SelectionChanged += OnValueChanged;
            // Fills the interval choices with 1 through 30 as boxed ints, which UpdateSchedule
            // casts back with (int).
            for (int i = 1; i <= 30; i++)
            {
                intervalCombo.Items.Add(i);
            }

            intervalUnitLabel = new ThemedLabel();
            intervalBox = new Xwt.HBox();
            intervalBox.PackStart(intervalCombo);
            intervalBox.PackStart(intervalUnitLabel);

            weekDaysLabel = new ThemedLabel(Localizer.GetText(Decode("pB_\\,. 0r1\u000F\u0012\r\rôèúøÇ\u0087âÒÎ\u00A0\u00AD§\u0095\u008F", "lø,\u0092fæ\u0007"), 0, false) + Decode("}", ""));
            weekDaysLabel.Font = weekDaysLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            // Every day checkbox shares OnDayToggled and is registered under its DayOfWeek, which
            // UpdateSchedule uses to collect the checked days.
            var sundayCheckBox = new ThemedCheckBox(Localizer.GetText(Decode("¸\u009A\u0097geyy{\u000B~VY4:=33\u0007\u000E\\?éõýáÐÆÞÅÝÍ\u0095¸º¿\u0083\u0090", ""), 0, false));
            sundayCheckBox.Toggled += OnDayToggled;
            dayCheckBoxes.Add(DayOfWeek.Sunday, sundayCheckBox);
            var mondayCheckBox = new ThemedCheckBox(Localizer.GetText(Decode("", "\u0015·+\u0017Þ|B"), 0, false));
            mondayCheckBox.Toggled += OnDayToggled;
            dayCheckBoxes.Add(DayOfWeek.Monday, mondayCheckBox);
            var tuesdayCheckBox = new ThemedCheckBox(Localizer.GetText(Decode("úÜÑ¦¦¸¶ºÈ¿\u0091\u0098vxc}qEH\u001A}+;##\u0012\0\u0018\u0007\u001FóÜúóîÀÊË", ""), 0, false));
            tuesdayCheckBox.Toggled += OnDayToggled;
            dayCheckBoxes.Add(DayOfWeek.Tuesday, tuesdayCheckBox);
            var wednesdayCheckBox = new ThemedCheckBox(Localizer.GetText(Decode("òÄÙÞ®\u00A0¾²ð·\u0089\u0090\u008Fp{uy}@\u0002uS3;;\u001A8\u0010\u001F\u0017\u000B×âêûùÐÎÐÁ", ""), 0, false));
            wednesdayCheckBox.Toggled += OnDayToggled;
            dayCheckBoxes.Add(DayOfWeek.Wednesday, wednesdayCheckBox);
            var thursdayCheckBox = new ThemedCheckBox(Localizer.GetText(Decode("1\u0005\u001E\u001Fíááó³öÎÑÌ²µ«»¿\u0086Ä·\u0091rtzYyW^TJk.8&(\u0006\u0008\t", "`¹\u00AD\u009D\u0089"), 0, false));
            thursdayCheckBox.Toggled += OnDayToggled;
            dayCheckBoxes.Add(DayOfWeek.Thursday, thursdayCheckBox);
            var fridayCheckBox = new ThemedCheckBox(Localizer.GetText(Decode("", ""), 0, false));
            fridayCheckBox.Toggled += OnDayToggled;
            dayCheckBoxes.Add(DayOfWeek.Friday, fridayCheckBox);
            var saturdayCheckBox = new ThemedCheckBox(Localizer.GetText(Decode("ÅñòÃÁÝÕ§ç\u0082²½\u0090\u009E\u0081\u009Flju9XL^@N\r-;\"8\u00168\u0013\rõõêôå", "&~9³U"), 0, false));
            saturdayCheckBox.Toggled += OnDayToggled;
            dayCheckBoxes.Add(DayOfWeek.Saturday, saturdayCheckBox);

            weekDaysBox = new Xwt.HBox();
            weekDaysBox.PackStart(sundayCheckBox);
            weekDaysBox.PackStart(mondayCheckBox);
            weekDaysBox.PackStart(tuesdayCheckBox);
            weekDaysBox.PackStart(wednesdayCheckBox);
            weekDaysBox.PackStart(thursdayCheckBox);
            weekDaysBox.PackStart(fridayCheckBox);
            weekDaysBox.PackStart(saturdayCheckBox);

            monthlyLabel = new ThemedLabel(Localizer.GetText(Decode("cW()?3\u000F\rA$\u0018çþàëÅÉÍÐ\u0092\u0091¯¡½¾\u0092¯\u008D", "<q/ZÓ»F"), 0, false) + Decode("¾", "ê¤[\u0099C§t\u009E"));
            monthlyLabel.Font = monthlyLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            monthlyGroup = new Xwt.RadioButtonGroup();
            monthlyGroup.ActiveRadioButtonChanged += OnValueChanged;
            // The Tag holds the MonthlyRepeat value that UpdateSchedule reads from the group's
            // active button.
            dayOfMonthRadio = new ThemedRadioButton()
            {
                Label = Localizer.GetText(Decode("Z|qFFXVZh\u001F18\u0017\u001B\u0002\u0012\u0010æé½ÞÀÑàÐð«¥¦±", ""), 0, false),
                Group = monthlyGroup,
                Tag = MonthlyRepeat.ByDayOfMonth,
            };
            dayOfWeekRadio = new ThemedRadioButton()
            {
                Label = Localizer.GetText(Decode("\u0082´\u0089\u008E\u009E\u0090om!DxG^@K%)-0r'\u000B\u00087\u0019Ñèñð", "\r?k\u001Fþ#"), 0, false),
                Group = monthlyGroup,
                Tag = MonthlyRepeat.ByDayOfWeek,
            };
            monthlyBox = new Xwt.HBox();
            monthlyBox.PackStart(dayOfMonthRadio);
            monthlyBox.PackStart(dayOfWeekRadio);

            startLabel = new ThemedLabel(Localizer.GetText(Decode("", "ºÂä\\\u0080ÝÝY"), 0, false) + Decode("µ", ""));
            startLabel.Font = startLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            // The start date also feeds the summary text and the week-of-month calculation for
            // monthly by-weekday schedules.
            startDatePicker = new ThemedDatePicker()
            {
                MaximumDayRange = 36500
            };
            startDatePicker.WidthRequest = 100;
            startDatePicker.DateChanged += OnValueChanged;

            endLabel = new ThemedLabel(Localizer.GetText(Decode("j,!66\u0008\u0006\nX/áèçëÒÂÀÖÙí\u008F¿¼¬", "§7À\u009E \""), 0, false) + Decode("\u00AD", ""));
            endLabel.Font = endLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            endGroup = new Xwt.RadioButtonGroup();
            // The end-type choice decides whether the occurrences entry and end date picker are
            // enabled, so it is routed to UpdateLayout, which also sets their Sensitive flags.
            endGroup.ActiveRadioButtonChanged += OnFrequencyChanged;
            neverRadio = new ThemedRadioButton()
            {
                Label = Localizer.GetText(Decode("Qe~\u007FMAAS\u0013\u0016.1,\u0012\u0015\u000B\u001B\u001Fæ¤ßýéÃß", "G|\r4AX\u007Fe"), 0, false),
                Group = endGroup,
                Tag = RepeatEnd.Never,
            };
            afterRadio = new ThemedRadioButton()
            {
                Label = Localizer.GetText(Decode("¾\u0098\u0095ekg{y\rxT[J4?15\u0001\u000C^6\u0018ñéá", "\u0018_\u001BXj9gi\u0097Ð-"), 0, false),
                Group = endGroup,
                Tag = RepeatEnd.AfterOccurrences,
            };
            onDateRadio = new ThemedRadioButton()
            {
                Label = Localizer.GetText(Decode("6\0\u001D\u0012\u0012ìâö´óÍÌÃÏ¶®¼º\u0085É¡\u009B¾q\u007FfvN", "âbê2\u001E-Á×K"), 0, false),
                Group = endGroup,
                Tag = RepeatEnd.OnDate,
            };

            // Free text; UpdateSchedule parses it and clamps values below 1.
            occurrencesEntry = new ThemedTextEntry();
            occurrencesEntry.WidthRequest = 30;
            occurrencesEntry.Changed += OnValueChanged;

            endDatePicker = new ThemedDatePicker()
            {
                MaximumDayRange = 36500
            };
            endDatePicker.DateChanged += OnValueChanged;

            endBox = new Xwt.VBox();
            var afterBox = new Xwt.HBox();
            var onDateBox = new Xwt.HBox();
            afterBox.PackStart(afterRadio);
            afterBox.PackStart(occurrencesEntry);
            afterBox.PackStart(new ThemedLabel(Localizer.GetText(Decode("", "SIçÐ>"), 0, false)));
            onDateBox.PackStart(onDateRadio);
            onDateBox.PackStart(endDatePicker);
            endBox.PackStart(neverRadio);
            endBox.PackStart(afterBox);
            endBox.PackStart(onDateBox);

            summaryLabel = new ThemedLabel(Localizer.GetText(Decode("'\u0013ìíãÿóÁ\u0085àÜ£²¼§¹\u008D\u0089\u0094ÖSrcx}QS", "\\\u000E\u000Bý¢u«"), 0, false) + Decode("²", "£6¨\u0006d"));
            summaryLabel.Font = summaryLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            summaryText = new ThemedLabel()
            {
                Wrap = WrapMode.Word
            };
            summaryText.Font = summaryText.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            // The focus chain is set only once the dialog is shown.
            Shown += OnShown;
            // Within each group the last assignment stays active, so both groups start with an
            // active button; UpdateSchedule reads monthlyGroup.ActiveRadioButton.Tag without a
            // null check. LoadSchedule then sets the buttons from the schedule.
            neverRadio.Active = true;
            afterRadio.Active = true;
            dayOfMonthRadio.Active = true;
            dayOfWeekRadio.Active = true;
        }

        private void OnShown(object sender, EventArgs e)
        {
            // Keyboard order follows the visual order: frequency, interval, days, monthly mode,
            // start date, then the end options.
            Keyboard.FocusChain.Set(new Xwt.Widget[]
            {
                frequencyCombo,
                intervalCombo,
                dayCheckBoxes[DayOfWeek.Sunday],
                dayCheckBoxes[DayOfWeek.Monday],
                dayCheckBoxes[DayOfWeek.Tuesday],
                dayCheckBoxes[DayOfWeek.Wednesday],
                dayCheckBoxes[DayOfWeek.Thursday],
                dayCheckBoxes[DayOfWeek.Friday],
                dayCheckBoxes[DayOfWeek.Saturday],
                dayOfMonthRadio,
                dayOfWeekRadio,
                startDatePicker,
                neverRadio,
                afterRadio,
                occurrencesEntry,
                onDateRadio,
                endDatePicker
            });
        }

        private void OnDayToggled(object sender, EventArgs e)
        {
            // Counts the checked days after the toggle. If the user just cleared the last one, the
            // sender is switched back on, so at least one weekday stays selected.
            bool anyChecked = false;
            foreach (var dayCheckBox in dayCheckBoxes)
            {
                anyChecked = anyChecked || dayCheckBox.Value.State == CheckBoxState.On;
            }
            if (!anyChecked)
            {
                (sender as CheckBox).State = CheckBoxState.On;
            }
            UpdateSchedule();
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateSchedule();
        }

        private void OnFrequencyChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Rebuilds the layout for the selected type of schedule
        /// </summary>
        private void UpdateLayout()
        {
            // Skips work while the constructor is still loading widgets.
            if (!initialized)
            {
                return;
            }
            // Refreshes the schedule first, so the Frequency and EndType checks below match the
            // widgets.
            UpdateSchedule();

            // The table is emptied and refilled. Row indices are counted up as rows are added, so
            // hidden sections leave no gaps.
            layoutTable.Clear();
            int height = WindowHeight;
            int row = 0;
            layoutTable.Add(frequencyLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
            layoutTable.Add(frequencyCombo, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

            // With no repetition only the frequency and summary rows remain, and the height drops
            // to CompactHeight.
            if (schedule.Frequency == RepeatFrequency.None)
            {
                height = CompactHeight;
            }
            else
            {
                row++;
                layoutTable.Add(intervalLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                layoutTable.Add(intervalBox, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
                // The unit label after the interval combo changes with the frequency. Only Weekly
                // and Monthly add a row and RowHeight, e.g. Monthly gives 225 + 25 = 250.
                if (schedule.Frequency == RepeatFrequency.Daily)
                {
                    intervalUnitLabel.Text = Localizer.GetText(Decode("¡\u0095in~pNB\0gY ?#*:\u0008\u000E\u0011UÆèéä", ""), 0, false);
                }
                else if (schedule.Frequency == RepeatFrequency.Weekly)
                {
                    intervalUnitLabel.Text = Localizer.GetText(Decode("8\u001A\u0017ääæøø\u008Aù×Úµµ¼°²\u0080\u008Fß¯ebef", "@[®\"\u000BÜ\u0014%·\u0096e"), 0, false);
                    row++;
                    layoutTable.Add(weekDaysLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                    layoutTable.Add(weekDaysBox, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
                    height += RowHeight;
                }
                else if (schedule.Frequency == RepeatFrequency.Monthly)
                {
                    intervalUnitLabel.Text = Localizer.GetText(Decode("ë¯\u00A0±·\u008B\u0087\u0095Ù¬cnaiPL^T[k\u0001<4\u0015\0\u001C", "|9Ð9B\u001CÏü£¶LOr1\u008B"), 0, false);
                    row++;
                    layoutTable.Add(monthlyLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                    layoutTable.Add(monthlyBox, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
                    height += RowHeight;
                }
                else if (schedule.Frequency == RepeatFrequency.Yearly)
                {
                    intervalUnitLabel.Text = Localizer.GetText(Decode("LvKHXR,,~\u0005;\u0006\u0019\u0001\u0008äæìó³ýÎÓË³", "Oô\u0091BË"), 0, false);
                }
                row++;
                layoutTable.Add(startLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                layoutTable.Add(startDatePicker, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
                row++;
                // The end label is aligned to the top because endBox stacks three radio rows.
                layoutTable.Add(endLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Start);
                layoutTable.Add(endBox, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            }
            row++;
            layoutTable.Add(summaryLabel, 0, row, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
            layoutTable.Add(summaryText, 1, row, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            // The occurrences entry and end date picker are enabled only for their own end type.
            occurrencesEntry.Sensitive = schedule.EndType == RepeatEnd.AfterOccurrences;
            endDatePicker.Sensitive = schedule.EndType == RepeatEnd.OnDate;

            Height = PlatformInfo.IsMac ? height - PlatformHeightOffset : height;
            // Only an already visible dialog is repositioned for its new height.
            if (Visible)
            {
                PlaceOnScreen(Screen);
            }
        }

        /// <summary>
        /// Decodes an encoded string
        /// </summary>
        /// <param name="text">Encoded text</param>
        /// <param name="key">Key</param>
        /// <returns>Decoded string</returns>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters. Each character is XORed with
            // (seed + i * 7) % 255; for a seed of 300 that is 45 for the first character and 52
            // for the second. Because XOR undoes itself, applying the same key twice gives back
            // the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Evaluate the datas on the interface before execute the callback
        /// </summary>
        private void UpdateSchedule()
        {
            if (!initialized)
            {
                return;
            }
            // Builds a new Schedule on each call instead of mutating the current one, so fields
            // not set below keep the new object's defaults.
            schedule = new Rules.Schedule()
            {
                Frequency = (RepeatFrequency)frequencyCombo.SelectedItem,
                Interval = (int)intervalCombo.SelectedItem
            };

            // Each end radio's Tag carries its RepeatEnd; with no active button the end type falls
            // back to Never.
            if (endGroup.ActiveRadioButton != null)
            { //Convert the Radio button selected to our enum
                schedule.EndType = (RepeatEnd)endGroup.ActiveRadioButton.Tag;
            }
            else
            {
                schedule.EndType = RepeatEnd.Never;
            }

            int occurrences;
            if (schedule.EndType == RepeatEnd.AfterOccurrences)
            {
                // "0" or "-3" become 1. Text that does not parse is overwritten with the
                // Occurrences value of the newly created schedule.
                if (Int32.TryParse(occurrencesEntry.Text, out occurrences))
                {
                    occurrences = occurrences < 1 ? 1 : occurrences;
                    schedule.Occurrences = occurrences;
                }
                else
                {
                    occurrencesEntry.Text = schedule.Occurrences.ToString();
                }
            }
            else if (schedule.EndType == RepeatEnd.OnDate)
            {
                // The picked local date is converted to UTC, moved forward one day and then back
                // one second, so the end falls one second before the following day and that whole
                // day is included.
                DateTime endDate = endDatePicker.Date;
                endDate = endDate.ToUniversalTime();
                endDate = endDate.AddDays(1);
                schedule.EndDate = endDate.AddSeconds(-1);
            }

            // The monthly mode is recorded whatever the frequency, so it survives switching away
            // from Monthly and back.
            schedule.MonthlyMode = (MonthlyRepeat)monthlyGroup.ActiveRadioButton.Tag;
            schedule.StartDate = startDatePicker.Date;

            // Only weekly schedules record the checked days; OnDayToggled keeps at least one of
            // them checked.
            if (schedule.Frequency == RepeatFrequency.Weekly)
            {
                foreach (var dayCheckBox in dayCheckBoxes)
                {
                    if (dayCheckBox.Value.State == CheckBoxState.On)
                    {
                        schedule.DaysOfWeek.Add(dayCheckBox.Key);
                    }
                }
            }

            // The week of the month comes from the start day: day 15 gives (15 - 1) / 7 + 1 = 3,
            // and day 28 gives 4. Days 29 to 31 give 5, which is stored as -1. The start date's
            // weekday is added as the day to repeat on.
            if (schedule.Frequency == RepeatFrequency.Monthly && schedule.MonthlyMode == MonthlyRepeat.ByDayOfWeek)
            {
                int day = startDatePicker.Date.Day;
                var weekOfMonth = (day - 1) / 7 + 1;
                if (weekOfMonth == 5)
                {
                    weekOfMonth = -1;
                }
                schedule.WeekOfMonth = weekOfMonth;
                schedule.DaysOfWeek.Add(startDatePicker.Date.DayOfWeek);
            }
            // Whenever the schedule is rebuilt, the summary text is rebuilt from it and the start
            // date.
            summaryText.Text = schedule.Describe(startDatePicker.Date);
        }

        /// <summary>
        /// Reset the graphic interface with the data in the local schedule
        /// </summary>
        private void LoadSchedule()
        {
            // Copies the schedule into the widgets while initialized is still false, so the events
            // this raises do nothing.
            startDatePicker.Date = schedule.StartDate;
            frequencyCombo.SelectedItem = schedule.Frequency;
            intervalCombo.SelectedItem = schedule.Interval;
            neverRadio.Active = schedule.EndType == RepeatEnd.Never;
            afterRadio.Active = schedule.EndType == RepeatEnd.AfterOccurrences;
            onDateRadio.Active = schedule.EndType == RepeatEnd.OnDate;
            if (afterRadio.Active)
            {
                // A count is shown only when the schedule ends after occurrences; otherwise the
                // entry holds DefaultOccurrences ready for when the user picks that option.
                occurrencesEntry.Text = schedule.Occurrences.ToString();
            }
            else
            {
                occurrencesEntry.Text = DefaultOccurrences.ToString();
            }
            if (onDateRadio.Active)
            {
                // EndDate.Value is read only when the schedule ends on a date. It is turned back
                // to local time because UpdateSchedule stores it as UTC; otherwise the picker
                // starts at the start date.
                endDatePicker.Date = schedule.EndDate.Value.ToLocalTime();
            }
            else
            {
                endDatePicker.Date = schedule.StartDate;
            }

            dayOfWeekRadio.Active = schedule.MonthlyMode == MonthlyRepeat.ByDayOfWeek;
            dayOfMonthRadio.Active = schedule.MonthlyMode == MonthlyRepeat.ByDayOfMonth;

            // Adds the start date's weekday to the passed-in schedule when it has no days, so at
            // least one checkbox starts checked, as OnDayToggled requires.
            if (schedule.DaysOfWeek.Count == 0)
            {
                schedule.DaysOfWeek.Add(schedule.StartDate.DayOfWeek);
            }
            foreach (var dayCheckBox in dayCheckBoxes)
            {
                dayCheckBox.Value.State = schedule.DaysOfWeek.Contains(dayCheckBox.Key) ? CheckBoxState.On : CheckBoxState.Off;
            }
        }

        /// <summary>
        /// Marks the edit as cancelled so the schedule is not passed back when the dialog closes
        /// </summary>
        public void Cancel()
        {
            // Only sets the flag; the effect happens in Dispose.
            cancelled = true;
        }

        /// <summary>
        /// Areas of the screen forbidden for the windows to be in
        /// The calendar dropdown may overflow, block this overflow if it is too close to a screen limit
        /// </summary>
        public override IEnumerable<Xwt.Rectangle> ForbiddenAreas
        {
            // Yields the bounds of each date picker's dropdown that has bounds, so the dialog is
            // kept from being placed where it would clip an open calendar.
            get
            {
                if (startDatePicker.DropDownBounds != null)
                {
                    yield return startDatePicker.DropDownBounds.Value;
                }
                if (endDatePicker.DropDownBounds != null)
                {
                    yield return endDatePicker.DropDownBounds.Value;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Hands the latest schedule to the callback before base disposal unless Cancel was
            // called.
            if (!cancelled)
            {
                onScheduleChanged(schedule);
            }
            base.Dispose(disposing);
        }

        /// <inheritdoc />
        public override bool CanClose
        {
            get
            {
                // Closing is refused while either combo's dropdown is open.
                return !frequencyCombo.IsDropDownOpen && !intervalCombo.IsDropDownOpen;
            }
        }
    }
}
