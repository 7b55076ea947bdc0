/*
 * Declares sync coordination for brain connections. Requests are raised with RequestSync and taken
 * with TakeNextSyncRequest, which is given a stop check and an action that receives a Guid. Events
 * report when a sync starts, progresses, completes or aborts.
 */
using WelreLio.Client.Clients;

namespace WelreLio.Client.ClientSync;

public partial interface IClientSyncOrchestrator
{
	event EventHandler<SyncStartedEventArgs> SyncStarted;

	event EventHandler<SyncEventArgs> SyncCompleted;

	event EventHandler<SyncEventArgs> SyncAborted;

	event EventHandler<SyncProgressEventArgs> SyncProgress;

	void TakeNextSyncRequest(Func<bool> stopRequested, Action<Guid> action);

	void RequestSync(
		BrainConnection brainConnection,
		bool onlyIfOnline,
		bool logVerbose,
		bool force,
		Guid? getBrainByRepairerToken = null);

	bool IsSyncRequested(BrainConnection brainConnection);

	IDataExchangeSession? GetDataSession(BrainConnection brainConnection);

	List<Trouble> GetOpenTroubles();
}
