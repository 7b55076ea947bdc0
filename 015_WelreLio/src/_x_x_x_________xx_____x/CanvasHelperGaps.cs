// Gap: the static helper this folder's canvases call to place a child at a rectangle of its canvas
// (declared nowhere); it hands on to CanvasLayout.
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
    public static partial class _xx_x_xxx___xx____xx
    {
    }
}
