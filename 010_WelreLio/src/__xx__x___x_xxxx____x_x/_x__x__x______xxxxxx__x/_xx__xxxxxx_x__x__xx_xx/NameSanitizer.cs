/*
 * Normalizes an item's Name during processing. A null or blank name is replaced with a name
 * generated from the item's Id. A name holding a newline, a tab or one masked character sequence
 * is cleaned in place. Each case writes a log message first, with separate messages for null and
 * for whitespace-only names. When the name changed, the item goes to one context member, its Id to
 * another, and a notice holding the new name and the item is appended to the context's notice
 * list; an unchanged name causes no context calls.
 */
using System;
using System.Collections.Generic;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

namespace WelreLio.__xx__x___x_xxxx____x_x._x__x__x______xxxxxx__x._xx__xxxxxx_x__x__xx_xx
{
    internal sealed class NameSanitizer : _xxxxx_x____xxxxxx____x<__x_____x_x__xx_x___>
    {
        public override void _x___xx__xxxxx_x__x__x_(____x______xxxxxxxxxx__x context,
            __x_____x_x__xx_x___ item)
        {
            var nameWasMissing = false;
            var nameWasCleaned = false;

            // IsNullOrWhiteSpace covers null, empty and all-whitespace names, and only these get a
            // generated name.
            if (string.IsNullOrWhiteSpace(item.Name))
            {
                if (item.Name == null)
                {
                    Logger.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                        Unmask("úÝÓ¶\u00AD¹¬ÿ", "\u001Bz)ò\u00AD") + string.Format("{0}", item.Id) +
                        Unmask("êí\u009Aº\u008F\u008CÐÊÞHXXW", "û¡\u000E¢ú")), 20);
                }
                else
                {
                    Logger.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                        Unmask("", "") + string.Format("{0}", item.Id) +
                        Unmask("", "Ê¬Ç#d4ÄÃn§") + item.Name +
                        Unmask("ü", "7\u0082ÜH\u009B")), 24);
                }

                // The generated name is a masked prefix plus the first five characters of Id's
                // string form, so that form must have at least five characters or Substring
                // throws.
                item.Name = Unmask("JzVL]I'-p\u00036\n\u0019\u0014\u0012õ¨", "\u0095¢©6Òm%") + item.Id.ToString().Substring(0, 5);
                nameWasMissing = true;
            }
            else
            {
                // This check runs only for names with visible content, so the missing and cleaned
                // flags are never both true.
                if (item.Name.Contains("\n") == true ||
                    item.Name.Contains("\t") == true ||
                    item.Name.Contains(Unmask("\u0017", "¥È\u008D\u001Eç")))
                {
                    Logger.___xxxxx_xxxxxxxx___x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                        Unmask("+:JC=%GT&.trT[TWS{ym^", "Q\"îü-ò\u0017c¥KÞ\u008E(X") + string.Format("{0}", item.Id) +
                        Unmask("\u001B", "ßjìý\u009Aæ")), 33);
                    // The masked sequence is removed outright, while each newline and tab becomes
                    // one space, so the cleaned name keeps those gaps as spaces.
                    item.Name = item.Name.Replace(Unmask("¾", "AìÝ§\u000E®@\u001Fº"), "");
                    item.Name = item.Name.Replace('\n', ' ');
                    item.Name = item.Name.Replace('\t', ' ');
                    nameWasCleaned = true;
                }
            }

            // Both branches make the same two context calls in this order before building a
            // notice; they differ only in the masked notice texts.
            if (nameWasMissing)
            {
                context.__xx__xxx_x___x_xxx__x._____x_xxx_x__xx_____xx_<__x_____x_x__xx_x___>(
                    item, true, true, false);
                context.__x_xx____xx____xx___._xx___x_____xx___xxxx(new[] {item.Id});
                List<_xxxx_xx_x_x___xx_xxx_x> notices = context.__x__xxxx_xxxx_xx_xx_x__;
                // GetText receives the already updated item.Name, so the notice shows the new name
                // rather than the original one.
                var notice = new _xxxx_xx_x_x___xx_xxx_x
                {
                    _xxxx__xx___xx_xxx_x__ = _x_xxxx____xxx_x__x_x__x.GetText(
                        Unmask("0\u001AöèÙùêÀËÁÓµ±á\u0093°\u0094\u009F\u008B\u00ADigzquPeST%\u0014&:.\u0017.\u0014\u000B\u001CôääïËÆÞ", "\u008Ey\u0081êÎ$Þ¨½4ùA"), new[] {item.Name}),
                    _xxxx_x__x_xx_xx___x__x = _x_xxxx____xxx_x__x_x__x.GetText(
                        Unmask("Ø¼F7v!$u Ä", "#\u0094e¸¾]frE\u0010´)"), 0, false),
                    _x__________ = item
                };
                notices.Add(notice);
            }
            else if (nameWasCleaned)
            {
                context.__xx__xxx_x___x_xxx__x._____x_xxx_x__xx_____xx_<__x_____x_x__xx_x___>(
                    item, true, true, false);
                context.__x_xx____xx____xx___._xx___x_____xx___xxxx(new[] {item.Id});
                List<_xxxx_xx_x_x___xx_xxx_x> notices = context.__x__xxxx_xxxx_xx_xx_x__;
                var notice = new _xxxx_xx_x_x___xx_xxx_x
                {
                    _xxxx__xx___xx_xxx_x__ = _x_xxxx____xxx_x__x_x__x.GetText(
                        Unmask("\u00A0\u008A\u0086\u0098Hf{szVBF@n\u0015+%=\n\u0018\u0014\u001C+îâáüÊÝþÖÓ\u00A0\u009F»µ\u0093\u009C«\u0093\u008Ef~zjUA@X", "ðÂ\u00A0±"), new[] {item.Name}),
                    _xxxx_x__x_xx_xx___x__x = _x_xxxx____xxx_x__x_x__x.GetText(
                        Unmask("|\u0005¶", "ªi/úZZ"), 0, false),
                    _x__________ = item
                };
                notices.Add(notice);
            }
        }

        private static string Unmask(string text, string key)
        {
            // Uses the same scheme as the other Unmask: each char is XORed with (sum of the first
            // four key chars + index*7) % 255, so the key needs four or more characters.
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] =
                    (char) (chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        public NameSanitizer()
        {
        }

        private static readonly ILogger Logger = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(Unmask("", "Ñò~\u0083"));
    }
}
