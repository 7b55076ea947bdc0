/*
 * Shows one attachment as a canvas: its icon on the left, a bold title, and detail lines such as
 * location, size and timestamps, with a separator line above and below. SetAttachment rebuilds the
 * title and detail lines and queues a redraw. OnDraw then draws the icon, lays out the text
 * through LayoutText and sets the canvas height from the measured text. Button presses open a
 * context menu through the owning panel or open the attachment on double press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Xwt.Drawing;
using WelreLio.Model;
using Xwt;
using WelreLio.Desktop;

using Math = System.Math;

namespace WelreLio.Canvases
    {
        public class AttachmentInfoCanvas : Canvas
            {
            /// <summary>
            /// The panel that hosts this canvas; it receives the selection before a context menu
            /// opens and decides whether that menu is read-only.
            /// </summary>
            private AttachmentsPanel owner;
            private WelreLio.Model.Attachment attachment;
            private Image icon;
            private string title;
            private const int IconSize = 64;
            /// <summary>
            /// Lines drawn under the title in regular weight, in insertion order; rebuilt on each
            /// SetAttachment call.
            /// </summary>
            private List<string> detailLines = new List<string>();
            public AttachmentInfoCanvas(AttachmentsPanel ownerPanel)
                {
                owner = ownerPanel;
                this.ButtonPressed += new EventHandler<ButtonEventArgs>(OnButtonPressed);
                }
            public void SetAttachment(WelreLio.Model.Attachment newAttachment)
                {
                attachment = newAttachment;
                bool isWebLink = newAttachment.Type == Model.AttachmentInfo.AttachmentType.WebLink;
                // Disposes the previous icon before replacing it, so switching attachments does
                // not keep old images alive.
                if (icon != null)
                    {
                    icon.Dispose();
                    icon = null;
                    }
                icon = AttachmentHelper.GetIcon(newAttachment, IconSize);
                if (isWebLink)
                    {
                    title = newAttachment.Name;
                    }
                else
                    {
                    // Non-link attachments show only the file name from FilePath, not its
                    // directory.
                    title = System.IO.Path.GetFileName(newAttachment.FilePath);
                    }
                detailLines.Clear();
                if (isWebLink)
                    {
                    detailLines.Add(newAttachment.Location);
                    }
                else
                    {
                    if (newAttachment.Type == Model.AttachmentInfo.AttachmentType.InternalFile ||
                        newAttachment.Type == Model.AttachmentInfo.AttachmentType.InternalFolder)
                        {
                        detailLines.Add(Model.Strings.Get(Decode("ëßÜ¨¤µ÷¡\u0093\u009A\u0094\u009FlfwwT\tg[H&8?93", "_Éæ\u009F¿\u0013ÜeÑv"), 0, false));
                        }
                    else if (newAttachment.Type == Model.AttachmentInfo.AttachmentType.ExternalFile ||
                        newAttachment.Type ==
                        Model.AttachmentInfo.AttachmentType.ExternalFolder)
                        {
                        string folder = newAttachment.FilePath;
                        // Backslashes are turned into slashes only for the search; both strings
                        // have the same length, so the index is valid on the original path. A
                        // separator at index 0, or no separator, leaves the full path in place.
                        int lastSeparator =
                            folder.Replace('\\', '/').LastIndexOf('/');
                        if (lastSeparator > 0)
                            {
                            folder = folder.Substring(0, lastSeparator);
                            }

                        detailLines.Add(folder);
                        }

                    // Size and both timestamps are added only for an existing file. An existing
                    // directory adds no line, and a path that is neither adds a single localized
                    // line.
                    if (System.IO.File.Exists(newAttachment.FilePath))
                        {
                        System.IO.FileInfo fileInfo =
                            new System.IO.FileInfo(newAttachment.FilePath);
                        long fileLength = fileInfo.Length;
                        // The file size is formatted by the native client utilities service.
                        string fileSize = DesktopPlatform.Services.Get<WelreLio.Native.INativeClientUtilities>()
                            .FormatFileSize(fileLength);
                        detailLines.Add(fileSize);
                        detailLines.Add(
                            Model.Strings.Get(Decode(
                                                   "½\u0092\u008Duls~\u000ChDC_&$>?\u000F\u001CA;\u0012àâôðÅÃ",
                                                   "í£N\u0011-³\u009A"),
                                0, false) + Decode("eF", "") +
                            WelreLio.Model.DateFormatter.Format(
                                fileInfo.LastWriteTime, true));
                        detailLines.Add(
                            Model.Strings.Get(Decode(
                                "îÏÂËÞ¡¨ú\u009A\u0096\u009D\u0091\u0094\u0096khzo\u000CjBR_1)7",
                                ""),
                            0, false) + Decode("C\u00A0", "XÜ%\u001F¶\u007F") +
                            WelreLio.Model.DateFormatter.Format(
                                fileInfo.CreationTime, true));
                        }
                    else if (!Directory.Exists(newAttachment.FilePath))
                        {
                        detailLines.Add(
                            Model.Strings.Get(Decode(
                                                   "¶fybyxC\u0003uO6(3?3\0\u0002\u0007TÇáãóÓËßôÖµ©ª", ""), 0,
                                false));
                        }
                    }

                // The new text is only laid out in OnDraw, which also updates the height.
                this.QueueDraw();
                }
            private void OnButtonPressed(object sender, ButtonEventArgs args)
                {
                // Every press is marked handled, including single presses that do nothing else.
                args.Handled = true;
                if (InputHelper.IsContextMenuClick(args))
                    {
                    // Selection is set on the owner before the menu is shown, so the menu acts on
                    // this attachment.
                    owner.SelectedAttachment = attachment;
                    if (owner.IsReadOnly)
                        {
                        AttachmentMenu.ShowReadOnlyMenu(null);
                        }
                    else
                        {
                        AttachmentMenu.ShowMenu(null, true);
                        }

                    return;
                    }
                else if (args.MultiplePress == 2)
                    {
                    if (attachment.Type == Model.AttachmentInfo.AttachmentType.WebLink)
                        {
                        AttachmentHelper.OpenUrl(attachment.Location, true);
                        }
                    else
                        {
                        AttachmentHelper.OpenFile(attachment.FilePath);
                        }

                    }
                }
            protected override void OnDraw(Context context, Rectangle dirtyRect)
                {
                context.DrawImage(icon, 10d, 10d, IconSize, IconSize, 1.0d);
                double height = LayoutText(context, Bounds, true);
                // The height comes from laying out the text during drawing, so a changed height
                // only takes effect after this draw.
                HeightRequest = height;
                ((DrawingPath)context).MoveTo(0, 0);
                ((DrawingPath)context).LineTo(Bounds.Width, 0);
                ((DrawingPath)context).MoveTo(0, Bounds.Height);
                ((DrawingPath)context).LineTo(Bounds.Width, Bounds.Height);
                context.SetColor(Theme.SeparatorColor);
                context.SetLineWidth(0.5);
                context.Stroke();
                }
            /// <summary>
            /// Text starts at x = 84 (a 10 margin, the 64 icon and a 10 gap) and wraps 10 short of
            /// the right edge. The result is at least the icon's bottom at 74, plus a 10 margin.
            /// For example, a 20-high title and two 16-high lines give 10 + 20 + 32 = 62, raised to
            /// 74, and 84 is returned. When draw is false it only measures.
            /// </summary>
            private double LayoutText(Context context, Rectangle bounds, bool draw)
                {
                using (TextLayout layout = new TextLayout())
                    {
                    context.SetColor(Theme.TextColor);
                    double y = 10d;
                    double x = 84d;
                    // The title is bold; the font is then reset to the canvas font for the detail
                    // lines, which reuse the same layout and width.
                    layout.Font = Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
                    layout.Text = title;
                    layout.Width = bounds.Width - x - 10;
                    if (draw)
                        {
                        context.DrawTextLayout(layout, x, y);
                        }

                    y += layout.GetSize().Height;
                    layout.Font = Font;
                    foreach (string line in detailLines)
                        {
                        layout.Text = line;
                        if (draw)
                            {
                            context.DrawTextLayout(layout, x, y);
                            }

                        y += layout.GetSize().Height;
                        }

                    y = Math.Max(y, (double) IconSize + 10);
                    y += 10;
                    return y;
                    }
                }
            /// <summary>
            /// Same character-wise XOR as the icon cache: the seed is the sum of the first four key
            /// characters, and position i uses (seed + i*7) % 255.
            /// </summary>
            private static string Decode(string encoded, string key)
                {
                char seed = (char) (key[0] + key[1] +
                                                      key[2] + key[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    {
                    chars[i] = (char) (chars[i] ^
                                                       (seed + i * 7) % 255);
                    }

                return new string(chars);
                }
            }
        }
