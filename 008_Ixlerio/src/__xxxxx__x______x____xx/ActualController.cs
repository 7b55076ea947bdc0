/*
 * Subclasses the base controller: its constructor sets up a new object and a shared static value,
 * then calls a view method, and an override taking width and height runs the base version before
 * setting one member.
 */
using Ixlerio._xxx_x__xxx___x___x_xxx;

namespace Ixlerio.__xxxxx__x______x____xx;
public class ActualController : _x_x_xx___x_x__x_______x
{
    public ActualController(IIxlerioWrapperView view) : base(view)
    {
        _xx_x_x__xxx_x___xxx_x__ = new _xx_____xxxxxxx__x_xxx(_x_x_x__x__x__x__x_xx___._xxx__xxxxx____x__x__x__,
            true);
        ___x____x__x_x___x__x___._____xxx__x_xx__xx______ = ___x____x__x_x___x__x___.___x_xxx__xx_x_xxx______;
        view._x_xx__xxx_xxxx_____x__();
    }

    public override void _xxxxxx_xx___x_xx_xx_x_(int width, int height)
    {
        // The base call comes first, so the three settings below are applied after it on every
        // call.
        base._xxxxxx_xx___x_xx_xx_x_(width, height);
        _x__x__xx__x_xx_xx_x_._x_x_x___x_x__xxx_x_xx_(5, 15, 4, 5);
        _x__x__xx__x_xx_xx_x_.___xx_xxx_x_xxxxxxxxx__x = true;
        _x__x__xx__x_xx_xx_x_.__xx_xx_xxxxxx__x___x_x_(0);
    }

    /// <summary>
    /// Overridden as a plain auto-property with its own backing value, which starts as false.
    /// </summary>
    public override bool _xxxx_xx_x__x_xx_x_xx__ { get; set; }
}
