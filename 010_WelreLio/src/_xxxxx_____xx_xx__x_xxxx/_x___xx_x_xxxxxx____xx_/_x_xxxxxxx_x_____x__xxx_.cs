/*
 * Recomputes stage timing fields, and every update ends by calling the same refresh method. It
 * turns a float into a date offset from a stored date, rescales a stored value when a rate
 * changes, or resets a value to a quarter of another.
 */
using System;
using System.Linq;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx._x___xx_x_xxxxxx____xx_{
    public partial class _x_xxxxxxx_x_____x__xxx_ : IStageController{
        bool _x__xx__x_xx_xxxx____x_x(Guid __x____x__xx__xx_xxx__)
        {
            // SingleOrDefault throws if more than one entry shares the id, and no match returns
            // false.
            var by = _x__xxx_xxxxx_x___xxx__.SingleOrDefault(__x__xxx_x___xxxx___xx_ => __x__xxx_x___xxxx___xx_._xx__x_x_x_x___xx___x___.__xxx_x_xx___x_x_x_x__xx == __x____x__xx__xx_xxx__);
            return by != null && by._xx__x_x_x_x___xx___x___._xx___x__x__xx_x_xx___;
        }

        void _xx_x_x____x__xxx___x(float _x_xxx__xxxxxxxxx____xx_)
        {
            DateTime @as;
            // .Value throws when the nullable id is empty, and a flagged entry adds the 1440
            // argument.
            if (_x__xx__x_xx_xxxx____x_x(_xxx__xxx_xx___x_x__x_xx.Value))
            {
                @as = __x_xx_x_x_xxxxxx__xx_x(_x_xxx_xxxxx__xxxx_xxx_(_x_xxx__xxxxxxxxx____xx_), 1440);
            }
            else
            {
                @as = __x_xx_x_x_xxxxxx__xx_x(_x_xxx_xxxxx__xxxx_xxx_(_x_xxx__xxxxxxxxx____xx_));
            }

            ___x_x___xxxx_xx__xxx__ = @as - __x___xxxx___xxx___xx__;
            __x__xx_xx_xxxxx_xx_x__x = new Guid?(_xxx__xxx_xx___x_x__x_xx.Value);
            ____xxx___x____x_x_x_x__();
        }

        void __x_x_x___xxx_xxx__x___(double __x_x___xxxxx__x_x___xx_, float _x_xxx_x______x__xxxx_xx)
        {
            double @as = _x_x___xx___xx_xx__x__x_;
            _x_x___xx___xx_xx__x__x_ = __x_x___xxxxx__x_x___xx_;
            // Example: if the rate goes from 2 to 4 this gives 1, and with a float 8 above the
            // stored one, 8/4 = 2 is subtracted.
            double by = _x_x___xx___xx_xx__x__x_ / @as - 1d;
            double @do = _x_xxx_x______x__xxxx_xx - ____x__xx_x__xx_x_x__x_x;
            __x_xx_xx_xxxx_____xx___ -= by * @do / _x_x___xx___xx_xx__x__x_;
            ____xxx___x____x_x_x_x__();
        }

        public void __x_x__x_xx__xx_xxx__x_x()
        {
            // Example: a source value of 8 stores 2.
            ____x__xx_x__xx_x_x__x_x = __x___x________x_x_xxxxx._x__xxx_x_xx___x___xxxx * 0.25f;
            ____xxx___x____x_x_x_x__();
        }
    }
}
