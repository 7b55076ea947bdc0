/*
 * Deletes the active thought, refusing box-sourced calls while the boxes are locked, calls without
 * an editable open brain, and the brain's home thought. Holding Shift or Alt while the matching
 * delete preference is on forces confirmation, and so do forgotten thoughts and kinds other than a
 * plain thought. Deleting a pinned thought also leaves pins mode and refreshes the pins panel.
 */
using Xwt;
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Ui;

namespace WelreLio.Desktop.ThoughtBoxItems
{
	[Command("Thought.DeleteThought")]
	public class DeleteThoughtCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			// The lock blocks only calls that come from the boxes, so the same command from
			// another source passes this check.
			if (context.Source == CommandSource.Boxes && BrainCommand.Shell.IsBoxesLocked)
			{
				return false;
			}
			if (!BrainCommand.HasOpenBrain || !BrainCommand.CanEdit)
			{
				return false;
			}
			return ((BrainWindow)BrainCommand.CurrentView).Brain.HomeThoughtId != BrainCommand.ActiveThought.Id;
		}

		public override bool NeedsConfirmation(CommandContext context)
		{
			if (!BrainCommand.HasOpenBrain)
			{
				return false;
			}

			var thoughtBoxItem = ((BrainWindow)BrainCommand.CurrentView).GetThoughtBoxItem(BrainCommand.ActiveThought.Id).Thought;
			
			var shouldConfirm = Preferences.DeleteWithShift && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) ||
			                Preferences.DeleteWithAlt && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt);
			if (shouldConfirm)
			{
				return true;
			}
			
			// Without a modifier, only a plain thought that has not been forgotten is deleted
			// without asking.
			return thoughtBoxItem.ForgottenDateTime != null || thoughtBoxItem.Kind != ThoughtKind.Thought;
		}

		public override bool IsDestructive
		{
			get
			{
				return true;
			}
		}

		public override string GetConfirmationMessage(CommandContext context)
		{

			return Localization.GetText(DecodeString("", "\u0006s\u0085Jéú$\u0015É ß¦>£«") +
			                                               TextKeySuffix, BrainCommand.ActiveThought == null ? "" : BrainCommand.ActiveThought.Name);
		}

		private static string DecodeString(string text, string key)
{
	char seed = (char)(key[0] + key[1] + key[2] + key[3]);
	char[] chars = text.ToCharArray();
	                       for (int i = 0; i < chars.Length; i++)
	                       {
		                       // The % binds before ^, so each char is XORed with (seed + 7i) mod
		                       // 255; for example, a seed of 300 at index 2 gives (300 + 14) % 255
		                       // = 59.
		                       chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
	                       }
	return new string(chars);
}

		protected override void ExecuteCore(CommandContext context)
		{
			ThoughtActions.DeleteThought(BrainCommand.ActiveThought.Id);
			// Pinned state is read with the same id after the delete, and pins mode is left by
			// simulating a click on its toggle.
			if (((BrainWindow)BrainCommand.CurrentView).GetPinnedItem(BrainCommand.ActiveThought.Id).IsPinned())
			{
				if (BrainCommand.Shell.IsPinsMode)
				{
					BrainCommand.Shell.PinsToggle.HandleClick(null, null);
				}

				if (((BrainWindow)BrainCommand.CurrentView).PinsPanel != null)
				{
					((BrainWindow)BrainCommand.CurrentView).PinsPanel.Refresh();
				}
			}
		}
	}
}
