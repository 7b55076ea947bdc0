using System;

namespace WelreLio.Core.Model
{
    // Gap: who opens which brain, with which keys and access.
    public class AccessContext
    {
        public AccessContext(Guid userId, string accountKey, Guid brainId, string brainKey, AccessType accessType, bool allowPro = false, System.Collections.Generic.List<Guid> groupIds = null, bool isMasterAccessor = false)
        {
            UserId = userId;
            AccountKey = accountKey;
            BrainId = brainId;
            BrainKey = brainKey;
            AccessType = accessType;
            AllowPro = allowPro;
            GroupIds = groupIds;
            IsMasterAccessor = isMasterAccessor;
        }

        public Guid UserId { get; }

        public string AccountKey { get; }

        public Guid BrainId { get; }

        public string BrainKey { get; }

        public AccessType AccessType { get; }

        public bool AllowPro { get; }

        // The user's groups, as BrainTransactionProvider (010) opens a brain with them.
        public System.Collections.Generic.List<Guid> GroupIds { get; }

        // The accessor this machine's client holds the brain for (UserImportExport sets it for an imported brain's owner).
        public bool IsMasterAccessor { get; }
    }
}
