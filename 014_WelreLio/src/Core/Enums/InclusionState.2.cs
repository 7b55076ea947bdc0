/*
 * Marks something as included, or as excluded in one of two ways.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

public enum InclusionState
{
    [UmbraPreserve]
    Included = 1,
    [UmbraPreserve]
    ExcludedLight = 2,
    [UmbraPreserve]
    ExcludedMissing = 3,
}
