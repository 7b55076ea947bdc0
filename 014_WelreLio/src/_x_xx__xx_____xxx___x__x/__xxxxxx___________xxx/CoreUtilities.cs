/*
 * Helpers for files, directories and zip archives, plus two instance operations that rely on
 * injected services. The static helpers share one logger and report failures by logging and
 * returning false, not by throwing. Directory moves try an in-place move first and fall back to a
 * copy that recreates the folder tree. Zip entries are written chunk by chunk, and each chunk is
 * retried with growing delays. The instance methods need the constructor's dependencies: one
 * writes notes content into a stream from the sync store at a given offset, and the others pass
 * folders from the brain context to the native layer.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;
using System.Threading;
using WelreLio;
using WelreLio.___x_xx____xxx_xx___x_x.____x_xx_xx_____x_xxx;
using WelreLio.___x____xxx_x_x_____xx.__x__x___xxx_x_xx__x__;
using WelreLio.__xx____xx_x__x_xx____.__x_______x____x_x_xxx;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxx___xx__x_;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xxx__x_____xx_____xx_.____x_x_x__x___x_x_x_;
using WelreLio._x_xxx__x_____xx_____xx_._x_x_____x____x______;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio.__xxx_xx________xx_xxx__;
using WelreLio.__xxx_x_x_x__x_x__xxx__;
using _xx_x_x_xx_x_xx_xx_x.________xx__xxxxx_x_xx__xx;
using _xxx_x_x__xx__xx_x__x.__x_xx___xx_x__xx_x;
using _xxx_x_x__xx__xx_x__x._xxxxx_xxx_xx____x_x;
using _x_xx__xxx__x.___x_______xxxx____xx__x;
using _x_xx__xxx__x.___x_______xxxx____xx__x.__x_____x__xxx______x_;
using _x_xx__xxx__x.___x_______xxxx____xx__x._x_xx_x_x_x_x__x_xxx_x;
using _x_xx__xxx__x.___x_______xxxx____xx__x._xxx_xx______x________;
using _x_xx__xxx__x.___x_______xxxx____xx__x._xx_x_x______xxx_x_xx;
using _x_xx__xxx__x.___x_______xxxx____xx__x._x_xx_xx_xxx_xxxx__x__;
using _x_xx__xxx__x.___x_______xxxx____xx__x._xx__xxx___xxx_xxx_xx;
using _x_xx__xxx__x.___x_______xxxx____xx__x.____xx__xx___xxxx__x_;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;
namespace WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx
{
    public class CoreUtilities
    {
        /// <summary>
        /// Static field initialisers run in textual order before the static constructor body, so
        /// the logger and every text value below exist before any method can be called.
        /// </summary>
        static readonly ILogger logger = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(DecodeString("\"\u0015áÉàøÉÉ\u0080öÓ±¯ÿ\u009E¶\u008A\u0088§\u0082p~tu1`DX^\u000F(>69\0\u001E", ""));
        public const int MAX_PATH = 260;
        public const int MAX_FILENAME = 247;
        /// <summary>
        /// Each text value is computed once at type load by running DecodeString on its two
        /// arguments.
        /// </summary>
        public static readonly string Text01 = DecodeString("Ù\u009Ctw", ".¯7â\u0096£$:»\u0011*");
        public static readonly string Text02 = DecodeString("", "îì9ÀÀw");
        public static readonly string Text03 = DecodeString("\u0085ÖØ´¦", "\u0006#I9\u001CUvþ");
        public static readonly string Text04 = DecodeString("ÍÃ\u0083ÜÑ¢\u00AD´«", "#7¸\u008D¿¨¼\u000E-)\nN¢");
        public static readonly string Text05 = DecodeString("\u007FWK#>", "");
        public static readonly string NotesFormatPrefix = DecodeString("", "");
        public static readonly string Text07 = DecodeString("PCH@\u001BL--", "%Ã]Ò\u009CCK");
        public static readonly string Text08 = DecodeString("\u0094\u0090mm592", "");
        public static readonly string Text09 = DecodeString("", "úµä'\u0087@");
        public static readonly string NotesFileName = DecodeString("", "");
        public static readonly string Text11 = DecodeString("gvrI\\RJ$:", "");
        public static readonly string Text12 = DecodeString("", "");
        public static readonly string Text13 = DecodeString("_QK-;$\u0008", "¶Ê\u0094\u0017\r÷ ");
        public static readonly string Text14 = DecodeString("", "\u000B<~£P¬d4þJ");
        public static readonly string Text15 = DecodeString("", "_zYk");
        public static readonly string Text16 = DecodeString("F-\u0004\u001CíåÆñÅÊË", "\u008BUã£\u0004²Ú");
        public static readonly string Text17 = DecodeString("", "K¡ùû\u0013\u008A");

        /// <summary>
        /// Used only by the ApplyToNative overloads, to obtain the folders handed to the native
        /// layer.
        /// </summary>
        private readonly _xxxxxx_xxx_xx_xx__x_ brainContext;
        /// <summary>
        /// Used only by WriteNotesStream, which opens the notes stream through it.
        /// </summary>
        private readonly WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.ISyncDataStore syncDataStore;
        /// <summary>
        /// Receives every OpenFolder call made by the ApplyToNative overloads.
        /// </summary>
        private readonly INativeCoreUtilities nativeCoreUtilities;
        static CoreUtilities()
        {
            // Registering the code-pages provider lets Encoding.GetEncoding resolve legacy code
            // pages, which .NET Core does not include by default.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        }
        /// <summary>
        /// Builds the format string for a notes format, with two outcomes. For Markdown and plain
        /// text, a per-format suffix is appended to NotesFormatPrefix. Both rich-note variants
        /// return a fixed value and skip the prefix. Any other enum value throws, with the value's
        /// name added to the message.
        /// </summary>
        public static string GetNotesFormat(WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___ format)
        {
            string text = null;
            switch (format)
            {
                case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.MarkdownText:
                    text = DecodeString("\u0099Ó¡", "\u0091Q\u0011Ãt§=o/{\u00A0ó");
                    break;
                case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.PlainText:
                    text = DecodeString("\u0081ÂÅ°", "");
                    break;
                case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.RichNoteWithNoParagraphGaps:
                case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.RichNoteWithParagraphGaps:
                    // This is a direct return, so the prefix concatenation at the end never
                    // applies to the rich formats.
                    return DecodeString("", "");
                default:
                    throw new Exception(DecodeString("", "") + string.Format("{0}", format));
            }
            // Reached only from the two cases that break out of the switch.
            return NotesFormatPrefix + text;
        }
        /// <summary>
        /// Stores the three dependencies as given, with no null checks. A null one fails only when
        /// an instance method that uses it runs.
        /// </summary>
        public CoreUtilities(_xxxxxx_xxx_xx_xx__x_ brainContext, WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.ISyncDataStore syncDataStore, INativeCoreUtilities nativeCoreUtilities)
        {
            this.brainContext = brainContext;
            this.syncDataStore = syncDataStore;
            this.nativeCoreUtilities = nativeCoreUtilities;
        }
        /// <summary>
        /// Reverses a character XOR. Characters 0 to 3 of key are summed into the seed c, so key
        /// needs at least four characters; the sum is truncated to 16 bits by the char cast.
        /// Because % binds tighter than ^, each character i is XORed with (c + 7i) mod 255. For
        /// example, a seed of 300 gives masks 45, 52, 59 for positions 0, 1, 2. The mask is always
        /// between 0 and 254, so only the low eight bits change, and running the routine twice
        /// restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
        /// <summary>
        /// Deletes one file and turns any exception into a logged message and a false result. A
        /// true result means File.Delete returned without throwing.
        /// </summary>
        public static bool TryDeleteFile(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception ex)
            {
                logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "ñªI^gâÓ5§") + path + DecodeString("V(9", ">\u0093SåG6\u0017&+¤ø°Ñ\u001A¶") + string.Format("{0}", ex), new object[0]));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true when the directory is already absent or has been removed. A plain recursive
        /// delete is tried first. Only an access-denied failure gets a second attempt, which clears
        /// read-only flags first. Every other failure is logged and returns false.
        /// </summary>
        public static bool TryDeleteDirectory(string path, bool clearReadOnly = true)
        {
            if (Directory.Exists(path))
            {
                try
                {
                    Directory.Delete(path, true);
                }
                catch (UnauthorizedAccessException)
                {
                    // The inner try handles the retry path: both the rethrow below and any error
                    // from the second attempt land in the inner catch. Sibling catch clauses do
                    // not catch each other, so the outer catch never sees these exceptions.
                    try
                    {
                        if (!clearReadOnly)
                        {
                            // With clearReadOnly false, this rethrow goes straight to the inner
                            // catch, so the method logs and returns false rather than propagating.
                            throw;
                        }
                        // Clears the read-only flag on every file the pattern matches, across all
                        // subdirectories, so the second recursive delete can remove them.
                        foreach (string file in Directory.EnumerateFiles(path, DecodeString("\u0017ja", "oPù\u0083úoºü¤VØ\n"), SearchOption.AllDirectories))
                        {
                            FileInfo fileInfo = new FileInfo(file);
                            fileInfo.IsReadOnly = false;
                        }

                        Directory.Delete(path, recursive: true);
                    }
                    catch (Exception ex2)
                    {
                        logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("0\u0016_Ãõ÷þÒÝÙØÐå»²©Á\u008B\u008E\u0083\u009Amx3mIACS\u001D09+0\u000E\0N\u0001\u0013£îôôúÒÈ\u0094ß«»µ´ª\u008A\u009E\u008AÚY", "ç¸Æ\nàÛ7\u009A") + path + DecodeString("]=.", "Ðêl×é×") + string.Format("{0}", ex2), new object[0]));
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // Reached for any first-attempt failure other than
                    // UnauthorizedAccessException.
                    logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("\u009F\u008BÌ¶\u0082al`cwJB\u0013M ;o5<\u0011\u000C\u001A\r\u00A0ðæüðÆ\u008AÅÊÆ¯£³û\u0096\u0086Ð\u0093\u009Bjh`~\u0002MYE[&8<(\u0018H4", "I¾¤2") + path + DecodeString("(F£", "-Z\u000BâO\u000C\u009CVë6\u0084\ny") + string.Format("{0}", ex), new object[0]));
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Runs action until it succeeds, allowing maxRetries extra attempts. Every failure sleeps
        /// first, including the last. With 5 and 100, the action runs at most six times, and six
        /// 100 ms sleeps (600 ms) pass before the sixth exception is rethrown with its stack
        /// intact.
        /// </summary>
        private static void Retry(int maxRetries, int delayMilliseconds, Action action)
        {
            int attempts = 0;
            while (true)
            {
                try
                {
                    action();
                    break;
                }
                catch (Exception)
                {
                    Thread.Sleep(delayMilliseconds);
                    attempts++;
                    if (attempts <= maxRetries)
                    {
                        continue;
                    }
                    throw;
                }
            }
        }
        /// <summary>
        /// Opens the notes file of the given id for writing, positions it at offset, then copies
        /// all of source into it. The open is retried up to five extra times at 100 ms intervals.
        /// The stream is disposed whether or not the copy succeeds.
        /// </summary>
        public void WriteNotesStream(Guid id, long offset, Stream source)
        {
            Stream stream = null;
            try
            {
                Retry(5, 100, delegate
                {
                    // The stream is assigned only after a successful call, so when Retry finally
                    // throws it stays null, and the finally block skips disposal.
                    stream = syncDataStore._xxx_____x___x__xxxx_xx(id, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xxxxx_xx_x_x___xx__xx._xx_xx_x_xxxxx__xxx__x_x, NotesFileName, FileAccess.Write, 0L, 0L);
                });
                // When existing content reaches past offset, the write starts inside that content,
                // and a message records the length, the bytes after offset and the offset. For
                // example, length 1,000 and offset 600 gives 400.
                if (stream.Length > offset)
                {
                    logger.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "\u0090piÖ9") + $"{stream.Length:#,0}" + DecodeString("BS3ææàäôÊÌ\u0092Õ¡´ºõ", "") + $"{stream.Length - offset:#,0}" + DecodeString("", "") + $"{offset:#,0}" + DecodeString("=", "ÁyU\u0082iW"), new object[0]));
                }
                // Only the position is set and the length is not changed, so bytes beyond the end
                // of the copied data keep their earlier values.
                stream.Position = offset;
                source.CopyTo(stream);
            }
            finally
            {
                stream?.Dispose();
            }
        }
        /// <summary>
        /// Passes the folder path obtained from the brain context to the native OpenFolder call.
        /// </summary>
        public void ApplyToNative()
        {
            nativeCoreUtilities.OpenFolder(brainContext._x___x_x_x__x__x___xxx());
        }
        /// <summary>
        /// Gets a path from the brain context using the given entry's member and opens that folder
        /// through the native layer.
        /// </summary>
        public void ApplyToNative(________x__xxx_x____x_ entry)
        {
            nativeCoreUtilities.OpenFolder(brainContext.____xx____x__xx_xx__x__(entry._xx_x___xxxxx__xxx__x));
        }

        /// <summary>
        /// Moves or copies one file without overwriting, so an existing destination throws. Any
        /// exception is logged along with both paths and becomes false.
        /// </summary>
        public static bool TryMoveOrCopyFile(string source, string destination, bool move)
        {
            try
            {
                if (move)
                {
                    File.Move(source, destination);
                }
                else
                {
                    File.Copy(source, destination);
                }
                return true;
            }
            catch (Exception ex)
            {
                logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("þ¥¥¼¶\u0094Ç\u0083\u009A\u008Aa+Ib\u0010Zs\u0015H,j\n#n\u001B0T ù»íÊ", ""), new object[3]
                {
                    source,
                    destination,
                    ex.ToString()
                }));
                return false;
            }
        }
        /// <summary>
        /// Moves a directory tree and returns whether the destination was fully populated. The
        /// order is validation, then an optional in-place move, then an optional copy fallback,
        /// then cleanup. deleteSource false turns the operation into a copy that leaves the source
        /// in place. noCopyFallback disables the copy after a failed move, and forceCopy skips the
        /// move entirely.
        /// </summary>
        public static bool MoveDirectory(string source, string destination, bool deleteSource = true, bool noCopyFallback = false, bool forceCopy = false)
        {
            // The four checks reject the call without touching the disk when the source is a file
            // or missing, or when the destination already exists as either a directory or a file.
            if (File.Exists(source))
            {
                logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", ""), new object[2]
                {
                    source,
                    destination
                }));
                return false;
            }
            if (!Directory.Exists(source))
            {
                logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("~%%<6\u0014G\u0003\u001A\næªÊã¯Ûð\u0094Ï\u00ADé\u008B¬ï\u0098±ÝÚQfee}@\u000CWU$;o82\u0010K\u0017\u0001éôú»", "¦ê \u008B}ëÉ\u0010fðvÚ"), new object[2]
                {
                    source,
                    destination
                }));
                return false;
            }
            if (Directory.Exists(destination))
            {
                logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", ""), new object[2]
                {
                    source,
                    destination
                }));
                return false;
            }
            if (File.Exists(destination))
            {
                logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("ÞÅÅÜÖ´ç£ºª\u0086Êª\u00830zS5hL\njC\u000E;\u0010z{&\u000C\u0003\u0003\u0017ëíçóÎÆ\u008FÓÅ\u00AD¸¦ªÀ\u0086\u0080\u0091Ümx2x\0AGYYm", ":§°\u000BEá©Ô"), new object[2]
                {
                    source,
                    destination
                }));
                return false;
            }
            DirectoryInfo dirInfo = new DirectoryInfo(source);
            DirectoryInfo directoryInfo = new DirectoryInfo(destination);
            bool moved = false;
            // Holds only an IOException from Directory.Move. That is the one failure that can
            // enable the copy fallback.
            Exception ex = null;
            if (!deleteSource)
            {
                // Keeping the source requires copying, since an in-place move would remove it.
                forceCopy = true;
            }
            if (!forceCopy)
            {
                try
                {
                    // Directory.Move is a rename and fails with IOException in cases such as a
                    // destination on another volume, which the copy fallback is meant to cover.
                    Directory.Move(source, destination);
                    moved = true;
                }
                catch (IOException ex2)
                {
                    ex = ex2;
                    logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("=£ÙèìúË\u0083ýô\u0087±³²®\u0091\u0085\u009C\u0094\"~qd>FMF])<o!5\r\u0007\u0017Yôõ÷üòÄ\u008AÅ×\u009F«¢¢¾Â²\u008BÇ\u0083[-`t\u0002rK\u0006C\u0018bs\n\u000E\u001B\u001C\u001F\u001Fèò²÷ÏÓ\u008EÁÔ¦ê¢¹²\u0083Í\u0082\u0094o\u007F|}1\u0006l@O'$ #7\u000B\u000BS\u000Eî¨âùëÁ\u008B××´®º¼¹\u0090Ê\u0098\u0096dnx|xVK]TFhm\u0011#\u0001\u000C\0\u0003\u0017êâ³÷ÄÛÜ×Ú¡ñò¢Ò\u009A", "Ü\u0014¢è\u0083ì/"), new object[3]
                    {
                        source,
                        destination,
                        ex2.Message
                    }));
                }
                catch (Exception ex3)
                {
                    // Non-IO failures are logged but leave ex null, so no copy runs, and the
                    // cleanup below then deletes the destination.
                    logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("ù\u009F\u0095´\u00A0¾\u008FÇµ\u008F\u009Dc}`rMG\u0010@_6l0;\u0014\u000F\u0007\u0002]óãûõÅ\u0087ÚÇÅª¤¶ø«\u0089Í\u0099\u0094uo1Cd\u0016Pi\u001B6&p\u000C%T\u0011.T¡Í÷õøÔßÛÖ®ç£°¯\u0090\u008B\u0096\u009D:'u'a", "ä\u0091aà×"), new object[3]
                    {
                        source,
                        destination,
                        ex3.Message
                    }));
                }
            }
            // The copy runs when it was forced, or when the move threw an IOException and the
            // fallback is allowed.
            if (forceCopy || (!noCopyFallback && ex != null))
            {
                Directory.CreateDirectory(directoryInfo.FullName);
                try
                {
                    // Directories are recreated before any file is copied, so every file's parent
                    // folder already exists.
                    foreach (string item in Directory.EnumerateDirectories(source, DecodeString("\u0010", "çÀ\u0007\u008A\u000Cc"), SearchOption.AllDirectories))
                    {
                        // Drops the source root and its separator to get the relative path. For
                        // example, C:\a\src\x\y with the root C:\a\src gives x\y, which is then
                        // placed under the destination.
                        string path = item.Substring(dirInfo.FullName.Length + 1);
                        Directory.CreateDirectory(Path.Combine(directoryInfo.FullName, path));
                    }
                    foreach (string item2 in Directory.EnumerateFiles(source, DecodeString("ç", "\u0005ÉºDì"), SearchOption.AllDirectories))
                    {
                        string path2 = item2.Substring(dirInfo.FullName.Length + 1);
                        string path3 = Path.Combine(directoryInfo.FullName, path2);
                        // The copy does not overwrite, so any existing file makes it throw. Any
                        // copy error leaves moved false.
                        File.Copy(item2, path3);
                    }
                    moved = true;
                }
                catch (Exception ex4)
                {
                    logger._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("Yq\u0006hLX'9$>1\u000BL\u0004\u001Bò¨ì÷èÃÃÆ\u0099·¯§¹¹Ã\u009E\u0083\u0081iii5hL\n\\WI#m=5\u0006\0\u0006\u001E\u001AðíÿºÄÆÛßÉ\u00AD®¡ù\u0086\u0095\u0081\u0098Ü_p\"d}\u0007ZZ\u001C\u00181`%\u0002HM1\u0003áìàã÷ÊÂ\u0093×¤»¼·º\u0081ÑÒ\u00823u", ""), new object[3]
                    {
                        source,
                        destination,
                        ex4.Message
                    }));
                }
            }
            // On success, the source is deleted only when deleteSource is set. On failure, the
            // partly created destination is removed, so a false result leaves no half-copied tree.
            // The return values of both deletions are ignored, so a failed source delete still
            // returns true.
            if (moved)
            {
                if (deleteSource)
                {
                    TryDeleteDirectory(source);
                }
            }
            else
            {
                TryDeleteDirectory(destination);
            }
            return moved;
        }
        /// <summary>
        /// Opens the file for reading, writes it as one zip entry and closes the file even if
        /// writing throws.
        /// </summary>
        public static void AddZipEntry(ZipOutputStream zipStream, string entryName, string filePath)
        {
            using (FileStream fileStream = File.OpenRead(filePath))
            {
                AddZipEntry(zipStream, entryName, fileStream);
            }
        }

        /// <summary>
        /// Writes source as a single entry. The entry is opened first, then the level is set so it
        /// applies to the data that follows. Each chunk of up to 50,000 bytes is retried
        /// independently. CloseEntry runs only when every chunk has been written.
        /// </summary>
        public static void AddZipEntry(ZipOutputStream zipStream, string entryName, Stream source, int compressionLevel = 6)
        {
            // CleanName converts the given name into zip entry form before the entry is created.
            ZipEntry entry = new ZipEntry(ZipEntry.CleanName(entryName));
            zipStream.PutNextEntry(entry);
            zipStream.SetLevel(compressionLevel);
            byte[] buffer = new byte[50000];
            int count;
            while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                // The attempt count and delay reset for every chunk, so one slow chunk does not
                // shorten the retries of the next.
                int attempt = 0;
                bool written = false;
                int delay = 1000;
                // Allows up to nine writes per chunk. After the eighth retry fails (attempt 8),
                // the exception propagates.
                while (attempt <= 8 && !written)
                {
                    try
                    {
                        zipStream.Write(buffer, 0, count);
                        written = true;
                    }
                    catch (Exception ex)
                    {
                        if (attempt == 8)
                        {
                            throw;
                        }
                        logger.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "") + ex + DecodeString("Úmg0e{Q^J\u001A", "î$<«X\n#9E") + $"{attempt}" + DecodeString("", "v¢ºøXu\u0098;j") + $"{delay}" + DecodeString("", "O\u000B\u0082¾\u00088"), new object[0]));
                        Thread.Sleep(delay);
                        attempt++;
                        // Each retry doubles the wait, capped at 30 s. The eight sleeps are 1, 2,
                        // 4, 8 and 16 s, then three times 30 s: 121 s before the final throw.
                        delay = Math.Min(delay * 2, 30000);
                    }
                }
                // A chunk that needed retries logs the count once it is finally written.
                if (attempt > 0)
                {
                    logger.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("\u009C\u0084\u0084´v~amkuYF^#$~\0,\u000C\u0018\u0016ZóíìùëÁÙ×Ýà²½¼²\u0084Ê", "\u0095\u000EgÛ 97") + $"{attempt}" + DecodeString("", "÷©=\t\u0092X"), new object[0]));
                }
            }
            // Finishes the current entry so the next PutNextEntry or the end of the archive starts
            // cleanly.
            zipStream.CloseEntry();
        }

    }
}
