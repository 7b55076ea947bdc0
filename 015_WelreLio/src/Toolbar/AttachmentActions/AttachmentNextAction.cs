/*
 * Moves the viewer to the next attachment. IsEnabled asks the viewer for the id after the current
 * attachment at its index and enables only if one exists. Execute repeats the same lookup and
 * shows that id.
 */
using System;

namespace WelreLio.Toolbar.AttachmentActions
{
	[ToolbarActionOrder("Attachment.Next")]
	public class AttachmentNextAction : AttachmentNavigationAction
	{
		public override bool IsEnabled(ToolbarContext context)
		{
			if (!base.IsEnabled(context))
			{
				return false;
			}
			int position;
			int count;
			return AttachmentViewer.GetNextAttachmentId(this.CurrentAttachment, AttachmentViewer.GetIndexOf(this.CurrentAttachment), out position, out count) != null;
		}

		protected override void Execute(ToolbarContext context)
		{
			int position;
			int count;
			// Value relies on IsEnabled having returned true; with no next id it throws
			// InvalidOperationException.
			Guid value = AttachmentViewer.GetNextAttachmentId(this.CurrentAttachment, AttachmentViewer.GetIndexOf(this.CurrentAttachment), out position, out count).Value;
			AttachmentViewer.ShowAttachment(value);
		}
	}
}
