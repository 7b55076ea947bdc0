using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Edit.CenterSelectionInVisibleArea")]
    public class CenterSelectionInVisibleAreaCommand : _xxxxxxx_x__xxxx___xx
    {
        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__._x_x_x_x_x_xx___xxxx_x_x(Decode("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß»ojctrGY\u001F{Z(91)1\u000C\u001C\u0012\u001DñåüôèÆùßÎ\u00AD©¾¼¡\u0095\u008B\u0094", "bÁ\u0093É\\,\\w2"));

        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ parameter)
        {
            if (_xxx__xx__x_x____xx_____ != null && _xxx__xx__x_x____xx_____.____x__x_xx_xx_xxx_x_x_x && _xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.__x___garvabex_x._xxxxx__xxx_x____xx_xx_x)
            {
                return true;
            }
            return false;
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            _xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x._x_xxx______x_x___xx____(_xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._xxxxx______xxxxxx_xx._xx__x_x_x_x_x_xx__x__().Height);
        }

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
