/*
 * Extension methods converting a color and a rectangle into SkiaSharp's SKColor and SKRect.
 */
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio;

namespace WelreLio.Drawing.SkiaSharp
{
  public static class SkiaConversionExtensions
  {
    public static SKColor 
    ToSKColor(this WelreLio._xx___________xx_xx.__xxxx_xxxxx_x____ color)
    {      
      // SKColor's uint constructor reads the value as one packed 0xAARRGGBB number.
      return new SKColor((uint) color._x_____x___x__xxx__xx_x_());
    }

    public static SKRect 
    ToSKRect(this CoreFx.System.Drawing.___x__x__xx__xxx_x_____x rect)
    {
      // SKRect's constructor takes left, top, right, bottom in that order.
      return new SKRect(rect._x_xxxx____xx__x_xxxx_x_,
        rect._xxxx_x_____x_x_________,
        rect.___x___________x___xxx_x,
        rect.___x__xx__x_xx_xx___x_);
    }
  }
}
