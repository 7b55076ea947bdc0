/*
 * Copies the organizer's selection, or the word under the caret when nothing is selected, to the
 * wrapped view's clipboard, and pastes clipboard content back into the organizer. Both directions
 * use only the view's clipboard accessors and the organizer the view exposes. Inside a container,
 * Copy builds item blocks, copies referenced local files into the temp folder and produces text,
 * html, path and image forms. Paste copies files referenced by clipboard blocks into the
 * container's data folder before handing the blocks over. Outside a container both directions fall
 * back to plain text, and several separator strings come from the private Decode helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixlerio.Editor;
using Ixlerio.Html;
using SkiaSharp;

namespace Ixlerio.Import
{
    //Handle copying the selection to the clipboard and pasting clipboard content as text, html, images, files or items
    public class ImportHtml
    {
        private readonly IIxlerioWrapperView ixlerio_view;

        /// <summary>
        /// Read through the view on every access, so each call sees whatever organizer the view
        /// holds at that moment.
        /// </summary>
        private IIxlerioOrganizer organizer => ixlerio_view.Organizer;

        public ImportHtml(IIxlerioWrapperView view)
        {
            ixlerio_view = view;
        }

        /// <summary>
        /// Returns false and leaves the clipboard untouched when there is no selection; otherwise
        /// it runs a Default copy and then refreshes the organizer.
        /// </summary>
        public bool CopySelection()
        {
            if(organizer.Selection.HasSelection)
            {
                Copy(CopyMode.Default);
                organizer.Update(true,false,true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true whenever there is a selection or a word at the caret, and false with no
        /// clipboard change otherwise.
        /// </summary>
        public bool Copy(CopyMode mode = CopyMode.Default)
        {
            string text;
            string path;
            SKBitmap image;
            string html;
            string prefix;
            string word;
            TextPosition wordStart;
            bool found;
            TextRange range;

            // When the document reports the selection as multi-line, this overrides any mode the
            // caller passed.
            var isMultiLine = organizer.Document.IsMultiLine(organizer.Selection.Start, organizer.Selection.End, out range);
            if (isMultiLine)
            {
                mode = CopyMode.MultiLine;
            }

            // Of the values GetWordAt fills in, only prefix, word and wordStart are used below.
            organizer.GetWordAt(organizer.Selection.Caret, out prefix, out word, out wordStart, out found);
            // The word under the caret is copied only when nothing is selected; an existing
            // selection always takes precedence.
            var isCopyingWord = !organizer.Selection.HasSelection && word != null;
            if (organizer.Selection.HasSelection || isCopyingWord)
            {
                bool isInContainer;
                if (isCopyingWord)
                {
                    text = word;
                } else if (organizer.IsMarkdown)
                {
                    //If it's markdown, we take the markdown text as it is
                    text = organizer.GetMarkdown();

                    // Markdown replaces only Default, so an explicit Html or HtmlText request
                    // still holds.
                    if (mode == CopyMode.Default)
                        mode = CopyMode.Markdown;
                } else
                {
                    // In a selection that spans lines, an item line at either end is widened to
                    // the whole line, from column 0 at the start or to the line end at the end.
                    // The selection is changed only if one of the ends moved, and the text is then
                    // read from the possibly widened selection.
                    if (organizer.Selection.Start.Line != organizer.Selection.End.Line)
                    {
                        var begin = organizer.Selection.Start;
                        var end = organizer.Selection.End;
                        var p = false;

                        if (organizer.Document.IsItemLine(begin.Line))
                        {
                            begin = new TextPosition(begin.Line, 0);
                            p = true;
                        }

                        if (organizer.Document.IsItemLine(end.Line))
                        {
                            end = organizer.Document.GetLineEnd(end.Line);
                            p = true;
                        }

                        if (p)
                        {
                            organizer.Select(begin, end, false);
                        }
                    }

                    text = organizer.Document.GetText(organizer.Selection.Start, organizer.Selection.End, true);
                }

                // Taken from the possibly widened selection start, because Select above may have
                // moved it.
                isInContainer = organizer.Document.IsInContainer(organizer.Selection.Start);
                // The block-based copy runs only for a container selection that is not in
                // MultiLine mode; everything else takes the plain-text branch at the end.
                if (mode != CopyMode.MultiLine && isInContainer)
                {
                    // When copying a word, the selection is replaced first. With a prefix it spans
                    // offsets 1 to prefix.Length + 1 from wordStart, so a three-character prefix
                    // selects offsets 1 to 4. Without a prefix it covers the whole word.
                    if (isCopyingWord)
                    {
                        if (prefix != null)
                        {
                            organizer.Select(TextPosition.Offset(wordStart, 1), TextPosition.Offset(wordStart, prefix.Length + 1), false);
                        }
                        else
                        {
                            organizer.Select(wordStart, TextPosition.Offset(wordStart, word.Length), false);
                        }
                    }

                    List<ItemBlock> blocks;
                    // For markdown the blocks are parsed from the text read above; otherwise they
                    // come from the item model for the current selection.
                    if (organizer.IsMarkdown)
                    {
                        blocks = TextUtils.ParseMarkdown(text);
                    }
                    else
                    {
                        blocks = organizer.Items.GetSelectedBlocks(organizer.Selection);
                    }

                    organizer.Items.ResolvePaths(blocks, organizer.Document.GetFolder(organizer.Selection.Start));

                    string url;
                    foreach (var block in blocks)
                    {
                        foreach (var item in block.Items)
                        {
                            // Only non-link elements whose path is not a URL get a file copy;
                            // links and URL paths pass through unchanged.
                            if (item.HasElement && !item.IsLink)
                            {
                                var elt = item.Element.Value;

                                if (!TextUtils.IsUrl(elt.Path, out url))
                                {
                                    var optionalPart = "";
                                    var filePath = elt.Path;
                                    // Everything from the first json_sep onward is kept as
                                    // optionalPart and put back after the copy. For example,
                                    // "a.png" followed by the separator and "x" copies "a.png" and
                                    // keeps the separator plus "x" as the suffix.
                                    if (filePath.Contains(ClipboardConstants.json_sep))
                                    {
                                        var iii = filePath.IndexOf(ClipboardConstants.json_sep);
                                        optionalPart = filePath.Substring(iii);
                                        filePath = filePath.Substring(0, iii);
                                    }

                                    filePath.Substring(filePath.IndexOf(Decode("\u0090¡\u00AD§»", "²3Z~\u0099\u007F\"²B¢")));

                                    // The file is copied into the temp folder under a new GUID
                                    // name that keeps the extension, so the clipboard refers to
                                    // the copy. If the source file is missing, File.Copy throws
                                    // and the exception leaves Copy.
                                    var extension = Path.GetExtension(filePath);
                                    var tempFolder = AppPaths.TempFolder;
                                    var id = Guid.NewGuid();
                                    var targetFile = Path.Combine(tempFolder, id.ToString() + extension);
                                    File.Copy(filePath, targetFile);

                                    // The changed element is written back to the item, so the
                                    // blocks passed to SetClipboard carry the temp path.
                                    elt.Path = targetFile + optionalPart;
                                    item.Element = elt;
                                }
                            }
                        }
                    }

                    TextRange linesRange;
                    // The item lines are joined with a decoded separator and encoded against the
                    // selection's folder before they are turned into html.
                    var lines = string.Join(Decode("þ", "\u009C\u001B\u000F.ù"), organizer.Items.ToLines(blocks, out linesRange));
                    lines = ClipboardFormat.Encode(lines, organizer.Document.GetFolder(organizer.Selection.Start));
                    html = TextUtils.ToHtml(lines, null);

                    // Only the file-list branch below sets path and image; for every other
                    // selection they stay null.
                    path = null;
                    image = null;

                    string fileList;
                    // For a file list, each line is parsed as an entry. Each non-URL line becomes
                    // a path under the selection's folder, cut at the first occurrence of a
                    // decoded marker, and that path replaces text. The last such line therefore
                    // decides path and text, and a line whose entry has an image also loads a
                    // bitmap and clears html.
                    if (ClipboardFormat.IsFileList(text, out fileList))
                    {
                        ClipboardFormat.ForEachLine(text, new Action<int, string>((index, line) =>
                        {
                            var entry = ClipboardEntryParser.Default.Parse(line, organizer.Document.GetFolder(organizer.Selection.Start));

                            string lineUrl;
                            if (!TextUtils.IsUrl(line, out lineUrl))
                            {
                                path = Path.Combine(organizer.Document.GetFolder(organizer.Selection.Start), line);
                                var i = path.IndexOf(Decode("þ", "3¹È(Z\u0019\u0002§Èìè\u0014ó"));
                                if (i != -1)
                                {
                                    path = path.Remove(i);
                                }

                                text = path;
                                if (entry.HasImage)
                                {
                                    image = entry.LoadImage(entry.Width, entry.Height);
                                    entry.Release();
                                    html = null;
                                }
                            }
                        }));
                    }
                    else
                    {
                        // When the first selected line is the document's first, or the last
                        // selected item is the last, the text stays unescaped; Markdown mode is
                        // never escaped.
                        text = organizer.NormalizeText(text);

                        TextLine firstLine;
                        TextItem lastItem;
                        organizer.Items.GetBounds(organizer.Selection, out firstLine, out lastItem);
                        var isAtBounds = firstLine.IsFirst || lastItem.IsLast;

                        //Last apply escaping
                        if (mode != CopyMode.Markdown && !isAtBounds)
                            text = TextUtils.Escape(text, true, true);
                    }

                    // Default sends every form, including blocks. Html sends html alone. HtmlText
                    // puts the html markup on the clipboard as plain text, and Markdown sends only
                    // the text. MultiLine cannot reach this point, and any other value throws with
                    // the mode name in the message.
                    switch (mode)
                    {
                        case CopyMode.Default:
                            ixlerio_view.SetClipboard(blocks, text, html, path, image);
                            break;
                        case CopyMode.Html:
                            ixlerio_view.SetClipboard(null, null, html, null, null);
                            break;
                        case CopyMode.HtmlText:
                            ixlerio_view.SetClipboardText(html);
                            break;
                        case CopyMode.Markdown:
                            ixlerio_view.SetClipboardText(text);
                            break;
                        default:
                            throw new Exception(ClipboardConstants.empty + $"{mode}");
                    }

                    // The image is null unless a file-list line carried one.
                    image?.Dispose();
                }
                else
                {
                    // Reached for MultiLine mode or outside a container; in a multi-line
                    // selection, tabs become newlines.
                    if (isMultiLine)
                    {
                        text = text.Replace('\t', '\n');
                    }
                    // This holds only when the caller passed MultiLine for a selection the
                    // document does not treat as multi-line; the text is then normalized and
                    // escaped like a single container line.
                    if (isInContainer && !isMultiLine)
                    {
                        text = organizer.NormalizeText(text);
                        if(!isMultiLine)
                            text = TextUtils.Escape(text, true, false);
                        ixlerio_view.SetClipboardText(text);
                    } else
                    {
                        ixlerio_view.SetClipboardText(text);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Paste uses this to skip html that adds nothing beyond the plain text.
        /// </summary>
        private bool IsClipboardHtmlSameAsText()
        {
            string html = ixlerio_view.GetClipboardHtml();
            string text = ixlerio_view.GetClipboardText();

            return TextUtils.AreEquivalent(html, text);
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, wrapped to a char, so the key
        /// needs at least four characters and the rest are ignored. Each character is XORed with
        /// (seed + i * 7) % 255, because % binds tighter than ^. With a seed of 100, the character
        /// at index 2 is XORed with 114.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void Paste(bool asPlainText, bool useDiplomatForClipboard)
        {
            // Outside a container, only the text fallback at the end of the method runs.
            if (organizer.Document.IsInContainer(organizer.Selection.Start))
            {
                TextLine begin;
                TextItem end;
                organizer.Items.GetBounds(organizer.Selection, out begin, out end);

                bool e;
                TextRange range;
                e = organizer.Document.IsMultiLine(organizer.Selection.Start, organizer.Selection.End, out range);

                // When the selection starts at the first line, only the raw clipboard text is
                // inserted and every later branch is skipped.
                if (begin.IsFirst)
                {
                    if (ixlerio_view.HasClipboardText())
                    {
                        var str = ixlerio_view.GetClipboardText();
                        organizer.Insert(str, true);
                    }

                    return;
                }

                // At the last item, or in a multi-line selection, only text is pasted after one
                // decoded substitution. If that text has a newline, a multi-line selection maps
                // another decoded string to ClipboardFormat.LineSeparator; otherwise everything
                // from the first newline on is dropped.
                if(end.IsLast || e)
                {
                    if(ixlerio_view.HasClipboardText())
                    {
                        var tx = ixlerio_view.GetClipboardText().Replace(Decode("t\u008A", "g\u001D&Îª]úµÎ/fÒ\u001E\u008D"), Decode("8", "ê7ë$û\u0092\u00A0Ãp5¨\u0087ùe"));

                        var lineSeparatorPos = tx.IndexOf('\n');
                        if (lineSeparatorPos != -1)
                        {
                            if (e)    //Multi selection
                            {
                                tx = tx.Replace(Decode("Æ", "\u0016Ë\u008A`pSzÙl\u00ADý"), ClipboardFormat.LineSeparator);
                            }
                            else //Keep only the first line
                            {
                                tx = tx.Remove(lineSeparatorPos);
                            }
                        }

                        organizer.Insert(tx, true);
                    }

                    return;
                }

                // Each local, non-link element file is copied into the data folder beside the
                // container start under a GUID name, with overwrite on, and registered with the
                // organizer. Its path is then rewritten to start at db_path, plus a decoded
                // separator, the id and the kept suffix. The folder must contain db_path, because
                // IndexOf returns -1 otherwise and Substring throws.
                if(ixlerio_view.HasClipboardBlocks() && !asPlainText)
                {
                    var selectedDocuments = ixlerio_view.GetClipboardBlocks();

                    foreach(var p in selectedDocuments)
                    {
                        foreach(var item in p.Items)
                        {
                            if(item.HasElement && !item.IsLink)
                            {
                                var elt = item.Element.Value;

                                string url;
                                if (!TextUtils.IsUrl(elt.Path, out url))
                                {
                                    var optionalPart = "";
                                    var filePath = elt.Path;
                                    if (filePath.Contains(Decode("\u0095", "¨R\u0001º\r")))
                                    {
                                        var iii = filePath.IndexOf(Decode("9", "\u000Ej^CsøE%¢"));
                                        optionalPart = filePath.Substring(iii);
                                        filePath = filePath.Substring(0, iii);
                                    }

                                    var extension = Path.GetExtension(filePath);

                                    var id = Guid.NewGuid().ToString() + extension;
                                    var fileFolder = Path.Combine(organizer.Document.GetFolder(organizer.Document.GetContainerStart(organizer.Selection.Start)), organizer.DataFolderName);
                                    var targetFile = Path.Combine(fileFolder, id);
                                    Directory.CreateDirectory(fileFolder);
                                    File.Copy(filePath, targetFile,true); //Overwrite with updated status

                                    organizer.RegisterFile(targetFile);

                                    var subPart = fileFolder.Substring(fileFolder.IndexOf(ClipboardConstants.db_path)) + Decode("è", "\n\u0008w>\u009E¦¸¦Î`J") + id;

                                    elt.Path = subPart + optionalPart;

                                    item.Element = elt;
                                }
                            }
                        }
                    }

                    organizer.PasteBlocks(selectedDocuments);
                    return;
                }

                // Each clipboard file path is inserted followed by a decoded separator string.
                if(ixlerio_view.HasClipboardFiles())
                {
                    foreach(var p in ixlerio_view.GetClipboardFiles())
					{
                        organizer.Insert(p, false);
                        organizer.Insert(Decode("0", "¯\u001D¾®¯mì¢¹\u0096X«Ä±"), false);
                    }
                    return;
                }

                // Html wins unless it matches the text, or unless it holds only an image while a
                // clipboard image exists, in which case the image path below is tried.
                if(!asPlainText)
                {
                    if (ixlerio_view.HasClipboardHtml() && !IsClipboardHtmlSameAsText())
                    {
                        var str = ixlerio_view.GetClipboardHtml();
                        if (!ixlerio_view.HasClipboardImage() || !HtmlUtils.IsImageOnly(str))
                        {
                            organizer.PasteHtml(str, useDiplomatForClipboard);
                            return;
                        }
                    }

                    // The image is pasted only if the organizer allows images; otherwise control
                    // falls through to text.
                    if (ixlerio_view.HasClipboardImage() && organizer.CanPasteImage)
                    {
                        //Fetch image
                        var image = ixlerio_view.GetClipboardImage();

                        //Paste it
                        organizer.Insert(image);
                        return;
                    }
                }
            }

            // When the clipboard has no text, Paste does nothing. In plain-text mode the text is
            // escaped before it is pasted.
            if (ixlerio_view.HasClipboardText())
            {
                var str = ixlerio_view.GetClipboardText();
                if (asPlainText)
                {
                    str = TextUtils.Escape(str, true, false);
                }

                organizer.PasteText(str, asPlainText);
                return;
            }
        }
    }
}
