/*
 * Grades a file's state: the three failure states are negative, only Valid is positive, and zero
 * matches none.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

public enum FileIntegrity
{
    [UmbraPreserve]
    Missing = -3,
    [UmbraPreserve]
    Empty = -2,
    [UmbraPreserve]
    Corrupt = -1,
    [UmbraPreserve]
    Valid = 1,
}
