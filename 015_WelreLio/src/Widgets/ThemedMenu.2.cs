/*
 * Pops a menu up through the base Xwt menu and then registers it for UI testing. The registered
 * name is decoded and depends on AlternateTestNames, and registration follows every popup rather
 * than construction.
 */
using Xwt;
using WelreLio;

namespace WelreLio.Widgets
{
    class ThemedMenu : Xwt.Menu
    {
        public override void Popup(Widget parentWidget)
        {
            base.Popup(parentWidget);

            DesktopApp.Platform.RegisterMenuForUiTesting(this, DesktopApp.AlternateTestNames ? Decode("\u0080ª\u00A0²\u00AD\u0088\u008A\u0090¿kef|XScPR6", "!G\u0099Â3V!Ô+Ý") : Decode("{W\"$'\u0017\u000E\u000C\n5\u0012êÿ÷áÔêËÛÉ", "©\u0092\u0002ølål¬§G"));
        }

        public override void Popup(Widget parentWidget, double x, double y)
        {
            // On Windows the menu opens 4 units below the requested y; elsewhere it opens at y
            // itself.
            base.Popup(parentWidget, x, y + (WelreLio.Common.RuntimeOptions.IsWindows ? 4 : 0));

            DesktopApp.Platform.RegisterMenuForUiTesting(this, DesktopApp.AlternateTestNames ? Decode("Ei}}PKOWz/):0$\u0017'\u0014\u0016\n", "\u0098ì(S") : Decode("2ìëûîìÇËÓþ«¥¦¼\u0098\u0093£\u0090\u0092q", "(¿QEVs\u001A\u0089î"));
        }

        /// <summary>
        /// Reads only the first four key characters; their sum m gives the mask (m + i * 7) % 255
        /// that is XORed into character i.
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
