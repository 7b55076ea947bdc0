/*
 * Brain states start at 1, so default(BrainStatus) is a zero that matches no member.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    public enum BrainStatus
    {
        [UmbraPreserve]
        Ready = 1,
        [UmbraPreserve]
        Locked = 2,
        [UmbraPreserve]
        ReadOnly = 3,
        [UmbraPreserve]
        UnknownNotReady = 4
    }
}
