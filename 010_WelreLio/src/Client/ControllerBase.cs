/*
 * Builds a single sync batch from one page of recorded state changes and queues it as an event,
 * and wraps brain restore, brain settings and attachment calls to the application database.
 * Database reads and attachment calls run inside a file-system event processor transaction context
 * opened with null. Restoring the brain or changing a setting enqueues the vector index queue
 * again afterwards.
 */
using WelreLio.Sys;
using WelreLio.Sys.Common;
using WelreLio.Sys.Model;
using WelreLio.Sys.States;
using WelreLio.Sys.Sync;

namespace WelreLio.Client;

public abstract partial class ControllerBase
{
   #region Public Members

   public void SyncStatesByParentIds(int page)
   {
      Result<StateSet> tuple;
      // The context covers only the GetStates read; it is disposed before any batch work starts.
      using (_FileSystemEventProcessor.EnterTransactionContext(null))
      {
         tuple = ApplicationDbContext.GetStates(PathService.BrainPath, page);
      }

      // On a failed read nothing is synced or queued.
      if (!((IResultState<Result<StateSet>>)tuple).IsSuccess())
         return;

      var states = tuple.Item;
      var batch = SyncBatch.Create(StorageId);

      bool hasChange = false;
      IEnumerable<NodeState> nodeStates;
      IEnumerable<ColorState> colorStates;
      // The page sign picks the filter: page 0 or above keeps states with HighlightBit, and a
      // negative page such as -1 keeps states with IconBit. ChildUpdatedStates and RemovedStates
      // below are not filtered this way.
      if (page >= 0)
      {
         nodeStates = states.NodeStates.Where(x => x.HighlightBit);
         colorStates = states.ColorStates.Where(x => x.HighlightBit);
      }
      else
      {
         nodeStates = states.NodeStates.Where(x => x.IconBit);
         colorStates = states.ColorStates.Where(x => x.IconBit);
      }

      // Sub-folders for moved nodes are ensured directly, before the batch is built or queued, and
      // not as a batch step.
      foreach (var state in nodeStates.Where(x => x.Operation == StateOperation.Move))
      {
         var path = GetSubFolderPath(state.ParentId);
         EnsureFolder(path);
      }

      if (nodeStates.Any(x => x.Operation == StateOperation.Add))
      {
         var ids = nodeStates.Where(x => x.Operation == StateOperation.Add).Select(x => x.ParentId).ToArray();
         batch.AddParentsByParentIds(ids);
         hasChange = true;
      }

      // Update and Move share one sync call, so a moved node gets its folder ensured above and is
      // also synced here.
      if (nodeStates.Any(x => x.Operation == StateOperation.Update || x.Operation == StateOperation.Move))
      {
         var ids = nodeStates.Where(x => x.Operation == StateOperation.Update || x.Operation == StateOperation.Move).Select(x => x.ParentId).ToArray();
         batch.SyncParentByParentIdInSubFolder(ids);
         hasChange = true;
      }

      if (states.ChildUpdatedStates.Any())
      {
         batch.SyncChildsByParentIdInSubFolder(states.ChildUpdatedStates.Select(x => x.ParentId).ToArray());
         hasChange = true;
      }

      if (states.RemovedStates.Any())
      {
         batch.SyncRemovedByParentIds(states.RemovedStates.Select(x => x.ParentId).ToArray());
         hasChange = true;
      }

      // A color state whose IsColorUpdated is neither Foreground nor Background adds no step.
      if (colorStates.Any(x => x.IsColorUpdated == ColorEnum.Foreground))
      {
         batch.SyncForeColorByParentId(colorStates.Where(x => x.IsColorUpdated == ColorEnum.Foreground).Select(x => x.ParentId).ToArray());
         hasChange = true;
      }

      if (colorStates.Any(x => x.IsColorUpdated == ColorEnum.Background))
      {
         batch.SyncBackColorByParentId(colorStates.Where(x => x.IsColorUpdated == ColorEnum.Background).Select(x => x.ParentId).ToArray());
         hasChange = true;
      }

      if (states.IsSort)
      {
         batch.SortSubFolders();
         hasChange = true;
      }

      if (states.UpdateLastAnalyticsId)
      {
         batch.SyncAnalytics();
         hasChange = true;
      }

      if (states.IsUpdateIconPath)
      {
         batch.SyncIconFilePaths();
         hasChange = true;
      }

      if (states.IsSubFolderUpdated)
      {
         batch.SyncAllSubFolderByParentId(default, false);
         hasChange = true;
      }

      if (states.IsTagUpdated)
      {
         batch.SyncTags();
         hasChange = true;
      }

      if (states.IsAttributeUpdated)
      {
         batch.SyncAttributes();
         hasChange = true;
      }

      // File-node states whose parent id still maps to a file-node path are synced as batch steps;
      // the rest are removed after queuing.
      foreach (var state in nodeStates.Where(x => x.Operation == StateOperation.FileNode))
      {
         if (NodePathService.IsFileNodePath(state.ParentId, false))
         {
            batch.SyncParentByParentIdInSubFolder(new[] { state.ParentId });
            hasChange = true;
         }
      }

      // The batch is queued only when at least one step set hasChange, so an empty page enqueues
      // nothing.
      if (hasChange)
         EventQueue.Enqueue(new EventOperation(batch));

      // The path check runs again for each file-node state, and the removal happens directly
      // rather than through the queued batch.
      foreach (var state in nodeStates.Where(x => x.Operation == StateOperation.FileNode))
      {
         if (!NodePathService.IsFileNodePath(state.ParentId, false))
         {
            _SyncRemoveFileNodeByParentId(state.ParentId, false, false);
         }
      }
   }

