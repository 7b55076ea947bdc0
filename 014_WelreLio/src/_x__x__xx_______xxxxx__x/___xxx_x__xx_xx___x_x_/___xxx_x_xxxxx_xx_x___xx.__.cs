/*
 * Provides core file-system helpers: deleting files and directories with logged failures, writing
 * streamed data into a per-id file at an offset, picking unused names, copying or moving files,
 * moving directory trees with a copy fallback, and adding streams to a zip archive. Most helpers
 * are static and report failure through a bool and the shared Log rather than throwing. The offset
 * writer and the two folder-opening methods are instance methods that depend on the path provider
 * and native utilities given to the constructor. Log messages, file-name parts and search patterns
 * pass through Decode, and the static name fields at the end are decoded once when the type is
 * initialized. Directory moves reuse the directory-deletion helper to clean up the source or the
 * destination.
 */
using System;
using System.IO;
using Ionic.Zip;
using Ionic.Zlib;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio.Utility.Annotations;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_
{
    /// <summary>
    /// Main class of core.
    /// </summary>
    [PublicAPI]
    public class ___xxx_x_xxxxx_xx_x___xx
    {
        /// <summary>
        /// The maximum normal windows path length is only 260 characters.
        /// </summary>
        public const int ____x__x__xx_____x__xxxx = 260;
        public const int _xxxxx_xxxx_x____xxxxxx = 260 - 13;

        /// <summary>
        /// Supplies the directories and file paths that the instance methods derive from an id or a
        /// brain.
        /// </summary>
        private readonly ____x_xx_x_x_x___x___xx _paths;
        private readonly INativeCoreUtilities _nativeUtilities;

        /// <summary>
        /// Created once per type; every static helper logs through it.
        /// </summary>
        private static readonly ILogger Log = _x___xxxx_x_____xxx.GetLogger(Decode("", "!Ëo¡\u009Dàý>"));

        /// <summary>
        /// Maps a note format to a file name; markdown and plain text get the shared prefix field
        /// plus their own extension, while both rich formats return one fixed name without the
        /// prefix, and any other value throws with the format appended to the message.
        /// </summary>
        public static string __x__xxx_xxxxxx___xx_x_(_x_x_____x_xx_xx___x_x_._x_xx_xxx___x__x_xx_x__x noteFormat) {
            string extension = null;
            switch (noteFormat) {
                case _x_x_____x_xx_xx___x_x_._x_xx_xxx___x__x_xx_x__x.MarkdownText:
                    extension = Decode("è\u00A0°", "");
                    break;
                case _x_x_____x_xx_xx___x_x_._x_xx_xxx___x__x_xx_x__x.PlainText:
                    extension = Decode(">cfQ", "");
                    break;
                case _x_x_____x_xx_xx___x_x_._x_xx_xxx___x__x_xx_x__x.RichNoteWithNoParagraphGaps:
                case _x_x_____x_xx_xx___x_x_._x_xx_xxx___x__x_xx_x__x.RichNoteWithParagraphGaps:
                    // Returning here skips the prefix concatenation at the end of the method.
                    return Decode("b|nD[\u0001^I)'", "\u00ADbÙ\"Ìvî,BUâ");
                default:
                    throw new Exception(Decode("", "¿\u0092\u0097åo") + string.Format("{0}", noteFormat));
            }
            // The prefix field is a static readonly value, already decoded during type
            // initialization before any call can reach this line.
            return ___xx__xxxxxxx__x_xxxxx + extension;
        }

        /// <summary>
        /// Stores both dependencies without checks; a null only surfaces when an instance method
        /// first uses it.
        /// </summary>
        public ___xxx_x_xxxxx_xx_x___xx(____x_xx_x_x_x___x___xx paths, INativeCoreUtilities nativeUtilities) {
            _paths = paths;
            _nativeUtilities = nativeUtilities;
        }

        private static string Decode(string text, string key) {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                // The mask stays in 0..254, so only the low byte of each character changes.
                chars[i] = (char)(chars[i] ^
                                  ((seed + (i * (5 + 2))) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Returns true when File.Delete completes, which includes a missing file, and false with a
        /// logged message when it throws, so callers never see the exception.
        /// </summary>
        public static bool _x_x___x__xxx__x_xxxx_x_(string path) {
            try {
                File.Delete(path);
            } catch (Exception ex) {
                Log.__x__xx__xx___xxxx_xxxx(
                    ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                        Decode("©\u0081Ö¸}ovjUA@X\u001D3*!y\u0003\u0006\u001B\u0012\u0014÷ªæðöÊÈ\u0094Ï°°¹¹¹Å\u0098\u009CÚfl|rj@\u000CUS--o\r", "") +
                        path + Decode("Â\u009C\u008D", "") + string.Format("{0}", ex)));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes a directory tree and returns true when it is absent to begin with; on an access
        /// error it clears the read-only flag on every matching file and retries once.
        /// </summary>
        public static bool ____xx_xxxx_xx_x___x_xx(string path, bool clearReadOnly = true) {
            if (Directory.Exists(path)) {
                try {
                    Directory.Delete(path, true);
                } catch (UnauthorizedAccessException) {
                    try {
                        // This rethrow is caught by the inner catch below, so with clearReadOnly
                        // false the method logs and returns false instead of propagating.
                        if (!clearReadOnly)
                            throw;

                        // Searches all subdirectories, because read-only files nested anywhere in
                        // the tree would make the recursive delete fail again.
                        foreach (var file in Directory.EnumerateFiles(path, Decode("\u0019\u0014k", "\u008C÷\u0088&$Íû>Â"),
                            SearchOption.AllDirectories)) {
                            var fileInfo = new FileInfo(file);
                            fileInfo.IsReadOnly = false;
                        }
                        Directory.Delete(path, true);
                    } catch (Exception ex) {
                        Log.__x__xx__xx___xxxx_xxxx(
                            ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                                Decode("", "\u0085¨\u008EòµIh#") + path + Decode("T*7", "Ëñ\u000B@") + string.Format("{0}", ex)));
                        return false;
                    }
                } catch (Exception ex) {
                    // Handles every failure other than an access error, with no retry.
                    Log.__x__xx__xx___xxxx_xxxx(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                            Decode("", ")\tHÒ\u0085¤¢") + path + Decode("\u001Epq", "°\u0013=Bë;") + string.Format("{0}", ex)));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the stream into the file for the id starting at offset, creating its directory
        /// first. The file is opened without truncation, so bytes past the written range survive: a
        /// 1,000-byte file written at offset 600 with 200 bytes keeps bytes 800 to 999, and the
        /// warning reports 400 bytes overlapped.
        /// </summary>
        public void _xx_xxxxx_xxxx__x____x(Guid id, long offset,
            Stream data) {

            Directory.CreateDirectory(_paths.___xxx__xx__xx_x___xx(id));

            using (var file = new FileStream(_paths.____xx_x_xx__x_x_xx__(id),
                                             FileMode.OpenOrCreate, FileAccess.Write, FileShare.None)) {
                // Overwriting existing bytes is allowed but logged, with the current length, the
                // overlap and the offset.
                if (file.Length > offset) {
                    Log.__x_x_____xx_xx__x__xxx_(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("±\u0083jyeqqA\rP^.=1w8\u000C\0\u0016ZííáñéÌ\u008BÛÊà", "T\rÐÂì\u000EK¢") +
                        string.Format("{0:#,0}", file.Length) + Decode("", "") +
                        string.Format("{0:#,0}", file.Length - offset) + Decode("", "üè\u0017\u0088o\u009Cs«·ö¯æÙ") +
                        string.Format("{0:#,0}", offset) + Decode("½", "")));
                }
                file.Position = offset;
                data.CopyTo(file);
            }
        }

        /// <summary>
        /// Opens the folder returned by the path provider through the native utilities.
        /// </summary>
        public void _x__x___xx_x__x___x_x__() {
            _nativeUtilities.OpenFolder(_paths._xx___xxx_x__xx_x_x__xxx());
        }

        public void _xxxx___xx_xx_x_x_x_x_(_x__xxx_x__x_x__xx_xxx_ brain) {
            // The folder comes from the brain's property, passed to the path provider.
            _nativeUtilities.OpenFolder(_paths.____xxxx___x_x____xx_x_x(brain.___xxx_xx__x__xx_x___x__));
        }

        /// <summary>
        /// Returns the given file name if it doesn't exist, or a new unique file name.
        /// </summary>
        public static string __xxx__x__xxxx____x____(string path) {
            // Any existing entry, file or directory, counts as taken, so the returned name can be
            // used for either.
            if (!File.Exists(path) && !Directory.Exists(path)) return path;

            var directory = Path.GetDirectoryName(path);
            var name = Path.GetFileNameWithoutExtension(path);
            var extension = Path.GetExtension(path);

            string candidate;
            var counter = 1;
            do {
                // The counter is incremented before first use, so the first candidate carries 2;
                // for an existing notes.txt the first try formats name notes, counter 2 and
                // extension .txt.
                counter++;
                var fileName = string.Format(Decode("", "*µ\u0092*_6æ7"), name, counter, extension);
                candidate = Path.Combine(directory, fileName);
            } while (File.Exists(candidate) || Directory.Exists(candidate));

            return candidate;
        }

        /// <summary>
        /// Moves or copies one file, returning false with a logged message on any exception, such
        /// as an existing destination, which neither call overwrites here.
        /// </summary>
        public static bool ________x__x_xx_x_xxx__(string source,
            string destination,
            bool move) {
            try {
                if (move)
                    File.Move(source, destination);
                else
                    File.Copy(source, destination);
                return true;
            } catch (Exception ex) {
                Log.__x__xx__xx___xxxx_xxxx(
                    ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("", ""),
                        source,
                        destination,
                        ex.ToString()));
                return false;
            }
        }

        /// <summary>
        /// Moves a directory tree, refusing a source that is a file or missing and a destination
        /// that exists as a directory or a file. With deleteSource false it always copies;
        /// otherwise it tries Directory.Move and falls back to copying only after an IOException,
        /// unless noCopyFallback is set. On failure the destination is deleted, and on success the
        /// source is deleted when requested.
        /// </summary>
        public static bool __x_x_x_x_xx_xx__x_x___(string source,
            string destination,
            bool deleteSource = true,
            bool noCopyFallback = false,
            bool forceCopy = false) {

            if (File.Exists(source)) {
                Log.__x__xx__xx___xxxx_xxxx(
                    ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("äÏÛÒ¬¾ñµ°\u0090\u0088Ô\u00A0x:lE?RB\u0014`9x-\npE?\u001C\u000Fóëê¶ô×\u008BÓ\u0099¦®¢°ò", "ÉÏ'æ t\u0083}Ø"),
                        source,
                        destination));
                return false;
            }

            if (!Directory.Exists(source)) {
                Log.__x__xx__xx___xxxx_xxxx(
                    ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("\u0088³·\u008E\u0088\u009AÕ\u0091k}w9{\\\u001EHac>>x\u0004\u001D\\\t&¬©Ãøë×ÏÖ\u009A¥§ª¥ý\u008A\u0084\u0086Ùdpfei\n", ""),
                        source,
                        destination));
                return false;
            }

            if (Directory.Exists(destination)) {
                Log.__x__xx__xx___xxxx_xxxx(
                    ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("òÙÑ¨¢\u00A0û\u008F\u0086\u0086\u0092Þ]v$f\u007F\tDX\u001E\u001E7b'<FO2\u0018÷ÿû÷ÁÓÇÚÒã¯©±¬\u0092\u009EÚ", "øû\u0090,\u00046évØ\u00AD_#%\u0004"),
                        source,
                        destination));
                return false;
            }

            if (File.Exists(destination)) {
                Log.__x__xx__xx___xxxx_xxxx(
                    ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("[~HC[Ob$?!;E7\u0008JüÕ¯âò\u0084ðÉ\u0088½\u009Aàõ\u0098\u0086\u0099\u0085\u0091nfz|sM\nT@V59'{\u0003\u0007\u0014W\u0017ö¬òºÇÁÃÓ\u0093", ";Ba9\u0091\u0008`þ"),
                        source,
                        destination));
                return false;
            }

            var sourceInfo = new DirectoryInfo(source);
            var destinationInfo = new DirectoryInfo(destination);

            var succeeded = false;

            IOException moveError = null;

            // Keeping the source is only possible by copying, since a move always removes it.
            if (!deleteSource)
                forceCopy = true;

            if (!forceCopy) {
                try {
                    Directory.Move(source, destination);
                    succeeded = true;
                } catch (IOException ioException) {
                    moveError = ioException;
                    Log.__x__xx__xx___xxxx_xxxx(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("", ""),
                        source,
                        destination,
                        moveError.Message));
                } catch (Exception ex) {
                    Log.__x__xx__xx___xxxx_xxxx(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("", ""), source, destination, ex.Message));
                }
            }

            if (forceCopy || (!noCopyFallback && moveError != null)) {
                // Directories are created before files so that every copied file finds its parent
                // folder.
                Directory.CreateDirectory(destinationInfo.FullName);
                try {
                    foreach (var directory in Directory.EnumerateDirectories(source, Decode("õ", "VÚáÌ"),
                        SearchOption.AllDirectories)) {
                        // The relative path drops the source's full path and the separator after
                        // it, e.g. source C:\a and entry C:\a\b\c.txt give b\c.txt under the
                        // destination.
                        var relativePath = directory.Substring(sourceInfo.FullName.Length + 1);
                        Directory.CreateDirectory(Path.Combine(destinationInfo.FullName, relativePath));
                    }

                    foreach (var file in Directory.EnumerateFiles(source, Decode("K", ""),
                        SearchOption.AllDirectories)) {
                        var relativePath = file.Substring(sourceInfo.FullName.Length + 1);
                        var targetPath = Path.Combine(destinationInfo.FullName, relativePath);

                        // Copying without overwrite means a file already at the target aborts the
                        // whole copy into the catch below.
                        File.Copy(file, targetPath);
                    }

                    succeeded = true;
                } catch (Exception x) {
                    Log.__x__xx__xx___xxxx_xxxx(
                        ___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("çÃ\u0094þºªµ§ª\u008C\u0083\u009DÚuhc7}DYTR5h8>4\u0008\u000ER\ròþçûû\u0083ÞÞ\u0098Ò©»±û\u008B\u0087\u0094\u009E\u0088oiazN\tUYJ,8:?\u0012H\t\u0004\u0012é«Éâ\u0090Úó\u0095È¬ê\u008A£î\u009B°ÚÛFrr}oRD[Ub$5$-\u0004\u000B\u0016@¡ó½ë", "\u0017\u0001V8%?é"),
                            source,
                            destination,
                            x.Message));
                }
            }

            if (succeeded) {
                if (deleteSource)
                    ____xx_xxxx_xx_x___x_xx(source, true);
            } else {
                // The destination was checked to be absent, so deleting it here removes only the
                // partial output of this call.
                ____xx_xxxx_xx_x___x_xx(destination, true);
            }

            // When the move itself succeeded, the source no longer exists and the deletion above
            // returns true without doing anything.
            return succeeded;
        }

        /// <summary>
        /// Opens the file read-only and adds it with the archive's default compression.
        /// </summary>
        public static void _x______xxxx_xxx__xx(ZipOutputStream zip, string entryName, string filePath) {
            using (var fileStream = File.OpenRead(filePath)) {
                _x______xxxx_xxx__xx(zip, entryName, fileStream, null);
            }
        }

        /// <summary>
        /// PutNextEntry starts the entry that the following writes fill; the entry ends at the next
        /// PutNextEntry or when the zip stream is closed.
        /// </summary>
        public static void _x______xxxx_xxx__xx(ZipOutputStream zip, string entryName, Stream source, CompressionLevel? compressionLevel = null) {
            var entry = zip.PutNextEntry(entryName);
            // The level is changed only when one is given, otherwise the archive's current setting
            // applies.
            if (compressionLevel != null)
                entry.CompressionLevel = compressionLevel.Value;

            var buffer = new byte[4096];
            int bytesRead;
            // Copies in 4,096-byte chunks until Read returns 0, so the source stream is read to
            // its end from its current position.
            while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
                zip.Write(buffer, 0, bytesRead);
        }

        /// <summary>
        /// These names are decoded once at type initialization; ___xx__xxxxxxx__x_xxxxx is the
        /// prefix used by the note-format mapping above.
        /// </summary>
        public static readonly string ____x_xxxxx_x__x_x__xx_ = Decode("ù¼\u0097\u0096", "");
        public static readonly string __x__x__x_x____xx____x_ = Decode("", "bÙÆÕ");
        public static readonly string ____xx_x_x_x_x_xxx__x = Decode("å¶¸\u0094\u0086", "Þ#ûÍE\u0097Ú{\u0097");
        public static readonly string _xxx_x__x_xxx_x__xx___x_ = Decode("", "\u007Fh\u0085M®)6PÝa");
        public static readonly string _xx_x____x_xxxx___ = Decode("üÖ´¢½", "\u000FûNY±²Z\u0088");
        public static readonly string ___xx__xxxxxxx__x_xxxxx = Decode("", "");
        public static readonly string _____x_xx_x__xx_x__x__x = Decode("", ">¡23Ù\u0091ö\u0086");
        public static readonly string __xx__xxx_x_x_xx_x_x_ = Decode("xL@V\0ng", "\u0085J\u0010>AãvöÚ");
        public static readonly string _____x_x_____x__xxxx___ = Decode("óÉÎÕ×ì«¢\u00AD", "Bp\u001FÍÙá\u000B0");
        public static readonly string _xx__xx_x_x__________xx_ = Decode("\u0018", "?wHUX\u0080");
        public static readonly string _x_xxx__x__xx__x_xx__xx = Decode("", "");
        public static readonly string _xx_x____x_xxx__xxxxxx__ = Decode("8", "KþKÔÖN\u001E°Ø");
        public static readonly string _x______x_xxx____x_xxxx = Decode("\u0011", "");
        public static readonly string _xx___x___xx_xx__xx____x = Decode("d", "");
        public static readonly string _xxxx_x___xx_x_x__x_xx_x = Decode("q", "²\u001F\\ò\u0099");
        public static readonly string _x__xxx_x_xx_x__xxx__x_ = Decode("ÆÙÓª½µ«\u0087\u009B", "\u0003;*I");
        public static readonly string _x_x_xxxxxx_xxx__xx_xx_x = Decode("0/90\u0013\u000B\u0001\u001D\r¨ýúü", "-«\u0006h\u0013xÁ");
        public static readonly string _x_xx_x__xx__x___x_x___x = Decode("", "d\u008C\u008Ba*6¿\u00AD\th?");
        public static readonly string __xxxx__x___xxx______x_ = Decode("", "«[nG°ü");
        public static readonly string __xxx___xx_x_xx_xx___x = Decode("]8óéæø¤ðÃ×Ô¥", "\u009EKO:M0E¸");
        public static readonly string _x_xx_x_x_xxx__xxxxx__x_ = Decode("%PkAN@aT&'4", "\u00AD6WÏ^\u001BÜÝ");
        public static readonly string _xxx____x___xxx__xx_x_ = Decode("", "_h}\u008FÀíPèís");
    }
}
