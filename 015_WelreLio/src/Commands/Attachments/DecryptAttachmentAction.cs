using WelreLio.AppModel;
using WelreLio.UI;
using WelreLio.Common;

namespace WelreLio.Commands.Attachments
{
	/// <summary>
	/// A hypercontext menu option to decrypt an attachment
	/// </summary>
	/// <seealso cref="AttachmentAction" />
	[ActionId("Attachment.Decrypt")]
	public class DecryptAttachmentAction : AttachmentAction
	{
		/// <summary>
		/// Determines whether the specified property is valid.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <returns><c>true</c> if [is action shown] [the specified property]; otherwise, <c>false</c>.</returns>
		public override bool IsShown(DataItem property)
		{
			return IsEncrypted;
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
			return IsEncrypted && !IsDecrypted && SelectedAttachments.Count == 1;
		}

		protected override void Execute(DataItem dataItem)
		{
			foreach (WelreLio.Common.AttachmentItem attachment in SelectedAttachments)
			{
				App.AttachmentViewer.Decrypt(attachment.Id);
			}
		}
	}
}
