/*
 * Holds process-wide defaults as public static fields: boolean switches, integer and float sizes,
 * two values of one enum type, another enum value of each of two other types, an image encoding
 * format, and strings produced at type initialization by Unscramble. All fields but one are
 * writable, so any code can change a setting and every later reader sees the new value. The static
 * initializers run in declaration order the first time the class is touched, and each string field
 * calls Unscramble with a scrambled literal and a key.
 */
using SkiaSharp;

namespace Ixlerio;

/// <summary>
/// Static class, so settings live only here and there is no per-instance copy to keep in sync.
/// </summary>
public static class _x__xxxx_x__xxx_xxx
{
    public static string __xx__x__xx_xx__x__xx =
        Unscramble(
            "!$#._C\\\u001Cîæûå³ÐÃ×Û²¦§»ò\u0080\u0085\u009C×GharpFl^VK\u001C$$(M",
            "J\t@µf5u\u001Aêeúv"
        );

    public static int _xx_xx_x__x____x__xxxx__ = 600;

    public static bool __x_x___xxxxxxx_xx__xxx = true;

    public static bool ___xx____xx_xx_xxxxxxx_ = true;

    public static bool ___xxxx____x__xx_xxxxx_ = true;

    public static bool _xxxx____xxx__xxx_xx;

    public static bool ___xxx____xxxx_x_x_xx_xx = true;

    public static bool ___x____xxxx_ = true;

    public static bool ___xx__x__xxxxx_xx_xx;

    public static bool __x_xx____x_x_xx____x_x;

    public static bool _x_xxxx___xx__xxxx_xx_xx = true;

    public static bool _x_x_____x_____x__xx_x_;

    public static bool __xx_xx__xx_xxxx_xx__x_;

    public static bool _xxxxxxxx___x__x__x__x_;

    public static bool ___x__xxxxx__xxx_x_x_ = true;

    public static bool __x_____x__x_x_x___xx = true;

    public static bool _x_xx___xxxx_____xxxx_x;

    public static bool ___x__x__x_x_xxx__xxx___;

    public static bool _x_____xxxx__x__xxx_xxx = true;

    public static bool __xx_xxx_xxxxxx___x_x_x;

    public static ___x__xxxxxxxx__x_x____ ___xxx_x_x__xx____xxxx__ =
        ___x__xxxxxxxx__x_x____.Left;

    public static ___x__xxxxxxxx__x_x____ _xxxxxxx__xxx_xxx____xx_ =
        ___x__xxxxxxxx__x_x____.Center;

    public static string _______xxx__xx_x__xx___x = Unscramble(
        "Mfs~ET",
        "ð\u008CÄÁ6´¡L¬&ÉJ"
    );

    public static string _x_____x__x_xxx__xxx___x =
        Unscramble("", "");

    public static string _xxx____x_xx_xx_xx_x =
        Unscramble("©`ac", "\\2Ì¢\u001FÚS");

    /// <summary>
    /// SkiaSharp encoder format used as the default, set to WebP; callers can reassign it to
    /// another SKEncodedImageFormat member.
    /// </summary>
    public static SKEncodedImageFormat ____xxxxxxx_____________ = SKEncodedImageFormat.Webp;

    public static string _x_x___x_x_xx_xxx__xx___ = Unscramble(
        "\u008Fee~",
        "ù\u000F'È]ñO×Ô\u001B¤Ä\u001C-¢"
    );

    public static int _xx___x___________x_x_ = 100;

    public static bool __x__x___xxx__x____;

    public static string __x_xxxxx___xxxx_x__x = Unscramble(
        "pMK)`0>\u0016\u000C\u0013\u0003\u001Bá",
        "ºÈUX\u0081=\u000CJ<}\u001AL"
    );

    public static _x_x___xxx_xxxxxxx__x__ _x___x_xx_xxx___xxx___ =
        _x_x___xxx_xxxxxxx__x__.__xxx__x____x_xx__x_x__;

    public static bool __xx___x_x_x__x___xx_x_x;

    public static bool _xx_x_xx__xxxx___xx_____;

    public static bool __xxxx_xxx__x___x_x_____ = true;

    public static bool _xx_xxx__xx_x__xxx__xx;

    public static bool _x_x_xxxx___xx_xx_x___;

    public static __xxx___x_x_x___x ___x__x_xx__x_xx___x____ =
        __xxx___x_x_x___x
        ._x__x___xxxxxx___xxx_x__;

    public static int _x__xxx_xxxxx__xxx_x = 300;

    public static int ___x__xx___x__xx___x_xx = 612;

    public static int _x___x_x__x_x_________ = 792;

    public static bool ____x_xx___xx__xxxxx = true;

    public static bool _xxxxxxxx_xxx_x_x_xx__ = true;

    public static int ___x__xxxxx_xx_x__x__x_x = 60;

    public static int __xxx__x__x__x_xx__x_xx = 60;

    public static int __x__xxxxxx_x_xx___xxx_ = 60;

    public static int __xx_____x_x____x__xxx_ = 60;

    public static float _xxxxxxx_xx_xx_xx___x_ = 1.6f;

    /// <summary>
    /// The only readonly field here, fixed once the class initializes, unlike the writable float
    /// above it.
    /// </summary>
    public static readonly float __x_xx__x_x___xxxxx__ = 1.2f;

    public static bool __x_x_x__x___x_xx____x__ = true;

    public static bool __x__x_______xxx_____xx = true;

    public static bool _x_xxx_____xxxxx_xx__xx = true;

    public static bool _x__x_xx_x_x_xxxxxx_xx_x = true;

    public static bool _x__x__xx_x____xx__x_xxx;

    public static bool __x_xx_x_xx = true;

    public static bool ___x______x__x___xx__xxx = false;

    public static bool __x__xx______x_xx___xxx_;

    public static bool ___x_x__x____x_xx__xx_xx = true;

    public static bool _x_x_x____xx_x__xxx__ = true;

    public static int __x_x_x_x___xxxxx___x = 4;

    public static int ___x_x____x___xx__x_xx_ = 300;

    public static bool __x___x__xxx___x__x__x_ = true;

    public static bool ______xxxx____xxxx_xxx_;

    public static bool _____xxx________x_xx_xxx = true;

    public static bool __x__x__x___xx__xx___x = true;

    /// <summary>
    /// Both directions use the same routine, because XOR with an identical mask sequence restores
    /// the input, so applying it twice with one key returns the original string.
    /// </summary>
    private static string Unscramble(
        string scrambled,
        string key
    )
    {
        // Only the first four key characters matter; later ones never affect the output, and a key
        // shorter than four characters throws IndexOutOfRangeException. The sum is cast to char,
        // so it wraps modulo 65536.
        char seed = (char)(
            key[0]
            + key[1]
            + key[2]
            + key[3]
        );
        char[] chars = scrambled.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // The % binds tighter than ^, so the mask is (seed + 7i) mod 255, in the range 0 to
            // 254; for example seed 100 at i = 2 gives 114, which is XORed into that character.
            chars[i] = (char)(
                chars[i]
                ^ (seed + i * 7) % 255
            );
        }
        // Output length always equals input length, since characters are only changed in place.
        return new string(chars);
    }
}
