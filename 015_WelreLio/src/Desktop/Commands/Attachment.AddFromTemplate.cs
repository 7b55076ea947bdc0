/*
 * Opens the same template browser as Attachment.AddFromBrainBox but with closeOnFormLaunch false,
 * and is enabled only when the brain is editable and attachments are enabled in AppState.
 */
using Xwt;

namespace WelreLio.Desktop.Commands {
    [CommandId("Attachment.AddFromTemplate")]
    public class AddFromTemplateCommand : AppCommand {
        public override bool CanExecute(CommandContext context) {
            return AppCommand.IsBrainEditable && AppState.AttachmentsEnabled;
        }
        protected override void OnExecute(CommandContext context) {
            TemplateBrowserWindow window = new TemplateBrowserWindow(AppCommand.ActiveAttachmentSource, AppCommand.ActiveBrain, AppCommand.ActiveView, closeOnFormLaunch: false);
            Point mouseLocation = Xwt.Desktop.MouseLocation;
            window.X = mouseLocation.X - window.Width / 2.0;
            window.Y = mouseLocation.Y - window.Height / 2.0;
            // The position is set before KeepOnScreen so that it receives the final centred
            // coordinates.
            window.KeepOnScreen(App.MainWindow.Screen);
            window.Show();
        }
    }
}
