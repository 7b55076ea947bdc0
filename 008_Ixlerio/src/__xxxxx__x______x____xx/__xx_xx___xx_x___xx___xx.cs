/*
 * Shared tuning values held in one static class, with one private routine that turns encoded
 * literals into strings during static initialization. Nearly all members are integer or float
 * values. A few are compile-time constants, many are static readonly, and a group of floats is
 * plain static, so any code can change those at runtime and every reader sees the change. The two
 * string fields are decoded once, in declaration order, when the class is first touched.
 */
namespace Ixlerio.__xxxxx__x______x____xx
{
    /// <summary>
    /// A static class cannot be instantiated, so every value here is shared by the whole process.
    /// </summary>
    public static class __xx_xx___xx_x___xx___xx
    {
        /// <summary>
        /// A const is copied into callers when they are compiled, so changing it needs those
        /// callers rebuilt, unlike the readonly fields below, which are read at runtime.
        /// </summary>
        public const float __xxx_xx__xxx_xxxxx_____ = 6f;

        /// <summary>
        /// The same routine both encodes and decodes: XOR with the same mask twice gives back the
        /// original characters.
        /// </summary>
        private static string Decode(string encoded, string seed)
        {
			// The first four seed characters are summed into one key, and any others are ignored.
			// A seed shorter than four characters throws IndexOutOfRangeException. The sum is cast
			// to char, so it wraps modulo 65536.
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Here % binds tighter than ^, so each character is XORed with (key + i*7) % 255.
                // Since that mask is always between 0 and 254, only the low 8 bits of a character
                // ever change. For example, with key 100 the masks are 100 at i=0, 107 at i=1, and
                // 104 at i=37 (359 % 255).
                chars[i] = (char)(chars[i] ^ ((int)key + i * 7) % 255);
            }
            // The string is built from the changed copy, so the encoded input string itself is
            // left unchanged.
            return new string(chars);
        }

