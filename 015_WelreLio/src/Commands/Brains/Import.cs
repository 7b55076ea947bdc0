/*
 * Opens a modal import dialog for the current brain. IsEnabled does not check for a selected
 * brain; it requires that importing is available and that the policy does not disable the name
 * produced by Decode.
 */
using System.Linq;
using WelreLio.Client;

namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for Import.
	/// </summary>
	[Command("Brain.Import")]
	public class Import : Command
	{
		public override bool IsEnabled(CommandContext context)
		{
			return AppServices.CanImport &&
			       !AppServices.Policy.IsDisabled(Localizer.GetText(Decode("", "\u007F~ÉâÀ"), 0, false));
		}

		protected override void Execute(CommandContext context)
		{
			var dialog = new ImportDialog(Command.CurrentBrain);
			dialog.ShowModal(Command.MainWindow);
		}

		/// <summary>
		/// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the
		/// key's first four characters.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			return new string(text.ToCharArray().Select((character, index) =>
				(char) (character ^ (seed + index * 7) % 255)).ToArray());
		}
	}
}
