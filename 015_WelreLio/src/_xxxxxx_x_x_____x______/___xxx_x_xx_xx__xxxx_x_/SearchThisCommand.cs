/*
 * Builds a command that takes the trimmed text from
 * _xx___x__x_____xxxx__xx._xx____x___x__x__xx__xx_._xx_x____xxxx_xxxx______ and passes it to the
 * view member ___x______x__xxxx__x_xx. The boolean override and the label both treat blank text,
 * or a true _xx____x_x___x_____x_xxx result, as the case with nothing to pass, and execution
 * focuses that member before assigning the text.
 */
using System;
using WelreLio._xxxxxxxxxx_x___x___.__x____x__x___x___xx_x;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_
{
    [_xxxxxxxxxx_x___x___.__x____x__x___x___xx_x.__x__x________x_x__x__x("Edit.SearchThis")]
    public class SearchThisCommand : __xx_xxx__xxx_x_xx_x_x
    {
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
        {
            // Returns true only when every condition holds; && stops at the first false one, so
            // the null test on _x__x_x_x_x___x_x__x guards the member access after it.
            if (_x_xxxxxxxx_xx___x_____ && _x__x_x_x_x___x_x__x != null && _x__x_x_x_x___x_x__x.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_ && !_xx___x__x_____xxxx__xx._xx____x_x___x_____x_xxx(_x_____xx____xxxx_xx_) && !string.IsNullOrWhiteSpace(_xx___x__x_____xxxx__xx._xx____x___x__x__xx__xx_._xx_x____xxxx_xxxx______(_x_____xx____xxxx_xx_, false)))
            {
                return true;
            }
            return false;
        }

        public override string _x_x__x___xxxx_x_xxx_xx_(____x__x_xx_x____xxx___x context)
        {
            string s = _xx___x__x_____xxxx__xx._xx____x___x__x__xx__xx_._xx_x____xxxx_xxxx______(_x_____xx____xxxx_xx_, false);
            s = s.Trim();
            // Blank text or a true check selects the GetText call with argument 1; otherwise the
            // trimmed text itself is the argument.
            if (string.IsNullOrWhiteSpace(s) || _xx___x__x_____xxxx__xx._xx____x_x___x_____x_xxx(_x_____xx____xxxx_xx_))
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\u0008=4\r\u0006\0\u0011RÆîøì±õÈÕÉ¡¡\u0084¿·\u0096", "\u00AD\u0084PÈ\u008C°"), 1);
            }
            return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "Ï\u009EZ©GôL(þI\u000B"), s);
        }

        public override string __xxxxxxxxxx_xxx_x__x___(____x__x_xx_x____xxx___x context)
        {
            return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("±\u0096lenxy\nnVP4i\u001D0=\u0011\t\u0019,\u0017ïþ", ""), 1);
        }

        protected override void __xxx_xx__x_xx__x_____x_(____x__x_xx_x____xxx___x context)
        {
            string s = _xx___x__x_____xxxx__xx._xx____x___x__x__xx__xx_._xx_x____xxxx_xxxx______(_x_____xx____xxxx_xx_, false);
            s = s.Trim();
            // Focus is set before the text is assigned, so the member already has focus when its
            // value changes.
            _xxx__xx_xxxx_xx_xx_xxxx.___x______x__xxxx__x_xx.SetFocus();
            _xxx__xx_xxxx_xx_xx_xxxx.___x______x__xxxx__x_xx._xx____x___xx_x_xxx_x_x = s;
        }
        public override string __xx__xx___xxxx__xx_____ => base.__xx__xx___xxxx__xx_____ + DecodeString("ÑóÏÌÆØÚ", "¿\u0010ÝåøN\u000E");
        private static string DecodeString(string encoded, string key)
        {
            // Only the first four key characters count: their sum, wrapped into a char in the
            // default unchecked context, seeds the mask. Because % binds tighter than ^, character
            // i is XORed with (c + i * 7) % 255, so with c = 100 index 2 uses 114, and applying
            // the transform twice restores the input.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
            return new string(chars);
        }
    }
}
