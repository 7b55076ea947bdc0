/*
 * Keeps search indexes of registered brains up to date by polling them on a background loop and
 * handing stale ones to a worker queue. AddSearchData and RemoveSearchData keep a reference count
 * per BrainId, and the poll loop reads a copy of the registered list. Each pass compares the
 * stored last-indexed time with storage write times and tracked modifications, then calls
 * QueueUpdate. QueueUpdate skips brains that are already indexing or already queued. UpdateIndex,
 * run by the queue, either rebuilds an index or updates only the changed items and then records a
 * new last-indexed time. Start begins polling and Shutdown ends it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Storage;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Search.Indexing {
  public class SearchResultAccessControlFilter : ISearchResultAccessControlFilter {
  }
}

namespace WelreLio.Search.Indexing {
  /// <summary>
  /// Carries the brain to index and the last-indexed time read during the poll; UpdateIndex treats
  /// DateTime.MinValue here as a request for a full rebuild.
  /// </summary>
  public class SearchIndexUpdateRequest {
    public BrainSearchData SearchData { get; set; }
    public DateTime LastIndexed { get; set; }
  }
}

namespace WelreLio.Search.Indexing {
  public class SearchIndexMonitor {
    /// <summary>
    /// One minute between poll passes; the loop only sees a shutdown once the current sleep has
    /// ended.
    /// </summary>
    private const int PollIntervalMilliseconds = 60000;
    private const int WorkerCount = 4;

    IClientLogic clientLogic;
    BrainContextProvider brainContextProvider;
    ISearcher searcher;
    ModificationTracker modificationTracker;
    StorageTimestamps storageTimestamps;
    /// <summary>
    /// Set only by Shutdown; the poll loop and the add and remove methods read it to stop their
    /// work.
    /// </summary>
    bool isShutdown;
    SymbolLinkIndexMode symbolLinkIndexMode;
    bool indexCalendarEvents;

    private object syncRoot = new object();
    private WorkQueue<SearchIndexUpdateRequest> updateQueue;
    /// <summary>
    /// Counts how many times each BrainId has been added, while registeredSearchData holds one
    /// object per BrainId, the one from the first add.
    /// </summary>
    private Dictionary<Guid, int> registrationCounts = new Dictionary<Guid, int>();
    private List<BrainSearchData> registeredSearchData = new List<BrainSearchData>();
    /// <summary>
    /// Copies the list so the poll loop can enumerate it while AddSearchData or RemoveSearchData
    /// changes the original.
    /// </summary>
    private List<BrainSearchData> RegisteredSearchDataSnapshot => registeredSearchData.ToList();

    public SearchIndexMonitor(IClientLogic clientLogic, BrainContextProvider brainContextProvider, ISearcher searcher, ModificationTracker modificationTracker, StorageTimestamps storageTimestamps, SearchSettings searchSettings) {
      this.clientLogic = clientLogic;
      this.brainContextProvider = brainContextProvider;
      this.searcher = searcher;
      this.modificationTracker = modificationTracker;
      this.storageTimestamps = storageTimestamps;
      symbolLinkIndexMode = searchSettings.SymbolLinkIndexMode;
      indexCalendarEvents = searchSettings.IndexCalendarEvents;
      // UpdateIndex becomes the handler that WorkQueue calls for each dequeued request, with
      // WorkerCount passed as its worker count.
      updateQueue = new WorkQueue<SearchIndexUpdateRequest>(WorkerCount, UpdateIndex);
    }

    /// <summary>
    /// Runs the poll loop on the thread pool; each call to Start begins a separate loop.
    /// </summary>
    public void Start() {
      Task.Run(() => {
        while (!isShutdown) {
          foreach (BrainSearchData searchData in RegisteredSearchDataSnapshot) {
            DateTime lastIndexed = clientLogic.GetLastIndexedTime(searchData.BrainId);
            // MinValue means no index time has been recorded, so a forced rebuild is queued and
            // the timestamp checks are skipped for this brain.
            if (lastIndexed == DateTime.MinValue) {
              SearchIndexUpdateRequest rebuildRequest = new SearchIndexUpdateRequest {
                SearchData = searchData,
                LastIndexed = lastIndexed
              };
              QueueUpdate(rebuildRequest, forceUpdate: true);
              continue;
            }
            DateTime lastWriteTime = storageTimestamps.GetLastWriteTime(searchData.IndexId);
            DateTime? lastModified = modificationTracker.GetLastModified(searchData.IndexId);
            // The brain is stale if either time is at or after lastIndexed. For example, with
            // lastIndexed at 10:00, a write at 10:05 queues an update, while a write at 9:50 with
            // no tracked modification does not; equal times also queue one.
            if (lastWriteTime >= lastIndexed ||
              lastModified.HasValue && lastModified.Value >= lastIndexed) {
              SearchIndexUpdateRequest updateRequest = new SearchIndexUpdateRequest {
                SearchData = searchData,
                LastIndexed = lastIndexed
              };
              QueueUpdate(updateRequest, forceUpdate: false);
            }
          }
          Thread.Sleep(PollIntervalMilliseconds);
        }
      });
    }

    /// <remarks>
    /// Meant to be called to clean up when shutting down
    /// </remarks>
    public void Shutdown() {
      // The flag is set first so that the poll loop and the add and remove methods stop, then the
      // queue is stopped, then the registrations are cleared.
      isShutdown = true;
      updateQueue.Stop();
      lock (registrationCounts) {
        registrationCounts.Clear();
        registeredSearchData.Clear();
      }
    }

    public void AddSearchData(BrainSearchData searchData) {
      if (isShutdown) {
        // Prevent trying to update data after shutdown.
        return;
      }
      lock (syncRoot) {
        // A repeated add only raises the count, so the list never gets a second entry for the same
        // BrainId, and the later object is not kept.
        if (registrationCounts.ContainsKey(searchData.BrainId)) {
          registrationCounts[searchData.BrainId]++;
        } else {
          registrationCounts.Add(searchData.BrainId, 1);
          registeredSearchData.Add(searchData);
        }
        Logger.Debug(
          LogMessage.Format(
            Decode("Ããÿ×ØÚÔ¦è¦¸¹\u0081\u0093Ò\u0090o|jqoM_K\u0019#/+67C\u000C\u001E\n_äÿõòÌ\u0089", "ÍaÉ\u0097Óg-\u0094") +
            $"{searchData.BrainId}" +
            Decode("ë", ""),
            Array.Empty<object>()),
          109);
      }
    }

    public void RemoveSearchData(BrainSearchData searchData) {
      if (isShutdown) {
        // Prevent trying to update data after shutdown.
        return;
      }
      lock (syncRoot) {
        // Removing an unregistered BrainId only logs an error and changes nothing.
        if (!registrationCounts.ContainsKey(searchData.BrainId)) {
          Logger.Error(
            LogMessage.Format(
              Decode("G~rsO\u0008", "") +
              $"{searchData.BrainId}" +
              Decode("", "Pvn[µzà"),
              Array.Empty<object>()),
            123);
          return;
        }
        // With two adds the first remove just lowers the count to 1; only the remove that brings
        // it to zero drops both the count entry and the list entry.
        if (registrationCounts[searchData.BrainId] > 1) {
          registrationCounts[searchData.BrainId]--;
        } else {
          registrationCounts.Remove(searchData.BrainId);
          registeredSearchData.Remove(searchData);
        }
        Logger.Debug(
          LogMessage.Format(
            Decode("þÀÔ²¹¹¹¹Å\u0085\u009D\u009Egq0~pQITH(<6v>\u000C\u000E\u0011\u0012\u00A0ááç¼ÁØÐÑÑæ", "¡ÉÜe Üí\u0004") +
            $"{searchData.BrainId}" +
            Decode("D", ""),
            Array.Empty<object>()),
          134);
      }
    }


    /// <summary>
    /// forceUpdate only chooses which debug message is logged; a rebuild comes from the MinValue in
    /// LastIndexed, not from this flag.
    /// </summary>
    void QueueUpdate(SearchIndexUpdateRequest request, bool forceUpdate = false) {
      bool isIndexing;

      try {
        // Blocks on the async check; if it throws, the error is logged and the request is dropped
        // until the next poll.
        isIndexing = searcher.IsIndexingAsync(request.SearchData.BrainId).Result;
      }
      catch (System.Exception ex) {
        Logger.Error(
          LogMessage.Format(
            Decode("\u0005,!<\n\u001DP2\u0006æéãîÈÇÁ\u0096Ê¬¢¾¼À\u0084\u0086\u0090\u009Fob|~\0NH\u0015^1+86\u007F\u000F\u001ET\u0019çàþð¾ÌÂ×ß¹\u00AD«øýî®\u008A\u009Adx{\u007FrJ\u0011", ")ñ¾lÎwxva\u0085Ú") +
            $"{ex}",
            Array.Empty<object>()),
          144);
        return;
      }

      // A request is enqueued only when the brain is not indexing and the queue does not report it
      // as already contained.
      if (isIndexing == false && updateQueue.Contains(request) == false) {
        updateQueue.Enqueue(request);
        string message = forceUpdate
          ? Decode("G{xFR\u0011P^5m:>\u0014\u000C\u0002W\u001CàéýºÂÀÊÕÖ¡¯ò¿\u008F\u0095Î\u0097\u008Eeb|9", "ß¹Á²³\u0019ÚcMDÃ") +
            $"{request.SearchData.BrainId}" +
            Decode("FO&\u0018öíýëÍÎÀÒ\u009Cª¤µ½§Æ\u0084\u009A\u008Ffmcqk_\rWS'*;ypK", "i÷Ù-¥ävânýo\u009C")
          : "" +
            $"{request.SearchData.BrainId}" +
            Decode("", "pé\u0094l\u0002h\"");

        Logger.Debug(
          LogMessage.Format(message, Array.Empty<object>()),
          153);

      }
    }

    private async void UpdateIndex(SearchIndexUpdateRequest request) {

      BrainContext brainContext;
      BrainSearchData searchData = request.SearchData;
      DateTime lastIndexed = request.LastIndexed;
      // If no context is available, the request is dropped with an error, and nothing is released
      // because nothing was acquired.
      if (brainContextProvider.TryGetBrainContext(searchData.UserId, searchData.BrainId, out brainContext, out _) == false) {
        Logger.Error(
          LogMessage.Format(
            Decode("*\u0004\u000Fëù²îÈÎÂÐ\u009C·¸¨±±\u0081Í\u0080\u0094#mtl?D_UR,i380\u0011\t\u000B\u000E¡îàä§\u0084", "fæÆ[28Ü") +
            $"{searchData.BrainId}",
            Array.Empty<object>()),
          162);
        return;
      }

      try {
        if (lastIndexed == DateTime.MinValue) {
          // Need to create new index that written from scratch.
          await searcher.RebuildIndexAsync(brainContext, searchData.BrainId);
        } else {
          // only update the files where we have found an update.
          DateTime updateStarted = DateTime.UtcNow;
          List<IAttachmentSource> changedSources = new List<IAttachmentSource>();
          List<BrainLink> dependentLinks = new List<BrainLink>();
          List<CalendarEvent> changedCalendarEvents = new List<CalendarEvent>();

          HashSet<Guid> thoughtsGuidsToUpdate = brainContext.GetModifiedThoughtIds(lastIndexed);
          HashSet<Guid> attachmentGuidsToUpdate = brainContext.GetModifiedAttachmentIds(lastIndexed);

          changedSources.AddRange(thoughtsGuidsToUpdate.Select(thoughtId => brainContext.GetThought(thoughtId).Thought));
          changedSources.AddRange(attachmentGuidsToUpdate.Select(attachmentId => brainContext.GetAttachment(attachmentId, includeFileAsBase64String: true).Link));

          // SymbolLinksOnly keeps only symbol links, and any other non-None mode keeps every
          // modified link. A link whose source thought or attachment is already being re-indexed
          // is skipped, and only sources of kind Thought or Attachment are added.
          if (symbolLinkIndexMode != SymbolLinkIndexMode.None) {
            // We also need to update documents that might contain links to the updated content.
            foreach (var linkId in brainContext.GetModifiedLinkIds(lastIndexed)) {
              var link = brainContext.GetLink(linkId);
              if (symbolLinkIndexMode != SymbolLinkIndexMode.SymbolLinksOnly || link.IsSymbolLink) {
                if (thoughtsGuidsToUpdate.Contains(link.SourceId) == false && attachmentGuidsToUpdate.Contains(link.SourceId) == false) {
                  if (link.SourceType == BrainLink.SourceKind.Thought ||
                    link.SourceType == BrainLink.SourceKind.Attachment) {
                    dependentLinks.Add(link);
                  }
                }
              }
            }
          }
          // We want to index the calendar items
          if (indexCalendarEvents) {
            foreach (var calendarEventId in brainContext.GetModifiedCalendarEventIds(lastIndexed)) {
              var calendarEvent = brainContext.GetCalendarEvent(calendarEventId).CalendarEvent;
              // Events without a source are always added; events whose source thought or
              // attachment is already in the changed sets are skipped.
              if (calendarEvent.SourceId.HasValue == true) {
                if (thoughtsGuidsToUpdate.Contains(calendarEvent.SourceId.Value)) {
                  continue;
                }
                if (attachmentGuidsToUpdate.Contains(calendarEvent.SourceId.Value)) {
                  continue;
                }
              }
              changedCalendarEvents.Add(calendarEvent);
            }
          }
          var changedItemIds = brainContext.GetModifiedItemIds(lastIndexed).ToList();

          Logger.Info(
            LogMessage.Format(
              Decode("", "Ý\\k´Bâ®") +
              $"{searchData.BrainId}" +
              Decode("\u009C¥¥£ø", "") +
              $"{changedSources.Count}" +
              Decode("\u0005_\\O3+*%qD", "ëÔ<(à") +
              $"{dependentLinks.Count}" +
              Decode("U\u001D÷þðû÷ËÈÚÏ±åð", "k\\êÂQÏ\u0086ö 1®ºÇ¼") +
              $"{changedCalendarEvents.Count}" +
              "changed calendar events" +
              $"{changedItemIds.Count}" +
              Decode("¯òøÈÎÆÜ¤ç«»¨\u008A\u009E\u0098\u009Ds)", "Áò\tÑ\u009D,·0"),
              Array.Empty<object>()),
            220);
          // The last-indexed time is saved only after UpdateIndexAsync completes, so a thrown
          // exception leaves the old time in place and the next poll finds the brain stale again.
          await searcher.UpdateIndexAsync(brainContext, changedSources, dependentLinks, changedCalendarEvents, changedItemIds);
          clientLogic.SetLastIndexedTime(
            brainContext.BrainId,
            brainContext.Session.UserId,
            updateStarted);
        }
      } catch (Exception ex) {
        Logger.Error(
          LogMessage.Format(
            $"{ex}",
            Array.Empty<object>()),
          227);
      } finally {
        // Runs for the rebuild path, the update path and failures alike, so every acquired context
        // is released once.
        brainContext.Release(false);
      }
    }

    /// <summary>
    /// The seed is the sum of the key's first four characters, cast to char. Each character is
    /// XORed with (seed + 7·i) % 255, because % binds tighter than ^; index 3, for example, uses
    /// (seed + 21) % 255.
    /// </summary>
    private static string Decode(string data, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = data.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    static private readonly ILogger Logger = LogManager.GetLogger("");
  }
}

namespace WelreLio.Search.Indexing {
  public static class SearchIndexInfo {
    public const int IndexVersion = 14;

    /// <summary>
    /// Same transformation as SearchIndexMonitor.Decode, kept as a private copy for this class's
    /// field.
    /// </summary>
    private static string Decode(string data, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = data.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    public static readonly string IndexName = Decode("", "=ó\u0090J<\u0017mZ");
  }
}
namespace WelreLio.Search.Indexing {
  public class SearchDocumentComparer : DocumentFieldComparer {
    public SearchDocumentComparer(string fieldName) : base(fieldName) {
    }

    /// <summary>
    /// Declared with new, so it hides the base Compare instead of overriding it; only calls made
    /// through this type reach this typed overload, which forwards to the base comparison.
    /// </summary>
    public new int Compare(SearchDocument first, SearchDocument second) {
      return base.Compare(first, second);
    }
  }
}
namespace WelreLio.Search.Indexing {
  public class LuceneDocumentComparer : DocumentFieldComparer {
    public LuceneDocumentComparer(string fieldName) : base(fieldName) {
    }
    /// <summary>
    /// Hides the base Compare the same way, with an overload typed for Lucene documents that
    /// forwards unchanged to the base comparison.
    /// </summary>
    public new int Compare(global::Lucene.Net.Documents.Document first, global::Lucene.Net.Documents.Document second) {
      return base.Compare(first, second);
    }
  }
}
