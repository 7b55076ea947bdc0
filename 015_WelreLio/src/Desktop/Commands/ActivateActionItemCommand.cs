/*
 * Adds a timeline command that activates the thought or action item a selected calendar event was
 * created from. It is visible only while the timeline is shown and the selected event records a
 * source id. It is enabled only in an interactive, editable context when that source is not the
 * active thought. The title fills a localized template with the source item's text, and Execute
 * activates the source through the brain.
 */
using WelreLio.Brains;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
	[XpiThought("Timeline.ActivateActionItem")]
	public class ActivateActionItemCommand : ThoughtCommand
	{
		
		public override bool IsVisible(TheThinkEventParameters parameters)
		{
			if (SelectedEventId.HasValue && Context.IsTimelineShown)
			{
				return Context.Brain.GetCalendarItem(SelectedEventId.Value).CalendarEvent.SourceId != null;
			}
			else
			{
				return false;
			}
		}
		
		public override bool ShowInToolbar {
			get {
				
				return false;
			}
		}
		
		public override bool IsCheckable {
			get {
				
				return false;
			}
		}
		
		public override bool IsEnabled(TheThinkEventParameters parameters)
		{
			
			if (IsInteractive)
			{
				if (SelectedEventId.HasValue && Context.IsEditable)
				{
					CalendarEvent calendarEvent = Context.Brain.GetCalendarItem(SelectedEventId.Value).CalendarEvent;
					
					// The command is disabled for the thought that is already active, so
					// activation is offered only for another item.
					return Context.Brain.Plex.ActiveThought.Id != calendarEvent.SourceId.Value;
				}
			}
			
			return false;
		}
		
		public override string GetTitle(TheThinkEventParameters parameters)
		{
			
			string name = null;
			
			if (SelectedEventId.HasValue)
			{
				CalendarEvent calendarEvent = Context.Brain.GetCalendarItem(SelectedEventId.Value).CalendarEvent;
				
				if (calendarEvent != null)
				{
					if (calendarEvent.SourceId.HasValue)
					{
						// Text is looked up with the item type that matches the event's source
						// kind; any other kind leaves name null.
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
			}
			// The localization key is the Unscramble result followed by TextKeySuffix, and name
			// fills the template's only argument.
			return Localization.GetText(Unscramble("ëÀÛÐ¥¥¶÷", "x\u000F¼dã") + TextKeySuffix, new string[]{name});
		}
		
		protected override void Execute(TheThinkEventParameters parameters)
		{
			CalendarEvent calendarEvent = Context.Brain.GetCalendarItem(SelectedEventId.Value).CalendarEvent;
			
			Context.Brain.Activate(new ItemLocator.Key(calendarEvent.SourceId.Value, calendarEvent.SourceType, ItemLocator.Facet.None));
		}
		
		/// <summary>
		/// Unscramble seeds from the char sum of the key's first four characters and XORs each text
		/// character with (seed + 7·i) % 255, because % binds tighter than ^. For example, a seed
		/// of 100 at index 2 gives 114.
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
