/*
 * Blocks activation while note generation runs or awaits confirmation, after invoking a method
 * through a null-conditional chain. If any link is null, nothing is invoked but activation is
 * still blocked.
 */
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxx_x_____x_x__x_x____;
namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class _x___x_x_xxxx_xx_x____ : IActivationPreventer
    {
        public bool ___xxx___x_____xxxxxxx__()
        {
            if (_xx_xxxx_xxxxx_xx__xxx_.IsNoteGenerationInProgress || _xx_xxxx_xxxxx_xx__xxx_.IsNoteGenerationPendingConfirmation)
            {
                __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_?.__xx_x__x_x__x__xxx___x?.____xx_x_____xxxxx__?.___xx_xxx_____x___xxx_xx();
                return true;
            }
            return false;
        }
    }
}
