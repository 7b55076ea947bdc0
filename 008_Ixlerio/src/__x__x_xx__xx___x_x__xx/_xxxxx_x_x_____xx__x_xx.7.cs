/*
 * Declares the private record types and enumerations nested inside a partial class. The first
 * record pairs a kind with a start and a length, and also holds a state. The second record pairs a
 * different kind with a position and a start. Each enumeration supplies the value set for one of
 * those fields.
 */
namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public partial class _xxxxx_x_x_____xx__x_xx
    {
        private class _xx_x__xx_xx___x_xx_x__x
        {
            public __x__x_x_x_x___x__xx_x_x _______xx_xx_xx_xx___xx_;
            public int _xx_x__xxx_xxx___xx;
            public int _x_x____x____xxxxxxx_x_;
            public ____x_x____xx___x______x ___xx_x___xx_xx_xxxxx;

            /// <summary>
            /// Stores kind, start and length exactly as given, with no range checks, so a negative
            /// or zero length is accepted.
            /// </summary>
            public _xx_x__xx_xx___x_xx_x__x(__x__x_x_x_x___x__xx_x_x kind, int start, int length)
            {
                _______xx_xx_xx_xx___xx_ = kind;
                _xx_x__xxx_xxx___xx = start;
                _x_x____x____xxxxxxx_x_ = length;
                // The state is always set here to the first member of its enum, whatever arguments
                // are passed.
                ___xx_x___xx_xx_xxxxx = ____x_x____xx___x______x._xxx____xx_xx_x_xx____x_;
            }
        }

        private class ___xxx_xx_x___x_x____xxx
        {
            public ___xx__x__x____xx_xxxx_x _x_x___xxx____xx__x_xx__;
            public int __xxx___x_xx___xxx_x_x_x;
            public int _xxxx_xxxxx____xx_xx_x_;

            /// <summary>
            /// Stores kind, position and start unchanged, without validating either number.
            /// </summary>
            public ___xxx_xx_x___x_x____xxx(___xx__x__x____xx_xxxx_x kind, int position, int start)
            {
                _x_x___xxx____xx__x_xx__ = kind;
                __xxx___x_xx___xxx_x_x_x = position;
                _xxxx_xxxxx____xx_xx_x_ = start;
            }
        }

        /// <summary>
        /// Five possible states for the first record. Its constructor always starts from the first
        /// of them.
        /// </summary>
        private enum ____x_x____xx___x______x
        {
            _xxx____xx_xx_x_xx____x_,
            ___xx__x_x_xxxxxxx_x__,
            __xxx__xx_xxxxx___x_,
            _x_x_x_x_x_xxx_xxx__x__,
            __x___xxx____x___x____xx,
        }

        private enum ____xx_x_xx_x______x_xxx
        {
            __x_____x_____x_xxxxx,
            __xxx_xxx____x__x____xx_,
            ___xxx__xxxxx_xxxx_xx_xx,
            _x___xxxxxxxx___xx_x_,
        }

        /// <summary>
        /// Kinds used by the second record.
        /// </summary>
        private enum ___xx__x__x____xx_xxxx_x
        {
            __x_x__xxxx___xx__x_____,
            __xx___x_xxx_xxxxxx___x_,
            __x_xx_xxx_xx_x_x__xx___,
            __x___xx_xx_xx_x_xxxx,
            ___x_x_x__xxxx_xxxxxxxx_,
            ___xxxx_x__xx____x_____,
        }

        /// <summary>
        /// Kinds used by the first record.
        /// </summary>
        private enum __x__x_x_x_x___x__xx_x_x
        {
            _xxxxx____x_xx________x_,
            _x_xxx_xx_xxxx_xx_xxxx__,
            _____x____x__xx_xx__xxx_,
            _x____x_xxxx__x_xxxx__xx,
            _xxxxx__x_x__x__xxxxx__,
        }
    }
}
