/*
 * Holds static configuration for a sheet type: an encoded logger name, four fixed groups of
 * CaretDirection values, several encoded texts, a small tracked-entry wrapper, and a separate
 * static class of numeric tuning values plus two strings decoded at type load. The encoded strings
 * in the partial class go through a two-argument helper, while the static class has its own
 * Decode, which XORs each character with a mask derived from its key. Most values are fixed once
 * their type initializes, but the fields declared without readonly can be reassigned at runtime by
 * any caller.
 */
namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{


public partial class


_xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, System.IDisposable
{


/// <summary>
/// Log is created once when the class initializes, and its name is passed through the same
/// two-argument helper as the texts below, so the readable name exists only at runtime.
/// </summary>
private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.
__xxx_xx_xx_xx__x_x__xx_.ILogger Log = WelreLio.
_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.
GetLogger(_xxx__x___x__xxx____x___(
    "\u0081\u00B4\u00A2\u00BE\u00C8\u00BB\u009D\u009Et$Z}eG~\\^'=",
    "\f\u008A\u00EEE\u001Ee\u00A4"
));


/// <summary>
/// Four arrays group CaretDirection values into sets of six, six, three and three. static readonly
/// fixes only the array references, not their elements, so code holding one of these arrays can
/// still overwrite its entries.
/// </summary>
private static readonly CaretDirection[] FirstKinds = {
    CaretDirection._____x__xx___x_xxxx_xx,
    CaretDirection._x_xx_xx_x____xx_xxxxx_,

    CaretDirection.__x_xxxx__x_xxxxxxx_x,

    CaretDirection._xxxxx_xx_____x_x_x_xxx,
    CaretDirection._x_xxxx_x___x_x_xx_x__xx,
    CaretDirection._xxx_______xx_x_xx_xxx_x };
private static readonly CaretDirection[] SecondKinds = {
    CaretDirection.________x_x_xx______, CaretDirection._xx__x_xxx_xx__xx_x__x_,
    CaretDirection._x_xx___x__x_x_xxxxx___,
    CaretDirection.___x_xxxxxx_xxx___x__x__,
    CaretDirection._xxxx___xx__x_xx___xx__x,
    CaretDirection.__xx_x___xxx__xxxx_x_x };
private static readonly CaretDirection[] ThirdKinds = {
    CaretDirection._x_x_x_x____xxxxxxxx_x_x,
    CaretDirection._x__xx_x____xx_x__x__x,
    CaretDirection.__x__xxx___xx_x_xx__x_xx };
private static readonly CaretDirection[] FourthKinds = {
    CaretDirection.____xxxx_xx__xxxxxxx_xx,
    CaretDirection.__x_xxxxx__x_x_x_xx__,
    CaretDirection._xx_x__x_xx__xx____xxx };


/// <summary>
/// Each text is built once at class initialization by passing an encoded literal and its key to the
/// same helper used for the logger name.
/// </summary>
private static readonly string FirstText = _xxx__x___x__xxx____x___(
    "\u0098\u00C2\u00DF\u00DE\u00E0\u00A4\u00A2\u00B4\u00AF\u0090\u00D7\u00D3\u0095asf7<PXRKZ2pvs97R*T\u00AC\u00AC\u00A1\u00E2\u0083\u0088\u00C0\u00D8\u00DE\u00A8\u00A2\u00B1\u00B2\u00DD\u00C5\u0083\u0094\u008Eoo}nNbJ\\H,8\rv:\u0002\u0004\u00006\u00E3\u00FD\u00F8\u00CB\u00B6\u00FE\u00F2\u009A\u00E7\u00EB\u0094\u00E6\u00F4\u00E3",
    "\u00F30P0I\u00F5\u00811Z\u00DA\u00C5\u00A7Y\u00D2\u00C8\u00E4\u000F"
);
private static readonly string SecondText = _xxx__x___x__xxx____x___(
    "w\u0001?7/%\u00A8\u00DB\u00A1\u00E7\u00F9\u00CD\u00CE\u00D4\u00CA\u0092\u00AB\u00AC\u00A0\u00B3\u00BE\u00C6\u00D8\u00AC\u00A0Z$I1\u000Bu\u0019",
    "Z\u00DBi\u00B6\u00B7\u00FB\u008DDY");


private static readonly string ThirdText = _xxx__x___x__xxx____x___(
    "",
    "");
private static readonly string FourthText = _xxx__x___x__xxx____x___(
    "",
    "\"\u0001EF\u00D4"
);

/// <summary>
/// Pairs a stored value with a flag. Value has a private setter, so only the constructor assigns
/// it, and every new entry starts unflagged.
/// </summary>
private


class

TrackedEntry
{
internal Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx Value
{ get; private set; }
/// <summary>
/// Unlike Value, IsFlagged can be written by any code in the assembly, so the flag can change after
/// construction while the value stays the same.
/// </summary>
internal bool IsFlagged { get; set; }

internal


TrackedEntry(Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx value)
{ Value = value; IsFlagged = false; }
}}


















/// <summary>
/// Collects numeric tuning values and two decoded strings as public statics. Fields marked readonly
/// are fixed at type initialization, but the plainly static floats further down can be changed at
/// runtime by any caller.
/// </summary>
public static class


_xx_x__x___x_xx_xx_xx
{
/// <summary>
/// As a const, this value is copied into calling code at compile time, so changing it means
/// rebuilding every assembly that uses it.
/// </summary>
public const float __xx__xx_xxx_xxxx_x_x__x = 6f;
/// <summary>
/// Derives a seed by adding the first four characters of key, then XORs each character of text with
/// (seed + 7 * index) % 255. Key must have at least four characters, and characters past the fourth
/// are ignored. Because XOR is its own inverse, passing the output back through Decode with the
/// same key returns the input.
/// </summary>
private static string Decode(string text, string key)
{
// The sum is cast to char, so it wraps modulo 65536. For key characters with codes 1, 2, 3 and 4,
// the seed is 10.
char seed = (
char)(key[0] + key[1] +
key[2] + key[3]);
char[] chars = text.ToCharArray();
// The mask stays between 0 and 254, so only the low eight bits of each character change. With seed
// 10, index 0 uses mask 10, index 1 uses 17, and index 36 uses (10 + 252) % 255 = 7.
for (int i = 0;
i < chars.Length; i++)
chars[i] = (
char)(chars[i] ^ ((
seed + (i * 7)) % 255));
return new string(chars);
}
public static readonly int

_x____xxxxx___xx_xx_x__x = 40;
public static readonly int
___xxx___x__x________x__ = 40;
public static readonly int
_xx_x_x_____xxx___x_x_x = 30;
public static readonly int
__x_x_xxx__x_x_xxxx_xx = 30;
public static readonly int
_xxx_xxxxxxxx__x_x___ = 15;
public static readonly int

_xx_x_x_xx_x_____xx_x_x_ = 400;
public static readonly int

_x__x_xxxx___x____xx_xx = 800;
public static readonly int

_x__x_xx__xxxxx_xx_xx__x = 300;
public static readonly int

___xx__x_x__x_xxx__x_x__ = 200;
public static readonly float

__x_xx_xxxx___x_x___xxx_ = 0.8f;
public static readonly float

_xx__xxxx_x_x__xx_x__x_x = 2f;
public static readonly float

__x_x__x___x__x_xx__x_xx = 0.1f;
public static readonly float

_xxxxx__x_x___x_xx_x = 1f;
public static readonly float

_xx_xxx_x_x__xxx___x__xx = 0.5f;
public static readonly float

_xx__xxxx__xx___x_xx___ = 1.5f;
public static readonly float

_x_x_xx_xxx__x__x___xxx_ = 0.5f;
public static readonly float

____x__xxxx_x_x__x__xx_x = 2f;
public static readonly float

_xx__xx__x_xxx__xxx_xx__ = -1f;
public static readonly float

_______x_x_xx___xxx_xxx_ = 40f;
public static readonly float

__x_xx_x_____x___x_xxxx_ = 0.35f;
public static readonly float

_x___x__x_xxxx___xxxx_xx = 0.35f;
public static readonly float

_xxxx_____xxxx____xxx = 0.025f;
public static readonly float

____x_xx__xx_xxx_x_x_x_ = 0.5f;
public static readonly float

__xxxxx_x_xxx_x__xx__ = 0.5f;
public static readonly float

___xxx_____xx__xxxx__xxx = 0.725f;
public static readonly float

_xxxx_xxx_x__x__x_x_x_x_ = 0.85f;

public static readonly int
____x__xxxx_x___xxxxxxxx = 25;
public static readonly int
_x__x_xx__xxxx__x_x__x__ = 500;
public static readonly int
_x_x___x____x___x_xxx___ = 1000;
public static readonly int
_xxxx_xx_____xxxx__x___ = 500;

/// <summary>
/// These fields lack readonly, so any code can reassign them while running, and readers see the
/// latest assignment. Several declarations share each line, so check the whole line before editing
/// one value.
/// </summary>
public static float _xxx____xxxxx___xx__xxx = 0.15f; public static float _x_x___xx____x_x___xx_xx = 0.05f; public static float ___x___xx__xxx__xx____ = -0.35f;
public static float _xx_x__x__xxxx__x___xx_ = 0.05f; public static float _xx_xxxxxx_x_xx_x_xx_x_x = 0.25f; public static float _xx_x__xxxxx____xxxxx = 0.1f;
public static float _x___xx_xx_xx____x__xxx_ = 0.05f; public static float __xx_x_xx___x_xxx______x = 0.4f; public static float __x_x__xx_xx_xx__x_xxxxx = 0.05f;
public static float _xxx_xxxx__x__xx__xxxxx_ = 0.5f; public static float ____x_x_xx__xxx_xx__x___ = 8f; public static float _xxxx_xx_x_x____x_xx____ = 0.5f;
public static float __xx___xx_xxxx_x_____xx_ = 4f; public static float ______xx___xx___xxxx__x = 8f; public static float _xxxxxxx_x_x_xxx_xx_xx_ = 8f;
public static float _xx_____x_x___x_x_xx = 12f; public static float _x____x_xxx_xx______xxx = 8f; public static float __xxx____x__xxxxxxx_x_x = 22f;
public static float _x__x_xxx______x_xx____x = 12f;

public static readonly float

_xx___xx__xxx_x____x___ = 7.5f;
public static readonly float

__x_xxx_xx__xx__x______ = 5f;
public static readonly float

_xxx__x__x___x__xx_xx_xx = 30f;

/// <summary>
/// These two are also writable at runtime, like the block above, rather than fixed at
/// initialization.
/// </summary>
public static float ____xx_x__xxx_xxxx___x__ = -0.2f;
public static float __x_xx__x__xxxxxx__x__x_ = 0.12f;

public static readonly int
_x___x__x__x_xxxxxxx__x = 250;
public static readonly int
_x__x_xx_x___x_x____xx_x = 250;
public static readonly int
_x__xx__xx_xxx__xxx__ = 50;
public static readonly int
_x___x___x_xx_x_x_xx___ = 300;
public static readonly int
______x__xxxxxx__x_xxx = 10000;
public static readonly int

__xxxx_x___x_x___xxxx_x = 500;
public static readonly int

__x___x___xxxxxx___x_x_x = 1250;
public static readonly int

___x_x_xx____x__x__xx = 66;
public static readonly int

____xxx___x_x = 30;
public static readonly int

_x_x___xxxx___x___x___ = 70;
public static readonly int

_x___x___x____x_x___x_xx = 50;
public static readonly int

_x_x_xx__xx___x_x__xx__x = 1200;
public static readonly int

__xxxx_xx__xx_xxx__xx__x = 250;
public static readonly int

_xxx__x_x_xx_x____xx_xx = 30;
public static readonly int

___xx___xxx____xxxxx___x = 50;
public static readonly int

_xx____x_x__x__x__xxx_xx = 51;
public static readonly int

___x__xx_x__x_xxx_x__x_x = 119;
public static readonly int

____x_xxxx_x_x____xx_x_ = 153;
public static readonly int

_x____x_x____xxx___xx_xx = 500;
public static readonly int

_xxx__x__x__x_xxxxxx_xx = 1;
public static readonly int

_x_xx___x_xxxx___ = 1;
public static readonly int

_x_x___x_x_____xxxx_xxx_ = 350;
public static readonly int

__xx_x___x__xx_xx_xx___ = 350;
public static readonly int

__x_x__x__x___x_xxx_____ = 200;
public static readonly int

___xxx_x_x_x_xxxxx__xx_ = 1;
public static readonly int

_x__x_x_x__xxxx__xx__x = 50;
public static readonly int

_x____x_xxxxxx = 2500;
public static readonly int

___xx__x_xxxxxx__xxxx__x = 1000;
public static readonly int

_xx____xx_xxx_xx__ = 5;
public static readonly int

__x______x_x_xxxx_xx__x_ = 50;

/// <summary>
/// Each statement declares two readonly floats that share the same modifiers and type.
/// </summary>
public static readonly float _xx_x__xx___x_xx_x__xxx_ = 2f, _x__xxxxxx__xxx_xxxx_x_x = 0.8f;
/// <summary>
/// Decoded once during static initialization. Static field initializers run in textual order, so
/// this runs after the fields declared above it, and any exception here would surface as a
/// TypeInitializationException on first use of the class.
/// </summary>
public static readonly string ______x_______xxxx____x = Decode(
    "\u00A8\u00AF\u00B6\u00BD",
    ""
);
public static readonly float _x___xx_xxx_xx_x_xx_x__x = 2f, _x_xx_x_xx_xx_x_xxx_xx__ = 0.9f;

public static readonly float __x_____x___xxxxx_xxx_x_ = 2f, ___x_x_xxxxxxx__x_xx_x = 0.9f;

public static readonly float ___xx__xxx_xxx_x_x___x__ = 2f, _x__x_x__xxxx_x___x__x_x = 1f;

public static readonly float ____xxxx_xxx____xxx__xx = 0.5f, _x___xxxxx_x___xx__xxxx_ = 1f;

public static readonly float _____xx_xx_xx_x_xxx_xx = 1f, __xxxx__x__x__x_xx__x__x = 2f;

public static readonly float _xx____xx__________xx_x = 0f;
public static readonly int _x__xx__x____x_x_xx____ = 5000;
public static readonly float _xxxxx__x___x_x_x____xx = 0.09f,

_xxxxx___x____xxx______x = 0.18f;
public static readonly float __xxx__x_______x__xxxxxx = -0.05f,

__xxxx_x_____xx__x_ = 0.3f;
public static readonly float _xx__xx_x_xxx____x___x_ = 0.1f;
/// <summary>
/// Stored as a byte, so this value is limited to the range 0 to 255.
/// </summary>
public static readonly byte ______xx__xxxxxxxxx_____ = 96;
public static readonly float _x__xxxx___xx_x_xx__xx = 0.25f;
public static readonly float __xx_xxx__x_____x_xxxx_x = -0.35f;

public static readonly float ___xxxxx_xxx__xx____xx_x = 4f;

public static readonly float _xx___x_xx_xx_xxxxxxxxxx = 40f;

public static readonly int _xx_xx_x__x_xxxx__x___x = 8;

public static readonly int __x_x__x_x_x_xxxx_x_x_x_ = 14;

public static readonly float _____x____xx_x__xx_x___x = 0.2f,
__x_xxxx__x__xx__xxxxx__ = 1.25f;

public static readonly float _x_x_xxx__x__x_xxxxx_xx_ = 0.7f;

/// <summary>
/// Decoded at type initialization like the string above. Its key is longer than four characters,
/// but Decode reads only the first four when forming the seed.
/// </summary>
public static readonly string __x__x_xxx_x_x_xxxxxx_x_ = Decode(
    "MxB}Fh[AL6>",
    "\u00D3\u00AE\u0005|\u00FDFe\u00C1\u00B3\u00F6\u0081\u008D,\u00E1\u00A2");

}}
