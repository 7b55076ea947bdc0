/*
 * Runs a popup that edits one calendar event, looked up by eventId through brain. The constructor
 * builds the widgets, attaches the handlers and then fills the widgets, so the handlers are
 * already in place when LoadEvent assigns values. The date and time pickers feed the cached
 * startDateTime and endDateTime. Recurrence, color and the attached source are held in fields
 * until ClosePopup calls SaveEvent, which it skips when Cancel has set skipSave. While a question
 * box or the Windows source menu is open, blockClose is raised so that CanClose refuses to let the
 * popup close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _x_x_xxxx_x__x___xxx_x_x : RoundedPopupWindow, CancellableDialog
    {
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Log = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decode("", ""));
        /// <summary>
        /// Supplies the event and its sources, and the flag that every input's Sensitive is set
        /// from; its change event is handled by OnBrainChanged.
        /// </summary>
        private WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx brain;
        /// <summary>
        /// The calendar view. Its member object holds the edited event id while the popup is open
        /// and is refreshed after a save.
        /// </summary>
        private _x_x_x_xx_x_____x__xx___ calendar;
        /// <summary>
        /// Preselected reminder choice. SaveEvent also passes this value as the TimeoutInvoke
        /// argument when an existing event's summary is blank.
        /// </summary>
        private const int DefaultReminderMinutes = 10;
        private const int RowHeight = 35;
        private WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ summary;
        private CheckBox allDayCheck;
        private CheckBox reminderCheck;
        private Button recurrenceButton;
        private Label recurrenceLabel;
        private ComboBox reminderCombo;
        private _____x_____xxx__x__x_xx_ startDate;
        private _xx_xx__x__xx__xxxxxx__ startTime;
        private _____x_____xxx__x__x_xx_ endDate;
        private _xx_xx__x__xx__xxxxxx__ endTime;
        private WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ location;
        private WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ description;
        private __x_____x_xxxxxx_x_x_xx_ sourceMenuButton;
        private _xx__xx_xxx_x____xxx___ sourceView;
        private Label recurringInstanceLabel;
        private Menu sourceMenu;
        /// <summary>
        /// Raised around question boxes, during SaveEvent and while the Windows source menu is
        /// open; CanClose returns false while it is set.
        /// </summary>
        private bool blockClose;
        private _xx_xx__xx_xxx_xxx__x__x colorPicker;
        private WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x defaultColor;
        private DrawCallbackCanvas colorSwatch;
        private Guid eventId;
        /// <summary>
        /// Combined date and time values, refreshed by ReadDateTimes. KeepDurationOnStartChange
        /// reads them before refreshing them to get the old duration.
        /// </summary>
        private DateTime startDateTime;
        private DateTime endDateTime;
        /// <summary>
        /// Null means no explicit color, and EffectiveColor falls back to defaultColor.
        /// </summary>
        private WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x? color;
        /// <summary>
        /// Set by Cancel; ClosePopup then skips SaveEvent.
        /// </summary>
        private bool skipSave;
        /// <summary>
        /// Set by LoadEvent when no event exists for eventId. SaveEvent then creates an event, and
        /// ClosePopup calls the calendar's member method.
        /// </summary>
        private bool isNewEvent;
        private WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x recurrence;
        /// <summary>
        /// Set when the recurrence is edited on a later occurrence, so that SaveEvent uses the
        /// ThisAndFollowing scope without asking.
        /// </summary>
        private bool recurrenceChangedOnInstance;
        private const int DefaultWidth = 358;
        private const int DescriptionLineHeight = 20;
        private const double PickerWidth = 75;
        /// <summary>
        /// Latest heights reported by the three text fields, summed by UpdateHeight.
        /// </summary>
        private float summaryHeight;
        private float descriptionHeight;
        private float locationHeight;
        private List<Widget> themedWidgets = new List<Widget>();
        /// <summary>
        /// Reminder choices in minutes, in the same order as the combo items, so SelectedIndex
        /// indexes this array. For example, 1440 is one day and 10080 is one week.
        /// </summary>
        private int[] reminderMinuteOptions = new int[] { 5, 10, 30, 60, 120, 240, 480, 1440, 2880, 4320, 5760, 7200, 8640, 10080, 20160, 30240, 40320 };
        /// <summary>
        /// Starting height on each platform. The extra 20 for recurring instances is added on top
        /// of it.
        /// </summary>
        private readonly int initialHeight = WelreLio.Common.ClientInfo.IsMacOS ? 251 : 228;
        /// <summary>
        /// Base that UpdateHeight adds the field heights to. It is 81 less than initialHeight on
        /// both platforms.
        /// </summary>
        private readonly int fixedHeight = WelreLio.Common.ClientInfo.IsMacOS ? 170 : 147;
        public _x_x_xxxx_x__x___xxx_x_x(Widget parent, WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx brain, _x_x_x_xx_x_____x__xx___ calendar, Guid eventId) : base(parent)
        {
            this.brain = brain;
            this.calendar = calendar;
            this.eventId = eventId;
            // CalendarEvent may be null here; BuildLayout then adds no occurrence row and
            // LoadEvent sets the popup up for a new event.
            var calendarEvent = brain.___x___________xxx_x__x(this.eventId).CalendarEvent;
            BuildLayout(calendarEvent);
            WireEvents();
            LoadEvent(calendarEvent);
        }
        private void WireEvents()
        {
            Shown += OnShown;
            // Every editing input takes Sensitive from this same brain call, so all of them are
            // enabled or disabled together.
            allDayCheck.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            allDayCheck.Toggled += (sender, e) =>
            {
                startTime.Visible = !allDayCheck.Active;
                endTime.Visible = !allDayCheck.Active;
                // End pickers for all-day events hold the last day, while ReadDateTimes adds one
                // day to it. For example, a timed event from day 5 00:00 to day 6 00:00 shows end
                // day 6. Ticking all-day moves the end to day 5, and the added day restores the
                // same end instant.
                if (endTime._xxxx__xxx__xxx____xxxx.TotalSeconds == 0)
                {
                    if (allDayCheck.Active)
                    {
                        endDate._xx_x_xx__x_x__xx__xxx_ -= TimeSpan.FromDays(1);
                    }
                    else
                    {
                        endDate._xx_x_xx__x_x__xx__xxx_ += TimeSpan.FromDays(1);
                    }
                }
            };
            summary.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            summary.KeyPressed += OnFieldKeyPressed;
            description.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            description.KeyPressed += OnFieldKeyPressed;
            location.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            location.KeyPressed += OnFieldKeyPressed;
            reminderCheck.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            reminderCheck.Toggled += (sender, e) =>
            {
                reminderCombo.Visible = reminderCheck.State == CheckBoxState.On;
            };
            startDate.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            startTime.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            endDate.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            endTime.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            // Moving the start shifts the end to keep the duration. Moving the end only re-reads
            // and clamps it. Both then refresh the end-time minimum.
            startDate.__xx__x_xx___x_x__x_xx_x += (sender, e) =>
            {
                KeepDurationOnStartChange();
                UpdateEndTimeMinimum();
            };
            startTime._x___x__xxx____x__x_x_x_ += (sender, e) =>
            {
                KeepDurationOnStartChange();
                UpdateEndTimeMinimum();
            };
            endDate.__xx__x_xx___x_x__x_xx_x += (sender, e) =>
            {
                ReadDateTimes();
                UpdateEndTimeMinimum();
            };
            endTime._x___x__xxx____x__x_x_x_ += (sender, e) =>
            {
                ReadDateTimes();
                UpdateEndTimeMinimum();
            };
            sourceMenuButton._x_xxxx______x_xx___xxxx += (sender, e) =>
            {
                sourceMenu = __xxx_x__xx_x_x__xx_xx__._xx____xxxx_xx____xxxx_x(sourceMenuButton);
                // On Windows the button keeps its flag set and closing stays blocked until the
                // menu's Closed event. That event also nulls sourceMenu, so ClosePopup skips
                // disposing it.
                if (WelreLio.Common.ClientInfo.IsWindows)
                {
                    sourceMenuButton._x_xx__xx_____xxxx__ = true;
                    blockClose = true;
                    sourceMenu.Closed += (menuSender, menuArgs) =>
                    {
                        sourceMenuButton._x_xx__xx_____xxxx__ = false;
                        blockClose = false;
                        sourceMenu = null;
                    };
                }
            };
            sourceView.__xxxx_x_xxxx___xx__x_x_ += (sender, e) =>
            {
                brain._xx___xx__x_xx__x_x_x(sourceView._x_x_xx__xx____xxx_xxxxx);
            };
            sourceView.___x__xxxxxxxxx____xx_x_ += (sender, e) =>
            {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x.___x_x__x___x_xx____xxx_>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };
            colorSwatch.ButtonReleased += (sender, e) =>
            {
                ShowColorPicker();
            };
            // Lets OnBrainChanged detach the source when brain reports a matching change.
            brain._xx_x____xx__x__x___x___._xx__x_____xxx_xxxxx_x_ += OnBrainChanged;
        }
        public _xx__xx_xxx_x____xxx___ ___x___xx___x__xxx_x_x => sourceView;
        /// <summary>
        /// Disposes an open source menu first, then saves unless cancelled, then releases the
        /// calendar's edited-event id before the base class closes the window.
        /// </summary>
        public override void ClosePopup(bool immediate)
        {
            if (sourceMenu != null)
            {
                sourceMenu.Dispose();
            }
            if (!skipSave)
            {
                // Raised before SaveEvent, because SaveEvent may show a scope question box during
                // the close.
                blockClose = true;
                SaveEvent();
            }
            if (isNewEvent)
            {
                // For a new event, this calendar call happens whether or not SaveEvent stored
                // anything, for example when the summary was blank.
                calendar._____xxxxxxx__xx__x____x._x_xx___x__xxxxxxxx_x__();
            }
            // Clears the id that LoadEvent registered.
            calendar._____xxxxxxx__xx__x____x._xxx_xxx_xx_xx_xx_____x_ = null;
            base.ClosePopup(immediate);
        }
        /// <summary>
        /// Stores the dialog's result and moves the pickers onto its start date, keeping the
        /// event's length in days.
        /// </summary>
        private void OnRecurrenceChosen(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x chosen)
        {
            recurrence = chosen;
            if (startDate._xx_x_xx__x_x__xx__xxx_ != recurrence._x____x_xxx__xx_xxx_x_)
            {
                // For example, with start on day 3, end on day 5 and a recurrence start on day 10,
                // the end becomes day 12.
                var duration = endDate._xx_x_xx__x_x__xx__xxx_ - startDate._xx_x_xx__x_x__xx__xxx_;
                startDate._xx_x_xx__x_x__xx__xxx_ = recurrence._x____x_xxx__xx_xxx_x_;
                endDate._xx_x_xx__x_x__xx__xxx_ = recurrence._x____x_xxx__xx_xxx_x_ + duration;
            }
            if (recurrence.__xxx___xx___xxxx_x__x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx_x__x__x_xx_xxx____.Weekly)
            {
                // For weekly rules the start date advances one day at a time until its weekday is
                // in the chosen set. For example, a Monday start with {Wednesday, Friday} moves
                // two days to Wednesday. The end date is not moved by this loop.
                while (!recurrence.__xx_xx_xxxx__x_x__x__.Contains(startDate._xx_x_xx__x_x__xx__xxx_.DayOfWeek))
                {
                    startDate._xx_x_xx__x_x__xx__xxx_ = startDate._xx_x_xx__x_x__xx__xxx_.AddDays(1);
                }
            }
            UpdateRecurrenceLabel();
        }
        /// <summary>
        /// Opens the recurrence dialog under the button, first asking for confirmation where an
        /// existing rule or a later occurrence would be affected.
        /// </summary>
        private void OnRecurrenceButtonClicked(object sender, EventArgs e)
        {
            var calendarEvent = brain.___x___________xxx_x__x(eventId).CalendarEvent;
            // When the recurrence's flag is set, the user is asked first. The cancel answer
            // returns with nothing changed, and the other answer replaces the rule with a fresh
            // default one.
            if (recurrence._xxxxxx_x___xx_x_xx_x)
            {
                var cancelOption = _x___xx__x_____x__xxxxxx.GetText(Decode("ÛÕÓÚÚÒí\u0084¾", ""), 0, false);
                blockClose = true;
                var answer = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(_x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 0, false), _x___xx__x_____x__xxxxxx.GetText(Decode("", "ël¹X\u0086ç${&Èw"), 0, false), new string[] { cancelOption, _x___xx__x_____x__xxxxxx.GetText(Decode("", "\"èëÏ\t\u0081rFqRáþ\u009C"), 0, false) });
                blockClose = false;
                if (answer == cancelOption)
                    return;
                recurrence = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x();
            }
            else if (calendarEvent != null && calendarEvent.IsRecurringInstance)
            {
                // BuildLayout shows this index plus one as the occurrence number, so index 0 is
                // the first occurrence and only later ones get the question.
                if (calendarEvent._xx_x___xxx__xxx_x_xxxx(brain.___x_xxxxx_x___xx____x_(calendarEvent)) > 0)
                {
                    var cancelOption = _x___xx__x_____x__xxxxxx.GetText(Decode("SmkRBZ\u0015\u0001(>4;\t", ""), 0, false);
                    blockClose = true;
                    var answer = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(_x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 0, false), _x___xx__x_____x__xxxxxx.GetText(Decode("", "=ÛB°.\u001DNql\u0096Ô["), 0, false), new string[] { cancelOption, _x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 0, false) });
                    blockClose = false;
                    if (answer == cancelOption)
                        return;
                }
                // Makes SaveEvent apply the edit to this and following occurrences without asking
                // again.
                recurrenceChangedOnInstance = true;
            }
            // The dialog starts from the current start date, and OnRecurrenceChosen receives its
            // result.
            recurrence._x____x_xxx__xx_xxx_x_ = startDate._xx_x_xx__x_x__xx__xxx_;
            var dialog = new __x___xxx_xx___x__xx__(Content, recurrence, OnRecurrenceChosen);
            var anchor = _xxxxx_____x_xxxx___x.Platform.__x_x__xx___xxxxx_x_x___(recurrenceButton);
            // Moves the anchor's top edge to its bottom, so the dialog opens directly below the
            // recurrence button.
            anchor.Y += anchor.Height;
            dialog.Location = anchor.Location;
            dialog.Show();
            dialog._____xx_x_x___xxxx___xxx(Screen);
        }
        private void DrawColorSwatch(Xwt.Drawing.Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            // Pulls the rectangle half a unit inward on each side. FillPreserve keeps this path so
            // that the separator-colored outline is stroked on the same rectangle.
            context.Rectangle(bounds.Inflate(-0.5, -0.5));
            context.SetColor(_x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(EffectiveColor));
            context.FillPreserve();
            context.SetColor(_x__xx__xx__xxxx_xx__x_.Separator);
            context.Stroke();
        }
        private void OnShown(object sender, EventArgs e)
        {
            foreach (var widget in themedWidgets)
            {
                // Applies the platform call to each row collected in themedWidgets during
                // BuildLayout, once the window is shown.
                _xxxxx_____x_xxxx___x.Platform.__x_xx_x_xx___xx_xx_x_x_(widget, true);
            }
            _xxxxx_____x_xxxx___x.Platform._x__x_xx_xx_x_xx_____x_x(new Widget[] { sourceView, sourceMenuButton, colorSwatch, startDate, startTime, endDate, endTime, allDayCheck, reminderCheck, recurrenceButton, reminderCombo, summary, description, location });
        }
        private void OnBrainChanged(object sender, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x____xxxxx__x__xx e)
        {
            // FirstOrDefault yields the default value when no change matches the source's Id, and
            // also when no source is attached and the Id compares as null. Only a match with its
            // flag set detaches the source.
            var change = e._x__xx____xxxxx_xx.____xxx___xxxx___x___x__.FirstOrDefault(item => item.___xxx_x_x_x___x_xxxxx__ == sourceView._x_x_xx__xx____xxx_xxxxx?.Id);
            if (!EqualityComparer<WelreLio._xxxx__x__xxx_xx_xx_x_x_.____xxx___xxxx_x___xx>.Default.Equals(change, default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.____xxx___xxxx_x___xx)) && change._xx_x_______xxxx_x___x)
            {
                _xx_x__xxx____x__xxxxx(null, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.None);
            }
        }
        /// <summary>
        /// The explicit color wins; otherwise the source's color found by GetSourceColor is used.
        /// </summary>
        private WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x EffectiveColor => color ?? defaultColor;
        private void ShowColorPicker()
        {
            // A new picker is created on each click, seeded with the explicit color (possibly
            // null) and the default color.
            colorPicker = new _xx_xx__xx_xxx_xxx__x__x(colorSwatch, color, defaultColor, true, 0, 0);
            colorPicker.__xxx_xxx_xxx_x_x_____x += OnColorPicked;
            colorPicker._____xx_x_x___xxxx___xxx(Screen);
            colorPicker.Show();
        }
        private void OnColorPicked()
        {
            Log._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("", "yq©>") + colorPicker.__x_x___xx_xx__xx_xxx__x.ToString(), Array.Empty<object>()), 841);
            // Only the field and the swatch change here; the event receives the color when
            // SaveEvent compares it with the stored one.
            color = colorPicker.__x_x___xx_xx__xx_xxx__x;
            colorSwatch.QueueDraw();
        }
        private void UpdateRecurrenceLabel()
        {
            // The recurrence's text depends on the current start date, so this is re-run after the
            // start is moved in OnRecurrenceChosen.
            var text = recurrence.__x___xx_____x____x__xxx(startDate._xx_x_xx__x_x__xx__xxx_);
            recurrenceLabel.Ellipsize = EllipsizeMode.End;
            recurrenceLabel.Text = text;
            recurrenceLabel.TooltipText = text;
            // The label color follows the same recurrence flag that OnRecurrenceButtonClicked asks
            // about.
            recurrenceLabel.TextColor = recurrence._xxxxxx_x___xx_x_xx_x ? _x__xx__xx__xxxx_xx__x_.__x_xxx_x_xxx___x___xx__ : _x__xx__xx__xxxx_xx__x_._____xx_____x__x__xx_x;
        }
    }
}
