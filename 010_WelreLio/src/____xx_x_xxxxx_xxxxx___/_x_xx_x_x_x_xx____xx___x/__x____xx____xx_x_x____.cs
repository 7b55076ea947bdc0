/*
 * Runs a polling loop on a background task that checks each access context's data exchange binding
 * and, optionally, each active subscription, and asks the sync orchestrator to start a sync when
 * one is due. A context is due only after enough time has passed since its last success and its
 * last attempt, and only if its binding's check passes. Contexts with five or more failures are
 * skipped and trigger a warning that repeats at most once per interval. The start flag, the stop
 * flag and the warning-time map are the state shared between the caller and the loop.
 */
using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;
using WelreLio._xxxxxx___xxx____xx_x__x;

namespace WelreLio.____xx_x_xxxxx_xxxxx___._x_xx_x_x_x_xx____xx___x;

/// <summary>
/// Runs a background loop that starts due data exchange syncs and warns about repeatedly failing ones.
/// </summary>
public sealed class __x____xx____xx_x_x____
{
    /// <summary>
    /// The logger name is stored encoded and decoded once, when the type is first used.
    /// </summary>
    private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger
        Logger = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(
            DecodeString(
                "7\u0002\u0014:\rçäúµáÅÙÒÐ±â\u0080£\u008F\u008BÁ·\u0088qc@cOKbWS%,7+",
                "ïªuSÝ`4"));

    /// <summary>
    /// A binding is not retried within one minute of its previous attempt, even if its last success
    /// is old.
    /// </summary>
    private static readonly TimeSpan MinimumTimeSinceLastAttempt =
        TimeSpan.FromMinutes(1);

    /// <summary>
    /// Makes the start method idempotent, so at most one polling task runs per instance.
    /// </summary>
    private bool _started;

    private static readonly TimeSpan SyncInterval =
        TimeSpan.FromMinutes(5);

    /// <summary>
    /// Set by the stop method and read by the loop between iterations and between items, so
    /// stopping takes effect after the current item and its sleep.
    /// </summary>
    private bool _stopRequested;

    private readonly IClientLogic _clientLogic;

    private static readonly TimeSpan SubscriptionSyncInterval =
        TimeSpan.FromMinutes(1);

    private static readonly TimeSpan PollInterval =
        TimeSpan.FromSeconds(5);

    private readonly _xxxxx_x_xxxxxx___xxx_ _bindingStore;

    private readonly WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_._x_xx__x_x__x__xx_x___ _attemptTracker;

    private readonly IClientSyncOrchestrator _syncOrchestrator;

    private readonly WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo _settings;

    /// <summary>
    /// Maps an access-context key to the time of the last failure warning, so a persistently
    /// failing context is not reported on every poll.
    /// </summary>
    private readonly Dictionary<string, DateTime> _failureWarningTimes =
        new();

    private readonly __x_xxx_x___x_x__xxxxxx _bindingResolver;

    private readonly WelreLio._xxxxxx___xxx____xx_x__x._x____xxxxxx____x_x_x__x _notifier;

    private static readonly TimeSpan FailureWarningInterval =
        TimeSpan.FromMinutes(2);

    /// <summary>
    /// Creates the sync runner with its runtime services.
    /// </summary>
    public __x____xx____xx_x_x____(
        IClientLogic clientLogic,
        _xxxxx_x_xxxxxx___xxx_ bindingStore,
        WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_._x_xx__x_x__x__xx_x___ attemptTracker,
        IClientSyncOrchestrator syncOrchestrator,
        WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo settings,
        __x_xxx_x___x_x__xxxxxx bindingResolver,
        WelreLio._xxxxxx___xxx____xx_x__x._x____xxxxxx____x_x_x__x notifier)
    {
        _clientLogic = clientLogic;
        _bindingStore = bindingStore;
        _attemptTracker = attemptTracker;
        _syncOrchestrator = syncOrchestrator;
        _settings = settings;
        _bindingResolver = bindingResolver;
        _notifier = notifier;
    }

    /// <summary>
    /// Stops the background sync loop.
    /// </summary>
    public void __xx_xx_x__x_x__xx__xx_x()
    {
        // Only raises the flag; a sync already handed to the orchestrator is not cancelled.
        _stopRequested = true;
    }

