/*
 * Registers a list box for UI testing only when testing and AlternateTestNames are both enabled.
 * The decoded name goes in the third argument, with null in the second.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // ListBox registered with the automated UI testing
    public class UiListBox : Xwt.ListBox
    {
        public UiListBox()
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
                     Decode("Ýìï×ÏÜ\u0096è¯£°´\u0095\u009AÞ´\u0091hyftNZ\u001E{W68\u00115\u0019", "Gd}e\u0001Òb"));
            }
        }

        /// <summary>
        /// Sums the first four key characters into m; character i is then XORed with (m + i * 7) %
        /// 255, so m of 300 gives 52 at index 1.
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
