/*
 * Holds a share of the class's static data and its nested helper types. Each string constant is
 * produced once, during static initialization, by passing a text and key pair through the decode
 * helper, and one of those strings becomes the pattern of a compiled regular expression. The
 * nested classes are small records of per-item, per-mode and per-change data, filled through their
 * constructors. The enums supply the modes, kinds and states those records carry.
 */
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;

namespace Ixlerio.____x_xx____xxxxxx___x;

public partial class __________x____x__xx__x
{
    /// <summary>
    /// Every string constant below goes through this one forwarder, so the decode call runs once
    /// per field during static initialization, and an exception it throws surfaces as a
    /// TypeInitializationException for the whole class.
    /// </summary>
    private static string _x________xx___x_xxxxx_x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    #region Logger

    /// <summary>
    /// Static, so one logger instance is shared by every instance of the class, and it is created
    /// while the type is initialized.
    /// </summary>
    static readonly ILogger __x_x_xxxx__xx__x_xx_ =
        _xx___x_xx__x___x_x_x_x.GetLogger(_x________xx___x_xxxxx_x("", "²¡\u0015*\nU"));

    #endregion
    public static readonly string ___x_xxx_xx_x_x_ = _x________xx___x_xxxxx_x("½Â\u0080\u0094`%L", "");
    public static readonly string _xx_xxxxx_x_x_x_xx_x__xx = _x________xx___x_xxxxx_x("`m*%%-\n\u001E\\'", "");
    private static readonly string _x_x_x__xxxxx___x__ = _x________xx___x_xxxxx_x("\u0084", "");
    private const int _x__x____xx__x__x = 1;
    /// <summary>
    /// Guid.Empty formats as 36 characters in the default "D" form, so adding the constant 1 gives
    /// 37.
    /// </summary>
    private static readonly int _x__x___x_x______xxx_xx = (System.Guid.Empty.ToString().Length + _x__x____xx__x__x);
    public static readonly string _xx___xx_x_xxx__x___xx_ = _x________xx___x_xxxxx_x("", "¿èÇîì)æ´bÇ");
    public static readonly string _x___x_x_xx_x_xxx__xxx_x = _x________xx___x_xxxxx_x("", "ÐáÝ\u000E«S");
    public static readonly string __x___xxxx_xx__x__xxxxx =
        _x________xx___x_xxxxx_x("\t\u00122<6:8YI\u0014\u0016îó£æõÙÏ\u008B\u008C\u008Fãïýá", "2-T\u007F]\u0097");

    public static readonly string _xxx____xxxx_xxx_xx_xx_x =
        _x________xx___x_xxxxx_x("Q$2.{1\r\u0005\u0017", "");
    public static readonly string _xx__x_x__x_xxx_xxx____x =
        _x________xx___x_xxxxx_x("sz\\L\u0019W+'5z0\u0010\u0001^", "");
    public static readonly string _xx_x_______x_xx_xx___x_ =
        _x________xx___x_xxxxx_x("èïëù²ÕØÖ×«§µ", "");
    public static readonly string ___x_xx_xxx_x___xxxx___x =
        _x________xx___x_xxxxx_x("", "");
    public static readonly string _xxxxxx_____xx__xxxx__x_ =
        _x________xx___x_xxxxx_x(">9v", "'P~W±[æÕàÜÖ");
    public static readonly string ___x____xxx_x__xxxx__xx_ =
        _x________xx___x_xxxxx_x("åðæÂ\u0087Ò×Ó", "");
    public static readonly string __________x___x__x____xx =
        _x________xx___x_xxxxx_x("", "Óì\u0012û<'¤µ%\u0010");
    public static readonly string _x___x____x____x_xxxxx_ =
        _x________xx___x_xxxxx_x("ATB^k959\u000E\u000C", "\u0001U%®¸yÒnX)");

    /// <summary>
    /// Pairs a character with an integer; both fields are readonly, so a value is fixed once the
    /// internal constructor has set it.
    /// </summary>
    public struct IndexedChar
    {
        public readonly int __xxx_xxxx___x_x_x_x__;
        public readonly char ____x_x__xx_xx____x_x;

        internal IndexedChar(char character, int value)
        {
            ____x_x__xx_xx____x_x = character;
            __xxx_xxxx___x_x_x_x__ = value;
        }
    }

    /// <summary>
    /// Mutable per-item record: the constructor starts every field at a fixed default, with the
    /// three bools below set true, the other bool false and the counters zero.
    /// </summary>
    private class ___x___x_x_x______xx_xx_
    {
        public readonly System.Guid _xx_x__xxx_x___xxxx_;
        public bool _xxxxx____x_x___xxx_xxx_;
        public string __x__x__xxx___xx_x_x____;
        public int _x_xx_x___xxx_xxx___x___;
        public int __x__x_x__x_xx_x_xxxxx__;
        public string _x__xxxxxxx_xxxx_____xxx;
        public int ____x_xx_x__xxxxxx_x___x;

