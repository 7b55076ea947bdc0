using System;
using System.IO;
using FileSecurity.Encryption;
using WelreLio.AppModel;
using WelreLio.UI;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using Xwt;

namespace WelreLio.Commands.Attachments
{
	/// <summary>
	/// A hypercontext menu option to encrypt an attachment
	/// </summary>
	/// <seealso cref="AttachmentAction" />
	[ActionId("Attachment.Encrypt")]
	public class EncryptAttachmentAction : AttachmentAction
	{
		private static readonly WelreLio.Diagnostics.Logging.ILogger Logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(DecodeString("", "[\u0013ñ6}L÷\"2m"));

		/// <summary>
		/// Determines whether the specified property is valid.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <returns><c>true</c> if [is action shown] [the specified property]; otherwise, <c>false</c>.</returns>
		public override bool IsShown(DataItem property)
		{
			if (!IsEncryptionSupported || IsEncrypted)
			{
				return false;
			}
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
			if (IsEncrypted || !IsWritable)
			{
				return false;
			}
			for (int i = 0; i < SelectedAttachments.Count; i++)
			{
				WelreLio.Common.AttachmentItem obj = SelectedAttachments[i];
				if (obj.Info.Type != WelreLio.Common.AttachmentInfo.AttachmentKind.AttachmentFile && obj.Info.Type != WelreLio.Common.AttachmentInfo.AttachmentKind.RawAttachment)
				{
					return false;
				}
			}
			return SelectedAttachments.Count == 1;
		}

		protected override void Execute(DataItem dataItem)
		{
			foreach (WelreLio.Common.AttachmentItem attachment in SelectedAttachments)
			{
				EncryptionKeyInfo encryption = new EncryptionKeyInfo(attachment.FilePath);
				if (encryption.RequestKey(App.ActiveBrainId) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u008A¸&@ä®Á"), 0))
				{
					App.AttachmentViewer.Close();
					string text = attachment.FilePath + WelreLio.Common.FileEncryption.EncryptedExtension;
					AttachmentFiles.DeleteFile(text);
					WelreLio.Common.FileEncryption.EncryptFile(attachment.FilePath, text, encryption.Key, encryption.Salt, 1048576);
					if (File.Exists(text))
					{
						File.Delete(attachment.FilePath);
					}
					App.ActiveBrain.RefreshAttachment(attachment.OwnerId, attachment.ObjectId);
				}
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
