/*
 * Copies each entry in _x_x____xxx_xx_x_xxxx__ as a Child of the base's _xxx_____x_xx_x_xx_x__xx.
 * It passes that object's Id to _xx__xx_____xxx___x__xx, unlike the action-item command, which
 * passes the object itself. Visibility and enabling come from the base's static flags. Both texts
 * use a key derived from the entry count.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
  using System;
  using System.Linq;
  using WelreLio;
  using WelreLio._____x__x__x_xx___x_x_;
  using WelreLio._____x__x__x__xxx_______;
  using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
  using WelreLio._xx_x_____x___x;

  [_xx__xxx______x_____x_xx("Attachment.CopyFromInboxToChild")]
  public class CopyFromInboxToChildCommand :
    ________x_x_x__xxxx___xx
  {
    public override string __xx_xx__x_____x___x_x(___________x_xxxxx_xx_x parameter)
    {
      return __xx__x___x__x__x_x____x.GetText(_xx__xxx__x___xx___xx_x(_x_x____xxx_xx_x_xxxx__.Count, null), 0, false);
    }

    public override string _xxxx____xxxxxxxx__x_x_(___________x_xxxxx_xx_x parameter)
    {
      return __xx__x___x__x__x_x____x.GetText(_xx__xxx__x___xx___xx_x(_x_x____xxx_xx_x_xxxx__.Count, null), 1, false);
    }

    public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x parameter)
    {
      return ________x_x_x__xxxx___xx.__xxxx_x_xx__x_xx_x_x_;
    }

    public override bool IsEnabled(___________x_xxxxx_xx_x parameter)
    {
      return ________x_x_x__xxxx___xx.___x_x__x_x_xxxxxx_x___x;
    }

    protected override void _xxx_xx________x_xx___x_(___________x_xxxxx_xx_x parameter)
    {
      // The target Id is read once before the loop, so every copy goes to the same target.
      Guid attachmentId = ________x_x_x__xxxx___xx._xxx_____x_xx_x_xx_x__xx.Id;
      foreach (_xxxx__x_x____xx_____ attachment in _x_x____xxx_xx_x_xxxx__)
      {
        string label;
        _x__x__x__x____x__xx__ attachmentType;
        // Fills label and type for this entry; both are passed on to the copy call below.
        ____xx___xxx_x__xx__xxx(attachment, false, out label, out attachmentType);
        // The flag brackets only this single copy and is cleared before the next entry.
        _x__x____xx__x____x_x_x_.__xxxx_xxxxx_x__xxxx_xxx = true;
        // The Id is wrapped as a Guid? to match the parameter, and the argument order starts with
        // the type, then the relation.
        ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx__xx_____xxx___x__xx(attachmentType, ___xx_x___xxxx__x_x_x_xx.Child, attachment._x_xx_x_x___x_xxx, label, false, new Guid?(attachmentId));
        _x__x____xx__x____x_x_x_.__xxxx_xxxxx_x__xxxx_xxx = false;
      }
    }
  }
}
