/*
 * Runs a method on a member of the shared Current object; the check override reports true only
 * while Current is non-null.
 */
namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.ShowAccountInfo")]
    public class ShowAccountInfoCommand : _x__xx__x__xx_x_x____x_
    {
        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
          => __x_xx__xxxx_x___xxxx__.Current != null;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
          => __x_xx__xxxx_x___xxxx__.Current._x__xxx______x__xx__x_.___x_xx___x_____x_xx__x_();
    }
}
