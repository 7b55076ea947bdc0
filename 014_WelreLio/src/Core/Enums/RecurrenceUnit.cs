/*
 * Recurrence units; Daily is 1, so Weekly is 2, Monthly is 3 and zero is unnamed.
 */
namespace WelreLio.Core.Enums
{
    public enum RecurrenceUnit
    {
        Daily = 1,
        Weekly,
        Monthly
    }
}
