/*
 * Sets up a dialog by handing two texts, null, 140, the caller's callback and false to the base
 * constructor. It then registers one more text with an action. That action closes this dialog,
 * fetches an object from MainMenu by type, and calls its method with a new object built from the
 * Mouse member.
 */
using System;
using _____xx_xx_x__x_x__xx._____x_xxx____x_xx___x;
using _xxxxxx____x___x_x_xx_x;
using _x__xx__x_xx_xx_x_x__x.__x__x_xxx__x_x_xx_x_;
using _x___xx__x__xxxxx_x____x;
using _xxxx__x_x_x____x__x_x___x;
using _x_x_x_x___x__x_x_x_x____;
using _xx__xx__xx_xx_x__x____x;
using _x__xx__x_xx_xx_x_x__x.___x___x_x_xx__x;
using ___x_____xxx_x____x_xx.______x_xxx___xx__xx;
using Xwt;
using static WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _xxxxx__xx__xx___xxx_xx_ : __xxxxxx_xx_xx_x_x__xx_
    {
        public _xxxxx__xx__xx___xxx_xx_(Action<string> callback) : base(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "\u0012y\u0010º\u008Ag|jºu;ìÇ"), 0, false),
            _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("¡\u0085\u0092\u0096mn>Tl@MG_\u0003:.?3J)\0\u0018ééÀôñÆ", "öK\u0088\u001Bâ®ºgQ"), 0, false), null, 140, callback, false)
        {
            // Close runs before the MainMenu call, so this dialog is already closed when the next
            // step begins.
            ____xxx_x_xx____xxxx____(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("AervNO\u0001uO!*&<\"\u0015\u000F\u001C\u0012\u00ADÃüèðÔÙ", "\u008Eqc¡Ô\u009Dè"), 0, false), () => { Close(); MainMenu.Get<_____xx_xx_x__x_x__xx._____xx___xxx__x____xx_x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse)); });
        }

        /// <summary>
        /// Decodes by XOR with (sum of the first four key chars + 7 per index) % 255, so the key
        /// needs at least four characters.
        /// </summary>
        static string DecodeString(string value, string key)
        {
            char seed = (char)
            (key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)
                (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
