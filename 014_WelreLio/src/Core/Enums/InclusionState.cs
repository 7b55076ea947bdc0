/*
 * Included is 1 and the two excluded states follow it, so zero is unnamed.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum InclusionState
    {
        [UmbraPreserve]
        Included = 1,
        [UmbraPreserve]
        ExcludedLight = 2,
        [UmbraPreserve]
        ExcludedMissing = 3,
    }
}
