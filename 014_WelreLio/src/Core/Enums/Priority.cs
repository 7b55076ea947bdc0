/*
 * Ranks priority from Low at 1 to High at 3, so a larger number is higher.
 */
namespace WelreLio.Core.Enums;

public enum Priority
{
    Low = 1,
    Normal = 2,
    High = 3,
}
