using System;
using System.IO;
using System.Collections.Generic;
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using static Ixlerio.______xx____xxx___x_____._xxxx___xxx__x_xxx_x_x__;
using Ixlerio;
using SkiaSharp;
using System.Linq;

namespace Ixlerio.______xxxx_xx__xx_x____
{
    /// <summary>
    /// Cut, Copy and Paste move content between the organizer that the view exposes and the
    /// clipboard methods of that view. Copy builds text, tables, HTML, a file path and a bitmap
    /// from the organizer and hands them to the view. Paste picks exactly one clipboard source, in
    /// a fixed order of priority, and feeds it back to the organizer.
    /// </summary>
    public class ClipboardHandler
    {
        private readonly IIxlerioWrapperView _view;

        /// <summary>
        /// This property reads the view each time it is used, so every call below works on whatever
        /// organizer the view holds at that moment.
        /// </summary>
        private IIxlerioOrganizer Organizer =>
            _view.__x__xx_xxxxxx__xx___x_;

        public ClipboardHandler(IIxlerioWrapperView view)
        {
            _view = view;
        }

        /// <summary>
        /// Cut does nothing and returns false unless the organizer flag `_xx___xxxxx_x__xxxx_` is
        /// set. Copy runs first, so the clipboard gets the content before the follow-up organizer
        /// call runs.
        /// </summary>
        public bool Cut()
        {
            if (Organizer._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_)
            {
                Copy(_xx_x__x_x_x__xx_xx_x__._x__x__xxxxxx__x__x_xx);

                Organizer._xx__x_xx_xx_x__x_x_xx_(tip: true, checkForCancellation: false, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false, and writes nothing to the clipboard, when the flag is clear and no custom
        /// text is available. Otherwise it writes to the view in the chosen format and returns
        /// true. The format the caller passes can be overridden in two places.
        /// </summary>
        public bool Copy(_xx_x__x_x_x__xx_xx_x__ format = _xx_x__x_x_x__xx_xx_x__._x__x__xxxxxx__x__x_xx)
        {
            string text;
            string filePath;
            SKBitmap bitmap;
            string html;

            // When the start and end positions pass this organizer check, the format is forced to
            // `___x_x_x__xx_x___xx__x__`. That format also skips the whole table/HTML branch
            // further down.
            bool isSpecialRange = Organizer._______x_____x_xx_xxx_x_._xxxxxxx_xxx_xx_____x_x(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x,
                Organizer._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, out _);
            if (isSpecialRange)
            {
                format = _xx_x__x_x_x__xx_xx_x__.___x_x_x__xx_x___xx__x__;
            }

            // Of these outputs, only prefix, customText, customStart and customEnd are used.
            // Custom text counts only when the flag is clear, so a set flag always wins over
            // custom text.
            Organizer.___xxxx_x______x_x______(Organizer._x___x_____x_____xxx_xx_._____xxx_xx_xxx_x_xx__x, out string prefix, out string customText,
                out _____xx___xxxxxxx_x_xx__ customStart, out _____xx___xxxxxxx_x_xx__ customEnd, out _);
            bool hasCustomText = !Organizer._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_ && customText != null;

            // Text source priority is: custom text first, then the organizer's own text when its
            // check on the range holds, and otherwise the text between the range's start and end.
            if (Organizer._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_ || hasCustomText)
            {
                if (hasCustomText)
                {
                    text = customText;
                }
                else if (Organizer._xxxxxxxxx_xx________xxx(Organizer._x___x_____x_____xxx_xx_))
                {
                    text = Organizer._xx_x_____x__xx__x__xx();
                    // Only the default format is switched here, so a format the caller passed
                    // explicitly is kept.
                    if (format == _xx_x__x_x_x__xx_xx_x__._x__x__xxxxxx__x__x_xx) format = _xx_x__x_x_x__xx_xx_x__.______xx_x__xx___xxx_x__;
                }
                else
                {
                    // Endpoints are adjusted only when the two positions differ in
                    // `__xx____xx______x__x____`. Start is moved to offset 0 under the same value,
                    // and end is replaced by the organizer's result for its value. The range is
                    // re-applied only if either endpoint changed.
                    if (Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____ != Organizer._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____)
                    {
                        _____xx___xxxxxxx_x_xx__ start = Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x;
                        _____xx___xxxxxxx_x_xx__ end = Organizer._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__;
                        var changed = false;

                        if (Organizer._______x_____x_xx_xxx_x_._x__xxxxx_x__xx_xxx(start.__xx____xx______x__x____))
                        {
                            start = new _____xx___xxxxxxx_x_xx__(start.__xx____xx______x__x____, 0);
                            changed = true;
                        }

                        if (Organizer._______x_____x_xx_xxx_x_._x__xxxxx_x__xx_xxx(end.__xx____xx______x__x____))
                        {
                            end = Organizer._______x_____x_xx_xxx_x_._x__xxx____x_xx_x_xxxx(end.__xx____xx______x__x____);
                            changed = true;
                        }

                        if (changed)
                        {
                            Organizer.__x_x_x_x_xxx_x__x_xx__(start, end, false);
                        }
                    }
                    // The range is read again from the organizer rather than from the local start
                    // and end.
                    text = Organizer._______x_____x_xx_xxx_x_._xx___xx___x_x__xxx_x_(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, Organizer._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, true);
                }

                // startIsValid decides between the rich branch below and the plain-text branch at
                // the end of Copy.
                bool startIsValid = Organizer._______x_____x_xx_xxx_x_._______xx_xx___xx_x_x_x_(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x);
                if (format != _xx_x__x_x_x__xx_xx_x__.___x_x_x__xx_x___xx__x__ && startIsValid)
                {
                    if (hasCustomText)
                    {
                        // With a prefix, the range starts 1 after customStart and ends
                        // prefix.Length + 1 after it; a prefix of length 3 gives 1 and 4. Without
                        // a prefix, the full custom range is applied.
                        if (prefix != null)
                        {
                            Organizer.__x_x_x_x_xxx_x__x_xx__(_____xx___xxxxxxx_x_xx__._x_xxxxxx_xxxxxx_xx__xxx(customStart, 1), _____xx___xxxxxxx_x_xx__._x_xxxxxx_xxxxxx_xx__xxx(customStart, prefix.Length + 1), false);
                        }
                        else
                        {
                            Organizer.__x_x_x_x_xxx_x__x_xx__(customStart, customEnd, false);
                        }
                    }

                    List<___xxx___x_xxxx_____x___> tables;
                    // The same organizer check as above decides whether tables are parsed from the
                    // text or taken straight from the organizer.
                    if (Organizer._xxxxxxxxx_xx________xxx(Organizer._x___x_____x_____xxx_xx_))
                    {
                        tables = _xxxx_x__xx____x__x__x__._xx_xx___x___xx__x_xxx_x(text);
                    }
                    else
                    {
                        tables = Organizer._xx_x______x_____xx__._x_xxxx__x_x_x___xx_xx_x(Organizer._x___x_____x_____xxx_xx_);
                    }

                    // The tables are passed together with the directory value that is also
                    // combined with file names further down.
                    Organizer._xx_x______x_____xx__.____xx_xx_x_x_xx__xxx__x(tables, Organizer._______x_____x_xx_xxx_x_._xxxx__x_x__xx_xxxxxx__x(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x));

                    foreach (___xxx___x_xxxx_____x___ table in tables)
                    {
                        foreach (_x__x_xx__x_xx_x_x__xxx image in table._x__xx__x__x_xxx_x____x_)
                        {
                            // Only images that have the first flag set and the second flag clear
                            // are copied out.
                            if (image._x_x_xx_xx_xxxx____x_xxx && !image.__x____x___xx_x___xxxx_)
                            {
                                var imageData = image._xx____x__xx_xxx__x___.Value;

                                // Images whose path contains this marker, or whose file does not
                                // exist, are left with their path unchanged.
                                if (!imageData.__x_xxx_xx__x__xxxxxxxx_.Contains(Decrypt("dJC", "lpB?\u009D§9\u0001è£")) &&
                                    File.Exists(imageData.__x_xxx_xx__x__xxxxxxxx_))
                                {
                                    string suffix = "";
                                    var sourcePath = imageData.__x_xxx_xx__x__xxxxxxxx_;
                                    // The part of the path from the located index onward is split
                                    // off as a suffix. Only the bare path is used for the
                                    // extension and the copy, and the suffix is appended again to
                                    // the new path.
                                    if (sourcePath.Contains(Decrypt("\u0006", "")))
                                    {
                                        int suffixIndex = sourcePath.IndexOf(Decrypt(")", "\u001D¿ø4Þð8ðÂ"));
                                        suffix = sourcePath.Substring(suffixIndex);
                                        sourcePath = sourcePath.Substring(0, suffixIndex);
                                    }
                                    string extension = Path.GetExtension(sourcePath);

                                    // Копіюємо картинку до тимчасової папки програми.
                                    Directory.CreateDirectory(___xx__x_x_xx_xxxxx_.____xxxx___xx_____x_x_x);
                                    // The GUID file name keeps copies apart. Without it, File.Copy
                                    // without overwrite would throw on a name that already exists.
                                    string copyPath = Path.Combine(___xx__x_x_xx_xxxxx_.____xxxx___xx_____x_x_x, Guid.NewGuid().ToString() + extension);

                                    File.Copy(sourcePath, copyPath);
                                    imageData.__x_xxx_xx__x__xxxxxxxx_ = copyPath + suffix;

                                    image._xx____x__xx_xxx__x___ = imageData;
                                }
                            }
                        }
                    }

                    string joined;
                    {
                        // The table texts are joined with a separator, transformed against the
                        // start's directory value, and then turned into the HTML that the default
                        // and HTML formats write.
                        joined = string.Join(Decrypt("ù", "»¨r\u001DÜ\\E\u0014¸â"), Organizer._xx_x______x_____xx__.__x__xx_x__x__xx_x_xxx_(tables, out _));
                        joined = _xxx_____xx____x____x_x._x____xxxxx_xxx____x_xx_(joined, Organizer._______x_____x_xx_xxx_x_._xxxx__x_x__xx_xxxxxx__x(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x));
                        html = _xxxx_x__xx____x__x__x__.__xxx____x____xxxx_x___(joined);

                        // filePath and bitmap stay null unless the callback below sets them. The
                        // default format then passes nulls for both.
                        filePath = null;

                        bitmap = null;

                        // When the text check holds, the callback runs per file name. Each name
                        // that fails the helper check overwrites filePath and text, so the last
                        // such name wins. filePath is cut at the first marker found. When the file
                        // info flag is set, a bitmap is made and html is cleared, so the view gets
                        // the bitmap instead of HTML.
                        if (_xxx_____xx____x____x_x.__x_____xxx_xxxx__x_(text, out _))
                        {
                            _xxx_____xx____x____x_x._xx____x_x_xx_x__xx____(text, (int index, string fileName) =>
                            {
                                var fileInfo = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.__x_x__xx_x__x__xx___xxx._______x____x_x____xxxxx._x__xx__x___x_xxx__x_x(fileName,
                                    Organizer._______x_____x_xx_xxx_x_._xxxx__x_x__xx_xxxxxx__x(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x));
                                if (!_xxxx_x__xx____x__x__x__._xxx_xxxx__x_xx_x_x_xx__(fileName, out _))
                                {
                                    filePath = Path.Combine(Organizer._______x_____x_xx_xxx_x_._xxxx__x_x__xx_xxxxxx__x(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x), fileName);
                                    int cutIndex = filePath.IndexOf(Decrypt("¢", "79n¢Ï\u0092î\u001D"));
                                    if (cutIndex != -1)
                                    {
                                        filePath = filePath.Remove(cutIndex);
                                    }
                                    text = filePath;
                                    if (fileInfo.__x_x__xxx__xx_x_x__xxx)
                                    {
                                        bitmap = fileInfo._xxx_xx_xxx_x_xx____x_x(fileInfo._xxxxx_x_xxx___xxx_xxx, fileInfo._xx_____xxx_xxxx___xx___);
                                        fileInfo.__x_x___xxxx____xxxx_x();
                                        html = null;
                                    }
                                }
                            });
                        }
                        else
                        {
                            // In this branch the text is transformed first. It is trimmed at both
                            // ends only when the format is not `______xx_x__xx___xxx_x__` and
                            // neither the table flag nor the image flag is set.
                            text = Organizer._______x__xxx__x_xx___x(text);

                            Organizer._xx_x______x_____xx__.______xx___xxxx_xx_x(Organizer._x___x_____x_____xxx_xx_, out _xxxx__xxx_xxx___x_xxx_x tableState, out _x__x_xx__x_xx_x_x__xxx imageState);

                            bool keepAsIs = tableState._x_xxx_x_x_x_xxx__x_x_x_ ||
                                            imageState.__xxxxxxxxx____x__xx____;

                            if (format != _xx_x__x_x_x__xx_xx_x__.______xx_x__xx___xxx_x__ && !keepAsIs)
                            {
                                text = _xxxx_x__xx____x__x__x__.___xx___xx_x_xxx_xx_____(text,
                                    remove_begin: true, remove_end: true);
                            }
                        }
                        // The default format writes every piece and the HTML-only format writes
                        // just html. The two remaining cases write a single string each. Any other
                        // format value throws, with the format name appended to the message.
                        switch (format)
                        {
                            case _xx_x__x_x_x__xx_xx_x__._x__x__xxxxxx__x__x_xx:
                                _view._xxx_____x_xx__x_x_xx__x(tables, text, html, filePath, bitmap);
                                break;
                            case _xx_x__x_x_x__xx_xx_x__.__x__x_x_xx__xxx_x_x__:
                                _view._xxx_____x_xx__x_x_xx__x(null, null, html, null, null);
                                break;
                            case _xx_x__x_x_x__xx_xx_x__.__x____________x____xx:

                                _view._x_x_x_xxx___x__xxxx__x(html);
                                break;
                            case _xx_x__x_x_x__xx_xx_x__.______xx_x__xx___xxx_x__:
                                _view._x_x_x_xxx___x__xxxx__x(text);
                                break;
                            default:
                                throw new Exception(Decrypt("5\t\u000B\r\u000Cæéåýû\u0086îÛË»\u009D©§»Å", "") +
                                                    $"{format}");
                        }
                        // The bitmap is disposed once the view call has returned, so anything the
                        // view needs from it must be taken during that call.
                        bitmap?.Dispose();
                    }
                }
                else
                {
                    // Plain-text branch: for the special range, tabs become newlines, so "a\tb" is
                    // written as "a\nb".
                    if (isSpecialRange)
                    {
                        text = text.Replace('\t', '\n');
                    }

                    // Only a valid start outside the special range gets the transform and the
                    // leading trim. All other cases write the text unchanged.
                    if (startIsValid && !isSpecialRange)
                    {
                        text = Organizer._______x__xxx__x_xx___x(text);

                        if (!isSpecialRange)
                        {
                            text = _xxxx_x__xx____x__x__x__.___xx___xx_x_xxx_xx_____(text, remove_begin: true, remove_end: false);
                        }
                        _view._x_x_x_xxx___x__xxxx__x(text);
                    }
                    else
                    {
                        _view._x_x_x_xxx___x__xxxx__x(text);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the clipboard's HTML with its plain text through the helper. Paste uses the
        /// HTML only when the two do not match.
        /// </summary>
        private bool ClipboardHtmlMatchesText()
        {
            string clipboardHtml = _view.___x___xxx__xxx_x______x();
            string clipboardText = _view.________x_xxx___x_x_xx__();
            return _xxxx_x__xx____x__x__x__._xxx_x_xx___xxxx_x_x(clipboardHtml, clipboardText);
        }

        /// <summary>
        /// With a valid start, sources are tried in a fixed order, and each one returns after it is
        /// used. The order is: table-state text, then single-line or special-range text, then
        /// clipboard tables, then files, then HTML, then an image. An invalid start, or no matching
        /// source, falls through to the plain-text paste at the end.
        /// </summary>
        public void Paste(bool asPlainText, bool keepStyle)
        {
            if (Organizer._______x_____x_xx_xxx_x_._______xx_xx___xx_x_x_x_(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x))
            {
                Organizer._xx_x______x_____xx__.______xx___xxxx_xx_x(Organizer._x___x_____x_____xxx_xx_, out _xxxx__xxx_xxx___x_xxx_x tableState, out _x__x_xx__x_xx_x_x__xxx imageState);

                bool isSpecialRange = Organizer._______x_____x_xx_xxx_x_._xxxxxxx_xxx_xx_____x_x(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x,
                    Organizer._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, out _);

                // When the table flag is set, Paste returns even if the clipboard holds no text,
                // so nothing further is tried.
                if (tableState._x_xxx_x_x_x_xxx__x_x_x_)
                {
                    if (_view._x__xxxxx_____xx__x__x())
                    {
                        string clipboardText = _view.________x_xxx___x_x_xx__();
                        Organizer.__xxxx__x_x_xx________xx(clipboardText, add: true);
                    }

                    return;
                }

                if (imageState.__xxxxxxxxx____x__xx____ || isSpecialRange)
                {
                    if (_view._x__xxxxx_____xx__x__x())
                    {
                        // After the replacement, a text with a line break is cut at the first '\n'
                        // ("a\nb" becomes "a"). In the special range, the marker is instead
                        // replaced with the separator constant.
                        string clipboardText = _view.________x_xxx___x_x_xx__().Replace(Decrypt("}}", ""), Decrypt("\u001B", "dÔÛû|§©"));
                        int lineBreak = clipboardText.IndexOf('\n');
                        if (lineBreak != -1)
                        {
                            if (isSpecialRange)
                            {
                                clipboardText = clipboardText.Replace(Decrypt("Ø", "\u0086B%ä¹N\u0012S»$ÝÊ9"), _xxx_____xx____x____x_x._____xx___xxx_xxxxx__xxx);
                            }
                            else
                            {
                                clipboardText = clipboardText.Remove(lineBreak);
                            }
                        }
                        Organizer.__xxxx__x_x_xx________xx(clipboardText, add: true);
                    }
                    return;
                }
                // Вставка таблиці
                if (_view.___xxx_x___x_xx___xx_x_() && !asPlainText)
                {
                    List<___xxx___x_xxxx_____x___> tables = _view.___x_x_xx____xx__xx__x__();

                    foreach (___xxx___x_xxxx_____x___ table in tables)
                    {
                        foreach (_x__x_xx__x_xx_x_x__xxx image in table._x__xx__x__x_xxx_x____x_)
                        {
                            if (image._x_x_xx_xx_xxxx____x_xxx && !image.__x____x___xx_x___xxxx_)
                            {
                                var imageData = image._xx____x__xx_xxx__x___.Value;

                                if (!imageData.__x_xxx_xx__x__xxxxxxxx_.Contains(Decrypt("", "\u000C\r\u008Dþ\\i¸ßÓ\u00AD\u000E")) &&
                                    File.Exists(imageData.__x_xxx_xx__x__xxxxxxxx_))
                                {
                                    string suffix = "";
                                    string sourcePath = imageData.__x_xxx_xx__x__xxxxxxxx_;

                                    if (sourcePath.Contains(Decrypt("ä", "")))
                                    {
                                        int suffixIndex = sourcePath.IndexOf(Decrypt("ã", "mwèò\u0089G\u0081J;\u001BÅ3"));
                                        suffix = sourcePath.Substring(suffixIndex);
                                        sourcePath = sourcePath.Substring(0, suffixIndex);
                                    }

                                    string extension = Path.GetExtension(sourcePath);
                                    string fileName = Guid.NewGuid().ToString() + extension;
                                    // Images are copied into a folder under the directory value
                                    // for the start, with a fresh GUID name and overwrite allowed.
                                    // The stored path is relative: it runs from the marker's
                                    // position in the folder path, then a separator, then the file
                                    // name, followed by any suffix.
                                    string targetFolder = Path.Combine(Organizer._______x_____x_xx_xxx_x_._xxxx__x_x__xx_xxxxxx__x(Organizer._______x_____x_xx_xxx_x_.__xx_x__x_x_x____x_xxx_x(Organizer._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x)), Organizer.___x__x_xx_x_xx_x__xx_);
                                    string targetPath = Path.Combine(targetFolder, fileName);
                                    Directory.CreateDirectory(targetFolder);
                                    File.Copy(sourcePath, targetPath, overwrite: true);
                                    // Each copied file is registered with the organizer before its
                                    // path is stored on the image.
                                    Organizer._xxx_x_x___xx_xxxxxx(targetPath);
                                    string relativePath = targetFolder.Substring(targetFolder.IndexOf(Decrypt("\u000FLNB\\", "[qdï4\u0083"))) + Decrypt("y", "¦ð\\bo¢ò%") + fileName;
                                    imageData.__x_xxx_xx__x__xxxxxxxx_ = relativePath + suffix;
                                    image._xx____x__xx_xxx__x___ = imageData;
                                }
                            }
                        }
                    }
                    // All copied images are rewritten before the tables are handed to the
                    // organizer in a single call.
                    Organizer._xx__x_x___xx__xxx__xxx(tables);
                    return;
                }
                else if (_view.______x___x_xx_xxxxx_x())
                {
                    // Each clipboard file name is inserted, followed by a fixed separator string,
                    // both with add set to false.
                    foreach (string file in _view._xx_x___x__xxxx_xxx_x_x_())
                    {
                        Organizer.__xxxx__x_x_xx________xx(file, add: false);
                        Organizer.__xxxx__x_x_xx________xx(Decrypt("í", ",\u00A0ÌN\u001D¤í\""), add: false);
                    }
                    return;
                }
                if (!asPlainText)
                {
                    // HTML is used only when it differs from the clipboard text. When the view
                    // also reports an image, HTML is used only if the helper check on it fails.
                    // Otherwise control goes on to the image check.
                    if (_view.___x___xx__x_xxxx___xx__() && !ClipboardHtmlMatchesText())
                    {
                        var clipboardHtml = _view.___x___xxx__xxx_x______x();
                        if (!_view.__x_x_xx____xx_xxxx_x() || !Ixlerio.______xx____xxx___x_____
                                ._xxxx___xxx__x_xxx_x_x__._________xxx___xxx_x__x(clipboardHtml))
                        {
                            Organizer._x_xxx_x_xx______x_x_xx(clipboardHtml, keepStyle);
                            return;
                        }
                    }
                    // An image is pasted only when the view reports one and the organizer flag
                    // allows it. Otherwise control falls through to the text paste below.
                    if (_view.__x_x_xx____xx_xxxx_x() && Organizer._x__x_xx_x_x__x_xxxx_xx_)
                    {
                        // Перевірка, чи є картинка в буфері обміну
                        SKBitmap clipboardImage = _view.___xx_________xxxxxxx_x_();

                        Organizer.__xxxx__x_x_xx________xx(clipboardImage);
                        return;
                    }
                }
            }

            if (_view._x__xxxxx_____xx__x__x())
            {
                string clipboardText = _view.________x_xxx___x_x_xx__();

                // A plain-text paste trims only the beginning of the text, not its end.
                if (asPlainText)
                {
                    clipboardText = _xxxx_x__xx____x__x__x__.___xx___xx_x_xxx_xx_____(clipboardText, remove_begin: true, remove_end: false);
                }

                Organizer.__xx_xx_xx_xxxxxx_x_x(clipboardText, asPlainText);
                return;
            }
        }
        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the char sum of the
        /// first four key characters. Because % binds tighter than ^, the modulo applies before the
        /// XOR, so the mask for index 2 is (seed + 14) % 255. Applying it twice with the same key
        /// gives back the input.
        /// </summary>
        private static string Decrypt(string data, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
