/*
 * Hosts a calendar timeline view with a small bottom-right toolbar and a mini date navigator, and
 * acts as the timeline's UI helper for activation, context menus and event moves. The constructor
 * registers itself on the session's timeline, wraps the native stage view as a child widget,
 * builds the toolbar and starts a background loop that refreshes the timeline once a minute while
 * the window shows the calendar. Layout is redone on every bounds change: the stage fills the
 * canvas and the toolbar sits in a fixed-height strip in the bottom-right corner.
 */
using System;
using System.Linq;

namespace WelreLio.Desktop
{
	public class CalendarCanvas : Xwt.Canvas, Core.Timeline.TimelineUiHelper
	{
		private IStageView stageView;

		public MiniCalendar DateNavigator => dateNavigator;
		private MiniCalendar dateNavigator;

		private Xwt.Widget stageWidget;

		public Core.Timeline.TimelineModel Timeline => timeline;
		private Core.Timeline.TimelineModel timeline;
		private Xwt.HBox toolbar;

		/// <summary>
		/// Shared between the toolbar layout in HandleBoundsChanged and timeline.ToolbarWidth, so
		/// both agree on how much room the toolbar takes.
		/// </summary>
		private float toolbarWidth;

		private const int ToolbarPadding = 8;

		private readonly Core.BrainSession session;

		protected override void Dispose(bool disposing)
		{
			// The stage view is detached from the timeline before the base widget is disposed.
			stageView.Detach();
			base.Dispose(disposing);
		}