        public double ___xxx_xx__x__x__x__x__;
        public bool _x_x__x___xx__x____x_xx;
        public bool __xx__x______xxxxxxx__xx;
        public bool __x____x____xxxx_x__xx_x;

        public ___x___x_x_x______xx_xx_(int number,
            System.Nullable<System.Guid> id
        )
        {
            // A caller-supplied id is kept as is, and only a null argument creates a fresh random
            // Guid, so two records built with the same id share it.
            _xx_x__xxx_x___xxxx_ = id.HasValue ? id.Value : System.Guid.NewGuid();
            _xxxxx____x_x___xxx_xxx_ = false;
            __x__x__xxx___xx_x_x____ = "";
            __x__x_x__x_xx_x_xxxxx__ = 0;
            _x_xx_x___xxx_xxx___x___ = 0;
            _x__xxxxxxx_xxxx_____xxx = "";
            ____x_xx_x__xxxxxx_x___x = number;

            ___xxx_xx__x__x__x__x__ = 0;
            _x_x__x___xx__x____x_xx = true;
            __xx__x______xxxxxxx__xx = true;
            __x____x____xxxx_x__xx_x = true;
        }

        /// <summary>
        ///     (string code of length 4) Uses char codes in
        ///     the given code as a key against the given text.
        ///     It returns an obfuscated string
        /// </summary>
        /// <param name="code">length 4</param>
        static string Scramble(string text, string code)
        {
            // Adding four chars promotes them to int, and the cast back to char wraps modulo
            // 65536; "abcd" gives 97+98+99+100 = 394. A code shorter than four characters throws
            // IndexOutOfRangeException.
            var keySum = (char) (code[0] + code[1] + code[2] + code[3]);
            var chars = text.ToCharArray();

            // Each char is XORed with (keySum + 7i) mod 255; for keySum 394, position 0 uses 139
            // and position 1 uses 146. The mask stays below 255, so only the low byte of each char
            // changes, and running the method again with the same code restores the text because
            // XOR undoes itself.
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ ((keySum + (i * 7)) % 255));

