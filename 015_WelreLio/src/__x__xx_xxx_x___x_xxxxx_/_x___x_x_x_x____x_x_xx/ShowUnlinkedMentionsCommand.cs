/*
 * Toggle command tagged "Notes.ShowUnlinkedMentions": its state is the _x_x_xxxxx_xx__x___x__ flag
 * on _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_, and running it inverts that flag.
 */
using System;
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
    [____xx___xx_xx_xx_x_xxx_("Notes.ShowUnlinkedMentions")]
    public class ShowUnlinkedMentionsCommand : _xxxxxx______x_x_xxxxx__ {

        public override bool ___x_xx__xxxxxx__xx____(__x_xxx____xxx_xx_xx_xx_ target) {
            return _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._x_x_xxxxx_xx__x___x__;
        }

        protected override void _xx_xxxx_____xx___x__x_(__x_xxx____xxx_xx_xx_xx_ target) {
            _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._x_x_xxxxx_xx__x___x__ =
            !_xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._x_x_xxxxx_xx__x___x__;

            // Every view returned for Guid.Empty gets _xx__xx__xxxx_x_x_x__xxx() on its
            // __xx___xxxxxx__xx___xx__, and each of these calls comes after the flag has changed.
            foreach (_____x_x__xx______xx view in _x_x_x__xxxx_x_xxxx_x__x._x_x__x_xx_xxx_x___x_x_x(Guid.Empty))
                view.__xx___xxxxxx__xx___xx__._xx__xx__xxxx_x_x_x__xxx();
        }
    }
}
