/*
 * Draws an overlay button that switches a thought's drag highlight scheme to top-bottom. Releasing
 * the button hides the overlays and calls set_top_bottom_drag_highlight on the view model. Over
 * the base frame it centers _image_active while the scheme is LeftRight and _image otherwise. Its
 * file paths and tooltip key pass through the XOR-based decode.
 */
using System;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.ViewModel;
using Xwt.Drawing;
using WelreLio.Utils;
using WelreLio.UI.Renderers;


namespace WelreLio.UI
{
        class TopBottomDragHighlightOverlay : DragHighlightOverlay
        {
            private Image _image;

            private Image _image_active;

            public TopBottomDragHighlightOverlay(ThoughtViewModel tvm)
                : base(tvm)
            {
                ButtonReleased += TopBottomDragHighlightOverlay_ButtonReleased;

                _image = Images.FromFile(decode("¯koSj}_4bf", "~;U:\u001A\u001F"), true);
                _image_active = Images.FromFile(decode("¯koSj~OC\u001A\u007F':;#1\u0015B:\u0017àïêå³÷ÛÞÐ´³«§ò°\u009A\u009D\u0091tskgOTKAnZ4c$5\u0005", ""), true);

                TooltipText = Localization.GetText(decode("ÊÿúóÄÂ×\u0094\u0096¡¡²²\u0093Å¡\u0089ma{bxVxEX0", "O\u0010$\u00068Ù¶\\×%"), 0, false);
            }

            protected override void OnDraw(Context context, Xwt.Rectangle dirtyRect)
            {
                base.OnDraw(context, dirtyRect);

                Xwt.Drawing.Image image;
                
                if (_tvm.drag_highlight_scheme == DiagramConstants.DragHighlightTypes.LeftRight)
                    image = _image_active;
                else
                    image = _image;

                // Centers the chosen image and rounds: Top 0, Height 30 and a 16-high image give y
                // = 7.
                context.DrawImage(
                    image,
                    Math.Round(Bounds.Left + (Bounds.Width - image.Width) / 2),
                    Math.Round(Bounds.Top + (Bounds.Height - image.Height) / 2));
            }

            private void TopBottomDragHighlightOverlay_ButtonReleased(object sender, ButtonEventArgs e)
            {
                _tvm.hide_overlays();
                _tvm.set_top_bottom_drag_highlight();
            }

            private static string decode(string text, string key)
            {
                // Same XOR routine as the other overlays. The per-character mask (seed + 7i) mod
                // 255 never exceeds 254.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)((int)chars[i] ^ ((int)(seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }
}