    /// <summary>
    /// Reverses a character-wise XOR: the seed is the sum of the key's first four characters, so
    /// the key needs at least four. Each character is XORed with (seed + 7·i) mod 255, because %
    /// binds tighter than ^. For example, a seed of 300 at index 2 gives (300 + 14) % 255 = 59.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Starts the background sync loop once.
    /// </summary>
    public void ___x__x______x_x__x___x_(bool includeSubscriptions)
    {
        // A second call returns at once, and the includeSubscriptions value from the first call
        // stays in effect.
        if (_started)
            return;

        _started = true;
        Task.Run(() =>
        {
            while (!_stopRequested)
            {
                // Any exception is logged and the loop continues, so one failing context cannot
                // end the background task.
                try
                {
                    SyncDueBindings();
                    if (includeSubscriptions)
                        SyncSubscriptions();
                }
                catch (Exception ex)
                {
                    Logger.__xx__x_xxxxx_x_xxx__x_(
                        WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                            DecodeString("åï.tzyg<\f", "UhÉ\u001B\u008E`|\u007F\réä") + $"{ex}"));
                }

                // The loop waits five seconds between passes; the interval checks below decide
                // what actually gets synced.
                Thread.Sleep(PollInterval);
            }
        });
    }

    private void SyncDueBindings()
    {
        foreach (var accessContext in _clientLogic.___x__xxxx_x_x__x_x_x_x_)
        {
            if (_stopRequested)
                return;

            // Only the first binding stored for the context is considered; a context with none
            // yields null and is skipped.
            var dataExchangeBinding = _bindingStore._x___x_x_xxx__x_x___xxx_(accessContext)
                .FirstOrDefault()?._xxxxxx_x__xxxxxxxx_xxx_;
            // Only bindings in one particular mode are synced here.
            if (dataExchangeBinding == null ||
                dataExchangeBinding._x_x______x___xx_____x != _x___x_____x___xx_xx__.___xx_xxxx_______x____x)
                continue;

            // A null time means the context has never synced successfully, so it is due at once;
            // otherwise it waits five minutes. For example, a success three minutes ago is
            // skipped.
            var lastSuccessfulSyncTime = _bindingStore.__x_x__xxx__x__x_____xx(accessContext);
            if (lastSuccessfulSyncTime != null &&
                DateTime.UtcNow - lastSuccessfulSyncTime.Value < SyncInterval)
                continue;

            if (DateTime.UtcNow - _attemptTracker.___xx_xxx_x__xx_x_(accessContext) <
                MinimumTimeSinceLastAttempt)
                continue;

            // The binding's own check must also pass before a sync starts.
            if (!dataExchangeBinding._xx_x_x__x_x_xx_x_xx_xx_.____xxxxxxxx____x_____x_())
                continue;

            // Single requires exactly one state entry whose two fields match the context; no
            // match, or more than one, throws and ends this pass.
            var failureCount =
                _clientLogic
                    .__x__x__x___x___x___x.Single(state =>
                        state.__x_____xxxxx___xxxxx_xx == accessContext.___x__x__xxxx_xx__x____x &&
                        state._xxx___x__x___xx__xxx__x == accessContext.__x_xx_xxxxxx__x__xxxxx_)
                    .__x_xx_x__xx__xxxxxxx_x;

            // At five or more recorded failures the context is not synced; it only produces
            // warnings.
            if (failureCount >= 5)
            {
                if (_failureWarningTimes.ContainsKey(accessContext.___x_xxx_xx_xxxxx__x_))
                {
                    // A warning repeats only after more than two minutes. For example, a warning
                    // 90 seconds ago stays silent, and one 150 seconds ago logs, notifies and
                    // resets the time.
                    if (DateTime.UtcNow - _failureWarningTimes[accessContext.___x_xxx_xx_xxxxx__x_] >
                        FailureWarningInterval)
                    {
                        Logger._xxxxx_xxxx___x__xxx__(
                            WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                                DecodeString("", "7Ä½\u0014ZiË") + $"{accessContext.___x__x__xxxx_xx__x____x}" +
                                DecodeString("Ã\u0085\u0097ØUtkg<", ",Â\u009C,\u000CÜñá\u0091p3î\u0087") +
                                $"{accessContext.__x_xx_xxxxxx__x__xxxxx_}"));

                        _notifier.__x__xx___xx______xx_x(
                            ______x______xx_x_____xx.__xx_xxxx_x_x__xxx_x__x(
                                __x____x____x___xxx__x_x.GetText(
                                    DecodeString(
                                        "\u0006%\r\t_+\u0014ïýäòÌÎñÂÊª\u009Fª´\u0082",
                                        "\"B\u0089{+PB"),
                                    0,
                                    false),
                                accessContext.___x__x__xxxx_xx__x____x,
                                accessContext.__x_xx_xxxxxx__x__xxxxx_,
                                ______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.___,
                                ___xxxx_xxx__x_xxx_x_xx.___xx_x__xxx__x_____xx));

                        _failureWarningTimes[accessContext.___x_xxx_xx_xxxxx__x_] = DateTime.UtcNow;
                    }

                    // Skips the sync whether or not a warning was sent.
                    continue;
                }

                // First warning for this context: it is logged and notified at once and its time
                // is recorded below.
                Logger._xxxxx_xxxx___x__xxx__(
                    WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        DecodeString("", "7Ä½\u0014ZiË") + $"{accessContext.___x__x__xxxx_xx__x____x}" +
                        DecodeString("", ",Â\u009C,\u000CÜñá\u0091p3î\u0087") +
                        $"{accessContext.__x_xx_xxxxxx__x__xxxxx_}"));

                _notifier.__x__xx___xx______xx_x(
                    ______x______xx_x_____xx.__xx_xxxx_x_x__xxx_x__x(
                        __x____x____x___xxx__x_x.GetText(
                            DecodeString(
                                "\u0006%\r\t_+\u0014ïýäòÌÎñÂÊª\u009Fª´\u0082",
                                "^º¬\u008F\u008DÚOÈù"),
                            0,
                            false),
                        accessContext.___x__x__xxxx_xx__x____x,
                        accessContext.__x_xx_xxxxxx__x__xxxxx_,
                        ______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.___,
                        ___xxxx_xxx__x_xxx_x_xx.___xx_x__xxx__x_____xx));

                _failureWarningTimes.Add(
                    accessContext.___x_xxx_xx_xxxxx__x_,
                    DateTime.UtcNow);

                continue;
            }

            // Clearing the entry once the count drops below five means a later run of failures
            // warns immediately again.
            if (_failureWarningTimes.ContainsKey(accessContext.___x_xxx_xx_xxxxx__x_))
                _failureWarningTimes.Remove(accessContext.___x_xxx_xx_xxxxx__x_);

            // The third argument comes from the client settings, unlike the subscription path,
            // which always passes false.
            _syncOrchestrator._x_x____x_x__x_x_xx__x(
                dataExchangeBinding,
                true,
                _settings.__xxx_xx__x___x__xx__x_);
        }
    }

    private void SyncSubscriptions()
    {
        // Only subscriptions of one kind whose flag is set are considered.
        foreach (var subscription in
                 _clientLogic.__x_x_xxx_xxxxx__xxx__xx.Where(item =>
                     item.___x__x_x_x_x__xxx_xx_ == _x___xx__xx___x_xx_x_xxx.___xxxx__xxxx_xx____xxx &&
                     item._x____xx_x_x__x_xx___x_))
        {
            if (_stopRequested)
                return;

            // The resolved binding is used without a null check, and its key is used to look up
            // the last successful sync.
            var dataExchangeBinding = _bindingResolver.___xxxxx_x_x__xxx___xxxx(
                subscription.__x_x_x_xx_xxx_x__xxxxx);
            var lastSuccessfulSyncTime = _bindingStore.__x_x__xxx__x__x_____xx(
                dataExchangeBinding.__x_____xx__xxxx_____x);

            // Subscriptions use a one-minute interval since their last success and have no attempt
            // throttling or failure check.
            if (lastSuccessfulSyncTime != null &&
                DateTime.UtcNow - lastSuccessfulSyncTime.Value < SubscriptionSyncInterval)
                continue;

            if (!dataExchangeBinding._xx_x_x__x_x_xx_x_xx_xx_.____xxxxxxxx____x_____x_())
                continue;

            _syncOrchestrator._x_x____x_x__x_x_xx__x(dataExchangeBinding, true, false);
        }
    }
}
