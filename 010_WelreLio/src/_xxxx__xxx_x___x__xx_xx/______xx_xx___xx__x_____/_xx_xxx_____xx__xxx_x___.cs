/*
 * Caches lookups of single items and per-source item lists that are fetched through a connection
 * manager, which this cache registers itself with on construction. Every lookup first checks a
 * dictionary under a shared lock, and on a miss opens a connection, fetches the data, then stores
 * it. The pair lookup that takes alternate targets does not query directly: it walks the cached
 * list for the source and picks a preferred match. Hit and miss counters are logged, at most once
 * a minute, when a lookup runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___;

namespace WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____
{
    public class _xx_xxx_____xx__xxx_x___
    {
        private readonly IClientDataConnectionManager _connectionManager;
        private const int StatsIntervalMs = 60000; // 60s
        /// <summary>
        /// Keyed by the string from the key builder below, so single and alternate-target lookups
        /// share one dictionary without clashing. A null result is stored too, and TryGetValue then
        /// returns it as a hit.
        /// </summary>
        private Dictionary<string, _x_x__xxxx__x_____xxxxx> _itemCache = new();
        /// <summary>
        /// Each source id maps to the exact List instance fetched, which is handed to every later
        /// caller.
        /// </summary>
        private Dictionary<Guid, List<_x_x__xxxx__x_____xxxxx>> _listCache = new();
        private int _cacheHits = 0;
        private int _cacheMisses = 0;
        private object _lock = new();
        /// <summary>
        /// Started at construction and restarted after each stats log, so the interval is measured
        /// from the last log.
        /// </summary>
        private Stopwatch _statsTimer = Stopwatch.StartNew();

        public _xx_xxx_____xx__xxx_x___(IClientDataConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
            // Registers this instance on the connection manager.
            _connectionManager.__xx_____x_xx_xx____xxx_ = this;
        }

        public void __xx__xx__x__xxx_x__xx()
        {
            // Empties both caches but leaves the hit and miss counters as they are.
            lock (_lock)
            {
                _itemCache.Clear();
                _listCache.Clear();
            }
        }

        public _x_x__xxxx__x_____xxxxx _xxxx_xx__x_____xxx_x(Guid sourceId, Guid targetId)
        {
            LogStatsIfDue();

            string key = __xxx__x_x__x__xx__xxxx_(sourceId, targetId, null);
            lock (_lock)
            {
                if (_itemCache.TryGetValue(key, out _x_x__xxxx__x_____xxxxx cached))
                {
                    _cacheHits++;
                    return cached;
                }
            }

            _cacheMisses++;

            _x_x__xxxx__x_____xxxxx item;
            // The connection is disposed as soon as the fetch returns, before the result is
            // cached.
            using (_x____x_____xx__x_xxxx connection = _connectionManager._xxx_x_xx_x_xx_x__x___x_())
            {
                item = connection.__x___xx____xxx_x____xxx(sourceId, targetId);
            }

            lock (_lock)
            {
                _itemCache[key] = item;
            }

            return item;
        }

        /// <summary>
        /// Each char is XORed with (offset + i*7) % 255, where offset is the sum of the first four
        /// seed chars, so the same call always yields the same text.
        /// </summary>
        private static string Decode(string encoded, string seed)
        {
            char offset = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((offset + i * 7) % 255));
            }

            return new string(chars);
        }

        private void LogStatsIfDue()
        {
            // Checked only when a lookup runs, so with no calls nothing is logged even past the
            // interval.
            if (_statsTimer.ElapsedMilliseconds > StatsIntervalMs)
            {
                // Counts are formatted with N0, so 12345 hits prints with group separators.
                Logger.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx($"{Decode("0+\u0001\u000E\04\u001FàïâëÚÈÙÆÂ\u0081¨³¿»Å\u009F\u0087\u009Bv|c->", "ï\u009DõÎ\u0002Q")}{_cacheHits:N0}{Decode("â¡¹£\u00ADÅÖÓ", "")}{_cacheMisses:N0}{Decode("", "")}", Array.Empty<object>()), 78);
                _statsTimer.Restart();
            }
        }

        public _x_x__xxxx__x_____xxxxx _xxxx_xx__x_____xxx_x(Guid sourceId, Guid targetId, List<Guid> alternateTargetIds)
        {
            LogStatsIfDue();

            string key = __xxx__x_x__x__xx__xxxx_(sourceId, targetId, alternateTargetIds);
            lock (_lock)
            {
                if (_itemCache.TryGetValue(key, out _x_x__xxxx__x_____xxxxx cached))
                {
                    _cacheHits++;
                    return cached;
                }
            }

            _cacheMisses++;

            _x_x__xxxx__x_____xxxxx result = null;
            using (_connectionManager._xxx_x_xx_x_xx_x__x___x_())
            {
                // Candidates come from the list lookup, which may itself be a cache hit or open a
                // second connection.
                foreach (_x_x__xxxx__x_____xxxxx candidate in _x__x_x_x_xx__xxxxx_xx(sourceId))
                {
                    // A candidate matches on the main target or on any alternate. A null alternate
                    // list would throw here.
                    if (candidate.__x____x__xx___x_x___xx_ == targetId || alternateTargetIds.Contains(candidate.__x____x__xx___x_x___xx_))
                    {
                        // A candidate with this status wins at once and stops the scan.
                        if (candidate._x_x___xx_x___xx_x___xx == _xxx_x_x_xxx_xxxxxxxx_x_._x_xxx__xxx_xxx__xxxxxx_.________x__x_x_xx_xxx___)
                        {
                            result = candidate;
                            break;
                        }

                        // Otherwise the first match is kept, and it is replaced only when it has
                        // one particular status and a later match has another particular status.
                        // For example, matches A then B give B only in that status pairing.
                        if (result == null)
                        {
                            result = candidate;
                        }
                        else if (result._x_x___xx_x___xx_x___xx == _xxx_x_x_xxx_xxxxxxxx_x_._x_xxx__xxx_xxx__xxxxxx_.x_x__xx_____x_xx_xxx____x_ && candidate._x_x___xx_x___xx_x___xx == _xxx_x_x_xxx_xxxxxxxx_x_._x_xxx__xxx_xxx__xxxxxx_.x__xx_________xx____x__x_)
                        {
                            result = candidate;
                        }
                    }
                }
            }

            lock (_lock)
            {
                // Cached even when no candidate matched, so a null result is not fetched again
                // until the cache is cleared.
                _itemCache[key] = result;
            }

            return result;
        }

        public string __xxx__x_x__x__xx__xxxx_(Guid sourceId, Guid targetId, List<Guid> alternateTargetIds)
        {
            // A null list gives a shorter key than an empty list, so the two are cached
            // separately.
            if (alternateTargetIds == null)
            {
                return $"{sourceId}{Decode("¦", "")}{targetId}";
            }

            return $"{sourceId}{Decode("\u0017", "É''0;ôa\u0003Z\u0099Qö©")}{targetId}{Decode("V", "~è{&\u0006¡ÓDÎ»Ùc\u0001ÆT")}{string.Join(Decode("\u0013", "Q\nöùà\u0007\rÝDc"), alternateTargetIds)}";
        }

        public List<_x_x__xxxx__x_____xxxxx> _x__x_x_x_xx__xxxxx_xx(Guid sourceId)
        {
            LogStatsIfDue();

            lock (_lock)
            {
                if (_listCache.TryGetValue(sourceId, out List<_x_x__xxxx__x_____xxxxx> cached))
                {
                    _cacheHits++;
                    return cached;
                }
            }

            _cacheMisses++;

            List<_x_x__xxxx__x_____xxxxx> items;
            using (_x____x_____xx__x_xxxx connection = _connectionManager._xxx_x_xx_x_xx_x__x___x_())
            {
                items = connection._x___xxx_x__x__x_x__xxx_(sourceId);
            }

            lock (_lock)
            {
                _listCache[sourceId] = items;
            }

            return items;
        }

        /// <summary>
        /// Static, so it is shared by all instances of this cache.
        /// </summary>
        private static readonly ILogger Logger = _x___x_xx___x____x_xxx__.GetLogger
            (
            Decode("#\u0016àÎáûÈÆ\u0081õÑ\u00AD®¼\u00ADÎ£\u008F\u0081\u009D*I`xIIoV_&9\"\u001D1\u0012\u001F\r8ãêøò", "a%»5à+6"));
    }
}
