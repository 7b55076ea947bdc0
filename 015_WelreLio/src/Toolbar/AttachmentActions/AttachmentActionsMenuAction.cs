/*
 * Toolbar action that asks the attachment viewer's current view, if there is one, to show its
 * actions.
 */
namespace WelreLio.Toolbar.AttachmentActions
{
	[ToolbarActionOrder("Attachment.Actions")]
	public class AttachmentActionsMenuAction : AttachmentNavigationAction
	{

		protected override void Execute(ToolbarContext context)
		{
			AttachmentViewer.CurrentView?.ShowActions();
		}
	}
}
