/*
 * Declares nested helper types for a partial grid class: a string transform keyed by four
 * characters, five enums, and two small records that each pair an enum kind with two integers. One
 * record also carries a status from another enum, and its constructor always sets that status to
 * the enum's first member. The types share no state and need no call order.
 */
using System.IO.Compression;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    public partial class _x_x__x____xxxx_x_xx___ {
        private partial class _xxxx_xxxx_x_x___x__x_ {
            /// <summary>
            /// Each character is XORed with a mask built from the key and its position, so running
            /// the method again with the same key restores the input.
            /// </summary>
            static string _xxxxx_x__x_x_x_xxx___x(string text, string key) {
                // The key needs at least four characters or indexing throws, and their sum is cast
                // to char, so it wraps modulo 65536.
                char seed = (char)(key[0] + key[0+1] + key[0+1+1] + key[0+1+1+1]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++) {
                    // The mask is (seed + 7*i) % 255, so it stays in 0..254; for example, seed 300
                    // at i = 2 gives 314 % 255 = 59.
                    chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
                }
                return new string(chars);
            }
        }

        enum _x__x__x___x_x_x______x {
            _x__x_xxx__x_x__x__x___,
            ______x_x___xxx_x__x_x_x,
            ___xx__x__x_xxxxx__xxxx,
            _x__x_xxx__xxx__xxx__xx_,
            _xx__x_____x_x_xxx_x___,
        }

        enum ___xx____xxx__xxxx___xxx {
            _x_xx__x_x___x___x____xx,
            _x_x_x______x__xxxx__x_x,
            _x___xx_x__x____x_xxx_,
            _xx_xxx____x_xx_xxx__xx,
            ___x_x_x_xx_xxxxxx___xx_,
            _xxx__x______x___xx__xx,
        }

        private class _xx_xx_____xxxxx____xxx {
            public _x_x__x____xxxx_x_xx___._x__x__x___x_x_x______x _x____xxx_x_x_x_xx_xx_x_;
            public int  ___xx___x__x_x___x__x__x;
            public int  _xxxxxx_____x_x__xx_x_;
            public _x_x__x____xxxx_x_xx___._xxx_x_x_x__xxxxx_x_x_  ___x__x__xxxx_xx__xxxxx;

            public _xx_xx_____xxxxx____xxx(_x_x__x____xxxx_x_xx___._x__x__x___x_x_x______x kind,
                int first, int  second) {
                _x____xxx_x_x_x_xx_xx_x_ = kind;
                ___xx___x__x_x___x__x__x = first;
                _xxxxxx_____x_x__xx_x_ = second;
                ___x__x__xxxx_xx__xxxxx = _x_x__x____xxxx_x_xx___._xxx_x_x_x__xxxxx_x_x_.__xxxxx___x_x__xxxxx__xx;
            }
        }

        enum _xxx_x_x_x__xxxxx_x_x_ {
            __xxxxx___x_x__xxxxx__xx, ___xx_____xx_xxxxxx_x___, _xx_xx_xxx_xxx__xxx_x, __x_xxx______xx____x_x__, __x_x____xx___xx_xx____,
        }

        private class __x__x__xxxx_xxxxxx__x {
            public _x_x__x____xxxx_x_xx___.___xx____xxx__xxxx___xxx _x_x__xx_x_x_xxxxx;
            public int _x_x__x__x___xxxx_____x_;
            public int __x__x_x__xxx_x______x_;

            public __x__x__xxxx_xxxxxx__x(_x_x__x____xxxx_x_xx___.___xx____xxx__xxxx___xxx kind, int first,
                int  second) {
                _x_x__xx_x_x_xxxxx = kind;
                _x_x__x__x___xxxx_____x_ = first;
                __x__x_x__xxx_x______x_ = second;
            }
        }

        enum _xxx____xx_xx__xx_xx__x_ {
            _x_xxxxxxxx_xxx_xxx_x_x, _xxxxx__x_xxxxx_x_xxxx_, ___x_xx_x__xxx__x__xxx__, _xxxxxxx__x_x__xxx_xx_x_,
        }

    }
}
