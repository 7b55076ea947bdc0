/*
 * Stores layout numbers, sizes, ratios and a few computed values shared by the UI code. Most are
 * compile-time constants, while a few are static fields or a property evaluated at run time. The
 * image provider, for instance, takes its default image size from the static property here. Const
 * values are copied into each caller at compile time, so changing one requires rebuilding every
 * project that uses it. The static readonly fields and the property are read at run time instead.
 */
namespace WelreLio._xxx_x_x_____xx____x__x;

// Holds commonly used constant values.
public class _x___x_x__xxx______x_x__
{
    public const double _xx___xxx__x_xxx_xxxx_xx = 5.0;
    public const double _xxx__xxxxxx_____xx___xx = 2.0;
    public const double _xxx__x_x_x_x__x_xxxx_xx = 5.0;
    public const double _xxxxxxxx____xx_x_x__x = 5.0;

    /// <summary>
    /// A property, not a const, so every read returns the other class's current field value. The
    /// image provider's user overload uses it as its image size.
    /// </summary>
    public static int ___xx___xx___xxxxx_xx_
    {
        get
        {
            return __xx__xx_x_x_x_x_xx__xx_._x__x__xxx__x_x__x___x;
        }
    }
    public const double _______x___xxx__xx__x__ = 10.0;
    public const double _x__x_x__x___x_xx_xxx__x = 20.0;
    public const double _x___x__xxxx__xx_xx_xx_ = 15.0;
    public const double _x_x_xx__xxxxx_x__x_x_x_ = 25.0;
    public const double _xxxx_xxxxx_x_x_x_x_x_ = 5.0;
    public const double ___xx_xx_xxxxx___x__x__x = 3.0;
    public const double __x____xx_____xx_xxx_x_x = 0.5;
    public const double __xxxxxxx_xxxxxx_x__x_ = 3.0;
    public const int __xxx_xx__xxx_____x_xxx_ = 24;
    public const int ___xxx____xxx___xxxx_x__ = 24;
    public const int _x__xxxxxxxxx__xx____x_ = 150;
    public const int __x_xxxxxxx_x___xx__xx_ = 350;
    public const int __xxxx__xx__x_____x_x_x = 300;
    public const int ___xxx_xxxx___x__x___ = 200;
    public const int _x_x_xx_____x_x__xxxxx_x = 200;
    public const int __xx____x__xx___x_xx_xxx = 22;
    public const int _x_xxx_x_x__x__xx__x__ = 40;
    public const int _____xx____xxx______x_ = 1;
    public const int _xx__x__xxxxx_xx_x_xxx__ = 1;
    public const double _____xx__x_x__x_xxxx__xx = 1.0;
    public const double __xx____x_xxxxx___xx__xx = 0.6;
    public const double __x__xx__xx_xxxx__xx_xx = 0.2;
    public const double __xxx___xx__x_x__x__x_ = 0.3;

    /// <summary>
    /// Decoded once, when the type initializes, with this class's own Decode.
    /// </summary>
    public static readonly string ___x_x____xxx__x_xx_xx__ = Decode(
        "",
        "\u0052\u000a\u008b\u0060\u0045\u0067"
    );

