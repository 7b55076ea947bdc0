/*
 * Stores four edge values and passes them on to a member inherited from the base class. The
 * constructor sets the starting values to 5, 15, 0, 0. The size override calls the base class's
 * version first and then configures that same member.
 */
namespace Ixlerio._xxxx_x___xxx_x__x_xx_xx;

public class __x__x__xx__x_xxx_x_xx_x : ___xx_xxxx_xxx_xx_x_x
{

    private int _left, _top, _right, _bottom;

    public __x__x__xx__x_xxx_x_xx_x(IIxlerioWrapperView wrapperView) : base(wrapperView)
    {
        __xxx__xx_x_xxxxxxx_x__x.______x__xx_x_x___xxx__x = __xxx__xx_x_xxxxxxx_x__x._x_xx_x___x__x___xxx_x__;
        wrapperView._xxx_____xxxxx____xxxxx_();
        // Calls the override below, so the four fields hold these values once construction
        // finishes.
        _x_x__x_xx___x__x___(5, 15, 0, 0);
    }

    public override void _x__xx__x__x_xxx___xx___(int width, int height)
    {
        base._x__xx__x__x_xxx___xx___(width, height);
        _xx_____x__xxxx_x_xxxx_.___x_xx_xxxx_____x_x_x = true;
        _xx_____x__xxxx_x_xxxx_._x__xx__x_xxxx______xxx(0);
    }

    public override void _x_x__x_xx___x__x___(int left, int top, int right, int bottom)
    {
        _left = left;
        _top = top;
        _right = right;
        _bottom = bottom;

        ApplyInsets();

    }

    private void ApplyInsets()
    {
        // The null-conditional call skips the hand-off when the member is null. The fields keep
        // their values either way, and the next line still runs.
        _xx_____x__xxxx_x_xxxx_?.__x_xxx_x_x_x_x_x__xx(_left, _top, _right, _bottom);
        __xxxx_xxxx____xx_xx_x_();
    }
}
