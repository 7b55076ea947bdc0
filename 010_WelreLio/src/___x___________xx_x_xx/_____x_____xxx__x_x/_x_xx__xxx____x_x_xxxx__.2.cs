/*
 * Converts between a position and a time and keeps a zoom factor and an offset for the stage,
 * calling the same update method after each change. Moving to a position works out a target time,
 * stores its difference from a base time and records the current id.
 */
using System;
using System.Linq;
using WelreLio._xx__xx__xxxx_xxxxx_xxx_;

namespace WelreLio.___x___________xx_x_xx._____x_____xxx__x_x
{
    public partial class _x_xx__xxx____x_x_xxxx__ : IStageController
    {
        bool __x_xx_xxxxxx__x_x____(Guid id)
        {
            // SingleOrDefault throws if more than one entry has this id; if there is none, the
            // method returns false.
            var match = __x__x__x_x__xxx__x_x_x
                .SingleOrDefault(entry => entry._x__xx_xxx__x_x___x__x__.__x__xx__x__xx_xxxx__xx_ == id);

            return match is not null && match._x__xx_xxx__x_x___x__x__._xxxx_xxx_xx_xxxxxx_xxx_;
        }


        void _x_x___xxx__xx__x____x_x(Single position)
        {
            var target = default(DateTime);

            // When the current id's entry has the flag set, the target time is worked out with
            // 1440 as an extra argument.
            if (__x_xx_xxxxxx__x_x____(__xx__x__xx_x_xxxxx_x__x!.Value))
                target = ___x_xxxxx_x_x__x_x__x_x(_x_xx__x_x__x_x___xx___(position), 1440);
            else
                target = ___x_xxxxx_x_x__x_x__x_x(_x_xx__x_x__x_x___xx___(position));

            _xx__xx_x_xxxx____x__x__ = target - ______x_xxx____xxxxxx;
            ___xxxx_x_xxx_xx_xxx_x = __xx__x__xx_x_xxxxx_x__x!.Value;
            _x__x_xxxx_xxx__xxxxxxx_();
        }

        void _xx_x___xx_x________x__x(Double newScale, Single anchor)
        {
            var previousScale = __xxxxxxxxx_x_x_xxxx__x;
            __xxxxxxxxx_x_x_xxxx__x = newScale;
            // Example: going from zoom 1 to 2 with the anchor 100 units from the reference gives a
            // ratio of 1, so the offset drops by 1 × 100 / 2 = 50.
            var ratio = __xxxxxxxxx_x_x_xxxx__x / previousScale - 1;
            var distance = anchor - _xx_____x_x_x__xx_x_xxxx;
            _x_____x__xxxxx__xx_x___ -= ratio * distance / __xxxxxxxxx_x_x_xxxx__x;
            _x__x_xxxx_xxx__xxxxxxx_();
        }

        public void ___xxxx__x___x__x_xxx___()
        {
            // Puts the reference point a quarter of the way across, then redraws.
            _xx_____x_x_x__xx_x_xxxx = _xxxx_xxxxx_x___xx_xxx_x._x_xxx_xxx_x_x_x___xxx_ * 0.25f;
            _x__x_xxxx_xxx__xxxxxxx_();
        }
    }
}
