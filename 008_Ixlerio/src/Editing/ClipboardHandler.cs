/*
 * Moves editor content to and from the view's clipboard. Copy works on a range selection, or on
 * the current line when nothing is selected. It collects the text and, for rich content, builds
 * paragraphs and HTML; local linked images are copied into the temp folder first. It then hands
 * the formats that the mode allows to the view. Paste tries the insertion context and clipboard
 * formats in a fixed order and inserts the first that applies through the organizer. Copy can
 * change the current selection as a side effect, because later steps read from it.
 */
namespace Ixlerio.Editing {
    public class ClipboardHandler {
        /// <summary>
        /// The view is the only state held; it supplies the organizer and handles every clipboard
        /// read and write.
        /// </summary>
        private readonly IIxlerioWrapperView _view;
        /// <summary>
        /// Read through the view on every access, so each call uses whatever organizer the view
        /// currently exposes.
        /// </summary>
        private IIxlerioOrganizer Organizer {
            get {
                return _view.Organizer;
            }
        }
        public ClipboardHandler(IIxlerioWrapperView view) {
            _view = view;
        }
        /// <summary>
        /// Acts only on a range selection: it copies in default mode and then deletes the
        /// selection. With a collapsed caret it returns false and leaves the clipboard and the
        /// document unchanged.
        /// </summary>
        public bool Cut() {
            if (Organizer.Selection.IsRange) {
                Copy(CopyMode.Default);
                Organizer.DeleteSelection(true, false, true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true when something was placed on the clipboard. Returns false when there is no
        /// range and the organizer reports no line text. A selection inside a block always copies
        /// as plain text, whatever mode was requested.
        /// </summary>
        public bool Copy(CopyMode mode = CopyMode.Default) {
            string text;
            string imagePath;
            SkiaSharp.SKBitmap bitmap;
            string html;
            bool inBlock;
            string prefix, lineText;
            Ixlerio.Model.TextPosition lineStart;
            bool copyLine;
            Ixlerio.Model.BlockInfo block;
            inBlock = Organizer.Document.IsWithinBlock(Organizer.Selection.Start, Organizer.Selection.End, out block);
            if (inBlock) {
                mode = CopyMode.PlainText;
            }
            bool lineFlag;
            // The prefix and lineStart values are used further down to reselect part of the line
            // when a whole line is copied as rich content.
            Organizer.GetLineInfo(Organizer.Selection.Start, out prefix, out lineText, out lineStart, out lineFlag);
            // With no range, the current line is copied whenever the organizer returns its text; a
            // null lineText means there is nothing to copy.
            copyLine = !Organizer.Selection.IsRange && lineText != null;
            // The single | evaluates both bool operands, which gives the same result as || here.
            if (Organizer.Selection.IsRange | copyLine) {
                bool richContent;
                if (copyLine) {
                    text = lineText;
                } else if (Organizer.IsMarkdownMode) {
                    // In markdown mode the organizer's markdown becomes the text, and a default
                    // request is turned into a markdown copy, so the clipboard receives text only.
                    text = Organizer.GetMarkdown();
                    if (mode == CopyMode.Default) {
                        mode = CopyMode.Markdown;
                    }
                } else {
                    // For a multi-line selection, an end that lies on a folded line is widened.
                    // The start moves to column 0 and the end moves to the fold's end, and the
                    // organizer selection is updated so the text read below includes the folded
                    // content.
                    if (Organizer.Selection.Start.Line != Organizer.Selection.End.Line) {
                        Ixlerio.Model.TextPosition start = Organizer.Selection.Start;
                        Ixlerio.Model.TextPosition end = Organizer.Selection.End;
                        bool selectionChanged = false;
                        if (Organizer.Document.IsFoldedLine(start.Line)) {
                            start = new Ixlerio.Model.TextPosition(start.Line, 0);
                            selectionChanged = true;
                        }
                        if (Organizer.Document.IsFoldedLine(end.Line)) {
                            end = Organizer.Document.GetFoldEnd(end.Line);
                            selectionChanged = true;
                        }
                        if (selectionChanged) {
                            Organizer.Select(start, end, false);
                        }
                    }
                    // Reads from the organizer's selection, which may have just been widened,
                    // rather than from the local start and end values.
                    text = Organizer.Document.GetText(Organizer.Selection.Start, Organizer.Selection.End, true);
                }
                // Rich content at the start position chooses the paragraph and HTML path;
                // otherwise the plain-text path at the bottom is taken.
                richContent = Organizer.Document.SupportsRichContent(Organizer.Selection.Start);
                // The single & evaluates both bool operands, so PlainText mode or a lack of rich
                // content sends the copy to the plain branch.
                if (mode != CopyMode.PlainText & richContent) {
                    // For a copied line, the selection is moved onto the line so the paragraph
                    // builder works on it. With a prefix it spans columns 1 to prefix.Length + 1,
                    // so a 2-character prefix selects columns 1 to 3. Without one it spans from
                    // lineStart to the length of the line text.
                    if (copyLine) {
                        if (prefix != null) {
                            Organizer.Select(Ixlerio.Model.TextPosition.AtColumn(lineStart, 1), Ixlerio.Model.TextPosition.AtColumn(lineStart, prefix.Length + 1), false);
                        } else {
                            Organizer.Select(lineStart, Ixlerio.Model.TextPosition.AtColumn(lineStart, lineText.Length), false);
                        }
                    }
                    System.Collections.Generic.List<Ixlerio.Model.Paragraph> paragraphs;
                    if (Organizer.IsMarkdownMode) {
                        paragraphs = ContentUtils.ParseMarkdown(text);
                    } else {
                        paragraphs = Organizer.ContentBuilder.GetParagraphs(Organizer.Selection);
                    }
                    Organizer.ContentBuilder.ResolveImages(paragraphs, Organizer.Document.GetAttachmentFolder(Organizer.Selection.Start));
                    string fragment;
                    Ixlerio.Model.ImageSource source;
                    string remoteUrl;
                    // Each local image run that is not embedded gets its file copied to a
                    // GUID-named file in the temp folder, and the run is repointed at the copy.
                    // Remote URIs are left as they are.
                    foreach (Ixlerio.Model.Paragraph paragraph in paragraphs) {
                        foreach (Ixlerio.Model.Run run in paragraph.Runs) {
                            if (run.IsImage && !run.IsEmbedded) {
                                source = run.Image.Value;
                                if (!ContentUtils.IsRemoteUri(source.Path, out remoteUrl)) {
                                    string suffix = "";
                                    string sourcePath = source.Path;
                                    string extension, targetPath;
                                    int suffixIndex;
                                    // When the marker is found, everything from the second marker
                                    // onward is kept as the suffix. GetExtension and File.Copy
                                    // then see a bare file path, and the suffix is reattached to
                                    // the new path afterwards.
                                    if (sourcePath.Contains(DecodeString("ë", "\u0095H.¼ä\u008CÈ\u000B\u001Eælß³"))) {
                                        suffixIndex = sourcePath.IndexOf(DecodeString("g", "\u00AD©®>öA"));
                                        suffix = sourcePath.Substring(suffixIndex);
                                        sourcePath = sourcePath.Substring(0, suffixIndex);
                                    }
                                    sourcePath.Substring(sourcePath.IndexOf(DecodeString(")jthB", Ixlerio.Common.EncodedStrings.PathMarkerKey)));
                                    extension = System.IO.Path.GetExtension(sourcePath);
                                    string tempFolder = AppPaths.TempFolder;
                                    System.Guid fileId = System.Guid.NewGuid();
                                    // A fresh GUID for every image keeps the temp names distinct,
                                    // even when several runs point at the same source file.
                                    targetPath = System.IO.Path.Combine(tempFolder, fileId.ToString() + extension);
                                    // File.Copy without overwrite throws if the source is missing
                                    // or the target already exists. Nothing here catches that, so
                                    // such a failure ends the whole Copy call before the clipboard
                                    // is set.
                                    System.IO.File.Copy(sourcePath, targetPath);
                                    source.Path = targetPath + suffix;
                                    // ImageSource is a value type held in a nullable, so the
                                    // edited copy has to be assigned back for the run to change.
                                    run.Image = new System.Nullable<Ixlerio.Model.ImageSource>(source);
                                }
                            }
                        }
                    }
                    {
                        Ixlerio.Model.HtmlExportInfo exportInfo;
                        // The HTML lines are joined with a decoded separator. Resources from the
                        // attachment folder are then inlined, and the fragment is wrapped into a
                        // complete HTML document.
                        fragment = string.Join(DecodeString("B", Ixlerio.Common.EncodedStrings.SeparatorKey), Organizer.ContentBuilder.ToHtmlLines(paragraphs, out exportInfo));
                        fragment = Ixlerio.Model.HtmlHelper.InlineResources(fragment, Organizer.Document.GetAttachmentFolder(Organizer.Selection.Start));
                        html = ContentUtils.WrapHtml(fragment, null);
                        imagePath = null;
                        bitmap = null;
                        // When the text is a single image, the image itself is offered. For a
                        // local source the file path, cut at a decoded marker, becomes the text.
                        // If the image loads, its bitmap is taken and the HTML is set to null.
                        if (Ixlerio.Model.HtmlHelper.IsSingleImage(text, out remoteUrl)) {
                            Ixlerio.Model.HtmlHelper.EnumerateImages(text, new System.Action<int, string>((int index, string imageSource) => {
                                Ixlerio.Model.LoadedImage image = Ixlerio.Model.ImageCache.Instance.Load(imageSource, Organizer.Document.GetAttachmentFolder(Organizer.Selection.Start));
                                string url;
                                if (!ContentUtils.IsRemoteUri(imageSource, out url)) {
                                    // The variables imagePath, text, bitmap and html are captured
                                    // by the lambda, so its assignments are visible once
                                    // EnumerateImages returns.
                                    imagePath = System.IO.Path.Combine(Organizer.Document.GetAttachmentFolder(Organizer.Selection.Start), imageSource);
                                    int queryIndex = imagePath.IndexOf(DecodeString("å", "@¹øÓ-k\u0097\u0080"));
                                    if (queryIndex != -1) {
                                        imagePath = imagePath.Remove(queryIndex);
                                    }
                                    text = imagePath;
                                    if (image.IsValid) {
                                        bitmap = image.ToBitmap(image.Width, image.Height);
                                        // The loaded image is released as soon as it has been
                                        // converted; the bitmap stays with this method until it is
                                        // disposed below.
                                        image.Release();
                                        html = null;
                                    }
                                }
                                return;
                            } ));
                        } else {
                            // For anything that is not a single image, the text is normalized.
                            // Markup is stripped unless the mode is Markdown or the formatting is
                            // a code block or an inline code run.
                            text = Organizer.NormalizeText(text);
                            Ixlerio.Model.ParagraphStyle style;
                            Ixlerio.Model.Run currentRun;
                            Organizer.ContentBuilder.GetFormatting(Organizer.Selection, out style, out currentRun);
                            bool isCode = style.IsCodeBlock || currentRun.IsCode;
                            if (mode != CopyMode.Markdown && !isCode) {
                                text = ContentUtils.StripMarkup(text, true, true);
                            }
                        }
                        // Only Default passes every format to the view. HtmlOnly sends just the
                        // HTML, HtmlAsText sends the HTML source as plain text, and Markdown sends
                        // the text. PlainText cannot reach this switch because it was routed to
                        // the plain branch earlier.
                        switch (mode) {
                        case CopyMode.Default:
                            _view.SetClipboard(paragraphs, text, html, imagePath, bitmap);
                            break;
                        case CopyMode.HtmlOnly:
                            _view.SetClipboard(null, null, html, null, null);
                            break;
                        case CopyMode.HtmlAsText:
                            _view.SetClipboardText(html);
                            break;
                        case CopyMode.Markdown:
                            _view.SetClipboardText(text);
                            break;
                        default:
                            throw new System.Exception(DecodeString(Ixlerio.Common.EncodedStrings.UnknownModeValue, "\u00049ÄÜYØ\u0086í") + string.Format("{0}", mode));
                        }
                        // The bitmap is non-null only when a single local image loaded; it is
                        // disposed once the clipboard call has returned.
                        bitmap?.Dispose();
                    }
                } else {
                    // Plain path: inside a block, tabs become newlines. Outside a block with rich
                    // content, the text is normalized and markup is stripped without the third
                    // flag that the rich path passes.
                    if (inBlock) {
                        text = text.Replace('\t', '\n');
                    }
                    if (richContent && !inBlock) {
                        text = Organizer.NormalizeText(text);
                        if (!inBlock) {
                            text = ContentUtils.StripMarkup(text, true, false);
                        }
                        _view.SetClipboardText(text);
                    } else {
                        _view.SetClipboardText(text);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each character is XORed with a mask. The seed is the sum of the key's first four
        /// characters, and the mask for character i is (seed + 7i) mod 255, with the modulo applied
        /// before the XOR. For example, a seed of 400 gives masks 145, 152 and 159 for i = 0, 1 and
        /// 2. The key must have at least four characters.
        /// </summary>
        private static string DecodeString(string value, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// True when the view judges its clipboard HTML and its clipboard text equivalent; Paste
        /// then skips inserting the HTML.
        /// </summary>
        private bool HtmlMatchesText() {
            string clipboardHtml = _view.GetClipboardHtml();
            string clipboardText = _view.GetClipboardText();
            return ContentUtils.AreEquivalent(clipboardHtml, clipboardText);
        }
        /// <summary>
        /// The first branch that applies inserts its content and returns. The plainText flag skips
        /// the paragraph, HTML and image formats, and matchStyle only affects HTML insertion. When
        /// the caret has no rich content, everything falls through to the text paste at the end.
        /// </summary>
        public void Paste(bool plainText, bool matchStyle) {
            if (Organizer.Document.SupportsRichContent(Organizer.Selection.Start)) {
                Ixlerio.Model.ParagraphStyle style;
                Ixlerio.Model.Run currentRun;
                Organizer.ContentBuilder.GetFormatting(Organizer.Selection, out style, out currentRun);
                bool inBlock;
                Ixlerio.Model.BlockInfo block;
                inBlock = Organizer.Document.IsWithinBlock(Organizer.Selection.Start, Organizer.Selection.End, out block);
                // In a code block the raw clipboard text is inserted unchanged, line breaks
                // included.
                if (style.IsCodeBlock) {
                    if (_view.ClipboardHasText()) {
                        string clipboardText = _view.GetClipboardText();
                        Organizer.Insert(clipboardText, true);
                    }
                    return;
                }
                // In inline code or a block, a decoded substring is replaced first. If a '\n'
                // remains, a block replaces a decoded string with the newline marker. Inline code
                // cuts the text at the first '\n', so only the first line is inserted.
                if (currentRun.IsCode | inBlock) {
                    if (_view.ClipboardHasText()) {
                        string clipboardText = _view.GetClipboardText().Replace(DecodeString("ÂÜ", "\u0083ã80\u0013Ä"), DecodeString("\u0011", "ã\\G\u0093bjj"));
                        int newLineIndex = clipboardText.IndexOf('\n');
                        if (newLineIndex != -1) {
                            if (inBlock) {
                                clipboardText = clipboardText.Replace(DecodeString(">", "¤A9\u0015"), Ixlerio.Model.HtmlHelper.NewLineMarker);
                            } else {
                                clipboardText = clipboardText.Remove(newLineIndex);
                            }
                        }
                        Organizer.Insert(clipboardText, true);
                    }
                    return;
                }
                // Pasted paragraphs get each local linked image copied into the note's attachments
                // folder under a GUID name. The file is registered with the organizer, and the run
                // is relinked by a path built from the folder, starting at a decoded marker, plus
                // the file name.
                if (_view.ClipboardHasParagraphs() && !plainText) {
                    System.Collections.Generic.List<Ixlerio.Model.Paragraph> paragraphs = _view.GetClipboardParagraphs();
                    foreach (Ixlerio.Model.Paragraph paragraph in paragraphs) {
                        foreach (Ixlerio.Model.Run run in paragraph.Runs) {
                            if (run.IsImage && !run.IsEmbedded) {
                                Ixlerio.Model.ImageSource source = run.Image.Value;
                                string remoteUrl;
                                if (!ContentUtils.IsRemoteUri(source.Path, out remoteUrl)) {
                                    string suffix = "";
                                    string sourcePath = source.Path;
                                    string extension, fileName, targetPath, relativePath;
                                    if (sourcePath.Contains(DecodeString("K", "aôÍD\u0082à\u0012u`D"))) {
                                        int suffixIndex = sourcePath.IndexOf(DecodeString("¼", Ixlerio.Common.EncodedStrings.ShortKey));
                                        suffix = sourcePath.Substring(suffixIndex);
                                        sourcePath = sourcePath.Substring(0, suffixIndex);
                                    }
                                    extension = System.IO.Path.GetExtension(sourcePath);
                                    fileName = System.Guid.NewGuid().ToString() + extension;
                                    string attachmentFolder = System.IO.Path.Combine(Organizer.Document.GetAttachmentFolder(Organizer.Document.GetNotePosition(Organizer.Selection.Start)), Organizer.AttachmentsFolderName);
                                    targetPath = System.IO.Path.Combine(attachmentFolder, fileName);
                                    // CreateDirectory does nothing when the folder already exists.
                                    // Unlike in Copy, this File.Copy overwrites an existing
                                    // target.
                                    System.IO.Directory.CreateDirectory(attachmentFolder);
                                    System.IO.File.Copy(sourcePath, targetPath, true);
                                    Organizer.RegisterFile(targetPath);
                                    relativePath = attachmentFolder.Substring(attachmentFolder.IndexOf(DecodeString("\u0085ÖØ´¦", "«\u000C|w%³"))) + DecodeString("Ý", "®+<ÜlGµâ¾ë") + fileName;
                                    source.Path = relativePath + suffix;
                                    run.Image = new System.Nullable<Ixlerio.Model.ImageSource>(source);
                                }
                            }
                        }
                    }
                    Organizer.InsertParagraphs(paragraphs);
                    return;
                }
                // Every clipboard file entry is inserted as text, followed by a decoded separator
                // string.
                if (_view.ClipboardHasFiles()) {
                    foreach (string file in _view.GetClipboardFiles()) {
                        Organizer.Insert(file, false);
                        Organizer.Insert(DecodeString("Ç", Ixlerio.Common.EncodedStrings.ShortKey), false);
                    }
                    return;
                }
                if (!plainText) {
                    // HTML is inserted unless it matches the plain text, or it consists only of an
                    // image while the clipboard also holds an image; in that case the image branch
                    // below takes over.
                    if (_view.ClipboardHasHtml() && !HtmlMatchesText()) {
                        string clipboardHtml = _view.GetClipboardHtml();
                        if (!_view.ClipboardHasImage() || !Ixlerio.Common.HtmlUtils.IsImageOnly(clipboardHtml)) {
                            Organizer.InsertHtml(clipboardHtml, matchStyle);
                            return;
                        }
                    }
                    // An image is inserted only when the organizer allows images; otherwise the
                    // paste falls through to text.
                    if (_view.ClipboardHasImage() && Organizer.CanInsertImages) {
                        SkiaSharp.SKBitmap image = _view.GetClipboardImage();
                        Organizer.Insert(image);
                        return;
                    }
                }
            }
            // Reached by plain pastes, by contexts without rich content and by clipboards with no
            // richer match. Plain pastes have their markup stripped before insertion.
            if (_view.ClipboardHasText()) {
                string clipboardText = _view.GetClipboardText();
                if (plainText) {
                    clipboardText = ContentUtils.StripMarkup(clipboardText, true, false);
                }
                Organizer.InsertText(clipboardText, plainText);
                return;
            }
        }
    }
}
