/*
 * Passes a single selected attachment whose type member equals 3 to one static method, choosing
 * the first argument and the position from what is available. A lookup on the attachment takes
 * priority. Otherwise two static objects must both exist, and the position is a point the second
 * object reports for the attachment, or the mouse location when it reports none.
 */
using Xwt;
using WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;
using WelreLio.____xx__x__x__x__x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._x_x___x_xx_xx_xx______x;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.EditLocation")]
    public class EditLocationCommand : _xxx___xx_x_xx_x__xx
    {
        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx args) {
            // Visible only for a selection of exactly one item whose type is 3.
            return _xx_x__xxxx_xxx_x_x_x_ && _xx_x_xxxx___xxxx__xx__x.Count == 1 && _xx_x_xxxx___xxxx__xx__x[0].___xx_x__xxxx__x_x_____x == (WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_)3; }
        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx args)
        {
            WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ attachment = _xx_x_xxxx___xxxx__xx__x[0];
            ____x_x_xxx_xx_x______xx supportedAttachment = ___x_____xx_xx____xx(attachment);
            // When the lookup yields an object, only that object is passed and the remaining
            // branches are skipped.
            if (supportedAttachment != null)
            {
                _x_xx__x_xx_xxx_x_xxx___._xx_x__xxx_xx___x_xx__x(supportedAttachment, attachment, _x_xx__x_xx_xxx_x_xxx___._xx_______x_x_x____x__xx._x_xx____xx__x__x_xxx);
                return;
            }
            // If either static object is missing, the command does nothing.
            if (__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______ == null || _xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___ == null)
            {
                return;
            }
            Point? maybePoint = _xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___._______x_x___xx__xxxxx_(attachment._x_x__x__x_xx___xx_x_xx_);
            if (maybePoint.HasValue)
            {
                // Shifts the reported point 10 right and 12 up, so (100, 200) becomes (110, 188).
                // The final false here differs from the true passed in both mouse-location calls.
                Point location = new(maybePoint.Value.X + 10, maybePoint.Value.Y - 12);
                _x_xx__x_xx_xxx_x_xxx___._xx_x__xxx_xx___x_xx__x(_xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___._x__x___x___x__x_x_x__, attachment, _x_xx__x_xx_xxx_x_xxx___._xx_______x_x_x____x__xx._x_xx____xx__x__x_xxx, location, false);
            }
            else
            {
                // Uses the first object while its widget is not disposed; otherwise it uses the
                // member of the second object, as in the point branch.
                if (!_xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx.______xxx_x___________xx.IsDisposed)
                {
                    _x_xx__x_xx_xxx_x_xxx___._xx_x__xxx_xx___x_xx__x(_xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx, attachment, _x_xx__x_xx_xxx_x_xxx___._xx_______x_x_x____x__xx._x_xx____xx__x__x_xxx, Desktop.MouseLocation, true);
                    return;
                }
                _x_xx__x_xx_xxx_x_xxx___._xx_x__xxx_xx___x_xx__x(_xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___._x__x___x___x__x_x_x__, attachment, _x_xx__x_xx_xxx_x_xxx___._xx_______x_x_x____x__xx._x_xx____xx__x__x_xxx, Desktop.MouseLocation, true);
            }
        }
    }
}
