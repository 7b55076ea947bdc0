/*
 * Brain states numbered from 1, so a zero value, the default, matches no named state.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum BrainState
    {
        [UmbraPreserve]
        Ready = 1,
        [UmbraPreserve]
        Locked = 2,
        [UmbraPreserve]
        ReadOnly = 3,
        [UmbraPreserve]
        UnknownNotReady = 4,
    }
}
