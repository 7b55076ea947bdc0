/*
 * Lays out a 260 by 170 box, the same size as LoginControl, holding one centered 30 by 30 widget
 * with a top margin of 20. LoginAsync passes this type to the window before its sign-in calls.
 */
using WelreLio._x_x_x__xx__xx_xx_xx__x_.__x__xx____xx__x_x_x___x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxxxxx__xx__x__;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using WelreLio.CrossCutting.Dependencies;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class LoginProgressControl : VBox
    {
        public LoginProgressControl(AccountWindow window)
        {
            HeightRequest = 170;
            WidthRequest = 260;

            PackStart(new _xxxxx_xxxxxxxxx_x_x_xx
            {
                HorizontalPlacement = WidgetPlacement.Center,
                WidthRequest = 30,
                HeightRequest = 30,
                MarginTop = 20
            });
        }
    }
}
