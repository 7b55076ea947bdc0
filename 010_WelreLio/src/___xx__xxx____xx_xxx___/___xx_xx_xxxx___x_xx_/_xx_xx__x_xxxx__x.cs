/*
 * Runs a background loop that asks the sync orchestrator to sync brains that pass a series of
 * gates, then sleeps five seconds before the next pass. Each pass walks the client's access
 * contexts and, if requested at start, its filtered shared entries. For an access context the
 * brain must exist and be in one given state, its last sync must be at least five minutes old, and
 * the context must have had no activity in the last minute and pass the brain's own check. The
 * matching account's counter then decides between syncing and a throttled warning. The start
 * method must be called once, and the stop method ends the loop.
 */
using CalsaVia;
using CalsaVia._xx__x_xx_x_____xxxx__;
using CalsaVia.___xxx_x_x_x___________;
using CalsaVia._x_x_xxx_x_____x_xxx_x_;
using CalsaVia._xx___x_xx__xxx_x_xx_x_;
using WelreLio.___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__;
using WelreLio.___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__._xx__xxx_x_xxx_xxxxxxxx;
using WelreLio.___xx__xxx____xx_xxx___._x________xxxx_x_x_x__x;
using WelreLio.___xx__xxx____xx_xxx___._x_x_xx___xxx____xxx__x;
using WelreLio.___xx__xxx____xx_xxx___.___xx_xx_xxxx___x_xx_;
using WelreLio.___xx__xxx____xx_xxx___.____xx_x_x___xx___xx_;
using WelreLio.___xx__xxx____xx_xxx___.__xx__xx_xxx___xx_x__;

namespace WelreLio.___xx__xxx____xx_xxx___.___xx_xx_xxxx___x_xx_;

public sealed class _xx_xx__x_xxxx__x
{
    private static readonly WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger Logger = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(DecodeString("", "vB¡wIë\u0012"));

    /// <summary>
    /// Access contexts with activity more recent than this are skipped; for example, activity 30
    /// seconds ago gives 30 s &lt; 1 min, so that pass leaves the context alone.
    /// </summary>
    private static readonly TimeSpan RecentActivityWindow = TimeSpan.FromMinutes(1.0);

    /// <summary>
    /// A context last synced 3 minutes ago gives 3 &lt; 5 and is skipped; a context with no
    /// recorded sync is never held back by this check.
    /// </summary>
    private static readonly TimeSpan MinSyncInterval = TimeSpan.FromMinutes(5.0);

    /// <summary>
    /// Shorter gate used only for shared entries in SyncSharedBrains.
    /// </summary>
    private static readonly TimeSpan MinSharedSyncInterval = TimeSpan.FromMinutes(1.0);

    /// <summary>
    /// Pause after every pass, including a pass that ended with an exception.
    /// </summary>
    private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(5.0);
    /// <summary>
    /// Minimum gap between repeated warnings for the same key in _lastWarningTimes.
    /// </summary>
    private static readonly TimeSpan WarningInterval = TimeSpan.FromMinutes(2.0);

    private readonly IClientLogic _clientLogic;

    private readonly _xx_x_x__xx__xx__xxx_x_ _syncStore;

    private readonly WelreLio.garvabex._x__x__xx________x_xx_x_._x_xx_xxx_xxxxxx_xxxxx_x _activityTracker;

    private readonly IClientSyncOrchestrator _syncOrchestrator;

    private readonly WelreLio.garvabex._x________xxxx_x_x_x__x _settings;

    private readonly ______x_____x_x___xx_x _brainResolver;

    private readonly WelreLio.garvabex.__x_x_xx___x_x_xxx___xx_ _notifier;

    /// <summary>
    /// Never reset, so after a stop a second call to the start method returns without starting a
    /// new loop.
    /// </summary>
    private bool _started;

    /// <summary>
    /// Checked before each pass and before each access context or shared entry, so a stop takes
    /// effect at the next of those checks.
    /// </summary>
    private bool _stopRequested;

    /// <summary>
    /// Holds the time each key last got a warning; in the code here only the background loop reads
    /// or writes it.
    /// </summary>
    private readonly Dictionary<string, DateTime> _lastWarningTimes = new Dictionary<string, DateTime>();

    public _xx_xx__x_xxxx__x(IClientLogic clientLogic,
        _xx_x_x__xx__xx__xxx_x_ syncStore,
        WelreLio.garvabex._x__x__xx________x_xx_x_._x_xx_xxx_xxxxxx_xxxxx_x activityTracker,
        IClientSyncOrchestrator syncOrchestrator,
        WelreLio.garvabex._x________xxxx_x_x_x__x settings,
        ______x_____x_x___xx_x brainResolver,
        WelreLio.garvabex.__x_x_xx___x_x_xxx___xx_ notifier)
    {
        _clientLogic = clientLogic;
        _syncStore = syncStore;
        _activityTracker = activityTracker;
        _syncOrchestrator = syncOrchestrator;
        _settings = settings;
        _brainResolver = brainResolver;
        _notifier = notifier;
    }

