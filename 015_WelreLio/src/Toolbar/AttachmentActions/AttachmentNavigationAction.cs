/*
 * Base for actions that work through the attachment viewer: enabled only while a viewer exists,
 * tracking the current attachment, which is read from the viewer's current view and is null
 * without one.
 */
using WelreLio.Core;

namespace WelreLio.Toolbar.AttachmentActions
{
	public abstract class AttachmentNavigationAction : AttachmentToolbarAction
	{
		public override bool IsEnabled(ToolbarContext context)
		{
			return AttachmentViewer != null;
		}

		public override bool TracksCurrentAttachment
		{
			get
			{
				return true;
			}
		}

		protected Attachment CurrentAttachment
		{
			get
			{
				return AttachmentViewer.CurrentView?.Attachment;
			}
		}
	}
}
