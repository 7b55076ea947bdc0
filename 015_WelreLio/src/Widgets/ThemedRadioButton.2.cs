/*
 * Applies the theme text colour in both constructors. Only the labelled constructor also registers
 * for UI testing, and then only when AlternateTestNames is set, passing the decoded name as the
 * third argument.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // RadioButton with theme colors
    public class ThemedRadioButton : RadioButton
    {
        public ThemedRadioButton()
        {
            ApplyTheme();
        }

        public ThemedRadioButton(string label)
        {
            Label = label;
            ApplyTheme();

            // Register with the automated UI testing
            if (WelreLio.Common.RuntimeOptions.UiTestingEnabled && DesktopApp.AlternateTestNames)
            {
                DesktopApp.Platform.RegisterForUiTesting
                    (this,
                     null,
                     Decode("\u0098«ª\u0094\u0082\u0083Û«mevvWT\0vS->#73\u0015C&\u001AæàÿÕëÑØÜÔ", "Åù)â4"));
            }
        }

        private void ApplyTheme()
        {
            TextColor = ThemeColors.Foreground;
        }

        /// <summary>
        /// Only the first four key characters count: their sum m sets the mask (m + i * 7) % 255
        /// XORed into each character i.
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
