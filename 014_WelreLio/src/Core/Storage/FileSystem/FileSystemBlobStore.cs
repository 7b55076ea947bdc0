/*
 * Stores blobs, per-brain files and loose files on the local disk, turning each request into a
 * path through either the shared IFilePathResolver or a per-brain resolver taken from
 * IBrainFilePathResolverFactory. Reads return a shared-access stream wrapped in BlobReadResult, or
 * NotFound when the file is absent. Writes copy the caller's stream to disk and report the byte
 * count. Archiving moves file blobs, or copies folder and package blobs, to a path keyed by an
 * archive id, and the RestoreBlob overloads bring them back. MovePath retries on IOException
 * before giving up, and every log and message text is built at run time by Unscramble.
 */
namespace WelreLio.Core.Storage.FileSystem
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::WelreLio.Core;
    using global::WelreLio.Core.Blobs;
    using global::WelreLio.Core.Paths;
    using global::WelreLio.Core.Results;
    using global::WelreLio.Sys.Logging;

    public sealed class FileSystemBlobStore : ICoreBlobStore
    {
        /// <summary>
        /// Resolver for paths that do not depend on a brain: brain files, loose files, marker files
        /// and archive locations.
        /// </summary>
        private readonly IFilePathResolver _pathResolver;
        /// <summary>
        /// Supplies a resolver per BrainInfo, used for blob and source paths, and the brain's root
        /// directory for whole-brain deletion.
        /// </summary>
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;

        public FileSystemBlobStore(IFilePathResolver pathResolver, IBrainFilePathResolverFactory pathResolverFactory)
        {
            _pathResolver = pathResolver;
            _pathResolverFactory = pathResolverFactory;
        }

        public bool SupportsDirectAccess => true;

        /// <summary>
        /// Opens the file with a FileInfo existence check first. A missing file gives NotFound, an
        /// open failure gives a failure result, and only an error outside the open is logged and
        /// rethrown.
        /// </summary>
        private BlobReadResult ReadBlobFile(string filePath)
        {
            try
            {
                var fi = new FileInfo(filePath);
                if (fi.Exists)
                {
                    try
                    {
                        // Sharing Read, Write and Delete lets other writers or deleters keep
                        // working while this stream is open. The stream is passed to the result
                        // and is not disposed here.
                        return BlobReadResult.FromStream(File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete), fi.LastWriteTimeUtc);
                    }
                    catch (Exception ex)
                    {
                        // Open errors such as locks or denied access become a failure result
                        // carrying the path and the full exception text, so callers do not see an
                        // exception.
                        return ResultFailure<BlobReadResult>.FromErrors(new string[] { string.Concat(Unscramble("ü»¤¥º±ºò\u008c¿", "ËÒ÷ÏŸÃÌ¿"), filePath, Unscramble("üÐö¾\u008câ±Å¯î­­¾áÞ", "õjâ`\u0011\u0087úS¾"), $"{ex}") });
                    }
                }

                // Reached only when the file does not exist at the time of the check.
                return BlobReadResult.NotFound();
            }
            catch (Exception ex)
            {
                Logger.LogError(
                    LogMessage.Create(string.Concat(
                        Unscramble("\u008b°¨¬ªóûþ£Ð¶¤¿ø\u0082±³·½ø§¤", "\u0092jJ\u0085áD)Ù¿"),
                        filePath,
                        Unscramble("áùê", "\\¬Óß\u00887~/°(Ù"),
                        $"{ex}"), Array.Empty<object>()),
                    46);
                // Rethrows after logging, so errors from creating the FileInfo still reach the
                // caller.
                throw;
            }
        }

        /// <summary>
        /// Writes straight to the final path, unlike WriteBlob, which goes through a temporary
        /// file. FileMode.Create truncates any existing file.
        /// </summary>
        private BlobWriteResult WriteStreamToFile(Stream data, string filePath)
        {
            long length = -1;
            // Creates any missing parent folders so File.Open does not fail with
            // DirectoryNotFoundException.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));

            using (var fs = File.Open(filePath, FileMode.Create))
            {
                data.CopyTo(fs);
                // Position after CopyTo is the number of bytes copied from the source stream's
                // current position, not necessarily its full length.
                length = fs.Position;
            }

            return BlobWriteResult.FromLength(length);
        }

        public BlobReadResult ReadBlob(BrainInfo brain, BlobKey blobKey)
        {
            var filePath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);
            return ReadBlobFile(filePath);
        }

        /// <summary>
        /// Resolves the file directly under the source's directory by name. The blobType argument
        /// plays no part in the path.
        /// </summary>
        public BlobReadResult ReadBlob(BrainInfo brain, Guid sourceId, BlobType blobType, string fileName)
        {
            var filePath = Path.Combine(
                _pathResolverFactory.GetResolver(brain).GetSourceDirectory(sourceId),
                fileName);
            return ReadBlobFile(filePath);
        }

        /// <summary>
        /// Reports 0 for a missing blob, so callers cannot tell an absent blob from an empty one
        /// through this result.
        /// </summary>
        public Result<long> GetBlobLength(BrainInfo brain, BlobKey blobKey)
        {
            var filePath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);
            if (!File.Exists(filePath))
            {
                return Result<long>.Success(0);
            }

            return Result<long>.Success(new FileInfo(filePath).Length);
        }

        /// <summary>
        /// Writes to a temporary sibling file, then swaps it in for the target, so the target never
        /// holds a half-copied stream. A read-only target is made writable for the swap and
        /// read-only again afterwards.
        /// </summary>
        public BlobWriteResult WriteBlob(BrainInfo brain, BlobKey blobKey, Stream data, bool overwrite)
        {
            long length = -1;
            var targetPath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);

            // With overwrite false, an existing target ends the call before anything is written or
            // any folder is created.
            if (!overwrite && File.Exists(targetPath))
            {
                return ResultFailure<BlobWriteResult>.FromErrors(new string[]
                {
                    Messages.Format(
                        Unscramble("ÐíßÔð÷ÑÇÄ®´³³µô", "ºø¸ýê\u0085F>lÈCT"),
                        new string[] { targetPath })
                });
            }

            var directoryPath = Path.GetDirectoryName(targetPath);
            Directory.CreateDirectory(directoryPath);
            // The temporary file sits in the same folder as the target, so the later File.Move
            // stays within one volume.
            var tempPath = Path.Combine(directoryPath, Path.GetFileName(targetPath) + Unscramble("Ù·ac{iG", "ãìSÓi4ó¡ëäy~]"));

            using (var fs = File.Open(tempPath, FileMode.Create))
            {
                data.CopyTo(fs);
                length = fs.Position;
            }

            // The blob's recorded modification time is stamped on the temporary file before the
            // move, so the target ends up carrying it.
            if (blobKey.FileModificationDateTime is DateTime modTime)
            {
                File.SetLastWriteTimeUtc(tempPath, modTime);
            }

            // Stays null when the target does not exist or its attribute could not be read. Only
            // true triggers the clear and restore steps.
            bool? wasReadOnly = null;
            if (File.Exists(targetPath))
            {
                try
                {
                    var tempFi = new FileInfo(targetPath);
                    wasReadOnly = tempFi.IsReadOnly;
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(
                        LogMessage.Create(string.Concat(
                            Unscramble("ù»©´¨«\u008F\u0082\u009AÛdoelvHJ\u0014I'(4z1\u000B\0\nZòüîâø\u0084ÄÔ\u0099", "\u0099u=p"),
                            targetPath,
                            Unscramble("~k", "xÁ\rü¿\u00AD\u0081X"),
                            $"{ex}"), Array.Empty<object>()),
                        118);
                }
            }

            // The read-only flag must be cleared before File.Delete, which refuses to delete a
            // read-only file.
            if (wasReadOnly == true)
            {
                try
                {
                    var targetFi = new FileInfo(targetPath);
                    targetFi.IsReadOnly = false;
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(
                        LogMessage.Create(string.Concat(
                            Unscramble("®Ô×ÑÚ×\u0088ˆœœ°¬\u0088îñè¤¥¯­±Ï­Òû²½±°›Š§¦Ž³µŒ–¤¦", "ÎÌ¸ÁÈÁãá\u00ad³"),
                            targetPath,
                            Unscramble("VS", "ÐÓË¨"),
                            $"{ex}"), Array.Empty<object>()),
                        127);
                }
            }

            // File.Delete does not throw for a missing file, so the first write of a blob gets
            // here safely. File.Move below would fail if the target still existed.
            File.Delete(targetPath);
            File.Move(tempPath, targetPath);

            // Puts back the read-only attribute recorded before the swap, now on the new file.
            if (wasReadOnly == true)
            {
                try
                {
                    var targetFi = new FileInfo(targetPath);
                    targetFi.IsReadOnly = true;
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(
                        LogMessage.Create(string.Concat(
                            Unscramble("qC!, #7\n\u0002S\u001FïéíúôÊÌ\u0092Ë¥¦ªø³\u008D\u0086\u0088Øssoay\u0003EW\u0018", "`78d§¼\u001B7"),
                            targetPath,
                            Unscramble("\u009E\u008B", "\u0012\t¿Ék"),
                            $"{ex}"), Array.Empty<object>()),
                        139);
                }
            }

            // Length is the byte count written to the temporary file, or -1 only if copying
            // failed, in which case an exception has already left the method.
            return BlobWriteResult.FromLength(length);
        }

        /// <summary>
        /// Resolves each key through the brain's resolver and deletes only files that exist. An
        /// empty set returns success with no work done.
        /// </summary>
        public Result DeleteBlobs(BrainInfo brain, HashSet<BlobKey> blobKeys)
        {
            foreach (var bobKey in blobKeys)
            {
                var blobPath = _pathResolverFactory.GetResolver(brain).GetBlobPath(bobKey);
                if (File.Exists(blobPath))
                {
                    File.Delete(blobPath);
                }
            }

            return Result.Success(null);
        }

        /// <summary>
        /// Recursively removes the brain's root directory taken from the factory, not from a
        /// per-brain resolver.
        /// </summary>
        public Result DeleteBrainBlobs(BrainInfo brain)
        {
            FileSystemUtilities.DeleteDirectory(_pathResolverFactory.GetBrainDirectory(brain), true);
            return Result.Success(null);
        }

        /// <summary>
        /// Builds the brain file name from a fixed prefix, the brain id's default Guid text, a
        /// separator and one of two suffixes chosen by alternate.
        /// </summary>
        private string GetBrainFileName(Guid brainId, bool alternate)
        {
            var suffix = alternate ? Unscramble("ãþÀÙ", "i\u0083¹íø·¬") : Unscramble("Â×§", "\u0004&¯ØÓ\u0005è");

            return string.Concat(Unscramble("", "Ún\u0091áò7çÜ\u00966q"), $"{brainId}", Unscramble("m", "% ¼A\u0004<"), suffix);
        }

        /// <summary>
        /// Brain files live under the shared resolver, not the per-brain one, and are keyed only by
        /// brain id and the alternate flag.
        /// </summary>
        public BlobReadResult ReadBrainFile(Guid brainId, bool alternate)
        {
            var filePath = _pathResolver.GetBrainFilePath(GetBrainFileName(brainId, alternate));
            return ReadBlobFile(filePath);
        }

        public BlobWriteResult WriteBrainFile(Guid brainId, Stream data, bool alternate)
        {
            var filePath = _pathResolver.GetBrainFilePath(GetBrainFileName(brainId, alternate));
            return WriteStreamToFile(data, filePath);
        }

        /// <summary>
        /// Missing files are ignored, so deleting twice is harmless.
        /// </summary>
        public void DeleteBrainFile(Guid brainId, bool alternate)
        {
            var filePath = _pathResolver.GetBrainFilePath(GetBrainFileName(brainId, alternate));
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// A missing file gives a failure result rather than a default time.
        /// </summary>
        public Result<DateTime> GetBrainFileModifiedTime(Guid brainId, bool alternate)
        {
            var filePath = _pathResolver.GetBrainFilePath(GetBrainFileName(brainId, alternate));
            if (!File.Exists(filePath))
            {
                return ResultFailure<Result<DateTime>>.FromErrors(new string[] { Unscramble(".îèêâ÷îåÐÕÂÅäŒŸ¦äì§žß¤¦™˜", "p\x001e¬ßÊºÚÅÎ£") });
            }

            var fileInfo = new FileInfo(filePath);
            return Result<DateTime>.Success(fileInfo.LastWriteTimeUtc);
        }

        /// <summary>
        /// Any exception while writing is swallowed, and a write of 100 bytes or fewer counts as
        /// failure. In both cases the file is deleted and a failure with a null error list is
        /// returned.
        /// </summary>
        public BlobWriteResult WriteFile(Stream data, string relativePath)
        {
            var filePath = _pathResolver.GetFilePath(relativePath);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));

            long length = -1;
            try
            {
                using (var fs = File.Open(filePath, System.IO.FileMode.Create))
                {
                    data.CopyTo(fs);
                    length = fs.Position;
                }

                // For example, a 100-byte copy fails this check and falls through to deletion,
                // while 101 bytes returns success.
                if (length > 100)
                {
                    return BlobWriteResult.FromLength(length);
                }
            }
            catch (Exception)
            {
            }

            // Removes whatever partial or undersized file the attempt left behind.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            return ResultFailure<BlobWriteResult>.FromErrors((List<string>)null);
        }

        /// <summary>
        /// Creates an empty marker file, truncating any existing one, along with its folders.
        /// </summary>
        public Result CreateMarkerFile(string relativePath)
        {
            var filePath = _pathResolver.GetMarkerFilePath(relativePath);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
            // Close releases the handle at once so the marker can be opened or deleted by others.
            System.IO.File.Create(filePath).Close();

            return Result.Success(null);
        }

        /// <summary>
        /// Resolves through GetFilePath, while ReadMarkerFile uses GetMarkerFilePath. Both share
        /// the private ReadFile below.
        /// </summary>
        public BlobReadResult ReadFile(
            string relativePath)
        {
            string fullPath = _pathResolver.GetFilePath(relativePath);
            FileInfo fi = new(fullPath);
            return ReadFile(fi);
        }

        public BlobReadResult ReadMarkerFile(string relativePath)
        {
            string fullPath = _pathResolver.GetMarkerFilePath(relativePath);
            FileInfo fi = new(fullPath);
            return ReadFile(fi);
        }

        /// <summary>
        /// Unlike ReadBlobFile, open errors here are not caught and reach the caller as exceptions.
        /// </summary>
        private BlobReadResult ReadFile(FileInfo fileInfo)
        {
            if (fileInfo.Exists)
            {
                return BlobReadResult.FromStream(
                    File.Open(fileInfo.FullName, System.IO.FileMode.Open, FileAccess.Read,
                        FileShare.Read | FileShare.Write | FileShare.Delete),
                    fileInfo.LastWriteTimeUtc);
            }

            return BlobReadResult.NotFound();
        }

        /// <summary>
        /// Each output character is the input character XORed with a mask from the seed, so
        /// applying it twice with the same seed returns the input. The seed needs at least four
        /// characters.
        /// </summary>
        private static string Unscramble(string text, string seed)
        {
            // The key is the sum of the first four seed characters, wrapped to 16 bits by the char
            // cast.
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // For example, with key 300 the character at index 2 is XORed with (300 + 14) %
                // 255 = 59. Masks stay within 0 to 254.
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Copies a file or a whole directory. A path that is neither does nothing and raises no
        /// error.
        /// </summary>
        public void CopyPath(string sourcePath, string targetPath)
        {
            if (File.Exists(sourcePath) == true)
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
                // File.Copy without overwrite throws if the target file already exists.
                File.Copy(sourcePath, targetPath);
            }
            else if (Directory.Exists(sourcePath) == true)
            {
                FileSystemUtilities.CopyDirectory(sourcePath, targetPath, false, false, false);
            }
        }

        /// <summary>
        /// Moves a file or a directory, treating any path that is not an existing file as a
        /// directory.
        /// </summary>
        private static void MovePath(string sourcePath, string targetPath)
        {
            // Paths equal apart from case are rejected, since moving a path onto itself is not
            // supported.
            if (string.Equals(sourcePath, targetPath, StringComparison.OrdinalIgnoreCase)) throw new InvalidOperationException(Unscramble(".\u0005\u0007\u001D9ïáñÔÐíÙÅÛ¦¸¼¨\u0098È\u009C\u0099\u0088wov:@FK\u0016Y!8&0\u000E\u0006\u001A\u001C\u0013íªðêú\u0086ÙÜÞâº±º»ßÌ",
            "ÝðÌÙÒ¬Ôð¾}©¹ýÙÚû©»É"
            ) + sourcePath);
            
            bool isFile = false;
            if (File.Exists(sourcePath) == true)
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
                isFile = true;
            }

            // An existing target file is removed first because File.Move here does not overwrite.
            if (isFile == true && File.Exists(targetPath) == true)
            {
                File.Delete(targetPath);
            }

            bool moved = false;
            // Eight tries with a 500 ms pause after each IOException allow about four seconds for
            // locks to clear. Other exception types escape at once.
            int maxAttempts = 8;
            int attempts = 0;
            {
                while (moved == false && attempts < maxAttempts)
                {
                    attempts++;
                    try
                    {
                        if (isFile == true)
                        {
                            File.Move(sourcePath, targetPath);
                        }
                        else
                        {
                            Directory.Move(sourcePath, targetPath);
                        }

                        moved = true;
                    }
                    catch (IOException)
                    {
                        // A missing directory source raises DirectoryNotFoundException, an
                        // IOException, so it also waits through all attempts.
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }
            
            // A last, uncaught attempt lets the real exception reach the caller after the retries
            // run out.
            if (moved == false) 
            {
                if (isFile == true)
                {
                    File.Move(sourcePath, targetPath);
                }
                else
                {
                    Directory.Move(sourcePath, targetPath);
                }
            }
        }

        /// <summary>
        /// Always reports success. A missing source only logs a warning.
        /// </summary>
        public Result ArchiveBlob(BrainInfo brain, BlobKey blobKey, Guid archiveId)
        {
            var brainResolver = _pathResolverFactory.GetResolver(brain);
            var sourcePath = brainResolver.GetBlobPath(blobKey);
            var targetPath = _pathResolver.GetArchivedBlobPath(blobKey, archiveId);

            // Folder and package blobs are copied into the archive and left in place. Every other
            // type is moved.
            if (blobKey.Type == BlobType.Folder
                || blobKey.Type == BlobType.Package)
            {
                if (System.IO.Directory.Exists(sourcePath))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
                    FileSystemUtilities.CopyDirectory(sourcePath, targetPath, true, false, false);
                }
                else
                {
                    Logger.LogWarning(LogMessage.Create(Unscramble("£Å¬®­±ûíó‚ƒÍÙÁÇÊÊ´±¶÷¸¯ãâŒŽ\u007f‰u~€{íðóõ÷®®´¶·Ðñ°Ë©¾·³¯´¬º®ü˜¿½ÁÇÆž¢–š“ átult", "òäš\u0090 ¼\u008dùÎ h¦"), new object[] { sourcePath }), 327);
                }
            }
            else if (System.IO.File.Exists(sourcePath))
            {
                // The file leaves brain storage, so restoring it later uses RestoreBlob to move it
                // back.
                MovePath(sourcePath, targetPath);

                // For shared blobs, the shared storage folder is removed once its last file has
                // been archived.
                if (blobKey.IsShared)
                {
                    var sourceParentDir = System.IO.Directory.GetParent(sourcePath);
                    var sharedStorageFolderName = FileSystemUtilities.SharedStorageFolderName;

                    if (sourceParentDir.Name == sharedStorageFolderName)
                    {
                        var orgfiles = sourceParentDir.GetFiles();
                        // GetFiles counts only files, and the non-recursive Directory.Delete
                        // throws if subfolders remain.
                        if (orgfiles.Length == 0)
                        {
                            System.IO.Directory.Delete(sourceParentDir.FullName);
                        }
                    }
                }
            }
            else
            {
                Logger.LogWarning(
                    LogMessage.Create(Unscramble("ºmgw9TH\u000EWYc>#9,\u000E\u0008\u0010[æàô·ðÊØ\u0093ß¹¡¼¢óÄ»\u0093\u008Di2/m-Y", "Î¨…­þ®ÿ¹É"), new object[] { sourcePath }), 342);
            }

            return Result.Success(null);
        }

        /// <summary>
        /// Copies an archived file back into brain storage and returns a new BlobKey describing it.
        /// Only File and Image types are accepted, and any other type throws.
        /// </summary>
        public Result<BlobKey> RestoreBlob(
            BrainInfo brain,
            Guid      sourceId,
            BlobKey.Scope scope,
            Guid      blobId,
            BlobType  blobType,
            string    filePath
        )
        {
            if (blobType != BlobType.File
                && blobType != BlobType.Image
            )
            {
                throw new Exception(Unscramble("Ù¥®¬ªýû§¶¯®©«ç¶àïíòûþáâ‰žš™ ––¢Ž‘‘°¶°°¨ð¯Ì\u00adªÈ±½¶¢Ÿ¥¦žoss*JFNL", "å½Ë£‚…ìôÊ") + $"{blobType}");
            }

            var brainResolver = _pathResolverFactory.GetResolver(brain);
            var fileName = Path.GetFileName(filePath);
            // The key uses the file name as both name arguments, with zero length and no
            // modification time until the copy fills them in.
            var operation = new BlobKey(brain.Identifier, sourceId,
                scope, fileName, fileName, 0L, null, blobType, 0);
            operation.Id = blobId;
            var destinationPath = brainResolver.GetBlobPath(operation);
            // The archive path is looked up with blobId as both the key's id and the archive id,
            // so the file must have been archived under that same id.
            var destinationKey = _pathResolver.GetArchivedBlobPath(operation, blobId);

            if (!File.Exists(destinationKey))
            {
                Logger.LogError(
                LogMessage.Create(Unscramble("kNXS+?r+\u0005\u0014\u001A\u001A\u000EæªðìëÇÎÜÖ§§¤÷¸\u0097\u0083\u009EÚv{qdv\u001F\u000CH\n<", "˜–å¯éÂï‚Ð±Ã³"), new object[] { destinationKey }), 367);

                return ResultFailure<Result<BlobKey>>.FromErrors(new string[]
                {
                    Messages.Format(
                    Unscramble("®\u0080\u008Bnz!WiPJQQ-\" !\u0015\u0010'\u0018\u000B\u000CïãóÝÐÆÝãÌ¤¿»", "¶K°9-ÕV¬"), 0, false)
                });
            }

            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinationPath));
            // Copy, not move, leaves the archive intact. With overwrite false, an existing file at
            // the destination throws.
            System.IO.File.Copy(destinationKey, destinationPath, false);
            var fileInfo = new FileInfo(destinationPath);
            // Length and time come from the copied file, so the returned key matches what is
            // actually on disk.
            operation.DataLength = fileInfo.Length;
            operation.FileModificationDateTime = fileInfo.LastWriteTimeUtc;

            return Result<BlobKey>.Success(operation);
        }

        /// <summary>
        /// The reverse of ArchiveBlob: folder and package blobs are copied back, and file blobs are
        /// moved back out of the archive.
        /// </summary>
        public Result RestoreBlob(BrainInfo brain, BlobKey blobKey, Guid archiveId)
        {
            var targetPath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);
            var sourcePath = _pathResolver.GetArchivedBlobPath(blobKey, archiveId);

            // The parent folder is created before the source is checked, so a failed restore can
            // still leave that folder behind.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));

            if (blobKey.Type == BlobType.Folder
                || blobKey.Type == BlobType.Package)
            {
                // A missing archive source is logged and returned as a failure, not thrown.
                if (!Directory.Exists(sourcePath))
                {
                    Logger.LogError(
                        LogMessage.Create(Unscramble(
                        ":áéàúè\u0083ØÔËË©¿±û\u008F\u0080\u0083\u0084\u0097hj4zV]QTV()=.A\u000E\u001D\u0019\u0010¤ÿàøÓÏ\u0094\u0095Çó·", "\u001B\u008BÊ\u0008ÁVnãòR"), new object[] { sourcePath }), 397);

                    return ResultFailure<Result>.FromErrors(new string[] { Messages.Format(Unscramble("", ""), 0, false) });
                }

                FileSystemUtilities.CopyDirectory(
                sourcePath, targetPath, true, false, false);
            }
            else
            {
                if (!System.IO.File.Exists(sourcePath))
                {
                    Logger.LogError(
                        LogMessage.Create(Unscramble(
                        "ÿ¢¤¿·«Æ\u009F\u0091\u0088wec}?KDGH+'7w?\u0011\u0018\u0012\u0019éåêøé\u0084ÍÀÖ\u00ADçº§½\u0090\u0082ËØ{7s", "·…Ìò¥¸\bݸœ")
                        , new object[] { sourcePath }), 406);
                    
                    return ResultFailure<Result>.FromErrors(new string[] { Messages.Format(Unscramble("", "H,sk.\u00923aÈoî1\u00A0G"), 0, false) });
                }

                // File.Move throws if a file already exists at the target path.
                System.IO.File.Move(sourcePath, targetPath);
            }

            return Result.Success(null);
        }

        /// <summary>
        /// Delegates to CopyPath and returns success, so a missing source silently copies nothing.
        /// </summary>
        public Result CopyBlobTo(BrainInfo brain,
                      BlobKey  blobKey,
                      string   targetPath)
        {
            var sourcePath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);
            CopyPath(sourcePath, targetPath);
            return Result.Success(null);
        }

        /// <summary>
        /// Moves the blob out of brain storage through MovePath, including its retries and target
        /// replacement for files.
        /// </summary>
        public Result MoveBlobTo(BrainInfo brain,
                      BlobKey          blobKey,
                      string           targetPath)
        {
            var sourcePath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);
            MovePath(sourcePath, targetPath);
            return Result.Success(null);
        }
        
        /// <summary>
        /// Brings an outside file or folder into brain storage at the blob's path. Any existing
        /// file there is replaced.
        /// </summary>
        public Result MoveFileToBlob(BrainInfo brain,
                      BlobKey  blobKey,
                      string   sourcePath)
        {
            var destinationPath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);
            MovePath(sourcePath, destinationPath);
            return Result.Success(null);
        }

        /// <summary>
        /// Only files count, so a folder or package blob stored as a directory reports false.
        /// </summary>
        public bool BlobExists(BrainInfo brain, BlobKey blobKey)
        {
            return File.Exists(_pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey));
        }

        public void DeleteSourceBlobs(BrainInfo brain, Guid sourceId)
        {
            FileSystemUtilities.DeleteDirectory(_pathResolverFactory.GetResolver(brain).GetSourceDirectory(sourceId), true);
        }

        /// <summary>
        /// Creates the blob's path as a directory. An existing directory is left unchanged.
        /// </summary>
        public Result CreateBlobDirectory(BrainInfo brain, BlobKey blobKey)
        {
            var newPath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);
            Directory.CreateDirectory(newPath);

            return Result.Success(null);
        }

        /// <summary>
        /// Keeps the file in its current folder and changes only its name. File.Move throws if that
        /// name is taken.
        /// </summary>
        public void RenameBlobFile(BrainInfo brain, BlobKey blobKey, string newName)
        {
            var oldPath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);
            var parent = System.IO.Path.GetDirectoryName(oldPath);
            System.IO.File.Move(oldPath, System.IO.Path.Combine(parent, newName));
        }

        public void RenameBlobDirectory(BrainInfo brain, BlobKey blobKey,
            string               newName)
        {
            var oldPath = _pathResolverFactory.GetResolver(brain).GetBlobPath(blobKey);
            var parent = System.IO.Path.GetDirectoryName(oldPath);
            var newPath = System.IO.Path.Combine(parent, newName);
            // The check is an ordinal, case-sensitive comparison, skipping the call when nothing
            // changes, since Directory.Move onto the same path throws.
            if (oldPath != newPath)
            {
                System.IO.Directory.Move(oldPath, System.IO.Path.Combine(parent, newName));
            }
        }

        /// <summary>
        /// Moves the shared storage folder from a fixed subfolder of the source directory up to the
        /// source directory itself.
        /// </summary>
        public void MigrateSharedStorageFolder(BrainInfo brain, BlobKey blobKey)
        {
            var sourceDirectory = _pathResolverFactory.GetResolver(brain).GetSourceDirectory(blobKey.SourceId);
            var oldPath = Path.Combine(sourceDirectory, Unscramble("\u001ES_1-", "ùUÚ\u0006!ï"), FileSystemUtilities.SharedStorageFolderName);
            var newPath = Path.Combine(sourceDirectory, FileSystemUtilities.SharedStorageFolderName);
            // Does nothing when there is nothing to move or the new location already exists, so
            // repeat calls are harmless.
            if (!Directory.Exists(oldPath) || Directory.Exists(newPath))
            {
                return;
            }

            try
            {
                Directory.Move(oldPath, newPath);
            }
            catch (Exception ex)
            {
                // Move failures are logged with both paths and the message and are not rethrown,
                // so callers carry on with the old layout.
                Logger.LogError(
                    LogMessage.Create(Unscramble("rTa-758\u0014\u001F\u001B\u0016î§ùôï\u0083ÞÙÊÐ±£ô¬\u008A\u0080\u009C\u0092Þgy`~OYD^P\"l'5A\u0005\u0006\u0011\u000Fåÿ÷¹ÎÈÚÐÏã©¾¶«\u0087\u0084\u009A\u009Eq*wjpK\ro@r4\rw*\nL(\u0001°õÒ¸½áÓÑÜ°³§º²ÙÊ\u008AÊ}", "+ýb§\u00046"), new object[] { oldPath, newPath, ex.Message }),
                    503);
            }
        }

        /// <summary>
        /// Shared by all instances. Its name is produced by Unscramble during static
        /// initialisation.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("\u008E\u0089\u008D\u00AD\u0084\u009Clb=YNZJ\u0018y%?3w)\n\u001E\u0019\u0019îïÿìþÒÄÛÕì\u008F¹»»¶\u0095\u0080\u008EgdSxl@n_U#\u001B;9/\u0001", "Ó\u0095wù7R)w\u0005\"¶"));
    }
}
