/*
 * Runs a background loop that, every few seconds, picks the brains due for an automatic sync and
 * asks ClientSyncOrchestrator to sync them. Initialize starts the loop once. Each pass walks the
 * client's auto-sync access contexts and skips a brain if it is not synced, was synced or edited
 * too recently, its server is unavailable, or it has failed five or more times in a row. It can
 * also run a simpler pass over the meta brains of authenticated default-cloud accounts. Skip
 * notifications are throttled per access context through a dictionary that only this loop touches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Undo;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Sync
{
    public sealed class AutoSyncManager
    {
        private static readonly ILogger logger = LogManager.GetLogger(typeof(AutoSyncManager).FullName);

        // Minimum time since the last change to a Brain before it is auto-synced.
        private static readonly TimeSpan MIN_TIME_SINCE_BRAIN_UPDATE = TimeSpan.FromMinutes(1);

        // "Normal" Brains can be auto-synced at most this often.
        private static readonly TimeSpan MIN_TIME_BETWEEN_SYNCS_NORMAL = TimeSpan.FromMinutes(5);

        // "Meta" Brains can be auto-synced at most this often.
        private static readonly TimeSpan MIN_TIME_BETWEEN_SYNCS_META = TimeSpan.FromMinutes(1);

        // Delay between checks.
        private static readonly TimeSpan SYNC_TIMER_DELAY = TimeSpan.FromSeconds(5);

        // Delay between repeat show notifications when they get skipped.
        private static readonly TimeSpan SKIP_NOTIFICATION_DELAY = TimeSpan.FromMinutes(2);

        // Dictionary of AccessContext key to previous notification time.
        private readonly Dictionary<string, DateTime> lastSkipNotificationDateTimes = new Dictionary<string, DateTime>();

        // Threading
        private bool isInitialized;

        // Dependencies
        private readonly ClientLogic clientLogic;
        private readonly BrainDataManager brainDataManager;
        private readonly UndoRedoManager undoRedoManager;
        private readonly ClientSyncOrchestrator clientSyncOrchestrator;
        private readonly PlatformInfo platformInfo;
        private readonly UserMetaDataManager userMetaDataManager;
        private readonly NotificationManager notificationManager;

        public AutoSyncManager(ClientLogic clientLogic, BrainDataManager brainDataManager, UndoRedoManager undoRedoManager, ClientSyncOrchestrator clientSyncOrchestrator, PlatformInfo platformInfo, UserMetaDataManager userMetaDataManager, NotificationManager notificationManager)
        {
            this.clientLogic = clientLogic;
            this.brainDataManager = brainDataManager;
            this.undoRedoManager = undoRedoManager;
            this.clientSyncOrchestrator = clientSyncOrchestrator;
            this.platformInfo = platformInfo;
            this.userMetaDataManager = userMetaDataManager;
            this.notificationManager = notificationManager;
        }

        /// <summary>
        /// Only the first call starts the loop and later calls return at once, so the first call's
        /// syncUserMetaBrains value holds for the life of the process.
        /// </summary>
        public void Initialize(bool syncUserMetaBrains)
        {
            if (isInitialized)
            {
                return;
            }

            isInitialized = true;

            // Start background task to check and run auto-syncs.
            Task.Run(() =>
            {
                // The loop never ends. An exception is logged and swallowed so the loop keeps
                // running, though the rest of that pass is dropped; the sleep still follows, so
                // the work is retried five seconds later.
                while (true)
                {
                    try
                    {
                        ProcessNormalBrains();

                        if (syncUserMetaBrains)
                        {
                            ProcessUserMetaBrains();
                        }                        
                    }
                    catch(Exception e)
                    {
                        logger.Error(LogMessage.Create($"Exception caught while processing auto-sync brains: {e}"));
                    }

                    Thread.Sleep(SYNC_TIMER_DELAY);
                }
            });
        }

        /// <summary>
        /// A sync is requested only for brains that pass every check in turn. Example: a synced
        /// brain last synced 3 minutes ago is skipped because 3 &lt; 5. At 6 minutes it is synced
        /// if its last edit was over a minute ago, its server is reachable and it has fewer than
        /// five consecutive failures.
        /// </summary>
        private void ProcessNormalBrains()
        {
            foreach (AccessContext ac in clientLogic.AutoSyncAccessContexts)
            {
                // Only the first brain context of the access context is used; if there is none,
                // the result is null and the brain is skipped.
                ExtendedBrainInfo brain = brainDataManager.GetBrainContexts(ac).FirstOrDefault()?.Brain;
                if (brain == null || brain.BrainStatus != BrainStatus.Synced)
                {
                    // Invalid or unsyned-brain.
                    continue; 
                }

                // Check when last synced
                DateTime? lastSyncedTime = brainDataManager.GetLastSuccessfulSyncTime(ac);
                // A null time means no successful sync is recorded, so the interval check passes
                // and the brain is treated as due.
                if (lastSyncedTime != null && DateTime.UtcNow - lastSyncedTime < MIN_TIME_BETWEEN_SYNCS_NORMAL)
                {
                    // Too soon between syncs.
                    continue;
                }

                // Skip if changed too recently.
                if (DateTime.UtcNow - undoRedoManager.GetBrainLastUpdated(ac) < MIN_TIME_SINCE_BRAIN_UPDATE)
                {
                    continue;
                }

                // Skip if server not available.
                if (brain.ServerLogicConnector.IsServerAvailable() == false)
                {
                    continue;
                }

                // Core logic that requests a sync.
                if (clientLogic.ClientBrains.Single(b => b.BrainId == ac.BrainId && b.UserId == ac.UserId).ConsecutiveSyncFailureCount >= 5)
                {
                    // A notification was already shown for this context, so it is repeated only
                    // after more than two minutes, which keeps the five-second loop from notifying
                    // on every pass.
                    if (lastSkipNotificationDateTimes.ContainsKey(ac.CombinedKey))
                    {
                        if (DateTime.UtcNow - lastSkipNotificationDateTimes[ac.CombinedKey] > SKIP_NOTIFICATION_DELAY)
                        {
                            logger.Info(LogMessage.Create($"Continuing to skip auto-sync for Brain {ac.BrainId} of User {ac.UserId}"));
                            notificationManager.BroadcastNotification(Notification.CreateBrainNotification(Localization.GetText("Sync.SkippingAutoSync"), ac.BrainId, ac.UserId, Notification.DurationType.Static));
                            lastSkipNotificationDateTimes[ac.CombinedKey] = DateTime.UtcNow;
                        }
                    }
                    else
                    {
                        logger.Info(LogMessage.Create($"Skipping auto-sync for Brain {ac.BrainId} of User {ac.UserId}"));
                        notificationManager.BroadcastNotification(Notification.CreateBrainNotification(Localization.GetText("Sync.SkippingAutoSync"), ac.BrainId, ac.UserId, Notification.DurationType.Static));
                        lastSkipNotificationDateTimes.Add(ac.CombinedKey, DateTime.UtcNow);
                    }        
                    
                    continue;
                }
                else
                {
                    // When the failure count falls below five, the throttle entry is dropped, so a
                    // later run of failures notifies at once.
                    if(lastSkipNotificationDateTimes.ContainsKey(ac.CombinedKey))
                    {
                        lastSkipNotificationDateTimes.Remove(ac.CombinedKey);
                    }
                }

                // Normal brains pass the platform's IsMobileOs flag as the last argument, while
                // meta brains pass false.
                clientSyncOrchestrator.RequestSync(brain, true, platformInfo.IsMobileOs);
            }
        }

        /// <summary>
        /// Meta brains skip the status, recent-edit and failure-count checks, and may sync as often
        /// as once a minute instead of every five minutes.
        /// </summary>
        private void ProcessUserMetaBrains()
        {
            IEnumerable<Account> webAccounts = clientLogic.Accounts.Where(a => a.EndpointId == Endpoint.ENDPOINT_DEAULT_CLOUD && a.IsAuthenticated);
            foreach (Account account in webAccounts)
            {
                // Check when last synced
                ExtendedBrainInfo userMetaBrain = userMetaDataManager.GetBrainInfo(account.UserId);
                DateTime? lastSyncedTime = brainDataManager.GetLastSuccessfulSyncTime(userMetaBrain.AccessContext);
                if (lastSyncedTime != null && DateTime.UtcNow - lastSyncedTime < MIN_TIME_BETWEEN_SYNCS_META)
                {
                    // Too soon between syncs.
                    continue;
                }

                // Skip if server not available.
                if (userMetaBrain.ServerLogicConnector.IsServerAvailable() == false)
                {
                    continue;
                }

                // Core logic that requests a sync.
                clientSyncOrchestrator.RequestSync(userMetaBrain, true, false);
            }
        }
    }
}
