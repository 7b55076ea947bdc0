using System.IO;
using WelreLio.AppModel;
using WelreLio.UI;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using Xwt;

namespace WelreLio.Commands.Attachments
{
	/// <summary>
	/// A hypercontext menu option to remove encryption from an attachment
	/// </summary>
	/// <seealso cref="AttachmentAction" />
	[ActionId("Attachment.DecryptPermanently")]
	public class DecryptPermanentlyAction : AttachmentAction
	{
		/// <summary>
		/// Determines whether the specified property is valid.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <returns><c>true</c> if [is action shown] [the specified property]; otherwise, <c>false</c>.</returns>
		public override bool IsShown(DataItem property)
		{
			return IsDecrypted;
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
			return IsDecrypted && IsWritable;
		}

		protected override void Execute(DataItem dataItem)
		{
			foreach (WelreLio.Common.AttachmentItem attachment in SelectedAttachments)
			{
				string text = AttachmentFiles.GetDecryptedCopy(attachment.FullPath);
				if (text == null || text == attachment.FullPath)
				{
					continue;
				}
				string text2 = attachment.FullPath.Remove(attachment.FullPath.Length - WelreLio.Common.FileEncryption.EncryptedExtension.Length);
				if (File.Exists(text2))
				{
					Services.Notifications.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("The file already exists before decryption.", 0), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("æ×Ê³¦©°ò§\u008F\u0092\u008AywzpxeC]]~*?1:\u0006\u00105\u000F\u0017öøà", "QÖQ2v"), 1));
				}
				else
				{
					File.Copy(text, text2);
					File.Delete(attachment.FullPath);
				}
				App.ActiveBrain.RefreshAttachment(attachment.OwnerId, attachment.ObjectId);
			}
		}

		private static string DecodeString(string data, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = data.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (int)((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
