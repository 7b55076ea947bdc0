/*
 * Button subclass whose three constructors each end in Initialize, after any label or image has
 * been set. When the platform reports accessible-text support, Initialize registers one of two
 * strings produced by Decode as the button's accessible text, choosing between them by whether
 * accessibility is active. PerformClick lets code trigger a click without user input.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppButton : Button
    {
        #region Constructors
        public AppButton()
        {
            Initialize();
        }

        public AppButton(string label)
        {
            Label = label;

            Initialize();
        }

        public AppButton(Image image)
        {
            Image = image;

            Initialize();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
            {
                PlatformServices.UiPlatform.Instance.SetAccessibleText(this, PlatformServices.UiPlatform.IsAccessibilityActive ? Decode("Tu\u00adÂ´k", "[-\u001C(|Á¶q\u0083") : Decode("Ol|hb_aVe", ""), null);
            }
        }

        private static string Decode(string text, string key)
        {
            // Only the first four key characters are read; their sum, cast to char, becomes the
            // seed, so a sum of 300 gives seed 300.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with (seed + 7i) mod 255, a
                // value from 0 to 254. Seed 100 gives masks 100, 107, 114…, and i = 25 gives 275 %
                // 255 = 20. Decoding the result again with the same key restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Calls the protected OnClicked directly, so Clicked handlers run as they would for a user
        /// click.
        /// </summary>
        public void PerformClick()
        {
            OnClicked(EventArgs.Empty);
        }
        #endregion
    }
}
