/*
 * Registers a scroll view for UI testing only when both testing and AlternateTestNames are
 * enabled, passing null second and a decoded name third.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // ScrollView registered with the automated UI testing
    public class UiScrollView : ScrollView
    {
        public UiScrollView()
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
                     Decode("", "¿\u009Eæ¤ÃOÍç"));
            }
        }

        /// <summary>
        /// Reads only the key's first four characters; their sum m yields the mask (m + i * 7) %
        /// 255 XORed into character i.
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
