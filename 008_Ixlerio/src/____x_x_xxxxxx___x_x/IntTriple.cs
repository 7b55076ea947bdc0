/*
 * An immutable value of three integers with value equality operators and a text form built from
 * decoded delimiter strings.
 */
using SkiaSharp;
using System;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    // Helper structures
    public struct IntTriple
    {
        public int First { get; private set; }
        public int Second { get; private set; }
        public int Third { get; private set; }

        /// <summary>
        /// The setters are private, so the values are fixed once the struct is constructed.
        /// </summary>
        public IntTriple(int first, int second, int third) {
            First = first;
            Second = second;
            Third = third;
        }
        /// <summary>
        /// Uses the struct's default Equals, which compares field values, so two triples with equal
        /// fields are equal.
        /// </summary>
        public static bool operator ==(IntTriple left, IntTriple right) {
            return left.Equals(right);
        }

        public static bool operator !=(IntTriple left, IntTriple right) {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return DecodeString("ò", "ù\u00ADpÂÀ¦ÁZs¸") + $"{First}" + DecodeString("òÅ", "Í\u001Fýó\u0005") + $"{Second}" + DecodeString("u", "V*\u0013ÈÇ\u0085(mw»");
        }

        /// <summary>
        /// The seed is the char-wrapped sum of the first four key characters, and each character i
        /// is XORed with (seed + 7·i) mod 255.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
