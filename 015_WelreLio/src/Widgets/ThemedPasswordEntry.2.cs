/*
 * Colours a password entry from the theme. Only when UI testing and AlternateTestNames are both
 * on, it registers the entry, passing null second and a decoded name third.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // PasswordEntry with theme colors
    public class ThemedPasswordEntry : PasswordEntry
    {
        public ThemedPasswordEntry()
        {
            BackgroundColor = ThemeColors.Background;
            TextColor = ThemeColors.Foreground;

            // Register with the automated UI testing
            if (WelreLio.Common.RuntimeOptions.UiTestingEnabled && DesktopApp.AlternateTestNames)
            {
                DesktopApp.Platform.RegisterForUiTesting
                    (this,
                     null,
                     Decode("\u0091°££»\u0088Â¤\u0093lm\u007F`m\u000Bo\\T5: :.J;\u0013\nóðáçøáÅÉ", ""));
            }
        }

        /// <summary>
        /// Adds the first four key characters into m, then XORs character i with (m + i * 7) % 255;
        /// with m at 300, index 1 is XORed with 52.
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
