/*
 * Keeps attachment files, cache entries and backups on local disk, with every path coming from one
 * of two resolvers: the per-brain factory for attachment and source folders, and the
 * brain-independent resolver for image cache, file cache and backup locations. Reads hand back an
 * open shared-read stream inside a CoreBlobData together with the file's last write time. Writes
 * copy into a sibling temporary file and then replace the target, keeping a read-only flag if one
 * was set. Backup, restore, import and move operations go through MoveWithRetry or directory
 * copies. Outcomes come back as result objects, though many file-system exceptions still reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Paths;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;
using FileUtilities = WelreLio.Core.Files.BrainFileUtility;
using IBrainFilePathResolverFactory = WelreLio.Core.IO.IBrainFilePathResolverFactory;

namespace WelreLio.Core.Storage.Local
{
    public sealed partial class CoreBlobStore : ICoreBlobStore
    {
        /// <summary>
        /// Resolves paths that do not depend on a brain: the image cache, the file cache and backup
        /// locations keyed by attachment and backup id.
        /// </summary>
        private readonly IBrainPathResolver _pathResolver;
        /// <summary>
        /// Each method calls Create(brain) again for a brain-specific resolver; the factory also
        /// gives the brain marker path directly.
        /// </summary>
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

        public CoreBlobStore(IBrainPathResolver pathResolver, IBrainFilePathResolverFactory filePathResolverFactory)
        {
            _pathResolver = pathResolver;
            _filePathResolverFactory = filePathResolverFactory;
        }

        /// <summary>
        /// A missing file gives an empty blob. A failure while opening an existing file comes back
        /// as a Failure holding the path and the exception text. A failure before that point, such
        /// as building the FileInfo from an invalid path, is logged and rethrown.
        /// </summary>
        private CoreBlobData ReadBlob(string path)
        {
            try
            {
                var file = new FileInfo(path);
                if (file.Exists)
                {
                    try
                    {
                        // The stream is not closed here and stays open inside the returned blob.
                        // FileShare.Write and FileShare.Delete let other writers, including the
                        // delete-then-move in WriteAttachment, work on the file while a reader
                        // holds it.
                        return CoreBlobData.FromStream(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete), file.LastWriteTimeUtc);
                    }
                    catch (Exception ex)
                    {
                        return Failure<CoreBlobData>.Create(new[] { Decrypt("", "") + path + Decrypt("¡¶ØÜÈ×É´®¡»æÃ", "JÝíy'fsâð#") + string.Format("{0}", ex) });
                    }
                }

                return CoreBlobData.Empty();
            }
            catch (Exception ex)
            {
                Log.Error(LogMessage.Format(Decrypt("NjzEWZ\\S-j#=>\u0002\u0004\u001A\u001C¢ïùûû\u0085÷", "\u0096ÂÒÞýÌî\u0017") + path + Decrypt("\u0018vs", "Ydæ\u00A0\u0010K°^3C\u009AÑ") + string.Format("{0}", ex), Array.Empty<object>()), 44);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        public CoreBlobData GetAttachmentData(Brain brain, Attachment attachment)
        {
            var path = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
            return ReadBlob(path);
        }

        /// <summary>
        /// A missing file is reported as a successful length of 0, so callers cannot tell it apart
        /// from an empty file.
        /// </summary>
        public Result<long> GetAttachmentLength(Brain brain, Attachment attachment)
        {
            var path = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
            if (!File.Exists(path))
            {
                return Result<long>.Ok(0L);
            }

            return Result<long>.Ok(new FileInfo(path).Length);
        }

        /// <summary>
        /// XORs each character with a value derived from the key. A key shorter than four
        /// characters returns the input unchanged. Because XOR undoes itself, applying it twice
        /// with the same key gives back the input.
        /// </summary>
        private static string Decrypt(string cipher, string key)
        {
            if (key.Length < 4)
                return cipher;
            // The sum of the first four key characters is cast to char, so it wraps modulo 65536.
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = cipher.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds tighter than ^, so the mask is (seed + i*7) % 255. For example, with
                // a seed of 100, index 0 is XORed with 100, index 1 with 107, and index 22 with
                // 254; index 23 gives 261 % 255 = 6.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }


        /// <summary>
        /// Writes to a temporary sibling file first, sets its timestamp, then deletes the target
        /// and renames the temporary file into place. If the old file was read-only, that flag is
        /// cleared for the delete and set again afterwards.
        /// </summary>
        public LengthResult WriteAttachment(Brain brain, Attachment attachment, Stream data, bool overwrite)
        {
            var length = -1L;
            var path = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
            // When overwriting is not allowed, an existing file stops the write before anything
            // touches the disk, and a localized failure naming the path is returned.
            if (!overwrite && File.Exists(path))
            {
                return Failure<LengthResult>.Create(new[] { Localizer.GetText(Decrypt("y18>*q \u0004\u0018\u001EÃåâòÿÁÕöÂ¨»»¥", ""), new[] { path }) });
            }

            string directory = Path.GetDirectoryName(path);
            Directory.CreateDirectory(directory);
            // The temporary file sits in the same directory, so the later File.Move is a rename on
            // the same volume.
            string tempPath = Path.Combine(directory, Path.GetFileName(path) + Decrypt("H$\u0013\u0015íûõ", "\u00030Gëè~\u0089²9"));
            // FileMode.Create truncates any temporary file left over from an earlier run.
            using (var stream = File.Open(tempPath, FileMode.Create))
            {
                data.CopyTo(stream);
                // On a freshly created stream, the position after CopyTo equals the bytes written,
                // so the length works even when the input stream cannot seek.
                length = stream.Position;
            }

            {
                var modificationTime = attachment.FileModificationDateTime;
                if (modificationTime.HasValue)
                {
                    // The timestamp is set on the temporary file before the move, and the rename
                    // carries it over to the final path.
                    File.SetLastWriteTimeUtc(tempPath, attachment.FileModificationDateTime.Value);
                }

                // The value stays null when there is no existing file or its attribute could not
                // be read, and only true triggers clearing and restoring the flag.
                bool? wasReadOnly = null;
                if (File.Exists(path))
                {
                    try
                    {
                        var existing = new FileInfo(path);
                        wasReadOnly = existing.IsReadOnly;
                    }
                    catch (Exception ex)
                    {
                        Log.Warn(LogMessage.Format(Decrypt("", "") + path + Decrypt("gD", "") + string.Format("{0}", ex), Array.Empty<object>()), 121);
                    }
                }

                // File.Delete refuses a read-only file, so the flag has to be cleared first; if
                // clearing fails it is only logged, and the delete below may then throw.
                if (wasReadOnly == true)
                {
                    try
                    {
                        var existing = new FileInfo(path);
                        existing.IsReadOnly = false;
                    }
                    catch (Exception ex)
                    {
                        Log.Warn(LogMessage.Format(Decrypt("ù»©´¨«\u008F\u0082\u009AÛgcby}JDZ\\b;56:H\u0003\u001D\u0016ø¨üâüÐÎ\u0092Ö¦ç", "ébE+%¢Ò\u001DÀ\u0088u\u008D³7î°") + path + Decrypt("¢¿", "mö1\u0003µ¤Z") + string.Format("{0}", ex), Array.Empty<object>()), 130);
                    }
                }

                // File.Delete does nothing for a missing file, so the same path serves both new
                // and replaced attachments.
                File.Delete(path);
                File.Move(tempPath, path);
                // Restores the read-only flag on the new file; a failure here is only logged.
                if (wasReadOnly == true)
                {
                    try
                    {
                        var written = new FileInfo(path);
                        written.IsReadOnly = true;
                    }
                    catch (Exception ex)
                    {
                        Log.Warn(LogMessage.Format(Decrypt("iKY$8;?2\nK\u0017\u0017áåâüòÄ\u008AÃÝÞ¢à»µ\u008E\u0090Ð\u0084\u008Agyq;MO\u0010", "&11£\u00AD\u000Ba\u001D&\u0096¶") + path + Decrypt("&\u0003", "F\u001CKn") + string.Format("{0}", ex), Array.Empty<object>()), 142);
                    }
                }

                return LengthResult.Create(length);
            }
        }


        /// <summary>
        /// A new resolver is created for each attachment, and an empty set simply returns Ok. Only
        /// files are removed: a path that is a directory fails File.Exists and is left in place.
        /// </summary>
        public ResultItem DeleteAttachments(Brain brain, HashSet<Attachment> attachments)
        {
            foreach (var attachment in attachments)
            {
                var path = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }

            return ResultItem.Ok(null);
        }

        public ResultItem TouchBrain(Brain brain)
        {
            FileUtilities.Touch(_filePathResolverFactory.GetBrainMarkerPath(brain), true);
            return ResultItem.Ok(null);
        }

        /// <summary>
        /// The cache entry is written directly, with no temporary file. It counts as a success only
        /// when more than 100 bytes were written: a 100-byte payload is deleted and reported as a
        /// failure, while a 101-byte one is kept.
        /// </summary>
        public LengthResult WriteCachedImage(Stream data, string key)
        {
            var path = _pathResolver.GetImageCachePath(key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var length = -1L;
            try
            {
                using (var stream = File.Open(path, FileMode.Create))
                {
                    data.CopyTo(stream);
                    length = stream.Position;
                }

                if (length > 100L)
                {
                    return LengthResult.Create(length);
                }
            }
            catch (Exception)
            {
            }

            // Reached both for payloads that are too small and after any swallowed exception, so a
            // partial cache file does not remain.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            return Failure<LengthResult>.Create(null);
        }

        /// <summary>
        /// Creates the file, or truncates an existing one to zero length, and closes the handle
        /// right away so the file is not left locked.
        /// </summary>
        public ResultItem CreateCachedFile(string key)
        {
            var path = _pathResolver.GetFileCachePath(key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Create(path).Close();
            return ResultItem.Ok(null);
        }

        public CoreBlobData GetCachedImage(string key)
        {
            var path = _pathResolver.GetImageCachePath(key);
            // Goes through the FileInfo overload, which has no try/catch, so an open failure
            // throws instead of coming back as a Failure.
            return ReadBlob(new FileInfo(path));
        }

        public CoreBlobData GetCachedFile(string key)
        {
            var path = _pathResolver.GetFileCachePath(key);
            return ReadBlob(new FileInfo(path));
        }

        /// <summary>
        /// Uses the same share mode as the string overload, and the stream stays open inside the
        /// returned blob.
        /// </summary>
        private CoreBlobData ReadBlob(FileInfo file)
        {
            if (file.Exists)
            {
                return CoreBlobData.FromStream(File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete), file.LastWriteTimeUtc);
            }

            return CoreBlobData.Empty();
        }

        /// <summary>
        /// A file is copied without overwrite, so an existing destination throws. A directory is
        /// handed to CopyDirectory. A path that is neither does nothing and raises no error.
        /// </summary>
        public void CopyPath(string sourcePath, string destinationPath)
        {
            if (File.Exists(sourcePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                File.Copy(sourcePath, destinationPath);
            }
            else if (Directory.Exists(sourcePath))
            {
                FileUtilities.CopyDirectory(sourcePath, destinationPath, false, false, false);
            }
        }

        /// <summary>
        /// An existing destination file is deleted first, because File.Move does not overwrite; the
        /// destination's parent directory is created only for files. An IOException is retried up
        /// to 8 times, 500 ms apart, for at most 4 s of waiting; other exceptions propagate at
        /// once. A missing source takes the directory branch, whose DirectoryNotFoundException is
        /// an IOException, so it also waits through all 8 attempts.
        /// </summary>
        private static void MoveWithRetry(string sourcePath, string destinationPath)
        {
            bool isFile = false;
            if (File.Exists(sourcePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                isFile = true;
            }

            if (isFile && File.Exists(destinationPath))
            {
                File.Delete(destinationPath);
            }

            bool moved = false;
            int maxAttempts = 8;
            int attempts = 0;
            while (!moved && attempts < maxAttempts)
            {
                attempts += 1;
                try
                {
                    if (isFile)
                    {
                        File.Move(sourcePath, destinationPath);
                    }
                    else
                    {
                        Directory.Move(sourcePath, destinationPath);
                    }

                    moved = true;
                }
                catch (IOException)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }

            // After the retries run out, one last move outside any catch lets the real exception
            // reach the caller.
            if (!moved)
            {
                if (isFile)
                {
                    File.Move(sourcePath, destinationPath);
                }
                else
                {
                    Directory.Move(sourcePath, destinationPath);
                }
            }
        }

        /// <summary>
        /// Directory attachments are copied, so the original stays in place. File attachments are
        /// moved, so the original leaves the brain. A missing source is only logged, and the result
        /// is Ok either way.
        /// </summary>
        public ResultItem BackupAttachment(Brain brain, Attachment attachment, Guid backupId)
        {
            var path = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
            var backupPath = _pathResolver.GetBackupPath(attachment, backupId);
            if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.ExternalDirectory)
            {
                if (Directory.Exists(path))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(backupPath));
                    FileUtilities.CopyDirectory(path, backupPath, true, false, false);
                }
                else
                {
                    Log.Warn(LogMessage.Format(Decrypt("¿jxt{kI_M\u001B6&p5;E\u0018\u0001\u001Bòàêò½ÀÂÖ\u0099®¨ºõ¹\u009B\u0083\u0082\u008C.'^thK\u0010\u0011C\u000F;", "\u0080GÃp%×F"), new object[] { path }), 290);
                }
            }
            else
            {
                if (File.Exists(path))
                {
                    MoveWithRetry(path, backupPath);
                    if (attachment.IsStoredInSubfolder)
                    {
                        var parent = Directory.GetParent(path);
                        // GetFiles counts only files, so the non-recursive Directory.Delete throws
                        // if the emptied data folder still holds subdirectories.
                        if (parent.Name == FileUtilities.DataFolderName && parent.GetFiles().Length == 0)
                        {
                            Directory.Delete(parent.FullName);
                        }
                    }
                }
                else
                {
                    Log.Warn(LogMessage.Format(Decrypt("ª\u009A\u0096g)dx>GI\u0013N3)<>8\0K\u0016\u0010ä§àúè\u0083ÏÉÑÌ²ãô\u008B\u0083\u009D\u0098ÍÞ}=i", ""), new object[]{ path }), 305);
                }
            }

            return ResultItem.Ok(null);
        }

        /// <summary>
        /// Only file types are accepted. The attachment is rebuilt from the file name in location
        /// with zero length and weight 0, and attachmentId also serves as the backup id. The backup
        /// is copied, not moved, so it survives; File.Copy throws if the target already exists.
        /// </summary>
        public Result<Attachment> RestoreAttachment(Brain brain, Guid sourceId, Attachment.SourceKind sourceKind, Guid attachmentId, AttachmentType type, string location)
        {
            if (type != AttachmentType.InternalFile && type != AttachmentType.ExternalFile)
            {
                throw new Exception(Decrypt("\u008Eµµ\u008C\u0086\u0084×\u008Cc~`tPL\u0010VJ1-02\u000C\r\u0001\u0002]ðòâü\u0080ÁÜÚÑã¾£¹¬\u008E×Ô", "5\u0087ì$\nÜÍÐ;/\u0096]C½") + string.Format("{0}", type));
            }

            var resolver = _filePathResolverFactory.Create(brain);
            var fileName = Path.GetFileName(location);
            var weight = 0.0;
            var attachment = new Attachment(brain.BrainId, sourceId, sourceKind, fileName, fileName, 0, null, type, weight);
            // The caller's id is set before either path is resolved, so both lookups see it
            // instead of whatever the constructor assigned.
            attachment.Id = attachmentId;
            var targetPath = resolver.GetAttachmentPath(attachment);
            var backupPath = _pathResolver.GetBackupPath(attachment, attachmentId);
            if (!File.Exists(backupPath))
            {
                Log.Error(LogMessage.Format(Decrypt("\u0083¦\u00A0»³\u0097Ê\u0083\u009Dssagy\u0003KEL^%%9>\u000C\u001DP\u0011\u000Cêá³îÓÉÜÞ\u0087ä°â¤", "&f\u001B\u0019Â\u0093-Î3E+¿â"), new object[] { backupPath }), 330);
                return Failure<Result<Attachment>>.Create(new[] { Localizer.GetText(Decrypt("", "Ù«AÈ}oÁÂÜì+"), 0, false) });
            }

            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            File.Copy(backupPath, targetPath);
            var targetFile = new FileInfo(targetPath);
            // Length and modification time are read back from the copied file, so the returned
            // attachment describes what is actually on disk.
            attachment.DataLength = targetFile.Length;
            attachment.FileModificationDateTime = new DateTime?(targetFile.LastWriteTimeUtc);
            return Result<Attachment>.Ok(attachment);
        }

        /// <summary>
        /// Directory backups are copied, leaving the backup in place. File backups are moved, so
        /// they are consumed, and File.Move throws if the target already exists. The target's
        /// parent directory is created before either branch.
        /// </summary>
        public ResultItem RestoreAttachment(Brain brain, Attachment attachment, Guid backupId)
        {
            var targetPath = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
            var backupPath = _pathResolver.GetBackupPath(attachment, backupId);
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            if (attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.ExternalDirectory)
            {
                if (!Directory.Exists(backupPath))
                {
                    Log.Error(LogMessage.Format(Decrypt("\u0080«¿¶°\u0092Í\u0086\u009Ep~~jz\u0006@]H1 >0~\u0004\u0018\u0007\u001BâàâóóÐ\u008BÔË¯ªî¡®\u0082\u0099\u0099Â |>h", ""), new object[] { backupPath }), 360);
                    return Failure<ResultItem>.Create(new[] { Localizer.GetText(Decrypt("", "Qn!·"), 0, false) });
                }

                FileUtilities.CopyDirectory(backupPath, targetPath, true, false, false);
            }
            else
            {
                if (!File.Exists(backupPath))
                {
                    Log.Error(LogMessage.Format(Decrypt("", ""), new object[] { backupPath }), 369);
                    return Failure<ResultItem>.Create(new[] { Localizer.GetText(Decrypt("", "Y¯µ\u0014¹Sw"), 0, false) });
                }

                File.Move(backupPath, targetPath);
            }

            return ResultItem.Ok(null);
        }

        /// <summary>
        /// Because CopyPath ignores a missing source, this returns Ok even when the attachment has
        /// nothing on disk.
        /// </summary>
        public ResultItem CopyAttachmentTo(Brain brain, Attachment attachment, string destinationPath)
        {
            var path = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
            CopyPath(path, destinationPath);
            return ResultItem.Ok(null);
        }

        /// <summary>
        /// Uses MoveWithRetry, so an existing destination file is replaced and locked files are
        /// retried.
        /// </summary>
        public ResultItem MoveAttachmentTo(Brain brain, Attachment attachment, string destinationPath)
        {
            MoveWithRetry(_filePathResolverFactory.Create(brain).GetAttachmentPath(attachment), destinationPath);
            return ResultItem.Ok(null);
        }

        /// <summary>
        /// The same move in reverse: an existing file at the attachment path is deleted before the
        /// source takes its place.
        /// </summary>
        public ResultItem ImportAttachment(Brain brain, Attachment attachment, string sourcePath)
        {
            var path = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
            MoveWithRetry(sourcePath, path);
            return ResultItem.Ok(null);
        }

        /// <summary>
        /// File.Exists is false for directories, so directory attachments always report false here.
        /// </summary>
        public bool AttachmentExists(Brain brain, Attachment attachment)
        {
            return File.Exists(_filePathResolverFactory.Create(brain).GetAttachmentPath(attachment));
        }

        public void TouchSourceFolder(Brain brain, Guid sourceId)
        {
            FileUtilities.Touch(_filePathResolverFactory.Create(brain).GetSourceFolderPath(sourceId), true);
        }

        /// <summary>
        /// The file keeps its directory and only its name changes; File.Move throws if a file with
        /// newName already exists there.
        /// </summary>
        public void RenameAttachmentFile(Brain brain, Attachment attachment, string newName)
        {
            var path = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
            var directory = Path.GetDirectoryName(path);
            File.Move(path, Path.Combine(directory, newName));
        }

        public void RenameAttachmentFolder(Brain brain, Attachment attachment, string newName)
        {
            var path = _filePathResolverFactory.Create(brain).GetAttachmentPath(attachment);
            var directory = Path.GetDirectoryName(path);
            var newPath = Path.Combine(directory, newName);
            // Directory.Move throws when source and destination are the same path. The string
            // comparison is ordinal, so a rename that only changes letter case still goes ahead.
            if (path != newPath)
            {
                Directory.Move(path, Path.Combine(directory, newName));
            }
        }

        /// <summary>
        /// Creates the attachment path itself as a directory, along with any missing parents; an
        /// existing directory is not an error.
        /// </summary>
        public ResultItem CreateAttachmentFolder(Brain brain, Attachment attachment)
        {
            Directory.CreateDirectory(_filePathResolverFactory.Create(brain).GetAttachmentPath(attachment));
            return ResultItem.Ok(null);
        }

        /// <summary>
        /// Moves the data folder from a nested subfolder up into the source folder. It is skipped
        /// when there is nothing to move or the target already exists, so existing data is never
        /// merged or overwritten, and a failed move is logged rather than thrown.
        /// </summary>
        public void MigrateLegacyFolder(Brain brain, Attachment attachment)
        {
            var sourceFolder = _filePathResolverFactory.Create(brain).GetSourceFolderPath(attachment.SourceId);
            var legacyPath = Path.Combine(sourceFolder, Decrypt("\u008BÈÒÎ\u00A0", "\u0086\u0018¸NYM¹"), FileUtilities.DataFolderName);
            var currentPath = Path.Combine(sourceFolder, FileUtilities.DataFolderName);
            if (!Directory.Exists(legacyPath) || Directory.Exists(currentPath))
            {
                return;
            }

            try
            {
                Directory.Move(legacyPath, currentPath);
            }
            catch (Exception ex)
            {
                Log.Error(LogMessage.Format(Decrypt("¹n'km\u007FFZEQP(m#:\u0011I\u0004\u001F\u000CêûýºÖÀÆÚØäª¦\u00AD\u0085\u008A\u009E\u0081\u0095jl2mO\u0007C\\[1+%=\u007F\u0008\u0002\0\u001Eñ©óøðÑÍÚÔ¤ºï°¯\u008B\u0086Ò¢z8rK=PD\u0012b;v3\u0008rC/\t\u001B\u001AöùýôÌ\u0093\u0090Ì\u008C¸", "ÝpeEub"), new object[] { legacyPath, currentPath, ex.Message }), 466);
            }
        }

        private static readonly ILogger Log = LogManager.GetLogger(Decrypt("", "Ë¤1²"));
    }
}
