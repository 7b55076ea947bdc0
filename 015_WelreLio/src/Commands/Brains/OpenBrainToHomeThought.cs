/*
 * Opens the selected closed brain in a tab after setting its stored history to null for this brain
 * and user. The history is cleared before Tabs.Open runs, and both steps are skipped if
 * CanOpenBrain refuses.
 */
namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for OpenBrainToHomeThought.
	/// </summary>
	[Command("Brain.OpenBrainToHomeThought")]
	public class OpenBrainToHomeThought : BrainCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			return HasBrain && !Command.IsBrainViewActive &&
			       !Brain.IsOpen;
		}

		public override bool IsVisible(CommandContext context)
		{
			return IsEnabled(context);
		}

		protected override void Execute(CommandContext context)
		{
			if (Desktop.CanOpenBrain(Brain.UserId, Brain.BrainId, false))
			{
				App.Brains.SetHistory(
					Brain.BrainId, Brain.UserId, null);
				Desktop.Tabs.Open(Brain);
			}
		}

		public override bool IsUndoable
		{
			get { return false; }
		}

		public override bool RecordsInHistory
		{
			get { return false; }
		}
	}
}
