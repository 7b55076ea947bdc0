/*
 * Stores attachment files, image files and named files on the local file system. Each public
 * method first turns its arguments into a path, then reads, writes, copies, moves or deletes at
 * that path. Attachment paths come from a per-brain resolver that _resolverFactory returns on each
 * call, while image, named-file and paired transfer paths come from _pathProvider. Reads go
 * through OpenStoredFile or OpenFile, which hand an open read stream and its last write time to a
 * result object. Writes report the bytes copied, moves go through MoveWithRetry, and message and
 * file-name texts are built at run time by DecodeString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using WelreLio._x____x_xxx_____xxx_xxx;

namespace WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x.____x_xx_x___x_x__x_x__
{
    /// <summary>
    /// Lokaler Dateisystem-Blobstore.
    /// </summary>
    public sealed class LocalBlobStore : ICoreBlobStore
    {
        /// <summary>
        /// Supplies the paths that are not resolved per brain: image file paths, the two kinds of
        /// named-file paths, and the paired path for an attachment and id used by the transfer
        /// methods.
        /// </summary>
        private readonly WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_ _pathProvider;
        /// <summary>
        /// Asked for a fresh resolver on every call rather than caching one. The resolver's
        /// _x____xxxx__x__xxxx_xx maps an attachment to its file or folder path, and
        /// _____xxx_x_xxx_xx__x___x maps a source id to a folder.
        /// </summary>
        private readonly WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.IBrainFilePathResolverFactory _resolverFactory;

        /// <summary>
        /// Initialisiert den Blobstore.
        /// </summary>
        public LocalBlobStore(WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_ pathProvider, WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.IBrainFilePathResolverFactory resolverFactory)
        {
            _pathProvider = pathProvider;
            _resolverFactory = resolverFactory;
        }
        public bool _xxxxx_xx___x__x_xx_x_x => true;

        /// <summary>
        /// Opens path read-only and wraps the stream with its last write time. The sharing flags
        /// Read, Write and Delete let other code keep writing or deleting the file while this
        /// stream is open. The stream passes to the result object and is not disposed here.
        /// </summary>
        private WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx OpenStoredFile(string path)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                // The existence check and the open are separate steps. If the file disappears in
                // between, File.Open throws and the inner catch turns that into an error result
                // carrying the path and exception text.
                if (fileInfo.Exists)
                {
                    try
                    {
                        return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx.___xx_x__xx__x_x__x__x__(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete), fileInfo.LastWriteTimeUtc);
                    }
                    catch (Exception ex)
                    {
                        return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx>._xx_x__x__x__x_x_____xxx(string.Concat(DecodeString("\u0011?\u000C\0\u0016\u001E¡üà¶òÔÎÜ\u0099¦®¢°ü", "à1¥\u009F¼CÏØ"), path, DecodeString("", "\u001EI\u009DGª>Q"), $"{ex}"));
                    }
                }

                // A missing file is not treated as an error here; the parameterless factory result
                // is returned instead.
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx.__x_x_x_x_x__x___x____x_();
            }
            catch (Exception ex2)
            {
                Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(DecodeString("", ""), path, DecodeString("°ÎÛ", "ú@æËó\u0004\u0014"), $"{ex2}")));
                // Failures outside the inner open, for example from the FileInfo constructor on a
                // malformed path, are logged and then rethrown with their original stack.
                throw;
            }
        }

        /// <summary>
        /// Creates the parent directory and truncates or creates the file, then copies source from
        /// its current position. The length reported is the output stream's position after the
        /// copy, which equals the bytes written because a new file starts at 0. For example,
        /// copying a 4096-byte stream reports 4096. The initial -1 is never returned, because the
        /// using block either completes or throws.
        /// </summary>
        private WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__ WriteStreamToFile(Stream source, string path)
        {
            long num = -1L;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Stream stream = File.Open(path, FileMode.Create))
            {
                source.CopyTo(stream);
                num = stream.Position;
            }

            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__.___xx___x__x__xxxxx___xx(num);
        }

        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx _x_x___xxx_x__x____xx___(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment)
        {
            string path = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
            return OpenStoredFile(path);
        }

        /// <summary>
        /// Reads a file by name from the source-id folder instead of from the attachment's own
        /// resolved path.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx _x_x___xxx_x__x____xx___(_xx_xxx_xx_xx__xxxxx___ brain, Guid sourceId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_ attachmentType, string fileName)
        {
            string path = Path.Combine(_resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._____xxx_x_xxx_xx__x___x(sourceId), fileName);
            return OpenStoredFile(path);
        }

        /// <summary>
        /// Reports the stored file's length. A missing file is also returned as success with length
        /// 0, so callers cannot tell an absent file from an empty one.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<long> _x________x_xxxx__xxx__x(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment)
        {
            string path = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
            if (!File.Exists(path))
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<long>.___x_______x__xxx__xxx_x(0L);
            }

            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<long>.___x_______x__xxx__xxx_x(new FileInfo(path).Length);
        }

        /// <summary>
        /// Writes data beside the final path first, then swaps it into place. The swap deletes the
        /// old file and renames the new one, with its read-only attribute lifted and restored
        /// around the delete. With overwrite false and a file already present, an error result is
        /// returned before anything is written.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__ ____x__xx_xxx_xx_x____xx(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment, Stream data, bool overwrite)
        {
            long num = -1L;
            string text = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
            if (!overwrite && File.Exists(text))
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__>._xx_x__x__x__x_x_____xxx(_x__x__x_xx_x__x_x.GetText(DecodeString("æØÃ×Íè\u008B½·\u0087¨\u009C\u0085\u009Bgim^Z@CCM", "\u009FÏ¾u\u0088ô"), text));
            }

            string directoryName = Path.GetDirectoryName(text);
            Directory.CreateDirectory(directoryName);
            // The temporary file sits in the same directory as the target, so the later File.Move
            // is a rename on the same volume rather than a copy.
            string text2 = Path.Combine(directoryName, Path.GetFileName(text) + DecodeString("J\"\u0015\u0017ïõë", "gGHm;²¢J!\u0087"));
            using (Stream stream = File.Open(text2, FileMode.Create))
            {
                data.CopyTo(stream);
                num = stream.Position;
            }

            // The attachment's modification time is stamped on the temporary file, and the rename
            // carries that last write time over to the final path.
            if (attachment.FileModificationDateTime.HasValue)
            {
                File.SetLastWriteTimeUtc(text2, attachment.FileModificationDateTime.Value);
            }

            // Stays null when no old file exists or its attribute could not be read; only an
            // explicit true triggers the unlock and relock steps below.
            bool? flag = null;
            if (File.Exists(text))
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(text);
                    flag = fileInfo.IsReadOnly;
                }
                catch (Exception ex)
                {
                    Log._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(DecodeString("\u00A0\u0094\u0090\u009Fr}yxp\u0005KVN5!!1}\u0016\u000E\u0013\u001D\u00ADèàùå\u0083ÙÅÙË£í»½Â", "JXWëì"), text, DecodeString("\u0011\u0012", "ú5y\u0081\u008Dê"), $"{ex}")));
                }
            }

            // Clears read-only on the old file, because File.Delete refuses a read-only file. A
            // failure here is only logged, and the delete below then throws.
            if (flag == true)
            {
                try
                {
                    FileInfo fileInfo2 = new FileInfo(text);
                    fileInfo2.IsReadOnly = false;
                }
                catch (Exception ex2)
                {
                    Log._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(DecodeString("ÿ¹«ª¦©\u008D\u0084\u009CÙea|w\u007FHB\\^`5+48N\u0005\u001F\u0014\u0006¦þàúÖÌ\u0090ØØå", "s¸\u0092û9ÁÐÜãR"), text, DecodeString("\u0018\t", "MQ¾Ä§Òæ\u0097â\u009C"), $"{ex2}")));
                }
            }

            // File.Delete does nothing when the file is absent. Between this delete and the move,
            // no file exists at the final path.
            File.Delete(text);
            File.Move(text2, text);
            // Restores read-only, now on the newly moved file rather than the deleted one.
            if (flag == true)
            {
                try
                {
                    FileInfo fileInfo3 = new FileInfo(text);
                    fileInfo3.IsReadOnly = true;
                }
                catch (Exception ex3)
                {
                    Log._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(DecodeString("", ""), text, DecodeString("\t\u001A", "h\u001F]Nâz{"), $"{ex3}")));
                }
            }

            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__.___xx___x__x__xxxxx___xx(num);
        }

        /// <summary>
        /// Fetches a resolver for each attachment and skips attachments whose files are absent. An
        /// exception from File.Delete stops the loop, so deletions already done in earlier passes
        /// stay done.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ _____x__xx_x___x_x_x_x_x(_xx_xxx_xx_xx__xxxxx___ brain, HashSet<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity> attachments)
        {
            foreach (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment in attachments)
            {
                string path = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }

            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }

        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ ___x_x_x_xxxxx_xx__x_xxx(_xx_xxx_xx_xx__xxxxx___ brain)
        {
            // Removes, recursively through the helper, the folder path the factory returns for
            // this brain.
            WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_xxx___x________xx__x(_resolverFactory.__x_x__x__xx_xx_xx_xxx_x(brain), recursive: true);
            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }

        /// <summary>
        /// Builds the image file name from a decoded prefix, the id, a decoded separator, and one
        /// of two decoded suffixes chosen by variant. The id is formatted with the default Guid
        /// format, which has 36 characters and hyphens.
        /// </summary>
        private string GetImageFileName(Guid id, bool variant)
        {
            return string.Concat(DecodeString("", "\u0092©ÏÀBñÎ"), $"{id}", DecodeString("V", ""), variant ? DecodeString("!8\u0006\u001B", "[>\u0001»sþûOR«") : DecodeString("jOO", "õ:¬=\u0088²\u008BHâ"));
        }

        /// <summary>
        /// Image reads, writes, deletes and time queries all pass the same name from
        /// GetImageFileName through the same path method, so the two variants of one id always map
        /// to two distinct files.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx _x__xx_xx_x___x__xxxx___(Guid id, bool variant)
        {
            string path = _pathProvider._xx____x__x__xxx___x_xx(GetImageFileName(id, variant));
            return OpenStoredFile(path);
        }

        /// <summary>
        /// Reverses a character-wise XOR. The key is first reduced to one 16-bit char by summing
        /// its first four characters. Each value character i is then XORed with (sum + 7·i) mod
        /// 255, so the mask cycles within 0..254. The output has the same length as value.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            // The int sum is truncated to a char. For example, four key characters summing to 300
            // give num = 300.
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // With num = 300: position 0 uses 300 % 255 = 45, position 2 uses (300 + 14) % 255
                // = 59, and position 30 uses (300 + 210) % 255 = 0, which leaves that character
                // unchanged.
                array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
            }

            return new string(array);
        }

        /// <summary>
        /// Writes an image through WriteStreamToFile, which truncates any existing file of the same
        /// id and variant.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__ _x_xxxxxx_xxx_x_xxxxx_x(Guid id, Stream data, bool variant)
        {
            string path = _pathProvider._xx____x__x__xxx___x_xx(GetImageFileName(id, variant));
            return WriteStreamToFile(data, path);
        }

        /// <summary>
        /// Deleting an absent image is a no-op.
        /// </summary>
        public void _xx_xx_x___x__x__xx__x__(Guid id, bool variant)
        {
            string text = _pathProvider._xx____x__x__xxx___x_xx(GetImageFileName(id, variant));
            if (File.Exists(text))
            {
                File.Delete(text);
            }
        }

        /// <summary>
        /// Unlike the size query, an absent image here yields an error result rather than a default
        /// value.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<DateTime> _xxxxx_x__xxxx__xxxx_x_x(Guid id, bool variant)
        {
            string text = _pathProvider._xx____x__x__xxx___x_xx(GetImageFileName(id, variant));
            if (!File.Exists(text))
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<DateTime>>._xx_x__x__x__x_x_____xxx(DecodeString("÷ÑÓ£í°´\u0087\u009AÐ\u0099\u0091r-qcKZD", "ö\u001Bc<Ø\u0018õ¨\u0096"));
            }

            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<DateTime>.___x_______x__xxx__xxx_x(new FileInfo(text).LastWriteTimeUtc);
        }

        /// <summary>
        /// Writes a named file and keeps it only if more than 100 bytes were written. Shorter
        /// output, or any exception while opening or copying, removes the file and returns an error
        /// result with a null list. For example, 100 bytes fails and 101 bytes succeeds.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__ __xxx___x_xxx__x___xxxxx(Stream data, string name)
        {
            string text = _pathProvider._xxxx_x____x_x____x_x_x(name);
            Directory.CreateDirectory(Path.GetDirectoryName(text));
            long num = -1L;
            try
            {
                using (Stream stream = File.Open(text, FileMode.Create))
                {
                    data.CopyTo(stream);
                    num = stream.Position;
                }

                if (num > 100)
                {
                    return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__.___xx___x__x__xxxxx___xx(num);
                }
            }
            catch (Exception)
            {
            }

            // Removes any partial or too-short file so that a failed write leaves nothing behind
            // at the path.
            if (File.Exists(text))
            {
                File.Delete(text);
            }

            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x_x_x__xxxx___xx_x__>._xx_x__x__x__x_x_____xxx((List<string>)null);
        }

        /// <summary>
        /// Creates or truncates a zero-length file at the second kind of named path, closing the
        /// handle at once so no lock remains.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ __x_x_xx___xx_xxxxx_x___(string name)
        {
            string path = _pathProvider._x__x__xx_xxx_xx____x__(name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Create(path).Close();
            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }

        /// <summary>
        /// The two named-file read methods differ only in which _pathProvider method builds the
        /// path.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx ___x____x_x_x_xx_xx_xx_(string name)
        {
            string path = _pathProvider._xxxx_x____x_x____x_x_x(name);
            return OpenFile(new FileInfo(path));
        }

        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx _xx_xx___x___xx_xx_xxx_(string name)
        {
            string path = _pathProvider._x__x__xx_xxx_xx____x__(name);
            return OpenFile(new FileInfo(path));
        }

        /// <summary>
        /// Behaves like OpenStoredFile but without its error wrapping or logging, so exceptions
        /// from File.Open reach the caller.
        /// </summary>
        private WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx OpenFile(FileInfo file)
        {
            if (file.Exists)
            {
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx.___xx_x__xx__x_x__x__x__(File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete), file.LastWriteTimeUtc);
            }

            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx____x_xxx_x__x__xxx.__x_x_x_x_x__x___x____x_();
        }

        /// <summary>
        /// Copies a file, or the top level of a directory, to targetPath. File.Copy without an
        /// overwrite flag throws if the target exists. When sourcePath is neither a file nor a
        /// directory, nothing happens.
        /// </summary>
        public void _x_x___xxx__x_xxxx_xx(string sourcePath, string targetPath)
        {
            if (File.Exists(sourcePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                File.Copy(sourcePath, targetPath);
            }
            else if (Directory.Exists(sourcePath))
            {
                WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.___x_x__xx_x_x__x__xx(sourcePath, targetPath, copySubDirectories: false, overwrite: false, createDirectory: false);
            }
        }

        /// <summary>
        /// Moves a file or directory, retrying on IOException. A source that is not an existing
        /// file is treated as a directory, and for directories the target's parent is not created
        /// here.
        /// </summary>
        private static void MoveWithRetry(string sourcePath, string targetPath)
        {
            // Paths equal apart from case are rejected. Without this check, the target delete
            // below would remove the source file itself.
            if (string.Equals(sourcePath, targetPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(DecodeString("r);1\u001D\u000B\u0005\u00158\u000CÁåáÿÂÜÀÄÄä¸½¬\u0092\u0084\u008BÕ\u009Djo2}ETZ\\R\">871F\u000C\u0006\u001E¢ýøò¾ÖÍÞßûè", "<·xÒË\u0007×4R\u0001%¼´") + sourcePath);
            }

            bool isFile = false;
            if (File.Exists(sourcePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                isFile = true;
            }

            // File.Move does not overwrite, so an existing target file is deleted first. Directory
            // targets are not cleared.
            if (isFile && File.Exists(targetPath))
            {
                File.Delete(targetPath);
            }

            bool flag = false;
            // Allows up to 8 attempts with a 500 ms pause after each IOException, which is about 4
            // seconds of waiting in the worst case. Any other exception type leaves at once.
            int num = 8;
            int num2 = 0;
            while (!flag && num2 < num)
            {
                num2++;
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

                    flag = true;
                }
                catch (IOException)
                {
                    Thread.Sleep(500);
                }
            }

            // One last attempt outside the loop lets the final IOException reach the caller
            // instead of failing silently.
            if (!flag)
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
        /// Transfers an attachment to the paired path for targetId. The two folder-type attachments
        /// are copied recursively, so their source stays in place. Any other type is moved as a
        /// file with retries. A missing source is only logged, and the result is success in every
        /// branch.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ __x_x_xxx____x__xxx__x_(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment, Guid targetId)
        {
            string text = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
            string text2 = _pathProvider.__xx_xx__x__xxxxxx_x_xx(attachment, targetId);
            if (attachment.Type == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x__x_x_x__x_____x_xxxx || attachment.Type == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_._x_xx_xx__xxx_x_xxx_____)
            {
                if (Directory.Exists(text))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(text2));
                    WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.___x_x__xx_x_x__x__xx(text, text2, copySubDirectories: true, overwrite: false, createDirectory: false);
                }
                else
                {
                    Log._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("|V4(7/\r\u001B\tW\nê¬ñÿ\u0081ÜÝ×Î¬®¶ù\u0084\u008E\u008AÕ\u0092k\u007F2|XN]A\u0012c\u001A0,7\\M\u000FKÿ", "ë]Õ\u0019O"), text));
                }
            }
            else if (File.Exists(text))
            {
                MoveWithRetry(text, text2);
                // After a move flagged by _xxxx__x__x_x_x_xxx___, the old parent folder is removed
                // if it carries the SqliteClientDataConnectionManager name and holds no files.
                if (attachment._xxxx__x__x_x_x_xxx___)
                {
                    DirectoryInfo parent = Directory.GetParent(text);
                    // GetFiles counts files only. If subdirectories remain, the non-recursive
                    // Directory.Delete throws.
                    if (parent.Name == WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.SqliteClientDataConnectionManager && parent.GetFiles().Length == 0)
                    {
                        Directory.Delete(parent.FullName);
                    }
                }
            }
            else
            {
                Log._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("x, 6z\u0015\u0007O\u0014\u0018¤ÿàøÓÏËÑ\u009C§£µø±\u0089\u0099Ô\u009E{cbl1\u0006}UO*sp,n\u0018", ""), text));
            }

            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }

        /// <summary>
        /// Rebuilds an attachment entity from a transfer file and copies that file into the brain's
        /// store. Only two attachment types are accepted, and any other throws. location
        /// contributes only its file name, which serves as both names. Length and modification time
        /// are filled in from the copy afterwards.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity> _x__x_x_x__xxx_xxx__xx_x(_xx_xxx_xx_xx__xxxxx___ brain, Guid sourceId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__ kind, Guid attachmentId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_ attachmentType, string location)
        {
            if (attachmentType != WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_._xxxxxxx__x___xx_x_xx___ && attachmentType != WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_._xxx__x___x_xxxx_xxxx_xx)
            {
                throw new Exception(string.Concat(DecodeString("", "¤¢Nd}ù\u001E3"), $"{attachmentType}"));
            }

            WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_._xx_x___xxx__xx__xx__ obj = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain);
            string fileName = Path.GetFileName(location);
            double mimeWeight = 0.0;
            WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity namedAboveData = new WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity(brain._xx_xxx________xxx___x_x, sourceId, kind, fileName, fileName, 0L, null, attachmentType, mimeWeight);
            // Id is set before any path is resolved, so both the resolver and the path provider
            // see attachmentId rather than the constructor's value.
            namedAboveData.Id = attachmentId;
            string text = obj._x____xxxx__x__xxxx_xx(namedAboveData);
            string text2 = _pathProvider.__xx_xx__x__xxxxxx_x_xx(namedAboveData, attachmentId);
            if (!File.Exists(text2))
            {
                Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("/\u0012\u0014ïçû¶ïÁØÆÖ²¢î´¨\u0097\u008B\u0092\u0090mb`a<EX^U\u001F2?5(\nSP\u000CNø", "-ËÛ\u0097Xº"), text2));
                return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity>>._xx_x__x__x__x_x_____xxx(_x__x__x_xx_x__x_x.GetText(DecodeString("", "°aÇ<üm,Ë"), 0, false));
            }

            Directory.CreateDirectory(Path.GetDirectoryName(text));
            // File.Copy without overwrite throws if the destination already exists. The source
            // file stays in place.
            File.Copy(text2, text);
            FileInfo fileInfo = new FileInfo(text);
            namedAboveData.DataLength = fileInfo.Length;
            namedAboveData.FileModificationDateTime = fileInfo.LastWriteTimeUtc;
            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity>.___x_______x__xxx__xxx_x(namedAboveData);
        }

        /// <summary>
        /// Reverses the transfer, bringing the paired path for sourceId back to the attachment's
        /// resolved path. Folder types are copied recursively, while files are moved with a plain
        /// File.Move, without retries. A missing source is logged and returned as an error result.
        /// </summary>
        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ _x__x_x_x__xxx_xxx__xx_x(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment, Guid sourceId)
        {
            string text = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
            string text2 = _pathProvider.__xx_xx__x__xxxxxx_x_xx(attachment, sourceId);
            // The destination's parent is created before either branch, so the copy helper, called
            // with createDirectory false, and File.Move both find it present.
            Directory.CreateDirectory(Path.GetDirectoryName(text));
            if (attachment.Type == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x__x_x_x__x_____x_xxxx || attachment.Type == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_._x_xx_xx__xxx_x_xxx_____)
            {
                if (!Directory.Exists(text2))
                {
                    Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("\u0001(>91\u0011L\u0001\u001Fòüàäø\u0084ÆÛÊ³®\u00A0²ü\u0082\u009E\u0085\u0099cocprW\nWJP+m )\u0003\u001A\u0018M^þ¼î", ""), text2));
                    return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(_x__x__x_xx_x__x_x.GetText(DecodeString("y18>*q'\u0019\0\u001AááýòðÑåÀ÷¨»¼¿³\u0083\u00AD\u0080\u0096l\\}wnL", "á,;ò¨öÜØ"), 0, false));
                }

                WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.___x_x__xx_x_x__x__xx(text2, text, copySubDirectories: true, overwrite: false, createDirectory: false);
            }
            else
            {
                if (!File.Exists(text2))
                {
                    Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("U|JE]M`5+&(\u000C\u0018\u0014X\u0012ïþçòÌÎ\u0090ÖÊ±\u00AD°²\u008C\u008D\u0081\u0082Ýc~|w\u0001\\]WN,qr\"P\u001A", ""), text2));
                    return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(_x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false));
                }

                File.Move(text2, text);
            }

            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }

        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ _xx__x__xxx___xx___x_xx(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment, string targetPath)
        {
            string text = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
            // Delegates to the file-or-directory copy above, so an existing file target throws and
            // a missing source copies nothing.
            _x_x___xxx__x_xxxx_xx(text, targetPath);
            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }

        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ _x___x_x_xx____xx_xxx__(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment, string targetPath)
        {
            // Moves the attachment out to targetPath, with the retry and replace rules of
            // MoveWithRetry.
            MoveWithRetry(_resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment), targetPath);
            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }

        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ ____xxx_xx___xxxxx___xx_(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment, string sourcePath)
        {
            string text = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
            // The reverse direction: an outside path is moved onto the attachment's resolved
            // location, replacing an existing file there.
            MoveWithRetry(sourcePath, text);
            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }

        public bool _____xxx__xxxx___xx_x___(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment)
        {
            // Checks only for a file, so attachments stored as folders report false.
            return File.Exists(_resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment));
        }

        public void _xx___xxxx___x___x__xxx_(_xx_xxx_xx_xx__xxxxx___ brain, Guid sourceId)
        {
            WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_xxx___x________xx__x(_resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._____xxx_x_xxx_xx__x___x(sourceId), recursive: true);
        }

        /// <summary>
        /// Renames within the same directory. newName is combined as given, and File.Move throws if
        /// a file with that name already exists.
        /// </summary>
        public void ___x_xx_x___x___xxx_xx_x(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment, string newName)
        {
            string text = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
            string directoryName = Path.GetDirectoryName(text);
            File.Move(text, Path.Combine(directoryName, newName));
        }

        public void __x____xxx_x_x__x_____(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment, string newName)
        {
            string text = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment);
            string directoryName = Path.GetDirectoryName(text);
            string text2 = Path.Combine(directoryName, newName);
            // The ordinal, case-sensitive comparison skips the move when the name is unchanged,
            // since Directory.Move rejects identical source and target.
            if (!(text == text2))
            {
                Directory.Move(text, Path.Combine(directoryName, newName));
            }
        }

        public WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ __x_x_x__xx_xxxx____xx(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment)
        {
            // Creates the attachment's resolved path as a directory, together with any missing
            // parents; an existing directory is left as is.
            Directory.CreateDirectory(_resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._x____xxxx__x__xxxx_xx(attachment));
            return WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
        }

        /// <summary>
        /// Moves a nested folder, which sits inside a decoded subfolder of the source folder, up
        /// one level to folder/SqliteClientDataConnectionManager. It runs only when the nested
        /// folder exists and the target does not, so repeated calls do nothing. A failed move is
        /// logged, not thrown.
        /// </summary>
        public void ___x_x__xx_xx____x_x___x(_xx_xxx_xx_xx__xxxxx___ brain, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity attachment)
        {
            string folder = _resolverFactory.__x__xxxx_xx_x_xxxxx_x__(brain)._____xxx_x_xxx_xx__x___x(attachment.SourceId);
            string sourcePath = Path.Combine(folder, DecodeString("\u008AÏÓÍ¡", "(ª\u0094=\u008DìÀ"), WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.SqliteClientDataConnectionManager);
            string targetPath = Path.Combine(folder, WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.SqliteClientDataConnectionManager);
            if (!Directory.Exists(sourcePath) || Directory.Exists(targetPath))
            {
                return;
            }

            try
            {
                Directory.Move(sourcePath, targetPath);
            }
            catch (Exception ex)
            {
                Log._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("Ee2|XDKEH*%?x(\u0007\u001ET\u000Fêûÿàð\u0085ÛÛÓ\u00AD\u00ADï·©\u0090\u008E\u009F\u0089uaaq=PD\u0012T) <4(\u0006J\u001F\u0017\u000Bãþ´øÍÇÄÖ×«©¡ú\u0087\u009A\u0080\u009BÝ^w#g|\u0008[Y\u001D\u001F0c$=IN0\u0004àïáìöÉÃ\u008E\u009B¹û\u00AD", "ËB\në\u008DUw\u0088"), sourcePath, targetPath, ex.Message));
            }
        }

        /// <summary>
        /// Created once for the type, with a logger name built by DecodeString.
        /// </summary>
        private static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("x[_\u0003:.?3J(\u001D\u000Bå©ÊôèÂ\u0084øÕÏª¨¹¾\u008C\u009D\u0091\u0083\u0097ic:]KEUdG6867\"\u0007\u001D\u0013?èäðÊÔÈÜÐ", "0t~\tÔýþýVÌ"));
    }
}
