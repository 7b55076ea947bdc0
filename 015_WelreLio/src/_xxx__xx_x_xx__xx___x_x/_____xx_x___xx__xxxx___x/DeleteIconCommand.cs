/*
 * Lets the user delete an icon whose file type is Icon, taken from the object held in
 * ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x or, when that is null, from the current
 * attachment. Execution makes the same choice of source as the check, finds the item's Icon system
 * resource by id, removes it, and then calls a follow-up method on the held object if one exists.
 */
using Ixlerio;
using WelreLio.___x_xx__xx_xxxx__xxxx;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
    [_x_xx_xxx____x__xxxx_xxx("Icon.DeleteIcon")]
    public class DeleteIconCommand : _______xxxx____x_xxx____
    {

        public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x target)
        {
            // With a held object present, the check needs its file type to be Icon and the service
            // to report a mapped Icon resource for its id; the base-class flags are not consulted
            // in this branch.
            if (___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x != null)
                return
                    ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x._x____x_x___x____xxx_x_._xxx__x______xx_x__xxx_
                    ._x_x___xxx_x____xx_xxxx ==
                    EFileType.Icon && _______xxxx____x_xxx____._xx__x___xxxx_xx___x
                                               .__x_x_xx______xxx___x_x_(
                                                         EMappedSystemResource.Icon,
                                                         ((_x___x___xx_xxxxx__x__x_)___x_xx__xx_xxxx__xxxx.
                                                               _x_x_x_x_xxxxxxxxx_xxx_x._x____x_x___x____xxx_x_).Id);
            // Without a held object, the check uses the current attachment and requires both
            // base-class flags as well as the Icon file type.
            return _______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
                   && ((__x_x__xx_x__xxx_x_x____)
                       _______xxxx____x_xxx____._____x__xxxx___xx_xxxxx)._xxx__x______xx_x__xxx_
                   ._x_x___xxx_x____xx_xxxx == EFileType.Icon
                   && _______xxxx____x_xxx____._x__x__xx_xxxxx__xx_;
        }

        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x target)
        {
            __x_x__xx_x__xxx_x_x____ icon;
            if (___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x != null)
                icon = ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x._x____x_x___x____xxx_x_;
            else
                icon =
                    (__x_x__xx_x__xxx_x_x____) _______xxxx____x_xxx____._____x__xxxx___xx_xxxxx;
            // The file type is tested again here, so a source that is not an Icon makes execution
            // do nothing.
            if (icon._xxx__x______xx_x__xxx_._x_x___xxx_x____xx_xxxx == EFileType.Icon)
            {
                // Picks the first property of the Icon resource whose kind is Icon, and its handle
                // is passed together with true to the removal call.
                _x_xx_x___x__x___xxxxx resource =
                    _______xxxx____x_xxx____._xx__x___xxxx_xx___x.__xxxx_x_xx_x__x___xx(
                        ((_x___x___xx_xxxxx__x__x_) icon).Id,
                        ESystemResourceKind.Icon, true, false).Item.Find(property => property._x__xx_xx___xx_x_x_xxx_x == ESystemResourceProperty.Icon);
                _______xxxx____x_xxx____._xx__x___xxxx_xx___x.___xx__xxxxx_x_xx_xx_xx_(resource.__xx_xx_____xxxx__x_____, true);
                // Only the held-object source receives the follow-up call after removal.
                if (___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x != null)
                    ___x_xx__xx_xxxx__xxxx._x_x_x_x_xxxxxxxxx_xxx_x._xx_xx__xx__xx_____xx__();
            }
        }
    }
}
