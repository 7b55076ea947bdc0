/*
 * Brain-level operations for the client: search-result assembly, brain attachments such as the
 * wallpaper, icon and saved reports, thought lookup, pins, tags, types and the type and tag trees.
 * Most public methods pass Brain.Id to BrainLogicConnector and return its response, sometimes
 * first consulting or then updating the in-memory BrainGraph. Thought lookups read BrainGraph
 * first and fetch only the missing ids remotely, merging them back with Coalesce after the type
 * trees are loaded. Brain attachments are matched by their Location key, and image caches are
 * cleared whenever a wallpaper file is replaced or removed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Client.AttachmentCreation;
using WelreLio.Client.Connectors;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Data.Sqlite.Source;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Client.Managers;
using WelreLio.Core.FileSystem;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Ixlerio.Model;
using Ixlerio;
using WelreLio.Core.Operations;
using WelreLio.Core.Model.ThoughtViewSystem;
using Ixlerio.View;
using WelreLio.Client.Apis;
using SkiaSharp;
using WelreLio.SkiaCommon;

namespace WelreLio.Client
{
  public partial class BrainContext
  {
    /// <summary>
    /// Wraps each entity in a SearchResult, in input order. Links first get inherited type data
    /// from the link type tree so the result reflects it.
    /// </summary>
    private List<SearchResult> ConvertSearchableEntitiesToSearchResults(string query, List<ISearchableEntity> sources)
    {
      var results = new List<SearchResult>();

      for (int i = 0; i < sources.Count; i++) {
        var source = sources[i];

        if (source.SearchableEntityType == EntityType.Link) {
          BrainGraph.LinkTypeTree.ApplyInheritance((Link)source);
        }

        results.Add(SearchResult.FromSearchableEntity(source));
      }

      return results;
    }

    public List<SearchResult> AttachmentSearch(string query, bool searchInternal, bool searchExternal)
    {
      // The stopwatch is only used for the debug timing checkpoints logged below.
      var sw = new Stopwatch();
      sw.Start();
      var response = BrainLogicConnector.AttachmentSearch(Brain.Id, query, searchInternal, searchExternal);
      logger.Debug(LogMessage.Create("AttachmentSearch checkpoint 1 @ " + sw.ElapsedMilliseconds));

      // Copies the connector's items into a new list, which AddSourcesToSearchResults then
      // enriches and filters.
      var searchResults = new List<SearchResult>(response.Item);

      var resultsList = AddSourcesToSearchResults(searchResults, query);
      logger.Debug(LogMessage.Create("AttachmentSearch checkpoint 3 @ " + sw.ElapsedMilliseconds));

      return resultsList;
    }

    public List<SearchResult> AddSourcesToSearchResults(List<SearchResult> results, string query)
    {
      // Every distinct source id ends up as a key here: ids not returned as thoughts are looked up
      // as links. A missing link stores null, so the indexing below never throws on a missing key.
      var sources = new Dictionary<Guid, ISearchableEntity>();
      var sourceIds = results.Select(r => r.SourceId).Distinct().ToList();
      var tht = GetThoughts(sourceIds, true);

      // If the thought lookup fails, the whole search yields nothing rather than partial results.
      if (!tht.IsSuccess()) {
        return new List<SearchResult>();
      }

      foreach (var t in tht.Thoughts) {
        sources[t.Id] = t;
      }
      foreach (var l in sourceIds) {
        if (!sources.ContainsKey(l)) {
          var lnk = GetLink(l);
          sources[l] = lnk.Link;
        }
      }

      var ssr = new List<SearchResult>();

      foreach (var result in results) {
        result.Source = sources[result.SourceId];

        // A null source means neither a thought nor a link exists for the id; the result is logged
        // and dropped.
        if (result.Source != null) {
          if (result.Source is Thought thought) {
            if (!IncludeForgottenThoughts) {
              if (thought.ForgottenDateTime.HasValue) {
                continue;
              }
            }

            // Thoughts that are forgotten (unless IncludeForgottenThoughts is set) or private
            // (when ShouldHidePrivateThoughts is set) are skipped.
            if (ShouldHidePrivateThoughts) {
              if (thought.ACType == (int)ACType.Private) {
                continue;
              }
            }
          } else if (result.Source is Link link) {
            var thA = GetThought(link.ThoughtIdA);
            var thB = GetThought(link.ThoughtIdB);

            // A link is hidden if either endpoint thought would be hidden under the same forgotten
            // and private rules.
            if (!IncludeForgottenThoughts) {
              if (thA.Thought.ForgottenDateTime.HasValue) {
                continue;
              }

              if (thB.Thought.ForgottenDateTime.HasValue) {
                continue;
              }
            }

            if (ShouldHidePrivateThoughts) {
              if (thA.Thought.ACType == (int)ACType.Private || thB.Thought.ACType == (int)ACType.Private) {
                continue;
              }
            }

            // An unnamed link is shown as its endpoints, e.g. "Paris > France"; a named link shows
            // its own name.
            if (string.IsNullOrEmpty(link.CleanedUpName)) {
              result.DisplayString = thA.Thought.CleanedUpName + " > " + thB.Thought.CleanedUpName;
            } else {
              result.DisplayString = link.CleanedUpName;
            }
          }

          // Both sides are lower-cased and stripped of accents before matching. A result is kept
          // only when no query term begins a word of its display string; any single match drops
          // it.
          var lowerCaseWithoutAccents = result.DisplayString.ToLowerCaseWithoutAccents();
          string[] queryTerms;
          BrainLogic.GetQueryTerms(query.ToLowerCaseWithoutAccents(), false, out queryTerms);
          var found = false;
          foreach (var term in queryTerms) {
            if (BrainLogic.DoesStringContainWordThatStartsWith(lowerCaseWithoutAccents, term)) {
              found = true;
              break;
            }
          }
          if (!found) {
            ssr.Add(result);
          }
        } else {
          logger.Warn(LogMessage.Create($"Skipping search result {result.SourceId} because no associated thought or link exists."));
        }
      }

      return ssr;
    }

    public string GetWallpaperPath()
    {
      return GetBrainAttachmentPath("wallpaper.png");
    }

    public void RemoveWallpaperAttachment()
    {
      RemoveBrainAttachment("wallpaper.png");
    }

    public void SetOrChangeWallpaper(string filePath)
    {
      SetOrChangeBrainAttachment(filePath, "wallpaper.png");
    }

    public string GetBrainIconPath()
    {
      return GetBrainAttachmentPath("brainIcon.png");
    }

    public string GetBrainPath()
    {
      // The brain's folder is taken to be the parent of its attachments directory.
      var dir = Directory.GetParent(BrainGraph.BrainFilePathResolver.ResolveAttachmentsDirectory(Brain.Id));
      return dir.FullName;
    }

    public void RemoveBrainIconAttachment()
    {
      RemoveBrainAttachment("brainIcon.png");
      // The brains list event is fired because the icon appears there; wallpaper changes do not
      // fire it.
      EventBus.FireUpdatedBrainsList();
    }

    public void SetOrChangeBrainIcon(string filePath)
    {
      SetOrChangeBrainAttachment(filePath, "brainIcon.png");
      EventBus.FireUpdatedBrainsList();
    }

    /// <summary>
    /// Brain-level attachments are owned by the brain itself, so Brain.Id serves as both brain and
    /// source id. Returns null for remote-only brains, for a failed response, or when no attachment
    /// has this Location key.
    /// </summary>
    private string GetBrainAttachmentPath(string fileKey)
    {
      if (!Brain.IsRemoteOnly) {
        var attachmentsResponse = BrainLogicConnector.GetAllAttachments(Brain.Id, Brain.Id, Core.Model.Attachment.SourceKind.Brain);

        if (attachmentsResponse.IsSuccess()) {
          var att = attachmentsResponse.Data.Attachments.FirstOrDefault(a => a.Location == fileKey);

          if (att == null) {
            return null;
          }

          return BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(att);
        }
      }

      return null;
    }

    private void RemoveBrainAttachment(string fileKey)
    {
      var attachmentsResponse = BrainLogicConnector.GetAllAttachments(Brain.Id, Brain.Id, Core.Model.Attachment.SourceKind.Brain);

      if (attachmentsResponse.IsSuccess()) {
        // Every attachment with the matching key is removed, not just the first. Each resolved
        // path is also evicted from the image caches so a stale image is not shown.
        foreach (var att in attachmentsResponse.Data.Attachments.Where(a => a.Location == fileKey)) {
          RemoveAttachment(att.Id, true);

          var path = BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(att);
          RemoveImageFromCache(path);
        }
      }
    }

    /// <summary>
    /// Clears the path from both the Plex image manager and the Ixlerio image manager, forcing a
    /// reload on next use.
    /// </summary>
    private void RemoveImageFromCache(string filePath)
    {
      Plex.ImageManager.RemoveImage(filePath);
      IxlerioImageManager.Instance.ForceImageReload(filePath);
    }

    private void SetOrChangeBrainAttachment(string filePath, string fileKey)
    {
      // An empty or null path means no attachment exists yet, so one is created; otherwise the
      // existing file's contents are replaced through the connector.
      if (string.IsNullOrEmpty(GetBrainAttachmentPath(fileKey))) {
        // The group is built from a single file path, which is why Operations.Single() below
        // holds. The file is copied, and an existing one is replaced on conflict.
        var category = new AttachmentCreationOperationGroup(new string[] { filePath }, AttachmentDisposition.Copy, AttachmentConflictResolution.Replace,
            coreFilePathResolver, notificationManager, () => new ExistingEntityAttachmentDestination(BrainId, Core.Model.Attachment.SourceKind.Brain), Core.Model.Transient.UrlUpdateType.ReplaceExisting);
        // Name and location are forced to the key so GetBrainAttachmentPath and
        // RemoveBrainAttachment can find this attachment later.
        category.Operations.Single().AttachmentName = fileKey;
        category.Operations.Single().AttachmentLocation = fileKey;
        ProcessAttachmentCreationOperationGroup(category);
      } else {
        using (var stream = File.OpenRead(filePath)) {
          if (fileKey == "wallpaper.png") {
            BrainLogicConnector.ChangeWallpaper(Brain.Id, stream);
            // The wallpaper path is rebuilt as attachments directory plus key, and evicted from
            // the caches so the new image is shown. The icon branch does no eviction here.
            var dest = Path.Combine(BrainGraph.BrainFilePathResolver.ResolveAttachmentsDirectory(Brain.Id), fileKey);
            RemoveImageFromCache(dest);
          } else if (fileKey == "brainIcon.png") {
            BrainLogicConnector.ChangeBrainIcon(Brain.Id, stream);
          } else {
            // Only the two known keys are supported; any other key throws.
            throw new Exception("Unexpected fileKey");
          }
        }
      }
    }

    public BrainSettingListResponse GetBrainSettingList()
    {
      var response = BrainLogicConnector.GetBrainSettingList(Brain.Id);

      if (response.IsSuccess()) {
        return response;
      }

      // Return an empty list if the response failed
      return BrainSettingListResponse.CreateSuccess(new List<BrainSetting>());
    }

    /// <summary>
    /// The report is serialized to a temp file, and the writer is closed before FileInfo reads its
    /// length and write time. The attachment is then created with Move, so the temp file is handed
    /// over to welrelio.
    /// </summary>
    public ResolvedAttachment SaveReport(SavedReport report)
    {
      // Returns null if the connector fails to create the attachment. On success it returns the
      // stored attachment with its resolved full path.
      var tempFilePath = coreFilePathResolver.GetTempFilePath();

      using (var writer = new StreamWriter(tempFilePath, false)) {
        writer.Write(JsonConvert.SerializeObject(report));
      }

      var info = new FileInfo(tempFilePath);
      var att = new Core.Model.Attachment(Brain.Id, BrainId, Core.Model.Attachment.SourceKind.Brain, report.Name, "", info.Length, info.LastWriteTimeUtc, AttachmentType.Report);
      // The location is unique per report because it embeds the new attachment's id.
      att.Location = "report_" + att.Id.ToString();

      using (var stream = File.OpenRead(tempFilePath)) {
        var response = BrainLogicConnector.CreateAttachment(Brain.Id, att, true, AttachmentDisposition.Move, stream, tempFilePath);

        if (response.IsSuccess()) {
          // The confirmation notification is shown only after the connector reports success.
          notificationManager.BroadcastNotification(
              Notification.CreateBrainNotification(
                  Localization.GetText("Report.SaveConfirmation"),
                  BrainId,
                  Brain.UserId,
                  Notification.DurationType.ExtendedMessage,
                  NotificationProgressIndicator.None));

          var srcPath = BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(response.Data.Attachments[0]);
          return new ResolvedAttachment(response.Data.Attachments[0], srcPath);
        } else {
          return null;
        }
      }
    }

    public ResolvedAttachment[] GetReportsList()
    {
      // Only attachments of the Report type are returned, already resolved by GetAttachments.
      var atts = GetAttachments(BrainId, Core.Model.Attachment.SourceKind.Brain);
      return atts.Item
          .ToArray()
          .Where(a => a.Type == AttachmentType.Report)
          .ToArray();
    }

    public AttachmentsResponse RemoveAttachment(Guid attachmentId, bool isUserAction)
    {
      // The file-system event processor's pause handle is held for the whole connector call and
      // released by the using block even if the call throws.
      using (fileSystemEventProcessor.GetPauseHandle()) {
        return BrainLogicConnector.RemoveAttachment(Brain.Id, attachmentId, isUserAction);
      }
    }

    public AttachmentsResponse RemoveAttachments(List<Guid> attachmentIds, bool isUserAction, Action<int> updateProgress)
    {
      using (fileSystemEventProcessor.GetPauseHandle()) {
        return BrainLogicConnector.RemoveAttachments(Brain.Id, attachmentIds, isUserAction, updateProgress);
      }
    }

    /// <summary>
    /// Has three outcomes: success with the created attachment, an "already exists" error when the
    /// connector says the path is already attached to the source, or a generic failure.
    /// </summary>
    public AttachmentsResponse AttachExternalUrlPath(Guid thoughtId, Core.Model.Attachment.SourceKind entityType, string title, string url)
    {
      var attachmentType = BasicAttachmentType.URL;
      var response = BrainLogicConnector.AttachExternalPath(BrainId, entityType, thoughtId, title,
          url, attachmentType, false, UrlUpdateType.KeepExisting);

      if (response.IsSuccess() && response.Data.CreatedAttachment != null) {
        return AttachmentsResponse.CreateSuccess(response.Data.CreatedAttachment);
      } else if (response.Data != null && response.Data.AttachmentPathExistsOnSource) {
        return AttachmentsResponse.CreateError("Attachment already exists");
      } else {
        return AttachmentsResponse.CreateError("Failed to create a new attachment");
      }
    }

    public List<Thought> GetPastThoughts()
    {
      var settings = CurrentBrainSettings;
      // The past-thought list supplies the order. Fetched thoughts are sorted by their index in
      // it, and RemoveHiddenThoughts then filters the sorted list in place.
      var orderedPastThoughtIds = InstancePtl.AsList();
      var thtResonse = GetThoughts(orderedPastThoughtIds, IncludeForgottenThoughts);

      if (thtResonse.IsSuccess()) {
        var orderedPastThoughts = thtResonse.Thoughts
            .OrderBy(t => orderedPastThoughtIds.IndexOf(t.Id)).ToList();

        RemoveHiddenThoughts(orderedPastThoughts);

        return orderedPastThoughts;
      } else {
        return new List<Thought>();
      }
    }

    public List<Thought> GetPins()
    {
      // Pins keep the order of BrainGraph.PinIds. A failed lookup yields an empty list.
      var response = GetThoughts(BrainGraph.PinIds, IncludeForgottenThoughts);

      if (response.IsSuccess()) {
        var pins = response.Thoughts
            .OrderBy(t => BrainGraph.PinIds.IndexOf(t.Id)).ToList();

        RemoveHiddenThoughts(pins);

        return pins;
      } else {
        return new List<Thought>();
      }
    }

    public ThoughtListResponse GetThoughts(IEnumerable<Guid> thoughtIds, bool includeForgottenThoughts)
    {
      // The set removes duplicate ids. It shrinks to the ids not found in BrainGraph, and only
      // those are requested remotely.
      var queriedThoughtIds = new HashSet<Guid>(thoughtIds);

      var thoughts = new List<Thought>();
      thoughts.AddRange(BrainGraph.GetThoughts(queriedThoughtIds, includeForgottenThoughts));

      foreach (var thought in thoughts) {
        queriedThoughtIds.Remove(thought.Id);
      }

      /////////////////////////////////////////////////////////////////////////////////////
      // Avoid a remote call if we already have all the thoughts on the local brain cache
      /////////////////////////////////////////////////////////////////////////////////////
      if (queriedThoughtIds.Count == 0) {
        // On this fully local path the list keeps the order BrainGraph returned, not the order of
        // thoughtIds.
        return ThoughtListResponse.CreateSuccess(thoughts);
      }

      var response = BrainLogicConnector.GetThoughts(Brain.Id, queriedThoughtIds, includeForgottenThoughts);

      if (!response.IsSuccess()) {
        return response;
      }

      // Both type trees are loaded before Coalesce so the merged thoughts can be resolved against
      // them.
      EnsureThoughtTypeTree();

      EnsureLinkTypeTree();

      BrainGraph.Coalesce(response.Thoughts);

      thoughts.AddRange(response.Thoughts);

      // Restores the caller's order. For example, if ids A, B, C are requested and A and C are
      // cached, the list is A, C, B before this loop and A, B, C after it. Ids found nowhere are
      // simply left out.
      var orderedThoughts = new List<Thought>();

      foreach (var thtId in thoughtIds) {
        var thought = thoughts.SingleOrDefault(t => t.Id == thtId);

        if (thought != null) {
          orderedThoughts.Add(thought);
        }
      }

      return ThoughtListResponse.CreateSuccess(orderedThoughts);
    }

    public IdResponse CreatePin(Guid thoughtId)
    {
      return BrainLogicConnector.CreatePin(Brain.Id, thoughtId);
    }

    public BasicResponse CreateSyncPointIfNeeded()
    {
      return BrainLogicConnector.CreateSyncPointIfNeeded(Brain.Id);
    }

    public BasicResponse RemovePin(Guid thoughtId)
    {
      return BrainLogicConnector.RemovePin(Brain.Id, thoughtId);
    }

    public IdResponse SetTag(Guid thoughtId, Guid tagId)
    {
      return BrainLogicConnector.SetTag(Brain.Id, new List<Guid> { thoughtId }, tagId);
    }

    public IdResponse SetSelectionTag(List<Guid> thoughtIds, Guid tagId)
    {
      return BrainLogicConnector.SetTag(Brain.Id, thoughtIds, tagId);
    }

    public IdResponse SetTag(Guid thoughtId, string tagName, bool autoCap)
    {
      List<Guid> thoughtIds = new List<Guid>();
      // Guid.Empty means no thought, so the connector receives an empty id list along with the tag
      // name.
      if (thoughtId != Guid.Empty) {
        thoughtIds.Add(thoughtId);
      }
      return BrainLogicConnector.SetTag(Brain.Id, thoughtIds, tagName, autoCap);
    }

    public IdResponse SetSelectionTag(List<Guid> thoughtIds, string tagName, bool autoCap)
    {
      return BrainLogicConnector.SetTag(Brain.Id, thoughtIds, tagName, autoCap);
    }

    public BasicResponse RemoveTag(Guid thoughtId, Guid tagId)
    {
      return BrainLogicConnector.RemoveTag(Brain.Id, new List<Guid> { thoughtId }, tagId);
    }

    public BasicResponse RemoveSelectionTag(List<Guid> thoughtIds, Guid tagId)
    {
      return BrainLogicConnector.RemoveTag(Brain.Id, thoughtIds, tagId);
    }

    public IdResponse SetSelectionType(List<Guid> thoughtIds, Guid typeId)
    {
      return BrainLogicConnector.SetType(Brain.Id, thoughtIds, typeId);
    }

    public IdResponse SetType(Guid thoughtId, Guid typeId)
    {
      return BrainLogicConnector.SetType(Brain.Id, new List<Guid> { thoughtId }, typeId);
    }

    public IdResponse SetType(Guid thoughtId, string typeName, bool autoCap)
    {
      // As with SetTag, Guid.Empty sends an empty id list rather than a list containing the empty
      // guid.
      if (thoughtId == Guid.Empty) {
        return BrainLogicConnector.SetType(Brain.Id, new List<Guid>(), typeName, autoCap);
      } else {
        return BrainLogicConnector.SetType(Brain.Id, new List<Guid> { thoughtId }, typeName, autoCap);
      }
    }

    public IdResponse SetSelectionType(List<Guid> thoughtIds, string typeName, bool autoCap)
    {
      return BrainLogicConnector.SetType(Brain.Id, thoughtIds, typeName, autoCap);
    }

    public BasicResponse ClearThoughtType(Guid thoughtId)
    {
      return BrainLogicConnector.ClearThoughtType(Brain.Id, new List<Guid> { thoughtId });
    }

    public BasicResponse ClearSelectionType(List<Guid> thoughtIds)
    {
      return BrainLogicConnector.ClearThoughtType(Brain.Id, thoughtIds);
    }

    public ThoughtTypeTree GetThoughtTypeTree()
    {
      EnsureThoughtTypeTree();
      return BrainGraph.ThoughtTypeTree;
    }

    private void EnsureThoughtTypeTree()
    {
      // The IsLoaded check sits inside the lock so concurrent callers trigger only one remote
      // load. If the load fails, the tree stays unloaded and the next call retries.
      lock (ensureThoughtTypeTreeLockObject) {
        if (!BrainGraph.ThoughtTypeTree.IsLoaded) {
          var sw = new Stopwatch();
          sw.Start();

          var response = BrainLogicConnector.GetThoughtTypeTree(BrainId);
          logger.Debug(LogMessage.Create(string.Format("Loaded thought type tree for {0} in {1}", BrainGraph.Brain.Id, sw.ElapsedMilliseconds)));

          if (response.IsSuccess()) {
            BrainGraph.CoalesceThoughtTypeTree(response.Item);
          }
        }
      }
    }

    public ThoughtTagTree GetThoughtTagTree()
    {
      EnsureThoughtTagTree();
      return BrainGraph.ThoughtTagTree;
    }

    /// <summary>
    /// Follows the same lazy, locked, retry-on-failure pattern as EnsureThoughtTypeTree, but for
    /// the tag tree.
    /// </summary>
    private void EnsureThoughtTagTree()
    {
      lock (ensureThoughtTagTreeLockObject) {
        if (!BrainGraph.ThoughtTagTree.IsLoaded) {
          var sw = new Stopwatch();
          sw.Start();

          var response = BrainLogicConnector.GetThoughtTagTree(BrainId);
          logger.Debug(LogMessage.Create(string.Format("Loaded thought tag tree for {0} in {1}", BrainGraph.Brain.Id, sw.ElapsedMilliseconds)));

          if (response.IsSuccess()) {
            BrainGraph.CoalesceThoughtTagTree(response.Item);
          }
        }
      }
    }

    public LinkTypeTree GetLinkTypeTree()
    {
      EnsureLinkTypeTree();
      return BrainGraph.LinkTypeTree;
    }

    /// <summary>
    /// Loads the link type tree lazily when IsLoaded is false. Unlike the other two Ensure methods
    /// it takes no lock, and a failed load leaves the tree unloaded.
    /// </summary>
    private void EnsureLinkTypeTree()
    {
      if (!BrainGraph.LinkTypeTree.IsLoaded) {
        var sw = new Stopwatch();
        sw.Start();

        var response = BrainLogicConnector.GetLinkTypeTree(BrainId);
        logger.Debug(LogMessage.Create(string.Format("Loaded link type tree for {0} in {1}", BrainGraph.Brain.Id, sw.ElapsedMilliseconds)));

        if (response.IsSuccess()) {
          BrainGraph.CoalesceLinkTypeTree(response.Item);
        }
      }
    }

    /// <summary>
    /// Walks the tree depth-first and maps each type id to its name, indented three spaces per
    /// level. For example, root "Person" at depth 0 maps to "Person" and its child "Author" to "
    /// Author". Callers start with indentCount 0.
    /// </summary>
    public void GetAllThoughtTypes(Dictionary<Guid, string> thoughtTypeDictionary, List<TreeNode<Thought>> children, int indentCount)
    {
      foreach (var ttyNode in children) {
        var prefix = new string(' ', indentCount) + ttyNode.Item.CleanedUpName;
        thoughtTypeDictionary[ttyNode.Item.Id] = prefix;
        GetAllThoughtTypes(thoughtTypeDictionary, ttyNode.Children, indentCount + 3);
      }
    }

    public IReadOnlyList<Guid> SelectedThoughtIds => Plex.SelectedThoughtIds;

    /// <summary>
    /// Computes the related ids first, then either adds them to the current selection or replaces
    /// it, depending on isAdd.
    /// </summary>
    public void SelectRelatedThoughts(Guid startingId, bool child, bool parent, bool jump, bool excludeWithOtherParents, bool includeActive, bool includeTags, bool includeTypes, bool isAdd, int maxDistance)
    {
      var relatedIds = GetRelatedThoughtIds(startingId, child, parent, jump, excludeWithOtherParents, includeActive, includeTags, includeTypes, maxDistance);
      Plex.ChangeSelection(relatedIds, isAdd);
    }
  }
}
