/*
 * Rescales about a given position, shifting an offset by the relative scale change, or resets
 * another field; both paths then call the same update method.
 */
namespace WelreLio._xx_xx_x__xx______x____x._x__x_xxx__xx_xx_x_xx_x
{
  public partial class _xxx__x______x_x____
  : WelreLio.__xxxxx___xx____x__xx__.IStageController
  {
    private void ApplyScale(
      double newScale,
      float position
    )
    {
        double oldScale = _x_xx_xx_xx_x___x__xx_;
      _x_xx_xx_xx_x___x__xx_ = newScale;
      // Scale 1 to 2 gives 1.0, so distance 10 lowers the offset by 10 * 1.0 / 2 = 5.
      double scaleChange = _x_xx_xx_xx_x___x__xx_ / oldScale - 1.0;
      double distance = position - _x_xxx_xx_x__xx____x__xx;
      _x_xx__x_x__xxxx___x__ -= scaleChange * distance / _x_xx_xx_xx_x___x__xx_;
        _x__xx_____x_x_xxxxx_xx_();
    }
    public void __x_x_x___x___xx_____x_x()
    {
      _x_xxx_xx_x__xx____x__xx = ___x__xx_x_xxxxxxx___x__
      ._x___xxx_xx__xx_______xx * 0.25f;
      _x__xx_____x_x_xxxxx_xx_();
    }
  }
}