            return new string(chars);
        }
    }

    /// <summary>
    /// Holds a mode from the five-value enum plus two integers. The state field is not a
    /// constructor argument and always starts at its enum's zero member.
    /// </summary>
    private class ____xxx_x_xx_xx_x_xxx__
    {
        public __________x____x__xx__x._____x_xxx__xxx_x_xxx__x _xxxxxx___xxxx____x_x__;
        public int _xx_x_x______xx_x__xxx_;
        public int _xxx__xx_xx_x__xxx___xx_;
        public __________x____x__xx__x._xx_xxxx__xx__x_xxx__xx _x_xxxx_xxxx___xxx____xx;

        public ____xxx_x_xx_xx_x_xxx__(__________x____x__xx__x._____x_xxx__xxx_x_xxx__x mode, int firstValue, int secondValue)
        {
            _xxxxxx___xxxx____x_x__ = mode;
            _xx_x_x______xx_x__xxx_ = firstValue;
            _xxx__xx_xx_x__xxx___xx_ = secondValue;
            _x_xxxx_xxxx___xxx____xx = __________x____x__xx__x._xx_xxxx__xx__x_xxx__xx._____xxxxxx__x_x__xx_x;
        }
    }

    /// <summary>
    /// Holds a kind from the six-value enum and two integers, all public and writable after
    /// construction.
    /// </summary>
    private class ___x__x_x___xxxxxxx_
    {
        public __________x____x__xx__x._xxxxxx__x__x__xxx_x___x _x__xx_____xx___xxxxx;
        public int ___x_xxxxxx__xx__xx_x;
        public int ___xxx_x___x__x___xxxx_;

        public ___x__x_x___xxxxxxx_(__________x____x__xx__x._xxxxxx__x__x__xxx_x___x kind, int firstValue, int secondValue)
        {
            _x__xx_____xx___xxxxx = kind;
            ___x_xxxxxx__xx__xx_x = firstValue;
            ___xxx_x___x__x___xxxx_ = secondValue;
        }
    }

    private static readonly string ___xxxxx_x_xx__xxxx___ = _x________xx___x_xxxxx_x("Ì", "¼Ì\u009DÇF÷+oð/â\\\u001Bo");

    private static readonly string __x____x___x_xx__x___ = _x________xx___x_xxxxx_x("¶¬ú\u009AÈ¤¸½YA]Ugvre{\u0004\u0007r\"@\u0010\u0012", "oV(ß\u0005àJmj");
    private static readonly string _x__xx_xx_x_x___xx__x_ = _x________xx___x_xxxxx_x("ÏÃã±ñ\u0083\u0091¦³º´FL^C?]\rKG", "");
    /// <summary>
    /// The regex below reads this field, so it must stay declared above it. Static initializers in
    /// one file run in text order, and a later declaration would leave the pattern null when the
    /// Regex is built.
    /// </summary>
    private static readonly string _x____x__x____x_______ = _x________xx___x_xxxxx_x("°¨ÒYWLyBxq\u0019\u0005h\u0014\u0012\nuL0,%îÛ§È¶\u009C\u0083í\u0091", "²2(ßN1ÒFQ)");

    #region Mult-File Reg ex

    /// <summary>
    /// RegexOptions.Compiled costs extra start-up time once so that repeated matches run faster;
    /// the instance is static and shared by all callers.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex __________xxxx_x_x____x_ =
        new(_x____x__x____x_______, System.Text.RegularExpressions.RegexOptions.Compiled);

    #endregion

    /// <summary>
    /// Starts null, so any use has to allow for the timer not having been created yet.
    /// </summary>
    private static System.Timers.Timer __x__x__x___xx_xx__xx_x_ = null;

    public static readonly string __xx_x_x_x__xxxxx_xx____ =
        _x________xx___x_xxxxx_x("à÷ãÁ\u008AÚÔÞ¯¯ü´¶\u0088\u0088Ù\u0095vg<", "VTB\u009EY");

    public static readonly string _x__x_xx_x___xx_x__xx_x_ = _x________xx___x_xxxxx_x("R\u0006\u000Câä±ñû\u009B\u008FÒÒ°º¤ú²\u008C\u0082\u0096×aftr<\u001B\u0010\u001CI1)!h", "ëÔ¶öó");

    public static readonly string _x__xxxx_x_xxx___x__xxx = _x________xx___x_xxxxx_x("\u0013EM%%r0\u0004ZL\u0019\u001Dðþ¼ôöÈÈ\u0099Ø\u00AD\u00ADµõàÙÃ\u0080\u008Acg.", "8àÕ@×\u0081Áí\u000BBÑ");

    /// <summary>
    /// Immutable change record: every field is readonly and set once by the constructor, pairing a
    /// change kind, two integers, two flags, the change source and its argument object.
    /// </summary>
    private class _xxxxx_x_xx_____xx___x_x
    {
        public readonly __________x____x__xx__x.__x___x__xxxx__x_xxxxx __x_x__xx___x_xxxxxx_x_x;
        public readonly int ____x_xx_xx_x__xxx______;
        public readonly int _xxx_x______xx_xxx_xxxx;
        public readonly bool _xxx_xxx___x____xx_____x;
        public readonly bool ___xx_xxxx___xxxx__x__;
        public readonly DocumentChangeSource __xx_x_x__x___x_x_xxx___;
        public readonly __x____x_x__x__x_xxx_x__ ___x_xxx_x___xx____xxxx_;

        public _xxxxx_x_xx_____xx___x_x(__________x____x__xx__x.__x___x__xxxx__x_xxxxx kind, int firstValue,
            int secondValue,
            bool firstFlag, bool secondFlag, DocumentChangeSource action,
            __x____x_x__x__x_xxx_x__ actionArgs)
        {
            __x_x__xx___x_xxxxxx_x_x = kind;
            ____x_xx_xx_x__xxx______ = firstValue;
            _xxx_x______xx_xxx_xxxx = secondValue;
            _xxx_xxx___x____xx_____x = firstFlag;
            ___xx_xxxx___xxxx__x__ = secondFlag;
            __xx_x_x__x___x_x_xxx___ = action;
            ___x_xxx_x___xx____xxxx_ = actionArgs;
        }
    }

    /// <summary>
    /// Values are explicit, so casts to and from int keep their meaning even if the members are
    /// reordered.
    /// </summary>
    private enum _____x_xxx__xxx_x_xxx__x
    {
        _xx_xx__x_____x_______x_ = 0,

        _x_x__xx____xxxxxx___xxx = 1,
        __xxx_xx____x_x__x_x_ = 2,
        _xxxx_x___x___x_xxx_xx_x = 3,
        _x__xx_x_x__xxxxx__x__ = 4,
    }

    private enum __x___x__xxxx__x_xxxxx
    {
        _xxxx_xx_x___x_xx___xxx_ = 0,

        ___xx_xxx__xx_x_xx__x___ = 1,

        _xx__x_x_xx_xxx___xx___ = 2,

        _x___x_xx____xx__xx___ = 3,
    }

    /// <summary>
    /// Its zero member is the starting state set by the mode record's constructor.
    /// </summary>
    private enum _xx_xxxx__xx__x_xxx__xx
    {
        _____xxxxxx__x_x__xx_x = 0,

        _x___xx_xx___xxxx__x__x_ = 1,

        _x_x___xx_xxxxx_xxxx_xx_ =
            2,

        __x_x_x__xx____xxx___ = 3,

        _x_x_xxxx__xxx_xxx_xx = 4,
    }

    private enum _xxxxxx__x__x__xxx_x___x
    {
        ___xxxxxx_____x__xxx__ = 0,

        _xx___x_xx_____x__x__ = 1,

        _x_xx__x__xx_x__x__xxx_ = 2,
        _x_x____x_xxx____x_x__x_ = 3,

        _x___x_____x__x___xxx__x = 4,

        _x_x__x__xxx__xx_xxxx__x = 5,
    }
}
