// Gap: what Brain.SyncAutomatically (Desktop/Commands/SyncAutomaticallyCommand.3.cs) asks of the app and the brain in
// front: App.IsSyncAvailable, App.BrainManager (IsAutoSyncEnabled, AutoSyncBrains, EnableAutoSync, DisableAutoSync, each
// on the brain's Info), the brain's StorageType and WelreLio.Engine.StorageType.SQLite; declared nowhere.
// The brains set to sync automatically are the list the command adds the brain to and takes it from; whether it is on is
// whether the list holds the brain. Sync is available once whoever connects the sync service says so: nothing built
// connects one (the client's start runs Standalone only), so it starts off.
// Value chosen here: a brain's StorageType is SQLite, the brain database this client keeps (011), the only brain store built.
using System.Collections.Generic;
using WelreLio.Engine;

namespace WelreLio
{
    public static partial class App
    {
        /// <summary>The sync service can be reached (the sync commands are off while it cannot).</summary>
        public static bool IsSyncAvailable { get; set; }

        /// <summary>The brains set to sync automatically.</summary>
        public static BrainAutoSyncList BrainManager { get; } = new BrainAutoSyncList();
    }

    /// <summary>The brains set to sync automatically, each named by its details.</summary>
    public sealed class BrainAutoSyncList
    {
        public List<WelreLio.Model.Brain.BrainDetails> AutoSyncBrains { get; } = new List<WelreLio.Model.Brain.BrainDetails>();

        public bool IsAutoSyncEnabled(WelreLio.Model.Brain.BrainDetails brain) => AutoSyncBrains.Contains(brain);

        public void EnableAutoSync(WelreLio.Model.Brain.BrainDetails brain)
        {
            if (!AutoSyncBrains.Contains(brain))
                AutoSyncBrains.Add(brain);
        }

        public void DisableAutoSync(WelreLio.Model.Brain.BrainDetails brain) => AutoSyncBrains.Remove(brain);
    }

    public static class BrainStorageExtensions
    {
        extension(WelreLio.Model.Brain brain)
        {
            /// <summary>Where the brain is stored.</summary>
            public StorageType StorageType => StorageType.SQLite;
        }
    }
}

namespace WelreLio.Engine
{
    /// <summary>The store a brain is kept in.</summary>
    public enum StorageType
    {
        SQLite
    }
}
