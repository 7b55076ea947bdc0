// Gaps of IClientSyncOrchestrator.cs (declared nowhere in the tree): the arguments of the orchestrator's sync events,
// the data exchange session it hands out for a connection, and the open troubles it lists. No caller reads a member of
// them. (The brain connection it queues requests for is WelreLio.Client.Clients.BrainConnection, as IClientLogic's.)
using System;

namespace WelreLio.Client.ClientSync
{
    public class SyncStartedEventArgs : EventArgs
    {
    }

    public class SyncEventArgs : EventArgs
    {
    }

    public class SyncProgressEventArgs : EventArgs
    {
    }

    public interface IDataExchangeSession
    {
    }

    public class Trouble
    {
    }
}
