/*
 * Priorities 1 to 5 in ascending order; Normal is 3 and zero is unnamed.
 */
namespace WelreLio.Core.Enums
{
    public enum Priority
    {
        Lowest = 1,
        Low,
        Normal,
        High,
        Highest
    }
}
