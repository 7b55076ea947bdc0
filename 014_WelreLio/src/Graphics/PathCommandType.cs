/*
 * Tags for path commands, numbered explicitly from None at 0 up to Clip at 10.
 */
using System.Drawing;

namespace WelreLio.Graphics {
    public enum PathCommandType {
        None = 0
        ,MoveTo = 1
        ,LineTo = 2
        ,CurveTo = 3
        ,Arc = 4
        ,Close = 5
        ,QuadCurveTo = 6
        ,Fill = 7
        ,Stroke = 8
        ,Draw = 9
        ,Clip = 10
    }
}
