/*
 * Carries a SyncState to event handlers; State is fixed at construction.
 */
using WelreLio.Client.Sync;
namespace WelreLio.Client
{
    public class SyncStateEventArgs : System.EventArgs
    {
        public SyncState State
        {
            get;
        }
        public SyncStateEventArgs( SyncState state) {
            State = state;
        }
    }
}
