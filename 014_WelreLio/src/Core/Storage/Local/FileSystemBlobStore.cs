/*
 * Stores blobs as plain files and folders on disk. Per-brain blob paths come from a resolver built
 * by the factory on each call, while cache, flag and source paths come from the path provider.
 * Reads return a shared-access stream plus the last write time. Uploads write to a sibling
 * temporary file and then swap it in for the target, keeping the target's read-only attribute.
 * Moves retry on IOException. The source operations put a blob's data at a source-id path and
 * later copy or move it back. Apart from the two injected dependencies and the static logger, the
 * class holds no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.Storage.Local
{
    public sealed class FileSystemBlobStore : ICoreBlobStore
    {
        /// <summary>
        /// Supplies cache, flag and source paths; per-brain blob paths come from resolvers built by
        /// the factory instead.
        /// </summary>
        private readonly BrainPathProvider _pathProvider;
        /// <summary>
        /// Every blob operation calls Create(brain) again, so no resolver is reused between calls.
        /// </summary>
        private readonly IBrainFilePathResolverFactory _resolverFactory;

        public FileSystemBlobStore(BrainPathProvider pathProvider, IBrainFilePathResolverFactory resolverFactory)
        {
            _pathProvider = pathProvider;
            _resolverFactory = resolverFactory;
        }

        /// <summary>
        /// Returns a stream result for an existing file and NotFound for a missing one; a failure
        /// while opening becomes a Failure result carrying the path and exception text, while an
        /// exception from the existence check is logged and rethrown.
        /// </summary>
        private DownloadResult OpenFile(string path)
        {
            try
            {
                FileInfo file = new FileInfo(path);
                if (file.Exists)
                {
                    try
                    {
                        // The share flags let other handles keep reading, writing or deleting the
                        // file while this stream is open; the stream is not disposed here and
                        // stays with the returned result.
                        return DownloadResult.FromStream(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Delete | FileShare.Read | FileShare.Write), file.LastWriteTimeUtc);
                    }
                    catch (Exception ex)
                    {
                        return Failure<DownloadResult>.Create(new string[]
                        {
                            Decode("ÞþÏÁÑßâ½¿÷±\u0095\u0089\u009DÚd`|r>", "") + path +
                            Decode("", "f6ðºÁ*ÐV\u008Bq\u009F/¹") + string.Format("{0}", ex)
                        });
                    }
                }
                return DownloadResult.NotFound();
            }
            catch (Exception ex)
            {
                Log.Error(LogText.Format(
                    Decode("mWUX4?;6\u000EG\u001C\u0010\u001Dçãÿÿ¿ÀÄØÞâ\u0092", "") + path +
                    Decode("p\u000E\u001B", "®\u0015ýk=\u0088b²;gJP") + string.Format("{0}", ex), Array.Empty<object>()), 44);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        private UploadResult WriteFile(Stream content, string path)
        {
            long length = -1L;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Stream output = File.Open(path, FileMode.Create))
            {
                content.CopyTo(output);
                length = output.Position;
            }
            return UploadResult.Success(length);
        }

        public DownloadResult Download(BrainReference brain, BlobInfo blob)
        {
            // Resolves the blob's path and hands off to OpenFile, so missing files yield NotFound
            // rather than an exception.
            string path = _resolverFactory.Create(brain).GetPath(blob);
            return OpenFile(path);
        }

        public Result<long> GetLength(BrainReference brain, BlobInfo blob)
        {
            string path = _resolverFactory.Create(brain).GetPath(blob);
            if (!File.Exists(path))
            {
                // A missing file reports length 0 as a success, so callers cannot tell a missing
                // blob from an empty one.
                return Result<long>.Success(0L);
            }
            return Result<long>.Success(new FileInfo(path).Length);
        }

        /// <summary>
        /// Builds a seed by summing the first four key characters (wrapped to a char), then XORs
        /// each text character with (seed + i * 7) % 255; % binds tighter than ^, so the modulo
        /// applies before the XOR.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Writes the content to a temporary file beside the target, stamps its time, then deletes
        /// the target and moves the temporary file into place. Any read-only attribute on the old
        /// target is cleared before the delete and set again afterwards.
        /// </summary>
        public UploadResult Upload(BrainReference brain, BlobInfo blob, Stream content, bool overwrite)
        {
            long length = -1L;
            string targetPath = _resolverFactory.Create(brain).GetPath(blob);
            // With overwrite off, an existing target fails the call before any file is written.
            if (!overwrite && File.Exists(targetPath))
            {
                return Failure<UploadResult>.Create(new string[]
                {
                    TextResources.Format(Decode("ñÉ°¦¢ù\u0098\u008C\u0080\u0096»n{uvz\\iKS2<<", ""), new string[] { targetPath })
                });
            }
            string directory = Path.GetDirectoryName(targetPath);
            Directory.CreateDirectory(directory);
            // The temporary file sits in the target's own directory, so the later File.Move stays
            // on the same volume.
            string tempPath = Path.Combine(directory, Path.GetFileName(targetPath) + Decode("", "¼Ê\u0012#\u000Fß\u000CÉØR"));
            using (Stream output = File.Open(tempPath, FileMode.Create))
            {
                content.CopyTo(output);
                // The stream was just created empty, so its position after the copy equals the
                // number of bytes written.
                length = output.Position;
            }
            if (blob.FileModificationDateTime.HasValue)
            {
                // The time is set on the temporary file so that the move carries it to the target.
                File.SetLastWriteTimeUtc(tempPath, blob.FileModificationDateTime.Value);
            }
            // Stays null when the target is missing or its attribute could not be read; only a
            // confirmed true triggers clearing and restoring.
            bool? wasReadOnly = null;
            if (File.Exists(targetPath))
            {
                try
                {
                    FileInfo existing = new FileInfo(targetPath);
                    wasReadOnly = existing.IsReadOnly;
                }
                catch (Exception ex)
                {
                    Log.Warning(LogText.Format(
                        Decode("\u009F\u0099\u008B\u008A\u0086\u0089lc}:FM[BT*,r+\u0005\u0006\nX\u0013íæè¸ìÒÌÀÞâ¦¶÷", "") + targetPath +
                        Decode("¶³", "yU¤\u0019\u0092b\\c") + string.Format("{0}", ex), Array.Empty<object>()), 121);
                }
            }
            if (wasReadOnly == true)
            {
                try
                {
                    FileInfo existing = new FileInfo(targetPath);
                    // File.Delete refuses a read-only file, so the attribute must be cleared
                    // first.
                    existing.IsReadOnly = false;
                }
                catch (Exception ex)
                {
                    Log.Warning(LogText.Format(
                        Decode("ÏéûúÖÙÝÔ¬é´¾\u00AD\u0084\u008E\u009F\u0093ln0e{DH\u001EU/$6v.\u0010\n\u0006\u001C\u00A0èèµ", "") + targetPath +
                        Decode("µ¶", "$\u000B\tWÍ\u0003K") + string.Format("{0}", ex), Array.Empty<object>()), 130);
                }
            }
            // File.Move without overwrite throws if the destination exists, hence the delete
            // first; File.Delete does not throw for a missing file. Between these two lines the
            // target is briefly absent.
            File.Delete(targetPath);
            File.Move(tempPath, targetPath);
            if (wasReadOnly == true)
            {
                try
                {
                    FileInfo replaced = new FileInfo(targetPath);
                    // Reapplies the attribute to the new file so that the replaced blob keeps its
                    // protection.
                    replaced.IsReadOnly = true;
                }
                catch (Exception ex)
                {
                    Log.Warning(LogText.Format(
                        Decode("\u0091£\u0081\u008C\u0080\u0083\u0097ic4~LHR[W++s(\u0004\t\u000B[\u0012êçë¹ÓÓÏÁÙã¥·ø", "") + targetPath +
                        Decode("2/", "Ã\u001Fþ&î^cÜE\u008D&ûiç\u00A0") + string.Format("{0}", ex), Array.Empty<object>()), 142);
                }
            }
            return UploadResult.Success(length);
        }

        /// <summary>
        /// Skips paths that do not exist; an exception from File.Delete propagates and leaves the
        /// remaining blobs undeleted.
        /// </summary>
        public Batch DeleteBlobs(BrainReference brain, HashSet<BlobInfo> blobs)
        {
            foreach (BlobInfo blob in blobs)
            {
                string path = _resolverFactory.Create(brain).GetPath(blob);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            return Batch.Create(null);
        }

        public Batch DeleteAll(BrainReference brain)
        {
            // Removes the brain's whole root directory through the helper, with true as its second
            // argument.
            FileSystemHelper.DeleteDirectory(_resolverFactory.GetRootDirectory(brain), true);
            return Batch.Create(null);
        }

        /// <summary>
        /// Writes into the cache and accepts the result only if more than 100 bytes were written:
        /// 100 bytes fails and 101 succeeds. Any exception is swallowed, and a partial or too-short
        /// file is deleted before a Failure with a null message list is returned.
        /// </summary>
        public UploadResult UploadToCache(Stream content, string name)
        {
            string path = _pathProvider.GetCachePath(name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            long length = -1L;
            try
            {
                using (Stream output = File.Open(path, FileMode.Create))
                {
                    content.CopyTo(output);
                    length = output.Position;
                }
                if (length > 100L)
                {
                    return UploadResult.Success(length);
                }
            }
            catch (Exception)
            {
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            return Failure<UploadResult>.Create((List<string>)null);
        }

        /// <summary>
        /// Creates an empty marker file, truncating any existing one; Close releases the handle at
        /// once so others can open or delete it.
        /// </summary>
        public Batch CreateFlag(string name)
        {
            string path = _pathProvider.GetFlagPath(name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Create(path).Close();
            return Batch.Create(null);
        }

        /// <summary>
        /// Unlike Download, this path goes through OpenExisting, which lets any open exception
        /// propagate instead of turning it into a Failure.
        /// </summary>
        public DownloadResult DownloadFromCache(string name)
        {
            string path = _pathProvider.GetCachePath(name);
            return OpenExisting(new FileInfo(path));
        }

        public DownloadResult DownloadFlag(string name)
        {
            string path = _pathProvider.GetFlagPath(name);
            return OpenExisting(new FileInfo(path));
        }

        /// <summary>
        /// Same shared-access open as OpenFile but with no exception handling; the returned stream
        /// carries the file's last write time.
        /// </summary>
        private DownloadResult OpenExisting(FileInfo file)
        {
            if (file.Exists)
            {
                return DownloadResult.FromStream(File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Delete | FileShare.Read | FileShare.Write), file.LastWriteTimeUtc);
            }
            return DownloadResult.NotFound();
        }

        /// <summary>
        /// File.Copy here does not overwrite, so an existing target file throws. Directories go
        /// through the helper. When the source is neither a file nor a directory, nothing happens.
        /// </summary>
        public void CopyPath(string sourcePath, string targetPath)
        {
            if (File.Exists(sourcePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                File.Copy(sourcePath, targetPath);
                return;
            }
            if (Directory.Exists(sourcePath))
            {
                FileSystemHelper.CopyDirectory(sourcePath, targetPath, false, false, false);
            }
        }

        /// <summary>
        /// Tries the move up to 8 times and sleeps 500 ms after each IOException; if all 8 fail, a
        /// final attempt outside the loop lets the exception propagate. A file locked throughout
        /// therefore waits about 4 seconds before the ninth try throws. Other exception types
        /// escape on the first try.
        /// </summary>
        private static void MovePath(string sourcePath, string targetPath)
        {
            bool isFile = false;
            // Anything that is not an existing file is treated as a directory; a missing source
            // then fails in Directory.Move with DirectoryNotFoundException, which is an
            // IOException and is retried like a lock.
            if (File.Exists(sourcePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                isFile = true;
            }
            if (isFile && File.Exists(targetPath))
            {
                // Only file targets are cleared beforehand; for directories Directory.Move fails
                // if the target already exists.
                File.Delete(targetPath);
            }
            bool moved = false;
            int maxAttempts = 8;
            int attempts = 0;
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
            if (!moved)
            {
                if (isFile)
                {
                    File.Move(sourcePath, targetPath);
                    return;
                }
                Directory.Move(sourcePath, targetPath);
            }
        }

        /// <summary>
        /// Folder blobs are copied into the source path and their originals stay in place, while
        /// file blobs are moved. A missing blob only logs a warning, and the call still returns a
        /// Batch.
        /// </summary>
        public Batch MoveToSource(BrainReference brain, BlobInfo blob, Guid sourceId)
        {
            string blobPath = _resolverFactory.Create(brain).GetPath(blob);
            string sourcePath = _pathProvider.GetSourcePath(blob, sourceId);
            if (blob.Type == BlobType.Folder || blob.Type == BlobType.PackageFolder)
            {
                if (Directory.Exists(blobPath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(sourcePath));
                    FileSystemHelper.CopyDirectory(blobPath, sourcePath, true, false, false);
                }
                else
                {
                    Log.Warning(LogText.Format(
                        Decode("QuQORLP44t/\rI\u0012\u0012^ñþòéÉÍË\u0096Ù\u00AD¯ò·\u008F\u0093Î\u0090\u0084mxf7\0wOATyj*h\"", "k0\u0015d\u00A0µº\u0093e>"), new object[] { blobPath }), 290);
                }
            }
            else if (File.Exists(blobPath))
            {
                MovePath(blobPath, sourcePath);
                if (blob.ResidesInSpecialFolder)
                {
                    DirectoryInfo parent = Directory.GetParent(blobPath);
                    // Removes the now-empty special folder, but only when the parent's name
                    // matches it and it has no files; Directory.Delete is non-recursive and throws
                    // if subdirectories remain.
                    if (parent.Name == FileSystemHelper.SpecialFolderName && parent.GetFiles().Length == 0)
                    {
                        Directory.Delete(parent.FullName);
                    }
                }
            }
            else
            {
                Log.Warning(LogText.Format(
                    Decode("", "©\u009A§4J*Ç?\u009D5"), new object[] { blobPath }),
                    305);
            }
            return Batch.Create(null);
        }

        /// <summary>
        /// Accepts only file and image attachments. It builds a BlobInfo whose two name fields both
        /// hold the source file name, with length 0, no time and position 0, then copies the source
        /// file in and fills the length and time from the copy.
        /// </summary>
        public Result<BlobInfo> CopyFromSource(BrainReference brain, Guid ownerId, BlobInfo.OwnerType ownerType, Guid blobId, BlobType blobType, string sourceFilePath)
        {
            if (blobType != BlobType.FileAttachment && blobType != BlobType.ImageAttachment)
            {
                throw new Exception(Decode("", "£Kb\u0098¬:%\u0007") + string.Format("{0}", blobType));
            }
            BrainFilePathResolver resolver = _resolverFactory.Create(brain);
            string fileName = Path.GetFileName(sourceFilePath);
            double position = 0d;
            BlobInfo blob = new BlobInfo(brain.BrainId, ownerId, ownerType, fileName, fileName, 0L, default(DateTime?), blobType, position);
            blob.Id = blobId;
            string targetPath = resolver.GetPath(blob);
            // The blob id doubles as the source id when locating the source file.
            string sourcePath = _pathProvider.GetSourcePath(blob, blobId);
            if (!File.Exists(sourcePath))
            {
                Log.Error(LogText.Format(
                    Decode("\u0005,:5\r\u001DP\u0005\u001BöøüèÄ\u0088ÎÂÉ¥¨º´\u0085\u0089\u009AÕ\u009Avd\u007F9TUOFTyj*h\"", "\u009AÜ÷ÖèÜj$ò\u009B"), new object[] { sourcePath }),
                    330);
                return Failure<Result<BlobInfo>>.Create(new string[]
                {
                    TextResources.Format(Decode("¾qx~j1gY@Z!!=20\u0011%\07èûüÿóÃíÀÖ\u00AD\u0093¼´¯\u008B", "¿%SÃùã"), 0, false)
                });
            }
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            // Does not overwrite, so a blob already at the target path makes this throw.
            File.Copy(sourcePath, targetPath);
            FileInfo copied = new FileInfo(targetPath);
            blob.DataLength = copied.Length;
            blob.FileModificationDateTime = copied.LastWriteTimeUtc;
            return Result<BlobInfo>.Success(blob);
        }

        /// <summary>
        /// Reverses MoveToSource: folders are copied back from the source path and files are moved
        /// back. A missing source logs an error and returns a Failure without touching the blob
        /// path.
        /// </summary>
        public Batch RestoreFromSource(BrainReference brain, BlobInfo blob, Guid sourceId)
        {
            string blobPath = _resolverFactory.Create(brain).GetPath(blob);
            string sourcePath = _pathProvider.GetSourcePath(blob, sourceId);
            // Creates the blob's parent directory before either branch so that the copy or move
            // has a destination.
            Directory.CreateDirectory(Path.GetDirectoryName(blobPath));
            if (blob.Type == BlobType.Folder || blob.Type == BlobType.PackageFolder)
            {
                if (!Directory.Exists(sourcePath))
                {
                    Log.Error(LogText.Format(
                        Decode("+\u000E\u0018\u0013ëÿ²ëÅÔÚÚÎ¦ê¼±¬\u0095\u0084\u009A\u009C#kel~EEY^,=p1,\n\u0001S\u000Eóéüþ§\u0084Ð\u0082Ä", "¤f-0 Æn\t@0"), new object[] { sourcePath }),
                        360);
                    return Failure<Batch>.Create(new string[]
                    {
                        TextResources.Format(Decode("", "Ú\u0085gM°g\u001C"), 0, false)
                    });
                }
                FileSystemHelper.CopyDirectory(sourcePath, blobPath, true, false, false);
            }
            else
            {
                if (!File.Exists(sourcePath))
                {
                    Log.Error(LogText.Format(
                        Decode("", "|NO»Y\n|Á\u009BAîÌh"), new object[] { sourcePath }),
                        369);
                    return Failure<Batch>.Create(new string[]
                    {
                        TextResources.Format(Decode("", ""), 0, false)
                    });
                }
                // File.Move throws if a file already exists at the blob path.
                File.Move(sourcePath, blobPath);
            }
            return Batch.Create(null);
        }

        /// <summary>
        /// Copies through CopyPath, so an existing target file throws and a missing blob is
        /// silently ignored.
        /// </summary>
        public Batch CopyBlobTo(BrainReference brain, BlobInfo blob, string targetPath)
        {
            string blobPath = _resolverFactory.Create(brain).GetPath(blob);
            CopyPath(blobPath, targetPath);
            return Batch.Create(null);
        }

        /// <summary>
        /// Goes through MovePath, so a locked blob is retried before the call fails.
        /// </summary>
        public Batch MoveBlobTo(BrainReference brain, BlobInfo blob, string targetPath)
        {
            MovePath(_resolverFactory.Create(brain).GetPath(blob), targetPath);
            return Batch.Create(null);
        }

        /// <summary>
        /// Same retrying move as MoveBlobTo, with the blob path as the destination; an existing
        /// file there is deleted first.
        /// </summary>
        public Batch MoveBlobFrom(BrainReference brain, BlobInfo blob, string sourcePath)
        {
            string blobPath = _resolverFactory.Create(brain).GetPath(blob);
            MovePath(sourcePath, blobPath);
            return Batch.Create(null);
        }

        public bool Exists(BrainReference brain, BlobInfo blob)
        {
            // File.Exists is false for directories, so folder blobs report false even when their
            // directory exists.
            return File.Exists(_resolverFactory.Create(brain).GetPath(blob));
        }

        public void DeleteSource(BrainReference brain, Guid sourceId)
        {
            // Deletes the whole directory for this source id through the helper, with true as its
            // second argument.
            FileSystemHelper.DeleteDirectory(_resolverFactory.Create(brain).GetSourceDirectory(sourceId), true);
        }

        public void RenameFile(BrainReference brain, BlobInfo blob, string newName)
        {
            string path = _resolverFactory.Create(brain).GetPath(blob);
            string directory = Path.GetDirectoryName(path);
            // Keeps the file in its directory and changes only the name; File.Move throws if a
            // file with the new name exists.
            File.Move(path, Path.Combine(directory, newName));
        }

        public void RenameFolder(BrainReference brain, BlobInfo blob, string newName)
        {
            string path = _resolverFactory.Create(brain).GetPath(blob);
            string parent = Path.GetDirectoryName(path);
            string newPath = Path.Combine(parent, newName);
            // Skips the move when the name is unchanged, since Directory.Move to the same path
            // throws IOException.
            if (path != newPath)
            {
                Directory.Move(path, Path.Combine(parent, newName));
            }
        }

        public Batch CreateFolder(BrainReference brain, BlobInfo blob)
        {
            Directory.CreateDirectory(_resolverFactory.Create(brain).GetPath(blob));
            return Batch.Create(null);
        }

        /// <summary>
        /// Moves the special folder from a nested location under the source directory up to the
        /// source directory itself. It does nothing unless the old folder exists and the new one
        /// does not, which makes repeated calls harmless. A failed move is logged with both paths
        /// and the message and is not rethrown.
        /// </summary>
        public void MigrateSpecialFolder(BrainReference brain, BlobInfo blob)
        {
            string sourceDirectory = _resolverFactory.Create(brain).GetSourceDirectory(blob.SourceId);
            string oldPath = Path.Combine(sourceDirectory, Decode("Páíçû", "LV«0"), FileSystemHelper.SpecialFolderName);
            string newPath = Path.Combine(sourceDirectory, FileSystemHelper.SpecialFolderName);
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
                Log.Error(LogText.Format(
                    Decode("ñÙ\u009E\u00A0´°¿\u0091\u009C\u0086\u0099\u0093%{ri\u0001\\GDR3%r.\u0008\u000E\u0002\u0010\\âþåýòÖÙÝÕ¥é¤¸þ\u0088\u0085\u0094\u0088c}u7pJXVIa+ 8)\u0005\u0002\u001C\u001Cò§èçóÎ\u008AêÃ\u008F»\u0090ô¯\u008DÉ«\u008CÏ{P:;gQSRN1%<4[H\u0014D\0", "¾xu\u0004YÅõÑP"), new object[] { oldPath, newPath, ex.Message }), 466);
            }
        }

        /// <summary>
        /// One logger shared by every instance; all logging in the class goes through it.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("£\u0096cOfzKG\u001EtQ7)}\u001E\0\u001C\u000EX4éûþüÍÂÀÁÝ·£¾¶ñ\u00A0\u0084\u0098\u009EPsblzKn[I'\u000B<8<6\u0018\u001C\u0008ä", ""));
    }
}
