/*
 * Holds shared settings: three integer constants, a flag, a set of strings, a Guid and a text
 * Encoding. The strings, the Guid and the Encoding are built once during type initialization by
 * passing literals through the private DecodeString routine. The Guid and the Encoding are then
 * parsed or looked up from the decoded text. An exception in any of these steps surfaces as a
 * TypeInitializationException on first use of the class.
 */
using System;
using System.Text;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public static class ____xx_xxx____x__xxxxx__
    {
#pragma warning disable CA1303  // Do not pass literals as localized parameters.
        /// <summary>
        /// Const values are copied into calling code at compile time, so changing one means
        /// recompiling every assembly that uses it.
        /// </summary>
        public const int _xx_x_xxxx_x__xx_xx__x_x = 5;

        public const int _xxx_xx__x_xx___xx_xx___ = 12;

        public const int _x____xxx_x__xx__x_x_x_x = 100;

        /// <summary>
        /// This is static readonly rather than const, so callers read the value at run time instead
        /// of holding a copy made at compile time.
        /// </summary>
        public static readonly bool __xxxx_x_x_xx_x_xx___xx = false;

        public static readonly string __x_xx__xxxxx_x_____x__x = DecodeString("", "3\u0085JÐeÉzz;\u0016§Oy/");

        public static readonly string _xx__xxx___x_x_x__xx__xx = DecodeString("cZN_Sj/0", "ódÇ\u0001©¬");

        public static readonly string __xx__xxx_x_xxx__x_x___x = DecodeString("", "¦ã\u0004KX");

        public static readonly string _x_x_x_x_x_x____xxxx = DecodeString("LW)833\u0016\u001A^\u001D\rêâ", "\u009Eô\\H!òè{N*\u0005Ttâ");

        public static readonly string _xxx__xxx__xx_________x_ = DecodeString("öÈÆÄÅ\u0093®¸½·", "");

        public static readonly string __x____x__xxxx___x_xxxx_ = DecodeString("Z6=146\u0008\t\u001D\u000Eò¦ååòÊ", "");

        public static readonly string __x_xxx___x__xx_xxx_xx__ = DecodeString("ûùðÆØÆÖ®¢½û¶\u0090\u0085\u009F", "ö\u0002RD@{rMOÝ¦A±|\u0087f");

        public static readonly string _xxxx__x_xx__xx_xx____x_ = DecodeString("", "3ø r\u0094õ)");

        public static readonly string _x__x____x__x_xxxx___xx = DecodeString("pkAN@@O&8\"v5\u0015\u0002\u001A", "ôHX|\u009D\u0099");

        public static readonly string __xxx___xx_xxxxxx__x___x = DecodeString("", "");

        public static readonly string _x__x____xx_x__xxxx_xxxx = DecodeString("ytlkOCSHl##80", "");

        public static readonly string ____x__xxx__x_x__xxxxx_ = DecodeString("", "");

        public static readonly string _x_xx__xxx__xx_x__xx__x = DecodeString("ÓÞÀÖÌ¬£¿¬¬È\u0087\u0087\u0094m", "");

        public static readonly string _x_x_xxx_x__xxx_xxx_x_xx = DecodeString("|HMCRY!-;7\t\u0013\u0007\u001A\u0012ð¤ûëðÈ", "¿´I\\\u009F\"U±f¨ö");

        public static readonly string __xxxx__x_x_x_xxx_______ = DecodeString("", "£YÁ¶Õª`¾Â");

        /// <summary>
        /// Guid.Parse throws FormatException if the decoded text is not in a valid Guid format.
        /// </summary>
        public static readonly Guid _x_xx_xx_xx_xxx_xx_x___ = Guid.Parse(DecodeString("êÑØßÆÍ5<>*\u0011\u0018\u001F\u001B\rt{btPW^EQ³º¡¨¯\u0096\u009D\u0084\u008Bòùã", ""));

        /// <summary>
        /// GetEncoding throws if the decoded name is not a known encoding. After that, encoding and
        /// decoding do not throw on bad input: unmappable characters and invalid bytes are replaced
        /// by the decoded fallback strings.
        /// </summary>
        public static readonly Encoding _x__xx___xx__xxxxx__x = Encoding.GetEncoding(DecodeString("AOd\u0004\u0008", "û]ÎëÝ\u008C\u00929lï$!"), new EncoderReplacementFallback(DecodeString("Ù", "Ö>ôÜ\u001CnîQ¦á¥oð")), new DecoderReplacementFallback(DecodeString("R", "\u0006ûÆ¤eÁ1é\u009A\u0095×}±µ")));
#pragma warning restore CA1303  // Do not pass literals as localized parameters.

        private static string DecodeString(string encoded, string key)
        {
            char x = key[0];
            char y = key[1];
            char z = key[2];
            char w = key[3];
            char k = (char)(x + y + z + w);

            char[] val = encoded.ToCharArray();

            for (int i = 0; i < val.Length; i++)
            {
                // XOR with the same (k + 7i) % 255 mask undoes itself, so running this routine on
                // its own output restores the input.
                val[i] = (char)(val[i] ^ ((k + (i * 7)) % 255));
            }

            return (new string(val));
        }

    }
}
