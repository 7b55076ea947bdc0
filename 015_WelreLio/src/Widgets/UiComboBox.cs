/*
 * Registers a combo box for UI testing only when both testing and AlternateTestNames are enabled.
 * It passes null as the second argument and a decoded name as the third.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // ComboBox that DOESN'T display it's control automated UI testing name by default
    public class UiComboBox : ComboBox
    {
        public UiComboBox()
        {
            Initialize();
        }

        private void Initialize()
        {
            if(WelreLio.Common.RuntimeOptions.UiTestingEnabled && DesktopApp.AlternateTestNames)
            {
                DesktopApp.Platform.RegisterForUiTesting
                    (this,
                     null,
                     Decode("", "¦*\u0008|§Ïáª7Ys"));
            }
        }

        /// <summary>
        /// Takes m from the sum of the key's first four characters, then XORs each character i with
        /// (m + i * 7) % 255.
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
