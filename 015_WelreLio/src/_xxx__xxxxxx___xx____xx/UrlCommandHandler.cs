using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class UrlCommandHandler
    {
        public const string __xxxx__xxxxxx__x__x___ = "Present";

        private static readonly ILogger Logger = _x___x_xx___x____x_xxx__.GetLogger(DecodeString("", "%á¹vW$\u0002obûðù\u000E"));

        internal static bool ___xxxxx___xxxx_x__xxxxx(string commandLine)
        {
            string[] parts = commandLine.Split(new[] { '/' });
            if (parts.Length == 0) return false;
            string command = parts[0];
            if (command == __xxxx__xxxxxx__x__x___)
            {
                _xx_xxxxx_xxx_________();
                return true;
            }
            Logger.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("¿\u009F\u0093nhy{<@E\\U^()t)\u0007\n\u0015\u001E\u0008àè©º", "Å-§Pü\u0013F;Á$\u009D*x") + command), 20);
            return false;
        }

        internal static void _xx_xxxxx_xxx_________()
        {
            if (______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_ != null)
            {
                ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_.Present();
                return;
            }
            ______x_xxx____xx__xx_xx.__xx_xx___xx_xxxx__xxxx(null).Show();
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
            return new string(chars);
        }
    }
}
