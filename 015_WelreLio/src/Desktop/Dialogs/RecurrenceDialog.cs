/*
 * Edits a recurrence rule in a dialog. The constructor builds every widget once and fills them
 * from the given Recur, then SetRecurDialog places only the rows that suit the chosen frequency.
 * Every widget event ends in ChangeLayout, which drops the current rule, builds a new Recur from
 * the widget values and shows its summary text; changes of frequency or end type also rerun the
 * layout. The initConstructorFinished flag keeps both methods idle while the widgets are still
 * being built and filled. On disposal the reset callback receives the last built rule unless
 * SetDialogResultValid was called first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Core.Events;
using Recur = WelreLio.Core.Events.Recurrence.Recur;

namespace WelreLio.Desktop.Dialogs
{
    public class RecurrenceDialog : DialogBase, CancellableDialog
    {
        /// <summary>
        /// Base height 225 fits the daily and yearly rows. Weekly and monthly add one ROW_HEIGHT,
        /// "does not repeat" uses DIALOG_HEIGHT_NONE instead, and HEIGHT_WITHOUT_BTNS is subtracted
        /// when the platform hides dialog buttons.
        /// </summary>
        private const int DIALOG_WIDTH = 370;
        private const int DIALOG_HEIGHT = 225;
        private const int DIALOG_HEIGHT_NONE = 95;
        private const int ROW_HEIGHT = 25;
        private const int HEADER_ROW_HEIGHT = 5;
        private const int HEIGHT_WITHOUT_BTNS = 20;
        private Table root;

        private Label lblRecurrence;
        private Label lblFrequency;
        private Label lblEnd;
        private Label lblInterval;
        private Label lblDayOfWeek;
        private Label lblOn;
        private Label lblUntil;
        private Label lblSummary;
        private Label lblRuleText;
        private TimeSpanWidget timeheaderSpan;
        private RadioButtonGroup _endGroup;
        private RadioButton rbNever;
        private RadioButton rbAfter;
        private RadioButton rbOn;
        private TextEntry entryEndRepeat;
        private TimeSpanWidget timeSpanEndRepeat;
        private VBox _endVBox;
        private RadioButtonGroup _monthGroup;
        private RadioButton rbMonthOfDate;
        private RadioButton rbMonthOfNthDay;
        private HBox _monthHBox;
        private HBox _popupLeftHBox, _popupRightHBox;
        private ComboBox dropFreq, dropRecurrence;
        /// <summary>
        /// False until the widgets hold the model's values. SetupWidget and SetupFromModel raise
        /// selection and radio events, and ChangeLayout and SetRecurDialog return at once while
        /// this is false.
        /// </summary>
        private bool initConstructorFinished;
        /// <summary>
        /// Set only by SetDialogResultValid; while it is still false, Dispose runs the reset
        /// callback.
        /// </summary>
        private bool dialogResultIsValid;
        private readonly List<Widget> forLayoutWdgts = new List<Widget>();
        private readonly Action<Recur> dialogResetCallback;
        /// <summary>
        /// Starts as the caller's rule, which SetupFromModel reads and may extend with a weekday.
        /// From the first ChangeLayout on it is a new Recur built from the widgets, and the
        /// caller's object is no longer written to.
        /// </summary>
        private Recur rrule;
        /// <summary>
        /// One check box per weekday, keyed by DayOfWeek. SetupFromModel, ChangeLayout and
        /// dayCheckBoxChanged each walk it to map between boxes and rule days.
        /// </summary>
        private readonly Dictionary<DayOfWeek, CheckBox> daysDic = new Dictionary<DayOfWeek, CheckBox>();

        /// <summary>
        /// Order matters: widgets must exist before SetupFromModel fills them, and the flag must be
        /// set before SetRecurDialog, whose first step is ChangeLayout reading those widgets back
        /// into a new rule.
        /// </summary>
        public RecurrenceDialog(Widget p_defaultWidget, Recur p_recurrence, Action<Recur> p_onCancel)
            :base(p_defaultWidget)
        {
            rrule = p_recurrence;
            dialogResetCallback = p_onCancel;
            SetupWidget();
            SetupFromModel();
            initConstructorFinished = true;
            SetRecurDialog();

        }
        private void SetupWidget()
        {

            Width = DIALOG_WIDTH;
            Height = DIALOG_HEIGHT;
            Padding = 0;

            root = new Table
            {
                Margin = 10
            };

            forLayoutWdgts.Add(root);
            var frame = new VBox
            {
                Margin = 10,
            };
            
            frame.PackStart(root);
            Content = frame;

            lblRecurrence = new RLabel(CoreApi.Translate(LanguageItems.RecurrenceDialog_RecurrenceIs) + ":");
            lblRecurrence.Font = lblRecurrence.Font.WithWeight(FontWeight.Bold);
            
            dropFreq = new MinWidthComboBox();
            // Each item's value is a Freq, so SelectedItem casts straight back to Freq in
            // ChangeLayout and accepts rrule.Frequency in SetupFromModel.
            dropFreq.Items.Add(Freq.None, CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_None));
            dropFreq.Items.Add(Freq.Daily, CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Daily));
            dropFreq.Items.Add(Freq.Weekly, CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Weekly));
            dropFreq.Items.Add(Freq.Monthly, CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Monthly));
            dropFreq.Items.Add(Freq.Yearly, CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Yearly));
            dropFreq.SelectionChanged += freq_selection_changed;
            
            lblFrequency = new RLabel(CoreApi.Translate(LanguageItems.RecurrenceDialog_Frequency) + ":");
            lblFrequency.Font = lblFrequency.Font.WithWeight(FontWeight.Bold);
            dropRecurrence = new MinWidthComboBox();
            dropRecurrence.SelectionChanged += value_changed;
            // Intervals 1 to 30 are stored as boxed ints, so SetupFromModel can select
            // rrule.Interval by value and ChangeLayout casts the selection back to int.
            for (int i = 1; i <= 30; i++)
            {
                dropRecurrence.Items.Add(i);
            }
            // Text is set by SetRecurDialog to the unit of the chosen frequency, such as days or
            // weeks.
            lblInterval = new RLabel();
            _popupLeftHBox = new HBox();
            _popupLeftHBox.PackStart(dropRecurrence);
            _popupLeftHBox.PackStart(lblInterval);

            lblOn = new RLabel(CoreApi.Translate(LanguageItems.RecurrenceDialog_On)+":");
            lblOn.Font = lblOn.Font.WithWeight(FontWeight.Bold);

            var day = new RCheckBox(CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Day_Sunday));
            day.Toggled += dayCheckBoxChanged;
            daysDic.Add(DayOfWeek.Sunday, day);

            day = new RCheckBox(CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Day_Monday));
            day.Toggled += dayCheckBoxChanged;
            daysDic.Add(DayOfWeek.Monday, day);

            day = new RCheckBox(CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Day_Tuesday));
            day.Toggled += dayCheckBoxChanged;
            daysDic.Add(DayOfWeek.Tuesday, day);

            day = new RCheckBox(CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Day_Wednesday));
            day.Toggled += dayCheckBoxChanged;
            daysDic.Add(DayOfWeek.Wednesday, day);

            day = new RCheckBox(CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Day_Thursday));
            day.Toggled += dayCheckBoxChanged;
            daysDic.Add(DayOfWeek.Thursday, day);

            day = new RCheckBox(CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Day_Friday));
            day.Toggled += dayCheckBoxChanged;
            daysDic.Add(DayOfWeek.Friday, day);

            day = new RCheckBox(CoreApi.Translate(LanguageItems.RecurrenceDialog_Freq_Day_Saturday));
            day.Toggled += dayCheckBoxChanged;
            daysDic.Add(DayOfWeek.Saturday, day);

            _popupRightHBox = new HBox();
            _popupRightHBox.PackStart(daysDic[DayOfWeek.Sunday]);
            _popupRightHBox.PackStart(daysDic[DayOfWeek.Monday]);
            _popupRightHBox.PackStart(daysDic[DayOfWeek.Tuesday]);
            _popupRightHBox.PackStart(daysDic[DayOfWeek.Wednesday]);
            _popupRightHBox.PackStart(daysDic[DayOfWeek.Thursday]);
            _popupRightHBox.PackStart(daysDic[DayOfWeek.Friday]);
            _popupRightHBox.PackStart(daysDic[DayOfWeek.Saturday]);

            lblDayOfWeek = new RLabel(CoreApi.Translate(LanguageItems.RecurrenceDialog_Day) + ":");
            lblDayOfWeek.Font = lblDayOfWeek.Font.WithWeight(FontWeight.Bold);

            _monthGroup = new RadioButtonGroup();
            _monthGroup.ActiveRadioButtonChanged += value_changed;

            // Each Tag carries the MonthActionType that ChangeLayout reads from the group's active
            // button.
            rbMonthOfDate = new RRadioButton() { Label = CoreApi.Translate(LanguageItems.RecurrenceDialog_Day_PerDate), Group = _monthGroup, Tag=MonthActionType.Date};
            rbMonthOfNthDay = new RRadioButton() { Label = CoreApi.Translate(LanguageItems.RecurrenceDialog_Day_PerWord), Group = _monthGroup, Tag= MonthActionType.NthWeekday};

            _monthHBox = new HBox();
            _monthHBox.PackStart(rbMonthOfDate);
            _monthHBox.PackStart(rbMonthOfNthDay);

            lblUntil = new RLabel(CoreApi.Translate(LanguageItems.RecurrenceDialog_Until)+ ":");
            lblUntil.Font = lblUntil.Font.WithWeight(FontWeight.Bold);

            timeheaderSpan = new TimeSpanWidget()
            {
                TimeSpanSeconds = 36500,
                WidthRequest = 100,
            };
            timeheaderSpan.ValueChanged += value_changed;

            lblEnd = new RLabel(CoreApi.Translate(LanguageItems.RecurrenceDialog_End)+ ":");
            lblEnd.Font = lblEnd.Font.WithWeight(FontWeight.Bold);

            _endGroup = new RadioButtonGroup();
            // End-type changes go to freq_selection_changed, not value_changed, because switching
            // must rerun SetRecurDialog to update which end inputs are sensitive.
            _endGroup.ActiveRadioButtonChanged += freq_selection_changed;

            // Tags hold the RepeatEndType that ChangeLayout reads back.
            rbNever = new RRadioButton() { Label = CoreApi.Translate(LanguageItems.RecurrenceDialog_End_Never), Group = _endGroup, Tag = RepeatEndType.Never };
            rbAfter = new RRadioButton() { Label = CoreApi.Translate(LanguageItems.RecurrenceDialog_End_DateCountWord), Group = _endGroup, Tag = RepeatEndType.Count};
            rbOn = new RRadioButton() { Label = CoreApi.Translate(LanguageItems.RecurrenceDialog_End_DateEnd), Group = _endGroup, Tag = RepeatEndType.EndDate };

            entryEndRepeat = new IntEntry();
            entryEndRepeat.WidthRequest = 30;
            entryEndRepeat.Changed += value_changed;

            timeSpanEndRepeat = new TimeSpanWidget()
            {
                TimeSpanSeconds = 36500,
            };
            timeSpanEndRepeat.ValueChanged += value_changed;

            _endVBox = new VBox();
            var endHBox1 = new HBox();
            var endHBox2 = new HBox();
            endHBox1.PackStart(rbAfter);
            endHBox1.PackStart(entryEndRepeat);
            endHBox1.PackStart(new RLabel(CoreApi.Translate(LanguageItems.RecurrenceDialog_End_DateCountTimes)));

            endHBox2.PackStart(rbOn);
            endHBox2.PackStart(timeSpanEndRepeat);

            _endVBox.PackStart(rbNever);
            _endVBox.PackStart(endHBox1);
            _endVBox.PackStart(endHBox2);

            lblSummary = new RLabel(CoreApi.Translate(LanguageItems.RecurrenceDialog_Summary) + ":");
            lblSummary.Font = lblSummary.Font.WithWeight(FontWeight.Bold);

            lblRuleText = new RLabel() { Wrap = WrapMode.Word };
            lblRuleText.Font = lblRuleText.Font.WithWeight(FontWeight.Bold);

            // Tab order is set when the dialog is shown, after every widget exists.
            Shown += OnShown;
            // These assignments only give each radio group an active button before SetupFromModel
            // sets the real state. The guard flag is still false here, so the handlers they
            // trigger return without doing anything.
            rbNever.Active = true;
            rbAfter.Active = true;
            rbMonthOfDate.Active = true;
            rbMonthOfNthDay.Active = true;
        }

        private void OnShown(object sender, EventArgs e)
        {
            // Lists widgets in on-screen order, including rows that the current frequency leaves
            // out of the table.
            WidgetUtils.TabOrder.Set(new Widget[]
            {
                dropFreq,
                dropRecurrence,
                daysDic[DayOfWeek.Sunday],
                daysDic[DayOfWeek.Monday],
                daysDic[DayOfWeek.Tuesday],
                daysDic[DayOfWeek.Wednesday],
                daysDic[DayOfWeek.Thursday],
                daysDic[DayOfWeek.Friday],
                daysDic[DayOfWeek.Saturday],
                rbMonthOfDate,
                rbMonthOfNthDay,
                timeheaderSpan,
                rbNever,
                rbAfter,
                entryEndRepeat,
                rbOn,
                timeSpanEndRepeat,
            });
        }

        /// <summary>
        /// Copies the rule into the widgets and sets every end-type and month radio. Inputs the
        /// rule does not use get defaults, 5 repetitions and the start date as end date, so they
        /// already hold a value if the user switches end type later.
        /// </summary>
        private void SetupFromModel()
        {
            timeheaderSpan.Date = rrule.Start;
            dropFreq.SelectedItem = rrule.Frequency;
            dropRecurrence.SelectedItem = rrule.Interval;
            rbNever.Active = rrule.EndType == RepeatEndType.Never;
            rbAfter.Active = rrule.EndType == RepeatEndType.Count;
            rbOn.Active = rrule.EndType == RepeatEndType.EndDate;
            if (rbAfter.Active)
            {
                entryEndRepeat.Text = rrule.Count.ToString();
            }
            else
            {
                entryEndRepeat.Text= 5.ToString();
            }
            if (rbOn.Active)
            {
                // Until is read only when the rule ends on a date. It is stored in UTC and shown
                // in local time, the reverse of the conversion in ChangeLayout.
                timeSpanEndRepeat.Date = rrule.Until.Value.ToLocalTime();
            }
            else
            {
                timeSpanEndRepeat.Date = rrule.Start;
            }
            
            rbMonthOfNthDay.Active = rrule.MonthAction == MonthActionType.NthWeekday;
            rbMonthOfDate.Active = rrule.MonthAction == MonthActionType.Date;

            // A rule with no days gets the start date's weekday added to its own Days, so at least
            // one weekday box starts checked. This changes the caller's Recur.
            if (rrule.Days.Count == 0)
            {
                rrule.Days.Add(rrule.Start.DayOfWeek);
            }
            foreach (var pair in daysDic)
            {
                pair.Value.State = rrule.Days.Contains(pair.Key)?CheckBoxState.On:CheckBoxState.Off;
            }
        }

        /// <summary>
        /// Builds a new Recur on every call instead of patching the previous one, so no value from
        /// the earlier rule is carried over when the frequency or end type changes.
        /// </summary>
        private void ChangeLayout()
        {
            if (!initConstructorFinished) {
                return;
            }

            rrule = new Recur();
            rrule.Frequency = (Freq)dropFreq.SelectedItem;
            rrule.Interval = (int)dropRecurrence.SelectedItem;

            // If no end button is active, the rule never ends.
            if (_endGroup.ActiveRadioButton != null)
            {
                rrule.EndType = (RepeatEndType)_endGroup.ActiveRadioButton.Tag;
            }
            else
            {
                rrule.EndType= RepeatEndType.Never;
            }

            if (rrule.EndType == RepeatEndType.Count)
            {
                // Values below 1 become 1, so 0 or -4 give Count 1. Text that is not a number is
                // replaced with the new rule's Count.
                if (int.TryParse(entryEndRepeat.Text, out var result))
                {
                    result = result < 1 ? 1 : result;
                    rrule.Count = result;
                }
                else
                {
                    entryEndRepeat.Text = rrule.Count.ToString();
                }
            }
            else if (rrule.EndType == RepeatEndType.EndDate)
            {
                // Makes the chosen day inclusive: the date is converted to UTC, moved one day
                // ahead and then back one second. A date picked at midnight therefore ends one
                // second before the following midnight.
                rrule.Until = timeSpanEndRepeat.Date.ToUniversalTime().AddDays(1).AddSeconds(-1);
            }

            // The month radio always has a value, so MonthAction is stored even when the rule is
            // not monthly.
            rrule.MonthAction = (MonthActionType)_monthGroup.ActiveRadioButton.Tag;
            rrule.Start = timeheaderSpan.Date;

            // Only weekly rules take days from the check boxes; the boxes keep their state while
            // other frequencies are chosen.
            if (rrule.Frequency == Freq.Weekly)
            {
                foreach (var pair in daysDic)
                {
                    if (pair.Value.State == CheckBoxState.On)
                    {
                        rrule.Days.Add(pair.Key);
                    }
                }
            }

            if (rrule.Frequency == Freq.Monthly && rrule.MonthAction == MonthActionType.NthWeekday)
            {
                // Week of month comes from the start day: days 1-7 give 1 and days 8-14 give 2.
                // For example, day 15 gives 14 / 7 + 1 = 3. Days 29-31 give 5, which is stored as
                // -1.
                var day = timeheaderSpan.Date.Day;
                var nth = (day - 1) / 7 + 1;
                if (nth == 5)
                {
                    nth = -1;
                }
                rrule.WeekOfMonth = nth;
                // The weekday repeated is the start date's, whatever the weekday boxes show.
                rrule.Days.Add(timeheaderSpan.Date.DayOfWeek);
            }

            // The summary is built from the new rule and the start date on every change.
            lblRuleText.Text = rrule.CurrentText(timeheaderSpan.Date);
        }


        void freq_selection_changed(object o, EventArgs args)
        {
            SetRecurDialog();
        }

        /// <summary>
        /// Runs after a box toggles. If that left no weekday checked, the box that changed is
        /// turned back on, so the user cannot clear the last checked day.
        /// </summary>
        private void dayCheckBoxChanged(object sender, EventArgs e)
        {
            var found = false;
            foreach (var pair in daysDic)
            {
                found = found || pair.Value.State == CheckBoxState.On;
            }
            if (!found)
            {
                ((CheckBox)sender).State = CheckBoxState.On;
            }
            ChangeLayout();
        }

        private void value_changed(object sender, EventArgs e)
        {
            ChangeLayout();
        }

        /// <summary>
        /// Rebuilds the table rows for the current frequency. ChangeLayout runs first because the
        /// rows, the interval unit and the input sensitivity all read the rule it builds.
        /// </summary>
        void SetRecurDialog()
        {
            if (!initConstructorFinished) {
                return;
            }
            ChangeLayout();

            // Clearing and re-adding reuses the same widget instances, so their values survive a
            // change of frequency.
            root.Clear();

            int height = DIALOG_HEIGHT;

            int yRowIndex = 0;


            root.Add(lblRecurrence, 0, yRowIndex, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
            root.Add(dropFreq, 1, yRowIndex, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
            // For no repetition, only the first row and the summary are placed, at the smaller
            // height.
            if (rrule.Frequency == Freq.None)
            {
                height = DIALOG_HEIGHT_NONE;
            }
            else
            {
                yRowIndex++;
                root.Add(lblFrequency, 0, yRowIndex, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
                root.Add(_popupLeftHBox, 1, yRowIndex, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );

                if (rrule.Frequency == Freq.Daily)
                {
                    lblInterval.Text = CoreApi.Translate(LanguageItems.RecurrenceDialog_Days);
                }
                else if (rrule.Frequency == Freq.Weekly)
                {
                    lblInterval.Text = CoreApi.Translate(LanguageItems.RecurrenceDialog_Weeks);
                    yRowIndex++;
                    root.Add(lblOn, 0, yRowIndex, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
                    root.Add(_popupRightHBox, 1, yRowIndex, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
                    height += ROW_HEIGHT;
                }
                else if (rrule.Frequency == Freq.Monthly)
                {
                    lblInterval.Text = CoreApi.Translate(LanguageItems.RecurrenceDialog_Months);
                    yRowIndex++;
                    root.Add(lblDayOfWeek, 0, yRowIndex, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
                    root.Add(_monthHBox, 1, yRowIndex, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
                    height += ROW_HEIGHT;
                }
                else if (rrule.Frequency == Freq.Yearly)
                {
                    lblInterval.Text = CoreApi.Translate(LanguageItems.RecurrenceDialog_Years);
                }

                yRowIndex++;

                root.Add(lblUntil, 0, yRowIndex, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
                root.Add(timeheaderSpan, 1, yRowIndex, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );

                yRowIndex++;

                root.Add(lblEnd, 0, yRowIndex, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Start, -1 , -1 , -1 , -1 , -1 );
                root.Add(_endVBox, 1, yRowIndex, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
            }


            // The summary is always the last row: row 1 for no repetition, row 4 for daily or
            // yearly, and row 5 for weekly or monthly.
            yRowIndex++;

            root.Add(lblSummary, 0, yRowIndex, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );
            root.Add(lblRuleText, 1, yRowIndex, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center, -1 , -1 , -1 , -1 , -1 );

            // The count entry is enabled only for a count end, and the date picker only for a date
            // end.
            entryEndRepeat.Sensitive = rrule.EndType == RepeatEndType.Count;
            timeSpanEndRepeat.Sensitive = rrule.EndType == RepeatEndType.EndDate;

            // Example: weekly gives 225 + 25 = 250, or 230 when the platform hides the dialog
            // buttons.
            Height = Platform.HideDialogButtons ? height - HEIGHT_WITHOUT_BTNS : height;

            // Recenters only once visible, since the height may have just changed.
            if (Visible) {
                CenterInParent(Screen);
            }
        }

        /// <summary>
        /// Call this before the dialog is disposed to accept the edited rule; otherwise Dispose
        /// hands the rule to the reset callback.
        /// </summary>
        public void SetDialogResultValid()
        {
            dialogResultIsValid = true;
        }

        /// <summary>
        /// Yields zero, one or two rectangles: the drop-down bounds of each date picker that
        /// currently has them.
        /// </summary>
        public override IEnumerable<Rectangle> DropDownAreas
        {
            get
            { 
                if (timeheaderSpan.DropDownBounds.HasValue)
                    yield return timeheaderSpan.DropDownBounds.Value;
                if (timeSpanEndRepeat.DropDownBounds.HasValue)
                    yield return timeSpanEndRepeat.DropDownBounds.Value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The callback runs before base disposal, while rrule still holds the rule built from
            // the last edit.
            if (!dialogResultIsValid)
            {
                dialogResetCallback.Invoke(rrule);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Closing is refused while the list of either combo box is open.
        /// </summary>
        public override bool CanClose => !dropFreq.IsDropDownOpen && !dropRecurrence.IsDropDownOpen;
    }
}
