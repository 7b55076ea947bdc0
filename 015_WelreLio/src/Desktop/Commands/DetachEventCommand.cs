/*
 * Adds a timeline command that unlinks the selected event from its source thought or action item.
 * It is visible only for a linked selection, the opposite of the attach commands' test, and
 * enabled whenever the context is editable. The title names the current source. Execute clears the
 * timeline item's source, resets its text to the event's summary, and saves the calendar event as
 * a timeline modification.
 */
using WelreLio.Brains;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
	[XpiThought("Timeline.DetachEvent")]
	public class DetachEventCommand : ThoughtCommand
	{
		
		public override bool IsVisible(TheThinkEventParameters parameters)
		{
			if (SelectedEventId.HasValue && Context.IsTimelineShown)
			{
				CalendarEvent calendarEvent = Context.Brain.GetCalendarItem(SelectedEventId.Value).CalendarEvent;
				
				if (calendarEvent == null)
				{
					LifeItemSearchItem item = SelectedTimelineItem;
					return item != null && item.IsLinked;
				}
				else
				{
					return calendarEvent.SourceId != null;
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
		
		public override string GetTitle(TheThinkEventParameters parameters)
		{
			
			string name = null;
			
			if (SelectedEventId.HasValue)
			{
				CalendarEvent calendarEvent = Context.Brain.GetCalendarItem(SelectedEventId.Value).CalendarEvent;
				
				// Without a calendar event, the name comes from the timeline item's thought
				// instead of a source id lookup.
				if (calendarEvent == null)
				{
					LifeItemSearchItem item = SelectedTimelineItem;
					
					if (item != null)
					{
						name = Context.Brain.GetItemText(item.GetThought()).Item;
					}
				}
				else if (calendarEvent.SourceId.HasValue)
				{
					if (calendarEvent.SourceType == CalendarEvent.SourceKind.Thought)
					{
						name = Context.Brain.GetItemText(new ItemLocator.Key(calendarEvent.SourceId.Value, BrainItem.ItemType.Thought, ItemLocator.Facet.None)).Item;
					}
					else if (calendarEvent.SourceType == CalendarEvent.SourceKind.ActionItem)
					{
						name = Context.Brain.GetItemText(new ItemLocator.Key(calendarEvent.SourceId.Value, BrainItem.ItemType.ActionItem, ItemLocator.Facet.None)).Item;
					}
				}
			}
			return Localization.GetText(Unscramble("ÝúÁü÷æåéä", "7Û¶©|½ë¾Á") + TextKeySuffix, new string[]{name});
		}
		
		protected override void Execute(TheThinkEventParameters parameters)
		{
			var brain = Context.Brain;
			CalendarEvent calendarEvent = brain.GetCalendarItem(SelectedEventId.Value).CalendarEvent;
			string summary = null;
			
			if (calendarEvent != null)
			{
				// A summary that is empty or only whitespace is replaced by localized text before
				// it becomes the item's label.
				if (calendarEvent.Summary.Trim().Length == 0)
				{
					summary = Localization.GetText(Unscramble("í©ª«¹µ\u008D\u008Fß\u00ADnioxyGoG]Q2", ""), 0, false);
				}
				else
				{
					summary = calendarEvent.Summary;
				}
			}
			
			// The timeline item's source is cleared even when no calendar event exists; summary
			// then stays null and is passed to SetText as it is.
			LifeItemSearchItem item = SelectedTimelineItem;
			
			if (item != null)
			{
				item.SetSource(default (System.Guid?), CalendarEvent.SourceKind.None);
				item.SetText(summary);
			}
			
			// Only an existing calendar event is saved, tagged with ChangeSource.Timeline and
			// ChangeKind.Modified.
			if (calendarEvent != null)
			{
				Context.Brain.SaveCalendarEvent(calendarEvent, ChangeSource.Timeline, ChangeKind.Modified);
			}
		}
		
		/// <summary>
		/// The seed is the char sum of the key's first four characters, and each character is XORed
		/// with (seed + 7·i) % 255.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			
			var chars = text.ToCharArray();
			
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
			}
			return new string(chars);
		}
		
	}
}
