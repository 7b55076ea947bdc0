/*
 * Blocks activation while note generation is running or awaiting confirmation, returning true in
 * either case and false otherwise.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.____xxxxx_x_x__x_x___;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class _xx__x_xxxxx__xxxx_xxxxx : IActivationPreventer
    {
        public bool _____xx___xx_xxxx__xx()
        {
            if (___xxxxx_xx___x_x____x_x.IsNoteGenerationInProgress || ___xxxxx_xx___x_x____x_x.IsNoteGenerationPendingConfirmation)
            {
                // Each ?. link ends the chain when it meets null, so this call can be skipped, yet
                // true is still returned.
                _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___?.__xx__xxx__x__x_x__xxxx_?._x_x__x__x__x_xxxx_xx___?.__x_xxx_xx__xxx_xx_xx_xx();
                return true;
            }
            return false;
        }
    }
}
