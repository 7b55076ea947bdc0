/*
 * Adds a timeline command that links a selected, unlinked event to the action item currently
 * selected in the context. It is visible when the selection is a timeline item not yet linked and
 * no calendar event exists, or a calendar event without a source. It is enabled whenever the
 * context is editable. Execute passes the selected action item's id and kind to the base
 * AttachEvent.
 */
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Commands
{
	[XpiThought("Timeline.AttachEventToActionItem")]
	public class AttachEventToActionItemCommand : ThoughtCommand
	{
		
		public override bool IsVisible(TheThinkEventParameters parameters)
		{
			if (SelectedEventId.HasValue && Context.IsTimelineShown)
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
		
		public override string GetTitle(TheThinkEventParameters parameters)
		{
			// An empty string fills the template when no action item is selected.
			return Localization.GetText(Unscramble("ïÜ×¬©¡²ó", "") + TextKeySuffix, new string[]{Context.SelectedActionItem == null ? "" : Context.Brain.GetItemText(Context.SelectedActionItem).Item});
		}
		
		public override string ResourceKey {
			get {
				return base.ResourceKey + Unscramble("", "");
			}
		}
		
		protected override void Execute(TheThinkEventParameters parameters)
		{
			AttachEvent(Context.SelectedActionItem.Id, Context.SelectedActionItem.Kind);
		}
		
		/// <summary>
		/// This uses the same char-sum seed and per-index XOR with (seed + 7·i) % 255 as the other
		/// commands' Unscramble.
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
