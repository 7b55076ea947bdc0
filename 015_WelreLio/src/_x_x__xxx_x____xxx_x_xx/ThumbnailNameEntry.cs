/*
 * Lists one entry as a row: a 64-pixel thumbnail at the left, a bold title and detail lines beside
 * it, and a thin rule above and below. SetEntry must run before the row is drawn or pressed,
 * because it fills the thumbnail, title and details that OnDraw and OnButtonPressed read. It ends
 * with QueueDraw. OnDraw draws the image and calls LayoutText, which places the text and returns
 * the height the row needs. That height becomes HeightRequest, so the row grows with its text.
 * Presses either record the entry on the owner or, on a double press, hand the entry's value or
 * path to a helper.
 */
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;
using System;
using LinkEntry = WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x;
using LinkType = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx;
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class ThumbnailNameEntry : Canvas
    {
        /// <summary>
        /// Receives the entry on a qualifying press; its flag then picks which of two helpers runs.
        /// </summary>
        private __x___x__x_x_x_x__x_xx_ _owner;
        private LinkEntry _entry;
        /// <summary>
        /// Owned by this row: SetEntry disposes the previous image before requesting a new one.
        /// </summary>
        private Image _thumbnail;
        private string _title;
        /// <summary>
        /// OnDraw and LayoutText use the literal 64 rather than this constant.
        /// </summary>
        private const int ThumbnailSize = 64;

        /// <summary>
        /// Lines drawn under the title in the regular font, one layout each.
        /// </summary>
        private List<string> _details = new List<string>();

        public ThumbnailNameEntry(__x___x__x_x_x_x__x_xx_ owner)
        {
            _owner = owner;
            ButtonPressed += OnButtonPressed;
        }

        public void SetEntry(LinkEntry entry)
        {
            this._entry = entry;
            var isVoid = entry.___x_xxx_xx_xxx_xx____xx == LinkType.Void;

            // Reusing the row for another entry releases the old image first.
            if (_thumbnail != null)
            {
                _thumbnail.Dispose();
                _thumbnail = null;
            }

            this._thumbnail = __x_xxx__xx__xx__x__x__.__x_x___x___x________xx(entry, 
                ThumbnailSize);

            // Void entries show a separate property as title and their raw value as the only
            // detail; others show the path's file name.
            if (isVoid)
            {
                _title = entry._xx___x_x_xx_xx_xx__x_;
            }
            else
            {
                _title = Path.GetFileName(entry._xx__xx_x____xx_xx__xxxx);
            }

            // Cleared so a reused row does not pile up lines from earlier entries.
            _details.Clear();

            if (isVoid)
            {
                _details.Add(entry._xxxxx______xxx_);
            }
            else
            {
                if (entry.___x_xxx_xx_xxx_xx____xx == LinkType.Url || entry.___x_xxx_xx_xxx_xx____xx == LinkType.Unknown)
                {
                    _details.Add(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("AervNO\u0001wI0*11\r\u0002\0\u0001RÊäåýíÈÌØ", "\u008DºVfÄ\u00AD£ý\u009F"), 0, false));
                }
                else if (entry.___x_xxx_xx_xxx_xx____xx == LinkType.Folder || entry.___x_xxx_xx_xxx_xx____xx == LinkType.File)
                {
                    var folder = entry._xx__xx_x____xx_xx__xxxx;
                    // Only the index comes from the slash-normalised copy; the substring is cut
                    // from the original, so "C:\docs\a.txt" gives i = 7 and "C:\docs". A path with
                    // no separator, or only a leading one, stays whole.
                    var i = folder.Replace('\\', '/').LastIndexOf('/');
                    if (i > 0)
                    {
                        folder = folder.Substring(0, i);
                    }

                    _details.Add(folder);
                }

                // An existing file adds its size, then modified and created lines, each a
                // localized label, a separator and a formatted date. A path that is neither file
                // nor directory adds one localized line, and an existing directory adds nothing
                // here.
                if (File.Exists(entry._xx__xx_x____xx_xx__xxxx))
                {
                    var fileInfo = new FileInfo(entry._xx__xx_x____xx_xx__xxxx);
                    var length = fileInfo.Length;
                    var sizeText = _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<WelreLio._xxxxx_____xx_xx__x_xxxx.INativeClientUtilities>()._x__xx_x__xxxxx__x_x_(length);
                    _details.Add(sizeText);
                    _details.Add(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("InajA@K\u001B}7>0;7\u000B\u0008\u001A\u000F¬Äÿó÷ÃÅÖÞ", ""), 0, false) + Decode("\u0014\u0015", "") + WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx._x___xxxx_xx___x_xxx___(fileInfo.LastWriteTime, true));
                    _details.Add(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "\u0089§\u0005£("), 0, false) + Decode("`A", "Ec\u000F¢b Ð") + WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx._x___xxxx_xx___x_xxx___(fileInfo.CreationTime, true));
                }
                else if (!Directory.Exists(entry._xx__xx_x____xx_xx__xxxx))
                {
                    _details.Add(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("InajA@K\u001B}7>0;7\u000B\u0008\u001A\u000F¬ÏùûûëÃÇü®½¡²", "Ii\u00AD£>UK_ÇÈq\u009E"), 0, false));
                }
            }

            QueueDraw();
        }

        private void OnButtonPressed(object sender, ButtonEventArgs args)
        {
            // Set before any check, so every press counts as handled here even if neither branch
            // below runs.
            args.Handled = true;
            // When this check passes, the press only records the entry and calls one of two
            // helpers; the return skips double-press handling.
            if (___x___xxx__x__xx_xxx_xx.___xx_xxxxxx_xxxxx__xx(args))
            {
                _owner.__xx___x_____xx__xx_xxxx = _entry;
                if (_owner.___xx____xxx___xx_x__)
                {
                    _xx__xx_x__x___xx__xxx.__xx___x_xx_xx_x__xxx_xx(null);
                }
                else
                {
                    _xx__xx_x__x___xx__xxx._x_xxxxx___xxxxx_xx_xx(null, true);
                }

                return;
            }

            // A double press sends a Void entry's value, or any other entry's path, to one of two
            // helpers.
            if (args.MultiplePress == 2)
            {
                if (_entry.___x_xxx_xx_xxx_xx____xx == LinkType.Void)
                {
                    __x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(_entry._xxxxx______xxx_, true);
                }
                else
                {
                    __x_xxx__xx__xx__x__x__._x_x__x_x_xxxx_x______x_(_entry._xx__xx_x____xx_xx__xxxx);
                }
            }
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            ctx.DrawImage(_thumbnail, 10.0, 10.0, 64.0, 64.0);
            var height = LayoutText(ctx, Bounds);
            // The measured height is fed back as HeightRequest, so a later layout pass sizes the
            // row to its text.
            HeightRequest = height;
            // Two separate segments, top and bottom edges, stroked together in one colour at width
            // 0.5.
            ctx.MoveTo(0.0, 0.0);
            ctx.LineTo(Bounds.Width, 0.0);
            ctx.MoveTo(0.0, Bounds.Height);
            ctx.LineTo(Bounds.Width, Bounds.Height);
            ctx.SetColor(__xxx___x__xx__xx__x_._xx__xxxx_____x___xx);
            ctx.SetLineWidth(0.5);
            ctx.Stroke();
        }

        private double LayoutText(Context ctx, Rectangle bounds, 
            bool draw = true)
        {
            using (TextLayout textLayout = new TextLayout())
            {
                ctx.SetColor(__xxx___x__xx__xx__x_.__x___xx___xxxx_xx___xx_);

                double y = 10.0;
                // Text starts 84 units in: the 64-pixel thumbnail at x = 10 plus a 10-unit gap.
                double thumbnailSize = 64.0 + 20.0;

                textLayout.Font = Font.WithWeight(FontWeight.Bold);
                textLayout.Text = _title;
                // The 10 subtracted is the right margin.
                textLayout.Width = bounds.Width - thumbnailSize - 10.0;

                if (draw)
                {
                    ctx.DrawTextLayout(textLayout, thumbnailSize, y);
                }

                y += (double)textLayout.GetSize().Height;
                textLayout.Font = Font;

                foreach (var line in _details)
                {
                    textLayout.Text = line;
                    if (draw)
                    {
                        ctx.DrawTextLayout(textLayout, thumbnailSize, y);
                    }

                    y += (double)textLayout.GetSize().Height;
                }

                // The row is never shorter than the thumbnail. A 16-high title and three 14-high
                // details give 10 + 16 + 42 = 68, raised to 74, then 84 with bottom padding. Five
                // details give 96, then 106.
                y = global::System.Math.Max(y, 64.0 + 10.0);
                y += 10.0;
                return y;
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