    /// <summary>
    /// Only sets the flag. It does not interrupt a sleep or a call already in progress, so the loop
    /// can take up to one poll interval, plus the current step, to end.
    /// </summary>
    public void __x___x_xxx__x_xxx_xxxx_()
    {
        _stopRequested = true;
    }

    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's first
    /// four characters. For example, a seed of 100 at i = 2 gives a mask of 114. The key needs at
    /// least four characters or the indexing throws, and because XOR undoes itself, applying the
    /// same key twice restores the input.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char seed = (char)(key[0] + key[1] +
                            key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }

        return new string(chars);
    }

    public void _xxxxx_x__xxxxxxxx_x____(bool includeSharedBrains)
    {
        if (_started)
        {
            return;
        }

        _started = true;
        // The task is not kept. Exceptions from a pass are caught inside the loop, so one failing
        // pass is logged and retried after the poll interval, while SyncSharedBrains is skipped
        // for that pass if SyncAccessContexts throws.
        _ = Task.Run(delegate
        {
            while (!_stopRequested)
            {
                try
                {
                    SyncAccessContexts();
                    if (includeSharedBrains)
                    {
                        SyncSharedBrains();
                    }
                }
                catch (Exception @ex)
                {
                    Logger.__xxx__xx_x____xx__x_xx(
                        WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx
                            ._xx_x_xx_xxxxx_xxxxx___x(
                                DecodeString("vB\"-?\"4\v\u0005R\u001Aáòéýè\u0083ÝÙÑÓ£í¤©\u008D\u008A\u0095\u0084\u008Docs;C\\DX\u001365=9A\n\u001D\u0017\u0014êø¨¹", "")
                                + $"{@ex}"), 82);
                }

                Thread.Sleep(PollInterval);
            }
        });
    }

    private void SyncAccessContexts()
    {
        using IEnumerator<WelreLio.garvabex.__xx_xx___xx__x_xxx____x> enumerator =
            _clientLogic._x_____xx______x__xxxx_.GetEnumerator();
        while (enumerator.MoveNext())
        {
            WelreLio.garvabex.__xx_xx___xx__x_xxx____x accessContext = enumerator.Current;
            if (_stopRequested)
            {
                return;
            }

            // Only the first entry the sync store returns for this context is used, and any others
            // are ignored.
            __xx_xx_xx____x_x_xxxx_ brain = _syncStore
                .__x_x_x_xx_x_xx_x___x_x_(accessContext)
                .FirstOrDefault()
                ?.__xx_x_xx_x_xxxxxxxx__x_;
            // No brain, or a brain in any state other than this one, means nothing is done for
            // this context.
            if (brain == null || brain.__x_x_____xxxxx__x__x_xx !=
                __x_x_xxxxx___xxxx_xx_xx._x_x__xx__x_xxxxxxxx__xx)
            {
                continue;
            }

            DateTime? lastSync = _syncStore._xxx_x_x_____x______x___(accessContext);
            if (lastSync.HasValue &&
                DateTime.UtcNow - lastSync < MinSyncInterval)
            {
                continue;
            }

            // Both a recent activity time and a false result from the brain's check hold the sync
            // back until a later pass.
            if (DateTime.UtcNow - _activityTracker._x_xxx_x_xxxxxx___xx(accessContext) <
                  RecentActivityWindow ||
                !brain._xx___xxxx_x___xxx_x____._xx_xx_x__xx_xx_xx_x_x())
            {
                continue;
            }

            // Single throws if no account, or more than one, matches both keys. The exception ends
            // the whole pass through the loop's catch, so later contexts wait for the next pass.
            if (_clientLogic._x_xx__x_x___xx_x_xxx_xx.Single(
                        account =>
                            account.__xx_x__xxx_x___x_x_xx_x ==
                            accessContext.__x_xxxxx_____x_xxxx_xxx &&
                            account._xx__xx__x_xxxx___xxx__ ==
                            accessContext.___xx_x___xx__xxx_____)
                    .____xx_xxx__xx_x___xxx >= 5)
            {
                // A counter of 5 or more blocks the sync and raises a warning. The first time, the
                // warning is logged and sent at once; later ones are sent only after two minutes,
                // so a warning at t=0 repeats on the first pass after t=2 min.
                if (_lastWarningTimes.ContainsKey(accessContext._x___x_xx___xxxxx_xxxx_))
                {
                    if (DateTime.UtcNow - _lastWarningTimes[accessContext._x___x_xx___xxxxx_xxxx_] >
                        WarningInterval)
                    {
                        Logger._x_xxxx_____xx_xxxx_xx_(
                            WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx
                                ._xx_x_xx_xxxxx_xxxxx___x(
                                    DecodeString("", "Pé½Õl\u0015°Ú ")
                                    + $"{accessContext.__x_xxxxx_____x_xxxx_xxx}" + DecodeString("", "¬\u0013@ÍÍ#")
                                    + $"{accessContext.___xx_x___xx__xxx_____}"), 130);
                        _notifier.___xxxxx________x_x___x(
                            WelreLio.garvabex.____xx_x_x___xx___xx_._x__xxxxxx_x_xx_xxx_xx(
                                WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                    DecodeString("\u0005$\n\u0008\\*ëîþåõÍÍðÍË©\u009e\u00adµ\u0081", "\u0084\u0012Ïï"),
                                    0, false), accessContext.__x_xxxxx_____x_xxxx_xxx,
                                accessContext.___xx_x___xx__xxx_____, (
                                    WelreLio.garvabex.____xx_x_x___xx___xx_.
                                    ___x_xx_x_x_xx__x___xx__)4,
                                (WelreLio.garvabex.__xx_x_____xx_x__xx__x)0));
                        // Refreshed only when a warning is sent, so the two-minute gap counts from
                        // the last warning, not from the last check.
                        _lastWarningTimes[accessContext._x___x_xx___xxxxx_xxxx_] = DateTime.UtcNow;
                    }
                }
                else
                {
                    Logger._x_xxxx_____xx_xxxx_xx_(
                        WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx
                            ._xx_x_xx_xxxxx_xxxxx___x(
                                DecodeString("NOBBI)))u=\u0016\u001E\u001EU\u000Cÿã÷»ÄÆÂ\u0097ü·\u00adº´Á", "\u0004Ì\u001D/ºï.íß")
                                + $"{accessContext.__x_xxxxx_____x_xxxx_xxx}" + DecodeString("", "¤\nÎU¡h\u009aþøj\\Z\u001E\u001B(") + $"{accessContext.___xx_x___xx__xxx_____}"),
                        139);
                    _notifier.___xxxxx________x_x___x(
                        WelreLio.garvabex.____xx_x_x___xx___xx_._x__xxxxxx_x_xx_xxx_xx(
                            WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                                DecodeString("S~`v2pAXHO/#3\u001A\u0017\u001D\u001F$\u0007ëï", "ÐÃº°ÞæxÁúgZWYt"),
                                0, false), accessContext.__x_xxxxx_____x_xxxx_xxx, accessContext.___xx_x___xx__xxx_____,
                            (
                                WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__)4,
                            (WelreLio.garvabex.__xx_x_____xx_x__xx__x)0));
                    _lastWarningTimes.Add(accessContext._x___x_xx___xxxxx_xxxx_, DateTime.UtcNow);
                }
            }
            else
            {
                // A counter below 5 clears any earlier warning, so if it reaches 5 again the
                // warning is sent at once.
                if (_lastWarningTimes.ContainsKey(accessContext._x___x_xx___xxxxx_xxxx_))
                {
                    _lastWarningTimes.Remove(accessContext._x___x_xx___xxxxx_xxxx_);
                }

                _syncOrchestrator._xxxx__x___x_x_xxx___(brain, true,
                    _settings._x_xx_xx_x_xxxx____x_x_);
            }
        }
    }

    private void SyncSharedBrains()
    {
        // Only entries whose field equals the given enum value and whose flag is true are visited.
        foreach (_x_xx_xxx_xx_x__xx_x_xx_ entry in
                 _clientLogic.__x_x_xxx____xx___x.Where(
                     candidate => candidate._x____x_xxx___xx_xx__x_ ==
                                  _x__xx_____xxx____x_xx_x.__x___xx_x____x__x_x_x_x &&
                                  candidate.____x___x___x___xx_x_xx))
        {
            if (_stopRequested)
            {
                return;
            }

            __xx_xx_xx____x_x_xxxx_ brain =
                _brainResolver._x__x__x__x_xxxx_x__x(entry._x__x__x_x__xx_____x__);
            // The last sync time is looked up by a member of the resolved brain rather than by an
            // access context.
            DateTime? lastSync =
                _syncStore._xxx_x_x_____x______x___(brain
                    .____xx___xxx_x_xxx__x__);
            if (lastSync.HasValue &&
                DateTime.UtcNow - lastSync < MinSharedSyncInterval)
            {
                continue;
            }

            // Unlike access contexts, shared entries have no activity or counter gate, and the
            // orchestrator gets false as the third argument instead of the settings value.
            if (brain._xx___xxxx_x___xxx_x____._xx_xx_x__xx_xx_xx_x_x())
            {
                _syncOrchestrator._xxxx__x___x_x_xxx___(brain, true, false);
            }
        }
    }
}
