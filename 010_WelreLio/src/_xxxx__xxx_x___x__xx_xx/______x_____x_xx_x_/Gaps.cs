// Gap: the sync orchestrator contract that StubClientSyncOrchestrator.cs implements, and the types of its events and of
// its request method, declared nowhere under these names. Its four events and two methods stand in the order and shape
// of WelreLio.Client.ClientSync.IClientSyncOrchestrator (started, completed, aborted, progress; take the next request;
// request a sync for a brain connection), whose argument types these join; that interface names its members otherwise,
// so the stub keeps this one. Nothing calls a member of them.
namespace WelreLio._xxxx__xxx_x___x__xx_xx.______x_____x_xx_x_
{
    public interface IClientSyncOrchestrator
    {
    }

    public class OrchestratorSyncStartedEventArgs : WelreLio.Client.ClientSync.SyncStartedEventArgs
    {
    }

    public class OrchestratorSyncEventArgs : WelreLio.Client.ClientSync.SyncEventArgs
    {
    }

    public class OrchestratorSyncProgressEventArgs : WelreLio.Client.ClientSync.SyncProgressEventArgs
    {
    }

    public class __xxx_x___x___xxx______ : WelreLio.Client.Clients.BrainConnection
    {
    }
}
