/*
 * Forgets the current selection, then refreshes the pins panel and reloads the thought box if each
 * one exists. It runs only when no note generation is running or awaiting confirmation, when the
 * boxes are not locked for a box-sourced call, and when an editable brain is open and the target
 * is a plain thought other than the home thought. Confirmation works the opposite way to deletion:
 * holding the preferred Shift or Alt skips it.
 */
using Xwt;
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Notes;
using WelreLio.Ui;

namespace WelreLio.Desktop.ThoughtBoxItems
{
	[Command("Thought.ForgetThought")]
	public class ForgetThoughtCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
			{
				return false;
			}
			// The thought box item is looked up before the lock and brain checks, so it is read
			// even when those checks then refuse.
			var item = ((BrainWindow)BrainCommand.CurrentView).GetThoughtBoxItem(BrainCommand.ActiveThought.Id).Thought;
			if (context.Source == CommandSource.Boxes && BrainCommand.Shell.IsBoxesLocked)
			{
				return false;
			}
			return BrainCommand.HasOpenBrain && BrainCommand.CanEdit && ((BrainWindow)BrainCommand.CurrentView).Brain.HomeThoughtId != BrainCommand.ActiveThought.Id &&  item.Kind == ThoughtKind.Thought;
		}

		public override bool IsDestructive
		{
			get
			{
				return true;
			}
		}

		public override bool NeedsConfirmation(CommandContext context)
		{
			if (!BrainCommand.HasOpenBrain)
			{
				return false;
			}
			// Unlike deletion, a preferred modifier here suppresses confirmation instead of
			// forcing it.
			if (Preferences.DeleteWithShift && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) || Preferences.DeleteWithAlt && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
			{
				return false;
			}
			
			var thoughtBoxItem = ((BrainWindow)BrainCommand.CurrentView).GetThoughtBoxItem(BrainCommand.ActiveThought.Id).Thought;
			// A missing item, or one already forgotten, needs no confirmation.
			if (thoughtBoxItem == null || thoughtBoxItem.ForgottenDateTime != null)
			{
				return false;
			}
			
			return thoughtBoxItem.Kind== ThoughtKind.Thought;

		}

		public override string GetConfirmationMessage(CommandContext context)
		{
			return Localization.GetText(DecodeString("pU,%.89J", "î6\u0008\u0006¹\u001B") +
			                                               TextKeySuffix, BrainCommand.ActiveThought == null ? "" : BrainCommand.ActiveThought.Name);
		}

		protected override void ExecuteCore(CommandContext context)
		{
			// The whole selection is forgotten, not only the active thought that CanExecute
			// checked.
			BrainCommand.Selection.ForgetSelected();
			if (((BrainWindow)BrainCommand.CurrentView).PinsPanel != null)
			{
				((BrainWindow)BrainCommand.CurrentView).PinsPanel.Refresh();
			}
			if (((BrainWindow)BrainCommand.CurrentView).ThoughtBox != null)
			{
				((BrainWindow)BrainCommand.CurrentView).ThoughtBox.Reload();
			}
		}

		private static string DecodeString(string text, string key)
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
