/*
 * Runs a background loop that decides when to ask the sync orchestrator to sync each access
 * context and, optionally, each enabled payroll integration. Start launches one task that repeats
 * a pass, sleeps five seconds and stops once Stop has set the flag. For an access context, the
 * pass checks the target's state and recent activity, the time of the last attempt and the
 * connection. It then either requests a batch sync or, after five or more failed attempts, warns
 * and notifies. Those notifications are throttled per context key through
 * _lastFailureNotifications, which only the loop thread touches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Profiles;
using WelreLio.Core;
using WelreLio.Core.Status;
using WelreLio.Core.Sync;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Sync;

public sealed class ClientSyncWorker
{
    /// <summary>
    /// The logger name is built by DecodeString when the type is initialised.
    /// </summary>
    private static readonly ILogger _logger = LogManager.GetLogger(DecodeString("óÆÐþ±«¸¶ñ¥\u0081\u009D\u009Em~?KfHN\u001Az7=?\u0004'\u000B\u000F>\u001Bïéèóï", "\u001Fº¸\u0015²ÉsëxöêÆ"));

    private static readonly TimeSpan MinimumSyncInterval = TimeSpan.FromMinutes(1.0);

    /// <summary>
    /// Skip an access context whose last recorded activity is newer than this; integrations use the
    /// shorter IntegrationActivityCooldown.
    /// </summary>
    private static readonly TimeSpan ActivityCooldown = TimeSpan.FromMinutes(5.0);

    private static readonly TimeSpan IntegrationActivityCooldown = TimeSpan.FromMinutes(1.0);

    private static readonly TimeSpan LoopDelay = TimeSpan.FromSeconds(5.0);

    /// <summary>
    /// Repeat failure notifications for the same context key are spaced at least this far apart.
    /// </summary>
    private static readonly TimeSpan FailureNotificationInterval = TimeSpan.FromMinutes(2.0);

    private bool _started;

    private bool _stopRequested;

    private readonly IClientLogic _clientLogic;

    private readonly SyncRepository _syncRepository;

    private readonly SyncStatusTracker _syncStatusTracker;

    private readonly IClientSyncOrchestrator _syncOrchestrator;

    private readonly ClientSettings _clientSettings;

    private readonly SyncTargetProvider _syncTargetProvider;

    private readonly NotificationService _notificationService;

    /// <summary>
    /// Maps an access context key to when its last failure notification went out; an entry is
    /// removed once the profile falls below five failures.
    /// </summary>
    private readonly Dictionary<string, DateTime> _lastFailureNotifications = new Dictionary<string, DateTime>();

    public ClientSyncWorker(IClientLogic clientLogic, SyncRepository syncRepository, SyncStatusTracker syncStatusTracker, IClientSyncOrchestrator syncOrchestrator, ClientSettings clientSettings, SyncTargetProvider syncTargetProvider, NotificationService notificationService)
    {
        _clientLogic = clientLogic;
        _syncRepository = syncRepository;
        _syncStatusTracker = syncStatusTracker;
        _syncOrchestrator = syncOrchestrator;
        _clientSettings = clientSettings;
        _syncTargetProvider = syncTargetProvider;
        _notificationService = notificationService;
    }

    public void Stop()
    {
        _stopRequested = true;
    }

    /// <summary>
    /// The flag lets only the first call start the loop; later calls return at once, even after
    /// Stop.
    /// </summary>
    public void Start(bool syncIntegrations)
    {
        if (_started)
        {
            return;
        }
        _started = true;
        Task.Run(delegate
        {
            while (!_stopRequested)
            {
                // An exception ends the rest of this pass but not the loop; it is logged and the
                // next pass starts after LoopDelay.
                try
                {
                    SyncAccessContexts();
                    if (syncIntegrations)
                    {
                        SyncIntegrations();
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(LogMessage.Create(DecodeString("", "") + $"{ex}", Array.Empty<object>()));
                }
                // Stop takes effect only after the current pass and this sleep, so up to about
                // five seconds after the flag is set.
                Thread.Sleep(LoopDelay);
            }
        });
    }

    private void SyncAccessContexts()
    {
        using IEnumerator<AccessContext> enumerator = _clientLogic.AccessContexts.GetEnumerator();
        while (enumerator.MoveNext())
        {
            AccessContext accessContext = enumerator.Current;
            if (_stopRequested)
            {
                return;
            }
            // Only the first sync entry's target is used; a context with no entries gives null and
            // is skipped.
            SyncTarget target = _syncRepository.GetSyncEntries(accessContext).FirstOrDefault()?.Target;
            if (target != null && target.State == SyncState.Active)
            {
                DateTime? lastActivity = _syncRepository.GetLastActivity(accessContext);
                // Example: activity three minutes ago is under the five-minute cooldown, so the
                // context waits for a later pass.
                if (lastActivity.HasValue && DateTime.UtcNow - lastActivity.GetValueOrDefault() < ActivityCooldown)
                {
                    continue;
                }
                // Both rules must hold: at least one minute since the last attempt and a
                // configured connection.
                if (DateTime.UtcNow - _syncStatusTracker.GetLastSyncAttempt(accessContext) >= MinimumSyncInterval && target.Connection.IsConfigured())
                {
                    // Single throws when no profile or more than one profile matches the company
                    // and user, which ends this pass through the loop's catch.
                    if (Enumerable.Single(_clientLogic.SyncProfiles, (SyncProfile profile) => profile.CompanyId == accessContext.CompanyId && profile.UserId == accessContext.UserId).FailedAttempts >= 5)
                    {
                        if (_lastFailureNotifications.ContainsKey(accessContext.Key))
                        {
                            // Example: notified at 10:00:00, then checked every five seconds; the
                            // next notice goes out on the first check after 10:02:00.
                            if (DateTime.UtcNow - _lastFailureNotifications[accessContext.Key] > FailureNotificationInterval)
                            {
                                _logger.Warning(LogMessage.Create(DecodeString("{P(9=5\u0017\0\u001E\u0010^ñã³éÊÁß\u0096Ü±¿½ô\u0093\u009E\u0080\u0096Übd`9bUO\\Rc", "\u0017p;u¦§îÏ") + $"{accessContext.CompanyId}" + DecodeString("ªþþ¿óÞÑÉâ", "G\u0097z1\u0003dFT") + $"{accessContext.UserId}", Array.Empty<object>()));
                                _notificationService.Publish(Notification.Create(Translation.Create(DecodeString("\u0007\"\u000C\n^$\u0015ìüãóÏÏîÃÉ«\u0098«·\u0083", ""), 0, includeInBuilds: false), accessContext.CompanyId, accessContext.UserId, Notification.Severity.Error, NotificationChannel.Default));
                                _lastFailureNotifications[accessContext.Key] = DateTime.UtcNow;
                            }
                        }
                        else
                        {
                            _logger.Warning(LogMessage.Create(DecodeString("§\u0090jzaqqA\rUN6&}$'\u000B\u000FS\u001Cîú¯ÔïÅÂÜ\u0099", "a2·©\u0018&Â*íM") + $"{accessContext.CompanyId}" + DecodeString("¿ÉË\u0094î±¬¢÷", "\u0018öËÄø\u0018") + $"{accessContext.UserId}", Array.Empty<object>()));
                            _notificationService.Publish(Notification.Create(Translation.Create(DecodeString(",ÿã÷µñÂÙÇÎ¬¢´\u009B\u0094\u009C\u0080¥\u0084ko", "³×G¬qyaS"), 0, includeInBuilds: false), accessContext.CompanyId, accessContext.UserId, Notification.Severity.Error, NotificationChannel.Default));
                            // The first time a context reaches the threshold, it is notified at
                            // once and its time is recorded.
                            _lastFailureNotifications.Add(accessContext.Key, DateTime.UtcNow);
                        }
                    }
                    else
                    {
                        if (_lastFailureNotifications.ContainsKey(accessContext.Key))
                        {
                            // Clearing the entry means the next time this context reaches five
                            // failures, it is notified at once instead of throttled.
                            _lastFailureNotifications.Remove(accessContext.Key);
                        }
                        _syncOrchestrator.RequestSync(target, batchSync: true, _clientSettings.BatchUpload);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlike access contexts, integrations have no minimum interval between attempts, only the
    /// one-minute activity cooldown and the configuration check.
    /// </summary>
    private void SyncIntegrations()
    {
        foreach (IntegrationSetting integration in _clientLogic.Integrations.Where((IntegrationSetting setting) => setting.Kind == IntegrationKind.Payroll && setting.IsEnabled))
        {
            if (_stopRequested)
            {
                return;
            }
            SyncTarget target = _syncTargetProvider.GetSyncTarget(integration.SyncTargetId);
            DateTime? lastActivity = _syncRepository.GetLastActivity(target.AccessContext);
            if (lastActivity.HasValue && DateTime.UtcNow - lastActivity.GetValueOrDefault() < IntegrationActivityCooldown)
            {
                continue;
            }
            if (target.Connection.IsConfigured())
            {
                // Integrations always sync in batch mode but never use batch upload, whatever the
                // client settings say.
                _syncOrchestrator.RequestSync(target, batchSync: true, batchUpload: false);
            }
        }
    }

    /// <summary>
    /// Seeds from the sum of the key's first four characters, then XORs each character with (seed +
    /// index * 7) % 255; each position is independent, so the loop's direction doesn't change the
    /// result.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        int length = value!.Length;
        char[] chars = value.ToCharArray();
        for (int index = --length; index >= 0; index--)
        {
            // The % is applied before ^. Example: seed 400 at index 2 gives 414 % 255 = 159, so
            // that character is XORed with 159.
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }
        return new string(chars);
    }
}
