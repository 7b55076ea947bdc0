/*
 * A command registered as "Attachment.Decrypt" that derives two boolean checks from inherited
 * flags and, when run, passes the identifier of every attachment in the inherited collection to
 * one method of a shared object.
 */
using WelreLio._x_xxx__xx_xxx___;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Attachment.Decrypt")]
public class DecryptAttachmentCommand : _x_x_xxxxx___x___x__xxxx
{
  public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    return _x___xx___x___xx_x_____x;
  }
  
  public override bool __x_xxx_____xx__xx_xx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    // True only if the first flag is set, a second flag is clear and the collection holds exactly
    // one attachment, so zero or several give false.
    return _x___xx___x___xx_x_____x && !_xxx_x_____xxxx_x_x_x__x && _x___x___x_x_xxxx__xxx_x.Count == 1;
  }
  
  protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    foreach (_x__xx_x_x_xx_x_x____xxx attachmentInformation in _x___x___x_x_xxxx__xxx_x)
    {
      _x_x_x__xx__xxx___x_xx__.___xx___xxx___xx__xxx___._x_x_x___x__xx_x__x_x___(attachmentInformation._xx____x__x__x____x__x_);
    }
  }
}
