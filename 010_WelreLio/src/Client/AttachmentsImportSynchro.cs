/*
 * Imports attachments (files, directories or archives) into the attachment block folder of a
 * source and records them through the attachment database service. AddAttachment handles one item:
 * it checks that the item exists, checks the MD5 for archive types, checks path lengths, and asks
 * the user what to do on a name clash. It then copies the item inside a scope. AddAttachments runs
 * the same checks over a list, keeps going past invalid items and collecting their errors, then
 * imports every valid item in a single batch call. Both import paths use _CheckPathLength, and
 * RefreshAttachments tells the notifier to reload the list after a single file-to-zip import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.Helpers;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.Sys;

namespace WelreLio.Client
{
    public partial class AttachmentsImportSynchro
    {
        /// <summary>
        /// Passes both arguments straight to EncodedStringTable.Decode. Every resource key and
        /// format string built with it in this class depends on that table.
        /// </summary>
        private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns the destination path on success. Most failures are reported through the returned
        /// result, but a failed database import is reported through _gdsService instead.
        /// </summary>
        public ServiceResult<string> AddAttachment(Attachment attachmentToAdd, AttachmentImportModeEnum importMode)
        {
            // The item may be a file or a directory, so the check fails only when neither exists.
            if (!File.Exists(attachmentToAdd.Location) && !Directory.Exists(attachmentToAdd.Location))
            {
                _gdsService.AddError(
                    LocalizationHelper.Get(DecryptString("\u0089®¡ª\u0081\u0080\u008BÛ½p\u007FszHJK[Hm\u000C84:(\u0002\0=íüþó", "\u009FD\u0010Ðþ?/¬"), 0, false),
                    LocalizationHelper.Get(DecryptString("ô¥´½´»\u0086Ä°\u008Ctfm}qFDE\u0016|'#:4\u0016&\0\u0012\u0010ÈåàéÈÆÈðÔ¨®", "q\u0081\u0086@Ê"), 1, false));
                return ServiceResult<string>.ReturnError(new[] { LocalizationHelper.Get(nameof(AttachmentsImportSynchroResources) + "." + nameof(AttachmentsImportSynchroResources.FileOrDirectory_NotExists), 0, false) });
            }

            // The MD5 uniqueness check applies only to Archive and Zip items. Any result other
            // than Unique ends the call with an error that carries no message list.
            if (attachmentToAdd.Type == AttachmentTypeEnum.Archive || attachmentToAdd.Type == AttachmentTypeEnum.Zip)
            {
                string fileMD5 = Hashing.MD5Hashing.ComputeMD5(attachmentToAdd);
                if (_CheckMd5(fileMD5, true, true) != Md5CheckResultEnum.Unique)
                {
                    return ServiceResult<string>.ReturnError((List<string>)null);
                }
            }

            string path = attachmentToAdd.Location;
            string error;
            if (!_CheckPathLength(attachmentToAdd.Type, path, out error))
            {
                return ServiceResult<string>.ReturnError(new[] { error });
            }

            string name = "";

            if (attachmentToAdd.Type == AttachmentTypeEnum.FileToZip)
            {
                name = Path.GetFileName(path);
            }
            else
            {
                name = new DirectoryInfo(path).Name;
            }

            // Fetches the source's current attachments so the new name can be compared with them.
            // A failed fetch passes its errors through unchanged.
            var checkAttachmentNameResult = _GetAttachments(attachmentToAdd.SourceId, attachmentToAdd.SourceType, false, false);
            if (checkAttachmentNameResult.HasErrors())
            {
                return ServiceResult<string>.ReturnError(checkAttachmentNameResult.Errors);
            }

            // The match ignores case and only looks at existing Archive or Zip entries.
            // SingleOrDefault throws if two entries match, so at most one clash is expected per
            // source.
            AttachmentModelForDTOWithStatus existingAttachment = checkAttachmentNameResult.Item
                .SingleOrDefault(x =>
                    (x.Type == AttachmentTypeEnum.Archive || x.Type == AttachmentTypeEnum.Zip)
                    && x.Name.ToLower() == attachmentToAdd.Name.ToLower());

            if (existingAttachment != null)
            {
                string title = LocalizationHelper.Get(DecryptString("", ""), 0, false);
                string message = LocalizationHelper.Get(DecryptString("", "Ê\u0004ÓALËà«Ð"), new[] { attachmentToAdd.Name });
                string fileContentCompare = LocalizationHelper.Get(nameof(AttachmentsImportSynchroResources) + "." + nameof(AttachmentsImportSynchroResources.File_Content_Compare), 0, false);
                string fileVersioning = LocalizationHelper.Get(nameof(AttachmentsImportSynchroResources) + "." + nameof(AttachmentsImportSynchroResources.File_Versioning), 0, false);
                string cancel = LocalizationHelper.Get(nameof(AttachmentsImportSynchroResources) + "." + nameof(AttachmentsImportSynchroResources.Cancel), 0, false);

                // The button the user picks comes back as its localized label, so each branch
                // below compares against the same strings that were offered.
                string action = _gdsService.ReportInformation(title, message, new[] { fileVersioning, cancel, fileContentCompare });
                // Content compare deletes the existing attachment before the import, so the new
                // copy takes its place under the same name.
                if (action == fileContentCompare)
                {
                    ServiceResult deleteResult = _DeleteAttachment(existingAttachment.Id, true);
                    if (deleteResult.HasErrors())
                    {
                        return ServiceResult<string>.ReturnError(deleteResult.Errors);
                    }
                }
                else if (action == cancel)
                {
                    name = Path.GetFileName(FileHelper.GetAttachmentFilePath(existingAttachment.Location));
                }
                else
                {
                    // Any answer other than the two handled above, including the versioning
                    // option, ends the call with an empty message and imports nothing.
                    return ServiceResult<string>.RetrunMessage("");
                }
            }

            string location = null;
            // The block directory is created and the import is run inside the same scope.
            // CreateDirectory does nothing if the folder already exists.
            using (_scopeManager.BeginScope(null))
            {
                string attachmentBlockPath = _sqliteContext.ConfigHelper.AttachmentBlockPath(attachmentToAdd.SourceId);
                Directory.CreateDirectory(attachmentBlockPath);

                // Only ArchiveToImport and FileToZip are copied here. Any other type, including
                // Archive and Zip, falls to the error that formats the type into the message.
                if (attachmentToAdd.Type == AttachmentTypeEnum.ArchiveToImport || attachmentToAdd.Type == AttachmentTypeEnum.FileToZip)
                {
                    location = Path.Combine(attachmentBlockPath, name);
                    ServiceResult addAttachmentsResult = _attachmentDbService.ImportAttachmentOnDb(_blocParentId, attachmentToAdd.Id, path, location, importMode);
                    if (addAttachmentsResult.IsValid())
                    {
                        // Only file-to-zip imports trigger a notifier refresh after a valid
                        // result.
                        if (attachmentToAdd.Type == AttachmentTypeEnum.FileToZip)
                        {
                            RefreshAttachments(attachmentToAdd.SourceId, attachmentToAdd.SourceType);
                        }
                    }
                    else if (addAttachmentsResult.HasErrors())
                    {
                        _gdsService.AddError(
                            LocalizationHelper.Get(nameof(AttachmentsImportSynchroResources) + "." + nameof(AttachmentsImportSynchroResources.Zip_Creation), 0, false),
                            addAttachmentsResult.Errors[0],
                            new[] { LocalizationHelper.Get(DecryptString("ÂòúáóÍ\u0084þó", "öà.z¨\u0082ë8\u00937Ä"), 0, false) });
                    }
                }
                else
                    return ServiceResult<string>.ReturnError(new[] { string.Format(DecryptString("/\u0003\u0002\u001Aîàô·ÿÑØÒÙ©¥ª¸©Ä\u009F\u008B\u0089d(t&`", "?^ßè\u0097\n¹"), attachmentToAdd.Type) });
            }

            return ServiceResult<string>.RetrunMessage(location);
        }

        /// <summary>
        /// Unlike AddAttachment, this method never asks the user anything. A name clash silently
        /// reuses the existing file name, and every check adds to one shared error list instead of
        /// returning early.
        /// </summary>
        public ServiceResult<string> AddAttachments(
          List<Attachment> attachmentsToAdd,
          AttachmentImportModeEnum importMode,
          Action<int> progressDisplayAction)
        {
            var result = new ServiceResult<string>();
            List<Guid> attachmentIds = new List<Guid>();
            // The two dictionaries are keyed by attachment Id and filled with the list in step. A
            // repeated Id in the input makes Dictionary.Add throw.
            Dictionary<Guid, string> sourceAttachmentName = new Dictionary<Guid, string>();
            Dictionary<Guid, string> attachmentLocation = new Dictionary<Guid, string>();

            foreach (Attachment attachmentToAdd in attachmentsToAdd)
            {
                bool valid = true;

                if (!File.Exists(attachmentToAdd.Location) && !Directory.Exists(attachmentToAdd.Location))
                {
                    result.Errors.AddRange(
                            ServiceResult<int>.ReturnError(new[] { LocalizationHelper.Get(nameof(AttachmentsImportSynchroResources) + "." + nameof(AttachmentsImportSynchroResources.FileOrDirectory_NotExists), 0, false) })
                            .Errors);
                    valid = false;
                }

                // The MD5 check runs for every item in Standard mode, whatever its type, and
                // passes false as the second flag where AddAttachment passes true.
                if (importMode == AttachmentImportModeEnum.Standard)
                {
                    string fileMD5 = Hashing.MD5Hashing.ComputeMD5(attachmentToAdd);
                    if (_CheckMd5(fileMD5, true, false) != Md5CheckResultEnum.Unique)
                    {
                        result.Errors.AddRange(ServiceResult<int>.ReturnError((List<string>)null).Errors);
                        valid = false;
                    }
                }

                string location = attachmentToAdd.Location;
                string error;
                if (!_CheckPathLength(attachmentToAdd.Type, location, out error))
                {
                    result.Errors.Add(error);
                    valid = false;
                }

                string name = "";

                if (attachmentToAdd.Type == AttachmentTypeEnum.FileToZip)
                {
                    name = Path.GetFileName(location);
                }
                else
                {
                    name = new DirectoryInfo(location).Name;
                }

                AttachmentModelForDTOWithStatus existingAttachment = _GetAttachments(attachmentToAdd.SourceId, attachmentToAdd.SourceType, false, false).Item
                    .SingleOrDefault(x =>
                        (x.Type == AttachmentTypeEnum.Archive || x.Type == AttachmentTypeEnum.Zip)
                        && x.Name.ToLower() == attachmentToAdd.Name.ToLower());

                if (existingAttachment != null)
                {
                    name = Path.GetFileName(FileHelper.GetAttachmentFilePath(existingAttachment.Location));
                }

                // Only items that passed every check reach the batch. Invalid items still leave
                // their errors in result.
                if (valid)
                {
                    attachmentIds.Add(attachmentToAdd.Id);
                    sourceAttachmentName.Add(attachmentToAdd.Id, name);
                    attachmentLocation.Add(attachmentToAdd.Id, location);
                }
            }

            // All valid items go to the database service in one call inside a single scope. The
            // progress callback is passed through for it to report progress.
            using (_scopeManager.BeginScope(null))
            {
                ServiceResult getAttachmentResult =
                    _attachmentDbService.ImportAttachmentsOnDBFromImportAttachements(_blocParentId, attachmentIds, sourceAttachmentName, attachmentLocation, importMode, false, progressDisplayAction);

                // Only the first error of the batch is formatted into the returned message, even
                // if the batch reported several.
                if (getAttachmentResult.HasErrors())
                {
                    result.Errors.AddRange(
                        ServiceResult<int>.ReturnError(new[] { string.Format(LocalizationHelper.Get(DecryptString("òÌ·£¡ô´\u0086\u008A\u008E\u008D`og\u007FEm]DR6", "ú7\t|"), 0, false), getAttachmentResult.Errors[0]) })
                        .Errors);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false with a localized message in error when a path is too long; otherwise error
        /// is null. The limit is 150 characters in both branches.
        /// </summary>
        private bool _CheckPathLength(AttachmentTypeEnum type, string path, out string error)
        {
            // For FileToZip the whole tree under path is walked, and each entry is measured from
            // the root folder's own name. For example, with path C:\data\photos, rootLength is 14
            // - 6 = 8, so C:\data\photos\a.jpg counts as photos\a.jpg, which is 12 characters.
            if (type == AttachmentTypeEnum.FileToZip)
            {
                int maxReportedPaths = 10;
                string rootName = new DirectoryInfo(path).Name;
                int rootLength = path.Length - rootName.Length;
                List<string> directoriesToScan = new List<string>();
                List<string> tooLongPaths = new List<string>();
                directoriesToScan.Add(path);

                // Taking from the front and adding subfolders at the back gives a breadth-first
                // walk. A directory that is already too long is recorded but not opened, so
                // nothing below it is counted separately.
                while (directoriesToScan.Count > 0)
                {
                    string directory = directoriesToScan.ElementAt(0);
                    directoriesToScan.Remove(directory);
                    if (directory.Length - rootLength > 150)
                    {
                        tooLongPaths.Add(directory);
                    }
                    else
                    {
                        foreach (string file in Directory.GetFiles(directory))
                        {
                            if (file.Length - rootLength > 150)
                            {
                                tooLongPaths.Add(file);
                                // Collection stops once more than maxReportedPaths entries are
                                // found, which is 11. The inner break leaves the file loop and the
                                // check after it leaves the directory walk.
                                if (tooLongPaths.Count > maxReportedPaths)
                                {
                                    break;
                                }
                            }
                        }
                        foreach (string subDirectory in Directory.GetDirectories(directory))
                        {
                            directoriesToScan.Add(subDirectory);
                        }
                    }
                    if (tooLongPaths.Count > maxReportedPaths)
                    {
                        break;
                    }
                }

                if (tooLongPaths.Count > 0)
                {
                    StringBuilder builder = new StringBuilder();
                    foreach (string tooLongPath in tooLongPaths)
                    {
                        // Each reported path has the part above the root removed, so the message
                        // shows the same relative form that was measured.
                        builder.Append(tooLongPath.Substring(rootLength) + DecryptString("ë", ""));
                    }
                    error = LocalizationHelper.Get(DecryptString("RlWCA\u0014\u0007!#3\u001B\u000B\u0007\u0016\u001CòÉïøùÐïÉÛÚ£©\u0099º\u009A", ""), 0, new[] { 150.ToString() })
                        + DecryptString("hc", "ãvÅB=û´êÂ") + builder.ToString();
                    return false;
                }
            }
            else
            {
                // For every other type, only the final name component of path is measured, not the
                // full path.
                string fileName = Path.GetFileName(path);
                if (fileName.Length > 150)
                {
                    error = LocalizationHelper.Get(DecryptString("èÆÉ\u00AD»þ\u0091·\u0089\u0089µ\u0095nmuePDAVI\u00040,38\0&\u0013\u0001", ""), 0, new[] { 150.ToString() })
                        + DecryptString("(#", "") + fileName;
                    return false;
                }
            }

            error = null;
            return true;
        }

        public void RefreshAttachments(Guid sourceId, Attachment.SourceTypeEnum sourceType)
        {
            // The notifier receives the SQLite connection string along with the source, so it can
            // reload that source's attachments itself.
            _attachmentsNotifier.Refresh(sourceId, sourceType, _sqliteContext.ConnectionString);
        }
    }
}
