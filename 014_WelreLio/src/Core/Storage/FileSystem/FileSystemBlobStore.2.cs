/*
 * Stores and reads binary data on the local disk: a brain's attachment files and folders, cache
 * files keyed by a Guid, named files, flag files, and archived copies of attachments. Each public
 * method first turns its arguments into a path, either through the resolver the factory returns
 * for the brain or through the path provider, and then acts on that path with System.IO. The two
 * injected objects are the only instance state. Reads go through OpenRead or the private ReadFile,
 * which hand an open, shared FileStream to a BlobReadResult, and most writes create the parent
 * directory first. Archive and restore pair a resolver path with one from GetArchivePath, and
 * moves go through MoveWithRetry to wait out transient IOExceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.Core.Storage.FileSystem
{
    /// <summary>
    /// File-system blob store.
    /// </summary>
    public sealed class FileSystemBlobStore : ICoreBlobStore
    {
        /// <summary>
        /// Created once for the type; its name is built during type initialization by running
        /// Decode on the two literals.
        /// </summary>
        private static readonly WelreLio.Logging.ILogger Log = WelreLio.Logging.LogManager.GetLogger(
            Decode("ÂõÁéÀØ©©à\u0096³\u0091\u008Fß¼"
                + "aso;UNZ]]R## :\u0016\0\u001F"
                + "\u0019PÃåÿÿòÑÜÂØ©\u0088½«\u0085¥\u0082\u009A\u009EW\u007F}kE", "tÎË\u0087Â3«(")
        );

        /// <summary>
        /// Supplies the paths that do not depend on a brain: cache files, named files, flag files
        /// and archive locations.
        /// </summary>
        private readonly WelreLio.Core.Paths.BrainPathProvider _pathProvider;
        /// <summary>
        /// Hands out a per-brain resolver for attachment and source-folder paths, and gives
        /// DeleteBrainData the brain's root folder directly.
        /// </summary>
        private readonly WelreLio.Core.Paths.IBrainFilePathResolverFactory _resolverFactory;

        public FileSystemBlobStore(
            WelreLio.Core.Paths.BrainPathProvider pathProvider,
            WelreLio.Core.Paths.IBrainFilePathResolverFactory resolverFactory)
        {
            _pathProvider = pathProvider;
            _resolverFactory = resolverFactory;
        }

        /// <summary>
        /// Constant true, because every blob of this store is a file or folder on a local disk.
        /// </summary>
        public bool IsLocal => true;

        /// <summary>
        /// Returns NotFound when no file exists at the path, a failure result when the file exists
        /// but cannot be opened, and otherwise an open stream stamped with the file's UTC write
        /// time. The caller owns that stream and must dispose it. Any exception outside the inner
        /// try, such as FileInfo rejecting a malformed path, is logged and rethrown rather than
        /// turned into a result.
        /// </summary>
        private WelreLio.Core.Results.BlobReadResult OpenRead(string path)
        {
            try
            {
                var fileInfo = new FileInfo(path);
                if (fileInfo.Exists)
                {
                    // Opening can fail after the existence check, for example when the file is
                    // locked or the access is denied. The inner catch turns that into a failure
                    // result whose message includes the path and the exception text.
                    try
                    {
                        // Sharing Read, Write and Delete lets other readers and writers keep
                        // working on the file, and even delete it, while this stream stays open.
                        return WelreLio.Core.Results.BlobReadResult.FromStream(
                            new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete),
                            fileInfo.LastWriteTimeUtc);
                    }
                    catch (Exception ex)
                    {
                        return WelreLio.Core.Results.FailureResult<
                            WelreLio.Core.Results.BlobReadResult>.Create(new[]
                        {
                            string.Concat(Decode("hTU//5x+\tM\u001B\u000Bçç°ñ÷ÉÉ\u0093", "T0\u0012\u0097©ïðca"), path, Decode("JK7\u0001ãâþáõÌÄ\u008B\u0098", "'Á\u0005v£ä£"), $"{ex}")
                        });
                    }
                }
                // A directory at the path also lands here, because FileInfo.Exists is false for
                // directories.
                return WelreLio.Core.Results.BlobReadResult.NotFound();
            }
            catch (Exception ex)
            {
                Log.Error(WelreLio.Logging.LogMessage.Create(string.Concat(
                    Decode("\\XDKEH*%?x-\u0003\u000C\u0010\u0012ìî°ñ÷ÉÉ\u0093á", ""),
                    path,
                    Decode("Ä\u009A\u0087", "óg¹\u0084²gÀEHRK"),
                    $"{ex}")));
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Used only for cache files. It writes straight to the target with no temporary file, so
        /// FileMode.Create truncates any existing file before the copy starts. The length is the
        /// output position after CopyTo, which equals the bytes copied; an empty source yields
        /// Succeeded(0).
        /// </summary>
        private WelreLio.Core.Results.BlobWriteResult WriteToFile(
            Stream source,
            string path)
        {
            long length = -1;
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            using (var output = File.Open(path, FileMode.Create))
            {
                source.CopyTo(output);
                length = output.Position;
            }
            return WelreLio.Core.Results.BlobWriteResult.Succeeded(length);
        }

        /// <summary>
        /// Both paths are made absolute before the comparison, so relative segments such as ".."
        /// are resolved first. The base always ends in a separator, so a folder "C:\a" becomes
        /// "C:\a\". Because of that, "C:\ab\x" does not count as inside it, while "C:\a\x" does.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var basePath = Path.GetFullPath(folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar) && !basePath.EndsWith(Path.AltDirectorySeparatorChar))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            // Ordinal, case-insensitive comparison: "C:\A\x" counts as inside "C:\a".
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sums the first four key characters into one char, wrapping modulo 65536. Each character
        /// of the input is then XORed with (sum + 7·i) mod 255, where i is its index, so the mask
        /// is always in the range 0 to 254. With a sum of 100, for example, index 2 is XORed with
        /// 114. Applying the function twice with the same key returns the input unchanged.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char kMul = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((kMul + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Reads an attachment at the path its resolver assigns; missing files give NotFound
        /// through OpenRead.
        /// </summary>
        public WelreLio.Core.Results.BlobReadResult OpenAttachment(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment)
        {
            var path = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
            return OpenRead(path);
        }

        /// <summary>
        /// Reads a file given relative to a source folder. The type argument is not used in
        /// choosing the path.
        /// </summary>
        public WelreLio.Core.Results.BlobReadResult OpenAttachment(
            BrainReference brain,
            System.Guid sourceId,
            WelreLio.Core.Model.AttachmentType type,
            string relativePath)
        {
            var sourceFolder = _resolverFactory.GetResolver(brain).GetSourceFolder(sourceId);
            // Path.Combine returns relativePath unchanged when it is rooted, which is one reason
            // the containment check below is needed.
            var path = Path.Combine(sourceFolder, relativePath);
            // A relative path that resolves outside the source folder, such as "..\other\x", is
            // reported as NotFound, so callers cannot tell it apart from a missing file.
            if (!IsInsideFolder(sourceFolder, path))
            {
                return WelreLio.Core.Results.BlobReadResult.NotFound();
            }

            return OpenRead(path);
        }

        /// <summary>
        /// A missing attachment reports size 0 as a success rather than a failure. When the file
        /// exists, the size is its length in bytes.
        /// </summary>
        public WelreLio.Core.Results.ValueResult<long> GetAttachmentSize(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment)
        {
            var path = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
            if (!File.Exists(path))
            {
                return WelreLio.Core.Results.ValueResult<long>.Success(0);
            }
            return WelreLio.Core.Results.ValueResult<long>.Success(new FileInfo(path).Length);
        }

        /// <summary>
        /// Writes the data to a temporary file beside the target, then swaps it in. A failed copy
        /// therefore never truncates an existing attachment. When overwrite is false and the target
        /// already exists, it returns a failure before anything is written.
        /// </summary>
        public WelreLio.Core.Results.BlobWriteResult WriteAttachment(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment,
            Stream source,
            bool overwrite)
        {
            long length = -1;
            var path = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
            if (!overwrite && File.Exists(path))
            {
                return WelreLio.Core.Results.FailureResult<
                    WelreLio.Core.Results.BlobWriteResult>.Create(new[]
                    {
                        ErrorText.Build(Decode("vH3'=x\u001B\r\u0007\u00178"
                            + "ìõëôøÚïÉÑÌ²¾", "fA~\r\u001Cårñoô\n"), path)
                    });
            }
            string directory = Path.GetDirectoryName(path)!;
            Directory.CreateDirectory(directory);
            // The temporary name is the target file name plus a suffix produced by Decode, in the
            // same directory, so the later File.Move stays within one directory.
            string tempPath = Path.Combine(directory, Path.GetFileName(path) + Decode("", "¿k\u0011\u0091î-U\näw"));
            using (var output = File.Open(tempPath, FileMode.Create))
            {
                source.CopyTo(output);
                length = output.Position;
            }
            // The write time is applied to the temporary file before the move; File.Move keeps the
            // file's timestamps.
            if (attachment.FileModificationDateTime.HasValue)
            {
                File.SetLastWriteTimeUtc(tempPath, attachment.FileModificationDateTime.Value);
            }
            // The value stays null when there is no existing file or its attributes could not be
            // read. Only an explicit true causes the flag to be cleared and restored.
            bool? wasReadOnly = default(bool?);
            if (File.Exists(path))
            {
                try
                {
                    var existing = new FileInfo(path);
                    wasReadOnly = existing.IsReadOnly;
                }
                catch (Exception ex)
                {
                    Log.Warn(WelreLio.Logging.LogMessage.Create(string.Concat(
                        Decode("ÏéûúÖÙÝÔ¬é·²ª\u0091\u0085"
                        + "\u009D\u009D\"{uvz\u0008C]V8h<\"<\u0010\u000ER\u0016æ§", "Ýµ!Õ³"), path, Decode("~k", "»\\ë@Â®"), $"{ex}")));
                }
            }
            // The read-only flag is cleared first because File.Delete refuses a read-only file. If
            // clearing fails, the warning is logged and the delete below throws.
            if (wasReadOnly == true)
            {
                try
                {
                    var existing = new FileInfo(path);
                    existing.IsReadOnly = false;
                }
                catch (Exception ex)
                {
                    Log.Warn(WelreLio.Logging.LogMessage.Create(Decode("", "")
                        + path + Decode("\u001D\u000E", "²Q¬v\u0084\t°ô,9") + $"{ex}"));
                }
            }
            // File.Delete does nothing when the path does not exist, so first-time writes reach
            // the move without error.
            File.Delete(path);
            File.Move(tempPath, path);
            // The flag is put back on the new file, so a read-only attachment stays read-only
            // after being replaced.
            if (wasReadOnly == true)
            {
                try
                {
                    var written = new FileInfo(path);
                    written.IsReadOnly = true;
                }
                catch (Exception ex)
                {
                    Log.Warn(WelreLio.Logging.LogMessage.Create(Decode("", "")
                        + path + Decode("ðñ", "´\u0098û\u008136D") + $"{ex}"));
                }
            }
            return WelreLio.Core.Results.BlobWriteResult.Succeeded(length);
        }

        /// <summary>
        /// Fetches a resolver for each attachment and deletes only files that exist. An empty set,
        /// or a set of attachments already gone, still returns Ok.
        /// </summary>
        public WelreLio.Core.Results.OperationResult DeleteAttachments(
            BrainReference brain,
            HashSet<WelreLio.Core.Model.Attachment> attachments)
        {
            foreach (var attachment in attachments)
            {
                var path = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            return WelreLio.Core.Results.OperationResult.Ok(null);
        }

        /// <summary>
        /// Deletes the brain's whole folder through FileSystemHelper and always reports Ok when no
        /// exception escapes.
        /// </summary>
        public WelreLio.Core.Results.OperationResult DeleteBrainData(BrainReference brain)
        {
            WelreLio.Core.Paths.FileSystemHelper.DeleteDirectory(_resolverFactory.GetBrainFolder(brain), true);
            return WelreLio.Core.Results.OperationResult.Ok(null);
        }

        /// <summary>
        /// The name is a Decode prefix, the Guid in its default hyphenated form, a Decode
        /// separator, and one of two Decode suffixes chosen by alternate. Each Guid therefore has
        /// two independent cache files.
        /// </summary>
        private string GetCacheFileName(System.Guid id, bool alternate)
        {
            return string.Concat(
                Decode("", "s\u0003¦Ä\u0095("),
                $"{id}",
                Decode("\0", ""),
                alternate ? Decode("C^ 9", "\u000C\u00062ïYí8Î2w") : Decode("\"7\u0007", "j!üÉù2È\u0008ìw\u0085\u007FAF"));
        }

        public WelreLio.Core.Results.BlobReadResult OpenCacheFile(System.Guid id, bool alternate)
        {
            var path = _pathProvider.GetCachePath(GetCacheFileName(id, alternate));
            return OpenRead(path);
        }

        /// <summary>
        /// The open, write, delete and time methods all build the path the same way, so they
        /// address the same file for the same id and flag.
        /// </summary>
        public WelreLio.Core.Results.BlobWriteResult WriteCacheFile(System.Guid id, Stream source, bool alternate)
        {
            var path = _pathProvider.GetCachePath(GetCacheFileName(id, alternate));
            return WriteToFile(source, path);
        }

        public void DeleteCacheFile(System.Guid id, bool alternate)
        {
            var path = _pathProvider.GetCachePath(GetCacheFileName(id, alternate));
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A missing cache file is a failure here, unlike GetAttachmentSize, which reports success
        /// for a missing file.
        /// </summary>
        public WelreLio.Core.Results.ValueResult<DateTime> GetCacheFileTime(System.Guid id, bool alternate)
        {
            var path = _pathProvider.GetCachePath(GetCacheFileName(id, alternate));
            if (!File.Exists(path))
            {
                return WelreLio.Core.Results.FailureResult<
                    WelreLio.Core.Results.ValueResult<DateTime>>.Create(new[]
                    {
                        Decode("ü¨¤ªö¹\u008B\u008E\u0081Ùog{6x\\BAM", "")
                    });
            }
            var fileInfo = new FileInfo(path);
            return WelreLio.Core.Results.ValueResult<DateTime>.Success(fileInfo.LastWriteTimeUtc);
        }

        /// <summary>
        /// Any exception during the write is swallowed, and any result of 100 bytes or fewer is
        /// treated as a failure. In both cases the file is deleted and a failure result with a null
        /// message list is returned. For example, a 100-byte source is written, deleted and
        /// reported as failed, while a 101-byte source succeeds.
        /// </summary>
        public WelreLio.Core.Results.BlobWriteResult WriteFile(
            Stream source,
            string name)
        {
            var path = _pathProvider.GetFilePath(name);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);

            long length = -1;
            try
            {
                using (var output = File.Open(path, FileMode.Create))
                {
                    source.CopyTo(output);
                    length = output.Position;
                }

                if (length > 100)
                {
                    return WelreLio.Core.Results.BlobWriteResult.Succeeded(length);
                }
            }
            catch (Exception)
            {
            }

            if (File.Exists(path))
            {
                File.Delete(path);
            }
            return WelreLio.Core.Results.FailureResult<
                WelreLio.Core.Results.BlobWriteResult>.Create((List<string>)null);
        }

        /// <summary>
        /// File.Create truncates an existing flag file to zero length. Close releases the handle at
        /// once so the file is not held open.
        /// </summary>
        public WelreLio.Core.Results.OperationResult CreateFlagFile(
            string name)
        {
            var path = _pathProvider.GetFlagFilePath(name);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            File.Create(path).Close();
            return WelreLio.Core.Results.OperationResult.Ok(null);
        }

        /// <summary>
        /// Named files and flag files share the private ReadFile, which differs from OpenRead in
        /// having no exception handling; open failures propagate to the caller.
        /// </summary>
        public WelreLio.Core.Results.BlobReadResult ReadFile(
            string name)
        {
            var path = _pathProvider.GetFilePath(name);
            return ReadFile(new FileInfo(path));
        }

        public WelreLio.Core.Results.BlobReadResult ReadFlagFile(
            string name)
        {
            var path = _pathProvider.GetFlagFilePath(name);
            return ReadFile(new FileInfo(path));
        }

        /// <summary>
        /// The caller owns the returned stream. A missing file or a directory at the path gives
        /// NotFound.
        /// </summary>
        private WelreLio.Core.Results.BlobReadResult ReadFile(System.IO.FileInfo fileInfo)
        {
            if (fileInfo.Exists)
            {
                return WelreLio.Core.Results.BlobReadResult.FromStream(
                    new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete),
                    fileInfo.LastWriteTimeUtc);
            }
            return WelreLio.Core.Results.BlobReadResult.NotFound();
        }

        /// <summary>
        /// Copies a file or a whole directory tree. File.Copy does not overwrite, so an existing
        /// target file throws. When the source path is neither a file nor a directory, nothing
        /// happens and nothing is reported.
        /// </summary>
        public void CopyPath(
            string sourcePath,
            string targetPath)
        {
            if (File.Exists(sourcePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath)!);
                File.Copy(sourcePath, targetPath);
            }
            else if (Directory.Exists(sourcePath))
            {
                WelreLio.Core.Paths.FileSystemHelper.CopyDirectory(sourcePath, targetPath, false, false, false);
            }
        }

        /// <summary>
        /// For a file source, the target's parent is created and an existing target file is deleted
        /// first. A directory source gets neither step, so Directory.Move needs the target's parent
        /// to exist and the target to be absent.
        /// </summary>
        private static void MoveWithRetry(string sourcePath, string targetPath)
        {
            var isFile = false;
            if (File.Exists(sourcePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath)!);
                isFile = true;
            }
            if (isFile && File.Exists(targetPath))
            {
                File.Delete(targetPath);
            }

            var moved = false;
            int maxAttempts = 8;
            int attempts = 0;
            // Up to 8 attempts; each IOException waits 500 ms, so the loop can block for about 4
            // seconds. Exceptions of any other type escape at once.
            while (!moved && attempts < maxAttempts)
            {
                attempts++;
                try
                {
                    if (isFile)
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
                    System.Threading.Thread.Sleep(500);
                }
            }
            // After the last failed attempt, one more move is made outside the try, so the final
            // IOException reaches the caller instead of being hidden.
            if (!moved)
            {
                if (isFile)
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
        /// Archiving is asymmetric: folder attachments are copied, leaving the original in place,
        /// while file attachments are moved away. A missing source only logs a warning, and the
        /// method still returns Ok.
        /// </summary>
        public WelreLio.Core.Results.OperationResult ArchiveAttachment(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment,
            System.Guid archiveId)
        {
            var attachmentPath = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
            var archivePath = _pathProvider.GetArchivePath(attachment, archiveId);

            if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder || attachment.Type == WelreLio.Core.Model.AttachmentType.PackagedFolder)
            {
                if (Directory.Exists(attachmentPath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(archivePath)!);
                    // The archive's parent is created first so the helper has an existing location
                    // to copy into.
                    WelreLio.Core.Paths.FileSystemHelper.CopyDirectory(attachmentPath, archivePath, true, false, false);
                }
                else
                {
                    Log.Warn(WelreLio.Logging.LogMessage.Create(
                        Decode("èÚÈ¤«»¹¯\u009DË\u0086\u0096!"
                        + "jj6iVJAQ%#n15\u0007J\u001F\u0017\u000B¦èìòÑÝ\u009E"
                        + "\u0097î¤¸»àÁ\u0093ß\u008B", "=¤âç7\u0008\u0084¥\u0005$\\´òm\u00A0f"), attachmentPath));
                }
            }
            else if (File.Exists(attachmentPath))
            {
                MoveWithRetry(attachmentPath, archivePath);

                // After a file is moved out, its parent folder is removed when it is the shared
                // attachment folder and holds no more files, so the move leaves no empty
                // attachment folder behind.
                if (attachment.InAttachmentFolder)
                {
                    var parent = Directory.GetParent(attachmentPath)!;
                    if (parent.Name == WelreLio.Core.Paths.FileSystemHelper.AttachmentFolderName
                         && parent.GetFiles().Length == 0)
                    {
                        Directory.Delete(parent.FullName);
                    }
                }
            }
            else
            {
                Log.Warn(WelreLio.Logging.LogMessage.Create(Decode("", ""), attachmentPath));
            }
            return WelreLio.Core.Results.OperationResult.Ok(null);
        }

        /// <summary>
        /// Rebuilds an attachment record from an archived file and copies the file back. Only
        /// InternalFile and InternalImage are accepted; any other type throws before touching the
        /// disk.
        /// </summary>
        public WelreLio.Core.Results.ValueResult<WelreLio.Core.Model.Attachment> RestoreAttachment(
            BrainReference brain,
            System.Guid attachmentId,
            WelreLio.Core.Model.Attachment.SourceKind ownerType,
            System.Guid archiveId,
            WelreLio.Core.Model.AttachmentType type,
            string sourcePath)
        {
            if (type != WelreLio.Core.Model.AttachmentType.InternalFile && type != WelreLio.Core.Model.AttachmentType.InternalImage)
            {
                throw new Exception(string.Concat(Decode("aH^YQ1l!?\u0012\u001C\0\u0004\u0018¤êæíÁÄÆØÙ\u00AD¾ñ¬¦\u0096\u0088Ô\u009Dqe|8kTLGSxi", ".aÐÁý\u00A0\u00055"), $"{type}"));
            }
            var resolver = _resolverFactory.GetResolver(brain);
            // The file name from sourcePath serves as both name arguments. Size starts at 0 and
            // order at 0 until the copy below supplies the real length.
            string fileName = Path.GetFileName(sourcePath);
            double order = 0d;
            var attachment = new WelreLio.Core.Model.Attachment(
                                             brain.BrainId,
                                             attachmentId,
                                             ownerType,
                                             fileName,
                                             fileName,
                                             0,
                                             null,
                                             type,
                                             order);
            // The record's Id is set to archiveId before either path is resolved, so both
            // GetAttachmentPath and GetArchivePath see that value.
            attachment.Id = archiveId;
            string targetPath = resolver.GetAttachmentPath(attachment);
            string archivePath = _pathProvider.GetArchivePath(attachment, archiveId);

            // A missing archive is logged and returned as a failure, and no directory is created.
            if (!File.Exists(archivePath))
            {
                Log.Error(WelreLio.Logging.LogMessage.Create(
                    Decode("\n190\n\u0018S\u0008äûûùïÁ\u008BÓÍ´¦\u00AD½±\u0086\u0084\u0085Øfuax<WXPKW|m/k\u001F", "V\u00A0oâ\u0017"), archivePath));
                return WelreLio.Core.Results.FailureResult<
                    WelreLio.Core.Results.ValueResult<
                        WelreLio.Core.Model.Attachment>>.Create(new[] {
                        ErrorText.Build(Decode("\r=$2"
                        + "\u0016E3\rôæíýñÆÄÅñÌ\u008B¤§¨\u008B\u0087\u0097±\u008Ci`@iCZX", ""), 0, false)
                        });
            }
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath)!);
            // The archive is copied rather than moved, so it survives the restore. File.Copy
            // throws if the target file already exists.
            File.Copy(archivePath, targetPath);
            var copied = new FileInfo(targetPath);
            // Length and write time are read back from the copied file, so the returned record
            // matches what is on disk.
            attachment.DataLength = copied.Length;
            attachment.FileModificationDateTime = copied.LastWriteTimeUtc;
            return WelreLio.Core.Results.ValueResult<WelreLio.Core.Model.Attachment>.Success(attachment);
        }

        /// <summary>
        /// Unlike the overload above, a file archive is moved back and so is used up. A folder
        /// archive is copied and stays in place. The attachment's parent directory is created
        /// before the archive is checked, so it exists even when the restore fails.
        /// </summary>
        public WelreLio.Core.Results.OperationResult RestoreAttachment(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment,
            System.Guid archiveId)
        {
            var attachmentPath = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
            var archivePath = _pathProvider.GetArchivePath(attachment, archiveId);
            Directory.CreateDirectory(Path.GetDirectoryName(attachmentPath)!);

            if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFolder || attachment.Type == WelreLio.Core.Model.AttachmentType.PackagedFolder)
            {
                if (!Directory.Exists(archivePath))
                {
                    Log.Error(WelreLio.Logging.LogMessage.Create(
                        Decode("ª\u0091\u0099\u0090iy4iGZD"
                        + "XL l>3\u0012\u001B\u0006\u0018\u001A¤êæíÁÄÆØÙ"
                        + "\u00AD¾ñ¾\u00AD\u0089\u0080Ô\u008Fqkbp%\u0006V\u0004"
                        + "F", "ð\u009Enë,¿¹g4\u0013"), archivePath));
                    return WelreLio.Core.Results.FailureResult<
                        WelreLio.Core.Results.OperationResult>.Create(new[] {
                        ErrorText.Build(Decode("\u000B'.\u000C\u0018_9\u000Bò"
                        + "ì÷óÏÌÞÃ÷¶\u0081º©\u0092\u0081\u0081\u0091»wc~NSI"
                        + "\\^", "Uru\u0011\u0098K:þð§_<"), 0, false)
                        });
                }
                WelreLio.Core.Paths.FileSystemHelper.CopyDirectory(archivePath, attachmentPath, true, false, false);
            }
            else
            {
                if (!File.Exists(archivePath))
                {
                    Log.Error(WelreLio.Logging.LogMessage.Create(
                        Decode("6\u001Díäþì¿ÔÈÇÏ\u00AD"
                        + "»µ÷³\u008C\u009F\u0080\u0093ln0vjQMPR,-!\"}\u0002\u0019\u001D\u0014"
                        + "\u00A0óüôïË\u0090\u0091Ã\u008F»", "¹äãòrty\u0004Vy"), archivePath));
                    return WelreLio.Core.Results.FailureResult<
                        WelreLio.Core.Results.OperationResult>.Create(new[] {
                        ErrorText.Build(Decode("", "×y\\nÒ\u001C"), 0, false)
                        });
                }
                // A plain File.Move without retry throws if a file already exists at the
                // attachment path.
                File.Move(archivePath, attachmentPath);
            }
            return WelreLio.Core.Results.OperationResult.Ok(null);
        }

        /// <summary>
        /// Always returns Ok; when the attachment exists neither as a file nor as a folder,
        /// CopyPath silently does nothing.
        /// </summary>
        public WelreLio.Core.Results.OperationResult CopyAttachment(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment,
            string targetPath)
        {
            var attachmentPath = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
            CopyPath(attachmentPath, targetPath);
            return WelreLio.Core.Results.OperationResult.Ok(null);
        }

        /// <summary>
        /// Moves the attachment's file or folder to an outside path, with MoveWithRetry's retry and
        /// overwrite rules; exceptions propagate rather than becoming a failure result.
        /// </summary>
        public WelreLio.Core.Results.OperationResult MoveAttachmentOut(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment,
            string targetPath)
        {
            MoveWithRetry(_resolverFactory.GetResolver(brain).GetAttachmentPath(attachment), targetPath);
            return WelreLio.Core.Results.OperationResult.Ok(null);
        }

        /// <summary>
        /// The mirror of MoveAttachmentOut: an outside file or folder becomes the attachment,
        /// replacing an existing file at the target.
        /// </summary>
        public WelreLio.Core.Results.OperationResult MoveIntoAttachment(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment,
            string sourcePath)
        {
            var attachmentPath = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
            MoveWithRetry(sourcePath, attachmentPath);
            return WelreLio.Core.Results.OperationResult.Ok(null);
        }

        /// <summary>
        /// Checks only for a file, so a folder attachment reports false even when its directory
        /// exists.
        /// </summary>
        public bool AttachmentExists(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment)
        {
            return File.Exists(_resolverFactory.GetResolver(brain).GetAttachmentPath(attachment));
        }

        public void DeleteSourceFolder(
            BrainReference brain,
            System.Guid sourceId)
        {
            WelreLio.Core.Paths.FileSystemHelper.DeleteDirectory(_resolverFactory.GetResolver(brain).GetSourceFolder(sourceId), true);
        }

        /// <summary>
        /// Renames within the same directory. File.Move throws when a file with the new name
        /// already exists or the source is missing.
        /// </summary>
        public void RenameAttachmentFile(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment,
            string newName)
        {
            var attachmentPath = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
            var directory = Path.GetDirectoryName(attachmentPath);
            File.Move(attachmentPath, Path.Combine(directory!, newName));
        }

        public void RenameAttachmentFolder(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment,
            string newName)
        {
            var attachmentPath = _resolverFactory.GetResolver(brain).GetAttachmentPath(attachment);
            var parentPath = Path.GetDirectoryName(attachmentPath)!;
            var newPath = Path.Combine(parentPath, newName);
            // Exact, case-sensitive string comparison. Renaming to the same name is skipped
            // because Directory.Move throws when source and destination are the same path.
            if (attachmentPath != newPath)
            {
                Directory.Move(attachmentPath, Path.Combine(parentPath, newName));
            }
        }

        /// <summary>
        /// Creates the attachment path as a directory, including any missing parents; an existing
        /// directory is left as it is.
        /// </summary>
        public WelreLio.Core.Results.OperationResult CreateAttachmentFolder(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment)
        {
            Directory.CreateDirectory(_resolverFactory.GetResolver(brain).GetAttachmentPath(attachment));
            return WelreLio.Core.Results.OperationResult.Ok(null);
        }

        /// <summary>
        /// Moves a source's attachment folder up one level, from a subfolder named by Decode into
        /// the source folder itself. It does nothing when there is no old folder or the new one
        /// already exists, so calling it again is harmless. A failed move is logged with both paths
        /// and the message, and is not rethrown.
        /// </summary>
        public void MigrateAttachmentFolder(
            BrainReference brain,
            WelreLio.Core.Model.Attachment attachment)
        {
            var sourceFolder = _resolverFactory.GetResolver(brain).GetSourceFolder(attachment.SourceId);
            var oldPath = Path.Combine(sourceFolder, Decode("7DFZT", "ïN\u008EL\u009A©Sx"), WelreLio.Core.Paths.FileSystemHelper.AttachmentFolderName);
            var newPath = Path.Combine(sourceFolder, WelreLio.Core.Paths.FileSystemHelper.AttachmentFolderName);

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
                Log.Error(WelreLio.Logging.LogMessage.Create(
                    Decode(".\u0018]áóñüÐÓÇÚÒã½°«ÿ"
                    + "\u0092\u0085\u0086\u0094td1owOAQ\u001B#=$23\u0015\u0018\u001A"
                    + "\u0014æ¨ûù½ÉÂÕË¡³«õ²\u008C\u009E\u0094\u008B da{hBC_]M"
                    + "f+&4\u000FI+\u000CNøÑ³îÎ\u0088ôÍ\u008C¹\u0096üù¥"
                    + "\u009F\u008D\u0090\u008Cpb}w\u001A\u0007U\u0007A", ",F\"Ú9Lo\u00063©"), oldPath, newPath, ex.Message));
            }
        }
    }
}
