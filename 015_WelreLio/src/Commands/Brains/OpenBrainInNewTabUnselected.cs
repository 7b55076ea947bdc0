/*
 * Opens the selected brain in a new tab, passing false to OpenInNewTab, under the same enablement
 * as the other open commands. IsVisible always returns false while IsEnabled keeps its checks, and
 * CanOpenBrain can still refuse the open.
 */
namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for OpenBrainInNewTabUnselected.
	/// </summary>
	[Command("Brain.OpenBrainInNewTabUnselected")]
	public class OpenBrainInNewTabUnselected : BrainCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			return HasBrain && !Command.IsBrainViewActive &&
			       !Brain.IsOpen;
		}

		public override bool IsVisible(CommandContext context)
		{
			return false;
		}

		protected override void Execute(CommandContext context)
		{
			if (Desktop.CanOpenBrain(Brain.UserId, Brain.BrainId, false))
			{
				Desktop.Tabs.OpenInNewTab(Brain, false);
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
