/*
 * Shows a fixed 300×170 window with no decoration and no resizing, holding a centered message
 * above a centered 30×30 widget.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio.__x_xxxx____xx_xxx_xx;

public class ProgressWindow : _xxx_xx_x_x_xxxxxxx__x__ {

    public ProgressWindow(string message) {

        Width = 300;
        Height = 170;

        Padding = 30;

        Decorated = false;

        Resizable = false;

        var box = new VBox();
        Content = box;

        box.PackStart(new _x___xx__x_xx_____(message) {
            HorizontalPlacement = WidgetPlacement.Center
        });

        box.PackStart(new __xxx_x_xxx___x_xxxxxx__() {
            HorizontalPlacement = WidgetPlacement.Center,
            MarginTop = 20,
            WidthRequest = 30,
            HeightRequest = 30
        });
    }

    /// <summary>
    /// Calls made through ProgressWindow reach this method, which turns decoration back on before
    /// the base close runs.
    /// </summary>
    public void Close() {
        Decorated = true;
        base.Close();
    }
}
