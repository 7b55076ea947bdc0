/*
 * When more than one entry is present, asks ___x__xx_xxx__xxxxxx_xx for a target and copies every
 * entry as a Child under it. The copy runs in a callback that receives the chosen sources. Only
 * the first source is used, and an empty result makes the callback return without copying.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
  using System.Collections.Generic;
  using WelreLio;
  using WelreLio._____x__x__x_xx___x_x_;
  using WelreLio._____x__x__x__xxx_______;
  using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
  using WelreLio._xx_x_____x___x;

  [_xx__xxx______x_____x_xx("Attachment.CopySelectionFromInboxToChild")]
  public class CopySelectionFromInboxToChildCommand :
    ________x_x_x__xxxx___xx
  {
    public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x parameter)
    {
      // Because this requires IsEnabled, the command is never shown for zero or one entries.
      return IsEnabled(parameter) && ________x_x_x__xxxx___xx.__xxxx_x_xx__x_xx_x_x_;
    }

    public override bool IsEnabled(___________x_xxxxx_xx_x parameter)
    {
      return ________x_x_x__xxxx___xx.___x_x__x_x_xxxxxx_x___x && _x_x____xxx_xx_x_xxxx__.Count > 1;
    }

    protected override void _xxx_xx________x_xx___x_(___________x_xxxxx_xx_x parameter)
    {
      // The callback reads this local instead of the property, so it works on the list obtained
      // when the command started.
      List<_xxxx__x_x____xx_____> attachments = _x_x____xxx_xx_x_xxxx__;
      ___x__xx_xxx__xxxxxx_xx._xxx_xxx_xxxx___x_xx_x_(___x_xxxxxx__x_x_x_x__.FullBrain, __xxx_xx_x______x____x__.NodeSourceSelection, true,
      sources =>
      {
        // An empty source list yields null and an early return; sources after index 0 are ignored.
        IAttachmentSource attachmentSource = sources.Count > 0 ? sources[0] : null;
        if (attachmentSource == null)
        {
          return;
        }        
        foreach (_xxxx__x_x____xx_____ attachment in attachments)
        {
          string label;
          _x__x__x__x____x__xx__ attachmentType;
          ____xx___xxx_x__xx__xxx(attachment, false, out label, out attachmentType);
          _x__x____xx__x____x_x_x_.__xxxx_xxxxx_x__xxxx_xxx = true;
          ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._x___x_x__x_____x_xx____(attachment._x_xx_x_x___x_xxx, attachmentSource, attachmentType, ___xx_x___xxxx__x_x_x_xx.Child, false, label);
          _x__x____xx__x____x_x_x_.__xxxx_xxxxx_x__xxxx_xxx = false;
        }
      });
    }
  }
}
