/*
 * Keeps two in-memory caches of client objects: one holds single objects under a string key, the
 * other holds each network's full object list under its network id. Both are guarded by one lock.
 * A lookup first checks its cache. On a miss it opens a context from the connection manager to
 * fetch the data, then stores the result, null included. The overload that takes child ids does
 * not query per object; it picks a match from the network list. Each lookup counts a hit or a miss
 * and may log the running totals.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x
{
    public class ClientObjectCache
    {
        private readonly IClientDataConnectionManager _connectionManager;

        // Tracking counters
        private int _cacheHits = 0;
        private int _cacheMisses = 0;

        private const int StatsLogIntervalMs = 60000; // Log every 60 seconds
        /// <summary>
        /// Values may be null, so a stored null records that a lookup found nothing; a later
        /// TryGetValue still counts that as a hit.
        /// </summary>
        private Dictionary<string, WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_?> _objectCache =
            new Dictionary<string, WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_?>();

        private static readonly ILogger Logger = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(DecodeString("ePZ\u0004?52\u000CG3\u001B\u0017àâç´åÉÛ×\u0093\u0086¹³°\u008E¦\u008D\u0096\u0099wxWwTUWv] \"4", "e\r%\u0099È\u009B\rÞö"));
        private Dictionary<Guid, List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_>> _networkObjectsCache =
            new Dictionary<Guid, List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_>>();

        /// <summary>
        /// Held only while reading or writing the two dictionaries, never during a fetch, so a slow
        /// fetch does not block other lookups.
        /// </summary>
        private object _cacheLock = new object();
        /// <summary>
        /// Starts at construction; LogStatsIfDue compares its elapsed time with StatsLogIntervalMs
        /// and restarts it after each log.
        /// </summary>
        private Stopwatch _statsStopwatch = Stopwatch.StartNew();
        public ClientObjectCache(IClientDataConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
            // Stores a reference to this cache on the connection manager as soon as the cache is
            // built.
            _connectionManager._xx__xx____xxx_x_x_x_ = this;
        }

        /// <summary>
        /// Clear all cached objects
        /// </summary>
        public void ClearCache()
        {
            // The hit and miss counters are not reset here, so logged totals keep counting across
            // clears.
            lock (_cacheLock)
            {
                _objectCache.Clear();
                _networkObjectsCache.Clear();
            }
        }

        /// <summary>
        /// Get a client object by ID with caching. Only fetches from database if cache miss.
        /// </summary>
        public WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_? GetClientObject(Guid networkId, Guid objectId)
        {
            LogStatsIfDue();
            // A null child list builds the same key as the three-argument overload with null, so
            // both overloads read and write the same entries.
            var cacheKey = BuildCacheKey(networkId, objectId, null);
            lock (_cacheLock)
            {
                if (_objectCache.TryGetValue(cacheKey, out var cachedObject))
                {
                    _cacheHits++;
                    return cachedObject;
                }
            }

            // Cache miss - fetch from database
            _cacheMisses++;
            WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_? clientObject;
            // The context is disposed as soon as the single fetch returns; the object is cached
            // and returned after that.
            using (var dbContext = _connectionManager.__xxx___xx_xxx___x__x__x())
            {
                clientObject = dbContext._xxxxx_xx__x_____x_(networkId, objectId);
            }

            // Cache the result (even if null to avoid repeated database calls for missing objects)
            lock (_cacheLock)
            {
                _objectCache[cacheKey] = clientObject;
            }

            return clientObject;
        }

        private void LogStatsIfDue()
        {
            // This is checked only when a lookup runs, so with no calls nothing is logged, however
            // long the wait.
            if (_statsStopwatch.ElapsedMilliseconds > StatsLogIntervalMs)
            {
                // The totals are formatted with "N0", giving group separators, for example 12345
                // as 12,345 in an English culture.
                Logger.__xxx_xxx_x_xxxxx_xx__xx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("E\\TU-\u000B2;:\u0015\u001E1\u0015öûéÔÿÆÄÖ\u009A²¼®¢¨\u0097ÑÒ", "È!«\u0091V%\t") + _cacheHits.ToString("N0") + DecodeString("Ó\u0092k}c7$\u0005", "JLC\u001AØ") + _cacheMisses.ToString("N0") + DecodeString("", "")), 77);
                _statsStopwatch.Restart();
            }
        }
        private static string DecodeString(string encoded, string key)
        {
            // The char additions give an int, and the cast keeps its low 16 bits as the seed; the
            // key needs at least four characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7i) mod 255, so it stays in 0–254 and changes only the low
                // byte; for seed 300 it is 45 at i=0 and 59 at i=2.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Get a client object by ID with caching, avoiding recursive includes if children provided.
        /// </summary>
        public WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_? GetClientObject(Guid networkId, Guid objectId, List<Guid>? childIds)
        {
            LogStatsIfDue();
            string cacheKey = BuildCacheKey(networkId, objectId, childIds);
            lock (_cacheLock)
            {
                if (_objectCache.TryGetValue(cacheKey, out WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_? cachedObject))
                {
                    _cacheHits++;
                    return cachedObject;
                }
            }

            // Cache miss - fetch from database
            _cacheMisses++;
            WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_? clientObject = null;

            using (var dbContext = _connectionManager.__xxx___xx_xxx___x__x__x())
            {
                // Candidates come from the cached network list, which GetNetworkObjects loads on
                // first use for this network.
                foreach (var c in GetNetworkObjects(networkId))
                {
                    if (c._xxxx__xx___x__xxx__xxx == objectId 
                        || (childIds != null && childIds.Contains(c._xxxx__xx___x__xxx__xxx)))
                    {
                        // A match in the first tested state wins at once and ends the scan.
                        if (c._x__x__x__x__xx_x____xx == _xx___xxx_____x__x__x_xx.__xxxxxx_xx_x__xxxxx)
                        {
                            clientObject = c;
                            break;
                        }
                        // Otherwise the first match is kept unless a later match is in the second
                        // named state while the kept one is in the first named alternative. In
                        // that case the later match replaces it, so list order decides among the
                        // remaining ties.
                        if (clientObject == null)
                        {
                            clientObject = c;
                        }
                        else if (clientObject._x__x__x__x__xx_x____xx == _xx___xxx_____x__x__x_xx.____xx_______xxx__xx___
                              && c._x__x__x__x__xx_x____xx == _xx___xxx_____x__x__x_xx.____xx_xx__xx__x____)
                        {
                            clientObject = c;
                        }
                    }
                }
            }

            // Cache the result (even if null to avoid repeated database calls for missing objects)
            lock (_cacheLock)
            {
                // The entry is stored even if nothing matched, so the next call with the same ids
                // skips the scan and returns null.
                _objectCache[cacheKey] = clientObject;
            }

            return clientObject;
        }
        public string BuildCacheKey(Guid networkId, Guid objectId, List<Guid>? childIds)
        {
            if (childIds == null)
            {
                return networkId.ToString() + DecodeString("\u0084", "Y*H\u0010L") + objectId.ToString();
            }

            // Child ids are joined in list order, so the same children in a different order
            // produce a different key and a separate entry.
            return networkId.ToString() + DecodeString("#","") + objectId.ToString() + DecodeString("«","Mb\u0099«") + string.Join(DecodeString("D",""), childIds);
        }

        /// <summary>
        /// Get cached client objects for a network
        /// </summary>
        public List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_> GetNetworkObjects(Guid networkId)
        {
            LogStatsIfDue();
            lock (_cacheLock)
            {
                if (_networkObjectsCache.TryGetValue(networkId, out List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_>? cachedObjects))
                {
                    _cacheHits++;
                    // The returned list is the cached instance itself, so any change a caller
                    // makes is seen by every later lookup for this network.
                    return cachedObjects;
                }
            }

            // Cache miss - fetch from database
            _cacheMisses++;
            List<WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_> clientObjects;
            using (var dbContext = _connectionManager.__xxx___xx_xxx___x__x__x())
            {
                clientObjects = dbContext._x_xxx_xxx__xxxx__x(networkId);
            }

            // Cache the result
            lock (_cacheLock)
            {
                // Repeated misses for the same network overwrite the entry, so the last completed
                // fetch is the one that stays cached.
                _networkObjectsCache[networkId] = clientObjects;
            }

            return clientObjects;
        }
    }
}
