/*
 * Memoizes bot records that are read through a connection manager and counts cache hits and
 * misses. Each lookup checks a dictionary under one shared lock, and on a miss opens a connection
 * and queries with the lock released. It then takes the lock again to store the result. The
 * multi-bot lookup builds on the cached project list and picks one entry by access type. The
 * constructor registers the instance on the manager, and Clear empties both dictionaries.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using WelreLio.Client.Bots;
using WelreLio.Core.Data;
using WelreLio.Core.Entities;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Caching;

public class BotDataCache
{
    private readonly IClientDataConnectionManager _connectionManager;
    private int                      _hits;
    private int                      _misses;
    private const   int              ReportIntervalMs = 60_000;
    /// <summary>
    /// Null results are stored as well, so a bot that isn't found comes back as a cached null and
    /// isn't queried again until Clear.
    /// </summary>
    private Dictionary<string, BotData?> _botCache = new();
    private Dictionary<Guid, List<BotData>> _projectCache = new();
    /// <summary>
    /// Guards both dictionaries; the counters are only partly covered by it.
    /// </summary>
    private          object                                _lock = new();
    /// <summary>
    /// Starts at construction; ReportStatistics restarts it after each log line.
    /// </summary>
    private          System.Diagnostics.Stopwatch          _stopwatch             = System.Diagnostics.Stopwatch.StartNew();

    public BotDataCache(IClientDataConnectionManager connectionManager)
    {
        _connectionManager = connectionManager;
        // Registers this instance as the manager's Cache.
        _connectionManager.Cache = this;
    }

    private static readonly ILogger Logger = LogManager.GetLogger(Decode("½\u0098\u0092¼tl}u\u000Cj\\^[+8}\u001E\0\u001C\u000EX?öêû÷áÄÍÐÏ°\u008F¿¬\u00AD\u009F®\u0095\u0098ko", ""));

    /// <summary>
    /// Builds a seed from the sum of the first four key characters and XORs each character with
    /// (seed + i * 7) % 255.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    public void Clear()
    {
        lock (_lock)
        {
            _botCache.Clear();
            _projectCache.Clear();
        }
    }

    public BotData? GetBotData(Guid projectId, Guid botId)
    {
        ReportStatistics();
        var key = CacheKey(
            projectId, botId, null)!;

        // The lock covers only the lookup, so the database call below never runs while the lock is
        // held.
        lock (_lock)
        {
            if (_botCache.TryGetValue(key, out var bot))
            {
                _hits++;
                return bot;
            }
        }

        _misses++;

        BotData? botData;

        using (var connection = _connectionManager.OpenConnection())
        {
            botData = connection.GetBotData(projectId, botId);
        }
        lock (_lock)
        {
            _botCache[key] = botData;
        }

        return botData;
    }

    private void ReportStatistics()
    {
        // Logs only once more than 60,000 ms have passed; for example, a lookup at 61 s logs and
        // restarts the clock. The counters aren't reset, so the logged totals are cumulative.
        if (_stopwatch.ElapsedMilliseconds > ReportIntervalMs)
        {
            Logger.Info(LogText.Format(Decode("", "") + $"{_hits:N0}" + Decode("»ÊÀÄÄ\u009Eÿì", "C\u009Bü¿Á\u0017ïÓl") + $"{_misses:N0}" + Decode("/{tWXWJ", "Â<«dÑð¦è¼ M")));
            _stopwatch.Restart();
        }
    }

    /// <summary>
    /// Picks one bot from the project's list that matches botId or any of additionalBotIds. The
    /// result is cached under a key that includes the extra ids.
    /// </summary>
    public BotData? GetBotData(Guid projectId, Guid botId,
        List<Guid>? additionalBotIds)
    {
        ReportStatistics();

        var key =
            CacheKey(
                projectId,
                botId,
                additionalBotIds
            )!;

        lock (_lock)
        {
            if (_botCache.TryGetValue(key, out var bot))
            {
                _hits++;
                return bot;
            }
        }

        _misses++;

        BotData? selected = null;
        using (_connectionManager.OpenConnection())
        {
            foreach (var entry in GetProjectBots(projectId))
            {
                // Trace: matching entries [AccessKey A, Membership B, ApiKey C] select A first, B
                // replaces it, and C wins and ends the loop. [Membership, AccessKey] keeps the
                // Membership entry.
                if (!(entry.BotId == botId ||
                      additionalBotIds.Contains(entry.BotId)))
                {
                    continue;
                }

                // apiKeys should take precedence
                if (entry.AccessType == BotAccessType.ApiKey)
                {
                    selected = entry;
                    break;
                }

                // The first matching entry is taken provisionally.
                if (selected == null)
                {
                    selected = entry;
                    continue;
                }

                // prefer anything else over accessKeys
                if (selected.AccessType == BotAccessType.AccessKey &&
                    entry.AccessType == BotAccessType.Membership)
                {
                    selected = entry;
                }
            }
        }

        lock (_lock)
        {
            _botCache[key] = selected;
        }
        return selected;
    }

    /// <summary>
    /// Without a list the key is project and bot; otherwise the ids are appended in list order, so
    /// the same ids in a different order give a different key.
    /// </summary>
    public string CacheKey(Guid projectId, Guid botId, List<Guid>? botIds)
    {
        if (botIds == null) return $"{projectId}" + Decode("¶", "") + $"{botId}";
        return $"{projectId}" + Decode("=", "Ê¯¿(à") + $"{botId}" + Decode("Í", "") + string.Join(Decode("Z", "Tj& OxÁ¥AÓ.Nü«"), botIds);
    }

    /// <summary>
    /// The list is cached per project, and the same list instance is handed to every caller.
    /// </summary>
    public List<BotData> GetProjectBots(Guid projectId)
    {
        ReportStatistics();

        lock (_lock)
        {
            if (_projectCache.TryGetValue(projectId, out var bots))
            {
                _hits++;
                return bots;
            }
        }

        _misses++;

        List<BotData> projectBots;
        using (var connection = _connectionManager.OpenConnection())
        {
            projectBots = connection.GetProjectBots(projectId);
        }

        lock (_lock)
        {
            _projectCache[projectId] = projectBots;
        }

        return projectBots;
    }
}
