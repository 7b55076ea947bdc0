/*
 * Declares private nested types inside the partial model class. The types are two small holders
 * that each pair a kind value with two integers, plus four enums. The first holder also has a
 * second enum field, which its constructor sets to that enum's first member, so callers change it
 * only after construction.
 */
namespace Ixlerio.___xxx________xx_xxx___
{
    public partial class _xxx_xx__x_x_xx__x_
    {
        private class _xx___xx_x___x__xxxx__x_
        {
            public _xx_xxxxx____xxxxx_xx__x __xxx__xx__x_x____xxx__x;
            public int _x_x___xx__xxx_x_x;
            public int ____xx_____x_xxxxx__x_xx;
            public __xxx_x___x_________x__x ___x______xx___xx_x__xxx;

            /// <summary>
            /// Only the kind and the two integers come from the caller; the last field starts at
            /// its default member.
            /// </summary>
            public _xx___xx_x___x__xxxx__x_(_xx_xxxxx____xxxxx_xx__x kind, int first, int second)
            {
                __xxx__xx__x_x____xxx__x = kind;
                _x_x___xx__xxx_x_x = first;
                ____xx_____x_xxxxx__x_xx = second;
                ___x______xx___xx_x__xxx = __xxx_x___x_________x__x._____x__xx__x__x_xx____x;
            }
        }

        private class __x__x___x_x_xx__xx_xxx_
        {
            public __xx____xxxxx_xxxxx_xxx __x____xx__x___xxx_xxx;
            public int _xxxxx__x__xx__xx_x_x_xx;
            public int _____x__xxx_x___x___x_xx;

            /// <summary>
            /// Copies the kind and both integers as given, without checks.
            /// </summary>
            public __x__x___x_x_xx__xx_xxx_(__xx____xxxxx_xxxxx_xxx kind, int first, int second)
            {
                __x____xx__x___xxx_xxx = kind;
                _xxxxx__x__xx__xx_x_x_xx = first;
                _____x__xxx_x___x___x_xx = second;
            }
        }

        /// <summary>
        /// Six members, used as the kind of the second holder.
        /// </summary>
        private enum __xx____xxxxx_xxxxx_xxx
        {
            _xxxxx___x_xx__x_xx_xxxx,
            ___xxxx__xx_xxxxx__xx_x,
            __x___xx__x___x_xxx__x_,
            ______xxxxxxxxx__x_x____,
            _xxxxxx__xx_x_x_x,
            _xx_xxx_x_x___x_xx__xxx
        }

        private enum __xxx_x___x_________x__x
        {
            _____x__xx__x__x_xx____x,
            _x_xx__x__x_xxx__x_x__x,
            __x_xx___xx___x_xx_x___x,
            __xxx___xxxxxx__x____xxx,
            __xx_x_x___xxx___x_xxxxx
        }

        private enum _xx_xxxxx____xxxxx_xx__x
        {
            ___x_x__x_x_xx__x__x_x,
            _xxxxx__xx_x__xxxx_x_x_x,
            ___xx__x__xx_xx__x_,
            __x_x_xxxxx_x__xxxxx_x_,
            _xx_x_x__x__x____xx_x_x
        }

        private enum _xxx__x_______xx__xx_xx
        {
            __x_x_x__xxxxx___x_x_x_x,
            __x_x___xx__xx__xx_____x,
            _x_xxx___x___xxx_x___xxx,
            __x__x______x__xxx____xx
        }
    }
}
