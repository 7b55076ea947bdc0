/*
 * Builds and runs a popup editor for a RecurrenceRule. The controls for frequency, interval,
 * weekdays, monthly mode, start date and end condition are created once, filled from the initial
 * rule, and then read back into a fresh rule on every change. Value events go to UpdateRule, which
 * rebuilds the rule and its summary text; events that change which rows apply go to UpdateLayout,
 * which refills the table, resizes the popup and also rebuilds the rule. The initialized flag
 * makes both do nothing until the constructor has built and loaded the controls, and on disposal
 * the last rule goes to the closed callback unless Cancel was called first.
 */
using System;
using System.Collections.Generic;

using Xwt;
using Xwt.Drawing;

using WelreLio.Controls;
using WelreLio.Core;
using WelreLio.Core.Recurrence;
using WelreLio.Core.Recurrence.Rules;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// Satisfies CancellableDialog through Cancel, whose only effect is to stop Dispose from
    /// invoking the closed callback.
    /// </summary>
    public class RecurrenceDialog : PopupWindow, CancellableDialog
    {
        private const int DialogWidth = 370;
        private const int BaseHeight = 225;
        /// <summary>
        /// Replaces BaseHeight rather than being added to it, because with no recurrence only the
        /// repeat row and the summary row are shown.
        /// </summary>
        private const int NoRecurrenceHeight = 95;
        /// <summary>
        /// Added once when the weekly weekday row or the monthly mode row is shown.
        /// </summary>
        private const int ExtraRowHeight = 25;
        private const int DefaultOccurrences = 5;
        /// <summary>
        /// Subtracted from the computed height when Platform.IsMac is true.
        /// </summary>
        private const int PlatformHeightReduction = 20;

        /// <summary>
        /// Stays false during BuildLayout and LoadRule, so the events fired while controls are
        /// being set up and filled reach UpdateLayout and UpdateRule and return at once.
        /// </summary>
        private bool initialized;

        private Table layoutTable;

        private Label repeatLabel;
        private Label everyLabel;
        private Label startsLabel;
        private Label endsLabel;
        private Label repeatOnLabel;
        private Label repeatByLabel;
        private Label summaryCaptionLabel;
        private DatePickerButton startDatePicker;
        private Label summaryLabel;

        private ComboBox frequencyComboBox;
        private ComboBox intervalComboBox;
        private Label intervalUnitLabel;
        private HBox intervalBox;

        private RadioButtonGroup endGroup;
        private RadioButton neverRadioButton;
        private RadioButton afterRadioButton;
        private RadioButton onDateRadioButton;
        private TextEntry occurrencesEntry;
        private DatePickerButton endDatePicker;

        private VBox endsBox;
        private HBox weekdaysBox;
        private HBox monthlyModeBox;

        private RadioButtonGroup monthlyModeGroup;
        private RadioButton dayOfMonthRadioButton;
        private RadioButton dayOfWeekRadioButton;

        private List<Widget> widgets = new List<Widget>();
        /// <summary>
        /// Keyed by DayOfWeek; LoadRule sets each box from rule.DaysOfWeek, OnWeekdayToggled scans
        /// all boxes, and UpdateRule copies the checked keys into the rule.
        /// </summary>
        private Dictionary<DayOfWeek, CheckBox> weekdayCheckBoxes = new Dictionary<DayOfWeek, CheckBox>();
        /// <summary>
        /// Set only by Cancel and read only by Dispose.
        /// </summary>
        private bool cancelled;

        private Action<RecurrenceRule> onClosed;

        /// <summary>
        /// Starts as the caller's rule, is replaced by a new instance on each UpdateRule once
        /// initialized, and is what Dispose hands to the callback.
        /// </summary>
        private RecurrenceRule rule;

        /// <summary>
        /// Builds the controls, loads the initial rule into them, and only then sets initialized
        /// and calls UpdateLayout. That call adds the rows and rebuilds rule from the loaded
        /// controls, so the callback never receives the initial instance itself unless UpdateRule
        /// never runs.
        /// </summary>
        public RecurrenceDialog(Widget owner, RecurrenceRule initialRule, Action<RecurrenceRule> closedCallback)
            : base(owner)
        {
            rule = initialRule;
            onClosed = closedCallback;

            BuildLayout();
            LoadRule();

            initialized = true;

            UpdateLayout();
        }

        private void BuildLayout()
        {
            Width = DialogWidth;
            Height = BaseHeight;
            Padding = 0;

            layoutTable = new Table()
            {
                Margin = 10
            };
            widgets.Add(layoutTable);

            var container = new VBox()
            {
                Margin = 10
            };
            container.PackStart(layoutTable);

            Content = container;

            // Each caption is localized text looked up by a decoded key, with a separately decoded
            // suffix appended, and is then shown in bold.
            repeatLabel = new ThemedLabel(Localization.GetText(DecodeString("¢\u0094hi\u007FsOM\u0001dX'> +\u0005\t\r\u0010RÑïáýþÒÞ", "c\u0014Ç·é6\u000Cë\u009D"), 0, false) + DecodeString("X", ""));
            repeatLabel.Font = repeatLabel.Font.WithWeight(FontWeight.Bold);

            frequencyComboBox = new ThemedComboBox();
            // Each item is stored under its RecurrenceFrequency value, so LoadRule can select by
            // the rule's frequency and UpdateRule can cast SelectedItem straight back to the enum.
            frequencyComboBox.Items.Add(RecurrenceFrequency.None, Localization.GetText(DecodeString("lV+(82\u000C\u000C^%\u001BæùáèÄÆÌÓ\u0093\u008A®¤¼\u0092", "\u00A0\u0080@ÖÝu÷"), 0, false));
            frequencyComboBox.Items.Add(RecurrenceFrequency.Daily, Localization.GetText(DecodeString("c}é°¿·¿½\u007f[`itvWEWQ[u", "2T½-\u0002"), 0, false));
            frequencyComboBox.Items.Add(RecurrenceFrequency.Weekly, Localization.GetText(DecodeString("ÀòÏÌÜÞÐ\u00A0â\u0081¿\u0082\u009D\u009D\u0084\u0098kov4vMJ]Q=", "©è\"ß\u008F\u0014N]"), 0, false));
            frequencyComboBox.Items.Add(RecurrenceFrequency.Monthly, Localization.GetText(DecodeString("ÜæûøÈÂÜÜî\u0095«¶©\u0091\u0098\u0094\u0096cb XsM^YTF", "Ýòüº5\u009A"), 0, false));
            frequencyComboBox.Items.Add(RecurrenceFrequency.Yearly, Localization.GetText(DecodeString("f", ""), 0, false));
            // A frequency change alters which rows exist, so it goes to OnLayoutChanged, which
            // also rebuilds the rule.
            frequencyComboBox.SelectionChanged += OnLayoutChanged;

            everyLabel = new ThemedLabel(Localization.GetText(DecodeString("", "3JÓwÈ\u0007È¹¬²"), 0, false) + DecodeString("\u0096", ""));
            everyLabel.Font = everyLabel.Font.WithWeight(FontWeight.Bold);

            intervalComboBox = new ThemedComboBox();
            intervalComboBox.SelectionChanged += OnValueChanged;
            // Items are boxed ints from 1 to 30; UpdateRule unboxes SelectedItem as int and
            // LoadRule selects the rule's Interval by value.
            for (int interval = 1; interval <= 30; interval++)
            {
                intervalComboBox.Items.Add(interval);
            }

            intervalUnitLabel = new ThemedLabel();
            intervalBox = new HBox();
            intervalBox.PackStart(intervalComboBox);
            intervalBox.PackStart(intervalUnitLabel);

            repeatOnLabel = new ThemedLabel(Localization.GetText(DecodeString("\"?8}qr[gQghW^IO]Q", ".ÞÒ÷¨ue\u0089\u0086QOÕbiSÛ%"), 0, false) + DecodeString("É", "\u000E\u0004¿\":"));
            repeatOnLabel.Font = repeatOnLabel.Font.WithWeight(FontWeight.Bold);
            var sundayCheckBox = new ThemedCheckBox(Localization.GetText(DecodeString(";\u001F\u0010áçû÷Å\u0089üÐß¶¸£½±\u0085\u0088Ú½jxblSCY@^0\u001A%9:\u0004\u0015", "<ª[-!\tÄ\u0010~\u001CGª"), 0, false));
            // All seven weekday boxes share OnWeekdayToggled, which keeps at least one of them
            // checked.
            sundayCheckBox.Toggled += OnWeekdayToggled;
            weekdayCheckBoxes.Add(DayOfWeek.Sunday, sundayCheckBox);
            var mondayCheckBox = new ThemedCheckBox(Localization.GetText(DecodeString("<\u0006\u001B\u0018èâüü\u008EõËÖÉ±¸´¶¼\u0083Ã²\u0092qyeTzRYQI\u000F&>3?\u001C", "\u0004\u0093Ã\rÛl?"), 0, false));
            mondayCheckBox.Toggled += OnWeekdayToggled;
            weekdayCheckBoxes.Add(DayOfWeek.Monday, mondayCheckBox);
            var tuesdayCheckBox = new ThemedCheckBox(Localization.GetText(DecodeString("4\u000E\u0003\u0010\u0010êäô¶ÍÃÎÁÉ°¬¾´»Ëª\u009A\u0088q}\\rjQIAn4-<2<\u001D", ""), 0, false));
            tuesdayCheckBox.Toggled += OnWeekdayToggled;
            weekdayCheckBoxes.Add(DayOfWeek.Tuesday, tuesdayCheckBox);
            var wednesdayCheckBox = new ThemedCheckBox(Localization.GetText(DecodeString("ìÖ«¨¸²\u008C\u008CÞ¥\u009BexfiGGSR\u0010\u0003%!)\u0015$\n\u0002\táùÅüÄÉËÆØ¢³", "ið¨µ\u0092´Þßèò"), 0, false));
            wednesdayCheckBox.Toggled += OnWeekdayToggled;
            weekdayCheckBoxes.Add(DayOfWeek.Wednesday, wednesdayCheckBox);
            var thursdayCheckBox = new ThemedCheckBox(Localization.GetText(DecodeString("=\u0019\u001A\u001Béåýÿ\u008FúÊÕÈ¶¹··\u0083\u0082À³\u0095vxfUESZPN\u0017\"$*,\u0002\u000C\r", ""), 0, false));
            thursdayCheckBox.Toggled += OnWeekdayToggled;
            weekdayCheckBoxes.Add(DayOfWeek.Thursday, thursdayCheckBox);
            var fridayCheckBox = new ThemedCheckBox(Localization.GetText(DecodeString("NHEJZT*.|\u000B\u0005\u0004\u001B\u0007\u000Eæäòý±àÄÆÈ¶\u0085µ£ª\u0080\u009Eµ\u0088kmqn", ""), 0, false));
            fridayCheckBox.Toggled += OnWeekdayToggled;
            weekdayCheckBoxes.Add(DayOfWeek.Friday, fridayCheckBox);
            var saturdayCheckBox = new ThemedCheckBox(Localization.GetText(DecodeString("ZZZ^^\\\\^ôóöø÷ôóóöîíÿóÿ42242244 2393244", "wfý\u0014`\u001A"), 0, false));
            saturdayCheckBox.Toggled += OnWeekdayToggled;
            weekdayCheckBoxes.Add(DayOfWeek.Saturday, saturdayCheckBox);

            // The boxes are packed from Sunday to Saturday, the same order OnShown uses for
            // tabbing.
            weekdaysBox = new HBox();
            weekdaysBox.PackStart(sundayCheckBox);
            weekdaysBox.PackStart(mondayCheckBox);
            weekdaysBox.PackStart(tuesdayCheckBox);
            weekdaysBox.PackStart(wednesdayCheckBox);
            weekdaysBox.PackStart(thursdayCheckBox);
            weekdaysBox.PackStart(fridayCheckBox);
            weekdaysBox.PackStart(saturdayCheckBox);

            repeatByLabel = new ThemedLabel(Localization.GetText(DecodeString("Y\\^W]_PPRUC0(-/)5(,\u00068H*@JOX^_BXN\u00042544\u0080\u0083", "ûÕúû¡@[üå-\u000E"), 0, false) + DecodeString("â", "\u001B\u009Al¶8![ÏÑfýkv\u0013"));
            repeatByLabel.Font = repeatByLabel.Font.WithWeight(FontWeight.Bold);
            monthlyModeGroup = new RadioButtonGroup();
            // A mode change only alters values, not rows, so it goes to OnValueChanged.
            monthlyModeGroup.ActiveRadioButtonChanged += OnValueChanged;
            // The Tag holds the MonthlyRecurrenceMode that UpdateRule reads back from whichever
            // button in the group is active.
            dayOfMonthRadioButton = new ThemedRadioButton()
            {
                Label = Localization.GetText(DecodeString("\"\u0010\u0013\u007f]^_YeW_\u007f^c_^ghcZR0Tcmqu56598.2>/=:1(((*+", ""), 0, false),
                Group = monthlyModeGroup,
                Tag = MonthlyRecurrenceMode.ByDate,
            };
            dayOfWeekRadioButton = new ThemedRadioButton()
            {
                Label = Localization.GetText(DecodeString("\u007f}~zhikjtp9?6<4:0+33\u007f||še×ûýùÉÄÍÑúî28,6>7861u", ""), 0, false),
                Group = monthlyModeGroup,
                Tag = MonthlyRecurrenceMode.ByWeekday,
            };
            monthlyModeBox = new HBox();
            monthlyModeBox.PackStart(dayOfMonthRadioButton);
            monthlyModeBox.PackStart(dayOfWeekRadioButton);

            startsLabel = new ThemedLabel(Localization.GetText(DecodeString("z\\Q&&86:H?\u0011\u0018÷ûâòðÆÉ\u009Déµ©½¢®«\u0085", "ÊÖ|\u0010¥D3 oÀ"), 0, false) + DecodeString("\u0016", "\u0097o/õ"));
            startsLabel.Font = startsLabel.Font.WithWeight(FontWeight.Bold);
            startDatePicker = new DatePickerButton { MaxDays = 36500 };
            startDatePicker.WidthRequest = 100;
            startDatePicker.DateChanged += OnValueChanged;
            endsLabel = new ThemedLabel(Localization.GetText(DecodeString("ôüïîòñ\u0085ð÷÷¯½¼®6.:*15 9;4/2<161?\"-", "»E\u0086áWVÖa¤m"), 0, false) + DecodeString("U", "rC\u0018¡Yq\u0006c"));
            endsLabel.Font = endsLabel.Font.WithWeight(FontWeight.Bold);
            endGroup = new RadioButtonGroup();
            // An end-type change goes to OnLayoutChanged because UpdateLayout enables the
            // occurrences entry and the end date picker according to the chosen end type.
            endGroup.ActiveRadioButtonChanged += OnLayoutChanged;
            neverRadioButton = new ThemedRadioButton()
            {
                Label = Localization.GetText(DecodeString("\t\r\u0006\u0017\u0015ééë»ÎÆÉÄÊÍ££·¾Ì§\u0095\u0081\u009Bt", "=*.Ç\u0096"), 0, false),
                Group = endGroup,
                Tag = RecurrenceEnd.Never,
            };
            afterRadioButton = new ThemedRadioButton()
            {
                Label = Localization.GetText(DecodeString("ÔîãððÊÄÔ\u0096í£®¡©\u0090\u008C\u009E\u0094\u009B(LroG[", "VFÞ\u0005u¸\u009B"), 0, false),
                Group = endGroup,
                Tag = RecurrenceEnd.AfterOccurrences,
            };
            onDateRadioButton = new ThemedRadioButton()
            {
                Label = Localization.GetText(DecodeString("MIJKYU-/\u007F\n:\u0005\u0018\u0006\tççóò°êÂñÏµ¼\u00A0¸", "ùçfÐ(@cª\u0014"), 0, false),
                Group = endGroup,
                Tag = RecurrenceEnd.OnDate,
            };
            // Free text; UpdateRule parses it only when the end type is AfterOccurrences.
            occurrencesEntry = new ThemedTextEntry()
            {
                WidthRequest = 30
            };
            occurrencesEntry.Changed += OnValueChanged;
            endDatePicker = new DatePickerButton { MaxDays = 36500 };
            endDatePicker.DateChanged += OnValueChanged;

            endsBox = new VBox();
            var afterBox = new HBox();
            var onDateBox = new HBox();
            afterBox.PackStart(afterRadioButton);
            afterBox.PackStart(occurrencesEntry);
            afterBox.PackStart(new ThemedLabel(Localization.GetText(DecodeString("ýÙÚÛ©¥½¿Ïº\u008A\u0095\u0088w~vtBM\u0001y^'> +\u0005\t\r\u0010\u000F", "'rà/@u"), 0, false)));
            onDateBox.PackStart(onDateRadioButton);
            onDateBox.PackStart(endDatePicker);
            endsBox.PackStart(neverRadioButton);
            endsBox.PackStart(afterBox);
            endsBox.PackStart(onDateBox);

            summaryCaptionLabel = new ThemedLabel(Localization.GetText(DecodeString("*ìáööÈÆÊ\u0098ï¡¨§«\u0092\u0082\u0080\u0096\u0099*XgtMF\\L", ""), 0, false) + DecodeString("\u001E", "ñï\u0016,Æì\u008Ac"));
            summaryCaptionLabel.Font = summaryCaptionLabel.Font.WithWeight(FontWeight.Bold);

            summaryLabel = new ThemedLabel()
            {
                Wrap = WrapMode.Word
            };
            summaryLabel.Font = summaryLabel.Font.WithWeight(FontWeight.Bold);
            // The tab order is set when the popup is shown, and it covers every control, whether
            // or not its row is currently in the table.
            Shown += OnShown;
            // Making each button active in turn leaves both groups with an active button before
            // LoadRule picks the real ones; the change events this fires return early because
            // initialized is still false.
            neverRadioButton.Active = true;
            afterRadioButton.Active = true;
            dayOfMonthRadioButton.Active = true;
            dayOfWeekRadioButton.Active = true;
        }

        private void OnShown(object sender, EventArgs e)
        {
            TabOrder.Instance.SetTabOrder(new Widget[]
            {
                frequencyComboBox,
                intervalComboBox,
                weekdayCheckBoxes[DayOfWeek.Sunday],
                weekdayCheckBoxes[DayOfWeek.Monday],
                weekdayCheckBoxes[DayOfWeek.Tuesday],
                weekdayCheckBoxes[DayOfWeek.Wednesday],
                weekdayCheckBoxes[DayOfWeek.Thursday],
                weekdayCheckBoxes[DayOfWeek.Friday],
                weekdayCheckBoxes[DayOfWeek.Saturday],
                dayOfMonthRadioButton, dayOfWeekRadioButton,
                startDatePicker,
                neverRadioButton,
                afterRadioButton,
                occurrencesEntry,
                onDateRadioButton,
                endDatePicker
            });
        }

        private void OnWeekdayToggled(object sender, EventArgs e)
        {
            // Scans every box after the toggle; if none is left on, the box just toggled is turned
            // back on, so the rule always has at least one weekday.
            var any = false;
            foreach (var kv in weekdayCheckBoxes)
            {
                any = any || kv.Value.State == CheckBoxState.On;
            }
            // don't allow it to go to 0
            if (!any)
            {
                ((CheckBox)sender).State = CheckBoxState.On;
            }
            UpdateRule();
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateRule();
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Rebuilds the table row by row from the current frequency, with y counting rows. Height
        /// starts at 225, becomes 95 for no recurrence, and becomes 250 for weekly or monthly
        /// because of their extra row.
        /// </summary>
        private void UpdateLayout()
        {
            if (!initialized)
            {
                return;
            }
            // Rebuilding the rule first makes rule.Frequency and rule.EndType reflect the controls
            // before they decide the rows and the enabled state.
            UpdateRule();

            // The table is cleared and refilled on each call, so a control that is not added again
            // for the new frequency simply disappears.
            layoutTable.Clear();
            var height = BaseHeight;
            int y = 0;

            layoutTable.Add(repeatLabel, 0, y, 1, 1, false, false, WidgetPlacement.End,
                WidgetPlacement.Center);
            layoutTable.Add(frequencyComboBox, 1, y, 1, 1, false, false, WidgetPlacement.Center,
                WidgetPlacement.Center);
            // With no recurrence only the repeat row and the summary row are added.
            if (rule.Frequency == RecurrenceFrequency.None)
            {
                height = NoRecurrenceHeight;
            }
            else
            {
                y++;
                layoutTable.Add(everyLabel, 0, y, 1, 1, false, false, WidgetPlacement.End,
                    WidgetPlacement.Center);
                layoutTable.Add(intervalBox, 1, y, 1, 1, false, false, WidgetPlacement.Center,
                    WidgetPlacement.Center);
                // The unit text after the interval box is set for each frequency; only weekly and
                // monthly add a further row.
                if (rule.Frequency == RecurrenceFrequency.Daily)
                {
                    intervalUnitLabel.Text = Localization.GetText(DecodeString("&", "\u009AÀ\u009F|¯FdJ"), 0, false);
                }
                else if (rule.Frequency == RecurrenceFrequency.Weekly)
                {
                    intervalUnitLabel.Text = Localization.GetText(DecodeString("`R/,<>0\0B!\u001FâýýäøÊÈ×\u0097\u0097¢«¾¯", "\u0094\u0007(p3"), 0, false);
                    y++;
                    layoutTable.Add(repeatOnLabel, 0, y, 1, 1, false, false, WidgetPlacement.End,
                        WidgetPlacement.Center);
                    layoutTable.Add(weekdaysBox, 1, y, 1, 1, false, false, WidgetPlacement.Center,
                        WidgetPlacement.Center);
                    height += ExtraRowHeight;
                }
                else if (rule.Frequency == RecurrenceFrequency.Monthly)
                {
                    intervalUnitLabel.Text = Localization.GetText(DecodeString(".F@+áöÞÏàÙÛ", "\nÁÀ¿¡ ¾%"), 0, false);
                    y++;
                    layoutTable.Add(repeatByLabel, 0, y, 1, 1, false, false, WidgetPlacement.End,
                        WidgetPlacement.Center);
                    layoutTable.Add(monthlyModeBox, 1, y, 1, 1, false, false, WidgetPlacement.Center,
                        WidgetPlacement.Center);
                    height += ExtraRowHeight;
                }
                else if (rule.Frequency == RecurrenceFrequency.Yearly)
                {
                    intervalUnitLabel.Text = Localization.GetText(DecodeString("ðÂßÜ¬®\u00A0°ò±\u008F\u0092\u008Druk{\u007FF\u0004h]^4>", ""), 0, false);
                }
                // Start and end rows are shared by every frequency other than None.
                y++;
                layoutTable.Add(startsLabel, 0, y, 1, 1, false, false, WidgetPlacement.End,
                    WidgetPlacement.Center);
                layoutTable.Add(startDatePicker, 1, y, 1, 1, false, false, WidgetPlacement.Center,
                    WidgetPlacement.Center);
                y++;
                layoutTable.Add(endsLabel, 0, y, 1, 1, false, false, WidgetPlacement.End,
                    WidgetPlacement.Start);
                layoutTable.Add(endsBox, 1, y, 1, 1, false, false, WidgetPlacement.Center,
                    WidgetPlacement.Center);
            }
            y++;
            layoutTable.Add(summaryCaptionLabel, 0, y, 1, 1, false, false, WidgetPlacement.End,
                WidgetPlacement.Center);
            layoutTable.Add(summaryLabel, 1, y, 1, 1, false, false, WidgetPlacement.Center,
                WidgetPlacement.Center);
            // Only the input belonging to the active end type stays editable; the other one keeps
            // its value but is disabled.
            occurrencesEntry.Sensitive = rule.EndType == RecurrenceEnd.AfterOccurrences;
            endDatePicker.Sensitive = rule.EndType == RecurrenceEnd.OnDate;
            // For example, weekly on a Mac gives 225 + 25 - 20 = 230.
            Height = Platform.IsMac ? height - PlatformHeightReduction : height;
            // Refitting to the screen is only done once the popup is visible, which excludes the
            // call made from the constructor.
            if (Visible)
            {
                FitToScreen(Screen);
            }
        }

        /// <summary>
        /// Creates a new RecurrenceRule from the controls and refreshes the summary text; any field
        /// no control sets keeps the default of a new RecurrenceRule.
        /// </summary>
        private void UpdateRule()
        {
            if (!initialized)
            {
                return;
            }
            rule = new RecurrenceRule();

            rule.Frequency = (RecurrenceFrequency)frequencyComboBox.SelectedItem;
            rule.Interval = (int)intervalComboBox.SelectedItem;

            // With no active end button the rule falls back to Never.
            if (endGroup.ActiveRadioButton != null)
            {
                rule.EndType = (RecurrenceEnd)((XwtComponent)endGroup.ActiveRadioButton).Tag;
            }
            else
            {
                rule.EndType = RecurrenceEnd.Never;
            }

            if (rule.EndType == RecurrenceEnd.AfterOccurrences)
            {
                int value;
                // A parsed value below 1, such as 0 or -3, becomes 1; text that does not parse is
                // replaced by the fresh rule's Occurrences value, which is also what the rule
                // keeps.
                if (int.TryParse(occurrencesEntry.Text, out value))
                {
                    value = value < 1 ? 1 : value;
                    rule.Occurrences = value;
                }
                else
                {
                    occurrencesEntry.Text = rule.Occurrences.ToString();
                }
            }
            else if (rule.EndType == RecurrenceEnd.OnDate)
            {
                // The picked date is converted to UTC and moved to the last second of that day. A
                // picked day D at 00:00 local becomes D 00:00 in UTC, plus one day, minus one
                // second, which gives 23:59:59 at the end of D in UTC. LoadRule reverses the
                // conversion with ToLocalTime.
                var target = rule;
                var dt = endDatePicker.Date;
                dt = dt.ToUniversalTime();
                dt = dt.AddDays(1);
                target.EndDate = new DateTime?(dt.AddSeconds(-1));
            }
            // The monthly mode is read for every frequency, not only for monthly ones.
            rule.MonthlyMode = (MonthlyRecurrenceMode)((XwtComponent)monthlyModeGroup.ActiveRadioButton).Tag;
            rule.StartDate = startDatePicker.Date;
            // Only a weekly rule gets the checked weekdays; the check boxes keep their state for
            // other frequencies.
            if (rule.Frequency == RecurrenceFrequency.Weekly)
            {
                foreach (var kv in weekdayCheckBoxes)
                {
                    if (kv.Value.State == CheckBoxState.On)
                    {
                        rule.DaysOfWeek.Add(kv.Key);
                    }
                }
            }
            // Repeating by weekday takes the start date's weekday and its week within the month:
            // days 1 to 7 give week 1, and day 15 gives 14 / 7 + 1 = 3. Days 29 to 31 give 5,
            // which is stored as -1.
            if (rule.Frequency == RecurrenceFrequency.Monthly &&
                rule.MonthlyMode == MonthlyRecurrenceMode.ByWeekday)
            {
                var startDate = startDatePicker.Date;
                var weekOfMonth = (startDate.Day - 1) / 7 + 1;
                if (weekOfMonth == 5)
                {
                    weekOfMonth = -1; // last week of month
                }
                rule.WeekOfMonth = weekOfMonth;
                rule.DaysOfWeek.Add(startDatePicker.Date.DayOfWeek);
            }
            // The summary is recomputed on every rule rebuild.
            summaryLabel.Text = rule.Describe(startDatePicker.Date);
        }

        /// <summary>
        /// XORs each character with (seed + 7 * index) % 255, since % binds tighter than ^, where
        /// seed is the sum of the first four key characters truncated to a char. For example, a key
        /// summing to 300 XORs character 0 with 45 and character 1 with 52.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var arr = data.ToCharArray();
            for (var i = 0; i < arr.Length; i++)
            {
                arr[i] = (char)(arr[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(arr);
        }

        /// <summary>
        /// Copies the rule into the controls while initialized is false, so the selection and state
        /// events this triggers are ignored.
        /// </summary>
        private void LoadRule()
        {
            startDatePicker.Date = rule.StartDate;

            frequencyComboBox.SelectedItem = rule.Frequency;
            intervalComboBox.SelectedItem = rule.Interval;

            neverRadioButton.Active = rule.EndType == RecurrenceEnd.Never;
            afterRadioButton.Active = rule.EndType == RecurrenceEnd.AfterOccurrences;
            onDateRadioButton.Active = rule.EndType == RecurrenceEnd.OnDate;
            // The occurrences entry shows the rule's count only for an AfterOccurrences rule and
            // shows 5 otherwise, so switching to that end type later starts from a usable number.
            if (afterRadioButton.Active)
            {
                occurrencesEntry.Text = rule.Occurrences.ToString();
            }
            else
            {
                occurrencesEntry.Text = DefaultOccurrences.ToString();
            }

            // Without an OnDate end, the end picker starts at the start date.
            if (onDateRadioButton.Active)
            {
                endDatePicker.Date = rule.EndDate.Value.ToLocalTime();
            }
            else
            {
                endDatePicker.Date = rule.StartDate;
            }

            dayOfWeekRadioButton.Active = rule.MonthlyMode == MonthlyRecurrenceMode.ByWeekday;
            dayOfMonthRadioButton.Active = rule.MonthlyMode == MonthlyRecurrenceMode.ByDate;

            // An empty weekday set gets the start date's weekday, so the weekly row opens with at
            // least one box checked, matching the rule OnWeekdayToggled keeps.
            if (rule.DaysOfWeek.Count == 0)
            {
                rule.DaysOfWeek.Add(rule.StartDate.DayOfWeek);
            }
            foreach (var kv in weekdayCheckBoxes)
            {
                kv.Value.State = rule.DaysOfWeek.Contains(kv.Key)
                                     ? CheckBoxState.On
                                     : CheckBoxState.Off;
            }
        }

        /// <summary>
        /// Only marks the dialog; the callback is skipped later in Dispose.
        /// </summary>
        public void Cancel()
        {
            cancelled = true;
        }

        /// <summary>
        /// Yields the rectangle of each date picker whose PopupRect has a value, from the start
        /// picker and then the end picker.
        /// </summary>
        public override IEnumerable<Rectangle> DoNotDismissInsideRects
        {
            get
            {
                if (startDatePicker.PopupRect != null)
                    yield return startDatePicker.PopupRect.Value;
                if (endDatePicker.PopupRect != null)
                    yield return endDatePicker.PopupRect.Value;
            }
        }

        /// <summary>
        /// Unless Cancel was called, the callback receives the rule as last rebuilt by UpdateRule
        /// before the base class is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!cancelled)
            {
                onClosed(rule);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Closing is refused while either combo box has its drop-down open.
        /// </summary>
        public override bool CanClose
        {
            get
            {
                return !frequencyComboBox.IsDropDownOpen && !intervalComboBox.IsDropDownOpen;
            }
        }
    }
}
