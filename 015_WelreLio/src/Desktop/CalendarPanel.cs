/*
 * Builds a calendar panel that stacks a platform-drawn timeline stage under a small button toolbar
 * pinned to the bottom-right corner, and forwards the timeline's UI callbacks to app commands and
 * model updates. The constructor attaches the shared timeline, wraps its stage view as an Xwt
 * widget, builds the toolbar and wires a mini date picker that scrolls the timeline. A background
 * task refreshes the timeline once a minute while the calendar is visible, until the panel is
 * disposed. Activation on the timeline either creates a new event or opens an existing one, and
 * moved events are written back to the model as a new schedule.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Client;
using WelreLio.Client.TimelineUi;

namespace WelreLio.Desktop
{
    public class CalendarPanel
        : Canvas
        , TimelineUiHelper
    {
        public MiniCalendar
            DatePicker => datePicker;

        public TimelineView
            Timeline => timeline;

        /// <summary>
        /// Releases the platform stage view before the base class tears down the child widgets.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            stageView.Release();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Platform-created view that draws the timeline; stageWidget is its Xwt wrapper, and both
        /// live until Dispose.
        /// </summary>
        IStageView stageView;
        Widget stageWidget;
        TimelineView timeline;
        HBox toolbar;
        /// <summary>
        /// Width in pixels of the toolbar strip; it is also given to the timeline as OverlayWidth.
        /// </summary>
        float toolbarWidth;
        /// <summary>
        /// Hour of day that the date picker scrolls to when a date is chosen.
        /// </summary>
        const int DayStartHour = 8;
        readonly BrainModel model;
        MiniCalendar datePicker;

        public CalendarPanel(BrainWindow window)
        {
            model = window.Model;
            timeline = model.Timeline;
            // Registers this panel as the timeline's TimelineUiHelper, the interface whose
            // handlers appear further down.
            timeline.UiHelper = this;
            timeline.Attach(model, false);

            stageView = DesktopApp
                .Platform
                .CreateStageView(timeline);
            stageWidget = Xwt.Toolkit.CurrentEngine.WrapWidget(stageView);
            // Marks every press on the stage as handled, and a left click also moves focus to the
            // brain view.
            stageWidget.ButtonPressed += (sender, e)
                =>
            {
                e.Handled = true;
                if (e.Button == PointerButton.Left)
                    window.BrainView.SetFocus();
            };
            AddChild(stageWidget);
            BuildToolbar();
            // Assigned after BuildToolbar but before bounds handling is hooked up, so the first
            // layout already sees the width.
            toolbarWidth = 192f;
            timeline.OverlayWidth = toolbarWidth;
            BoundsChanged += HandleBoundsChanged;

            // The week starts on Monday or Sunday according to the settings, and the picker opens
            // on the current date.
            datePicker = new MiniCalendar(DesktopApp.Settings.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday)
            {
                BackgroundColor = Theme.CalendarBackground,
                ShowTodayButton = true,
                ShowOtherMonthDays = true,
                HighlightToday = true,
                SelectedDate = DateTime.Now,
            };
            datePicker.DateSelected += (sender, e)
                =>
            {
                // Choosing a date scrolls the timeline to that day at DayStartHour and highlights
                // from that midnight to the next one.
                timeline.ScrollTo(
                    e.Date + TimeSpan.FromHours(DayStartHour),
                    1);
                timeline.HighlightRange(
                    e.Date,
                    e.Date + TimeSpan.FromDays(1),
                    4);
            };
            // Polling loop: it checks IsDisposed once a minute, so it can run for up to a minute
            // after disposal before it exits.
            Task.Run(
                () =>
                {
                    while (!IsDisposed)
                    {
                        if (window.IsCalendarVisible)
                        {
                            timeline.Refresh();
                        }

                        Thread.Sleep(TimeSpan.FromMinutes(1));
                    }
                });
        }

        /// <summary>
        /// Clears the calendar sync cache before refreshing, so the refresh does not draw on the
        /// entries that were cleared.
        /// </summary>
        internal void Reload()
        {
            model
                .CalendarSync.Cache
                .Clear();
            Timeline.Refresh();
        }

        /// <summary>
        /// Makes a toolbar button whose tooltip is the localized text for tooltipKey, with a
        /// minimum size of 24 by 24 to match the toolbar height.
        /// </summary>
        ToolbarButton CreateButton(string icon,
            string          tooltipKey)
        {
            var
                button =
                    new
                            ToolbarButton(icon)
                        {
                            TooltipText =
                                WelreLio.Core
                                    .Localizer
                                    .GetString(tooltipKey,
                                        0),
                            VerticalPlacement = WidgetPlacement.Center,
                        };
            // MinWidth and MinHeight are set through the Widget type rather than through
            // ToolbarButton.
            Widget widget = button;
            widget.MinWidth = widget.MinHeight = 24;
            return button;
        }

        /// <summary>
        /// Packs the toolbar buttons from left to right in the order they are created here. Each
        /// button runs one CalendarCommands command with CommandSource.CalendarToolbar as the
        /// source, and icon and tooltip names come from Decode.
        /// </summary>
        void BuildToolbar()
        {
            toolbar = new HBox
            {
                Spacing = 0,
                BackgroundColor = Theme.CalendarBackground
            };
            AddChild(toolbar);

            var button = CreateButton(Decode("",        "c&:\u0097¶{ëø"),
                Decode("",        ""));
            toolbar.PackStart(button);
            button.Clicked += (sender, e)
                =>
                CommandCenter.Get<CalendarCommands.GoToToday>()
                    .Execute(new CommandArgs(CommandSource.CalendarToolbar));
            button = CreateButton(Decode("¼\u0087\u0093¿wmzt\u000FlJEV0$\"w)\n\u000F\u0012\u0019ð¤ÅñòÃÁÝÕ§ç\u0092¶½\u008EÂ\u0083\u0094e",            "/½§TTFÀÌ| ;ñ"),
                Decode("°\u0095odqyz\u000BxZW$$&88J8\u0011\u000BïëâÙùÅÞ",      ""));
            toolbar.PackStart(button);
            button.Clicked += (sender, e)
                =>
                CommandCenter
                    .Get<CalendarCommands.ZoomIn>()
                    .Execute(new CommandArgs(
                        CommandSource.CalendarToolbar));
            button = CreateButton(Decode(
                    "~Y]}4,=5L-\u0015\u0004\u0015ñãã´èÅÎÑØ·å\u0086°\u008D\u0082\u0082\u009C\u0092a%TvRPOGXm:??",
                    "Y\tK|\u0087~\u0011"),
                Decode("", "PZ\u0013§Ëõâ\u0098è¼\u0014°´Å\u001EãmÁ"));
            toolbar.PackStart(button);
            button.Clicked += (sender, e)
                =>
                CommandCenter
                    .Get<CalendarCommands.ZoomOut>()
                    .Execute(new CommandArgs(
                        CommandSource.CalendarToolbar));
            button = CreateButton(Decode(
                    "\u001C'3\u001F\u0016\n\u001B\u0017®Ãëæ÷×ÅÁ\u0096ö«¬³¾\u0091Ç¤\u009E\u0093ca}uG\u0007tVGk<==",
                    "\u0018É§¾^"),    Decode(
                    "",
                    "cùC9\u0018M"));
            toolbar.PackStart(button);
            button.Clicked += (sender, e)
                =>
                CommandCenter
                    .Get<CalendarCommands.ShowDay>()
                    .Execute(new CommandArgs(CommandSource.CalendarToolbar));
            button = CreateButton(Decode(
                    "x[_\u0003:.?3J/\u0017\nëóáå²êÇÐßÚµã\u0080²\u008F\u008C\u009C\u009E\u0090c#C~GB\u001EGP\"",
                    ""),
                Decode("°\u0095odqyz\u000BxZW$$&88J<\u0017\u001CëÑçðë",
                    ""));
            toolbar.PackStart(button);
            button.Clicked += (sender, e)
                =>
                CommandCenter
                    .Get<CalendarCommands.ShowWeek>()
                    .Execute(new CommandArgs(
                        CommandSource.CalendarToolbar));
            button = CreateButton(Decode(
                    "ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4hENQX7e\u00060\r\u0002\u0002\u001C\u0012æ¤Ü÷ñÒÅ\u009AË¬®",
                    "\t\u0095\u008E|ðz"),
                Decode(
                    "+\0\u001B\u0010ååö·ôÎÃÐÐª¤´ö\u0092\u0089\u0083\u0080\u0093Ucto",
                    "ó\u000BÈ\u00A0\u00962\u001Ea"));
            toolbar.PackStart(button);
            button.Clicked += (sender, e)
                =>
                CommandCenter
                    .Get<CalendarCommands.ShowMonth>()
                    .Execute(new CommandArgs(
                        CommandSource.CalendarToolbar));
            button = CreateButton(Decode(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¢\u009F\u0098fm|8IMFWU))+{\u0005\u0006\u000B\u0003V\u000Fèê",
                    ""),
                Decode("ìÙÐ©ª¼½Î³\u0087\u0098\u0099hb||\u000E~KTN\u0015#4/", "÷+\u009FìÛÒÔÀÃ"));
            toolbar.PackStart(button);
            button.Clicked += (sender, e)
                =>
                CommandCenter
                    .Get<CalendarCommands.AddEvent>()
                    .Execute(new CommandArgs(
                        CommandSource.CalendarToolbar));
            // The account menu button is added only when a connection of the calendar kind exists;
            // SingleOrDefault also expects no more than one such connection.
            if (
                DesktopApp
                    .Connections
                    .Items
                    .SingleOrDefault(connection =>
                        connection.Kind == DesktopApp.CalendarConnectionKind) !=
                null)
            {
                var accountButton =
                    CreateButton(Decode(
                            "Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009Cûµ³ºº²\u0090Ä°\u009Btna{2SDV", ""),
                        Decode("H}tMF@Q\u0012\u0017#<=3\u000F\u0003\u0011UÃêäþñË", ""));
                toolbar.PackStart(accountButton);
                accountButton.Clicked += (sender,
                    e)
                    =>
                {
                    var menu =
                        CommandCenter.ShowMenu(accountButton);
                    // Where the platform highlights menu buttons, the button stays pressed while
                    // its menu is open and is released when the menu closes.
                    if (WelreLio.Core.PlatformInfo.
                        HighlightsMenuButtons)
                    {
                        accountButton.IsPressed = true;

                        menu.Closed +=
                            (menuSender, menuArgs) =>
                            {
                                accountButton.IsPressed = false;
                                menu = null;
                            };
                    }
                };
            }

            // Asks for a new layout after the buttons have been packed.
            toolbar.QueueForReallocate();
        }

        /// <summary>
        /// The stage fills the whole panel and the toolbar sits in the bottom-right corner, 24 high
        /// and toolbarWidth wide. For bounds X=0, Y=0, W=800, H=600 that gives a toolbar at X=608,
        /// Y=576.
        /// </summary>
        void HandleBoundsChanged(object sender, EventArgs e)
        {
            SetChildBounds(stageWidget, Bounds);

            var toolbarBounds    = Bounds;
            toolbarBounds.Height = 24;
            toolbarBounds.Width  = toolbarWidth;
            toolbarBounds.Y      = Bounds.Height + Bounds.Y - toolbarBounds.Height;
            toolbarBounds.X      = Bounds.Width + Bounds.X - toolbarBounds.Width;
            SetChildBounds(toolbar, toolbarBounds);
        }

        /// <summary>
        /// A new event is created only when createEvent is set and no event was hit. After that,
        /// the editor or the event's source opens for a newly created event, or for an existing
        /// event when no end was given.
        /// </summary>
        void TimelineUiHelper.HandleActivate(float    x,
            float                                     y,
            DateTime                                  start,
            DateTime?                                 end,
            bool                                      createEvent,
            Guid?                                     eventId)
        {
            var created = false;
            if (createEvent && !eventId.HasValue)
            {
                // && binds tighter than ||, so an event is all-day when each column spans 1440
                // minutes (one day), or when start and end both fall exactly on midnight.
                var allDay =
                    timeline.MinutesPerColumn == 1440 ||
                    start.Date == start &&
                    end.HasValue &&
                    end.Value.Date == end.Value;

                // Without an end, a timed event lasts one hour and an all-day event lasts one day.
                // A reversed range is swapped, so start 14:00 with end 10:00 becomes 10:00 to
                // 14:00.
                if (!end.HasValue)
                {
                    if (!allDay)
                        end = start + TimeSpan.FromHours(1);
                    else end = start + TimeSpan.FromDays(1);
                }
                else if (end.Value < start)
                {
                    var previousEnd = end.Value;
                    end = start;
                    start = previousEnd;
                }

                // The new event gets a localized default title and no second text, and it is
                // selected right away.
                eventId =
                    timeline
                        .CreateEvent(WelreLio.Core
                                .Localizer
                                .GetString(Decode(
                                        "Y}vGEYY[k\u00026-$\u001E\n\u0018\t",
                                        "ïfJlgÞ"),
                                0),
                            default(string),
                            start,
                            end.Value,
                            allDay);

                timeline.SelectedEventId = eventId;
                created                  = true;
            }

            if (eventId.HasValue)
            {
                // For a new event, end always has a value by this point, so only created lets the
                // code through. For an existing event, the event is opened only when end is null.
                if (created || !end.HasValue)
                {
                    var openedSource = false;
                    var thought      = model
                        .GetThought(eventId.Value);
                    if (thought.CalendarEvent != null)
                    {
                        // An event that carries a source id is opened in its source instead, but
                        // only when the model can open that source and it belongs to a different
                        // brain than the current one.
                        if (thought.CalendarEvent.SourceId.HasValue)
                        {
                            var source =
                                new WelreLio.Client
                                    .Sources.BrainSource(thought
                                        .CalendarEvent.SourceId.Value,
                                        thought.CalendarEvent.SourceType);
                            if (model
                                    .CanOpen(source) &&
                                model.
                                    Brain.Info.
                                    Id !=
                                source.BrainId)
                            {
                                model.Open(
                                    source);
                                openedSource = true;
                            }
                        }
                    }

                    // In every other case the edit command runs from the timeline source.
                    if (!openedSource)
                    {
                        CommandCenter.Get<CalendarCommands
                                .EditEvent>()
                            .Execute(new
                                CommandArgs(
                                    CommandSource.CalendarTimeline));
                    }
                }
            }
        }

        /// <summary>
        /// A context menu is shown at x, y only when the click hit an event; clicks on empty time
        /// are ignored.
        /// </summary>
        public void HandleContextMenu(
            float     x,     float     y,
            DateTime  start, DateTime? end,
            bool      createEvent, Guid? eventId)
        {
            if (eventId.HasValue)
            {
                CommandCenter.ShowContextMenu(this, x,
                    y);
            }
        }

        /// <summary>
        /// Converts the new start and end into an EventSchedule and stores it; thoughts without a
        /// calendar event are left unchanged.
        /// </summary>
        public void HandleEventMoved(Guid eventId,
            DateTime start, DateTime end)
        {
            var thought =
                model.GetThought(eventId);
            if (thought.CalendarEvent != null)
            {
                model.UpdateEventTime(
                    thought.CalendarEvent,
                    WelreLio.Core.Calendar
                        .EventSchedule.FromRange(
                            start, end));
            }
        }

        /// <summary>
        /// Derives a seed by adding the first four characters of key, with the char cast wrapping
        /// at 65536. Each character of text is then XORed with (seed + i*7) % 255, so the mask
        /// stays between 0 and 254. For example, seed 100 at i=2 gives mask 114. XOR undoes itself,
        /// so running the same key twice returns the input.
        /// </summary>
        static string Decode(string text,
            string                 key)
        {
            char seed =
                (char) (key[0] + key[1] +
                        key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
