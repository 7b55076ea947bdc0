/*
 * Backup progress states numbered 0 to 4, with None as the zero default.
 */
namespace WelreLio.Core.Enums
{
    public enum BackupState
    {
        None = 0,
        Queued = 1,
        Running = 2,
        Completed = 3,
        Failed = 4
    }

}
