/*
 * Lists brain lock states. The values start at 1, so the default value 0 names no state.
 */
using WelreLio.Attributes;

namespace WelreLio.Core.Model
{
    public enum BrainLockState
    {
        [UmbraPreserve] Ready           = 1,

        [UmbraPreserve] Locked          = 2,

        [UmbraPreserve] ReadOnly        = 3,

        [UmbraPreserve] UnknownNotReady = 4
    }
}