		public CalendarCanvas(BrainWindow window)
		{
			session = window.Session;
            timeline = session.Timeline;
			// Registered before Attach so any callback the timeline makes while attaching already
			// reaches this canvas.
			timeline.UiHelper = this;
			timeline.Attach(session, false);
			stageView = App.StageViewFactory.CreateTimelineView(timeline);
			stageWidget = Xwt.Toolkit.CurrentEngine.WrapWidget(stageView, Xwt.NativeWidgetSizing.External, true);
			stageWidget.ButtonPressed += delegate(object sender, Xwt.ButtonEventArgs e)
			{
				// Every press on the stage is marked handled; only the left button also returns
				// keyboard focus to the main view.
				e.Handled = true;
				if (e.Button is Xwt.PointerButton.Left)
				{
					window.MainView.SetFocus();
				}
			};
			AddChild(stageWidget);
			BuildToolbar();
			toolbarWidth = 192f;
			timeline.ToolbarWidth = toolbarWidth;
			BoundsChanged += HandleBoundsChanged;
			// Casting 1 or 0 picks DayOfWeek.Monday or DayOfWeek.Sunday as the first column.
			dateNavigator = new MiniCalendar((DayOfWeek)(App.Settings.WeekStartsOnMonday ? 1 : 0))
			{
				BackgroundColor = Theme.ToolbarBackground,
				ShowHeader = true,
				ShowNavigation = true,
				HighlightToday = true,
				SelectedDate = DateTime.Now
			};
			dateNavigator.DateSelected += delegate(object sender, MiniCalendar.DateSelectedEventArgs e)
			{
                // Scrolls to 08:00 on the chosen day, then zooms so the visible range spans
                // exactly that day, from midnight to the next midnight.
                timeline.ScrollTo(e.Date + TimeSpan.FromHours(8.0), 1.0);
                timeline.ZoomToRange(e.Date, e.Date + TimeSpan.FromDays(1.0), 4.0);
			};
			// IsDisposed is checked only between one-minute sleeps, so the loop ends on the first
			// check after disposal, up to a minute later.
			System.Threading.Tasks.Task.Run((Action)(() =>
			{
				while (!IsDisposed)
				{
					if (window.IsCalendarVisible)
					{
                        timeline.Refresh();
					}
					System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1.0));
				}
			}));
		}

		internal void RefreshCalendars()
		{
            // Calendar sync is refreshed first so the timeline refresh that follows can pick up
            // its results.
            session.Services.CalendarSync.Refresh();
			Timeline.Refresh();
		}

		private ToolbarButton CreateToolbarButton(string icon, string tooltip)
		{
			ToolbarButton button = new ToolbarButton(icon, null)
			{
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(tooltip, 0, false),
				VerticalPlacement = Xwt.WidgetPlacement.Center
			};
			Xwt.Widget widget = button;
			// Every toolbar button gets a minimum of 24 by 24, matching the 24-unit toolbar height
			// used in layout.
			widget.MinWidth = (widget.MinHeight = 24.0);
			return button;
		}

		private void BuildToolbar()
		{
			toolbar = new Xwt.HBox
			{
				Spacing = 0.0,
				BackgroundColor = Theme.ToolbarBackground
			};
			AddChild(toolbar);
			// Each button below runs one command from the registry, always tagged with the Toolbar
			// origin.
			ToolbarButton button = CreateToolbarButton(Decode("", "Ò»Þ\\ª}'\u00086\u0080"), Decode("Af}z\u007FKH\u001Dn(%*:4\n\u000E\\*ãõáùð÷Åÿ×È", ""));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				CommandRegistry.Get<Commands.GoToTodayCommand>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};
			button = CreateToolbarButton(Decode("u@JtO%\"<w$\u0002\u001D\u001E\u0008ìú¿ÑòÇÊÑÈì\u009D¹º»\u0089\u0085\u009D\u009F,Kqtu\u000B\\]]", "\u008B\u0081ÑB¼í"), Decode("", "U8\u0083:x\u0087ç[jÅè^iâ"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				CommandRegistry.Get<Commands.ZoomInCommand>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};
			button = CreateToolbarButton(Decode("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1o@U\\':~\u00037\u0008\t\u001F\u0013ïí¡ÐòÖÜÓË¤é¾»»", "Ûl%AâÉPÖú\u0099S"), Decode("4\u0011èáòôÅ\u0086ûßÐ¡§»·\u0085É½\u0096\u008Ekg~KI@FA", "{iè©¥ü8\u0007"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				CommandRegistry.Get<Commands.ZoomOutCommand>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};
			button = CreateToolbarButton(Decode("", "Ëæo\u008D<\u0094=Û\u000Bù"), Decode("", "XW\u0080.èQçÉ"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				CommandRegistry.Get<Commands.DayViewCommand>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};
			button = CreateToolbarButton(Decode("", "\u009A\u000F¢S§<bûb"), Decode("rWR+,:?L=\u0019\u001A\u001Béåýÿ\u008FÿÊÓÖ\u0092¢·®", ""));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				CommandRegistry.Get<Commands.WeekViewCommand>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};
			button = CreateToolbarButton(Decode("\u0018;?#\u001A\u000E\u001F\u0013ªÏ÷êËÓÁÅ\u0092\u008A§°¿º\u0095Ã\u00A0\u0092no}qqC\u0003yT,=8y.\u000B\u000B", "³ñ\u0016\u0090\u0004p2Çã(u\nÕØ±"), Decode("ñÖ\u00ADª¯»¸Í¾\u0098\u0095ekg{y\rg^VK.\u001B=>\u0015", "\u00910.Âaó\u0012"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				CommandRegistry.Get<Commands.MonthViewCommand>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};
			button = CreateToolbarButton(Decode("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÇøýÄÏÂ\u0096ë¯\u00A0±·\u008B\u0087\u0095Ù§clf5RGW", "(Ù±ch\u008E±Â£$/ST"), Decode("", "w\u001D\u0007Ä»%åÈÄ"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				CommandRegistry.Get<Commands.AgendaViewCommand>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};
			// The menu button is added only when exactly one account brain has the current brain
			// id; SingleOrDefault returns null for none and throws for several.
			if (System.Linq.Enumerable.SingleOrDefault<Core.Accounts.AccountBrain>(App.Account.Brains, (WelreLio.Core.Accounts.AccountBrain brain) => brain.Id == App.CurrentBrainId) != null)
			{
				ToolbarButton menuButton = CreateToolbarButton(Decode("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002qO5< 8.J*\u0011\réèà»ìÍÍ", "Fz\u009F*\u000E=<\u008F2÷¿j¤"), Decode("\u0084¡¸±\u0082\u0084\u0095ÖTncppJDT\u0016~%9=4\u000C", "p@DÒ\u001B\u008D¡aQ\u001F\"C¹"));
				toolbar.PackStart(menuButton);
				menuButton.Clicked += delegate(object sender, EventArgs e)
				{
					Xwt.Menu menu = CommandRegistry.ShowMenuFor(menuButton);
					// On macOS the button stays shown as pressed while its menu is open and is
					// released when the menu closes.
					if (WelreLio.Common.Platform.IsMac)
					{
                        menuButton.IsPressed = true;
						menu.Closed += delegate(object menuSender, EventArgs menuArgs)
						{
							menuButton.IsPressed = false;
							menu = null;
						};
					}
				};
			}
			toolbar.QueueForReallocate();
		}

		/// <summary>
		/// The stage takes the full bounds; the toolbar is toolbarWidth wide and 24 high, anchored
		/// to the bottom-right corner. For bounds X=0, Y=0, W=800, H=600 and width 192, the toolbar
		/// lands at X=608, Y=576.
		/// </summary>
		private void HandleBoundsChanged(object sender, EventArgs e)
		{
			CanvasLayout.SetChildBounds(this, stageWidget, base.Bounds);
			Xwt.Rectangle bounds = base.Bounds;
			bounds.Height = 24.0;
			bounds.Width = toolbarWidth;
			bounds.Y = base.Bounds.Height + base.Bounds.Y - bounds.Height;
			bounds.X = base.Bounds.Width + base.Bounds.X - bounds.Width;
			CanvasLayout.SetChildBounds(this, toolbar, bounds);
		}

		/// <summary>
		/// A creation request without a thought makes a new event first; afterwards, a newly
		/// created thought or an activation that carries no end is opened, either through its
		/// calendar source or through the open-event command.
		/// </summary>
		void Core.Timeline.TimelineUiHelper.HandleTimelineActivated(float x, float y, DateTime start, DateTime? end, bool create, Guid? thoughtId)
		{
			bool created = false;
			if (create && !thoughtId.HasValue)
			{
				// All-day when the scale is one day (1440 minutes) or when both start and end fall
				// exactly on midnight.
				bool allDay = timeline.ScaleMinutes == 1440 || (start.Date == start && end.HasValue && end.Value.Date == end.Value);
				if (!end.HasValue)
				{
					if (!allDay)
					{
						// Missing end defaults to one hour, e.g. start 09:00 gives end 10:00;
						// all-day events get one day instead.
						end = start + TimeSpan.FromHours(1.0);
					}
					else
					{
						end = start + TimeSpan.FromDays(1.0);
					}
				}
				else if (end.Value < start)
				{
					// A range dragged backwards is swapped so CreateEvent always gets start before
					// end.
					DateTime swap = end.Value;
					end = start;
					start = swap;
				}
				thoughtId = timeline.CreateEvent(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("XzwDDFXXj\u00057.%\u0011\u000B\u001B\u0008", ""), 0, false), null, start, end.Value, allDay);
				timeline.SelectedThoughtId = thoughtId;
				created = true;
			}
			if (thoughtId.HasValue && (created || !end.HasValue))
			{
				bool opened = false;
				WelreLio.Common.Model.Thought thought = session.GetThought(thoughtId.Value);
				if (thought.CalendarEvent != null && thought.CalendarEvent.SourceId.HasValue)
				{
					WelreLio.Core.Calendars.CalendarSource source = new(thought.CalendarEvent.SourceId.Value, thought.CalendarEvent.SourceType, WelreLio.Core.Calendars.CalendarSourceAccess.None);
					// The source is opened only if the session allows it and it belongs to a brain
					// other than the one already open; otherwise the event is opened in place.
					if (session.CanOpenCalendarSource(source) && session.Brain.Header.Id != source.BrainId)
					{
						session.OpenCalendarSource(source);
						opened = true;
					}
				}
				if (!opened && (thought.CalendarEvent != null || created))
				{
					CommandRegistry.Get<Commands.OpenEventCommand>().Execute(new CommandContext(CommandOrigin.Timeline));
				}
			}
		}

		public void HandleTimelineContextMenu(float x, float y, DateTime start, DateTime? end, bool create, Guid? thoughtId)
		{
			// Context menus are shown only over an existing thought; clicks on empty time ranges
			// do nothing.
			if (thoughtId.HasValue)
			{
				CommandRegistry.ShowContextMenu(this, x, y);
			}
		}

		public void MoveEvent(Guid thoughtId, DateTime start, DateTime end)
		{
			WelreLio.Common.CalendarModel.CalendarEvent calendarEvent = session.GetThought(thoughtId).CalendarEvent;
			// Thoughts without a calendar event are ignored; others are updated with the new range
			// and tagged as a move.
			if (calendarEvent != null)
			{
				session.UpdateCalendarEvent(calendarEvent, WelreLio.Common.CalendarModel.EventTime.FromRange(start, end), WelreLio.Common.CalendarModel.EventChangeKind.Move);
			}
		}

		/// <summary>
		/// Sums the first four key characters into a char seed, then XORs each data character with
		/// (seed + index × 7) mod 255. With a seed of 100, index 0 uses 100 and index 2 uses 114.
		/// </summary>
		private static string Decode(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
