using System.Collections.Generic;
using WelreLio.____x___xx__xxxxx__xxxxx;
using System.Text.RegularExpressions;
using System.Globalization;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_
{
    public class HtmlStyle
    {
        public const int ___x___x___xx_x_____xx_x = 12;

        public ___x_x__xx___x_xxxx_xx__ _x__xxx____xx__xx___x_xx
        {
            get; private set;
        }

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = value.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public ___x_x__xx___x_xxxx_xx__ __xxx__x___xxxx___xxxxx_ { get; private set; }

        public string __xxx_x_x__xxx____x {
            get; private set;
        }

        public int _xx_x_xxxxx_x__x_xxx_x { get; private set; }

        public bool _xx_x____x_x_xxxxxxx_ { get; private set; }

        public static string ___xx__x_____xx_x__x_x_x(___x_x__xx___x_xxxx_xx__ backgroundColor,
            ___x_x__xx___x_xxxx_xx__ foreColor, string fontFamily, int fontSize)
        {
            return string.Format(DecodeString("\u0097\u0093`r2b[", "") + DecodeString("1bipw<\u0004\u000F\u0018\u001Dóçúøù\u0089ÈÝÕ¯µôõÿ\u0098ÚË\u00A06z5", "\u008BdØr`¢6Þ\u001A\u0018Ø§Ç") + DecodeString("\u0002/6=\u0004H]U/5tu\u007F\u0018[K Iû¶", "") + DecodeString("", "Û÷µ\u0010\u00A0") + DecodeString("FszAH\t\u0019\u0013ð¦áðÚÂ\u0094\u0095Çð·¡\u00A0ä", "Þ\u009Au]") + DecodeString("©\u008AÌÅ", "\näBr\u0080Uó"),
               backgroundColor.__x_xx__xx_x__xxxx_xxxxx() & 0xFFFFFF, foreColor.__x_xx__xx_x__xxxx_xxxxx() & 0xFFFFFF,
               fontFamily, fontSize);
        }

        public static readonly ___x_x__xx___x_xxxx_xx__ __xxx_x_x_x_x_xx__xx__x_ = ___x_x__xx___x_xxxx_xx__._xxx_xxx_x__x__xx_x____;

        public static readonly ___x_x__xx___x_xxxx_xx__ _xx______x___x_xx__x_xx_ = ___x_x__xx___x_xxxx_xx__.__xxx__x_xxx__xx_xxxxx__;

        public static HtmlStyle _xx__x___x__x__x_x_x_xxx(string styleText)
        {
            var style = ____xx_x____xxx_xx__xx__();
            foreach (Match match in Regex.Matches(styleText, DecodeString("", "Êâ¬¼¾!Ò:\u0091ýý"),
                RegexOptions.IgnoreCase))
            {
                var name = match.Groups[1].Value.Trim();
                var value = match.Groups[2].Value.Trim();

                switch (name)
                {
                    case "background-color":
                        value = value.Substring(1);
                        style._x__xxx____xx__xx___x_xx =
                            ___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(int.Parse(value,
                                NumberStyles.HexNumber));
                        break;

                    case "color":
                        value = value.Substring(1);
                        style.__xxx__x___xxxx___xxxxx_ =
                            ___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(int.Parse(value,
                                NumberStyles.HexNumber));
                        break;

                    case "font-family":
                        var fontFamily = value.Replace(DecodeString("+", "Ú\u000B\u0081¡g\u0086õ"), "");
                        style.__xxx_x_x__xxx____x = fontFamily;
                        break;

                    case "font-size":
                        var fontSize = value.Remove(value.Length - 2);
                        style._xx_x_xxxxx_x__x_xxx_x = int.Parse(fontSize);
                        break;
                }
            }

            var rebuilt = ___xx__x_____xx_x__x_x_x(style._x__xxx____xx__xx___x_xx,style.__xxx__x___xxxx___xxxxx_, style.__xxx_x_x__xxx____x,style._xx_x_xxxxx_x__x_xxx_x);
            if (styleText != rebuilt)
            {
                style._xx_x____x_x_xxxxxxx_ = true;
            }
            return style;
        }


        public static HtmlStyle ____xx_x____xxx_xx__xx__()
        {
            return new HtmlStyle
            {

                _x__xxx____xx__xx___x_xx = __xxx_x_x_x_x_xx__xx__x_,
                __xxx__x___xxxx___xxxxx_ = _xx______x___x_xx__x_xx_,
                __xxx_x_x__xxx____x = __x__xx___x___x_xx_x_x_,
                _xx_x_xxxxx_x__x_xxx_x = ___x___x___xx_x_____xx_x
            };
        }

        public static readonly string __x__xx___x___x_xx_x_x_ = DecodeString("ÕéËÈÜ", "¢\u0087¼\u00ADæ\u009F");

        public static readonly string[] _xx_xx_xxxx__xxx_x__x_ = new[] { DecodeString("ÉÄÚÆÐ", "\u00819\u0015Ê£ÃÌ"), DecodeString("LGCG\u00161,\">8", "·å¦ÚãÆx"), DecodeString("d_YQ6<29\u0004", "") };
    }
}
