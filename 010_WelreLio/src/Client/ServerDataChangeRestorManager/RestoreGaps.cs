// Gaps of RestoreContext.cs (declared nowhere in the tree): the restore manager with the brain store and the items it
// restores, the sync session whose connection a change is applied over, and the applier of one server change. Only the
// members RestoreContext uses; no caller names more.
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.DataStore;

namespace WelreLio.Client.ServerDataChangeRestorManager
{
    public sealed class BrainStore
    {
    }

    public sealed class RestoreManager
    {
        public BrainStore Store { get; }
        public List<RestoreItem> Items { get; } = new List<RestoreItem>();

        public RestoreManager(BrainStore store)
        {
            Store = store;
        }
    }

    public sealed class SyncSession
    {
        public BrainDataConnection Connection { get; set; }
    }

    public sealed class ChangeProcessor
    {
    }

    public sealed class ServerChange
    {
    }

    public enum ApplyMode
    {
        Apply
    }

    public sealed class ChangeApplier
    {
        public ChangeApplier(BrainDataConnection connection, BrainStore store, ChangeProcessor processor, ApplyMode mode, ServerChange change)
        {
        }
    }

    // The restore items by name, as RestoreContext looks them up.
    public sealed class ItemIndex
    {
        private readonly ILookup<string, RestoreItem> byName;

        private ItemIndex(IEnumerable<RestoreItem> items)
        {
            byName = items.ToLookup(item => item.Name);
        }

        public static ItemIndex Build(IEnumerable<RestoreItem> items) => new ItemIndex(items);
    }
}
