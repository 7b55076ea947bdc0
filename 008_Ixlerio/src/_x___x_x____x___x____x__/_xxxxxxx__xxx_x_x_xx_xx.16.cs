/*
 * Takes incoming text and inserts it into the sheet at the current item, first reworking it unless
 * conversion is skipped. The reworking turns tab-separated lines into table rows and turns image
 * references into resource references: remote, local or embedded images are copied or saved under
 * a resources folder, and the text is replaced by markup naming them. Table text may instead be
 * written straight into cells through a delegate. Otherwise the text goes to ____x_x_xxx_____xx.
 * For plain text a background task may then fetch a page title and swap the inserted text, but
 * only if it is still unchanged at the same place. Two small public methods apply a shared
 * callback and then refresh.
 */
using System;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio;

namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
    {
        public void _x___x___x_x__xxx_xx_x__(string text, bool skipConversion)
        {
            text = text.Replace(_x_x_x__x_xx_x___xx_x_x_("²Ì", ""), _x_x_x__x_xx_x___xx_x_x_("Ú", "#\u001C8Y8²ýÏ"));
            // Snapshot of the current item; the background task further down still uses this value
            // for its cell index and start position.
            _xx___x_xx_x_x__xxxxxxx cgItem = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
            // Conversion is skipped when the feature flag is off, when the check on the item's
            // cell index is true, or when the caller asks for it; the single | evaluates both
            // sides.
            bool skip = (!____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x || ____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(cgItem.__x_x_xxx_x_xxxxx__x_xx)) | skipConversion;
            bool isRemoteImage = false;
            bool isLocalImage = false;
            bool isEmbeddedImage = false;
            if (!skip)
            {
                // Kept unmodified because the steps below rewrite text, while the file-size check
                // needs the path exactly as received.
                string originalText = text;
                text = ___xxx_____xxx____x(text);
                text = ConvertTabbedLinesToTable(text);
                if (_xxxx___x__x__xx_xx.__x___xxx___x________xx_)
                {
                    string extension;
                    // The image checks run in order and stop at the first success. Three forms
                    // count as remote; only if none matches is the local check tried, so
                    // isRemoteImage and isLocalImage are never both true.
                    isRemoteImage = MarkdownEditorCore.__x_xx_____x_x___x_xxx(text, out extension);
                    if (!isRemoteImage)
                    {
                        isRemoteImage = MarkdownEditorCore._xx_x____xx_x_xxx___xxx(text, out extension);
                    }
                    if (!isRemoteImage)
                    {
                        isRemoteImage = MarkdownEditorCore.___x_xx__x___xx_x__x_xx(text, 1000, out extension);
                    }
                    if (!isRemoteImage)
                    {
                        isLocalImage = MarkdownEditorCore.__xx__x_x_xxx_x__xxxx_(text, out extension);
                    }
                    if (isRemoteImage || isLocalImage)
                    {
                        string imageName = "";
                        // Stays 0 when the original text is not an existing file (for example a
                        // remote reference), so the size limit below passes.
                        long fileSize = 0L;
                        if (File.Exists(originalText))
                        {
                            fileSize = new FileInfo(originalText).Length;
                        }
                        // Files of 50000000 bytes or more are refused: a message is logged, the
                        // size callback gets the size and nothing is inserted.
                        if (fileSize < 50000000)
                        {
                            string fileName;
                            try
                            {
                                // On success text becomes markup built from the image name and the
                                // returned relative file name. Any exception logs, reports the
                                // size and returns without inserting anything.
                                fileName = CopyImageToResources(text, cgItem, isRemoteImage, extension, out imageName, new Action<string>(___xxx_x__x_xxxxx__x__));
                                text = _x_x_x__x_xx_x___xx_x_x_("|?", "") + imageName + _x_x_x__x_xx_x___xx_x_x_("¥(", "\u0014·µwÑêZ\u008B&2x") + fileName + _x_x_x__x_xx_x___xx_x_x_("ú", "Ù\u008Bã\u008Aï»Ád");
                            }
                            catch (Exception)
                            {
                                _xx____xx__xx__x_x___xxx._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("", "ew¢e¿¡À{Þp£") + imageName + _x_x_x__x_xx_x___xx_x_x_("(fe=PD]\u0019,&<29C\u001E\u001EX\u001Dã\u00ADõÿÆÌÔ\u0099", "ñUÉöÊ¡ôõX«Çî"), Array.Empty<object>()), 6967);
                                _xxxx___x__x__xx_xx._xx____x_xx__xxx__xx_x__?.Invoke(fileSize);
                                return;
                            }
                        }
                        else
                        {
                            _xx____xx__xx__x_x___xxx._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("ËõòÎÌÔ\u0097Êªì\u0092¾\u0085È¦\u009B\u009Cbi=:", "\u001Cú©Ì\u001Eýf") + imageName + _x_x_x__x_xx_x___xx_x_x_("Øit.asL\n]YM!(t/\rI\u0012\u0012^äè÷ÿÅ\u0086", ""), Array.Empty<object>()), 6972);
                            _xxxx___x__x__xx_xx._xx____x_xx__xxx__xx_x__?.Invoke(fileSize);
                            return;
                        }
                    }
                    else
                    {
                        // Only tried when no remote or local image matched; the image bytes are
                        // written to disk and text becomes a reference to the saved file.
                        if (MarkdownEditorCore.__x__xxx_xxx___xxx_x(text, out extension, out var data))
                        {
                            isEmbeddedImage = true;
                            text = SaveEmbeddedImage(data, cgItem, extension);
                        }
                    }
                }
                if (____xxx_x___x____x_x__.__xx_x_x_x___x__x____x(cgItem.__x_x_xxx_x_xxxxx__x_xx) && (isRemoteImage || isLocalImage || isEmbeddedImage))
                {
                    // A prefix is added only for image results, and only when the check on the
                    // item's cell holds.
                    text = _x_x_x__x_xx_x___xx_x_x_("R", "f;%\u0091") + text;
                }
                if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx))
                {
                    // The first token is stashed as a placeholder so the middle replacement cannot
                    // touch it; afterwards the placeholder is written back as a different
                    // constant. Changing this order would let the middle step rewrite those
                    // occurrences.
                    string placeholder = _x_x_x__x_xx_x___xx_x_x_("bk|u\u001A\u0008\t;\u001DÖèòûûéÅÝßìåî÷", "");
                    text = text.Replace(_x_x_x__x_xx_x___xx_x_x_("N3", ""), placeholder);
                    text = text.Replace(_x_x_x__x_xx_x___xx_x_x_("\u008A", "e¦4@¤"), ____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_);
                    text = text.Replace(placeholder, _x_x_x__x_xx_x___xx_x_x_("×¸", "¹¤4\u0019üJØÊßß"));
                }
                else
                {
                    text = ____xxx_xx_____x_x_x_x__._xx__xxxxx_xxxx___x___x_(text);
                }
                if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx))
                {
                    // Parses the text as table rows: isTable, isXlsx, the row strings and the
                    // widest column count come back together.
                    ____x____x__xx_xxxxxxx__(text, out var isTable, out var isXlsx, out var list, out var maxColumn);
                    // Table data flagged as xlsx is not pasted at all; only a message is logged.
                    if (isTable & isXlsx)
                    {
                        _xx____xx__xx__x_x___xxx.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("J@[[S\u001D'*<:\u0005\u000B\u0002\u0010\u0018£èôûþÓÞÑ\u009B¡¥¹§¼\u008A\u008D\u0081\u009E\"j\u007FyjDE]Ia* \"5D\u001F\u0013\u001Bìâ®ôòÇ\u008Aß×Ñë¹µ¹\u008E\u008CÐ\u009B\u0097hhg;UAYTVe/24\u000F\u0007\u001BV\u001Fá«âøÓÓËÑ\u009Cª¤¥·ÿ\u0087Í\u0080\u009Aaft8|CAX", "ÝÁ\u0092çRm×´`\u000B¸\u007F\u008A"), Array.Empty<object>()), 7012);
                        return;
                    }
                    if (isTable)
                    {
                        ___________xxxxx_x_x_xxx cellAddress = _xxx___xx_xx_x_x_xxxxxxx.____xx__xxx_x__x__xxx(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx);
                        // The column is one less than the value read from the address, while the
                        // row is used unchanged.
                        int startColumn = cellAddress._xxxx__xxxxx______xxxxxx(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x) - 1;
                        int startRow = cellAddress.___x_xxxx___x_xx__xxx_(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x);
                        int rowCount = list.Length;
                        int columnCount = maxColumn;
                        _xx___x_x__xx_xxx_xx____.__x__xxx_xx__x_xxx_xxxx(_xxxx___x__x__xx_xx, cellAddress, _xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, delegate (_xx___x_x__xx_xxx_xx____ xlsxLibrary)
                        {
                            for (int i = 0; i < rowCount; i++)
                            {
                                string[] cells = ____xxx_xx_____x_x_x_x__.__x_x___x_xxx__xx_xxxxxx(list[i], blankToEmpty: false);
                                // Only split entries 1 through columnCount-2 are written, so the
                                // first and last entries of each row are dropped. With maxColumn
                                // 5, j runs 0..2 and writes cells[1..3] into columns
                                // startColumn..startColumn+2.
                                for (int j = 0; j < columnCount - 2; j++)
                                {
                                    string value = cells[j + 1];
                                    xlsxLibrary._x__x_xxxxxxx_xx__xx(startColumn + j, startRow + i, value);
                                }
                            }
                            xlsxLibrary.__xx_xxxxx_xx___xx___xxx();
                        });
                        // After a table is written into cells, the text itself is never inserted
                        // and no title lookup runs.
                        return;
                    }
                }
                else
                {
                    string firstLine;
                    // firstLine is the text before the first separator, or all of it when there is
                    // no separator.
                    if (text.Contains(_x_x_x__x_xx_x___xx_x_x_("\u001E", "mE9(çî®ù\u008AõÓ¸")))
                    {
                        firstLine = text.Remove(text.IndexOf(_x_x_x__x_xx_x___xx_x_x_("Æ", "¥BíöH¬\u0099°\u0083aw")));
                    }
                    else
                    {
                        firstLine = text;
                    }
                    // A prefix is added when the first line passes the check and the current value
                    // is not zero.
                    if (_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_ != 0 && ____xxx_xx_____x_x_x_x__._xxxx____xx___xx_x_xxxx_(firstLine, out var result))
                    {
                        text = _x_x_x__x_xx_x___xx_x_x_("\\", "±{ØPR~\u0005-") + text;
                    }
                    string lastLine;
                    if (text.Contains(_x_x_x__x_xx_x___xx_x_x_("7", "")) && !text.EndsWith(_x_x_x__x_xx_x___xx_x_x_("·", "JäV8)î&;\"\u00915|")))
                    {
                        lastLine = text.Substring(text.LastIndexOf(_x_x_x__x_xx_x___xx_x_x_("M", "ÈÛUM")) + 1);
                    }
                    else
                    {
                        lastLine = text;
                    }
                    // A suffix is appended when the last line passes the same check and the
                    // current value differs from the one read for its cell index.
                    if (_xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____ != ____xxx_x___x____x_x__.__x__xx__x_xxx__xxx__xx(_xxx_xxxx_xx__x_x__x_xx_._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx) && ____xxx_xx_____x_x_x_x__._xxxx____xx___xx_x_xxxx_(lastLine, out var result2))
                    {
                        text += _x_x_x__x_xx_x___xx_x_x_("b", "\"\u0081÷Ì½ð");
                    }
                }
                text = _xxx___x_x_x_x_xx_x_xx_(text, cgItem);
            }
            // When every condition holds, the text is wrapped in markup that carries a file
            // resolved from the current pair of values and is inserted instead. This path returns
            // early, so the title lookup never runs.
            if (____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x && _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ && MarkdownEditorCore._xx__xx_x___xx_xxx_xx_(text) && _xxxx___x__x__xx_xx._____x_______x_______x_(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____))
            {
                string file = _xxxx___x__x__xx_xx.__x___garvabex_x._____xx_xxxx_x_x__xx__xx(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, false);
                string content = text;
                string markup = _x_x_x__x_xx_x___xx_x_x_("N", "évÝÖ\u0006\u0097\u000C\u001B") + file + _x_x_x__x_xx_x___xx_x_x_(" ¬", "") + content + _x_x_x__x_xx_x___xx_x_x_("$", "");
                ____x_x_xxx_____xx(markup, out var _, out var _);
                return;
            }
            ____x_x_xxx_____xx(text, out var _, out var _);
            // The title lookup runs only for plain converted text: no image of any kind,
            // conversion not skipped, the text accepted by the same check as above, and the global
            // switch on.
            if (!isRemoteImage && !isLocalImage && !isEmbeddedImage && !skip && MarkdownEditorCore._xx__xx_x___xx_xxx_xx_(text) && _x_x_____xx__xx_x____x_x._x_x_x_x_xx____xx_x_xx_x)
            {
                Task.Run(delegate
                {
                    try
                    {
                        // Runs off the calling thread. A non-empty title replaces the inserted
                        // text with markup that holds the title; when page data also comes back
                        // with one of the two accepted error messages, page info is included as
                        // well.
                        string pageTitle = _xx_x_x___x__xx_x___x_._x_x_x_xxxx_xx___xx_x_(text, 1000);
                        if (!string.IsNullOrEmpty(pageTitle))
                        {
                            pageTitle = CleanPageTitle(pageTitle);
                            string replacement = _x_x_x__x_xx_x___xx_x_x_("\u009D", "") + pageTitle + _x_x_x__x_xx_x___xx_x_x_("T8", "fÉöáT`\u009FX") + text + _x_x_x__x_xx_x___xx_x_x_("\u000C", "");
                            string pageData = _xx_x_x___x__xx_x___x_.____x_xxx_x__x___xxxx_(text, out var errorMessage);
                            if (pageData != null && (errorMessage == _x_x_x__x_xx_x___xx_x_x_("", "") || errorMessage == _x_x_x__x_xx_x___xx_x_x_("", "åÀ\u000E^ÅÝ#<]")))
                            {
                                string pageInfo = MarkdownEditorCore._x_x__xx____xx__xx__x___(pageData);
                                replacement = _x_x_x__x_xx_x___xx_x_x_("\u001Fj\t", "\u001D;m~\\\u0003Y") + pageTitle + _x_x_x__x_xx_x___xx_x_x_("\u000Er", "") + pageInfo + _x_x_x__x_xx_x___xx_x_x_("\\!«", "wÍ!\u000Fü¤") + text + _x_x_x__x_xx_x___xx_x_x_("\u0098", "):^ï=");
                            }
                            // Uses the position captured before insertion. ReplaceTextAt only acts
                            // if the inserted text is still found there, so edits made in the
                            // meantime are left alone.
                            ReplaceTextAt(cgItem.__x_x_xxx_x_xxxxx__x_xx, cgItem.__x__x___xxx_x_____xxx_, text, replacement);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the lookup or the replacement is logged together with
                        // its details and otherwise ignored.
                        _xx____xx__xx__x_x___xxx._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_(";ýïöêÕÁÀØ\u009D¶®¢µ\u0081\u0084\u0087\u009B\u009B$^@U\0PGATc>8,3\u0003WT", "") + string.Format("{0}", ex), Array.Empty<object>()), 7090);
                    }
                });
            }
        }

        private string CleanPageTitle(string title)
        {
            // Removes every occurrence of two constants from the title.
            return title.Replace(_x_x_x__x_xx_x___xx_x_x_("Í", ""), "").Replace(_x_x_x__x_xx_x___xx_x_x_("j", ""), "");
        }

        private string ConvertTabbedLinesToTable(string text)
        {
            // Text without the marker constant is returned as it is, with no splitting.
            if (!text.Contains(_x_x_x__x_xx_x___xx_x_x_("X", "")))
            {
                return text;
            }
            string[] lines = text.Split('\n');
            bool changed = false;
            for (int i = 0; i < lines.Length; i++)
            {
                // A line counts only when a tab follows non-tab content; tabs that merely lead the
                // line do not. "a\tb" qualifies at index 1, while "\tx" does not.
                bool hasContent = false;
                bool hasInnerTab = false;
                string line = lines[i];
                for (int j = 0; j < line.Length; j++)
                {
                    if (line[j] != '\t')
                    {
                        hasContent = true;
                    }
                    else if (hasContent)
                    {
                        hasInnerTab = true;
                        break;
                    }
                }
                if (hasInnerTab)
                {
                    // In a qualifying line every tab, leading ones included, becomes '|' and the
                    // line is wrapped in row constants, so "\ta\tb" becomes "|a|b" between them.
                    lines[i] = _x_x_x__x_xx_x___xx_x_x_("Ê", "V¤1\u008A#U{fïø") + lines[i].Replace('\t', '|') + _x_x_x__x_xx_x___xx_x_x_("\u0080", "");
                    changed = true;
                }
            }
            if (changed)
            {
                // Lines split on '\n' are joined with a constant separator, but only if some line
                // changed; otherwise the original string is returned.
                return string.Join(_x_x_x__x_xx_x___xx_x_x_("(", ""), lines);
            }
            return text;
        }

        private string SaveEmbeddedImage(byte[] data, _xx___x_xx_x_x__xxxxxxx cgItem, string extension)
        {
            // A fresh GUID names the file, so saving another image never overwrites an earlier
            // one.
            Guid guid = Guid.NewGuid();
            string fileName = $"{guid}{_x_x_x__x_xx_x___xx_x_x_("\u0013", "si-3R-Ø\u001DU\u0010Ki§")}{extension}";
            // The target is the item's root folder plus the resources folder, and the returned
            // markup embeds this full path.
            string path = Path.Combine(____xxx_x___x____x_x__.___xxx__xx_xxxx_xx_xx___(cgItem), _xxxx___x__x__xx_xx.___x_x_xx__xx__x_____xxx, fileName);
            File.WriteAllBytes(path, data);
            return _x_x_x__x_xx_x___xx_x_x_("3B}\u000F", "") + path + _x_x_x__x_xx_x___xx_x_x_("\u0014", "a\u0001\u0016ÄûÁä");
        }

        private string CopyImageToResources(string sourcePath, _xx___x_xx_x_x__xxxxxxx cgItem, bool isRemoteImage, string extension, out string imageName, Action<string> onCopied)
        {
            // A local path that is not rooted is treated as already relative and returned as is,
            // with its file name (no extension) as the image name.
            if (!isRemoteImage)
            {
                try
                {
                    if (!Path.IsPathRooted(sourcePath))
                    {
                        imageName = Path.GetFileNameWithoutExtension(sourcePath);
                        return sourcePath;
                    }
                }
                catch (Exception)
                {
                    // If the rooted check throws, the source is logged and null is returned with
                    // an empty name.
                    _xx____xx__xx__x_x___xxx.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("", "") + sourcePath, Array.Empty<object>()), 7153);
                    imageName = "";
                    return null;
                }
            }
            // Backslashes become '/' in both the root and the source so that the prefix comparison
            // works whichever separator was used.
            string rootFolder = ____xxx_x___x____x_x__.___xxx__xx_xxxx_xx_xx___(cgItem).Replace('\\', '/');
            if (sourcePath.Replace('\\', '/').StartsWith(rootFolder + _x_x_x__x_xx_x___xx_x_x_("J", "\u008DÎ¶R\u0003!Sñ") + _xxxx___x__x__xx_xx.___x_x_xx__xx__x_____xxx))
            {
                imageName = Path.GetFileNameWithoutExtension(sourcePath);
                // The source is already in the resources folder, so the root and the one character
                // after it are dropped. For a root of length 6, Substring(7) is returned.
                return sourcePath.Substring(rootFolder.Length + 1);
            }
            Guid guid = Guid.NewGuid();
            // A new GUID-named file under the resources folder; this relative path is returned
            // right away, before the copy callback runs.
            string relativePath = _xxxx___x__x__xx_xx.___x_x_xx__xx__x_____xxx + _x_x_x__x_xx_x___xx_x_x_("ç", "\u0087\u009EÐÑ:\u000B¸£J²ë\"\u0092b") + $"{guid}{extension}";
            string targetPath = Path.Combine(rootFolder, relativePath);
            if (isRemoteImage)
            {
                MarkdownEditorCore._xx_xx_x_x_x_x__xxx_x_x(sourcePath, usePng: false, targetPath, delegate
                {
                    // When the download finishes, the item for the new relative path is looked up
                    // and called with 0, then onCopied gets the full target path.
                    Ixlerio._x_x_xx__x__x_xxxxx___._x_x_xx__xx_xxxxx_x_xxxx.__xx__xxxxxxxx__xxxxx.____x____xxxx_x__x_xx(relativePath, rootFolder)?._x_x__xxx__xxxxxx_xxx__(0);
                    onCopied?.Invoke(targetPath);
                });
                // For remote images the name is set empty before the check below reads it.
                imageName = "";
                if (imageName.Contains(extension))
                {
                    imageName = sourcePath.Substring(sourcePath.LastIndexOf('/') + 1);
                    imageName = imageName.Substring(0, imageName.Length - (extension.Length + 1));
                }
            }
            else
            {
                // A missing local file is passed to the optional resolver, and its result is used
                // only when it is not null.
                if (!File.Exists(sourcePath) && _xxxx___x__x__xx_xx._xxxxx__xxxx___xxx_xxx__ != null)
                {
                    string resolvedPath = _xxxx___x__x__xx_xx._xxxxx__xxxx___xxx_xxx__(sourcePath);
                    if (resolvedPath != null)
                    {
                        sourcePath = resolvedPath;
                    }
                }
                MarkdownEditorCore.________x____x__xxxx_x_(sourcePath, targetPath, delegate
                {
                    Ixlerio._x_x_xx__x__x_xxxxx___._x_x_xx__xx_xxxxx_x_xxxx.__xx__xxxxxxxx__xxxxx.____x____xxxx_x__x_xx(relativePath, rootFolder)?._x_x__xxx__xxxxxx_xxx__(0);
                    onCopied?.Invoke(targetPath);
                });
                // Taken from the possibly resolved source path, not from the GUID-named copy.
                imageName = Path.GetFileNameWithoutExtension(sourcePath);
            }
            return relativePath;
        }

        private bool ReplaceTextAt(int cellIndex, int startIndex, string oldText, string newText)
        {
            // The replacement happens only if oldText still sits at startIndex in that cell's
            // text. Otherwise false is returned and nothing is touched.
            if (____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(cellIndex).Substring(startIndex, oldText.Length) == oldText)
            {
                _xx___x_xx_x_x__xxxxxxx cgItem = new _xx___x_xx_x_x__xxxxxxx(cellIndex, startIndex);
                // The delete of oldText and the insert of newText are wrapped between two calls,
                // the first made with render false.
                _x__xx_x__xx__xxxxx_xx_(_x_x_x__x_xx_x___xx_x_x_("\u0017)#6\0\u000B\n\"\u0018üÿÛÿõÉÃÚÊ¦®\u0090¶»§\u0089\u009E\u008Ep~RmmUBF", "KòBÄWR#p"), render: false);
                ____xxx_x___x____x_x__._xxx_xx___xxx_xx_xx_xxx(cgItem, oldText.Length, _xxx_xxxx_xx__x_x__x_xx_, out var _);
                ____xxx_x___x____x_x__._x__x___xxxx_x_x___xx_(cgItem, newText, _xxx_xxxx_xx__x_x__x_xx_, out var _, out var _, false);
                _xxxxxx__x__x__x____xx_(_x_x_x__x_xx_x___xx_x_x_("", "8E5Õ\u0087Kî©±\u001D"));
                return true;
            }
            return false;
        }

        private void ReplaceText(int cellIndex, string oldText, string newText)
        {
            // Uses the first ordinal match of oldText in the cell's text.
            int signIndex = ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(cellIndex).IndexOf(oldText, StringComparison.Ordinal);
            ReplaceTextAt(cellIndex, signIndex, oldText, newText);
        }

        public void _x_x__x_xx_x__xxx___x()
        {
            // Does nothing unless the flag is set; otherwise it applies the shared callback and
            // then calls the refresh step.
            if (!____xxx_x___x____x_x__.__x__xxx____xxxx_)
            {
                return;
            }
            ____xxx_x___x____x_x__.__xxx_x_xx__xx___xxxxx_(_xxx_xxxx_xx__x_x__x_xx_, new Action<__xxx_xxxxx_xxxx__xx_x_>(_xx__xxxx_x_x_xx__x_x___));
            _xx___xx_x_x___xxx___x__();
        }

        public void __x___x___xx_x_xx_xx_x__()
        {
            // Same pattern as the method above, but guarded by a different flag and calling a
            // different operation with the same callback.
            if (!____xxx_x___x____x_x__._xxx_x_x_xxxx___x__x____)
            {
                return;
            }
            ____xxx_x___x____x_x__._____xxxxxxxx___xxx___x_(_xxx_xxxx_xx__x_x__x_xx_, new Action<__xxx_xxxxx_xxxx__xx_x_>(_xx__xxxx_x_x_xx__x_x___));
            _xx___xx_x_x___xxx___x__();
        }
    }
}
