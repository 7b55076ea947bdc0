/*
 * A canvas whose requested width and height both equal one given size.
 */
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx {
    public class _x__xxx_xx__x_xx__x_____ : Canvas {
        public _x__xxx_xx__x_xx__x_____(double size) {
            WidthRequest = HeightRequest = size;
        }
    }
}