    /// <summary>
    /// Evaluated once at type initialization: 100 when UI testing is enabled, otherwise 85.
    /// Changing the testing flag afterwards does not change this value.
    /// </summary>
    public static readonly int _x__xxx___x___xx_xx__x_ = WelreLio.garvabex
        ._x________xxxx_x_x_x__x.UiTestingEnabled ? 100 : 85;
    public const int _xx____x_x___________xxx = 34;
    public const int _x_x____xx__x_x___xxxx__ = 12;
    public const int _x_xx_x_____xxx = 325;
    public const int ___xxx_xxx__xx__x__x____ = 270;
    public const int ___x_x_x_xx__xxxx_xx_xx = 400;
    public const int ______xxxx_x__x_x____x = 300;
    public const int __xx_xx_xx__xx_x_xxxxxx_ = 300;
    public const int ___xxxx__xxx_x_xx_xxx___ = 30;
    public const int ___xxxx___x_x_xxxxxxxx__ = 130;
    public const int _____xxxx_x__xx__xx___xx = 160;
    public const int _xxx__x_xx_x____x___xx_x = 4;
    public const int ___x_xx_____x_____xx_xxx = 4;
    public const int __xx_x__x_____x____xx___ = 1;
    public const int _x_xx_xxx_xxxxx__x____xx = 24;
    public const int _xxxx_xxx___x_xx__xx_xxx = 24;
    public const int _xx__x__xxxx_x_xxxxxx___ = 24;
    public const int ___xxx__xxx__x_xxx_xxxxx = 1;
    public const double __xx_xxxx__x_xx_xxxx____ = 0.8235294117647058;
    public const int __xxxxx_xxx___xxxx___xx_ = 14;
    public const int _xxx___xx_xxx__x__x__xx_ = 75;
    public const int _x____x__x_x_xx_xxxx___ = 55;
    public const int __xx_____x___xxx__xx____ = 22;
    public const int _xxxx_xx__xxx_xx______x_ = 13;
    public const int __x__x_________x_xx_xx__ = 12;
    public const int __xxx_xxx_x_xxxx___x_x_x = 16;
    public const int _x__x_xx_xxx_x___x_xxx = 300;
    public const int __xx_______x_________xxx = 0;
    public const int __x___x_x________xx_ = 17;
    public const int _xx__x___x_xxxxxx__x____ = 150;
    public const int ____x_____x_x____xxx___ = 70;
    public const int _____xx___xxx_x_x___xx = 65;
    public const int _____x____xxxxxx_xx_xxxx = 320;
    public const int _x_x_xx_x_x__x__x___x_x = 38;
    public const int _xx___xxxxxx_xxxxx_xx_x = 500;
    public const int _____xxx__xx___xx_xx_xxx = 4000;
    public const double __x_xxxxx_xx_x__x_xxxx__ = 0.33;
    public const double ___xxxxx__x___xx___xx_x_ = 0.2;
    public const int __xx_xxxxxx__xxx__ = 250;
    public const int __xx_x__x____xx__xx_xxx_ = 75;
    public const int _x_xxx__x_x__xxx__xx__ = 0;
    public const int __x__x______x___x_xxxx__ = 5;
    /// <summary>
    /// A float constant given an integer literal, which converts implicitly to 5.0f.
    /// </summary>
    public const float __xxx___x__x__xxxxxxxxx = 5;
    public const int _x_x_xx_x_x___x_xx__x__ = 180;
    public const int _x_____x_x___xxxxxxx____ = 180;
    public const int _x_x_x_xx_x__x__xxx_xxxx = 165;
    public const int _xxxxxx____xxx______x_x_ = 150;
    public const int _xxx__x_x_xxx___x______ = 250;
    public const int __xx_xxx___xxxxxx___x___ = 170;
    public const int _xxx_x__x_x____x_x__x_ = 250;
    public const int __x___x_x_____xxx_xx__xx = 4;
    public const int __xxxxxxxxx_x_x_xxxx____ = 20;
    public const int _xx__xxxx_x___xx_x_xxxxx = 200;
    /// <summary>
    /// Declared as byte, so any new value must stay within 0 to 255.
    /// </summary>
    public const byte _xxx______xx___x__xx = 216;
    public const int _____x__x____xxx_xx_x_ = 10;
    public const float _xx______x_x_x___x_xx_ = 1.2f;
    /// <summary>
    /// Static readonly instead of const, so it cannot appear where a constant expression is
    /// required, such as attribute arguments or switch case labels.
    /// </summary>
    public static readonly long _____x_x__xxx___x__x_xx = 2000000;

    /// <summary>
    /// Same transform as in the image provider: the first four key characters are summed into k,
    /// and each character is XORed with (k + 7 × position) mod 255. For k = 260 the first two masks
    /// are 5 and 12.
    /// </summary>
    static System.String Decode(System.String value, System.String key)
    {
        var k = (char)(key[0] + key[1]
            + key[2] + key[3]);
        var s = value.ToCharArray();
        for (var i = 0; i < s.Length; i++)
            s[i] = (char)(s[i] ^ ((k + i * 7) % 255));
        return new string(s);
    }
}
