/*
 * Sets a checkbox's theme colours from either constructor. When UI testing is on, it also
 * registers the checkbox under a name produced by Decode; AlternateTestNames picks which of two
 * encoded names is used.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // CheckBox with theme colors
    public class ThemedCheckBox : CheckBox
    {
        public ThemedCheckBox()
        {
            ApplyTheme();
        }

        public ThemedCheckBox(string label)
        {
            Label = label;
            ApplyTheme();
        }

        private void ApplyTheme()
        {
            // The background is themed only on Windows; the text colour is set on every platform.
            if(WelreLio.Common.RuntimeOptions.IsWindows)
            {
                BackgroundColor = ThemeColors.Background;
            }

            // Register with the automated UI testing
            if (WelreLio.Common.RuntimeOptions.UiTestingEnabled)
            {
                DesktopApp.Platform.RegisterForUiTesting
                    (this,
                     DesktopApp.AlternateTestNames?
                        Decode("", "¾Ö,X@¢¡)Z") :
                        Decode("s/*<//\u0006\u0014\u0012=íéðñãÇ×", "4\u009B¥Éò¬\u0012®"),
                     null);
            }

            TextColor = ThemeColors.Foreground;
        }

        /// <summary>
        /// Sums the key's first four characters into m, then XORs each character with (m + i * 7) %
        /// 255, since % binds tighter than ^. With m at 300, index 0 uses 45 and index 1 uses 52.
        /// </summary>
        static string Decode(string text, string key)
        {
            char m = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for(int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ (m + i * 7) % 255);
            }

            return new string(c);
        }
    }
}
