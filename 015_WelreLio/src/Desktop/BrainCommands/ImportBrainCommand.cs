/*
 * Opens the import dialog for the current session.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using WelreLio.Common;

	[CommandName("Brain.Import")]
	public class ImportBrainCommand : Command
	{
		public override bool CanExecute(CommandContext context)
		{
			// While note generation is running or waiting for confirmation, import is blocked
			// before sign-in or policy are checked.
			if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
			{
				return false;
			}
			if (App.IsSignedIn)
			{
				// Once the user is signed in, the command runs unless the policy named by this
				// looked-up string is disabled.
				return !App.Policies.IsDisabled(Strings.Get(DecodeString("+\u0004\0\u0018\u000CñÈúûÍÇÈ\u0098é\u00AD¿¾¼", "ô«Wj$"), 0, false));
			}
			return false;
		}

		protected override void Execute(CommandContext context)
		{
			ImportDialog dialog = new ImportDialog(CurrentSession);
			dialog.Run(MainWindow);
		}

		/// <summary>
		/// This is the same transform as in the other commands: each character is XORed with (c +
		/// 7i) % 255, where c sums the first four key characters.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
