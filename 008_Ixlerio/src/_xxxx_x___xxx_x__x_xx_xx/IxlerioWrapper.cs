/*
 * Carries out cut, copy and paste between an organizer and a view that supplies and receives text,
 * HTML, paragraph lists, file lists and bitmaps. The wrapper stores only the view, and the
 * organizer is always fetched through it. Copy reads the current selection from the organizer. It
 * builds plain content and, for rich selections, also paragraphs, HTML and possibly an image path
 * and bitmap. It then hands them to the view according to the copy mode. Cut reuses Copy and then
 * calls the organizer, while Paste tests the view's formats in a fixed order and hands the first
 * one that applies to the organizer.
 */
using Ixlerio._x__x__x_x_xx_x_xxxx___;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ixlerio._xxxx_x___xxx_x__x_xx_xx
{
    public class IxlerioWrapper
    {
        /// <summary>
        /// This is the only state the wrapper holds, and every organizer access goes through it.
        /// The constructor does not check it for null, so a null view fails on the first use of
        /// Organizer.
        /// </summary>
        private readonly IIxlerioWrapperView view;
        /// <summary>
        /// Re-read from the view on every access rather than cached, so the wrapper follows
        /// whatever organizer the view exposes at that moment.
        /// </summary>
        private IIxlerioOrganizer Organizer { get { return view._x_x___xxx_xxxx_xxx_x_xx; } }
        public IxlerioWrapper(IIxlerioWrapperView view)
        {
            this.view = view;
        }


        #region Action



        /// <summary>
        /// Acts only when the selection flag tested here is set. In that case Copy's main branch is
        /// entered, because the same flag satisfies its guard, and the content goes to the view in
        /// the default mode. The organizer is then called with (true, false, true). When the flag
        /// is clear, it returns false without copying or calling the organizer.
        /// </summary>
        public bool Cut()
        {
            if (Organizer._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
            {
                Copy(___xx_x_xxxxxxx___x_x_._xx__xxx_xxxx_x_x______x);
                Organizer._xxxxx_x__xx__xxxxxx__x_(true, false, true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Gathers content for the current selection and passes it to the view in the form the mode
        /// selects. It returns false and does nothing when there is neither a flagged selection nor
        /// inline selected text.
        /// </summary>
        public bool Copy(___xx_x_xxxxxxx___x_x_ mode = ___xx_x_xxxxxxx___x_x_._xx__xxx_xxxx_x_x______x)
        {
            string content;
            string imagePath;
            SkiaSharp.SKBitmap bitmap;
            string html;
            // Table detection overrides the caller's mode: a table selection is always copied in
            // the table mode, which later routes it to the plain branch.
            bool isTable = Organizer.____xx___xx_x_xxx___xx__.__xxx_xxxx_xxx__x__xxxx(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, Organizer._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, out _);
            if (isTable)
            {
                mode = ___xx_x_xxxxxxx___x_x_.____xx___x_________xxxx_;
            }

            // Only prefix, selectedText and the two range positions are used below; the last
            // output is discarded.
            Organizer.__x____xxx_xxx__x_x_____(Organizer._x_x__x___xx___xxx___xx_.____xx_xx_x___xxx_xx__x, out string prefix, out string selectedText, out __x_xx_x_xx___x__x____xx rangeStart, out __x_xx_x_xx___x__x____xx rangeEnd, out _);
            // Inline text counts only when the selection flag is clear. With the flag set, the
            // selection branch below is used even if selectedText is non-null.
            bool hasInlineSelection = !Organizer._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x && selectedText != null;
            if (Organizer._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x || hasInlineSelection)
            {
                if (hasInlineSelection)
                {
                    content = selectedText;
                }
                else if (Organizer._xxxxxxx___xx_x____xxxx(Organizer._x_x__x___xx___xxx___xx_))
                {
                    // When the organizer predicate on the selection holds, content comes straight
                    // from the organizer. A default-mode request is then switched to the mode that
                    // later sends only content to the view's single-string method.
                    content = Organizer._xxx__xxx_____x___x__x__();
                    if (mode == ___xx_x_xxxxxxx___x_x_._xx__xxx_xxxx_x_x______x)
                    {
                        mode = ___xx_x_xxxxxxx___x_x_._x_xxx_xxx____x_xx__xxxx;
                    }
                }
                else
                {
                    // Only selections whose start and end differ in ____xx_x_x_x_x__x_xxx___ are
                    // widened. A start whose value passes the check moves to offset 0 of that
                    // value, and an end whose value passes it is replaced by the position the
                    // organizer returns.
                    if (Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___ != Organizer._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__.____xx_x_x_x_x__x_xxx___)
                    {
                        __x_xx_x_xx___x__x____xx from = Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx;
                        __x_xx_x_xx___x__x____xx to = Organizer._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__;
                        bool adjusted = false;
                        if (Organizer.____xx___xx_x_xxx___xx__._x_____xxx_xx__x__x__xx(from.____xx_x_x_x_x__x_xxx___))
                        {
                            from = new __x_xx_x_xx___x__x____xx(from.____xx_x_x_x_x__x_xxx___, 0);
                            adjusted = true;
                        }
                        if (Organizer.____xx___xx_x_xxx___xx__._x_____xxx_xx__x__x__xx(to.____xx_x_x_x_x__x_xxx___))
                        {
                            to = Organizer.____xx___xx_x_xxx___xx__.__xx_x__x_x_x_xxxxxx_(to.____xx_x_x_x_x__x_xxx___);
                            adjusted = true;
                        }

                        // The organizer selection is reset only when an endpoint actually moved,
                        // with false as the third argument.
                        if (adjusted)
                        {
                            Organizer._x__xxxx_xx_x_xxx_x_xxxx(from, to, false);
                        }
                    }
                    // Content is read from the selection's start and end members after any reset
                    // above, with true as the final argument.
                    content = Organizer.____xx___xx_x_xxx___xx__.__x_xx_xxxx_x_xxxxx_____(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, Organizer._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, true);
                }


                // Richness is judged from the selection start only. A table selection or a
                // non-rich start takes the plain branch further down.
                bool isRich = Organizer.____xx___xx_x_xxx___xx__.__xxx_x_xxx_xxx__x_xx_(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx);
                if (mode != ___xx_x_xxxxxxx___x_x_.____xx___x_________xxxx_ && isRich)
                {
                    if (hasInlineSelection)
                    {
                        // For inline text, the organizer selection is set from rangeStart before
                        // paragraphs are built. With a prefix, the arguments are rangeStart
                        // combined with 1 and with prefix.Length + 1, so a two-character prefix
                        // gives 1 and 3. Without a prefix, the range outputs are used as they are.
                        if (prefix != null)
                        {
                            Organizer._x__xxxx_xx_x_xxx_x_xxxx(__x_xx_x_xx___x__x____xx.___xx_x_xx__xx___x__x_x_(rangeStart, 1), __x_xx_x_xx___x__x____xx.___xx_x_xx__xx___x__x_x_(rangeStart, prefix.Length + 1), false);
                        }
                        else
                        {
                            Organizer._x__xxxx_xx_x_xxx_x_xxxx(rangeStart, rangeEnd, false);
                        }
                    }

                    List<_xxxx_xxxx_xxx__x_xx_xxx> paragraphs;
                    // This is the same predicate as in the content choice above. When it holds,
                    // paragraphs are parsed from the content string; otherwise the organizer
                    // builds them from the selection.
                    if (Organizer._xxxxxxx___xx_x____xxxx(Organizer._x_x__x___xx___xxx___xx_))
                    {
                        paragraphs = __x_x___xx__x_x_x__x___.___xx_xxxx_xxxx_x__x__x_(content);
                    }
                    else
                    {
                        paragraphs = Organizer.__xxx__xx__xx_xxx__x_xx.__xxxx_x_x___x_x__xxxx_(Organizer._x_x__x___xx___xxx___xx_);
                    }
                    // The second argument is the path that later serves as the base directory in
                    // Path.Combine.
                    Organizer.__xxx__xx__xx_xxx__x_xx.__xxx_xxx_____x_x___x___(paragraphs, Organizer.____xx___xx_x_xxx___xx__._xxxxx_x_xxxx_____xx___x(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx));
                    foreach (_xxxx_xxxx_xxx__x_xx_xxx paragraph in paragraphs)
                    {
                        foreach (__xxxxxx___x____xx_x_ run in paragraph._xx____xx____xxxx__)
                        {
                            // Runs that pass the first flag and fail the second have their image
                            // file copied under a new name. A source whose path contains the
                            // marker string, or that does not exist on disk, is left untouched.
                            if (run._x_____xx__x_x__x_x_x__ && !run._x_________x__xx__x__xxx)
                            {
                                ___xxx_xxxxxxx____xxxx image = run._x_xxxx_xxxxxx__xxxx__xx.Value;
                                if (!image._x__xx_x__x_____x____x_.Contains(Unscramble("ÕÙÒ", "OÅ\u0008Ò¬\u008C¨P§")) && File.Exists(image._x__xx_x__x_____x____x_))
                                {
                                    string query = "";
                                    string sourcePath = image._x__xx_x__x_____x____x_;
                                    // Everything from the first '?' on is kept as a query suffix
                                    // and reattached after copying. For example, pics/a.png?w=20
                                    // is copied as <guid>.png, and the run then points to that
                                    // copy with ?w=20 appended.
                                    if (sourcePath.Contains('?'))
                                    {
                                        int queryIndex = sourcePath.IndexOf('?');
                                        query = sourcePath.Substring(queryIndex);
                                        sourcePath = sourcePath.Substring(0, queryIndex);
                                    }
                                    string extension = Path.GetExtension(sourcePath);
                                    // CreateDirectory does nothing if the folder exists. The fresh
                                    // GUID name keeps File.Copy, which here does not overwrite,
                                    // from hitting an existing file.
                                    Directory.CreateDirectory(_x_xxx_xxx_x_x_x__x____._xx_xxx_____xxxxx_xxx);
                                    string targetPath = Path.Combine(_x_xxx_xxx_x_x_x__x____._xx_xxx_____xxxxx_xxx, Guid.NewGuid().ToString() + extension);
                                    File.Copy(sourcePath, targetPath);
                                    image._x__xx_x__x_____x____x_ = targetPath + query;
                                    // The changed image is assigned back so the run refers to the
                                    // copied file.
                                    run._x_xxxx_xxxxxx__xxxx__xx = image;
                                }
                            }
                        }
                    }

                    // The organizer turns the paragraphs into strings, which are joined with a
                    // fixed separator and rewritten against the base path before HTML is generated
                    // from them. The organizer's second output is discarded.
                    string joined = string.Join(Unscramble("¹", "\u0004Ê8¬^a"), Organizer.__xxx__xx__xx_xxx__x_xx._x_xx__x__xxx__xx_x_xx__(paragraphs, out _));
                    joined = _xx_x__xx_x_xxxxx__x_xx._x_xxx__xxxxx__x_x___x_x(joined, Organizer.____xx___xx_x_xxx___xx__._xxxxx_x_xxxx_____xx___x(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx));
                    html = __x_x___xx__x_x_x__x___._xxx____xxx_xx_______x_(joined, false, null, null, null, null);
                    imagePath = null;
                    bitmap = null;

                    // When the content passes this check, the callback receives an index and a
                    // relative path. It assigns the captured locals, so afterwards imagePath,
                    // content, bitmap and html hold whatever the last invocation that reached them
                    // set.
                    if (_xx_x__xx_x_xxxxx__x_xx.__xxx_xx_xxxx_x(content, out _))
                    {
                        _xx_x__xx_x_xxxxx__x_xx.___xx_xxx_x_xxx_x___x_x(content, (int index, string relativePath) =>
                        {
                            _x_____xxxxx_xxxxxxx_x__ loadedImage = _xx_xxx_x_xxx_x_xxxx__x_.__xxxxxxxx____x_xxxxx__x.___xx__x_xx__xx__x__x_(relativePath, Organizer.____xx___xx_x_xxx___xx__._xxxxx_x_xxxx_____xx___x(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx));
                            // Only relative paths that fail this check are resolved. They are
                            // combined with the base path and cut at the first occurrence of the
                            // marker string, and that file path replaces the content.
                            if (!__x_x___xx__x_x_x__x___._xx__x_x___xx_x_xx_(relativePath, out _))
                            {
                                imagePath = Path.Combine(Organizer.____xx___xx_x_xxx___xx__._xxxxx_x_xxxx_____xx___x(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx), relativePath);
                                int queryIndex = imagePath.IndexOf(Unscramble("{", "Ä¡\u0088i8L0f_\u0017Æ3"));
                                if (queryIndex != -1)
                                {
                                    imagePath = imagePath.Remove(queryIndex);
                                }
                                content = imagePath;
                                // When the loaded image reports the flag, a bitmap is built from
                                // it and the image's own method is then called. html is cleared so
                                // the view receives the bitmap instead of HTML.
                                if (loadedImage._x_xxxxx_xxxx_xx_x__xx_)
                                {
                                    bitmap = loadedImage._xxxxxxxxxxx__xx_x____x_(loadedImage._xx_x_xx_x_xxxxxx_x_xxxx, loadedImage._x_xx__x_xx__xx_xxxxxx_);
                                    loadedImage._xx___x_____xx___xx_xx_();
                                    html = null;
                                }
                            }
                        });
                    }
                    else
                    {
                        // For other content, the organizer transforms it first. Unless the mode is
                        // the content-only one, or the paragraph or run style marks code, it is
                        // then converted with (true, true).
                        content = Organizer._x_x__xxxxxxx__x_xxx_xx(content);
                        Organizer.__xxx__xx__xx_xxx__x_xx.___x__xx_x_x_x_xxxxx_x_x(Organizer._x_x__x___xx___xxx___xx_, out _xx__x_x___x_x___x_____ paragraphStyle, out __xxxxxx___x____xx_x_ runStyle);
                        bool isCode = paragraphStyle._x___x_x___xxx_xx___ || runStyle._xxx___xx_x___x_x_x_x_;
                        if (mode != ___xx_x_xxxxxxx___x_x_._x_xxx_xxx____x_xx__xxxx && !isCode)
                        {
                            content = __x_x___xx__x_x_x__x___.__x_x_x_x_x_xx__xxxx__(content, true, true);
                        }
                    }

                    // Only four modes reach this switch: the table mode is excluded by the branch
                    // condition, and any other value throws with the mode appended to the message.
                    switch (mode)
                    {
                        case ___xx_x_xxxxxxx___x_x_._xx__xxx_xxxx_x_x______x:
                            // The default mode hands everything to the view, while the next case
                            // hands only html through the same method.
                            view._____xx___x___x_x_xx__x_(paragraphs, content, html, imagePath, bitmap);
                            break;
                        case ___xx_x_xxxxxxx___x_x_.___xx_x_xx__x_xxxx_x_x:
                            view._____xx___x___x_x_xx__x_(null, null, html, null, null);
                            break;
                        // The remaining two modes use the single-string view method, one with html
                        // and one with content.
                        case ___xx_x_xxxxxxx___x_x_.__x__xx_x___x_x__xx:
                            view._x_x_x__xx__x_xxx_xxxx__(html);
                            break;
                        case ___xx_x_xxxxxxx___x_x_._x_xxx_xxx____x_xx__xxxx:
                            view._x_x_x__xx__x_xxx_xxxx__(content);
                            break;
                        default:
                            throw new Exception(Unscramble("Dvz^]QX6,4w\u001D\n\u001C\n.øøê¶", "wÙ\u0080?³Ü") + mode);
                    }
                    // The bitmap is disposed as soon as the view call returns, so the view must
                    // take what it needs from it during the call.
                    bitmap?.Dispose();
                }
                else
                {
                    // In the plain branch, tab-separated table cells become separate lines, so
                    // a\tb becomes a and b on two lines.
                    if (isTable)
                    {
                        content = content.Replace('\t', '\n');
                    }
                    // Rich non-table content is transformed by the organizer and then converted
                    // with (true, false). Both paths of this branch end by giving the content to
                    // the single-string view method.
                    if (isRich && !isTable)
                    {
                        content = Organizer._x_x__xxxxxxx__x_xxx_xx(content);
                        if (!isTable)
                        {
                            content = __x_x___xx__x_x_x__x___.__x_x_x_x_x_xx__xxxx__(content, true, false);
                        }
                        view._x_x_x__xx__x_xxx_xxxx__(content);
                    }
                    else
                    {
                        view._x_x_x__xx__x_xxx_xxxx__(content);
                    }
                }
                // Reached whenever a flagged selection or inline text existed, whichever branch
                // ran.
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the static comparison of the view's HTML and text reports a match; Paste then
        /// skips its HTML step.
        /// </summary>
        private bool ClipboardFormatsMatch()
        {
            string html = view._x_x_x_xxx_xxxxxxxx___();
            string text = view.__xx___xx_x___x_xxx__x();
            return __x_x___xx__x_x_x__x___.___xxxxx__x_x__x____xxx(html, text);
        }

        /// <summary>
        /// Tries sources in order, returning as soon as one applies: code paragraph, code run or
        /// table, rich paragraphs, files, HTML, then bitmap. Non-rich selections, and rich cases
        /// none of these handle, end in the plain-text step at the bottom.
        /// </summary>
        public void Paste(bool asPlainText, bool matchStyle)
        {
            if (Organizer.____xx___xx_x_xxx___xx__.__xxx_x_xxx_xxx__x_xx_(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx))
            {
                Organizer.__xxx__xx__xx_xxx__x_xx.___x__xx_x_x_x_xxxxx_x_x(Organizer._x_x__x___xx___xxx___xx_, out _xx__x_x___x_x___x_____ paragraphStyle, out __xxxxxx___x____xx_x_ runStyle);
                bool isTable = Organizer.____xx___xx_x_xxx___xx__.__xxx_xxxx_xxx__x__xxxx(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, Organizer._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, out _);
                // A code-styled paragraph accepts only text. The method returns even when the view
                // reports no text, so richer formats are never tried.
                if (paragraphStyle._x___x_x___xxx_xx___)
                {
                    if (view.________xxxx_xx______())
                    {
                        string text = view.__xx___xx_x___x_xxx__x();
                        Organizer._xx_______x_xx___x__xx__(text, true);
                    }
                    return;
                }

                // Code runs and tables also take only text, with line breaks normalised to '\n'
                // first. In a table, a further character is replaced by a fixed constant. In a
                // code run, everything from the first line break on is dropped, so "x = 1\ny = 2"
                // pastes as "x = 1".
                if (runStyle._xxx___xx_x___x_x_x_x_ | isTable)
                {
                    if (view.________xxxx_xx______())
                    {
                        string text = view.__xx___xx_x___x_xxx__x().Replace(Unscramble("G[", "à\u008F²'7¼\u00ADtL\u0016"), "\n");
                        int lineBreakIndex = text.IndexOf('\n');
                        if (lineBreakIndex != -1)
                        {
                            if (isTable)
                            {
                                text = text.Replace(Unscramble("\u009F", "Ý¡-è¹º\u0002\u000Bú"), _xx_x__xx_x_xxxxx__x_xx._____xx_xx___x_____x_xx);
                            }
                            else
                            {
                                text = text.Remove(lineBreakIndex);
                            }
                        }
                        Organizer._xx_______x_xx___x__xx__(text, true);
                    }
                    return;
                }

                // Rich paragraphs from the view are used unless plain text was requested. Their
                // local image files are copied into a folder built from the selection start and
                // the organizer member, overwriting any same-named file, and each copy is
                // registered with the organizer.
                if (view._x__xxx_xx_x___xxx__x_() && !asPlainText)
                {
                    List<_xxxx_xxxx_xxx__x_xx_xxx> paragraphs = view.____xx_x_x___x_xx_____x();
                    foreach (_xxxx_xxxx_xxx__x_xx_xxx paragraph in paragraphs)
                    {
                        foreach (__xxxxxx___x____xx_x_ run in paragraph._xx____xx____xxxx__)
                        {
                            if (run._x_____xx__x_x__x_x_x__ && !run._x_________x__xx__x__xxx)
                            {
                                ___xxx_xxxxxxx____xxxx image = run._x_xxxx_xxxxxx__xxxx__xx.Value;
                                if (!image._x__xx_x__x_____x____x_.Contains('%') && File.Exists(image._x__xx_x__x_____x____x_))
                                {
                                    string query = "";
                                    string sourcePath = image._x__xx_x__x_____x____x_;
                                    if (sourcePath.Contains(Unscramble("0", "\u0084²ïë^\u009Dö")))
                                    {
                                        int queryIndex = sourcePath.IndexOf('?');
                                        query = sourcePath.Substring(queryIndex);
                                        sourcePath = sourcePath.Substring(0, queryIndex);
                                    }
                                    string extension = Path.GetExtension(sourcePath);
                                    string fileName = Guid.NewGuid().ToString() + extension;
                                    string folder = Path.Combine(Organizer.____xx___xx_x_xxx___xx__._xxxxx_x_xxxx_____xx___x(Organizer.____xx___xx_x_xxx___xx__.___xxx__xx_x__x_xx_xx_(Organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx)), Organizer._xxx___xx____xx_xx__x__);
                                    string targetPath = Path.Combine(folder, fileName);
                                    Directory.CreateDirectory(folder);
                                    File.Copy(sourcePath, targetPath, true);
                                    Organizer._xx_____xxxx_x__x_xxx(targetPath);
                                    // The stored path is the part of the folder from the first
                                    // occurrence of the marker string, followed by a separator,
                                    // the file name and the query suffix. If the folder lacks the
                                    // marker, IndexOf returns -1 and Substring throws.
                                    string relativePath = folder.Substring(folder.IndexOf(Unscramble("Rçëåù", "Ò?æ\u0083á.\u000F"))) + Unscramble("\u001A", "¥íF[\u009B7") + fileName;
                                    image._x__xx_x__x_____x____x_ = relativePath + query;
                                    run._x_xxxx_xxxxxx__xxxx__xx = image;
                                }
                            }
                        }
                    }
                    Organizer.__x_x_x_xxx_xx____x_x__x(paragraphs);
                    return;
                }

                // Each file the view lists is inserted as text, followed by a fixed separator
                // string.
                if (view.__xx__xx_x_____xxx_x_x__())
                {
                    foreach (string file in view.__x_xxxxx_x_x_x__xxxxxx())
                    {
                        Organizer._xx_______x_xx___x__xx__(file, false);
                        Organizer._xx_______x_xx___x__xx__(Unscramble("!", "÷á$-¬\u0085\u00A0"), false);
                    }
                    return;
                }

                if (!asPlainText)
                {
                    // HTML is pasted when the view has it and ClipboardFormatsMatch reports no
                    // match. The exception is when the view also reports the second format and the
                    // static check accepts the HTML; control then moves on to the bitmap step.
                    if (view._xxxx_xx_xxxxx_x__x_x_xx() && !ClipboardFormatsMatch())
                    {
                        string html = view._x_x_x_xxx_xxxxxxxx___();
                        if (!view.__xxxxxxxxxx_x_xx__x_xxx() || !Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x_x_xx_x____x_x__x____x.____x_x_xxxxxx_xx__xxx_x(html))
                        {
                            Organizer._xxxxxx_x_x_xx____xx_x__(html, matchStyle);
                            return;
                        }
                    }
                    // A bitmap is pasted only when the view offers one and the organizer's flag
                    // allows it.
                    if (view.__xxxxxxxxxx_x_xx__x_xxx() && Organizer.__x_x_xx_xx___xxxx__xx_)
                    {
                        SkiaSharp.SKBitmap image = view._____x____xx_x_xx___xxx();
                        Organizer._xx_______x_xx___x__xx__(image);
                        return;
                    }
                }
            }

            // For plain-text requests, the text is converted with (true, false), and the flag is
            // also passed on to the organizer.
            if (view.________xxxx_xx______())
            {
                string text = view.__xx___xx_x___x_xxx__x();
                if (asPlainText)
                {
                    text = __x_x___xx__x_x_x__x___.__x_x_x_x_x_xx__xxxx__(text, true, false);
                }
                Organizer.__xx___xxxxx_x_x______x(text, asPlainText);
            }
        }

        /// <summary>
        /// XORs each character with a mask derived from the key. The seed is the sum of the first
        /// four key characters, truncated to a char. Character i is XORed with (seed + 7i) % 255,
        /// so the mask stays within 0..254; with a seed of 100, the first two characters use 100
        /// and 107. The key needs at least four characters or indexing throws, and applying the
        /// function again with the same key restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] ^= (char)((seed + (i * 7)) % 255);
            }
            return new string(array);
        }

        #endregion Action
    }
}
