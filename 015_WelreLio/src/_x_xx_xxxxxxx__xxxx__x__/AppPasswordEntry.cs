/*
 * Password entry that sets the control background and text colours in its constructor, then, only
 * when accessible text is supported and accessibility is active, sets a decoded string as
 * accessible text.
 */
using WelreLio;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class AppPasswordEntry : PasswordEntry
    {
        #region Constructors
        public AppPasswordEntry()
        {
            BackgroundColor = global::Styling.UiColors.ControlBackground;
            TextColor = global::Styling.UiColors.Text;

            // The colours are applied before this check, so they are set whatever the
            // accessibility state.
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText && PlatformServices.UiPlatform.IsAccessibilityActive)
            {
                PlatformServices.UiPlatform.Instance.SetAccessibleText(this, null, Decode("ÁÁÂÍêÉÇÌÅÍÀÎ¯", ""));
            }
        }
        #endregion

        #region Methods
        private static string Decode(string text, string key)
        {
            // Seed comes from the sum of key characters 0 to 3; the loop XORs character i with
            // (seed + 7i) % 255.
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
