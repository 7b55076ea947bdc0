/*
 * Declares a sealed client sync orchestrator that exposes nullable sync lifecycle events, plus
 * entry points for setup with callbacks and for requesting a sync of one brain.
 */
using WelreLio._x____x_xxxxx___x___xx_xx.___x_x_x ;
namespace WelreLio.Client.Sync ;
public sealed class ClientSyncOrchestrator : IClientSyncOrchestrator
{
    #region Events
    public event EventHandler<_x_xx_x_xx__x_____x___x>? SyncStateChanged;
    /// <summary>
    /// SyncStarted and SyncCompleted share one argument type.
    /// </summary>
    public event EventHandler<______x_x_x_x__xxxx_xx__>? SyncStarted;
    public event EventHandler<______x_x_x_x__xxxx_xx__>? SyncCompleted;
    public event EventHandler<___x___x_xx____xxxx_xx_x>? SyncFailed;
    #endregion

    public void Initialize(Func<bool> isOnline, Action<Guid> onBrainChanged)
    {
    }

    /// <summary>
    /// thoughtId defaults to null, so callers may omit it.
    /// </summary>
    public void RequestSync(__x_x__xx_xx_x_xxxx___x_ brain, bool force,
        bool fullSync, Guid? thoughtId = null)
    {

    }
}
