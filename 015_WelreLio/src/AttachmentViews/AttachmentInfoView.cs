/*
 * A canvas that shows one attachment as a 64-pixel icon with a bold title and detail lines beside
 * it, drawn between thin separator lines at the top and bottom. SetAttachment rebuilds the icon,
 * title and detail list, then queues a redraw. OnDraw lays out the text and sets the view's own
 * HeightRequest from the measured height. Presses go through the panel controller: a context click
 * records the attachment and opens either the read-only or the edit menu, and a double press opens
 * the link or the local file.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Xwt;
using Xwt.Drawing;


namespace WelreLio.AttachmentViews
{
    public class AttachmentInfoView : Canvas
    {
        /// <summary>
        /// Supplies the read-only state and receives the attachment that the context menu acts on.
        /// </summary>
        private AttachmentPanelController controller;
        private WelreLio.Model.Attachment attachment;
        private Image icon;
        private string title;
        private const int IconSize = 64;

        /// <summary>
        /// Lines shown under the title, cleared and rebuilt on each SetAttachment call.
        /// </summary>
        private List<string> details = new List<string>();


        private void OnButtonPressed(object sender, ButtonEventArgs args)
        {
            // Marked handled before any branching, so every press stops here, including single
            // presses that do nothing.
            args.Handled = true;
            if (InputHelper.IsContextMenuClick(args))
            {
                // Set before the menu opens so the menu's actions apply to this attachment.
                controller.ContextAttachment = attachment;
                if (controller.IsReadOnly)
                {
                    AttachmentMenus.ShowReadOnlyMenu(null);
                }
                else
                {
                    AttachmentMenus.ShowEditMenu(null, true);
                }
            }
            else
            {
                // Only exactly two presses open the attachment; a triple press does nothing.
                if (args.MultiplePress == 2)
                {
                    if (attachment.Type == WelreLio.Model.AttachmentInfo.AttachmentType.WebLink)
                    {
                        AttachmentActions.OpenUrl(attachment.Location, true);
                    }
                    else
                    {
                        AttachmentActions.OpenFile(attachment.LocalPath);
                    }
                }
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            ctx.DrawImage(icon, 10d, 10d, 64d, 64d, 1d);
            // The height measured while drawing feeds HeightRequest, so a longer title or more
            // details resize the view on the next layout pass.
            double height = LayoutText(ctx, Bounds, true);
            HeightRequest = height;
            ctx.MoveTo(0d, 0d);
            ctx.LineTo(Bounds.Width, 0.0);
            // The top line sits at y 0 and the bottom line at the full height; both are stroked
            // once below with the same color and width.
            ctx.MoveTo(0.0, Bounds.Height);
            ctx.LineTo(Bounds.Width, Bounds.Height);
            ctx.SetColor(ThemeColors.SeparatorColor);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
        }

        public void SetAttachment(WelreLio.Model.Attachment newAttachment)
        {
            attachment = newAttachment;
            bool isWebLink = newAttachment.Type == WelreLio.Model.AttachmentInfo.AttachmentType.WebLink;
            // The previous icon is disposed before it is replaced, so switching attachments does
            // not keep old images alive.
            if (icon != null)
            {
                icon.Dispose();
                icon = null;
            }
            icon = AttachmentActions.GetIcon(newAttachment, IconSize);
            if (isWebLink)
            {
                title = newAttachment.Name;
            }
            else
            {
                // Non-link titles come from the file name of LocalPath, not from the attachment's
                // Name.
                title = Path.GetFileName(newAttachment.LocalPath);
            }
            details.Clear();
            if (isWebLink)
            {
                details.Add(newAttachment.Location);
            }
            else
            {
                if (newAttachment.Type == WelreLio.Model.AttachmentInfo.AttachmentType.ExternalFile || newAttachment.Type == WelreLio.Model.AttachmentInfo.AttachmentType.ExternalFolder)
                {
                    details.Add(WelreLio.Model.Localization.GetString(DecodeString("¯\u009B\u0098mgh8\\P_SZ(*+;(M#\u001F\u000C\u001Aôãõ÷", "PØ3\u008F,\u0001"), 0, false));
                }
                else if (newAttachment.Type == WelreLio.Model.AttachmentInfo.AttachmentType.InternalFile || newAttachment.Type == WelreLio.Model.AttachmentInfo.AttachmentType.InternalFolder)
                {
                    string folder = newAttachment.LocalPath;
                    // Backslashes are normalised so either separator counts. For example,
                    // a\b\c.txt gives index 3 and keeps a\b from the original string. An index of
                    // 0 or -1 keeps the whole path, so /x stays /x.
                    int lastSlash = folder.Replace('\\', '/').LastIndexOf('/');
                    if (lastSlash > 0)
                    {
                        folder = folder.Substring(0, lastSlash);
                    }
                    details.Add(folder);
                }
                // Size and dates appear only for existing files. An existing directory adds
                // nothing here, and a path that is neither a file nor a directory adds one
                // localized line.
                if (File.Exists(newAttachment.LocalPath))
                {
                    FileInfo fileInfo = new FileInfo(newAttachment.LocalPath);
                    long length = fileInfo.Length;
                    // Size formatting is delegated to the native utilities registered in the
                    // service registry.
                    string sizeText = Platform.ServiceRegistry.Get<WelreLio.Native.INativeClientUtilities>().FormatFileSize(length);
                    details.Add(sizeText);
                    details.Add(WelreLio.Model.Localization.GetString(DecodeString("w$;<7:\u0001E3\rôæíýñÆÄÅ\u0096ò©©½½\u008B\u008C\u0094", "w\u000E¼÷8&Ñ\u001D\r~}"), 0, false) + DecodeString("\u000B\u0018", "øâÂ\u0092^Ú") + WelreLio.Model.DateFormatter.Format(fileInfo.LastWriteTime, true));
                    details.Add(WelreLio.Model.Localization.GetString(DecodeString("õÚµ¾µ¼\u0087Ç±\u0083\u008Agn|vGGD\u0019}7)2.\u0004\u000C", "\u0093µ¶¸¨\u0014"), 0, false) + DecodeString("ÔÕ", "\u0095Ù\tvÀ2\u0014") + WelreLio.Model.DateFormatter.Format(fileInfo.CreationTime, true));
                }
                else if (!Directory.Exists(newAttachment.LocalPath))
                {
                    details.Add(WelreLio.Model.Localization.GetString(DecodeString("\u0091\u0086\u0099\u0082\u0099gb ThWKRPR## u$\0\u001C\u00120êøÕõÔÆË", ""), 0, false));
                }
            }

            QueueDraw();
        }

        /// <summary>
        /// Measures the title and then each detail line at x 84, to the right of the icon (icon at
        /// x 10, 64 wide, plus 10 margin), and draws them only when draw is true. Returns the total
        /// height: at least 74 (the icon's bottom) plus a 10 bottom margin. For example, a title of
        /// 20 and two details of 16 each give 10 + 20 + 32 = 62, raised to 74, so it returns 84.
        /// </summary>
        private double LayoutText(Context ctx, Rectangle bounds, bool draw)
        {
            using TextLayout textLayout = new TextLayout();
            ctx.SetColor(ThemeColors.TextColor);
            double y = 10.0;
            double x = 84.0;
            textLayout.Font = Font.WithWeight(FontWeight.Bold);
            textLayout.Text = title;
            // Leaves a 10-pixel right margin, so the text wraps at the bounds width minus 94.
            textLayout.Width = bounds.Width - x - 10.0;
            if (draw)
            {
                ctx.DrawTextLayout(textLayout, x, y);
            }

            y += textLayout.GetSize().Height;
            // Detail lines go back to the canvas's regular font after the bold title.
            textLayout.Font = Font;
            foreach (string line in details)
            {
                textLayout.Text = line;
                if (draw)
                {
                    ctx.DrawTextLayout(textLayout, x, y);
                }

                y += textLayout.GetSize().Height;
            }

            y = Math.Max(y, 74.0);
            y += 10.0;
            return y;
        }

        public AttachmentInfoView(AttachmentPanelController panelController)
        {
            controller = panelController;
            ButtonPressed += OnButtonPressed;
        }

        /// <summary>
        /// Same XOR scheme as the icon provider: each character is masked with (sum of key[0..3] +
        /// 7 × index) mod 255.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
