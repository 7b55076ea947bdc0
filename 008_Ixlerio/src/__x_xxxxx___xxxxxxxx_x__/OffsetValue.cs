/*
 * A value type holding two coordinates and a level, each settable only inside the struct. The
 * equality operators defer to the default field-wise Equals of a struct, so all three fields must
 * match. ToString shows only X and Y, between text pieces built at run time by DecodeString.
 */
using System;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public struct OffsetValue
    {
        public int X { get; private set; }

        public int Y { get; private set; }

        public int Level { get; private set; }

        public OffsetValue(int x, int y, int level)
        {
            X = x;
            Y = y;
            Level = level;
        }

        public static bool operator ==(OffsetValue left, OffsetValue right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(OffsetValue left, OffsetValue right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return DecodeString("M", "Õà3{Éon\u0088ìlec") + $"{X}" + DecodeString("àó", "ìéT¡\u008AT") + $"{Y}" + DecodeString("ô", "");
        }

        private static string DecodeString(string data, string key)
        {
            // The seed is the sum of the key's first four chars. Each data char is XORed with
            // (seed + 7·i) % 255, because % binds tighter than ^, so index 2 uses (seed + 14) %
            // 255.
            char s = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (s + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
