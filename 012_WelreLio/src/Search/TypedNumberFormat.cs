/*
 * Parses numeric text into J2N boxed numbers by picking the narrowest type that accepts the
 * string. ToString reports the format together with the format provider. Parse tries the integer
 * types from smallest to largest, then floating point, and returns on the first success. So "200"
 * becomes a Byte, "-5" an SByte and "3.5" a Single. Text that no type accepts raises
 * ArgumentException.
 */
using J2N;
using J2N.Numerics;
using System;
using Lucene.Net.Util;

namespace WelreLio.Search
{
    public class TypedNumberFormat : NumberFormat
    {
        /// <summary>
        /// Kept only so that ToString can append it. The TryParse calls below use the current
        /// culture, not this provider.
        /// </summary>
        private readonly IFormatProvider _formatProvider;

        public TypedNumberFormat(IFormatProvider formatProvider)
            : base(formatProvider)
        {
            this._formatProvider = formatProvider;
        }

        public override Number Parse(string source)
        {
            if (byte.TryParse(source, out byte byteValue))
            {
                return J2N.Numerics.Byte.GetInstance(byteValue);
            }

            if (sbyte.TryParse(source, out sbyte sbyteValue))
            {
                return J2N.Numerics.SByte.GetInstance(sbyteValue);
            }

            if (short.TryParse(source, out short shortValue))
            {
                return J2N.Numerics.Int16.GetInstance(shortValue);
            }

            if (int.TryParse(source, out int intValue))
            {
                return J2N.Numerics.Int32.GetInstance(intValue);
            }

            if (long.TryParse(source, out long longValue))
            {
                return J2N.Numerics.Int64.GetInstance(longValue);
            }

            // float is tried before double, so any text float accepts comes back as a Single with
            // float precision. For example, "0.1" is returned as a Single.
            if (float.TryParse(source, out float floatValue))
            {
                return J2N.Numerics.Single.GetInstance(floatValue);
            }

            if (double.TryParse(source, out double doubleValue))
            {
                return J2N.Numerics.Double.GetInstance(doubleValue);
            }

            // Reached only when float and double both reject the text. The decimal result is then
            // converted to Double.
            if (decimal.TryParse(source, out decimal decimalValue))
            {
                return J2N.Numerics.Double.GetInstance(decimal.ToDouble(decimalValue));
            }


            throw new ArgumentException(DecodeString("ü§£º´\u0096É\u0080\u0096\u008Cuh4|K_UY\u001E68!3\u000F\u000FO\u0017\u000E¤ê²×ÕÊÌÐÎ",
                "\u0018ûû¯qó~ñ´\u00AD"));
        }

        public override string ToString()
        {
            return base.ToString() + DecodeString("ÐÚÞ", "") + GetNumberFormat() + DecodeString("bdp", "ð\u0088éÞ×") +
                _formatProvider.ToString();
        }

        internal static string DecodeString(string encoded, string key)
        {
            // A key shorter than four characters returns the text unchanged. Otherwise each
            // character is XORed with (seed + 7·i) mod 255, where seed is the sum of the first
            // four key characters.
            if (key.Length < 4)
                return encoded;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
