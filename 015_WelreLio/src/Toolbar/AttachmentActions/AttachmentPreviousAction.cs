/*
 * Moves the viewer to the previous attachment, or out of the viewer when there is no previous one.
 */
using System;

namespace WelreLio.Toolbar.AttachmentActions
{
	[ToolbarActionOrder("Attachment.Previous")]
	public class AttachmentPreviousAction : AttachmentNavigationAction
	{

		public override bool IsEnabled(ToolbarContext context)
		{
			if (!base.IsEnabled(context))
			{
				return false;
			}
			int position;
			int count;
			Guid? previousId = AttachmentViewer.GetPreviousAttachmentId(this.CurrentAttachment, AttachmentViewer.GetIndexOf(this.CurrentAttachment), out position, out count);
			// Also enabled at position 0 with no previous id, because Execute then falls back to
			// GoBack.
			return previousId != null || position == 0;
		}

		protected override void Execute(ToolbarContext context)
		{
			Guid? previousId = AttachmentViewer.GetPreviousAttachmentId(this.CurrentAttachment, AttachmentViewer.GetIndexOf(this.CurrentAttachment), out int position, out int count);
			if (previousId != null)
			{
				AttachmentViewer.ShowAttachment(previousId.Value);
				return;
			}
			// No previous id, so leave the viewer instead of showing an attachment.
			AttachmentViewer.GoBack();
		}
	}
}
