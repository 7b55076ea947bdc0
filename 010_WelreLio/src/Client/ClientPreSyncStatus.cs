/*
 * Holds the result of a check made before a sync as plain settable properties: whether sync may
 * run and why not, which side has changes, whether the request failed, and the query and job type
 * to use.
 */
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
    public class ClientPreSyncStatus
    {
        public bool CanSync { get; set; }
        public string LocalizedFailReason { get; set; }
        public bool LocalHasChanges { get; set; }
        public bool RemoteHasChanges { get; set; }
        public bool RequestFailed { get; set; }
        public EntityQuery EntityQuery { get; set; }
        public SyncJobType ActualSyncType { get; set; }

        public bool ShouldIncreaseConsecutiveErrorCount
        {
            get; set;
        }
    }

}
