/*
 * Draws an overlay button that switches a thought's drag highlight scheme to left-right. On button
 * release it hides the overlays and calls set_left_right_drag_highlight on the view model. OnDraw
 * adds a centered icon over the base frame. It uses _image while the scheme is already LeftRight
 * and _image_active for any other scheme. File paths and the tooltip key pass through the same
 * XOR-based decode as the other overlays.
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
        class LeftRightDragHighlightOverlay : DragHighlightOverlay
        {
            private Image _image;
            private Image _image_active;

            public LeftRightDragHighlightOverlay(ThoughtViewModel tvm)
                : base(tvm)
            {
                ButtonReleased += LeftRightDragHighlightOverlay_ButtonReleased;

                _image = Images.FromFile(decode("xm\0|*y}=x2OBH-Y1X", "zDCx<P"), true);
                _image_active = Images.FromFile(decode("é¬®\u0090«\u0081\u008E\u0080Û¸axymOW\0|Q\"-4+q5\u001D\u0018\u0012öýõå°öÜßÓµ¼ª¤\u008F\u008B\u009F\u0093\u008DdZj`xVXW\u00170))", "|\"\u0002hy_X"), true);


                TooltipText = Localization.GetText(decode("ÓøóÈÍÝÞï\u009F¦¸¹\u008B\u009CÜªqdfbiAY`V4&:0", "ÀÎ\"Þã\u0087"), 0, false);
            }

            protected override void OnDraw(Context context, Xwt.Rectangle dirtyRect)
            {
                base.OnDraw(context, dirtyRect);

                Xwt.Drawing.Image image;

                if (_tvm.drag_highlight_scheme == DiagramConstants.DragHighlightTypes.LeftRight)
                    image = _image;
                else
                    image = _image_active;


                context.DrawImage(
                    image,
                    Math.Round(Bounds.Left + (Bounds.Width - _image.Width) / 2),
                    Math.Round(Bounds.Top + (Bounds.Height - _image.Height) / 2));
            }

            private void LeftRightDragHighlightOverlay_ButtonReleased(object sender, ButtonEventArgs e)
            {
                _tvm.hide_overlays();
                // After this call the scheme is LeftRight, so the next draw of this overlay picks
                // _image.
                _tvm.set_left_right_drag_highlight();
            }

            private static string decode(string text, string key)
            {
                // Same routine as the other overlays: a seed from the first four key characters,
                // then each character XORed with (seed + 7i) mod 255.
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
