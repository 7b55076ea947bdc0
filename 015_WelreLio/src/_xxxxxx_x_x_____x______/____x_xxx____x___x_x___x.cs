/*
 * A subclass of the abstract base, tagged "LinkFocused", whose test returns true only when the
 * argument and its Brain exist and Brain.ActiveUser.ActiveHt.ActiveLink is set. Its property
 * override always returns true.
 */
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._______x_x_x_xx__xx__xxx;

namespace WelreLio._xxxxxx_x_x_____x______
{
    [_x__x_xx___x_x_x_xxxxxx("LinkFocused")]
    public class ____x_xxx____x___x_x___x : _x__xxx___x_x__x_x_x____
    {
        public override bool _x_xx___xxxx_x________xx => true;

        public override bool _x____x_x_xxx___xx_x_x_(_x_xxx_xxx___xx___xxxxx_ _xxxxxx__xxx____x__xxxx_)
        {
            return _xxxxxx__xxx____x__xxxx_ != null && _xxxxxx__xxx____x__xxxx_.Brain != null && _xxxxxx__xxx____x__xxxx_.Brain.ActiveUser.ActiveHt.ActiveLink != null;
        }
    }
}
