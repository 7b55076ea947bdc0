/*
 * Names time range modes; Unknown is zero and so the default.
 */
namespace WelreLio.Core.Enums;

public enum TimeRangeMode
{
    Unknown = 0,
    Fixed = 1,
    Drifting = 2,
    OneYear = 3,
    SixMonths = 4,
    Month = 5,
}
