/*
 * Builds a button from nothing, a label or an image. Each constructor registers it for UI testing
 * when testing is enabled, using one of two decoded names chosen by AlternateTestNames, and
 * PerformClick fires the click from code.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio;

namespace WelreLio.Widgets
{
    public class UiButton : Button
    {
        public UiButton()
        {
            Initialize();
        }

        public UiButton(string label)
        {
            Label = label;
            Initialize();
        }

        public UiButton(Image image)
        {
            Image = image;
            Initialize();
        }

        private void Initialize()
        {
            if(WelreLio.Common.RuntimeOptions.UiTestingEnabled)
            {
                DesktopApp.Platform.RegisterForUiTesting
                    (this, 
                     DesktopApp.AlternateTestNames? 
                        Decode("", "-Ø1f(~") : 
                        Decode("q-,:--\u0008\n\u0010>öþå÷ñ", "MÏ,ód%ù×"), 
                     null);
            }
        }

        public void PerformClick()
        {
            // Calls OnClicked with empty arguments, so Clicked subscribers run without any pointer
            // input.
            OnClicked(System.EventArgs.Empty);
        }
        
        /// <summary>
        /// Sums the key's first four characters into m and XORs character i with (m + i * 7) % 255;
        /// for m of 300, index 0 gets 45.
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
