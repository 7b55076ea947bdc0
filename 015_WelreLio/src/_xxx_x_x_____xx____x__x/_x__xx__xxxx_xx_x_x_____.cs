/*
 * A fixed 260 by 170 vertical box whose only child is a 30 by 30 busy spinner, centred
 * horizontally and set 20 pixels below the top.
 */
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x;

public class _x__xx__xxxx_xx_x_x_____ : VBox
{
    public _x__xx__xxxx_xx_x_x_____(_x_x__x____xx_xxxx_x_x_x window)
    {
        HeightRequest = 170.0;
        WidthRequest = 260.0;
        PackStart(new BusySpinner
        {
            HorizontalPlacement = WidgetPlacement.Center,
            WidthRequest = 30.0,
            HeightRequest = 30.0,
            MarginTop = 20.0
        });
    }
}
