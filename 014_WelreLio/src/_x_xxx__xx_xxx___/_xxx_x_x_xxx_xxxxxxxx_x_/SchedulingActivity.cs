/*
 * Kinds of scheduled work, numbered 1 to 10. With no zero member, the default value has no name.
 */
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum SchedulingActivity
    {
        Backup = 1,
        Sync = 2,
        Index = 3,
        Cleanup = 4,
        Thumbnail = 5,
        Report = 6,
        Import = 7,
        Export = 8,
        Search = 9,
        Maintenance = 10
    }
}
