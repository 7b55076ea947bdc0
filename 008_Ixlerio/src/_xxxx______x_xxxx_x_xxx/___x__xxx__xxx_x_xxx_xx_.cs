/*
 * Subclass of _x_xxx_x__x___x___x__x_x that keeps four edge values in fields and forwards them
 * through ApplySpacing. The constructor seeds them with 5, 15, 0, 0.
 */
namespace Ixlerio._xxxx______x_xxxx_x_xxx
{
    public class ___x__xxx__xxx_x_xxx_xx_ : _x_xxx_x__x___x___x__x_x
    {
        private int _left;
        private int _top;
        private int _right;
        private int _bottom;

        public ___x__xxx__xxx_x_xxx_xx_(IIxlerioWrapperView wrapperView) : base(wrapperView)
        {
            ______xx__x_x___xx__.__xx__x_x__xx__x_____x = ______xx__x_x___xx__.__xx__xxx_xxx__x_x_x_xx_;
            wrapperView._xxxxxxxx__x__x_____xx__();
            // Runs the override below during construction, so the fields hold left 5, top 15,
            // right 0, bottom 0 and are applied at once.
            _xx_x___x__xx__xxx__x_xx(5, 15, 0, 0);
        }

        public override void ____x_____xxx__x_xx_x__(int width, int height)
        {
            base.____x_____xxx__x_xx_x__(width, height);
            __xx_x_xxxxxxxx_______xx.___x___xx_xx__x_x____xx_ = true;
            __xx_x_xxxxxxxx_______xx._x______x_xx___xx_xx____(0);
        }

        public override void _xx_x___x__xx__xxx__x_xx(
            int left,
            int top,
            int right,
            int bottom)
        {
            // All four fields are stored before ApplySpacing, because it reads the fields rather
            // than the parameters.
            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;

            ApplySpacing();
        }

        private void ApplySpacing()
        {
            // If __xx_x_xxxxxxxx_______xx is null, the null-conditional call is skipped, but
            // _____xx_x_x_x__xx_x___ still runs.
            __xx_x_xxxxxxxx_______xx?._xxx_xxxxx_xx_____x_xxx_(
                _left,
                _top,
                _right,
                _bottom
            );
            _____xx_x_x_x__xx_x___();
        }
    }
}
