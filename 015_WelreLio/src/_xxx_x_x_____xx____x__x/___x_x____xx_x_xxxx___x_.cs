/*
 * Edits one calendar entry in a popup. The constructor builds the widgets, wires their handlers,
 * then loads either the entry found by eventId or, when the lookup yields none, a new entry using
 * the owner's selected range. The date and time pickers feed startDateTime and endDateTime through
 * ReadDateTimes, which adds a day to all-day ends and clamps the end to the start; moving the
 * start shifts the end by the previous duration. Closing saves unless discard was requested: a new
 * entry with a non-blank summary is created whole, while an existing one gets an EventChanges set
 * holding only the fields that differ, and a recurring instance asks for a scope. The
 * suppressClose flag makes the close-permission property report false while nested message boxes,
 * the attach menu or a save are running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using WelreLio.___xx__xxx____xx_xxx___;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio._x__x__xxx__xxxx_____xxx;
using BrainData = WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_;
using DurationFormatter = WelreLio.___xx__xxx____xx_xxx___._x_____xxxx_x__xxxxx____._xxx____xxxx_x__xx____xx;
using AppSettings = WelreLio.garvabex._x________xxxx_x_x_x__x;
// using Localizer = WelreLio.garvabex._xx__xxx_xx_______xx__xx; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using BrainChange = WelreLio.garvabex.__xxx_xx_xxx___xxxxx_x__;
using ChangedItem = WelreLio.garvabex._x__xxxx___xxx_xx__xx__x;
using CalendarEntry = WelreLio.garvabex._x____x___x__x__xx_xx__._x_x_x_x___x_x_x__xxx_xx;
using SourceKind = WelreLio.garvabex._x____x___x__x__xx_xx__._x_x_x_x___x_x_x__xxx_xx._x_xxxxx_xxxx__x__x__xx;
using Recurrence = WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx.__xx_x_xx__xx_x__x__x;
using RecurrenceFrequency = WelreLio.garvabex._x____x___x__x__xx_xx__.___x__x___x____x__x_x__;
using EventChanges = WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx___x____xx______;
using EventField = WelreLio.garvabex._x____x___x__x__xx_xx__._x__x____x_____xxxx___;
using UpdateScope = WelreLio.garvabex._x____x___x__x__xx_xx__._xx_xx_xx______xxx__;
using ThoughtEntry = WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x;
using LinkEntry = WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__;
using ThoughtStore = WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._xxx_xx___________xxx___<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>;
using LinkStore = WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx_x_____x___x__xx_xx._xxx_xx___________xxx___<WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__>;
using AttachmentSource = WelreLio.garvabex._x____x___x__x__xx_xx__.IAttachmentSource;
using EntryColor = WelreLio._x__x__xxx__xxxx_____xxx._xxxxx__xx__xx_xx_xx____;
using EventLogger = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger;
using LogManager = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x;
using LogMessage = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx;
using EditBox = WelreLio._xxx_x_x_____xx____x__x.___xxx_xx__x_xxxxx_._x__xx______x__x_xxx_x__;
using TextBoxMode = Ixlerio._x_x_xxxx______xx___x__x._xx_x___xxx_x_____xxxx__;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    /// <summary>
    /// Dialog state lives in the fields below. The widgets hold what the user is editing, and
    /// color, recurrence and the two DateTime fields hold values derived from them. SaveChanges
    /// compares these values against the stored entry.
    /// </summary>
    public class ___x_x____xx_x_xxxx___x_ : _xxxx____x___xx_xxx____x, CancellableDialog
    {
        private BrainData brain;
        private ___x_x_x__xx__xx___x___x owner;
        /// <summary>
        /// Reminder length selected when an entry has no reminder, or for a new entry.
        /// IndexOfReminder maps it to a combo index, so it need not appear exactly in
        /// reminderMinuteChoices.
        /// </summary>
        private const int DefaultReminderMinutes = 10;
        private EditBox summaryBox;
        private CheckBox allDayCheckBox;
        private CheckBox reminderCheckBox;
        private Button recurrenceButton;
        private Label recurrenceLabel;
        private ComboBox reminderComboBox;
        private ______x__________xxx startDatePicker;
        private _x___x____x__xx_x_xxx_x_ startTimePicker;
        private ______x__________xxx endDatePicker;
        private _x___x____x__xx_x_xxx_x_ endTimePicker;
        private EditBox location;
        private EditBox descriptionBox;
        private _x_xxxxxx___x_xx_xx__ attachButton;
        private _x__xx______xx_x__xx__ sourceView;
        private Label instanceLabel;
        private Menu attachMenu;
        /// <summary>
        /// While true, the close-permission property returns false. It is set around each nested
        /// message box, and while the attach menu is open in UI-testing mode.
        /// </summary>
        private bool suppressClose;
        private __xxxxx___x_x__xx__x__x colorPicker;
        private EntryColor defaultColor;
        private __x___xxx__xxx_xx_x_x colorSwatch;
        private Guid eventId;
        private DateTime startDateTime;
        private DateTime endDateTime;
        /// <summary>
        /// A null value means no explicit color. EffectiveColor then falls back to defaultColor,
        /// which is derived from the attached source.
        /// </summary>
        private EntryColor? color;
        /// <summary>
        /// Set only by the public discard method. When it is true, closing skips SaveChanges
        /// entirely.
        /// </summary>
        private bool discardChanges;
        /// <summary>
        /// Set by LoadEvent when the lookup returned no entry. SaveChanges then creates a new entry
        /// instead of diffing, and closing notifies the owner.
        /// </summary>
        private bool isNewEvent;
        private Recurrence recurrence;
        /// <summary>
        /// Set when the user confirms a recurrence edit on an instance that is not the first.
        /// SaveChanges then forces the ThisAndFollowing scope without asking.
        /// </summary>
        private bool recurrenceChangedOnInstance;
        private const int DialogWidth = 358;
        private const int RowHeight = 20;
        private const double PickerWidth = 75;
        /// <summary>
        /// These three heights are reported by the summary, description and location boxes.
        /// UpdateHeight sums them with chromeHeight.
        /// </summary>
        private float summaryHeight;
        private float descriptionHeight;
        private float locationHeight;

        public Guid ___xx_x_xx_xx____x_x_xx_ => eventId;

        /// <summary>
        /// Returns null when the reminder check box is not On. Otherwise it returns the minutes at
        /// the combo's selected index, which relies on the combo items being added in the same
        /// order as reminderMinuteChoices.
        /// </summary>
        public int? _x_xxx_xxxx____x_x__x
        {
            get
            {
                if (reminderCheckBox.State != CheckBoxState.On)
                    return null;
                return reminderMinuteChoices[reminderComboBox.SelectedIndex];
            }
        }

        /// <summary>
        /// Holds the main box and the date, options and recurrence rows. OnShown passes each of
        /// them to a helper once the dialog appears.
        /// </summary>
        private readonly List<Widget> layoutBoxes = new List<Widget>();
        /// <summary>
        /// The minute choices run ascending, from 5 minutes to 40320 minutes (28 days). The combo
        /// box shows one formatted entry per value, in this order.
        /// </summary>
        private readonly int[] reminderMinuteChoices =
            { 5, 10, 30, 60, 120, 240, 480, 1440, 2880, 4320, 5760, 7200, 8640, 10080, 20160, 30240, 40320 };

        /// <summary>
        /// The starting height and the fixed non-text height both differ between Windows and other
        /// platforms by the same 23 pixels.
        /// </summary>
        private readonly int initialHeight = AppSettings.IsWindows ? 251 : 228;
        private readonly int chromeHeight = AppSettings.IsWindows ? 170 : 147;

        /// <summary>
        /// BuildLayout must run before HookEvents, because HookEvents subscribes to the widgets
        /// BuildLayout creates. LoadEvent runs last, filling the widgets and ending with
        /// ReadDateTimes so the date fields match the pickers.
        /// </summary>
        public ___x_x____xx_x_xxxx___x_(Widget parent, BrainData brainData,
            ___x_x_x__xx__xx___x___x ownerView, Guid calendarEventId)
            : base(parent)
        {
            brain = brainData;
            owner = ownerView;
            eventId = calendarEventId;
            // The lookup's CalendarEvent may be null. BuildLayout and LoadEvent both take null to
            // mean a new entry.
            var calendarEvent = brainData._xx__x_x_xx_x__x_x_x__xx(eventId).CalendarEvent;
            BuildLayout(calendarEvent);
            HookEvents();
            LoadEvent(calendarEvent);
        }

        /// <summary>
        /// The seed is the sum of the first four characters of key. Each character of text is XORed
        /// with (seed + 7 * position) % 255, so the result has the same length as the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Every editing control's Sensitive flag comes from the same brain check, so all of them
        /// are enabled or disabled together.
        /// </summary>
        private void HookEvents()
        {
            Shown += OnShown;
            allDayCheckBox.Sensitive = brain._xxxx_xxxxx_xx________x_();
            // The all-day toggle hides the time pickers. When the end time is midnight, it also
            // moves the end date back one day on checking and forward one day on unchecking. This
            // matches ReadDateTimes, which adds a day to an all-day end: a timed end at midnight
            // of day D+1 is shown as all-day end D and still reads back as D+1 00:00.
            allDayCheckBox.Toggled += (sender, e) =>
            {
                startTimePicker.Visible = !allDayCheckBox.Active;
                endTimePicker.Visible = !allDayCheckBox.Active;
                if (endTimePicker._x_xx___xx_xxx_xxx_.TotalSeconds == 0)
                {
                    if (allDayCheckBox.Active)
                        endDatePicker.___x__x__xxxx_x_x__x__ -= TimeSpan.FromDays(1);
                    else
                        endDatePicker.___x__x__xxxx_x_x__x__ += TimeSpan.FromDays(1);
                }
            };
            reminderCheckBox.Sensitive = brain._xxxx_xxxxx_xx________x_();
            reminderCheckBox.Toggled += (sender, e) =>
            {
                reminderComboBox.Visible = reminderCheckBox.State == CheckBoxState.On;
            };
            summaryBox.Sensitive = brain._xxxx_xxxxx_xx________x_();
            summaryBox.KeyPressed += OnTextKeyPressed;
            descriptionBox.Sensitive = brain._xxxx_xxxxx_xx________x_();
            descriptionBox.KeyPressed += OnTextKeyPressed;
            location.Sensitive = brain._xxxx_xxxxx_xx________x_();
            location.KeyPressed += OnTextKeyPressed;
            startDatePicker.Sensitive = brain._xxxx_xxxxx_xx________x_();
            startTimePicker.Sensitive = brain._xxxx_xxxxx_xx________x_();
            endDatePicker.Sensitive = brain._xxxx_xxxxx_xx________x_();
            endTimePicker.Sensitive = brain._xxxx_xxxxx_xx________x_();

            // A start change calls OnStartChanged so the end keeps its duration. End changes below
            // only re-read the pickers, and both kinds refresh the end-time minimum.
            startDatePicker._xxxx___xxxx__x_x__xxx_ += (sender, e) =>
            {
                OnStartChanged();
                UpdateEndTimeMinimum();
            };

            startTimePicker.__xxxxx______x____xx_xxx += (sender, e) =>
            {
                OnStartChanged();
                UpdateEndTimeMinimum();
            };
            endDatePicker._xxxx___xxxx__x_x__xxx_ += (sender, e) =>
            {
                ReadDateTimes();
                UpdateEndTimeMinimum();
            };
            endTimePicker.__xxxxx______x____xx_xxx += (sender, e) =>
            {
                ReadDateTimes();
                UpdateEndTimeMinimum();
            };
            // Each click builds a new menu anchored to the button. In UI-testing mode it also sets
            // the button's flag and holds suppressClose until the menu's Closed event clears both
            // and drops the menu reference.
            attachButton._x_x_____x___xxxx_x_x___ += (sender, e) =>
            {
                attachMenu = _x_____x_x__x_xx_xxx_xx.__xx___x_xxxx_xxxx____x_(attachButton);
                if (AppSettings.UiTestingEnabled)
                {
                    attachButton._____x__x______x____x_xx = true;
                    suppressClose = true;

                    attachMenu.Closed += (menuSender, menuArgs) =>
                    {
                        attachButton._____x__x______x____x_xx = false;
                        suppressClose = false;
                        attachMenu = null;
                    };
                }
            };
            // Passes whatever source the source view currently holds to the brain.
            sourceView._xxxxxx_xxxx_x__xx_x____ += (sender, e) =>
            {
                brain._xx_xxxx___xx_x____(sourceView._x_x__x___xxx_x__x__x__);
            };
            sourceView._xx_xx_xx_xxx____xx____ += (sender, e) =>
            {
                _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx._x___x__x_xxxx_x___x_x__>()._x_x_xx_x__x___x_xx(new _xx___xx_xxxx____x_x(___xx_x_x_xx_xxx_x___xx.___x_____x_xxxxx__x_____));
            };

            colorSwatch.ButtonReleased += (sender, e) =>
            {
                ShowColorPicker();
            };

            // Brain change notifications let OnBrainChanged detach the source if the item it
            // points to is reported in a change.
            brain.____x_xxx__x___xx_xx____._xxx_x_x_x____x______ += OnBrainChanged;
        }

        public _x__xx______xx_x__xx__ _xxxxxx__xxx___xx_xx_x_ => sourceView;

        /// <summary>
        /// Closing disposes any attach menu, then saves unless discardChanges is set. suppressClose
        /// is raised first so the confirmation boxes SaveChanges may show cannot close the dialog
        /// again. The owner's current-entry id, set in LoadEvent, is cleared afterwards.
        /// </summary>
        public override void ___xx_xxxx__xxxx_xxxx__x(bool cancelled)
        {
            attachMenu?.Dispose();
            if (!discardChanges)
            {
                suppressClose = true;
                SaveChanges();
            }

            // Only a dialog opened for a new entry calls this owner method on close, whether or
            // not anything was saved.
            if (isNewEvent)
                owner._____xxxxx____xx_x_x._xx_xxxxx_xxx__x_xxx__x_();
            owner._____xxxxx____xx_x_x.___xxxx____x__x___ = null;
            base.___xx_xxxx__xxxx_xxxx__x(cancelled);
        }

        /// <summary>
        /// Callback from the recurrence dialog. When the chosen recurrence starts on another date,
        /// both pickers move while keeping their span. For example, with start day 3 and end day 5,
        /// a recurrence starting on day 10 gives start 10 and end 12.
        /// </summary>
        private void OnRecurrenceChosen(Recurrence chosen)
        {
            recurrence = chosen;
            if (startDatePicker.___x__x__xxxx_x_x__x__ != recurrence._xx__xx_xx__xx______x___)
            {
                var span = endDatePicker.___x__x__xxxx_x_x__x__ - startDatePicker.___x__x__xxxx_x_x__x__;
                startDatePicker.___x__x__xxxx_x_x__x__ = recurrence._xx__xx_xx__xx______x___;
                endDatePicker.___x__x__xxxx_x_x__x__ = recurrence._xx__xx_xx__xx______x___ + span;
            }

            // For weekly recurrence, the start date advances one day at a time until its weekday
            // is in the recurrence's day set. The end picker is not moved by this loop.
            if (recurrence._xx__x___xxxxx_xx___x_x_ == RecurrenceFrequency.Weekly)
            {
                while (!recurrence._xxxxxxx_x_xx___xx_x__x_.Contains(startDatePicker.___x__x__xxxx_x_x__x__.DayOfWeek))
                    startDatePicker.___x__x__xxxx_x_x__x__ = startDatePicker.___x__x__xxxx_x_x__x__.AddDays(1);
            }

            UpdateRecurrenceLabel();
        }

        /// <summary>
        /// Picks one of three paths before opening the recurrence dialog. If the recurrence's flag
        /// is set, the user may keep it, which returns here, or replace it with a new Recurrence.
        /// If this is a recurring instance other than the first, the user must confirm, and the
        /// edit is then marked to apply to this and following instances. Otherwise the dialog opens
        /// directly.
        /// </summary>
        private void OnRecurrenceButtonClicked(object sender, EventArgs e)
        {
            var calendarEvent = brain._xx__x_x_xx_x__x_x_x__xx(eventId).CalendarEvent;
            if (recurrence._xxxx__x_xx__xxx_xxxx)
            {
                string keepText = Localizer.GetText(DecodeString("|08'5\u000FF!\u0019", ""), 0, false);
                // The message box is modal, so suppressClose is held only for the duration of the
                // call and reset as soon as it returns.
                suppressClose = true;
                string choice = __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_x______xxx_xxx_xx_x_(
                    Localizer.GetText(DecodeString("¸\u009A\u0097geyy{\u000B~VY4:=?3\u0003.\u0004\u001Cîó", ""), 0, false),
                    Localizer.GetText(DecodeString("", "¯\u009F´u©\u0015Õñ"), 0, false),
                    new[] { keepText, Localizer.GetText(DecodeString("", ""), 0, false) });
                suppressClose = false;
                if (choice == keepText)
                    return;
                recurrence = new Recurrence();
            }
            else if (calendarEvent != null && calendarEvent.IsRecurringInstance)
            {
                // A positive index means this is not the first instance; the first instance skips
                // the confirmation.
                if (calendarEvent.___xxx_xxxx___xx_xxxx_xx(brain.__xxxxxx_x__x_x_x___xx_x(calendarEvent)) > 0)
                {
                    string cancelText = Localizer.GetText(DecodeString("", "Ü\u009A^\u0002/XÖÛdhðf"), 0, false);
                    suppressClose = true;
                    string choice = __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_x______xxx_xxx_xx_x_(
                        Localizer.GetText(DecodeString("", "t\u0012Å\u000E÷3"), 0, false),
                        Localizer.GetText(DecodeString("", "F\u009D8õÕ\u001Bq¯t"), 0, false),
                        new[] { cancelText, Localizer.GetText(DecodeString("òÂÊ±£½ô®£", "\u0081¯u\n6\u009E"), 0, false) });
                    suppressClose = false;
                    if (choice == cancelText)
                        return;
                }
                recurrenceChangedOnInstance = true;
            }

            // The recurrence dialog starts from the date currently in the start picker, not from
            // the stored entry.
            recurrence._xx__xx_xx__xx______x___ = startDatePicker.___x__x__xxxx_x_x__x__;

            var dialog = new _xxxxx___x__xxxx________(Content, recurrence, OnRecurrenceChosen);
            var bounds = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.___xx___x___xx_____xxx_x(recurrenceButton);
            // Shifting Y by the button's height places the dialog directly under the recurrence
            // button.
            bounds.Y += bounds.Height;
            dialog.Location = bounds.Location;
            dialog.Show();
            dialog.____x_xx_x_xxx_____xx_x(Screen);
        }

        /// <summary>
        /// The rectangle is shrunk by half a pixel on every side so the stroked outline falls
        /// inside the swatch's bounds. The fill uses EffectiveColor, so the swatch shows the source
        /// color whenever no explicit color is set.
        /// </summary>
        private void DrawColorSwatch(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
            var rect = bounds.Inflate(-0.5, -0.5);

            context.Rectangle(rect);
            context.SetColor(__xxx__xxxxxx_xx_x_xxx.___x_xxx_xx__x____xxxxx_(EffectiveColor));
            context.FillPreserve();
            context.SetColor(_x_xx____xxxxxxxx_xx__._xx_xxxxx_x__x_x_x_x_xx);
            context.Stroke();
        }

        /// <summary>
        /// On a single-day range, the end time cannot be set earlier than the start time. Once the
        /// dates differ, any end time is allowed.
        /// </summary>
        private void UpdateEndTimeMinimum()
        {
            if (startDatePicker.___x__x__xxxx_x_x__x__ == endDatePicker.___x__x__xxxx_x_x__x__)
                endTimePicker.__x___xxxx__x__xxx_x__ = startTimePicker._x_xx___xx_xxx_xxx_;
            else
                endTimePicker.__x___xxxx__x__xxx_x__ = null;
        }

        /// <summary>
        /// The old duration is taken from the fields before ReadDateTimes overwrites them, so the
        /// end follows the start. For example, a 10:00–11:30 entry whose start moves to 14:00 ends
        /// at 15:30.
        /// </summary>
        private void OnStartChanged()
        {
            var delta = endDateTime - startDateTime;
            ReadDateTimes();

            endDateTime = startDateTime + delta;
            endDatePicker.___x__x__xxxx_x_x__x__ = endDateTime;
            endTimePicker._x_xx___xx_xxx_xxx_ = endDateTime.TimeOfDay;
            // For all-day entries the computed end is midnight after the last day, so the picker
            // is shown one day earlier. For example, a start moved to day 5 with a two-day span
            // gives an end of day 7 00:00, displayed as day 6.
            if (allDayCheckBox.Active)
                if (endTimePicker._x_xx___xx_xxx_xxx_.TotalSeconds == 0)
                    endDatePicker.___x__x__xxxx_x_x__x__ -= TimeSpan.FromDays(1);
        }

        /// <summary>
        /// Closing is allowed only when no color picker exists or the picker itself allows closing,
        /// suppressClose is false, and the reminder drop-down is not open.
        /// </summary>
        public override bool _x___xx_x_xx_xxxx__xxx_
        {
            get
            {
                if (colorPicker == null || colorPicker._x___xx_x_xx_xxxx__xxx_)
                    if (!suppressClose)
                        return !reminderComboBox.IsDropDownOpen;
                return false;
            }
        }

        /// <summary>
        /// True exactly when a source is attached to the source view.
        /// </summary>
        public bool __x_xx__x__xx_x_x___x_x => sourceView._x_x__x___xxx_x__x__x__ != null;

        /// <summary>
        /// Return or keypad Enter in any of the three text boxes closes the dialog with cancelled
        /// false, which saves. The exception is when the description box reports its flag set.
        /// </summary>
        private void OnTextKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                if (!descriptionBox.___xx_____x_xxx_x_x_____)
                    ___xx_xxxx__xxxx_xxxx__x(false);
        }

        protected override void __x_xxxx__xxxxx__x_xx_() => summaryBox?.SetFocus();

        /// <summary>
        /// Builds rows from top to bottom: source row, date row, options row, an instance row for
        /// recurring instances only, recurrence row, then the summary, location and description
        /// boxes. Every widget field used elsewhere is assigned here, so this must run before any
        /// handler or LoadEvent touches them.
        /// </summary>
        private void BuildLayout(CalendarEntry calendarEvent)
        {
            Width = DialogWidth;
            Height = initialHeight;
            Padding = 0;

            var mainBox = new VBox() { Spacing = 0 };
            layoutBoxes.Add(mainBox);
            Content = mainBox;

            var sourceRow = new HBox() { MarginLeft = 10, MarginRight = 10, MarginTop = 10 };
            mainBox.PackStart(sourceRow);
            sourceView = new _x__xx______xx_x__xx__(brain, null, null)
            {
                HeightRequest = 30
            };
            sourceRow.PackStart(sourceView, true);
            attachButton = new _x_xxxxxx___x_xx_xx__(DecodeString("", "¦CîWV"), (string)null)
            {
                __x__xxxx__x_x_x_x_x_x = true,
                MinWidth = 24,
                MinHeight = 24
            };
            if (AppSettings.IsWindows)
            {
                attachButton.MarginTop = 4;
                attachButton.MarginBottom = 4;
            }

            sourceRow.PackStart(attachButton);
            // The swatch draws itself through DrawColorSwatch and opens the color picker on button
            // release, as wired in HookEvents.
            colorSwatch = new __x___xxx__xxx_xx_x_x(DrawColorSwatch)
            {
                WidthRequest = 18,
                MarginTop = 6,
                MarginBottom = 6
            };
            sourceRow.PackStart(colorSwatch);
            colorSwatch.Sensitive = brain._xxxx_xxxxx_xx________x_();

            var dateRow = new HBox() { MarginLeft = 10, MarginRight = 10, MarginTop = 5 };
            mainBox.PackStart(dateRow);
            layoutBoxes.Add(dateRow);
            startDatePicker = new ______x__________xxx { WidthRequest = PickerWidth, __xx__x_x_xx_x_xxxx__xx_ = 36500 };
            dateRow.PackStart(startDatePicker);
            startTimePicker = new _x___x____x__xx_x_xxx_x_() { WidthRequest = PickerWidth };
            dateRow.PackStart(startTimePicker);

            dateRow.PackStart(new __x__x______x_xxxx_(Localizer.GetText(DecodeString("öÀÝÒÒ¬¢¶ôµ\u0087", "'È\u000C¦1"), 0, false)));
            endDatePicker = new ______x__________xxx { WidthRequest = PickerWidth, __xx__x_x_xx_x_xxxx__xx_ = 36500 };
            dateRow.PackStart(endDatePicker);
            endTimePicker = new _x___x____x__xx_x_xxx_x_() { WidthRequest = PickerWidth };
            dateRow.PackStart(endTimePicker);

            var optionsRow = new HBox() { MarginLeft = 10, MarginRight = 10, MarginTop = 5 };
            mainBox.PackStart(optionsRow);
            layoutBoxes.Add(optionsRow);
            var checkBoxRow = new HBox() { VerticalPlacement = WidgetPlacement.Center, MarginTop = 4, MarginBottom = 4 };
            optionsRow.PackStart(checkBoxRow);
            allDayCheckBox = new __x_xx__xxxxx__x__x(Localizer.GetText(DecodeString("!\u0015îïýññÃ\u0083õ×®\u008D±®", ""), 0, false));
            checkBoxRow.PackStart(allDayCheckBox);
            reminderCheckBox = new __x_xx__xxxxx__x__x(Localizer.GetText(DecodeString("", "ýÍe\u001B\u001FáÈ\u0016{"), 0, false));
            checkBoxRow.PackStart(reminderCheckBox);

            // The reminder combo starts hidden. LoadEvent and the reminder check box toggle its
            // visibility.
            reminderComboBox = new __x__xxxxxxxxxx___x_x__x
            {
                Visible = false
            };
            // Items are added in the same order as reminderMinuteChoices, so a selected index maps
            // straight back to a minute value.
            foreach (var minutes in reminderMinuteChoices)
                reminderComboBox.Items.Add(DurationFormatter.___xx_x_xxx____xx_x_xx_(TimeSpan.FromMinutes(minutes)));
            reminderComboBox.SelectedIndex = IndexOfReminder(DefaultReminderMinutes);
            optionsRow.PackStart(reminderComboBox);

            // The instance row adds RowHeight to the dialog height. The displayed number is the
            // zero-based instance index plus one, so the first instance shows 1.
            if (calendarEvent != null && calendarEvent.IsRecurringInstance)
            {
                Height += RowHeight;
                var instanceRow = new HBox
                {
                    MarginLeft = 10,
                    MarginRight = 10,
                    MarginTop = 5
                };
                var instanceNumber = calendarEvent.___xxx_xxxx___xx_xxxx_xx(brain.__xxxxxx_x__x_x_x___xx_x(calendarEvent)) + 1;
                instanceLabel = new __x__x______x_xxxx_(Localizer.GetText(DecodeString("àÒ¯¬¼¾°\u0080Â§\u0092kzYdL@OFH3!!1\u0018\u0012\u000E\u001C\r", ""),
                    new[] { instanceNumber.ToString() }))
                {
                    TextColor = Colors.MediumBlue
                };
                instanceRow.PackStart(instanceLabel);
                mainBox.PackStart(instanceRow);
            }

            var recurrenceRow = new HBox
            {
                MarginLeft = 10 - (AppSettings.IsWindows ? 6 : 0),
                MarginRight = 10,
                MarginTop = 5
            };
            recurrenceButton = new __xxx_____x__x_x_x___(Localizer.GetText(DecodeString("", "\u0094õQîR¹§\u0097ÓD,"), 0, false));
            recurrenceButton.Sensitive = brain._xxxx_xxxxx_xx________x_();
            recurrenceButton.Clicked += OnRecurrenceButtonClicked;
            recurrenceRow.PackStart(recurrenceButton);
            recurrenceLabel = new __x__x______x_xxxx_();
            recurrenceLabel.WidthRequest = 250;
            recurrenceRow.PackStart(recurrenceLabel);

            mainBox.PackStart(recurrenceRow);
            layoutBoxes.Add(recurrenceRow);

            summaryBox = new EditBox(TextBoxMode.SingleLine, true, false, true)
            {
                ____x_x__xxxx_xx___xx_x = Localizer.GetText(DecodeString("\u0016 =22\u000C\u0002\u0016TÄþêøé÷ÞßÔ¡µ·", "#X\u001F§\u009C"), 0, false),
                MarginLeft = 10,
                MarginRight = 10,
                MarginTop = 5
            };
            summaryBox._x__x____xxx_x_xx_xxx__(1024);
            // Each text box reports its height through this event. The value is stored in its
            // height field and the whole dialog is resized by UpdateHeight.
            summaryBox.___x_x_x_x_xxxxxxxxxx_x_ += (sender, e) =>
            {
                summaryHeight = e.__xx_xxx_x______xxxxxxxx;
                UpdateHeight();
            };
            mainBox.PackStart(summaryBox, true);

            location = new EditBox(TextBoxMode.SingleLine, true, false, true)
            {
                ____x_x__xxxx_xx___xx_x = Localizer.GetText(DecodeString("4\u000E\u0003\u0010\u0010êäô¶ÓÉÎÕÏ«¦¾", "àZ=ç"), 0, false),
                MarginLeft = 10,
                MarginRight = 10,
                MarginBottom = 5
            };
            location.___x_x_x_x_xxxxxxxxxx_x_ += (sender, e) =>
            {
                locationHeight = e.__xx_xxx_x______xxxxxxxx;
                UpdateHeight();
            };
            location._x__x____xxx_x_xx_xxx__(1024);
            mainBox.PackStart(location, true);

            descriptionBox = new EditBox(TextBoxMode.MultiLine, false, false, true)
            {
                ____x_x__xxxx_xx___xx_x = Localizer.GetText(DecodeString("ê¬¡¶¶\u0088\u0086\u008AØ¹`\u007FphHX[_R*", "¦\u0098<CÐß«¡"), 0, false)
                    + DecodeString("àï", "FÖê¸I¾")
                    + Localizer.GetText(DecodeString("", "±\u0085ì½\u0098È´"), 0, false)
                    + DecodeString("£", "Oe:\u009B´6ñ/$µ\u0018"),
                MarginLeft = 10,
                MarginRight = 10
            };
            descriptionBox.___x_x_x__x_xx_xx_x_x__.__x___x_x__xxx______x_._xxxxxx_x___xx____x__xxx(RowHeight, 4, 4, 30);
            descriptionBox.___x_x_x_x_xxxxxxxxxx_x_ += (sender, e) =>
            {
                descriptionHeight = e.__xx_xxx_x______xxxxxxxx;
                UpdateHeight();
            };
            descriptionBox._x__x____xxx_x_xx_xxx__(4000);
            descriptionBox.___x_x_x__x_xx_xx_x_x__.__x___x_x__xxx______x_._xxx___xx__x__xxxx_xx__x = false;
            mainBox.PackStart(descriptionBox, true);
        }

        /// <summary>
        /// The new height is the fixed chrome plus the three reported text heights. For example, on
        /// Windows 170 + 24 + 24 + 60 gives 278.
        /// </summary>
        private void UpdateHeight()
        {
            double height = chromeHeight + summaryHeight + descriptionHeight + locationHeight;
            Height = height;
            ____x_xx_x_xxx_____xx_x(Screen);
        }

        /// <summary>
        /// A thought source supplies the first of its two nullable colors that has a value. A link
        /// source supplies its single color. Each source is first passed to its store's method
        /// before its colors are read. Any other case, including no source or a missing item, falls
        /// back to the helper's default.
        /// </summary>
        private EntryColor GetSourceColor(CalendarEntry calendarEvent)
        {
            if (calendarEvent.SourceId.HasValue)
            {
                if (calendarEvent.SourceType == SourceKind.Thought)
                {
                    ThoughtEntry thought = brain.___x_xxxx____x_x_xxx_xx(calendarEvent.SourceId.Value).Thought;
                    if (thought != null)
                    {
                        ((ThoughtStore)brain.___x__xxx__x__x_xxx__x_())._xxxx_xx__x___x_xx_xx_xx(thought);
                        if (thought.___x__x__x__x__x__xx_x_x.HasValue)
                            return thought.___x__x__x__x__x__xx_x_x.Value;
                        if (thought._x___x_xx_x_xx___xx___x.HasValue)
                            return thought._x___x_xx_x_xx___xx___x.Value;
                    }
                }
                else if (calendarEvent.SourceType == SourceKind.Link)
                {
                    LinkEntry link = brain.__xx_x_xx__x__x_xx_x____(calendarEvent.SourceId.Value, true).Link;
                    if (link != null)
                    {
                        ((LinkStore)brain.___xxxx__xxxx__x_xx__x())._xxxx_xx__x___x_xx_xx_xx(link);
                        if (link._x_x__x_x_x__x__x_x_xxx_.HasValue)
                            return link._x_x__x_x_x__x__x_x_xxx_.Value;
                    }
                }
            }

            return __xxx__xxxxxx_xx_x_xxx.____x__xxx__x_xxxxx_x_xx(_x_xx____xxxxxxxx_xx__.__x__xx_x_x_xx___x__x);
        }

        /// <summary>
        /// For an existing entry, copies the texts, dates, all-day flag, recurrence, color,
        /// reminder and source into the widgets and fields. For a new entry, uses the owner's
        /// selected start, end and all-day state and attaches no source.
        /// </summary>
        private void LoadEvent(CalendarEntry calendarEvent)
        {
            if (calendarEvent != null)
            {
                summaryBox.__x_x__x__x__x_x_xx_xxx_ = calendarEvent.Summary;
                descriptionBox.__x_x__x__x__x_x_xx_xxx_ = calendarEvent.Description;
                location.__x_x__x__x__x_x_xx_xxx_ = calendarEvent.Location;
                startDatePicker.___x__x__xxxx_x_x__x__ = calendarEvent.LocalStartDateTime;
                startTimePicker._x_xx___xx_xxx_xxx_ = calendarEvent.LocalStartDateTime.TimeOfDay;
                endDatePicker.___x__x__xxxx_x_x__x__ = calendarEvent.LocalEndDateTime;
                endTimePicker._x_xx___xx_xxx_xxx_ = calendarEvent.LocalEndDateTime.TimeOfDay;

                if (calendarEvent.IsAllDay)
                    allDayCheckBox.Active = true;

                // Parsing the stored recurrence data may give null. The check after both branches
                // replaces null with an empty Recurrence, so later code can use recurrence without
                // null checks.
                recurrence = Recurrence.__x___x_xxx_xxxxx_x_xx__(calendarEvent.RecurrenceData);
                color = calendarEvent.Color;
                defaultColor = GetSourceColor(calendarEvent);

                // A stored reminder that is not one of the choices selects the nearest one, so
                // saving without touching the combo can change the stored minutes.
                if (calendarEvent.ReminderMinutes.HasValue)
                {
                    reminderCheckBox.State = CheckBoxState.On;
                    reminderComboBox.Visible = true;
                    reminderComboBox.SelectedIndex = IndexOfReminder(calendarEvent.ReminderMinutes.Value);
                }
                else
                {
                    reminderCheckBox.State = CheckBoxState.Off;
                    reminderComboBox.Visible = false;
                    reminderComboBox.SelectedIndex = IndexOfReminder(DefaultReminderMinutes);
                }
                _x__xx__xxx_x_x___xxx___(calendarEvent.SourceId, calendarEvent.SourceType);
            }
            else
            {
                isNewEvent = true;
                var start = owner._____xxxxx____xx_x_x.___xx___x_xx_x_x_x_____x();
                var end = owner._____xxxxx____xx_x_x._xx_x__x__x___x_x_x_x__x();
                startDatePicker.___x__x__xxxx_x_x__x__ = start;
                startTimePicker._x_xx___xx_xxx_xxx_ = start.TimeOfDay;
                endDatePicker.___x__x__xxxx_x_x__x__ = end;
                endTimePicker._x_xx___xx_xxx_xxx_ = end.TimeOfDay;

                if (owner._____xxxxx____xx_x_x.__x_x_xxx_xx_x____x_xxx())
                    allDayCheckBox.Active = true;
                _x__xx__xxx_x_x___xxx___(null, SourceKind.None);
            }

            if (recurrence == null)
                recurrence = new Recurrence();

            UpdateRecurrenceLabel();
            // Registers this entry's id with the owner's view. The close method clears it again.
            owner._____xxxxx____xx_x_x.___xxxx____x__x___ = eventId;
            ReadDateTimes();
            UpdateEndTimeMinimum();
        }

        /// <summary>
        /// Returns the index of an exact match, otherwise the nearest value by absolute difference.
        /// Because the comparison is strict, ties keep the earlier, smaller choice: 45 is 15 from
        /// both 30 and 60 and selects 30. Inputs beyond either end select the first or last index.
        /// </summary>
        private int IndexOfReminder(int minutes)
        {
            int bestIndex = 0;
            int bestDistance = int.MaxValue;
            for (int i = 0; i < reminderMinuteChoices.Length; i++)
            {
                if (reminderMinuteChoices[i] == minutes)
                    return i;
                int distance = Math.Abs(reminderMinuteChoices[i] - minutes);
                if (bestDistance > distance)
                {
                    bestDistance = distance;
                    bestIndex = i;
                }
            }
            return bestIndex;
        }

        /// <summary>
        /// Any source kind other than Thought that has an id is looked up as a link. When the
        /// summary is still empty, it is filled from the attached source's text property; an
        /// existing summary is never overwritten.
        /// </summary>
        internal void _x__xx__xxx_x_x___xxx___(Guid? sourceId, SourceKind sourceType)
        {
            if (sourceId.HasValue)
            {
                if (sourceType == SourceKind.Thought)
                    sourceView._x_x__x___xxx_x__x__x__ = brain.___x_xxxx____x_x_xxx_xx(sourceId.Value).Thought;
                else
                    sourceView._x_x__x___xxx_x__x__x__ = brain.__xx_x_xx__x__x_xx_x____(sourceId.Value, true).Link;
                if (summaryBox.__x_x__x__x__x_x_xx_xxx_ == "")
                    summaryBox.__x_x__x__x__x_x_xx_xxx_ = sourceView._x_x__x___xxx_x__x__x__.___xx_xxxxx_xx_x_xxxx_x_;
            }
            else
            {
                sourceView._x_x__x___xxx_x__x__x__ = null;
            }
        }

        internal void _xxxx_xx_x_xx_xx_xxx__x(string summary)
        {
            summaryBox.__x_x__x__x__x_x_xx_xxx_ = summary;
        }

        internal AttachmentSource _xxxxx__x_xxxxxx__xxx__()
        {
            return sourceView._x_x__x___xxx_x__x__x__;
        }

        /// <summary>
        /// Reads the pickers first so the date fields match what the user sees. A new entry is
        /// created only when its trimmed summary is non-empty; otherwise nothing is stored.
        /// </summary>
        private void SaveChanges()
        {
            ReadDateTimes();
            CalendarEntry calendarEvent;
            if (isNewEvent)
            {
                if (summaryBox.__x_x__x__x__x_x_xx_xxx_.Trim().Length == 0)
                    return;
                calendarEvent = CalendarEntry._x__x_x_xxxxx___xx_xx___(Guid.NewGuid(), brain._______x__xxx__xx_x_x__);
                // A new entry receives every field, with full dates, and the serialized
                // recurrence.
                ApplyToEvent(calendarEvent, recurrence._x__xx_xx____x____x_x(), true);
                brain.___x__x___x_xxxxxxxxx_xx(calendarEvent);
                RefreshOwner(true);
                return;
            }

            calendarEvent = brain._xx__x_x_xx_x__x_x_x__xx(eventId).CalendarEvent;
            // An entry that has disappeared since the dialog opened is logged and not recreated.
            if (calendarEvent == null)
            {
                Log._x_x__xxx_x___x_x______x(LogMessage._xx_x_xx_xxxxx_xxxxx___x(DecodeString("", "") + eventId.ToString(), Array.Empty<object>()), 664);
                return;
            }

            // A blank summary on an existing entry saves none of the edits. Instead it hands the
            // helper DefaultReminderMinutes and a callback that passes eventId and owner to
            // another component.
            if (summaryBox.__x_x__x__x__x_x_xx_xxx_.Trim().Length == 0)
            {
                __xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(DefaultReminderMinutes, () =>
                {
                    _x_____x_x__x_xx_xxx_xx._____xxx__x_xxx_xx__x_<___x_xxxx_xx__x_xx__xx.__x___xxxxx_xx_x__xx_x_>().____x_____xxxxxx_x_x____(eventId, owner);
                    return false;
                });
                return;
            }

            // When the recurrence's flag is set, the stored recurrence text is kept unchanged.
            // Otherwise the edited recurrence is serialized for comparison.
            string recurrenceData = recurrence._xxxx__x_xx__xxx_xxxx ? calendarEvent.RecurrenceData : recurrence._x__xx_xx____x____x_x();
            var changes = new EventChanges();
            UpdateScope scope;
            // A changed date records the whole start DateTime. A time-only change records just the
            // picker's TimeSpan, which keeps date-only and time-only edits distinct for instance
            // updates. The end follows the same rule.
            if (calendarEvent.LocalStartDateTime.Date != startDateTime.Date)
                changes._xxx____xxx_x___xx_xx_x(EventField.StartDate, startDateTime);
            else if (calendarEvent.LocalStartDateTime.TimeOfDay != startDateTime.TimeOfDay)
                changes._xxx____xxx_x___xx_xx_x(EventField.StartTime, startTimePicker._x_xx___xx_xxx_xxx_);

            if (calendarEvent.LocalEndDateTime.Date != endDateTime.Date)
                changes._xxx____xxx_x___xx_xx_x(EventField.EndDate, endDateTime);
            else if (calendarEvent.LocalEndDateTime.TimeOfDay != endDateTime.TimeOfDay)
                changes._xxx____xxx_x___xx_xx_x(EventField.EndTime, endTimePicker._x_xx___xx_xxx_xxx_);

            if (calendarEvent.IsAllDay != allDayCheckBox.Active)
                changes._xxx____xxx_x___xx_xx_x(EventField.IsAllDay, allDayCheckBox.Active);
            if (calendarEvent.Summary != summaryBox.__x_x__x__x__x_x_xx_xxx_)
                changes._xxx____xxx_x___xx_xx_x(EventField.Summary, summaryBox.__x_x__x__x__x_x_xx_xxx_);
            if (calendarEvent.Description != descriptionBox.__x_x__x__x__x_x_xx_xxx_)
                changes._xxx____xxx_x___xx_xx_x(EventField.Description, descriptionBox.__x_x__x__x__x_x_xx_xxx_);
            if (calendarEvent.Location != location.__x_x__x__x__x_x_xx_xxx_)
                changes._xxx____xxx_x___xx_xx_x(EventField.Location, location.__x_x__x__x__x_x_xx_xxx_);
            if (calendarEvent.Color != color)
                changes._xxx____xxx_x___xx_xx_x(EventField.Color, color);
            if (calendarEvent.ReminderMinutes != _x_xxx_xxxx____x_x__x)
                changes._xxx____xxx_x___xx_xx_x(EventField.ReminderMinutes, _x_xxx_xxxx____x_x__x);
            if (calendarEvent.RecurrenceData != recurrenceData)
                changes._xxx____xxx_x___xx_xx_x(EventField.RecurrenceData, recurrenceData);

            // When no field differs, nothing is written and the owner is not refreshed.
            if (changes.___xxx_xx___xx____xx___)
                return;

            // Non-recurring entries update all instances. A confirmed recurrence edit on an
            // instance forces this-and-following. Any other recurring instance asks the user,
            // using one of two prompts chosen by the change set's flag.
            scope = UpdateScope.AllInstances;
            if (recurrenceChangedOnInstance)
            {
                scope = UpdateScope.ThisAndFollowing;
            }
            else if (calendarEvent.IsRecurringInstance)
            {
                string onlyThisText = Localizer.GetText(DecodeString("", "\u0092Ñ^~2Mä¬JçÏ"), 0, false);
                string thisAndFollowingText = Localizer.GetText(DecodeString("+ïàñ÷ËÇÕ\u0099ý\u00AD\u00AD½½\u0084©\u0083\u009A»j`\u007FuVAAQx2.<-\u0013", ""), 0, false);
                string allText = Localizer.GetText(DecodeString("", ""), 0, false);
                string cancelText = Localizer.GetText(DecodeString("", "`2ö\\\u0013Éû[?Ë\u008B\u009FP"), 0, false);
                string confirmText = Localizer.GetText(DecodeString("\u0080¼¤£±\u008BÂ¼±", "5µ\u008DJ\u0086°OÒ"), 0, false);
                string choice;
                if (changes._xx__xxxx___xx__x___x_)
                {
                    choice = __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_x______xxx_xxx_xx_x_(
                        Localizer.GetText(DecodeString(" \u0012ïìüþðÀ\u0082áß¢½½¤´\u008A\u008C·\u008Fdf{", "\u008FLJN\u008B"), 0, false),
                        Localizer.GetText(DecodeString("", ""), 0, false),
                        new[] { confirmText, cancelText });
                }
                else
                {
                    choice = __x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_x______xxx_xxx_xx_x_(
                        Localizer.GetText(DecodeString("", ""), 0, false),
                        Localizer.GetText(DecodeString("", "ªÎJ\u000C\u0087!Ôì\u0014´ÖÞ\u0086"), 0, false),
                        new[] { cancelText, onlyThisText, thisAndFollowingText, allText });
                }

                // Cancel abandons the save; the dialog closes without writing anything.
                if (choice == cancelText)
                    return;
                if (choice == onlyThisText)
                    scope = UpdateScope.ThisInstance;
                else if (choice == thisAndFollowingText)
                    scope = UpdateScope.ThisAndFollowing;
                else if (choice == allText)
                    scope = UpdateScope.AllInstances;
            }

            brain._x__x__xxx__x___x___(calendarEvent, changes, scope);
            RefreshOwner(changes._x_xx_x___x_x_x___xx_x__);
        }

        /// <summary>
        /// Always refreshes the owner's view. When dates changed and the owner's check on
        /// startDateTime returns false, it also passes the new start and range to two further owner
        /// methods.
        /// </summary>
        private void RefreshOwner(bool datesChanged)
        {
            owner._____xxxxx____xx_x_x.____xx_xx___x_x_xx__x_x();
            if (datesChanged && !owner._____xxxxx____xx_x_x._xx_xx_xx_xxxx_x_xxxx_x_(startDateTime))
            {
                owner._____xxxxx____xx_x_x.__xxx__xxxx__x__x__x_x__(startDateTime, 1);
                owner._____xxxxx____xx_x_x.__xx_xxx__xx_______xxx__(startDateTime, endDateTime, 4);
            }
        }

        /// <summary>
        /// With setFullDates, both dates and times are copied. Otherwise the stored dates stay and
        /// only hour and minute are replaced, with seconds zeroed. For example, a stored 08:15:30
        /// on day D with picker 09:45 becomes day D at 09:45:00.
        /// </summary>
        private void ApplyToEvent(CalendarEntry calendarEvent, string recurrenceData, bool setFullDates)
        {
            calendarEvent.IsAllDay = allDayCheckBox.Active;
            calendarEvent.Summary = summaryBox.__x_x__x__x__x_x_xx_xxx_;
            calendarEvent.Description = descriptionBox.__x_x__x__x__x_x_xx_xxx_;
            calendarEvent.Location = location.__x_x__x__x__x_x_xx_xxx_;
            if (setFullDates)
            {
                calendarEvent.LocalStartDateTime = startDateTime;
                calendarEvent.LocalEndDateTime = endDateTime;
            }
            else
            {
                calendarEvent.LocalStartDateTime = new DateTime(calendarEvent.LocalStartDateTime.Year, calendarEvent.LocalStartDateTime.Month,
                    calendarEvent.LocalStartDateTime.Day, startDateTime.Hour, startDateTime.Minute, 0);
                calendarEvent.LocalEndDateTime = new DateTime(calendarEvent.LocalEndDateTime.Year, calendarEvent.LocalEndDateTime.Month,
                    calendarEvent.LocalEndDateTime.Day, endDateTime.Hour, endDateTime.Minute, 0);
            }

            // With no attached source, both the id and the kind are cleared, so the entry never
            // keeps a kind without an id.
            Guid? sourceId = sourceView._x_x__x___xxx_x__x__x__?.Id;
            calendarEvent.SourceId = sourceId;
            if (sourceId.HasValue)
                calendarEvent.SourceType = sourceView._x_x__x___xxx_x__x__x__._xx_xxxxx_xxxxx_xxxxx_x;
            else
                calendarEvent.SourceType = SourceKind.None;
            calendarEvent.Color = color;
            // The reminder dismissal time is cleared only when the reminder value actually
            // changes; an unchanged reminder keeps its dismissal.
            if (calendarEvent.ReminderMinutes != _x_xxx_xxxx____x_x__x)
            {
                calendarEvent.ReminderMinutes = _x_xxx_xxxx____x_x__x;
                calendarEvent.ReminderDismissDateTime = null;
            }
            calendarEvent.RecurrenceData = recurrenceData;
        }

        /// <summary>
        /// Combines the date pickers with the time pickers for timed entries. For all-day entries
        /// it adds one day to the end date, so an all-day entry from day D to day D becomes D 00:00
        /// to D+1 00:00.
        /// </summary>
        private void ReadDateTimes()
        {
            startDateTime = startDatePicker.___x__x__xxxx_x_x__x__;
            endDateTime = endDatePicker.___x__x__xxxx_x_x__x__;
            if (!allDayCheckBox.Active)
            {
                startDateTime += startTimePicker._x_xx___xx_xxx_xxx_;
                endDateTime += endTimePicker._x_xx___xx_xxx_xxx_;
            }
            else
            {
                endDateTime += TimeSpan.FromDays(1);
            }

            // An end before the start is clamped to the start and written back to the end pickers.
            // For an all-day entry the midnight end is again displayed as the previous day.
            if (endDateTime < startDateTime)
            {
                endDateTime = startDateTime;
                endDatePicker.___x__x__xxxx_x_x__x__ = endDateTime;
                endTimePicker._x_xx___xx_xxx_xxx_ = endDateTime.TimeOfDay;
                if (allDayCheckBox.Active)
                    if (endTimePicker._x_xx___xx_xxx_xxx_.TotalSeconds == 0)
                        endDatePicker.___x__x__xxxx_x_x__x__ -= TimeSpan.FromDays(1);
            }
        }

        public void _x_xxxx_x___x_______xx__()
        {
            discardChanges = true;
        }

        /// <summary>
        /// Runs once the dialog is visible. It passes each layout row, and then the list of
        /// interactive widgets, to two helper methods.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            foreach (Widget box in layoutBoxes)
                __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_x_xxxxxx_x_x__x____(box, true);
            __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._xx__xx____xx_xxx_xxxxx_(new Widget[]
            {
                sourceView, attachButton, colorSwatch, startDatePicker, startTimePicker, endDatePicker, endTimePicker,
                allDayCheckBox, reminderCheckBox, recurrenceButton, reminderComboBox, summaryBox, descriptionBox, location
            });
        }

        /// <summary>
        /// Looks for a changed item whose id matches the attached source. With no source attached,
        /// nothing matches. The source is detached only when a match is found and that item's flag
        /// is set.
        /// </summary>
        private void OnBrainChanged(object sender, BrainChange change)
        {
            var removedItem = change.__x____x__x_x_xxx_x._xxxx_x__xx_x_x_xxx_x__x.FirstOrDefault(item =>
            {
                Guid? sourceId = sourceView._x_x__x___xxx_x__x__x__?.Id;
                if (!sourceId.HasValue)
                    return false;
                return item.__x__xx_xxx___xxx__x____ == sourceId.Value;
            });
            if (!EqualityComparer<ChangedItem>.Default.Equals(removedItem, default(ChangedItem)) && removedItem._xx___x__x_xxxx__x_x)
                _x__xx__xxx_x_x___xxx___(null, SourceKind.None);
        }

        /// <summary>
        /// An explicit color wins; otherwise the color derived from the source is used.
        /// </summary>
        private EntryColor EffectiveColor => color ?? defaultColor;

        /// <summary>
        /// A new picker is created on every click, anchored to the swatch and given both the
        /// current and the default color. While it exists, the close-permission property defers to
        /// it.
        /// </summary>
        private void ShowColorPicker()
        {
            colorPicker = new __xxxxx___x_x__xx__x__x(colorSwatch, color, defaultColor, true, 0, 0);
            colorPicker._xx__x_xxxxx____xxxxx += OnColorPicked;
            colorPicker.____x_xx_x_xxx_____xx_x(Screen);
            colorPicker.Show();
        }

        /// <summary>
        /// Stores the picker's chosen color, which may be null, and redraws the swatch so it shows
        /// EffectiveColor.
        /// </summary>
        private void OnColorPicked()
        {
            Log._x_xxxx_____xx_xxxx_xx_(LogMessage._xx_x_xx_xxxxx_xxxxx___x(DecodeString("", "ÞH\u0013oY") + colorPicker.__x_xx__x_xx_xxx__xx_xx_.ToString(), Array.Empty<object>()), 841);
            color = colorPicker.__x_xx__x_xx_xxx__xx_xx_;
            colorSwatch.QueueDraw();
        }

        /// <summary>
        /// The label text depends on the current start date. The same text goes into the tooltip,
        /// so it can still be read when the label is ellipsized. The text color follows the
        /// recurrence's flag.
        /// </summary>
        private void UpdateRecurrenceLabel()
        {
            string text = recurrence.__xx__x_xxx_xxx_xx__xx(startDatePicker.___x__x__xxxx_x_x__x__);
            recurrenceLabel.Ellipsize = EllipsizeMode.End;
            recurrenceLabel.Text = text;
            recurrenceLabel.TooltipText = text;
            recurrenceLabel.TextColor = recurrence._xxxx__x_xx__xxx_xxxx ? _x_xx____xxxxxxxx_xx__.__x_x_xx__x____xxxx_x_xx : _x_xx____xxxxxxxx_xx__._xx_xx_x_xxxxxx_xxxxx_xx;
        }

        /// <summary>
        /// Yields the popup rectangle of each date or time picker that currently has one, and
        /// nothing for the others.
        /// </summary>
        public override IEnumerable<Xwt.Rectangle> __xxxx__x__x_x_x_xxx__x
        {
            get
            {
                if (startDatePicker.___x_xxx_xxx____x__xx_xx.HasValue)
                    yield return startDatePicker.___x_xxx_xxx____x__xx_xx.Value;
                if (endDatePicker.___x_xxx_xxx____x__xx_xx.HasValue)
                    yield return endDatePicker.___x_xxx_xxx____x__xx_xx.Value;
                if (startTimePicker._x_xx_xx__xxxxx_x_x_xx_x.HasValue)
                    yield return startTimePicker._x_xx_xx__xxxxx_x_x_xx_x.Value;
                if (endTimePicker._x_xx_xx__xxxxx_x_x_xx_x.HasValue)
                    yield return endTimePicker._x_xx_xx__xxxxx_x_x_xx_x.Value;
            }
        }

        /// <summary>
        /// One logger shared by all instances of this dialog, used for the missing-entry and
        /// color-picked messages.
        /// </summary>
        private static readonly EventLogger Log = LogManager.GetLogger(DecodeString("\u000C7\u0003/\u0006\u001Aëç¾ÓûÖÇÇÕ±æ\u008A\u00A0¸\u008A\u009F¢\u008BnxjdiMNA})&\":;", ""));
    }
}
