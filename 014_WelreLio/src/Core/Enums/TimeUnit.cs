/*
 * Time units ascending from Second at 0 to Year at 6, with implicit values.
 */
namespace WelreLio.Core.Enums
{
    public enum TimeUnit
    {
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year
    }
}
