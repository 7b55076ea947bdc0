/*
 * Same window flow as the BrainBox command, but passes false as the last BrainBoxWindow argument
 * and is enabled only when a thought is selected and attachment editing is allowed.
 */
using Xwt;

namespace WelreLio.Desktop.Commands
{
	[CommandId("Attachment.AddFromTemplate")]
	public class AddFromTemplateCommand : CommandBase
	{
		public override bool CanExecute(CommandContext context)
		{
			return CommandBase.IsThoughtSelected && DesktopSettings.CanEditAttachments;
		}


		protected override void OnExecute(CommandContext context)
		{
			// Position is set before Show, so the window first appears centred on the pointer: a
			// 400-wide window with the pointer at X 1000 gets X 1000 - 200 = 800.
			BrainBoxWindow window = new BrainBoxWindow(CommandBase.SelectedAttachmentSource, CommandBase.ActiveBrain, CommandBase.BrainController, false);

			Point mouseLocation = Xwt.Desktop.MouseLocation;
			window.X = mouseLocation.X - window.Width / 2;
			window.Y = mouseLocation.Y - window.Height / 2;

			window.EnsureOnScreen(DesktopApp.MainWindow.Screen);

			window.Show();
		}
	}
}
