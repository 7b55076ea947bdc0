/*
 * Opens the export dialog on a brain session.
 */
using WelreLio.Client;

namespace WelreLio.Desktop.BrainCommands
{
	[CommandId("Brain.Export")]
	public class ExportBrainCommand : BrainCommand {
		public override bool CanExecute(CommandContext context) {
			return HasBrain && !Brain.IsOpen && IsOwner;
		}
		protected override void Execute(CommandContext context) {
			// True only when this command created the session itself, so that a session borrowed
			// from the main window is never closed when the dialog closes.
			bool ownsSession;
			BrainSession session;
			if (MainWindow.CurrentSession != null) {
				ownsSession = false;
				session = MainWindow.CurrentSession;
			}
			else {
				ownsSession = true;
				// No session is open, so a fresh one is resolved from the container and must be
				// loaded with Brain before the dialog uses it.
				session = App.Container.Resolve<BrainSession>();
				session.Load(Brain);
			}
			ExportDialog dialog = new ExportDialog(session);
			dialog.Closed += (sender, args) => {
				if (ownsSession) {
					session.Close(false);
				}
			};
			dialog.Run(AppCommand.ParentWindow);
		}
	}
}
