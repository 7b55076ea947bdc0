/*
 * Holds the tuning values the rest of the program reads as static fields of _Argumix. It has one
 * compile-time constant, many static readonly numbers fixed once the type is initialized, a set of
 * mutable static floats that any code can reassign at runtime, and two strings produced by the
 * private Decode routine during type initialization. Decode is a symmetric character XOR, so the
 * stored text and its result convert into each other with the same key. Only the two strings
 * depend on anything else. They need Decode, a static method that reads no fields, so field order
 * does not affect their values.
 */
using Ixlerio;

namespace Ixlerio
{
    public static class _Argumix
    {
        /// <summary>
        /// Being const, this value is copied into every caller at compile time, so a change here
        /// only takes effect in code that is rebuilt against this class.
        /// </summary>
        public const float OuterRevealRange = 6f;

        /// <summary>
        /// Applies a per-character XOR mask, so passing the result back in with the same key
        /// returns the original text. Only the first four characters of key matter, and a key
        /// shorter than four characters throws IndexOutOfRangeException.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The four character codes are summed as int and cast to char, which keeps only the
            // low 16 bits; for a key "abcd" the seed is 97+98+99+100 = 394.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, the mask is (seed + i * 7) % 255, always 0 to
                // 254, so only the low byte of each character can change; with seed 394 the masks
                // for the first three positions are 139, 146 and 153.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static readonly values are set once during type initialization and read at runtime, so,
        /// unlike the const above, a change here is seen by callers without rebuilding them; equal
        /// pairs such as these two are still separate fields and can diverge.
        /// </summary>
        public static readonly int IntValue1 = 40;
        public static readonly int IntValue2 = 40;
        public static readonly int IntValue3 = 30;
        public static readonly int IntValue4 = 30;
        public static readonly int IntValue5 = 15;
        public static readonly int IntValue6 = 400;
        public static readonly int IntValue7 = 800;
        public static readonly int IntValue8 = 300;
        public static readonly int IntValue9 = 200;
        public static readonly float FloatValue1 = 0.8f;
        public static readonly float FloatValue2 = 2f;
        public static readonly float FloatValue3 = 0.1f;
        public static readonly float FloatValue4 = 1f;
        public static readonly float FloatValue5 = 0.5f;
        public static readonly float FloatValue6 = 1.5f;
        public static readonly float FloatValue7 = 0.5f;
        public static readonly float FloatValue8 = 2f;
        public static readonly float FloatValue9 = -1f;
        public static readonly float FloatValue10 = 40f;
        public static readonly float FloatValue11 = 0.35f;
        public static readonly float FloatValue12 = 0.35f;
        public static readonly float FloatValue13 = 0.025f;
        public static readonly float FloatValue14 = 0.5f;
        public static readonly float FloatValue15 = 0.5f;
        public static readonly float FloatValue16 = 0.725f;
        public static readonly float FloatValue17 = 0.85f;
        public static readonly int IntValue10 = 25;
        public static readonly int IntValue11 = 500;
        public static readonly int IntValue12 = 1000;
        public static readonly int IntValue13 = 500;
        /// <summary>
        /// From here through FloatValue36, and again at FloatValue40 and FloatValue41, the fields
        /// lack readonly, so any code can overwrite them at runtime and every later read sees the
        /// new value; these initializers are only starting values.
        /// </summary>
        public static float FloatValue18 = 0.15f;
        public static float FloatValue19 = 0.05f;
        public static float FloatValue20 = -0.35f;
        public static float FloatValue21 = 0.05f;
        public static float FloatValue22 = 0.25f;
        public static float FloatValue23 = 0.1f;
        public static float FloatValue24 = 0.05f;
        public static float FloatValue25 = 0.4f;
        public static float FloatValue26 = 0.05f;
        public static float FloatValue27 = 0.5f;
        public static float FloatValue28 = 8f;
        public static float FloatValue29 = 0.5f;
        public static float FloatValue30 = 4f;
        public static float FloatValue31 = 8f;
        public static float FloatValue32 = 8f;
        public static float FloatValue33 = 12f;
        public static float FloatValue34 = 8f;
        public static float FloatValue35 = 22f;
        public static float FloatValue36 = 12f;
        public static readonly float FloatValue37 = 7.5f;
        public static readonly float FloatValue38 = 5f;
        public static readonly float FloatValue39 = 30f;
        public static float FloatValue40 = -0.2f;
        public static float FloatValue41 = 0.12f;
        public static readonly int IntValue14 = 250;
        public static readonly int IntValue15 = 250;
        public static readonly int IntValue16 = 50;
        public static readonly int IntValue17 = 300;
        public static readonly int IntValue18 = 10000;
        public static readonly int IntValue19 = 500;
        public static readonly int IntValue20 = 1250;
        public static readonly int IntValue21 = 66;
        public static readonly int IntValue22 = 30;
        public static readonly int IntValue23 = 70;
        public static readonly int IntValue24 = 50;
        public static readonly int IntValue25 = 1200;
        public static readonly int IntValue26 = 250;
        public static readonly int IntValue27 = 30;
        public static readonly int IntValue28 = 50;
        public static readonly int IntValue29 = 51;
        public static readonly int IntValue30 = 119;
        public static readonly int IntValue31 = 153;
        public static readonly int IntValue32 = 500;
        public static readonly int IntValue33 = 1;
        public static readonly int IntValue34 = 1;
        public static readonly int IntValue35 = 350;
        public static readonly int IntValue36 = 350;
        public static readonly int IntValue37 = 200;
        public static readonly int IntValue38 = 1;
        public static readonly int IntValue39 = 50;
        public static readonly int IntValue40 = 2500;
        public static readonly int IntValue41 = 1000;
        public static readonly int IntValue42 = 5;
        public static readonly int IntValue43 = 50;
        public static readonly float FloatValue42 = 2f;
        public static readonly float FloatValue43 = 0.8f;
        /// <summary>
        /// Computed by Decode during type initialization: each character of the text is XORed with
        /// a mask derived from the key's first four characters.
        /// </summary>
        public static readonly string TextValue1 = Decode("Þ&-4", "\u0013=v8\"");
        public static readonly float FloatValue44 = 2f;
        public static readonly float FloatValue45 = 0.9f;
        public static readonly float FloatValue46 = 2f;
        public static readonly float FloatValue47 = 0.9f;
        public static readonly float FloatValue48 = 2f;
        public static readonly float FloatValue49 = 1f;
        public static readonly float FloatValue50 = 0.5f;
        public static readonly float FloatValue51 = 1f;
        public static readonly float FloatValue52 = 1f;
        public static readonly float FloatValue53 = 2f;
        public static readonly float FloatValue54 = 0f;
        public static readonly int IntValue44 = 5000;
        public static readonly float FloatValue55 = 0.09f;
        public static readonly float FloatValue56 = 0.18f;
        public static readonly float FloatValue57 = -0.05f;
        public static readonly float FloatValue58 = 0.3f;
        public static readonly float FloatValue59 = 0.1f;
        /// <summary>
        /// Declared as byte, so this value must stay within 0 to 255 or the initializer will not
        /// compile.
        /// </summary>
        public static readonly byte ByteValue1 = 96;
        public static readonly float FloatValue60 = 0.25f;
        public static readonly float FloatValue61 = -0.35f;
        public static readonly float FloatValue62 = 4f;
        public static readonly float FloatValue63 = 40f;
        public static readonly int IntValue45 = 8;
        public static readonly int IntValue46 = 14;
        public static readonly float FloatValue64 = 0.2f;
        public static readonly float FloatValue65 = 1.25f;
        public static readonly float FloatValue66 = 0.7f;
        /// <summary>
        /// Like TextValue1, this is fixed at type initialization; the key has more than four
        /// characters, but Decode reads only the first four.
        /// </summary>
        public static readonly string TextValue2 = Decode("[jpCHzI7:$,", "o%z\u0003\u001Ee");
    }
}
