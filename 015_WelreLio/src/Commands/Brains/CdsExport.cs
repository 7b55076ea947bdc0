/*
 * Exports the selected brain through an export dialog, and is enabled only for a closed brain with
 * full access. It reuses the desktop's active session when there is one; otherwise it creates and
 * opens its own session for the brain.
 */
using WelreLio.Data;
using Xwt;

namespace WelreLio.Commands.Brains
{
	/// <summary>
	/// Summary description for CdsExport.
	/// </summary>
	[Command("Brain.Export")]
	public class CdsExport : BrainCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			return HasBrain && !Brain.IsOpen && HasFullAccess;
		}

		protected override void Execute(CommandContext context)
		{
			bool ownsSession;
			BrainSession session;
			BrainInfo brain = Brain;
			if (Desktop.ActiveSession != null)
			{
				ownsSession = false;
				session = Desktop.ActiveSession;
			}
			else
			{
				ownsSession = true;
				session = AppServices.Factory.Create<BrainSession>();
				session.Open(brain);
			}
			var dialog = new ExportDialog(session);
			// Only a session created here is closed when the dialog closes, so a borrowed active
			// session stays open.
			dialog.Closed += (sender, args) =>
			{
				if (ownsSession)
				{
					session.Close(false);
				}
			};
			dialog.ShowModal(Command.MainWindow);
		}
	}
}
