/*
 * Closes all instances of one shared type, focuses the shared search box and fills it with a
 * one-char string from Unscramble. The enable check returns a shared boolean member.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.SearchCommandsAndPreferences")]
    public class SearchCommandsAndPreferencesCommand : _x__xx__x__xx_x_x____x_
    {
        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            __x_x__xxxxx_x_xx_x__xxx.CloseAll();
            ____x____xxxx_xxxxxxx_xx.SearchBox.SetFocus();
            // The text is assigned after SetFocus, once every other open instance has been closed.
            ____x____xxxx_xxxxxxx_xx.SearchBox.SearchText = Unscramble("Ê", "ëmZ2\u009EkìÒÜå");
        }

        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
            => _x___x____x_xxx_x_xx__x;

        /// <summary>
        /// Only the first four of the key's ten chars feed the seed; the rest are ignored.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
