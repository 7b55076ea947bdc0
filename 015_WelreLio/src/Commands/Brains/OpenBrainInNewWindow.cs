/*
 * Opens the selected brain in a new desktop window, passing null for both remaining arguments.
 * Visibility mirrors enablement, so the command appears only when a brain is selected and closed
 * and no brain view is active. CanOpenBrain then decides at run time.
 */
namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for OpenBrainInNewWindow.
	/// </summary>
	[Command("Brain.OpenBrainInNewWindow")]
	public class OpenBrainInNewWindow : BrainCommand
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
				Desktop.OpenInNewWindow(Brain, null, null);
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
