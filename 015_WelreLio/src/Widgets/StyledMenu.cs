/*
 * A menu whose two Popup overloads show it through the base class and then, while accessibility is
 * active, set the menu's accessible text from a private decoder. This check does not consult the
 * accessible-text platform flag that the widget classes test.
 */
using Styling;
using PlatformServices;

using Xwt;

namespace WelreLio.Widgets
{
    internal class StyledMenu : Menu
    {
        public override void Popup(Xwt.Widget parentWidget)
        {
            base.Popup(parentWidget);
            if (UiPlatform.IsAccessibilityActive)
            {
                UiPlatform.Instance.SetMenuAccessibleText(this,
                    Decode("", "¦\u0089\u007FC4\u009DkqÜ·×09wÇá"));
            }
        }

        public override void Popup(Widget parentWidget, double x, double y)
        {
            // On GTK the menu opens 4 units lower than requested; other platforms use the given
            // point.
            base.Popup(parentWidget, x, y +
                (WelreLio.Common.PlatformInfo.IsGtk ? 4 : 0));
            if (UiPlatform.IsAccessibilityActive)
            {
                UiPlatform.Instance.SetMenuAccessibleText(this,
                    Decode("\u001B\u0007\u001F\u001F6ííõÔñËØÖÂµ\u0085ª¸¨", "MÐøH\u009CWÅA3z±"));
            }
        }
        /// <summary>
        /// The XOR mask per character is (seed + 7·i) mod 255, with seed summed from the key's
        /// first four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                    ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
