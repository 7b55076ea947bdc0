/*
 * Menu whose two Popup overloads first show the menu through the base class and then set menu
 * accessible text, choosing one of two decoded strings by whether accessibility is active. The
 * positioned overload also moves the menu down on GTK.
 */
using System;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    class AppMenu : Menu
    {
        #region Methods
        public override void Popup(Widget parentWidget)
        {
            base.Popup(parentWidget);

            // Runs after base.Popup returns, on every platform, without checking accessible-text
            // support.
            PlatformServices.UiPlatform.Instance.SetMenuAccessibleText(this, PlatformServices.UiPlatform.IsAccessibilityActive ? Decode("$\u001B(0\u001F²Íàîéôª±ª¸Å§ÅÎÞ¢á¨¼Ùº·ÞÍåíá", "ð¿ã­BòÑ´Ù¿Êî") : Decode("üî÷õøî÷{bkpuonyx'@HFDJINK_]ZTK¦šì", "²ÖíŒ¶¶¿#"));
        }

        public override void Popup(Widget parentWidget, Double x, Double y)
        {
            // On GTK the requested y is increased by 4, so a popup asked for at (10, 20) opens at
            // (10, 24); elsewhere y is unchanged.
            base.Popup(parentWidget, x, y + (WelreLio.Common.PlatformInfo.IsGtk ? 4 : 0));

            PlatformServices.UiPlatform.Instance.SetMenuAccessibleText(this, PlatformServices.UiPlatform.IsAccessibilityActive ? Decode("[G[[|1%-^\u0080f_ZVZcT]TO", "ÿ±×¯æ\u008E") : Decode("ÁÁÂÍêÉÇÌÅÍÀÎ¯", "¥¨/Ü:8."));
        }

        private static string Decode(string text, string key)
        {
            // Uses the first four key characters as the seed; masks are (seed + 7i) % 255, each in
            // 0–254.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
        #endregion
    }
}
