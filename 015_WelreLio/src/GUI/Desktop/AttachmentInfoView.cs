/*
 * Draws a summary of one attachment: its icon at the top left, a bold title, and detail lines such
 * as location, size and file dates. SetAttachment fills in the icon, title and lines and queues a
 * redraw. OnDraw then paints them, sets HeightRequest to the measured height and strokes separator
 * lines along the top and bottom edges. A context click selects this attachment in the controller
 * and opens the attachment menu, and a double click opens the link or file. SetAttachment must run
 * before the view is drawn or clicked, since both read the state it sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Model;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.GUI.Desktop
{
    public class AttachmentInfoView : Xwt.Canvas
    {
        private AttachmentListController controller;
        private WelreLio.Model.Attachment attachment;
        private Xwt.Drawing.Image icon;
        private string title;
        private const int IconSize = 64;
        /// <summary>
        /// Detail lines shown under the title, rebuilt on every SetAttachment call.
        /// </summary>
        private System.Collections.Generic.List<string> infoLines = new System.Collections.Generic.List<string>();

        public AttachmentInfoView(AttachmentListController controller)
        {
            this.controller = controller;
            this.ButtonPressed += this.OnButtonPressed;
        }

        public void SetAttachment(WelreLio.Model.Attachment attachment)
        {
            this.attachment = attachment;
            bool isWebLink = attachment.Kind == AttachmentTypes.Kind.WebLink;
            // Each call creates a new image, so the previous one is disposed first.
            if (this.icon != null)
            {
                this.icon.Dispose();
                this.icon = null;
            }
            this.icon = AttachmentActions.GetIcon(attachment, IconSize);
            if (isWebLink)
                this.title = attachment.Name;
            else
                this.title = System.IO.Path.GetFileName(attachment.Path);
            this.infoLines.Clear();
            if (isWebLink)
                this.infoLines.Add(attachment.Location);
            else
            {
                if (attachment.Kind == AttachmentTypes.Kind.StoredFile || attachment.Kind == AttachmentTypes.Kind.StoredFolder)
                    this.infoLines.Add(WelreLio.Model.Localization.Translate(Unscramble("", "/\u0011«Xh"), 0, false));
                else if (attachment.Kind == AttachmentTypes.Kind.LinkedFile || attachment.Kind == AttachmentTypes.Kind.LinkedFolder)
                {
                    // Shows the containing folder. Separators are normalized only to find the last
                    // one, and the substring keeps the original ones, so C:\docs\a.pdf gives
                    // C:\docs. With no separator, or one at index 0, the full path stays.
                    var url = attachment.Path;
                    int i = url.Replace('\\', '/').LastIndexOf('/');
                    if (i > 0)
                        url = url.Substring(0, i);
                    this.infoLines.Add(url);
                }
                // Size and dates are shown only for an existing file. An existing folder adds
                // nothing more, and a path that is neither adds one translated line.
                if (System.IO.File.Exists(attachment.Path))
                {
                    var info = new FileInfo(attachment.Path);
                    long len = info.Length;
                    string file_size_text = Platform.Services.Get<WelreLio.Native.INativeClientUtilities>().FormatFileSize(len);
                    this.infoLines.Add(file_size_text);
                    this.infoLines.Add(WelreLio.Model.Localization.Translate(Unscramble("", "Sëf,;\u0086i:t"), 0, false) + Unscramble("C\u00A0", "ÈÈ¥BÂU¾È") + WelreLio.Model.DateFormatter.Format(info.LastWriteTime, true));
                    this.infoLines.Add(WelreLio.Model.Localization.Translate(Unscramble("", "\u009DKrð\u0003"), 0, false) + Unscramble("ýî", "b¬åÒ-³¬f\u001Dâ²") + WelreLio.Model.DateFormatter.Format(info.CreationTime, true));
                }
                else if (!System.IO.Directory.Exists(attachment.Path))
                    this.infoLines.Add(WelreLio.Model.Localization.Translate(Unscramble("Olcd\u007FBI\u001D{5<.55\t\u000E\u001C\r®ÁçùùíÅÅþÐ³£°", "=7½ÏiSt\u009DoªïHGÏ.\u0094ö\u009B\u001E"), 0, false));
            }
            this.QueueDraw();
        }

        void OnButtonPressed(object sender, ButtonEventArgs e)
        {
            e.Handled = true;
            // Every press is marked handled. A context click sets the controller's selected
            // attachment before showing the menu, which is the read-only variant when the
            // controller is read-only.
            if (InputHelper.IsContextClick(e))
            {
                this.controller.SelectedAttachment = this.attachment;
                if (this.controller.IsReadOnly)
                    AttachmentMenu.ShowReadOnly(null);
                else
                    AttachmentMenu.Show(null, true);
            }
            else
            {
                if (e.MultiplePress == 2)
                {
                    if (this.attachment.Kind == AttachmentTypes.Kind.WebLink)
                        AttachmentActions.OpenUrl(this.attachment.Location, true);
                    else
                        AttachmentActions.OpenFile(this.attachment.Path);
                }
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            ctx.DrawImage(this.icon, 10, 10, 64, 64, 1);
            var h = this.LayoutText(ctx, Bounds, true);
            this.HeightRequest = h;
            ctx.MoveTo(0, 0);
            ctx.LineTo(Bounds.Width, 0);
            ctx.MoveTo(0, Bounds.Height);
            ctx.LineTo(Bounds.Width, Bounds.Height);
            ctx.SetColor(ThemeColors.Separator);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
        }

        private double LayoutText(Context ctx, Rectangle bounds, bool draw)
        {
            using (var layout = new TextLayout())
            {
                ctx.SetColor(ThemeColors.Text);
                double y = 10;
                // Text starts at 84, after the 10-pixel margin, the 64-pixel icon and a 10-pixel
                // gap, and wraps 10 pixels short of the right edge.
                var left = 84;
                layout.Font = Font.WithWeight(FontWeight.Bold);
                layout.Text = this.title;
                layout.Width = bounds.Width - left - 10;
                if (draw)
                    ctx.DrawTextLayout(layout, left, y);
                y += layout.GetSize().Height;
                layout.Font = Font;
                foreach (var line in this.infoLines)
                {
                    layout.Text = line;
                    if (draw)
                        ctx.DrawTextLayout(layout, left, y);
                    y += layout.GetSize().Height;
                }
                // The floor of 74 (10 + 64) keeps the view tall enough for the icon. With a
                // 20-pixel title and three 16-pixel lines, y is 78, so 88 is returned after the
                // bottom margin is added.
                y = System.Math.Max(y, 74);
                y += 10;
                return y;
            }
        }

        /// <summary>
        /// Same transform as AttachmentIconProvider.Unscramble: each character i is XORed with (sum
        /// of the key's first four characters + 7·i) % 255.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (num + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
