/*
 * Shows all applications through NativeUtilities; both overridden flags equal IsMacOS, so they
 * read true on macOS and false elsewhere.
 */
using static WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.ShowAll")]
    public class ShowAllCommand : _x__xx__x__xx_x_x____x_
    {
        public override bool ___x__xx_xxxx_x________x => IsMacOS;

        public override bool __x__xxx_xx__xxx_x__x_x => IsMacOS;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
            => __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.ShowAllApplications();
    }
}
