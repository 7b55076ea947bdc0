// Gap: SyncStatusResult reports an entity's sync state by these types of WelreLio.Core.Model and WelreLio.Core.Sync
// (the entity, its sync mode, its state), declared nowhere there; no caller reads a member of them.
namespace WelreLio.Core.Model
{
    public class EntityInfo
    {
    }

    public enum EntityMode
    {
    }
}

namespace WelreLio.Core.Sync
{
    public enum SyncState
    {
    }
}
