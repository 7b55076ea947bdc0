/*
 * Builds an image reference from an element's source attribute, with one of three output forms
 * chosen by an optional size attribute. A second attribute name is tried when the first is
 * missing, and an element with neither yields an empty string.
 */
using System;
using System.Linq;
using System.Net;
using HtmlAgilityPack;
using ReverseMarkdown.Converters;

namespace Ixlerio.ExtendedClasses
{
    class SizedImageConverter : IConverter
    {
        private ReverseMarkdown.Converter _converter;

        public SizedImageConverter(ReverseMarkdown.Converter converter)
        {
            this._converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            HtmlAttribute sourceAttribute = node.Attributes[Decode("T\\V", "\u0014.0´Åé¥8{")];
            if (sourceAttribute == null)
            {
                sourceAttribute = node.Attributes[Decode("ÿÃÝÑ\u009AÍ·¯", "Rkèôäý)\u009Eþ¡\u0010\u0086V")];
            }
            if (sourceAttribute == null)
            {
                return "";
            }
            String source = WebUtility.HtmlDecode(sourceAttribute.Value);
            HtmlAttribute sizeAttribute = node.Attributes[Decode("Þ¨ª¡ª", "\u0003\u001B+t")];
            if (sizeAttribute == null)
            {
                return Decode("ªÉÄ\u0088", "ÉK±ÄO¦yÄ²c\u0003") + source + Decode("ª", "");
            }
            String size = WebUtility.HtmlDecode(sizeAttribute.Value);
            // The size must start with a six-character prefix, compared ignoring case; that length
            // matches the Substring(6) below.
            if (size.StartsWith(Decode("u`tcv\u0008", "tîTJ07(\u009AvÔè"), StringComparison.OrdinalIgnoreCase) == false)
            {
                return Decode("þ½°Ü", "\u009F=S¯\u0089ÕÍ>") + source + Decode("e", "ÆùGD¥e·¯I;_");
            }
            else
            {
                int percent;
                // Only the leading digits after the prefix are parsed; no digits, or more than
                // Int32 can hold, makes TryParse fail and selects the fallback form.
                if (Int32.TryParse(new string(size.Substring(6).TakeWhile(Char.IsDigit).ToArray()), out percent))
                {
                    // Rounds to the nearest multiple of 5: 37 gives 7.4 + 0.5 = 7.9, truncated to
                    // 7, then 35; 38 gives 8.1, so 40.
                    percent = (int)(percent / 5F + 0.5);
                    percent = percent * 5;
                    return Decode("\\ßÖº", "") + source + Decode("", ")=(?\u0085*¸Ø1") + String.Format("{0}", percent) + Decode("õ¨º", "");
                }
                else
                {
                    return Decode("è\u008B\u008Aö", "6¾hlæÚý\u0005\u000B&") + source + Decode("à", "");
                }
            }
        }
        static string Decode(string text, string key)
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
