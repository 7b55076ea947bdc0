/*
 * Defines the context-menu commands that act on a clicked thought: opening its tag properties
 * window, deleting links between two thoughts, pinning or unpinning it, and toggling its access
 * type. Each class derives from ThoughtCommand and relies on the state it exposes, such as
 * ThoughtId, ClickedThought, Brain and ActiveView. The Query methods decide whether a command is
 * shown, enabled or checked, and ExecuteInternal makes the change. Label texts are built at run
 * time by each class's own Str helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xwt;

using WelreLio.Client;
using WelreLio.Client.Navigation;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Data.Serialization;

namespace WelreLio.Desktop.Commands
{
	[CommandDeclaration("Thought.ShowTagProperties")]
	public class ShowTagPropertiesCommand : ThoughtCommand
	{
		public override bool QueryIsVisible(CommandWorkspace workspace)
		{
			return ThoughtId != null;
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

		protected override void ExecuteInternal(CommandWorkspace workspace)
		{
			// Only one tag properties frame may be open at a time, so the command does nothing
			// while TagPropertiesFrame.Current is set.
			if (TagPropertiesFrame.Current != null)
			{
				return;
			}

			// The thought is brought to the foreground before its properties frame is created and
			// shown.
			Brain.ToForeground(ThoughtId.Value, true, null);

			TagPropertiesFrame frame = new TagPropertiesFrame(Host, Brain, ThoughtId.Value, false);
			frame.Layout();
			frame.CenterToPointer(MainWindow.Screen);
			frame.Show();
		}
	}

	[CommandDeclaration("Thought.RemoveTag")]
	public class RemoveTagCommand : ThoughtCommand
	{
		/// <summary>
		/// Visible only when ThoughtId and ClickedThoughtId are both set and both thoughts exist in
		/// the brain; a null or missing id on either side hides the command.
		/// </summary>
		public override bool QueryIsVisible(CommandWorkspace workspace)
		{
			if (ThoughtId != null)
			{
				if (ClickedThoughtId != null)
				{
					if (Brain.ContainsThought(ClickedThoughtId.Value))
					{
						return Brain.ContainsThought(ThoughtId.Value);
					}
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

		protected override void ExecuteInternal(CommandWorkspace workspace)
		{
			BrainSession brain = Brain;
			// Links are read from the graph around the clicked thought. Only links running from
			// ThoughtId (side A) to ClickedThoughtId (side B) are collected, so a link in the
			// opposite direction stays.
			SerializableGraphData data = brain.GetGraph(ClickedThoughtId.Value).Data;
			List<Guid> links = new List<Guid>();
			foreach (LinkData link in data.Links)
			{
				if (link.ThoughtIdA == ThoughtId)
				{
					if (link.ThoughtIdB == ClickedThoughtId)
					{
						links.Add(link.Id);
					}
				}
			}

			// DeleteLinks is called only when at least one matching link was found.
			if (links.Count > 0)
			{
				Brain.DeleteLinks(links);
			}
		}
	}

	[CommandDeclaration("Thought.TogglePin")]
	public class TogglePinThoughtCommand : ThoughtCommand
	{
		/// <summary>
		/// The label follows the current pin state, so it offers the opposite action.
		/// </summary>
		public override string GetAlternativeText(CommandWorkspace workspace)
		{
			if (IsPinned)
			{
				return AlternativeText.Format(PinnedAlternativeText, 0, false);
			}

			return AlternativeText.Format(UnpinnedAlternativeText, 0, false);
		}

		protected override void ExecuteInternal(CommandWorkspace workspace)
		{
			if (!IsClickedThoughtValid)
			{
				return;
			}

			string text;
			if (IsPinned)
			{
				// A thought in the active view is pinned through the view; otherwise the pin store
				// is changed directly and a PinsChangedEvent carrying the user's current pins is
				// published for listeners.
				if (IsInActiveView)
				{
					ActiveView.RemovePin();
				}
				else
				{
					App.Pins.Remove(Brain.UserId, Brain.Properties.BrainId, ClickedThought.Id);
					EventBus.Publish(new PinsChangedEvent(PinStore.Get(Brain.UserId).ToData()));
				}
				text = AlternativeText.Format(RemovedNotificationText, 0, false);
			}
			else
			{
				if (IsInActiveView)
				{
					ActiveView.AddPin();
				}
				else
				{
					App.Pins.Add(Brain.UserId, Brain.Properties.BrainId, ClickedThought.Id);
					EventBus.Publish(new PinsChangedEvent(PinStore.Get(Brain.UserId).ToData()));
				}
				text = AlternativeText.Format(AddedNotificationText, 0, false);
			}

			// Both branches end in the same Pins-category notification, holding either the removed
			// or the added text.
			Notification notification = Notification.Create(text, Brain.Source, Notification.Category.Pins, NotificationPriority.Normal);
			App.StatusBar.ShowNotification(notification);
		}

		/// <summary>
		/// False when there is no clicked thought; otherwise true when the brain's pinned thought
		/// ids contain it.
		/// </summary>
		private bool IsPinned
		{
			get
			{
				if (!HasClickedThought)
				{
					return false;
				}

				return Brain.Pins.ThoughtIds.Contains(ClickedThought.Id);
			}
		}

		private static string PinnedAlternativeText { get { return Str("", ""); } }
		private static string UnpinnedAlternativeText { get { return Str("p!%'w#\u0015\u000B\u0014\u0008æÚøö", "(\u0011V\u00ADí\u001E9"); } }
		private static string RemovedNotificationText { get { return Str("ÚûÖßÒÝ¤æ\u009F¿³¶\u008E\u009F\u0096wmk", "`%X¹\u000F[#&"); } }
		private static string AddedNotificationText { get { return Str("", "Ä2~\u0004Ê\u0092Æx²|7"); } }

		/// <summary>
		/// The seed is the sum of the key's first four characters. Character i is XORed with (seed
		/// + 7*i) % 255; for a seed of 100, i = 2 gives 114. Applying Str twice with the same key
		/// gives back the input.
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

	[CommandDeclaration("Thought.TogglePrivate")]
	public class TogglePrivatePropertyCommand : ThoughtCommand
	{
		public override bool QueryEnabled(CommandWorkspace workspace)
		{
			// Enabled only when the view is editable, the brain allows edits and a thought was
			// clicked.
			return IsEditable && Brain.CanEdit() && HasClickedThought;
		}

		public override bool QueryIsVisible(CommandWorkspace workspace)
		{
			// Hidden for thoughts that are not of the Normal kind and for the brain's home
			// thought.
			return HasClickedThought && IsBrainOpen && ClickedThought.Kind == ThoughtKind.Normal && ClickedThought.Id != Brain.Properties.HomeThoughtId;
		}

		public override bool QueryIsChecked(CommandWorkspace workspace)
		{
			// Shown as checked when the thought's ACType is 1.
			return Brain.FindThought(ClickedThought.Id).Thought.ACType == 1;
		}

		protected override void ExecuteInternal(CommandWorkspace workspace)
		{
			Thought thought = Brain.FindThought(ClickedThought.Id).Thought;
			// Only 0 and 1 are swapped; any other ACType is left as it is but is still sent to
			// UpdateThoughtACType.
			if (thought.ACType == 0)
			{
				thought.ACType = 1;
			}
			else if (thought.ACType == 1)
			{
				thought.ACType = 0;
			}

			Brain.UpdateThoughtACType(new List<Guid> { thought.Id }, thought.ACType);

			// If the thought has just become ACType 1 while it is being edited and the brain
			// requires a private key to edit private thoughts, editing of it is stopped.
			if (ActiveView.EditingThoughtIds.Contains(thought.Id) && thought.ACType == 1 && Brain.RequirePrivateKeyToEditPrivateThoughts)
			{
				ActiveView.StopEditing(new List<Guid> { thought.Id }, false);
			}
		}

		public override string CommandText
		{
			get
			{
				// The label is the base text with a suffix built by Str.
				return base.CommandText + CommandTextDetails;
			}
		}

		private static string CommandTextDetails { get { return Str("", "XG?\u0081K\u0085"); } }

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
