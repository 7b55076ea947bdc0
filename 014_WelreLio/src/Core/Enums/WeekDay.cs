/*
 * Weekdays from Sunday at 0 to Saturday at 6, the same numbering as System.DayOfWeek.
 */
namespace WelreLio.Core.Enums
{
    public enum WeekDay
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
