/*
 * Opens a TemplateBrowserWindow for the active attachment source, brain and view, with
 * closeOnFormLaunch set, centred on the mouse pointer.
 */
using Xwt;

namespace WelreLio.Desktop.Commands {
    [CommandId("Attachment.AddFromBrainBox")]
    public class AddFromBrainBoxCommand : AppCommand {
        protected override void OnExecute(CommandContext context) {
            TemplateBrowserWindow window = new TemplateBrowserWindow(AppCommand.ActiveAttachmentSource, AppCommand.ActiveBrain, AppCommand.ActiveView, closeOnFormLaunch: true);
            Point mouseLocation = Xwt.Desktop.MouseLocation;
            // Halving the width and height centres the window on the pointer: a mouse X of 500
            // with a width of 300 gives X 350.
            window.X = mouseLocation.X - window.Width / 2.0;
            window.Y = mouseLocation.Y - window.Height / 2.0;
            window.KeepOnScreen(App.MainWindow.Screen);
            window.Show();
        }
    }
}
