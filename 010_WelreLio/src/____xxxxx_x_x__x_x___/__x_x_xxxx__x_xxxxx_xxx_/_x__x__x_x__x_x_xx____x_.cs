/*
 * Caches lookups of records by owner and target so that repeated queries skip a connection
 * session, with one dictionary of single results keyed by a composite string and one of per-owner
 * record lists keyed by the owner Guid. Each public lookup first gives the periodic statistics
 * report a chance to run, then checks its dictionary under _sync. On a miss it opens a session
 * from the connection manager, fetches, and stores the result under the lock. The overload with
 * alternate targets builds its answer by scanning the owner's cached list instead of asking the
 * session directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx;

namespace WelreLio.____xxxxx_x_x__x_x___.__x_x_xxxx__x_xxxxx_xxx_
{
    public class _x__x__x_x__x_x_xx____x_
    {
        private readonly IClientDataConnectionManager _connectionManager;

        /// <summary>
        /// Counted across both caches; clearing the caches leaves these totals as they are.
        /// </summary>
        private int _cacheHits;
        private int _cacheMisses;
        private const int ReportIntervalMs = 60000;
        private static readonly ILogger Logger = __x__x____x_x__x__x_xx_x.GetLogger(Decode("x[_\u0003:.?3J(\u001E\u0010åéú»ØÂÞÐ\u0096ý´¬½µ£\u008A\u0093\u0092\u008DuHzoPPsV]-)", "ßë\u0007Y#Ð"));

        private Dictionary<string,___x___xxx___x_x__xx_.__xxxx______xxxx___xx___> _lookupCache = new();
        private Dictionary<Guid,List<___x___xxx___x_x__xx_.__xxxx______xxxx___xx___>> _listCache = new();

        private object _sync = new();
        
        /// <summary>
        /// Started when the instance is built, so the first report can come about a minute after
        /// construction.
        /// </summary>
        private Stopwatch _reportTimer = Stopwatch.StartNew();

        public _x__x__x_x__x_x_xx____x_(IClientDataConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
            // Stores this instance on the manager, so the manager holds a reference back to its
            // cache.
            _connectionManager.___xxx_xx_xxxx__xx_x____ = this;
        }
        
        private static string Decode(string text, string key)
        {
            // Only the first four key characters are read; their summed code points seed a mask
            // that grows by 7 per position and is reduced modulo 255 before each XOR.
            char n = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] a = text.ToCharArray();
            for (int i = 0; i < a.Length; i++)
                a[i] = (char)(a[i] ^ (n + i * 7) % 255);
            
            return new string(a);
        }

        public void __xxxx_xx_x_xx_x___xx_xx()
        {
            lock (_sync)
            {
                // Both caches are emptied together under one lock, so no reader sees one cleared
                // while the other still holds entries.
                _lookupCache.Clear();
                _listCache.Clear();
            }
        }
        
        public ___x___xxx___x_x__xx_.__xxxx______xxxx___xx___ __x__x__x____x_x_xx___x(Guid ownerId, Guid targetId)
        {
            ReportStatisticsIfDue();
            
            string cacheKey = ___xxx__xx_x_xx_x____x_x( ownerId, targetId, null);
            
            ___x___xxx___x_x__xx_.__xxxx______xxxx___xx___? result;
            lock (_sync)
            {
                // A null result is also stored, so TryGetValue returns true and a lookup that
                // found nothing before answers from cache without a new session.
                if (_lookupCache.TryGetValue(cacheKey, out result))
                {
                    _cacheHits++;
                    return result;
                }
            }

            _cacheMisses++;
            // The session exists only for this one fetch and is disposed before the result is
            // cached.
            using (var session = _connectionManager._x_x___x_x_x__xxx_xxxxx())
            {
                result = session._x__xx_x___xx_xxxxxx_x_x( ownerId, targetId);
            }
            
            lock (_sync)
            {
                _lookupCache[cacheKey] = result;
            }
            
            return result;
        }

        private void ReportStatisticsIfDue()
        {
            // Checked only when a public lookup runs, so an idle period produces no report until
            // the next call.
            if (_reportTimer.ElapsedMilliseconds > ReportIntervalMs)
            {
                // N0 groups digits with no decimals; under an English culture, 12345 hits prints
                // as 12,345.
                Logger.______x_x_____x____x___x(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(Decode("czn\u007FseHQ\\34\u000B;(\u0011\u00132\u0019\u001Cîè´èÖÈÄÂÍÿì", "]Û½\n·îd"), $"{_cacheHits:N0}", Decode("×\u0096oyg;\u0018\t", ""), $"{_cacheMisses:N0}", Decode("", "ÒeÞÉÏv\u0005\u0008Ó,"))), 87);
                _reportTimer.Restart();
            }
        }

        public ___x___xxx___x_x__xx_.__xxxx______xxxx___xx___ __x__x__x____x_x_xx___x(Guid ownerId, Guid targetId, List<Guid> alternateTargetIds)
        {
            ReportStatisticsIfDue();
            
            string cacheKey = ___xxx__xx_x_xx_x____x_x(ownerId, targetId, alternateTargetIds);
            
            ___x___xxx___x_x__xx_.__xxxx______xxxx___xx___? result;
            lock (_sync)
            { 
                if (_lookupCache.TryGetValue(cacheKey, out result))
                {
                    _cacheHits++;
                    return result;
                }
            }
            
            _cacheMisses++;
            result = null;
            using (_connectionManager._x_x___x_x_x__xxx_xxxxx())
            {
                // Candidates come from the owner's list, which is read from the list cache when
                // present.
                foreach (___x___xxx___x_x__xx_.__xxxx______xxxx___xx___ candidate in _xxxx___xx_x___xxxx__x__(ownerId)) 
                {
                    // A candidate qualifies when its target equals the requested one or is
                    // anywhere in the alternate list.
                    if (candidate._xxxx_xxxxxx__x_x_x___x == targetId || alternateTargetIds.Contains(candidate._xxxx_xxxxxx__x_x_x___x))
                    {
                        if (candidate.__x_xx___xx_x___x_xx_x__ is _xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_.____x_xxx___xx___x_x_x_)
                        {
                            // Direct match
                            result = candidate;
                            break;
                        }
                        
                        // Candidates are seen in list order. Example: A matches with
                        // ____x___xx____x___x_x_x_ and is kept, B matches with
                        // ____x_x__xx_x___x_x_ and replaces A, and C with ____x_xxx___xx___x_x_x_
                        // replaces B and stops the scan.
                        if (result == null)
                        {
                            // No matching yet
                            result = candidate;
                        }
                        else if (result.__x_xx___xx_x___x_xx_x__ is _xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_.____x___xx____x___x_x_x_ && candidate.__x_xx___xx_x___x_xx_x__ is _xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_.____x_x__xx_x___x_x_)
                        {
                            // Current is Any, peer is specific
                            result = candidate;
                        }
                    }
                }
            }
            
            lock (_sync)
            {
                _lookupCache[cacheKey] = result;
            }
            
            return result;
        }
        
        public string ___xxx__xx_x_xx_x____x_x(Guid ownerId, Guid targetId, List<Guid>? alternateTargetIds)
        {
            if (alternateTargetIds == null)
            {
                // Without alternates the key is owner, separator and target.
                return string.Concat($"{ownerId}", Decode("\u0097", "\u0019ß\u0087HªÏ#"), $"{targetId}");
            }
            else
            {
                // Alternates are joined in list order, so [a, b] and [b, a] give different keys
                // and are cached apart.
                return $"{ownerId}{Decode("g", "\u0097SC\nú¡")}{targetId}{Decode("`", "J\u001Bte¬©\u0003")}{string.Join(Decode("$", "²\u0092éL4¦U\nÊ¿,"), alternateTargetIds)}";
            }
        }

        public List<___x___xxx___x_x__xx_.__xxxx______xxxx___xx___> _xxxx___xx_x___xxxx__x__(Guid ownerId)
        {
            ReportStatisticsIfDue();
            lock (_sync)
            {
                if (_listCache.TryGetValue(ownerId, out List<___x___xxx___x_x__xx_.__xxxx______xxxx___xx___>? cached))
                {
                    _cacheHits++;
                    // The stored list object itself is returned, so a caller that changes it also
                    // changes what later callers receive.
                    return cached;
                }
            }
            
            _cacheMisses++;
            List<___x___xxx___x_x__xx_.__xxxx______xxxx___xx___> a;
            using (var session = _connectionManager._x_x___x_x_x__xxx_xxxxx())
            { 
                a = session._xx__x_x________x_xx_xx_(ownerId);
            }

            lock (_sync)
            {
                _listCache[ownerId] = a;
            }
            
            return a;
        }
    }
}
