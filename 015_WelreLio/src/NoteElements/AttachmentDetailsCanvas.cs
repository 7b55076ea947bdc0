/*
 * Renders one attachment as a detail row and handles clicks on it. The row has a 64-pixel icon on
 * the left and, to its right, a bold title followed by a few detail lines. SetAttachment must run
 * before the first draw: it swaps the icon, sets the title, fills _detailLines according to the
 * attachment type and queues a redraw. The detail lines hold a web address, a translated note, the
 * parent directory, or the size and timestamps read from the file system. OnDraw paints from that
 * state through LayoutText, which also returns the height the canvas then requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.NoteElements;

public class AttachmentDetailsCanvas : Canvas
{
    /// <summary>
    /// The list that owns this row; it receives the selection on a context click and decides which
    /// menu is shown.
    /// </summary>
    private AttachmentListView _owner;

    private WelreLio.Model.Attachment _attachment;

    private Image _icon;

    private string _title;

    private const int IconSize = 64;

    /// <summary>
    /// Lines drawn under the title, in order; they are rebuilt from scratch on each SetAttachment
    /// call.
    /// </summary>
    private List<string> _detailLines = new List<string>();

    public AttachmentDetailsCanvas(AttachmentListView owner)
    {
        _owner = owner;
        base.ButtonPressed += OnButtonPressed;
    }

    public void SetAttachment(WelreLio.Model.Attachment attachment)
    {
        _attachment = attachment;
        bool isWebLink = attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.WebLink;
        // Disposes the previous attachment's image before replacing it, so the canvas holds at
        // most one icon at a time.
        if (_icon != null)
        {
            _icon.Dispose();
            _icon = null;
        }
        _icon = AttachmentHelper.GetAttachmentIcon(attachment, IconSize);
        if (isWebLink)
        {
            _title = attachment.Name;
        }
        else
        {
            _title = Path.GetFileName(attachment.FilePath);
        }
        _detailLines.Clear();
        if (isWebLink)
        {
            _detailLines.Add(attachment.Location);
        }
        else
        {
            if (attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.InternalFile || attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.InternalFolder)
            {
                _detailLines.Add(WelreLio.Model.Strings.Translate(DecodeString("", "\u0094I@F:<Ï×)«"), 0, false));
            }
            else if (attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.ExternalFile || attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.ExternalFolder)
            {
                string directory = attachment.FilePath;
                // Backslashes are normalised only for the search; the substring is cut from the
                // original path, so "C:\docs\a.txt" yields "C:\docs". An index of 0 or -1 (only a
                // leading separator, or none) keeps the whole path.
                int separatorIndex = directory.Replace('\\', '/').LastIndexOf('/');
                if (separatorIndex > 0)
                {
                    directory = directory.Substring(0, separatorIndex);
                }
                _detailLines.Add(directory);
            }
            // Size and dates are added only when the path is an existing file. An existing folder
            // adds nothing more, and a path that is neither a file nor a folder adds one further
            // translated line.
            if (File.Exists(attachment.FilePath))
            {
                FileInfo fileInfo = new FileInfo(attachment.FilePath);
                long length = fileInfo.Length;
                string sizeText = ClientServices.Locator.Get<WelreLio.Platform.INativeClientUtilities>().FormatFileSize(length);
                _detailLines.Add(sizeText);
                _detailLines.Add(WelreLio.Model.Strings.Translate(DecodeString("µet}t{F\u0004pLK'.<6\u0007\u0007\u0004Y3êèúüÈÍË", "\u0090m\u0084vc~·'"), 0, false) + DecodeString("|m", "\u001C]Ñú\nÛ") + WelreLio.Model.DateFormatter.FormatDate(fileInfo.LastWriteTime, arg_direct: true));
                _detailLines.Add(WelreLio.Model.Strings.Translate(DecodeString("", "zÓàÞó¹¨ï/Á\u0088"), 0, false) + DecodeString("\u009D\u008E", "") + WelreLio.Model.DateFormatter.FormatDate(fileInfo.CreationTime, arg_direct: true));
            }
            else if (!Directory.Exists(attachment.FilePath))
            {
                _detailLines.Add(WelreLio.Model.Strings.Translate(DecodeString("", ""), 0, false));
            }
        }
        // Repaints so that the new icon and lines appear; OnDraw reads only the fields set above.
        QueueDraw();
    }

    private void OnButtonPressed(object sender, ButtonEventArgs args)
    {
        // Every press is marked handled, including single left clicks, which trigger nothing here.
        args.Handled = true;
        if (MouseHelper.IsContextClick(args))
        {
            // The selection is set before the menu opens because the menu calls receive no
            // attachment argument.
            _owner.SelectedAttachment = _attachment;
            if (_owner.IsAttachmentMenuMode)
            {
                ContextMenus.ShowAttachmentMenu(null);
            }
            else
            {
                ContextMenus.ShowContextMenu(null, arg_direct: true);
            }
        }
        else if (args.MultiplePress == 2)
        {
            // A double press opens the target: web links by their Location, all other types by
            // FilePath.
            if (_attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.WebLink)
            {
                AttachmentHelper.OpenUrl(_attachment.Location, arg_direct: true);
            }
            else
            {
                AttachmentHelper.OpenFile(_attachment.FilePath);
            }
        }
    }

    /// <summary>
    /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the key's first four
    /// characters, truncated to 16 bits. The key must therefore have at least four characters.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    protected override void OnDraw(Context context, Rectangle dirtyRect)
    {
        context.DrawImage(_icon, 10.0, 10.0, 64.0, 64.0);
        double num = LayoutText(context, base.Bounds, draw: true);
        // The canvas sizes itself from the text it has just drawn, so a longer detail list raises
        // the requested height.
        base.HeightRequest = num;
        context.MoveTo(0.0, 0.0);
        context.LineTo(base.Bounds.Width, 0.0);
        // Separator lines along the top and bottom edges are stroked together by the single Stroke
        // call.
        context.MoveTo(0.0, base.Bounds.Height);
        context.LineTo(base.Bounds.Width, base.Bounds.Height);
        context.SetColor(Theme.SeparatorColor);
        context.SetLineWidth(0.5);
        context.Stroke();
    }

    /// <summary>
    /// Starts at y = 10 and adds each laid-out line's height; the text column starts at x = 84, to
    /// the right of the icon's 10 + 64 + 10. For example, a 20-high title and two 18-high lines
    /// give 10 + 20 + 36 = 66. That is raised to 74, the icon's bottom edge, and 84 is returned
    /// after the 10 margin.
    /// </summary>
    private double LayoutText(Context context, Rectangle bounds, bool draw)
    {
        using (TextLayout textLayout = new TextLayout())
        {
            context.SetColor(Theme.TextColor);
            double num = 10.0;
            double num2 = 84.0;
            textLayout.Font = base.Font.WithWeight(FontWeight.Bold);
            textLayout.Text = _title;
            textLayout.Width = bounds.Width - num2 - 10.0;
            if (draw)
            {
                context.DrawTextLayout(textLayout, num2, num);
            }
            num += textLayout.GetSize().Height;
            // Detail lines keep the title's wrap width but switch back to the regular font.
            textLayout.Font = base.Font;
            foreach (string item in _detailLines)
            {
                textLayout.Text = item;
                if (draw)
                {
                    context.DrawTextLayout(textLayout, num2, num);
                }
                num += textLayout.GetSize().Height;
            }
            num = Math.Max(num, 74.0);
            num += 10.0;
            return num;
        }
    }
}
