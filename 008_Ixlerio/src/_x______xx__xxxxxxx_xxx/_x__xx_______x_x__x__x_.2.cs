/*
 * Takes one piece of text and puts it into the document at the current position. Unless plain mode
 * applies, the text is normalized and lines with inner tabs are rewritten. Text that the detection
 * helpers recognize as a file is copied, or written as image bytes, into a subfolder under a
 * GUID-based name, and the text is replaced by a reference to it. The result is then either
 * written cell by cell into a table through an editor callback or inserted as text. After a normal
 * insertion, a background task may build a richer block around the text and swap it in, but only
 * if that exact text is still at the recorded paragraph and offset.
 */
using Ixlerio._x__xx__x_xxxxx_xx______;
using Ixlerio._x__xx__x_xxxxx_xx______.__x_x_xxx_x___x_xx__x;
using Ixlerio._x__xx__x_xxxxx_xx______._xx____x_xxxxxxxxx_x__;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_._x_x_x___xxxx_x__;
using WelreLio._xxx______xxxxx_xx__xxx_._xxx_xx_xx_____x__;
using WelreLio._xxx______xxxxx_xx__xxx_._x____x_x__xx__x_xxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;

namespace Ixlerio._x______xx__xxxxxxx_xxx
{
    public partial class _x__xx_______x_x__x__x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Entry point for inserting text. Every path that returns early (oversized or failing
        /// file, mixed table content, table fill, comparison block) skips the final insertion and
        /// the background task.
        /// </summary>
        public void __xx__xx__x______x_x(string text, bool forcePlain)
        {
            // This replacement runs on every call, before the plain check, so forcePlain input is
            // still normalized by it.
            text = text
                .Replace(__xxx__xx___xxx__x_xx_x_("4J", "#³025+Å\u0084"),
                    __xxx__xx___xxx__x_xx_x_("\u009B", "2I5à\u0004Q\u0010-'ÎMq"));

            // The position is captured once, before anything is inserted; the background task
            // later uses its paragraph and offset to find the text it inserted.
            var position = __xx_____x_xx_____xx__._x_x__x_xx__x_x_____x_x;
            // Plain mode is chosen when the first flag is off, when the check on the position's
            // paragraph succeeds, or when the caller forces it; in plain mode all of the rewriting
            // below is skipped.
            bool plain = !___x_xx_xx____x_x___x___.__x_x_xx_xxxx___xxxxxxx_ ||
                         ___x_xx_xx____x_x___x___.__x_xx__x___xx___x__x__(position.____x_x___x__xxxxx_x_x_)
                         || forcePlain;

            var isAsset = false;
            var isDownload = false;
            var isImage = false;

            if (!plain)
            {
                // The untransformed text is kept because the file-size lookup below must use the
                // path exactly as it was passed in, not the rewritten form.
                string original = text;
                text = ____xxx_x__x_x_xx___xx(text);
                text = _x_x_xxxxx__xx_x__xx_x_(text);

                if (_xxxxx_xx_x_x___xxx._xxx___x__xx_xxxxx___x__)
                {
                    // The detectors are tried in order and the first success wins; each one
                    // overwrites the shared extension out value, so only the last detector that
                    // ran decides the extension.
                    isAsset = _xxxxx_xx__xxx_x___xxx_x._xxxxx____x___xx__xxxx_x(text, out var extension);
                    if (!isAsset)
                    {
                        isAsset = _xxxxx_xx__xxx_x___xxx_x._x__x__xxxx____xxxxx_x(text, out extension);
                    }
                    if (!isAsset)
                    {
                        isAsset = _xxxxx_xx__xxx_x___xxx_x._x______x_x__xx___x_xx__(text, 1000, out extension);
                    }
                    if (!isAsset)
                    {
                        // Only text that none of the three asset detectors matched is tested as a
                        // download.
                        isDownload = _xxxxx_xx__xxx_x___xxx_x
                            .___xx________x__xx_xx___(text, out extension);
                    }

                    if (isAsset || isDownload)
                    {
                        string title = "";
                        long fileSize = 0L;
                        // A path that does not exist keeps size 0, so it always passes the size
                        // limit and goes on to the copy attempt.
                        if (File.Exists(original))
                        {
                            fileSize = new FileInfo(original).Length;
                        }

                        // Files of 50,000,000 bytes or more are refused: a message is logged, the
                        // size callback receives the length, and nothing is inserted.
                        if (fileSize < 50000000L)
                        {
                            try
                            {
                                // On success, the text becomes the title and the relative path
                                // returned by the storing helper, wrapped in fixed pieces.
                                string assetPath = __x_x_x__xx_xx_xxxx____(text, position, isAsset, extension, out title,
                                    _x_xx_x____xx______xxxx);
                                text = __xxx__xx___xxx__x_xx_x_("n\r", "RÜ|£") + title +
                                       __xxx__xx___xxx__x_xx_x_("7Y", "") + assetPath +
                                       __xxx__xx___xxx__x_xx_x_("a", "");
                            }
                            catch (Exception)
                            {
                                // Any failure while storing is logged and reported through the
                                // size callback, and the method returns without inserting
                                // anything.
                                __xxxx__xx__x___x_xxx_xx
                                    ._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___
                                        .______x__x___x_x_x_x_x(
                                            __xxx__xx___xxx__x_xx_x_("", "ÝÂ\u0080Ij\r½ÈÝÍ") + title +
                                            __xxx__xx___xxx__x_xx_x_("Ï\u009F\u008E%x|u\u0001DNDZ!k&6@\u0005\u000BU\u001Dçîôü±", "\u0018êØ\u0014'\u000C")));
                                // The callback is optional; the null-conditional call skips it
                                // when no handler is set.
                                _xxxxx_xx_x_x___xxx.__xx_x__x_x__x_xx__x_?.Invoke(fileSize);
                                return;
                            }
                        }
                        else
                        {
                            __xxxx__xx__x___x_xxx_xx
                                ._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___
                                    .______x__x___x_x_x_x_x(
                                        __xxx__xx___xxx__x_xx_x_("", "\u0091Ó;\\&:Åvb\u0088") + title +
                                        __xxx__xx___xxx__x_xx_x_("", "")));
                            _xxxxx_xx_x_x___xxx.__xx_x__x_x__x_xx__x_?.Invoke(fileSize);
                            return;
                        }
                    }
                    else if (_xxxxx_xx__xxx_x___xxx_x
                                 ._xx_x_x_xx_xx_____x_xx_x(text, out extension, out var imageBytes))
                    {
                        // An image is only tried when the text is neither an asset nor a download;
                        // its bytes are written to a new file and the text is replaced by a
                        // reference to that file.
                        isImage = true;
                        text = ____x______x_____x_xxx_x(imageBytes, position, extension);
                    }
                }

                // The prefix is added only when the position's paragraph passes this check and the
                // text was turned into a file, download or image reference.
                if (___x_xx_xx____x_x___x___.___x_xxxx__xx__x_xxxx_xx(position.____x_x___x__xxxxx_x_x_) &&
                    (isAsset || isDownload || isImage))
                {
                    text = __xxx__xx___xxx__x_xx_x_("Ð", "") + text;
                }

                if (___x_xx_xx____x_x___x___.__xx___xxx__xxx___x_xxxx(_x_x_x_xxx_x_xx_xx_xx_xx.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_))
                {
                    // The placeholder holds occurrences of the first token while the second token
                    // is replaced, so they stay untouched by that replacement; they are then
                    // swapped for their final form.
                    string placeholder = __xxx__xx___xxx__x_xx_x_("\u00A0©¢»ØÊÏýß\u0094¦¬¹¹¯\u0083\u009F\u009D-*/4", "V¦ÀÃfKWÏÕm\u0008");
                    text = text.Replace(__xxx__xx___xxx__x_xx_x_("*W", ""), placeholder);
                    text = text.Replace(__xxx__xx___xxx__x_xx_x_("Í", "Ä/\u0005Î}Y"),
                        _x_____xxxx_xxx___x__xx_.___x_xxxxxxxx_x_x_x_x_x_);
                    text = text.Replace(placeholder, __xxx__xx___xxx__x_xx_x_("\u008A÷", "¯^vrå´\u009C"));
                }
                else
                {
                    // Outside that case, a single conversion helper rewrites the whole text
                    // instead of the three replacements.
                    text = _x_____xxxx_xxx___x__xx_._x____x_xxx__xxxx____x__(text);
                }

                if (___x_xx_xx____x_x___x___.__xx___xxx__xxx___x_xxxx(_x_x_x_xxx_x_xx_xx_xx_xx.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_))
                {
                    // The text is analyzed as table rows: it returns whether it is a table,
                    // whether non-table content is mixed in, the split lines, and the column
                    // count.
                    _____x_xxx_x__x_x__xxxxx(text, out bool isTable, out bool hasOtherContent,
                        out string[] lines, out int columnCount);
                    if (isTable && hasOtherContent)
                    {
                        // Text that mixes table rows with other content is rejected with a warning
                        // and nothing is inserted.
                        __xxxx__xx__x___x_xxx_xx
                            .__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___
                                .______x__x___x_x_x_x_x(
                                    __xxx__xx___xxx__x_xx_x_("\u009Dµ¨\u0096\u008CÐ\u0094\u009FhnqwNLT\u0017\\ /2/\u0012\rO\u0015\u0011íûðöÁÕÊ\u0095ß¬¤¥¹¶\u0088\u009EÔ\u0099l~y8kGOX^b(>3~\u000B\u0003\u001DWõéíúø\u0084ÇÛ×¥´î¢´\u008A\u0089\u0099Øcf`{sW\nS]\u001F6,'/\u0007\rP\u001E\u0010ñã³û\u0081ÜÎÔÑ¡ë±¼\u008C\u008B", "°}ú¤XAêï\tø\u0096\u0017ÎNß")));
                        return;
                    }

                    if (isTable)
                    {
                        var table = __xxxx______xx_x_xx_x___.___xx_x__xx__xxxx_xx___(
                            _x_x_x_xxx_x_xx_xx_xx_xx.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_);
                        // The start column is one less than the value returned by the helper,
                        // while the start row is used unchanged.
                        int startColumn = table._xxx_xx_xx_x_x_x_xx_x_(_x_x_x_xxx_x_xx_xx_xx_xx.____xxx_x___xxx__xx_x_) - 1;
                        int startRow = table._x_xx_x_xxx_x_xx___x____(_x_x_x_xxx_x_xx_xx_xx_xx.____xxx_x___xxx__xx_x_);
                        int rowCount = lines.Length;
                        int cellCount = columnCount;
                        _x_____xxx_x_xx__xxxxx__.____x_xxx__x_xxx__x(_xxxxx_xx_x_x___xxx, __xxxx______xx_x_xx_x___,
                            _x_x_x_xxx_x_xx_xx_xx_xx.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_,
                            editor =>
                            {
                                // Each line becomes one row below the start row; the row count
                                // equals the number of lines.
                                for (int row = 0; row < rowCount; row++)
                                {
                                    string[] cells = _x_____xxxx_xxx___x__xx_._____xx_xxx_x_xx__xxx_(lines[row], false);
                                    // Only cells[1] through cells[columnCount - 2] are written,
                                    // dropping the first and last split entries; for example,
                                    // columnCount 5 writes cells 1, 2 and 3 into three adjacent
                                    // columns.
                                    for (int column = 0; column < cellCount - 2; column++)
                                    {
                                        string cell = cells[column + 1];
                                        editor._____x_x_x___x___xxx_xx_(startColumn + column, startRow + row, cell);
                                    }
                                }

                                // The editor's final call runs after all cells are written, inside
                                // the same callback.
                                editor.__xxx_x____xx();
                            });
                        // Table content is written only through the editor, so the text insertion
                        // below is skipped.
                        return;
                    }
                }
                else
                {
                    string head;
                    if (text.Contains(__xxx__xx___xxx__x_xx_x_("Ý", "3ôBmUy#ÌÄ³\u009E\u00A0ä")))
                    {
                        // head is the text before the index found by the second marker lookup;
                        // with no marker it is the whole text.
                        head = text.Remove(text.IndexOf(__xxx__xx___xxx__x_xx_x_("7", "\u000B\u0099o)\u001AxÃªÕ")));
                    }
                    else
                    {
                        head = text;
                    }

                    // The prefix is added only when this value of the position object is non-zero
                    // and the head passes the check.
                    if (_x_x_x_xxx_x_xx_xx_xx_xx.____xxx_x___xxx__xx_x_.______xxx___x__x__x__x_x != 0 &&
                        _x_____xxxx_xxx___x__xx_.__xx__x____x__x_xx_____x(head, out _))
                    {
                        text = __xxx__xx___xxx__x_xx_x_("á", "'º\u0016ócÒ\u0003È\u001Bà%ÉB") + text;
                    }

                    string tail;
                    if (text.Contains(__xxx__xx___xxx__x_xx_x_("¥", "sÈ\u0016]°")) &&
                        !text.EndsWith(__xxx__xx___xxx__x_xx_x_("Ê", "")))
                    {
                        // tail is everything after the last occurrence of the searched marker;
                        // when the marker is absent, or the text ends with the other marker, tail
                        // is the whole text.
                        tail = text.Substring(text.LastIndexOf(__xxx__xx___xxx__x_xx_x_("\0", "Kõ\u0012¶aÉßÞSm\u009CÒ")) + 1);
                    }
                    else
                    {
                        tail = text;
                    }

                    // The suffix is added only when the two values differ and the tail passes the
                    // same check used for the head.
                    if (_x_x_x_xxx_x_xx_xx_xx_xx._xx_x__x_x_x_xxxxxxxx_x !=
                        ___x_xx_xx____x_x___x___._xx_x____xxxx_xx_x(_x_x_x_xxx_x_xx_xx_xx_xx._xx_x__x_x_x_xxxxxxxx_x.____x_x___x__xxxxx_x_x_) &&
                        _x_____xxxx_xxx___x__xx_.__xx__x____x__x_xx_____x(tail, out _))
                    {
                        text += __xxx__xx___xxx__x_xx_x_("\0", ".ÁÅTá\täµ:\n\u001C-A²\u0095^");
                    }
                }

