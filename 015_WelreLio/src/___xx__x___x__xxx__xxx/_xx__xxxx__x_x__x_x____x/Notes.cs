using Ixlerio;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio.____x_x_xx__x___xx_____;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx__xxx_;
using Xwt;
using Xwt.Drawing;
using static WelreLio._x_x___xxx_xx__xxx_._x_____xx___x_x_x_x_x;
using static WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
}
