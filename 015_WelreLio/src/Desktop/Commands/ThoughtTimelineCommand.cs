/*
 * Timeline commands for calendar events tied to action items: one jumps to the thought or lobe an
 * event came from, the other attaches the clicked thought to an event. Both fetch the event
 * through Brain.GetEventItem(EventId) and read its SourceId and SourceType to decide availability,
 * build labels and act.
 */
using WelreLio.Client;
using WelreLio.Client.Navigation;
using WelreLio.Core;
using WelreLio.Core.Data;

namespace WelreLio.Desktop.Commands
{
	[CommandDeclaration("Timeline.ActivateActionItem")]
	public class ActivateActionItemCommand : ThoughtTimelineCommand
	{
		public override bool QueryEnabled(CommandWorkspace workspace)
		{
			// Enabled only with an event id, a main graph, and an event that already has a source.
			if (EventId.HasValue)
			{
				if (HasMainGraph)
				{
					CalendarEvent calendarEvent = Brain.GetEventItem(EventId.Value).CalendarEvent;
					return calendarEvent.SourceId.HasValue;
				}
			}

			return false;
		}

		public override bool ExecuteOnBasisThought
		{
			get
			{
				return false;
			}
		}

		public override bool ExecuteOnSelectedThought
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Visible on an action item part with an event id and an open brain, and hidden when the
		/// active thought already is the event's source.
		/// </summary>
		public override bool QueryIsVisible(CommandWorkspace workspace)
		{
			if (IsActionItemPart)
			{
				if (EventId.HasValue)
				{
					if (IsBrainOpen)
					{
						CalendarEvent calendarEvent = Brain.GetEventItem(EventId.Value).CalendarEvent;
						return Brain.CurrentView.ActiveThought.Id != calendarEvent.SourceId.Value;
					}
				}
			}

			return false;
		}

		public override string GetAlternativeText(CommandWorkspace workspace)
		{
			// The source's text is resolved with a key matching its type, thought or lobe; with no
			// event, no source or another type, text stays null.
			string text = null;
			if (EventId.HasValue)
			{
				CalendarEvent calendarEvent = Brain.GetEventItem(EventId.Value).CalendarEvent;
				if (calendarEvent != null)
				{
					if (calendarEvent.SourceId.HasValue)
					{
						if (calendarEvent.SourceType == ActionItemSourceType.Thought)
						{
							text = Brain.Resolve(new ActionItemKey(calendarEvent.SourceId.Value, ActionItemSourceType.Thought, ActionItemField.None)).Item;
						}
						else if (calendarEvent.SourceType == ActionItemSourceType.Lobe)
						{
							text = Brain.Resolve(new ActionItemKey(calendarEvent.SourceId.Value, ActionItemSourceType.Lobe, ActionItemField.None)).Item;
						}
					}
				}
			}

			return AlternativeText.Format(Jump + TaskCommandText, new string[] { text });
		}

		protected override void ExecuteInternal(CommandWorkspace workspace)
		{
			CalendarEvent calendarEvent = Brain.GetEventItem(EventId.Value).CalendarEvent;
			// The source is activated with the event's own source type, so thoughts and lobes
			// share one path.
			Brain.Activate(new ActionItemKey(calendarEvent.SourceId.Value, calendarEvent.SourceType, ActionItemField.None));
		}

		private static string Jump { get { return Str(";\u0010ëàõõÆ\u0087", ""); } }

		private static string Str(string s, string key)
		{
			char xorValue = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = s.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((xorValue + i * 7) % 255));
			}

			return new string(chars);
		}
	}

	[CommandDeclaration("Timeline.AttachEventToActionItem")]
	public class AttachEventToActionItemCommand : ThoughtTimelineCommand
	{
		public override bool QueryEnabled(CommandWorkspace workspace)
		{
			// With no calendar event yet, the command is enabled when a timeline thought was
			// clicked and it is not marked NoPlotting; with an event, only when the event has no
			// source.
			if (EventId.HasValue && HasMainGraph)
			{
				CalendarEvent calendarEvent = Brain.GetEventItem(EventId.Value).CalendarEvent;
				if (calendarEvent == null)
				{
					TimelineThought thought = ClickedBrainAppThought;
					return thought != null && !thought.NoPlotting;
				}

				return !calendarEvent.SourceId.HasValue;
			}

			return false;
		}

		public override bool ExecuteOnSelectedThought
		{
			get
			{
				return false;
			}
		}

		public override bool QueryIsVisible(CommandWorkspace workspace)
		{
			return IsBrainOpen;
		}

		public override string GetAlternativeText(CommandWorkspace workspace)
		{
			// The placeholder receives an empty string when no thought was clicked.
			return AlternativeText.Format(AttachCommand + TaskCommandText, new string[] { ClickedThought == null ? "" : Brain.Resolve(ClickedThought).Item });
		}

		public override string CommandText
		{
			get
			{
				return base.CommandText + Event;
			}
		}

		protected override void ExecuteInternal(CommandWorkspace workspace)
		{
			// Attaching is delegated to ExecuteCore with the clicked thought's id and item type.
			ExecuteCore(ClickedThought.Id, ClickedThought.ItemType);
		}

		private static string AttachCommand { get { return Str("Æãþ÷ÀÆË\u0098", ""); } }
		private static string Event { get { return Str("ÛÉÉÊÜÒ¤", ""); } }

		/// <summary>
		/// Same scheme as the other Str helpers: each character is XORed with (sum of the key's
		/// first four characters + 7*i) % 255.
		/// </summary>
		private static string Str(string s, string key)
		{
			char xorValue = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = s.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((xorValue + i * 7) % 255));
			}

			return new string(chars);
		}
	}
}
