/*
 * Runs an IntegrityVerifier against the active view when one exists, otherwise against the open
 * brain, with the main window passed to Run.
 */
using Xwt;

namespace WelreLio.Desktop.Commands
{
	[CommandId("Application.VerifyDataIntegrity")]
	public class VerifyDataIntegrityCommand : BrainCommandBase
	{
		public override bool CanExecute(CommandContext context)
		{
			// An active view enables the command by itself; without one, it needs an open,
			// writable brain with an available database.
			if (DesktopApp.ActiveView != null)
			{
				return true;
			}

			return IsBrainOpen && !Brain.IsReadOnly && IsDatabaseAvailable;
		}


		protected override void OnExecute(CommandContext context)
		{
			WelreLio.Desktop.Integrity.IntegrityVerifier verifier;

			// Makes the same choice as CanExecute, so the verifier targets the view whenever one
			// is active.
			if (DesktopApp.ActiveView != null)
			{
				verifier = new WelreLio.Desktop.Integrity.IntegrityVerifier(DesktopApp.ActiveView);
			}
			else
			{
				verifier = new WelreLio.Desktop.Integrity.IntegrityVerifier(Brain);
			}

			verifier.Run(DesktopApp.MainWindow);
		}
	}
}
