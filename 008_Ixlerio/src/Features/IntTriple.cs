using System;

namespace Ixlerio.Features
{
    /// <summary>
    /// Represents a triple of integer values.
    /// </summary>
    public struct IntTriple
    {
        /// <summary>
        /// Gets the X value of the triple.
        /// </summary>
        public int X { get; private set; }

        /// <summary>
        /// Gets the Y value of the triple.
        /// </summary>
        public int Y { get; private set; }

        /// <summary>
        /// Gets the Z value of the triple.
        /// </summary>
        public int Z { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntTriple"/> struct with the specified integer values.
        /// </summary>
        /// <param name="x">The first integer value.</param>
        /// <param name="y">The second integer value.</param>
        /// <param name="z">The third integer value.</param>
        public IntTriple(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Determines whether two instances of <see cref="IntTriple"/> are equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns><c>true</c> if the instances are equal; otherwise, <c>false</c>.</returns>
        public static bool operator ==(IntTriple left, IntTriple right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two instances of <see cref="IntTriple"/> are not equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns><c>true</c> if the instances are not equal; otherwise, <c>false</c>.</returns>
        public static bool operator !=(IntTriple left, IntTriple right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Returns a string representation of the <see cref="IntTriple"/> instance.
        /// </summary>
        /// <returns>A string representation of the <see cref="IntTriple"/> instance.</returns>
        public override string ToString()
        {
            return Decode("\n", "\u0085XUîÂè") + string.Format("{0}", X) + Decode("²\u0085", "Ö¯îçñ@") + string.Format("{0}", Y) + Decode("ç", "");
        }

        /// <summary>
        /// Decodes an encoded string with the given key.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
