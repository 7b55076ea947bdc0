/*
 * Toolbar action that sends the attachment viewer back by calling its GoBack method.
 */
namespace WelreLio.Toolbar.AttachmentActions
{
	[ToolbarActionOrder("Attachment.Back")]
	public class AttachmentBackAction : AttachmentNavigationAction
	{
		protected override void Execute(ToolbarContext context)
		{
			AttachmentViewer.GoBack();
		}
	}
}
