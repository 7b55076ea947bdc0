/*
 * Keeps four edge spacing values and applies them to a member object each time they are set,
 * starting at 5, 15, 0, 0 from the constructor; the size override also sets a flag on that member.
 */
using CalsaVia.Source.Model;


namespace Ixlerio._x___x_x____x___x____x__
{
    public class _x_____x_xxxx__x_x__ : __x_xx_xxxxxxxx_xxxxxxx
    {
        private int _left, _top, _right,

            _bottom;

        public _x_____x_xxxx__x_x__(IIxlerioWrapperView view)
            : base(view)
        {
            __x__x_____xx_xxx__x____._x___x___x_xx______xx_ =
                __x__x_____xx_xxx__x____.___x_____x_xxxx__x___xxx;

            view.________xxx_x___x___x_x_();

            // This calls the override below, so the fields hold left 5, top 15, right 0 and bottom
            // 0 once construction ends.
            __x__x_xx_xxxxxxx______x(5, 15, 0, 0);
        }

        public override void _____xx___x_xxxxx___x(int width, int height)
        {
            base._____xx___x_xxxxx___x(width, height);

            __xx_xxxx_x_xxx_x_x_x_x_.____xx_xxxx_xx_xxxxxxx = true;

            __xx_xxxx_x_xxx_x_x_x_x_._xx_xxxx___x__xx(0);
        }

        public override void __x__x_xx_xxxxxxx______x(int left, int top,
            int right, int bottom)
        {
            _left = left;

            _top = top;

            _right = right;

            _bottom = bottom;

            ApplySpacing();
        }

        private void ApplySpacing()
        {
            // When the member is null, the values remain only in the fields, but the call after
            // this still runs.
            __xx_xxxx_x_xxx_x_x_x_x_?._____xxxxx_x__xxxxxxx(
                _left, _top, _right, _bottom);

            _x______xxx___xxxxxxx___();
        }
    }
}
