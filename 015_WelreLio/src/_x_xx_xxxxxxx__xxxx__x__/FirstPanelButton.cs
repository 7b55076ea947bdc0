/*
 * Draws a toolbar button that shows one of two icons, chosen by the owner's DeviceOrientation.
 * When released, it calls the owner's Unmark and then Highlight. The image names and tooltip key
 * are stored encoded and passed through DecodeString in the constructor.
 */
using System;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    class FirstPanelButton : PanelButton {
        Image horizontalImage;
        Image verticalImage;
        public FirstPanelButton(WelreLio.Toolbar.MainTabWindow owner) : base( owner ) {
            ButtonReleased += OnButtonReleased;

            horizontalImage = WelreLio.Toolbar.ImageStore.GetImage(DecodeString("?\u001A\u001CÂõïüò\u008DîÔËÔ²¢¤õ«\u0084\u0091\u0090\u009Bu#GkN@DC[7b\0*\r\u0001\u001B\u0002\u0018öÙýíÁÓË\u009BÌ\u00AD\u00AD", "ñHÖZ\t¡Yo"), true);
            verticalImage = WelreLio.Toolbar.ImageStore.GetImage(DecodeString("ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(DyzELC\u0019m5 :.\u0015\r\u001DX.ôçûíÔÂÜçÓ·«¥½\u008D\u0083\u009B\u0091\u0089po?hqA", "rH§3Ýô"), true);
            TooltipText = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("ø\u00AD¤½¶°\u0081Â¤\u0093lm\u007F`0v\\_S5<*$\u000F\u000B\u001F\u0013\rå", "``ÈNS@cB"), 0, false);
        }
        /// <summary>
        /// The hover or idle background from PanelButton is drawn first, so the icon appears on top
        /// of it.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
            base.OnDraw(ctx, dirtyRect);

            // Orientation 0 selects the horizontal image and any other value the vertical one.
            // Coordinates are rounded to whole units: for example, a 16-wide image in bounds 30
            // wide at Left 0 is drawn at x 7.
            if (owner.DeviceOrientation == 0)
                ctx.DrawImage(horizontalImage, System.Math.Round(Bounds.Left + (Bounds.Width - horizontalImage.Width) / 2), System.Math.Round(Bounds.Top + (Bounds.Height - horizontalImage.Height) / 2), 1);
            else
                ctx.DrawImage(verticalImage, System.Math.Round(Bounds.Left + (Bounds.Width - horizontalImage.Width) / 2), System.Math.Round(Bounds.Top + (Bounds.Height - horizontalImage.Height) / 2), 1);
        }

        /// <summary>
        /// Unmark runs before Highlight on every release.
        /// </summary>
        void OnButtonReleased(object sender, ButtonEventArgs e) {
            owner.Unmark();
            owner.Highlight();
        }
        /// <summary>
        /// The seed is the sum of the first four key characters, so the key needs at least four
        /// characters and any characters after them are ignored. Because % binds tighter than ^,
        /// each character is XORed with (seed + 7i) mod 255. For example, with seed 100 the
        /// character at index 2 is XORed with 114. Applying the function a second time with the
        /// same key restores the input.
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
