/*
 * Wraps a view, storing four edge values that start as left 5, top 15, right 0, bottom 0 and
 * passing them on each time they are set; resizing also sets a flag and makes a call with zero on
 * the same shared member.
 */
using WelreLio._xx_x____x______xxx;
using static Ixlerio._xxx_x_xxx__x_x_____x___._xx__xx_xx_xxx_____x;
namespace Ixlerio._x_xx___x_xxx_x_x___xxx_;

public class ______xx_x__x_xx__x___xx : __xxxx_x____xxx____x__
{
    private int _left;

    private int _top;

    private int _right;

    private int _bottom;

    public ______xx_x__x_xx__x___xx(IIxlerioWrapperView view)
        : base(view)
    {
        _x_x__x_____xxxx_x_x____._xxxxx_x__xx_xxx_x_x = _x_x__x_____xxxx_x_x____._xxxx___xxx___x_x__xxx_;
        view.PrepareView();
        // Going through the override stores these initial values in the fields and applies them
        // immediately.
        _x_x____xx_xxxx__xxx___(5, 15, 0, 0);
    }

    public override void Resize(int width, int height)
    {
        base.Resize(width, height);
        ___x___xx_xx_x_x_x_x_.__x_x_______x___x______ = true;
        ___x___xx_xx_x_x_x_x_.__x___xx___xx___x__x__(0);
    }

    public override void _x_x____xx_xxxx__xxx___(int left, int top, int right, int bottom)
    {
        _left = left;
        _top = top;
        _right = right;
        _bottom = bottom;
        ApplyInsets();
    }

    private void ApplyInsets()
    {
        // When this member is null, the values are not forwarded, but the following call still
        // runs.
        ___x___xx_xx_x_x_x_x_?._xxx__xx__x_x__x___x____(_left, _top, _right, _bottom);
        _xx_x_xxxxxx___xx____x();
    }
}
