/*
 * Provides an empty canvas whose requested width and height both equal the given size.
 */
using Xwt;

namespace WelreLio.Desktop
{
    public class XwtSideLine : Canvas
    {
        public XwtSideLine(double size) { WidthRequest = HeightRequest = size; }
    }
}
