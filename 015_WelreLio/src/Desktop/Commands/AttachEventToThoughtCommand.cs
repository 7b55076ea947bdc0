/*
 * Adds a command that links a selected, unlinked event to a thought picked in a chooser dialog. It
 * is visible only while the plex is shown. It uses the same unlinked test as the action item
 * variant: an unlinked timeline item when no calendar event exists, or a calendar event without a
 * source. Nothing is attached until the dialog is accepted.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
	[XpiThought("Timeline.AttachEventToThought")]
	public class AttachEventToThoughtCommand : ThoughtCommand
	{
		
		public override bool IsVisible(TheThinkEventParameters parameters)
		{
			if (SelectedEventId.HasValue && Context.IsPlexShown)
			{
				CalendarEvent calendarEvent = Context.Brain.GetCalendarItem(SelectedEventId.Value).CalendarEvent;
				
				if (calendarEvent == null)
				{
					LifeItemSearchItem item = SelectedTimelineItem;
					return item != null && !item.IsLinked;
				}
				else
				{
					return calendarEvent.SourceId == null;
				}
			}
			return false;
		}
		
		public override bool IsCheckable {
			get {
				
				return false;
			}
		}
		
		public override bool IsEnabled(TheThinkEventParameters parameters)
		{
			
			return Context.IsEditable;
		}
		
		protected override void Execute(TheThinkEventParameters parameters)
		{
			LifeItemSearchItem item = ContextTimelineItem;
			var dialog = new ThoughtChooserDialog(ThoughtChooserMode.SelectThought, true, false, true);
			
			// The dialog is placed near the context timeline item, or near the plex widget when
			// there is none.
			dialog.PositionNear(item == null ? Context.BrainWindow.PlexWidget : item.View);
			
			dialog.Accepted += (object sender, EventArgs args) =>
			{
				// If exactly one result is selected, that thought is attached. Otherwise any typed
				// text is searched with an exact match ordered by relevance, and the first thought
				// found is attached. If nothing is found, nothing is attached.
				if (dialog.SelectedResults.Count == 1)
				{
					_ = Context.BrainWindow.Brain.GetThoughtInfo(dialog.SelectedResults[0].ThoughtId).Thought;
					AttachEvent(dialog.SelectedResults[0].ThoughtId, CalendarEvent.SourceKind.Thought);
				}
				else if (dialog.SearchText != null)
				{
					var result = Context.BrainWindow.Brain.Search(Guid.Empty, SearchScope.All, dialog.SearchText, SearchMatch.Exact, default (Guid?), SearchOptions.Ordering.Relevance, false, true);
					if (result.Thoughts.Count > 0)
					{
						AttachEvent(((ThoughtSearchItem)result.Thoughts [0]).Id, CalendarEvent.SourceKind.Thought);
					}
				}
			};
			
			dialog.Show ();
		}
		
	}
}
