/*
 * Updates shared stage timing fields from a rotation rate, a speed change with roll, or a reset of
 * the roll reference, and each path ends by calling _x_xxx____xxx_x____xx__x() once the fields are
 * written.
 */
using System;
using WelreLio._xx___________xx_xx;

namespace WelreLio._x______xxxx_x_x__x_xx_.____x_x_xxx_xx_xxx___x_
{
    public partial class _xxxx_xx_xxxx__x___x_xx_ : IStageController
    {
        private void ___xx__x_xx_xx__x_____x_(Single degreesPerSecond)
        {
            DateTime targetTime;
            if (_xxx__x__xxxxx____xx___(____xx____x_x__x__x____.Value))
            {
                targetTime = _x_xx__x_x__x____xx_xx(_x_x___x_x_xx_xx__x__x(degreesPerSecond), 1440);
            }
            else
            {
                targetTime = _x_xx__x_x__x____xx_xx(_x_x___x_x_xx_xx__x__x(degreesPerSecond));
            }
            // Keeps the span from __x_x__x____xxx_xx_x__x_ to the computed target, together with
            // the value that chose the branch.
            _______xxxxx___x__x_x_xx = targetTime - __x_x__x____xxx_xx_x__x_;
            __xxxx_x___xxx__xx_x_xxx = ____xx____x_x__x__x____.Value;
            _x_xxx____xxx_x____xx__x();
        }

        private void ___xx___x_x__xx_x__xxxx(
            Double speed,
            Single roll
        )
        {
            Double previousSpeed = _x________xxx_x__xx_x_;
            _x________xxx_x__xx_x_ = speed;
            Double speedRatioChange = _x________xxx_x__xx_x_ / previousSpeed - 1;
            Double rollOffset = roll - _xx_x_xxx_xxx____x___xx_;
            // Example: speed 2 to 4 gives ratio change 1, and roll 10 against reference 4 gives
            // offset 6, so the field drops by 1*6/4 = 1.5.
            _xxxxx__xx__x____x_xx__ -= speedRatioChange * rollOffset / _x________xxx_x__xx_x_;
            _x_xxx____xxx_x____xx__x();
        }

        public void _xx_x____xx_x__x__xx____()
        {
            _xx_x_xxx_xxx____x___xx_ = __xxx_x_xx___xxxx_xxx__x.__x__xxx_xxx___x___xx_ * 0.25f;
            _x_xxx____xxx_x____xx__x();
        }
    }
}
