using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______;
using WelreLio._xxxxx_xxxx__x_xx____x.__x___xxxxx_xxxxx_____xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._x__xx_____x____xx_xx_x_.BackgroundSync
{
    public sealed class BackgroundSyncScheduler
    {
        private static readonly ___x__xxx_____x__xxxxx__.ILogger Logger =
            ___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(
                Decode("", "ß%p¡ä\u0006¼Õ"));
        private static readonly TimeSpan ActivityQuietPeriod = TimeSpan.FromMinutes(1d);
        private static readonly TimeSpan AccessContextSyncInterval = TimeSpan.FromMinutes(5d);
        private static readonly TimeSpan BrainSyncInterval = TimeSpan.FromMinutes(1d);
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(5d);
        private static readonly TimeSpan WarningLogInterval = TimeSpan.FromMinutes(2d);

        private bool _isStarted;
        private bool _stopRequested;
        private readonly IClientLogic _clientLogic;
        private readonly __xxx_xx_x__x_x__xxx___x _syncHistory;
        private readonly __x___xxxxx_xxxxx_____xx.___xxx_x_x_xxxxxx__x_x _activityTracker;
        private readonly IClientSyncOrchestrator _syncOrchestrator;
        private readonly ____xx__xxxx_xx__x____xx _syncSettings;
        private readonly _xxx_xxxxx_x_xx_x_xx_xx _brainRegistry;
        private readonly _x_xx__xx_xxx_xxx__xx_ _eventPublisher;
        private readonly Dictionary<string, DateTime> _lastWarningTimes = new();

        public BackgroundSyncScheduler(
            IClientLogic clientLogic,
            __xxx_xx_x__x_x__xxx___x syncHistory,
            __x___xxxxx_xxxxx_____xx.___xxx_x_x_xxxxxx__x_x activityTracker,
            IClientSyncOrchestrator syncOrchestrator,
            ____xx__xxxx_xx__x____xx syncSettings,
            _xxx_xxxxx_x_xx_x_xx_xx brainRegistry,
            _x_xx__xx_xxx_xxx__xx_ eventPublisher)
        {
            _clientLogic = clientLogic;
            _syncHistory = syncHistory;
            _activityTracker = activityTracker;
            _syncOrchestrator = syncOrchestrator;
            _syncSettings = syncSettings;
            _brainRegistry = brainRegistry;
            _eventPublisher = eventPublisher;
        }

        public void Stop() =>
            _stopRequested = true;

        public void Start(
            bool includeLocalBrains)
        {
            if (_isStarted)
            {
                return;
            }

            _isStarted = true;
            _ = Task.Run(() =>
            {
                while (!_stopRequested)
                {
                    try
                    {
                        SyncAccessContexts();
                        if (includeLocalBrains)
                        {
                            SyncLocalBrains();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger._xx___x__x_x__x___x_x__(___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx
                            .____x_______xx____xxxx_x(
                                Decode("", "") + $"{ex}",
                                Array.Empty<object>()), 72);
                    }
                    Thread.Sleep(PollInterval);
                }
            });
        }

        private static string Decode(
            string value,
            string key)
        {
            char seed = (char)(key[0] + key[1]
                + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        private void SyncAccessContexts()
        {
            foreach (______x_x___xx______xx accessContext in
                _clientLogic.__x______x_xx__x__xxx_)
            {
                if (_stopRequested)
                {
                    return;
                }

                __xxxxxxx_x_x_x__x__xx_ brain = _syncHistory
                    .__xxxx____x___x_x__xx__x(accessContext)
                    .FirstOrDefault()?.__x_xx__xxxxx__xxxx_xx__;
                if (brain == null
                    || brain.__xx_x__x_xxx__xxxx__x_x != _x__xx_xx___xxx___x_xxx._x_xx_x__xxx_xxxxx_xx__)
                {
                    continue;
                }

                DateTime? lastSync = _syncHistory.__xxxx_x_x__xx_x_x_x_x_x(accessContext);
                if (lastSync.HasValue
                    && DateTime.UtcNow - lastSync.Value < AccessContextSyncInterval)
                {
                    continue;
                }

                if (DateTime.UtcNow - _activityTracker.__x_x_____xxx_x_____x__x(
                    accessContext)
                    < ActivityQuietPeriod
                    || !brain.___xxxx_x_xx__xxxxx__x_._x____xxxx__x__x___x_x_x())
                {
                    continue;
                }

                if (_clientLogic.___xx_xxx_xxxx_x___x__x
                    .Single(status => status._x_x_x___xx__x___xxx__ == accessContext._x_xxx___x_xxx_x_xx_x_x
                        && status.__xx_xx_xx____xx_x_xx_xx == accessContext.______xxxx_x_x_x_____xx_)
                    .____x_xxx_xx_xx_xx__xx__ >= 5)
                {
                    if (_lastWarningTimes.ContainsKey(accessContext.__x__xx_xxx_xx_x___x__xx))
                    {
                        if (DateTime.UtcNow - _lastWarningTimes[accessContext.__x__xx_xxx_xx_x___x__xx] > WarningLogInterval)
                        {
                            Logger._xx_x_x_xxxx_x_x__x__xxx(
                                ___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                                    Decode("gD\\M));<2\u0004J\u0005\u0017_õæýë\u0082ÈÅÃÑè¿ª´\u0082È\u0089\u0099\u008F%Na{HF\u000F", "\u00812\u0090ß©_*RU")
                                    + $"{accessContext._x_xxx___x_xxx_x_xx_x_x}"
                                    + Decode("w1\u0003L&\täú¯", "")
                                    + $"{accessContext.______xxxx_x_x_x_____xx_}",
                                    Array.Empty<object>()),
                                121);
                            _eventPublisher._x___xxx_x_xxxxxx_x_x__x(
                                _x__x__xxx__x__x__x_x__x.__x_x_x_xx___xxxxxxx_x__(
                                    _xxx_xx_x_x__xx__x_____x.GetText(
                                        Decode("\u0082¡±\u0085Ã§\u0090jzaqqAlAO-\u001A)9=", "ù|·£è"), 0, false),
                                    accessContext._x_xxx___x_xxx_x_xx_x_x,
                                    accessContext.______xxxx_x_x_x_____xx_,
                                    _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Warning,
                                    _x_xx_x_xxx_x_xxxxxx_x_x.None));
                            _lastWarningTimes[accessContext.__x__xx_xxx_xx_x___x__xx] =
                                DateTime.UtcNow;
                        }
                    }
                    else
                    {
                        Logger._xx_x_x_xxxx_x_x__x__xxx(
                            ___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                                Decode("§\u0090jzaqqA\rUN6&}$'\u000B\u000FS\u001Cîú¯ÔïÅÂÜ\u0099", "\u009D\u0092ca×z¤C\u000C¬tÃ\u0090z")
                                + $"{accessContext._x_xxx___x_xxx_x_xx_x_x}"
                                + Decode("Æ\u0082\u0092ÛVytj?", "\u0005b¯ÏæÔ")
                                + $"{accessContext.______xxxx_x_x_x_____xx_}",
                                Array.Empty<object>()),
                            130);
                        _eventPublisher._x___xxx_x_xxxxxx_x_x__x(
                            _x__x__xxx__x__x__x_x__x.__x_x_x_xx___xxxxxxx_x__(
                                _xxx_xx_x_x__xx__x_____x.GetText(
                                    Decode("(ûçó¹ÍÎÅÃÊ¨¦¨\u0097¨\u0090\u0084¡\u0080ok", "âû#yZõ\u009D±\u0093¢"), 0, false),
                                accessContext._x_xxx___x_xxx_x_xx_x_x,
                                accessContext.______xxxx_x_x_x_____xx_,
                                _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Warning,
                                _x_xx_x_xxx_x_xxxxxx_x_x.None));
                        _lastWarningTimes.Add(accessContext.__x__xx_xxx_xx_x___x__xx, DateTime.UtcNow);
                    }

                    continue;
                }

                if (_lastWarningTimes.ContainsKey(accessContext.__x__xx_xxx_xx_x___x__xx))
                {
                    _ = _lastWarningTimes.Remove(accessContext.__x__xx_xxx_xx_x___x__xx);
                }

                _syncOrchestrator.__x____xx__xxx__xxxxx_(
                    brain,
                    true,
                    _syncSettings.__x__xx_x_x_xxx__xx____x,
                    null);
            }
        }

        private void SyncLocalBrains()
        {
            foreach (_x_x_____xxx_x___x_x_.__x__xxx__xxx_x___xxxxx_ item in
                _clientLogic.___x__xx_x___xx__xx_x___.Where(
                    candidate => candidate._x_xx_x__x___xxxx_x_x_ ==
                        _x_x_____xxx_x___x_x_.__x_x__xxx_xxxx__x_x_x._xxx_x_x_x_xxx_x__x_xxx &&
                            candidate.__xxxx_x_x_x_xx_xx____xx))
            {
                if (_stopRequested)
                {
                    return;
                }

                __xxxxxxx_x_x_x__x__xx_ brain =
                    _brainRegistry.____xx_xxx_____xxx_x__x(item._x_xxx___xxx___xxx_x___x);
                DateTime? lastSync = _syncHistory.__xxxx_x_x__xx_x_x_x_x_x(
                    brain.__x_xxxx_x____x__x___xx_);
                if (lastSync.HasValue &&
                    DateTime.UtcNow - lastSync.Value < BrainSyncInterval)
                {
                    continue;
                }

                if (brain.___xxxx_x_xx__xxxxx__x_._x____xxxx__x__x___x_x_x())
                {
                    _syncOrchestrator.__x____xx__xxx__xxxxx_(brain, true, false, null);
                }
            }
        }
    }
}
