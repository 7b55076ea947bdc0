/*
 * Runs a dry download of attachments after checking each one against the disk, the network path
 * rules and the derivation tree of its source. The list overload checks every attachment, collects
 * all errors and sends only the attachments that passed, as parallel collections keyed by Id, to
 * one batch call. The single overload stops at the first failed check and may show dialogs. If a
 * linked entry with the same name already exists, it asks the user what to do, then creates the
 * attachments folder and returns the target path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Models;
using WelreLio.Core.Results;

namespace WelreLio.Client
{
	public partial class AttachmentsDownloader
    {
		#region Public members

		/// <summary>Performs a dry download of the specified list of attachments.</summary>
		/// <param name="attachmentsToDownload">The list of attachments to download</param>
		/// <param name="attachmentSearchMode">The mode used to search the attachments.</param>
		/// <param name="progress">An action to be called to notify the progress of the operation.</param>
		/// <returns>A result holding the errors found.</returns>
		public Result<string> DryDownload(List<AttachmentToDownload> attachmentsToDownload, AttachmentsDownloadSearchMode attachmentSearchMode, Action<int> progress)
		{
			var errors = new Result<string>();
			// These three collections are filled together, only for attachments that pass every
			// check; Dictionary.Add throws on a repeated Id, so the input list must not contain
			// the same Id twice.
			var attachmentIds = new List<Guid>();
			var attachmentNames = new Dictionary<Guid, string>();
			var atachmentLocation = new Dictionary<Guid, string>();

			foreach (var attachment in attachmentsToDownload)
			{
				// Each failed check clears this flag, but the loop keeps checking, so one
				// attachment can add several errors, for example both the missing-file error and
				// the network-path error.
				var includeInResult = true;
				if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
				{
					errors.Errors.AddRange(Result<int>.ErrorResult(Localization.GetText(Messages.FILE_DOES_NOT_EXISTS_AT, 0, false)).Errors);
					includeInResult = false;
				}
				// In Default mode the network-path check applies to every attachment type, while
				// the single overload checks only linked types.
				if (attachmentSearchMode == AttachmentsDownloadSearchMode.Default)
				{
					var fileLocation = FileUtils.Instance.RemoveFileProtocol(attachment);
					if (CheckWindowsNetworkPath(fileLocation, true, false) != WindowsNetworkPathResult.IsResolvedPath)
					{
						errors.Errors.AddRange(Result<int>.ErrorResult((List<string>)null).Errors);
						includeInResult = false;
					}
				}
				string fileAttachmentLocation = attachment.Location;
				// The location is passed by value, so fileAttachmentLocation still holds
				// attachment.Location after this call; only the success flag and the error message
				// come back.
				if (!ObtainAttachmentsFullPath(attachment.Type, fileAttachmentLocation, out var errorMessage))
				{
					errors.Errors.Add(errorMessage);
					includeInResult = false;
				}
				var fileAttachmentName = "";
				// A File takes its last path segment, so "C:\docs\report.pdf" gives "report.pdf";
				// any other type takes the directory name, so "C:\docs\plans" gives "plans".
				if (attachment.Type == AttachmentToDownloadType.File)
				{
					fileAttachmentName = Path.GetFileName(fileAttachmentLocation);
				}
				else
				{
					fileAttachmentName = new DirectoryInfo(fileAttachmentLocation).Name;
				}

				// Looks for a linked file or folder whose full name equals attachment.Name
				// ignoring case; SingleOrDefault throws if more than one entry matches. On a match
				// the stored entry's file name replaces the local one.
				var completePath = GetArbolDerivacionForAttachments(attachment.SourceId, attachment.SourceType, false, false).Item.SingleOrDefault(x => (x.Tipo == AttachmentToDownloadType.LinkedFile || x.Tipo == AttachmentToDownloadType.LinkedFolder) && x.NombreCompleto.ToLower() == attachment.Name.ToLower());
				if (completePath != null)
				{
					fileAttachmentName = Path.GetFileName(DBReader.GetNombreCompletoFromArbolDerivacion(completePath._ArbolDerivacionId));
				}

				if (includeInResult)
				{
					attachmentIds.Add(attachment.Id);
					attachmentNames.Add(attachment.Id, fileAttachmentName);
					atachmentLocation.Add(attachment.Id, fileAttachmentLocation);
				}
			}
			// The batch dry download runs inside this disposable scope, which is disposed even if
			// the call throws.
			using (______x_x__x_xxxx_xx_.CreateNew(null))
			{
				var result = __xxx_x___xx___xxxx_xx_x.DryDownloadAttachments(___x_x______x_x__x, attachmentIds, attachmentNames, atachmentLocation, attachmentSearchMode, false, progress);
				if (result.HasErrors())
				{
					// Only the first error from the batch call goes into the formatted message.
					errors.Errors.AddRange(Result<int>.ErrorResult(string.Format(Localization.GetText(Messages.DRY_DOWNLOAD_FAILED, 0, false), result.Errors[0])).Errors);
				}
			}
			return errors;
		}
		public Result<string> DryDownload(AttachmentToDownload attachment, AttachmentsDownloadSearchMode attachmentSearchMode)
		{
			// The user sees a dialog here and the caller also receives the error.
			if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
			{
				_x_x____x_xxxx__x______x.ShowMessage(Localization.GetText(Messages.ERROR_TITLE, 0, false), Localization.GetText(Messages.FILE_DOES_NOT_EXISTS_MESSAGE, 1, false));
				return Result<string>.ErrorResult(Localization.GetText(Messages.FILE_DOES_NOT_EXISTS_AT, 0, false));
			}
			string location;
			// The network-path check covers only linked types, with the third argument true
			// instead of the false used by the list overload.
			if (attachment.Type == AttachmentToDownloadType.LinkedFile || attachment.Type == AttachmentToDownloadType.LinkedFolder)
			{
				var fileLocation = FileUtils.Instance.RemoveFileProtocol(attachment);
				if (CheckWindowsNetworkPath(fileLocation, true, true) != WindowsNetworkPathResult.IsResolvedPath)
				{
					return Result<string>.ErrorResult((List<string>)null);
				}
			}
			location = attachment.Location;
			if (!ObtainAttachmentsFullPath(attachment.Type, location, out var errorMessage))
			{
				return Result<string>.ErrorResult(errorMessage);
			}

			var fileName = "";
			if (attachment.Type == AttachmentToDownloadType.File)
			{
				fileName = Path.GetFileName(location);
			}
			else
			{
				fileName = new DirectoryInfo(location).Name;
			}
			var arbolderiva = GetArbolDerivacionForAttachments(attachment.SourceId, attachment.SourceType, false, false);
			// Unlike the list overload, a failed tree lookup stops the method and its errors are
			// returned.
			if (arbolderiva.HasErrors())
			{
				return Result<string>.ErrorResult(arbolderiva.Errors);
			}
			var completePath = arbolderiva.Item.SingleOrDefault(x => (x.Tipo == AttachmentToDownloadType.LinkedFile || x.Tipo == AttachmentToDownloadType.LinkedFolder) && x.NombreCompleto.ToLower() == attachment.Name.ToLower());
			if (completePath != null)
			{
				var title = Localization.GetText(Messages.ATTACHMENT_ALREADY_EXISTS_TITLE, 0, false);
				var question = Localization.GetText(Messages.ATTACHMENT_ALREADY_EXISTS, new[] { attachment.Name });
				var addToExisting = Localization.GetText(Messages.ADD_TO_EXISTING, 0, false);
				var discardCopy = Localization.GetText(Messages.DISCARD_COPY, 0, false);
				var overwriteExisting = Localization.GetText(Messages.OVERWRITE_EXISTING, 0, false);
				// The answer is matched by its localized text. Adding to the existing entry keeps
				// the local name and continues, overwriting reuses the stored name, and any other
				// answer returns an Ok result with an empty string and downloads nothing.
				var answer = _x_x____x_xxxx__x______x.AskQuestion(title, question, new[] { discardCopy, overwriteExisting, addToExisting });
				if (answer == addToExisting)
				{
					var copyResult = AddToExistingAttachment(completePath.Id, true);
					if (copyResult.HasErrors())
					{
						return Result<string>.ErrorResult(copyResult.Errors);
					}
				}
				else if (answer == overwriteExisting)
				{
					fileName = Path.GetFileName(DBReader.GetNombreCompletoFromArbolDerivacion(completePath._ArbolDerivacionId));
				}
				else
				{
					return Result<string>.OkResult("");
				}
			}

			// This stays null unless the type is File or UserProfileImage.
			string rutaInicialCarpeta = null;
			using (______x_x__x_xxxx_xx_.CreateNew(null))
			{
				var generatedAttachmentlocation = _x_xxx___xxx_xx_xx_x___.Folders.GenerateAttachmentsFolder(attachment.SourceId);
				// CreateDirectory succeeds if the folder already exists.
				Directory.CreateDirectory(generatedAttachmentlocation);
				if (attachment.Type == AttachmentToDownloadType.UserProfileImage || attachment.Type == AttachmentToDownloadType.File)
				{
					rutaInicialCarpeta = Path.Combine(generatedAttachmentlocation, fileName);
					var dryDownloadResult = __xxx_x___xx___xxxx_xx_x.DryDownloadAttachment(___x_x______x_x__x, attachment.Id, location, rutaInicialCarpeta, attachmentSearchMode);
					// Only a File refreshes the source's attachment list. A failed dry download is
					// shown to the user, not returned, so the target path is still returned.
					if (dryDownloadResult.IsSuccessful())
					{
						if (attachment.Type == AttachmentToDownloadType.File)
						{
							RefreshAttachments(attachment.SourceId, attachment.SourceType);
						}
					}
					else if (dryDownloadResult.HasErrors())
					{
						_x_x____x_xxxx__x______x.ShowMessage(Localization.GetText(Messages.ERROR_TITLE, 0, false), dryDownloadResult.Errors[0], new[] { Localization.GetText(Messages.ACCEPT, 0, false) });
					}
				}
				else
				{
					// Other types return an error after the attachments folder has already been
					// created.
					return Result<string>.ErrorResult(string.Format(Messages.TYPE_NOT_RECOGNIZED_TYPE, attachment.Type));
				}
			}
			// Returns the generated folder combined with the chosen name, for example the folder
			// path followed by "report.pdf".
			return Result<string>.OkResult(rutaInicialCarpeta);
		}
		#endregion
	}
}
