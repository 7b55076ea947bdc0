/*
 * Caches link lookups between thoughts in two lock-guarded dictionaries, falling back to a
 * connection opened from the connection manager on a miss. Single-link lookups are keyed by a
 * string from BuildKey, and per-thought link lists by thought id. The alternate-id lookup picks
 * its answer from the cached per-thought list. Every lookup first calls ReportStatistics, which
 * logs cumulative hit and miss counts at most once per interval.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.Common.Logging;
using WelreLio.ClientCore.Data;
using WelreLio.Model;

namespace WelreLio.ClientCore.Caching;


public class LinkCache {
    private readonly IClientDataConnectionManager _connectionManager;
    private int _cacheHits;
    private int _cacheMisses;
    private const int StatisticsIntervalMs = 60_000;
    
    private static readonly ILogger Log =
        LogManager.GetLogger(
            DecodeString("\u007fZ\\\u00025/<2M)\u001d\u0011\u001aèùºßÃÝÑ\u0099ü·\u00adº´\u00a0\u008b\u008c\u0093\u008evI}nSQlW^,.", "\u0004þ`Çá\u0006Þs?D3?V\u009a´"));
    
    /// <summary>
    /// Holds results of both GetLink overloads, including null results, so a missing link is not
    /// queried again until Clear runs.
    /// </summary>
    private Dictionary<string, Link> _linksByKey = new();
    private Dictionary<Guid, List<Link>> _linksByThought = new();
    private object _sync = new object();
    private Stopwatch _statisticsTimer = Stopwatch.StartNew();
    
    public LinkCache(IClientDataConnectionManager connectionManager) {
        _connectionManager = connectionManager;
        // Registers itself with the manager, so each manager points at the most recently built
        // cache.
        _connectionManager.LinkCache = this;
    }
    
    /// <summary>
    /// Each char is XORed with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// chars; for seed 10, index 2 gets mask 24.
    /// </summary>
    private static string DecodeString(string text, string key) {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
    
    public void Clear() {
        lock (_sync) {
            _linksByKey.Clear();
            _linksByThought.Clear();
        }
    }
    
    public Link GetLink(Guid thoughtId,
                        Guid otherThoughtId) {
        ReportStatistics();
        var key = BuildKey(thoughtId, otherThoughtId, null);
        lock (_sync)
            if (_linksByKey.TryGetValue(key, out var cached)) {
                _cacheHits++;
                return cached;
            }
        
                _cacheMisses++;
        Link? link;
        // The fetch runs outside the lock so a slow connection does not block other lookups; the
        // result is stored afterwards.
        using (var connection = _connectionManager.OpenConnection())
            link = connection.GetLink(thoughtId, otherThoughtId);
        lock (_sync) _linksByKey[key] = link;
        return link;
    }
    
    private void ReportStatistics() {
        // Counters are never reset, including by Clear, so each log line shows totals since
        // construction.
        if (_statisticsTimer.ElapsedMilliseconds > StatisticsIntervalMs) {
            Log.Info(
                LogText.Format(DecodeString("ðëÁÎÀôß\u00a0¯¢«\u009a\u0088\u0099\u0086\u0082@krpz\u0006^@Z6<#m~", "´¶O×ÂÑ7t8")
                    + $"{_cacheHits:N0}" + DecodeString("", "Õ\u009e0ÓG1yÌ") + $"{_cacheMisses:N0}" +
                DecodeString("", "\u0011Åf¥ðCÒºý")));
            _statisticsTimer.Restart();
        }
    }
    public Link GetLink(Guid thoughtId, Guid otherThoughtId,
                        List<Guid> alternateThoughtIds) {
        ReportStatistics();
        var key = BuildKey(thoughtId, otherThoughtId, alternateThoughtIds);
        lock (_sync)
            if (_linksByKey.TryGetValue(key, out var cached)) {
                _cacheHits++;
                return cached;
            }
        
                _cacheMisses++;
        Link? link = null;
        // Chooses among links to otherThoughtId or any alternate: a Jump wins at once; otherwise
        // the first match is kept unless a later Parent replaces a kept Child.
        using (_connectionManager.OpenConnection())
            foreach (var candidate in GetLinks(thoughtId)) {
                if (candidate.OtherThoughtId != otherThoughtId && !alternateThoughtIds.Contains(candidate.OtherThoughtId)) {
                                        continue;
                }
                if (candidate.Relation == LinkRelation.Jump) {
                    link = candidate;
                    break;
                }
                if (link == null)
                    link = candidate;
                else if (link.Relation == LinkRelation.Child && candidate.Relation == LinkRelation.Parent)
                    link = candidate;
            }
        
        lock (_sync) _linksByKey[key] = link;
        return link;
    }
    public string BuildKey(Guid thoughtId, Guid otherThoughtId,
                           List<Guid>? alternateThoughtIds) {
        // The alternate ids are joined in list order, so the same ids in a different order produce
        // a separate cache entry.
        if (alternateThoughtIds == null)
            return $"{thoughtId}" + DecodeString("Q", "") + $"{otherThoughtId}";
        return $"{thoughtId}" + DecodeString("^", "!ÈÆP{¼áÛ\u001Ed\u00a0]") + $"{otherThoughtId}" +
               DecodeString("Ë", "") + string.Join(DecodeString("Ü", "9HWªµªó\u009fh"),
                    alternateThoughtIds);
    }
    
    public List<Link> GetLinks(Guid thoughtId) {
        ReportStatistics();
        lock (_sync)
            if (_linksByThought.TryGetValue(thoughtId, out var cached)) {
                _cacheHits++;
                // Returns the cached list object itself, so every caller for this thought gets the
                // same instance.
                return cached;
            }
        
                _cacheMisses++;
        List<Link> links;
        using (var connection = _connectionManager.OpenConnection())
            links = connection.GetLinks(thoughtId);
        lock (_sync) _linksByThought[thoughtId] = links;
        return links;
    }
}
