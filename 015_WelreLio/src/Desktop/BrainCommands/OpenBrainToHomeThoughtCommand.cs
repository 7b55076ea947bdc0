/*
 * Prepares the selected closed brain, sets its stored history to null, and then opens it in a tab;
 * this is available outside brain windows only.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using System;
	using System.Collections.Generic;

	using WelreLio.Processing;

	[CommandName("Brain.OpenBrainToHomeThought")]
	public class OpenBrainToHomeThoughtCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			if (HasBrain && !IsBrainWindow)
			{
				return !Brain.IsOpen;
			}
			return false;
		}

		public override bool IsVisible(CommandContext context)
		{
			return CanExecute(context);
		}

		protected override void Execute(CommandContext context)
		{
			if (Workspace.PrepareBrain(Brain.UserId, Brain.BrainId, false))
			{
				// The history is set to null only after preparation succeeds and before the tab
				// opens, so Open sees the reset history.
				App.Brains.SetHistory(Brain.BrainId, Brain.UserId, null);
				Workspace.Tabs.Open(Brain);
			}
		}

		public override bool RequiresOpenBrain => false;

		public override bool RequiresSelection => false;
	}
}
