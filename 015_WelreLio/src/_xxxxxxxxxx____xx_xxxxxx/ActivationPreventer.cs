using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.Client;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class ActivationPreventer : IActivationPreventer
    {
        /// <summary>
        /// Returns true to block activation while note generation runs or awaits confirmation. The
        /// call chain is skipped if any link is null.
        /// </summary>
        public bool Prevent()
        {
            if (_x_xxx_xx_xx_x_x___x__x_.IsNoteGenerationInProgress || _x_xxx_xx_xx_x_x___x__x_.IsNoteGenerationPendingConfirmation)
            {
                __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______?._x____xx____x_xxxx_xx_x?.____xx__xxx__x__xxx___x?._x_x___xxx____x__xx_xx_x();
                return true;
            }

            return false;
        }
    }
}
