/*
 * Opens a BrainBoxWindow for the selected attachment source, centred on the mouse pointer and kept
 * on the main window's screen, passing true as its final argument.
 */
using Xwt;

namespace WelreLio.Desktop.Commands
{
	[CommandId("Attachment.AddFromBrainBox")]
	public class AddFromBrainBoxCommand : CommandBase
	{
		protected override void OnExecute(CommandContext context)
		{
			BrainBoxWindow window = new BrainBoxWindow(CommandBase.SelectedAttachmentSource, CommandBase.ActiveBrain, CommandBase.BrainController, true);

			Point mouseLocation = Xwt.Desktop.MouseLocation;
			// Subtracting half the width and height centres the window on the pointer;
			// EnsureOnScreen runs afterwards so it sees these final coordinates.
			window.X = mouseLocation.X - window.Width / 2;
			window.Y = mouseLocation.Y - window.Height / 2;

			window.EnsureOnScreen(DesktopApp.MainWindow.Screen);

			window.Show();
		}
	}
}
