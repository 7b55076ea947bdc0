// Gap: the brain transaction layer that BrainTransactionProvider.cs hands out and the verifier and brain logic write
// through, declared nowhere: a transaction holds the brain data connection of one access context (011 BrainDataContext
// through the registered connection manager) and saves what was changed on it when committed; disposed without a commit,
// nothing is saved. The undo manager and the change reason are carried as the provider hands them (no caller reads them).
// UserMetaBrainHelper: the user's meta brain id, as BrainDefaults (014 Core/BrainDefaults.cs, not built: IsBrainIdOf and
// GetBrainId) derives it, a name-based id from the owner's id and its key, a hidden literal given empty (kept as given).
// The provider's snapshot rule reads the brain's visibility setting (BrainSettingKey.Visibility, its SnapshotPermission)
// for the BrainVisibility names All and Custom, and opens such a brain with snapshot access (AccessType.Snapshot, the
// public reader of BrainAccessLevel); BrainSetting.GetId is the built GetSettingId.
using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Core.Undo
{
    public sealed class UndoRedoManager
    {
    }
}

namespace WelreLio.Core.Data
{
    public enum DataChangeReason
    {
        Unknown,
    }

    public sealed class BrainTransaction : IDisposable
    {
        public BrainTransaction(WelreLio.Client.EnvironmentType environmentType, AccessContext accessContext, WelreLio.Core.Undo.UndoRedoManager undoRedoManager, DataChangeReason reason, WelreLio.Data.Sqlite.BrainDataContext connection)
        {
            AccessContext = accessContext;
            Connection = connection;
        }

        public AccessContext AccessContext { get; }

        public WelreLio.Data.Sqlite.BrainDataContext Connection { get; }

        public void Commit()
        {
            Connection.SaveChanges();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}

namespace WelreLio.Core
{
    public static class UserMetaBrainHelper
    {
        private static readonly string BrainIdKey = "";

        public static Guid GetBrainId(Guid userId) => WelreLio.Sys.GuidUtility.Create(userId, BrainIdKey);

        public static bool IsUserMetaBrainId(Guid brainId, Guid userId) => brainId == GetBrainId(userId);
    }
}

namespace WelreLio.Core.Model
{
    public static class SnapshotSettingNames
    {
        extension(BrainSettingKey)
        {
            public static BrainSettingKey SnapshotPermission => BrainSettingKey.Visibility;
        }

        extension(BrainSetting)
        {
            public static Guid GetId(Guid brainId, BrainSettingKey key) => BrainSetting.GetSettingId(brainId, key);
        }
    }
}
