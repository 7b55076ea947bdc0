/*
 * Runs a background loop that, every five seconds, starts automatic syncs for access contexts that
 * are due and, if requested, syncs for sites with pending uploads. Start launches the loop once on
 * a thread-pool task, and Stop sets a flag that the loop and both passes check between items. A
 * scheduled sync is skipped while the site synced recently, the user was recently active, the sync
 * gate refuses, or failed attempts have reached the retry limit. At the limit, the user is
 * notified instead, and _failureNotificationTimes limits repeat notifications per context key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.State;
using WelreLio.Core;
using WelreLio.Core.Access;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.DataExchange;

public sealed class ClientJobExecutionCoordinator
{
    private static readonly ILogger _logger = LogManager.GetLogger(DecodeString("\u00025\u0001)\0\u0018éé\u00A0ÖðÊÏßÌ\u0091\u0095´º¸Ì¨\u0085\u0083\u0091UtzxoH^VY >", "8|3n·iîOÙ"));
    /// <summary>
    /// A context must have had no activity for this long before a scheduled sync starts.
    /// </summary>
    private static readonly TimeSpan ActivityQuietPeriod = TimeSpan.FromMinutes(1);
    /// <summary>
    /// Minimum gap since the last sync before a scheduled sync is due again.
    /// </summary>
    private static readonly TimeSpan SyncInterval = TimeSpan.FromMinutes(5);
    /// <summary>
    /// Pending uploads use this shorter gap, so they go out sooner than the five-minute scheduled
    /// syncs.
    /// </summary>
    private static readonly TimeSpan UploadSyncInterval = TimeSpan.FromMinutes(1);
    private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(5);
    private static readonly TimeSpan FailureNotificationInterval = TimeSpan.FromMinutes(2);
    /// <summary>
    /// Once a site's failed attempt count reaches five, scheduled syncs stop and failure
    /// notifications are sent instead.
    /// </summary>
    private const int FailureRetryLimit = 5;

    private readonly IClientLogic _clientLogic;
    private readonly RemoteSiteRegistry _remoteSiteRegistry;
    private readonly ClientAccessLifecycleManager _accessLifecycleManager;
    private readonly IClientSyncOrchestrator _syncOrchestrator;
    private readonly ClientSyncSettings _syncSettings;
    private readonly RemoteSiteRuntimeProvider _remoteSiteRuntimeProvider;
    private readonly ClientNotificationCenter _notificationCenter;
    /// <summary>
    /// Maps a context key to the UTC time of its last failure notification, and is only changed
    /// inside the loop task; an entry exists only while that context is at or over the retry limit.
    /// </summary>
    private readonly Dictionary<string, DateTime> _failureNotificationTimes = new(StringComparer.Ordinal);
    private bool _started;
    private bool _stopRequested;

    public ClientJobExecutionCoordinator(
        IClientLogic clientLogic,
        RemoteSiteRegistry remoteSiteRegistry,
        ClientAccessLifecycleManager accessLifecycleManager,
        IClientSyncOrchestrator syncOrchestrator,
        ClientSyncSettings syncSettings,
        RemoteSiteRuntimeProvider remoteSiteRuntimeProvider,
        ClientNotificationCenter notificationCenter)
    {
        _clientLogic = clientLogic;
        _remoteSiteRegistry = remoteSiteRegistry;
        _accessLifecycleManager = accessLifecycleManager;
        _syncOrchestrator = syncOrchestrator;
        _syncSettings = syncSettings;
        _remoteSiteRuntimeProvider = remoteSiteRuntimeProvider;
        _notificationCenter = notificationCenter;
    }

    public void Stop()
    {
        _stopRequested = true;
    }

    /// <summary>
    /// A second call does nothing, even if the flag differs, so includePendingUploads is fixed by
    /// the first call.
    /// </summary>
    public void Start(bool includePendingUploads)
    {
        if (_started)
        {
            return;
        }

        _started = true;
        // The task is not awaited, and any exception from a pass is caught inside the loop, so one
        // failing pass does not end the loop.
        _ = Task.Run(delegate
        {
            while (!_stopRequested)
            {
                try
                {
                    ProcessScheduledSyncs();
                    if (includePendingUploads)
                    {
                        ProcessPendingUploads();
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(LogMessage.Format(string.Concat(DecodeString("", "ÓwÄ\u0013XHfí"), $"{ex}"), Array.Empty<object>()), 72);
                }

                // The loop sleeps after every pass, including failed ones, so Stop takes effect
                // within the current pass plus up to five seconds.
                Thread.Sleep(PollInterval);
            }
        });
    }

    private void ProcessScheduledSyncs()
    {
        foreach (ClientAccessContext clientAccessContext in _clientLogic.AccessContexts)
        {
            if (_stopRequested)
            {
                break;
            }

            RemoteSiteFeatureRuntime remoteSiteFeatureRuntime = _remoteSiteRegistry.GetSiteFeatures(clientAccessContext)
                .FirstOrDefault()?.Runtime;
            // Only the first feature runtime of the context is considered, and only when its
            // driver is Automatic.
            if (remoteSiteFeatureRuntime == null || remoteSiteFeatureRuntime.SyncDriver != RemoteSiteSyncDriver.Automatic)
            {
                continue;
            }

            // A context that has never synced has no time, so it passes this check.
            DateTime? dateTime = _remoteSiteRegistry.GetLastSyncTime(clientAccessContext);
            if (dateTime.HasValue && DateTime.UtcNow - dateTime < SyncInterval)
            {
                continue;
            }

            // For example, activity 30 seconds ago is under the one-minute quiet period, so the
            // context is skipped this pass.
            if (DateTime.UtcNow - _accessLifecycleManager.GetLastActivityTime(clientAccessContext) < ActivityQuietPeriod || !remoteSiteFeatureRuntime.SyncGate.CanStart())
            {
                continue;
            }

            // Single throws unless exactly one retry state matches the user and site, and the
            // exception aborts the rest of this pass.
            int failedRetryCount = _clientLogic.SiteRetryStates.Single(retryState => retryState.UserId == clientAccessContext.UserId && retryState.SiteId == clientAccessContext.SiteId).FailedAttempts;
            if (failedRetryCount >= FailureRetryLimit)
            {
                // Re-notifies only when more than two minutes have passed since the last
                // notification; for example, at 1.5 minutes the context is skipped silently.
                if (_failureNotificationTimes.ContainsKey(clientAccessContext.Key))
                {
                    if (DateTime.UtcNow - _failureNotificationTimes[clientAccessContext.Key] > FailureNotificationInterval)
                    {
                        _logger.Warning(LogMessage.Format(string.Concat(DecodeString("8íçäþðÐÅÝÝá¼\u00A0ö®\u008F\u0082\u0082Ù`}{y0WR\\Z`!!'|!\u0018\u0010\u0011\u0011¦", ""), $"{clientAccessContext.UserId}", DecodeString("e#5z4\u001B\n\u0004]", "ØÃXP\"\u0010"), $"{clientAccessContext.SiteId}"), Array.Empty<object>()), 120);
                        _notificationCenter.Publish(ClientNotification.Create(NotificationText.Create(DecodeString("\u0088\u009B\u0087\u0093Ù\u00ADmddkKGWvK1#\0#\u000F\u000B", "X¥Ë\u0012Ý"), 0, false), clientAccessContext.UserId, clientAccessContext.SiteId, ClientNotification.Severity.Error, NotificationDisplay.Default));
                        _failureNotificationTimes[clientAccessContext.Key] = DateTime.UtcNow;
                    }
                }
                else
                {
                    _logger.Warning(LogMessage.Format(string.Concat(DecodeString("ÝþõÓÚØÖØæ¬¡¯\u008DÄ\u0083\u008E\u0090e-rtP\trE_,\"s", "IôzÕ*íæ\u001FK"), $"{clientAccessContext.UserId}", DecodeString("*~~?s^QIb", "F(¿Û#ÌÑk~±~°Ñ\u001A\u001Dî\u009D\u0005"), $"{clientAccessContext.SiteId}"), Array.Empty<object>()), 129);
                    _notificationCenter.Publish(ClientNotification.Create(NotificationText.Create(DecodeString("¿\u008A\u0094a'C|wU\\ZT&\t:\"27\u0012\u001C\u001A", ""), 0, false), clientAccessContext.UserId, clientAccessContext.SiteId, ClientNotification.Severity.Error, NotificationDisplay.Default));
                    _failureNotificationTimes.Add(clientAccessContext.Key, DateTime.UtcNow);
                }

                continue;
            }

            // Removing the entry once the count is below the limit means reaching the limit again
            // notifies immediately.
            if (_failureNotificationTimes.ContainsKey(clientAccessContext.Key))
            {
                _failureNotificationTimes.Remove(clientAccessContext.Key);
            }

            // Passes the settings' ForceFullSync value; the upload path passes false in this
            // position.
            _syncOrchestrator.StartSync(remoteSiteFeatureRuntime, true, _syncSettings.ForceFullSync, null);
        }
    }

    private void ProcessPendingUploads()
    {
        // Only states that are Pending and have pending uploads are visited.
        foreach (ClientSiteDataExchangeState clientSiteDataExchangeState in _clientLogic.SiteDataExchangeStates.Where(state =>
        {
            return state.Status == ClientSiteDataExchangeStatus.Pending && state.HasPendingUploads;
        }))
        {
            if (_stopRequested)
            {
                return;
            }

            RemoteSiteFeatureRuntime remoteSiteFeatureRuntime = _remoteSiteRuntimeProvider.GetRuntime(clientSiteDataExchangeState.SiteKey);
            DateTime? dateTime = _remoteSiteRegistry.GetLastSyncTime(remoteSiteFeatureRuntime.AccessContext);
            if (dateTime.HasValue && DateTime.UtcNow - dateTime < UploadSyncInterval)
            {
                continue;
            }

            // A refused gate simply leaves the upload for a later pass.
            if (remoteSiteFeatureRuntime.SyncGate.CanStart())
            {
                _syncOrchestrator.StartSync(remoteSiteFeatureRuntime, true, false, null);
            }
        }
    }

    /// <summary>
    /// XORs each character with (seed + index × 7) mod 255, where seed is the sum of the first four
    /// key characters; for example, seed 100 at index 2 gives 114.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }

        return new string(chars);
    }
}