                // The last rewrite step is given the position, so its result may depend on where
                // the text lands.
                text = _x_xx_xxxxx_x_xx_x__x_xx(text, position);
            }

            // When all four conditions hold, the text is inserted together with an image built
            // from the two values, and the method returns without starting the background task.
            if (___x_xx_xx____x_x___x___.__x_x_xx_xxxx___xxxxxxx_ &&
                _xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx &&
                _xxxxx_xx__xxx_x___xxx_x._xxxxx__xxxx__xxxx_____x(text) &&
                _xxxxx_xx_x_x___xxx._x______x__x__x_x_x_x__(_xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_
                        .____xxx_x___xxx__xx_x_,
                    _xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x))
            {
                string comparisonImage = _xxxxx_xx_x_x___xxx._xx_xxx_x_____xx___xx__.__x___xx_xxxxxxx____x_(
                    _xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_,
                    _xxxxx_xx_x_x___xxx._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x, false);
                string note = text;
                string combined = __xxx__xx___xxx__x_xx_x_("Ø", "\\/d\u0093½Ûr6ûC\u0016Ð") + comparisonImage +
                                  __xxx__xx___xxx__x_xx_x_("\u009Cà", "") + note +
                                  __xxx__xx___xxx__x_xx_x_("G", "ÀLbþ©");
                // The combined block replaces the plain insertion; both out values are discarded.
                _x___x_xxx_x_xx_xxxx__xx(combined, out _, out _);
                return;
            }

            // Normal insertion of the rewritten text; plain text also reaches this point.
            _x___x_xxx_x_xx_xxxx__xx(text, out _, out _);

            // The background lookup runs only for rewritten text that did not become a file or
            // image reference, passes the check, and has the flag set.
            if (!isAsset && !isDownload && !isImage && !plain &&
                _xxxxx_xx__xxx_x___xxx_x._xxxxx__xxxx__xxxx_____x(text) &&
                _xx_x_x_x_xx_x___x_x__x._xxx_____x____x_x_xx_)
            {
                // The task runs without being awaited, so the method returns right away and any
                // later replacement happens asynchronously.
                Task.Run(delegate
                {
                    try
                    {
                        // An empty or null title ends the task without touching the document.
                        string title = _xxx_xxxx__x__xxx___x_x_
                            ._______x_x__xxxxx__xxxx(text, 1000);
                        if (!string.IsNullOrEmpty(title))
                        {
                            title = __xxxx_xx___xx___x__(title);
                            string block = __xxx__xx___xxx__x_xx_x_("§", "c\\fÖè04÷p") + title +
                                           __xxx__xx___xxx__x_xx_x_("^\"", "2®{¦HkÕD\u0089\u001Cü\u0086zÖ") + text +
                                           __xxx__xx___xxx__x_xx_x_("\u008C", "=Ce¿\u0017ùæ\n§");

                            // The fetched body is used only when the content type equals one of
                            // the two accepted values; otherwise the block keeps just the title
                            // and the text.
                            string page = _xxx_xxxx__x__xxx___x_x_
                                ._xx_x_xx_xxxx_____xxxx_x(text, out string contentType);
                            if (page != null && (contentType == __xxx__xx___xxx__x_xx_x_("", "") ||
                                contentType == __xxx__xx___xxx__x_xx_x_("", "\\\u0004C9/N")))
                            {
                                string body = _xxxxx_xx__xxx_x___xxx_x._xx_xxxxx__x_x_xx__x_xx(page);
                                block = __xxx__xx___xxx__x_xx_x_("¥'V", "Ñ÷+\n\u0082y×\u00105²2æ") + title +
                                        __xxx__xx___xxx__x_xx_x_("k\u0015", "\u000FA¬9") + body +
                                        __xxx__xx___xxx__x_xx_x_("H5G", "^«ù]Ê26`") + text +
                                        __xxx__xx___xxx__x_xx_x_("½", "ê\u0016ù\u0099%±\rÏ");
                            }

                            // The replacement targets the paragraph and offset captured before
                            // insertion, and the replacing helper does nothing if the text found
                            // there no longer matches.
                            __x_x_x_xxx_____x_x__xx_(
                                position.____x_x___x__xxxxx_x_x_, position.______xxx___x__x__x__x_x,
                                text,
                                block);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions in the task are logged and not rethrown, so a failed lookup
                        // leaves the inserted text as it is.
                        __xxxx__xx__x___x_xxx_xx
                            ._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___
                                .______x__x___x_x_x_x_x(
                                    __xxx__xx___xxx__x_xx_x_("½xdkehJE_\u0018M#=8:\u0001\0\u001E\u0010^ÐÞßºÖÁÛÞ\u009D°¢¦µ\u0085ÝÎ", "") +
                                    string.Format("{0}", ex)));
                    }
                });
            }
        }

        /// <summary>
        /// Removes every occurrence of two fixed substrings from a title before it is put into a
        /// block.
        /// </summary>
        private string __xxxx_xx___xx___x__(string title)
        {
            return title
                .Replace(__xxx__xx___xxx__x_xx_x_("ô", "\u0012Ã~[½\u000C}X¸Y"), "")
                .Replace(__xxx__xx___xxx__x_xx_x_("o", "?\u0019Üüw#8Â»ö\u0002aåõ"), "");
        }

        /// <summary>
        /// Converts lines whose tabs follow visible text into pipe-separated rows; leading tabs
        /// alone do not count.
        /// </summary>
        private string _x_x_xxxxx__xx_x__xx_x_(string text)
        {
            // Text without the trigger substring is returned unchanged without splitting.
            if (!text.Contains(__xxx__xx___xxx__x_xx_x_("k", "\u0013r¼ Ü\"\u0096 r")))
            {
                return text;
            }

            var lines = text.Split('\n');
            bool changed = false;

            // Each line is scanned up to its first tab after a non-tab character; for example,
            // "\tabc" is left unchanged while "a\tb" becomes "a|b" and is wrapped.
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                bool sawText = false;
                bool hasTabAfterText = false;
                string line = lines[lineIndex];

                for (int i = 0; i < line.Length; i++)
                {
                    if (line[i] != '\t')
                        sawText = true;
                    else if (sawText)
                    {
                        hasTabAfterText = true;
                        break;
                    }
                }

                if (hasTabAfterText)
                {
                    // All tabs in a matching line are replaced, including any leading ones before
                    // the text.
                    lines[lineIndex] = __xxx__xx___xxx__x_xx_x_("ý", "") + lines[lineIndex].Replace('\t', '|') +
                                       __xxx__xx___xxx__x_xx_x_("Í", "ów§\u009El0");
                    changed = true;
                }
            }

            // Lines are joined again with a fixed separator only when at least one line changed;
            // otherwise the original text, with its original line breaks, is returned.
            if (changed)
            {
                return string.Join(__xxx__xx___xxx__x_xx_x_("\u0098", "©S¥ïí7@Oé"), lines);
            }

            return text;
        }

        /// <summary>
        /// Writes the image bytes to a new file named with a fresh GUID plus the extension, so
        /// repeated calls never overwrite each other, and returns the full path wrapped in fixed
        /// pieces.
        /// </summary>
        private string ____x______x_____x_xxx_x(byte[] imageBytes, _xx_x________x___xxxxx_x position, string extension)
        {
            var id = Guid.NewGuid();
            string fileName = $"{id}" + __xxx__xx___xxx__x_xx_x_("Ä", "%V4;±õMt@%\u0099²ñ\u008Cõ\u0099a'") + extension;
            string filePath = Path.Combine(___x_xx_xx____x_x___x___
                    ._x_x____xxx_xx___(position), _xxxxx_xx_x_x___xxx.____x_xxxxx__x_xxx__x__x, fileName);
            File.WriteAllBytes(filePath, imageBytes);
            return __xxx__xx___xxx__x_xx_x_("Æµ¨Ô", ":«è\u0019\u0015öG¿") + filePath + __xxx__xx___xxx__x_xx_x_("»", "");
        }

        /// <summary>
        /// Returns the path to store in the text: unchanged for a relative non-asset path, relative
        /// to the folder for a file already in the subfolder, or a new GUID file name for a copied
        /// file.
        /// </summary>
        private string __x_x_x__xx_xx_xxxx____(string path,
            _xx_x________x___xxxxx_x position,
            bool isAsset, string extension,
            out string title, Action<string> onSaved)
        {
            // For non-assets, a relative path is kept as it is; a path that makes IsPathRooted
            // throw is logged, and the method returns null with an empty title.
            if (!isAsset)
            {
                try
                {
                    if (!Path.IsPathRooted(path))
                    {
                        title = Path.GetFileNameWithoutExtension(path);

                        return path;
                    }
                }
                catch (Exception)
                {
                    __xxxx__xx__x___x_xxx_xx
                        .__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___
                            .______x__x___x_x_x_x_x(
                                __xxx__xx___xxx__x_xx_x_("»\u009Eog}\u007FsC\u000B[W6&\"<8C\u000B\u0015\u001C\rãþç¡\u0082", "ÌH\u001DÀ\u0007n\u001BÊÈz") + path));

                    title = "";
                    return null;
                }
            }

            // Backslashes are turned into forward slashes so the prefix comparison works with
            // either separator style.
            string sheetFolder = ___x_xx_xx____x_x___x___
                ._x_x____xxx_xx___(position).Replace('\\', '/');

            // A file already inside the subfolder is not copied again; Substring drops the folder
            // plus the one character after it, and the returned part keeps its original separators
            // because only the compared copy was normalized.
            if (path.Replace('\\', '/').StartsWith(sheetFolder +
                                                   __xxx__xx___xxx__x_xx_x_("V", "X\u0089\u0099ýÎF´") +
                                                   _xxxxx_xx_x_x___xxx.____x_xxxxx__x_xxx__x__x))
            {
                title = Path.GetFileNameWithoutExtension(path);

                return path.Substring(sheetFolder.Length + 1);
            }


            // Every copy gets a new GUID name inside the subfolder, so copying the same source
            // twice yields two files.
            var id = Guid.NewGuid();
            string fileName = _xxxxx_xx_x_x___xxx.____x_xxxxx__x_xxx__x__x +
                              __xxx__xx___xxx__x_xx_x_("Æ", "\n5µô ¬±¬Ítf\u008A2\tQ\r") +
                              $"{id}{extension}";
            string targetPath = Path.Combine(sheetFolder, fileName);


            if (isAsset)
            {
                // The completion delegate refreshes an entry for the new file name in the folder
                // and then reports the full target path through onSaved; the file name is returned
                // right away, whenever the helper calls the delegate.
                _xxxxx_xx__xxx_x___xxx_x._x_x_xxxxxx_xxxx_____x_x(path, false, targetPath,
                    delegate
                    {
                        ___xxx_x__xxxx_xxx__x._x__x_x_xx_x__x_x_x_xxx.___xxx_x_x_xxxx__xxxxx_x(fileName,
                                sheetFolder)
                            ?.____xx_x_____x__xxxxxxx(0);
                        onSaved?.Invoke(targetPath);
                    });

                title = "";
                if (title.Contains(extension))
                {
                    title = path.Substring(path.LastIndexOf('/') + 1);
                    title = title.Substring(0,
                        title.Length - (extension.Length + 1));
                }
            }
            else
            {
                // A missing source is passed to the resolver delegate only if one is set; a null
                // result keeps the original path.
                if (!File.Exists(path) && _xxxxx_xx_x_x___xxx.___x___x_x_____xxx__x___ != null)
                {
                    string resolvedPath = _xxxxx_xx_x_x___xxx.___x___x_x_____xxx__x___(path);
                    if (resolvedPath != null)
                        path = resolvedPath;
                }

                _xxxxx_xx__xxx_x___xxx_x.___xxx__x_x_x____xxx__(path, targetPath,
                    delegate
                    {
                        ___xxx_x__xxxx_xxx__x._x__x_x_xx_x__x_x_x_xxx
                            .___xxx_x_x_xxxx__xxxxx_x(fileName, sheetFolder)
                            ?.____xx_x_____x__xxxxxxx(0);
                        onSaved?.Invoke(targetPath);
                    });
                // For a non-asset, the title comes from the source path, after any resolution,
                // without its extension.
                title = Path.GetFileNameWithoutExtension(path);
            }

            return fileName;
        }

        /// <summary>
        /// Replaces oldText with newText only if the paragraph still holds oldText at that offset;
        /// otherwise it returns false and changes nothing.
        /// </summary>
        private bool __x_x_x_xxx_____x_x__xx_(int paragraph, int offset,
            string oldText, string newText)
        {
            string paragraphText = ___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(paragraph);
            // The bounds check comes before Substring so a negative or out-of-range offset returns
            // false instead of throwing.
            if (offset >= 0 && offset + oldText.Length <= paragraphText.Length &&
                paragraphText.Substring(offset, oldText.Length) == oldText)
            {
                _xx_x________x___xxxxx_x start =
                    new _xx_x________x___xxxxx_x(paragraph, offset);
                // This call runs before the delete and insert, and the call after them runs once
                // both have finished, so they bracket the edit.
                _x_xx__xxx_____x_x__xx(__xxx__xx___xxx__x_xx_x_("", "c\u0088®Þ\u001FÍv2r"), false);

                ___x_xx_xx____x_x___x___
                    ._x_xx____x_xxx__xx_xxx_(start, oldText.Length,
                        _x_x_x_xxx_x_xx_xx_xx_xx, out var changed);

                // Deletion and insertion start at the same position, so newText takes the exact
                // place of oldText.
                ___x_xx_xx____x_x___x___._xxx_xx__x_x_xxx__x_x___(start, newText, _x_x_x_xxx_x_xx_xx_xx_xx, out changed,
                    out _, false);

                _xxx_x_x_x__x_x__x_(__xxx__xx___xxx__x_xx_x_("\u008C\u0080\u009C\u009F\u009BalDrfQeUo/%  8\0*\u001C\u001DÁãäàï×éÄÊÌ©¿", "µâÉ|'Oµë\u0014\u00A0"));
                return true;
            }

            return false;
        }

        private void _xxx___x_x__x_x_xxx___x(int paragraph, string oldText,
            string newText)
        {
            // Ordinal search for the first occurrence; when it is not found, IndexOf returns -1
            // and the replacement helper does nothing.
            int offset = ___x_xx_xx____x_x___x___.__xx____x_xxxxxx_x_xx_x_(paragraph).IndexOf(oldText,
                StringComparison.Ordinal);
            __x_x_x_xxx_____x_x__xx_(paragraph, offset, oldText, newText);
        }

        public void _x____x_xx__x___x__xxx()
        {
            // Does nothing unless the flag is set; otherwise it calls the helper with both fields
            // and then runs the shared follow-up method.
            if (!___x_xx_xx____x_x___x___.____xxxxxxxxx_x___xxx__)
            {
                return;
            }

            ___x_xx_xx____x_x___x___
                .____xx____x_xx_x___xxxxx(_x_x_x_xxx_x_xx_xx_xx_xx, _xxxxx_x_x__x____x_xx_);

            __xxxx__x_x___x_x__xx___();
        }

        public void _xxxxxxx_x_x____x_x__()
        {
            // Same pattern as the method above, with a different flag and helper, followed by the
            // same follow-up call.
            if (!___x_xx_xx____x_x___x___._xx___x___x_xxx__x___x)
            {
                return;
            }

            ___x_xx_xx____x_x___x___
                .___xxxx_xxx_xx__xxx_xx__(_x_x_x_xxx_x_xx_xx_xx_xx, _xxxxx_x_x__x____x_xx_);

            __xxxx__x_x___x_x__xx___();
        }
    }
}
