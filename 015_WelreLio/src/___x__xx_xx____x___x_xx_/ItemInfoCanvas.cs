/*
 * Shows one item as a 64-pixel icon beside a bold title and a list of detail lines, and reacts to
 * clicks on it. SetItem is the only method that fills the icon, title and details, and it ends by
 * queuing a redraw. OnDraw then paints the icon, has LayoutText draw and measure the text, and
 * sets the canvas height to fit. A press that passes a check on the event hands the item to the
 * owner, while a double press opens the item.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x___________xx_x_xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class ItemInfoCanvas : Canvas
    {
        /// <summary>
        /// The owner is given the item on a qualifying press, and its flag decides which of two
        /// calls follows.
        /// </summary>
        private readonly ___x_xx_xx_x_x___x_xxx_ _owner;
        private ____x____x_xxxxxxxxx_xx _item;
        /// <summary>
        /// The canvas owns this image and disposes it when SetItem replaces it.
        /// </summary>
        private Image _icon;
        private string _title;
        /// <summary>
        /// Used both to fetch and to draw the icon; LayoutText hard-codes the same 64, and its 74
        /// is 10 + 64.
        /// </summary>
        private const int IconSize = 64;
        /// <summary>
        /// Rebuilt on every SetItem call and drawn one entry per line, in insertion order.
        /// </summary>
        private readonly List<string> _details = new List<string>();

        public ItemInfoCanvas(___x_xx_xx_x_x___x_xxx_ owner)
        {
            _owner = owner;
            ButtonPressed += OnButtonPressed;
        }

        public void SetItem(____x____x_xxxxxxxxx_xx item)
        {
            _item = item;

            bool isFolder = item.___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.ExternalFolder;

            // Disposes the previous icon before the new one is assigned, so repeated SetItem calls
            // do not keep old images.
            _icon?.Dispose();
            _icon = _x__x___xxxxxx__x_xxxxxx._xxxxx_xx_xx_xxxxxx___x_(item, IconSize);

            // Folders show their own name value, while every other kind shows only the file-name
            // part of its location.
            _title = isFolder ? item._x_x__x_____xx_x_____ : Path.GetFileName(item._xxxx__x__x_x_xx_x_x____);

            _details.Clear();

            if (isFolder)
            {
                _details.Add(item.__xxx_xxxx__x____);
            }
            else
            {
                if (item.___x___x_x___x____xxxxx is _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.ExternalFile or _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.ExternalUrl)
                {
                    _details.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString("9K~«", "[ð\u0016y|©"), 0, false));
                }
                else if (item.___x___x_x___x____xxxxx is _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.InternalFile or _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.InternalUrl)
                {
                    string location = item._xxxx__x__x_x_xx_x_x____;
                    // Replacing backslashes lets one LastIndexOf find either separator, but the
                    // substring is taken from the unmodified string, so "C:\docs\a.txt" gives
                    // index 7 and keeps "C:\docs".
                    int separatorIndex = location.Replace(oldChar: '\\', newChar: '/').LastIndexOf(value: '/');
                    // A result of -1 (no separator) or 0 (a separator at the start) keeps the
                    // whole location.
                    if (separatorIndex > 0)
                    {
                        location = location.Substring(startIndex: 0, length: separatorIndex);
                    }

                    _details.Add(location);
                }

                // An existing file gets three more lines: size, last write time and creation time.
                // A path that is neither a file nor a directory gets one localized line. An
                // existing directory adds nothing.
                if (File.Exists(path: item._xxxx__x__x_x_xx_x_x____))
                {
                    FileInfo fileInfo = new(fileName: item._xxxx__x__x_x_xx_x_x____);
                    long length = fileInfo.Length;
                    string sizeText =
                        _xxxxxxxx_xx__x___xx_x__.___xxx_____x_x___x_xxxxx.__xxx_xx_xx_x_xxxxx__xxx<
                            INativeClientUtilities>().__xxx____xx_xxx_x_x___xx(length);
                    _details.Add(sizeText);
                    _details.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString("]rmVMT_o\t;\"<\u0007\u0003\u001F\u001Cîó\u00A0ØóÇÃ×ÑÚ¢", ""), 0, false) +
                                 DecodeString("ôõ", "°\u0097¾ÇÚñU\u0098\u001Bï)8\u0010") +
                                 __xx__xx____xxxx_xx__x_._x____xx___xx___x_x__x_x(fileInfo.LastWriteTime, true));
                    _details.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString("6çúãöùÀ\u0082òÎµ©¬¾°\u0081\u0085\u0086×BzjwiAO", "n\u0005ÆA<Y\u0086h#"), 0, false) +
                                 DecodeString("\u0005f", "") +
                                 __xx__xx____xxxx_xx__x_._x____xx___xx___x_x__x_x(fileInfo.CreationTime, true));
                }
                else if (!Directory.Exists(path: item._xxxx__x__x_x_xx_x_x____))
                {
                    _details.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        DecodeString("\u008C\u00AD¼¥¼\u0083\u008EÜ¸u|nuuIN\\Mn\u0001'99-\u0005\u0005>\u0010óãð", ")B°¥\u0003Å/"), 0, false));
                }
            }

            // The details change the needed height, so a redraw is needed to lay them out again.
            QueueDraw();
        }

        private void OnButtonPressed(object sender, ButtonEventArgs e)
        {
            // Every press is marked handled, whichever branch runs.
            e.Handled = true;
            if (__x_x_x_______xx____xxx_.__x__x_xxx_x__x_xx_xx_(e))
            {
                // The owner receives the item before either call runs, and both calls pass null.
                _owner.__xxx_xxxx_x___x_x___x_ = _item;
                if (_owner.______xx___xxxx__xxxx_x)
                {
                    __xxx_x______xx_x__x____._x__x_x__x_xx__x__xx__xx(null);
                }
                else
                {
                    __xxx_x______xx_x__x____._xxx___x__x___x__x__x_x(null, true);
                }
            }
            else if (e.MultiplePress == 2)
            {
                // Runs only when the first check fails and this is a second press. Folders pass
                // their folder value, and all other kinds pass their location.
                if (_item.___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.ExternalFolder)
                {
                    _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(_item.__xxx_xxxx__x____, true);
                }
                else
                {
                    _x__x___xxxxxx__x_xxxxxx._x_x___xxxxx___xxxx_x_(_item._xxxx__x__x_x_xx_x_x____);
                }
            }
        }

        /// <summary>
        /// Paints the icon at (10,10), then draws the text, and finishes with 0.5-wide lines along
        /// the top and bottom edges.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            Rectangle bounds = Bounds;


            ctx.DrawImage(_icon, 10, 10, IconSize, IconSize, 1);


            double height =
                LayoutText(ctx, bounds: bounds, showText: true);
            // The height depends on how the text wraps at the current width, so it is recomputed
            // on every draw.
            HeightRequest = height;
            ctx.MoveTo(x: 0, y: 0);
            ctx.LineTo(x: Bounds.Width, y: 0);
            ctx.MoveTo(x: 0, y: Bounds.Height);
            ctx.LineTo(x: Bounds.Width, y: Bounds.Height);
            ctx.SetColor(___xx__x_x____x___x_x__._xx______x__x__xxxx__x);
            ctx.SetLineWidth(width: 0.5);
            ctx.Stroke();
        }

        /// <summary>
        /// Sums the first four key characters into a 16-bit seed. Each character is then XORed with
        /// (seed + 7·index) mod 255, because % binds tighter than ^. For example, a seed of 100
        /// XORs the character at index 2 with 114.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed =
                (char) (key[0] + key[1] + key[2] +
                        key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0;
                 i < chars.Length;
                 i++)
            {
                chars[i] =
                    (char) (chars[i] ^
                            (seed + i * 7) % 255);
            }

            return new string(value: chars);
        }

        /// <summary>
        /// Returns the height the content needs, starting at y = 10 and adding the height of the
        /// title and of each detail line. Text is drawn only when showText is true, and OnDraw
        /// always passes true.
        /// </summary>
        private double LayoutText(Context ctx,
                                  Rectangle bounds,
                                  bool showText)
        {
            using TextLayout layout = new();
            ctx.SetColor(___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx);
            double y = 10;
            // 64 + 10 + 10 = 84, which puts the text to the right of the icon with a 10-pixel gap.
            double x = 64 + y + 10;
            layout.Font = Font.WithWeight(FontWeight.Bold);
            layout.Text = _title;
            // Keeps a 10-pixel right margin. A 300-wide canvas gives 300 − 84 − 10 = 206.
            layout.Width = bounds.Width - x - 10;
            if (showText)
            {
                ctx.DrawTextLayout(layout, x, y);
            }

            y += layout.GetSize().Height;

            layout.Font = Font;
            foreach (string text in _details)
            {
                layout.Text = text;
                if (showText)
                {
                    ctx.DrawTextLayout(layout, x, y);
                }

                y += layout.GetSize().Height;
            }

            // Keeps the height at least as tall as the icon's bottom edge (10 + 64). For example,
            // a 20-high title plus two 16-high lines gives 62, which is raised to 74 and then
            // padded to 84.
            y = Math.Max(val1: y, 74);
            y += 10;
            return y;
        }
    }
}
