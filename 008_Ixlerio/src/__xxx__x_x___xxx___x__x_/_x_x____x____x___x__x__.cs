/*
 * Stores four edge values and sends them to a member object through ApplySpacing, then calls an
 * inherited method. The constructor sets a shared value, calls the view, and seeds the edges with
 * 5, 15, 0, 0. The size override runs the base version first, then sets a flag and passes 0 to
 * that member.
 */
using CalsaVia;

namespace Ixlerio.__xxx__x_x___xxx___x__x_ {
    public class _x_x____x____x___x__x__ : _xx_x_______xx_xxxxxxxx {

        /// <summary>
        /// Holds the last values passed to the four-argument override, so ApplySpacing can resend
        /// them.
        /// </summary>
        private int _left;
        private int _top;
        private int _right;
        private int _bottom;

        public _x_x____x____x___x__x__(IIxlerioWrapperView view) : base(view) {

            ____x_x_xx_xxxxx____x_xx.___x__xxx____x__x_x_xxx_ = ____x_x_xx_xxxxx____x_xx._x_x_x____x__x_xxxx____;

            view._x_x_xx_x____x__xx___x_x();
            _xx____xxx__xxx_xx__x_x_(5, 15, 0, 0);
        }


        public override void __x_x___x___x_xxxx____xx(int width, int height) {
            base.__x_x___x___x_xxxx____xx(width, height);
            _____x_xxx_xx______xx_.__xx_x_xxx_x_x_xx_xx____ = true;
            _____x_xxx_xx______xx_.____x__xxxx___xx___x__(0);
        }

        public override void _xx____xxx__xxx_xx__x_x_(int left, int top, int right, int bottom) {
            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;
            ApplySpacing();
        }

        private void ApplySpacing() {
            // If the member is null, the null-conditional call is skipped, but the next line still
            // runs.
            _____x_xxx_xx______xx_?._x_x__xxxx_____x_xxx___(_left, _top, _right, _bottom);
            __x_xxxxxx___x___x_x___();
        }
    }
}
