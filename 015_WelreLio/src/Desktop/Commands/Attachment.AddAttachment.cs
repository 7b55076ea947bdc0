/*
 * Command, enabled only while the brain is editable, that pops up the attachments panel's add menu
 * at that panel's add button and menu location.
 */
namespace WelreLio.Desktop.Commands {
    [CommandId("Attachment.AddAttachment")]
    public class AddAttachmentCommand : AppCommand {
        public override bool CanExecute(CommandContext context) {
            return AppCommand.IsBrainEditable;
        }
        protected override void OnExecute(CommandContext context) {
            AttachmentsPanel panel = AppCommand.MainView.AttachmentsPanel;
            panel.ShowAddMenu(panel.AddButton, panel.AddMenuLocation);
        }
    }
}
