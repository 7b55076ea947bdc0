/*
 * A command registered as "Media.Open". It first calls a parameterless method on the player and
 * then hands the context to a service fetched by type.
 */
using WelreLio._x_____xxx_x__xx_xx___.__x__xx_x___xx__x_;
using WelreLio._xxx_x__xxxxx_xxx__x_x___x_.___xxxxx_x___x____x___x_;
using WelreLio._xxxxxx___xxx____xx_x__x.____x___x___x_x_____x_;
using WelreLio._x_x__x__x_xx_x_x______x;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xx__xxx_xxx___xx_xx_x;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__
{
    [_xx__x_x_x___xx__x_x___("Media.Open")]
    public class OpenMediaCommand : MediaCommandBase
    {
        protected override void ExecuteMediaCommand(__xx____x__xx___x______x context)
        {
            MediaPlayer._x___x___x_x_xx___xxxx__();
            // This runs after the player call. The service is fetched again each time the command
            // executes.
            ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<__x_xxxxxx___xxxx_xx_>()._x_xx_x_xxx__xxx__xxxx_x(context);
        }
    }
}
