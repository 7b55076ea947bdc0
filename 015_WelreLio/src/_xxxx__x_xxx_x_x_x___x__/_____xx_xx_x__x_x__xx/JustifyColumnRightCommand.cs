/*
 * Registered under "NotesTable.JustifyColumnRight", the command passes Right and a node to
 * __x__xxx__x_xxxx__x__x_x on the document's _xxxx_x_x__xx_x____x_x__. When the inherited
 * _xxxxx____x_xx_xxx_x__ field is set, it overrides enablement, the second boolean check and the
 * target node, and Decode adds a suffix to the string property. When it is null, the base class
 * decides.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("NotesTable.JustifyColumnRight")]
    public class JustifyColumnRightCommand : _xxxx__xxxx__xxxxxxxx_xx
    {
        public override string __xxx____xx_____xxxxxx__
        {
            get
            {
                string result;
                if (_xxxxx____x_xx_xxx_x__ == null)
                {
                    result = base.__xxx____xx_____xxxxxx__;
                }
                else
                {
                    result = base.__xxx____xx_____xxxxxx__ + Decode("", "");
                }

                return result;
            }
        }

        public override string _xx_xxx_xxxxxx_x__x___xx
        {
            get
            {
                return base._xx_xxx_xxxxxx_x__x___xx + Decode("(\u0018\u0016\u001Bïãó", "a'Ô\r\u0010ã\u0019;R¨");
            }
        }

        public override bool IsEnabled(___________x_xxxxx_xx_x app)
        {
            bool result;
            // The target's flag is taken as it is here, while the JustifyRow commands negate the
            // same flag.
            if (_xxxxx____x_xx_xxx_x__ != null)
            {
                result = _xxxxx____x_xx_xxx_x__._xxx_x_____xx_xx_xx__xx_;
            }
            else
            {
                result = base.IsEnabled(app);
            }

            return result;
        }

        public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x app)
        {
            return _xxxxx____x_xx_xxx_x__ != null || (base._xxx____xxx__x_xxx_xxxx_(app) && __xx_xx____xxx__xx___x_x);
        }

        private static string Decode(string text, string key)
        {
            // The char cast makes a four-character sum above 65535 wrap: four characters of value
            // 20000 give 80000 - 65536 = 14464.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7i) mod 255, so it stays within 0..254 and the high byte of
                // each character passes through unchanged.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ document, bool useContextTarget)
        {
            Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ node = document._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x;
            // The context node is used only when both the request flag and a target are present.
            if (useContextTarget && _xxxxx____x_xx_xxx_x__ != null)
            {
                node = _xxxxx____x_xx_xxx_x__._xx_x____x_x_x__x__xxx_;
            }

            document._xxxx_x_x__xx_x____x_x__.__x__xxx__x_xxxx__x__x_x(node, Ixlerio._xxx_____x_xxxxx___xxx_x.Right);
        }
    }
}
