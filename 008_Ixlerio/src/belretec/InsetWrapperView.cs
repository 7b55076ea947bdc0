/*
 * Stores four edge offsets and passes them on to a member inherited from the base class each time
 * they are set. The constructor runs after the base constructor, then calls the overridden
 * four-argument method with 5, 15, 0, 0. Those values are therefore stored and applied before
 * construction ends.
 */
namespace Ixlerio.belretec
{
    public class InsetWrapperView : __x__x____xxx_x__x__xxx
    {
        private int _left;

        private int _top;

        private int _right;

        private int _bottom;

        public InsetWrapperView(
            IIxlerioWrapperView wrapperView) : base(wrapperView)
        {
            __xx________xxx___x____.__xx_x__x_x___xxxxx____ =
                __xx________xxx___x____.____x____xx____x_xx_x_xx;

            wrapperView.__x_x_x_x_x_xxxx_xxxxx_();

            _xx_xx_x_xxxx_x____x__xx(
                5, 15, 0, 0);
        }

        public override void ____xx_xxx_____________(
            int width,
            int height)
        {
            // The base version runs first, then a flag and a zero value are set on the same member
            // that receives the offsets.
            base.____xx_xxx_____________(width, height);
            __xx_x_xxx_____xxx_x._x_x_xx__x__xxxx___xx_x = true;
            __xx_x_xxx_____xxx_x._xxxx__xx_xx_xx_____x__x(0);
        }

        public override void _xx_xx_x_xxxx_x____x__xx(
            int left,
            int top,
            int right,
            int bottom)
        {
            // The values are kept in fields because ApplyInsets takes no arguments and reads them
            // from there.
            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;
            ApplyInsets();
        }

        private void ApplyInsets()
        {
            // When that member is null, the null-conditional call skips passing the offsets, but
            // the call below still runs.
            __xx_x_xxx_____xxx_x?._x_x________xx__x_xx__x_(
                _left,
                _top,
                _right,
                _bottom);

            ____xx__x___x__xxx_____x();
        }
    }
}
