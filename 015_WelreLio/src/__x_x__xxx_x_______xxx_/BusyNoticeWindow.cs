/*
 * Builds a fixed-size, borderless, non-resizable window that stacks the given message and a second
 * small widget, both centred, in a vertical box. Closing through this class turns window
 * decoration back on before the base close runs.
 */
#region Using Directives


using WelreLio;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_;

using Xwt;

#endregion // Using Directives

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class BusyNoticeWindow :
        _x__x_x__x__xx___xx_xxx_
    {
        #region PUBLIC CONSTRUCTORS

        public BusyNoticeWindow(string message)
        {
            Width = 300;
            Height = 170;
            // The same padding applies on every side, so a 300 by 170 window leaves 240 by 110 for
            // the content.
            Padding = 30;
            Decorated = false;

            Resizable = false;

            var box = new VBox();
            Content = box;
            box.PackStart(
                new _x_xx___xxx___xx__xx_x(message)
                {
                    HorizontalPlacement = WidgetPlacement.Center,
                });
            // The second widget sits 20 below the message and asks for a 30 by 30 area.
            box.PackStart(
                new __xx__x_x___x_xx__xx_xx_()
                {
                    HorizontalPlacement = WidgetPlacement.Center,

                    MarginTop = 20,
                    WidthRequest = 30,
                    HeightRequest = 30,
                });
        }
        #endregion // PUBLIC CONSTRUCTORS

        #region PUBLIC METHODS

        /// <summary>
        /// This hides the base Close rather than overriding it, so a call made through a base-typed
        /// reference skips the decoration reset.
        /// </summary>
        public new void Close()
        {
            Decorated = true;
            base.Close();
        }
        #endregion // PUBLIC METHODS
    }
}
