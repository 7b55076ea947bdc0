/*
 * Lets the user make the active thought the brain's home thought, only when it is a plain,
 * unforgotten thought of a local, editable brain and is not already home; the controller makes the
 * change.
 */
using System;
using WelreLio.Brains;
using WelreLio.Client.Model;

namespace WelreLio.Desktop.Commands {
	[Command("Brain.SetHomeThought")]
	public class SetHomeThoughtCommand : BrainCommand {
		public override Boolean IsEnabled(CommandContext context) {
			return CanEditThoughts &&
			       ActiveThought.Kind == EntryKind.Thought &&
			       IsLocalBrain &&
			       !ActiveThought.ForgottenDateTime.HasValue &&
			       ActiveThought.ACType == 0 &&
			       ActiveThought.Id !=
			       ((BrainSession) Brain).Model.HomeThoughtId;
		}

		protected override void Execute(CommandContext context) {
			Controller.SetHomeThought();
		}
	}
}
