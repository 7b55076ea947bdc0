/*
 * File and folder utilities that delete, move, copy and zip files, write attachment data into the
 * sync data store, and open data folders through native utilities. Their string constants and log
 * messages are computed at run time by the private Decode routine when the type is initialized.
 * Most static helpers catch exceptions, log them and report failure as a bool instead of throwing.
 * Two retry loops handle transient failures: Retry, used when opening the attachment stream, and a
 * backoff loop inside AddZipEntry. TryMoveDirectory falls back on copying and then calls
 * TryDeleteDirectory to clean up the source or a partial destination.
 */
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x
{
    /// <summary>
    /// Static members need no instance; the instance members need the path source, sync data store
    /// and native utilities passed to the constructor.
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Shared static logger used by every method here for warnings and errors.
        /// </summary>
        private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(Decode("", "3YýÊó7"));
        /// <summary>
        /// Each of these names is computed once by Decode while the type's static fields are
        /// initialized, before the static constructor body runs.
        /// </summary>
        public static readonly string FileName01 = Decode("\u0083ÖÉ¸", "ÜI*]");
        public static readonly string FileName02 = Decode("¨\u009C\u0090ax", "°lýÓã;\u0001Ê");
        public static readonly string FileName03 = Decode("\u001BX\">0", "$yPGÊV");
        public static readonly string FileName04 = Decode("", "õ@\"\u0091¤)Ì\u008B½");
        public static readonly string FileName05 = Decode("ÅýíÅÔ", ".\u00050(H û\u0004¤þP\u0002:");
        public static readonly string NoteFileNamePrefix = Decode("åÝÍ¥´", "");
        public static readonly string FileName07 = Decode("", "w\u008B¼\u0003");
        public static readonly string FileName08 = Decode("&.\"0fLE", "í+§\u007F");
        public static readonly string FileName09 = Decode("ÅßÔß©â±¨\u009B", "{¿\u009BÒN\u0003ÁÏ");
        public static readonly string AttachmentFileName = Decode("ÞÖ×®¼ªø¿\u0096\u0091", "");
        public static readonly string FileName11 = Decode("ôëýôïÇÝÑÉ", "Õ;¿²\u001CMc¾V");
        public static readonly string FileName12 = Decode("ÿîúñÔÊÂÜ²é¾»»", "ugò¸q");
        public static readonly string FileName13 = Decode("", "ôNg9+\u0007Q");
        public static readonly string FileName14 = Decode("", "");
        public static readonly string FileName15 = Decode("", "?Ú\"¦üíp{,pÄû");
        public static readonly string FileName16 = Decode("Ú¹qkxvKNHY^", "ö=\u009E\"s");
        public static readonly string FileName17 = Decode("", "áâ!yÆ");
        public const int MaxPathLength = 260;
        public const int MaxDirectoryPathLength = 247;
        private readonly _x_xxxx__x_______x_x__x_ _pathSource;
        private readonly WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx.ISyncDataStore _syncDataStore;
        private readonly INativeCoreUtilities _nativeUtilities;

        /// <summary>
        /// Registers the code-page encoding provider so that Encoding.GetEncoding can return legacy
        /// code pages, which .NET Core does not include by default; it runs once per process before
        /// the type is first used.
        /// </summary>
        static FileHelper() { System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance); }
        /// <summary>
        /// Markdown and plain text get NoteFileNamePrefix plus a format-specific extension. Both
        /// rich formats return one fixed name without the prefix. Any other value throws, with the
        /// format appended to the message.
        /// </summary>
        public static string GetNoteFileName(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_ noteFormat)
        {
            string extension = null;
            switch (noteFormat)
            {
                case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_.MarkdownText:
                    extension = Decode("e?=", "P2D\u0084NZ\u009AÎ=võ");
                    break;
                case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_.PlainText:
                    extension = Decode("\u0080ÁÄ·", "");
                    break;
                case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_.RichNoteWithNoParagraphGaps:
                case WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_.RichNoteWithParagraphGaps:
                    return Decode(">8*\0\u001F]\u0012õåã", "³VÌy\u009B9\u007F");
                default:
                    throw new System.Exception(Decode("©j`|vWI\u000E{S7/\u0005!/\u0003M", "u²¯%yøø") + $"{noteFormat}");
            }
            return NoteFileNamePrefix + extension;
        }
        /// <summary>
        /// Stores the three dependencies; only the instance methods below use them, and they are
        /// not checked for null here.
        /// </summary>
        public FileHelper(_x_xxxx__x_______x_x__x_ pathSource, WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx.ISyncDataStore syncDataStore, INativeCoreUtilities nativeUtilities)
        {
            _pathSource = pathSource;
            _syncDataStore = syncDataStore;
            _nativeUtilities = nativeUtilities;
        }
        /// <summary>
        /// Each character is XORed with ((seed + i * 7) % 255), where seed is the sum of the first
        /// four key characters. The remainder is taken before the XOR because % binds more tightly
        /// than ^. For example, with a seed of 400 the character at index 2 is XORed with (400 +
        /// 14) % 255 = 159. Characters of the key after the fourth are ignored.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum is cast to char, so it wraps modulo 65536 before the per-index offset is
            // added.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Returns false only when File.Delete throws, after logging the path and exception; a file
        /// that does not exist is not an error for File.Delete, so that case returns true.
        /// </summary>
        public static bool TryDeleteFile(string filePath)
        {
            try
            {
                System.IO.File.Delete(filePath);
            }
            catch (System.Exception ex)
            {
                Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("Éá¶ØÜÈ×É´®¡»ü\u0094\u008B\u0082Øcf{rtW\nFPV*(t/\u0010\u0010\u0019\u0019\u0019¥øüºÅÍÃÓÉ¡ë´°\u008C\u0082Î®", "") + filePath + Decode("9QR", "*×ítL6") + $"{ex}", System.Array.Empty<object>()));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true when the directory is already absent. A recursive delete is tried first. On
        /// access denial, when clearReadOnly is set, the read-only flag is cleared on every file
        /// the search pattern matches in all subdirectories, then the delete is tried again.
        /// </summary>
        public static bool TryDeleteDirectory(string directoryPath, bool clearReadOnly = true)
        {
            if (System.IO.Directory.Exists(directoryPath))
            {
                try
                {
                    System.IO.Directory.Delete(directoryPath, true);
                }
                catch (System.UnauthorizedAccessException)
                {
                    try
                    {
                        // Rethrowing here sends the access error to the inner catch below, so with
                        // clearReadOnly false the method logs and returns false instead of
                        // clearing flags.
                        if (!clearReadOnly)
                        {
                            throw;
                        }
                        foreach (string file in System.IO.Directory.EnumerateFiles(directoryPath, Decode("\u001E\u0015h", "rF\u001C_Î«\u0085NzØ"), System.IO.SearchOption.AllDirectories))
                        {
                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                            fileInfo.IsReadOnly = false;
                        }
                        System.IO.Directory.Delete(directoryPath, true);
                    }
                    catch (System.Exception ex)
                    {
                        Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("\u00137@\"\u0016\u0016\u0019óþø÷ñ\u0086ÚÕÈâª±¢¹\u008D\u0098Ó\u008Dj`|r>Q^JS//o\"2D\u000F\u0017\u0015åóëµøÊØÔÛË©¿\u00ADû¹", "") + directoryPath + Decode("À\u009E\u008B", "î\u0012| \u0002") + $"{ex}", System.Array.Empty<object>()));
                        return false;
                    }
                }
                catch (System.Exception ex)
                {
                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("\u001F\u000BL6\u0002âíÿâôËÅ\u0092Î¡´î¶½\u0096\u008D\u0099\u008C pf|pF\nEJF/#3{\u0016\u0006P\u0013\u001Bééçÿ\u0081ÌÆÄØ§¿½«\u0099Çµ", "l\u0004p} ã") + directoryPath + Decode("&¸©", "(Ú\rk\u000E_\u00A0\u00ADõ") + $"{ex}", System.Array.Empty<object>()));
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Calls the action until it succeeds. It sleeps after every failure, including the last
        /// one, and rethrows once the failure count exceeds maxRetries, so the action runs at most
        /// maxRetries + 1 times. With (5, 100) that is six calls and 600 ms of sleeping before the
        /// sixth exception escapes.
        /// </summary>
        private static void Retry(int maxRetries, int delayMilliseconds, System.Action action)
        {
            int attempts = 0;
            while (true)
            {
                try
                {
                    action();
                }
                catch (System.Exception)
                {
                    System.Threading.Thread.Sleep(delayMilliseconds);
                    attempts++;
                    if (attempts > maxRetries)
                    {
                        throw;
                    }
                    continue;
                }
                break;
            }
        }
        /// <summary>
        /// Opens the attachment's write stream from the sync data store through Retry. It then
        /// writes source starting at offset and disposes the stream even if the copy fails.
        /// </summary>
        public void WriteAttachmentData(System.Guid attachmentId, long offset, System.IO.Stream source)
        {
            // Kept outside the lambda so that finally can dispose whatever stream the successful
            // attempt opened; if every attempt fails it stays null and the null-conditional skips
            // disposal.
            System.IO.Stream target = null;
            try
            {
                Retry(5, 100, () =>
                {
                    target = _syncDataStore.__x_____xxxx___x__xxxx_(attachmentId, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x._xx____xxxx_x____x_xx_x, AttachmentFileName, System.IO.FileAccess.Write, 0L, 0L);
                });
                // The stream already extends past offset, so the copy will overwrite the bytes
                // from offset onward. The warning logs the current length, the number of bytes
                // past offset and the offset itself. Nothing here shortens the stream.
                if (target.Length > offset)
                {
                    Logger._x__xxx_xx_______x_xxxx_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("", "U\u00054ÉÑàÖtÖ") + $"{target.Length:#,0}" + Decode("", "Ç]Õ¥\u0096n*§\u0082+*") + $"{target.Length - offset:#,0}" + Decode("°õçÑÉÀ\u009A§§½ö¼Ä\u009B\u009D\u008Ah|fys\u0004DT\u0019", "") + $"{offset:#,0}" + Decode("{", ""), System.Array.Empty<object>()));
                }
                target.Position = offset;
                source.CopyTo(target);
            }
            finally
            {
                target?.Dispose();
            }
        }
        /// <summary>
        /// Asks the native utilities to open the folder whose path the path source returns.
        /// </summary>
        public void OpenDataFolder()
        {
            _nativeUtilities.OpenFolder(_pathSource._x__xx__xx_x_xxxx___xxxx());
        }
        /// <summary>
        /// Same as OpenDataFolder, but the path comes from the path source based on a member of the
        /// given item.
        /// </summary>
        public void OpenItemFolder(_xxx____xx_____xx___x_ item)
        {
            _nativeUtilities.OpenFolder(_pathSource.___xx____xxxx_x_x__xx_(item._x______x_____x_xxx__xx_));
        }
        /// <summary>
        /// These File.Move and File.Copy overloads do not overwrite, so an existing destination
        /// raises an exception, which is logged along with the two paths before false is returned.
        /// </summary>
        public static bool TryMoveOrCopyFile(string sourcePath, string destinationPath, bool move)
        {
            try
            {
                if (move)
                {
                    System.IO.File.Move(sourcePath, destinationPath);
                }
                else
                {
                    System.IO.File.Copy(sourcePath, destinationPath);
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("t_+\"<.A\u0005\0\0\u0018¤Ðé©Ýú\u008EÁÓã\u0091ªé¢»Í¯\u00801wL", "'ø¸^ß\u00179¦Q×TzL"), new object[] { sourcePath, destinationPath, ex.ToString() }));
                return false;
            }
        }
        /// <summary>
        /// Refuses, with a log entry and false, when the source is a file or missing, or when the
        /// destination already exists as a directory or a file. It then moves the directory or
        /// copies it file by file. Finally it removes the source after success when deleteSource is
        /// set, or removes the destination after failure.
        /// </summary>
        public static bool TryMoveDirectory(string sourcePath, string destinationPath, bool deleteSource = true, bool noCopyFallback = false, bool forceCopy = false)
        {
            if (System.IO.File.Exists(sourcePath))
            {
                Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("", "uëÔ±¼ô"), new object[] { sourcePath, destinationPath }));
                return false;
            }
            if (!System.IO.Directory.Exists(sourcePath))
            {
                Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("y &!9)D\u0006\u001D\u000Få§Õî¬Þ÷\u0091ÌÐæ\u0096¯ê\u009F´Þ×\u00ADixfxG\tTX[6l=5\u0015H\n\u000E\u0014÷ÿ¼", ""), new object[] { sourcePath, destinationPath }));
                return false;
            }
            if (System.IO.Directory.Exists(destinationPath))
            {
                Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("", "\u008Eu\u0086ãã,"), new object[] { sourcePath, destinationPath }));
                return false;
            }
            if (System.IO.File.Exists(destinationPath))
            {
                Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("", ""), new object[] { sourcePath, destinationPath }));
                return false;
            }
            System.IO.DirectoryInfo sourceInfo = new System.IO.DirectoryInfo(sourcePath);
            System.IO.DirectoryInfo destinationInfo = new System.IO.DirectoryInfo(destinationPath);
            bool succeeded = false;
            System.IO.IOException moveError = null;
            // Keeping the source is only possible by copying, so deleteSource false always forces
            // the copy path.
            if (!deleteSource)
            {
                forceCopy = true;
            }
            if (!forceCopy)
            {
                try
                {
                    System.IO.Directory.Move(sourcePath, destinationPath);
                    succeeded = true;
                }
                catch (System.IO.IOException ex)
                {
                    moveError = ex;
                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("Õ»ñÐÄÒÓë\u0085\u009C\u009F\u0099\u008B\u008A\u0086\u0089lc}:VI\\\u0016^%>51\u0014G\u0019\u001D\u0015ïï±ìíßÄÚÜâ½¿÷³\u008A\u009A\u0096ÚYr jC\u0005X\\\u001A\u001A3~+\0JK\"\u0016óôç÷ðÚ\u008Aß×Ëæ¹¼¾Â\u009A\u0091\u009A\u009B&{{wWDU\u0019\u001E\u00048'?\u000C\u0018\u001B\u001F\u0013ã«æö\u0080ÊÁÃÙã¯¿¬¶\u0092\u0084\u0091\u0088#c\u007F|vPDPN#%<.pE)\u000B\u0019äøûÿòÊ\u008BßÜ³´¯²¹ÙÊ\u008AÊ}", ""), new object[] { sourcePath, destinationPath, moveError.Message }));
                }
                catch (System.Exception ex)
                {
                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("¶ÞUt`~O\u0007uO] <'3\u000E\u0006O\u0001\u001C÷«ñøÕÀÆÁ\u009C´¢¸´ºÆ\u0099\u0086\u0082jdv8kI\rYT4,p\u000C%U\u0011.Zõç¯Íæ\u0095Öï\u0097à\u0082¶¶¹\u0093\u009E\u0098\u0097n'cpoPKV]\u0005f6f&", "N¢ò\u0014Á"), new object[] { sourcePath, destinationPath, ex.Message }));
                }
            }
            // Copying runs when forced, or when the move failed with an IOException and the
            // fallback is allowed.
            if (forceCopy || (!noCopyFallback && moveError != null))
            {
                System.IO.Directory.CreateDirectory(destinationInfo.FullName);
                try
                {
                    foreach (string directory in System.IO.Directory.EnumerateDirectories(sourcePath, Decode("Ë", ""), System.IO.SearchOption.AllDirectories))
                    {
                        // Strips the full source path and its separator; for example, with a full
                        // source path of C:\data, the entry C:\data\a\b becomes a\b, which is then
                        // rebuilt under the destination.
                        string relativePath = directory.Substring(sourceInfo.FullName.Length + 1);
                        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(destinationInfo.FullName, relativePath));
                    }
                    foreach (string file in System.IO.Directory.EnumerateFiles(sourcePath, Decode("\u0082", ""), System.IO.SearchOption.AllDirectories))
                    {
                        string relativeFile = file.Substring(sourceInfo.FullName.Length + 1);
                        string targetFile = System.IO.Path.Combine(destinationInfo.FullName, relativeFile);
                        // Copy does not overwrite, so a file already present in the destination
                        // aborts the whole copy and counts as failure.
                        System.IO.File.Copy(file, targetFile);
                    }
                    succeeded = true;
                }
                catch (System.Exception ex)
                {
                    Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("", "ô0\"\nÎ\u001Fa}\u0088"), new object[] { sourcePath, destinationPath, ex.Message }));
                }
            }
            // After a successful move the source path is already gone, so TryDeleteDirectory
            // simply returns true; after a failure the destination is removed so that a partial
            // copy is not left behind.
            if (succeeded)
            {
                if (deleteSource)
                {
                    TryDeleteDirectory(sourcePath, true);
                }
            }
            else
            {
                TryDeleteDirectory(destinationPath, true);
            }
            return succeeded;
        }
        /// <summary>
        /// Opens the file for reading and adds it at compression level 6, closing the file when the
        /// entry is written or when writing throws.
        /// </summary>
        public static void AddZipEntry(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, string entryName, string filePath)
        {
            using (System.IO.FileStream fileStream = System.IO.File.OpenRead(filePath))
            {
                AddZipEntry(zipStream, entryName, (System.IO.Stream)fileStream, 6);
            }
        }

        /// <summary>
        /// Starts a new entry whose name ZipEntry.CleanName normalizes, sets the compression level,
        /// and streams source into the entry in 50,000-byte chunks until Read returns 0. The entry
        /// is closed only when every chunk has been written.
        /// </summary>
        public static void AddZipEntry(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, string entryName, System.IO.Stream source, int compressionLevel = 6)
        {
            ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(ICSharpCode.SharpZipLib.Zip.ZipEntry.CleanName(entryName));
            zipStream.PutNextEntry(entry);
            zipStream.SetLevel(compressionLevel);
            byte[] buffer = new byte[50000];
            int bytesRead;
            while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                int attempts = 0;
                bool written = false;
                int delayMilliseconds = 1000;
                // Each chunk gets up to nine write attempts. The sleeps after failures are 1, 2,
                // 4, 8, 16, 30, 30 and 30 seconds, because the delay doubles and is capped at
                // 30,000 ms. That is 121 seconds in all, and a ninth failure rethrows without
                // sleeping.
                while (attempts <= 8 && !written)
                {
                    try
                    {
                        zipStream.Write(buffer, 0, bytesRead);
                        written = true;
                    }
                    catch (System.Exception ex)
                    {
                        if (attempts == 8)
                        {
                            throw;
                        }
                        Logger._x__xxx_xx_______x_xxxx_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("\u000F\u0015óÅäìïÓÙçÏ°¬±ºð²\u009E\u009A\u008Eg)uo}@\\GS.&o", "\u0096Í7Ù+9_") + $"{ex}" + Decode("", "") + $"{attempts}" + Decode("", "³X²\u008FtÇ") + $"{delayMilliseconds}" + Decode("", "¥¶\u0003]ZOÂ"), System.Array.Empty<object>()));
                        System.Threading.Thread.Sleep(delayMilliseconds);
                        attempts++;
                        delayMilliseconds = System.Math.Min(delayMilliseconds * 2, 30000);
                    }
                }
                // Logs the number of failed attempts before the chunk was written; the attempt
                // count starts again at zero for the next chunk.
                if (attempts > 0)
                {
                    Logger._x__xxx_xx_______x_xxxx_(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("\u0002\u0016öÂáïÒÜÄäÊ·©²·Ï¿\u009D\u009F\u0089`,a\u007FBGYSO!/r,\u0013\u000E\0\u0012\\", "") + $"{attempts}" + Decode("", "µtXÎ¿Ñ\u0080c°\u0084"), System.Array.Empty<object>()));
                }
            }
            zipStream.CloseEntry();
        }
    }
}
