/*
 * Keeps an in-memory window on one brain: caches of thoughts, links and resolved attachments,
 * indexes from thought id to link ids and from source id to attachment ids, and flags recording
 * which thoughts have had parents, children and jumps loaded. Data enters through the Coalesce
 * methods and is read back through the Get and Contains methods or assembled by GetThoughtGraph.
 * Init must run first, since it sets Brain and subscribes to EventBus.DataChanged. For this brain,
 * a data change runs Evict to drop affected entries and set refresh flags on the Evictor, then
 * RefreshAfterEviction reloads settings, pins and trees and refreshes open brain contexts, then
 * DataEvicted is raised. Adding thoughts also schedules a background task that records access
 * times and purges the least recently used neighbourhoods once the caches grow too large.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client.Model;
using WelreLio.Client.Plex;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client {
  /// <remarks>
  /// Contains a window on the data that makes up a brain
  /// </remarks>
  public class BrainGraph : IDisposable {
    private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.BrainGraph");
    /// <summary>
    /// PurgeCache does nothing until thoughts, links and attachments together reach this count,
    /// e.g. 12000 thoughts + 7000 links + 1000 attachments = 20000 starts a purge.
    /// </summary>
    private const int CACHE_UPPER_LIMIT = 20000;
    /// <summary>
    /// A purge keeps evicting until the combined count is at or below this value, or the access log
    /// runs out.
    /// </summary>
    private const int CACHE_PURGE_TARGET = 10000;
    /// <summary>
    /// Guards thoughtAccessTimestamps, which is a plain Dictionary, and keeps purges from running
    /// concurrently with timestamp updates.
    /// </summary>
    private readonly object cacheLockObject = new object();
    private readonly ClientLogic clientLogic;
    private readonly BrainDataManager brainDataManager;
    private readonly CoreFilePathResolver coreFilePathResolver;
    private readonly FileDownloader fileDownloader;
    private readonly UserMetaDataManager userMetaDataManager;
    /// <summary>
    /// UTC time of the last recorded access per thought id; PurgeCache orders by it to evict the
    /// oldest first.
    /// </summary>
    private readonly Dictionary<Guid, DateTime> thoughtAccessTimestamps = new Dictionary<Guid, DateTime>();
    private readonly ConcurrentDictionary<Guid, Thought> thoughtCache = new ConcurrentDictionary<Guid, Thought>();
    private readonly ConcurrentDictionary<Guid, Link> linkCache = new ConcurrentDictionary<Guid, Link>();
    private readonly ConcurrentDictionary<Guid, ResolvedAttachment> resolvedAttachmentCache = new ConcurrentDictionary<Guid, ResolvedAttachment>();
    /// <summary>
    /// Every link id is indexed under both of its endpoint thought ids, so a thought finds all
    /// links touching it at either end.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, ConcurrentSet<Guid>> thoughtIdToLinkIds = new ConcurrentDictionary<Guid, ConcurrentSet<Guid>>();
    /// <summary>
    /// Keyed by the attachment's source id, which may be a thought, a link or the brain itself.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, ConcurrentSet<Guid>> sourceIdToAttachmentIds = new ConcurrentDictionary<Guid, ConcurrentSet<Guid>>();
    /// <summary>
    /// The three flag maps use only their keys; IsThoughtLoaded needs a thought in all three before
    /// it counts as loaded.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, bool> thoughtIdsWithChildrenLoaded = new ConcurrentDictionary<Guid, bool>();
    private readonly ConcurrentDictionary<Guid, bool> thoughtIdsWithJumpsLoaded = new ConcurrentDictionary<Guid, bool>();
    private readonly ConcurrentDictionary<Guid, bool> thoughtIdsWithParentsLoaded = new ConcurrentDictionary<Guid, bool>();

    public ExtendedBrainInfo Brain { get; private set; }
    public BrainSettings BrainSettings { get; private set; }
    /// <summary>
    /// Both pass-through properties read Brain, so they need Init or UpdateBrainInfo to have set
    /// it.
    /// </summary>
    public AccessContext AccessContext => Brain.AccessContext;
    public List<Guid> PinIds { get; private set; }
    public PastThoughtsList GlobalPtl { get; private set; }
    public ThoughtTypeTree ThoughtTypeTree { get; private set; }
    public ThoughtTagTree ThoughtTagTree { get; private set; }
    public LinkTypeTree LinkTypeTree { get; private set; }
    public BrainFilePathResolver BrainFilePathResolver => Brain.BrainFilePathResolver;

    public CalendarEventCache CalendarEventCache { get; private set; }

    /// <summary>
    /// Brain stays unset here; the thought type and tag trees get ResolveThoughtIconImageRequest to
    /// build icons for their items.
    /// </summary>
    public BrainGraph(ClientLogic clientLogic, BrainDataManager brainDataManager, CoreFilePathResolver coreFilePathResolver, FileDownloader fileDownloader,
        UserMetaDataManager userMetaDataManager) {

      this.clientLogic = clientLogic;
      this.brainDataManager = brainDataManager;
      this.coreFilePathResolver = coreFilePathResolver;
      this.fileDownloader = fileDownloader;
      this.userMetaDataManager = userMetaDataManager;
      PinIds = new List<Guid>();
      ThoughtTypeTree = new ThoughtTypeTree(ResolveThoughtIconImageRequest);
      ThoughtTagTree = new ThoughtTagTree(ResolveThoughtIconImageRequest);
      LinkTypeTree = new LinkTypeTree();
      this.CalendarEventCache = new CalendarEventCache();
    }


    /// <summary>
    /// Rebuilds the global past-thoughts list from the stored ids, keeping only ids that the
    /// brain's connector still returns as thoughts.
    /// </summary>
    public void Init(ExtendedBrainInfo brain) {
      this.Brain = brain;
      GlobalPtl = new PastThoughtsList();
      List<Guid> pastThoughtIds = clientLogic.GetBrainPastThoughts(brain.Id, brain.UserId);
      if(pastThoughtIds != null && pastThoughtIds.Count > 0) {
        ThoughtListResponse thoughtsResponse = Brain.BrainLogicConnector.GetThoughts(Brain.Id, new HashSet<Guid>(pastThoughtIds), true);
        // Walks the stored ids from last to first, so the first stored id is pushed last.
        for(int i = pastThoughtIds.Count - 1; i >= 0; --i) {
          Thought thought = thoughtsResponse.Thoughts.FirstOrDefault(t => t.Id == pastThoughtIds[i]);
          if(thought != null) {
            GlobalPtl.Push(thought.Id);
          }
        }
      }
      // Each Init call adds one subscription; Dispose removes one.
      EventBus.DataChanged += HandleDataChanged;
    }

    public void Dispose() {
      EventBus.DataChanged -= HandleDataChanged;
    }

    /// <summary>
    /// Events for other brains are ignored. Eviction runs before the refresh so contexts reload
    /// from a cache without stale entries, and DataEvicted fires last, after both.
    /// </summary>
    private void HandleDataChanged(object sender, DataChangedEventArgs e) {
      if(e.Evictor.BrainId == Brain.Id) {
        Evict(e.Evictor);
        RefreshAfterEviction(e.Evictor);
        OnDataEvicted(e);
      }
    }

    public event EventHandler<DataChangedEventArgs> DataEvicted;

    /// <summary>
    /// With needSiblings, a thought also needs each parent's children loaded; a parent is the A end
    /// of a Child, Normal, Default-meaning link whose B end is this thought. GetOrAdd leaves an
    /// empty link set for an unknown id.
    /// </summary>
    public bool IsThoughtLoaded(Guid thoughtId, bool needSiblings) {
      if(!thoughtIdsWithChildrenLoaded.ContainsKey(thoughtId) || !thoughtIdsWithParentsLoaded.ContainsKey(thoughtId) ||
       !thoughtIdsWithJumpsLoaded.ContainsKey(thoughtId)) {
        return false;
      }
      if(needSiblings) {
        foreach(Link link in thoughtIdToLinkIds.GetOrAdd(thoughtId, new ConcurrentSet<Guid>()).Select(id => linkCache[id])) {
          if(link.ThoughtIdB == thoughtId && link.Relation == LinkRelation.Child && link.Kind == LinkKind.Normal && link.Meaning == LinkMeaning.Default) {
            if(!thoughtIdsWithChildrenLoaded.ContainsKey(link.ThoughtIdA)) {
              return false;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// After the type tree changes, inheritance is reapplied to every cached thought, not only to
    /// the type thoughts just added.
    /// </summary>
    public void CoalesceThoughtTypeTree(KeyedTreeNode<Thought, Guid> rootTypeTreeNode) {
      ThoughtTypeTree.SetRootNode(rootTypeTreeNode);
      Coalesce(ThoughtTypeTree.GetItems());
      foreach(Thought thought in thoughtCache.Values) {
        ThoughtTypeTree.ApplyInheritance(thought);
      }
    }

    /// <summary>
    /// Unlike the type tree, the tag tree needs no inheritance pass over cached thoughts.
    /// </summary>
    public void CoalesceThoughtTagTree(KeyedTreeNode<Thought, Guid> rootTagTreeNode) {
      ThoughtTagTree.SetRootNode(rootTagTreeNode);
      Coalesce(ThoughtTagTree.GetItems());
    }

    /// <summary>
    /// The tree's own links are cached without inheritance first; the later pass over all cached
    /// links, these included, applies it.
    /// </summary>
    public void CoalesceLinkTypeTree(KeyedTreeNode<Link, Guid> rootTypeTreeNode) {
      LinkTypeTree.SetRootNode(rootTypeTreeNode);
      foreach(Link link in LinkTypeTree.GetItems()) {
        AddLink(link);
      }
      foreach(Link link in linkCache.Values) {
        LinkTypeTree.ApplyInheritance(link);
      }
    }

    /// <summary>
    /// Goes through AddThoughts, so it also schedules the background timestamp update and purge
    /// check.
    /// </summary>
    public void Coalesce(List<Thought> thoughts) {
      AddThoughts(thoughts);
    }

    public void Coalesce(List<Link> links) {
      foreach(Link link in links) {
        LinkTypeTree.ApplyInheritance(link);
        AddLink(link);
      }
    }

    public void Coalesce(Link link) {
      LinkTypeTree.ApplyInheritance(link);
      AddLink(link);
    }

    /// <summary>
    /// Merges a fetched graph around an active thought. A null graph or a graph without an active
    /// thought is ignored.
    /// </summary>
    public void Coalesce(ThoughtGraph graph) {
      if(graph == null || graph.ActiveThought == null) {
        return;
      }

      // The active thought came with its parents, jumps and children, so all three flags are set.
      thoughtIdsWithParentsLoaded.TryAdd(graph.ActiveThought.Id, true);
      thoughtIdsWithJumpsLoaded.TryAdd(graph.ActiveThought.Id, true);
      thoughtIdsWithChildrenLoaded.TryAdd(graph.ActiveThought.Id, true);

      // Siblings are the parents' children, so with siblings included each parent counts as having
      // its children loaded.
      if(graph.IncludesSiblings) {
        foreach(Thought parent in graph.Parents) {
          thoughtIdsWithChildrenLoaded.TryAdd(parent.Id, true);
        }
      }

      // The active thought is stored directly rather than through AddThoughts, so this call
      // records no access time for it.
      thoughtCache[graph.ActiveThought.Id] = graph.ActiveThought;
      ThoughtTypeTree.ApplyInheritance(graph.ActiveThought);

      AddThoughts(graph.Parents);
      AddThoughts(graph.Jumps);
      AddThoughts(graph.Children);
      AddThoughts(graph.Siblings);
      AddThoughts(graph.Tags);

      if(graph.Type != null) {
        thoughtCache[graph.Type.Id] = graph.Type;
      }

      foreach(Link link in graph.Links) {
        Coalesce(link);
      }

      // Unresolved attachments are resolved and appended to the graph's own ResolvedAttachments
      // list, so the caller's graph object is changed here.
      int noteCount = 0;
      foreach(Attachment unresolvedAttachment in graph.UnresolvedAttachments) {
        string fullPath;
        // Remote-only brains have no local files, so the resolved path is left empty.
        if(Brain.IsRemoteOnly) {
          fullPath = "";
        } else {
          fullPath = BrainFilePathResolver.ResolveFullAttachmentLocation(unresolvedAttachment);
        }
        ResolvedAttachment resolvedAttachment = new ResolvedAttachment(unresolvedAttachment, fullPath);
        graph.ResolvedAttachments.Add(resolvedAttachment);
      }

      // Counts notes among all resolved attachments, old and new, e.g. three attachments of which
      // two are notes set CachedNotesCount to 2.
      foreach(ResolvedAttachment att in graph.ResolvedAttachments) {
        if(att.IsNote) {
          ++noteCount;
        }
        resolvedAttachmentCache[att.Id] = att;
        sourceIdToAttachmentIds.GetOrAdd(att.SourceId, new ConcurrentSet<Guid>()).TryAdd(att.Id);
      }

      graph.ActiveThought.CachedNotesCount = noteCount;
    }

    /// <summary>
    /// Adds to any existing index entry for the source; ids cached earlier but absent from this
    /// list stay indexed.
    /// </summary>
    public void CoalesceAttachments(Guid sourceId, List<ResolvedAttachment> attachments) {
      ConcurrentSet<Guid> attIds = sourceIdToAttachmentIds.GetOrAdd(sourceId, new ConcurrentSet<Guid>());
      foreach(ResolvedAttachment att in attachments) {
        attIds.TryAdd(att.Id);
        resolvedAttachmentCache[att.Id] = att;
      }
    }

    /// <summary>
    /// Only the attachment cache is updated; the source index is not touched, so
    /// TryGetAttachmentsBySourceId lists this attachment only if its id was already indexed.
    /// </summary>
    public void Coalesce(Attachment attachment) {
      if(attachment == null) {
        return;
      }
      string fullPath;
      if(Brain.IsRemoteOnly) {
        fullPath = "";
      } else {
        fullPath = BrainFilePathResolver.ResolveFullAttachmentLocation(attachment);
      }

      ResolvedAttachment resolvedAtt = new ResolvedAttachment(attachment, fullPath);
      resolvedAttachmentCache[attachment.Id] = resolvedAtt;
    }

    /// <summary>
    /// Replaces any cached link with the same id; a link whose two ends are the same thought is
    /// indexed once, since the set ignores duplicates.
    /// </summary>
    private void AddLink(Link link) {
      linkCache[link.Id] = link;
      thoughtIdToLinkIds.GetOrAdd(link.ThoughtIdA, new ConcurrentSet<Guid>()).TryAdd(link.Id);
      thoughtIdToLinkIds.GetOrAdd(link.ThoughtIdB, new ConcurrentSet<Guid>()).TryAdd(link.Id);
    }

    /// <summary>
    /// Removing any one flag is enough to make IsThoughtLoaded return false, so the thought is
    /// fetched again.
    /// </summary>
    private void MarkThoughtIdAsNotLoaded(Guid id) {
      thoughtIdsWithJumpsLoaded.TryRemove(id);
      thoughtIdsWithParentsLoaded.TryRemove(id);
      thoughtIdsWithChildrenLoaded.TryRemove(id);
    }

    /// <summary>
    /// Removes evicted entries from the caches and records on the evictor which trees and views
    /// need refreshing. Thoughts are handled first, then links, then attachments.
    /// </summary>
    private void Evict(Evictor evictor) {
      foreach(EntityEviction eviction in evictor.Thoughts) {
        MarkThoughtIdAsNotLoaded(eviction.Id);

        // A thought's attachments go with it, found through the source index.
        if(sourceIdToAttachmentIds.TryRemove(eviction.Id, out var attIds)) {
          foreach(Guid id in attIds) {
            resolvedAttachmentCache.TryRemove(id);
          }
        }
        ConcurrentSet<Guid> linkIds = null;
        if(thoughtIdToLinkIds.TryRemove(eviction.Id, out linkIds)) {
          foreach(Guid linkId in linkIds) {
            Link link = null;
            if(linkCache.TryGetValue(linkId, out link)) {
              // For a changed thought its links are registered with WithLinks, and each cached
              // neighbour loses its loaded flags, because the neighbour's view of this thought is
              // stale too. For a deleted thought the links are registered with WithDeletedLinks.
              if(!eviction.Delete) {
                evictor.WithLinks(link.Id);
                Guid otherId = link.ThoughtIdA == eviction.Id ? link.ThoughtIdB : link.ThoughtIdA;
                if(thoughtCache.ContainsKey(otherId)) {
                  MarkThoughtIdAsNotLoaded(otherId);
                }
              } else {
                evictor.WithDeletedLinks(link.Id);
              }
            }
          }
        }
        // Only a thought actually removed from the cache can trigger a type or tag refresh, and
        // only if the matching tree contains it.
        if(thoughtCache.TryRemove(eviction.Id)) {
          if(ThoughtTypeTree.ContainsItem(eviction.Id)) {
            evictor.WithTypesRefresh();
          }
          if(ThoughtTagTree.ContainsItem(eviction.Id)) {
            evictor.WithTagsRefresh();
          }
        }
      }

      foreach(EntityEviction eviction in evictor.Links) {
        // Links may themselves be attachment sources, so their attachments are dropped too.
        if(linkCache.TryRemove(eviction.Id, out var link)) {
          if(sourceIdToAttachmentIds.TryRemove(eviction.Id, out var attIds)) {
            foreach(Guid id in attIds) {
              resolvedAttachmentCache.TryRemove(id);
            }
          }

          // Both endpoints are marked not loaded and the link id is taken out of both endpoint
          // sets; an endpoint whose set was removed in the thought pass is skipped.
          MarkThoughtIdAsNotLoaded(link.ThoughtIdA);
          MarkThoughtIdAsNotLoaded(link.ThoughtIdB);
          ConcurrentSet<Guid> linkIdsSetA = null;
          if(thoughtIdToLinkIds.TryGetValue(link.ThoughtIdA, out linkIdsSetA)) {
            linkIdsSetA.TryRemove(link.Id);
          }
          ConcurrentSet<Guid> linkIdsSetB = null;
          if(thoughtIdToLinkIds.TryGetValue(link.ThoughtIdB, out linkIdsSetB)) {
            linkIdsSetB.TryRemove(link.Id);
          }
          // Grouper, TypeGrouper and Type links shape the type trees, and TagGrouper links shape
          // the tag tree, so removing one flags that refresh.
          if(link.Meaning == LinkMeaning.Grouper || link.Meaning == LinkMeaning.TypeGrouper || link.Kind == LinkKind.Type) {
            evictor.WithTypesRefresh();
          }
          if(link.Meaning == LinkMeaning.TagGrouper) {
            evictor.WithTagsRefresh();
          }
        }
      }

      foreach(EntityEviction eviction in evictor.Attachments) {
        if(resolvedAttachmentCache.TryRemove(eviction.Id, out var attachment)) {
          // Drops the whole index entry for the attachment's source, so
          // TryGetAttachmentsBySourceId returns false for that source until its attachments are
          // coalesced again.
          sourceIdToAttachmentIds.TryRemove(attachment.SourceId);
          if(attachment.SourceType == Attachment.SourceKind.Thought && ThoughtTypeTree.ContainsItem(attachment.SourceId)) {
            evictor.WithTypesRefresh();
          }
        }
      }

      // Brain-level attachments are indexed under the brain's own id.
      if(evictor.NeedsBrainAttachmentsRefresh) {
        sourceIdToAttachmentIds.TryRemove(Brain.Id);
      }
    }

    /// <summary>
    /// Rebuilds derived state after Evict and refreshes only the open contexts of this brain that
    /// the eviction affects.
    /// </summary>
    private void RefreshAfterEviction(Evictor evictor) {
      if(evictor.NeedsBrainSettingsRefresh) {
        LoadBrainSettings();
      }
      HashSet<Guid> evictedThoughts = new HashSet<Guid>();
      HashSet<Guid> evictedLinks = new HashSet<Guid>();
      HashSet<Guid> activatedCalendarEvents = new HashSet<Guid>();
      HashSet<Guid> deletedCalendarEvents = new HashSet<Guid>();
      // typesChanged is true if any evicted thought or link belongs to a type tree; that check
      // uses the trees, not the caches Evict just emptied.
      bool typesChanged = false;
      foreach(EntityEviction eviction in evictor.Thoughts) {
        evictedThoughts.Add(eviction.Id);
        typesChanged |= ThoughtTypeTree.ContainsItem(eviction.Id);
      }
      foreach(EntityEviction eviction in evictor.Links) {
        evictedLinks.Add(eviction.Id);
        typesChanged |= LinkTypeTree.ContainsItem(eviction.Id);
      }
      foreach(EntityEviction eviction in evictor.CalendarEvents) {
        if(eviction.Delete) {
          deletedCalendarEvents.Add(eviction.Id);
        } else {
          activatedCalendarEvents.Add(eviction.Id);
        }
      }
      // Pins reload when the evictor asks for it or any pinned thought was evicted.
      if(evictor.NeedsPinsRefresh || PinIds.Where(p => evictedThoughts.Contains(p)).Count() > 0) {
        LoadPins();
      }

      if(evictor.NeedsTypesRefresh) {
        ThoughtTypeTree.Unload();
        LinkTypeTree.Unload();
      }
      if(evictor.NeedsTagsRefresh) {
        ThoughtTagTree.Unload();
      }
      // Iterates over a copied list of the contexts for this access context.
      foreach(BrainContext context in brainDataManager.GetBrainContexts(AccessContext).ToList()) {
        if(context.BrainId != evictor.BrainId) {
          continue;
        }

        // Calendar changes refresh the timeline and then mark a content refresh on the evictor.
        if(activatedCalendarEvents.Count > 0 || deletedCalendarEvents.Count > 0) {
          context.RefreshTimeline(activatedCalendarEvents, deletedCalendarEvents);
          evictor.WithContentRefresh();
        }

        // A context is skipped unless some refresh flag is set, types changed, or it shows an
        // evicted thought or link.
        if(!(evictor.NeedsAnyContentRefresh || evictor.NeedsBrainSettingsRefresh || evictor.NeedsWallpaperRefresh || evictor.NeedsTabNameRefresh || evictor.NeedsPinsRefresh ||
            typesChanged || context.Plex.AllThoughtReps.Any(r => evictedThoughts.Contains(r.Thought.Id)) || context.Plex.LinkReps.Where(r => evictedLinks.Contains(r.linkId)).FirstOrDefault() != null)) {
          continue;
        }

        try {
          context.RefreshData(evictor);
        } catch(PrivateThoughtException) {
          context.ActivateThought(context.Brain.HomeThoughtId, true);
        }
      }

      if(evictor.NeedsTabNameRefresh) {
        EventBus.FireUpdatedBrainsList();
      }
    }

    /// <summary>
    /// Applies type inheritance before caching each thought, then records access times and checks
    /// for a purge on a background task.
    /// </summary>
    private void AddThoughts(List<Thought> thoughts) {
      foreach(Thought thought in thoughts) {
        ThoughtTypeTree.ApplyInheritance(thought);
        thoughtCache[thought.Id] = thought;
      }

      // The ids are copied before Task.Run so the background task does not enumerate the caller's
      // list; exceptions from the task are logged through EnableExceptionLogging.
      Guid[] thoughtIds = thoughts.Select(t => t.Id).ToArray();
      Task.Run(() => {
        UpdateThoughtAccessTimestamps(thoughtIds);
        PurgeCache();
      }).EnableExceptionLogging();
    }

    public bool ContainsThought(Guid thoughtId) {
      return thoughtCache.ContainsKey(thoughtId);
    }

    public bool ContainsLink(Guid linkId) {
      return linkCache.ContainsKey(linkId);
    }

    /// <summary>
    /// Returns null for an id that is not cached.
    /// </summary>
    public Link GetLink(Guid linkId) {
      Link link = null;
      linkCache.TryGetValue(linkId, out link);
      return link;
    }


    /// <summary>
    /// Ids not in the cache are skipped, so the result can be shorter than the input.
    /// </summary>
    public List<Link> GetLinks(IEnumerable<Guid> linkIds) {
      List<Link> retVal = new List<Link>();
      foreach(Guid linkId in linkIds) {
        Link link = null;
        linkCache.TryGetValue(linkId, out link);
        if(link != null) {
          retVal.Add(link);
        }
      }
      return retVal;
    }

    public bool ContainsAttachment(Guid attachmentId) {
      return resolvedAttachmentCache.ContainsKey(attachmentId);
    }

    public ResolvedAttachment GetAttachment(Guid attachmentId) {
      ResolvedAttachment resolvedAttachment = null;
      resolvedAttachmentCache.TryGetValue(attachmentId, out resolvedAttachment);
      return resolvedAttachment;
    }

    /// <returns>may not return Thoughts listed in input (if row is missing)</returns>
    public List<Thought> GetThoughts(ICollection<Guid> thoughtIds, bool includeForgottenThoughts) {
      List<Thought> retVal = new List<Thought>();
      foreach(Guid thoughtId in thoughtIds) {
        Thought thought = null;
        thoughtCache.TryGetValue(thoughtId, out thought);
        if(thought != null) {
          if(!includeForgottenThoughts && thought.ForgottenDateTime != null) {
            continue;
          }

          retVal.Add(thought);
        }
      }
      return retVal;
    }

    /// <summary>
    /// All or nothing: if any indexed attachment id is missing from the cache, it returns false and
    /// null rather than a partial list. An indexed source with an empty set returns true with an
    /// empty list.
    /// </summary>
    public bool TryGetAttachmentsBySourceId(Guid sourceId, out List<ResolvedAttachment> attachments) {
      attachments = null;
      ConcurrentSet<Guid> attIds;
      if(sourceIdToAttachmentIds.TryGetValue(sourceId, out attIds)) {
        attachments = new List<ResolvedAttachment>();
        foreach(Guid id in attIds) {
          ResolvedAttachment att = null;
          resolvedAttachmentCache.TryGetValue(id, out att);
          if(att == null) {
            attachments = null;
            return false;
          }
          attachments.Add(att);
        }
        return true;
      } else {
        return false;
      }
    }

    /// <summary>
    /// Depth-first walk from startId over only the given link ids that are cached. A node is
    /// visited only if it is in thoughts, and a neighbour is followed only if it is in
    /// thoughtCache. onParent gets (startId, startId) for the root, then (discoverer, node) the
    /// first time each node is discovered. A link reaching a node already discovered but not yet
    /// visited is returned as a back link. E.g. links A-B, B-C and A-C from A: A discovers B and C,
    /// and whichever of them is popped first finds the other through B-C, so the result is {B-C}.
    /// </summary>
    public HashSet<Guid> DepthFirstSearch(Guid startId, ICollection<Guid> linkGuids, ICollection<Thought> thoughts, Action<Thought> onThought, Action<Guid, Guid> onParent) {
      HashSet<Link> links = new HashSet<Link>();
      foreach(Guid linkGuid in linkGuids) {
        Link link = null;
        linkCache.TryGetValue(linkGuid, out link);
        if(link != null) {
          links.Add(link);
        }
      }
      Stack<Guid> stack = new Stack<Guid>();
      HashSet<Guid> visited = new HashSet<Guid>();
      HashSet<Guid> linksSeen = new HashSet<Guid>();
      HashSet<Guid> backLinks = new HashSet<Guid>();
      HashSet<Guid> exploredAndExited = new HashSet<Guid>();
      exploredAndExited.Add(startId);
      stack.Push(startId);
      onParent(startId, startId);
      while(stack.Count > 0) {
        Guid curr = stack.Pop();
        if(visited.Contains(curr)) {
          continue;
        }
        // Linear search of the supplied thoughts on each pop.
        Thought node = thoughts.Where(t => t.Id == curr).FirstOrDefault();
        if(node != null) {
          onThought(node);
          visited.Add(curr);
          foreach(Link link in links.Where(l => l.ThoughtIdA == curr || l.ThoughtIdB == curr)) {
            if(!linksSeen.Contains(link.Id)) { // Optional optimization
              Guid otherEnd = link.ThoughtIdA == curr ? link.ThoughtIdB : link.ThoughtIdA;
              Thought otherNode = null;
              thoughtCache.TryGetValue(otherEnd, out otherNode);
              if(otherNode != null && !visited.Contains(otherEnd)) {
                linksSeen.Add(link.Id);
                stack.Push(otherEnd);
                if(!exploredAndExited.Contains(otherEnd)) {
                  onParent(node.Id, otherNode.Id);
                  exploredAndExited.Add(otherNode.Id);
                } else {
                  backLinks.Add(link.Id);
                }
              }
            }
          }
        }
      }
      return backLinks;
    }

    /// <summary>
    /// Builds the graph from the caches only; no server call is made here. Access times are updated
    /// on a background task when asked, but no purge check runs.
    /// </summary>
    public ThoughtGraph GetThoughtGraph(Guid activeThoughtId, bool includeSiblings, bool includeForgottenThoughts, bool halfBaked, bool shouldUpdateThoughtAccessTimestamp, bool shouldExcludePrivateThoughts) {
      CacheThoughtGraphBuilder sgb = new CacheThoughtGraphBuilder(thoughtCache, linkCache, resolvedAttachmentCache, thoughtIdToLinkIds, sourceIdToAttachmentIds, this);
      ThoughtGraph thoughtGraph = sgb.GetThoughtGraph(activeThoughtId, includeSiblings, includeForgottenThoughts, halfBaked, shouldExcludePrivateThoughts, true);

      if(shouldUpdateThoughtAccessTimestamp && thoughtGraph != null) {
        Guid[] thoughtIds = thoughtGraph.AllThoughts.Select(t => t.Id).ToArray();
        Task.Run(() => {
          UpdateThoughtAccessTimestamps(thoughtIds);
        }).EnableExceptionLogging();
      }

      return thoughtGraph;
    }

    /// <summary>
    /// Every id in one batch gets the same timestamp.
    /// </summary>
    private void UpdateThoughtAccessTimestamps(Guid[] thoughtIds) {
      lock(cacheLockObject) {
        DateTime now = DateTime.UtcNow;
        foreach(Guid thoughtId in thoughtIds) {
          thoughtAccessTimestamps[thoughtId] = now;
        }
      }
    }

    /// <summary>
    /// Runs on a background task from AddThoughts. The size check and the whole purge happen under
    /// the lock, so only one purge runs at a time.
    /// </summary>
    private void PurgeCache() {
      lock(cacheLockObject) {
        if((this.thoughtCache.Count + this.linkCache.Count + this.resolvedAttachmentCache.Count) < CACHE_UPPER_LIMIT) {
          return;
        }

        Stopwatch sw = new Stopwatch();
        sw.Start();
        // Oldest access first.
        Guid[] accessLog = thoughtAccessTimestamps.OrderBy(e => e.Value).Select(e => e.Key).ToArray();
        int cacheSize = this.thoughtCache.Count + this.linkCache.Count + this.resolvedAttachmentCache.Count;
        int i = -1;

        // Each step evicts the least recently accessed thought together with its surrounding
        // graph, siblings and forgotten thoughts included, as deletions plus its attachments. E.g.
        // at 20500 entries it keeps going until the count is 10000 or less. The graph is built
        // without updating timestamps, so purging does not mark thoughts as recently used.
        while(cacheSize > CACHE_PURGE_TARGET && i < accessLog.Length - 1) {
          ++i;
          Guid thoughtId = accessLog[i];
          thoughtAccessTimestamps.Remove(thoughtId);
          ThoughtGraph graph = GetThoughtGraph(thoughtId, true, true, false, false, false);
          if(graph != null) {
            Evictor evictor = Evictor.Create(Brain.Id);
            evictor.WithDeletedThoughts(graph.AllThoughts.Select(t => t.Id).ToArray());
            evictor.WithAttachments(graph.ResolvedAttachments.Select(a => a.Id).ToArray());
            // Calls Evict directly, so a purge neither refreshes contexts nor raises DataEvicted.
            Evict(evictor);
          }
          cacheSize = this.thoughtCache.Count + this.linkCache.Count + this.resolvedAttachmentCache.Count;
        }
        logger.Info(LogMessage.Create($"****************** Purged BrainGraph cache in {sw.ElapsedMilliseconds} ms."));
      }
    }

    /// <summary>
    /// On failure, settings fall back to a default BrainSettings and NotesCssChanged is not raised;
    /// on success it is always raised.
    /// </summary>
    public void LoadBrainSettings() {
      BrainSettingsResponse response = Brain.BrainLogicConnector.GetBrainSettings(this.Brain.Id);
      if(response.IsSuccess()) {
        BrainSettings = response.BrainSettings;
        OnNotesCssChanged();
      } else {
        BrainSettings = new BrainSettings();
      }
    }

    /// <summary>
    /// Starts from the server's pin ids, or an empty list if none came back, then applies the
    /// user's custom pins in order: a removal drops the first matching id, and an addition appends
    /// without checking for duplicates.
    /// </summary>
    public void LoadPins() {
      GenericResponse<List<Guid>> pinIdsResponse = Brain.BrainLogicConnector.GetPinIds(Brain.Id);
      PinIds = pinIdsResponse.Item != null ? pinIdsResponse.Item : new List<Guid>();
      foreach(CustomPin customPin in userMetaDataManager.GetCustomPins(Brain.Id, AccessContext.UserId)) {
        if(customPin.IsRemoval) {
          PinIds.Remove(customPin.ThoughtId);
        } else {
          PinIds.Add(customPin.ThoughtId);
        }
      }

    }

    public event EventHandler NotesCssChanged;

    public void OnNotesCssChanged() {
      if(NotesCssChanged != null) {
        NotesCssChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Replaces Brain with a fresh lookup, then has each context of the new access context update
    /// its tab status.
    /// </summary>
    public void UpdateBrainInfo(Guid brainId, Guid userId) {
      Brain = clientLogic.FindBrain(brainId, userId);
      foreach(BrainContext context in brainDataManager.GetBrainContexts(Brain.AccessContext)) {
        context.OnUpdateTabBrainStatus();
      }
    }

    private void OnDataEvicted(DataChangedEventArgs e) {
      if(DataEvicted != null) {
        DataEvicted(this, e);
      }
    }

    /// <summary>
    /// Returns the favicon path even when the file is absent; with checkStatusIfMissing, a missing
    /// file also asks the downloader to check the favicon's status.
    /// </summary>
    public string GetFaviconPath(Guid id, string domain, bool checkStatusIfMissing) {
      string filePath = coreFilePathResolver.ResolveFaviconPath(domain);
      if(checkStatusIfMissing && !File.Exists(filePath)) {
        fileDownloader.CheckFaviconStatus(AccessContext, id, domain);
      }
      return filePath;
    }

    public ImageRequest ResolveThoughtIconImageRequest(Thought thought) {
      ThoughtIconType iconType = thought.ThoughtIconInfo.ThoughtIconType;
      string iconExtraData = thought.ThoughtIconInfo.ExtraData;
      // Remote-only brains have no local files, so file-based icon types resolve to an empty
      // request.
      if(iconType == ThoughtIconType.Default || (Brain.IsRemoteOnly && (iconType == ThoughtIconType.CustomImage || iconType == ThoughtIconType.Attachment || iconType == ThoughtIconType.File || iconType == ThoughtIconType.File))) {
        return ImageRequest.Empty;
      }
      if(iconType == ThoughtIconType.CustomImage) {
        return ImageRequest.ForFile(BrainFilePathResolver.ResolveThoughtIconFilePath(thought.Id));
      }
      if(iconType == ThoughtIconType.Attachment) {
        string attDir = BrainFilePathResolver.ResolveAttachmentsDirectory(thought.Id);
        return ImageRequest.ForFile(attDir, iconExtraData);
      }
      // A URL icon uses the downloaded favicon when it exists, marked for a white background on
      // dark themes; otherwise it uses the generic URL icon while GetFaviconPath asks for a status
      // check.
      if(iconType == ThoughtIconType.Url) {
        if(String.IsNullOrEmpty(iconExtraData)) {
          return ImageRequest.UrlIcon;
        }
        string faviconPath = GetFaviconPath(thought.Id, iconExtraData, true);
        if(File.Exists(faviconPath)) {
          ImageRequest favicon = ImageRequest.ForFile(faviconPath);
          favicon.NeedsWhiteBackgroundIfDark = true;
          return favicon;
        }
        return ImageRequest.UrlIcon;
      }
      if(iconType == ThoughtIconType.Web) {
        return ImageRequest.UrlIcon;
      }
      if(iconType == ThoughtIconType.MultipleIcon) {
        return ImageRequest.MultiIcon;
      }
      if(iconType == ThoughtIconType.ThoughtTag) {
        return ImageRequest.TagIcon;
      }
      if(iconType == ThoughtIconType.Mail) {
        return ImageRequest.MailIcon;
      }
      // On Mac a folder icon is the file-type icon from the thought's attachments directory;
      // elsewhere it is the generic folder icon.
      if(iconType == ThoughtIconType.Folder) {
        if(PlatformInfo.IsMac) {
          string attDir = BrainFilePathResolver.ResolveAttachmentsDirectory(thought.Id);
          return ImageRequest.ForFileTypeIcon(attDir, iconExtraData);
        } else {
          return ImageRequest.FolderIcon;
        }
      }
      if(iconType == ThoughtIconType.File) {
        string attDir = BrainFilePathResolver.ResolveAttachmentsDirectory(thought.Id);
        return ImageRequest.ForFileTypeIcon(attDir, iconExtraData);
      }
      return ImageRequest.Empty;
    }


    /// <summary>
    /// Clears the caches, indexes and loaded flags and unloads the type trees; the tag tree, access
    /// timestamps, pins and settings are left as they are.
    /// </summary>
    public void Flush() {
      thoughtCache.Clear();
      linkCache.Clear();
      resolvedAttachmentCache.Clear();
      thoughtIdToLinkIds.Clear();
      sourceIdToAttachmentIds.Clear();
      thoughtIdsWithJumpsLoaded.Clear();
      thoughtIdsWithParentsLoaded.Clear();
      thoughtIdsWithChildrenLoaded.Clear();
      ThoughtTypeTree.Unload();
      LinkTypeTree.Unload();
    }

    /// <summary>
    /// Stores the global past-thoughts list for this brain and user, in the order AsList returns.
    /// </summary>
    public void SaveGlobalPastThoughtsList() {
      List<Guid> ptlIds = GlobalPtl.AsList();
      clientLogic.SaveBrainPastThoughts(Brain.Id, Brain.UserId, ptlIds);
    }
  }
}
