/*
 * Exports the current note document, together with its attachments and rendered images, into an
 * export folder and a single output file. Two static helpers walk the document: one copies or
 * converts the attachments and note files it references and returns a map from in-text reference
 * keys to relative file paths, and the other renders regex-matched image markup into new files.
 * One direct export writes into a configured folder with short keys. The other paths choose a file
 * through a save dialog or a preset path and then share one overload, which configures an exporter
 * with a fresh copy of the document settings and reports page progress.
 */
using Ixlerio;
using Ixlerio._x_xxx__xxx___x_x;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
    public partial class ___x_x__xx_x___x_x__xxx_ : VBox, IIxlerioNotesEditor {

        /// <summary>
        /// Returns a map from reference keys to paths relative to exportFolder, copying files into
        /// the attachment subfolder as a side effect. Keys are written with the indexer, so two
        /// files that produce the same key leave only the last path.
        /// </summary>
        internal static Dictionary<string, string> _xxxx__x___xx_____xxx(_xxxx_x__x_xx___x_xx____ brain, bool shortKeys, _x_x___xxx_xx_xxx_xx____ document, List<_x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____> entries, string exportFolder) {
            Dictionary<string, string> replacements = new Dictionary<string, string>();
            // Reads the text once, from index 0 to one below the same count that bounds the page
            // loop in the image method, so every reference check below searches the whole document
            // rather than a single page.
            string text = document._x_xxxxxx_____xx_xx_x_x_(0, document.__xx__x__x_xxx_xxx_x___x - 1, null);
            foreach (_x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____ entry in entries) {
                // Each entry supplies two of its members to this lookup, so each entry in the list
                // is looked up on its own.
                _x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<List<__xx_x___x_x__xx__x__>> attachments = brain._xxx_x__x_x_xxxx_xx__xx_(entry._x___x__xx_______xx__xx, entry._xx__xxxx____xxxx_xxx___, true, false);
                // Item is read only when this check on the returned wrapper passes; otherwise the
                // entry adds nothing to the map.
                if (attachments._x__xxxx___x_xxx__xxx__()) {
                    // The value strings below start with the same folder member, so each value
                    // points into this subfolder relative to exportFolder.
                    string attachmentFolder = Path.Combine(exportFolder, __x_______x_x____xx_x);
                    foreach (__xx_x___x_x__xx__x__ attachment in attachments.Item.Where(item => item._xx__x_x_xxx__x_x_xx_x_ == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.___x__xx_xxxx__xxx___).ToList<__xx_x___x_x__xx__x__>()) {
                        string attachmentId = attachment._xx_xx___x_xx___xx___x_x.ToString();
                        // An attachment is exported only if its reference, built from a prefix,
                        // the shared separator member and the id, appears anywhere in the text.
                        // Unreferenced attachments are neither copied nor mapped.
                        if (text.IndexOf(___xx_x___xxxxx___x_x_("3", "Å¶\u0097\u00081)\u001EÚR9ì¸´¯") + _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._x__x___xx__xx_x_x__x_x_ + ___xx_x___xxxxx___x_x_("¹", "") + attachmentId) != -1) {
                            string sourcePath = attachment.___x__x_________x___x_x_;
                            string extension = Path.GetExtension(sourcePath);
                            bool copyFile = true;
                            // The extension is lowercased before the comparison, so a source name
                            // that differs only in letter case still takes the conversion path;
                            // every other extension goes straight to the plain copy.
                            if (extension.ToLowerInvariant() == ___xx_x___xxxxx___x_x_("1QHVK", "\u0096=ái{¹~\u008B")) {
                                string convertedName = attachmentId + ___xx_x___xxxxx___x_x_("À\u0085\u0092c", "\"Ü7¸ù+\u008B");
                                // Directory.CreateDirectory does nothing when the folder already
                                // exists, so repeating it for each attachment is harmless.
                                Directory.CreateDirectory(attachmentFolder);
                                string convertedPath = Path.Combine(attachmentFolder, convertedName);
                                try {
                                    // If conversion throws, the catch only logs, and copyFile
                                    // stays true, so the original file is then copied under the id
                                    // and its own extension.
                                    __x_x_x_xx__x_xx__xxx._xxxxx__x__xxx__xx___x__(sourcePath, convertedPath);
                                    // shortKeys picks the key form: the short key holds only the
                                    // shared members and an attachment member, while the long key
                                    // also embeds a path from the brain with backslashes turned to
                                    // forward slashes.
                                    if (shortKeys) {
                                        replacements[_xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_.__x___x__xx_x___xx_x_xx + ___xx_x___xxxxx___x_x_("Ä", "<Ý_r\u000Cí\u0094\\ó\u0091N") + _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._x__x___xx__xx_x_x__x_x_ + ___xx_x___xxxxx___x_x_("8", "") + attachment._x___xxxxxx_xx_xxxx_x___] = __x_______x_x____xx_x + ___xx_x___xxxxx___x_x_("n", "üÀ7L=Ð\u000B·") + convertedName;
                                    } else {
                                        string linkKey = ___xx_x___xxxxx___x_x_("ÿÉËË\u008F\u0093ì", "°ö\\\u0095\u0097ÂJ") + brain.__xxx__xx__x__xxx__x_x_(attachment._x__x_x_xxxx_x__x_xx__x_).Replace('\\', '/') + ___xx_x___xxxxx___x_x_("\u0097", "J»îÃ¼ðc") + _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_.__x___x__xx_x___xx_x_xx + ___xx_x___xxxxx___x_x_("Ú", "0\u0080¤\u00A0lÃ¾\u000E`ZjwÕ") + _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._x__x___xx__xx_x_x__x_x_ + ___xx_x___xxxxx___x_x_("\u0083", "æä×6:Ýú]") + attachment._x___xxxxxx_xx_xxxx_x___;
                                        replacements[linkKey] = __x_______x_x____xx_x + ___xx_x___xxxxx___x_x_("\u0096", "î½/ÝHö\u0081ë\u0090") + convertedName;
                                    }
                                    // Cleared only after a successful conversion, so the same
                                    // attachment is never written both converted and raw.
                                    copyFile = false;
                                } catch (Exception ex) {
                                    // The message joins the source path, the target path and the
                                    // exception text, and is logged with code 2477.
                                    _xx__x_xx_______x___xx_.____x____x__xx___xx_x_x_(__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___xx_x___xxxxx___x_x_("û¥¢¾¼\u0084Ç\u009A\u009AÜsy{mE\u0007A@Hc", "\u0092¦ÈW") + sourcePath + ___xx_x___xxxxx___x_x_("O\u0017\u000E¤ÛÜÞ\u0080ÎÃÔÛ¦ê¥·ÿ", "\u0011§©\rÛ¬Qòçz¯GÈ6") + convertedPath + ___xx_x___xxxxx___x_x_("ºù'á\u0007¡áÈ", "È@}\u009F«]J\u0093Ç") + ex), 2477);
                                }
                            }
                            // Reached both for extensions that need no conversion and after a
                            // failed conversion.
                            if (copyFile) {
                                string copyName = attachmentId + extension;
                                Directory.CreateDirectory(attachmentFolder);
                                string copyPath = Path.Combine(attachmentFolder, copyName);
                                // The copy overwrites an existing file of the same name, so
                                // exporting again replaces earlier copies. A failure here is not
                                // caught and propagates to the caller.
                                File.Copy(sourcePath, copyPath, true);
                                if (shortKeys) {
                                    replacements[_xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_.__x___x__xx_x___xx_x_xx + ___xx_x___xxxxx___x_x_("´", "") + _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._x__x___xx__xx_x_x__x_x_ + ___xx_x___xxxxx___x_x_("\u0096", "oª\u0094\u000B´b\u0094Õ") + attachment._x___xxxxxx_xx_xxxx_x___] = __x_______x_x____xx_x + ___xx_x___xxxxx___x_x_("\u0083", "nPr{Tá") + copyName;
                                } else {
                                    string linkKey = ___xx_x___xxxxx___x_x_("á¾Å", "\nQÉê") + brain.__xxx__xx__x__xxx__x_x_(attachment._x__x_x_xxxx_x__x_xx__x_).Replace('\\', '/') + ___xx_x___xxxxx___x_x_("Á", "aWÑd\u009B~ê¦") + _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_.__x___x__xx_x___xx_x_xx + ___xx_x___xxxxx___x_x_("Ê", "\u0005;ÔÐÎÖ\u0002ÍU)Q") + _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._x__x___xx__xx_x_x__x_x_ + ___xx_x___xxxxx___x_x_("*", "\u000Eæ)æ7Ë\u0098²§") + attachment._x___xxxxxx_xx_xxxx_x___;
                                    replacements[linkKey] = __x_______x_x____xx_x + ___xx_x___xxxxx___x_x_("Û", "ÿ\u0098á6Ny¿É") + copyName;
                                }
                            }
                        }
                    }
                    // Unlike attachments, items of this kind are copied without checking whether
                    // the text references them, and every one is copied for each entry.
                    foreach (__xx_x___x_x__xx__x__ noteFile in attachments.Item.Where(item => item._xx__x_x_xxx__x_x_xx_x_ == _xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.___x____xx_xx_xx__x___).ToList<__xx_x___x_x__xx__x__>()) {
                        // The target name is always the id plus a fixed suffix, whatever the
                        // extension of the source file.
                        string noteFileName = noteFile._xx_xx___x_xx___xx___x_x.ToString() + ___xx_x___xxxxx___x_x_("ì¹¾°", "l~°Ô'Âð×");
                        string noteFileSource = noteFile.___x__x_________x___x_x_;
                        Path.GetExtension(noteFileSource);
                        Directory.CreateDirectory(attachmentFolder);
                        string noteFilePath = Path.Combine(attachmentFolder, noteFileName);
                        File.Copy(noteFileSource, noteFilePath, true);
                        // The value is built from the two static members that open the short
                        // attachment keys, plus the copied file name, and not from the attachment
                        // folder member.
                        replacements[___xx_x___xxxxx___x_x_("ÿ×Ë£¾û", "5öâ¢\u0011¹P¸\u008C)") + noteFile._x___xxxxxx_xx_xxxx_x___] = _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_.__x___x__xx_x___xx_x_xx + ___xx_x___xxxxx___x_x_("ú", "]\u0089*Äï¹G\u000C#Ê½\u0003·w") + _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._x__x___xx__xx_x_x__x_x_ + ___xx_x___xxxxx___x_x_("\u0008", "X1òçÙ§\u009AÒãå\\2ëµÀl") + noteFileName;
                    }
                }
            }
            // The map is empty when no entry passes the wrapper check or none of its files
            // qualify.
            return replacements;
        }

        /// <summary>
        /// Scans each page's text with a shared regex. Group 1 is the key and group 2 is the markup
        /// that is rendered into an image file, and the method returns a map from keys to
        /// references.
        /// </summary>
        internal static Dictionary<string, string> ____x__xx___xxxxx_xxxx__(SKColor color, _xxxx_x__x_xx___x_xx____ brain, _x_x___xxx_xx_xxx_xx____ document, string exportFolder) {
            Dictionary<string, string> images = new Dictionary<string, string>();
            for (int page = 0; page < document.__xx__x__x_xxx_xxx_x___x; page++) {
                string pageText = document.__x___x_x___xx_x_x_x_xxx(page);
                foreach (Match match in _x_xxxx_x_x__x__xx___._x_x_x_x_x_xx_x__x_x_xx.Matches(pageText)) {
                    string imageKey = match.Groups[1].Value;
                    // The first match of a key wins: a later match with the same group 1, on any
                    // page, is skipped and is not rendered again.
                    if (!images.ContainsKey(imageKey)) {
                        // A new Guid per key keeps image file names from colliding, both within
                        // one export and across exports into the same folder.
                        Guid fileId = Guid.NewGuid();
                        string reference;
                        // The same color is passed for both color arguments with a factor of 1;
                        // the using block disposes the stream after the copy.
                        using (Stream imageStream = _xxx__xx_x_x_x_x_x_xxxx_.__xx_xxx___x__xx_xxx_(match.Groups[2].Value, color, color, 1f)) {
                            // These paths are built by string concatenation with separator
                            // strings, not with Path.Combine.
                            Directory.CreateDirectory(exportFolder + ___xx_x___xxxxx___x_x_("&", "\u03A2¬") + __x_______x_x____xx_x);
                            using (FileStream fileStream = File.Create(exportFolder + ___xx_x___xxxxx___x_x_("¾", "\u001Bã.d·ªÌÔ½¬") + __x_______x_x____xx_x + ___xx_x___xxxxx___x_x_("Ø\u0093gy|6", "ñ\u0081\u009CçIjJ") + string.Format("{0}", fileId) + ___xx_x___xxxxx___x_x_("\u0003DU%", "nÌ\u0004íÜ")))
                            {
                                // CopyTo starts at the stream's current position, so rewinding
                                // first makes it copy the whole image even if the renderer left
                                // the position at the end.
                                imageStream.Seek(0L, SeekOrigin.Begin);
                                imageStream.CopyTo(fileStream);
                            }
                        }
                        // The reference is built from the folder member and the same fileId, so it
                        // names the file just written.
                        reference = ___xx_x___xxxxx___x_x_("¨ËÊ¶", "þ¯É\u0011\u001AÕV¶") + __x_______x_x____xx_x + ___xx_x___xxxxx___x_x_("W\u0012çùü¶", "\u0084±©\u0098Än`Ï4%:") + string.Format("{0}", fileId) + ___xx_x___xxxxx___x_x_("{,\r\rX", "ê.Uæë");
                        images.Add(imageKey, reference);
                    }
                }
            }
            return images;
        }

        /// <summary>
        /// Builds a new settings object from the current document with false as the second
        /// argument, then gives it a font list and one value taken from the base font member, so
        /// that changes made for export stay off the live document.
        /// </summary>
        private _x_x___xxx_xx_xxx_xx____ ___x__xx_xxxxx__x_x_x__() {
            _x_x___xxx_xx_xxx_xx____ settings = new _x_x___xxx_xx_xxx_xx____(__xx_xx_xx_xxxx_x_xxx._____xxxx__x_x_x_xxx___x, false);
            StringBuilder fonts = new StringBuilder();
            // Each enabled flag puts its font in front of the base font, in this fixed order, each
            // followed by its own separator string.
            if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x__x_xxx_x__x___xx__) {
                fonts.Append(__xx_xx_xx_xxxx_x_xxx._x_xx__xxxxxxx__xx____x(_xxxx___xx___x_____x_x_x) + ___xx_x___xxxxx___x_x_("Ä", "þò\u001D¿Ç"));
            }
            if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__xx_xx___xxxx_xx_xx__) {
                fonts.Append(__xx_xx_xx_xxxx_x_xxx._x_xx__xxxxxxx__xx____x(__x_x_xx____xxx_x__) + ___xx_x___xxxxx___x_x_("`", "4\"xâçD),"));
            }
            if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx_x__xxx_xx_xx_xx_x_) {
                fonts.Append(__xx_xx_xx_xxxx_x_xxx._x_xx__xxxxxxx__xx____x(_x_____x_xx_x____x___x_x) + ___xx_x___xxxxx___x_x_("¼", "H=ZÖöe"));
            }
            // The base font is always appended, so the list is never empty.
            fonts.Append(__xx_xx_xx_xxxx_x_xxx._x_xx__xxxxxxx__xx____x(___xx__xxx__xx_x____xxx));
            if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xx___x_xxxxx___xxx_xx) {
                // When this flag is set, four more fonts follow the base font, joined by separator
                // strings.
                fonts.Append(___xx_x___xxxxx___x_x_("^", "-\u007F¯÷\u0087ÒKÄ¦¼") + __xx_xx_xx_xxxx_x_xxx._x_xx__xxxxxxx__xx____x(____x_xxxxx_x_x__xx____x) + ___xx_x___xxxxx___x_x_("!", "MU.ZÀz") + __xx_xx_xx_xxxx_x_xxx._x_xx__xxxxxxx__xx____x(__x_x_x___x__x_xx__x_x) + ___xx_x___xxxxx___x_x_("ù", "GV4\"ý(Ï1Ã*\u0085\u0098Â") + __xx_xx_xx_xxxx_x_xxx._x_xx__xxxxxxx__xx____x(__x_xxxxx__xxxxx_xxx_) + ___xx_x___xxxxx___x_x_("\u00A0", "¨w1Y") + __xx_xx_xx_xxxx_x_xxx._x_xx__xxxxxxx__xx____x(___x_x____x___xxxxxx__x));
            }
            // Both setters are keyed by the same member of the new settings object.
            settings._xx_x_xx__xx_xx_xx_x____(settings.__xxxxxxxx__x______xx___, fonts.ToString());
            settings._x__xxx__xxxx_x__xxxx__(settings.__xxxxxxxx__x______xx___, __xx_xx_xx_xxxx_x_xxx.__x_x__x_x__x_xx__x_xx__(___xx__xxx__xx_x____xxx));
            return settings;
        }

        /// <summary>
        /// Writes the export into the configured folder with no dialog and no progress indicator,
        /// building the attachment and image maps first and passing them to the writer.
        /// </summary>
        internal void ____x__x_x__xxxxx_x__xxx() {
            string exportFolder = __x____x__x_xx_xxxx_xxx._xx__xxx_x__x_xxx_x___xx._x__xxxxx_x____xx______x();
            Directory.CreateDirectory(exportFolder);
            // Under the flag, a fixed title is used; otherwise the name is passed through the
            // helper together with a replacement string before it becomes part of the file name.
            string title = __x__x__xxx__xxxxx__x__ ? ___xx_x___xxxxx___x_x_("ÇÿãûÖ", "MÒã\u0085&\u009E") : _x_x_x___x__x_xx__xx__x._______xx_x_x_x_x___xxxx(__xx__x__xxx_x__xxxx_xx._x___xxxxxx_xx_xxxx_x___, ___xx_x___xxxxx___x_x_("\u0002\"><", "\u0007|Äû\\]\u0012Y"));
            // The file name combines a member formatted with "{0}", a separator, the title and a
            // fixed suffix.
            string fileName = string.Format("{0}", _xxxx_x_x_xxx_xx__x__) + ___xx_x___xxxxx___x_x_("\u009C", "\u000EçNmwÔ") + title + ___xx_x___xxxxx___x_x_("2K^\\T", "\u0018j\n>\r");
            string filePath = Path.Combine(exportFolder, fileName);
            List<_x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____> entries = new List<_x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____>();
            // Holds a single entry for the current item; its third value is -1 reinterpreted,
            // unchecked, as that enum type.
            entries.Add(new _x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(_x_x_x__x_xxxxx______x_.___xxxx_xx_xxx__x__xx_x_._xx___x__x__x____x_xx.Id, _x_x_x__x_xxxxx______x_.___xxxx_xx_xxx__x__xx_x_._xx___x__x__x____x_xx._____xxxxxx__x_____xx_x, unchecked((_x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_)(-1))));
            // shortKeys is true here, so the keys leave out the path that the brain resolves.
            Dictionary<string, string> attachmentLinks = _xxxx__x___xx_____xxx(_x_x_x__x_xxxxx______x_, true, __xx_xx_xx_xxxx_x_xxx, entries, exportFolder);
            Dictionary<string, string> images = ____x__xx___xxxxx_xxxx__(_x____xx_xxx__x_x_____.___x_x_x_x_xx_x__xx_x_._xx_x_x_x_xxx__xx_xxxxxx, _x_x_x__x_xxxxx______x_, __xx_xx_xx_xxxx_x_xxx, exportFolder);
            // The heading follows the same flag as the title, but under the flag it is computed
            // from two members instead of the fixed string.
            string heading = __x__x__xxx__xxxxx__x__ ? __x__x_x_x____x_xxx__xxx._____xxxxxxxx_xxxx__xx_x(_xxxx_x_x_xxx_xx__x__, __xx___xx___x_x___x_x_x) : __xx__x__xxx_x__xxxx_xx._x___xxxxxx_xx_xxxx_x___;
            // Each call builds a fresh settings copy before writing filePath.
            ___x__xx_xxxxx__x_x_x__().__x__xxxx___x___xxx_xx_x(filePath, heading, _x____xx_xxx__x_x_____.____xx_xx_x_xx_x_x_xx, images, attachmentLinks);
            _x_x_x___x__x_xx__xx__x.__xxx__xxxx_xx_x______x(___xx_x___xxxxx___x_x_("þöÊÈ\u008E\u0094í", "j\u0094§ñøo>ý3r") + filePath, true);
        }

        /// <summary>
        /// Exports to a preset path with attachments included; the callback passes exportPath on
        /// once the export completes.
        /// </summary>
        internal void __x_x_x_x__xxxx_x_x_xx() {
            string exportPath = __x____x__x_xx_xxxx_xxx._xx__xxx_x__x_xxx_x___xx._x_x__xxx__xx___x_x_x_(___xx_x___xxxxx___x_x_("_/5c%.\n\u0004\u0005V\u000Fâë", "\u0088âµ\u009DÃ \u009FN[ö"));
            string title = __x__x__xxx__xxxxx__x__ ? __x__x_x_x____x_xxx__xxx._____xxxxxxxx_xxxx__xx_x(_xxxx_x_x_xxx_xx__x__, __xx___xx___x_x___x_x_x) : __xx__x__xxx_x__xxxx_xx._x___xxxxxx_xx_xxxx_x___;
            _x__x____x__xx_xx__x_x_x(title, exportPath, true, () => {
                _xxxx___x_x_x__xxx_xx_x._x_xx___x_x_xx__xxx___xx(exportPath);
            });
        }

        /// <summary>
        /// Asks for a target file and exports there without a completion callback; cancelling the
        /// dialog ends the method without exporting.
        /// </summary>
        internal void _x__x____x__xx_xx__x_x_x(bool includeAttachments) {
            SaveFileDialog dialog = new SaveFileDialog(_x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("_YX@DI\0\"35\u000F\0@&\u0019ïïòìÙÏÁÑÿ«¨¼¸¹±\u0085\u0087\u0096g", "\u009D\u009C\u009BÆÜè>"), 0, false));
            string title = __x__x__xxx__xxxxx__x__ ? __x__x_x_x____x_xxx__xxx._____xxxxxxxx_xxxx__xx_x(_xxxx_x_x_xxx_xx__x__, __xx___xx___x_x___x_x_x) : __xx__x__xxx_x__xxxx_xx._x___xxxxxx_xx_xxxx_x___;
            // The suggested name joins the cleaned title, a separator, the current local time in a
            // fixed format and a fixed suffix.
            dialog.InitialFileName = _x_x_x___x__x_xx__xx__x._______xx_x_x_x_x___xxxx(title, "") + ___xx_x___xxxxx___x_x_("\u0015r,>4+\u007F", "ÿNýâW\r") + DateTime.Now.ToString(___xx_x___xxxxx___x_x_("G<5*w,%B\u0012\u0019¤ãú´ÍÊ\u0083ÆÏ", "Í+»\u0089}è»\u0085`")) + ___xx_x___xxxxx___x_x_("Dp}_\u0003",
            "ç\u0081\u0082\u0098\u00AD");
            FileDialogFilter filter = new FileDialogFilter(___xx_x___xxxxx___x_x_("ÿòûä\u008D»µ\u0085", "Ê\"Rp_ÍÓ\u008F"), new string[] {
                ___xx_x___xxxxx___x_x_("\u0086\u009DÊ¥®", "é¦êÂµÐ")
            });
            dialog.Filters.Add(filter);
            dialog.ActiveFilter = filter;
            if (!dialog.Run(_x__x__x___x_x__xxxx_x.MainWindow)) {
                return;
            }
            string extension = ___xx_x___xxxxx___x_x_(";lGL", "·Ú£íä%\u0014±5\b?|çxH");
            string fileName = dialog.FileName;
            // A name that already ends with the extension, in any letter case, is kept as it is;
            // any other name gets the extension appended once.
            if (!fileName.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase)) {
                fileName += extension;
            }
            _x__x____x__xx_xx__x_x_x(title, fileName, includeAttachments, null);
        }

        /// <summary>
        /// Shared export path: it builds the exporter from a fresh settings copy, shows a
        /// determinate radial progress indicator, and starts the export with a per-page callback
        /// and a completion callback.
        /// </summary>
        internal void _x__x____x__xx_xx__x_x_x(string title, string filePath, bool includeAttachments, Action completed) {
            __xxx_x_x_____x_xx___x_ exporter = __xxx_x_x_____x_xx___x_._x__x_xx_xx__x__xxxxxxxx(___x__xx_xxxxx__x_x_x__());
            exporter._xx_xx_x_x____x_x___x_x = _x____xx_xxx__x_x_____._xx_xx_x_x____x_x___x_x;
            // Receives the same object that the direct export passes to its writer, along with the
            // attachment flag.
            exporter._____xx__xx_x__x___x_xx_(_xx___xxx_xx_x____x_x__(), includeAttachments);
            // The indicator is pushed once before the export starts, so it is visible from the
            // first page on.
            _x__xx_x_xx_x__xx_x__xx progress = _x__xx_x_xx_x__xx_x__xx._xx__xx_xxx__x__x_____x(_x_xxxx____xxx_x__x_x__x.GetText(___xx_x___xxxxx___x_x_("zT6,#\u0012:\u000C\u0018\u001C\u0008¯Í÷æòÖßÛ×§\u0097ª³", ";FGky´6n\\\u0003"), 0, false), _x_x_x__x_xxxxx______x_.___xx___xxx___x__x_x_x_, _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.Determinate, _xxxx__xxx__x__xxxx_xxxx.Radial);
            __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(progress);
            // The numbers 612, 792 and 75 and the flag false are passed unchanged to the exporter.
            exporter._x___x_x__xxx_xx_x____x_(filePath, title, ______x__xx__x_______x_.__xx_x_xx__xx__x_x_____x, 612, 792, 75, false, delegate (int page, float fraction) {
                // The fraction is scaled to a percentage and truncated, not rounded: a fraction of
                // 0.257 gives 25.7 and then 25.
                progress.__x_xxx_xx__x__xxxx_ = (int)(fraction * 100f);
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(progress);
                Console.WriteLine(___xx_x___xxxxx___x_x_("UHU:DP_YO0.6y", "\u0016\u001E} \u001F\u0019y") + page + ___xx_x___xxxxx___x_x_("R\táàëæ¼\u008B", "t\tU\u009FL\u0085!,£ÔFk") + (fraction * 100f).ToString(___xx_x___xxxxx___x_x_("¹Ï", "")) + ___xx_x___xxxxx___x_x_("\u0011\u0012", "ëã"));
            }, delegate {
                // On completion the indicator switches to indeterminate and is pushed again before
                // the caller's action runs.
                progress._xxxx_x_xxxx_xxxx_x_xx__ = _x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.Indeterminate;
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(progress);
                // The null-conditional call lets the dialog path pass null for completed.
                completed?.Invoke();
            });
        }

        /// <summary>
        /// Returns the same field that the direct export passes to its writer, so both export paths
        /// read the same object.
        /// </summary>
        internal _x__xx______x_xx_x_xx_x _xx___xxx_xx_x____x_x__() {
            return _x____xx_xxx__x_x_____.____xx_xx_x_xx_x_x_xx;
        }
    }
}
