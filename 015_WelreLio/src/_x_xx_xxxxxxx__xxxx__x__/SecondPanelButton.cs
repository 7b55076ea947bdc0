/*
 * Toolbar button that picks its icon by the owner's DeviceOrientation and, when released, calls
 * the owner's Unmark and then GoBack. Image names and the tooltip key go through DecodeString in
 * the constructor, and both images are looked up once there.
 */
using System;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    class SecondPanelButton : PanelButton {
        Image verticalImage;
        Image horizontalImage;
        public SecondPanelButton(WelreLio.Toolbar.MainTabWindow owner) : base( owner ) {
            ButtonReleased += OnButtonReleased;

            verticalImage = WelreLio.Toolbar.ImageStore.GetImage(DecodeString(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã½\u0096bmtk1u]XR6=5%p6\u001C\u001F\u0013õüêäÎÓÊÂñ¯µà¥²\u0084", "\u00A0Q·Ó\u0002\u008BU"), true);
            horizontalImage = WelreLio.Toolbar.ImageStore.GetImage(DecodeString("", "ä@2/ãaíRÍ\u0096Ë)"), true);

            TooltipText = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "Øæê·SeÍµ¢¹"), 0, false);
        }

        /// <summary>
        /// Sums the first four key characters into a seed, so the key must have at least four
        /// characters. Each character is then XORed with (seed + 7i) mod 255; for example, with
        /// seed 10 the character at index 1 is XORed with 17. Running it again with the same key
        /// restores the text.
        /// </summary>
        static string DecodeString(string text, string key) {
            char seed = (char)(key[0x0] + key[0x1] + key[0x2] + key[0x3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 0x7) % 0xFF);
            return new String(chars);
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
            base.OnDraw(ctx, dirtyRect);

            // Orientation 0 selects the horizontal image and any other value the vertical one. The
            // chosen image is centred in Bounds using its own size, with the position rounded.
            Image image = owner.DeviceOrientation == 0 ? horizontalImage : verticalImage;
            ctx.DrawImage(image, System.Math.Round(Bounds.Left + (Bounds.Width - image.Width) / 2), System.Math.Round(Bounds.Top + (Bounds.Height - image.Height) / 2), 1);
        }

        /// <summary>
        /// Unmark always runs before GoBack.
        /// </summary>
        void OnButtonReleased(object sender, ButtonEventArgs e) {
            owner.Unmark();
            owner.GoBack();
        }
    }
}
