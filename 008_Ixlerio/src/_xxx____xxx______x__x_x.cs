/*
 * Holds process-wide settings as public static fields with default values, mostly booleans and
 * integers plus a few enum choices and strings. Several string defaults are built when the type
 * initializes, by passing encoded text and a key through the private Unscramble helper. Every
 * field but one is writable, so a change by any code is seen by all later readers; the readonly
 * float stays fixed.
 */
namespace Ixlerio
{
    public static class _xxx____xxx______x__x_x
    {
        /// <summary>
        /// Static initializers run in textual order on first access to the class, so an exception
        /// thrown by Unscramble here would surface as a TypeInitializationException and make every
        /// field unreachable.
        /// </summary>
        public static string _____xx_x____xx____x__x_ = Unscramble("ÆÁÈ³ðþ÷¹\u0089\u0083\u0080\u0088-~y}}TL]Ul*?:q\"\u0003\u001C\u001DííÉùóÐñÛÉ³è", ".\u00ADQ\u0081`â\u001A");
        public static int ___x____x_xx_xxxxxxxxxxx = 600;
        public static bool __x___x___x_x___x__xx___ = true;
        public static bool ___xx_xx_____xxx__x_x__x = true;
        public static bool _x__x_xx_x___x_x_xx__ = true;
        public static bool _xxx__xx__x___x_x_xx___ = false;
        public static bool _x_xxx_x___x_____x_xx_xx = true;
        public static bool _x_x__xxxxx_xxx__x___xx_ = true;
        public static bool ___xx________xxx_x__xx = false;
        public static bool _x_xxx___x__xxx__xxxx__x = false;
        public static bool __x__xx__xxx______xx_xx_ = true;
        public static bool _x____xxxxx_xxxx___x_ = false;
        public static bool _xxxx__xxxxxxxx_x__x__ = false;
        public static bool _xxx___xxxx_x__xx = false;
        public static bool __x__xx___xxxx_x_xxxxxx = true;
        public static bool _____xxx_x_xx_xxx___x_x = true;
        public static bool _x_xxx__x__x_xxxx__x_x = false;
        public static bool _xx__x_xx__x_x_x______x_ = false;
        public static bool _xx__x__xx_x_xxxx_xxx__ = true;
        public static bool _x__x______x_x_xx_xx_x_ = false;
        public static _xx_x_xxx___xx____xxxxxx ____x_xxxx_x_xxxx_xxx = _xx_x_xxx___xx____xxxxxx.Left;
        public static _xx_x_xxx___xx____xxxxxx _xx_x__x___xxxx__xx_xx__ = _xx_x_xxx___xx____xxxxxx.Center;
        /// <summary>
        /// Null default; readers must handle the unset case until some caller assigns a value.
        /// </summary>
        public static string ___xx_xxxxxx____xxxx__ = null;
        public static string _x____xx__xx_x__xx__x___ = Unscramble("ÛËÅÆÊ", "\u0084,4¸är\u00A0I¨p¡");
        public static string __x__x_xx_xx__xxx__x__x_ = Unscramble("Ñéþê", "'&9þq");
        /// <summary>
        /// Encoded image format from SkiaSharp, defaulting to WebP.
        /// </summary>
        public static SkiaSharp.SKEncodedImageFormat __x______x_x_xxxx_xxxx = SkiaSharp.SKEncodedImageFormat.Webp;
        public static string ____xxxx__x_x__x_xxx___ = Unscramble("ûöøÑ", "q\u0001é0\u0004");
        public static int ___x_xxxx_x_xx__xxx____ = 100;
        public static bool __xx_xxxxxxxx_x_xxx_x__x = false;
        public static string __xxxxxxxx___xx_xxx___xx = null;
        public static _xxxx__x_x_____xx_____x_ __x_xx_x______x_x_xx_ = _xxxx__x_x_____xx_____x_.__xx____xxx_x_xx___xx_xx;
        public static bool _xx___xxx_xxxx____xx = false;
        public static bool __xxxx__xx_xxxx__xx_xxx = false;
        public static bool _x_____x____xx____xxxxx = true;
        public static bool __x_x___x_x__x___x__x___ = false;
        public static bool ____x__x_____xx_x______x = false;
        public static _x_xx__xx_xx__xx_x_xxx_ __xxxx_x_x_x____xxxxxx_x = _x_xx__xx_xx__xx_x_xxx_._xx___x_x_xxxxx__xxx___x;
        public static int _x____xxx_xx_x_x_xx__x_ = 300;
        public static int _x___x_xxx__x__x____x___ = 612;
        public static int _________x_x__xxx_xxxx_ = 792;
        public static bool _x_x___xx_xx__xxxxxx_x_ = true;
        public static bool _xx_x_x_x_xxx__x_x__x = true;
        public static int ______x_xxxxx_x_x__xx_x_ = 60;
        public static int ___x_xx_____x_x_x_x_xxxx = 60;
        public static int _xx_xxxxx_xxxxx_x_x_xx = 60;
        public static int __xx_x_xx_xx_x___xxx__xx = 60;
        public static float _xx_xxx____x_xx__xx__x__ = 1.6f;
        /// <summary>
        /// The only readonly field, so it cannot be reassigned after type initialization, unlike
        /// its mutable neighbour above.
        /// </summary>
        public static readonly float _xx_x__x_x___x__x_____x_ = 1.2f;
        public static bool _x_x___x__x_xx___xx___x_ = true;
        public static bool __xxx__x_x_xxxx___xx____ = true;
        public static bool ____xx_x____xx_x__x_ = true;
        public static bool _______x_xxx_x__x_x_ = true;
        public static bool _x___xx__xxx_xx____x___ = false;
        public static bool __x___xx_____x_x________ = true;
        public static bool _xx__xx___x_x_xx_x___x__ = false;
        public static bool _x_x_xxxxxxxx_x_x_x__xx = false;
        public static bool __x_xxx_x_xx____xxx = true;
        public static bool ___xx__xx_xx____xx_xx_ = true;
        public static int ___x__x__xx_x_x_xx_x_x__ = 4;
        public static int __xxx___xxxxxx_xxx__xxxx = 300;
        public static bool _x_xx_x__xxx___x___xxx__ = true;
        public static bool _x___x_x_xx__xx_xxxx_ = false;
        public static bool _x____x__x__x__xx___x_x = true;
        public static bool __x_x______x_xxxxx__x_xx = true;
        /// <summary>
        /// Reverses a character-wise XOR, so running it twice with the same key returns the input
        /// text. The key must have at least four characters or key[3] throws; characters after the
        /// fourth never affect the result.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The four char codes are summed as an int and cast back to char, so a sum above 65535
            // wraps around.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Modulo binds tighter than XOR, so each mask is (seed + 7i) reduced mod 255 and
                // lies in 0..254, for example seed 250 at i = 1 gives 257 % 255 = 2. Because the
                // mask is below 256, only the low byte of each character can change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
