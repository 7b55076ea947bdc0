/*
 * Hosts a timeline stage view as a native widget that fills the canvas, and lays a fixed-width
 * strip of toolbar image buttons over its bottom-right corner, each of which runs a UI command
 * with toolbar origin. The canvas also acts as the timeline view's UI helper. A click on empty
 * space creates an event and opens it for editing, a click on an event may open that event's
 * source or edit it, a hover shows a preview, and a drag changes an event's time. A background
 * task refreshes the timeline once a minute while the host is active, until the canvas is
 * disposed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Core.CalendarEvents;
using WelreLio.UI.Lib;
using WelreLio.UI.Lib.CalEvents;
using WelreLio.UI.Lib.StageViews.Timeline;

namespace WelreLio.UI.StageViews.Timeline
{
	public class TimelineInputCanvas : Xwt.Canvas, TimelineUiHelper
	{
		/// <summary>
		/// Created by the stage view factory from the timeline view and detached when the canvas is
		/// disposed.
		/// </summary>
		private IStageView _stageView;
		private Xwt.Widget _nativeWidget;
		private TimelineView _timelineView;
		private HBox _hBox;
		/// <summary>
		/// Width of the button strip. It is handed to the timeline view as RightBottomButtonsX and
		/// used by HandleBoundsChanged as the strip width.
		/// </summary>
		private float _rightBottomButtonsX;
		private const int ButtonSpacing = 8;
		private readonly ViewContext _viewContext;
		private TimelineInputWidget _timelineInputWidget;
		public TimelineInputWidget TimelineInputWidget => _timelineInputWidget;
		public TimelineView TimelineView => _timelineView;

		/// <summary>
		/// Detaches the stage view on every call, whatever the disposing flag says, and only then
		/// disposes the base canvas.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_stageView.Detach();
			base.Dispose(disposing);
		}

		public TimelineInputCanvas(TimelineHost host)
		{
			_viewContext = host.ViewContext;
			_timelineView = _viewContext.TimelineView;
			// The helper is assigned before Initialize and before the stage view is created, so
			// those steps already see this canvas as the helper.
			_timelineView.UiHelper = (TimelineUiHelper)this;
			_timelineView.Initialize(_viewContext, false);
			_stageView = AppGlobals.StageViewFactory.Create(_timelineView);

			_nativeWidget = Xwt.Toolkit.CurrentEngine.WrapWidget(_stageView, NativeWidgetSizing.External);
			// Every button press on the native widget is marked handled, but only a left press
			// moves focus to the host's focus widget.
			_nativeWidget.ButtonPressed += delegate(object sender, ButtonEventArgs e)
			{
				e.Handled = true;
				if (e.Button == PointerButton.Left)
				{
					host.FocusWidget.SetFocus();
				}
			};
			AddChild(_nativeWidget);

			CreateButtons();

			// A fixed 192 units, which is eight 24-unit buttons side by side with no spacing.
			_rightBottomButtonsX = 192f;
			_timelineView.RightBottomButtonsX = _rightBottomButtonsX;
			BoundsChanged += HandleBoundsChanged;
			// The week start comes from the user's setting, and the picker opens on the current
			// date.
			_timelineInputWidget = new TimelineInputWidget(AppGlobals.Settings.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday) { BackgroundColor = Tc.Background, DrawStartPlus1Button = true, DrawTodayButton = true, DrawEndButton = true, SelectedDate = DateTime.Now };
			_timelineInputWidget.Clicked += delegate(object sender, TimelineInputWidget.TimelineInputWidgetClickEvent e)
			{
				// Scrolls to 8 hours past the chosen day's start and zooms to that whole day. For
				// a start at midnight, it scrolls to 08:00 and zooms from midnight to the next
				// midnight.
				_timelineView.ScrollTo(e.DefaultStartDateTime + TimeSpan.FromHours(8), 1.0);
				_timelineView.ZoomToRange(e.DefaultStartDateTime, e.DefaultStartDateTime + TimeSpan.FromDays(1), 4.0);
			};

			// IsDisposed is checked only after each one-minute sleep, so the loop can outlive
			// disposal by up to a minute.
			Task.Run(() =>
			{
				while (!IsDisposed)
				{
					if (host.IsActive)
					{
						_timelineView.Refresh();
					}
					Thread.Sleep(TimeSpan.FromMinutes(1));
				}
			});
		}

		/// <summary>
		/// Clears the work data filter first, so the refresh that follows shows unfiltered data.
		/// </summary>
		internal void Reload()
		{
			_viewContext.WorkData.Filter.Reset();
			_timelineView.Refresh();
		}

		/// <summary>
		/// The tooltip is a localized text looked up by key. Buttons are at least 24 by 24 and
		/// vertically centered.
		/// </summary>
		private ImageButton CreateButton(string imageName, string tooltipKey)
		{
			ImageButton button = new ImageButton(imageName, null)
			{
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(tooltipKey, 0, false),
				VerticalPlacement = WidgetPlacement.Center
			};
			((Widget)button).MinWidth = ((Widget)button).MinHeight = 24;

			return button;
		}

		/// <summary>
		/// Buttons are packed left to right in the order they are created here.
		/// </summary>
		private void CreateButtons()
		{
			_hBox = new HBox { Spacing = 0, BackgroundColor = Tc.Background };
			AddChild(_hBox);

			ImageButton starredOut = CreateButton(Decode("", ""), Decode("\u0006#>7\0\u0006\u000BX)íæ÷õÉÉË\u009Bï\u00A0¸¾´³²\u0082º\u0094t", "\r\u0090ìºÓ$·\u0093»¦¾Å\u0012"));
			_hBox.PackStart(starredOut);
			starredOut.Clicked += delegate(object sender, EventArgs e)
			{
				UiActions.Get<UiCommands.ShowStarred>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};

			ImageButton newOut = CreateButton(Decode("tOKwN\"#?v\u001B\u0003\u001E\u001F\u000Fíù¾ÞóÄËÖÉï\u009C¦»¸\u0088\u0082\u009C\u009C/Jnuv\n[\\^", "£z¤]\u0016\u000EK.q"), Decode("æÃÞ×\u00A0¦«ø\u0089\u008D\u0086\u0097\u0095hfj8NGY]U,\u000B+3(", "Tø®©»\u008F¼øåÞx\u001C"));
			_hBox.PackStart(newOut);
			newOut.Clicked += delegate(object sender, EventArgs e)
			{
				UiActions.Get<UiCommands.ShowNew>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};

			ImageButton recentOut = CreateButton(Decode("", "¼UÏof"), Decode("", ""));
			_hBox.PackStart(recentOut);
			recentOut.Clicked += delegate(object sender, EventArgs e)
			{
				UiActions.Get<UiCommands.ShowRecent>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};

			ImageButton topOut = CreateButton(Decode("", "~¨ßH\u008DB"), Decode("", ""));
			_hBox.PackStart(topOut);
			topOut.Clicked += delegate(object sender, EventArgs e)
			{
				UiActions.Get<UiCommands.ShowTop>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};

			ImageButton pendingOut = CreateButton(Decode("", "2¬²FÑÙ\u0093\u0089A£!"), Decode("Gd\u007FtAIJ\u001Bh*'446\u0008\u0008Z,çìûÁ÷ÀÛ", ""));
			_hBox.PackStart(pendingOut);
			pendingOut.Clicked += delegate(object sender, EventArgs e)
			{
				UiActions.Get<UiCommands.ShowPending>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};

			ImageButton customOut = CreateButton(Decode("n)-\r$<\r\u0005\\=åôåáóÓ\u0084øÕÞ¡¨§õ¶\u0080\u009D\u0092\u0092ocq5oF^CVk<==", ""), Decode("öÓ®§°¶»È¹\u009D\u0096ffxvz\u0008`[U6!\u0006>;\u0012", "íEh\u001Ay\"¶ojé"));
			_hBox.PackStart(customOut);
			customOut.Clicked += delegate(object sender, EventArgs e)
			{
				UiActions.Get<UiCommands.ShowCustom>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};

			ImageButton refreshOut = CreateButton(Decode("¡\u0094aI`xII\0qY0!%7/H$\u0019\u001Aåìã¹ÊÌÁÖÖ¨¦ªø\u0084\u0081\u008A\u0080×qfh", "%K_&½>D"), Decode("ÿóÏðÓÍ¢«ÎÍÎëïæÈîÔØôõÁ¥¨°ºôµù§¾", "æ\u0012µ¬¿ûÅ©´´"));
			_hBox.PackStart(refreshOut);
			refreshOut.Clicked += delegate(object sender, EventArgs e)
			{
				UiActions.Get<UiCommands.Refresh>().Execute(new CommandContext(CommandOrigin.Toolbar));
			};

			// The workspace menu button is added only when the account holds a workspace whose Id
			// is the current one. SingleOrDefault throws if more than one matches.
			if (AppGlobals.Account.Workspaces.SingleOrDefault(workspace => workspace.Id == AppGlobals.CurrentWorkspaceId) != null)
			{
				ImageButton menuButton = CreateButton(Decode("Ôïë×îÂÃß\u0096û£¾¿¯\u008D\u0099Þ¾\u0093gjqh\u000CkECJ*\" t \u000B\u001B\u001F\u0012ê¥â÷Ç", ",S\\¤\u000Fù\"x"), Decode("y.%\"73\0E&\u0010íââüòÆ\u0084ðÛË¯¢º", "Ðj\u0008öE³z"));
				_hBox.PackStart(menuButton);
				menuButton.Clicked += delegate(object sender, EventArgs e)
				{
					Menu menu = UiActions.ShowWorkspaceMenu(menuButton);
					// On Mac the button stays highlighted while its menu is open, and the
					// highlight is cleared when the menu closes.
					if (WelreLio.Core.Platform.IsMac)
					{
						menuButton.IsHighlighted = true;
						menu.Closed += delegate(object menuSender, EventArgs menuArgs)
						{
							menuButton.IsHighlighted = false;
							menu = null;
						};
					}
				};
			}

			_hBox.QueueForReallocate();
		}

		/// <summary>
		/// The native widget gets the full bounds, and the strip is pinned to the bottom-right
		/// corner. With bounds (0,0,800,600), the strip lands at X=608, Y=576, 192 wide and 24
		/// high.
		/// </summary>
		private void HandleBoundsChanged(object sender, EventArgs e)
		{
			CanvasHelper.SetChildBounds(this, _nativeWidget, Bounds);
			Rectangle buttonsBounds = Bounds;
			buttonsBounds.Height = 24;
			buttonsBounds.Width = _rightBottomButtonsX;
			buttonsBounds.Y = Bounds.Height + Bounds.Y - buttonsBounds.Height;
			buttonsBounds.X = Bounds.Width + Bounds.X - buttonsBounds.Width;
			CanvasHelper.SetChildBounds(this, _hBox, buttonsBounds);
		}

		void TimelineUiHelper.OnTimelineClick(float x, float y, DateTime start, DateTime? end, bool byClick, Guid? eventId)
		{
			bool byAllDayHoverAddMode = false;
			// An event is created only by a real click on empty space, meaning no event was hit.
			if (byClick && !eventId.HasValue)
			{
				// The && terms bind first. The event is all-day when a column spans 1440 minutes,
				// or when both start and a non-null end fall exactly on midnight.
				bool allDay = _timelineView.ColumnMinutes == 1440 || start.Date == start && end != null && end.Value.Date == end.Value;

				// Without an end, the default length is one hour, or one day for all-day events.
				// For example, a start at 10:00 gets an end at 11:00.
				if (end == null)
				{
					if (!allDay)
						end = start + TimeSpan.FromHours(1.0);
					else
						end = start + TimeSpan.FromDays(1.0);
				}
				else if (end.Value < start)
				{
					// A backward drag is swapped, so 14:00 to 12:00 becomes 12:00 to 14:00. The
					// all-day test above has already run on the unswapped values.
					DateTime previousEnd = end.Value;
					end = start;
					start = previousEnd;
				}
				// The new event gets a localized default title and becomes the selected event.
				eventId = _timelineView.AddCalendarEvent(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("?\u001B\u0014åëçûù\u008DäÔÏú°¨º¯", "H\u0015ì!ÕÃ9ïâ\u0093Ñ]"), 0, false), null, start, end.Value, allDay);
				_timelineView.SelectedEventId = eventId;
				byAllDayHoverAddMode = true;
			}

			if (eventId.HasValue)
			{
				// Reached for an event that was just created, or for a click on an event that came
				// with no end.
				if (byAllDayHoverAddMode || !end.HasValue)
				{
					bool sourceOpened = false;
					var holder = _viewContext.GetCalendarEventHolder(eventId.Value);
					if (holder.CalendarEvent != null)
					{
						if (holder.CalendarEvent.SourceId != null)
						{
							CalendarEventSourceListener listener = new CalendarEventSourceListener(holder.CalendarEvent.SourceId.Value, holder.CalendarEvent.SourceType, CalendarEventSourceListenerTypeFlags.All);

							// The source is opened only if the view context allows it and it is
							// not already the session's active source.
							if (_viewContext.CanOpenSource(listener) && _viewContext.Session.ActiveSource.Id != listener.SourceId)
							{
								_viewContext.OpenSource(listener);
								sourceOpened = true;
							}
						}
					}

					// The non-short-circuit | evaluates both sides. Editing runs when no source
					// was opened and either the event was found or it was just created.
					if (!sourceOpened && (holder.CalendarEvent != null | byAllDayHoverAddMode))
					{
						UiActions.Get<UiCommands.EditCalendarEvent>().Execute(new CommandContext(CommandOrigin.Timeline));
					}
				}
			}
		}

		/// <summary>
		/// A preview appears only over an event, at the pointer coordinates.
		/// </summary>
		public void OnTimelineHover(float x, float y, DateTime start, DateTime? end, bool byClick, Guid? eventId)
		{
			if (eventId.HasValue)
			{
				UiActions.ShowEventPreview(this, x, y);
			}
		}

		public void ChangeEventTime(Guid eventId, DateTime start, DateTime end)
		{
			// An unknown id yields no event and the change is silently ignored.
			CalendarEvent calendarEvent = _viewContext.GetCalendarEventHolder(eventId).CalendarEvent;
			if (calendarEvent == null)
			{
				return;
			}
			_viewContext.UpdateCalendarEvent(calendarEvent, TimeRange.Create(start, end), CalendarEventUpdateMode.Default);
		}

		/// <summary>
		/// Derives a seed by summing the first four key characters, wrapping to 16 bits through the
		/// char cast. Each character is then XORed with (seed + 7·index) mod 255, because % binds
		/// tighter than ^. For example, with a seed of 100, the character at index 2 is XORed with
		/// 114.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
