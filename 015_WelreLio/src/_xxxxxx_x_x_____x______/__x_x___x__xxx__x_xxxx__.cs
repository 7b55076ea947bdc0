/*
 * A subclass of the abstract base, tagged "BrainVisible", whose test returns true only when the
 * argument and its Brain are both non-null. Its property override always returns true.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx;

namespace WelreLio._xxxxxx_x_x_____x______
{
    [_x__x_xx___x_x_x_xxxxxx("BrainVisible")]
    public class __x_x___x__xxx__x_xxxx__ : _x__xxx___x_x__x_x_x____
    {
        public override bool _x_xx___xxxx_x________xx => true;

        public override bool _x____x_x_xxx___xx_x_x_(_x_xxx_xxx___xx___xxxxx_ _xxxxxx__xxx____x__xxxx_)
        {
            return _xxxxxx__xxx____x__xxxx_ != null && _xxxxxx__xxx____x__xxxx_.Brain != null;
        }
    }
}
