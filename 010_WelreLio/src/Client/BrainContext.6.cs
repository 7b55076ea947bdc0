/*
 * Creates attachments from a prepared operation group and handles thought creation, merging,
 * forgetting and deletion, plus the brain name, home thought and teardown. For attachments,
 * ProcessAttachmentCreationOperationGroup first checks edition access and file readability. It
 * then pauses file system event processing and reports the group's alerts. Operations run with
 * top-level folders first, so a folder's conflict outcome can rename or skip its children before
 * they run. Each attachment is created through BrainLogicConnector, and moved sources are deleted
 * afterwards. CreateThought and MergeSelectedThoughts either activate the result or push it onto
 * the past-thought lists while keeping the previous focus on top.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Client.AttachmentCreation;
using WelreLio.Client.Connectors;
using WelreLio.Client.Utilities;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Core.Enums;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Graph;
using WelreLio.Core.Model;
using WelreLio.Core.Peering;
using WelreLio.Core.Request;
using WelreLio.Core.Response;
using WelreLio.Core.Services;
using WelreLio.Core.Services.Data;
using WelreLio.Sys.CopyMoveHelper;
using WelreLio.Sys.FileSystem;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
  public partial class BrainContext
  {
    /// <summary>
    /// Returns the attachments created for the whole group, or an error at the first hard failure.
    /// Hard failures are the edition gate, an unreadable source file, a group that cannot continue,
    /// a failed conflict lookup or removal, a failed destination preparation, or a failed non-URL
    /// creation. Attachments created before that point are not part of the error response.
    /// </summary>
    private AttachmentsResponse ProcessAttachmentCreationOperationGroup(AttachmentCreation.AttachmentCreationOperationGroup operationGroup)
    {
      // Without Pro access, a group with any file or folder operation is refused, unless it holds
      // exactly one operation whose destination is an attachment folder. For example, two files
      // dropped on a thought are refused, while one file into an attachment folder passes. Groups
      // that hold only URLs always pass.
      if (!Brain.AccessContext.AllowPro)
      {
        bool singleAttachDestination = operationGroup.Operations.Count == 1 && operationGroup.Operations.Single().Destination.EntityType == Attachment.SourceKind.AttachmentFolder;
        if (!singleAttachDestination && operationGroup.Operations.Where(o => o.BasicAttachmentType == BasicAttachmentType.File || o.BasicAttachmentType == BasicAttachmentType.Folder).Count() > 0)
        {
          notificationManager.RaiseAlert(Localization.GetText("FreeEdition.UpgradeToPro"), Localization.GetText("FreeEdition.FileAttachmentsDisabled"));
          return Response<AttachmentsResponse>.CreateError($"File attachments are disabled");
        }
      }

      List<Attachment> newAttachments;

      // Opens and at once closes each file source that can continue, so a locked or unreadable
      // file stops the group before anything is written. Only IOException is caught, so other
      // exceptions such as UnauthorizedAccessException propagate to the caller.
      foreach (AttachmentCreation.AttachmentCreationOperation operation in operationGroup.Operations.Where(o => o.BasicAttachmentType == BasicAttachmentType.File))
      {
        try
        {
          if (operation.CanContinue)
          {
            File.OpenRead(operation.SourcePath).Dispose();
          }
        }
        catch (IOException)
        {
          this.notificationManager.RaiseAlert(Localization.GetText("Error.ErrorAccessingFile"), Localization.GetText("Error.ErrorAccessingFile", 1), new string[] { Localization.GetText("Button.OK") });
          logger.Warn(LogMessage.Create("IO Exception while trying to read from " + operation.SourcePath));
          return Response<AttachmentsResponse>.CreateError($"IO Exception while trying to read from " + operation.SourcePath);
        }
      }

      // Collects the attachments returned by every successful creation call. The success response
      // and the AttachmentAdded event both carry this list.
      newAttachments = new List<Attachment>();

      // The pause handle covers every file write, move and delete below. The using block releases
      // it on every exit, including the early returns.
      using (this.fileSystemEventProcessor.GetPauseHandle(null))
      {
        // A too-long external path raises a blocking alert only when the group cannot continue.
        // Otherwise a long notification is broadcast and processing goes on.
        if (operationGroup.Alerts.Contains(AttachmentOperationAlert.ExternalPathExceedsMaximumLength))
        {
          if (!operationGroup.CanContinue)
          {
            this.notificationManager.RaiseAlert(Localization.GetText("Error.ErrorTitle"), Localization.GetText("Error.FileExceededMaxLength"));
          }
          else
          {
            var notification = Notification.CreateBrainContextNotification(Localization.GetText("Error.UrlExceededMaxLength"), ContextId, Notification.DurationType.Long);
            this.notificationManager.BroadcastNotification(notification);
          }
        }

        // A missing file only raises an alert here; the CanContinue check below decides whether
        // processing stops.
        if (operationGroup.Alerts.Contains(AttachmentOperationAlert.FileNotFound))
        {
          this.notificationManager.RaiseAlert(Localization.GetText("Error.ErrorAccessingFile"), Localization.GetText("Error.ErrorAccessingFile", 1));
        }

        // Builds one line per file or folder operation that cannot continue, and adds them under a
        // message that is given the value 150.
        if (operationGroup.Alerts.Contains(AttachmentOperationAlert.InternalPathExceedsMaximumLength))
        {
          StringBuilder sb = new StringBuilder();
          foreach (AttachmentCreation.AttachmentCreationOperation operation in operationGroup.Operations.Where(o => o.BasicAttachmentType == BasicAttachmentType.File || o.BasicAttachmentType == BasicAttachmentType.Folder))
          {
            if (!operation.CanContinue)
            {
              sb.Append(operation.AttachmentLocation + "\n");
            }
          }

          this.notificationManager.RaiseAlert(Localization.GetText("Error.ErrorTitle"), Localization.GetText("Error.FileFolderNamesExceedMax", 0, 150.ToString()) + "\n\n" + sb.ToString());
        }

        // The error carries a null error list; the alerts raised above are the only messages the
        // user sees.
        if (!operationGroup.CanContinue)
        {
          return Response<AttachmentsResponse>.CreateError((List<string>)null);
        }

        // OrderByDescending on a bool puts true first, and LINQ ordering is stable, so top-level
        // folders move to the front while everything else keeps its order. For example, [file a,
        // folder Docs, sub Docs/x] becomes [Docs, a, Docs/x].
        foreach (AttachmentCreation.AttachmentCreationOperation operation in operationGroup.Operations.OrderByDescending(o => !o.IsSubOperation && o.BasicAttachmentType == BasicAttachmentType.Folder))
        {
          // Skipped operations include children of a folder the user chose to skip and URL
          // operations that failed below.
          if (operation.WasSkipped)
          {
            continue;
          }

          // URLs and copy-in-place operations go through AttachExternalPath instead of being
          // stored by the connector. A failure here marks the operation skipped and does not stop
          // the group.
          if (operation.BasicAttachmentType == BasicAttachmentType.Url || operationGroup.AttachmentDisposition == AttachmentDisposition.CopyInPlace)
          {
            // A new entity is attached under its parent thought ID; an existing entity is attached
            // under its own entity ID.
            var attachmentLocation = (operation.Destination.IsNewEntity) ? operation.Destination.ParentThoughtId : operation.Destination.EntityId;
            AttachmentsResponse result = AttachExternalPath(operation.AttachmentName, operation.SourcePath, operation.Destination.EntityType, attachmentLocation, operation.BasicAttachmentType, operation.Destination.IsNewEntity, operation.UrlUpdateType);

            if (result.IsSuccess())
            {
              newAttachments.AddRange(result.Data.Attachments);
            }
            else
            {
              operation.WasSkipped = true;
            }
          }
          else
          {
            // Conflicts are checked only for top-level operations onto an existing entity.
            // Sub-operations follow their parent folder's resolution, and a new entity has no
            // attachments yet.
            if (!operation.IsSubOperation && !operation.Destination.IsNewEntity && operationGroup.AttachmentDisposition != AttachmentDisposition.CopyInPlace)
            {
              GenericResponse<List<ResolvedAttachment>> attachmentsResponse = this.GetAttachments(operation.Destination.EntityId, operation.Destination.EntityType, false, false);
              if (attachmentsResponse.HasErrors())
              {
                return Response<AttachmentsResponse>.CreateError(attachmentsResponse.Errors);
              }

              // Matches ignore case and compare against File and FileLink attachments. A top-level
              // folder is stored as FileLink below, so it can collide with an existing linked
              // folder. SingleOrDefault throws if more than one attachment matches.
              ResolvedAttachment existing = attachmentsResponse.Item.SingleOrDefault(a => (a.Type == AttachmentType.File || a.Type == AttachmentType.FileLink) && a.Name.ToLower() == operation.AttachmentNameWithIllegalCharactersFiltered.ToLower());

              if (existing != null)
              {
                // The group's resolution is copied into a local, so AskUser shows the dialog again
                // for every conflict. The reply is compared with the localized button texts:
                // Replace or KeepBoth are taken as such, and anything else, including Stop,
                // becomes Skip.
                AttachmentConflictResolution resolution = operationGroup.AttachmentConflictResolution;
                if (resolution == AttachmentConflictResolution.AskUser)
                {
                  string resolutionResponse = this.notificationManager.RaiseAlertForResult(Localization.GetText("Dialog.FileExistConflict.Title"),
                                                                                        Localization.GetText("Dialog.FileExistConflict.Text"),
                                                                                        Localization.GetText("Dialog.FileExistConflict.Stop"),
                                                                                        Localization.GetText("Dialog.FileExistConflict.KeepBoth"),
                                                                                        Localization.GetText("Dialog.FileExistConflict.Replace"));

                  if (resolutionResponse == Localization.GetText("Dialog.FileExistConflict.Replace"))
                  {
                    resolution = AttachmentConflictResolution.Replace;
                  }
                  else if (resolutionResponse == Localization.GetText("Dialog.FileExistConflict.KeepBoth"))
                  {
                    resolution = AttachmentConflictResolution.KeepBoth;
                  }
                  else
                  {
                    resolution = AttachmentConflictResolution.Skip;
                  }
                }

                // Replace removes the existing attachment before the new one is created. A failed
                // removal aborts the rest of the group.
                if (resolution == AttachmentConflictResolution.Replace)
                {
                  AttachmentsResponse removeResponse = this.RemoveAttachment(existing.Id, true);
                  if (removeResponse.HasErrors())
                  {
                    return Response<AttachmentsResponse>.CreateError(removeResponse.Errors);
                  }
                }
                else if (resolution == AttachmentConflictResolution.KeepBoth)
                {
                  // The free name is derived from the existing attachment's local file path, and
                  // only its file-name part is kept. The operation's location and name are both
                  // set to it.
                  string newName = System.IO.Path.GetFileName(FileManager.GetNewPathIfDuplicateNameExists(existing.LocalFilePath));
                  if (operation.BasicAttachmentType == BasicAttachmentType.Folder)
                  {
                    foreach (var childOperations in operationGroup.Operations.Where(o => o.IsSubOperation && o.AttachmentLocation.StartsWith(operation.AttachmentLocation + "/")))
                    {
                      // Keeps the part of each child path below the folder and puts the new folder
                      // name in front, so children follow the renamed folder. For example
                      // "Docs\a.txt" becomes "Docs (2)\a.txt" if the new name is "Docs (2)".
                      // Only paths below the folder match, not siblings that share a name prefix.
                      childOperations.AttachmentLocation = newName + childOperations.AttachmentLocation.Substring(operation.AttachmentLocation.Length);
                    }
                  }

                  operation.AttachmentLocation = newName;
                  operation.AttachmentName = newName;
                }
                else
                {
                  // Skip marks a folder's children as skipped, so the loop passes over them when
                  // they come up later in the order.
                  if (operation.BasicAttachmentType == BasicAttachmentType.Folder)
                  {
                    foreach (var childOperations in operationGroup.Operations.Where(o => o.IsSubOperation && o.AttachmentLocation.StartsWith(operation.AttachmentLocation + "/")))
                    {
                      childOperations.WasSkipped = true;
                    }
                  }

                  operation.WasSkipped = true;
                  continue;
                }
              }
            }

            // A false result from PrepareDestination aborts the remaining group with an error that
            // has no messages.
            if (!operation.PrepareDestination(this, this.coreSettings.ActivateLastCreatedThought))
            {
              return Response<AttachmentsResponse>.CreateError((List<string>)null);
            }

            // A file becomes File at top level or FileInAttachmentFolder as a sub-operation. Other
            // operations become FileLink at top level or FolderInAttachmentFolder as
            // sub-operations.
            AttachmentType attachmentType;
            if (operation.BasicAttachmentType == BasicAttachmentType.File)
            {
              attachmentType = (operation.IsSubOperation) ? AttachmentType.FileInAttachmentFolder : AttachmentType.File;
            }
            else
            {
              attachmentType = (operation.IsSubOperation) ? AttachmentType.FolderInAttachmentFolder : AttachmentType.FileLink;
            }

            var attachment = new Attachment(this.Brain.Id, operation.Destination.EntityId, operation.Destination.EntityType, operation.AttachmentNameWithIllegalCharactersFiltered,
                                            operation.AttachmentLocation, operation.AttachmentLength, operation.AttachmentLastWriteTimeUtc, attachmentType);
            AttachmentsResponse result;
            if (operation.BasicAttachmentType == BasicAttachmentType.File)
            {
              // The source stream is closed before the move handling below, so the source file is
              // no longer held open when it is deleted.
              using (FileStream fs = File.OpenRead(operation.SourcePath))
              {
                result = this.BrainLogicConnector.CreateAttachment(this.Brain.Id, attachment, true, operationGroup.AttachmentDisposition, fs, operation.SourcePath);
              }

              // The source timestamps are read and copied onto the stored file before the source
              // is deleted. They cannot be read once the source is gone.
              if (result.IsSuccess() && operationGroup.AttachmentDisposition == AttachmentDisposition.MoveToAttachmentFolder)
              {
                string copiedFilePath = this.BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(attachment);

                File.SetCreationTime(copiedFilePath, File.GetCreationTime(operation.SourcePath));
                File.SetLastWriteTime(copiedFilePath, File.GetLastWriteTime(operation.SourcePath));
                File.SetLastAccessTime(copiedFilePath, File.GetLastAccessTime(operation.SourcePath));

                try
                {
                  File.Delete(operation.SourcePath);
                }
                catch (Exception e)
                {
                  // If the delete fails and the source still exists, the user is warned that the
                  // file was copied rather than moved. The error is logged in either case, and the
                  // attachment stays created.
                  if (File.Exists(operation.SourcePath))
                  {
                    this.notificationManager.RaiseAlert(Localization.GetText("Error.WarningTitle"), Localization.GetText("Error.CopiedInsteadOfMovedFileMaybeLocked"));
                  }

                  logger.Error(LogMessage.Create($"Unexpected exception while deleting {operation.SourcePath}: {e}"));
                }

                // When a Plex UI helper exists, the content-source data of the attachment's owning
                // entity is refreshed.
                if (this.Plex != null && this.Plex.PlexUiHelper != null)
                {
                  HashSet<Guid> forceSourcesRefresh = new HashSet<Guid>();
                  forceSourcesRefresh.Add(attachment.SourceId);
                  this.Plex.PlexUiHelper.RefreshContentSourceData(false, forceSourcesRefresh);
                }
              }
            }
            else
            {
              // Non-file operations pass no stream, only the source path.
              result = this.BrainLogicConnector.CreateAttachment(this.Brain.Id, attachment, true, operationGroup.AttachmentDisposition, null, operation.SourcePath);
            }

            if (result.IsSuccess())
            {
              newAttachments.AddRange(result.Data.Attachments);
            }
            else
            {
              // Unlike URL failures, a failed non-URL creation returns the connector's response at
              // once.
              return result;
            }
          }
        }

        // With a move, each top-level folder that was not skipped has its source deleted
        // recursively after all operations have run. Skipped children do not stop their parent
        // folder from being deleted.
        if (operationGroup.AttachmentDisposition == AttachmentDisposition.MoveToAttachmentFolder)
        {
          foreach (AttachmentCreation.AttachmentCreationOperation operation in operationGroup.Operations.Where(o => o.BasicAttachmentType == BasicAttachmentType.Folder && !o.IsSubOperation && !o.WasSkipped))
          {
            System.IO.Directory.Delete(operation.SourcePath, true);
          }
        }
      }

      // The first operation stands for the whole group when checking for a new destination. Each
      // distinct owning thought of the new attachments is pinpointed, and AttachmentAdded is
      // raised even when every operation was skipped.
      if (operationGroup.Operations.Count() > 0)
      {
        if (operationGroup.Operations.First().Destination.IsNewEntity)
        {
          foreach (var thoughtId in newAttachments.Select(a => a.SourceId).Distinct())
          {
            this.PinpointNewThought(thoughtId);
          }
        }

        this.OnAttachmentAdded(new AttachmentEvent() { EventType = AttachmentEventType.Created, Attachments = newAttachments });
      }

      // Raised on every path that reaches the end of the method, with the group itself as the
      // argument.
      OnProcessAttachmentCreationOperationGroupSuccess?.Invoke(this, operationGroup);

      return AttachmentsResponse.CreateSuccess(newAttachments);
    }

    /// <summary>
    /// Rejects only null or empty names; a name made only of whitespace is passed to the connector.
    /// </summary>
    public BasicResponse SetBrainName(string name)
    {
      if (String.IsNullOrEmpty(name))
      {
        return Response<BasicResponse>.CreateError("Brain name empty!");
      }

      return this.BrainLogicConnector.SetBrainName(this.BrainId, name);
    }

    /// <summary>
    /// Updates the local settings and brain object to the new home thought whatever the connector's
    /// response says.
    /// </summary>
    public BasicResponse SetHomeThought(Guid thoughtId)
    {
      var response = this.BrainLogicConnector.SetHomeThought(BrainId, thoughtId);
      this.BrainGraph.BrainSettings.HomeThoughtId = thoughtId;
      this.BrainGraph.Brain.HomeThoughtId = thoughtId;

      return response;
    }

    /// <summary>
    /// Requires Plex to be non-null, since the call is not guarded.
    /// </summary>
    public void PinpointNewThought(Guid thoughtId)
    {
      this.Plex.PinpointNewThought(thoughtId);
    }

    /// <summary>
    /// The past-thoughts list is saved before the context is unregistered, and the Uninitialized
    /// event is raised last.
    /// </summary>
    public void Uninitialize(bool createSyncPoint)
    {
      logger.Debug(LogMessage.Create("Uninitializing BrainContext ({0})", this.ContextId));
      this.BrainGraph.SaveGlobalPastThoughtsList();
      this.brainDataManager.UnregisterBrainContext(this, createSyncPoint);
      this.Plex?.Uninitialize();
      this.OnUninitialized(EventArgs.Empty);
    }

    /// <summary>
    /// Throws if name is null. The URL test runs on the name with semicolons removed. In the URL
    /// path, sourceId, linkDirection, thoughtKind and the capitalization flags are not used. The
    /// thought comes from attaching the URL with copy-in-place and AskUser.
    /// </summary>
    public ThoughtListResponse CreateThought(Guid sourceId, LinkRelation linkDirection, string name, ThoughtKind thoughtKind, Guid? thoughtTypeId, bool autoCapitalize, bool processForMultiplesAndLabels, bool activate)
    {
      ThoughtListResponse response = new ThoughtListResponse();

      string nameForUrlDetect = name.Replace(";", "");
      if (!string.IsNullOrEmpty(nameForUrlDetect) && WelreLio.Sys.Utils.IsValidURL(nameForUrlDetect, false))
      {
        AttachmentsResponse attachResponse = AttachPathsToNewThought(AttachmentDisposition.CopyInPlace, AttachmentConflictResolution.AskUser, false, nameForUrlDetect);
        if (attachResponse.HasErrors())
        {
          response.Errors.AddRange(attachResponse.Errors);
        }
        else
        {
          List<Thought> thoughts = new List<Thought>();
          foreach (Attachment att in attachResponse.Data.Attachments)
          {
            Thought th = this.GetThought(att.SourceId).Thought;
            if (th != null)
            {
              // The type is set on the returned thought object, and a link is made with the new
              // thought as a child of the type thought.
              if (thoughtTypeId.HasValue)
              {
                th.TypeId = thoughtTypeId;
                this.CreateOrModifyLink(thoughtTypeId.Value, th.Id, LinkRelation.Child);
              }
              thoughts.Add(th);
            }
          }

          response.Thoughts = new List<Thought>();
          response.Thoughts.AddRange(thoughts);
        }
      }
      else
      {
        // Text that is not a URL is created as an ordinary thought by the connector.
        response = this.BrainLogicConnector.CreateThought(this.Brain.Id, name, linkDirection, thoughtKind, sourceId, thoughtTypeId, autoCapitalize, processForMultiplesAndLabels);
      }

      // Activation uses the first returned thought, so it needs at least one. Otherwise each new
      // thought is pushed onto the global list, the instance list and the navigation stack. The
      // previous focus is pushed again afterwards so it stays on top. For example, with focus F
      // and new thoughts A and B, the instance list ends A, B, F.
      if (!response.HasErrors())
      {
        if (activate)
        {
          this.ActivateThought(response.Thoughts.First().Id, true, null);
        }
        else
        {
          Guid? focusThoughtId = this.InstancePtl.Peek();

          foreach (Thought thought in response.Thoughts)
          {
            this.BrainGraph.GlobalPtl.Push(thought.Id);
            this.InstancePtl.Push(thought.Id);
            this.NavigationStack.Push(thought.Id);
          }

          if (focusThoughtId.HasValue)
          {
            this.InstancePtl.Push(focusThoughtId.Value);
            this.NavigationStack.Push(focusThoughtId.Value);
          }

          this.BrainGraph.SaveGlobalPastThoughtsList();
        }
      }

      return response;
    }

    /// <summary>
    /// The first returned thought is the merged result. It is activated when asked, or when the
    /// active thought is forgotten, which means it has a forgotten date. Otherwise it is pushed
    /// onto the past-thought lists like in CreateThought, but the navigation stack is not touched
    /// and the focus goes back only onto the instance list. Plex must be non-null.
    /// </summary>
    public ThoughtListResponse MergeSelectedThoughts(List<Guid> selectedThoughtsIds, Guid primaryThoughtId, Dictionary<Guid, Guid> PrimaryLinkTypeId, bool activate, Func<Guid, string> convertHtmlToMarkdownFunc)
    {
      ThoughtListResponse response = this.BrainLogicConnector.MergeSelectedThoughts(this.BrainId, selectedThoughtsIds, primaryThoughtId, PrimaryLinkTypeId, convertHtmlToMarkdownFunc);

      if (response.IsSuccess())
      {
        Thought thought = response.Thoughts[0];
        if (activate || this.ActiveThought.ForgottenDateTime.HasValue)
        {
          this.ActivateThought(thought.Id, true, null);
        }
        else
        {
          Guid? focusThoughtId = this.InstancePtl.Peek();
          this.BrainGraph.GlobalPtl.Push(thought.Id);
          this.InstancePtl.Push(thought.Id);

          if (focusThoughtId.HasValue)
          {
            this.InstancePtl.Push(focusThoughtId.Value);
          }

          this.BrainGraph.SaveGlobalPastThoughtsList();
        }

        this.Plex.Refresh();
      }

      return response;
    }

    /// <summary>
    /// The connector's result is not checked, and success is always returned after the focused
    /// thought is checked.
    /// </summary>
    public BasicResponse ForgetThoughts(List<Guid> thoughtIds)
    {
      this.BrainLogicConnector.ForgetThoughts(this.Brain.Id, thoughtIds);
      this.CheckIfFocusedThoughtWillBeHidden();

      return BasicResponse.CreateSuccess();
    }

    /// <summary>
    /// A path that is neither an existing file nor an existing folder counts as allowed. For a
    /// folder, the name of the blocking file inside it replaces the folder name in the alert. The
    /// alert title comes from isMove, and the message text comes from the state. When notifyUser is
    /// false, the state is returned without any alert.
    /// </summary>
    private MoveOrDeleteState CheckPathMoveOrDeleteState(string path, bool isMove, bool notifyUser = true)
    {
      MoveOrDeleteState pathState = MoveOrDeleteState.AllowedToDeleteOrMove;
      string folderFileLockedName = "";
      if (File.Exists(path))
      {
        pathState = CoreUtilities.CheckFileMoveOrDeleteState(path);
      }
      else if (Directory.Exists(path))
      {
        pathState = CoreUtilities.CheckFolderMoveOrDeleteState(path, out folderFileLockedName);
      }

      if (pathState != MoveOrDeleteState.AllowedToDeleteOrMove && notifyUser)
      {
        path = string.IsNullOrEmpty(folderFileLockedName) ? path : folderFileLockedName;
        string pathName = Path.GetFileName(path);

        if (isMove)
        {
          if (pathState == MoveOrDeleteState.FileLocked)
          {
            this.notificationManager.RaiseAlert(Localization.GetText("Message.Attachment.MoveFileInOutBrain", 1),
                                  string.Format(Localization.GetText("ContentView.FileLocked"), pathName));
          }
          else if (pathState == MoveOrDeleteState.ReadOnlyFile)
          {
            this.notificationManager.RaiseAlert(Localization.GetText("Message.Attachment.MoveFileInOutBrain", 1),
                                  string.Format(Localization.GetText("ContentView.ReadOnlyFile"), pathName));
          }
          else
          {
            this.notificationManager.RaiseAlert(Localization.GetText("Message.Attachment.MoveFileInOutBrain", 1),
                                  string.Format(Localization.GetText("ContentView.UnknownFileState"), pathName));
          }
        }
        else
        {
          if (pathState == MoveOrDeleteState.FileLocked)
          {
            this.notificationManager.RaiseAlert(Localization.GetText("ContentView.Delete", 1),
                                  string.Format(Localization.GetText("ContentView.FileLocked"), pathName));
          }
          else if (pathState == MoveOrDeleteState.ReadOnlyFile)
          {
            this.notificationManager.RaiseAlert(Localization.GetText("ContentView.Delete", 1),
                                  string.Format(Localization.GetText("ContentView.ReadOnlyFile"), pathName));
          }
          else
          {
            this.notificationManager.RaiseAlert(Localization.GetText("ContentView.Delete", 1),
                                  string.Format(Localization.GetText("ContentView.UnknownFileState"), pathName));
          }
        }
      }

      return pathState;
    }

    /// <summary>
    /// Deletes a thought only if none of its existing file attachments is blocked. The read-only
    /// flag is cleared before each check, and the first blocked file aborts with an error that has
    /// no messages. Folder and folder-link attachments pass the filter but are not checked.
    /// </summary>
    public BasicResponse DeleteThought(Guid thoughtId)
    {
      using (fileSystemEventProcessor.GetPauseHandle(null))
      {
        AttachmentsResponse attachmentsResponse = this.BrainLogicConnector.GetAllAttachments(this.Brain.Id, thoughtId, Attachment.SourceKind.Thought);
        if (attachmentsResponse.HasErrors())
        {
          return Response<BasicResponse>.CreateError((List<string>)null);
        }

        foreach (Attachment att in attachmentsResponse.Data.Attachments.Where(att => att.Type == AttachmentType.File || att.Type == AttachmentType.FolderLink || att.Type == AttachmentType.FileLink || att.Type == AttachmentType.Folder).ToList())
        {
          if (att.Type == AttachmentType.File || att.Type == AttachmentType.FileLink)
          {
            string attachPath = this.BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(att);

            if (File.Exists(attachPath))
            {
              FileInfo attFileInfo = new FileInfo(attachPath);
              attFileInfo.IsReadOnly = false;

              if (this.CheckPathMoveOrDeleteState(attachPath, false) != MoveOrDeleteState.AllowedToDeleteOrMove)
              {
                return Response<BasicResponse>.CreateError((List<string>)null);
              }
            }
          }
        }

        return this.BrainLogicConnector.DeleteThoughts(this.Brain.Id, new List<Guid>() { thoughtId });
      }
    }
  }
}
