/*
 * Draws one framed shape and holds the constants and enum codes that go with it, inside a nested
 * class of the stage controller. The draw method shrinks the given box by an inset and traces a
 * closed outline through it: a rectangle, or a parallelogram whose top edge is pushed right by the
 * box height when the controller's static flag is set. The finished path goes to a drawing target
 * together with the code 1003. The nested class also has a string-decoding helper and three static
 * widths, which are worked out from the same flag.
 */
using System;

namespace WelreLio._x______xxxx_x_x__x_xx_.____x_x_xxx_xx_xxx___x_
{
    /// <summary>
    /// 阶段控制器。
    /// </summary>
    public partial class _xxxx_xx_xxxx__x___x_xx_ : _xx___________xx_xx.IStageController
    {
        private partial class _x__x___x_xxxx__xxx__x_
        {
            /// <summary>
            /// Moves x and y by half the inset and takes the full inset off width and height, so
            /// every side pulls in by inset/2. For example, x=0, width=10 and inset=2 give x=1,
            /// width=8 and right=9. The outline starts and ends at the bottom midpoint and goes
            /// bottom-left, top-left, top-right, bottom-right before it closes.
            /// </summary>
            private void _x_xxxx_x__x_x_x____x___(float x, float y,
                                                  float width, float height,
                                                  float inset)
            {
                x += inset / 2;
                y += inset / 2;

                width -= inset;
                height -= inset;

                // With the flag set, the top corners move right by the shrunk height, which gives
                // a parallelogram leaning at 45 degrees. Otherwise slant is 0 and the outline is a
                // plain rectangle.
                var slant = _xxxx_xx_xxxx__x___x_xx_._x_xx__x_x___xxxxxxx_x_x.__x___x_x_xx__xx__x_x___ ? height : 0;

                var right = x + width;
                var bottom = y + height;

                _x__x_xx_____x___x_x__.__x_x___x___xxxx_xxx__x.__xxx_xxx__xx_xxxxx_x_(
                     _xx___________xx_xx.__xx___x_x_____x________.
                                         _x_x__x__xxx_x_x_____x.
                                                                _x_x_xxx_x_x________xx_x()
                                  .
                                      _x_xx____x_xxxxxxxx__x_x(x + width / 2, bottom)
                                  .
                                      __xx_xxx_xxxxxx_xxx__xxx(x, bottom)
                                  .
                                      __xx_xxx_xxxxxx_xxx__xxx(x + slant, y)
                                  .
                                      __xx_xxx_xxxxxx_xxx__xxx(right + slant, y)
                                  .
                                      __xx_xxx_xxxxxx_xxx__xxx(right, bottom)
                                  .
                                      __xx_xxx_xxxxxx_xxx__xxx(x + width / 2, bottom)
                                  .
                                      _xx_x_x___x__x_x___xx__x())._xxx_xxxxxx_____x__x_x__(1003);
            }

            /// <summary>
            /// XORs each char with (seed + i*7) % 255, where seed is the sum of the first four key
            /// chars. A key shorter than four chars throws. Running it again with the same key
            /// gives back the input.
            /// </summary>
            private static string _x_xx_xxx_xxx__x_x___(string text,string key)
{
var seed=(char)(key[0]+key[1]+key[2]+key[3]);
char[]chars=text.ToCharArray();
for(int i=0;i < chars.Length;i++)
{
chars[i]=(char)(chars[i]^(seed+i*7)%255);
}
return new string (chars);
}
/// <summary>
/// Must stay above the next field, because static initializers run in text order. If moved below
/// it, the next line would read 0.
/// </summary>
private static readonly float _x_xxx_x_xxx_x_x_x___x_x=(float)Math.Sqrt(2.0);
/// <summary>
/// Read once when the type initializes, so a later change to the flag has no effect. With the flag
/// set it is about 15.27 (10.799999 × 1.41421); otherwise it is 10.799999.
/// </summary>
private static readonly float _______xxxx_____xx_xx_x_=_xxxx_xx_xxxx__x___x_xx_._x_xx__x_x___xxxxxxx_x_x.__x___x_x_xx__xx__x_x___?10.799999f*_x_xxx_x_xxx_x_x_x___x_x:10.799999f;
private static readonly float _xxx_x___xx____x__xx_x=_______xxxx_____xx_xx_x_+2f;
}
/// <summary>
/// Int-backed codes in two groups: 0 to 15 and 1000 to 1008.
/// </summary>
private enum _xx_x__x___xx_x____xxx_x:int {
____x____x__xxx_xxxxx_x_=0,_xx__xxxx__xx_xxxx__x=1,_x_xxx___xx_____xx_xxx=2,____xx__xxx_x_xx_xx___xx=3,_x_x_x___xxx_x____x_=4,__x__xx__xx_xx_xxxx__=5,_xxxx__x_x_xx____x___xxx=6,__xxxx__xxxxxxxxx___xx__=7,__xx___xxx_xxxxxxx__x___=8,__x_x__xxx__xxxxxxx__xx_=9,_____xx_x_____x_x_xxx___=10,_x_x_xx_xx_xxxxxx_x_xxx=11,_xxx_xx__x____xxxx_x_xxx=12,___xxxx____xx__xx_x_x_=13,_xxxxx_xx_xx__x_x__x___x=14,__x_xxx_x____x__x___xxx=15,__x_xx__x___xxxxx_x___xx=1000,
_x__xxx_xx___xx_xxx_x_x_=1001,_xxxxx_x_xx_______xxx_x_=1002,_x___xxxx____x_xx_x_=1003,_______x_xxxx_x___x___=1004,_______xxxxx__xxx__xx_x=1005,______xx____xxx__xxxx__=1006,____x_____x__x____x__x_x=1007,_x__x_x_xxxx__xxx_x__xxx=1008
}
private enum _xxxxx_xx__x_x__xxxx_xxx:int {_xxx_xx_x___x_x_x_xx__xx=0,__x_xxx_x__xxx_x_x_x__x=1,__xx____x_x_________=2}
}
}
