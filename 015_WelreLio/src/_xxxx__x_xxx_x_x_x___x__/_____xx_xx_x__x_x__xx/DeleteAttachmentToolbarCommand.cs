/*
 * A toolbar variant that inherits its delete behavior from _xxxx_x___x_x___x_xx_xx_. It is always
 * enabled, is kept out of the menu, and returns false for _____x_x_____x_x____xx__.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
  using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

  [_xx__xxx______x_____x_xx("Attachment.DeleteAttachmentToolbar")]
  public class DeleteAttachmentToolbarCommand :
    _xxxx_x___x_x___x_xx_xx_
  {
    public override bool IsEnabled(___________x_xxxxx_xx_x parameter)
    {
      return true;
    }

    public override bool _____x_x_____x_x____xx__
    {
      get { return false; }
    }

    public override bool ShowInMenu
    {
      get { return false; }
    }
  }
}
