/*
 * Provides a static table of tuning numbers (ints, floats, one byte and two strings) that other
 * code reads by field name, plus a private routine that builds the two string values during type
 * initialization. Most fields are static readonly and cannot change once the type initializes. A
 * block of plain static floats can be reassigned at runtime, and one value is a const. Field
 * initializers run in textual order. The two strings depend only on DecodeString and not on other
 * fields, so where they sit in the list does not matter.
 */
namespace Ixlerio._xxxx_x___xxx_x__x_xx_xx;

public static class ___xx__x__xx_x_x_xxxxxx_
{
    public static readonly int _xx_x_xxx__x__xxxx__xx__ = 40;
    public static readonly int __xxxx_xx___x_x___x_x_x = 40;
    public static readonly int _x_xx__xxxxx___________ = 30;
    public static readonly int __xx_xx_xxxx_xx__x__xxxx = 30;
    public static readonly int ___xx_x___x__x___x__ = 15;
    public static readonly int _x_x___x___xx__x__ = 400;
    public static readonly int __x_xx__x___xx_x_x_xxxx_ = 800;
    public static readonly int ___xx____xx_xxxxxx_x__xx = 300;
    public static readonly int ______x_x_x__xxx__xx_xx = 200;
    public static readonly float _xxx__x__xxxxx___xxx_x = 0.8f;
    public static readonly float _xxx_x___x_xxxxxxxx___ = 2f;
    public static readonly float _xx_x___xx_xx_xx__xx__ = 0.1f;
    public static readonly float _xx__x_xx___x_x_xx______ = 1f;
    public static readonly float ____x___xx_x_xxxx____xx_ = 0.5f;
    public static readonly float __x___xx_x_x__x__xxx_xx_ = 1.5f;
    public static readonly float _xx__x__xxxx_xxx_xx__x__ = 0.5f;
    public static readonly float __xxxxxxx__x___x_xxx_xx_ = 2f;
    public static readonly float _xx____xxx__xxx_xx_xxx_x = -1f;
    public static readonly float _x_x__x__xxx______x_x_xx = 40f;
    public static readonly float _x_x__x__x_x__x__xx_x_x_ = 0.35f;
    public static readonly float ___xx_x__xx_xxx__x___xx = 0.35f;
    public static readonly float _xx___xx__xx______xx__ = 0.025f;
    public static readonly float ____xx__x_x_x__xx_____xx = 0.5f;
    public static readonly float _x______xx_x____x_xxx_xx = 0.5f;
    public static readonly float _xxxxxxx_xx__xx_____x = 0.725f;
    public static readonly float _xx__xxx___xxx__x_xx___ = 0.85f;
    public static readonly int _x_x__xxxxxxx__x_xx__x_ = 25;
    public static readonly int _xxxx_xx__xx_xx__x_xxxx = 500;
    public static readonly int _x__x__x_xxx______xxx_xx = 1000;
    public static readonly int ___xxx_xx_x_____xx = 500;
    /// <summary>
    /// This field and the floats after it lack readonly, so any code can overwrite them at runtime
    /// and every later reader sees the new value. The readonly fields around them cannot be
    /// reassigned after type initialization.
    /// </summary>
    public static float __x_xx__x_xxxxxx______xx = 0.15f;
    public static float _xx_x___x______x_xx = 0.05f;
    public static float __xx___x_x_xxxxxxx__xx_ = -0.35f;
    public static float _xxxxxx_xxx_x__x__xxxx_x = 0.05f;
    public static float _____x_xxx_xx__x_xx_ = 0.25f;
    public static float _xxxx__x_____xxxxxxxxxx_ = 0.1f;
    public static float __xxx___x____xx__xxx_xxx = 0.05f;
    public static float _xxx_x_xx__x_x__x_xxx_xx = 0.4f;
    public static float __x_x___xx_x__x_x_____ = 0.05f;
    public static float _xxx_x___x_x_x_x____xxx = 0.5f;
    public static float _x_x_x____xxx_x___x_xx = 8f;
    public static float __x_x__x_____xxx___xx_xx = 0.5f;
    public static float _____x____xx_xx__x__x_ = 4f;
    public static float ___x________x___x_xxx___ = 8f;
    public static float _x_x_x___x_xx_xxx_x_x = 8f;
    public static float __x__x__x_xx_xx_xx______ = 12f;
    public static float _xxx_x____x__x__x__xx_x = 8f;
    public static float ___xx_xx_x___x__xxx_x_ = 22f;
    public static float _x_xx__xxx_x_xxxx_x_____ = 12f;
    public static readonly float __x_xxx__x____x_x__xx___ = 7.5f;
    public static readonly float _x____x_x_xx_xx_xx_xx = 5f;
    public static readonly float __xx_xx_xxxx__xxxx__xx_ = 30f;
    /// <summary>
    /// These two floats are also writable at runtime, like the earlier block without readonly.
    /// </summary>
    public static float __x_x_______x_xx_x_xx_ = -0.2f;
    public static float _____x_x_xxxxxx_____x_x_ = 0.12f;
    public static readonly int __x_xxxx____x_xxxxx___x = 250;
    public static readonly int ____x__x_xx___x_xx__xx__ = 250;
    public static readonly int _xxx_x___x__ = 50;
    public static readonly int _xx__x___x___x__xx_____x = 300;
    public static readonly int __xx_x____x__x__xxx__x_ = 10000;
    public static readonly int ___xxxxx_x__x__xx_x__ = 500;
    public static readonly int _________xx__xxx_xxx__xx = 1250;
    public static readonly int ___x_xx_xx___xx___xxx_ = 66;
    public static readonly int _____xx___xx__xxxx______ = 30;
    public static readonly int __xx_x___xx__x_x__x____x = 70;
    public static readonly int _x___x_xxxxx_xxx____xxx_ = 50;
    public static readonly int _x_xx_x__xx______xxxxx__ = 1200;
    public static readonly int __x___x__x_x___xx__x_x_x = 250;
    public static readonly int __x____x__xx__xx__xxx_x = 30;
    public static readonly int _x__x____xx__x__xxx___xx = 50;
    public static readonly int _x___x_x____xx__xxxxx__x = 51;
    public static readonly int _x____xx__x_x__x____x_ = 119;
    public static readonly int _x_x__xxx__xx_xxx_xx_x = 153;
    public static readonly int ______x________x_x_x_ = 500;
    public static readonly int _x__x___xxx_x_x____xx_x = 1;
    public static readonly int __x_____x__xx__xx___xxxx = 1;
    public static readonly int ___x_x_xxx_xxxxx__x__xx_ = 350;
    public static readonly int ______x__xxxxxx___xx_xxx = 350;
    public static readonly int _x__xx_x_x_x____xxx_x = 200;
    public static readonly int _x___x__x_x____x__x_xxxx = 1;
    public static readonly int __x_xx_x_xx__ = 50;
    public static readonly int __xx__x_xxx_x_xx_____x__ = 2500;
    public static readonly int ____x_x_x__xxx_x_xxxxx__ = 1000;
    public static readonly int _xx__xx__x_x___x_x_x_xx_ = 5;
    public static readonly int _______xxxxxx___x____x_x = 50;
    public static readonly float ___x__x__xxx_x__xxx_xxxx = 2f;
    public static readonly float __x_x__x_xx_x__xx__xx_ = 0.8f;
    /// <summary>
    /// DecodeString builds this value during type initialization from a four-character input and a
    /// key. The key needs at least four characters because the helper reads key[0] through key[3].
    /// </summary>
    public static readonly string _x______x_x_xxx___x__x = DecodeString("SZ¡¨", "j§\u000FR\u000Cî9u/Õ\u001C1");
    public static readonly float ___x_xxxxxxx___xxxxxxxx_ = 2f;
    public static readonly float __x_xxxx___xxx_xx___xx__ = 0.9f;
    public static readonly float ___x_x_xxx___x__x_xx_ = 2f;
    public static readonly float ___x_xx___xxxxxxx__xx_ = 0.9f;
    public static readonly float ___x___x_xx___x__xxx_x__ = 2f;
    public static readonly float _xxx___x_xx___x_xxx__x_x = 1f;
    public static readonly float _x__xx____x_xx_x__xxx_x = 0.5f;
    public static readonly float _xx___x_xxx__xxxx____xx_ = 1f;
    public static readonly float ___x__x_x_xxx___x_x_xxxx = 1f;
    public static readonly float __x_xxxxxx_xx___xxxxx = 2f;
    public static readonly float _x__x__xx_x______x_x_x__ = 0f;
    public static readonly int _xx_x___xx___xxx_xxx___ = 5000;
    public static readonly float _x__xxx_x_x_x__xx______ = 0.09f;
    public static readonly float _x_xxx_xx__xx__x_xxx__x_ = 0.18f;
    public static readonly float ____x_xx____xxxx_xx_x__x = -0.05f;
    public static readonly float __xx__xxxxxxxx__xxx___x_ = 0.3f;
    public static readonly float _xx_x___x_xx__xxxx_x__x_ = 0.1f;
    /// <summary>
    /// Declared as byte, so it is limited to 0 to 255. Arithmetic with ints widens it first.
    /// </summary>
    public static readonly byte ___x_xx_xx_xx__xx_x___x = 96;
    public static readonly float ___x____xxx_xx__xxxxx_x = 0.25f;
    public static readonly float __x_x___xxx__xxxxxx_xx = -0.35f;
    public static readonly float __xx_xx_x_xx__xx_xx__x_x = 4f;
    public static readonly float ________x__xxxx__x_xx_ = 40f;
    public static readonly int __xxxx__x_x______x_x__x_ = 8;
    public static readonly int ___xxxx____xxx_xx_____x_ = 14;
    public static readonly float _xxxxx_x__xxx__xxx_x_ = 0.2f;
    public static readonly float _x_x_______xx_x_x__xx_x = 1.25f;
    public static readonly float _xxx__x_____xx_x__xx___x = 0.7f;
    /// <summary>
    /// Built the same way as the other string, with the seed again coming from the key's first four
    /// characters.
    /// </summary>
    public static readonly string ___xx__xxxx_xxx__x__x = DecodeString("", "f11\u0011\u001EE\tP¡Ï\u0098b/");
    /// <summary>
    /// Declared const rather than static readonly, so it is a compile-time constant. It can appear
    /// where constant expressions are required, such as switch labels or attribute arguments.
    /// </summary>
    public const float _xx_x_xxx__xx__xxxx___x = 6f;


    /// <summary>
    /// XORs each character of value with a mask that starts at a seed taken from the key and grows
    /// by 7 per position. Applying the same key twice restores the input, so the routine is its own
    /// inverse.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
        // The four chars are summed as an int, and the cast to char keeps only the low 16 bits. A
        // key shorter than four characters throws IndexOutOfRangeException.
        var seed = (char) (key[0] + key[1] + key[2] + key[3]);
        // ToCharArray gives a separate array, so the input string is left unchanged. An empty
        // value gives an empty array, the loop is skipped, and the result is an empty string.
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // % binds tighter than ^, so the mask is (seed + i * 7) % 255 and always falls between
            // 0 and 254. For example, a key whose first four char codes are 1, 2, 3, 4 gives seed
            // 10, so positions 0, 1 and 2 are XORed with 10, 17 and 24.
            chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
