/*
 * Connects the organizer, which the view supplies, to the view's clipboard calls. Copy picks its
 * text from the flagged range, the organizer's own text or a word at a position. For a position
 * that passes the in-document check, it builds blocks, copies local image files into a temporary
 * folder, joins the blocks into HTML and may render a bitmap. It then sends the parts that the
 * format selects to the view. Cut runs Copy before its organizer call, and Paste tries clipboard
 * forms in a fixed order, with plain text as the fallback.
 */
namespace CalsaVia
{
    public class IxlerioPresenter
    {
        private readonly IIxlerioWrapperView _view;
        /// <summary>
        /// Read through the view on every access, so the presenter always acts on whatever
        /// organizer the view holds at that moment.
        /// </summary>
        private IIxlerioOrganizer Organizer { get { return _view.Organizer; } }
        public IxlerioPresenter(IIxlerioWrapperView view) {
            _view = view;
        }


        /// <summary>
        /// Does nothing and returns false when the organizer's _x__xxxx____xxxx_xxx_ flag is false.
        /// Copy runs before the organizer call, so it reads the range in its state before that
        /// call.
        /// </summary>
        public bool Cut() {
            if (Organizer.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_) {
                Copy(___x__xx_x__xx__xxxx_.___x_xxxx__xx_x_xxx_x);
                Organizer._xx__xx_x__xxx_x_xxx_xxx(true, false, true);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns true when the flagged range or a word was found, and false with nothing copied
        /// otherwise. The format argument can be overridden twice: first to the table format when
        /// the range touches a table, then to the text-only format when the organizer flag checked
        /// below holds and the format is still the default.
        /// </summary>
        public bool Copy(___x__xx_x__xx__xxxx_ format = ___x__xx_x__xx__xxxx_.___x_xxxx__xx_x_xxx_x) {
            string text;
            string imagePath = null;
            SkiaSharp.SKBitmap image = null;
            string html = null;

            // The table check uses the range's start and end. A table result forces the table
            // format whatever the caller asked for, which later sends the text down the plain
            // branch where tabs become newlines.
            bool isTable = Organizer.__xxx_x_____xx__xx___x_._xx___xx_x___xxx_x_x_(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, Organizer.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, out Ixlerio._xxxxx_____x_x_x_xx_____._x___x_x_x_x_xxx___xx tableRange);
            if (isTable) {
                format = ___x__xx_x__xx__xxxx_._x___xxx_x__xxxx___xxx;
            }

            string prefix, word;
            bool isWord;
            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ wordStart;
            bool wordFlag;
            // Looks up a word at the range's ____xx__x_xx____xx_xx___ position. A word counts only
            // when the range flag is false, so an unflagged range falls back to copying that word.
            Organizer.____xxxx_x____x___xx_xx(Organizer.___xxxx_x_x___x___xx.____xx__x_xx____xx_xx___, out prefix, out word, out wordStart, out wordFlag);
            isWord = !Organizer.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_ && word != null;
            if (Organizer.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_ || isWord) {
                if (isWord) {
                    text = word;
                } else {
                    // With this organizer flag set, the text comes from the organizer, and only a
                    // default format is switched to the text-only one. That format reaches the
                    // switch as a text-only clipboard write.
                    if (Organizer._x___xxxx__x__x__xxxxx_x) {
                        text = Organizer._xxxx__xxxxx__xxx_xxxxxx();
                        if (format == ___x__xx_x__xx__xxxx_.___x_xxxx__xx_x_xxx_x) {
                            format = ___x__xx_x__xx__xxxx_._____xx_xx_x_xxx__xx;
                        }
                    } else {
                        // The ends are widened only when they differ in their
                        // ___xxxxxxxx__xx__xx__x__ component. A start that passes the check moves
                        // to offset 0 of its item, and an end that passes moves to the position
                        // returned for its item. The organizer range is reset only if one end
                        // changed. The text is then read from the organizer's range rather than
                        // from the locals, so it reflects any widening.
                        if (Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__ != Organizer.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_.___xxxxxxxx__xx__xx__x__) {
                            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ start = Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_;
                            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ end = Organizer.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_;

                            bool adjusted = false;
                            if (Organizer.__xxx_x_____xx__xx___x_._xxx_x__x__x______x_xx_(start.___xxxxxxxx__xx__xx__x__)) {
                                start = new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(start.___xxxxxxxx__xx__xx__x__, 0);
                                adjusted = true;
                            }
                            if (Organizer.__xxx_x_____xx__xx___x_._xxx_x__x__x______x_xx_(end.___xxxxxxxx__xx__xx__x__)) {
                                end = Organizer.__xxx_x_____xx__xx___x_._xxx_x_x_____xx_xx__x___(end.___xxxxxxxx__xx__xx__x__);
                                adjusted = true;
                            }
                            if (adjusted) {
                                Organizer.__x__x_xxxxxxx____xx_x_x(start, end, false);
                            }
                        }
                        text = Organizer.__xxx_x_____xx__xx___x_._x_x_x______x_x____xxxxx(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, Organizer.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, true);
                    }
                }
                // Only the range start decides inDocument. The block, HTML and image work below
                // runs only for non-table formats in that case.
                bool inDocument = Organizer.__xxx_x_____xx__xx___x_.__x_xx_xxxx_xxx_x_x_xx_(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_);
                if (format != ___x__xx_x__xx__xxxx_._x___xxx_x__xxxx___xxx && inDocument) {
                    // For a word copy, the organizer range is reset around the word so that block
                    // extraction covers it. With a prefix, the ends are derived from wordStart
                    // with 1 and prefix.Length + 1; otherwise with 0 and word.Length.
                    if (isWord) {
                        if (prefix != null) {
                            Organizer.__x__x_xxxxxxx____xx_x_x(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____.______xxxxx_x__xx____x__(wordStart, 1), Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____.______xxxxx_x__xx____x__(wordStart, prefix.Length + 1), false);
                        } else {
                            Organizer.__x__x_xxxxxxx____xx_x_x(wordStart, Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____.______xxxxx_x__xx____x__(wordStart, word.Length), false);
                        }
                    }


                    System.Collections.Generic.List<Ixlerio._xxxxx_____x_x_x_xx_____._____xx__x__xx__xxxxxx> blocks;
                    // Under the organizer flag the blocks are parsed from the copied text;
                    // otherwise they are extracted from the organizer's range object. Both lists
                    // are then passed with the folder derived from the range start.
                    if (Organizer._x___xxxx__x__x__xxxxx_x) {
                        blocks = __x_xx_x__x_xx____x___._xx_xx____xxx_x______(text);
                    } else {
                        blocks = Organizer.______x_x__x_x_x_xx_x_._xxxx___x__x__x_x____xx_(Organizer.___xxxx_x_x___x___xx);
                    }
                    Organizer.______x_x__x_x_x_xx_x_._xxx___xxxx_xx_xx___xxxx(blocks, Organizer.__xxx_x_____xx__xx___x_._x_xxxxxx_x_x_x_xxx(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_));

                    // For each item whose first flag is true and second flag false, whose source
                    // path exists on disk and lacks the marker string, the file is copied under a
                    // new GUID name into the temporary folder. Its extension and any query suffix
                    // are kept, and the item's source is rewritten to point at the copy. The
                    // modified source is written back to the item explicitly.
                    foreach (Ixlerio._xxxxx_____x_x_x_xx_____._____xx__x__xx__xxxxxx block in blocks) {
                        foreach (Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_xx___x_x_x_ item in block.__x____x_x_xx_x__xxx_xx_) {
                            if (item._xx_xx_x__x_xx_x_x_xx__ && !item.__xxxxx_x_x_x_x_xxxxx) {
                                Ixlerio._xxxxx_____x_x_x_xx_____.____xxxx______x____xx_ source = item._x_xx__x____x_x_x__x___.Value;
                                if (!source.__xxxxxxx_____x__xx____x.Contains(DecodeText("©µ\u008E", "Úëhdêq")) && System.IO.File.Exists(source.__xxxxxxx_____x__xx____x)) {
                                    string query = "";

                                    string sourcePath = source.__xxxxxxx_____x__xx____x;
                                    // The path is split at the query start. Existence, the
                                    // extension and the copy use only the path part, and the
                                    // suffix is reattached to the new path.
                                    if (sourcePath.Contains("?")) {
                                        int queryIndex = sourcePath.IndexOf(DecodeText("Â", "aåFT÷\u0018¨¿"));
                                        query = sourcePath.Substring(queryIndex);
                                        sourcePath = sourcePath.Substring(0, queryIndex);
                                    }
                                    string extension = System.IO.Path.GetExtension(sourcePath);
                                    // The folder is created first because File.Copy needs it. The
                                    // call does nothing if the folder already exists. The copy
                                    // does not overwrite, so a new GUID is taken for each file.
                                    System.IO.Directory.CreateDirectory(_xx__x_xx_xx__x_xx_x_x__.__xxx_xx_xx_x__xx__xx___);
                                    string tempFolder = _xx__x_xx_xx__x_xx_x_x__.__xxx_xx_xx_x__xx__xx___;
                                    System.Guid id = System.Guid.NewGuid();
                                    string copyPath = System.IO.Path.Combine(tempFolder, id.ToString() + extension);
                                    System.IO.File.Copy(sourcePath, copyPath);


                                    source.__xxxxxxx_____x__xx____x = copyPath + query;
                                    item._x_xx__x____x_x_x__x___ = source;
                                }
                            }
                        }


                    }

                    Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx_x__x__xx_xx___xx joinInfo;
                    // The joined block strings are passed with the folder from the range start
                    // before being turned into HTML. Resetting imagePath and image means only the
                    // image callback below can set them.
                    string joined = string.Join(DecodeText("´", ")$¶º\u0081"), (System.Collections.Generic.IEnumerable<string>)Organizer.______x_x__x_x_x_xx_x_._x___xx_x_xx____xxxx__x(blocks, out joinInfo));
                    joined = Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._xx_xxxxx_xxx__xxx_xxx_x(joined, Organizer.__xxx_x_____xx__xx___x_._x_xxxxxx_x_x_x_xxx(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_));
                    html = __x_xx_x__x_xx____x___.___x__xx____x_x___xxxx_x(joined, null);
                    imagePath = null;
                    image = null;

                    string dataSource;
                    // The callback may run once per image source. Each run whose source fails the
                    // URL check overwrites imagePath and text, and image too when the picture's
                    // flag is set, so the last such source wins. imagePath is the source combined
                    // with the start folder, cut at the first marker if present. A rendered bitmap
                    // clears html, so the default format then sends text, image path and image but
                    // no HTML.
                    if (Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._______xx_xxx_x_______x(text, out dataSource)) {
                        Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._xx_xx_xxx_xx__xxx_x__(text, new System.Action<int, string>((index, src) => {
                            Ixlerio._xxxxx_____x_x_x_xx_____.___x_xx__x__xx_xx_x_x_xx picture = Ixlerio._xxxxx_____x_x_x_xx_____.__x_x_xxx_x__xx_xx__._x_xxxx_x___xxx__xx_xxx_.___x___x__x__x__x__xxx_(src, Organizer.__xxx_x_____xx__xx___x_._x_xxxxxx_x_x_x_xxx(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_));
                            string url;
                            if (!__x_xx_x__x_xx____x___._xx_x_xx__x____xx__x_(src, out url)) {
                                imagePath = System.IO.Path.Combine(Organizer.__xxx_x_____xx__xx___x_._x_xxxxxx_x_x_x_xxx(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_), src);
                                int cutIndex = imagePath.IndexOf(DecodeText("Ì", "õÙÇX\u0012\"\\"));
                                if (cutIndex != -1) {
                                    imagePath = imagePath.Remove(cutIndex);
                                }
                                text = imagePath;
                                if (picture._xxxx___xxxxxxxx_xx_x_) {
                                    image = picture.__xx_x_xxx_xx_xx______xx(picture.____x___xxx_x_x_____x_x_, picture._____x_xxx_____xx___xx);
                                    picture.________xx_x_xxxxxx___xx();
                                    html = null;
                                }
                            }
                        }));
                    } else {
                        // For non-image text, a second transform with (true, true) is skipped for
                        // the text-only format or when the cell or span state is set, so those
                        // keep the organizer-transformed text.
                        text = Organizer._xx_xxxx_xx_x__xx_____(text);
                        Ixlerio._xxxxx_____x_x_x_xx_____._x_xxxxxx____x_xxx_ cellState;
                        Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_xx___x_x_x_ spanState;
                        Organizer.______x_x__x_x_x_xx_x_._x_x___xxx_x_xxx__xx____(Organizer.___xxxx_x_x___x___xx, out cellState, out spanState);
                        bool isCellSelection = cellState._xx_xx__x_x_xxxxx______x || spanState._____x__x__x__x__x___xxx;
                        if (format != ___x__xx_x__xx__xxxx_._____xx_xx_x_xxx__xx && !isCellSelection) {
                            text = __x_xx_x__x_xx____x___._x____xx_xxx____x____x__(text, true, true);
                        }
                    }
                    // The default format sends blocks, text, HTML and image together. The next
                    // case sends HTML alone, the next writes the HTML markup as plain text, and
                    // the text-only case writes text alone. The table format never gets here
                    // because this branch excludes it, and any other value throws.
                    switch (format) {
                        case ___x__xx_x__xx__xxxx_.___x_xxxx__xx_x_xxx_x:
                            _view.SetClipboardContent(blocks, text, html, imagePath, image);
                            break;
                        case ___x__xx_x__xx__xxxx_.____x__x__________xxxx_:
                            _view.SetClipboardContent(null, null, html, null, null);
                            break;
                        case ___x__xx_x__xx__xxxx_._xxx___x________x_xxx_x_:
                            _view.CopyTextToClipboard(html);
                            break;
                        case ___x__xx_x__xx__xxxx_._____xx_xx_x_xxx__xx:
                            _view.CopyTextToClipboard(text);
                            break;
                        default:
                            throw new System.Exception(DecodeText("", "ÏtcO¡´Ô") + string.Format("{0}", format));
                    }
                    // The bitmap is disposed as soon as the view call returns, so the view cannot
                    // keep using it afterwards.
                    image?.Dispose();
                } else {
                    // Table text turns tabs into newlines, for example "a\tb" becomes "a\nb".
                    if (isTable) {
                        text = text.Replace('\t', '\n');
                    }
                    // Outside tables, in-document text gets the organizer transform and then the
                    // static one with (true, false). That second flag differs from the rich path.
                    if (inDocument && !isTable) {
                        text = Organizer._xx_xxxx_xx_x__xx_____(text);
                        if (!isTable)
                            text = __x_xx_x__x_xx____x___._x____xx_xxx____x____x__(text, true, false);
                        _view.CopyTextToClipboard(text);
                    } else
                        _view.CopyTextToClipboard(text);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Paste uses this to skip HTML that the helper reports as matching the clipboard text,
        /// which lets an image or the text be used instead.
        /// </summary>
        private bool IsClipboardHtmlSameAsText() { string html = _view.GetClipboardHtml(); string text = _view.ReadClipboardText(); return __x_xx_x__x_xx____x___._xx__x_xxxxxx___x___xxx(html, text); }

        /// <summary>
        /// All structured cases run only when the range start passes the in-document check. When
        /// none of them returns, clipboard text is inserted, transformed first if plainText is set.
        /// With no text on the clipboard, nothing happens.
        /// </summary>
        public void Paste(bool plainText, bool alternate) {
            if (Organizer.__xxx_x_____xx__xx___x_.__x_xx_xxxx_xxx_x_x_xx_(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_)) {
                Ixlerio._xxxxx_____x_x_x_xx_____._x_xxxxxx____x_xxx_ cellState;
                Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_xx___x_x_x_ spanState;
                Organizer.______x_x__x_x_x_xx_x_._x_x___xxx_x_xxx__xx____(Organizer.___xxxx_x_x___x___xx, out cellState, out spanState);

                bool isTable;
                Ixlerio._xxxxx_____x_x_x_xx_____._x___x_x_x_x_xxx___xx tableRange;
                isTable = Organizer.__xxx_x_____xx__xx___x_._xx___xx_x___xxx_x_x_(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, Organizer.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, out tableRange);

                // A cell selection ends Paste here even when the clipboard has no text, so no
                // other form is tried.
                if (cellState._xx_xx__x_x_xxxxx______x) {
                    if (_view.ClipboardHasText()) {
                        string text = _view.ReadClipboardText();
                        Organizer._x____x____x________xx_x(text, true);
                    }
                    return;
                }
                // A two-character sequence is first replaced by "\n". For a table, multi-line text
                // has one character replaced by the separator constant. For a span, everything
                // from the first newline is dropped, so "one\ntwo" pastes as "one".
                if (spanState._____x__x__x__x__x___xxx || isTable) {
                    if (_view.ClipboardHasText()) {
                        string text = _view.ReadClipboardText().Replace(DecodeText("\u0018\u0016", "cNØ\u008A83"), "\n");
                        int lineBreak = text.IndexOf('\n');
                        if (lineBreak != -1) {
                            if (isTable)
                                text = text.Replace(DecodeText("v", "kýÆL\u0083\u0096["), Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._xx___xxx__x____x______);
                            else
                                text = text.Remove(lineBreak);
                        }
                        Organizer._x____x____x________xx_x(text, true);
                    }
                    return;
                }
                // Blocks are used only when plainText is false. Unlike Copy, images go to a folder
                // beside the document, overwrite any existing target, and are registered with the
                // organizer before the blocks are inserted.
                if (_view.ClipboardContainsRetrievers() && !plainText) {
                    System.Collections.Generic.List<Ixlerio._xxxxx_____x_x_x_xx_____._____xx__x__xx__xxxxxx> blocks = _view.GetClipboardRetrievers();

                    //Copy local images into the document's supporting folder
                    foreach (Ixlerio._xxxxx_____x_x_x_xx_____._____xx__x__xx__xxxxxx block in blocks) {
                        foreach (Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_xx___x_x_x_ item in block.__x____x_x_xx_x__xxx_xx_) {
                            if (item._xx_xx_x__x_xx_x_x_xx__ && !item.__xxxxx_x_x_x_x_xxxxx) {
                                Ixlerio._xxxxx_____x_x_x_xx_____.____xxxx______x____xx_ source = item._x_xx__x____x_x_x__x___.Value;
                                if (!source.__xxxxxxx_____x__xx____x.Contains(DecodeText("HV¯", "v`AZNß^Ï\u0082")) && System.IO.File.Exists(source.__xxxxxxx_____x__xx____x)) {
                                    string query = "";

                                    string sourcePath = source.__xxxxxxx_____x__xx____x;
                                    if (sourcePath.Contains(DecodeText("Î", "©Á¯Òg\u0088:"))) {
                                        int queryIndex = sourcePath.IndexOf("?");
                                        query = sourcePath.Substring(queryIndex);
                                        sourcePath = sourcePath.Substring(0, queryIndex);
                                    }
                                    string extension = System.IO.Path.GetExtension(sourcePath);
                                    string fileName = System.Guid.NewGuid().ToString() + extension;


                                    // The target folder is the folder of a position derived from
                                    // the range start, joined with the organizer's
                                    // ___x_xxx_x______xx member.
                                    string folder = System.IO.Path.Combine(Organizer.__xxx_x_____xx__xx___x_._x_xxxxxx_x_x_x_xxx(Organizer.__xxx_x_____xx__xx___x_.___x_x_x______xxx__xxx_(Organizer.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_)), Organizer.___x_xxx_x______xx);
                                    string targetPath = System.IO.Path.Combine(folder, fileName);
                                    System.IO.Directory.CreateDirectory(folder);
                                    System.IO.File.Copy(sourcePath, targetPath, true);
                                    Organizer._x__x___x_x_xx_xx_xxx_x_(targetPath);
                                    // The stored path is the folder path from the marker's index
                                    // onward, plus "/" and the file name. It always uses a forward
                                    // slash, whatever the platform separator is.
                                    string relativePath = folder.Substring(folder.IndexOf(DecodeText("\u007F<>\u0012\u000C", "\u0093a³¨`\u000FqkÞ"))) + "/" + fileName;


                                    source.__xxxxxxx_____x__xx____x = relativePath + query;
                                    item._x_xx__x____x_x_x__x___ = source;
                                }
                            }
                        }


                    }
                    Organizer._xxx_x__x_xx___x_____xx_(blocks);
                    return;
                }
                if (_view.ClipboardContainsFileDropList()) {
                    // Each dropped path is inserted followed by a separator string, so consecutive
                    // paths do not run together.
                    foreach (string line in _view.GetClipboardFileDropList()) {
                        Organizer._x____x____x________xx_x(line, false);
                        Organizer._x____x____x________xx_x(DecodeText("Ê", ")kü/\u0080ä®"), false);
                    }
                    return;
                }
                if (!plainText) {
                    // HTML is inserted only when it differs from the text and either the clipboard
                    // has no image or the static HTML check fails. Otherwise Paste falls through
                    // to the image case.
                    if (_view.ClipboardContainsHtml() && !IsClipboardHtmlSameAsText()) {
                        string html = _view.GetClipboardHtml();
                        if (!_view.ClipboardContainsImage() || !Ixlerio._xxxxx____x_x____xxxxx._x_xx__x_x__x__xxxxxx_.____x_xx____xxx_x___x_x(html)) {
                            Organizer._x__x___x_xx_xxxx_x____(html, alternate);
                            return;
                        }
                    }

                    // An image is pasted only when the organizer's _x__xxxxxx_x_x_x__xx__ flag
                    // allows it. Otherwise Paste continues to the text fallback.
                    if (_view.ClipboardContainsImage() && Organizer._x__xxxxxx_x_x_x__xx__) {
                        SkiaSharp.SKBitmap bitmap = _view.GetClipboardImage();
                        Organizer._x____x____x________xx_x(bitmap);
                        return;
                    }
                }

            }
            if (_view.ClipboardHasText()) {
                string text = _view.ReadClipboardText();
                if (plainText)
                    text = __x_xx_x__x_xx____x___._x____xx_xxx____x____x__(text, true, false);
                Organizer._xxxx___x_xxx_____x__x_(text, plainText);
                return;
            }

        }
        /// <summary>
        /// Only the first four key characters matter, summed into a char seed that wraps past
        /// 65535. A key shorter than four characters throws. Each data character is XORed with
        /// ((seed + i * 7) % 255), because % binds tighter than ^. For example, a seed of 100 at i
        /// = 2 gives 114. The output always has the same length as the data.
        /// </summary>
        private static string DecodeText(string data, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = data.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
    }
}
