/*
 * Exports the notes shown in this editor panel to a file, and puts files the notes refer to in a
 * folder under the target folder. CopyAttachments copies or converts attachment files,
 * RenderEmbeddedImages renders regex-matched text fragments to files, and each returns a map from
 * keys used in the text to the new paths. ExportToFolderAndOpen passes both maps to the writer of
 * a fresh notes object built by CreateExportNotes. ExportNotes(bool) asks for a path with a save
 * dialog, and ExportToTemporaryFileAndShow uses a temporary path; both go through
 * ExportNotes(title, fileName, ...), which drives an exporter and reports progress.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio.____x_x_xxxxxx___x_x;
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
using SkiaSharp;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class _xxx_xxx_x_x_xx_x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Returns a map from link keys to paths relative to targetFolder, for the attachments of
        /// every entry. The relativeLinks flag only changes how keys for kind 12 are built; kind 6
        /// uses one key form. Keys are set through the indexer, so when two attachments produce the
        /// same key, the later one replaces the earlier one.
        /// </summary>
        internal static Dictionary<string, string> CopyAttachments(__x_xxx_x_xx_xx__x__x_x_ brain, bool relativeLinks, _xxxxxxx_______x_xx_ notes, List<_xx__x___x___x__x__xx> entries, string targetFolder) {
            var links = new Dictionary<string, string>();
            // Reads the whole notes text, from index 0 to the last index, once, so that each
            // attachment can be checked for a reference in it without reading the notes again.
            var notesText = notes.__xx__xxx_xx_xxx______xx(0, notes._x_x_x__x__xx_x_xxx_x___ - 1, (Dictionary<string, string>)null);
            foreach (var entry in entries) {
                var attachmentsResult = ((__xxxxx_xxx__x_x_xxx_xxx)brain)._xx__xx___xx__xxxxx__x__(entry._x_x_x___x___xx_x__xxxx_, entry._x_x_x_x_x___x_____xxx__, true);
                // Entries whose lookup result fails this check are skipped quietly and add nothing
                // to the map.
                if (((WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity>>>)attachmentsResult)._x_xx_x__xx_xxx__xx_x()) {
                    var attachments = brain._xxx___x__x_xxxx__x_x(attachmentsResult.Item);
                    // This only computes the path; the folder is created just before a file is
                    // written into it, so nothing is created when no file is copied.
                    var attachmentFolder = Path.Combine(targetFolder, _x______xx____x____x_xx_);
                    foreach (var attachment in attachments.Where(candidate => candidate.___xx_x__xxxx__x_x_____x == (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_)12).ToList()) {
                        var attachmentId = attachment._x_x__x__x_xx___xx_x_xx_.ToString();
                        // Only kind-12 attachments whose id appears in the notes text after this
                        // composed prefix are exported; attachments with no reference are left
                        // out.
                        if (notesText.IndexOf(_x___xx_x______x_x_xxx("\u009A", "¥ÏÆy\u00A0\u001A ©æóBH:") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx + _x___xx_x______x_x_xxx("R", "~ü\u009AgªÂV]G") + attachmentId) != -1) {
                            var sourcePath = attachment.__x____xxx___xxxxx_xx__x;
                            var extension = Path.GetExtension(sourcePath);
                            var copyOriginal = true;
                            // Files whose lowercased extension matches this value are converted
                            // instead of copied. Lowercasing first makes the test ignore case.
                            if (extension.ToLowerInvariant() == _x___xx_x______x_x_xxx("", "")) {
                                var convertedName = attachmentId + _x___xx_x______x_x_xxx("w\u0010\t\t", "0ú¶wÄÓO4\u001Dq");
                                Directory.CreateDirectory(attachmentFolder);
                                var convertedPath = Path.Combine(attachmentFolder, convertedName);
                                // If conversion throws, the error is logged, copyOriginal stays
                                // true, and the original file is copied below under its own
                                // extension instead.
                                try {
                                    Ixlerio.___xx_xx__xxx____xx_x_x._____x_xx____x_xx____xx(sourcePath, convertedPath);
                                    if (relativeLinks) {
                                        links[WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx + _x___xx_x______x_x_xxx("#", "ù\t§a÷ß") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx + _x___xx_x______x_x_xxx("'", "%Ø\u0092wÌ") + attachment.__xx_xx___xxxx_xxx__x] = _x______xx____x____x_xx_ + _x___xx_x______x_x_xxx("j", "2¦\u0005g(V") + convertedName;
                                    } else {
                                        // The absolute key form starts with a value the brain
                                        // derives from another attachment field. Backslashes are
                                        // turned into forward slashes so the key looks the same on
                                        // every platform.
                                        var linkKey = _x___xx_x______x_x_xxx("", "å;3#F\u000EõyÅ)") + brain._x_xx_xxx_xx_xxx__x_xx_x(attachment.____x__xx_x___xx_xx__x_).Replace('\\', '/') + _x___xx_x______x_x_xxx("M", "äY \u0004©") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx + _x___xx_x______x_x_xxx("Y", "l§W\u000BwÜÀ") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx + _x___xx_x______x_x_xxx("~", "B½'*ÚPåÌæ\u0014") + attachment.__xx_xx___xxxx_xxx__x;
                                        links[linkKey] = _x______xx____x____x_xx_ + _x___xx_x______x_x_xxx("\u0086", "") + convertedName;
                                    }
                                    // Cleared only after conversion and link registration have
                                    // both succeeded, so the fallback copy below runs only on
                                    // failure.
                                    copyOriginal = false;
                                }
                                catch (Exception ex) {
                                    // Builds a message from the source path, the target path and
                                    // the exception, then passes it to the logger with the number
                                    // 2544.
                                    _xx_x_x__x_xxx_x_xx_____._xxxx________x_x_xxxxxx_(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_x___xx_x______x_x_xxx("mSP,\"*u(\u000CJ\u0006\n\u0016òè´ô×Ý\u0090", "´@¸}Z®r") + sourcePath + _x___xx_x______x_x_xxx("", "$£\u0013±Þ«HHØ?\u0097") + convertedPath + _x___xx_x______x_x_xxx("", "~B|iÑ") + ex), 2544);
                                }
                            }
                            // Reached for files that need no conversion and for failed
                            // conversions. File.Copy overwrites, so running the export again into
                            // the same folder replaces earlier copies.
                            if (copyOriginal) {
                                // For example, an attachment with id 7 and source "a.PNG" is
                                // copied as "7.PNG", with the extension's case kept as it is.
                                var copiedName = attachmentId + extension;
                                Directory.CreateDirectory(attachmentFolder);
                                var copiedPath = Path.Combine(attachmentFolder, copiedName);
                                File.Copy(sourcePath, copiedPath, true);
                                if (relativeLinks) {
                                    links[WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx + _x___xx_x______x_x_xxx("é", "Ûô¾7") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx + _x___xx_x______x_x_xxx("2", "`½ì\u0012ùsÕBªî") + attachment.__xx_xx___xxxx_xxx__x] = _x______xx____x____x_xx_ + _x___xx_x______x_x_xxx("\u000F", "UFe\u001FZjçu") + copiedName;
                                } else {
                                    var linkKey = _x___xx_x______x_x_xxx("35\u000F\u000FKWP", "\u0016\u001Cxª-Ùì?") + brain._x_xx_xxx_xx_xxx__x_xx_x(attachment.____x__xx_x___xx_xx__x_).Replace('\\', '/') + _x___xx_x______x_x_xxx("4", "ö\u0095f(é") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx + _x___xx_x______x_x_xxx("\u0012", "m½NÃ¹Ò\u000F\u00ADú\u0019#Ã¡") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx + _x___xx_x______x_x_xxx("z", "c³ÅxR\u00893,\u008A") + attachment.__xx_xx___xxxx_xxx__x;
                                    links[linkKey] = _x______xx____x____x_xx_ + _x___xx_x______x_x_xxx("û", "/HÛ\u0081g6±;`") + copiedName;
                                }
                            }
                        }
                    }
                    // Kind-6 attachments are copied whether or not the notes text refers to them,
                    // and always under the id plus a fixed suffix rather than the source
                    // extension.
                    foreach (var attachment in attachments.Where(candidate => candidate.___xx_x__xxxx__x_x_____x == (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_)6).ToList()) {
                        var copiedName = attachment._x_x__x__x_xx___xx_x_xx_.ToString() + _x___xx_x______x_x_xxx("\u001EGP\"", "\u0094kbÍ!l¿\u0094");
                        var sourcePath = attachment.__x____xxx___xxxxx_xx__x;
                        Directory.CreateDirectory(attachmentFolder);
                        var copiedPath = Path.Combine(attachmentFolder, copiedName);
                        File.Copy(sourcePath, copiedPath, true);
                        // This key ignores relativeLinks, and the value is built from the same two
                        // constants used in the relative keys above.
                        links[_x___xx_x______x_x_xxx("\u0006 \"8\u0017D", "Îbj¬$±åÛc\u0003'I\u0097\u0014") + attachment.__xx_xx___xxxx_xxx__x] = WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx + _x___xx_x______x_x_xxx("\u0018", "") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx + _x___xx_x______x_x_xxx("´", "!½!\u009BÙ»") + copiedName;
                    }
                }
            }
            return links;
        }

        /// <summary>
        /// Scans every line of the notes with a regex. For each new group-1 key it renders group 2
        /// with the given color, writes the result to a file named by a new GUID, and returns a map
        /// from key to relative path.
        /// </summary>
        internal static Dictionary<string, string> RenderEmbeddedImages(SKColor color, __xxxxx_xxx__x_x_xxx_xxx brain, _xxxxxxx_______x_xx_ notes, string targetFolder) {
            var images = new Dictionary<string, string>();
            for (int lineIndex = 0; lineIndex < notes._x_x_x__x__xx_x_xxx_x___; lineIndex++) {
                var line = notes._x_x_xxxxx___x_____x__x(lineIndex);
                foreach (Match match in _x____xx____x_xxx_xx_x._x_x___xxx_x____x__x__x.Matches(line)) {
                    var key = match.Groups[1].Value;
                    // A key that appears more than once is rendered only the first time, and the
                    // later matches reuse that path.
                    if (!images.ContainsKey(key)) {
                        // A fresh GUID per key keeps file names unique, so earlier exports into
                        // the same folder are never overwritten.
                        var imageId = Guid.NewGuid();
                        string relativePath;
                        using (Stream imageStream = _x_xx__xxxx_xxx_x_xx___x.__x_x_xx_x_x_xxx_xx_xx(match.Groups[2].Value, color, color, 1f)) {
                            Directory.CreateDirectory(targetFolder + _x___xx_x______x_x_xxx("3", "") + _x______xx____x____x_xx_);
                            using (FileStream fileStream = File.Create(targetFolder + _x___xx_x______x_x_xxx("¸", "¯\u001FÙîë\u009ET") + _x______xx____x____x_xx_ + _x___xx_x______x_x_xxx("\"yzVA\u001D", "¼JKº8Ê]ñÕa>") + $"{imageId}" + _x___xx_x______x_x_xxx("¢ãôÆ", "©\u0017\u00929è¨H"))) {
                                // Rewinds first because CopyTo starts at the stream's current
                                // position; if the renderer left the position at the end, the file
                                // would be empty.
                                imageStream.Seek(0, SeekOrigin.Begin);
                                imageStream.CopyTo(fileStream);
                            }
                        }
                        // Built from the same folder field and image id as the written file, but
                        // relative to targetFolder, so the exported file can refer to it from
                        // beside it.
                        relativePath = _x___xx_x______x_x_xxx("W&Ù£", "") + _x______xx____x____x_xx_ + _x___xx_x______x_x_xxx("è£´¨\u008BÇ", "") + $"{imageId}" + _x___xx_x______x_x_xxx("²ÓÄÖ\u0091", "");
                        images.Add(key, relativePath);
                    }
                }
            }
            return images;
        }

        /// <summary>
        /// Builds a new notes object whose leading text is made from optional parts, each added
        /// when its settings flag is set, plus one part that is always added. The built text and a
        /// value derived from the same field are then applied to the new object, and the object is
        /// returned.
        /// </summary>
        private _xxxxxxx_______x_xx_ CreateExportNotes() {
            _xxxxxxx_______x_xx_ s = new(_xx_xx___x__x_x_x_xxxx._x_xxxxx_xx___x___x__x__, false);
            StringBuilder stringBuilder = new StringBuilder();
            if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxx__xx_x_xx_x_x__xxx) {
                stringBuilder.Append(_xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(_x___x__xx_xxx___x___x_x) + _x___xx_x______x_x_xxx("\u0095", "\u0016oÌM¦\u0094²-"));
            }
            if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx_x____xxx_x____x__x) {
                stringBuilder.Append(_xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(_xxx_xx_xxx_____xx_x_x__) + _x___xx_x______x_x_xxx("æ", "®ª8[~rç"));
            }
            if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x______x_x_x____x_xx_) {
                stringBuilder.Append(_xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(_x_____xxx__xxx_xx_x) + _x___xx_x______x_x_xxx("ª", "\u0005[\u0083¼N+"));
            }
            // This part is appended whatever the settings are; the optional parts before it come
            // first, and the optional line after it comes last.
            stringBuilder.Append(_xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(__xxxx____x__xx__xxx__));
            // When this flag is set, four more values are joined into one line with separators
            // between them.
            if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xxx_xxxx____xxxx) {
                stringBuilder.Append(_x___xx_x______x_x_xxx("ê", "") + _xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(_xx___x__x__x_xxx___x___) + _x___xx_x______x_x_xxx("Õ", "ß-£/") + _xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(__x__xx__x_xxx_xx_____x) + _x___xx_x______x_x_xxx("\u0091", "1,)\u0015<") + _xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(_xxxx__xx_x___x___x_x_) + _x___xx_x______x_x_xxx("ñ", "") + _xx_xx___x__x_x_x_xxxx._x_______xx_x___xxx__xx_(_x_xx_x_xxx_x___x_x_xx__));
            }
            s.____x__x_x_x__x__x_x___x(s._xx___x____x__x_xx______, stringBuilder.ToString());
            s._x__x__xx_xxx___x___xxx_(s._xx___x____x__x_xx______, _xx_xx___x__x_x_x_xxxx._x__xx_x_xx__x__x___xxxx(__xxxx____x__xx__xxx__));
            return s;
        }

        /// <summary>
        /// Creates the export folder and writes one file into it, named from a field plus a base
        /// name. Attachments and rendered fragments go in a subfolder, and the file links to them
        /// by relative paths.
        /// </summary>
        internal void ExportToFolderAndOpen() {
            string exportFolder = __x_x_xx____x____xx_x_x.__x____x__x_xx_xxx_x_x_x._x_xx_x_x___xx_x_x_x_x_();
            Directory.CreateDirectory(exportFolder);
            // The base name is either a fixed value or derived by a helper from the current item's
            // name, depending on the same flag that picks the title.
            string baseName = __x_xxx__xx_x__x_xxxx__ ? _x___xx_x______x_x_xxx("<\u0016ôâý", "Yáý9\"JàE") : _x__xxx_x_x__xxxx__xxx__.__xx__x_x__xxxx_x_xx__x(___x_xxx__x___x_x_xx____.__xx_xx___xxxx_xxx__x, _x___xx_x______x_x_xxx("|($*", "¦ÌÛê©ÊN\u000B"));
            string fileName = $"{___xx_x__xxx_x____xxx_x_}" + _x___xx_x______x_x_xxx("Ö", "D÷\u008D2A\u0092ø-Î\u009B%Y|") + baseName + _x___xx_x______x_x_xxx("", "");
            string filePath = Path.Combine(exportFolder, fileName);
            // Only the current item is exported. The third constructor argument is -1, cast
            // unchecked to the entry's numeric type.
            var entries = new List<_xx__x___x___x__x__xx> {
                new _xx__x___x___x__x__xx(((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._____xxx__xxx____xx_x_x.___xxxx_x_xx__x__x____x.Id, ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._____xxx__xxx____xx_x_x.___xxxx_x_xx__x__x____x.__xxxxx____x__xx_xx_xxx, unchecked((_xxxxx__x__x__xx_xx_xxx)(-1)))
            };
            // relativeLinks is true so the links stay valid when the export folder is moved as a
            // whole.
            var attachmentLinks = CopyAttachments(_x___xx___xxx_x_x____xx, true, _xx_xx___x__x_x_x_xxxx, entries, exportFolder);
            var imageLinks = RenderEmbeddedImages(__xxx____x_x_xxxx_xx.___xx__xxx_x_xxxxxxx__x_.___xx_xxxx___xxx, _x___xx___xxx_x_x____xx, _xx_xx___x__x_x_x_xxxx, exportFolder);
            string title = __x_xxx__xx_x__x_xxxx__ ? __x_xxxxxx__xxxx_xx__xx._____x_x_x__xx_xx_xx_xx(___xx_x__xxx_x____xxx_x_, _x__x_x_x_x___x____xxx__) : ___x_xxx__x___x_x_xx____.__xx_xx___xxxx_xxx__x;
            // Both maps are passed to the writer, which receives the key-to-path maps built above.
            CreateExportNotes().___xxx__x_xxxxxx___x_(filePath, title, __xxx____x_x_xxxx_xx.__x_xx_xx__xxx_xx_xxx___, imageLinks, attachmentLinks);
            // Called only after the file has been written, with a prefix joined to the file path
            // and true as the second argument.
            _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(_x___xx_x______x_x_xxx("ÖÞÒ\u00A0öüõ", "Þ»\u007F\u0096æßÒËÙ") + filePath, true);
        }

        /// <summary>
        /// Writes to a temporary file path and hands that path to the launcher only from the
        /// completion callback, so the launcher never gets a file that is not finished.
        /// </summary>
        internal void ExportToTemporaryFileAndShow() {
            string temporaryFilePath = __x_x_xx____x____xx_x_x.__x____x__x_xx_xxx_x_x_x._xx____x__x__xxx___x_xx(_x___xx_x______x_x_xxx("", "´O£reÑÀ\u0095Ë\u0095Ç7ýÍÑ\u0089"));
            string title = __x_xxx__xx_x__x_xxxx__ ? __x_xxxxxx__xxxx_xx__xx._____x_x_x__xx_xx_xx_xx(___xx_x__xxx_x____xxx_x_, _x__x_x_x_x___x____xxx__) : ___x_xxx__x___x_x_xx____.__xx_xx___xxxx_xxx__x;
            _x__xxxxxxx_______x_xxx_ viewInWindowDialogLauncherSettings = _xx_x_xxxxxx_x_x_____xxx._x__xxxxxx___xxxx_x_x_xx(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx___x_____xx_xx___x, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxx_x_xxxx_xx__x);
            ExportNotes(title, temporaryFilePath, true, new Action(() => {
                ___x_x_x___xxxxxx_x_x_x.___xx__x___xxx_xx_x_xx__(temporaryFilePath, viewInWindowDialogLauncherSettings);
            }));
        }

        /// <summary>
        /// Runs a save dialog and returns without exporting if it is cancelled; otherwise it
        /// exports to the chosen path with no completion callback.
        /// </summary>
        internal void ExportNotes(bool show__image) {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x___xx_x______x_x_xxx("\u0099\u009B\u009A\u009E\u008AtCgtpLM\u001FkZ*(7/$\0\u001C\u0012:ìíÿõÆüÆÂÑ¡", "EmbÇIÅ£yÚÑ\u0082"), 0, false));

            string title = __x_xxx__xx_x__x_xxxx__ ? __x_xxxxxx__xxxx_xx__xx._____x_x_x__xx_xx_xx_xx(___xx_x__xxx_x____xxx_x_, _x__x_x_x_x___x____xxx__) : ___x_xxx__x___x_x_xx____.__xx_xx___xxxx_xxx__x;

            // The suggested name is built from the title, passed through the same helper used for
            // base names, and the current local time in a fixed format.
            saveFileDialog1.InitialFileName = _x__xxx_x_x__xxxx__xxx__.__xx__x_x__xxxx_x_xx__x(title, "") + _x___xx_x______x_x_xxx("\u0081æÀÂØ·ë", "") + System.DateTime.Now.ToString(_x___xx_x______x_x_xxx("ñöïä\u0089æÿ\u0094¤£î½´Î\u0087\u009CÕst", "=å\u009AÊ¦ÉïºÕ")) + _x___xx_x______x_x_xxx("\u0005B]&", "\u0007çÂygw\u009EuW\u000BÑ¢");

            FileDialogFilter filterx = new FileDialogFilter(_x___xx_x______x_x_xxx("", "ëÁHL\u0007§¯°Ç\u001F"), _x___xx_x______x_x_xxx("\u0011l941", ""));
            ((System.Collections.ObjectModel.Collection<Xwt.FileDialogFilter>)((Xwt.FileDialog)saveFileDialog1).Filters).Add(filterx);
            ((Xwt.FileDialog)saveFileDialog1).ActiveFilter = filterx;

            if (!((Xwt.FileDialog)saveFileDialog1).Run((Xwt.WindowFrame)__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x))
                return;

            string extensiontFileName = _x___xx_x______x_x_xxx("^\u0007\u001Aã", "\u0007? \n7t{");
            string finalFilename = ((Xwt.FileDialog)saveFileDialog1).FileName;

            // Adds the extension only when it is missing. For example, "notes" gets the extension
            // added, while a name already ending in it, in any letter case, stays as it is.
            if (!finalFilename.EndsWith(extensiontFileName, System.StringComparison.InvariantCultureIgnoreCase))
            {
                finalFilename += extensiontFileName;
            }

            ExportNotes(title, finalFilename, show__image, null);
        }

        /// <summary>
        /// Builds an exporter over a new CreateExportNotes result and starts it with a progress
        /// object. Page callbacks update the progress percentage; the completion callback marks it
        /// as Success and then runs onCompleted when that is not null.
        /// </summary>
        internal void ExportNotes(string title, string fileName, bool show__image, System.Action onCompleted) {
            ___x_xxx_x_x__x_xx__xxx exporter = ___x_xxx_x_x__x_xx__xxx._x_xx__xx_x___xxx__xxx__(CreateExportNotes());
            ((___x___xx_x__xxx____x_x)exporter).___x____xxx___x___x_xxxx = __xxx____x_x_xxxx_xx.___x____xxx___x___x_xxxx;
            ((___x___xx_x__xxx____x_x)exporter)._x_xxx_x_x_xxx_xxx_x_x_(__xx_x_xx__xxxx___xxxx_(), show__image);

            // The progress object is created with state 0 and kind 1 and reported once right away,
            // before any page is processed.
            WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x progress = WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x.___xx__xx____x__xx____(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(_x___xx_x______x_x_xxx("", ""), 0, false), ((__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).___xxxx_xxxx_xxx_x_xx__x, (WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x)0, (WelreLio.____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx)1);
            __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);

            _x__xxxxxxx_______x_xxx_ viewInWindowDialogLauncherSettings = _xx_x_xxxxxx_x_x_____xxx._x__xxxxxx___xxxx_x_x_xx(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx___x_____xx_xx___x, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxx_x_xxxx_xx__x);

            exporter._xxx___x_xxx__xxxx___(
                fileName
                , title
                , __xxx__x_xx_xxx_x_xx_xx_._x_xx_____x____xx__xxxx
                , viewInWindowDialogLauncherSettings
                , 75
                , false
                , (int page, float fraction) => {
                    // The fraction is scaled to a whole percentage by truncation, so 0.456 becomes
                    // 45, and 1.0 becomes 100.
                    progress.__xxxx_xxxxxx_x__xxxx_x = (int)(fraction * 100f);
                    __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
                    Console.WriteLine(_x___xx_x______x_x_xxx("\r -R\u001Cø÷áçèÆÎ\u0091", "\u001C,EÏ%3") + page + _x___xx_x______x_x_xxx("\u001B2(72-ED", "v¶q\u009CêÏäL") + (fraction * 100f).ToString(_x___xx_x______x_x_xxx("§Á", "!ëµ'%")) + _x___xx_x______x_x_xxx(";\u000C", ""));
                }
                , () => {
                    // The status is set to Success before onCompleted runs, so any caller acting
                    // in the callback sees a finished export.
                    progress.___x_xx_xx___x_xx____x_ = WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Success;
                    __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
                    onCompleted?.Invoke();
                });
        }
    }
}
