// Gap: the built contract the client's registration binds this orchestrator to (WelreLio.Client.ClientSync.
// IClientSyncOrchestrator, with Start and SyncStatusChanged from 015 Desktop/StartGaps.cs), joined by role: Start is
// Initialize (the readable copy SyncJobManager.cs calls it Start with the same two arguments), the status event is the
// status the orchestrator shows (SyncUserInterface.StatusChanged), the started and completed events are its job events.
using System;
using System.Collections.Generic;
using WelreLio.Client.ClientSync;
using WelreLio.Client.Clients;

namespace WelreLio.Client.Sync
{
    public sealed partial class ClientSyncOrchestrator
    {
        public event EventHandler<SyncStartedEventArgs> SyncStarted;

        public event EventHandler<SyncEventArgs> SyncCompleted;

        public event EventHandler<SyncEventArgs> SyncAborted;

        public event EventHandler<SyncProgressEventArgs> SyncProgress;

        public void Start(Func<bool> syncEnabled, Action<Guid> onSynced)
        {
            JobStarted += (sender, e) => SyncStarted?.Invoke(this, new SyncStartedEventArgs());
            JobFinished += (sender, e) => SyncCompleted?.Invoke(this, new SyncEventArgs());
            JobStatusChanged += (sender, e) => SyncProgress?.Invoke(this, new SyncProgressEventArgs());
            Initialize(syncEnabled, onSynced);
        }

        // each brain whose job finishes, handed on until stopRequested says to stop
        public void TakeNextSyncRequest(Func<bool> stopRequested, Action<Guid> action)
        {
            JobFinished += (sender, e) =>
            {
                if (!stopRequested())
                {
                    action(e.Job.BrainId);
                }
            };
        }

        // The brain connection (WelreLio.Client.Clients.BrainConnection, ClientLogicGaps.cs) names no brain or peer yet,
        // so a request for it matches no peer: nothing is requested, none is running, no session is open.
        public void RequestSync(BrainConnection brainConnection, bool onlyIfOnline, bool logVerbose, bool force, Guid? getBrainByRepairerToken = null)
        {
        }

        public bool IsSyncRequested(BrainConnection brainConnection) => false;

        public IDataExchangeSession GetDataSession(BrainConnection brainConnection) => null;

        public List<Trouble> GetOpenTroubles() => new List<Trouble>();

        public event EventHandler SyncStatusChanged
        {
            add => _userInterface.StatusChanged += value;
            remove => _userInterface.StatusChanged -= value;
        }
    }
}
