/*
 * Keeps four edge offsets, set to 5, 15, 0, 0 by the constructor, and passes them to a base-class
 * member each time they are set. A size change also sets a flag on that member and passes it 0.
 */
using Ixlerio._xx___________x__xx.__x_x_xx_x_x_x_xx__x;
using Ixlerio._x_xxx__xxx___x_x.wrappers;
using SkiaSharp;
using WelreLio._xx_x______xxxx_x_x.__xx_x_x__x;
using WelreLio._xxxx__x_x_xx_xx.__x_x_xxx_x___x__;
namespace Ixlerio._x_xxx__xxx___x_x {
    public class __x_____xxxxxx_x__x_xx : __xxxx_x_xx___xxx_x_ {
        /// <summary>
        /// These four fields hold the last offsets given to the override, so ApplyOffsets always
        /// sends the latest values.
        /// </summary>
        private int _left;
        private int _top;
        private int _right;
        private int _bottom;
        public __x_____xxxxxx_x__x_xx(IIxlerioWrapperView view)
            : base(view) {
            __xxx__x___xx__x___x_x__.__x_x_x___xxxxx_____x___ = __xxx__x___xx__x___x_x__._x__x___xxx_xx___x__x_x_;
            view.___x_____x_xxxx___x____();
            _xxxx_x_____xx_xxx____xx(5, 15, 0, 0);
        }
        public override void _x_xxxxxx____xxx___xxx_(int width, int height) {
            base._x_xxxxxx____xxx___xxx_(width, height);
            _xx____x__x_xx_xx__x_x_._xxx____xx__xxxxx_x__x = true;
            _xx____x__x_xx_xx__x_x_._____x__xxx__xxx_x_xxx__(0);
        }
        public override void _xxxx_x_____xx_xxx____xx(int left, int top, int right, int bottom) {
            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;
            ApplyOffsets();
        }
        private void ApplyOffsets() {
            // If that member is null, the offsets are only stored here, but the call below still
            // runs.
            _xx____x__x_xx_xx__x_x_?._x____x__x_x_x_xx_____xx(_left, _top, _right, _bottom);
            _xxxxx_x__xx_xxx_x____();
        }
    }
}
