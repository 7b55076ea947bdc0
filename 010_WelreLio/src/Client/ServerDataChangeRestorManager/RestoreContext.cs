/*
 * Holds shared state for one restore run: the sync session, the change processor, an item index
 * built once from the manager's items, and lists that start empty. RunWithChange exposes a change
 * and a fresh ChangeApplier in Apply mode while one action runs, then clears both.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Changes;
using WelreLio.Core.Processing;
using WelreLio.Core.Sync;

namespace WelreLio.Client.ServerDataChangeRestorManager
{
    sealed class RestoreContext
    {
        private SyncSession session;
        private ChangeProcessor processor;

        public BrainStore Store => Manager.Store;
        public RestoreManager Manager { get; }
        public ServerChange CurrentChange { get; private set; }
        public ChangeApplier CurrentApplier { get; private set; }
        public ItemIndex Index { get; }
        public List<RestoreItem> Items { get; } = new List<RestoreItem>();
        public HashSet<string> HandledIds { get; } = new HashSet<string>();

        public RestoreContext(RestoreManager manager, SyncSession session, ChangeProcessor processor)
        {
            Manager = manager;
            this.session = session;
            this.processor = processor;
            Index = ItemIndex.Build(manager.Items);
        }

        private void SetCurrentChange(ServerChange change)
        {
            CurrentChange = change;
            // Each change gets its own applier on the session's connection, and passing null
            // clears the applier along with the change.
            CurrentApplier = change != null ? new ChangeApplier(session.Connection, Manager.Store, processor, ApplyMode.Apply, change) : null;
        }

        internal void RunWithChange(ServerChange change, Action action)
        {
            SetCurrentChange(change);
            action();
            SetCurrentChange(null);
        }
    }
}