		/// <summary>
		/// Static readonly fields like these are set once at type initialization and cannot be
		/// reassigned afterwards.
		/// </summary>
		public static readonly int __x_xx_xx__x_x_x_xxx_x_ = 40;
        public static readonly int _xxx_x_x_____xxx_x_xxxx = 40;
        public static readonly int _x__xx_xx__x_____x_xxxx = 30;
        public static readonly int _x_xx_xxxx_x_xx_xxxxxxxx = 30;
        public static readonly int _xxx_____xxx_x_x_x_x_xx_ = 15;
        public static readonly int __xx__x_xxxxx_xxxx__xx__ = 400;
        public static readonly int _x_x______x_xxxxx__x___x = 800;
        public static readonly int _xxxx__x___xx__x_x_xx__x = 300;
        public static readonly int _x__x_x__x_xx__xx_xx_x_ = 200;
        public static readonly float __xx_x_xx_x_xx_x____xxx = 0.8f;
        public static readonly float ___x____xxx_x_x_x__x = 40f;
        public static readonly float __x____xxxxxx___xx_xx_ = 2f;
        public static readonly float ____xxxx____xxxx_x_xx__ = 0.1f;
        public static readonly float ___xxxx___x_xx__x___x_x_ = 1f;
        public static readonly float __xxx_xxx_xxx_xx_x__x___ = 0.5f;
        public static readonly float _x_x_x_x_____x_xxx__xx_ = 1.5f;
        public static readonly float _x__xxxx_x____xx__xx_ = 0.5f;
        public static readonly float _xxxxx___x___x_xx___xx = 2f;
        public static readonly float __xx___xx_xxx_x__x_xx_ = -1f;
        public static readonly float _xx___xxxx__xxx__x = 0.35f;
        public static readonly float _xxx__x___xx_x__x__xxx__ = 0.35f;
        public static readonly float __x__xxx_____xxxxxx_ = 0.025f;
        public static readonly float _x_xxxx_xx_x_xxx_x_xxx = 0.5f;
        public static readonly float __xx__x_____x__xxxx____x = 0.5f;
        public static readonly float ___x_x____x_xxx__x__x_x = 0.725f;
        public static readonly float __xx__xx__xxxx_xxx_x___x = 0.85f;
        public static readonly int _x_x_x_xxx__x________x_x = 25;
        public static readonly int ____xx_x__xxx_xx__x__x_x = 500;
        public static readonly int _xx_xx_x_xxxx_xx_x_xx_ = 1000;
        public static readonly int _x_xxx_xx___x_x_xxx__xx = 500;
        /// <summary>
        /// From here on, several floats have no readonly, so they are writable global state; a
        /// change made anywhere affects every later reader.
        /// </summary>
        public static float _xx_x____xxxxx_xxxx = 0.15f;
        public static float __xx___xxx_xx__xxx_x_x_x = 0.05f;
        public static float __x___xx__x_x_x__xx__xx_ = -0.35f;
        public static float ____xxx___x_xxxx__xxxxx_ = 0.05f;
        public static float ____x_x_____xx_x_xx____ = 0.25f;
        public static float _____xx____x_xxx__x_____ = 0.1f;
        public static float _x_x_x__x_x_____xx___ = 0.05f;
        public static float _x____xxxx___xx___x___x = 0.4f;
        public static float __xx___xx_x__x__x_xx__xx = 0.05f;
        public static float _x___xxxxx_xxxxxx_xx_xx_ = 0.5f;
        public static float __xx__x__xx_x_x_x____x__ = 8f;
        public static float ___x_x_xx_x___x_ = 0.5f;
        public static float ____xxx___x_x___x_xx = 4f;
        public static float _x_____x__x_____xxxxxxxx = 8f;
        public static float __x__x_xxx_xx__x_xxx_xx_ = 8f;
        public static float __x____xxxx_xxx_xx_xx = 12f;
        public static float __xx_x_x_xxxxx_x__xxxx = 8f;
        public static float __x______x_xxx_x__x__xx = 22f;
        public static float _xxxxx__x_____xxx_x_ = 12f;
        /// <summary>
        /// These three floats are readonly again, unlike the writable ones around them.
        /// </summary>
        public static readonly float __xx_xxxx__x___xx___xx_x = 7.5f;
        public static readonly float ___x_______x__xx__xxx_x_ = 5f;
        public static readonly float _xxx__x______xxxx___x = 30f;
        /// <summary>
        /// These two floats are writable as well, like the group above.
        /// </summary>
        public static float __xx_x__xx___xxxxxxxxx__ = -0.2f;
        public static float _xx__xxxx_x____x__xx_x_x = 0.12f;
        public static readonly int _x_xx__x__xxx_____x_xxx = 250;
        public static readonly int ____xx____x__xxxx__xx__x = 250;
        public static readonly int _x__x___xx_____xxx___ = 50;
        public static readonly int _xxxxx_xxxx____xx___xxxx = 300;
        public static readonly int __x_x___x___xx_x__xx_xx_ = 10000;
        public static readonly int __xxxx_x___xxxx_x__xx__x = 500;
        public static readonly int ___xx_x_xxx__xxxxx__ = 1250;
        public static readonly int _x__x__xxx___x__xx_xxx = 66;
        public static readonly int __xxx_x_xxx___xx_x_xxxx_ = 30;
        public static readonly int _x___xx_xxx__xx________ = 70;
        public static readonly int __xxx_xx_x_x_xx_____xxx = 50;
        public static readonly int _x_x___xx_xxx_____x__xx = 1200;
        public static readonly int ___x__x__x__xxxxx_xxxxx_ = 250;
        public static readonly int ___x_x_x___x__x_ = 30;
        public static readonly int _xx___x_xx_x_x___x____ = 50;
        public static readonly int _x___x_xx_x_xx_x_xx_ = 51;
        public static readonly int _xxx_x_x__x_xx_x_____x_ = 119;
        public static readonly int ___xx__x_x_xxx_x__x___xx = 153;
        public static readonly int _x_____x____xxx_x_x___x = 500;
        public static readonly int _x___x__x_x___x_xx_x_xxx = 1;
        public static readonly int __xx____xx__xx_x_xx_xx__ = 1;
        public static readonly int ___xx__x__x__x_xxxxxx_x = 350;
        public static readonly int _x_xx__xx_x__xxxx__xx_x = 350;
        public static readonly int _x_x_xx_x__x__xx__x__x = 200;
        public static readonly int _xxx__xx___xxxxx__x_x = 1;
        public static readonly int __xx_xxxxxx___x___xxxxx = 50;
        public static readonly int __x_x_xxx_xx_xx__x__xx_x = 2500;
        public static readonly int _x____x_x_____xxxx_x__xx = 1000;
        public static readonly int _xx_xx_x_x__xx_xxx_x___x = 5;
        public static readonly int _x_xxx_x__x_x_x__xx__xx = 50;
		/// <summary>
		/// The fields below go back to readonly, and a string field is mixed in among the numbers.
		/// </summary>
		public static readonly float _______xxxx__x_x____xx__ = 2f;
        public static readonly float ___x_x__x_x_x_x_xx__x_ = 0.8f;
        /// <summary>
        /// This string is decoded once at type initialization. Its seed has six characters, but
        /// only the first four affect the key.
        /// </summary>
        public static readonly string ____xx____x_x__x_xx_x_x = Decode("\u0097\u009Eåì", "Ù\u00AD¨\u0087Ð±");
		public static readonly float _x_x__x_x_x_x___x_x__x = 2f;
        public static readonly float _x__x_xxx_x__x___xx_x = 0.9f;
		public static readonly float _x__xx__xx_x_x____x_xx_x = 2f;
        public static readonly float __x_xx_xxx___x__xx_x_ = 0.9f;
        public static readonly float __xx_xxxxx_x___xx_xx__x = 2f;
        public static readonly float __x__x_xxx__x_xx_x_x_xx_ = 1f;
        public static readonly float _xx_x_x_xx__xxx__xx_x = 0.5f;
        public static readonly float __x_x_x__xxx___x__x_x___ = 1f;
        public static readonly float _xx_x__x__x_x_x_xxx_____ = 1f;
        public static readonly float __x_x_xxx____x_xx_x__xx = 2f;
        public static readonly float _xx_xxx_x__x___x = 0f;
        public static readonly int _xx_x_xx___xxx___x__xxx = 5000;
        public static readonly float _xxxx_x_xxx_x_xx__x_____ = 0.09f;
        public static readonly float __x_xx_xxxx_x_xx_x___xx = 0.18f;
        public static readonly float __x_xxxx__xxxx___x____xx = -0.05f;
        public static readonly float __x_xxx______x_x__x_xx = 0.3f;
        public static readonly float __x__x_xx_x_xx___x__x_x = 0.1f;
        /// <summary>
        /// This value is stored as a byte, so it can hold only 0 to 255.
        /// </summary>
        public static readonly byte ___xx_x_x_x_x_x__xx_x = 96;
        public static readonly float _x_x_x__xx____x__xx_x_x_ = 0.25f;
        public static readonly float _xx__xx____xx_x__x__x_x = -0.35f;
        public static readonly float __xxx_xx_xx__xx_x__xx__x = 4f;
        public static readonly float __xxxx_x___x__xx_____x = 40f;
        public static readonly int _xx_x____xx_x_xx_x_x_xx = 8;
        public static readonly int ___x__x__xxxx_____x____x = 14;
        public static readonly float _x_x_x__x________x___xxx = 0.2f;
        public static readonly float __xxx___xx_x__xx_x__ = 1.25f;
        public static readonly float _x_x___xxxx____x___xxx = 0.7f;
        public static readonly string _xxxx___xxxx_xxx__x_x_x_ = Decode("ÃâÈûÀâÁÏ²¼¤", "");
    }
}
