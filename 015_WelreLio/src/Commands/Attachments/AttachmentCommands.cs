using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Common;
using WelreLio.Common.Responses;
using WelreLio.Data;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Commands.Attachments
{
	/// <summary>
	/// Attachment: Encrypt
	/// </summary>
	[Command("Attachment.Encrypt")]
	public class EncryptCommand : AttachmentCommand
	{
		private static readonly ILogger Log = LogManager.GetLogger(Decode("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0fC^W &+%s'\u0004\u0002\0ÁóúôÿËÇÔÖË\u0092¢\u009D¸\u008D\u0087³\u0098\u0093klz\u007F", "\\â\u001EPB\u00A0Í\""));

		public override bool CanShow(CommandParameter parameter)
		{
			if (!CanEncrypt || IsEncrypted) return false;
			return true;
		}

		/// <summary>
		/// Summary:
		///     Determines whether the command can execute in its current state.
		///
		/// Parameters:
		///   parameter:
		///     Data used by the command. If the command does not require data to be passed,
		///     this object can be set to null.
		///
		/// Returns:
		///     true if this command can be executed; otherwise, false.
		/// </summary>
		public override bool CanExecute(CommandParameter parameter)
		{
			if (IsEncrypted || !CanModify) return false;
			foreach (Attachment attachment in Attachments)
				if (attachment.Location.Type != AttachmentLocation.LocationType.InternalFile &&
				    attachment.Location.Type != AttachmentLocation.LocationType.ExternalFile)
					return false;
			return Attachments.Count == 1;
		}

		/// <summary>
		/// Summary:
		///     When overriden, performs the actual work of the command.
		///
		/// Parameters:
		///   parameter:
		///     Data that the command should receive.
		/// </summary>
		protected override void OnExecute(CommandParameter parameter)
		{
			foreach (Attachment attachment in Attachments)
			{
				EncryptFileDialog saveAsEncrypted = new EncryptFileDialog(attachment.FilePath);
				if (saveAsEncrypted.Run(AppState.ParentWindow) == Localization.GetText(Decode("", "\u0019`rhg\u001E"), 0, false))
				{
					AppState.MainView.CloseAttachmentPreview();
					string text = attachment.FilePath + FileEncryption.Extension;
					FileUtils.DeleteIfExists(text);
					FileEncryption.EncryptFile(attachment.FilePath, text, saveAsEncrypted.Password, saveAsEncrypted.PasswordHint, 1048576L);
					if (File.Exists(text))
						File.Delete(attachment.FilePath);
					((BrainStore)AppState.CurrentBrain).ReloadAttachment(attachment.ThoughtId, attachment.Name);
				}
			}
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	/// <summary>
	/// Attachment: Edit Location
	/// </summary>
	[Command("Attachment.EditLocation")]
	public class EditLocationCommand : AttachmentCommand
	{
		/// <summary>
		/// Summary:
		///     When overriden, determines whether the command can be shown for the given
		///     parameter.
		///
		/// Parameters:
		///   parameter:
		///     Data used by the command. If the command does not require data to be passed,
		///     this object can be set to null.
		///
		/// Returns:
		///     true if this command can be shown; otherwise, false. The default is true.
		/// </summary>
		public override bool CanShow(CommandParameter parameter) =>
			HasEditableLocation && Attachments.Count == 1 &&
			Attachments[0].LocationType == AttachmentLocation.LocationType.WebLink;

		/// <summary>
		/// Summary:
		///     When overriden, performs the actual work of the command.
		///
		/// Parameters:
		///   parameter:
		///     Data that the command should receive.
		/// </summary>
		protected override void OnExecute(CommandParameter parameter)
		{
			Attachment attachment = Attachments[0];
			if (FindInlineEditor(attachment) is { } textEditor)
			{
				InlineEditorPopup.Show(textEditor, attachment, InlineEditorPopup.EditMode.Location);
			}
			else if (Workspace.CurrentWindow != null &&
					 AppState.CurrentView is { } openDocument)
			{
				Point? point = openDocument.GetAttachmentLocation(attachment.Id);
				if (point != null)
				{
					point = new Point(point.Value.X + 10, point.Value.Y - 12);
					InlineEditorPopup.Show(openDocument.Canvas, attachment, InlineEditorPopup.EditMode.Location, point.Value, false);
				}
				else if (!AppState.MainView.Content.IsDisposed)
				{
					InlineEditorPopup.Show(AppState.MainView, attachment, InlineEditorPopup.EditMode.Location, Xwt.Desktop.MouseLocation, true);
				}
				else
				{
					InlineEditorPopup.Show(openDocument.Canvas, attachment, InlineEditorPopup.EditMode.Location, Xwt.Desktop.MouseLocation, true);
				}
			}
		}
	}

	/// <summary>
	/// Attachment: Edit In Location Power Toolbar
	/// </summary>
	[Command("Attachment.EditLocationToolbar")]
	public class EditLocationToolbarCommand : EditLocationCommand
	{
		/// <summary>
		/// Summary:
		///     When overriden, determines whether the command can be shown for the given
		///     parameter.
		///
		/// Parameters:
		///   parameter:
		///     Data used by the command. If the command does not require data to be passed,
		///     this object can be set to null.
		///
		/// Returns:
		///     true if this command can be shown; otherwise, false. The default is true.
		/// </summary>
		public override bool CanShow(CommandParameter parameter) => true;

		/// <summary>
		/// Summary:
		///     Determines whether the command can execute in its current state.
		///
		/// Parameters:
		///   parameter:
		///     Data used by the command. If the command does not require data to be passed,
		///     this object can be set to null.
		///
		/// Returns:
		///     true if this command can be executed; otherwise, false.
		/// </summary>
		public override bool CanExecute(CommandParameter parameter) =>
			HasEditableLocation && Attachments.Count == 1 &&
			Attachments[0].LocationType == AttachmentLocation.LocationType.WebLink;

		public override bool ShowInMenu => false;

		public override bool ShowInContextMenu => false;
	}

	/// <summary>
	/// Attachment: Decrypt
	/// </summary>
	[Command("Attachment.Decrypt")]
	public class DecryptCommand : AttachmentCommand
	{
		/// <summary>
		/// Summary:
		///     When overriden, determines whether the command can be shown for the given
		///     parameter.
		///
		/// Parameters:
		///   parameter:
		///     Data used by the command. If the command does not require data to be passed,
		///     this object can be set to null.
		///
		/// Returns:
		///     true if this command can be shown; otherwise, false. The default is true.
		/// </summary>
		public override bool CanShow(CommandParameter parameter) => IsEncrypted;

		/// <summary>
		/// Summary:
		///     Determines whether the command can execute in its current state.
		///
		/// Parameters:
		///   parameter:
		///     Data used by the command. If the command does not require data to be passed,
		///     this object can be set to null.
		///
		/// Returns:
		///     true if this command can be executed; otherwise, false.
		/// </summary>
		public override bool CanExecute(CommandParameter parameter) =>
			IsEncrypted && !IsDecrypted && Attachments.Count == 1;

		/// <summary>
		/// Summary:
		///     When overriden, performs the actual work of the command.
		///
		/// Parameters:
		///   parameter:
		///     Data that the command should receive.
		/// </summary>
		protected override void OnExecute(CommandParameter parameter)
		{
			foreach (Attachment attachment in Attachments)
			{
				AppState.MainView.DecryptAttachment(attachment.Id);
			}
		}
	}

	/// <summary>
	/// Attachment: Decrypt(Permanently)
	/// </summary>
	[Command("Attachment.DecryptPermanently")]
	public class DecryptPermanentlyCommand : AttachmentCommand
	{
		/// <summary>
		/// Summary:
		///     When overriden, determines whether the command can be shown for the given
		///     parameter.
		///
		/// Parameters:
		///   parameter:
		///     Data used by the command. If the command does not require data to be passed,
		///     this object can be set to null.
		///
		/// Returns:
		///     true if this command can be shown; otherwise, false. The default is true.
		/// </summary>
		public override bool CanShow(CommandParameter parameter) => IsDecrypted;

		/// <summary>
		/// Summary:
		///     Determines whether the command can execute in its current state.
		///
		/// Parameters:
		///   parameter:
		///     Data used by the command. If the command does not require data to be passed,
		///     this object can be set to null.
		///
		/// Returns:
		///     true if this command can be executed; otherwise, false.
		/// </summary>
		public override bool CanExecute(CommandParameter parameter) =>
			IsDecrypted && CanModify;

		/// <summary>
		/// Summary:
		///     When overriden, performs the actual work of the command.
		///
		/// Parameters:
		///   parameter:
		///     Data that the command should receive.
		/// </summary>
		protected override void OnExecute(CommandParameter parameter)
		{
			foreach (Attachment attachment in Attachments)
			{
				string text = FileUtils.DecryptToTemp(attachment.StoredPath);
				if (text != null && text != attachment.StoredPath)
				{
					string path = attachment.StoredPath.Remove(attachment.StoredPath.Length - FileEncryption.Extension.Length);
					if (File.Exists(path))
					{
						Services.Notifications.ShowMessage(Localization.GetText(Decode("mB]F]$/\u007F\u001C:\u0005\u001F\r\u000BöìôÑ÷ÉÉòÖ³\u00AD®²¤¡\u0093\u009B\u008Au{", "¦\r¼¯Ãë,F)\u007F$"), 0, false), Localization.GetText(Decode("®\u008F\u0082\u008Ba`k;XFICAO2(0\u001D\u000B\u0005\u00156\u0012÷éòþØí×ßÎ°¸", ""), 1, false));
					}
					else
					{
						File.Copy(text, path);
						File.Delete(attachment.StoredPath);
					}
					((BrainStore)AppState.CurrentBrain).ReloadAttachment(attachment.ThoughtId, attachment.Name);
				}
			}
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	/// <summary>
	/// Attachment: Delete
	/// </summary>
	[Command("Attachment.DeleteAttachment")]
	public class DeleteAttachmentCommand : AttachmentCommand
	{
		public override string GetLabel(CommandParameter parameter)
			=> Localization.
				GetString(GetDeleteKey(Attachments.Count), 0);
		public override string GetToolTip(CommandParameter parameter)
			=> Localization.
				GetString(GetDeleteKey(Attachments.Count), 1);
		/// <summary>
		/// Summary:
		///     Determines whether the command can execute in its current state.
		///
		/// Parameters:
		///   parameter:
		///     Data used by the command. If the command does not require data to be passed,
		///     this object can be set to null.
		///
		/// Returns:
		///     true if this command can be executed; otherwise, false.
		/// </summary>
		public override bool CanExecute(CommandParameter parameter) => CanModify;

		protected override void OnExecute(CommandParameter parameter)
		{
			// The gallery attachments are used unless there is no gallery or it holds none
			var parameters = GalleryAttachments;
			var src = Gallery?.Brain;
			if (Gallery == null || GalleryAttachments.Count == 0)
			{
				parameters = Attachments;
				src = AppState.CurrentBrain;
			}
			DeleteAttachments(src, parameters);
			if (Workspace.AttachmentsPanel != null &&
				Workspace.AttachmentsPanel.Gallery.Items.GetVisibleItems().Count == 0)
			{
				LayoutHelper.Collapse(Workspace.AttachmentsPanel.Dock.Content);
			}

			if (AppState.CurrentView?.FocusedAttachment != null)
			{
				var persistedAttachment = parameters.Find(att => att.Id == AppState.CurrentView.FocusedAttachment.AttachmentId.Value);
				if (persistedAttachment != null)
					AppState.CurrentView.FocusedAttachment = null;
			}
		}

		private void DeleteAttachments(BrainStore brain, List<Attachment> attachments)
		{
			if (attachments.Count == 0)
				return;
			if (attachments.Count == 1)
			{
				var images = InlineImage.FindByPath(attachments[0].FilePath);
				var imageCaptionPages = CaptionPage.FindByPath(attachments[0].FilePath);
				var response = brain.DeleteAttachment(attachments[0].Id, true);
				if (response.HasFailed())
				{
					Services.Notifications.ShowMessage(Localization.GetText(Decode("", "\u0007ÛvWcæ"), 1, false), response.Errors == null || response.Errors.Count == 0 ? Localization.GetText(Decode("", "\u001DÈùû^,Ù\u0096"), 1, false) : response.Errors[0]);
					foreach (var image in images)
						image.DetachFile(attachments[0].FilePath);

					foreach (var imageCaptionPage in imageCaptionPages)
						imageCaptionPage.DetachFile(attachments[0].FilePath);
				}
				return;
			}

			TaskLogging.EnableExceptionLogging(Task.Run(() =>
				{
					var sequenceId = Services.Progress.Start(Localization.GetText(Decode("¹tsovtNO_L\u0011\u0002(8>\u0016\0\u001E\u0010?ñøòùÉÅÊØÉ·", ">É\u0003í5þ¿ãBg\u0015"), 0, false));
					var request = Services.Notifications;
					var taskPayload = TrayPayload.Create(
						Localization.GetText(Decode("", ""), 0, false)
						, brain.Id, brain.Settings.
						Name, TrayPayload.PayloadState.Started, PayloadKind.Progress);
					request.Post(taskPayload);
					var idsToProcess = new List<Guid>();
					foreach (var img in attachments)
					{
						idsToProcess.Add(img.Id);
					}

					brain.DeleteAttachments(idsToProcess, true,
						(totalCount) =>
					{
						taskPayload.Total = totalCount;
						Services.Notifications.Post(taskPayload);
						return;
					});
					taskPayload.Status = TrayPayload.PayloadState.Finished;
					request.Post(taskPayload);
					var jobId = Localization.GetText(Decode("±\u0083\u008Agn|vGGD\u0019\u007F1829\t\u0005\n\u0018\t÷Ï÷õÅÓËÑ", ""), 0, false);

					Services.Notifications.Post(
						TrayPayload.Create(jobId, brain.Id, brain.Settings.
							Name, TrayPayload.PayloadState.Message, PayloadKind.Info)
					);

					Services.Progress.Stop(sequenceId);
				}
			));
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
