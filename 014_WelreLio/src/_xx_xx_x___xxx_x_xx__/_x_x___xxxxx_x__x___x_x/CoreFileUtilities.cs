/*
 * Provides file-system and archive helpers: deleting files and directory trees, moving or copying
 * files and directories, streaming data into zip entries, and writing a rendered image into a data
 * store. The Try-prefixed methods catch failures, log them through the shared Logger and return
 * false instead of throwing. The zip and image writers retry failing steps and let the exception
 * escape once retries run out. Instance methods depend on the context, data store and native
 * utilities given to the constructor. Strings are produced at run time by Decode, and the static
 * constructor creates the logger before any static member is used.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio._xx_xx_x___xxx_x_xx__;
using Logging = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x
{
    public class CoreFileUtilities
    {
        #region Fields
        /// <summary>
        /// Assigned in the static constructor, which runs after all the static field initializers
        /// below.
        /// </summary>
        private static readonly Logging.ILogger Logger;
        /// <summary>
        /// Each public string in this block is computed once by Decode when the type initializes,
        /// in textual order, before the static constructor body runs.
        /// </summary>
        public static readonly string Text01 = Decode("Ô`{j", "h´ ½í_éì\u0013Ñ=7ñìø|÷×");
        public static readonly string Text02 = Decode("", "");
        public static readonly string Text03 = Decode(".coa}", "qÙÄïl\u00016m\u0005o");

        public static readonly string Text04 = Decode("", "");
        public static readonly string Text05 = Decode("", "Æ^\u0008+");
        /// <summary>
        /// Prepended by GetSyncFileName to the suffix chosen for the two text sync types.
        /// </summary>
        public static readonly string SyncFilePrefix = Decode("VpRHG", "!ý÷\u0001lïQ-A\u001F?\u0094?ú²");

        public static readonly string Text06 = Decode("", "");
        public static readonly string Text07 = Decode("Ü¨¤ªìòË", "½1Xs\u001F");
        public static readonly string Text08 = Decode("ÏÅÒÙÓè¯¦¡", "%Çx>\u008FÑû");

        public static readonly string RenderedImageName = Decode("", "\nÂ8ÃØµ");
        public static readonly string Text09 = Decode("zuwNYQG[7", "");
        public static readonly string Text10 = Decode("åøÌËÞÔÌ¦¸ÿ¨±\u0081", "Ø\u008Au¹ åÛ");

        public static readonly string Text11 = Decode("\u0083\u009Dph|aC", "¥xÎ\u0005");
        public static readonly string Text12 = Decode("", "ú&DiZ+");
        public static readonly string Text13 = Decode("f\r$<\r\u0005K-èâãð", "&¯Ë¦\u008AqärX");

        public static readonly string Text14 = Decode("ßºrfg{HKO\\]", "ØRNxê{\"\u0098:D");
        public static readonly string Text15 = Decode("s{SEP_o!!02", "ßúoÌs\u0017GAç\u008F");

        public const int MaxPathLength = 260;
        public const int MaxDirectoryLength = 247;

        private readonly __xx_x_x__xxxx_xx__x____ _context;
        private readonly ISyncDataStore _dataStore;
        private readonly INativeCoreUtilities _nativeUtilities;

        /// <summary>
        /// Runs once, before the first use of the type. Registering CodePagesEncodingProvider makes
        /// code-page encodings available to Encoding.GetEncoding on runtimes that ship only a small
        /// default set.
        /// </summary>
        static CoreFileUtilities()
        {
            Logger =
                Logging._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(
                    Decode("àÓ§\u008B¢¶·\u008BÂ°\u0095pl>QwII`C2<*;s\"\u0002\u001E\u001CÍæàôûÆØ", "Pc¥[ôÈ\u0098ç"));

            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        }
        #endregion Fields

        #region Methods
        /// <summary>
        /// Maps a sync type to a file name. Markdown and plain text get SyncFilePrefix plus a
        /// type-specific suffix. Both rich-note variants return one fixed name with no prefix. Any
        /// other value throws, with the value appended to the message.
        /// </summary>
        public static string GetSyncFileName(____x_xx_xx__xxxx___x_._xxx_x_____xxx___x_____x syncType)
        {
            // Left null only on paths that return or throw before the concatenation at the end.
            string fileSuffix = null;
            switch (syncType)
            {
                case ____x_xx_xx__xxxx___x_._xxx_x_____xxx___x_____x.MarkdownText:
                    fileSuffix = Decode("\u0097\u00AD£", "Èü8»ô\u0094º)y");

                    break;

                case ____x_xx_xx__xxxx___x_._xxx_x_____xxx___x_____x.PlainText:
                    fileSuffix = Decode("ü\u00AD\u0098\u0093", "âj®ÖÆq\u0092â\u009E");

                    break;

                case ____x_xx_xx__xxxx___x_._xxx_x_____xxx___x_____x.RichNoteWithNoParagraphGaps:
                case ____x_xx_xx__xxxx___x_._xxx_x_____xxx___x_____x.RichNoteWithParagraphGaps:
                        return Decode("", "a¦çdA1ð\t¶$<");

                default:
                    throw new Exception(Decode("»\u009B\u0097jdew\0iAAY\u00173!=\u007F", "\u008Fi\u008Dh\u00A0·") +
                                        $"{syncType}");
            }

            return SyncFilePrefix + fileSuffix;
        }

        /// <summary>
        /// Stores the dependencies without checking them, so a null argument shows up only when an
        /// instance method uses it.
        /// </summary>
        public CoreFileUtilities(__xx_x_x__xxxx_xx__x____ context,
                       ISyncDataStore dataStore, INativeCoreUtilities nativeUtilities)
        {
            _context = context;
            _dataStore = dataStore;
            _nativeUtilities = nativeUtilities;
        }



        /// <summary>
        /// Any exception is logged with its full text and turns into false. A missing file still
        /// returns true, because File.Delete does not throw for a nonexistent file.
        /// </summary>
        public static bool TryDeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception e)
            {
                Logger._x_x__xxx_x_xxx_____xxxx(
                    Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        Decode("¬\u009AÛFrr}oRD[Ub>1$~\u0006\r\u0006\u001Déü¯áõÍÇ×\u0099´µ·¼²\u0084Ê\u0085\u0097 ckyyWO\u0011^V*(t\0", "¯÷2\u0014¯\u0095") +
                        filePath + Decode("G\u001B\u0008", "") + $"{e}"),
                    78);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the directory does not exist. It first tries a recursive delete. On
        /// UnauthorizedAccessException, and only if clearReadOnlyAttributes is set, it clears the
        /// read-only flag on each matching file in the tree and deletes again. Any other exception,
        /// or a failure of the second attempt, is logged and returns false.
        /// </summary>
        public static bool TryDeleteDirectory(string directoryPath,
                                                    bool clearReadOnlyAttributes = true)
        {
            if (Directory.Exists(directoryPath))
            {
                try
                {
                    Directory.Delete(directoryPath, true);
                }
                catch (UnauthorizedAccessException)
                {
                    try
                    {
                        // The rethrow lands in the catch below, so a disabled attribute clear
                        // still logs and returns false instead of escaping to the caller.
                        if (!clearReadOnlyAttributes)
                            throw;

                        var files = Directory.EnumerateFiles(directoryPath, Decode("$;6", ""),
                                                             SearchOption.AllDirectories);

                        foreach (var file in files)
                        {
                            var info = new FileInfo(file);
                            // Read-only files are a common cause of the access error, so the flag
                            // is cleared before the second recursive delete.
                            info.IsReadOnly = false;
                        }

                        Directory.Delete(directoryPath, true);
                    }
                    catch (Exception e)
                    {
                        Logger._x_x__xxx_x_xxx_____xxxx(
                            Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                                Decode("£\u0087Ð²\u0086ehdoKF^\u0017I$?s9\0\u001D\u0008\u001E\t¤üúðÌÂ\u008EÁÎº£¿¿ÿ\u0092\u0082Ô\u009Ffftlz\u0006I]I'*$8,\u001CL(", "") +
                                directoryPath + Decode("âüí", "ä!ÜÜ\u0086Ç&") + $"{e}"), 100);

                        return false;
                    }
                }
                catch (Exception e)
                {
                    Logger._x_x__xxx_x_xxx_____xxxx(
                        Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                            Decode("cG\u0010rF&)#.\u0008\u0007\u0001V\nåø²úÁÒÉÝÈã½¹±³\u0083Í\u0080\u0089zc\u007F\u007F?RB\u0014_'%5#;E\u0008\u001A\u0008äëûùïÝ\u008Bé", "") +
                            directoryPath + Decode("çûè", "LÆ&\u0081") + $"{e}"), 104);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Calls action until it completes without throwing, sleeping after every failure, so at
        /// most maxRetries + 1 calls happen. Example: Retry(5, 100, a) with a always failing calls
        /// a 6 times and sleeps 6 × 100 ms, including after the last failure. It then rethrows that
        /// last exception.
        /// </summary>
        private static void Retry(int maxRetries, int retryDelayMilliseconds,
                                     Action action)
        {
            int attempts = 0;
            while (true)
            {
                try
                {
                    action();
                }
                catch (Exception)
                {
                    Thread.Sleep(retryDelayMilliseconds);
                    attempts++;
                    if (attempts > maxRetries)
                        throw;
                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Opens a write stream for the item's rendered image from the data store, retrying the
        /// open up to 6 times. It seeks to position and copies source from its current position to
        /// its end. The finally block still runs when every open fails, and target is then null.
        /// </summary>
        public void WriteRenderedImage(Guid itemId, long position, Stream source)
        {
            Stream target = null;
            try
            {
                Retry(5, 100, () =>
                {
                    target = _dataStore.__x_xx__x_x_x__xx____(
                        itemId,
                        ____x_xx_xx__xxxx___x_.____xx_x___x____xxxxx_.___xx____xxx__x_xx_x__x_, RenderedImageName,
                        FileAccess.Write, 0L, 0L);
                });

                // This is only a warning, and the copy proceeds from position regardless. The
                // message reports the current length and the bytes lying beyond position, e.g. a
                // length of 1,000 at position 400 reports 600.
                if (target.Length > position)
                {
                    Logger._x_x__xx___x_x___x__xx_x(
                        Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                            Decode("%\u001F\u0007\u0006\u0008êäö¸ûÃÁÀÚâ¯¹»»Å\u0080\u0096\u0094e}x7wV\u000C", "¿qÙUçáß\u0081Qþæ\u008Fy") +
                            $"{target.Length:#,0}" + Decode("", "v\u0087\u0095°eM¾B") +
                            $"{target.Length - position:#,0}" +
                            Decode("\u008DÖÂ¶¬£÷¸\u008A\u009EÓ\u009B\"y\u007FdwQE\\Ta')v", "") + $"{position:#,0}" +
                            Decode("Û", "è&i}Và\u008D")), 137);
                }

                // Setting Position requires the data store's stream to be seekable. CopyTo then
                // writes from here onward.
                target.Position = position;
                source.CopyTo(target);
            }
            finally
            {
                target?.Dispose();
            }
        }

        /// <summary>
        /// Passes a value produced by the context to OpenFolder on the native utilities. Nothing is
        /// returned or checked.
        /// </summary>
        public void UpdateNativeSettings()
        {
            _nativeUtilities.OpenFolder(_context.__x_x__x_x__xxxx______x());
        }

        /// <summary>
        /// Works like the parameterless overload, except the context computes the value from one
        /// member of userPrefs. A null userPrefs throws NullReferenceException.
        /// </summary>
        public void UpdateNativeSettings(_xxxxxxxxxxxx__xx__xxx_ userPrefs)
        {
            _nativeUtilities.OpenFolder(_context.___xx______x__xx_x__xxx_(userPrefs.___x___x___xxxxxxx__xxxx));
        }

        /// <summary>
        /// Neither File.Move nor this File.Copy overload overwrites. An existing destination, like
        /// any other failure, is logged with both paths and returns false.
        /// </summary>
        public static bool TryMoveOrCopyFile(string sourcePath, string destinationPath,
                                                   bool move)
        {
            try
            {
                if (move)
                    File.Move(sourcePath, destinationPath);
                else
                    File.Copy(sourcePath, destinationPath);

                return true;
            }
            catch (Exception e)
            {
                Logger._x_x__xxx_x_xxx_____xxxx(
                    Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        Decode("", "÷\u008E)\u001BÍiü\u0012R"), sourcePath,
                    destinationPath, e.ToString()), 166);

                return false;
            }
        }

        /// <summary>
        /// Validates first, in this order: source is a file, source is missing, a destination
        /// directory exists, a destination file exists. Each case logs and returns false before
        /// anything is touched. It then tries Directory.Move unless copying was requested, and
        /// falls back to a recursive copy after an IOException. Success deletes the source only
        /// when deleteSource is set; failure deletes whatever was created at the destination.
        /// </summary>
        public static bool TryMoveDirectory(string sourcePath, string destinationPath,
                                                   bool deleteSource = true,
                                                   bool skipCopyOnMoveFailure = false,
                                                   bool copyInsteadOfMove = false)
        {
            if (File.Exists(sourcePath))
            {
                Logger._x_x__xxx_x_xxx_____xxxx(
                    Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("ÂéáøòÐ\u008BßÖ¶¢î\u008E§Ó\u0097¬Øth.Ng\u0012Wl\u0016\u001F\u0015\"!)\u0001\u000CP\u001E\r¥í³üÈÄÊ\u0098", ").´uÍ_\u0095@\""),
                    sourcePath, destinationPath), 174);

                return false;
            }

            if (!Directory.Exists(sourcePath))
            {
                Logger._x_x__xxx_x_xxx_____xxxx(
                    Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("", ""),
                    sourcePath, destinationPath), 178);

                return false;
            }

            if (Directory.Exists(destinationPath))
            {
                Logger._x_x__xxx_x_xxx_____xxxx(
                    Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("\u000C73\n\u0004\u0006Yíèøð¼øÑ\u0081Åâæ¹»û¹\u0092Á\u008A£(-P~Q]YY_1%<4A\r\u0017\u001F\u000Eðø¼", ""),
                    sourcePath, destinationPath), 182);

                return false;
            }

            if (File.Exists(destinationPath))
            {
                Logger._x_x__xxx_x_xxx_____xxxx(
                    Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("P{OF@B\u001D)$$<@<\u0015E\u0001Þªå÷¿ýÖ\u0085Æ\u009Fçð\u0093»\u0096\u0098\u009A\u0094c}yxp\u0005IKS2<<v<\n\u000FR\u0010ó§ïµúÊÆÔ\u0096", ""),
                    sourcePath, destinationPath), 186);

                return false;
            }

            var sourceInfo = new DirectoryInfo(sourcePath);
            var destinationInfo = new DirectoryInfo(destinationPath);

            var succeeded = false;
            IOException moveError = null;

            // Directory.Move always removes the source, so keeping it forces the copy path.
            if (!deleteSource)
                copyInsteadOfMove = true;

            if (!copyInsteadOfMove)
            {
                try
                {
                    Directory.Move(sourcePath, destinationPath);
                    succeeded = true;
                }
                catch (IOException ioException)
                {
                    // Only an IOException is recorded here. Other exceptions are logged but leave
                    // moveError null, so they skip the copy fallback and the method returns false.
                    moveError = ioException;

                    Logger._x_x__xxx_x_xxx_____xxxx(
                        Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("t\u001C\u00103%=2H$;>úêõçêÌÃÝ\u009A¶©¼ö¾\u0085\u009E\u0095\u0091u(x~tHN\u0012M2>';;C\u001E\u001EX\u0012éûñ»ùÒ\u0080Êãå¸¼úº\u0093Þ\u008B\u00A0+,CuR[FTQ=k<6\u0014G\u001A\u001D\u0019£ùðõú\u0086ÛÛ×·¤µùþ¤\u0098\u0087\u009Foyd~pB\u000CGUa%  8D\u000E\u001C\réóçðï\u0083ÃßÜÖ°¤°®\u0083\u0085\u009C\u008EÐ&HlxGYD^Q+l>?\u0012\u001B\u000E\u0011\u0018¾«é«Ý", ">wá\u009Dø\u0010-°ô¼3>"),
                        sourcePath, destinationPath, moveError.Message), 207);
                }
                catch (Exception exception)
                {
                    Logger._x_x__xxx_x_xxx_____xxxx(
                        Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("\u008Dó\u0089\u0098\u009C\u008A\u009BÓ@tp\u007FQ\\FYSd<3*@\u0004\u000F\0\u001Bëþ±ï÷ÏÁÑ\u009B¶»©¾°\u0082Ì\u0087\u0095\"d\u007Fa{\u0005wH\n<\u0015o\"2D0\tHýÚ\u00A0µÙÛÉÔÈË¯¢ºû\u008F\u008C\u0083\u0084\u009Fah.;Y\u001BM", ""),
                        sourcePath, destinationPath, exception.Message), 209);
                }
            }

            // Copies when copying was requested, or when the move failed with an IOException and
            // skipCopyOnMoveFailure is false.
            if (copyInsteadOfMove || (!skipCopyOnMoveFailure && moveError != null))
            {
                // Created before the try, so the destination root exists even when the source tree
                // has no entries.
                Directory.CreateDirectory(destinationInfo.FullName);

                try
                {
                    var directories = Directory.EnumerateDirectories(sourcePath, Decode("k", "À&;\u001F89\r\u0010¾jþÚ8S"),
                                                                    SearchOption.AllDirectories);

                    // Subdirectories are created before any file is copied, so each File.Copy
                    // finds its parent. Example: with source C:\data\src, the entry
                    // C:\data\src\a\b gives the relative path a\b, which is recreated under the
                    // destination's full name.
                    foreach (var entry in directories)
                    {
                        var relativePath = entry.Substring(sourceInfo.FullName.Length + 1); // +1 skips trailing slash
                        Directory.CreateDirectory(Path.Combine(destinationInfo.FullName, relativePath));
                    }

                    var files = Directory.EnumerateFiles(sourcePath, Decode("ç", "½ðTÊÀU"),
                                                         SearchOption.AllDirectories);

                    foreach (var file in files)
                    {
                        var relativePath = file.Substring(sourceInfo.FullName.Length + 1);
                        var newPath = Path.Combine(destinationInfo.FullName, relativePath);

                        // The first failing copy ends the loop. Files already copied are removed
                        // by the destination cleanup after the try.
                        File.Copy(file, newPath);
                    }

                    succeeded = true;
                }
                catch (Exception copyError)
                {
                    Logger._x_x__xxx_x_xxx_____xxxx(
                        Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("", "\u0003§¾\\5\u00A0"),
                            sourcePath, destinationPath, copyError.Message), 232);
                }
            }

            // The result of deleting the source is ignored, so a leftover source does not change
            // the return value. On failure, the destination tree is removed; it was absent when
            // the call began.
            if (succeeded)
            {
                if (deleteSource)
                    TryDeleteDirectory(sourcePath, true);
            }
            else
                TryDeleteDirectory(destinationPath, true);

            return succeeded;
        }


        /// <summary>
        /// Opens the file for reading and forwards it at compression level 6. The using block
        /// disposes the file stream, while zipStream stays open for further entries.
        /// </summary>
        public static void AddZipEntry(ZipOutputStream zipStream, string entryName,
                                    string filePath)
        {
            using (var fileStream = File.OpenRead(filePath))
            {
                AddZipEntry(zipStream, entryName, fileStream, 6);
            }
        }

        /// <summary>
        /// Starts an entry whose name is normalized by ZipEntry.CleanName and sets the compression
        /// level. It then copies source in chunks of up to 50,000 bytes and closes the entry once
        /// Read returns 0. The caller owns both streams; neither is disposed here.
        /// </summary>
        public static void AddZipEntry(ZipOutputStream zipStream, string entryName,
                                    Stream source, int compressionLevel = 6)
        {
            var entry = new ZipEntry(ZipEntry.CleanName(entryName));
            zipStream.PutNextEntry(entry);
            zipStream.SetLevel(compressionLevel);

            int bytesRead, bufferSize = 50000;
            byte[] buffer = new byte[50000];
            while ((bytesRead = source.Read(buffer, 0, bufferSize)) > 0)
            {
                var noTries = 0;
                var written = false;
                var delay = 1000;
                // Each chunk gets up to 9 write attempts, with noTries and delay reset for every
                // chunk. The delay doubles after each failure and is capped at 30,000 ms. A chunk
                // that never writes sleeps 1,000, 2,000, 4,000, 8,000 and 16,000 ms, then 30,000
                // ms three times (32,000 capped), 121,000 ms in total. The ninth failure rethrows
                // without sleeping.
                while (noTries <= 8 && !written)
                {
                    try
                    {
                        zipStream.Write(buffer, 0, bytesRead);
                        written = true;
                    }
                    catch (Exception exception_)
                    {
                        if (noTries == 8)
                            throw;

                        Logger._x_x__xx___x_x___x__xx_x(
                            Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("", "O\u001B\u0010 r\u008AÚhÎÚØF") +
                            exception_ + Decode("", "") +
                            noTries + Decode("ÌÉ£\u009B\u009Bc}}uE\tVXLe", ":l3\tgp[\u0010Ù};Û") +
                            delay + Decode("2xNC\u000EBU/&q*:\u0012\u001F\rU", "")), 284);

                        Thread.Sleep(delay);
                        ++noTries;

                        delay = Math.Min(delay * 2, 30000);
                    }
                }

                // Logged only when this chunk needed retries and then succeeded, since a ninth
                // failure has already thrown.
                if (noTries > 0)
                    Logger._x_x__xx___x_x___x__xx_x(
                        Logging._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("cIWa@H3?%\u000B+\u0014\u0008\u0015\u0016¬ÞâþêÀ\u008CÁß¢§¹³¯\u0081\u008FÒ\u008Craaq=", "") +
                            noTries + Decode("", "")), 292);
            }

            zipStream.CloseEntry();
        }

        /// <summary>
        /// XORs each character of encoded with a position-dependent mask. The key is the sum of
        /// seed[0] to seed[3], cast to a 16-bit char; later seed characters are ignored. Character
        /// i uses (key + 7i) mod 255, so only the low 8 bits of each character change. Example: a
        /// key of 300 gives the mask 59 at i = 2. Since XOR undoes itself, applying Decode twice
        /// with one seed restores the input.
        /// </summary>
        private static string Decode(string encoded, string seed)
        {
            var key = (char)(seed[0] +
                seed[1] +
                seed[2] +
                seed[3]);
            var chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (char)((key + i * 7) % 255));
            }
            return new string(chars);
        }

        #endregion Methods
    }
}
