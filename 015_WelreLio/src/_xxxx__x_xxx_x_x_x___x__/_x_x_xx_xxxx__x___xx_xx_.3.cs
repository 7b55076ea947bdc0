/*
 * Exports the open note to disk, either as a folder export with copied assets or as a PDF.
 * CollectAttachmentFiles and ExportEmbeddedIcons write image attachments, embedded link files and
 * rendered icons into an export folder. They return maps from reference strings to relative output
 * paths. BuildExportDocument makes a fresh document whose header is assembled from settings-gated
 * values. ExportToFolder feeds that document and both maps into one write call and then opens the
 * result. The PDF paths pass a freshly built document to an exporter that reports progress through
 * a notification and can run a callback when the export completes.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__ {
        public partial class _x_x_xx_xxxx__x___xx_xx_ : Xwt.VBox, Ixlerio.______x_xx____xxx_xx_x_.IIxlerioNotesEditor {
                /// <summary>
                /// Builds a map from reference strings to paths under the attachments folder. For
                /// each reference it asks the brain client for attachments and silently skips any
                /// reference whose call does not succeed. An image is exported only if the document
                /// text contains the marker for its id. Files with one specific extension are
                /// converted, and all other images are copied. Embedded link files are always
                /// copied. The relativeKeys flag only changes how image keys are formed.
                /// </summary>
                internal static System.Collections.Generic.Dictionary<string, string> CollectAttachmentFiles(WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brainClient, bool relativeKeys, Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__ document, System.Collections.Generic.List<WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx> references, string exportFolder) {
                        System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
                        // Reads the whole range from index 0 to the last index into one string
                        // once. The per-attachment IndexOf checks below then search a single
                        // string.
                        string documentText = document.__xxxx_xx_xx_xxxx_x_x__(0, document._x___xx_xxx___xxx_x__x - 1, null);
                        foreach (WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx reference in references) {
                                var attachments = brainClient._x_xxxxx_xx_x_xx__xx_xx_(reference.__xxxx_______x_xx_xxx__, reference._xx_xx__x___xx_x__xx____, true, false);
                                if (attachments.IsSuccess()) {
                                        // This path is only computed here. The folder is created
                                        // just before a file is written to it, so a reference with
                                        // no exported files leaves no empty folder.
                                        string attachmentsFolder = System.IO.Path.Combine(exportFolder, _x__xx___xxxxx_x_x____xx);
                                        foreach (WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ attachment in System.Linq.Enumerable.Where(attachments.Item, item => item._x_xxxxxx_xxx_xxxx_xxxxx == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.image)) {
                                                string attachmentId = attachment.__x__x_xxxxx__xx_xxxx___.ToString();
                                                // IndexOf returns -1 when the marker plus id is
                                                // absent, so images that the document text never
                                                // mentions are left out of the export entirely.
                                                if (documentText.IndexOf(_x___xxx_xx__x_xxx__xxx_("·", "Ú¥LË3./") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxx___xxx_xxx_xx_x_xx_ + _x___xxx_xx__x_xxx__xxx_("\u0082", "çI6Fà}*") + attachmentId) is var index && index >= 0) {
                                                        // GetExtension returns an empty string for a path
                                                        // without an extension. Such a file falls through to
                                                        // the copy branch and is named by its id alone.
                                                        string sourcePath = attachment._xxx__x__x_xxx___x_x__xx, extension = System.IO.Path.GetExtension(sourcePath);
                                                        bool copyOriginal = true;
                                                        // The extension is lowercased before comparing, so
                                                        // upper- and mixed-case variants of the same
                                                        // extension also take the conversion route.
                                                        if (extension.ToLowerInvariant() == _x___xxx_xx__x_xxx__xxx_("g'2<\u0015", "8Nâß´y\u0006")) {
                                                                string convertedName = attachmentId + _x___xxx_xx__x_xxx__xxx_("î·\u00A0²", "¥\n\u001Dóþ/¿Ç\u009A*");
                                                                // CreateDirectory does nothing if the folder already
                                                                // exists, so calling it for every file is harmless.
                                                                System.IO.Directory.CreateDirectory(attachmentsFolder);
                                                                string convertedPath = System.IO.Path.Combine(attachmentsFolder, convertedName);
                                                                try {
                                                                        // If conversion throws, the catch below logs the
                                                                        // error and copyOriginal stays true. The original
                                                                        // file is then copied instead, so the attachment is
                                                                        // still exported.
                                                                        Ixlerio._xx_x_xxx__x___x_xxxx_x.______xx__xxx__x_x__x__(sourcePath, convertedPath);
                                                                        // Relative keys are built from the same two
                                                                        // constants plus the attachment's field. Otherwise
                                                                        // the key starts with the client-resolved path, with
                                                                        // backslashes replaced by forward slashes so keys
                                                                        // look the same on every OS.
                                                                        if (relativeKeys) {
                                                                                // The indexer overwrites, so if two attachments
                                                                                // produce the same key, the later one's path wins.
                                                                                // The value is always the attachments folder name, a
                                                                                // separator and the output file name.
                                                                                result[WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxxxx______xx_x_xx__x_ + _x___xxx_xx__x_xxx__xxx_("\t", "ÒØû~a\u008BË") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxx___xxx_xxx_xx_x_xx_ + _x___xxx_xx__x_xxx__xxx_("Í", "Ï2\u0004Ü\u0086ºX¯Ñè\u0015±)»") + attachment._x_xx_x_x___x_xxx] = _x__xx___xxxxx_x_x____xx + _x___xxx_xx__x_xxx__xxx_("Õ", "NIº¨\u0002s¹f-I") + convertedName;
                                                                        } else {
                                                                                string key = _x___xxx_xx__x_xxx__xxx_("{MGW\u0003oh", "I¢t¼\u008BI\u009E") + brainClient.__x_xx_xxxxx___x___xx_x_(attachment.___x_xx_____x_xx_x__x_xx).Replace('\\', '/') + _x___xxx_xx__x_xxx__xxx_("n", "'Ê¯\u009F®H") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxxxx______xx_x_xx__x_ + _x___xxx_xx__x_xxx__xxx_("\u0012", "lW\noE½+\u0084") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxx___xxx_xxx_xx_x_xx_ + _x___xxx_xx__x_xxx__xxx_("V", "") + attachment._x_xx_x_x___x_xxx;
                                                                                result[key] = _x__xx___xxxxx_x_x____xx + _x___xxx_xx__x_xxx__xxx_("Ò", "¿F\u0017àø") + convertedName;
                                                                        }
                                                                        // Cleared only after both the conversion and the map
                                                                        // entry succeeded. Any exception before this point
                                                                        // leaves the copy fallback active.
                                                                        copyOriginal = false;
                                                                } catch (System.Exception ex) {
                                                                        // The log message carries the source path, the
                                                                        // intended converted path and the full exception
                                                                        // text, and nothing is rethrown.
                                                                        _xx_x_______x_x_xx___x_x.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x___xxx_xx__x_xxx__xxx_("¸gdx~F\tDX\u001E2>:.\u0004H\0\u0003\t¤", "bP\u0096µ6«\u0096") + sourcePath + _x___xxx_xx__x_xxx__xxx_("¤êá¹ðéé\u0095Õ®«¶½ÿ\u0092\u0082Ô", "") + convertedPath + _x___xxx_xx__x_xxx__xxx_("%!>:DPLSM0\"=7ZG", "P´>ÁÆÓ°Fq,") + string.Format("{0}", ex)));
                                                                }
                                                        }
                                                        // Reached for every other extension, and for a
                                                        // failed conversion, so each referenced image gets
                                                        // exactly one output file.
                                                        if (copyOriginal) {
                                                                string fileName = attachmentId + extension;
                                                                System.IO.Directory.CreateDirectory(attachmentsFolder);
                                                                string targetPath = System.IO.Path.Combine(attachmentsFolder, fileName);
                                                                // Overwrite is true, so repeating an export into the
                                                                // same folder replaces earlier copies instead of
                                                                // throwing. A missing source file still throws out
                                                                // of this method.
                                                                System.IO.File.Copy(sourcePath, targetPath, true);
                                                                if (relativeKeys) {
                                                                        result[WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxxxx______xx_x_xx__x_ + _x___xxx_xx__x_xxx__xxx_("\u0087", "«Ïs¹qß\u0093\"\u0015L") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxx___xxx_xxx_xx_x_xx_ + _x___xxx_xx__x_xxx__xxx_("\u0014", "") + attachment._x_xx_x_x___x_xxx] = _x__xx___xxxxx_x_x____xx + _x___xxx_xx__x_xxx__xxx_("w", "\u000Fç4-\u001EE{W") + fileName;
                                                                } else {
                                                                        // Same key scheme as the conversion branch, so keys
                                                                        // do not depend on whether the image was converted
                                                                        // or copied.
                                                                        string key = _x___xxx_xx__x_xxx__xxx_("", "") + brainClient.__x_xx_xxxxx___x___xx_x_(attachment.___x_xx_____x_xx_x__x_xx).Replace('\\', '/') + _x___xxx_xx__x_xxx__xxx_("³", "=áM0\u0011ævÕ{") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxxxx______xx_x_xx__x_ + _x___xxx_xx__x_xxx__xxx_("ä", "ÈÄý@\u0095\tM") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxx___xxx_xxx_xx_x_xx_ + _x___xxx_xx__x_xxx__xxx_("A", "]ã·u\u0013þÓíë\\\u0005\u008AÚ") + attachment._x_xx_x_x___x_xxx;
                                                                        result[key] = _x__xx___xxxxx_x_x____xx + _x___xxx_xx__x_xxx__xxx_("n", "Èkç%ó¬qâ") + fileName;
                                                                }
                                                        }
                                                }
                                        }
                                        // Embedded link files are not checked against the document
                                        // text. Every one returned for the reference is copied and
                                        // mapped.
                                        foreach (WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ embeddedLink in System.Linq.Enumerable.Where(attachments.Item, item => item._x_xxxxxx_xxx_xxxx_xxxxx == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.linkemb)) {
                                                // Each file is named by its id plus a fixed suffix,
                                                // whatever the source's own extension.
                                                string linkFileName = embeddedLink.__x__x_xxxxx__xx_xxxx___.ToString() + _x___xxx_xx__x_xxx__xxx_("o8!1", "q\u0086G\u0002"), linkSourcePath = embeddedLink._xxx__x__x_xxx___x_x__xx;
                                                System.IO.Directory.CreateDirectory(attachmentsFolder);
                                                string linkTargetPath = System.IO.Path.Combine(attachmentsFolder, linkFileName);
                                                // This copy has no try/catch, so a failure here ends
                                                // the whole method with an exception instead of a
                                                // partial map.
                                                System.IO.File.Copy(linkSourcePath, linkTargetPath, true);
                                                // Link keys use their own prefix and ignore
                                                // relativeKeys. Their values are built from the two
                                                // shared constants rather than the attachments
                                                // folder name.
                                                result[_x___xxx_xx__x_xxx__xxx_("w/3+&s", "Ø? \u0001lÅ\u001D\"") + embeddedLink._x_xx_x_x___x_xxx] = WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxxxx______xx_x_xx__x_ + _x___xxx_xx__x_xxx__xxx_("Ù", "\u0002¤ìcöæ\u008C") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxx___xxx_xxx_xx_x_xx_ + _x___xxx_xx__x_xxx__xxx_("l", "Ø\u000E\u001E>ûÅ²\nùJ") + linkFileName;
                                        }
                                }
                        }
                        // The map is empty when no reference succeeded or nothing matched, and
                        // callers receive it as is.
                        return result;
                }
                /// <summary>
                /// Scans every line with a regular expression. Group 1 of a match is the key and
                /// group 2 is the source passed to the icon renderer, with the same color given for
                /// both color arguments. Each distinct key is rendered once to a new GUID-named
                /// file, and its relative path is recorded.
                /// </summary>
                internal static System.Collections.Generic.Dictionary<string, string> ExportEmbeddedIcons(SkiaSharp.SKColor color, WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brainClient, Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__ document, string exportFolder) {
                        System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
                        for (int lineIndex = 0; lineIndex < document._x___xx_xxx___xxx_x__x; lineIndex++) {
                                string line = document.__x_x__xx_xxxxxxx__xxx(lineIndex);
                                foreach (System.Text.RegularExpressions.Match match in Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__.__x_____x_xx_x__xx__x_xx.Matches(line)) {
                                        string iconKey = match.Groups[1].Value;
                                        // Only the first match for a key is rendered. Later
                                        // matches with the same key are ignored even if their
                                        // group 2 differs.
                                        if (!result.ContainsKey(iconKey)) {
                                                // A fresh GUID per icon keeps file names unique, so
                                                // repeated exports into one folder do not overwrite
                                                // each other's icons.
                                                System.Guid fileId = System.Guid.NewGuid();
                                                string relativePath;
                                                using (System.IO.Stream imageStream = Ixlerio.______x__xx___xxx______._xxx__xx___x_xxx____x__x.__x_xxxx_xxx__xxx_____(match.Groups[2].Value, color, color, 1.0f)) {
                                                        // The path is built by string concatenation rather
                                                        // than Path.Combine, so the separator comes from the
                                                        // literal between the two parts.
                                                        System.IO.Directory.CreateDirectory(exportFolder + _x___xxx_xx__x_xxx__xxx_("\n", "òDùó$æ\u0016") + _x__xx___xxxxx_x_x____xx);
                                                        using (System.IO.FileStream fileStream = System.IO.File.Create(exportFolder + _x___xxx_xx__x_xxx__xxx_("´", "XÆg\u0015¨%nÐ4åñ") + _x__xx___xxxxx_x_x____xx + _x___xxx_xx__x_xxx__xxx_("", "ø\u001E¥\u0095»Y") + string.Format("{0}", (object)fileId) + _x___xxx_xx__x_xxx__xxx_("<iN@", "»\u0093çÚÆÍ"))) {
                                                                // Rewinds the rendered stream so CopyTo starts at
                                                                // the first byte. This needs the returned stream to
                                                                // support seeking.
                                                                imageStream.Seek(0L, System.IO.SeekOrigin.Begin);
                                                                imageStream.CopyTo((System.IO.Stream)fileStream);
                                                        }
                                                }
                                                // This relative path must name the same file as the
                                                // one created above. Changing the folder constant,
                                                // GUID formatting or suffix in one place without the
                                                // other breaks the links.
                                                relativePath = _x___xxx_xx__x_xxx__xxx_("k\n\u0005w", "\u0016 ß4)Om_îRB¦") + _x__xx___xxxxx_x_x____xx + _x___xxx_xx__x_xxx__xxx_("®åîâõ\u0089", "÷åÇÛ\u00A0Ãæ_SE") + string.Format("{0}", (object)fileId) + _x___xxx_xx__x_xxx__xxx_("¯øáñ´", "");
                                                // Add cannot throw here because the ContainsKey
                                                // check above guarantees the key is new.
                                                result.Add(iconKey, relativePath);
                                        }
                                }
                        }
                        return result;
                }
                /// <summary>
                /// Creates a new document from the current field with false as the second argument.
                /// It builds a header in which up to three values appear only when their settings
                /// are on, each with its own separator. One value is always present, and a
                /// settings-gated group of four follows it. The header is set first, and then the
                /// content is added from the same field.
                /// </summary>
                Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__ BuildExportDocument() {
                        Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__ document = new Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__(__x_xxxxxxx_x___x_xx___._xxx____xx____x__xxx_, false);
                        System.Text.StringBuilder header = new System.Text.StringBuilder();
                        // Each gated value is appended only when its setting is enabled, so the
                        // header's contents change with settings while its order stays fixed.
                        if (_x_xx__xx__x_xxx___x_xx_.Settings._x_xx_xxx___xx_xxxx__xx) {
                                header.Append(__x_xxxxxxx_x___x_xx___.__x_x_xxx_x__xx_x__xxx(_x___xxx_xx_xxxx_x___xxx) + _x___xxx_xx__x_xxx__xxx_("ô", "\u0013ºçI\u00ADV\u0008lóÏ\u007F®yã«"));
                        }
                        if (_x_xx__xx__x_xxx___x_xx_.Settings._x__x__xxx__x_x_____x__) {
                                header.Append(__x_xxxxxxx_x___x_xx___.__x_x_xxx_x__xx_x__xxx(__xxx___xx____xxxxxxxx__) + _x___xxx_xx__x_xxx__xxx_("\u0003", "ÀKÜ "));
                        }
                        if (_x_xx__xx__x_xxx___x_xx_.Settings._x__xxx_x________xxxxxx) {
                                header.Append(__x_xxxxxxx_x___x_xx___.__x_x_xxx_x__xx_x__xxx(__x__xxx__xxxx___xxx_) + _x___xxx_xx__x_xxx__xxx_("C", ""));
                        }
                        // Always appended, so the header is never empty even when every optional
                        // setting is off.
                        header.Append(__x_xxxxxxx_x___x_xx___.__x_x_xxx_x__xx_x__xxx(_x_______x_xxxxxxxxxxx__));
                        if (_x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x_xxxxx_xxx___x_) {
                                // The four values in this group are added or left out together
                                // under one setting, joined by fixed separator literals.
                                header.Append(_x___xxx_xx__x_xxx__xxx_("«", "") + __x_xxxxxxx_x___x_xx___.__x_x_xxx_x__xx_x__xxx(_x_______xxxxxx___xxx_x) + _x___xxx_xx__x_xxx__xxx_("\t", "")   + __x_xxxxxxx_x___x_xx___.__x_x_xxx_x__xx_x__xxx(_____x_x_xx__xxxx_x_xx__) + _x___xxx_xx__x_xxx__xxx_("Ê", "-ÜaU%î\u0013")        + __x_xxxxxxx_x___x_xx___.__x_x_xxx_x__xx_x__xxx(__xx___x__xxxx___x_xx___) + _x___xxx_xx__x_xxx__xxx_("¨", "Ú\u0088Lòù`\u0090") + __x_xxxxxxx_x___x_xx___.__x_x_xxx_x__xx_x__xxx(___xxxx___xx_xxxxxxx____));
                        }
                        // Both this call and the next use the same position property of the new
                        // document. The header is applied before the content from the converted
                        // field is supplied.
                        document._xxx_xxxxx__xx_x_x_x___(document._xxxxx__x_x_xx_xx_, header.ToString());
                        document.____xx____x__x_xx______x(document._xxxxx__x_x_xx_xx_, __x_xxxxxxx_x___x_xx___._x_x_xxxx_x_x_xxxx_xx(_x_______x_xxxxxxxxxxx__));
                        return document;
                }
                /// <summary>
                /// Writes the note into a folder obtained from a settings helper. The file name is
                /// either a fixed literal or a sanitized value, depending on the flag. Attachments
                /// are collected for the current selection with relative keys, icons are exported
                /// into the same folder, and both maps go into one write call. The written file is
                /// then opened.
                /// </summary>
                internal void ExportToFolder() {
                        string folder = _x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx._x_____x__x_x_x___x_xx();
                        System.IO.Directory.CreateDirectory(folder);
                        // The file name is a field value, a separator literal, the chosen name and
                        // a suffix literal, and it is combined with the export folder.
                        string name = __x__x_xxx__x_x_x_xx_x_ ? _x___xxx_xx__x_xxx__xxx_("XrPNA", "E\u0014;\u0081 ") : _xx_x_x______x____xx__._x_xx__x__xxx_xxx_x_x_xx(__x__x________x_x_x_xx__._x_xx_x_x___x_xxx, _x___xxx_xx__x_xxx__xxx_("Äàüò", "kÆqÞ©¶-\u000CGs")), fileName = $"{___x_xx___x___x_xx___x_x}{_x___xxx_xx__x_xxx__xxx_("L", "\u008B\u0001Ç\rû")}{name}{_x___xxx_xx__x_xxx__xxx_("+dgwM", "I,ý\u0091Ð\u001Bùµ,RÉ¹\u00A0")}", filePath = System.IO.Path.Combine(folder, fileName);
                        System.Collections.Generic.List<WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx> references = new System.Collections.Generic.List<WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx>();
                        // Only the current selection is exported. The unchecked cast lets -1 be
                        // passed for the enum argument even if no named member has that value.
                        references.Add(new WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(_xxxx__x_x____x___xx____.Selection._____x__xx_x_xxxxxx_.Id, _xxxx__x_x____x___xx____.Selection._____x__xx_x_xxxxxx_.___x___xxx___xx_xx_x_x_, unchecked((WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_)(-1))));
                        // relativeKeys is true here, so image keys use the relative form. Icons
                        // and attachments are written into the same folder as the main file.
                        System.Collections.Generic.Dictionary<string, string> attachments = CollectAttachmentFiles(_xxxx__x_x____x___xx____, true, __x_xxxxxxx_x___x_xx___, references, folder), icons = ExportEmbeddedIcons(_xxxx_x_x__xx_x____x_x__.______xxxxx__xxxxxx__x_.___x____xx_x___xx__x__x, _xxxx__x_x____x___xx____, __x_xxxxxxx_x___x_xx___, folder);
                        // The same title rule appears in all three export entry points, so it has
                        // to be kept in step in each of them.
                        string title = __x__x_xxx__x_x_x_xx_x_ ? __x__x_x__xx_x____x_x__x._xx__xx_xx__xxx__x_xx_x_(___x_xx___x___x_xx___x_x, _x__xx_xx__xxxx___xxxx) : __x__x________x_x_x_xx__._x_xx_x_x___x_xxx;
                        BuildExportDocument().____xxxxx_x_x_x____x_xx(filePath, title, _xxxx_x_x__xx_x____x_x__.__x__x___x______xx_x, icons, attachments);
                        // The prefix literal is put before the absolute path, and LaunchUrl opens
                        // the result after the write call returns.
                        _xx_x_x______x____xx__.LaunchUrl(_x___xxx_xx__x_xxx__xxx_("µ³\u008D\u008DÕÙÒ", "Þ\u0097;\"Ä:Øèõ&vãÇ«ü") + filePath, true);
                }
                /// <summary>
                /// Exports to a path from a settings helper with includeExtras true. The completion
                /// callback passes that path on, so whatever happens to the file runs only after
                /// the exporter reports it is finished.
                /// </summary>
                internal void ExportToTemporaryPdf() {
                        string tempPath = _x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx._xxx__xxxx_xxx_xx_x_(_x___xxx_xx__x_xxx__xxx_("\u0010\u0012ö¦âëÉÉÚ\u009BÌ§¬", "")), title = __x__x_xxx__x_x_x_xx_x_ ? __x__x_x__xx_x____x_x__x._xx__xx_xx__xxx__x_xx_x_(___x_xx___x___x_xx___x_x, _x__xx_xx__xxxx___xxxx) : __x__x________x_x_x_xx__._x_xx_x_x___x_xxx;
                        ExportPdf(title, tempPath, true, () => _____xxxx__xx___x_xxx__x._____xxxx__________xx_(tempPath));
                }
                /// <summary>
                /// Asks the user for a destination with a save dialog filtered to one file type. It
                /// returns without exporting if the dialog is cancelled, then calls the core
                /// overload with no completion callback.
                /// </summary>
                internal void ExportPdf(bool includeExtras) {
                        var dialog = new Xwt.SaveFileDialog(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_(">úùÿåêáÅÒÖ®¯á\u0085¸\u0088\u008E\u0091\u008DGacsYMJ^V'\u0013'!0\u0006", "4\u009F`GsSfo×ì]\u0001\u008DØ\\"), 0, false));
                        string title = __x__x_xxx__x_x_x_xx_x_ ? __x__x_x__xx_x____x_x__x._xx__xx_xx__xxx__x_xx_x_(___x_xx___x___x_xx___x_x, _x__xx_xx__xxxx___xxxx) : __x__x________x_x_x_xx__._x_xx_x_x___x_xxx;
                        // The suggested name is the sanitized title, a literal, the current local
                        // time in a fixed format and a closing literal, so repeated exports get
                        // distinct default names.
                        dialog.InitialFileName = _xx_x_x______x____xx__._x_xx__x__xxx_xxx_x_x_xx(title, "") + _x___xxx_xx__x_xxx__xxx_("g\0:(\u0006\u0019Q", "Î(Yö?z\u0099\u001A:ç°") + System.DateTime.Now.ToString(_x___xxx_xx__x_xxx__xxx_("Â»°©ú\u0093¨Á\u0097\u009E\"ax:sH\u0001@I", "\u0088\u0088}-Þ{ý!VÈª")) + _x___xxx_xx__x_xxx__xxx_("", "H}ê¶\u009B)\u001A");
                        var filter = new Xwt.FileDialogFilter(_x___xxx_xx__x_xxx__xxx_(";6?\u00A0Áçùù", "è\u0091ì\u0004ó+"), new string[]{_x___xxx_xx__x_xxx__xxx_("", "gÉ\u0013\u0090")});
                        dialog.Filters.Add(filter);
                        dialog.ActiveFilter = filter;
                        if (!dialog.Run(DesktopMainWindow.Current)) {
                                return;
                        }
                        string extension = _x___xxx_xx__x_xxx__xxx_("\u0089ÞÑÚ", "\u008D\u0014µPk"), fileName = dialog.FileName;
                        // The comparison ignores case, so a chosen name already ending in the
                        // extension in any letter case is kept as is. Otherwise the extension is
                        // appended once.
                        if (!fileName.EndsWith(extension, System.StringComparison.InvariantCultureIgnoreCase)) {
                                fileName += extension;
                        }
                        ExportPdf(title, fileName, includeExtras, null);
                }
                /// <summary>
                /// Wraps a freshly built export document in an exporter and copies one setting from
                /// the shared field onto it. It applies the export style and includeExtras before
                /// starting the export. A progress notification is shown and refreshed as pages are
                /// produced.
                /// </summary>
                internal void ExportPdf(string title, string filePath, bool includeExtras, System.Action completed) {
                        // BuildExportDocument runs again for every export, so the header reflects
                        // the settings in force at that moment.
                        Ixlerio.______x_xx____xxx_xx_x_._xxx_xxx__xx___x__xxxx exporter = Ixlerio.______x_xx____xxx_xx_x_._xxx_xxx__xx___x__xxxx._xx_xxxxx__x_x__x__x__(BuildExportDocument());
                        exporter._x_x__x_x_x_xx_xxxxxx___ = _xxxx_x_x__xx_x____x_x__._x_x__x_x_x_xx_xxxxxx___;
                        exporter.____xx______x_x_xx___x_x(GetExportStyle(), includeExtras);
                        var progress = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.____x____xx_x_______xxx(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("\u0087¿£»\u0096©\u0097\u0093vfb9[]\\\\H5!!1\r\0\r", "ÑåZ· BþÒ>"), 0, false), _xxxx__x_x____x___xx____.__x__xxxxxx_x_xx____x___, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.nil, WelreLio._____x__x__x__xxx_______.NotificationPriority.okidoki);
                        _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
                        // 612, 792 and 75 are fixed arguments with no setting behind them, so
                        // changing the page geometry means editing this call.
                        exporter.__x__xx_x__xx_xx__x____(filePath, title, DesktopConstants.__xx_xx__x_________xxxx_, 612, 792, 75, false, (page, fraction) => {
                                // The fraction is scaled by 100 and truncated by the int cast, so
                                // 0.456 becomes 45.
                                progress.__xxxx___x_x__xx_____x_x = (int)(fraction * 100.0f);
                                _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
                                // Also writes the page number and a formatted percentage to the
                                // console for each progress report.
                                System.Console.WriteLine(_x___xxx_xx__x_xxx__xxx_("Íàí\u0092Ü¸·¡§¨\u0086\u008EÑ", "µ£¡¢Wä") + string.Format("{0}", page) + _x___xxx_xx__x_xxx__xxx_("Õ\u008Celwj\0\u000F", "´ýâ`o¤l\u000F") + (fraction * 100.0f).ToString(_x___xxx_xx__x_xxx__xxx_("b\u0002", "")) + _x___xxx_xx__x_xxx__xxx_("¾\u008B", "Ç&\u0007¦Õfr\u0094"));
                        }, () => {
                                // The notification is marked finished and shown again before
                                // completed runs, so the user sees completion first. The
                                // null-conditional call lets the save-dialog path pass null.
                                progress._xxx___xx_xx_xxx___xx_xx = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.ok;
                                _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
                                completed?.Invoke();
                        });
                }
                /// <summary>
                /// ExportPdf reads the style through this method, while ExportToFolder reads the
                /// same field directly.
                /// </summary>
                internal Ixlerio.______x_xx____xxx_xx_x_.__xxx_x_x_xx___xxxx_x_x GetExportStyle() {
                        return _xxxx_x_x__xx_x____x_x__.__x__x___x______xx_x;
                }
        }
}
