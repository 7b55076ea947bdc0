/*
 * Hosts a timeline stage view inside an Xwt canvas, with a row of icon buttons pinned to its
 * bottom-right corner and a month calendar that steers the timeline to a chosen day. The
 * constructor registers the panel as the timeline's UI helper, builds the native view and toolbar,
 * and starts a background loop that refreshes the timeline once a minute. The timeline calls back
 * through the TimelineUiHelper methods to create, open, reschedule or show menus for events, and
 * these act on the shared Brain.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Agenda;
using WelreLio.Common.Scheduling;
using WelreLio.Core;
using WelreLio.Core.Accounts;
using WelreLio.Core.Links;
using WelreLio.Core.Timelines;
using WelreLio.Desktop.Dialogs;
using Xwt;

namespace WelreLio.Desktop
{
	public class TimelinePanel : Canvas, TimelineUiHelper
	{
		/// <summary>
		/// Owns the platform rendering of the timeline; Dispose shuts it down before the base
		/// widget is released.
		/// </summary>
		private IStageView stageView;

		private Widget nativeView;

		private TimelineModel timeline;

		private HBox toolbar;

		/// <summary>
		/// Set to 192 in the constructor and copied to the timeline's ReservedWidth, so both the
		/// toolbar layout and the timeline use the same reserved strip.
		/// </summary>
		private float toolbarWidth;

		private const int ToolbarPadding = 8;

		private readonly Brain brain;

		private MonthCalendar calendar;

		public MonthCalendar Calendar => calendar;

		public TimelineModel Timeline => timeline;

		protected override void Dispose(bool disposing)
		{
			stageView.Shutdown();
			base.Dispose(disposing);
		}

		public TimelinePanel(BrainWindow window)
		{
			brain = window.Brain;
			timeline = brain.Timeline;
			// The helper is assigned before Initialize, so any callback the timeline makes during
			// initialization can reach this panel.
			timeline.UiHelper = this;
			timeline.Initialize(brain, false);
			stageView = DesktopApp.StageFactory.CreateStageView(timeline);
			nativeView = Toolkit.CurrentEngine.WrapWidget(stageView, NativeWidgetSizing.External, true);
			// The press is marked handled so it goes no further up the widget tree, and a left
			// click moves keyboard focus to the window's plex view.
			nativeView.ButtonPressed += delegate(object sender, ButtonEventArgs e)
			{
				e.Handled = true;
				if (e.Button == PointerButton.Left)
				{
					window.PlexView.SetFocus();
				}
			};
			AddChild(nativeView);
			CreateToolbar();
			toolbarWidth = 192f;
			timeline.ReservedWidth = toolbarWidth;
			BoundsChanged += HandleBoundsChanged;
			calendar = new MonthCalendar(DesktopApp.Settings.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday)
			{
				BackgroundColor = ThemeColors.TimelineBackground,
				HighlightToday = true,
				ShowAdjacentMonths = true,
				ShowWeekNumbers = true,
				SelectedDate = DateTime.Now
			};
			calendar.DateSelected += delegate(object sender, MonthCalendar.DateSelectedEventArgs e)
			{
				// Scrolls to 08:00 of the chosen day and then zooms the visible range to that
				// whole day; the second arguments are passed through to the timeline unchanged.
				timeline.ScrollTo(e.Date + TimeSpan.FromHours(8.0), 1.0);
				timeline.ZoomToRange(e.Date, e.Date + TimeSpan.FromDays(1.0), 4.0);
			};
			// Runs until the panel is disposed, waking each minute and refreshing only while the
			// window reports the timeline as visible.
			Task.Run(delegate
			{
				while (!IsDisposed)
				{
					if (window.IsTimelineVisible)
					{
						timeline.Refresh();
					}
					Thread.Sleep(TimeSpan.FromMinutes(1.0));
				}
			});
		}

		internal void ReloadEvents()
		{
			brain.Services.CalendarEvents.Reload();
			Timeline.Refresh();
		}

		/// <summary>
		/// The 24-pixel minimum size matches the 24-pixel toolbar height set in
		/// HandleBoundsChanged, so each button fills the strip vertically.
		/// </summary>
		private IconButton CreateToolbarButton(string icon, string tooltip)
		{
			IconButton button = new IconButton(icon, null)
			{
				TooltipText = Strings.Translate(tooltip, 0, false),
				VerticalPlacement = WidgetPlacement.Center
			};
			Widget widget = button;
			widget.MinWidth = widget.MinHeight = 24.0;
			return button;
		}

		private void CreateToolbar()
		{
			toolbar = new HBox
			{
				Spacing = 0.0,
				BackgroundColor = ThemeColors.TimelineBackground
			};
			AddChild(toolbar);
			// Each button opens one tool window through WindowManager, tagged as opened from the
			// timeline toolbar.
			IconButton button = CreateToolbarButton(Unscramble("", "\u00811RÍ¥\u0085"), Unscramble("", "GV$à\u007Fj\u009CÞiÀô"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				WindowManager.GetWindow<EventListWindow>().Show(new WindowRequest(OpenedFrom.TimelineToolbar));
			};
			button = CreateToolbarButton(Unscramble("ÑäöØÓÉÆØ\u0093\u0080®¡²\u0094\u0088\u009EÛµiju|S\tz\\Q&&86:H/\u0015\u0018é§àùù", ""), Unscramble("", "\u008EM\u008EÝL"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				WindowManager.GetWindow<ReminderListWindow>().Show(new WindowRequest(OpenedFrom.TimelineToolbar));
			};
			button = CreateToolbarButton(Unscramble("Ôïë×îÂÃß\u0096û£¾¿¯\u008D\u0099Þ¾\u0093gjqh\u000C}YZ[)%=?O.\0\u0004\nåùö·ÐÉÉ", "Gn\u008F;M¿^ý"), Unscramble("", "\u0092ãsÊØR² «"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				WindowManager.GetWindow<AgendaWindow>().Show(new WindowRequest(OpenedFrom.TimelineToolbar));
			};
			button = CreateToolbarButton(Unscramble("", ""), Unscramble("", "üÉÊ:o6IeÜ:á"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				WindowManager.GetWindow<CalendarWindow>().Show(new WindowRequest(OpenedFrom.TimelineToolbar));
			};
			button = CreateToolbarButton(Unscramble("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÓÌÉÈÓÎê\u009F»´\u0085\u008B\u0087\u009B\u0099*\\w|K\t^[[", ""), Unscramble("", "ºêÊôát\u008FÒ÷"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				WindowManager.GetWindow<TimelineSearchWindow>().Show(new WindowRequest(OpenedFrom.TimelineToolbar));
			};
			button = CreateToolbarButton(Unscramble(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¯\u0080\u0095\u009Cfy?LvKHXR,,~\u001A1\u000B\u0018\u001BTñæè", "A×\"4ïò"), Unscramble("Ò÷òËÌÚßì\u009D¹º»\u0089\u0085\u009D\u009F,D\u007FyjMzZ_6", ""));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				WindowManager.GetWindow<TimelineFilterWindow>().Show(new WindowRequest(OpenedFrom.TimelineToolbar));
			};
			button = CreateToolbarButton(Unscramble("\u00061\u0005%\u001C\u0014\u0015í¤ÕýìÍÙÛËì\u0080½¶¹\u0080\u009FÝ®kdu{wKI\u001Dc$)=x-\n\u000C", ""), Unscramble("O|wLIAR\u0013\u0010\"?<\u000C\u000E\0\u0010RÚïðêÉÏÈÃ", "Zq]â\u0091Yñ>%æÊµÚ\u0088êÇ"));
			toolbar.PackStart(button);
			button.Clicked += delegate(object sender, EventArgs e)
			{
				WindowManager.GetWindow<TimelineSettingsWindow>().Show(new WindowRequest(OpenedFrom.TimelineToolbar));
			};
			// The sync button is added only when a linked account of the desktop calendar kind is
			// found.
			if (DesktopApp.Services.LinkedAccounts.SingleOrDefault((LinkedAccount account) => account.Kind == DesktopApp.CalendarAccountKind) != null)
			{
				IconButton syncButton = CreateToolbarButton(Unscramble("", ""), Unscramble("ÌùðÉÊÜÝî\u0093§¸¹\u008F\u0083\u009F\u009D.FmauLD", "ø^\u001B\u001D¬Á\u0082ä½"));
				toolbar.PackStart(syncButton);
				syncButton.Clicked += delegate(object sender, EventArgs e)
				{
					Menu menu = WindowManager.ShowCalendarSyncMenu(syncButton);
					// On Mac the button stays drawn as pressed while the menu is open, and the
					// Closed handler clears that state.
					if (Platform.IsMac)
					{
						syncButton.IsPressed = true;
						menu.Closed += delegate(object menuSender, EventArgs menuArgs)
						{
							syncButton.IsPressed = false;
							menu = null;
						};
					}
				};
			}
			toolbar.QueueForReallocate();
		}

		private void HandleBoundsChanged(object sender, EventArgs e)
		{
			// The native view takes the whole panel, and the toolbar is then laid over its
			// bottom-right corner; for bounds X=0, Y=0, W=800, H=300 the toolbar lands at X=608,
			// Y=276, size 192×24.
			LayoutHelper.SetChildBounds(this, nativeView, Bounds);
			Rectangle toolbarBounds = Bounds;
			toolbarBounds.Height = 24.0;
			toolbarBounds.Width = toolbarWidth;
			toolbarBounds.Y = Bounds.Height + Bounds.Y - toolbarBounds.Height;
			toolbarBounds.X = Bounds.Width + Bounds.X - toolbarBounds.Width;
			LayoutHelper.SetChildBounds(this, toolbar, toolbarBounds);
		}

		void TimelineUiHelper.OnEventActivated(float x, float y, DateTime start, DateTime? end, bool createEvent, Guid? eventId)
		{
			bool created = false;
			// A new event is created only when creation is requested and no existing event was
			// hit.
			if (createEvent && !eventId.HasValue)
			{
				// The event counts as all-day at day zoom (1440 minutes per unit) or when both
				// start and a given end fall exactly on midnight.
				bool allDay = timeline.MinutesPerUnit == 1440 || (start.Date == start && end.HasValue && end.Value.Date == end.Value);
				if (!end.HasValue)
				{
					if (!allDay)
					{
						end = start + TimeSpan.FromHours(1.0);
					}
					else
					{
						end = start + TimeSpan.FromDays(1.0);
					}
				}
				else if (end.Value < start)
				{
					DateTime value = end.Value;
					end = start;
					start = value;
				}
				eventId = timeline.CreateEvent(Strings.Translate(Unscramble("î¨¥ªº´\u008A\u008EÜ·d\u007FJ`xJ_", ""), 0, false), null, start, end.Value, allDay);
				// Selecting the new event lets the editor window opened below act on it.
				timeline.SelectedEventId = eventId;
				created = true;
			}
			if (!eventId.HasValue)
			{
				return;
			}
			// Opening runs for a newly created event, or for an activation without an end.
			if (created || !end.HasValue)
			{
				bool navigated = false;
				CalendarEventEntry entry = brain.FindCalendarEvent(eventId.Value);
				if (entry.CalendarEvent != null && entry.CalendarEvent.SourceId.HasValue)
				{
					BelleRen sourceLink = new BelleRen(entry.CalendarEvent.SourceId.Value, entry.CalendarEvent.SourceType, BelleRenKind.Unknown);
					// Navigation happens only when the brain can reach the linked source and that
					// source is not already the active thought.
					if (brain.CanNavigateTo(sourceLink) && brain.Plex.ActiveThought.Id != sourceLink.ThoughtId)
					{
						brain.NavigateTo(sourceLink);
						navigated = true;
					}
				}
				// The editor opens when navigation did not happen and either the event was found
				// or was just created.
				if (!navigated && ((entry.CalendarEvent != null) | created))
				{
					WindowManager.GetWindow<EventEditorWindow>().Show(new WindowRequest(OpenedFrom.TimelineEvent));
				}
			}
		}

		public void ShowContextMenu(float x, float y, DateTime start, DateTime? end, bool createEvent, Guid? eventId)
		{
			// Clicks on empty timeline space show no menu; only hits on an event do.
			if (eventId.HasValue)
			{
				WindowManager.ShowTimelineContextMenu(this, x, y);
			}
		}

		public void RescheduleEvent(Guid eventId, DateTime start, DateTime end)
		{
			CalendarEvent calendarEvent = brain.FindCalendarEvent(eventId).CalendarEvent;
			// Ids that no longer resolve to an event are ignored, and the change is recorded with
			// a local origin.
			if (calendarEvent != null)
			{
				brain.UpdateCalendarEvent(calendarEvent, EventTiming.FromRange(start, end), ChangeOrigin.Local);
			}
		}

		private static string Unscramble(string data, string key)
		{
			// The seed is the sum of the key's first four character codes, truncated to a char.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The modulo binds before the XOR, so each character is XORed with (seed + 7·i)
				// mod 255; with seed 100 the third character (i = 2) is XORed with 114. Applying
				// the same key twice restores the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
