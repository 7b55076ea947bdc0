/*
 * Registers a vertical slider for UI testing only when testing and AlternateTestNames are both
 * enabled. The decoded name goes in the third argument, with null in the second.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // VSlider registered with the automated UI testing
    public class UiVSlider : VSlider
    {
        public UiVSlider()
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
                     Decode("_jiUMB\u0018j-%66\u0017\u0014@6\u0013íþã÷óÕ\u0083ç×«\u00ADµ¥", "Q\u009EÂY\u0096%2p>à¢5På"));
            }
        }

        /// <summary>
        /// Sums the first four key characters into m, so later key characters are ignored;
        /// character i is then XORed with (m + i * 7) % 255.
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