   public NodeLink? GetJumpLink(Guid id)
   {
      // Links in both directions are searched; null is returned when the lookup fails or no link
      // has the Jump type.
      var tuple = GetNodeLinks(id, NodeLink.LinkDirection.Both, true);
      if (!((IResultState<Result<List<NodeLink>>>)tuple).IsSuccess())
         return null;

      return tuple.Item.FirstOrDefault(x => x.Type == NodeLinkType.Jump);
   }

   public OperationResult RestoreBrain(BrainArchive archive, FileStream stream)
   {
      var settings = LoadBrainSettings().Settings;
      // The folder and vector index steps run whatever the restore result is, and that result is
      // returned unchanged.
      var result = ApplicationDbContext.RestoreBrain(PathService.BrainPath, settings, archive, stream);
      EnsureFolder(GetInvalidFileName(false));
      NodePathService.VectorIndexer.Enqueue(VectorIndexQueue);
      return result;
   }

   public OperationResult SetBrainSetting(BrainSettingKey key, string value)
   {
      var settings = LoadBrainSettings().Settings;
      // The vector index queue is enqueued even when the setting update fails.
      var result = ApplicationDbContext.SetBrainSetting(PathService.BrainPath, settings, key, value);
      NodePathService.VectorIndexer.Enqueue(VectorIndexQueue);
      return result;
   }

   public Result<AttachmentFile> GetAttachmentFile(Guid attachmentId,
      Attachment.AttachmentType attachmentType,
      bool createIfMissing = false,
      bool readOnly = false)
   {
      using (_FileSystemEventProcessor.EnterTransactionContext(null))
      {
         // Returning inside the using block still disposes the context once the call completes.
         return ApplicationDbContext.GetAttachmentFile(StorageId, attachmentId, attachmentType, createIfMissing, readOnly);
      }
   }

   public Result<Attachment.AttachmentType> AddAttachment(Guid nodeId,
      AttachmentSource source,
      bool overwrite = false)
   {
      using (_FileSystemEventProcessor.EnterTransactionContext(null))
      {
         // The current session's id is passed along with the storage id and node id.
         return ApplicationDbContext.AddAttachment(StorageId, BrainSession.Current.Id, nodeId, source, overwrite);
      }
   }

   #endregion
}
