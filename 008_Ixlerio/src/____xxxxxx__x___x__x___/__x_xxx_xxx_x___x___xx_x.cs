/*
 * Holds a flat set of numeric tuning values and two strings, the strings built while the type
 * initializes by passing encoded literals through a private XOR routine. Every other value is a
 * plain literal, and none is computed from another field. Static initializers run in declaration
 * order, and Decode is a method, so it is ready before the two decoded fields are set. Most
 * numbers are readonly and fixed once the type loads, while one block of floats is plain static
 * state that any caller can reassign, with the change seen by every later reader.
 */
using System;
// using WelreLio.__xxx___xx_x_x____xx_; (no file of the project declares this namespace; nothing here uses it)
using System;

namespace Ixlerio.____xxxxxx__x___x__x___
{
    /// <summary>
    /// Being static, the class can't be instantiated, and its members are reached through the type
    /// name; its field initializers run once, before the first use of any static member other than
    /// the const.
    /// </summary>
    public static class __x_xxx_xxx_x___x___xx_x
    {
        /// <summary>
        /// A const is copied into each compiled caller, so a new value reaches other assemblies
        /// only after they are rebuilt, unlike the readonly fields below, which are read at run
        /// time.
        /// </summary>
        public const Single __x____x_x_xxxxx__x_x_ = 6.0f;

