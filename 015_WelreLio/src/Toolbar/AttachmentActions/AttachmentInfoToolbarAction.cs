/*
 * Toolbar-only variant of the attachment info action: always visible, shown without a label and
 * kept out of menus, while its enabling, execution and tooltip come from the base.
 */
namespace WelreLio.Toolbar.AttachmentActions
{
	[ToolbarActionOrder("Attachment.AttachmentInfoToolbar")]
	public class AttachmentInfoToolbarAction : AttachmentInfoAction
	{
		public override bool IsVisible(ToolbarContext context)
		{
			return true;
		}

		public override bool ShowLabel
		{
			get
			{
				return false;
			}
		}

		public override bool ShowInMenu
		{
			get
			{
				return false;
			}
		}
	}
}
