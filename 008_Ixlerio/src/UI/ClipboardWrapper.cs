/*
 * Moves content between the organizer's document and the clipboard that the view exposes. Copy
 * chooses its source: the selection, or the word under the caret when nothing is selected. For a
 * formatted copy it builds paragraphs, Markdown, HTML and sometimes a bitmap; for a raw or table
 * copy it builds plain text, then hands the result to the view. Paste checks what the clipboard
 * holds in a fixed order (text for code and tables, then paragraphs, file lists, HTML, images and
 * finally plain text) and inserts the first match through the organizer. Unlinked local images are
 * copied to new GUID-named files in both directions.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SkiaSharp;
using CSharpMath.SkiaSharp;
using System.IO;
using Ixlerio.Model;

namespace Ixlerio.UI
{
    public class ClipboardWrapper
    {
        #region variables
        /// <summary>
        /// Supplies both the clipboard access and the organizer; every Organizer read goes through
        /// it, so the wrapper follows whichever organizer the view currently returns.
        /// </summary>
        private readonly IIxlerioWrapperView _view;

        private IIxlerioOrganizer Organizer
        {
            get
            {
                return _view.Organizer;
            }
        }
        #endregion

        public ClipboardWrapper(IIxlerioWrapperView view)
        {
            _view = view;
        }

        /// <summary>
        /// Returns false and changes nothing when there is no selection. The check matters because
        /// Copy alone would fall back to the word under the caret, which Cut must not delete.
        /// </summary>
        public bool Cut()
        {
            if (Organizer.Selection.HasSelection)
            {
                Copy(CopyFormat.Default);

                Organizer.DeleteSelection(true, false, true);
                return true;
            }
            return false;
        }

        #region input from text view
        /// <summary>
        /// Returns true once something has been placed on the clipboard, and false only when there
        /// is no selection and no word under the caret. The requested format can be overridden: a
        /// table forces Raw, and raw mode turns Default into Text.
        /// </summary>
        public bool Copy(CopyFormat format = CopyFormat.Default)
        {
            // Because of this override, table content never reaches the HTML branch below and is
            // handled only by the plain-text branch.
            bool inTable = Organizer.Document.IsInTable(Organizer.Selection.Start, Organizer.Selection.End, out _);

            if (inTable)
            {
                format = CopyFormat.Raw;
            }

            // The word lookup runs even when there is a selection, but its results are used only
            // when nothing is selected.
            Organizer.GetWordAt(Organizer.Selection.Caret, out string label, out string word, out TextPosition wordStart, out bool isLink);
            bool copyWord = !Organizer.Selection.HasSelection && word != null;

            if (Organizer.Selection.HasSelection || copyWord)
            {
                string text;
                if (copyWord)
                {
                    text = word;
                }
                else if (Organizer.IsRawMode)
                {
                    text = Organizer.GetRawText();
                    if (format == CopyFormat.Default)
                    {
                        format = CopyFormat.Text;
                    }
                }
                else
                {
                    // When a boundary paragraph of a multi-paragraph selection counts as whole,
                    // the selection snaps to that paragraph's start or end. For example,
                    // (2,5)–(4,3) with both ends whole becomes (2,0) to the end of paragraph 4.
                    if (Organizer.Selection.Start.Paragraph != Organizer.Selection.End.Paragraph)
                    {
                        TextPosition start = Organizer.Selection.Start;
                        TextPosition end = Organizer.Selection.End;
                        bool extend = false;
                        if (Organizer.Document.IsWholeParagraph(start.Paragraph))
                        {
                            start = new TextPosition(start.Paragraph, 0);
                            extend = true;
                        }
                        if (Organizer.Document.IsWholeParagraph(end.Paragraph))
                        {
                            end = Organizer.Document.GetParagraphEnd(end.Paragraph);
                            extend = true;
                        }
                        if (extend)
                        {
                            // The selection itself is changed, not just local copies, because
                            // GetText, GetSelectedParagraphs, GetStyleAt and GetFolder below all
                            // read Organizer.Selection.
                            Organizer.Select(start, end, false);
                        }
                    }
                    text = Organizer.Document.GetText(Organizer.Selection.Start, Organizer.Selection.End, true);
                }

                // Whether formatting is supported is decided from the selection start alone.
                bool formatted = Organizer.Document.SupportsFormatting(Organizer.Selection.Start);

                if (format != CopyFormat.Raw && formatted)
                {
                    if (copyWord)
                    {
                        // The word is selected so that GetSelectedParagraphs has a range to read.
                        // With a label, the range skips one character before it: wordStart column
                        // 10 and a label of length 4 select columns 11 to 15.
                        if (label != null)
                        {
                            Organizer.Select(TextPosition.Offset(wordStart, 1), TextPosition.Offset(wordStart, label.Length + 1), false);
                        }
                        else
                        {
                            Organizer.Select(wordStart, TextPosition.Offset(wordStart, word.Length), false);
                        }
                    }

                    List<Paragraph> paragraphs;
                    if (Organizer.IsRawMode)
                    {
                        // Raw mode has no formatter selection to read, so the raw text is parsed
                        // back into paragraphs.
                        paragraphs = TextUtils.ParseMarkdown(text);
                    }
                    else
                    {
                        paragraphs = Organizer.Formatter.GetSelectedParagraphs(Organizer.Selection);
                    }
                    // Absolute paths are needed so that the File.Exists and File.Copy calls below
                    // resolve independently of the current directory.
                    Organizer.Formatter.MakeImagePathsAbsolute(paragraphs, Organizer.Document.GetFolder(Organizer.Selection.Start));

                    foreach (Paragraph paragraph in paragraphs)
                    {
                        foreach (Run imageRun in paragraph.Runs)
                        {
                            // Each unlinked image whose file exists is copied into the temp folder
                            // under a fresh GUID name. Any suffix from the marker onward is split
                            // off before the copy and appended again afterwards, so the clipboard
                            // content points at the temp copy.
                            if (imageRun.IsImage && !imageRun.IsLinked)
                            {
                                ImageInfo image = imageRun.Image.Value;
                                if (!image.Source.Contains(Unscramble("ÊØÑ", "")) && File.Exists(image.Source))
                                {
                                    string query = "";
                                    string source = image.Source;
                                    if (source.Contains(Unscramble("ê", "")))
                                    {
                                        int queryStart = source.IndexOf(Unscramble("\u0099", "ìº\u0007\u000Cª\u0096È"));
                                        query = source.Substring(queryStart);
                                        source = source.Substring(0, queryStart);
                                    }
                                    string extension = Path.GetExtension(source);
                                    // CreateDirectory does nothing if the folder already exists,
                                    // so calling it on every image is harmless.
                                    Directory.CreateDirectory(AppPaths.TempFolder);
                                    string folder = AppPaths.TempFolder;
                                    Guid id = Guid.NewGuid();
                                    string target = Path.Combine(folder, id.ToString() + extension);
                                    File.Copy(source, target);
                                    image.Source = target + query;
                                    imageRun.Image = image;
                                }
                            }
                        }
                    }

                    // The Markdown produced from the adjusted paragraphs is joined, its image
                    // paths are resolved against the document folder, and the result is converted
                    // to HTML.
                    string markdown = string.Join(Unscramble("Ù", "ê\u008F\u0092Æ5'qé"), Organizer.Formatter.ToMarkdown(paragraphs, out _));
                    markdown = MarkdownHelper.ResolveImagePaths(markdown, Organizer.Document.GetFolder(Organizer.Selection.Start));
                    string html = TextUtils.MarkdownToHtml(markdown, null);
                    string imagePath = null;
                    SKBitmap bitmap = null;

                    // For a lone image, the text flavour becomes the image's absolute file path
                    // with any suffix removed. A bitmap image is decoded at full size and its
                    // cache entry released, and HTML is dropped so the clipboard carries the image
                    // rather than markup. For a URL image, only the cache load happens.
                    if (MarkdownHelper.IsSingleImage(text, out string imageMarkdown))
                    {
                        MarkdownHelper.ForEachImage(text, (index, path) =>
                        {
                            ImageEntry entry = ImageCache.Default.Load(path, Organizer.Document.GetFolder(Organizer.Selection.Start));
                            if (!TextUtils.TryGetUrl(path, out string url))
                            {
                                imagePath = Path.Combine(Organizer.Document.GetFolder(Organizer.Selection.Start), path);
                                int queryStart = imagePath.IndexOf(Unscramble("S", "(¾],e\u000CÕ³4%\u009Bq"));
                                if (queryStart != -1)
                                {
                                    imagePath = imagePath.Remove(queryStart);
                                }
                                text = imagePath;
                                if (entry.IsBitmap)
                                {
                                    bitmap = entry.CreateBitmap(entry.Width, entry.Height);
                                    entry.Release();
                                    html = null;
                                }
                            }
                        });
                    }
                    else
                    {
                        // Other content is prepared for the clipboard and escaped, unless the
                        // target is Text or the position is styled as code, where the text is kept
                        // verbatim.
                        text = Organizer.PrepareForClipboard(text);
                        Organizer.Formatter.GetStyleAt(Organizer.Selection, out ParagraphStyle style, out Run run);
                        bool isCode = style.IsCode || run.IsCode;
                        if (format != CopyFormat.Text && !isCode)
                        {
                            text = TextUtils.Escape(text, true, true);
                        }
                    }

                    // Default publishes every flavour. Html publishes only HTML. HtmlSource puts
                    // the HTML markup on the clipboard as plain text. Text publishes plain text.
                    // Raw cannot arrive here because of the condition above, so any other value
                    // throws.
                    switch (format)
                    {
                        case CopyFormat.Default:
                            _view.SetContent(paragraphs, text, html, imagePath, bitmap);
                            break;
                        case CopyFormat.Html:
                            _view.SetContent(null, null, html, null, null);
                            break;
                        case CopyFormat.HtmlSource:
                            _view.SetText(html);
                            break;
                        case CopyFormat.Text:
                            _view.SetText(text);
                            break;
                        default:
                            throw new Exception(Unscramble("", "") + string.Format("{0}", format));
                    }
                    // The bitmap stays null unless the single-image branch created one; it is
                    // disposed right after being handed to the view.
                    bitmap?.Dispose();
                }
                else
                {
                    if (inTable)
                    {
                        // In tables, cell tabs become line breaks, so each cell lands on its own
                        // line.
                        text = text.Replace('\t', '\n');
                    }
                    // Formatted text outside a table is prepared and escaped before copying; table
                    // and unformatted text is copied as it is.
                    if (formatted && !inTable)
                    {
                        text = Organizer.PrepareForClipboard(text);
                        if (!inTable)
                        {
                            text = TextUtils.Escape(text, true, false);
                        }
                        _view.SetText(text);
                    }
                    else
                    {
                        _view.SetText(text);
                    }
                }
                return true;
            }
            return false;
        }
        #endregion

        #region output to text view
        /// <summary>
        /// True when the clipboard's HTML carries nothing beyond its plain text, in which case
        /// Paste skips the HTML path and falls through to text.
        /// </summary>
        private bool HtmlIsPlainText()
        {
            string html = _view.GetHtml();
            string text = _view.GetText();
            return TextUtils.HtmlMatchesText(html, text);
        }

        /// <summary>
        /// plainText skips the paragraph, HTML and image flavours and escapes the text. keepStyle
        /// is passed only to InsertHtml. Documents without formatting support go straight to the
        /// text fallback at the end.
        /// </summary>
        public void Paste(bool plainText, bool keepStyle)
        {
            if (Organizer.Document.SupportsFormatting(Organizer.Selection.Start))
            {
                Organizer.Formatter.GetStyleAt(Organizer.Selection, out ParagraphStyle style, out Run run);

                bool inTable = Organizer.Document.IsInTable(Organizer.Selection.Start, Organizer.Selection.End, out _);

                // Inside a code paragraph, clipboard text is inserted raw. The method returns even
                // when no text is present, so no other flavour is tried.
                if (style.IsCode)
                {
                    if (_view.ContainsText())
                    {
                        string clipboardText = _view.GetText();
                        Organizer.Insert(clipboardText, true);
                    }
                    return;
                }

                // Inline code and table cells accept only single-line input. In a table, line
                // breaks become cell separators; in inline code, the text is cut at the first
                // newline, so "ab\ncd" inserts "ab".
                if (run.IsCode || inTable)
                {
                    if (_view.ContainsText())
                    {
                        string text = _view.GetText().Replace(Unscramble("ÞÐ", "|uns¨]ø\u0082´"), Unscramble("D", "\u0085+ÉÓk\u009Bß}¨ë"));
                        int lineBreak = text.IndexOf('\n');
                        if (lineBreak != -1)
                        {
                            if (inTable)
                            {
                                text = text.Replace(Unscramble("\u001A", "NR\u0019Vãê´"), MarkdownHelper.CellSeparator);
                            }
                            else
                            {
                                text = text.Remove(lineBreak);
                            }
                        }

                        Organizer.Insert(text, true);
                    }
                    return;
                }

                if (_view.ContainsParagraphs() && !plainText)
                {
                    List<Paragraph> paragraphs = _view.GetParagraphs();

                    foreach (Paragraph paragraph in paragraphs)
                    {
                        foreach (Run imageRun in paragraph.Runs)
                        {
                            // Each pasted local image is copied, overwriting any existing file,
                            // into the attachments folder under the document's root. The copy is
                            // registered with the organizer, and its source is rewritten to a
                            // relative name (from the marker in the folder path, plus the GUID
                            // file name) with any suffix kept.
                            if (imageRun.IsImage && !imageRun.IsLinked)
                            {
                                ImageInfo image = imageRun.Image.Value;
                                if (!image.Source.Contains(Unscramble("»§\u00A0", "¯)òµ\u001C")) && File.Exists(image.Source))
                                {
                                    string query = "";
                                    string source = image.Source;
                                    if (source.Contains(Unscramble("C", "»kbÖ¯")))
                                    {
                                        int querysOff = source.IndexOf(Unscramble("\u008F", "·\u008C\u000B]íÅp!Ç\u0007"));
                                        query = source.Substring(querysOff);
                                        source = source.Substring(0, querysOff);
                                    }
                                    string extension = Path.GetExtension(source);
                                    string fileName = Guid.NewGuid().ToString() + extension;
                                    string destSub = Path.Combine(Organizer.Document.GetFolder(Organizer.Document.GetRootPosition(Organizer.Selection.Start)), Organizer.AttachmentsFolderName);
                                    string newPath = Path.Combine(destSub, fileName);
                                    Directory.CreateDirectory(destSub);
                                    File.Copy(source, newPath, true);
                                    Organizer.RegisterFile(newPath);

                                    string newLocalName = destSub.Substring(destSub.IndexOf(Unscramble("\u0091¢¬\u00A0º", "<¶0\u009CO`\u000B\u0008B¢"))) + Unscramble(";", "\u0091\u000B&Q") + fileName;
                                    image.Source = newLocalName + query;
                                    imageRun.Image = image;
                                }
                            }
                        }
                    }

                    Organizer.InsertParagraphs(paragraphs);
                    return;
                }

                // Each dropped file's path is inserted as text, followed by a separator string.
                if (_view.ContainsFileDropList())
                {
                    foreach (string file in _view.GetFileDropList())
                    {
                        Organizer.Insert(file, false);
                        Organizer.Insert(Unscramble("\u00A0", "3Ò\u0015\u008FD\u0015zBfÃD`èWÄ"), false);
                    }
                    return;
                }

                if (!plainText)
                {
                    // HTML wins unless it merely repeats the text. When the clipboard also holds
                    // an image and the HTML is only that single image, HTML is skipped so the
                    // image branch can handle it.
                    if (_view.ContainsHtml() && !HtmlIsPlainText())
                    {
                        string html = _view.GetHtml();
                        if (!_view.ContainsImage() || !HtmlParser.Default.IsSingleImage(html))
                        {
                            Organizer.InsertHtml(html, keepStyle);
                            return;
                        }
                    }

                    // Image pasting also depends on the organizer allowing it; otherwise control
                    // falls through to the text fallback.
                    if (_view.ContainsImage() && Organizer.CanPasteImages)
                    {
                        SKBitmap image = _view.GetImage();
                        Organizer.Insert(image);
                        return;
                    }
                }
            }
            // The fallback for every case not handled above, including documents without
            // formatting support.
            if (_view.ContainsText())
            {
                string text = _view.GetText();
                if (plainText)
                {
                    text = TextUtils.Escape(text, true, false);
                }
                Organizer.PasteText(text, plainText);
            }
        }

        #endregion

        // Simple string scrambling to avoid (some) automated analysis of hardcoded
        // text strings.
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, so the key needs at least
            // four of them; the sum is truncated to a char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7i) mod
                // 255. With a seed of 400, the masks are 145, 152, 159 and so on. XOR with the
                // same mask undoes itself, so one function both scrambles and restores.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
