/*
 * Subclass that stores four edge offsets, starts them at left 5, top 15, right 0 and bottom 0, and
 * pushes them on through ApplyInsets each time the overriding method receives new values.
 */
using _xx__x___x__xxx__x_xxx_;
using _xx__xx__xxxxx__xxx_xx___xx;
using _xx___xx_x__xx_x__xx__x._xxx_xxx___x_xx_x_xxx__x;
using _xx___xx_x__xx_x__xx__x;
using Ixlerio._xx___x_xx____x_xx___;
using _xx_x____x__x_x______x_xx._xxx_x_x_xx_x___xx_x_xx;
using _xx_x____x__x_x______x_xx._x___x_x__x________xx;
using _xx__x_xxxxx__x_xx_xx_;
namespace Ixlerio._xx__xx___x___xx__x_xx_x;

public class __xx_xx__xx_x_xxx_xx_x__ : ___xxx___x__xx___xx_xx_x
{
    private int _left;
    private int _top;
    private int _right;
    private int _bottom;
    
    public __xx_xx__xx_x_xxx_xx_x__(IIxlerioWrapperView wrapperView) : base(wrapperView)
    {
        _xx___xx_x__xx_x__xx__x._xxx_xxx___x_xx_x_xxx__x = _xx___xx_x__xx_x__xx__x._x__x_xx_x__xxxx_xxxx__x;
        wrapperView._x_xxx_____xx___xx_x___x();
        // Dispatches to the override below, so the four fields are stored and applied before the
        // constructor returns.
        _x__xx_xxxxx_xxxx_x__xx_(5, 15, 0, 0);
    }

    public override void _x_x_xxx_xxxxxx_x(int width, int height)
    {
        base._x_x_xxx_xxxxxx_x(width, height);
        _xxxxxxx__x_xx__xxxxx_x_._xxx_________xx_xx_____x = true;
        _xxxxxxx__x_xx__xxxxx_x_._xx__x__xxxxx_xx___x_x(0);
    }

    public override void _x__xx_xxxxx_xxxx_x__xx_(int left, int top, int right, int bottom)
    {
        // Kept in fields so ApplyInsets can pass the same four values again.
        _left = left;
        _top = top;
        _right = right;
        _bottom = bottom;
        ApplyInsets();
    }

    private void ApplyInsets()
    {
        // When the member is null, the null-conditional skips only this call, and the next call
        // still runs.
        _xxxxxxx__x_xx__xxxxx_x_?._x_x_xxxxx_x__xx_x_x(_left, _top, _right, _bottom);
        __xxxxxx__xxxxx___xx_xxx();
    }
}
