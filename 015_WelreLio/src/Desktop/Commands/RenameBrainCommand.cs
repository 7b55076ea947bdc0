/*
 * Renames the selected brain while it is closed, asking for the new name in a modal input box and
 * applying it through a session that is opened, renamed and closed in turn.
 */
using System;
using WelreLio.Brains;
using WelreLio.Client;

namespace WelreLio.Desktop.Commands {
	[Command("Brain.RenameBrain")]
	public class RenameBrainCommand : BrainListCommand {
		public override Boolean IsEnabled(CommandContext context) {
			return HasSelectedBrain && !SelectedBrain.IsOpen && CanManageBrains;
		}

		public override Boolean IsVisible(CommandContext context) {
			return HasSelectedBrain;
		}

		protected override void Execute(CommandContext context) {
			// Captured before the dialog so the rename targets the brain that was selected when
			// the command started.
			var selectedBrain = SelectedBrain;
			var name = (string) null;
			new InputBox(
					Localizer.Localize(Decode("z,-?5\u0006F=\u0013\u0013åæ÷ÛÒÆÇÛ\u0092\u0097£¥´º", "my\u0091Å"), 0, false),
					Localizer.Localize(Decode("", ""), 0, false),
					SelectedBrain.Name,
					1024,
					text => name = text,
					false)
				.ShowDialog(MainWindow);
			// name stays null unless the input box's callback runs; null, empty or whitespace
			// input ends the command here.
			if (string.IsNullOrWhiteSpace(name))
				return;
			var currentBrain =
				DesktopApp.Services.Resolve<BrainSession>();
			// The rename runs on the session only between Open and Close.
			currentBrain.Open(selectedBrain, null, false);
			currentBrain.Rename(name);
			currentBrain.Close(false);
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(int)((uint) key[0] + (uint) key[1] +
			                        (uint) key[2] + (uint) key[3]);
			var charArray = text.ToCharArray();
			for (var index = 0; index < charArray.Length; ++index)
				charArray[index] = (char)((uint)charArray[index] ^ ((uint)seed + (uint)index * 7U) % byte.MaxValue);
			return new string(charArray);
		}
	}
}
