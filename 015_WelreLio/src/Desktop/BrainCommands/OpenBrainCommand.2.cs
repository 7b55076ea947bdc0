/*
 * Opens the selected brain in the main window's tabs, outside a brain window.
 */
using WelreLio.Client;

namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.OpenBrain")]
	public class OpenBrainCommand : BrainCommand {
		public override bool CanExecute(CommandContext context) {
			// && binds tighter than ||, so ThoughtFolder and HomeWindowBrain locations always
			// qualify, while CurrentBrain qualifies only if no brain window has it open.
			return HasBrain && !AppCommand.IsInBrainWindow && 
			       (Brain.Location == BrainLocation.ThoughtFolder || 
			        Brain.Location == BrainLocation.HomeWindowBrain ||
			        Brain.Location == BrainLocation.CurrentBrain &&
			        !App.BrainWindows.IsOpen(Brain));
		}
		/// <summary>
		/// An already open brain gets a fixed decoded label; otherwise the base label for the index
		/// is used.
		/// </summary>
		protected string GetLabel(int index, string defaultLabel = null) {
			if (Brain.IsOpen) {
				return Decode("<:,#", "óØÓ£|]\u008F×");
			}
			return base.GetLabel(index, defaultLabel);
		}
		protected override void Execute(CommandContext context) {
			// Short-circuit: an open brain skips PrepareBrain, and a closed one opens only if
			// PrepareBrain returns true.
			if (Brain.IsOpen || MainWindow.PrepareBrain(Brain.UserId,
				    Brain.BrainId, false)) {
				MainWindow.Tabs.OpenBrain(Brain);
			}
		}

		/// <summary>
		/// Same XOR scheme: the mask is (seed + 7 * i) % 255, where seed is the first four key
		/// characters summed.
		/// </summary>
		private static string Decode(string text, string key) {
			var seed = (char)(key[0] + 
			                  key[1] + 
			                  key[2] + 
			                  key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; 
			     i++) {
				chars[i] = (char)(chars[i] ^ 
				                  ((seed + (i * 
				                            7)) % 255));
			}
			return new string(chars);
		}
		public override bool IsUndoable => false;

		public override bool RequiresWriteAccess => false;
	}
}
