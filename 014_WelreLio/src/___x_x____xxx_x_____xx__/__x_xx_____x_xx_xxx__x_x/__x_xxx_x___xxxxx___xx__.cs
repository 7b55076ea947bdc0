/*
 * Generic record of a model, two sizes and a count; all but the nullable date are fixed by the
 * constructor, and one integer is derived from the count and the first size.
 */
namespace WelreLio.___x_x____xxx_x_____xx__.__x_xx_____x_xx_xxx__x_x {
    public class __x_xxx_x___xxxxx___xx__<T> {
        public T _x_xx__x_xxxx_x__xxxxxxx {
            get;
            private set;
        }

        public CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x _xx_x_xxx_xxx___x___x_ {
            get;
            private set;
        }

        public CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x _x____xx_____xxx_xx__xx {
            get;
            private set;
        }

        public int _x__x_x____x__xxxxxx__x_ {
            get;
            private set;
        }

        public int _x__xxx_xx_xxxxx__xxx___ {
            get;
            private set;
        }

        /// <summary>
        /// Only this nullable date can be changed after construction; it starts out null.
        /// </summary>
        public System.DateTime? _xx_x__xx__x___x_x_x_ {
            get;
            set;
        }

        /// <summary>
        /// 初始化一个 <see cref="__x_xxx_x___xxxxx___xx__{T}"/> 类型的实例。
        /// </summary>
        public __x_xxx_x___xxxxx___xx__(T model, CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x firstSize, CoreFx.System.Drawing._xx_x_x___x_x_xx_xxx_x_x secondSize,
            int count) {
            this._x_xx__x_xxxx_x__xxxxxxx = model;
            this._xx_x_xxx_xxx___x___x_ = firstSize;
            this._x____xx_____xxx_xx__xx = secondSize;
            this._x__x_x____x__xxxxxx__x_ = count;
            // The count is divided by 8 in integer arithmetic before it is multiplied, so counts
            // below 8 give 0; for example, a count of 20 with first-size components 3 and 4 gives
            // 20 / 8 = 2, then 2 * 3 * 4 = 24, and any fractional product is truncated by the
            // cast.
            this._x__xxx_xx_xxxxx__xxx___ = (int)(count / 8 * firstSize._xxxxx___x__xxxx_xx___x * firstSize._xxxxxx_x___xx___xx__x__);
        }
    }
}
