using WelreLio.AppModel;
using WelreLio.UI;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using Xwt;

namespace WelreLio.Commands.Attachments
{
	/// <summary>
	/// A hypercontext menu option to allow a user to edit the attachment's location
	/// </summary>
	/// <seealso cref="AttachmentAction" />
	[ActionId("Attachment.EditLocation")]
	public class EditLocationAction : AttachmentAction
	{
		/// <summary>
		/// Determines whether the specified property is valid.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <returns><c>true</c> if [is action shown] [the specified property]; otherwise, <c>false</c>.</returns>
		public override bool IsShown(DataItem property)
		{
			return IsLocationEditable && SelectedAttachments.Count == 1 && SelectedAttachments[0].Kind == WelreLio.Common.AttachmentInfo.AttachmentKind.WebLink;
		}

		protected override void Execute(DataItem dataItem)
		{
			WelreLio.Common.AttachmentItem first = SelectedAttachments[0];
			AttachmentWidget attachmentWidget = FindAttachmentWidget(first);
			if (attachmentWidget != null)
			{
				AttachmentEditor.Show(attachmentWidget, first, AttachmentEditor.EditorMode.Location);
			}
			else if (AppShell.MainWindow != null && App.PlexView != null)
			{
				Point? val = App.PlexView.GetAttachmentPosition(first.Id);
				if (val.HasValue)
				{
					Point p = new Point(val.Value.X + 10.0, val.Value.Y - 12.0);
					AttachmentEditor.Show(App.PlexView.Canvas, first, AttachmentEditor.EditorMode.Location, p, false);
				}
				else if (!((XwtComponent)App.AttachmentViewer.Content).IsDisposed)
				{
					AttachmentEditor.Show(App.AttachmentViewer, first, AttachmentEditor.EditorMode.Location, Desktop.MouseLocation, true);
				}
				else
				{
					AttachmentEditor.Show(App.PlexView.Canvas, first, AttachmentEditor.EditorMode.Location, Desktop.MouseLocation, true);
				}
			}
		}
	}
}
