/*
 * Shows the export dialog for a closed brain the user owns, reusing the workspace's running export
 * or starting a new session taken from the service container.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using WelreLio.BrainModel;
	using WelreLio.Processing;

	using Xwt;

	[CommandName("Brain.Export")]
	public class ExportBrainCommand : BrainCommand
	{
		public override bool CanExecute(CommandContext context)
		{
			if (HasBrain)
			{
				return !Brain.IsOpen && IsBrainOwner;
			}
			return false;
		}

		protected override void Execute(CommandContext context)
		{
			bool FullBackup;
			ExportSession session;
			BrainInfo brain = Brain;
			// An export that is already running is shared, so closing the dialog must leave it
			// going.
			if (Workspace.ActiveExport != null)
			{
				FullBackup = false;
				session = Workspace.ActiveExport;
			}
			else
			{
				// FullBackup marks a session started here, and only such a session is cancelled
				// when the dialog closes, so it does not outlive the dialog.
				FullBackup = true;
				session = App.Services.Get<ExportSession>();
				((IExportSession)session).Start(brain, null, false);
			}
			ExportDialog dialog = new ExportDialog(session);
			((WindowFrame)dialog).Closed += delegate
			{
				if (FullBackup)
				{
					((IExportSession)session).Cancel(false);
				}
			};
			dialog.Run(MainWindow);
		}
	}
}
