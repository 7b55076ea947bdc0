/*
 * Command that forwards the attachment panel handler's own Source and Target to its AddAttachment
 * call, enabled only while a thought is selected.
 */
namespace WelreLio.Desktop.Commands
{
	[CommandId("Attachment.AddAttachment")]
	public class AddAttachmentCommand : CommandBase
	{
		public override bool CanExecute(CommandContext context)
		{
			return CommandBase.IsThoughtSelected;
		}


		protected override void OnExecute(CommandContext context)
		{
			AttachmentHandler handler = CommandBase.AttachmentPanel.Handler;

			handler.AddAttachment(handler.Source, handler.Target);
		}
	}
}
