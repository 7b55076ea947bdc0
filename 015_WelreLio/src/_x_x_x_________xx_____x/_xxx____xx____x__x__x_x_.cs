/*
 * Implements IActivationPreventer with a check that reports true while note generation is in
 * progress or awaiting confirmation, and false otherwise.
 */
using WelreLio.__x__x_xx____x______x_x_;

namespace WelreLio._x_x_x_________xx_____x;
public class _xxx____xx____x__x__x_x_ : IActivationPreventer
{
    public _xxx____xx____x__x__x_x_()
    {
    }

    public bool __x_x___xxx___x______x()
    {
        if (__xxx___x_x_xxxxxxx_x_x_.IsNoteGenerationInProgress || __xxx___x_x_xxxxxxx_x_x_.IsNoteGenerationPendingConfirmation)
        {
            // If any link in this null-conditional chain is null, the call is skipped, but the
            // method still returns true.
            __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x?._xxxx___xxx_xxxx_x_x___x?.____x_x__xxx_x____xx_xx?._x____x____x_x__x_xxxx__();
            return true;
        }

        return false;
    }
}
