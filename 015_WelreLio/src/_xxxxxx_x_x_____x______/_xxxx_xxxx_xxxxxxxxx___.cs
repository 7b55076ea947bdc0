/*
 * Builds a 260 by 170 panel, the same size as the sign-in panel, holding one centered 30 by 30
 * widget; LoginAsync shows it while a login runs.
 */
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._____xxxx__xxxx__x_x.__xx_xxxxx__x_x_____xxxx_x;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______;

public class _xxxx_xxxx_xxxxxxxxx___ : VBox
{
    public _xxxx_xxxx_xxxxxxxxx___(__x_x____x_____xx___xxx_ window)
    {
        HeightRequest = 170.0;
        WidthRequest = 260.0;
        PackStart(new ___xx__xxxxxxxxx_xxx_xxx
        {
            HorizontalPlacement = WidgetPlacement.Center,
            WidthRequest = 30.0,
            HeightRequest = 30.0,
            MarginTop = 20.0
        });
    }
}
