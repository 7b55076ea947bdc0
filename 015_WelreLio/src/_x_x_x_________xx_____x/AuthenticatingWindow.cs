/*
 * Builds a fixed 300 by 170 borderless, non-resizable window with 30 padding that centres the
 * given message above a 30 by 30 __x__x__x_x_xxx_xx__xx__ widget.
 */
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
    public class AuthenticatingWindow : _xxx__xxx___xx___x_xxx
    {
        public AuthenticatingWindow(string message)
            : base()
        {
            Width = 300;
            Height = 170;
            Padding = 30;
            Decorated = false;
            Resizable = false;

            var contentBox = new VBox();
            Content = contentBox;

            contentBox.PackStart(new __xx_xx___xx_xx__xx___(message)
            {
                HorizontalPlacement = WidgetPlacement.Center,
            });

            contentBox.PackStart(new __x__x__x_x_xxx_xx__xx__()
            {
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 20,
                WidthRequest = 30,
                HeightRequest = 30,
            });
        }

        public void Close()
        {
            // Decoration, turned off in the constructor, is switched back on before base.Close
            // runs.
            Decorated = true;
            base.Close();
        }
    }
}
