/*
 * Displays one attachment as a clickable row: a 64-pixel icon on the left, a bold title, and a
 * column of information lines under it. SetAttachment replaces the icon, rebuilds the title and
 * lines from the attachment's kind and from the file system, then asks for a repaint. OnDraw draws
 * the icon, lets LayoutText draw and measure the text, sets HeightRequest from that height, and
 * outlines the row's top and bottom edges. A single press that passes a separate event check hands
 * the attachment to the controller; a double press opens the URL or the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x_x_________xx_____x
{
    public class AttachmentListItem : Canvas
    {
        private _xx_x_x_x__xx__xxx_xx_ _controller;
        private WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__ _attachment;
        private Image _icon;
        private string _title;
        /// <summary>
        /// Only the icon request in SetAttachment reads this; OnDraw and LayoutText still use a
        /// literal 64, so changing it alone leaves the drawn size and minimum row height as they
        /// are.
        /// </summary>
        private const int IconSize = 64;
        /// <summary>
        /// Rebuilt on every SetAttachment and read in order by LayoutText, one text row per entry.
        /// </summary>
        List<string> _infoLines = new List<string>();
        public AttachmentListItem(_xx_x_x_x__xx__xxx_xx_ controller)
        {
            _controller = controller;
            // The handler is attached once here, so one control can be reused for different
            // attachments through SetAttachment.
            ButtonPressed += OnButtonPressed;
        }
        public void SetAttachment(WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__ attachment)
        {
            _attachment = attachment;
            bool isUrl = attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.ExternalUrl;
            // The old icon is disposed before it is replaced, so repeated calls do not keep
            // earlier images alive.
            if (_icon != null)
            {
                _icon.Dispose();
                _icon = null!;
            }
            _icon = ___x_xx___xxxxxxx__x_x_.___x___x__x__xx_x__xx___(attachment, IconSize);
            if (isUrl)
            {
                _title = attachment.__xxx__x_xx_x__xx_x___xx;
            }
            else
            {
                _title = Path.GetFileName(attachment._xx___x__xx_xxx_xxx__x__);
            }
            // Cleared first so that lines from a previously shown attachment do not pile up.
            _infoLines.Clear();
            if (isUrl)
            {
                _infoLines.Add(attachment._xx_xx___xx_xx__x__x_x_);
            }
            else
            {
                if (attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.InternalFile ||
                    attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.InternalDirectory)
                {
                    _infoLines.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decipher("÷Ó\u00A0¤\u00A0±ó¥\u009F\u0086\u0098b`bssP\u0005{W4\"<;=\u000F", ""), 0, false));
                }
                else if (attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.ExternalFile ||
                    attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.ExternalDirectory)
                {
                    // full path. Remove the file name and just show the folder
                    string pathName = attachment._xx___x__xx_xxx_xxx__x__;
                    // Backslashes are swapped only to find the last separator of either kind;
                    // Replace keeps the length, so the index still fits the untouched string. For
                    // "C:\docs\a.txt" the index is 7 and the folder shown is "C:\docs".
                    int lastBackSlashIndex = pathName.Replace('\\', '/').LastIndexOf('/');
                    // An index of -1 (no separator) or 0 (separator first) keeps the whole path.
                    if (lastBackSlashIndex > 0)
                    {
                        pathName = pathName.Substring(0, lastBackSlashIndex);
                    }
                    _infoLines.Add(pathName);
                }
                // File.Exists is false for directories, so only real files get a size line and the
                // modified and created time lines. An existing directory adds nothing here, and a
                // path that is neither a file nor a directory gets one extra line.
                if (File.Exists(attachment._xx___x__xx_xxx_xxx__x__))
                {
                    FileInfo fileInfo = new FileInfo(attachment._xx___x__xx_xxx_xxx__x__);
                    long fileSize = fileInfo.Length;
                    string formattedFileSize = __x_xxx_xx_x_xxxxxxxx_._xxx_xxxx_xx__xxxxxx_x__.__x__x_xx_x___xx__xx_xx_<WelreLio.__x__x_xx____x______x_x_.INativeClientUtilities>()._xxx___x_xx_________x_xx(fileSize);
                    _infoLines.Add(formattedFileSize);
                    _infoLines.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decipher("", ""), 0, false) + Decipher("RO", "\u009E\u0012âÔb") + WelreLio._xx__xx__x_x_x___x__xxx_._x_xx__xxx__x__x___x__._xx_xxxx_xx_x_xx__xxxx__(fileInfo.LastWriteTime, true));
                    _infoLines.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decipher("", "WgDÏÔ\u009E®\u008AÖ"), 0, false) + Decipher("ìý", "l5\u001A\u001B*&è\u0087;ê<\u0004à{") + WelreLio._xx__xx__x_x_x___x__xxx_._x_xx__xxx__x__x___x__._xx_xxxx_xx_x_xx__xxxx__(fileInfo.CreationTime, true));
                }
                else if (!Directory.Exists(attachment._xx___x__xx_xxx_xxx__x__))
                {
                    _infoLines.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decipher("", "\u0083|m!r\u0087r"), 0, false));
                }
            }
            // The fields change outside of drawing, so a repaint is queued to show them.
            QueueDraw();
        }
        /// <summary>
        /// This cipher is different from Base64
        /// </summary>
        private static string Decipher(string input, string keySource)
        {
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
            char[] result = input.ToCharArray();
            for (int charIndex = 0; charIndex < result.Length; charIndex++)
            {
                char chr = result[charIndex];
                chr = (char)(chr ^ ((key + (charIndex * 7)) % 255));
                result[charIndex] = chr;
            }
            return new string(result);
        }
        private void OnButtonPressed(object sender, ButtonEventArgs e)
        {
            // The press is marked handled on every path, so it does not reach parent widgets.
            e.Handled = true;
            if (_______xx__xx_x_x__x__xx._xx___xx___xxx___x_____x(e))
            {
                // The attachment is stored on the controller before either branch runs, so both
                // branches see it.
                _controller._x_x__xx_x_xx_xxx_x__x_ = _attachment;
                if (_controller.__xxx__xx__x_x__xx_x___)
                {
                    __xxx___x_x_xxxxxxx_x_x_._xxx_x_x_x____xxxxx_xx_x(null);
                }
                else
                {
                    __xxx___x_x_xxxxxxx_x_x_.___x____________x__xx(null!, true);
                }
            }
            else
            {
                // Only a double press does anything outside the checked case; single and triple
                // presses are ignored.
                if (e.MultiplePress == 2)
                {
                    if (_attachment._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.ExternalUrl)
                    {
                        ___x_xx___xxxxxxx__x_x_.OpenUrl(_attachment._xx_xx___xx_xx__x__x_x_, true);
                    }
                    else
                    {
                        ___x_xx___xxxxxxx__x_x_._xx_xx__xx_x__xx___x_x(_attachment._xx___x__xx_xxx_xxx__x__);
                    }
                }
            }
        }
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            // The icon always sits at (10, 10) with a size of 64 and full opacity. LayoutText
            // starts its text column just to the right of it.
            ctx.DrawImage(_icon, 10, 10, 64, 64, 1);
            double height = LayoutText(ctx, Bounds, true);
            // The height comes from the text layout, so the row grows to fit longer text. The new
            // request only takes effect on a later layout pass.
            HeightRequest = height;
            ctx.MoveTo(0, 0);
            ctx.LineTo(Bounds.Width, 0);
            // Both edge lines go into one path and are stroked together at width 0.5.
            ctx.MoveTo(0, Bounds.Height);
            ctx.LineTo(Bounds.Width, Bounds.Height);
            ctx.SetColor(_xxx__xx__x_xxxxxxxx_x__.__x__x_xxx________xxxx);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
        }
        /// <summary>
        /// The text column starts at x = 84 (10 margin, 64 icon, 10 gap) and keeps 10 on the right.
        /// The result is at least 74 plus a bottom margin of 10. For example, a 16-high title and
        /// two 14-high lines reach 54, which is raised to 74 and returned as 84. With drawText
        /// false the method only measures.
        /// </summary>
        private double LayoutText(Context ctx, Rectangle previewRectangle, bool drawText)
        {
            using (TextLayout _idTextLayout = new TextLayout())
            {
                ctx.SetColor(_xxx__xx__x_xxxxxxxx_x__.Text);
                double textStartY = 10;
                double startHeaderX = 84;
                _idTextLayout.Font = Font.WithWeight(FontWeight.Bold);
                _idTextLayout.Text = _title;
                _idTextLayout.Width = previewRectangle.Width - startHeaderX - 10;
                if (drawText)
                {
                    ctx.DrawTextLayout(_idTextLayout, startHeaderX, textStartY);
                }
                textStartY += _idTextLayout.GetSize().Height;
                // The bold font applies only to the title; the info lines return to the control's
                // own font.
                _idTextLayout.Font = Font;
                foreach (string text in _infoLines)
                {
                    _idTextLayout.Text = text;
                    if (drawText)
                    {
                        ctx.DrawTextLayout(_idTextLayout, startHeaderX, textStartY);
                    }
                    textStartY += _idTextLayout.GetSize().Height;
                }
                textStartY = System.Math.Max(textStartY, 64 + 10);
                textStartY += 10;
                return textStartY;
            }
        }
    }
}
