/*
 * Each permission is a distinct bit, but without [Flags], Read | Write (6) prints as 6.
 */
namespace WelreLio.Core.Enums
{
    public enum PermissionFlags
    {
        Read = 0x4,
        Write = 0x02,
        Execute = 0x1
    }
}
