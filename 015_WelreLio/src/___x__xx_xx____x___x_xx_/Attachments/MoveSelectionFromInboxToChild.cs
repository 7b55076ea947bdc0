/*
 * Lets the user pick one target for several attachments at once, then hands each attachment to
 * ____xx__x_x__x_xx__xxx__ with the first picked target. The picker opens through
 * __xxxxxxx_x__xxxxx_xxx_x with ApplyToSelectedItems and MoveToChild, and all the work happens in
 * its callback.
 */
using System.Collections.Generic;
using WelreLio;
namespace WelreLio.___x__xx_xx____x___x_xx_.Attachments
{
    [___x_x_x__x_xxx__xxxxxx_("Attachment.MoveSelectionFromInboxToChild")]
    public class MoveSelectionFromInboxToChild : __xxx_x____xx_x_x_x___x_
    {
        public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ context)
        {
            // Requires the visibility check plus _xxxx___xxxx___xxxx_x.
            return _xx___xxx___x__x_x_xx(context) && __xxx_x____xx_x_x_x___x_._xxxx___xxxx___xxxx_x;
        }
        public override bool _xx___xxx___x__x_x_xx(______x____x___xxx_x_ context)
        {
            // Needs more than one attachment, so a single attachment hides this command.
            return __xxx_x____xx_x_x_x___x_._x_x_x_xx__xx_x_xx_x___ && _x_x_____x_x_x_xx__x_xxx.Count > 1;
        }
        protected override void _x__x_x___xx___x_x__x_x_(______x____x___xxx_x_ context)
        {
            // The list is captured before the picker opens, and the callback works on this
            // captured reference.
            List<_xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx> attachments = _x_x_____x_x_x_xx__x_xxx;
            _x___x____xx_x_x____x.__xxxxxxx_x__xxxxx_xxx_x(_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___x_xx__xxxxxxx_x__x.ApplyToSelectedItems, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.MoveToChild, true, targets =>
            {
                // Only the first target is used; an empty result or a null first entry does
                // nothing.
                var target = targets.Count > 0 ? targets[0] : null;
                if (target != null)
                {
                    foreach (_xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx attachment in attachments)
                    {
                        string path; _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx location;
                        // Path and location come straight from the helper. The target is cast to
                        // IAttachmentSource, which throws InvalidCastException if it is not one,
                        // and the returned actions are not collected.
                        __x__x_x_x_x__x_________(attachment, true, out path, out location);
                        ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_).____xx__x_x__x_xx__xxx__(attachment._x_x__x_____xx_x_____, (_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.IAttachmentSource)target, location, ___x___________xx_x_xx.________x_xx_x_x_x__x__x.Default, false, path);
                    }
                }
            });
        }
    }
}
