/*
 * Holds a fixed table of interleaved pairs built when the type initializes: even slots hold names
 * produced by Decode and odd slots hold colour text. The count halves the array length, the name
 * accessor reads slot index*2, and the colour accessor reads index*2+1. It parses that slot as hex
 * with black as the fallback, or returns transparent when the slot is null, as the final slot is.
 */
namespace WelreLio.__x__x_xx____x______x_x_
{
    public static class _x_xx_xx_x_x_x___x_x_x_x
    {
        public static int _xx_x_x_x_xx_xx___x__ => Entries.Length / 2;

        public static string _x_xx_x_x__x__x_x_x_x_x(int index)
        {
            return Entries[index * 2];
        }

        /// <summary>
        /// Each char is XORed with (seed + 7*i) % 255, where seed is the sum of the key's first
        /// four chars, wrapped to 16 bits by the char cast. Because % binds tighter than ^, a seed
        /// of 10 at i=2 gives a mask of 24.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] +
                              key[3]);
            char[] chars = text.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(chars);
        }

        private static string[] Entries =
        {
            Decode("\n:\u0002", "Û\u0093\u000EÚx"), Decode("Í\u0093\u009A4;\")", ""),
            Decode("ÀäüÊÌ×", "7\"þ7"), Decode("b.)`kT[", "2Kg\\É5î"),
            Decode("xMCZR3", "½Üá¤JY"), Decode("\u0010^u)\u007Fgj", "Ì\u0081£Aní¼a"),
            Decode("", ""), Decode("", ""),
            Decode("", "âÀIæÞ\u0082\u0003Ýæ"), Decode("k\u007FfeT[B", "ù# \u000B¾g\""),
            Decode("@~CE", "\u0006!óø\u0097À"), Decode("\n\0\u0007\u0006utc", "\r:æú\u00191"),
            Decode("\u00167\u0017\u000C", "Î!\u0087ÜÅ;b\\×{¡"),
            Decode("\u001Fszah9\0", "\u000B\u0096é°Å~\\"),
            Decode("¤\u009A\u009Fjm~", "\u0086\t·¦«Ry\u0084Ì"),
            Decode("Û6f>%~\u0010", "0EÉ¹&Ë\u0018"), Decode("", ">ý¹êë°\u0094¾Çj^"),
            Decode("Z¹¾½¦ÿÀ", "ññßµÓÑH?ìÅ©/"), Decode("UMGU", "áluW@=Ë"), null
        };

        public static WelreLio.Graphics.ArgbColor ___x__xxx_x_x_xxx_xxx__x(int index)
        {
            var value = Entries[index * 2 + 1];

            if (value == null)
            {
                return WelreLio.Graphics.ArgbColor.Transparent;
            }

            return WelreLio.Graphics.ArgbColor.ParseHex(value,
                                                                                                       WelreLio.Graphics.ArgbColor.Black);
        }
    }
}
