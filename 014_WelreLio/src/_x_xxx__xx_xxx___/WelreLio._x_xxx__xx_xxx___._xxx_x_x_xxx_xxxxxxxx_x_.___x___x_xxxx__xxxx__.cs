/*
 * Five ascending levels numbered 1 to 5. The zero value has no named member.
 */
namespace WelreLio._x_xxx__xx_xxx___
{
    public enum Priority
    {
        Lowest = 1,
        Low = 2,
        Normal = 3,
        High = 4,
        Highest = 5
    }
}
