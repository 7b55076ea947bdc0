/*
 * Flips a boolean setting on ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x and reports the new state
 * through a message queued on the object reached by casting ____xx____xx_xx__xx_. The first
 * boolean override reads a view flag, the second also requires __xx_xxx_xxxx___xx___, and the text
 * property reads the same setting that execution changes.
 */
using WelreLio._xxxxxxxxxx_x___x___.__x____x__x___x___xx_x;
using WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_
{
    [__x__x________x_x__x__x("Edit.TogglePasteDefault")]
    public class TogglePasteDefaultCommand : __xx_xxx__xxx_x_xx_x_x
    {
        public override bool ___x__x_x___xxx__xxx_x__(____x__x_xx_x____xxx___x context)
        {
            // With no view there is no flag to read, so the result is false.
            if (_xxx__xx_xxxx_xx_xx_xxxx == null)
            {
                return false;
            }

            return _xxx__xx_xxxx_xx_xx_xxxx._xxx__x___xx_x__x____xx_;
        }

        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
        {
            // Both parts must hold; the first is evaluated first, so a missing view yields false
            // without reading __xx_xxx_xxxx___xx___.
            return ___x__x_x___xxx__xxx_x__(context) && __xx_xxx_xxxx___xx___;
        }

        public override string __xx__xx___xxxx__xx_____
        {
            get
            {
                return DecodeString("Æãþ÷ÀÆË\u0098ø\u00A0¢¦÷´\u0088\u0089\u0092\u0090a[sjTBjPZ\"?=,", "ëÛ\u0017¦Ý'^Ê*GÎ¤");
            }
        }

        public override string _x___xxx_xxx_x__x_x___xx
        {
            get
            {
                // The returned text follows the current setting, so it changes each time the
                // command runs.
                if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_xx_xx___xxx__xxxxx)
                {
                    return DecodeString("", "\u0089úÌ\n°Û");
                }

                return DecodeString("", "\rÔ\u0017å±à");
            }
        }

        protected override void __xxx_xx__x_xx__x_____x_(____x__x_xx_x____xxx___x context)
        {
            // The setting is flipped before it is tested, so the branch below reports the state
            // after the toggle.
            ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_xx_xx___xxx__xxxxx = !___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_xx_xx___xxx__xxxxx;
            if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_xx_xx___xxx__xxxxx)
                ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_).___xx_x_xx____xxxx__x__x._xxx_xxx_xxxx__xx____xx_.___x___xxx__x_x_x_x_xxx_(WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__xxx___xxx__x___x_xx__(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("Y~QZQP[k\t73\u0015F?\u0017\u000EðîÅðÔÏÁÀÈ\u0085¥£µ¾\u0092\u0099\u009D\u0095dNt~~SA@", "e\u0013CX»\u009Ax"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Row0Column1Left, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.Break));
            else
                ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_).___xx_x_xx____xxxx__x__x._xxx_xxx_xxxx__xx____xx_.___x___xxx__x_x_x_x_xxx_(WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__xxx___xxx__x___x_xx__(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\u0088©\u00A0©\u0080\u008F\u008AØ¸aeg4qI\\BX\u0013\"&1&\u0008\u001C\u0018\u001D÷þøöøâÈÒÚ·¥¤", "\u0003wÓw\u008Dá,"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Row0Column1Left, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.Break));
        }

        private static string DecodeString(string encoded, string key)
        {
            // Same transform as in the other commands: the first four key characters are summed
            // into c and character i is XORed with (c + i * 7) % 255, so with c = 10 index 1 uses
            // 17.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
            return new string(chars);
        }
    }
}
