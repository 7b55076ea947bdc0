/*
 * Blocks activation while note generation is running or waiting for confirmation. It first makes
 * one call through a chain of static objects, then returns true; otherwise it returns false and
 * allows activation.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{

    public class _x___xxxx_xx__x_x_xx_xx_ : WelreLio._x____xx_x__x_____x__.IActivationPreventer
    {
        public bool _xx__x_x_x_x_____xx_xx()
        {
            if (_x__x__xxx__x____x___x.IsNoteGenerationInProgress ||
                _x__x__xxx__x____x___x.IsNoteGenerationPendingConfirmation)
            {
                // If any link in the chain is null, the call is skipped, but activation is still
                // blocked.
                _x_x_x__xxxx_x_xxxx_x__x.____x_x______x_xx__x_x_x?.__xx___xxxxxx__xx___xx__?._xxxx__x___xx_x_x___?._x_xx______x__x_xx_xx__x();
                return true;
            }

            return false;
        }
    }

}
