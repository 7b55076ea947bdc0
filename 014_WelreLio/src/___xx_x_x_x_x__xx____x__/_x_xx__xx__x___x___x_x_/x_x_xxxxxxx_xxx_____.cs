/*
 * Provides file-system helpers for a database directory. Static methods delete, copy, move and
 * uniquely name files and folders; each catches exceptions, logs them through the shared Log field
 * and returns false instead of throwing. Instance methods use the injected database path object to
 * write a stream into a per-id file, or to pass folders to the native utilities' OpenFolder. The
 * folder move or copy method reuses the recursive folder delete, removing the source after a
 * successful move or the partial destination after a failure. Log texts, note suffixes and search
 * patterns come from the private Unscramble method, and a second class maps thoughts and ids to
 * paths under a root given by a path provider.
 */
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.IO;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_
{
    /// <summary>
    /// File and folder helpers for the database directory.
    /// </summary>
    public class DatabaseFolderHelpers
    {
        /// <summary>
        /// Maximum filename length in Windows and Mac is 260.
        /// </summary>
        public const int _____xx_xxx__xxx_x_xxx_x = 260;

        public const int _x_xxx_x__x__x___xx_xxx = 247;

        /// <summary>
        /// Supplies the per-id folder and file paths and the root folder used by the instance
        /// methods; it is set once in the constructor and never replaced.
        /// </summary>
        private readonly _x_x__x__x_xxx__xx_x____ _databasePath;
        /// <summary>
        /// Used only to call OpenFolder on paths derived from the database path.
        /// </summary>
        private readonly INativeCoreUtilities _nativeUtilities;

        /// <summary>
        /// Chooses a file suffix from the note format. MarkdownText and PlainText return the static
        /// field __x_xxxx__xx_____xx_x_x_ followed by their own suffix. The two rich formats share
        /// a case and return their string directly, so that prefix is not added for them. Any other
        /// value throws a plain Exception whose message ends with the format value.
        /// </summary>
        public static string __x_x__x______________(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xx_xxx_xxx_xxx__xx_x noteFormat)
        {
            string suffix = null;
            switch (noteFormat)
            {
                case WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xx_xxx_xxx_xxx__xx_x.MarkdownText:
                    suffix = Unscramble("l$4", "\u0096(Ã¿t7Ý\u0017");
                    break;
                case WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xx_xxx_xxx_xxx__xx_x.PlainText:
                    suffix = Unscramble("í¾©¬", "");
                    break;
                case WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xx_xxx_xxx_xxx__xx_x.RichNoteWithNoParagraphGaps:
                case WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xx_xxx_xxx_xxx__xx_x.RichNoteWithParagraphGaps:
                    return Unscramble("IAAY0d9,2\n", "â\u0097Áê¹Ktú");
                default:
                    throw new Exception(Unscramble("`R($>/1F#\u001B\u000FçÝéçû\u0085", "") + string.Format("{0}", noteFormat));
            }
            return __x_xxxx__xx_____xx_x_x_ + suffix;
        }

        public DatabaseFolderHelpers(_x_x__x__x_xxx__xx_x____ databasePath, INativeCoreUtilities nativeUtilities)
        {
            _databasePath = databasePath;
            _nativeUtilities = nativeUtilities;
        }

        /// <summary>
        /// Deletes a file. Logs and returns false if something went wrong.
        /// </summary>
        public static bool _xxxx_x__x__x___xxxx___x(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception exception)
            {
                Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("(\u001EW;ýïöêÕÁÀØ\u009D³ª¡ù\u0083\u0086\u009B\u0092\u0094p+eqIKK\u0015H13868F\u0019\u001B[æìüòêÀ\u008CÕÓ\u00AD\u00ADï\u008D", "\\\u0017\u000EçdÁh") + path + Unscramble(">PQ", "") + string.Format("{0}", exception)));

                return false;
            }
            return true;
        }

        /// <summary>
        /// Created with the rest of the static fields when the type is initialised, and shared by
        /// every static and instance method here.
        /// </summary>
        private static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Log = __x_xx__x_x____x____x_x_.GetLogger(Unscramble("u@JtO%\"<w#\u0008\u001C\u0010RÅãýýÌßÞÀÞ¯ç\u0096¾²\u0080¡\u0092\u0094cnue", "\u0090\u009F\u00AC\u00AD\u008E\u009Erà«\u0003c\u007F\u00191\u0004\u0002t\u0085\u0081\u0092\u0091"));

        /// <summary>
        /// Removes a folder path and all subfolders and files whether IsReadOnly or not, if it exists.
        /// Catch exception and return false if something went wrong (folder not accessible...)
        /// </summary>
        public static bool _xxxx_____x_x__x______x(string path, bool retryReadOnly = true)
        {
            // A path that does not exist is not treated as an error, so the method returns true
            // without doing anything.
            if (Directory.Exists(path))
            {
                try
                {
                    Directory.Delete(path, true);
                }
                catch (UnauthorizedAccessException)
                {
                    try
                    {
                        // The rethrow is caught by the retry catch below, not by the outer catch,
                        // so with retries disabled the method still logs and returns false rather
                        // than propagating.
                        if (!retryReadOnly)
                            throw;

                        // Retry trying to reset files readonly status. This will throw IOException is some files are in use.
                        foreach (var pathFile in Directory.EnumerateFiles(path, Unscramble(".%8", ":j\u0084Ú\u0017ª"), SearchOption.AllDirectories))
                        {
                            var fileInfo = new FileInfo(pathFile);
                            fileInfo.IsReadOnly = false;
                        }
                        Directory.Delete(path, true);
                    }
                    catch (Exception retryException)
                    {
                        Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("\u001D\rJ4\0\u001CãýàòÍÇ\u0090Àß¶ì°»\u0094\u008F\u0087\u0082ÝrdzvD\u0008[DD-%5y\u0014\u0008N\u0011\u0019ïïåý¿ÂÄÆÞ¡½¿¥§Å·", "\u0088¬j¼\u0003\r") + path + Unscramble("\u009Còï", "") + string.Format("{0}", retryException)));

                        return false;
                    }
                }
                catch (Exception e)
                {
                    Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("o[\u001C\u000622=/\u0012\u0004\u001B\u0015¢þñä¾ÆÍÆÝ©¼ï¡µ\u008D\u0087\u0097Ùuzv\u007FsC\u000BFV`#+99\u0017\u000FQ\u001C\u0016ôè÷ïÍÛÉ\u0097å", "Ì×´¶¼´µºIÈÏ") + path + Unscramble("=]N", "r\u0096M\n|Þ\u0011") + string.Format("{0}", e)));

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copy a stream to the file of a given guid, starting at a given position.
        /// Logs a warning if the current length is larger than that expected.
        /// </summary>
        public void __x_xx_x_x_x___xxxx_x_x_(Guid id, long position, Stream stream)
        {
            Directory.CreateDirectory(_databasePath._x_x____x_xxxxx___xx_x__(id));
            using (var file = new FileStream(_databasePath._xx___xxxx__xxx_x___xx(id), FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
            {
                // The file is not truncated. With a length of 100, position 40 and 30 bytes
                // copied, the warning reports an excess of 60, and bytes 70 to 99 keep their old
                // contents after the copy.
                if (file.Length > position) // we try to set current location but our file is too big (unexpected)
                {
                    Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("", "ô\u00AD.sÝfØ\u00186") + string.Format("{0:#,0}", file.Length) + Unscramble("ÌÉ¹\u0090\u0090i\u007F}uE\t\\VM1l", "\u0094ýöY|\u001BU") + string.Format("{0:#,0}", file.Length - position) + Unscramble("", "\u00A0tQ\u00114\u007FPáKW5\u008A3") + string.Format("{0:#,0}", position) + Unscramble("ý", "nëN+\"Dà")));
                }
                // A position past the end makes the file grow so that the copied bytes start at
                // that offset.
                file.Position = position; // may move the position beyond the end of the stream
                stream.CopyTo(file);
            }
        }

        /// <summary>
        /// Remove the folder path indicated by the database path, and all subfolders and files, if it exists.
        /// </summary>
        public void _xx___xx_xxx__xxx_xxx_x_()
        {
            _nativeUtilities.OpenFolder(_databasePath._x_xx__xxxxx_x_x_xx());
        }

        /// <summary>
        /// Remove the current associated thoughts path given the guid, and all subfolders and files, if it exists.
        /// </summary>
        public void _xxxx__xx_____xx_xx_x___(_x___x__xxxx___xx__x___x thought)
        {
            _nativeUtilities.OpenFolder(_databasePath._x__x_____x_x_xx_xx_xx__(thought._xx_xx___xxx_____x_x_x_));
        }

        /// <summary>
        /// Ensures the path of the asset is unique by appending a number to the asset name.
        /// </summary>
        public static string _xx__x___xx__xxxx_xxxx_x(string path)
        {
            // A path is treated as taken when either a file or a folder has it, so a free path is
            // returned unchanged.
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                return path;
            }

            var directory = Path.GetDirectoryName(path);
            var name = Path.GetFileNameWithoutExtension(path);
            var extension = Path.GetExtension(path);
            string candidate;
            var counter = 1;

            // The counter is incremented before its first use, so the first candidate uses 2, then
            // 3 and so on. Each candidate keeps the original folder and is checked against both
            // files and folders until one is free.
            do
            {
                counter++;
                var fileName = string.Format(Unscramble("", ""), name, counter, extension);
                candidate = Path.Combine(directory, fileName);
            } while (File.Exists(candidate) || Directory.Exists(candidate));

            return candidate;
        }

        /// <summary>
        /// Move a file or copy a file.
        /// </summary>
        public static bool __xx__xxx_xxxxx_x_xxx(string source, string destination, bool move) // copy or move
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
            catch (Exception e)
            {
                Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("\u0084¯»²\u008C\u009EÑ\u0095oqk5GX\u001ALe\u001F2\"t\0\u0019X\r*^Þ÷¡çü", "¤ËØÐ¼É«¶·¸Ê¾½"), source, destination, e.ToString()));

                return false;
            }
        }

        /// <summary>
        /// Move a folder or copy a folder to the destination, which must not exist yet.
        /// If the move fails with an IOException, it falls back to a copy, and the source is deleted only on success.
        /// </summary>
        public static bool __x__x_xxx__x__xxx_xxx(string source, string destination, bool move = true, bool noCopyFallback = false, bool forceCopy = false)
        {
            // The four guards require that the source is an existing folder and that the
            // destination is neither a folder nor a file. Each failure is logged with both paths
            // and returns false before anything is changed.
            if (File.Exists(source)) // source is a file
            {
                Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("\u009B¾\u0088\u0083\u009B\u008F#g~nz\u0006vO\u000B?\u0014p#1E7\u0008KüÕ¡¶ÎËÞÀÚ¥ç§¦ü\u0082Ê\u0097\u0091lb ", "Nzeªò·\u008B"), source, destination));

                return false;
            }

            if (!Directory.Exists(source))
            {
                Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("ÁèþùñÑ\u008CÞÕ·\u00ADï\u008D¦Ô\u0096¯Ùug/Mf\u0015Vo\u0017`\u0014! .\0\u000FQ\u001C\u0010ãþ´õÍÝ\u0090ÒÆ¬¿§ô", "{CðÒZ÷©l)"), source, destination));

                return false;
            }

            if (Directory.Exists(destination))
            {
                Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("\u0015<\n\u0005\u001D\r\u00A0êáãù\u0083ñÊ\u0088Â\u009Bí\u00A0´Â²\u008BÆ\u0083[#4_GZD^P$8:5\u000FH\n\u000E\u0014÷ÿá·", "\"õ\u0092«'"), source, destination));

                return false;
            }

            if (File.Exists(destination))
            {
                Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("\u000B.83\u000B\u001FR\u0014ïñëµÇØ\u009AÌå\u009F²¢ô\u0080\u0099Ø\u008DªÐ&IqhV@^VJ,#=z\u0004\u0010\u0006\u0005\t÷«ó÷Ä\u0087ÇÆ\u009C¢ê·±³\u0083Ã", "U÷T¦"), source, destination));

                return false;
            }

            var sourceInfo = new DirectoryInfo(source);
            var destinationInfo = new DirectoryInfo(destination);

            var succeeded = false;
            IOException moveException = null;

            // Copying is expressed as a forced copy, so the move attempt below is skipped.
            if (!move)
            {
                forceCopy = true;
            }

            if (!forceCopy) // try to move
            {
                try
                {
                    Directory.Move(source, destination);
                    succeeded = true;
                }
                catch (IOException e) // We copy and delete the source only on success
                {
                    // Only an IOException is kept. It is what allows the copy fallback below, for
                    // example when Directory.Move cannot move across volumes.
                    moveException = e;

                    Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("\u0089ï\u0085¤\u0090\u008E\u009F×HGJn~A[FP/)n\"=\u0010J\u0012\u0019\náåà»ÕÁÙÛÛå¸¡£\u0088\u0086\u0088Ö\u0089j,~uWM\u000FmFt6\u000Fy\u0014\u0008N.\u0007²÷Ì¶¿öÂÇÈ««¼®þ\u008B\u0083\u0087Úvau7mDAV\u001A7'##0\u0001ER8ôóëøì×Ãßß\u009F²¢ô¶\u008D\u009F\u0095×\u009Bhy}oKLC\u0017W+(:,\u0008\u000C\u001A\u0017\u0011èò¼¹åßÍÐÌ·£¾¶ÿ\u008B\u0088\u0087\u0088bmt\"?]\u001FI", "£ÀÍÈÆÃÍÈÉHhr-()\u00005<(.* \u001F*,{~{®ªãñùÛÆÅ¨§ª©iÿ~Ôÿ\u001B$*1)&!-(<7(:1=(iE>=<>8@FôílàèìóÂû\u0006\u00051.Ìâù\u008Eý\u00120*3\r\u0010\u0007·¡·µÄÈùÕ\u0080óý\u0095æñâéÓà\u0081\u0081\u0096ÀØÏÄÊÈ{%#C\u0001I<EIEG:7\u0080ôèëúìØó\u009C"), source, destination, moveException.Message));
                }
                catch (Exception e)
                {
                    // Any other exception leaves moveException null, so no copy is attempted,
                    // succeeded stays false, and the destination cleanup below runs.
                    Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("\u0002j\u0002!+\u0003\0Z>úêõçêÌÃÝ\u009A¶©¼ö¾\u0085\u009E\u0095\u0091u(x~tHN\u0012M2>';;C\u001E\u001EX\u0012éûñ»ùÒ\u0080Êãå¸¼úº\u0093Þ\u008B\u00A0+,VbBM_BT+%r4\u0005\u0014\u001D\u0014\u001Bæ°±ã\u00ADÛ", "¨\u001BY&ë"), source, destination, e.Message));
                }
            }

            // Since && binds tighter than ||, this copies when a copy is forced, or when the move
            // failed with an IOException and the fallback was not disabled.
            if (forceCopy || !noCopyFallback && moveException != null)
            {
                Directory.CreateDirectory(destinationInfo.FullName);
                try
                {
                    // Recreates the whole folder tree first so every file below has an existing
                    // parent folder. The relative part is taken by cutting the source full name
                    // plus one separator; for example, a source of C:\a and an entry of C:\a\b\c
                    // gives b\c.
                    foreach (var directory in Directory.EnumerateDirectories(source, Unscramble("4", "_z¿\u0084þ\u0089èé"), SearchOption.AllDirectories))
                    {
                        var relativePath = directory.Substring(sourceInfo.FullName.Length + 1);
                        Directory.CreateDirectory(Path.Combine(destinationInfo.FullName, relativePath));
                    }
                    foreach (var file in Directory.EnumerateFiles(source, Unscramble("®", "E¡ê²'$ï$"), SearchOption.AllDirectories))
                    {
                        var relativeFile = file.Substring(sourceInfo.FullName.Length + 1);
                        var destinationFile = Path.Combine(destinationInfo.FullName, relativeFile);
                        // Copying without overwrite means any existing destination file stops the
                        // copy, and the catch logs it and leaves succeeded false.
                        File.Copy(file, destinationFile);
                    }
                    succeeded = true;
                }
                catch (Exception copyException)
                {
                    Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("Éá¶ØÜÈ×É´®¡»ü\u0094\u008B\u0082Øcf{rtW\nFPV*(t/\u0010\u0010\u0019\u0019\u0019¥øüºÌÇÙÓ\u009D\u00AD¥¶°\u0096\u008E\u008A\u0080\u009Dh+wwTNZ\\Y0j7*0\u000BM/\0²ôÍ·êÊ\u008CèÁðµ\u0092øý¡\u0093\u0091\u009Cq|fys\u0004FWJ3&)0fC\u0011C\u0005", "¿`\r[Y"), source, destination, copyException.Message));
                }
            }

            if (succeeded)
            {
                // After a successful move the source folder no longer exists, so this delete
                // returns at once. After a copy fallback it removes the source that was copied.
                if (move) // was a move
                {
                    _xxxx_____x_x__x______x(source, true);
                }
            }
            else // was a copy to be cancelled
            {
                // Removes whatever part of the destination was created. If nothing was created,
                // the folder delete finds no path and does nothing.
                _xxxx_____x_x__x______x(destination, true);
            }

            // The result reflects only the move or copy; whether the cleanup delete succeeds does
            // not change it.
            return succeeded;
        }

        /// <summary>
        /// The key must have at least four characters, since the first four are read
        /// unconditionally.
        /// </summary>
        private static string Unscramble(string text, string key) {
            // The sum of the first four key characters is cast to char, so it wraps modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for(int i = 0; i < chars.Length; i++) {
                // The % operator binds tighter than ^, so each character is XORed with (seed + 7i)
                // mod 255, a value from 0 to 254. For a seed of 400, characters 0 and 1 use 145
                // and 152. Applying the method twice with the same key restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Opens the file for reading, writes it as one entry with the default compression, and
        /// disposes the file stream when done.
        /// </summary>
        public static void __x__x______xxx_xx_xx(ZipOutputStream zipStream, string entryName, string filePath)
        {
            using (var fs = File.OpenRead(filePath))
            {
                __x__x______xxx_xx_xx(zipStream, entryName, fs);
            }
        }

        /// <summary>
        /// Starts a new entry with PutNextEntry and sets the compression level only when one is
        /// given. It then copies the stream in 4096-byte chunks until Read returns 0, starting at
        /// the stream's current position. The stream is neither rewound nor disposed here, so the
        /// caller keeps ownership of it.
        /// </summary>
        public static void __x__x______xxx_xx_xx(ZipOutputStream zipStream, string entryName, Stream stream, CompressionLevel? compressionLevel = null)
        {
            var entry = zipStream.PutNextEntry(entryName);
            if (compressionLevel != null)
            {
                entry.CompressionLevel = compressionLevel.Value;
            }

            var buffer = new byte[4096];
            int count;
            while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                zipStream.Write(buffer, 0, count);
            }
        }

        /// <summary>
        /// These strings are computed once by Unscramble when the type is initialised. The note
        /// suffix method uses __x_xxxx__xx_____xx_x_x_ as the prefix for Markdown and plain text
        /// formats.
        /// </summary>
        public static readonly string _x_xxx_x__xx_x___xxx__ = Unscramble("ã¶©\u0098", "í[~\u0006ñ»Àð9£x§#\t}\u0095");
        public static readonly string _xxxx_xx_xxx____xx_x_xx_ = Unscramble("~V*('", "F_[7¥5");
        public static readonly string ____xx__xx_x__xxx_xx_x__ = Unscramble("\\\u001Dáóï", "»ðÂÌÎ");
        public static readonly string ____x__xx_x_x__x_x_xx_x = Unscramble("", "äEèµô+\u008F\u0002ýÉ\u00951¤");
        public static readonly string _x_x_xx_x___xx_____x____ = Unscramble("mEE]L", "¬÷¾¿*©Æ«\u0001\u0016l¢<");
        public static readonly string __x_xxxx__xx_____xx_x_x_ = Unscramble("ÇÿãûÖ", "=\u00C3g>qp\ti");
        public static readonly string _xxxxx__xxxx_____x__x___ = Unscramble("íÈÝ×î·\u00A0²", "Ï\u001E^X¡\u00071¹[òë×ÐR(");
        public static readonly string ___x_xxxxxx___x____xx_ = Unscramble("04\u0008\u000EHV¯", "|î\u0005å\u008E'L¸");
        public static readonly string _x_x___x__xx_xxxx_xxxxx_ = Unscramble("7\r\n\u0011\u001BPçþé", "È\n¯Ø\u0018");
        public static readonly string _x_xxx_x__xxxxx_xx_x_x = Unscramble("\r", "1â\u0006'=OÌMùdOà4");
        public static readonly string _x_xx_xxx_xx_x__xx__ = Unscramble("zô7Â\u009C", "\u001D\u0014èÆ");
        public static readonly string __x____xx_x_x___xx_x___ = Unscramble("ø", "\u007FíaÛtóÍÀ¶N\u0017");
        public static readonly string _x_xxxx__xx_x____x_x__xx = Unscramble("o", "ÝõÁÏù");
        public static readonly string _x_xx_xx_x__x__xxx___x_x = Unscramble("8", "\u0003v0Ç\u0012");
        public static readonly string _xxx__xxx___xx___x___xxx = Unscramble("\u0019", "ð\u000C.\u001ErÞ<");
        public static readonly string _x___xxxxx_x_x_xxxxx___x = Unscramble("«A\u0005\u0019:ÖÆ", "Âôµw_»£");
        public static readonly string _xx_x_xxxxx_x__xxx_xxx_ = Unscramble("FYS*=5+\u0007\u001B^\u0007\u0010â", "\bdzÁ°r");
        public static readonly string _x____x___x_x___x_xxx__x = Unscramble("°uí3E'\u0096Öì", "(S³\u00ADã@Øå/,ù");
        public static readonly string ___x___x_______xx_x___x_ = Unscramble("È\u00ADB·ÙÎ\b", "¤Ä/Ò«Ë\u0003");
        public static readonly string ___xxx_xx_xx_x_xx__xxxx = Unscramble("üËÙ!üîP³Rí¿BÜ\u00062¥â", "Ö¨¦RèÆ'Ý\u0010\u009Aõ0XØÑ");
        public static readonly string _x___x_xx_xxx__xx__xx_x = Unscramble("\tlG]*$\u00050:\u000B\u0008", "«\u0082D´\u009Bñ");
        public static readonly string ______x_x________xx___ = Unscramble("rxRBQ\\n. 33", "Û{øÅõ>\u0095<¶\u001FHr\u0089");
    }

    /// <summary>
    /// Builds paths under the root exposed by the path provider. A thought's folder is that root
    /// combined with the thought's member, and its file paths add an id below that folder.
    /// </summary>
    public sealed class __xx_xxxx__xxxxxxx__x_xx : IBrainFilePathResolverFactory
    {
        private readonly ___x_xx_xxx_x_x_xx_x_ _pathProvider;

        public __xx_xxxx__xxxxxxx__x_xx(___x_xx_xxx_x_x_xx_x_ pathProvider)
        {
            _pathProvider = pathProvider;
        }

        public void ___xx_x__xxx_xx___x__x_x(Guid id, string path)
        {
        }

        /// <summary>
        /// Converts the thought's member to text with ToString and combines it with the provider's
        /// root as a folder name.
        /// </summary>
        public string _xx_xxx_x____xx_________(_x___x__xxxx___xx__x___x thought)
        {
            return Path.Combine(_pathProvider._x___xx__x_xx_x_x, thought._xx_xx___xxx_____x_x_x_.ToString());
        }

        public _x_____xxx_xx_x____ __xxxxxx_xx_xxxx___x__x(_x___x__xxxx___xx__x___x thought)
        {
            // The lambda captures the thought rather than a computed path, so the thought's folder
            // is recomputed each time an id is resolved.
            return new _x_____xxx_xx_x____((id) => Path.Combine(_xx_xxx_x____xx_________(thought), id.ToString()));
        }

        public _x_____xxx_xx_x____ _____x_xx__xx_____x__xx_(string folder)
        {
            // The captured folder is used as given, and each id's ToString becomes the final path
            // segment.
            return new _x_____xxx_xx_x____((id) => Path.Combine(folder, id.ToString()));
        }
    }
}
