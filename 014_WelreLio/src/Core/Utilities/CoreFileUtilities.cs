/*
 * Static helpers for deleting, moving and copying files and directories, and for writing a stream
 * into a zip entry, sit beside instance methods that write into the sync data store and report
 * progress. The static constructor runs once before any member is used: it fills the name fields
 * by passing fixed string pairs through Decode and registers the code-page encoding provider.
 * WriteToStore uses the private Retry helper to open the store stream. File and directory failures
 * are logged and turned into false return values rather than thrown. AddZipEntry retries each
 * chunk write itself.
 */
using System;
using System.IO;
using System.Threading;
using WelreLio.Core.Model;
using WelreLio.Core.Sync;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.Utilities
{
    public class CoreFileUtilities
    {
        private static readonly ILogger _logger;

        /// <summary>
        /// Each of these name fields is set once in the static constructor from a Decode call and
        /// never reassigned.
        /// </summary>
        public static readonly string KnownName01;
        public static readonly string KnownName02;
        public static readonly string KnownName03;
        public static readonly string KnownName04;
        public static readonly string KnownName05;
        /// <summary>
        /// GetNoteFileName joins this base name with a per-type extension.
        /// </summary>
        public static readonly string NotesFileBaseName;
        public static readonly string KnownName07;
        public static readonly string KnownName08;
        public static readonly string KnownName09;
        /// <summary>
        /// WriteToStore passes this as the file name when it opens the attachment stream.
        /// </summary>
        public static readonly string SyncFileName;
        public static readonly string KnownName11;
        public static readonly string KnownName12;
        public static readonly string KnownName13;
        public static readonly string KnownName14;
        public static readonly string KnownName15;
        public static readonly string KnownName16;
        public static readonly string KnownName17;

        public const int MaxPath = 260; //WIN32 Constant 

        public const int MaxDirectoryPath = 247;

        /// <summary>
        /// These three collaborators come from the constructor and are used only by WriteToStore
        /// and the two progress methods; the static members never touch them.
        /// </summary>
        private readonly SyncProgressBuilder _progressBuilder;
        private readonly ISyncDataStore _dataStore;
        private readonly INativeCoreUtilities _nativeUtilities;

        static CoreFileUtilities()
        {
            _logger = LogManager.GetLogger(Decode("", "on¨Ø^T"));
            KnownName01 = Decode("#viX", "");
            KnownName02 = Decode("_IKKF", "!\r¢H\\c,");
            KnownName03 = Decode("\u00A0ñý×Ë", "\u0014«óÚ\u0084{");
            KnownName04 = Decode("@P\u0016+$10;\u0016", "Æ¾\n\u009D\u00ADô");
            KnownName05 = Decode("äÞÌÚµ", "k»´Î\u0004¦&é");
            NotesFileBaseName = Decode("", "VhÅâuJ3Iz");
            KnownName07 = Decode("Íèý÷\u008E×ÀÒ", "");
            KnownName08 = Decode("-;5\u0005]AZ", "K\u0006\u0083vÀ!");
            KnownName09 = Decode("mglwq\nI@C", "ôµµ\u00A0ÆÙHU\u0002ñÍ\u0003=");
            SyncFileName = Decode("0,=8*\0B\u0011\u0008û", "");
            KnownName11 = Decode("", ";¸C\u007F\u001E\u000Cª");
            KnownName12 = Decode("", "");
            KnownName13 = Decode("", "");
            KnownName14 = Decode("kwiE\u0005XJ/)", "");
            KnownName15 = Decode("¨ÏæúËÇ\u0089ãÖ\u00A0¡¶", " Ù}\u000FêøxV}\u0097-Ûú");
            KnownName16 = Decode("", "\u008E\u0011é«");
            KnownName17 = Decode("\u0095\u009Dvnmp2JDWW", "");

            // Registering this provider lets Encoding.GetEncoding return legacy code-page
            // encodings on .NET Core, which otherwise ships only the Unicode and ASCII family.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }

        public CoreFileUtilities(SyncProgressBuilder progressBuilder, ISyncDataStore dataStore, INativeCoreUtilities nativeUtilities)
        {
            _progressBuilder = progressBuilder;
            _dataStore = dataStore;
            _nativeUtilities = nativeUtilities;
        }

        /// <summary>
        /// For markdown and plain text the result is NotesFileBaseName plus an extension. Both
        /// rich-note types return a fixed name that does not use the base name. Any other enum
        /// value throws a plain Exception whose message ends with the value.
        /// </summary>
        public static string GetNoteFileName(NoteType noteType)
        {
            string extension = null;

            switch (noteType)
            {
                case NoteType.MarkdownText:
                    extension = Decode("îªª", "4<WøN¦\u008C£G");
                    break;

                case NoteType.PlainText:
                    extension = Decode("ú¯\u009A\u009D", "");
                    break;

                case NoteType.RichNoteWithNoParagraphGaps:
                case NoteType.RichNoteWithParagraphGaps:
                    // Returning here skips the concatenation at the end of the method, so these
                    // types never get the base name.
                    return Decode("", "·Ï\\\u0006|¨å");

                default:
                    throw new Exception(Decode("3\u0003\u001F\u0015íþþ·ÐÊØÖî¸¸ªö", "Úº\u0091?X´\u0084") + $"{noteType}");
            }

            return NotesFileBaseName + extension;
        }

        /// <summary>
        /// Opens the item's attachment stream, moves to offset and copies the rest of source from
        /// its current position into it. If the stream is already longer than offset, a warning is
        /// logged. For example, a length of 1,000 and an offset of 600 report 400 bytes past the
        /// offset. Those bytes are then overwritten from the offset onward, and this method does
        /// not shorten the stream.
        /// </summary>
        public void WriteToStore(Guid itemId, long offset, Stream source)
        {
            Stream target = null;

            try
            {
                // Retry with 5 allows six open attempts in total, with a 100 ms pause after each
                // failure. The lambda assigns the captured target, so the finally block can
                // dispose whatever stream was opened.
                Retry(5, 100, () => target = _dataStore.OpenStream(itemId, StoreFileKind.Attachment, SyncFileName, FileAccess.Write, 0L, 0L));

                if (target.Length > offset)
                    _logger.LogWarning(LogText.Format(Decode("ø¼¢¡\u00AD\u0089\u0089\u0089Õ\u0098agfx\0AGYYc&468\u0012\u0005T\u0012ñ©", "¡M&¨\u001EëØÅN") + $"{target.Length:#,0}" + Decode("@U5ääþêöÈÊ\u0094×£º¤÷", "²¾\rï]u[²MñÞ\u0001") + $"{target.Length - offset:#,0}" + Decode("ºÃÑÛÓÎä\u00AD½«À\u0086Î\u0085\u0093wbfpOI\u000EZZc", "#µÑïOI") + $"{offset:#,0}" + Decode("\u008C", "8eÁC\u009C\u008DqÔ§A0")), 137);

                // Sets the position so the copy starts exactly at offset, whatever the existing
                // length.
                target.Position = offset;
                source.CopyTo(target);
            }
            finally
            {
                // target stays null when every open attempt failed, so the null-conditional call
                // avoids a second exception that would hide the first.
                target?.Dispose();

            }
        }

        public void ReportIdleProgress()
        {
            _nativeUtilities.ReportProgress(_progressBuilder.CreateDefault());
        }

        /// <summary>
        /// Only progress.Stage is forwarded; the builder rebuilds the rest, so other fields of the
        /// argument are not reported.
        /// </summary>
        public void ReportProgress(SyncProgress progress)
        {
            _nativeUtilities.ReportProgress(_progressBuilder.Create(progress.Stage));
        }

        #region File/Directory operations

        /// <summary>
        /// Every exception, including one for a null or malformed path, is logged and becomes
        /// false. File.Delete does not throw for a missing file, so that case returns true.
        /// </summary>
        public static bool DeleteFile(string path)
        {
            try
            {
                File.Delete(path);
            }

            catch (Exception ex)
            {
                _logger.LogError(LogText.Format(Decode("`F\u000FsE'.\"-\t\u0008\0U\u000Bâù±ûþÓÊÜÏâ¾¸¾²\u0080Ì\u0087\u0088{`~p>QC\u0013^$$*\"8D\r\u001B\u0015å§Õ", "S\u0016Èî×]") + path + Decode("ý\u009D\u008E", "") + ex.ToString()), 78);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Neither call overwrites, so an existing destination makes File.Move or File.Copy throw,
        /// and the method returns false after logging.
        /// </summary>
        public static bool MoveOrCopyFile(string sourcePath, string destinationPath, bool move)
        {
            try
            {
                if (move)
                    File.Move(sourcePath, destinationPath);
                else
                    File.Copy(sourcePath, destinationPath);
            }

            catch (Exception ex)
            {
                _logger.LogError(LogText.Format(Decode("p[/& \"}\t\u0004\u0004\u001C\u00A0Üõ¥áþ\u008AÅ×\u009F\u009D¶å¦¿É«\u008CÌ{P", "æn;¢qB]x"), sourcePath, destinationPath, ex.ToString()), 166);

                return false;
            }


            return true;
        }

        /// <summary>
        /// A missing directory counts as success and returns true. A recursive delete that hits
        /// UnauthorizedAccessException clears the read-only flag on the enumerated files and
        /// deletes again; any other exception is logged and returns false.
        /// </summary>
        public static bool DeleteDirectory(string directoryPath, bool clearReadOnly = true)
        {
            if (Directory.Exists(directoryPath))
            {
                try
                {
                    Directory.Delete(directoryPath, true);
                }
                catch (System.UnauthorizedAccessException)
                {
                    try
                    {
                        // This rethrow happens inside the inner try, so the inner catch logs it
                        // and the method returns false instead of propagating the exception.
                        if (!clearReadOnly)
                            throw;

                        // The search covers every subdirectory, so read-only files at any depth
                        // are cleared before the second delete.
                        var files = Directory.EnumerateFiles(directoryPath, Decode("\u00A0¿²", "£¦ðOî00¹-"), SearchOption.AllDirectories);

                        foreach (string file in files)

                        {
                            var fileInfo = new FileInfo(file);

                            fileInfo.IsReadOnly = false;
                        }

                        Directory.Delete(directoryPath, true);
                    }

                    catch (Exception ex)
                    {
                        _logger.LogError(LogText.Format(Decode("", "Ã2fÙ£|#åG.MSÚJ") + directoryPath + Decode("'»¨", "") + ex), 100);

                        return false;
                    }
                }

                catch (Exception ex)
                {
                    _logger.LogError(LogText.Format(Decode("", "\u0084º¯¨Ù") + directoryPath + Decode("Î\u00A0\u0081", "´\u009FÓkJá]¡'É\u00898\u0090") + ex), 104);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs action until it succeeds, retrying on any exception type. It sleeps after every
        /// failure, the last one included, before rethrowing. With maxRetries 5 and 100 ms this
        /// means six calls and up to 600 ms of sleep.
        /// </summary>
        static void Retry(int maxRetries, int delayMilliseconds, Action action)
        {
            int retries = 0;
            while (true)
            {
                try
                {
                    action();
                }
                catch (Exception)
                {
                    Thread.Sleep(delayMilliseconds);
                    retries++;
                    // retries reaches maxRetries + 1 only on the final failure, and the bare throw
                    // keeps the original stack trace.
                    if (retries > maxRetries)
                        throw;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Only the first four key characters matter; their sum, cut to a char, is the seed. Each
        /// data character is XORed with (seed + index * 7) % 255, so only its low byte changes, and
        /// applying the same key twice restores the input. For example, with a seed of 300, index 2
        /// uses (300 + 14) % 255 = 59. Empty data yields an empty string.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);

            return new string(chars);
        }

        /// <summary>
        /// Fails with a log entry when the source is a file or missing, or when the destination
        /// already exists as a file or directory. Otherwise it tries Directory.Move and may fall
        /// back to a recursive copy. On success the source is deleted only when deleteSource is
        /// set; on failure the destination is removed.
        /// </summary>
        public static bool MoveDirectory(string sourcePath, string destinationPath, bool deleteSource = true, bool noCopyFallback = false, bool forceCopy = false)
        {
            if (File.Exists(sourcePath))
            {
                _logger.LogError(LogText.Format(Decode("ñØ®©¡¡ü\u008E\u0085\u0087\u009D \\u%a~\nEW\u001F\u001D6e&?GP$\u0011ðþðÿ\u0081ÁÜ\u0096Üä\u00AD»µ\u0085É", "æp+0Ø¬Ò"), sourcePath, destinationPath), 175);
                return false;
            }

            if (!Directory.Exists(sourcePath))
            {
                _logger.LogError(LogText.Format(Decode("\u000F24\u000F\u0007\u001BV\u0010ëý÷¹ûÜ\u009EÈáã¾¾ø\u0084\u009DÜ\u0089¦-*BwjTNQ\u001B&&5$~\u000B\u0003\u0007Zäðæåé\u008A", ""), sourcePath, destinationPath), 179);
                return false;
            }


            if (Directory.Exists(destinationPath))
            {
                _logger.LogError(LogText.Format(Decode("", "\u0081oA^qT\u000BÕ\u0017ë}"), sourcePath, destinationPath), 183);
                return false;
            }

            if (File.Exists(destinationPath))
            {
                _logger.LogError(LogText.Format(Decode("&\r\u001D\u0014îü¯ûòÒÎ\u0092â»÷³\u0088ü\u0097\u0085Ñ£{6sH2\u0003nTKK/#5/\u000B\u0006\u001EW\u001BýåàîÒ\u0088ÎØÙä¢¡ù\u0081Ç\u0088\u009C\u0090a%", "Ñ\u000F6N"), sourcePath, destinationPath), 187);
                return false;
            }


            DirectoryInfo sourceInfo = new DirectoryInfo(sourcePath);
            DirectoryInfo destinationInfo = new DirectoryInfo(destinationPath);

            bool succeeded = false;
            IOException moveException = null;

            // Keeping the source is only possible by copying, so deleteSource false always takes
            // the copy path and never calls Directory.Move.
            if (!deleteSource)
                forceCopy = true;

            if (!forceCopy)
            {
                try
                {
                    Directory.Move(sourcePath, destinationPath);
                    succeeded = true;
                }

                catch (IOException ex)
                {
                    // Only an IOException is recorded here, so only that kind of move failure can
                    // enable the copy fallback below; other exceptions are logged and leave the
                    // move failed.
                    moveException = ex;

                    _logger.LogError(LogText.Format(Decode("O5OZ^TU\u0011\u000F\u0002\u0011#\u0001\u000C\0\u0003\u0017êâ³íÀÛ\u008FÕÜ±¬º\u00ADÀ\u0090\u0086\u009C\u0090a+fkYN@R\u001C7%q50\u0010\u0008T ù¹íÊ¾ÑÃ\u0093áºù²\u008BóÄ»\u009D\u008Aramzd\u0004E]M`3&0|\u0010\u000B\u001C\u001D_ðâøîÏÌ\u009E\u0097ÿ±¸¶·\u0091\u009C\u0086\u0098\u009A%x|:LGYS\u001D!%&0\u0014\u000E\u000B\u0006\\êäõñéÏÉÁÚ®¥©ùþ\u00A0\u0094\u0090\u009Fr}yxp\u0005AVI2)(3gD\u0010@\u0004", "Í\u0012gÆÑ½A'5\u0002¬À\u0004"), sourcePath, destinationPath, moveException.Message), 208);
                }

                catch (Exception ex)
                {
                    _logger.LogError(LogText.Format(Decode("®Ö®|xvw\u000FmWUX4?;6\u000EG\u0019\u0014\u000F£éðíøÎÙ\u0094Ìª\u00A0¼²þ\u0091\u009E\u008A\u0093ln0cq\u0005A\\L$h\u0014-m\u00196R\rï§Õî\u00ADÞ÷\u009F\u0098ú¾®±«\u0096\u0080\u009F\u0099ÞkhghCNU\r\u001E>~.", "\u0013âB·JºÙ\u009A"), sourcePath, destinationPath, ex.Message), 210);
                }
            }


            if (succeeded == false)
            {
                // Copying happens when it was forced, or when the move threw IOException and
                // noCopyFallback is false.
                if (forceCopy || (!noCopyFallback && moveException != null))
                {
                    Directory.CreateDirectory(destinationInfo.FullName);
                    try
                    {

                        // Directories are created before files are copied, so every target folder
                        // exists first. The relative part is cut after the source's full name and
                        // its separator; for example, C:\a\b\c under C:\a gives b\c.
                        foreach (string directory in Directory.EnumerateDirectories(sourcePath, Decode("Á", ""), SearchOption.AllDirectories))
                        {
                            var relativeDirectory = directory.Substring(sourceInfo.FullName.Length + 1);

                            Directory.CreateDirectory(Path.Combine(destinationInfo.FullName, relativeDirectory));

                        }

                        foreach (string file in Directory.EnumerateFiles(sourcePath, Decode("M", ""), SearchOption.AllDirectories))
                            {
                                var relativeFile = file.Substring(sourceInfo.FullName.Length + 1);

                                var destinationFile = Path.Combine(destinationInfo.FullName, relativeFile);

                                // File.Copy does not overwrite here. Any failure jumps to the
                                // catch below, leaves succeeded false and leads to the partial
                                // destination being deleted.
                                File.Copy(file, destinationFile);
                            }

                        succeeded = true;
                    }

                    catch (Exception ex)
                    {
                        _logger.LogError(LogText.Format(Decode("Cg0RfFICN('!v*\u0005\u0018R\u001Aáòéýè\u0083ÝÙÑÓ£í\u00A0©\u009B\u0080\u009E\u0090Þrb4vM_U\u0017W+(:,\u0008\u000C\u001A\u0017\u0011¤îüíÉÓÇÐÏã¬£·²Æ¶\u008FË~W1lp\u0006vO\n?\u0014~w\u001B\u001D\u000F\u0016\nõáàø½ÉÎÁÊ¡\u00A0«ïü\u0098Ø\u008C", "\u001E\u001D{Kts#Ëè"), sourcePath, destinationPath, ex.Message), 233);
                    }
                }
            }


            // The result of DeleteDirectory is ignored, so a source that cannot be removed after a
            // successful copy still returns true.
            if (succeeded)
            {
                if (deleteSource)
                    DeleteDirectory(sourcePath, true);
            }

            else
                DeleteDirectory(destinationPath, true);

            return succeeded;
        }


        /// <summary>
        /// Opens the file read-only, writes it as one entry at compression level 6, and the using
        /// block closes the file even if writing throws.
        /// </summary>
        public static void AddZipEntry(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, string entryName, string filePath)
        {
            using (FileStream fileStream = File.OpenRead(filePath))

            {
                AddZipEntry(zipStream, entryName, fileStream, 6);
            }

        }

        /// <summary>
        /// Reads source in 50,000-byte chunks, retrying each chunk write up to nine times. The
        /// pause starts at one second and doubles up to a 30 s cap: 1, 2, 4, 8, 16, 30, 30 and 30
        /// s, or 121 s in all before the ninth attempt. A ninth failure is rethrown without
        /// sleeping.
        /// </summary>
        public static void AddZipEntry(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, string entryName, Stream source, int compressionLevel = 6)
        {
            // CleanName turns the given name into zip entry form before PutNextEntry starts the
            // entry.
            ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(ICSharpCode.SharpZipLib.Zip.ZipEntry.CleanName(entryName));


            zipStream.PutNextEntry(entry);

            zipStream.SetLevel(compressionLevel);

            byte[] buffer = new byte[50000];


            int bytesRead;


            while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                var attempt = 0;
                var written = false;
                var delay = 1000;

                // attempt runs from 0 to 8, so the inner loop makes at most nine write calls for a
                // chunk.
                while (attempt <= 8 && !written)
                {
                    try
                    {
                        zipStream.Write(buffer, 0, bytesRead);
                        written = true;
                    }


                    catch (Exception ex)
                    {
                        if (attempt == 8)
                            throw;

                        _logger.LogWarning(LogText.Format(Decode("", "}\u0013bÐ\u0096ïÁ«â") + ex.ToString() + Decode("", "") + attempt.ToString() + Decode("]ZÒäêóíÍÅÕ\u0099¦¨¼õ", "") + delay.ToString() + Decode("Ð\u0096\u0090b-crNE\u0010E[1>*t", "h´dou¹3\u000C54\\\u009E.")), 285);

                        Thread.Sleep(delay);

                        attempt++;

                        delay = Math.Min(delay * 2, 30000); // Increase the delay 

                    }
                }
                    // attempt counts the failed writes before the successful one, so this warning
                    // appears only when a chunk needed retries.
                    if (attempt > 0)
                        _logger.LogWarning(LogText.Format(Decode("\u0082iwA`hS_EkK4(56L>\u0002\u001E\nà¬áÿÂÇÙÓÏ¡¯ò¬\u0093\u008E\u0080\u0092Ü", "") + attempt.ToString() + Decode("\u000CA_5:&3.J", ":Ôö&Ýû")), 293);

                }

            // This is reached only after every chunk was written; an exception rethrown above
            // leaves the entry open.
            zipStream.CloseEntry();

        }

        #endregion


    }
}
