/*
 * Edits a single calendar event, or creates one when the data provider has no event for the given
 * id. The constructor builds the widget rows, wires their handlers, then fills them from the
 * stored event or from the owner's current selection. While the dialog is open, date and time
 * edits go through ReadDateTimes, OnStartChanged and UpdateEndTimeBase, which keep the cached
 * _start and _end consistent with the pickers. On close, Save runs unless the dialog was
 * cancelled. For a new event it adds the event; for an existing one it builds a change set against
 * the stored event, asks for a scope when the event is a recurring instance, and hands the result
 * to the data provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    /// <summary>
    /// A dialog for editing an event on the calendar
    /// </summary>
    public class __x__x___x_x_x__xx___ : _xxxx_xx__x_xxx___x_xx_x, CancellableDialog
    {
        public Guid _xx_____xx___xxxxxxxx_ => _eventId;

        /// <summary>
        /// Null while the reminder box is unchecked; otherwise the table entry at the combo's
        /// selected index, so index 1 gives 10. BuildLayout and LoadEvent always set SelectedIndex
        /// through FindReminderIndex, so the index stays within the table.
        /// </summary>
        public int? _x_xxxxxxx_xxxx__xxx_xxx => _reminderCheck.State == CheckBoxState.On ? _reminderMinutes[_reminderCombo.SelectedIndex] : (int?)null;

        /// <summary>
        /// Rows that OnShown asks the platform to refit: the main box, the date row, the options
        /// row and the recurrence row. The optional occurrence row and the text boxes are not
        /// included.
        /// </summary>
        private readonly List<Widget> _rows = new List<Widget>();
        /// <summary>
        /// Reminder choices in minutes, in the same order as the combo items built from them, so a
        /// combo index is also an index into this array. For example, 1440 is one day and 10080 is
        /// one week.
        /// </summary>
        private readonly int[] _reminderMinutes = new int[] { 5, 10, 30, 60, 120, 240, 480, 1440, 2880, 4320, 5760, 7200, 8640, 10080, 20160, 30240, 40320 };

        /// <summary>
        /// Turns text into a new string by XORing each character with a value derived from the key
        /// and the character's position.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to a char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7i) mod
                // 255; with seed 100, position 2 uses (100 + 14) % 255 = 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Unscramble("", ""));

        public _x__xx_____x__xxxx_x_x_x ___x_x___x_xx___xx__xxx_ => _sourcePicker;

        private const int DefaultReminderMinutes = 10;
        /// <summary>
        /// Used as the dialog height before any text box has reported its measured height.
        /// </summary>
        private readonly int _initialHeight = global::WelreLio.Common.RuntimeOptions.IsWindows ? 251 : 228;
        /// <summary>
        /// UpdateHeight adds the three measured text heights to this value; on both platforms it is
        /// 81 less than the initial height.
        /// </summary>
        private readonly int _baseHeight = global::WelreLio.Common.RuntimeOptions.IsWindows ? 170 : 147;
        private const int DialogWidth = 358;
        /// <summary>
        /// Passed as the first argument to the description box's setup call in BuildLayout.
        /// </summary>
        private const int DescriptionPadding = 20;

        private WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx _dataProvider;
        /// <summary>
        /// Supplies the default start and end for new events, receives the edited event id, and is
        /// refreshed and navigated after a save.
        /// </summary>
        private ___xxxxx_xx________xxx _owner;
        private WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_ _summaryBox;
        private CheckBox _allDayCheck;
        private CheckBox _reminderCheck;
        private Button _recurrenceButton;
        private Label _recurrenceLabel;
        private ComboBox _reminderCombo;
        private const double DateTimeFieldWidth = 75;
        private __xxxxxx_xx__x___xxx_ _startDate;
        private _xx_x_____xx_xx________ _startTime;
        private __xxxxxx_xx__x___xxx_ _endDate;
        private _xx_x_____xx_xx________ _endTime;
        private WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_ location;
        private WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_ _descriptionBox;
        private _x__x_x__xxxxxxx_xx___x _menuButton;
        private _x__xx_____x__xxxx_x_x_x _sourcePicker;
        private Label _occurrenceLabel;

        private Xwt.Menu _menu;

        /// <summary>
        /// These three hold the last heights reported by the summary, description and location
        /// boxes; UpdateHeight sums them.
        /// </summary>
        private float _summaryHeight;
        private float _descriptionHeight;
        private float _locationHeight;

        /// <summary>
        /// True while a prompt or, under UI testing, the title-bar menu is open; it makes the
        /// overridden boolean property report false. The close path also sets it before Save and
        /// does not reset it.
        /// </summary>
        private bool _modalOpen = false;
        /// <summary>
        /// Null until the swatch is first clicked; a new popup replaces it on every click.
        /// </summary>
        private ColorPickerPopup _colorPicker;

        /// <summary>
        /// The source's color, computed by GetSourceColor in LoadEvent; it is drawn whenever _color
        /// is null.
        /// </summary>
        private WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ _defaultColor;
        private _xxxxxxx____x_x_____x_x_ _colorSwatch;
        /// <summary>
        /// LoadEvent guarantees this is never null afterwards, because it falls back to a new empty
        /// recurrence.
        /// </summary>
        private WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.____x_x_xx____xx_x_xx_x_ _recurrence;
        private Guid _eventId;
        /// <summary>
        /// _start and _end are the combined date and time values last computed by ReadDateTimes.
        /// OnStartChanged reads the old pair to keep the event's duration.
        /// </summary>
        private DateTime _start;
        private DateTime _end;
        /// <summary>
        /// Null means no explicit color, so EffectiveColor falls back to _defaultColor.
        /// </summary>
        private WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? _color;
        /// <summary>
        /// Set by the public method near the end of the class; when set, the close path skips Save.
        /// </summary>
        private bool _cancelled = false;
        /// <summary>
        /// True only when the provider returned no event for the id, so Save adds an event instead
        /// of updating one.
        /// </summary>
        private bool _isNew;

        /// <summary>
        /// Set when the recurrence editor was opened from a recurring instance; Save then forces
        /// the ThisAndAllFuture scope without asking.
        /// </summary>
        private bool _recurrenceChangedFromInstance;

        public __x__x___x_x_x__xx___(Widget parent, WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx dataProvider, ___xxxxx_xx________xxx owner, Guid eventId)
            : base(parent)
        {
            _dataProvider = dataProvider;

            _owner = owner;

            _eventId = eventId;

            // The lookup may yield a null event, and LoadEvent treats that as a new event.
            var calendarEvent = dataProvider._x___xxxx_xxx_xxx_x_xx_x(_eventId).CalendarEvent;
            // WireEvents attaches to widgets that BuildLayout creates, so this order must hold.
            // LoadEvent comes last and ends by syncing _start and _end with the loaded fields.
            BuildLayout(calendarEvent);
            WireEvents();
            LoadEvent(calendarEvent);
        }

        private void WireEvents()
        {
            this.Shown += OnShown;

            // Each editing control is enabled only when this provider call returns true.
            _allDayCheck.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            // In all-day mode the time pickers are hidden and the end is stored exclusive:
            // ReadDateTimes adds a day. When the end time is midnight, the end date is shifted so
            // the displayed date stays inclusive. A timed end on day 6 at 00:00 shows as day 5
            // once all-day is on, and ReadDateTimes turns it back into day 6 at midnight.
            _allDayCheck.Toggled += delegate
            {
                _startTime.Visible = !_allDayCheck.Active;
                _endTime.Visible = !_allDayCheck.Active;
                if (_endTime.__xx_x_xxxx_xxxxxx__x__x.TotalSeconds == 0)
                {
                    if (_allDayCheck.Active)
                    {
                        _endDate._________x__x____x__x___ -= TimeSpan.FromDays(1);
                    }
                    else
                    {
                        _endDate._________x__x____x__x___ += TimeSpan.FromDays(1);
                    }
                }
            };
            _reminderCheck.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            // The combo is visible only while the reminder box is On.
            _reminderCheck.Toggled += delegate { _reminderCombo.Visible = (_reminderCheck.State == CheckBoxState.On); };
            _summaryBox.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            _summaryBox.KeyPressed += OnTextKeyPressed;
            _descriptionBox.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            _descriptionBox.KeyPressed += OnTextKeyPressed;
            location.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            location.KeyPressed += OnTextKeyPressed;
            _startDate.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            _startTime.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            _endDate.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            _endTime.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            //keep times consistent
            _startDate._xx_x__xx_x_x_x_____xxxx += delegate
            {
                OnStartChanged();
                UpdateEndTimeBase();
            };
            _startTime.___x__x______x_x_xx__x_ += delegate
            {
                OnStartChanged();
                UpdateEndTimeBase();
            };
            _endDate._xx_x__xx_x_x_x_____xxxx += delegate
            {
                ReadDateTimes();
                UpdateEndTimeBase();
            };
            _endTime.___x__x______x_x_xx__x_ += delegate
            {
                ReadDateTimes();
                UpdateEndTimeBase();
            };

            //Events from title bar
            _menuButton._xx_x_xxx_xxxxxxxx_x__ += delegate
            {
                // The menu is rebuilt on every click; only under UI testing are the button state
                // and _modalOpen tracked until the menu closes.
                _menu = _x_xxxxxxxxx_xxx_x_xx_x._x_xxx_xx__xxxxx_x_x___x(_menuButton);
                if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
                {
                    _menuButton._x_x_xx____x__xxx_xx____ = true;
                    _modalOpen = true;
                    _menu.Closed += delegate
                    {
                        _menuButton._x_x_xx____x__xxx_xx____ = false;
                        _modalOpen = false;
                        _menu = null;
                    };
                }
            };
            _sourcePicker._x_x_x______x_xx__xx__x_ += delegate
            {
                // Passes the picker's current source to the data provider whenever the picker
                // raises this event.
                _dataProvider._xx__xx_x_xxx_xxx_xx__(_sourcePicker._____x_xxxx__x_xx_xxxx__);
            };
            _sourcePicker._x___xx_x_x____x__xxxxx_ += delegate
            {
                _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_._x_xxxx_xxx__x____xx_xx>().
                    _xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));
            };

            _colorSwatch.ButtonReleased += (sender, e) =>
            {
                ShowColorPicker();
            };

            // Lets OnCalendarEventChanged clear the picker when the selected source is reported in
            // a change notification.
            _dataProvider.___x_x_xx__x___x_______x._x_x_x_x_x_xx_xx_____x_ += OnCalendarEventChanged;
        }

        /// <summary>
        /// Disposes any open menu, then saves unless cancelled, setting _modalOpen first so the
        /// dismiss check reports false while Save may show prompts. It then notifies the owner for
        /// new events and clears the id that LoadEvent stored on the owner before calling the base
        /// close.
        /// </summary>
        public override void __xxxxxx__x__xx_x___x_x(bool _xxx_xxx_x___xxxxxxx__xx)
        {
            _menu?.Dispose();

            if (!_cancelled)
            {
                _modalOpen = true;
                Save();
            }

            if (_isNew)
            {
                _owner._xx_xxxxx_x_xx_____xx__x.__xxxxx___xxxx_x__x_____();
            }
            _owner._xx_xxxxx_x_xx_____xx__x._x_xx_x_x______xx_x__xxx = null;

            base.__xxxxxx__x__xx_x___x_x(_xxx_xxx_x___xxxxxxx__xx);
        }

        /// <summary>
        /// Callback from the recurrence window. If the chosen recurrence start differs from the
        /// start date, both dates move together and keep their gap; for example, a 2-day event
        /// moved from day 3 to day 10 ends on day 12. For weekly rules the start date is then
        /// advanced one day at a time until its weekday is in the rule's day set.
        /// </summary>
        private void OnRecurrenceChanged(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.____x_x_xx____xx_x_xx_x_ recurrence)
        {
            _recurrence = recurrence;
            if (_startDate._________x__x____x__x___ != _recurrence.___x_______xxx_x_xxxx__x)
            {
                TimeSpan duration = _endDate._________x__x____x__x___ - _startDate._________x__x____x__x___;
                _startDate._________x__x____x__x___ = _recurrence.___x_______xxx_x_xxxx__x;
                _endDate._________x__x____x__x___ = _recurrence.___x_______xxx_x_xxxx__x + duration;
            }
            if (_recurrence.____xx____xxx__xx__xxx_ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxx__x_x_x_____x_xx.Weekly)
            {
                while (!_recurrence._xxx___xx__xxx___x___xx_.Contains(_startDate._________x__x____x__x___.DayOfWeek))
                {
                    _startDate._________x__x____x__x___ = _startDate._________x__x____x__x___.AddDays(1);
                }
            }
            // The label text depends on both the recurrence and the start date, so it is refreshed
            // after either may have changed.
            UpdateRecurrenceLabel();
        }

        /// <summary>
        /// Before the recurrence editor opens, one prompt may appear. If the event already recurs,
        /// the user is asked first and the recurrence is replaced by a new empty one unless they
        /// cancel. If this is a later occurrence of a recurring event (index above 0), the user is
        /// also asked, and _recurrenceChangedFromInstance is set so Save limits the scope to this
        /// and future occurrences.
        /// </summary>
        private void OnRecurrenceButtonClicked(object sender, EventArgs e)
        {
            var calendarEvent = _dataProvider._x___xxxx_xxx_xxx_x_xx_x(_eventId).CalendarEvent;
            if (_recurrence._x__xx___xxxx_x__x___xx)
            {
                string cancel = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", ""), 0, false);
                _modalOpen = true;
                // The prompt returns the label of the pressed button, so the result is compared
                // against the cancel string rather than an index.
                string choice = __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(
                    WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("\u00A0\u0092no}qqC\u0003f^!<\"%7\u000B\u000B6\u000Cäæû", "ÈnÌðè:÷"), 0, false),
                    WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("xZW$$&88J9\u0017\u001AõõüðòÀÏôÊÍ©¿", "µ¦äê^it\u008Býx"), 0, false),
                    new string[] { cancel, WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("gYGN.&a\u000F8\u0017", ""), 0, false) });
                _modalOpen = false;
                if (choice == cancel)
                {
                    return;
                }
                _recurrence = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.____x_x_xx____xx_x_xx_x_();
            }
            else if (calendarEvent != null && calendarEvent.IsRecurringInstance)
            {
                // Only occurrences after the first are asked; for the first occurrence (index 0)
                // the flag is set without a prompt.
                if (calendarEvent._x_______x_x_x_x__xx__x_(_dataProvider._xx_x_xx__xx_xx___xx__(calendarEvent)) > 0)
                {
                    string cancel = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", ""), 0, false);
                    _modalOpen = true;
                    string choice = __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("\u0015!\"31\r\u0005\u0017WÒâíàîÑÃßßú°¨º¯", ""), 0, false),
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("áÕ®¯½±±\u0083Ã¡\u008Bgke}MCNAI0,>4;,\u0002:\u0014òüîøþÁ", ""), 0, false),
                        new string[] { cancel, WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("þ¶¾¥·±È¢¿", ""), 0, false) });
                    _modalOpen = false;
                    if (choice == cancel)
                    {
                        return;
                    }
                }
                _recurrenceChangedFromInstance = true;
            }
            // Seeds the editor with the current start date so its rule begins where the event
            // does.
            _recurrence.___x_______xxx_x_xxxx__x = _startDate._________x__x____x__x___;
            var recurrenceWindow = new ___xxx___x___xx__x____x(Content, _recurrence, OnRecurrenceChanged);
            Rectangle bounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(_recurrenceButton);
            // Places the window directly under the button by moving the button's bounds down by
            // their own height.
            bounds.Y += bounds.Height;
            recurrenceWindow.Location = bounds.Location;
            recurrenceWindow.Show();
            recurrenceWindow.__x_xx____x_x__xxxx__xx(Screen);
        }

        /// <summary>
        /// Insetting the bounds by half a unit lets the one-unit outline fall on whole pixels; the
        /// rectangle is filled with EffectiveColor and then outlined with the same path.
        /// </summary>
        private void DrawColorSwatch(Context ctx, Rectangle dirtyRect, Rectangle bounds)
        {
            Rectangle rect = bounds.Inflate(-0.5, -0.5);
            ctx.Rectangle(rect);
            ctx.SetColor(_x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(EffectiveColor));
            ctx.FillPreserve();
            ctx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__x_x___xxxx____xx_xx);
            ctx.Stroke();
        }

        /// <summary>
        /// While start and end fall on the same date value, the start time is passed to the end
        /// time picker; for different dates the property is cleared to null.
        /// </summary>
        private void UpdateEndTimeBase()
        {
            if (_startDate._________x__x____x__x___ == _endDate._________x__x____x__x___)
            {
                _endTime.___________xx_xxx___xx = _startTime.__xx_x_xxxx_xxxxxx__x__x;
            }
            else
            {
                _endTime.___________xx_xxx___xx = null;
            }
        }

        /// <summary>
        /// The duration must be taken from the cached values before ReadDateTimes overwrites them.
        /// For example, with 09:00–10:30 cached and the start moved to 11:00, the end becomes 12:30
        /// and is written back to both end pickers. In all-day mode the new end is midnight, so the
        /// shown end date is moved back one day to stay inclusive.
        /// </summary>
        private void OnStartChanged()
        {
            TimeSpan duration = _end - _start;
            ReadDateTimes();
            _end = _start + duration;
            _endDate._________x__x____x__x___ = _end;
            _endTime.__xx_x_xxxx_xxxxxx__x__x = _end.TimeOfDay;
            if (_allDayCheck.Active)
            {
                if (_endTime.__xx_x_xxxx_xxxxxx__x__x.TotalSeconds == 0)
                {
                    _endDate._________x__x____x__x___ -= TimeSpan.FromDays(1);
                }
            }
        }

        /// <summary>
        /// Builds the rows from top to bottom: source picker with menu button and color swatch,
        /// start and end pickers, all-day and reminder options, an occurrence row for recurring
        /// instances only, the recurrence button and label, then summary, location and description
        /// boxes.
        /// </summary>
        private void BuildLayout(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x calendarEvent)
        {
            Width = DialogWidth;
            Height = _initialHeight;
            Padding = 0;
            var mainBox = new VBox { Spacing = 0 };
            _rows.Add(mainBox);
            Content = mainBox;

            var titleRow = new HBox { MarginLeft = 10, MarginRight = 10, MarginTop = 10 };
            mainBox.PackStart(titleRow);
            _sourcePicker = new _x__xx_____x__xxxx_x_x_x(_dataProvider, null, null);
            _sourcePicker.HeightRequest = 30;
            titleRow.PackStart(_sourcePicker, true);
            _menuButton = new _x__x_x__xxxxxxx_xx___x(Unscramble("ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(DyzELC\u0019|08'5\u000F\u001BA7\u001Eðâý÷\u008E×ÀÒ", ""), (string)null)
            {
                _xx_x____xxx_x_____x_ = true,
                MinWidth = 24,
                MinHeight = 24
            };
            if (global::WelreLio.Common.RuntimeOptions.IsWindows)
            {
                _menuButton.MarginTop = 4;
                _menuButton.MarginBottom = 4;
            }
            titleRow.PackStart(_menuButton);
            _colorSwatch = new _xxxxxxx____x_x_____x_x_(DrawColorSwatch) { WidthRequest = 18, MarginTop = 6, MarginBottom = 6 };
            titleRow.PackStart(_colorSwatch);
            _colorSwatch.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();

            var dateRow = new HBox { MarginLeft = 10, MarginRight = 10, MarginTop = 5 };
            mainBox.PackStart(dateRow);
            _rows.Add(dateRow);
            _startDate = new __xxxxxx_xx__x___xxx_ { WidthRequest = DateTimeFieldWidth, __xx____x__x_x_xxx_xxx__ = 36500 };
            dateRow.PackStart(_startDate);
            _startTime = new _xx_x_____xx_xx________ { WidthRequest = DateTimeFieldWidth };
            dateRow.PackStart(_startTime);
            dateRow.PackStart(new __xxx__x______x_x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("Ã÷ÈÉßÓ¯\u00ADá\u0082²", "\u008CÈ\u001F#w"), 0, false)));
            _endDate = new __xxxxxx_xx__x___xxx_ { WidthRequest = DateTimeFieldWidth, __xx____x__x_x_xxx_xxx__ = 36500 };
            dateRow.PackStart(_endDate);
            _endTime = new _xx_x_____xx_xx________ { WidthRequest = DateTimeFieldWidth };
            dateRow.PackStart(_endTime);

            var optionsRow = new HBox { MarginLeft = 10, MarginRight = 10, MarginTop = 5 };
            mainBox.PackStart(optionsRow);
            _rows.Add(optionsRow);
            var checkRow = new HBox { VerticalPlacement = WidgetPlacement.Center, MarginTop = 4, MarginBottom = 4 };
            optionsRow.PackStart(checkRow);
            _allDayCheck = new ___xx__x_x___xxx_x__xxx_(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "F\u00AD½¥%É ù"), 0, false));
            checkRow.PackStart(_allDayCheck);
            _reminderCheck = new ___xx__x_x___xxx_x__xxx_(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", ""), 0, false));
            checkRow.PackStart(_reminderCheck);
            _reminderCombo = new __xxx_x_xx__x_____x_xx_ { Visible = false };
            foreach (int minutes in _reminderMinutes)
            {
                _reminderCombo.Items.Add(WelreLio._xxxx__xxx_x___x__xx_xx._xxx_x_x___xxx_x___xxx.__x_x_______xxx__x____.___x__x____x_____xx_____(TimeSpan.FromMinutes(minutes)));
            }
            // Preselects the entry nearest to the default, so an unchecked reminder that is later
            // checked starts at 10 minutes.
            _reminderCombo.SelectedIndex = FindReminderIndex(DefaultReminderMinutes);
            optionsRow.PackStart(_reminderCombo);

            if (calendarEvent != null && calendarEvent.IsRecurringInstance)
            {
                // The occurrence row makes the dialog 20 taller; the shown number is the
                // provider-derived index plus one, so the first occurrence reads as 1.
                Height += 20;
                var occurrenceRow = new HBox { MarginLeft = 10, MarginRight = 10, MarginTop = 5 };
                string occurrenceText = Unscramble("", "");
                int occurrence = calendarEvent._x_______x_x_x_x__xx__x_(_dataProvider._xx_x_xx__xx_xx___xx__(calendarEvent)) + 1;
                _occurrenceLabel = new __xxx__x______x_x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(occurrenceText, new string[] { occurrence.ToString() }));
                _occurrenceLabel.TextColor = Colors.MediumBlue;
                occurrenceRow.PackStart(_occurrenceLabel);
                mainBox.PackStart(occurrenceRow);
            }

            var recurrenceRow = new HBox
            {
                MarginLeft = 10 - (global::WelreLio.Common.RuntimeOptions.IsWindows ? 6 : 0),
                MarginRight = 10,
                MarginTop = 5
            };
            _recurrenceButton = new _x_x___x__xx___xx___x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "Õ\u008ClMá<¨"), 0, false));
            _recurrenceButton.Sensitive = _dataProvider._xxx___x_xxx__x_xx____x();
            _recurrenceButton.Clicked += OnRecurrenceButtonClicked;
            recurrenceRow.PackStart(_recurrenceButton);
            _recurrenceLabel = new __xxx__x______x_x__x();
            _recurrenceLabel.WidthRequest = 250;
            recurrenceRow.PackStart(_recurrenceLabel);
            mainBox.PackStart(recurrenceRow);
            _rows.Add(recurrenceRow);

            _summaryBox = new WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_(Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.SingleLine, true, false, true)
            {
                __x_x__x__xxxxx_x_x_x_x_ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "  ½à\u009C«\u0088Éé×"), 0, false),
                MarginLeft = 10,
                MarginRight = 10,
                MarginTop = 5
            };
            _summaryBox.____xx____x___x____x_xx_(1024);
            // Each text box reports its measured height, and the dialog height is recomputed from
            // all three stored heights.
            _summaryBox._________xx__xx__x___x__ += (sender, e) =>
            {
                _summaryHeight = e.__x__x_x_xx________x__x;
                UpdateHeight();
            };
            mainBox.PackStart(_summaryBox, true);

            location = new WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_(Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.SingleLine, true, false, true)
            {
                __x_x__x__xxxxx_x_x_x_x_ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("ùÝÖ§¥¹¹»Ë\u00A0\u009C\u0099c}yxp", "@[¬e"), 0, false),
                MarginLeft = 10,
                MarginRight = 10,
                MarginBottom = 5
            };
            location._________xx__xx__x___x__ += (sender, e) =>
            {
                _locationHeight = e.__x__x_x_xx________x__x;
                UpdateHeight();
            };
            location.____xx____x___x____x_xx_(1024);
            mainBox.PackStart(location, true);

            // The description placeholder is built from four pieces: two localized texts, each
            // followed by a separately unscrambled fragment.
            _descriptionBox = new WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x.__xxx_xxxxxx_x_x_xxxx_(Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.MultiLine, false, false, true)
            {
                __x_x__x__xxxxx_x_x_x_x_ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("]yz{IE]_o\u000C*%>\u0016\u0002\u0002\réèà", ""), 0, false)
                    + Unscramble("o~", "M|Ì¸")
                    + WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "ÛÒ%\u0092\u0018"), 0, false)
                    + Unscramble("ú", "A`?òGw^"),
                MarginLeft = 10,
                MarginRight = 10
            };
            _descriptionBox._xx_x_x_x__x__x__x____x_._x____xxxx_x___x_xx__xx._x_xxx__x_x_x__x___x(DescriptionPadding, 4, 4, 30);
            _descriptionBox._________xx__xx__x___x__ += (sender, e) =>
            {
                _descriptionHeight = e.__x__x_x_xx________x__x;
                UpdateHeight();
            };
            _descriptionBox.____xx____x___x____x_xx_(4000);
            _descriptionBox._xx_x_x_x__x__x__x____x_._x____xxxx_x___x_xx__xx._xx____xxx___x_x_xxx_xxx = false;
            mainBox.PackStart(_descriptionBox, true);
        }

        /// <summary>
        /// For example, on a non-Windows platform with summary 20, description 60 and location 20,
        /// the height is 147 + 20 + 60 + 20 = 247; the dialog is then repositioned against the
        /// screen.
        /// </summary>
        private void UpdateHeight()
        {
            double height = _baseHeight + _summaryHeight + _descriptionHeight + _locationHeight;
            Height = height;
            __x_xx____x_x__xxxx__xx(Screen);
        }

        /// <summary>
        /// Looks for the color of the event's source. For a thought, the thought is first passed to
        /// a provider collection call, then the first optional color with a value is used. For a
        /// link, its single optional color is used. In every other case, including a missing source
        /// or missing colors, a fixed theme color is returned.
        /// </summary>
        private WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ GetSourceColor(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x calendarEvent)
        {
            if (calendarEvent.SourceId.HasValue)
            {
                if (calendarEvent.SourceType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.Thought)
                {
                    var thought = _dataProvider.____x_x_xxxxxx____xx_(calendarEvent.SourceId.Value).Thought;
                    if (thought != null)
                    {
                        ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xxx___x_x___x_xx_x_<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>)_dataProvider.__x_x_x_xx_xx_xxx__x___x()).___x_xxx_xxxxxx_x_xxx_x_(thought);
                        if (thought._xx__xxx_x_x_____xx_____.HasValue)
                        {
                            return thought._xx__xxx_x_x_____xx_____.Value;
                        }
                        if (thought._xxxxxx_x___x_xx___xxxx.HasValue)
                        {
                            return thought._xxxxxx_x___x_xx___xxxx.Value;
                        }
                    }
                }
                else if (calendarEvent.SourceType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.Link)
                {
                    var link = _dataProvider.____x_xx__x__xx____x_x_x(calendarEvent.SourceId.Value, true).Link;
                    if (link != null)
                    {
                        ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xxx___x_x___x_xx_x_<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>)_dataProvider.__xx_____x__x_xxx__x___x()).___x_xxx_xxxxxx_x_xxx_x_(link);
                        if (link.___xx__xxxxx_x_x__x_xx_x.HasValue)
                        {
                            return link.___xx__xxxxx_x_x__x_xx_x.Value;
                        }
                    }
                }
            }
            return _x____xxx_x_x_xxxxxx__._x__xx__x_xx___xx_xxx___(_x_xxx_x_xxx_xx_xx__x_x_.__x_xx__x__xx_x_____x_);
        }

        /// <summary>
        /// Fills the fields from a stored event, or, when calendarEvent is null, marks the dialog
        /// new and takes start, end and all-day from the owner. Both paths then ensure a recurrence
        /// exists, refresh its label, record the event id on the owner (cleared again on close) and
        /// sync the cached times.
        /// </summary>
        private void LoadEvent(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x calendarEvent)
        {
            if (calendarEvent != null)
            {
                _summaryBox.____xx_xx_xx_xx_x_xx__ = calendarEvent.Summary;
                _descriptionBox.____xx_xx_xx_xx_x_xx__ = calendarEvent.Description;
                location.____xx_xx_xx_xx_x_xx__ = calendarEvent.Location;
                _startDate._________x__x____x__x___ = calendarEvent.LocalStartDateTime;
                _startTime.__xx_x_xxxx_xxxxxx__x__x = calendarEvent.LocalStartDateTime.TimeOfDay;
                _endDate._________x__x____x__x___ = calendarEvent.LocalEndDateTime;
                _endTime.__xx_x_xxxx_xxxxxx__x__x = calendarEvent.LocalEndDateTime.TimeOfDay;
                if (calendarEvent.IsAllDay)
                {
                    _allDayCheck.Active = true;
                }
                // Parses the stored recurrence text; a null result is replaced after the if/else
                // by a new empty recurrence.
                _recurrence = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.____x_x_xx____xx_x_xx_x_._x__x_x_x__xx___xxxx___x(calendarEvent.RecurrenceData);
                _color = calendarEvent.Color;
                _defaultColor = GetSourceColor(calendarEvent);
                if (calendarEvent.ReminderMinutes.HasValue)
                {
                    _reminderCheck.State = CheckBoxState.On;
                    _reminderCombo.Visible = true;
                    // A stored value missing from the table selects the nearest entry, so 45
                    // minutes shows as 30 (see FindReminderIndex).
                    _reminderCombo.SelectedIndex = FindReminderIndex(calendarEvent.ReminderMinutes.Value);
                }
                else
                {
                    _reminderCheck.State = CheckBoxState.Off;
                    _reminderCombo.Visible = false;
                    _reminderCombo.SelectedIndex = FindReminderIndex(DefaultReminderMinutes);
                }
                _xxxxx___xxxxx__x__xxxx(calendarEvent.SourceId, calendarEvent.SourceType);
            }
            else
            {
                _isNew = true;
                DateTime start = _owner._xx_xxxxx_x_xx_____xx__x._____xxxxx___xx_xx___x_x();
                DateTime end = _owner._xx_xxxxx_x_xx_____xx__x.___xxxxx__xx_x__x___x_();
                _startDate._________x__x____x__x___ = start;
                _startTime.__xx_x_xxxx_xxxxxx__x__x = start.TimeOfDay;
                _endDate._________x__x____x__x___ = end;
                _endTime.__xx_x_xxxx_xxxxxx__x__x = end.TimeOfDay;
                if (_owner._xx_xxxxx_x_xx_____xx__x.___x_xx___x__xx_xx_x__())
                {
                    _allDayCheck.Active = true;
                }
                _xxxxx___xxxxx__x__xxxx(null, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.None);
            }
            if (_recurrence == null)
            {
                _recurrence = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.____x_x_xx____xx_x_xx_x_();
            }
            UpdateRecurrenceLabel();
            _owner._xx_xxxxx_x_xx_____xx__x._x_xx_x_x______xx_x__xxx = _eventId;
            ReadDateTimes();
            UpdateEndTimeBase();
        }

        /// <summary>
        /// An exact match returns at once. Otherwise the entry with the smallest absolute
        /// difference wins, and because the comparison is strict, ties go to the earlier, smaller
        /// entry. For 45, the distances to 30 and 60 are both 15, so index 2 (30) is chosen; any
        /// value above 40320 gives the last index and any value below 5 gives index 0.
        /// </summary>
        private int FindReminderIndex(int minutes)
        {
            int bestIndex = 0;
            int bestDistance = int.MaxValue;
            for (int i = 0; i < _reminderMinutes.Length; i++)
            {
                if (_reminderMinutes[i] == minutes)
                {
                    return i;
                }
                int distance = Math.Abs(_reminderMinutes[i] - minutes);
                if (bestDistance > distance)
                {
                    bestDistance = distance;
                    bestIndex = i;
                }
            }
            return bestIndex;
        }

        /// <summary>
        /// Looks up the source as a thought when the type is Thought and as a link for any other
        /// type. If the summary is still empty, it copies a property of the source into it; a null
        /// id clears the picker.
        /// </summary>
        internal void _xxxxx___xxxxx__x__xxxx(Guid? sourceId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__ sourceType)
        {
            if (sourceId.HasValue)
            {
                if (sourceType == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.Thought)
                {
                    _sourcePicker._____x_xxxx__x_xx_xxxx__ = _dataProvider.____x_x_xxxxxx____xx_(sourceId.Value).Thought;
                }
                else
                {
                    _sourcePicker._____x_xxxx__x_xx_xxxx__ = _dataProvider.____x_xx__x__xx____x_x_x(sourceId.Value, true).Link;
                }
                if (_summaryBox.____xx_xx_xx_xx_x_xx__ == "")
                {
                    _summaryBox.____xx_xx_xx_xx_x_xx__ = _sourcePicker._____x_xxxx__x_xx_xxxx__._xxx___x_x___x__x_xxxx_x;
                }
            }
            else
            {
                _sourcePicker._____x_xxxx__x_xx_xxxx__ = null;
            }
        }

        /// <summary>
        /// Overwrites the summary text.
        /// </summary>
        internal void _x__xx__x_xxx_x_x____x(string text)
        {
            _summaryBox.____xx_xx_xx_xx_x_xx__ = text;
        }

        internal WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource __x_xx____x__x_xxxx_xx()
        {
            return _sourcePicker._____x_xxxx__x_xx_xxxx__;
        }

        /// <summary>
        /// ReadDateTimes runs first so _start and _end reflect the pickers even if no change
        /// handler fired. A new event with a blank summary (after trimming) is dropped; otherwise
        /// it is created with a fresh id, filled with the full cached dates, added, and the
        /// calendar moves to it.
        /// </summary>
        private void Save()
        {
            ReadDateTimes();
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x calendarEvent;
            if (_isNew)
            {
                if (_summaryBox.____xx_xx_xx_xx_x_xx__.Trim().Length == 0)
                {
                    return;
                }

                calendarEvent = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x._x__xx__x__xx_x_________(Guid.NewGuid(), _dataProvider.__xx_xxxx__xxxx_x__xxx_);
                ApplyTo(calendarEvent, _recurrence._x____x__xx_x___xx_____(), true);
                _dataProvider.___xxxxx___xxx___xxxx___(calendarEvent);
                RefreshCalendar(true);

                return;
            }
            calendarEvent = _dataProvider._x___xxxx_xxx_xxx_x_xx_x(_eventId).CalendarEvent;
            // The stored event can be missing by the time the dialog closes; the error is logged
            // with the id and nothing is saved.
            if (calendarEvent == null)
            {
                Log.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble("YppJ^ZT&h.\")\u0001\u0006\u0002\r\u00A0óáµïÂÜÔ\u0098Þ¨í±\u00AD\u0087\u0087\u0084×\u008Anl`;AH^YQ1l1?A\u0004\0\u0017\u0019áï²ÿÒÈÃ\u0095È«¯ñ¼¾\u0092\u008C\u0096\u009Apo?8ZPHZOb\0\u0014m~", "*Wû\u0092]b5T¤*\u0008\u00AD²È") + _eventId.ToString()));
                return;
            }
            // An existing event whose summary was cleared is not updated. Instead, a deferred
            // callback is scheduled that passes the id and owner to another dialog and returns
            // false.
            if (_summaryBox.____xx_xx_xx_xx_x_xx__.Trim().Length == 0)
            {
                _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(DefaultReminderMinutes, () =>
                {
                    _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_.____x_____xxxx____xxx>().
                            _x____x____xxx__xx_xxx(_eventId, _owner);
                    return false;
                });
                return;
            }
            string recurrenceData;
            // When this recurrence flag is set, the stored recurrence text is kept as is;
            // otherwise the current recurrence is serialized.
            if (_recurrence._x__xx___xxxx_x__x___xx)
            {
                recurrenceData = calendarEvent.RecurrenceData;
            }
            else
            {
                recurrenceData = _recurrence._x____x__xx_x___xx_____();
            }
            // Only fields that differ from the stored event are added. For start and end, a
            // changed date records the full cached value, while a change of time alone records
            // just the time picker's value. In all-day mode _end includes the extra exclusive day,
            // matching how ApplyTo stores it.
            var changes = new WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.ProcessSearch();
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__ scope;
            if (calendarEvent.LocalStartDateTime.Date != _start.Date)
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.StartDate, _start);
            }
            else if (calendarEvent.LocalStartDateTime.TimeOfDay != _start.TimeOfDay)
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.StartTime, _startTime.__xx_x_xxxx_xxxxxx__x__x);
            }
            if (calendarEvent.LocalEndDateTime.Date != _end.Date)
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.EndDate, _end);
            }
            else if (calendarEvent.LocalEndDateTime.TimeOfDay != _end.TimeOfDay)
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.EndTime, _endTime.__xx_x_xxxx_xxxxxx__x__x);
            }
            if (calendarEvent.IsAllDay != _allDayCheck.Active)
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.IsAllDay, _allDayCheck.Active);
            }
            if (calendarEvent.Summary != this._summaryBox.____xx_xx_xx_xx_x_xx__)
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.Summary, _summaryBox.____xx_xx_xx_xx_x_xx__);
            }
            if (calendarEvent.Description != _descriptionBox.____xx_xx_xx_xx_x_xx__)
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.Description, _descriptionBox.____xx_xx_xx_xx_x_xx__);
            }
            if (calendarEvent.Location != location.____xx_xx_xx_xx_x_xx__)
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.Location, location.____xx_xx_xx_xx_x_xx__);
            }
            WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? oldColor = calendarEvent.Color;
            WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___? newColor = _color;
            // The color counts as changed when exactly one side is null, or when both have values
            // and they differ.
            if ((oldColor.HasValue != newColor.HasValue)// One is null
                || (oldColor.HasValue/*Both non null and*/  &&  oldColor != newColor)) //different
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.Color, _color);
            }
            int? oldReminder = calendarEvent.ReminderMinutes;
            int? newReminder = _x_xxxxxxx_xxxx__xxx_xxx;
            // object.Equals on the boxed nullables treats two nulls as equal and null versus a
            // value as different.
            if (!Equals(oldReminder, newReminder))
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.ReminderMinutes, _x_xxxxxxx_xxxx__xxx_xxx);
            }
            if (calendarEvent.RecurrenceData != recurrenceData)
            {
                changes.____x_xxxx__xx__x__xx_x(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx__x____x_xxxx__xx_.RecurrenceData, recurrenceData);
            }

            // Returns without calling the provider when the change set's flag is set.
            if (changes.___x_xx_x__________x_)
            {
                return;
            }

            // The scope defaults to all instances and is narrowed only for recurring events. An
            // edit started from an instance's recurrence editor forces this-and-future without a
            // prompt; any other recurring instance gets a prompt.
            scope = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.AllInstances;
            if (_recurrenceChangedFromInstance)
            {
                scope = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.ThisAndAllFuture;
            }
            else if (calendarEvent.IsRecurringInstance)
            {
                string thisOccurrence = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("_{tEKG[Ym\t991\u0001\u0008;\u0015îðÄÿ÷ÖéÅß¯¼", "NxÓp\u008C"), 0, false);
                string thisAndFuture = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("Pb\u007F|LN@P\u0012\0\"068\u0003,\u0018\u0017ÄæüûñÒÅÝÝ\u0084¾ª¸©\u0097", "!eD9ç\u0010\u000CDy®\u009490©-\u0096"), 0, false);
                string allOccurrences = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "\u009FËÜvL|±\u0007\"#="), 0, false);
                string cancel = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("2\u0002\nñãý´âÉÁÕØ¨", "Kg\u009D \u0097û"), 0, false);
                string confirm = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("\u0083½»¢²\u008AÅ½²", "\u0082G½:\u000Füá"), 0, false);
                string choice = cancel;
                // Depending on this change-set flag, the user sees either a confirm/cancel prompt
                // or a four-way scope prompt. Choosing confirm matches none of the branches below,
                // so the scope stays AllInstances.
                if (changes._x___x__x____xx_x_x_x_x)
                {
                    choice = __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("EqrCA]U'g\u00022=\u0010\u001E\u0001\u0013ïïÊàøÊß", "\u001DpÎ´±\u009Dgcf"), 0, false),
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("æÐ\u00AD¢¢¼²\u0086Ä´\u009Cisg{{qORMM4$:<+\u0007\u0003\u0003\u001FëïöÞÀÜÊõÕ¥¥µ¼", ""), 0, false),
                        new string[] { confirm, cancel });
                }
                else
                {
                    choice = __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("®kdu{wKI\u001Dh$+:$/\r\u0005\u0015<öâàá", ""), 0, false),
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("©lavvHFJ\u0018x \"&0\u000E\0<\u0010\u001FöøãññÁäÚÈ¶¨¾´»", ""), 0, false),
                        new string[] { cancel, thisOccurrence, thisAndFuture, allOccurrences });
                }

                if (choice == cancel)
                {
                    return;
                }
                else if (choice == thisOccurrence)
                {
                    scope = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.OnlyThisInstance;
                }
                else if (choice == thisAndFuture)
                {
                    scope = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.ThisAndAllFuture;
                }
                else if (choice == allOccurrences)
                {
                    scope = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxxxxxx_xxxxx_x__xxxx__.AllInstances;
                }
            }
            // A change-set flag decides whether the calendar also navigates to the event after the
            // refresh.
            _dataProvider.___x_x_xx___xx_xxxxx__xx(calendarEvent, changes, scope);
            RefreshCalendar(changes.__x___xxx_xx________x);
        }

        /// <summary>
        /// Always refreshes the owner's view. When moving is requested and the owner's check on
        /// _start returns false, it navigates to the start date and then calls a second method with
        /// the start, end and 4.0.
        /// </summary>
        private void RefreshCalendar(bool moveToEvent)
        {
            _owner._xx_xxxxx_x_xx_____xx__x.___x__xxxxxxxx_xxx_x_xxx();
            //if added an event then move to it
            if (moveToEvent)
            {
                if (!(_owner._xx_xxxxx_x_xx_____xx__x._x___xxx__x____xx_x__xxx(_start)))
                {
                    _owner._xx_xxxxx_x_xx_____xx__x._x__xxxxxxx____x_xx___xx(_start, 1.0);//Goto date
                    _owner._xx_xxxxx_x_xx_____xx__x.___xx__xxx__x______x__(_start, _end, 4.0);
                }
            }
        }

        /// <summary>
        /// Copies the dialog's fields onto the event. With useFullDates the cached start and end
        /// are stored. Otherwise the event keeps its own calendar dates and takes only the hour and
        /// minute, with seconds set to zero. In this class the only call passes true.
        /// </summary>
        private void ApplyTo(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x calendarEvent, string recurrenceData, bool useFullDates)
        {
            calendarEvent.IsAllDay = _allDayCheck.Active;
            calendarEvent.Summary = this._summaryBox.____xx_xx_xx_xx_x_xx__;
            calendarEvent.Description = _descriptionBox.____xx_xx_xx_xx_x_xx__;
            calendarEvent.Location = location.____xx_xx_xx_xx_x_xx__;
            if (useFullDates)
            {

                calendarEvent.LocalStartDateTime = _start;
                calendarEvent.LocalEndDateTime = _end;
            }
            else
            {
                calendarEvent.LocalStartDateTime = new DateTime(calendarEvent.LocalStartDateTime.Year
                    , calendarEvent.LocalStartDateTime.Month
                    , calendarEvent.LocalStartDateTime.Day
                    , _start.Hour, _start.Minute
                    , 0);
                calendarEvent.LocalEndDateTime = new DateTime(calendarEvent.LocalEndDateTime.Year
                    , calendarEvent.LocalEndDateTime.Month
                    , calendarEvent.LocalEndDateTime.Day
                    , _end.Hour, _end.Minute
                    , 0);
            }
            Guid? sourceId = _sourcePicker._____x_xxxx__x_xx_xxxx__?.Id;
            calendarEvent.SourceId = sourceId;
            calendarEvent.SourceType = sourceId.HasValue
                ? _sourcePicker._____x_xxxx__x_xx_xxxx__._x_x__x_xx_xxx_x__xxx_xx
                : WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.None;

            calendarEvent.Color = _color;
            {
                int? oldReminder = calendarEvent.ReminderMinutes;
                int? newReminder = _x_xxxxxxx_xxxx__xxx_xxx;
                // The reminder and its dismiss time change only when the reminder value differs,
                // so an untouched reminder keeps its dismissal.
                if (!Equals(oldReminder, newReminder))
                {
                    calendarEvent.ReminderMinutes = _x_xxxxxxx_xxxx__xxx_xxx;
                    calendarEvent.ReminderDismissDateTime = null;
                }

                calendarEvent.RecurrenceData = recurrenceData;
            }

        }

        ///<summary> Adjust the ends of the event to be in the right order</summary>
        private void ReadDateTimes()
        {
            // Combines each date with its time, or in all-day mode uses the dates alone and makes
            // the end exclusive.
            _start = _startDate._________x__x____x__x___;
            _end = _endDate._________x__x____x__x___;

            if (!_allDayCheck.Active)
            {
                _start += _startTime.__xx_x_xxxx_xxxxxx__x__x;
                _end += _endTime.__xx_x_xxxx_xxxxxx__x__x;
            }
            else
            {
                // all day event
                _end += TimeSpan.FromDays(1);//Exclusive enddate, so is the midnight of the next day.
            }

            // An end before the start is clamped to the start and written back to the pickers, so
            // 14:00 to 13:00 on the same day becomes 14:00 to 14:00. In all-day mode the clamped
            // end is midnight, so the shown end date is moved back a day.
            if (_end < _start)
            {
                _end = _start;
                _endDate._________x__x____x__x___ = _end;
                _endTime.__xx_x_xxxx_xxxxxx__x__x = _end.TimeOfDay;
                if (_allDayCheck.Active)
                {
                    if (_endTime.__xx_x_xxxx_xxxxxx__x__x.TotalSeconds == 0)
                    {
                        _endDate._________x__x____x__x___ -= TimeSpan.FromDays(1);
                    }
                }
            }
        }

        /// <summary>
        /// Only marks the dialog cancelled; the close override still runs its owner cleanup.
        /// </summary>
        public void __x____xxx_x__x_x____()
        {
            _cancelled = true;
        }

        /// <summary>
        /// True only when no color picker exists or the picker's own property is true, no prompt or
        /// tracked menu is open, and the reminder drop-down is closed.
        /// </summary>
        public override bool ___x___x_x__x______xx_x_
        {
            get
            {
                if (_colorPicker == null || _colorPicker.___x___x_x__x______xx_x_)
                {
                    if (!_modalOpen)
                    {
                        return _reminderCombo.IsDropDownOpen == false;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Puts keyboard focus in the summary box.
        /// </summary>
        protected override void _xx______xx__x_xx_x__() { _summaryBox?.SetFocus(); }

        /// <summary>
        /// Runs once the dialog is visible, so the platform calls act on realized widgets.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            //Ensure resized to fit content
            foreach (var row in _rows)
            {
                __x__x_xx__x_x_xx___x_x.Platform._xxxx_______xxxxxx____x_(row, true);
            }

            //So all controls are aligned
            __x__x_xx__x_x_xx___x_x.Platform.__x__xx____xxxx______x(new Widget[] { _sourcePicker, _menuButton, _colorSwatch, _startDate, _startTime, _endDate, _endTime, _allDayCheck, _reminderCheck, _recurrenceButton, _reminderCombo, _summaryBox, _descriptionBox, location });
        }

        /// <summary>
        /// Finds the first reported change whose id matches the selected source's id. The change
        /// items are compared with their default value to detect "none found"; a match with its
        /// flag set clears the picker.
        /// </summary>
        private void OnCalendarEventChanged(object sender, WelreLio._x_xxx__xx_xxx___._xx_x____xx___xx_xx__x_ e)
        {
            var change = Enumerable.FirstOrDefault(e.__xxxx_x_x__x_x__xx_x_x.__x_x__x__xx____xx_xx__x, item => item._x_xxx__x____xxxx__xx_x_ == _sourcePicker._____x_xxxx__x_xx_xxxx__?.Id);
            if (!EqualityComparer<WelreLio._x_xxx__xx_xxx___.______x__xx__xx_xxxx__x_>.Default.Equals(change, default(WelreLio._x_xxx__xx_xxx___.______x__xx__xx_xxxx__x_))
                && change._xx_xx_x_x____xxxxx___x)
            {
                _xxxxx___xxxxx__x__xxxx(null, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__.None);
            }
        }

        /// <summary>
        /// The explicit color when one is set, otherwise the source's default color.
        /// </summary>
        private WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ EffectiveColor => _color ?? _defaultColor;

        /// <summary>
        /// Each call creates a new popup seeded with the current and default colors and listens for
        /// a pick.
        /// </summary>
        private void ShowColorPicker()
        {
            _colorPicker = new ColorPickerPopup(_colorSwatch, _color, _defaultColor, true, 0, 0);
            _colorPicker._xxx___x____xxx__xxxx___ += OnColorPicked;
            _colorPicker.__x_xx____x_x__xxxx__xx(Screen);
            _colorPicker.Show();
        }

        /// <summary>
        /// Logs the picked color, stores it as the explicit color and redraws the swatch with it.
        /// </summary>
        private void OnColorPicked()
        {
            Log.__xx_x_x_x_xx_xx____x__(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble("Uh`;G_UYJe/<6\u000E\u001AO\u0002\u0012¤", "") + _colorPicker._x__x_x_x___xxxx_xx__x__.ToString()));
            _color = _colorPicker._x__x_x_x___xxxx_xx__x__;
            _colorSwatch.QueueDraw();
        }

        /// <summary>
        /// The text is computed from the recurrence and the current start date and is ellipsized at
        /// its end, with the full text kept in the tooltip. The text color depends on the same
        /// recurrence flag that Save and the recurrence button check.
        /// </summary>
        private void UpdateRecurrenceLabel()
        {
            var text = _recurrence._____x__xx_xxxxxx__x_x__(_startDate._________x__x____x__x___);
            _recurrenceLabel.Ellipsize = EllipsizeMode.End;
            _recurrenceLabel.Text = text;
            _recurrenceLabel.TooltipText = text;
            _recurrenceLabel.TextColor = _recurrence._x__xx___xxxx_x__x___xx
                ? _x_xxx_x_xxx_xx_xx__x_x_.____x_x_____xxxx_xx_xx_ //indicate recurring
                : global::WelreLio.ThemeColors.Foreground; //Just show as dark
        }

        /// <summary>
        /// Yields up to four rectangles from the two date pickers and the two time pickers; any
        /// that does not hold a Rectangle value is skipped.
        /// </summary>
        public override IEnumerable<Rectangle> _xxx_x_xx_xxxxx__xx__x_x
        {
            get
            {
                if (_startDate.___xxx_xx___xxxx__xxxx_ is Rectangle rc) yield return rc;
                if (_endDate.___xxx_xx___xxxx__xxxx_ is Rectangle rc2) yield return rc2;
                if (_startTime._x___x____x__xx____x_x_x is Rectangle rc3) yield return rc3;
                if (_endTime._x___x____x__xx____x_x_x is Rectangle rc4) yield return rc4;
            }
        }

        /// <summary>
        /// True when the source picker holds a source.
        /// </summary>
        public bool __xxx_xxxxx_xx__xx_xx => _sourcePicker._____x_xxxx__x_xx_xxxx__ != null;

        private void OnTextKeyPressed(object? sender, KeyEventArgs e)
        {
            if ((int)e.Key == 65293 //GDK_KEY_Return
                || (int)e.Key == 65421)//GDK_KEY_KP_Enter
            {
                // Return or keypad Enter closes the dialog from the summary, location or
                // description box unless this flag on the description box is set; closing this way
                // still saves unless the dialog was cancelled.
                if (!_descriptionBox._x___x___xx__x__xx_xxxxx) //Not in a multiline
                {
                    __xxxxxx__x__xx_x___x_x(false);
                }
            }
        }
    }
}
