/*
 * Holds shared limits, a flag, and strings, file names, a default id and a text encoding that are
 * decoded from stored character data when the class is first initialized. The const limits are
 * inlined at their use sites and do not trigger that initialization, but the readonly fields do. A
 * failure in a decode, in Guid.Parse or in Encoding.GetEncoding then surfaces as a
 * TypeInitializationException.
 */
using System;
using System.Text;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_
{
    public static class DataExchangeConstants
    {
        public const int SmallLimit = 5;

        public const int MediumLimit = 12;

        public const int LargeLimit = 100;

        /// <summary>
        /// Because this is static readonly rather than const, callers read its value at run time
        /// instead of copying it in.
        /// </summary>
        public static readonly bool IsFlagEnabled = false;

        public static readonly string Text1 = DecodeString("cN!9|=\u0002", "");

        public static readonly string Text2 = DecodeString("XSIFX\u0013 )", "");

        public static readonly string Text3 = DecodeString("", "");

        public static readonly string Text4 = DecodeString("iLDG^(3={6\u0010\u0005\u001F", "è\u0089ÉàV#\u001F");

        public static readonly string Text5 = DecodeString("\u0007\u001B\u0017ëô\u00A0ÿïÌÄ", "");

        public static readonly string Text6 = DecodeString("rnUIL^P!%&*N\r\u001D\u001A\u0012", "JfO\u0013ë\u008BGÅêoÅ");

        public static readonly string Text7 = DecodeString("", "");

        public static readonly string FileName3 = DecodeString("/&4>8\u000C\u000F\u0012\u000EèçáúòÃØ\u009CÓ³¨\u00A0", "ëÓ7K»\u008F3ü\u0001à");

        public static readonly string FileName2 = DecodeString("E\\TU-?\"=-\u0015C\u001E\u0008íç", "");

        public static readonly string FileName1 = DecodeString("", "");

        public static readonly string Text8 = DecodeString("zucjLBTIo\"<93", "");

        public static readonly string Text9 = DecodeString("\u0095\u0098`obk1L^[U", "c]rÁÝWO");

        public static readonly string Text10 = DecodeString("×ÒÜÚ°¨§»¨\u0090Ä\u009B\u008Boi", "0B:÷Tß[òï");

        public static readonly string FileName4 = DecodeString("¾¶\u0083\u0081\u0090\u009FflxvvRD[U1g:$1\u000B", "");

        public static readonly string FileName5 = DecodeString("", "\u00138K^W¥}P");

        /// <summary>
        /// Guid.Parse throws FormatException unless the decoded text is in a valid Guid format, and
        /// that failure would stop the whole class from initializing.
        /// </summary>
        public static readonly Guid DefaultId = Guid.Parse(DecodeString("\u000CszahoV]YK²¹\u00A0º®\u0095\u009C\u0083\u0097ñøÿæðÔÛÂÉ18?&-\u0014\u001B\u0001", "Z\u000Cta\u0088ñ"));

        /// <summary>
        /// On write, characters that cannot be encoded are replaced with the first decoded fallback
        /// string; on read, bytes that cannot be decoded are replaced with the second. Neither case
        /// throws.
        /// </summary>
        public static readonly Encoding TextEncoding = Encoding.GetEncoding(DecodeString("085W¹", "\u0090\u0003Øø)%!x"), new EncoderReplacementFallback(DecodeString("æ", "\u009Bz:\u0089\u008EqÀØ¿4p¦\r`¬éÃÉ|")), new DecoderReplacementFallback(DecodeString("¯", "")));

        /// <summary>
        /// Uses the same XOR routine as the other classes; it runs once per field during static
        /// initialization.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = value.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ ((e + t * 7) % 255));
            }

            return new string(s);
        }
    }
}
