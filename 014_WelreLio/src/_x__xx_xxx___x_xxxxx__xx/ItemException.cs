using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public class ItemException : System.Exception
    {
        public readonly string _xx___x_x_xxx_x_xx___x__;

        public readonly long _x__x_xxxx___xx_x_xxxxxx;

        public ItemException(string name,
            long value) : base(Decode("áÙÉä®¼¶\u0095\u0080\u0086Õ\u008Ftjq|\0FXTU/+34:F\u000C\0A¢", "") + name + Decode(",)", "") + $"{value}" + Decode("", "ª1¡»G?Ìõ\u0006Ò"))
        {
            _xx___x_x_xxx_x_xx___x__ = name;
            _x__x_xxxx___xx_x_xxxxxx = value;
        }

        private static string Decode(string text, string key)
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
