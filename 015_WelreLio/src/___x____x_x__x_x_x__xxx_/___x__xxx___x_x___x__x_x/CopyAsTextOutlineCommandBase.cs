/*
 * Copies the selected items, or the single current item when nothing is selected, to the clipboard
 * as a text outline and then tells the user how many were copied. Subclasses only pick whether
 * notes are included and call CopyAsTextOutline. This base decides enablement and visibility and
 * does the work: it collects ids, loads the items through _x_xx____xxx__xx___x__xx, has an
 * exporter build the outline text, writes it to the clipboard and posts a message. Any failure is
 * caught and shown as an error instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    public abstract class CopyAsTextOutlineCommandBase : _xxxxxxx_x__xxxx___xx
    {
        /// <summary>
        /// Both __x_x_x___x_xx___x_xx and __x_xx___xx____xx_x_xx_x must hold, and then either more
        /// than one item is selected or ____xx__xxx_xxx_x______ is true; for example, one selected
        /// item with that flag false gives false.
        /// </summary>
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ parameter)
        {
            if (__x_x_x___x_xx___x_xx && _xxx__xx__x_x____xx_____.__x_xx___xx____xx_x_xx_x)
            {
                if (__x_x___xx_x_x____x__x.___x_x_xxxx___xxxxxxx_x_.Count() > 1 || ____xx__xxx_xxx_x______)
                    return true;
            }
            return false;
        }

        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            // Visibility follows enablement exactly.
            return __x__x_x_____x____x_xxx_(parameter);
        }

        public void CopyAsTextOutline(bool includeNotes)
        {
            try
            {
                List<Guid> thoughtIds;
                // An empty selection falls back to the one id of _x__x____x____x_xx___x, so the
                // reported count is then 1.
                if (__x_x___xx_x_x____x__x.___x_x_xxxx___xxxxxxx_x_.Count == 0)
                {
                    thoughtIds = new List<Guid>();
                    thoughtIds.Add(_x__x____x____x_xx___x.Id);
                }
                else
                {
                    thoughtIds = new List<Guid>(__x_x___xx_x_x____x__x.___x_x_xxxx___xxxxxxx_x_);
                }
                var thoughts = _x_xx____xxx__xx___x__xx._xxxxxxxx_xxxxxx__x___xx(thoughtIds, false).Item;
                var exporter = new WelreLio._xx_xx_x__xx______x____x._x__x_x_x___x____xxx(_x_xx____xxx__xx___x__xx, thoughts);
                // This runs on the exporter before its text is read for the clipboard.
                exporter._xx_x__x__xxx_xx_x__x_();
                __x_xx_x_____xx_x_xxxx_x.___x__x_xxx_xxx___x__x_(false);
                Clipboard.SetText(exporter._x____xxxxxx__x__x_x__xx(includeNotes));
                // The message starts with the id count, so three selected items give a text that
                // begins with "3".
                var message = _x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(thoughtIds.Count.ToString() + Decode("\u0005", "\u0018c;nùt7q\u0086") + _x___xx__x_____x__xxxxxx.GetText(Decode("XyPYP_Zh\u000802\u0016G3\u0018\u000EüØûõÔÏÇÂ", "\u000B¿Xñ÷¦P´\u0080ì"), 0, false),
                    _x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_, _x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_, _x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Attention,
                    _x_x___xxxx__xx____xx_x_.Copy);
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(message);
            }
            catch (Exception x)
            {
                // Loading, export and clipboard errors all end here; the exception message is
                // shown next to a localized text.
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(Decode("\u008A«¦¯\u0082\u008D\u0094ÖEcga2`EAAk.\"!<\n\u001D5\u0005\u000Cêþ", "-\u0008ë¦¡Ns"), 0, false), x.Message);
            }
        }

        /// <summary>
        /// Each char is XORed with ((seed + i * 7) % 255), where seed is the sum of the first four
        /// key chars. For example, the key "ABCD" gives seed 266, so the masks are 11 at i = 0 and
        /// 18 at i = 1. XOR is its own inverse, so the same call turns plain text into coded text
        /// and back.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
