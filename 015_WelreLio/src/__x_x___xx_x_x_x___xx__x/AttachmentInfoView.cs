/*
 * Shows one attachment as a canvas row. SetAttachment stores its icon, a title and a list of
 * detail lines, then queues a redraw. OnDraw paints the icon, has LayoutText draw the text and
 * report the total height, which becomes the widget's height request, and then strokes rules along
 * the top and bottom edges. A button press either hands the attachment to the owner or, on a
 * double press, opens its link or path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;
using AttachmentInfo = WelreLio._xxxxx_xxxx__x_xx____x.__x_x_____xxxxxx_x_xx___;
using AttachmentKind = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class AttachmentInfoView : Canvas
    {
        private _xxx_x_______xx______xxx _owner;
        private AttachmentInfo _attachment;
        private Image _icon;
        private string _title;
        /// <summary>
        /// Edge length in pixels of the icon fetched in SetAttachment and drawn in OnDraw.
        /// LayoutText also uses it for the minimum row height, though its left offset spells out 64
        /// separately.
        /// </summary>
        private const int IconSize = 64;
        private List<string> _lines = new List<string>();

        public AttachmentInfoView(_xxx_x_______xx______xxx owner)
        {
            _owner = owner;
            ButtonPressed += OnButtonPressed;
        }

        public void SetAttachment(AttachmentInfo attachment)
        {
            _attachment = attachment;

            bool isWebLink = attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.WebLink;

            // The previous icon is disposed before the field is overwritten, so repeated calls do
            // not hold on to old images.
            _icon?.Dispose();
            _icon = ______xxx_x__xxxxxxx_x_x.__x__x_x_____x__x___xxx_(attachment, IconSize);

            if (isWebLink)
            {
                _title = attachment.__x_xx_____xxx___x_x___;
            }
            else
            {
                _title = Path.GetFileName(attachment._x_xx___x__xxxx__x___x);
            }

            // path
            _lines.Clear();
            if (isWebLink)
            {
                _lines.Add(attachment._x_x__xxxxx________xxx);
            }
            else
            {
                if (attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.InternalFile ||
                    attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.InternalFolder)
                {
                    _lines.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("O{xLHI\u001B}7>0;7\u000B\u0008\u001A\u000F¬Àþãû×ÂÒÖ", "B=¼ÎT¬ì\u001B\u009E"), 0, false));
                }
                else if (attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.ExternalFile ||
                    attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.ExternalFolder)
                {
                    string directory = attachment._x_xx___x__xxxx__x___x;
                    // Backslashes are normalised only to find the last separator; the substring is
                    // cut from the original string. For C:\docs\a.txt the index is 7, giving
                    // C:\docs. A path with no separator, or whose only separator is at index 0, is
                    // kept whole.
                    int lastSlash = directory.Replace('\\', '/').LastIndexOf('/');
                    if (lastSlash > 0)
                    {
                        directory = directory.Substring(0, lastSlash);
                    }
                    _lines.Add(directory);
                }

                // time
                if (File.Exists(attachment._x_xx___x__xxxx__x___x))
                {
                    // An existing file adds three lines: its size, formatted by a resolved
                    // service, then its last-write time and its creation time, each after a label
                    // and separator.
                    var fileInfo = new FileInfo(attachment._x_xx___x__xxxx__x___x);
                    long fileSize = fileInfo.Length;

                    _lines.Add(__x_xx___x__xxx____xx_.____x_xx__x_x__xx_____x
                        ._xx_xxx___xxx_xx_xx__x<WelreLio._x__xx_____x____xx_xx_x_.INativeClientUtilities>()
                        ._x__xx____xx_xxxxx__x__(fileSize));

                    _lines.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("}RM6-4?O)\u001B\u0002\u001CçãÿüÎÓ\u0080øÓ§£·±º\u0082", "Å\u001Bnàð\u0018é{\u00932"), 0, false) +
                        DecodeText("µ¶", "¥jÊ´p\u0084\u0015×") +
                        WelreLio._xxxxx_xxxx__x_xx____x._xxx__x_xx____x__x___xxx.__x_x___x__xxx_x_x_xxx_x(fileInfo.LastWriteTime, true));

                    _lines.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("", "l©\u00045dCÒM "), 0, false) +
                        DecodeText("½®", "") +
                        WelreLio._xxxxx_xxxx__x_xx____x._xxx__x_xx____x__x___xxx.__x_x___x__xxx_x_x_xxx_x(fileInfo.CreationTime, true));
                }
                else if (!Directory.Exists(attachment._x_xx___x__xxxx__x___x))
                {
                    // This line is added only when the path is neither an existing file nor an
                    // existing directory. An existing directory adds nothing beyond its location
                    // line.
                    _lines.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeText("", "È\u001D\u0082h"), 0, false));
                }
            }

            QueueDraw();
        }

        private void OnButtonPressed(object sender, ButtonEventArgs args)
        {
            // The press is marked handled before any branch runs, so it is consumed even when no
            // branch applies.
            args.Handled = true;

            // When this predicate holds, the attachment becomes the owner's current one, and an
            // owner flag chooses between two calls. This check runs before the double-press test,
            // so it wins when both would match.
            if (_x__x____x__x__xx____x__.___xxxx__x__x_xx_xx__x_(args))
            {
                _owner._x__x_x_xxxx_x_x__x___x = _attachment;
                if (_owner._______x_xx______xx__x_x)
                {
                    _xx_xxxx_xxxxx_xx__xxx_._x_xx_x_x____xxxxxx__xx_(null);
                }
                else
                {
                    _xx_xxxx_xxxxx_xx__xxx_
                        ._xxx_xx_____x_xxxx_x_x(null, true);
                }
            }
            else if (args.MultiplePress == 2)
            {
                // On a double press, web links are opened by their link text and every other kind
                // by its path.
                if (_attachment.__x___x___x_xxxx_xxx_xx_ == AttachmentKind.WebLink)
                {
                    ______xxx_x__xxxxxxx_x_x
                    ._x_xxxxx_x__xx_x__x__x_x(_attachment._x_x__xxxxx________xxx, true);
                }
                else
                {
                    ______xxx_x__xxxxxxx_x_x
                    .___x____x__xxxx___x_____(_attachment._x_xx___x__xxxx__x___x);
                }
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            // draw pic
            ctx.DrawImage(_icon, 10, 10, IconSize, IconSize);

            // draw texts -> calc height
            var height = LayoutText(ctx, Bounds, true);
            // The height measured while drawing becomes the height request, so the row resizes to
            // fit its text.
            HeightRequest = height;

            // draw line
            ctx.MoveTo(0, 0);
            ctx.LineTo(Bounds.Width, 0);
            ctx.MoveTo(0, Bounds.Height);
            ctx.LineTo(Bounds.Width, Bounds.Height);
            ctx.SetColor(___xxxxxxxxxxxx____x____._xxxx_x_xxx_xxxx_x_____);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
        }

        /// <summary>
        /// Lays out the bold title and then each detail line in the widget font, stacking them down
        /// from y = 10 at x = 84; with draw set to false it only measures. For example, a title of
        /// 20 plus two lines of 16 gives 62, which is raised to IconSize + 10 = 74, and the
        /// 10-pixel bottom margin makes 84.
        /// </summary>
        private double LayoutText(Context ctx, Rectangle bounds, bool draw)
        {
            using (var layout = new TextLayout())
            {
                ctx.SetColor(___xxxxxxxxxxxx____x____._x_x_xxxxxx____x___x___x);
                double top = 10;
                double left = 64 + 10 + 10;

                // draw title
                layout.Font = Font.WithWeight(FontWeight.Bold);
                layout.Text =
                    _title;
                // top is still 10 here, which leaves a 10-pixel right margin: a 400-wide widget
                // gets 306. The detail lines reuse the same width.
                layout.Width = bounds.Width - left - top;
                if (draw)
                {
                    ctx.DrawTextLayout(layout, left, top);
                }
                top += layout.GetSize().Height;

                // draw text
                layout.Font = Font;
                foreach (var line in _lines)
                {
                    layout.Text = line;
                    if (draw)
                    {
                        ctx.DrawTextLayout(layout, left, top);
                    }
                    top += layout.GetSize().Height;
                }

                top = Math.Max(top, IconSize + 10);
                top += 10;

                return top;
            }
        }

        /// <summary>
        /// Same XOR routine as the icon provider's: the seed comes from the key's first four
        /// characters, and each character is XORed with (seed + index * 7) % 255.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
