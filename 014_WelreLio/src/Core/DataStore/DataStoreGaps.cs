// Gap: the brain data connection manager of this namespace (IBrainDataConnectionManager) hands out a brain's data
// connection and its sync file access coordinator by these types, declared nowhere in WelreLio.Core.DataStore; no
// caller reads a member of them.
namespace WelreLio.Core.DataStore
{
    public class BrainDataConnection
    {
    }

    public class SyncFileAccessCoordinator
    {
    }
}
