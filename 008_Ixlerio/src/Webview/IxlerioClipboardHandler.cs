/*
 * Moves editor content between the editor and the clipboard held by the wrapper view. Copy chooses
 * what to copy from the editor state: a code block, a link under the caret, a table selection or
 * ordinary text. It then either writes plain text or builds blocks, HTML and an optional bitmap,
 * copying local images to a temp folder first. Paste checks the clipboard's formats in a fixed
 * priority and hands the content to the organizer, copying pasted local images into the document's
 * image folder. Cut is Copy followed by deleting the selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixlerio.Model;
using SkiaSharp;

namespace Ixlerio.Webview
{
  public class IxlerioClipboardHandler
  {
    private readonly IIxlerioWrapperView _view;

    /// <summary>
    /// Read from the view on each access rather than cached in the handler.
    /// </summary>
    private IIxlerioOrganizer Organizer
    {
      get
      {
        return this._view.Organizer;
      }
    }

    public IxlerioClipboardHandler(IIxlerioWrapperView view)
    {
      this._view = view;
    }

    /// <summary>
    /// Returns false and changes nothing when there is no selection. Otherwise it copies with all
    /// formats, which Copy may narrow to code, and then deletes the selection.
    /// </summary>
    public bool Cut()
    {
      if (!this.Organizer.State.HasSelection)
        return false;
      this.Copy(CopyFormat.All);
      this.Organizer.DeleteSelection(true, false, true);
      return true;
    }

    /// <summary>
    /// Returns false only when there is neither a selection nor a link at the caret. It can change
    /// the editor selection as a side effect: table rows are widened to whole lines, and a link's
    /// label becomes selected.
    /// </summary>
    public bool Copy(CopyFormat format = CopyFormat.All)
    {
      CodeBlockInfo codeBlock;
      bool isInCodeBlock = this.Organizer.Document.IsInCodeBlock(this.Organizer.State.SelectionStart, this.Organizer.State.SelectionEnd, out codeBlock);
      // Code-block content is always copied as plain text, whatever format the caller asked for.
      if (isInCodeBlock)
        format = CopyFormat.Code;
      string linkLabel;
      string linkText;
      IxlerioTextPosition linkStart;
      bool isImageLink;
      this.Organizer.FindLinkAt(this.Organizer.State.Caret, out linkLabel, out linkText, out linkStart, out isImageLink);
      // A link is copied only when nothing is selected, so a selection always wins over the link
      // under the caret.
      bool copyLink = !this.Organizer.State.HasSelection && linkText != null;
      if (!(this.Organizer.State.HasSelection | copyLink))
        return false;
      string text;
      if (copyLink)
        text = linkText;
      else if (this.Organizer.IsTableSelection)
      {
        text = this.Organizer.GetTableSelectionText();
        // Table text is Markdown, so a request for all formats is narrowed to Markdown here. An
        // explicit Html or HtmlSource request stays as it is.
        if (format == CopyFormat.All)
          format = CopyFormat.Markdown;
      }
      else
      {
        // In a multi-line selection, an end that lands in a table row is moved to the row's start
        // or end so no partial row is copied. The widened range is written back to the editor
        // before the text is read.
        if (this.Organizer.State.SelectionStart.Line != this.Organizer.State.SelectionEnd.Line)
        {
          IxlerioTextPosition start = this.Organizer.State.SelectionStart;
          IxlerioTextPosition end = this.Organizer.State.SelectionEnd;
          bool adjusted = false;
          if (this.Organizer.Document.IsTableRow(start.Line))
          {
            start = new IxlerioTextPosition(start.Line, 0);
            adjusted = true;
          }
          if (this.Organizer.Document.IsTableRow(end.Line))
          {
            end = this.Organizer.Document.GetLineEnd(end.Line);
            adjusted = true;
          }
          if (adjusted)
            this.Organizer.SetSelection(start, end, false);
        }
        text = this.Organizer.Document.GetText(this.Organizer.State.SelectionStart, this.Organizer.State.SelectionEnd, true);
      }
      bool allowsRichContent = this.Organizer.Document.AllowsRichContent(this.Organizer.State.SelectionStart);
      // Rich output is built unless the format is Code, which includes every copy made inside a
      // code block.
      if (!(format == CopyFormat.Code) & allowsRichContent)
      {
        if (copyLink)
        {
          // With a label, the offsets 1 and label length + 1 select the label's span, starting one
          // character after linkStart. Without a label, the whole link text is selected from
          // linkStart.
          if (linkLabel != null)
            this.Organizer.SetSelection(IxlerioTextPosition.Offset(linkStart, 1), IxlerioTextPosition.Offset(linkStart, linkLabel.Length + 1), false);
          else
            this.Organizer.SetSelection(linkStart, IxlerioTextPosition.Offset(linkStart, linkText.Length), false);
        }
        List<IxlerioBlock> blocks;
        // Table text has already been converted, so it is parsed again into blocks. Other
        // selections come straight from the model.
        if (this.Organizer.IsTableSelection)
          blocks = MarkdownConverter.ParseBlocks(text);
        else
          blocks = this.Organizer.Model.GetSelectedBlocks(this.Organizer.State);
        this.Organizer.Model.ResolveImagePaths(blocks, this.Organizer.Document.GetBaseDirectory(this.Organizer.State.SelectionStart));
        foreach (IxlerioBlock block in blocks)
        {
          foreach (IxlerioInline inline in block.Inlines)
          {
            if (inline.IsImage && !inline.IsRemote)
            {
              IxlerioImageInfo image = inline.Image.Value;
              // Local images that exist on disk are copied to the clipboard temp folder under a
              // new GUID name with the original extension, so the clipboard refers to the copy.
              // Sources that contain the first marker are skipped.
              if (!image.Source.Contains(DecodeString("\u000E\u0014m", "Hð\tñÌ1EK)")) && File.Exists(image.Source))
              {
                string fragment = "";
                string source = image.Source;
                // When the source contains this marker, the part from the index found on the next
                // line onward is split off. It is added back after the copy's path.
                if (source.Contains(DecodeString("\u001A", "ëÏ´ÈØI=®")))
                {
                  int index = source.IndexOf(DecodeString("Ò", "\u001AóæüûÂ`7"));
                  fragment = source.Substring(index);
                  source = source.Substring(0, index);
                }
                source.Substring(source.IndexOf(DecodeString("\u008DÎÐÌÞ", "(\u0097\u0019Ê1L1¾gI")));
                string extension = Path.GetExtension(source);
                Directory.CreateDirectory(TempFolders.ClipboardFolder);
                string folder = TempFolders.ClipboardFolder;
                Guid guid = Guid.NewGuid();
                string copyPath = Path.Combine(folder, guid.ToString() + extension);
                File.Copy(source, copyPath);
                image.Source = copyPath + fragment;
                inline.Image = new IxlerioImageInfo?(image);
              }
            }
          }
        }
        IxlerioRenderContext context;
        // Markdown lines are joined, converted to HTML relative to the document's base directory,
        // and wrapped for the clipboard.
        string content = string.Join(DecodeString("X", "2$v\u0085È£²s\u0097\u0083tÝV\tHc"), this.Organizer.Model.ToMarkdownLines(blocks, out context));
        content = MarkdownUtilities.ToHtml(content, this.Organizer.Document.GetBaseDirectory(this.Organizer.State.SelectionStart));
        string html = MarkdownConverter.PrepareClipboardHtml(content, null);
        string imagePath = null;
        SKBitmap bitmap = null;
        string singleImage;
        // For a single local image, the text becomes the resolved file path with any part from the
        // marker removed. When loading succeeds, the HTML is dropped in favour of the bitmap. A
        // URL leaves the text and HTML unchanged.
        if (MarkdownUtilities.TryGetSingleImage(text, out singleImage))
        {
          MarkdownUtilities.ForEachImage(text, (index, imageSource) =>
          {
            ImageLoadResult result = ImageLoader.Instance.Load(imageSource, this.Organizer.Document.GetBaseDirectory(this.Organizer.State.SelectionStart));
            string url;
            if (!MarkdownConverter.IsUrl(imageSource, out url))
            {
              imagePath = Path.Combine(this.Organizer.Document.GetBaseDirectory(this.Organizer.State.SelectionStart), imageSource);
              int fragmentIndex = imagePath.IndexOf(DecodeString("5", "äÚeðÈ\u0087ç"));
              if (fragmentIndex != -1)
                imagePath = imagePath.Remove(fragmentIndex);
              text = imagePath;
              if (result.Success)
              {
                bitmap = result.CreateBitmap(result.Width, result.Height);
                result.Release();
                html = null;
              }
            }
          });
        }
        else
        {
          // Otherwise markdown is stripped from the text, unless Markdown was requested or the
          // selection is formatted as code.
          text = this.Organizer.PrepareTextForCopy(text);
          IxlerioBlockFormat blockFormat;
          IxlerioInline inlineFormat;
          this.Organizer.Model.GetSelectionFormatting(this.Organizer.State, out blockFormat, out inlineFormat);
          bool isCode = blockFormat.IsCodeBlock || inlineFormat.IsInlineCode;
          if (format != CopyFormat.Markdown && !isCode)
            text = MarkdownConverter.StripMarkdown(text, true, true);
        }
        // All sets every prepared format, and Html sets only the HTML. HtmlSource puts the HTML
        // source on the clipboard as plain text, and Markdown does the same with the text. Code
        // never reaches this switch.
        switch (format)
        {
          case CopyFormat.All:
            this._view.SetClipboard(blocks, text, html, imagePath, bitmap);
            break;
          case CopyFormat.Html:
            this._view.SetClipboard(null, null, html, null, null);
            break;
          case CopyFormat.HtmlSource:
            this._view.SetText(html);
            break;
          case CopyFormat.Markdown:
            this._view.SetText(text);
            break;
          default:
            throw new Exception(DecodeString("dVZ>=18\u0016\u000C\u0014W=êüêÎØØÊ\u0096", "") + string.Format("{0}", format));
        }
        // The bitmap is created in this method and disposed once the clipboard call returns.
        bitmap?.Dispose();
        return true;
      }
      // This plain-text path serves Code copies and positions that disallow rich content. Inside a
      // code block, tabs become newlines.
      if (isInCodeBlock)
        text = text.Replace('\t', '\n');
      if (allowsRichContent && !isInCodeBlock)
      {
        text = this.Organizer.PrepareTextForCopy(text);
        if (!isInCodeBlock)
          text = MarkdownConverter.StripMarkdown(text, true, false);
        this._view.SetText(text);
      }
      else
        this._view.SetText(text);
      return true;
    }

    /// <summary>
    /// Compares the clipboard's HTML with its plain text. Paste uses this to skip HTML that carries
    /// nothing beyond the text.
    /// </summary>
    private bool IsHtmlEquivalentToText()
    {
      string html = this._view.GetHtml();
      string text = this._view.GetText();
      return MarkdownConverter.HtmlMatchesText(html, text);
    }

    /// <summary>
    /// Each char is XORed with (seed + index * 7) % 255, where seed is the sum of the key's first
    /// four chars truncated to a char. For example, with a seed of 300, the char at index 2 is
    /// XORed with (300 + 14) % 255 = 59. The key needs at least four chars, and running the method
    /// twice with the same key restores the input.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = value.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
      return new string(charArray);
    }

    /// <summary>
    /// Formats are tried in a fixed order and the first match wins: code contexts take raw text,
    /// then editor blocks, files, HTML, images and finally plain text. When the position disallows
    /// rich content, only the plain-text step runs. asPlainText skips blocks, HTML and images, but
    /// the code checks still run first.
    /// </summary>
    public void Paste(bool asPlainText, bool preserveFormatting)
    {
      if (this.Organizer.Document.AllowsRichContent(this.Organizer.State.SelectionStart))
      {
        IxlerioBlockFormat blockFormat;
        IxlerioInline inlineFormat;
        this.Organizer.Model.GetSelectionFormatting(this.Organizer.State, out blockFormat, out inlineFormat);
        CodeBlockInfo codeBlock;
        bool isInCodeBlock = this.Organizer.Document.IsInCodeBlock(this.Organizer.State.SelectionStart, this.Organizer.State.SelectionEnd, out codeBlock);
        // Inside a code block, the clipboard text is inserted unchanged.
        if (blockFormat.IsCodeBlock)
        {
          if (this._view.HasText())
          {
            string text = this._view.GetText();
            this.Organizer.Insert(text, true);
          }
          return;
        }
        if (inlineFormat.IsInlineCode | isInCodeBlock)
        {
          if (this._view.HasText())
          {
            string str = this._view.GetText().Replace("image:///", "");
            int length = str.IndexOf('\n');
            if (length != -1)
            {
              if (isInCodeBlock)
                str = str.Replace(DecodeString("Û", "O?\u0081Áçg\u0096ï&ã"), MarkdownUtilities.CodeLineBreak);
              else
                str = str.Remove(length);
            }
            this.Organizer.Insert(str, true);
          }
          return;
        }
        // Blocks from the view are pasted as blocks. Before that, each existing local image is
        // copied into the document's image folder under a GUID name and registered with the
        // organizer.
        if (this._view.HasBlocks() && !asPlainText)
        {
          List<IxlerioBlock> blocks = this._view.GetBlocks();
          foreach (IxlerioBlock block in blocks)
          {
            foreach (IxlerioInline inline in block.Inlines)
            {
              if (inline.IsImage && !inline.IsRemote)
              {
                IxlerioImageInfo image = inline.Image.Value;
                if (!image.Source.Contains(DecodeString("\u00AD±\u008A", "ðWA\u000E\u0090ë")) && File.Exists(image.Source))
                {
                  string fragment = "";
                  string source = image.Source;
                  if (source.Contains(DecodeString("õ", "¬à\u0082Æ\u000C^â`Àá¬")))
                  {
                    int index = source.IndexOf("#");
                    fragment = source.Substring(index);
                    source = source.Substring(0, index);
                  }
                  string extension = Path.GetExtension(source);
                  string fileName = Guid.NewGuid().ToString() + extension;
                  string folder = Path.Combine(this.Organizer.Document.GetBaseDirectory(this.Organizer.Document.GetRootPosition(this.Organizer.State.SelectionStart)), this.Organizer.ImageFolderName);
                  string path = Path.Combine(folder, fileName);
                  Directory.CreateDirectory(folder);
                  File.Copy(source, path, true);
                  this.Organizer.RegisterImage(path);
                  // The new source is the folder path from the first "Ixlerio" in it onward, then
                  // a separator, the file name and any kept suffix.
                  string relativePath = folder.Substring(folder.IndexOf("Ixlerio")) + DecodeString("h", "Æ\u008D\u0088j\u001B,;Ü4ì") + fileName;
                  image.Source = relativePath + fragment;
                  inline.Image = new IxlerioImageInfo?(image);
                }
              }
            }
          }
          this.Organizer.PasteBlocks(blocks);
          return;
        }
        if (this._view.HasFiles())
        {
          // Each file path is inserted as text, followed by a separator.
          foreach (string file in this._view.GetFiles())
          {
            this.Organizer.Insert(file, false);
            this.Organizer.Insert(DecodeString("²", "ªr[@l"), false);
          }
          return;
        }
        if (!asPlainText)
        {
          // HTML is pasted only when it differs from the plain text. It is also skipped when an
          // image is available and the HTML holds only that image; that case falls through to
          // inserting the bitmap, if the organizer accepts images.
          if (this._view.HasHtml() && !this.IsHtmlEquivalentToText())
          {
            string html = this._view.GetHtml();
            if (!this._view.HasImage() || !HtmlClipboardParser.Default.IsImageOnly(html))
            {
              this.Organizer.PasteHtml(html, preserveFormatting);
              return;
            }
          }
          if (this._view.HasImage() && this.Organizer.CanInsertImages)
          {
            SKBitmap image = this._view.GetImage();
            this.Organizer.Insert(image);
            return;
          }
        }
      }
      // This is the last resort. With asPlainText, markdown is also stripped before the text is
      // pasted.
      if (this._view.HasText())
      {
        string str = this._view.GetText();
        if (asPlainText)
          str = MarkdownConverter.StripMarkdown(str, true, false);
        this.Organizer.PasteText(str, asPlainText);
      }
    }
  }
}
