/*
 * Copies or pastes content between an organizer and a view, reading the organizer through the view
 * each time it is needed. Copy picks its source text in order: a target string from the organizer,
 * the organizer's own text, or text read between two positions, which may be widened first. It
 * then either builds block lists, copies their image files under new GUID names and passes blocks,
 * text, a rendered string and an optional bitmap to the view according to the format, or passes
 * the view plain text only. Cut runs Copy with the default format, but only when the flag it
 * checks first is set, and then calls the organizer. Paste tests view and organizer conditions in
 * a fixed order and acts on the first one that applies. Unscramble produces the string literals
 * that are compared, searched for and inserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixlerio._x_xx_xxxx__xxx___xxx_;
using Ixlerio.____x_xx____xxxxxx___x;
using SkiaSharp;

namespace Ixlerio.__x_x__x__x_____xx_____ {
    public class ClipboardHandler {

        /// <summary>
        /// The view is the only reference stored; Organizer is read from it on every access rather
        /// than cached.
        /// </summary>
        private readonly IIxlerioWrapperView _view;
        private IIxlerioOrganizer Organizer => _view._x___x_x_x__xxxxx__xx__x;

        public ClipboardHandler(IIxlerioWrapperView view) {
            _view = view;
        }
        /// <summary>
        /// Returns false without copying when the flag is unset. Otherwise Copy takes its flag
        /// branch, so its result is always true, and the organizer call follows.
        /// </summary>
        public bool Cut() {
            if (Organizer._x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x) {
                Copy(_xxxx_xx_xxx__xx__xxxx_._____xx_xxxx___x__xxx);
                Organizer._xxx_______xx_x__xxx__xx(true, false, true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false only when the flag is unset and the target out-value is null. Every other
        /// path returns true, unless the format reaches the switch's default case and throws.
        /// </summary>
        public bool Copy(_xxxx_xx_xxx__xx__xxxx_ format = _xxxx_xx_xxx__xx__xxxx_._____xx_xxxx___x__xxx) {
            string text;
            string imagePath;
            SKBitmap bitmap;
            string rendered;
            // The out value is discarded. A true result replaces whatever format the caller
            // passed.
            bool inTable = Organizer.___xxx__xx_xx_x__xx_xx.__xx__xx___x_x_x_xx_xx_x(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___, Organizer._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_, out ___xx_xx____xx_xxxxxx__ _);
            if (inTable) {
                format = _xxxx_xx_xxx__xx__xxxx_._xxxxxxxxx_x_x___xxx__x_;
            }
            // label, target and the two target positions matter only when the flag is unset and
            // target is non-null.
            Organizer.___xxx___x______x___xx(Organizer._x_x_xx__x_x_x_xxxx____.__xxxx__xx____xxxxx_x___, out string label, out string target, out ___x__x_xx__x_____x__x_ targetStart, out ___x__x_xx__x_____x__x_ targetEnd, out bool targetFlag);
            // The target string wins only when the flag is false. When the flag is true, the
            // target is ignored even if one exists.
            bool copyTarget = !Organizer._x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x && target != null;
            if (Organizer._x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x || copyTarget) {
                if (copyTarget) {
                    text = target;
                } else if (Organizer.___x_x_xx__x_x_x___x___(Organizer._x_x_xx__x_x_x_xxxx____)) {
                    text = Organizer.___xxxx__xx_x_xx__xxx__x();
                    if (format == _xxxx_xx_xxx__xx__xxxx_._____xx_xxxx___x__xxx) {
                        format = _xxxx_xx_xxx__xx__xxxx_._xxxx_xx__xxxxxxx_x___x;
                    }
                } else {
                    // The bounds are adjusted only when start and end differ in this field.
                    if (Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx != Organizer._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx) {
                        ___x__x_xx__x_____x__x_ start = Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___;
                        ___x__x_xx__x_____x__x_ end = Organizer._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_;
                        bool adjusted = false;
                        // A start that passes the check is rebuilt with the same field and a
                        // second value of zero.
                        if (Organizer.___xxx__xx_xx_x__xx_xx._x_xxx_x_xx_x__x(start._____xxxx__x___x___x_xxx)) {
                            start = new ___x__x_xx__x_____x__x_(start._____xxxx__x___x___x_xxx, 0);
                            adjusted = true;
                        }
                        if (Organizer.___xxx__xx_xx_x__xx_xx._x_xxx_x_xx_x__x(end._____xxxx__x___x___x_xxx)) {
                            end = Organizer.___xxx__xx_xx_x__xx_xx._x__xxx_xxxxxx_x_x_x_x(end._____xxxx__x___x___x_xxx);
                            adjusted = true;
                        }
                        // The bounds are written back only if either end changed. The text is then
                        // read from the organizer's current positions, not from the locals.
                        if (adjusted) {
                            Organizer._x__x__x___x___xxx_xx__x(start, end, false);
                        }
                    }
                    text = Organizer.___xxx__xx_xx_x__xx_xx._xxxxx_xxxxx_xx___xx_xx_(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___, Organizer._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_, true);
                }
                bool inRichArea = Organizer.___xxx__xx_xx_x__xx_xx._xx_x___xxxxxxxxx_xxx__x(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___);
                // The block branch runs only outside the table format and only where the area
                // check is true. Every other case goes to the plain-text branch at the end.
                if (!(format == _xxxx_xx_xxx__xx__xxxx_._xxxxxxxxx_x_x___xxx__x_) & inRichArea) {
                    if (copyTarget) {
                        // With a label, the range passes targetStart with 1 and with label.Length
                        // + 1, so a four-character label gives 1 and 5. Without a label, the
                        // target's own start and end are used.
                        if (label != null) {
                            Organizer._x__x__x___x___xxx_xx__x(___x__x_xx__x_____x__x_.____x___xxx__x__x__x__(targetStart, 1), ___x__x_xx__x_____x__x_.____x___xxx__x__x__x__(targetStart, label.Length + 1), false);
                        } else {
                            Organizer._x__x__x___x___xxx_xx__x(targetStart, targetEnd, false);
                        }
                    }
                    List<_x______xx__xx__xxxxx> blocks;
                    if (Organizer.___x_x_xx__x_x_x___x___(Organizer._x_x_xx__x_x_x_xxxx____)) {
                        blocks = __xxxxx___xxxx__xx_x_x_x._xxxxxx____x_xx_xxxx__xx(text);
                    } else {
                        blocks = Organizer._xxx_xx_xx__x__x____x.______x_xx_xx_xxxxx_xx(Organizer._x_x_xx__x_x_x_xxxx____);
                    }
                    Organizer._xxx_xx_xx__x__x____x.__x_xx_xxxx__x__x_x__x(blocks, Organizer.___xxx__xx_xx_x__xx_xx._xxxx__xx____xxxx_____x_(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___));
                    foreach (_x______xx__xx__xxxxx block in blocks) {
                        foreach (_x_xxx___x_xxxxx__xxx item in block.__x__x_x_____x_xx_xx__) {
                            // Only items that pass the first test and fail the second have their
                            // image path rewritten.
                            if (item._xx_xxx__xx_____x____x_ && !item.__x_xxxxx__x_x__x_xx_) {
                                __x_xxx____xx_x_x_x_xx image = item.____x__x__xx_xxx_xxxx__.Value;
                                // Paths that contain the scrambled literal, or that name no
                                // existing file, are left unchanged.
                                if (!image._x__x____xx_x_xx_xx__x_.Contains(Unscramble("øæÿ", "¼\u0082£ßû\u0081:")) && File.Exists(image._x__x____xx_x_xx_xx__x_)) {
                                    string suffix = "";
                                    string path = image._x__x____xx_x_xx_xx__x_;
                                    // When the path contains the literal, everything from another
                                    // literal's index onward is split off as a suffix. The suffix
                                    // is re-appended to the new path after the copy.
                                    if (path.Contains(Unscramble("\u008B", "ðÀ"))) {
                                        int split = path.IndexOf(Unscramble(".", "k\u0091\u0013ü×"));
                                        suffix = path.Substring(split);
                                        path = path.Substring(0, split);
                                    }
                                    path.Substring(path.IndexOf(Unscramble("¾óÿÑÍ", "ÊCñ\u0090kãì")));
                                    string extension = Path.GetExtension(path);
                                    // The folder is created before the copy so that File.Copy has
                                    // a destination. Naming the copy with a fresh GUID plus the
                                    // old extension, such as "<guid>.png" for a .png source, means
                                    // the overwrite-free copy never hits an existing name.
                                    Directory.CreateDirectory(_______xxx___xxxx_x_x_.__x_xxxxxxx__x___xx_x_x_);
                                    string folder = _______xxx___xxxx_x_x_.__x_xxxxxxx__x___xx_x_x_;
                                    string destination = Path.Combine(folder, Guid.NewGuid().ToString() + extension);
                                    File.Copy(path, destination);
                                    // The item receives the image with its new path, with any
                                    // suffix restored.
                                    image._x__x____xx_x_xx_xx__x_ = destination + suffix;
                                    item.____x__x__xx_xxx_xxxx__ = image;
                                }
                            }
                        }
                    }
                    // The strings produced from the blocks are joined with a scrambled separator,
                    // and the out value is discarded.
                    string markup = string.Join(Unscramble("h", "7¬(Vt°`"), (IEnumerable<string>)Organizer._xxx_xx_xx__x__x____x.___xxxx_x_x_x_xxx_xxx_(blocks, out __x____x_x__x__x_xxx_x__ _));
                    markup = __x_x_x___x__xxx_xx_x_x_.__x______xx__xxxxx__x_xx(markup, Organizer.___xxx__xx_xx_x__xx_xx._xxxx__xx____xxxx_____x_(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___));
                    rendered = __xxxxx___xxxx__xx_x_x_x._x_xxx__xxxx__x_xx____xx(markup, false, null, null, null, null);
                    imagePath = null;
                    bitmap = null;
                    // When this check on text succeeds, the lambda can overwrite the captured
                    // locals text, imagePath, bitmap and rendered. The switch reads them once the
                    // callback has run.
                    if (__x_x_x___x__xxx_xx_x_x_.____x_x__x__xxxxxx_xx_x(text, out string _)) {
                        __x_x_x___x__xxx_xx_x_x_.___xx_xx_x___x_x__x__xxx(text, (int index, string source) => {
                            _x_x__x___xx_xx_xx__xxx loaded = Ixlerio.____x_xx____xxxxxx___x._______xx____x_xxx_xx_x_.____x_xxxx___xx_x___x._x_x__xx_xx__x_x__x_xxx_(source, Organizer.___xxx__xx_xx_x__xx_xx._xxxx__xx____xxxx_____x_(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___));
                            if (!__xxxxx___xxxx__xx_x_x_x.__x___xxx_xxxxxx_xx_xxxx(source, out string _)) {
                                imagePath = Path.Combine(Organizer.___xxx__xx_xx_x__xx_xx._xxxx__xx____xxxx_____x_(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___), source);
                                // The path is cut at the literal's index. When the literal is
                                // absent (-1), the whole path is kept.
                                int cut = imagePath.IndexOf(Unscramble("\u0015", "Ð\u0093\u0016»N"));
                                if (cut != -1) {
                                    imagePath = imagePath.Remove(cut);
                                }
                                text = imagePath;
                                // When a bitmap is built, rendered is cleared, so the view gets
                                // the bitmap instead of a rendered string.
                                if (loaded.__xx_x_x_x__xxx_xx_xx_x_) {
                                    bitmap = loaded.__xxxxx_xx_x_xx_x__x_x_(loaded.___xx_x___xxx__xxx__xxx, loaded.__x__xxxxx_xxx__x_xx__x_);
                                    loaded._xxx_xxx__xx________();
                                    rendered = null;
                                }
                            }
                        });
                    } else {
                        text = Organizer.__x__x_xx_xxx__x_____x(text);
                        Organizer._xxx_xx_xx__x__x____x._xx_____x_xxx__x__x__x_(Organizer._x_x_xx__x_x_x_xxxx____, out _xxx___xxxx_xx___x__x___ paragraph, out _x_xxx___x_xxxxx__xxx current);
                        // The extra conversion below is skipped if either flag is set or the
                        // format is the text-only one.
                        bool keepAsIs = paragraph._x___xx_xx_x_xxxxxxx_xx || current._x_x_x_x_x_x_x__xx____x;
                        if (format != _xxxx_xx_xxx__xx__xxxx_._xxxx_xx__xxxxxxx_x___x && !keepAsIs) {
                            text = __xxxxx___xxxx__xx_x_x_x._x_xxx___xxx_____xx_xx_(text, true, true);
                        }
                    }
                    // The default format passes every value to the view. A second format passes
                    // only the rendered string to that same call. The last two formats each send a
                    // single string through the other view call. Any other format throws with a
                    // scrambled prefix followed by the format name.
                    switch (format) {
                    case _xxxx_xx_xxx__xx__xxxx_._____xx_xxxx___x__xxx:
                        _view._xxx___x___x__xx____x_x(blocks, text, rendered, imagePath, bitmap);
                        break;
                    case _xxxx_xx_xxx__xx__xxxx_._x_xxxxxx___xx_x_x__x_x_:
                        _view._xxx___x___x__xx____x_x(null, null, rendered, null, null);
                        break;
                    case _xxxx_xx_xxx__xx__xxxx_._x__x___x___xxx_x__xx___:
                        _view.__xx_x_xx_x__xx____xxx_x(rendered);
                        break;
                    case _xxxx_xx_xxx__xx__xxxx_._xxxx_xx__xxxxxxx_x___x:
                        _view.__xx_x_xx_x__xx____xxx_x(text);
                        break;
                    default:
                        throw new Exception(string.Concat(Unscramble("7", "¯"), $"{format}"));
                    }
                    // A bitmap built above is disposed after the view call. When none was built,
                    // the value is null and nothing happens.
                    bitmap?.Dispose();
                }
                else {
                    // In a table, tabs become newlines and the text is passed unchanged. Outside a
                    // table in the area, it is converted twice before being passed.
                    if (inTable) {
                        text = text.Replace('\t', '\n');
                    }
                    if (inRichArea && !inTable) {
                        text = Organizer.__x__x_xx_xxx__x_____x(text);
                        if (!inTable) {
                            text = __xxxxx___xxxx__xx_x_x_x._x_xxx___xxx_____xx_xx_(text, true, false);
                        }
                        _view.__xx_x_xx_x__xx____xxx_x(text);
                    } else {
                        _view.__xx_x_xx_x__xx____xxx_x(text);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the view's two string forms using a helper, and Paste uses the result to decide
        /// whether to take the first form.
        /// </summary>
        private bool IsHtmlSameAsText() {
            string html = _view._xxx___x_xx_x_x__();
            string text = _view._x__xxx__xx__x_xxxx_xx_x();
            return __xxxxx___xxxx__xx_x_x_x.__xx___xxx_x__x_xx___xx_(html, text);
        }

        /// <summary>
        /// plainText disables the blocks, HTML and bitmap branches and turns on the conversion in
        /// the final fallback. matchStyle reaches only the HTML call. Outside the checked area,
        /// only that fallback runs.
        /// </summary>
        public void Paste(bool plainText, bool matchStyle) {
            if (Organizer.___xxx__xx_xx_x__xx_xx._xx_x___xxxxxxxxx_xxx__x(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___)) {
                Organizer._xxx_xx_xx__x__x____x._xx_____x_xxx__x__x__x_(Organizer._x_x_xx__x_x_x_xxxx____, out _xxx___xxxx_xx___x__x___ paragraph, out _x_xxx___x_xxxxx__xxx current);
                bool inTable = Organizer.___xxx__xx_xx_x__xx_xx.__xx__xx___x_x_x_xx_xx_x(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___, Organizer._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_, out ___xx_xx____xx_xxxxxx__ _);
                // Under this paragraph flag, the view's text is inserted with true if it is
                // available, and Paste returns either way.
                if (paragraph._x___xx_xx_x_xxxxxxx_xx) {
                    if (_view._x____xxxx_xxx_x____xxxx()) {
                        string text = _view._x__xxx__xx__x_xxxx_xx_x();
                        Organizer.__xx__xx__x___x_x__xx_x(text, true);
                    }
                    return;
                }
                // The text gets a literal replaced. If it contains a newline, a table replaces
                // another literal with a constant, while elsewhere the text is cut at the first
                // newline, so "ab\ncd" becomes "ab".
                if (current._x_x_x_x_x_x_x__xx____x || inTable) {
                    if (_view._x____xxxx_xxx_x____xxxx()) {
                        string text = _view._x__xxx__xx__x_xxxx_xx_x().Replace(Unscramble("\u0094ª", ""), Unscramble("%", "º\u001D%2Ñ×s÷ªí\u009E§C"));
                        int lineBreak = text.IndexOf('\n');
                        if (lineBreak != -1) {
                            if (inTable) {
                                text = text.Replace(Unscramble("p", ""), __x_x_x___x__xxx_xx_x_x_.____xx__xxx_x__xxxxxx);
                            } else {
                                text = text.Remove(lineBreak);
                            }
                        }
                        Organizer.__xx__xx__x___x_x__xx_x(text, true);
                    }
                    return;
                }
                // Blocks from the view have their image files copied next to the organizer's
                // document path before the blocks are handed to the organizer.
                if (_view._xxxxx___x____xxxxx() && !plainText) {
                    List<_x______xx__xx__xxxxx> blocks = _view._xx___xxx____xxxx____x_();
                    foreach (_x______xx__xx__xxxxx block in blocks) {
                        foreach (_x_xxx___x_xxxxx__xxx item in block.__x__x_x_____x_xx_xx__) {
                            if (item._xx_xxx__xx_____x____x_ && !item.__x_xxxxx__x_x__x_xx_) {
                                __x_xxx____xx_x_x_x_xx image = item.____x__x__xx_xxx_xxxx__.Value;
                                if (!image._x__x____xx_x_xx_xx__x_.Contains(Unscramble("3?8", "tìËÛ\u008Dt©\u0006;")) && File.Exists(image._x__x____xx_x_xx_xx__x_)) {
                                    string suffix = "";
                                    string path = image._x__x____xx_x_xx_xx__x_;
                                    if (path.Contains(Unscramble("Æ", "°8\u0087<øÈò"))) {
                                        int split = path.IndexOf(Unscramble("\u008B", "\u00051«ÆY¥\u0007\"Ë"));
                                        suffix = path.Substring(split);
                                        path = path.Substring(0, split);
                                    }
                                    string extension = Path.GetExtension(path);
                                    string fileName = Guid.NewGuid().ToString() + extension;
                                    string folder = Path.Combine(Organizer.___xxx__xx_xx_x__xx_xx._xxxx__xx____xxxx_____x_(Organizer.___xxx__xx_xx_x__xx_xx.__xx___xx__xx__xxxxx__xx(Organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___)), Organizer._x___xx_xxx___xxx__x_xxx);
                                    string destination = Path.Combine(folder, fileName);
                                    Directory.CreateDirectory(folder);
                                    // This copy overwrites, unlike the copy in Copy. The organizer
                                    // is told each destination.
                                    File.Copy(path, destination, true);
                                    Organizer._xxx_x___x__x_xx__x_xxx_(destination);
                                    // The stored path runs from the index of the scrambled literal
                                    // in the folder, then a separator literal, then the file name,
                                    // followed by any suffix.
                                    string relativePath = folder.Substring(folder.IndexOf(Unscramble("\u008EÃÏÁÝ", "h¾\u00A0Ø®\u0004±SâyH\u0012RZ"))) + Unscramble("\u00AD", "\u009CÙEÆ)") + fileName;
                                    image._x__x____xx_x_xx_xx__x_ = relativePath + suffix;
                                    item.____x__x__xx_xxx_xxxx__ = image;
                                }
                            }
                        }
                    }
                    Organizer.__x___x_xxx___x_xxx_x_xx(blocks);
                    return;
                }
                if (_view._x____x_xxxx_xx_xxx_x_x()) {
                    // Each file string is inserted and followed by a scrambled literal.
                    foreach (string file in _view.____xxx_x_xx__xx__x_xxx()) {
                        Organizer.__xx__xx__x___x_x__xx_x(file, false);
                        Organizer.__xx__xx__x___x_x__xx_x(Unscramble("\\", "×\u0097H\u009E\u000CÈôZ"), false);
                    }
                    return;
                }
                if (!plainText) {
                    // The first string form is used unless it equals the text. When the second
                    // view check and the helper check both pass, the code goes on to the bitmap
                    // branch instead.
                    if (_view._xx_______x_xxx__xx_xx_x() && !IsHtmlSameAsText()) {
                        string html = _view._xxx___x_xx_x_x__();
                        if (!_view._xx__x_xxx___xx___xx_xx_() || !___xx__xxxxxx_xxx__x__x.__xxx__x_xxxxx__xx____(html)) {
                            Organizer._____x__xx_____x___xxx(html, matchStyle);
                            return;
                        }
                    }
                    // The view's bitmap is inserted only when the organizer's flag allows it.
                    if (_view._xx__x_xxx___xx___xx_xx_() && Organizer._xx_x_xxxx_x__x__xxxxxxx) {
                        SKBitmap picture = _view._x_xxx__xx_x_x_xx__x_x();
                        Organizer.__xx__xx__x___x_x__xx_x(picture);
                        return;
                    }
                }
            }
            // This fallback also runs when none of the earlier branches applied. Text is converted
            // only for plain-text pastes.
            if (_view._x____xxxx_xxx_x____xxxx()) {
                string text = _view._x__xxx__xx__x_xxxx_xx_x();
                if (plainText) {
                    text = __xxxxx___xxxx__xx_x_x_x._x_xxx___xxx_____xx_xx_(text, true, false);
                }
                Organizer._x__x____x__xx_x__x_xxxx(text, plainText);
                return;
            }
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, cut to 16 bits by the char cast.
        /// Character i is XORed with (seed + 7i) % 255, because % binds tighter than ^. For
        /// example, a key summing to 300 gives masks of 45, then 52. Running it again with the same
        /// key restores the input.
        /// </summary>
        private static string Unscramble(string value, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
