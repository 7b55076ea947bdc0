/*
 * Holds three integers as a value-type grid index that is compared field by field, with a text
 * form built from decoded fixed pieces placed around First and Second.
 */
using System;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public struct GridIndex
    {
        public int First
        {
            get;
            private set;
        }

        public int Second
        {
            get;
            private set;
        }

        public int Third
        {
            get;
            private set;
        }

        public GridIndex(int first, int second, int third)
        {
            First = first;
            Second = second;
            Third = third;
        }

        /// <summary>
        /// No Equals override exists, so the default struct equality applies and two indexes are
        /// equal only when all three components match.
        /// </summary>
        public static bool operator ==(GridIndex left, GridIndex right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(GridIndex left, GridIndex right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Third does not appear in the text.
        /// </summary>
        public override string ToString()
        {
            return Decode("\u000E", "") + $"{First}" + Decode("\u009C\u0097", "") + $"{Second}" + Decode("Õ", "u`ë;{*÷&");
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, and each character is XORed with
        /// (seed + 7·index) mod 255. With seed 10, index 0 uses 10 and index 1 uses 17.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((int)chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