        /// <summary>
        /// Builds a seed from the sum of the first four key characters, wrapped into a 16-bit char,
        /// then XORs character i with (seed + 7*i) mod 255. XOR with the same mask undoes itself,
        /// so running the output through again gives back the input. A key shorter than four
        /// characters throws IndexOutOfRangeException, and characters after the fourth have no
        /// effect.
        /// </summary>
        private static String Decode(String value, string key)
        {
            // Example: with a seed of 300, position 0 uses mask 300 % 255 = 45, and position 2
            // uses (300 + 14) % 255 = 59; a key sum above 65535 wraps when cast to Char.
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            // ToCharArray gives a separate array, so the loop can rewrite characters in place
            // while the caller's string stays unchanged.
            Char[] chars = value.ToCharArray();
            for (Int32 i = 0; i < chars.Length; i++)
            {
                // The mask is never above 254, so only the low eight bits of each character change
                // and higher bits pass through untouched.
                chars[i] = (Char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new String(chars);
        }
        /// <summary>
        /// Integer settings fixed at type initialization; readonly bars any assignment outside the
        /// initializer, so these can't drift at run time.
        /// </summary>
        public static readonly int _xxx____x__x___x_xxxx_xx = 40;
        public static readonly int _xx_x_xxx_xxxx____xx_x_x = 40;
        public static readonly int ____x_xx_xx____x_xx__xx_ = 30;
        public static readonly int __x_x_xx___xx___xx__xx_ = 30;
        public static readonly int __xx_xx__x__xx____x_xxx = 15;
        public static readonly int ___xx_x__xxx_xxxxx__xx__ = 400;
        public static readonly int __xx_x_x__x______ = 800;
        public static readonly int _x_x__x__x_x_xxx________ = 300;
        public static readonly int ______x_xxx_x_x_x___ = 200;
        /// <summary>
        /// Readonly float settings; they include negative values such as -1f further down, so code
        /// reading this group can't assume every value is positive.
        /// </summary>
        public static readonly float __xxxx_xxxx__xxx__xxxx_ = 0.8f;
        public static readonly float ___x__xxx__x_xx_xxxxx_x = 2f;
        public static readonly float _x_x__x_________x_x__x_x = 0.1f;
        public static readonly float _x__xxxx__xx__xx_xx___x_ = 1f;
        public static readonly float _x_xxxxx_x_________xx__x = 0.5f;
        public static readonly float _xxxx_xx___x___x___x_xx = 1.5f;
        public static readonly float __xx_xx__xx_xx_x_xx___xx = 0.5f;
        public static readonly float ___xx____x_xx__xxx__xx = 2f;
        public static readonly float __x__xx_xx_xx_x_____x___ = -1f;
        public static readonly float _____x__x__xx____xxxx_xx = 40f;
        public static readonly float ___xxxxxx_____x_xx_xxxx = 0.35f;
        public static readonly float ______xxxxx___xxx__x__x = 0.35f;
        public static readonly float _xxx_x__xx_xxx_x___x_xxx = 0.025f;
        public static readonly float ____x_xx_xx_x_xx__xx___x = 0.5f;
        public static readonly float _x_x_xx_x_x_xxxxx__xx__x = 0.5f;
        public static readonly float __xxxxx__xx_x__x___ = 0.725f;
        public static readonly float _____x_xx__xxxxx__x____ = 0.85f;
        public static readonly int __x__xx___xxxx_x__xxxxx = 25;
        public static readonly int _xxxx___xx__xxxxx_x____ = 500;
        public static readonly int _xx__x___x_xxxx_xx____x = 1000;
        public static readonly int ___x__xx______xx__xx_xx_ = 500;
        /// <summary>
        /// Unlike the fields around it, this run of floats is mutable static state: any code may
        /// assign them at run time, every later reader sees the new value, and no locking guards
        /// the writes.
        /// </summary>
        public static float ______x_x__xx_xx_xx__xx_ = 0.15f;
        public static float _xx_x___xxxxxxx_x_x_x_x = 0.05f;
        public static float _xxxx___xx__xxxxx___x_x_ = -0.35f;
        public static float __xx___xxx_xxxxxx__ = 0.05f;
        public static float ___xx__x___x__xx_x__xx_ = 0.25f;
        public static float _x____xx_x_x__x_x___xx__ = 0.1f;
        public static float _xx_x___x_x_x_x_x__xx = 0.05f;
        public static float _xx__xx_x_x______x__xx_x = 0.4f;
        public static float _x_____x___xx_x______ = 0.05f;
        public static float ___x____xx__x_xx__xx___x = 0.5f;
        public static float _xx_xxx___x___xxxx_x__x_ = 8f;
        public static float ___x_xx_xxx_xx____xx_x_x = 0.5f;
        public static float ____xxx__xx___xx_xxx_xx_ = 4f;
        public static float ____x_x__xxx______xxx_x = 8f;
        public static float __xxx_xx__x_x_____x_xx__ = 8f;
        public static float _xx_x_xxx_xxxx_xx_x___x = 12f;
        public static float _____xx_x___x_x_xx_x_xxx = 8f;
        public static float ___x__xxx_xxxx___xxx_x_ = 22f;
        public static float ______x___x_xxx____xxx_ = 12f;
        /// <summary>
        /// Readonly again; mutability resumes with the next two floats only.
        /// </summary>
        public static readonly float _x__x__xxxx___xx_x_x_x_x = 7.5f;
        public static readonly float _x_xxx_xx_xxx___xxxxx_x = 5f;
        public static readonly float _xxxx_x____xx___xxx__x__ = 30f;
        /// <summary>
        /// Mutable like the earlier block, so their values at any moment depend on whichever code
        /// last assigned them.
        /// </summary>
        public static float _x_x_x_x_x_x_xxx_xx = -0.2f;
        public static float _x__x_x__xxxx_x_xxxxx_xx = 0.12f;
        /// <summary>
        /// Integer settings fixed once the type initializes, as in the earlier readonly groups.
        /// </summary>
        public static readonly int ___x__xxxx_x__x__x___x_x = 250;
        public static readonly int __xx__x_xxxxx__xx_x_x_ = 250;
        public static readonly int _x_x__x______xxx__xxxxxx = 50;
        public static readonly int _x__x_xx__xx_xx_x_x_xx__ = 300;
        public static readonly int __xx_xx___xx__x_xxx_x = 10000;
        public static readonly int ___xxx____xxxx____x_ = 500;
        public static readonly int _x___xx_xx___x_xxxxx_x_ = 1250;
        public static readonly int ___xx__x__x_x__x___xxx_ = 66;
        public static readonly int __x_____xx____xxx_xxx_xx = 30;
        public static readonly int ___xx__xxxxxxx___xx__x = 70;
        public static readonly int _x_x__xxxxxx__xxx__xxxx = 50;
        public static readonly int _____x__xxx__x_x______x_ = 1200;
        public static readonly int _x___xx_xx_x__x__xx_xx = 250;
        public static readonly int _____xxxxxxxx__x_xxxx_x_ = 30;
        public static readonly int ___x__x_x__xx__xxx__xx_ = 50;
        public static readonly int _x_xxxxxx__x_x_x_xxx__x = 51;
        public static readonly int __xxx__x_____x_x________ = 119;
        public static readonly int _____x_xx_x_x__xx___xxx = 153;
        public static readonly int _x_xx_x_x_xxxxx__xxx_xx_ = 500;
        /// <summary>
        /// Several fields here share a value, 1 three times and 350 twice, but each is its own
        /// field, so changing one leaves the others as they are.
        /// </summary>
        public static readonly int _x_x_x___x___x___xx___ = 1;
        public static readonly int __xx_x_xxxx_xx_xxxxx___ = 1;
        public static readonly int _xx_xx__x_x___xx___x_xx = 350;
        public static readonly int _xxxxxxx_xxxx_x_xx______ = 350;
        public static readonly int ____xx_____xx___x__x = 200;
        public static readonly int _x_x_xx___x___x___x___x_ = 1;


        /// <summary>
        /// Readonly integer and float settings follow, broken only by the decoded string below.
        /// </summary>
        public static readonly int __xx_x_______xxxx_xx = 50;
        public static readonly int __x_xxxxx_xx__xxxxxxx = 2500;
        public static readonly int _x_xxxxxxx____x_x__x_x__ = 1000;
        public static readonly int __x_x___x_______x____x__ = 5;
        public static readonly int _xx_x__xx____xx__x = 50;
        public static readonly float __x_xx_xx__x__xxx_x_x = 2f;
        public static readonly float __x_x_xx___x__xx__x___xx = 0.8f;
        public static readonly String ___x_xxxx__xxxxxx__x__ = Decode("\u001Eels", "");
        public static readonly float _x_xxxxxxxx_xxx__xx_ = 2f;
        public static readonly float _x_x__x__x_xx___x__xx___ = 0.9f;
        public static readonly float __xx__xxx___x_x_x_x___x = 2f;
        public static readonly float __xx__x_x__xx_xxxx_xx__x = 0.9f;
        public static readonly float __x_____x__xxx___xxxx__x = 2f;
        public static readonly float ____x_xxx_x_xx_x___xx__ = 1f;
        public static readonly float __xx_xxx_x_xx____x_xx = 0.5f;
        public static readonly float ______x_xxx_xxx_xx_x_x_ = 1f;
        public static readonly float __x__xxxxxxxx_xx_x_x_x_ = 1f;
        public static readonly float _x_x__xx__xxx_x___xxxx_x = 2f;
        public static readonly float _xxxx__x___xx__xxx_x_xxx = 0f;
        public static readonly int ___x__xxxx__x_xxx___x__ = 5000;
        public static readonly float __x_xxx__xx____x_xxxxxxx = 0.09f;
        public static readonly float ____xxx_x_x___x__x_xx_x = 0.18f;
        public static readonly float _xxx___x__xxxx_x__xxx__ = -0.05f;
        public static readonly float _xxx_x__x___xxxxx = 0.3f;
        public static readonly float _xx___xx_xx_xxx_x_x____ = 0.1f;
        /// <summary>
        /// Typed as byte, so a replacement literal must lie between 0 and 255 or it will not
        /// compile.
        /// </summary>
        public static readonly byte ____xx_x___xxxx__xx_x__x = 96;
        public static readonly float __x___x_xxxx____x___xxx = 0.25f;
        public static readonly float _xx_x_____x_xx_x_xx_x = -0.35f;
        public static readonly float _x_x____xx____xxx____x__ = 4f;
        public static readonly float _xx_x_x_____x____xxx_ = 40f;
        public static readonly int __xxx___x_x_xx__x_x_x__ = 8;
        public static readonly int __xx__xxx_____xxxx_x_ = 14;
        public static readonly float _xxx__x__xx_xxx_x__xx__ = 0.2f;
        public static readonly float _x____xxxxx_x_x___xxxx_x = 1.25f;
        public static readonly float __x_xx__x___xx_x_x_xx__x = 0.7f;
        /// <summary>
        /// Decoded during type initialization with a ten-character key, of which only the first
        /// four characters feed the seed.
        /// </summary>
        public static readonly String __xxxxx_x_xx_x__x_____ = Decode("!\u001C&\u0019âÄçíÐÒÚ", "\u0086jE2>\u0086OS\"(");
    }
}
