/*
 * Registers a horizontal slider for UI testing only when testing and AlternateTestNames are both
 * enabled. The decoded name goes in the third argument, with null in the second.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    // HSlider registered with the automated UI testing
    public class UiHSlider : HSlider
    {
        public UiHSlider()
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
                     Decode("ËæÕÙÑÖì\u009E¹¹º\u008A\u009B\u0080ÔAf~clJ@@\u0014\u0012$&28\u0016", "\u000C\u000EË²Ó\u008Dj"));
            }
        }

        /// <summary>
        /// Sums the first four key characters into m; character i is then XORed with (m + i * 7) %
        /// 255, so m of 300 gives 45 at index 0.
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
