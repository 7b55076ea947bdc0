/*
 * Draws an overlay button over a thought that toggles dragging. The base class paints the frame,
 * and this class adds a centered icon. On button release it hides the overlays and either cancels
 * or starts a drag on the ThoughtViewModel. The constructor's enable_drag flag decides which of
 * those two actions runs, which icon pair is loaded and which tooltip key is used.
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
        class DragDisableOverlay : DragHighlightOverlay
        {
            private Image _image_active;
            private Image _image;
            /// <summary>
            /// Fixed at construction, so an overlay built with true always cancels a drag and one
            /// built with false always starts one.
            /// </summary>
            private bool _is_enable_drag;

            public DragDisableOverlay(ThoughtViewModel tvm, bool enable_drag)
                : base(tvm)
            {
                ButtonReleased += DisableDragOverlay_ButtonReleased;

                _is_enable_drag = enable_drag;

                if (enable_drag)
                {
                    _image_active = Images.FromFile(decode("¹\u009C\u009EAxpqq\u0008iQH)=?'p,\u0001\u0012\u001Däû¡ÅíÈÂÆÍ¥µà\u0086¬\u008F\u0083\u0085\u008CeuOgnL]dH\u00116#3", "\u001A_½¶\u0005"), true);
                    _image = Images.FromFile(decode("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;UNKV]Lh\u001E$7\u000B\u001D\u0004\u0012\u000C«ßãöÈÜÛÓÏ\u0085¹\u00A0¶\u0097«\u008B\u0093\u0088*{|~", "x\"ºOüÎ\u0080í?0ÁÂ"), true);
                }
                else
                {
                    _image_active = Images.FromFile(decode("¯koSj~LX\\PF", "\u0095ç8Þ-IÂ9"), true);
                    _image = Images.FromFile(decode("\u00036\0.\u0001\u001Bèæ¡Òø×ÀÆÖ°é\u0087¸½\u0084\u008F\u0082ÖSwb|hWOC\u0016l6!=/\u0016\u000C\u00026\u000C÷ãäÈÈÏÇÂ\u0093´¥µ", "B"), true);
                }

                TooltipText = Localization.GetText(enable_drag
                    ? decode(":ïêãôòÇ\u0084æÑÑ¢¢£õ±\u0099\u009C\u009E\u008ArhfWGZC", " ~,®\u008D")
                    : decode("õÒ©¦³·\u0084É¹\u009C\u0092`de7sWB\\H7/#\u00150\u0014\u0008", "*\u0010¶ÅÞÓ"), 0, false);
            }

            protected override void OnDraw(Context context, Xwt.Rectangle dirtyRect)
            {
                base.OnDraw(context, dirtyRect);

                var image = _tvm.drag_highlight_scheme == DiagramConstants.DragHighlightTypes.LeftRight ? _image_active : _image;

                // Centers the image and rounds to whole units: Left 10, Width 40 and a 16-wide
                // image give x = 10 + 12 = 22.
                context.DrawImage(
                    image,
                    Math.Round(Bounds.Left + (Bounds.Width - image.Width) / 2),
                    Math.Round(Bounds.Top + (Bounds.Height - image.Height) / 2));
            }

            private void DisableDragOverlay_ButtonReleased(object sender, ButtonEventArgs e)
            {
                _tvm.hide_overlays();

                if (_is_enable_drag)
                    _tvm.cancel_drag();
                else
                    _tvm.start_drag();
            }

            private static string decode(string text, string key)
            {
                // Sums the first four key characters into a char seed, which wraps past 65535, so
                // the key needs at least four characters.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // Each mask (seed + 7i) mod 255 lies in 0 to 254, so only the low byte of a
                    // character changes. A seed of 300 gives masks 45, 52 and 59 for the first
                    // three characters. Because XOR undoes itself, applying decode twice with the
                    // same key returns the input.
                    chars[i] = (char)((int)chars[i] ^ ((int)(seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }
}
