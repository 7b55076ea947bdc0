/*
 * Keeps a concurrent registry of open tabs keyed by TabId, plus one cloud update joiner and one
 * last-update time per brain file location. AddTab and RemoveTab change the registry, and each may
 * log a usage report, at most once per MonitorInterval. When RemoveTab takes away the last tab for
 * a brain identity, it may autosave, then releases the brain from BrainCache, unregisters it from
 * SyncManager and disposes the joiner for its file location. GetUpdateJoiner creates and starts a
 * joiner on first request, and RestartUpdateJoiner reruns one that already exists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Caching;
using WelreLio.Core.Sync;

namespace WelreLio.Client.Injection;

public abstract partial class TabInterface
{
    public delegate void UpdateTabNameHandler(string name);

    public delegate void UpdateTabBrainStatusHandler(Brain brain);
}

public class TabDictionaries
{
    private readonly ConcurrentDictionary<Guid, TabInterface> _tabs = new();
    /// <summary>
    /// Keyed by BrainFileLocation, so brains that share a file location also share one joiner.
    /// </summary>
    private readonly ConcurrentDictionary<string, ICloudUpdateJoinerPrimitive> _updateJoiners = new();
    /// <summary>
    /// Written only by MarkUpdated and read by GetLastUpdated, both keyed by BrainFileLocation.
    /// </summary>
    private readonly ConcurrentDictionary<string, DateTime> _lastUpdates = new();
    private readonly IDependencyResolver _resolver;
    private readonly BrainCache _brainCache;
    private readonly SyncManager _syncManager;
    private static readonly ILogger Logger = LogManager.GetLogger(nameof(TabDictionaries));
    private static readonly TimeSpan MonitorInterval = TimeSpan.FromMinutes(10);
    /// <summary>
    /// Starts at construction time, so the first report is logged no sooner than ten minutes after
    /// this object is created.
    /// </summary>
    private DateTime _lastMonitorTime = DateTime.UtcNow;

    public TabDictionaries(IDependencyResolver resolver, BrainCache brainCache, SyncManager syncManager)
    {
        _resolver = resolver;
        _brainCache = brainCache;
        _syncManager = syncManager;
    }

    public void AddTab(TabInterface tab)
    {
        // The report runs before the add, so its counts leave out the tab being added.
        MonitorOpenTabs(); // NEW: Monitor the number of open brain tabs
        _tabs.TryAdd(tab.TabId, tab);
    }

    /// <summary>
    /// Monitor and record the number of tabs in memory. Record the top 10 brains with the most open tabs.
    /// </summary>
    private void MonitorOpenTabs()
    {
        // Throttle: within ten minutes of the last report this returns at once and builds nothing.
        if (DateTime.UtcNow - _lastMonitorTime < MonitorInterval) return;

        var sb = new StringBuilder();

        sb.Append($"{UsageContext.OpenTabCountInfo}{_tabs.Count}{UsageContext.TopBreakingPoint}");

        var i = 0;

        // These entries follow the dictionary's enumeration order, not a sort, so which ten tabs
        // appear is arbitrary.
        foreach (var kv in _tabs)
        {
            sb.Append($"{UsageContext.Id}{kv.Value.BrainId}{UsageContext.Name}{kv.Value.CurrentBrain?.Name}{UsageContext.Duration}{kv.Value.CurrentUsageContext}{UsageContext.BottomBreakingPoint}");
            i++;
            // The limit marker is appended once ten entries are written, even when exactly ten
            // tabs exist.
            if (i == 10)
            {
                sb.Append($"{UsageContext.IsShowingTopMsg}{i}{UsageContext.IsShowingBottomMsg}");
                break;
            }
        }

        sb.Append(UsageContext.SplitLine);

        sb.Append(UsageContext.MergedTopBreakingPoint);

        sb.Append(UsageContext.UsageContextInfo);

        // Groups by CurrentUsageContext and orders by tab count, largest first; every group is
        // listed, with no limit of ten.
        var tabsByUsageContext = _tabs.Values
            .GroupBy(t => t.CurrentUsageContext)
            .Select(g => new
            {
                UsageContext = g.Key,
                Count = g.Count()
            })
            .OrderByDescending(x => x.Count)
            .ToList();


        // Append the results.
        foreach (var item in tabsByUsageContext)
        {
            sb.Append($"{UsageContext.UsageContextItem0}{item.UsageContext}'.{UsageContext.UsageContextItem1}{item.Count}{UsageContext.UsageContextItem2}");
        }

        sb.Append(UsageContext.LineBreak);

        sb.Append(UsageContext.MergedBottomBreakingPoint);

        sb.Append(UsageContext.TopContext);

        // The name comes from the first tab in each group and is null if that tab has no
        // CurrentBrain. Tabs without a CurrentBrain add a null UserId, and Distinct counts that
        // null as one user.
        var tabsByBrainId = _tabs.Values
            .GroupBy(t => t.BrainId)
            .Select(g => new
            {
                BrainId = g.Key,
                Name = g.First().CurrentBrain?.Name,
                DistinctUserCount = g.Select(t => t.CurrentBrain?.UserId).Distinct().Count(), // Distinct user count
                Count = g.Count()
            })
            .OrderByDescending(x => x.Count)
            .ToList();

        i = 0;

        foreach (var item in tabsByBrainId)
        {
            sb.Append(
                $"{UsageContext.Id}{item.BrainId}{UsageContext.Name}{item.Name}{UsageContext.OngoingTime}{item.Count}{UsageContext.DistinctUserCount}{item.DistinctUserCount}{UsageContext.BottomBreakingPoint}");
            i++;
            if (i == 10)
            {
                sb.Append($"{UsageContext.IsShowingTopMsg}{i}{UsageContext.IsShowingBottomMsg}");
                break;
            }
        }

        sb.Append(UsageContext.PageBottomEnd);

        Logger.Info(LogFormatter.Format(sb.ToString()));

        _lastMonitorTime = DateTime.UtcNow;
    }

    public void RemoveTab(TabInterface tab, bool autoSave)
    {
        if (tab is null)
        {
            Logger.Info(LogFormatter.Format(Ln.XXThis_tab_is_None));
            return;
        }

        // Reuses the parameter: if the TabId was not present, TryRemove sets tab to null, which
        // the next check catches.
        _tabs.TryRemove(tab.TabId, out tab);

        // Runs after the removal, so the report's counts no longer include this tab.
        MonitorOpenTabs(); // NEW: Monitor the number of open brain tabs

        if (tab is null)
        {
            Logger.Info(LogFormatter.Format(Ln.Tab_is_Gone_but_not_closed_));
            return;
        }

        if (tab.CurrentBrain is null)
        {
            Logger.Info(LogFormatter.Format(Ln.Tab_0_has_no_active_brain__1__When_we_send_a_close_tab_request_));
        }
        else if (GetTabsForIdentity(tab.CurrentBrain.Identity).Count() == 0)
        {
            Logger.Info(LogFormatter.Format(Ln.Tab_0_has_no_sub_brains__1__This_occurs_if_a_brain_fails_remotely_so_we_automatically_delete_the_tab_, tab.CurrentBrain.Title, tab.CurrentBrain.UserId));
            // Saves only when autoSave is requested and the brain's IsChanged flag is false.
            if (autoSave && !tab.CurrentBrain.IsChanged) tab.AutoSaveBrainToDatabase();
            _brainCache.Release(tab.CurrentBrain.Identity);

            _syncManager.Unregister(tab.CurrentBrain.Identity);

            // Release the ICloudUpdateJoinerPrimitive
            if (_updateJoiners.ContainsKey(tab.CurrentBrain.Identity.BrainFileLocation))
            {
                if (_updateJoiners.TryRemove(tab.CurrentBrain.Identity.BrainFileLocation, out var primitive))
                    primitive.Dispose();
            }
        }
        else
        {
            Logger.Info(LogFormatter.Format(Ln.Tab_0_Brain_1_Sub_Brains_2__This_type_of_situation_will_occur_if_a_data_source_is_offline_, tab.CurrentBrain.Title, tab.CurrentBrain.UserId));
            // we do maintain any resources since those are tied to active brains, not active tabs
        }
    }

    /// <summary>
    /// Brain may be getting updated multiple times at a high frequency. Create or cache CloudUpdateJoiner. 
    /// </summary>
    public ICloudUpdateJoinerPrimitive GetUpdateJoiner(Brain brain)
    {
        // A joiner is built only on the first request for a location: resolved, given the brain,
        // then Prepare and Start, and stored afterwards. Later calls reuse the stored joiner, even
        // when they pass a different Brain object.
        if (!_updateJoiners.ContainsKey(brain.Identity.BrainFileLocation))
        {
            var joiner = _resolver.Resolve<ICloudUpdateJoinerPrimitive>();
            joiner.SetBrain(brain);
            joiner.Prepare();
            joiner.Start();
            _updateJoiners.TryAdd(brain.Identity.BrainFileLocation, joiner);
        }

        return _updateJoiners[brain.Identity.BrainFileLocation];
    }

    public IEnumerable<TabInterface> GetAllTabs()
    {
        // ConcurrentDictionary.Values returns a snapshot copy, so tabs added or removed later do
        // not show up in it.
        return _tabs.Values;
    }

    public IEnumerable<TabInterface> GetTabsForIdentity(IUserInterface identity)
    {
        // A tab matches only if its BrainId and its connection's BrainFileLocation both equal the
        // identity's.
        return _tabs.Select(_ => _.Value).Where(tab => tab.BrainId == identity.BrainId && tab.Connection.Identity.BrainFileLocation == identity.BrainFileLocation);
    }

    public void RestartUpdateJoiner(Brain brain)
    {
        // Does nothing when no joiner exists for this location, so it never creates one; SetBrain
        // is not called again here.
        if (_updateJoiners.ContainsKey(brain.Identity.BrainFileLocation))
        {
            var joiner = _updateJoiners[brain.Identity.BrainFileLocation];
            joiner.Reset();
            joiner.Prepare();
            joiner.Start();
        }
    }

    public void MarkUpdated(IUserInterface identity)
    {
        _lastUpdates[identity.BrainFileLocation] = DateTime.UtcNow;
    }

    public DateTime? GetLastUpdated(IUserInterface identity)
    {
        // Returns null when MarkUpdated was never called for this file location.
        if (_lastUpdates.ContainsKey(identity.BrainFileLocation))
        {
            return _lastUpdates[identity.BrainFileLocation];
        }

        return null;
    }
}
