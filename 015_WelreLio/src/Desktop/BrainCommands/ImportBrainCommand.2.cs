/*
 * Opens the import dialog. The command derives from AppCommand rather than BrainCommand, so no
 * brain has to be selected.
 */
using WelreLio.Core;

namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.Import")]
	public class ImportBrainCommand : AppCommand {
		public override bool CanExecute(CommandContext context) {
			// Enabled only when the app is licensed and the policy named by this decoded key is
			// not disabled.
			return App.IsLicensed && !App.Policies.IsDisabled(Localizer.GetText(Decode("\u008B¤\u00A0¸¬\u0091¨\u009A\u009Bnfw9JLX__", "y\u0086Èù/ªíÚ"), 0, false));
		}

		protected override void Execute(CommandContext context) {
			ImportDialog dialog = new ImportDialog(
				AppCommand.ActiveWindow);
			dialog.Run(AppCommand.ParentWindow);
		}

		/// <summary>
		/// XORs each character with (seed + 7 * i) % 255, where seed is the sum of the key's first
		/// four characters, wrapped to 16 bits. Running it twice with the same key gives back the
		/// input.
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
	}
}
