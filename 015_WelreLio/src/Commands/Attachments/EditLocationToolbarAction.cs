using WelreLio.AppModel;
using WelreLio.UI;
using WelreLio.Common;
using Xwt;

namespace WelreLio.Commands.Attachments
{
	/// <summary>
	/// A hypercontext menu option to allow a user to edit the attachment's location
	/// </summary>
	/// <seealso cref="EditLocationAction" />
	[ActionId("Attachment.EditLocationToolbar")]
	public class EditLocationToolbarAction : EditLocationAction
	{
		/// <summary>
		/// Determines whether the specified property is valid.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <returns><c>true</c> if [is action shown] [the specified property]; otherwise, <c>false</c>.</returns>
		public override bool IsShown(DataItem property)
		{
			return true;
		}

		/// <summary>
		/// Is the action enabled.
		/// </summary>
		/// <param name="dataItem">The data item.</param>
		/// <returns>
		///   <c>true</c> if the action is enabled; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsEnabled(DataItem dataItem)
		{
			return IsLocationEditable && SelectedAttachments.Count == 1 && SelectedAttachments[0].Kind == WelreLio.Common.AttachmentInfo.AttachmentKind.WebLink;
		}

		/// <summary>
		/// Is the action shown?
		/// </summary>
		public override bool ShowInContextMenu => false;

		/// <summary>
		/// Gets a value indicating whether this <see cref="AttachmentAction" /> uses the status icon.
		/// </summary>
		/// <value>
		///   <c>true</c> if uses the status icon; otherwise, <c>false</c>.
		/// </value>
		public override bool UsesStatusIcon => false;
	}
}
