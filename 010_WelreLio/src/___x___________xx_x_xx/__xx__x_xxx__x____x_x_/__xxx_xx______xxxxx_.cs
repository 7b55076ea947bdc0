/*
 * Caches entries read through a client data connection and logs cumulative hit and miss counts
 * about once a minute. There are two dictionaries: one maps composite string keys to single
 * entries, the other maps owner ids to entry lists. Each lookup checks its dictionary under the
 * shared lock, reads through a connection from the connection manager on a miss, then stores the
 * result. The alternative-id lookup selects from the owner's cached list. Clearing empties both
 * dictionaries but leaves the counters as they are.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x;
using WelreLioCore;
using WelreLioCore.Entities;

namespace WelreLio.___x___________xx_x_xx.__xx__x_xxx__x____x_x_;

public class __xxx_xx______xxxxx_
{
    #region Fields

    private readonly IClientDataConnectionManager _connectionManager;
    private int _cacheHits;
    private int _cacheMisses;
    private object _lock = new();
    /// <summary>
    /// Started at construction and restarted after each statistics log, so it measures time since
    /// the last report.
    /// </summary>
    private Stopwatch _statsStopwatch = Stopwatch.StartNew();
    private const int StatsIntervalMilliseconds = 60000;
    /// <summary>
    /// Keyed by the strings built in __xxxx____x_xx__x__xxx_x, and values may be null, so a stored
    /// null still counts as a hit.
    /// </summary>
    private Dictionary<string, ____x_x_xx__x_xxxx_x__x_> _entryCache = new();
    /// <summary>
    /// Holds one list per owner id, and callers receive the stored list instance itself.
    /// </summary>
    private Dictionary<Guid, List<____x_x_xx__x_xxxx_x__x_>> _entryListCache = new();

    #endregion

    #region Constructors

    public __xxx_xx______xxxxx_(IClientDataConnectionManager connectionManager)
    {
        _connectionManager = connectionManager;
        // Registers this instance with the connection manager through one of its properties.
        _connectionManager._x_x_x__x__xxxx__xxx_xx = this;
    }

    #endregion

    #region Methods

    /// <summary>
    /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// characters wrapped to 16 bits. For a seed of 400, index 2 gets 414 % 255 = 159, so only the
    /// low eight bits of a character ever change.
    /// </summary>
    private static string DecodeString(string value,
        string key)
    {
        var seed = (char)(key[0] + key[1] +
                          key[2] + key[3]);
        var chars = value.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// Holding the lock keeps a concurrent store from landing between the two clears.
    /// </summary>
    public void _x_x___xxxx_x___xxxxx___()
    {
        lock (_lock)
        {
            _entryCache.Clear();
            _entryListCache.Clear();
        }
    }

    /// <summary>
    /// This passes null alternatives, so the key matches the one the three-argument overload builds
    /// when its list is null, and the two overloads share cache slots.
    /// </summary>
    public ____x_x_xx__x_xxxx_x__x_ ___xx_x_xx_x__x_xx__x_(Guid ownerId,
        Guid entryId)
    {
        LogStatisticsIfDue();

        var cacheKey = __xxxx____x_xx__x__xxx_x(ownerId, entryId, null);

        lock (_lock)
        {
            if (_entryCache.TryGetValue(cacheKey, out var existingMessage))
            {
                _cacheHits++;
                return existingMessage;
            }
        }

        _cacheMisses++;

        ____x_x_xx__x_xxxx_x__x_ cachedMessage;

        // The read runs outside the lock, so other lookups aren't blocked during connection work.
        using (var clientConnection = _connectionManager.___xxx__xx_____________x())
        {
            cachedMessage =
                clientConnection._xx_xxx_x__x__x_x_xxx__x(ownerId, entryId);
        }

        lock (_lock)
        {
            _entryCache[cacheKey] = cachedMessage;
        }

        return cachedMessage;
    }

    /// <summary>
    /// Called at the start of every lookup. Once more than 60000 ms have passed, it logs the
    /// running hit and miss totals with thousands separators. The totals are never reset.
    /// </summary>
    private void LogStatisticsIfDue()
    {
        if (_statsStopwatch.ElapsedMilliseconds > StatsIntervalMilliseconds)
        {
            Logger._x_xxx______x_xx___x__x(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("", "\u0001*ElÒÛìcï*") + $"{_cacheHits:N0}" + DecodeString("\u0086ÅÝÏ±éê÷", "Á?5p~\u000F]`") + $"{_cacheMisses:N0}" + DecodeString("%aziRM\\", "DMC0\u0006Ó vq")), 87);
            _statsStopwatch.Restart();
        }
    }

    /// <summary>
    /// Scans the owner's entry list, which may itself be cached, for entries whose
    /// ___x_x__x_x_____x__xxx_ is entryId or any id in alternativeEntryIds.
    /// </summary>
    public ____x_x_xx__x_xxxx_x__x_ ___xx_x_xx_x__x_xx__x_(Guid ownerId,
        Guid entryId, List<Guid>? alternativeEntryIds)
    {
        LogStatisticsIfDue();

        var cacheKey = __xxxx____x_xx__x__xxx_x(ownerId, entryId, alternativeEntryIds);

        lock (_lock)
        {
            if (_entryCache.TryGetValue(cacheKey, out var existingMessage))
            {
                _cacheHits++;
                return existingMessage;
            }
        }

        _cacheMisses++;

        ____x_x_xx__x_xxxx_x__x_ cachedMessage = null;

        using (_connectionManager.___xxx__xx_____________x())
        {
            foreach (var someMessage in ____xxx__xx__x_x_____(ownerId).Where(message =>
                         (message.___x_x__x_x_____x__xxx_ == entryId) ||
                         (alternativeEntryIds?.Contains(message.___x_x__x_x_____x__xxx_) ?? false)))
            {
                // The first Complete match ends the scan. Otherwise the first match is kept, and
                // it is replaced only when it is Pending and a later match is Partial. For the
                // sequence Pending, Partial the result is Partial; for Partial, Pending it stays
                // Partial.
                if (someMessage._xxxx__xxx__xxx_____x__x == __xx___xxxx__xx_x_xxxx_.Complete)
                {
                    cachedMessage = someMessage;
                    break;
                }

                if (cachedMessage == null)
                    cachedMessage = someMessage;
                else if ((cachedMessage._xxxx__xxx__xxx_____x__x ==
                          __xx___xxxx__xx_x_xxxx_.Pending) &&
                         (someMessage._xxxx__xxx__xxx_____x__x ==
                          __xx___xxxx__xx_x_xxxx_.Partial))
                    cachedMessage = someMessage;
            }
        }

        // With no match the null result is cached, so later calls with the same key return null
        // without scanning.
        lock (_lock)
        {
            _entryCache[cacheKey] = cachedMessage;
        }

        return cachedMessage;
    }

    /// <summary>
    /// Joins owner id, entry id and, when present, the alternative ids with separators. A null list
    /// and an empty list give different keys, as do the same ids in a different order.
    /// </summary>
    public string __xxxx____x_xx__x__xxx_x(Guid ownerId, Guid entryId, List<Guid>? alternativeEntryIds)
    {
        if (alternativeEntryIds == null)
            return $"{ownerId}" + DecodeString("\u0087", "`\"\rIµÉ¼O") + $"{entryId}";
        return $"{ownerId}" + DecodeString("â", "") + $"{entryId}" +
               DecodeString("\u0016", "Fz÷\u0090bÈ") +
               string.Join(DecodeString("7", "µWS\u0008"), alternativeEntryIds);
    }

    /// <summary>
    /// Cache misses fetch the whole list for the owner in one call and store it under the owner id.
    /// </summary>
    public List<____x_x_xx__x_xxxx_x__x_> ____xxx__xx__x_x_____(Guid ownerId)
    {
        LogStatisticsIfDue();

        lock (_lock)
        {
            if (_entryListCache.TryGetValue(ownerId, out var cached))
            {
                _cacheHits++;
                return cached;
            }
        }

        _cacheMisses++;

        List<____x_x_xx__x_xxxx_x__x_> results;

        using (var clientConnection = _connectionManager.___xxx__xx_____________x())
        {
            results = clientConnection.__xxx________x__xx_x___x(ownerId);
        }

        lock (_lock)
        {
            _entryListCache[ownerId] = results;
        }

        return results;
    }
    #endregion
    private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(DecodeString("", ""));
}
