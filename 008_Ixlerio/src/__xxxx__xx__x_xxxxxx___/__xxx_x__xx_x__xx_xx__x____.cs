/*
 * Declares the nested helpers of a partial class: a static string transform, two small holders for
 * an enum value and two integers, and four enums whose members count up from zero.
 */
namespace Ixlerio.__xxxx__xx__x_xxxxxx___;

public partial class __xxx_x__xx_x__xx_xx__x_
{
    private partial class _x_x___xxxx___x__xxx_x
    {
        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, truncated to a char, then
        /// XORs each character with (seed + 7 × index) mod 255, since % binds tighter than ^. For
        /// example, seed 10 at index 2 gives 24. A key shorter than four characters throws
        /// IndexOutOfRangeException. Running the output through again with the same key gives back
        /// the input.
        /// </summary>
        private static string _x_xx____xx_x__x___x(string _x__xxxx_xxxxxxx_x___xxx, string __x_x__x__xx__xxxxx__x__)
        {
            char seed = (char)(__x_x__x__xx__xxxxx__x__[0] + __x_x__x__xx__xxxxx__x__[1] +
                               __x_x__x__xx__xxxxx__x__[2] + __x_x__x__xx__xxxxx__x__[3]);
            char[] chars = _x__xxxx_xxxxxxx_x___xxx.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
    }

    private class __x_x__xxx__x_x_xx_x_x_
    {
        public _xx_x__x_xx__x____x_x_x _xx___x_xx_x_xx___xx;
        public int _xx___x__x_xx_xx___x_x_;
        public int __x_xx_x__xx__xx__xxx___;
        public __xx_x_x_xxxx__x__x___x_ __x_xxxx__x__x__xxx_xx__;

        public __x_x__xxx__x_x_xx_x_x_(_xx_x__x_xx__x____x_x_x _xx_x__x_x_xxxx__xx_,
            int _xx___x_x_xx__x_x_x___x, int _____x__x_xx_xxx__x___x_)
        {
            _xx___x_xx_x_xx___xx = _xx_x__x_x_xxxx__xx_;
            _xx___x__x_xx_xx___x_x_ = _xx___x_x_xx__x_x_x___x;
            __x_xx_x__xx__xx__xxx___ = _____x__x_xx_xxx__x___x_;
            // The state field always starts at the enum's zero member, whatever arguments are
            // passed.
            __x_xxxx__x__x__xxx_xx__ = __xx_x_x_xxxx__x__x___x_.___x___xx_xx___x__x__x;
        }
    }

    private class _xx__xxxx_xxxxx_xx_xx_x
    {
        public _xxxxxxx__xx_x_x_x__x_x_ _x_xx_x____x__xx_x_xx_;
        public int __x_x__x_x__xxx_xx_xxx;
        public int __xx___xx_x_xxx__xx_xxx;

        public _xx__xxxx_xxxxx_xx_xx_x(_xxxxxxx__xx_x_x_x__x_x_ _xx__xxx_x_xx_x_x_xxx_x_,
            int ___xxxx_xxxxx_xx_x_xx_, int _xx___x_x_xx__x_x_x___x)
        {
            _x_xx_x____x__xx_x_xx_ = _xx__xxx_x_xx_x_x_xxx_x_;
            __x_x__x_x__xxx_xx_xxx = ___xxxx_xxxxx_xx_x_xx_;
            __xx___xx_x_xxx__xx_xxx = _xx___x_x_xx__x_x_x___x;
        }
    }

    /// <summary>
    /// Each member is the previous one plus one, so the values run 0 to 5 with no gaps, and
    /// inserting a member shifts every later value; the three enums below follow the same rule.
    /// </summary>
    private enum _xxxxxxx__xx_x_x_x__x_x_
    {
        _x_x_x___________x___ = 0,
        __xx_x_x_xxx__x____x__ = _xxxxxxx__xx_x_x_x__x_x_._x_x_x___________x___ + 1,
        __x_xxx___xxx__xx____x_ = __xx_x_x_xxx__x____x__ + 1,
        _x_x_xxxxx___x__x___x_ = __x_xxx___xxx__xx____x_ + 1,
        ___xxxxx_x_____x__x_ = _x_x_xxxxx___x__x___x_ + 1,

        _x___x___xx_xx_xx_x_xx_x = ___xxxxx_x_____x__x_ + 1
    }

    private enum _xxx_x_xx__xxxxx_xx_x___
    {
        _xx_x__x_x___xx__x_x_ = 0,
        __xx__xxxx__x_x_xxxx_ = _xxx_x_xx__xxxxx_xx_x___._xx_x__x_x___xx__x_x_ + 1,
        ____x___xx_xxxx_xxx_x__ = __xx__xxxx__x_x_xxxx_ + 1,
        _x___xx__xx___x_xx_____x = ____x___xx_xxxx_xxx_x__ + 1
    }

    private enum __xx_x_x_xxxx__x__x___x_
    {
        ___x___xx_xx___x__x__x = 0,
        _xxxx__x_____x_x__x_x_ = __xx_x_x_xxxx__x__x___x_.___x___xx_xx___x__x__x + 1,
        _xxxx_x_xx__xxxx______ = __xx_x_x_xxxx__x__x___x_._xxxx__x_____x_x__x_x_ + 1,
        __xx__x_xx_xx_xxx__x____ = _xxxx_x_xx__xxxx______ + 1,
        ___xx_xx______x_xx___x__ = __xx__x_xx_xx_xxx__x____ + 1
    }

    private enum _xx_x__x_xx__x____x_x_x
    {
        __x__x_x_x_xx____xx____x = 0,
        _x___xx_x__xxxxx_xxxx__ = _xx_x__x_xx__x____x_x_x.__x__x_x_x_xx____xx____x + 1,
        _xxxx_x_xx_xx_xx_xxxxxx_ = _xx_x__x_xx__x____x_x_x._x___xx_x__xxxxx_xxxx__ + 1,
        ___xxx____xx_xx_x_xxxx__ = _xxxx_x_xx_xx_xx_xxxxxx_ + 1,
        _x_x__xx_x_x___x__xx____ = ___xxx____xx_xx_x_xxxx__ + 1
    }
}
