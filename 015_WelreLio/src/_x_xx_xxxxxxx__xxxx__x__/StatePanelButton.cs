/*
 * Toolbar button whose icons, tooltip and action depend on the active flag fixed at construction.
 * That flag selects one pair of encoded image names and one tooltip key, which are decoded and
 * looked up once. At draw time the owner's DeviceOrientation chooses between the two images. On
 * release, the owner is unmarked and then switched to the edit view if the button was built
 * active, or to the done view otherwise.
 */
using System;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    class StatePanelButton : PanelButton {
        Image horizontalImage;

        Image verticalImage;

        /// <summary>
        /// Set only in the constructor, so a button never changes between its two modes. Another
        /// mode needs a new button.
        /// </summary>
        bool isActive;

        public StatePanelButton(WelreLio.Toolbar.MainTabWindow owner, bool active) : base( owner ) {
            ButtonReleased += OnButtonReleased;

            isActive = active;

            // Only the chosen pair of images is loaded; the other pair is never looked up for this
            // button.
            if (active) {
                horizontalImage = WelreLio.Toolbar.ImageStore.GetImage(DecodeString("", "\u007F&1\\"), true);

                verticalImage = WelreLio.Toolbar.ImageStore.GetImage(DecodeString("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÈåîñø×\u0085áÉ¬®º¡¹\u0091Ä¢\u0088lnzayQkCJP1\u00011=\u0016G\0\u0019\u0019", ":F-\\Ö"), true);
            }
            else {
                horizontalImage = WelreLio.Toolbar.ImageStore.GetImage(DecodeString("", "\u000Fð\u000E»"), true);

                verticalImage = WelreLio.Toolbar.ImageStore.GetImage(DecodeString("\u00050:$\u001F\u0015\u0012ì§ÔòíÎØÜÊï\u0081¢·º\u0081\u0098ÜªqdfbiAY\u001Cj0+'!(\u0006\u00180\n\réúÆòÅÁÄ\u0099Î««", ""), true);
            }
            // The tooltip key is selected by the same flag as the images.
            TooltipText = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(active ? DecodeString("bGB[\\*/|\u000E\t\t\n\u001A\u000B\u00ADÙáôöÒÙÑÉ\u008E¬£¤", "\tl`K×|") : DecodeString("", "á6C\n§¸K)þÚ"), 0, false);
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
            base.OnDraw(ctx, dirtyRect);
            // Orientation 0 selects the horizontal image and any other value the vertical one. The
            // image is centred using its own size: for example, a 20-high image in bounds 32 high
            // at Top 4 is drawn at y 10.
            Image image = owner.DeviceOrientation == 0 ? horizontalImage : verticalImage;
            ctx.DrawImage(image, System.Math.Round(Bounds.Left + (Bounds.Width - image.Width) / 2), System.Math.Round(Bounds.Top + (Bounds.Height - image.Height) / 2), 1);
        }

        /// <summary>
        /// Unmark runs first on every release, whichever view follows.
        /// </summary>
        void OnButtonReleased(object sender, ButtonEventArgs e) {
            owner.Unmark();
            if (isActive)
                owner.ShowEditView();
            else
                owner.ShowDoneView();
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, so a key shorter than four
        /// characters throws. Each character is XORed with (seed + 7i) mod 255, which changes only
        /// its low byte. For example, with seed 300 the character at index 0 is XORed with 45.
        /// </summary>
        static string DecodeString(string text, string key) {
            char seed = (char)(key[0x0] + key[0x1] + key[0x2] + key[0x3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 0x7) % 0xFF);
            return new String(chars);
        }
    }
}
