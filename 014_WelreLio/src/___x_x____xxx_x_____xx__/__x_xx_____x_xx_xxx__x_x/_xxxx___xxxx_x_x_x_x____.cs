/*
 * Mutable generic container that pairs a value with a flag, a size and an integer; it does no work
 * of its own and every property can be set freely.
 */
using CoreFx.System.Drawing;

namespace WelreLio.___x_x____xxx_x_____xx__.__x_xx_____x_xx_xxx__x_x {
    public class _xxxx___xxxx_x_x_x_x____<T> {
        public T ____x__x_xxxx_x__xx_xx_x {
            get;
            set;
        }

        public bool __xxxxx__x__x_xx____xx {
            get;
            set;
        }

        public _xx_x_x___x_x_xx_xxx_x_x ____x_xxxxx___x__x____xx {
            get;
            set;
        }

        public int ___x_x__xx___xx_x_x_xx_ {
            get;
            set;
        }
    }
}
