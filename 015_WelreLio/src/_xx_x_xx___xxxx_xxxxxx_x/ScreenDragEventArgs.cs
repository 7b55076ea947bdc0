/*
 * Pointer event data for a release. It carries the current position inherited from
 * ScreenPointEventArgs plus the position where the press began. PointerTracker fills the start
 * from the press it recorded, or -1 for both when no press was recorded, and raises it with a null
 * sender. Like its base, it exposes public mutable fields rather than properties.
 */
using Xwt;
using Xwt.Drawing;

using WelreLio;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio._______xxxxxxxx____xxxx_._xx_____xxxx___x_x___x;
using WelreLio._____x_x___xxx_x_.__xx_x_xx___xxxx___x_x___xx_.__xx___x___xx__xxxxx__x;
using WelreLio._xx_x__xx__xxx_x_xxx_x.__x_x__x__xxxx___x_xxx;
using WelreLio._x_x_x_xx_xx___xxx_x______._xx_x_x_x__xxxx_;
using WelreLio._x___xxxxxxx______x_x.__x_x___xxxx_x;
using WelreLio._____x_x___x_____xxx___.______xx__x___xxx;
using WelreLio._x_xx_xx_x__x_xx_____.__x_x___xxx____x_.___x_x_x__x____x;
using WelreLio._____x_x___xxx_x_.___xx_x___x_x_.__xxx_____xx___xxx_x_x;
using WelreLio._0___x_xxxxx_xxxx_xx__x_._x_x_xxx_xx______x_x_x_xx_x_x;
using WelreLio._x_x_x__xxxx___x____.__x___x_x___x_xx___.__x___x_x___x_xx___xx;
using WelreLio._x_x__xx___xx_x_xx_xx_x_._x___x_x__x_xx_x.__xx___xx_x__x;
using WelreLio._x_x_x__xxxx___x____.___x__xx_xx__x___.__x_xx_x_xx_x________x;
using WelreLio._x_x__xx___xx_x_xx_xx_x_.__o_x__xx_x__x;
using WelreLio._for_____xxx_xxx_x_xxx___x_.__x__x_x_xxx____xx_____x;
using WelreLio._xxxx___xx___x___._xxxx___x___xxxx_x_xx_x;
using WelreLio._xx_x___________xxx__x_x._____x_xx_____x_x_x___;
using WelreLio._xxx_xxxx______xxx__x_;
using WelreLio._xxx_____x_xxx___.___x_x_xxx_x___xx_.__xx_xx___xx__x_xx_;
using WelreLio._x_x_x__xxxx___x____.__xx___xx_____x____.__x_xx__xx_x_x;
using WelreLio._0___x_xxxxx_xxxx_xx__x_.__x_xx___x__x_xx_xxxx_x_x_x_x;
using WelreLio._x___xxxxxxx______x_x.___x___x_x_x_xx___x___xx___x_x;
using WelreLio._xx____xx_x___x_xx_xx._x____x___x_____xx_xx_x___x__x_x_;
using WelreLio._xx_x__xx__xxx_x_xxx_x.__x_x__x__xxxx___x_xxx.___x__x____x___x_x__x;
using WelreLio._xx_x__xx__xxx_x_xxx_x.__x_x__x__xxxx___x_xxx;
using WelreLio._x_x__xx___xx_x_xx_xx_x_._____xx__x_____xx_x_x__x;
using WelreLio._x_____xx___xxxx__x_x__._____x_xxx___x_x___x_;
using WelreLio._x_x__xx___xx_x_xx_xx_x_._x___x_x__xx_x___x_x_x____x_;
using WelreLio._xxx_xxxx______xxx__x_._x__xx_x_x_xx_x__;
using WelreLio._0___x_xxxxx_xxxx_xx__x_.__x__xxx_x_x_x__xxx_x__x_____;
using WelreLio._____x_x___xxx_x_.__xx_x_xx___xxxx___x_x___xx_;
using WelreLio._______xxxxxxxx____xxxx_;
using WelreLio._x______xxxx_x_x__x_xx_.__x__x__x_xxxx;
using WelreLio._xx____xx_x___x_xx_xx._xxx_x__xx_x__x_x_x;
using WelreLio._x_____xx___xxxx__x_x__._____x_xxx___x_x___x_;
using WelreLio._x_x_x_x_xx_x_x____x.__xxxx__x_xx___x_x___x_x;


namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class ScreenDragEventArgs : ScreenPointEventArgs
    {
        /// <summary>
        /// Public fields, so a handler can change them and any later subscriber to the same event
        /// sees the change.
        /// </summary>
        public double StartX = 0;
        public double StartY = 0;

        /// <summary>
        /// index goes to the base constructor, which also stores x and y and resets Handled to
        /// false. PointerTracker always passes 0.
        /// </summary>
        public ScreenDragEventArgs(double x, double y, double startX, double startY, int index) : base(x, y, index)
        {
            X = x;
            Y = y;

            StartX = startX;
            StartY = startY;
        }
    }
}
