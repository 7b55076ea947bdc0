/*
 * Puts the text of the first entry's _xxx__x__x_xxx___x_x__xx on the Xwt clipboard. The command is
 * shown only when exactly one entry is present, while IsEnabled checks just the flag.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
  using Xwt;
  using WelreLio._____x__x__x_xx___x_x_;
  using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

  [_xx__xxx______x_____x_xx("Attachment.CopyFilePath")]
  public class CopyFilePathCommand :
    __x_x____x_x_xx_x___xx
  {
    public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x parameter)
    {
      return __xxx_xxx__xx________x_ && _x_x____xxx_xx_x_xxxx__.Count == 1;
    }

    public override bool IsEnabled(___________x_xxxxx_xx_x parameter)
    {
      return __xxx_xxx__xx________x_;
    }    

    protected override void _xxx_xx________x_xx___x_(___________x_xxxxx_xx_x parameter)
    {
      // Index 0 is the one entry required by the visibility check.
      Clipboard.SetText(_x_x____xxx_xx_x_xxxx__[0]._xxx__x__x_xxx___x_x__xx);
    }
  }
}
