using WelreLio._xxx__xxxxx___x___x_x___x.__xx_x___x__x__x____xx;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xxxx___x____xx____x;
using WelreLio.__xxxx___x____xx____x._x_x_xxxx_x__x_xx_x___;
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Notes.ToggleShowWordCount")]
    public class ToggleShowWordCount : _x_x__x__xx_x_x___xx____
    {
        public override void ___xx_xxx_xx_x_x_x__xx_x(___x_x__xx_x___x_x__xxx_ editor)
        {
            editor.__x_xxx_x_xxxx__x_._x_x___x_x_xx_x_xxx___();
        }

        public override bool ______________xx_x_x_xx_(___xxxxx____x_____xxx__x context)
        {
            return __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xx_x__xx__xx_xx_x_;
        }
    }
}
