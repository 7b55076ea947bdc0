/*
 * Builds a borderless, fixed-size 300 by 170 window with 30 padding whose vertical box stacks the
 * given message, centered, above a 30 by 30 centered widget placed 20 below it.
 */
using WelreLio.___x_xxxxxx__x_x__x_xx_x_x;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
    public class BusyWindow : ___x____x_____x_xxxxxx_
    {
        public BusyWindow(string message)
            : base()
        {
            Width = 300;
            Height = 170;
            Padding = 30;
            Decorated = false;
            Resizable = false;
            var box = new VBox();
            Content = box;

            box.PackStart(new __xx___xxx__x___x__xx__x(message) { HorizontalPlacement = WidgetPlacement.Center
            });
            box.PackStart(new _xxxx__xx_x___x_x_x_x_xx()
            {
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 20,
                WidthRequest = 30,
                HeightRequest = 30
            });
        }

        /// <summary>
        /// Turns decoration back on before the base close runs. This method hides the base Close
        /// instead of overriding it, so a caller holding the window as its base type calls the base
        /// version directly and skips that step.
        /// </summary>
        public void Close()
        {
            Decorated = true;
            base.Close();
        }
    }
}
