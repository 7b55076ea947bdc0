/*
 * Check box that takes the control background only on GTK and always takes the shared text colour.
 * When accessible text is supported, Initialize also sets one of two decoded strings, chosen by
 * whether accessibility is active.
 */
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppCheckBox : CheckBox
    {
        #region Constructors
        public AppCheckBox()
        {
            Initialize();
        }

        public AppCheckBox(string label)
        {
            Label = label;

            Initialize();
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                // The background override applies on GTK only; other platforms keep their default
                // check box background.
                BackgroundColor = global::Styling.UiColors.ControlBackground;
            }

            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
            {
                // Unlike the combo box, list box and slider, this sets text whether or not
                // accessibility is active, passing it as the second argument rather than the
                // third.
                PlatformServices.UiPlatform.Instance.SetAccessibleText(this, PlatformServices.UiPlatform.IsAccessibilityActive ? Decode("ÆÇ¼¿¶½¿¥µÀÁºÈÉÂÏÏÌÊÔÑ\u009EÐÐ\u008DÆÔÊÅÈÔÊÕÌÉÌÓÑÐÕ\u00A3ÅÚÖÔÒÚÞÜÞ", "") : Decode("\u0083¿º\u008C\u009F¿\u0096emL~xG@pV8", "Ç>© \u009Bw"), null);
            }

            // The text colour is set on every platform, after any background change.
            TextColor = global::Styling.UiColors.Text;
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of key characters 0–3, and each output character is input XOR
            // ((seed + 7i) % 255).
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
