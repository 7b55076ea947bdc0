/*
 * Hosts a platform-created timeline view inside an Xwt canvas, with a small toolbar of command
 * buttons pinned to its bottom-right corner and a calendar control whose clicked day scrolls the
 * timeline. The constructor wires the brain service's timeline controller to this canvas as its UI
 * helper. It then builds the toolbar and starts a background loop that refreshes the controller
 * once a minute while the timeline is visible. The controller reports clicks, selections and drags
 * back through HandleTimelineClick, NotifySelectionChanged and MoveCalendarEvent, which create,
 * open, edit or move calendar events through the brain service and the UI commands.
 */
using WelreLio.Platform;
using WelreLio.Platform.Timelines;
using WelreLio.Platform.Accounts;
using Xwt;
using WelreLio.Core;
using WelreLio.Widgets;
using WelreLio.Platform.Commands;
using WelreLio.Platform.Ui;
using System.Threading.Tasks;
using System;
using System.Linq;

namespace WelreLio.NotesEditor
{
    public class TimelineCanvas : Xwt.Canvas, TimelineUiHelper
    {
        private IStageView _stageView;
        private Widget _stageWidget;
        private TimelineController _controller;
        private HBox _toolbar;
        /// <summary>
        /// Toolbar width, which sizes the toolbar in HandleBoundsChanged and is also given to the
        /// controller as ReservedWidth.
        /// </summary>
        private float _toolbarWidth;
        private readonly BrainService _brainService;
        private CalendarControl _calendar;
        public CalendarControl Calendar { get { return _calendar; } }
        public TimelineController Controller { get { return _controller; } }
        protected override void Dispose(bool disposing)
        {
            _stageView.Shutdown();
            base.Dispose(disposing);
        }
        public TimelineCanvas(BrainView brainView)
        {
            _brainService = brainView.Service;
            _controller = _brainService.Timeline;
            // UiHelper is set before Attach, so the helper is already in place when Attach runs.
            _controller.UiHelper = this;
            _controller.Attach(_brainService);
            _stageView = AppGlobals.Platform.CreateTimelineView(_controller);
            _stageWidget = Toolkit.CurrentEngine.WrapWidget(_stageView);
            _stageWidget.ButtonPressed += (sender, e) =>
            {
                // Every button press on the timeline is marked handled, and only a left press
                // moves keyboard focus back to the brain view's focus widget.
                e.Handled = true;
                if (e.Button == PointerButton.Left)
                {
                    brainView.FocusWidget.SetFocus();
                }
            };
            AddChild(_stageWidget);
            BuildToolbar();
            // This is set before BoundsChanged is subscribed, so the first layout already sees
            // 192, and the controller gets the same value so the two stay equal.
            _toolbarWidth = 192f;
            _controller.ReservedWidth = _toolbarWidth;
            BoundsChanged += HandleBoundsChanged;
            _calendar = new CalendarControl(AppGlobals.Preferences.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday)
            {
                BackgroundColor = ThemeColors.ToolbarBackground,
                ShowWeekNumbers = true,
                HighlightToday = true,
                ShowAdjacentMonths = true,
                SelectedDate = DateTime.Now
            };
            _calendar.DateClicked += (sender, e) =>
            {
                // Clicking a day scrolls to 08:00 of that day and then shows the range from its
                // midnight to the next midnight.
                _controller.ScrollTo(e.Date + TimeSpan.FromHours(8), 1);
                _controller.ShowRange(e.Date, e.Date + TimeSpan.FromDays(1), 4);
            };
            // The loop runs off the UI thread until the canvas is disposed, sleeping a minute
            // between checks and refreshing only while the brain view reports the timeline as
            // visible.
            Task.Run(() =>
            {
                while (!IsDisposed)
                {
                    if (brainView.IsTimelineVisible)
                    {
                        _controller.Refresh();
                    }
                    System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1));
                }
            });
        }
        internal void Reload()
        {
            // The calendar store cache is emptied first so the refresh that follows cannot reuse
            // cached data.
            _brainService.CalendarStore.Cache.Clear();
            Controller.Refresh();
        }
        private ToolbarButton CreateButton(string icon, string tooltip)
        {
            return new ToolbarButton(icon)
            {
                TooltipText = NodeModel.Localization.Translate(tooltip),
                VerticalPlacement = WidgetPlacement.End,
                MinWidth = 24,
                MinHeight = 24
            };
        }
        private void BuildToolbar()
        {
            _toolbar = new HBox
            {
                Spacing = 0,
                BackgroundColor = ThemeColors.ToolbarBackground
            };
            AddChild(_toolbar);
            // Each button runs its command with CommandOrigin.Toolbar, and the order of PackStart
            // calls sets the left-to-right order of the buttons.
            var button = CreateButton("|楴u셹\a\x03š\xe5", "\a$$Ṍ");
            _toolbar.PackStart(button);
            button.Clicked += (sender, e) => UiCommands.Get<WelreLio.Clipboard.ShowTodayCommand>().Execute(new CommandArgs(CommandOrigin.Toolbar));
            button = CreateButton("\x02֜횞둞¢Ly\x19\v", "끪֑\x9b퟊듊");
            _toolbar.PackStart(button);
            button.Clicked += (sender, e) => UiCommands.Get<WelreLio.Clipboard.ZoomInCommand>().Execute(new CommandArgs(CommandOrigin.Toolbar));
            button = CreateButton("", "\x0e\x97\x98;㣧跖댪");
            _toolbar.PackStart(button);
            button.Clicked += (sender, e) => UiCommands.Get<WelreLio.Clipboard.ZoomOutCommand>().Execute(new CommandArgs(CommandOrigin.Toolbar));
            button = CreateButton("\a䢆䣅䠎ē퐘훲\a珊,(\x1b\x1a" + '㳤' + '苅' + '륿' + "겷㱚哵짿뼨騌顥憥ᚊ振簂㓄㐛\r", "譆믊蝊鳴");
            _toolbar.PackStart(button);
            button.Clicked += (sender, e) => UiCommands.Get<WelreLio.Clipboard.ShowDayCommand>().Execute(new CommandArgs(CommandOrigin.Toolbar));
            button = CreateButton("", "ō꫙\u2509菇ᠤ");
            _toolbar.PackStart(button);
            button.Clicked += (sender, e) => UiCommands.Get<WelreLio.Clipboard.ShowWeekCommand>().Execute(new CommandArgs(CommandOrigin.Toolbar));
            button = CreateButton("臡텠ᑚ赶頷饹", "\f脐뛗ኙ\b脵筋");
            _toolbar.PackStart(button);
            button.Clicked += (sender, e) => UiCommands.Get<WelreLio.Clipboard.ShowMonthCommand>().Execute(new CommandArgs(CommandOrigin.Toolbar));
            button = CreateButton("\a㑄鹽躈陆\t웷뫑\t鿀핡섥\x02\x06\x18᧍뉩㳣\a勭\a㏧⸨殀欎敫", "텴謺뙣鑵ਃ옮");
            _toolbar.PackStart(button);
            button.Clicked += (sender, e) => UiCommands.Get<WelreLio.Clipboard.ShowYearCommand>().Execute(new CommandArgs(CommandOrigin.Toolbar));
            // The account button is added only when exactly one session account has the current
            // account ID, because SingleOrDefault returns null for no match and throws for more
            // than one.
            if (AppGlobals.Session.Accounts.SingleOrDefault(account => account.Id == AppGlobals.CurrentAccountId) != null)
            {
                var accountButton = CreateButton("\x0f\x1b䣋䣦㫪ʜ쓱ǀ췦\x01", "\x7f뚋븺倐睍");
                _toolbar.PackStart(accountButton);
                accountButton.Clicked += (sender, e) =>
                {
                    var menu = UiCommands.ShowDropDownMenu(accountButton);
                    // With modeless menus the button stays shown as active while the menu is open
                    // and is reset when the menu raises Closed.
                    if (NodeModel.PlatformInfo.MenusAreModeless)
                    {
                        accountButton.IsActive = true;
                        menu.Closed += (menuSender, menuArgs) =>
                        {
                            accountButton.IsActive = false;
                            menu = null;
                        };
                    }
                };
            }
            _toolbar.QueueForReallocate();
        }
        private void HandleBoundsChanged(object sender, System.EventArgs e)
        {
            // The stage fills the whole canvas and the toolbar is laid over its bottom-right
            // corner; with Bounds at 0,0 and a size of 800 by 600, the toolbar gets X 608, Y 576,
            // width 192 and height 24.
            CanvasLayout.SetChildBounds(this, _stageWidget, Bounds);
            var toolbarBounds = Bounds;
            toolbarBounds.Height = 24;
            toolbarBounds.Width = _toolbarWidth;
            toolbarBounds.Y = Bounds.Height + Bounds.Y - toolbarBounds.Height;
            toolbarBounds.X = Bounds.Width + Bounds.X - toolbarBounds.Width;
            CanvasLayout.SetChildBounds(this, _toolbar, toolbarBounds);
        }
        void TimelineUiHelper.HandleTimelineClick(float x, float y, System.DateTime start, DateTime? end, bool createEvent, Guid? eventId)
        {
            bool created = false;
            // A new event is created only when creation is asked for and no existing event was
            // hit.
            if(createEvent && eventId == null)
            {
                // The event is all-day at a day scale of 1440 minutes, or when both start and end
                // fall exactly on midnight, such as 00:00 to 00:00 the next day.
                bool allDay = (_controller.ScaleMinutes == 1440 || (start.Date == start && end != null && end.Value.Date == end.Value));
                // With no end, a timed event lasts one hour, so a start of 14:00 gives 15:00, and
                // an all-day event lasts one day.
                if (end == null)
                {
                    if (allDay == false)
                    {
                        end = start + TimeSpan.FromHours(1);
                    }
                    else
                    {
                        end = start + TimeSpan.FromDays(1);
                    }
                }
                else
                {
                    // A range dragged backwards, such as 16:00 to 13:00, is swapped to 13:00 to
                    // 16:00.
                    if (end < start)
                    {
                        var swapped = end.Value;
                        end = start;
                        start = swapped;
                    }
                }
                eventId = _controller.CreateEvent(NodeModel.Localization.Translate("(<A0ꡟꤜ띅삠쒂랦處﷗\ue962⣥䰗\x1d"), null, start, end.Value, allDay);
                // The new event is selected so that the edit command, which takes no event
                // argument, acts on it.
                _controller.SelectedEventId = eventId;
                created = true;
            }
            if(eventId != null)
            {
                // Opening happens only for a newly created event or a plain click with no end;
                // clicks that carry a range on an existing event do nothing here.
                if (created || end == null)
                {
                    bool handled = false;
                    var thought = _brainService.GetThought(eventId.Value);
                    if (thought.CalendarEvent != null)
                    {
                        if (thought.CalendarEvent.SourceId != null)
                        {
                            var source = new WelreLio.Platform.Sync.SourceReference(thought.CalendarEvent.SourceId.Value, thought.CalendarEvent.SourceType, WelreLio.Platform.Sync.SourceAction.None);
                            // An event from a sync source is opened in that source when the
                            // service allows it and the source owner is not the current brain's
                            // account.
                            if (_brainService.CanOpenInSource(source) == true && _brainService.CurrentBrain.Account.Id != source.OwnerId)
                            {
                                _brainService.OpenInSource(source);
                                handled = true;
                            }
                        }
                    }
                    // Otherwise the edit command runs for any existing calendar event or newly
                    // created one.
                    if (handled == false && (thought.CalendarEvent != null | created == true))
                    {
                        UiCommands.Get<WelreLio.Clipboard.EditEventCommand>().Execute(new CommandArgs(CommandOrigin.Timeline));
                    }
                }
            }
        }
        public void NotifySelectionChanged(float x, float y, System.DateTime start, DateTime? end, bool createEvent, Guid? eventId)
        {
            if (eventId != null)
            {
                // Whenever an event is selected, the event menu is shown at the reported x and y
                // position.
                UiCommands.ShowEventMenu(this, x, y);
            }
        }
        public void MoveCalendarEvent(System.Guid eventId, System.DateTime start, System.DateTime end)
        {
            var thought = _brainService.GetThought(eventId);
            // Thoughts without a calendar event are left unchanged, and for the others the new
            // start and end become an EventTime range.
            if (thought.CalendarEvent != null)
            {
                _brainService.UpdateCalendarEvent(
                    thought.CalendarEvent,
                    NodeModel.Calendar.EventTime.FromRange(start, end));
            }
        }
    }
}
