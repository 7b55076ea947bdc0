/*
 * A toolbar form of the edit-location command. Its first check always returns true, its second
 * keeps the rule of exactly one Link attachment, and it overrides two properties to return false.
 */
using WelreLio._x_xxx__xx_xxx___;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Attachment.EditLocationToolbar")]
public class EditLocationToolbarCommand : EditLocationCommand
{
  public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    return true;
  }
  
  public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    return _xx_x__x_xxx_xxx__xx___x && _x___x___x_x_xxxx__xxx_x.Count == 1 && _x___x___x_x_xxxx__xxx_x[0]._x_xx__xxxxxx_x_xxx_xxx_ == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.Link;
  }
  
  public override bool __xx_xxxx_x_xx_x_xx____x => false;

  public override bool __x_xxx_x__xx____xxxxx => false;
}
