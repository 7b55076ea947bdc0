/*
 * Provides file-system and zip helpers. Static methods delete files and directories, move or copy
 * a file, move a whole directory tree with a copy fallback, and write streams into zip entries.
 * Instance methods write a stream into a stored item's data stream at an offset and open folders
 * through the path provider and native utilities. Most text, including the public name fields
 * built once in the static constructor, is produced at run time by Unscramble. The Try methods log
 * failures and return false instead of throwing, while the zip and offset-write paths retry failed
 * steps before letting the exception escape.
 */
using System.Security.Cryptography;

using WelreLio.__x_x_x_x_x___xx_x___x__.__x___x_x_xxx___x_xx_x_;
using WelreLio.__x_x_x_x_x___xx_x___x__.__xxx____xx__x_x___x_xx_;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xxx_x__x_x_x__x_xxx_x;
using WelreLio.__x___x___xx__x_x_xxxxx._xx_xx__xxx_xx___xx_xxx;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x;

using Humanizer;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

using Microsoft.EntityFrameworkCore;

using Newtonsoft.Json;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__ {
    /// <summary>
    /// The static members need no instance; only WriteStreamAtOffset, ShowRootFolder and
    /// ShowItemFolder use the three services passed to the constructor.
    /// </summary>
    public class FileHelper {
        private static readonly WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger Logger;
        /// <summary>
        /// Each of these name fields is assigned once by the static constructor and cannot change
        /// afterwards.
        /// </summary>
        public static readonly string Name1;
        public static readonly string Name2;
        public static readonly string Name3;
        public static readonly string Name4;
        public static readonly string Name5;
        public static readonly string NoteFileNamePrefix;
        public static readonly string Name6;
        public static readonly string Name7;
        public static readonly string Name8;
        public static readonly string DataStreamName;
        public static readonly string Name9;
        public static readonly string Name10;
        public static readonly string Name11;
        public static readonly string Name12;
        public static readonly string Name13;
        public static readonly string Name14;
        public static readonly string Name15;
        public const int MaxPathLength = 260;
        public const int MaxDirectoryPathLength = 247;
        private readonly __x_xxxxx_xxxx__x_x_ _pathProvider;
        private readonly WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.ISyncDataStore _syncDataStore;
        private readonly INativeCoreUtilities _nativeCoreUtilities;

        /// <summary>
        /// Runs once before the class is first used. It builds the logger and every name field
        /// through Unscramble, then registers the code-pages encoding provider so
        /// Encoding.GetEncoding can return legacy code pages on .NET Core and later.
        /// </summary>
        static FileHelper() {
            Logger = WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(Unscramble("", ""));
            Name1 = Unscramble("\u0080×Î¹", "È.Bu");
            Name2 = Unscramble("-\u001B\u0015åô", "LÍÐ\u0080.f5,ºú");
            Name3 = Unscramble("b7;\u0015\t", "Á\u0017#PWå");
            Name4 = Unscramble("\u009E\u009E/`}vy@_", "");
            Name5 = Unscramble("Ìæäòí", "");
            NoteFileNamePrefix = Unscramble("kCG_2", "öhad#·Ë");
            Name6 = Unscramble("q\\)#z+\u000C\u000E", "¹\u001Dgù\u009CZ×");
            Name7 = Unscramble("H\\P&p~w", "@\u0092\u0085Õ");
            Name8 = Unscramble("ÜØÝ¤\u00A0ý¸\u0093\u0092", "®\n\u009A]Uí\u007F");
            DataStreamName = Unscramble("\u0006\u001Eïæäò°ÇÞÉ", "");
            Name9 = Unscramble("qlxwRH@RL", "ö\u00AD3.");
            Name10 = Unscramble("rm\u007FvQI_SOj;<>", ")¨\u0010#\u0090´á±h");
            Name11 = Unscramble("×ÉÃÕ³¼\u0090", "QùX\u0002L\u0099\\");
            Name12 = Unscramble("COA]m \"71", "");
            Name13 = Unscramble("", "xZDL½");
            Name14 = Unscramble("¬Ëâö÷ËøÛß¬\u00AD", "UÎxå\u001C¬Þ\u0084Ý0³iQ");
            Name15 = Unscramble("", "\"ë?öOø\u00ADÆ");
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

        }
        /// <summary>
        /// Builds the name from NoteFileNamePrefix plus an extension chosen by format. Markdown and
        /// plain text only set the extension and reach the concatenation below, while both
        /// rich-note formats return a complete name directly without the prefix. Any other value
        /// throws, with the format appended to the message.
        /// </summary>
        public static string GetNoteFileName(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__ format) {
            string extension = null;
            switch (format) {
                case WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.MarkdownText: extension = Unscramble("O\u0005\u000B",
                  "\u0091¯{¤H»3\u0016ãu\u0081¨H");
                    break;
                case WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.PlainText: extension = Unscramble("\u000ESVA",
                  "");
                    break;
                case WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.RichNoteWithNoParagraphGaps :
                case WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.RichNoteWithParagraphGaps: return
                  Unscramble("ÄÞÌÚµã¼¯\u008F\u0085", "\u0019]Èk0F-5¾cë");
                default: throw new System.Exception(Unscramble("BpNB\\M/h\u00019)\u0001?\u000B\tå§", "") + $"{format}");

            }

            return NoteFileNamePrefix + extension;
        }
        public FileHelper(__x_xxxxx_xxxx__x_x_ pathProvider,
            WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x.ISyncDataStore syncDataStore, INativeCoreUtilities
            nativeCoreUtilities) {
            _pathProvider = pathProvider; _syncDataStore = syncDataStore; _nativeCoreUtilities
              = nativeCoreUtilities;
        }

        /// <summary>
        /// File.Delete does not throw for a missing file in an existing directory, so that case
        /// also returns true. Any exception is logged with the path and the exception text and
        /// becomes false.
        /// </summary>
        public static bool TryDeleteFile(string filePath)
        {

            try
            {
                System.IO.File.Delete(filePath);

            }
            catch (System.Exception e)
            {
                Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("æÀ\u0095ù»©´¨«\u008F\u0082\u009AÛtkb8|GXSS6i'?7\t\tS\u000Eóñæøú\u0084ßÝ\u0099¤¢¢°¨\u0086Ê\u0097\u0091lb.N", "Î\u0008ãì}a") + filePath + Unscramble("K'\u0004", "ÃV¶E\"n*\u0089ÃQ»Ð") + $"{e}", System.Array.Empty<object>()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// A path that does not exist counts as success. A recursive delete is tried first. On
        /// UnauthorizedAccessException it clears the read-only flag on every file below the
        /// directory and deletes again. When allowReadOnlyChanges is false, the rethrow below lands
        /// in the inner catch and is logged. Every failure ends in a log entry and false.
        /// </summary>
        public static bool TryDeleteDirectory(string directoryPath, bool allowReadOnlyChanges = true)
        {
            if (System.IO.Directory.Exists(directoryPath))
            {
                try
                {
                    System.IO.Directory.Delete(directoryPath, true);
                }
                catch (System.UnauthorizedAccessException)
                {
                    //we guess out of permission on the folder and its sub folders
                    try
                    {
                        //if we are not allow to touch readonly files, we break here
                        if (!allowReadOnlyChanges) throw;

                        // The search covers all subdirectories, but only files get their read-only
                        // flag cleared; directory attributes are left as they are.
                        foreach (string filePath in System.IO.Directory.EnumerateFiles(directoryPath, Unscramble("àÿò", ""), System.IO.SearchOption.AllDirectories))
                        {
                            System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
                            fi.IsReadOnly = false;
                        }
                        System.IO.Directory.Delete(directoryPath, true);
                    }
                    catch (System.Exception e)
                    {
                        Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble(".\u0018]ÁóñüÐÓÇÚÒã½°«ÿ\u0085\u008C\u0081\u009Ck~1owOAQ\u001B6;)>0\u0002L\u0007\u0015¡ìêúøÐÎ\u0092Ý©µ«¶¨\u008C\u0098\u0088Ø[", "") + directoryPath + Unscramble("À\u009E\u008B", "µ\u0011.¨±\u0008") + $"{e}", System.Array.Empty<object>()));
                        return false;
                    }
                }
                catch (System.Exception e)
                {
                    Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("Äâ³ßÙËÊÆÉ\u00AD¤¼ù\u0097\u0086\u009DÕ\u009Fe~uqT\u0007Y]U//q,-\u001F\u0004\u001A\u001C¢ýÿ·úÀÀÖÎ¤è«¿¯\u0081\u0088\u0086\u0096sq/M", "") + directoryPath + Unscramble("K'\u0004", "") + $"{e}", System.Array.Empty<object>()));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies a per-character XOR. The seed is the sum of the first four key characters, and
        /// character i is XORed with (seed + 7*i) % 255, because % binds tighter than ^. Key
        /// characters past the fourth have no effect. Example: a seed of 300 masks character 0 with
        /// 300 % 255 = 45 and character 1 with 307 % 255 = 52.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Runs action until it completes without throwing. After each failure it sleeps, counts,
        /// and rethrows once failures exceed maxRetries. With maxRetries 5 the action runs up to
        /// six times, and it sleeps after the sixth failure too before the exception escapes.
        /// </summary>
        private static void Retry(int maxRetries, int delayMilliseconds, System.Action action)
        {
            int attempts = 0; while (true) { try { action.Invoke(); } catch (System.Exception) { System.Threading.Thread.Sleep(delayMilliseconds); attempts++; if (attempts > maxRetries) { throw; } continue; } break; }
        }
        /// <summary>
        /// Opens the item's DataStreamName stream for writing through the sync data store. Opening
        /// is retried up to five extra times, 100 ms apart. The stream is disposed in the finally
        /// block even when the copy throws. If opening never succeeds, target stays null and the
        /// null-conditional call skips disposal.
        /// </summary>
        public void WriteStreamAtOffset(System.Guid itemId, long offset, System.IO.Stream
          source)
        {
            System.IO.Stream target = null; try {
                Retry(5, 100, () => { target = _syncDataStore.
                      ___x_x___x__xx___xx_x_x(itemId, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxxxx__xx_xx_xx__xx_.__x___xx_x__xx__x___x_x_, DataStreamName,
                       System.IO.FileAccess.Write, 0, 0); });

                // Existing bytes past offset are overwritten, not removed; the code only logs a
                // warning. Example: length 1,000 and offset 600 log an overlap of 400, and writing
                // starts at byte 600. Nothing here shortens the stream if source is shorter than
                // the overlap.
                if (target.Length > offset)
                {
                    Logger.__xxxx__x_x_x_xxx_x_x_x_(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("lH^M1%==A\u000C\n\u001A\tå«ôðÌÂ\u008EÙÙ\u00AD\u00AD¥°ÿ\u008F\u009EÔ", "è*ÀUI") + $"{target.Length:#,0}" + Unscramble("", "@ö¤¿\u0082¿¿në") + $"{target.Length - offset:#,0}" + Unscramble("\nSAK#>t=\r\u001BP\u0016^õãàóÕÁÀØ\u009D«\u00ADò", "") + $"{offset:#,0}" + Unscramble("\u0098", "s¾\u0004\u0080"), System.Array.Empty<object>()));
                }
                // CopyTo reads from source's current position, so the caller decides where in
                // source the copy begins.
                target.Position = offset; source.CopyTo(target);
            }
            finally { target?.Dispose(); }

        }

        public void ShowRootFolder()
        {
            // The path from the provider goes straight to OpenFolder; nothing here checks that it
            // exists.
            _nativeCoreUtilities.OpenFolder(_pathProvider.__x__x_xx_x___x_xx____());
        }
        public void ShowItemFolder(__x__x_xxxxxx_x__xx____ item)
        {
            // item is dereferenced directly, so it must not be null.
            _nativeCoreUtilities.OpenFolder(_pathProvider.__xx___xxx___x__x______x(item._______xxx__xx_______x_));
        }

        /// <summary>
        /// Both the two-argument File.Move and File.Copy refuse an existing destination. That case,
        /// like any other exception, is logged with source, destination and exception text and
        /// returned as false.
        /// </summary>
        public static bool TryMoveOrCopyFile(string sourcePath, string destinationPath,
          bool move)
        {
            try
            {
                if (move) System.IO.File.Move(sourcePath, destinationPath); else System.IO.File.Copy(sourcePath, destinationPath);
                return true;
            }
            catch (System.Exception e)
            {
                Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("u\\*%=-@\n\u0001\u0003\u0019£Ñê¨âû\u008DÀÔâ\u0092«æ£¸Ì¨\u00810tM", "\u000503Íñ*A|"),
                  new object[] { sourcePath, destinationPath, e.ToString() }));
                return false;
            }
        }
        /// <summary>
        /// First rejects, with a log entry and false, a source that is a file or does not exist and
        /// a destination that already exists as a file or directory. It then renames with
        /// Directory.Move unless a copy is forced, and otherwise recreates the tree and copies file
        /// by file. On success the source is deleted when deleteSource is true; on failure the
        /// destination is deleted.
        /// </summary>
        public static bool TryMoveDirectory(string sourcePath, string destinationPath, bool
          deleteSource = true, bool noCopyFallback = false, bool forceCopy = false)
        {
            if (System.IO.File.Exists(sourcePath)) { Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("", "X\u0018öÊ ¿É"), new object[] { sourcePath, destinationPath })); return false; }
            if (!System.IO.Directory.Exists(sourcePath))
            {
                Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("\u00118\u000E\t\u0001\u0001\\îåçý¿ýÖ\u0084Æ\u009Fé¤¸þ¾\u0097Â\u0087_'0DqP^P_a, 3.D\u0005\u001D\r\u00A0âöüï×\u0084", "Ý\u001D\u001B<-Þ¯âo"),
                  new object[] { sourcePath, destinationPath })); return false;
            }

            if (System.IO.Directory.Exists(destinationPath)) { Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("\u009C\u0087\u0083\u009A\u0094w*|wiC\ro@r4\rw*\nL(\u0001°õÒ¸½àÎÁÍ©©¯¡µ\u008C\u0084Ñ\u009Dxn}ao\r", ""), new object[] { sourcePath, destinationPath })); return false; }

            if (System.IO.File.Exists(destinationPath)) { Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("v]-$>,\u007F\u000B\u0002\u0002\u001E¢Òë§ãø\u008CÇÕá\u0093´ç\u00A0¹ÅÒ½d{{\u007FsE_[V.g+-5\u0010\u001E\u0002X\u001Eèé´òÑ\u0089Ñ\u0097Ø¬\u00A0¶ô", "û^\u0092HW{U"), new object[] { sourcePath, destinationPath })); return false; }

            //try moving directory by renaming.
            //if fails, then build a new directory and copy all files

            System.IO.DirectoryInfo sourceInfo = new System.IO.DirectoryInfo(sourcePath);
            System.IO.DirectoryInfo destinationInfo = new System.IO.DirectoryInfo(destinationPath);

            bool succeeded = false;
            System.IO.IOException moveException = null;

            // A rename always removes the source, so keeping the source requires the copy branch.
            if (!deleteSource) forceCopy = true;

            if (!forceCopy)
            {
                //try move the directory

                try { System.IO.Directory.Move(sourcePath, destinationPath); succeeded = true; }
                catch (System.IO.IOException ioException) { moveException = ioException; Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("\u0098À´\u0097\u0081\u0099i%[Ve_MPL7#>6\u007F\u0011\u000C\u0007[áèåðöÑ\u008CÄÒ¨¤ªö©\u0096\u0092\u009B\u0097f({y=IDD\\`\u001C5e!>J\u0005\u0017_Ýö¥æÿ\u0087\u0090çÑ¶¿º¸\u008D\u0091Ï\u0098\u0092q,grD\u0008\\WP!k$6\u000C\u0012\u0003\u0010R£ËåìúËÝÀÒ¬®ð£±Å\u0081\u009C\u008Cg)uyjLXZ_2h&89\r\u001D\u001B\u001Dõæâùå\u008D\u008AôÀÜ£½\u00A0²\u008D\u0087Ð\u009A\u009Bu~u|G\u0013\u0010L\u000C8", "sCHÚ½\u0010gø¤\u000B"), new object[] { sourcePath, destinationPath, moveException.Message })); }
                catch (System.Exception exception) { Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("üä\u0098«\u00AD\u0085\u008AÀ°\u0084gnbmIH@\u0015K\"9q;>\u0013\n\u001C\u000F¢þøþòÀ\u008CÇÈ¸¡¡±ý\u0090\u0084Ò\u0094n~j6F_\u001BOd`3!u\u0007\u0018[\u000C%Q¦ÈìøÇÙÄÞÑ«ì¾¿\u0092\u009B\u008E\u0091\u0098?,h(\\", "\u0001£û\u001D{UýÊ"), new object[] { sourcePath, destinationPath, exception.Message })); }
            }

            // Only an IOException from the move enables the fallback. Any other exception leaves
            // moveException null and succeeded false, so the method skips copying and goes
            // straight to the destination cleanup.
            if (forceCopy || (!noCopyFallback && moveException != null))
            // move the directory failed, we copy the directory
            {
                // Creating the root first covers a source with no subdirectories, which the loop
                // below would never create.
                System.IO.Directory.CreateDirectory(destinationInfo.FullName);
                try
                {
                    //create all of the directories
                    foreach (string directory in System.IO.Directory.EnumerateDirectories(sourcePath,
                      Unscramble("Í", "¯_A\u0097!x\u0084È"), System.IO.SearchOption.AllDirectories))
                    {
                        // The relative part drops the source's full path plus one separator.
                        // Example: source /data/src and entry /data/src/x/y give a start index of
                        // 10 and the result x/y.
                        string relativeDirectory = directory.Substring(sourceInfo.FullName.Length + 1);
                        // All directories are created before any file is copied, so every
                        // File.Copy target folder already exists.
                        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(destinationInfo.FullName, relativeDirectory));
                    }

                    //copy all the files
                    foreach (string file in System.IO.Directory.EnumerateFiles(sourcePath,
                      Unscramble("4", "r&\u0095ï1\\\u0082"), System.IO.SearchOption.AllDirectories))
                    {
                        string relativeFile = file.Substring(sourceInfo.FullName.Length + 1);
                        // File.Copy without overwrite throws on an existing file, which aborts the
                        // remaining copies and leaves succeeded false.
                        string destinationFile = System.IO.Path.Combine(destinationInfo.FullName, relativeFile); System.IO.File.Copy(file, destinationFile);
                    }
                    succeeded = true;
                }
                catch (System.Exception exception)
                {
                    Logger.__xxxx__x__xxxxx__xxx(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("Äâ³ßÙËÊÆÉ\u00AD¤¼ù\u0097\u0086\u009DÕ\u009Fe~uqT\u0007Y]U//q,-\u001F\u0004\u001A\u001C¢ýÿ·óÊÚÖ\u009A¨¦«¿«\u008D\u008F\u0087\u0098m(jxiM_[\\3g('3\u000EJ*\u0003OûÐ´ïÍ\u0089ëÌ\u008F¸\u0091ýú¤\u0090\u008C\u0093\u008Dqe|t\u0001EJEN%,7c@\u001C\\\u0008", ""), new object[] { sourcePath, destinationPath, exception.Message }));
                }
            }

            if (succeeded)
            {
                // After a successful rename the source is already gone, so this call finds nothing
                // and returns true. After a copy it removes the original tree, clearing read-only
                // flags if needed. Its result is not checked, so a failed source delete still
                // returns true.
                if (deleteSource) // moved the folder but not copy
                {
                    TryDeleteDirectory(sourcePath, true /* allow to touch readonly files */);
                }
            }
            else
            {
                // Removes whatever a partial copy left behind. After a failed rename the
                // destination was verified absent earlier, so the call normally finds nothing.
                TryDeleteDirectory(destinationPath, true /* allow to touch readonly files */);
            }

            return succeeded;
        }

        public static void AddToZip(ZipOutputStream zipStream, string
          entryName, string filePath)
        { using (System.IO.FileStream e = System.IO.File.OpenRead(filePath)) { AddToZip(zipStream, entryName, e, 6); } }

        public static void AddToZip(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream,
          string entryName, System.IO.Stream source, int compressionLevel = 6)
        {
            // CleanName normalises the entry name before the entry is started; the level set next
            // applies to the data written after it.
            ZipEntry entry = new ZipEntry(ZipEntry.CleanName(entryName)); zipStream.PutNextEntry(entry);
            zipStream.SetLevel(compressionLevel);
            // Data is read in chunks of up to 50,000 bytes until Read returns 0, so an empty
            // source produces an empty entry.
            byte[] buffer = new byte[50000]; int bytesRead;

            while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                // The counters and delay reset for every chunk, so retries on one chunk do not
                // lengthen the waits for the next.
                int attempts = 0;
                bool written = false;
                int delayMilliseconds = 1000;

                // Each chunk gets up to nine write attempts. Delays double from 1,000 ms and cap
                // at 30,000 ms, giving waits of 1, 2, 4, 8, 16, 30, 30 and 30 seconds before the
                // ninth failure is rethrown. The loop condition never ends the loop by itself: it
                // ends either on a successful write or on that throw.
                while (attempts <= 8 && !written)
                {
                    try
                    {
                        zipStream.Write(buffer, 0, bytesRead);
                        written = true;
                    }
                    catch (System.Exception exception)
                    {
                        // if problem is not too many attempts, wait and try again
                        if (attempts == 8) { throw; }

                        Logger.__xxxx__x_x_x_xxx_x_x_x_(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("q{ioRZEI7\u0019%*:\u0007\0Z,ðàäò¾ÀÔÐß±¼¦¹³Ä", "Õ=é\u000EéeÒm") + $"{exception}" + Unscramble("", "") + $"{attempts}" + Unscramble("ÄÑ«lbkeuMM\u0011^P4m", "§\u001B_Èäºá\u0011") + $"{delayMilliseconds}" + Unscramble("", ""),
                        System.Array.Empty<object>()));
                        System.Threading.Thread.Sleep(delayMilliseconds);
                        attempts++; delayMilliseconds = System.Math.Min(delayMilliseconds * 2, 30000);
                    }
                }

                // A nonzero count here means the chunk was written only after retrying, so a
                // warning records how many attempts failed.
                if (attempts > 0)
                {
                    Logger.__xxxx__x_x_x_xxx_x_x_x_(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Unscramble("MW5\u0003&.\u0011\u001D\u001B%\töîóô\u008EðÜÜÈ¦ê£½¼\u0089\u009B\u0091\u0089fn1mlOCS\u001B", "") + $"{attempts}" + Unscramble("\\ñïåêöÃÞ\u009A", "ç^1\u0005\u001E\u000C"), System.Array.Empty<object>()));
                }

            }

            // The entry is closed only after every chunk is written; if a write is rethrown, this
            // line is not reached.
            zipStream.CloseEntry();
        }

    }

}
