// Gap: the side a SyncPoint stands for (SyncPoint.ForServer / ForClient); declared nowhere.
namespace WelreLio.CommonCore.Model
{
    public enum SyncPointKind
    {
        Server,
        Client,
    }
}
