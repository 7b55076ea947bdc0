/*
 * Toolbar action that asks the viewer's current view, when there is one, to show its details.
 */
namespace WelreLio.Toolbar.AttachmentActions
{
	[ToolbarActionOrder("Attachment.Details")]
	public class AttachmentDetailsAction : AttachmentNavigationAction
	{
		protected override void Execute(ToolbarContext context)
		{
			AttachmentViewer.CurrentView?.ShowDetails();
		}
	}
}
