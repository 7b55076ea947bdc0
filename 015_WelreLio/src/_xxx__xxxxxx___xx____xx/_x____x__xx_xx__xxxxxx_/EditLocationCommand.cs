/*
 * Registered as "Attachment.EditLocation", this command acts on one attachment of type Link by
 * calling one static method with a target, the attachment and a mode value. If a content provider
 * can be found for the attachment, that provider is the target. If not, and two shared objects
 * exist, a view is the target. The view is placed just beside the attachment's on-screen position,
 * or at the mouse location when no position is known.
 */
using Xwt;
using WelreLio._x_xxx__xx_xxx___;

namespace WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

[__xxx_xx_x__x______x_("Attachment.EditLocation")]
public class EditLocationCommand : _x_x_xxxxx___x___x__xxxx
{
  public override bool _x_x__x__xxx_x___x_x__x(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    // True only when a flag is set, exactly one attachment is in the collection and its type is
    // Link.
    return _xx_x__x_xxx_xxx__xx___x && _x___x___x_x_xxxx__xxx_x.Count == 1 && _x___x___x_x_xxxx__xxx_x[0]._x_xx__xxxxxx_x_xxx_xxx_ == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.Link;
  }

  protected override void _x____x____xxx__xx_xxx(_x_xxxx_xxxx_xx_xxxx__xx context)
  {
    // Index 0 is read without a count check here. Only the single-item rule above guards it.
    _x__xx_x_x_xx_x_x____xxx attachmentInformation = _x___x___x_x_xxxx__xxx_x[0];
    ____xxxxx_x_xx__xx_____x? contentProvider = __xx_____xx__x__x___x___(attachmentInformation);
    if (contentProvider is not null)
    {
      ___x__xxx_x_________xx_._x_x_x___x_xx_xxxx_x_x_(contentProvider, attachmentInformation, ___x__xxx_x_________xx_.____xx_xxxxxx_x_xx_xxxx._xx__x___xxx_x____xxx_x_);
    }
    else if (______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_ is not null && _x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__ is not null)
    {
      Point? postiion = _x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__.__x_x__x_x_x_xxxx__xx__(attachmentInformation._xx____x__x__x____x__x_);
      if (postiion is not null)
      {
        // Moves the anchor 10 units right and 12 up. For example, (100, 50) becomes (110, 38).
        Point rightTopPos = new(postiion.Value.X + 10, postiion.Value.Y - 12);
        ___x__xxx_x_________xx_._x_x_x___x_xx_xxxx_x_x_(_x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__._xxxxx__x_x_x__x_xxxx_x_, attachmentInformation, ___x__xxx_x_________xx_.____xx_xxxxxx_x_xx_xxxx._xx__x___xxx_x____xxx_x_, rightTopPos, false);
      }
      else
      {
        // With no known position, the shared object's view is used while it is not disposed.
        // Otherwise the other view is used. Both are placed at the mouse location, with true as
        // the last argument.
        if (!((XwtComponent)_x_x_x__xx__xxx___x_xx__.___xx___xxx___xx__xxx___._xxxx_x_x____x__x____x__).IsDisposed)
        {
          ___x__xxx_x_________xx_._x_x_x___x_xx_xxxx_x_x_(_x_x_x__xx__xxx___x_xx__.___xx___xxx___xx__xxx___, attachmentInformation, ___x__xxx_x_________xx_.____xx_xxxxxx_x_xx_xxxx._xx__x___xxx_x____xxx_x_, Desktop.MouseLocation, true);
          return;
        }
        ___x__xxx_x_________xx_._x_x_x___x_xx_xxxx_x_x_(_x_x_x__xx__xxx___x_xx__._x___xx_x_x_xx_xxxx__x__._xxxxx__x_x_x__x_xxxx_x_, attachmentInformation, ___x__xxx_x_________xx_.____xx_xxxxxx_x_xx_xxxx._xx__x___xxx_x____xxx_x_, Desktop.MouseLocation, true);
      }
    }
  }
}
