/*
 * Sync outcomes with implicit values 0 to 8; Success, at zero, is the default.
 */
namespace WelreLio.Core.Enums
{
    public enum SyncResult
    {
        Success,
        NoChanges,
        Cancelled,
        NetworkError,
        ServerError,
        AuthenticationError,
        ConflictDetected,
        StorageFull,
        UnknownError
    }
}
