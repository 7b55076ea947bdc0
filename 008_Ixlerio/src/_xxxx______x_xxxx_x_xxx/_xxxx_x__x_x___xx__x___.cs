/*
 * A static class holds fixed tuning values (ints, floats, one byte and two strings) that other
 * code reads as shared settings. Most are static readonly and set once during type initialization,
 * and one is a compile-time const. A block of public static floats is not readonly, so any code
 * can change them at runtime. The two strings come from the private Unscramble helper, which runs
 * during type initialization.
 */
namespace Ixlerio._xxxx______x_xxxx_x_xxx
{
    public static class _xxxx_x__x_x___xx__x___
    {
        /// <summary>
        /// Reverses a character-wise XOR: it builds a seed from the key, then XORs each character
        /// with a mask that changes with its position. Because XOR undoes itself, running the
        /// result through again with the same key gives back the input. The output always has the
        /// same length as text.
        /// </summary>
        private static string Unscramble(string text,
            string key)
        {
            // The sum is computed as an int and then cast to char, which keeps only its low 16
            // bits. Only the first four key characters are used. A key shorter than four
            // characters throws IndexOutOfRangeException. Example: the key "abcd" gives
            // 97+98+99+100 = 394.
            var seed = (char)(key[0] + key[1] + key[2] +
                             key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The mask (seed + i*7) % 255 always falls between 0 and 254, so only the low 8
                // bits of each character can change and the high byte is kept. Example with seed
                // 394: i=0 gives 394 % 255 = 139, and i=1 gives 401 % 255 = 146.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// As a const, this value is copied into any assembly that uses it at compile time. The
        /// static readonly fields below are instead read at runtime.
        /// </summary>
        public const float _x__x_xxx_xxxxxx_x_xx__x = 6f;
        public static readonly int ___x_xxxx_xx_xxxx_xx__x_ = 40;
        public static readonly int _xxx___x____x__x_____x_ = 40;
        public static readonly int ____x_____xxx__xxx___xx_ = 30;
        public static readonly int ___xxxx_xxx__xx_x_x_____ = 30;
        public static readonly int _xx_xx_xx__x_x_x___xx_xx = 15;
        public static readonly int _xxx_xxx___xx__x_xx_x__x = 400;
        public static readonly int _xx__x_xx_x__x_x_x__xx = 800;
        public static readonly int __x___x_xxx_____x___x___ = 300;
        public static readonly int __x_____x_x___xxx = 200;
        public static readonly float ___xx__x_xx_x__xxxxxxxx = 0.8f;
        public static readonly float _____xxx_x_x_x_x__x_x_x = 2f;
        public static readonly float ___x_x_xx__xxxx_xx_x__ = 0.1f;
        public static readonly float __xx_xxxxxx_x_xxxxx_x_ = 1f;
        public static readonly float __x_xx_xxxxxx___x__xxxxx = 0.5f;
        public static readonly float _____x__xxx___x_xx_x_x__ = 1.5f;
        public static readonly float _________x__x_x_____x_xx = 0.5f;
        public static readonly float __x_xxxx_xx__x_x_x_xxx_x = 2f;
        public static readonly float ___x_xxx__xx_xx___xx_x__ = -1f;
        public static readonly float __x___xxxxxx_xxx__xxx__x = 40f;
        public static readonly float _xx_x_x__xxx__xxxx_x__xx = 0.35f;
        public static readonly float _x__x________x___x_x_x__ = 0.35f;
        public static readonly float ___xxxxx_xx_xxxx__x___x = 0.025f;
        public static readonly float __xx_xx__x__x______x_xxx = 0.5f;
        public static readonly float _x__xx__xx___xxx_x_____x = 0.5f;
        public static readonly float __xxxx_x_x_x_x_x_____x_x = 0.725f;
        public static readonly float __x_x_xx_x____x___x_x__ = 0.85f;

        public static readonly int __x___x_xxx_x_x_xx_x_x_x = 25;

        public static readonly int __x____x_x__x_____xxxx_x = 500;
        public static readonly int _x__x________xxxxx_x_x__ = 1000;

        public static readonly int _x__xxx__x_x_xxx_____ = 500;
        /// <summary>
        /// This group is public static but not readonly, so any code can reassign these values at
        /// runtime, and every later read anywhere sees the new value.
        /// </summary>
        public static float _x_xx____xxx_xx_xx__x_xx = 0.15f;
        public static float _x__x__xxx_x___xxxx_xx_ = 0.05f;
        public static float ___xxx_xxx__x__x_xx___x_ = -0.35f;
        public static float __x____xx__x_xx__xxx_xxx = 0.05f;
        public static float _x_xx_xx_xx__xx_x__ = 0.25f;
        public static float _______xxx_x_x___x__xxx = 0.1f;
        public static float ___xx_xxxx__xxx___x__x = 0.05f;
        public static float __x_x__x_xx__xx_xxx__x_x = 0.4f;
        public static float __x___xx_______xxx___x = 0.05f;
        public static float ____x____x_x_____xx____x = 0.5f;
        public static float _xxx____xxx__x_x_xxxx_x_ = 8f;
        public static float ____x__xx__x__x__x__xxx = 0.5f;
        public static float ___x__xxxx_xxxx_x__xx__ = 4f;
        public static float ____xx___xxxx__x__x_xxxx = 8f;
        public static float __xxx_xx__x___x__x_xx_ = 8f;
        public static float ____x_xx_x_x_x_x___xxxxx = 12f;
        public static float ___xx_x____x_xx_x___xxxx = 8f;
        public static float _____x____xxx_xx_x__x_x_ = 22f;
        public static float _xxx__xxxx_x_x___x_x____ = 12f;
        /// <summary>
        /// The modifier switches back to readonly for the next three values, which cannot be
        /// changed after type initialization.
        /// </summary>
        public static readonly float ______x_xxx_xx__x_xxxx__ = 7.5f;
        public static readonly float _xxxxxxx__x__x__x_xx__ = 5f;
        public static readonly float _xx__xx_xxxx_____x_xxx_x = 30f;
        /// <summary>
        /// These two are again mutable public statics, like the earlier group.
        /// </summary>
        public static float ___xxx___xxx__x__xxxxx_x = -0.2f;
        public static float _xx__x__x____x__x_xx_x_ = 0.12f;
        public static readonly int _xxxxxx__xxx_x__x_______ = 250;
        public static readonly int _x_xx_x_xxx__x____xx__x = 250;
        public static readonly int __x_xxxx_xx_xx__x_x_xx__ = 50;
        public static readonly int __xx_xxx_x_xx_x__xx_x = 300;
        public static readonly int _x__xx________xxxxxx_xx = 10000;
        public static readonly int __x__xxx_x_xx_xx_xx_x_x_ = 500;
        public static readonly int _xxxxxx__xx__xx_xxx_xxx_ = 1250;
        public static readonly int __xx___x_x___xxx__xx_x_x = 66;
        public static readonly int _x___xxxx_xxx____x__x_x_ = 30;
        public static readonly int _xxxx_x_xx_____xx_xxx_ = 70;
        public static readonly int _xxx_x____xx____x_xx = 50;
        public static readonly int _x_xx__x___xx_x_ = 1200;
        public static readonly int _xxxx_xxxx_xx__x___ = 250;
        public static readonly int _x_x_x_xxxxx______x_xxx_ = 30;
        public static readonly int _____x_xxxxx__x__xxx__ = 50;
        public static readonly int __x_x__x___x__x__xxxx_xx = 51;
        public static readonly int __xx_x_x_xxx___x___x_x_x = 119;
        public static readonly int _xx___x_x___xx_____x_ = 153;
        public static readonly int ___x___xx__xxxxx__xx_xx_ = 500;
        public static readonly int __xxxxxx_____xx_x_xxx_x_ = 1;
        public static readonly int _x_x_xx__x__xx_xx_x___ = 1;

        public static readonly int _x___garvabex_x = 350;
        public static readonly int ___xxx_xx__xxx__x___xxxx = 350;
        public static readonly int _xx__x___x_xx___x___xxxx = 200;
        public static readonly int ___xx_____xxx__xx___xx = 1;
        public static readonly int _xx_x_xx_xx__x_x_xxx__xx = 50;
        public static readonly int _x__xx_x_x_x_x_xx______ = 2500;
        public static readonly int __x_xx_x_x_xx_x_______x = 1000;
        public static readonly int _xxxxx_x_xx_xx_xx__x_xx = 5;
        public static readonly int _xx_x__x_x_x__x_x____x = 50;
        public static readonly float _x_x__xx___xx_x__xxx___ = 2f;
        public static readonly float ____xxxxxxxxxxx___xx_xxx = 0.8f;
        /// <summary>
        /// Unscramble runs during type initialization. Of this six-character key, only the first
        /// four characters affect the seed.
        /// </summary>
        public static readonly string _xxx_xx_xx____xxxx_x_ = Unscramble("", "JVj\u00A0V¼");
        public static readonly float _x_x_xxxx__xx_xx_x__xxxx = 2f;
        public static readonly float __x___xx_x__x___xxx_x = 0.9f;
        public static readonly float ____xx_xx____xx__xxx_x__ = 2f;
        public static readonly float __x__x___xx____xxxx_____ = 0.9f;
        public static readonly float ___xxx___x_xx__x___xx_xx = 2f;
        public static readonly float _xxxxx_x____x_x____x__x_ = 1f;
        public static readonly float ___xxxx_xx__xxx___xxx__x = 0.5f;
        public static readonly float _xxx____xxx_xxx__xx_xx_x = 1f;
        public static readonly float __x___x_xx_x_x_xx_xxx_x_ = 1f;
        public static readonly float _x__x____x____x____xx___ = 2f;
        /// <summary>
        /// Zero here is set explicitly, although a float field would default to the same value.
        /// </summary>
        public static readonly float _x___x_xx_x_xxxx__x_x___ = 0f;

        public static readonly int
            ___xx___xx___x_xx____x_ =
                5000;

        public static readonly float __xx_____x_xxxxx_x_x__x_ = 0.09f;
        public static readonly float __xx_x_x__xx___xxxx__xx = 0.18f;
        public static readonly float _xxx_xx__x_x__x_xx_xx___ = -0.05f;
        public static readonly float _xx__xx__x_x_x_xxxx___x_ = 0.3f;
        public static readonly float _x____x_x___x___xxxx___x = 0.1f;
        /// <summary>
        /// Stored as a byte, so it is limited to the range 0 to 255.
        /// </summary>
        public static readonly byte _x__xx_xx__x_xx_xx___x_x = 96;
        public static readonly float ____x_xxx____x__x_x_xx = 0.25f;
        public static readonly float __xx____xx_xx_xx_xxx_xxx = -0.35f;
        public static readonly float ___xx__x_xxx_xx_xxxx_x__ = 4f;
        public static readonly float __xxxx_xx___xx__x__xxx_x = 40f;

        /// <summary>
        /// These two ints are declared next to each other but are otherwise independent values.
        /// </summary>
        public static readonly int ____x__x_x___x_xx__xx___ = 8;
        public static readonly int _xxxx_xx_xx_xx____x_xxxx = 14;

        public static readonly float ___x__xx__xx________ = 0.2f;
        public static readonly float _x_x____x_x____xxxxxx__x = 1.25f;
        public static readonly float ___x______xx___xx_x____x = 0.7f;
        /// <summary>
        /// Computed once by Unscramble during type initialization. The key has five characters, and
        /// the fifth does not affect the result.
        /// </summary>
        public static readonly string _x_____x_x_xxxxx_xxxxx_ = Unscramble("ÙäÎÁÊüÏµ¸º¢", "»§v¶/");
    }
}
