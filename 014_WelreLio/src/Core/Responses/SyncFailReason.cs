// Gap: why the server refuses a sync (CanSyncResult.FailReason); SyncInitiator (010) picks the message for each of
// these reasons. Declared nowhere; the members are the ones the callers name.
namespace WelreLio.Core.Model
{
    public enum SyncFailReason
    {
        NotAuthenticated,
        AccountExpired,
        BrainNotFound,
        ServerUnavailable,
        QuotaExceeded,
        AccessDenied,
        NoPermission,
        VersionMismatch,
        BrainLocked,
        SyncDisabled,
        SyncInProgress,
    }
}
