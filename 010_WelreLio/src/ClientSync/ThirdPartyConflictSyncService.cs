/*
 * Resolves sync conflicts for one brain and accessor, then optionally applies the results to local
 * files and the search index. It also exports a brain into a compressed archive.
 * ResolveThirdPartyConflicts follows one of two paths. When a BrainAccess is supplied, it resolves
 * against a brain snapshot. Otherwise it builds access from the accessor's access control, runs
 * the full resolution and records the access controls that are still unresolved. Both paths feed
 * progress through ReportResolutionProgress into the shared TaskStateService. Job data is removed
 * and a closed task state is published whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.ClientSync.Data;
using WelreLio.ClientSync.Entities;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Files;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;
using WelreLio.Core.Sync;
namespace WelreLio.ClientSync
{
/// <summary>
/// Coordinates the conflict resolver, exporter, storage and task-state services, all of which are
/// injected and held read-only.
/// </summary>
public class ThirdPartyConflictSyncService
{
  private readonly ISyncDataStore _syncDataStore;
  private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
  private readonly IFileSystemEventProcessor _fileSystemEventProcessor;
  private readonly TaskStateService _taskStateService;
  private readonly ThirdPartyConflictResolver _conflictResolver;
  private readonly BrainExporter _brainExporter;
  private readonly SyncJobInitializer _jobInitializer;
  private readonly IClientDataConnectionManager _connectionManager;
  private readonly IClientLogic _clientLogic;
  private readonly SearchIndexer _searchIndexer;
  private readonly BrainSessionFactory _brainSessionFactory;
  private readonly IDataExchangeLogger _dataExchangeLogger;
  /// <summary>
  /// Holds access controls recorded during resolution. ExportBrain reads them back into the archive
  /// unless told to skip them.
  /// </summary>
  private readonly UnresolvedAccessControlRepository _unresolvedAccessControls;
  public ThirdPartyConflictSyncService(
  ISyncDataStore syncDataStore,
  IBrainFilePathResolverFactory brainFilePathResolverFactory,
  IFileSystemEventProcessor fileSystemEventProcessor,
  TaskStateService taskStateService,
  ThirdPartyConflictResolver conflictResolver,
  BrainExporter brainExporter,
  SyncJobInitializer jobInitializer,
  IClientDataConnectionManager connectionManager,
  IClientLogic clientLogic,
  SearchIndexer searchIndexer,
  BrainSessionFactory brainSessionFactory,
  IDataExchangeLoggerProvider dataExchangeLoggerProvider,
  UnresolvedAccessControlRepository unresolvedAccessControls
  )
  {
    _syncDataStore = syncDataStore;
    _brainFilePathResolverFactory = brainFilePathResolverFactory;
    _fileSystemEventProcessor = fileSystemEventProcessor;
    _taskStateService = taskStateService;
    _conflictResolver = conflictResolver;
    _brainExporter = brainExporter;
    _jobInitializer = jobInitializer;
    _connectionManager = connectionManager;
    _clientLogic = clientLogic;
    _searchIndexer = searchIndexer;
    _brainSessionFactory = brainSessionFactory;
    _unresolvedAccessControls = unresolvedAccessControls;
    // The logger is created with a name produced by Decode, so every later Write from this
    // instance goes to that one logger.
    _dataExchangeLogger = dataExchangeLoggerProvider.CreateLogger(Decode(
    "",
    ":N[â^A"
    ));
  }

  /// <summary>
  /// Reverses a per-character XOR. The seed is the sum of the first four key characters, and
  /// character i is XORed with (seed + 7i) % 255. Applying it twice with the same key gives back
  /// the input.
  /// </summary>
  private static string Decode(string text, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
    return new string(chars);
  }

  public OperationResult<List<ThirdPartyConflictResolutionExecution>> ResolveThirdPartyConflicts(
  Guid jobId,
  Guid brainId,
  Guid accessorId,
  string accessorName,
  BrainAccess? brainAccess,
  IEnumerable<IClientSyncAccessControl> accessControls,
  bool applyLocally,
  int conflictCount,
  CancellationToken? cancellationToken,
  Action<string, int> reportProgress
  )
  {
    try
    {
      DateTime startTime = DateTime.Now;
      BrainAccess access;
      // A caller-supplied BrainAccess wins. Otherwise Single requires exactly one access control
      // for the accessor; zero or several matches throw, and the catch block turns that into a
      // failed result.
      if (brainAccess.HasValue)
        access = brainAccess.Value;
      else
      {
        AccessType accessType = accessControls.Single(accessControl => accessControl.AccessorId == accessorId).AccessType;
        access = new BrainAccess(accessorId, accessorName, brainId, brainId.ToString(), accessType, true);
      }
      ThirdPartyConflictJob job = new ThirdPartyConflictJob(jobId, accessorId, accessorName, brainId, access);
      SyncSnapshot snapshot = null;
      ConflictResolutionResult resolution;
      List<ThirdPartyConflictResolutionExecution> executions = new List<ThirdPartyConflictResolutionExecution>();
      // File-system event processing for this brain and accessor pair is suspended only for the
      // resolution block. Local application below runs after the using scope has ended.
      using (_fileSystemEventProcessor.Suspend(new Tuple<Guid, Guid>(access.BrainId, access.AccessorId)))
      {
        // The snapshot path initializes the job with both flags set and resolves against the
        // brain's snapshot. The other path uses an empty snapshot and also calls ResolveRemaining.
        if (brainAccess.HasValue)
        {
          snapshot = SyncSnapshot.ForBrain(brainId);
          _jobInitializer.Initialize(job, true, true);
          resolution = _conflictResolver.Resolve(job, false, snapshot, cancellationToken, ReportResolutionProgress, execution => executions.Add(execution));
        }
        else
        {
          _jobInitializer.Initialize(job, false, false);
          _clientLogic.BeginResolution(job);
          _dataExchangeLogger.Write(DataExchangeLogLevel.Information, job, Decode("±ntkghFN\u0011vZ1m\u0016)\u0003\0\u001E", "\u000Fðe\u0093úM"));
          resolution = _conflictResolver.Resolve(job, false, null, cancellationToken, ReportResolutionProgress, execution => executions.Add(execution));
          // Runs after the main Resolve pass and appends its executions to the same list, so the
          // returned list holds both passes in order.
          _conflictResolver.ResolveRemaining(job, ReportResolutionProgress, execution => executions.Add(execution));
          using (ClientDataContext context = _connectionManager.CreateContext())
          {
            // The brain is taken from the first access control, so an empty accessControls throws
            // here and ends in the failure branch.
            List<UnresolvedSyncConflictAccessControl> existing = _unresolvedAccessControls.GetByBrain(accessControls.First().BrainId);
            // Inserts only the accessor and brain pairs not already stored, so repeated runs do
            // not duplicate entries; Save then commits them in one go.
            foreach (IClientSyncAccessControl accessControl in accessControls.Where(candidate => existing.Count(entry => entry.BrainId == candidate.BrainId && entry.AccessorId == candidate.AccessorId) == 0))
            {
              context.Insert(new UnresolvedSyncConflictAccessControl()
              {
                Id = Guid.NewGuid(),
                BrainId = accessControl.BrainId,
                AccessorId = accessControl.AccessorId,
                AccessType = accessControl.AccessType
              });
            }
            context.Save();
          }
        }
      }
      // ChangedIds is empty when nothing changed, and then no session is opened.
      if (applyLocally)
      {
        if (resolution.ChangedIds.Count > 0)
        {
          using (BrainSession session = _brainSessionFactory.Open(access))
          {
            for (int i = 0; i < resolution.ChangedIds.Count; i++)
            {
              // Cancellation is checked before each entry. A thrown OperationCanceledException
              // skips the error message and still reaches the finally block.
              if (cancellationToken.HasValue)
                cancellationToken.Value.ThrowIfCancellationRequested();
              Guid id = resolution.ChangedIds[i];
              // Progress is reported once every 100 entries, starting with entry 0, to keep UI and
              // log updates sparse.
              if (i % 100 == 0)
              {
                string message = Localizer.GetText(Decode(
                "",
                ""
                ), new string[]
                {
                  i.ToString(Decode("L9", "")),
                  resolution.ChangedIds.Count.ToString(Decode("K<", ""))
                });
                // Maps entry progress into the 81–98 band after the resolution stages. With 500
                // changes, i = 0 gives 81 and i = 400 gives 81 + (int)(18·400/500) = 95.
                int percent = 81 + (int)(18f * i / resolution.ChangedIds.Count);
                reportProgress(message, percent);
                _dataExchangeLogger.Write(DataExchangeLogLevel.Information, job, Decode("", "\u007FC\u000C\u001B[c") + i + Decode(
                "K]Y",
                ""
                ) + resolution.ChangedIds.Count + Decode(
                "M",
                "SÇµ\u0092C"
                ));
              }
              _searchIndexer.UpdateEntry(session, id, false);
            }
            // A single commit covers all index updates, so a cancellation partway through commits
            // none of them.
            session.Commit();
          }
        }
        string brainFolder = _brainFilePathResolverFactory.GetBrainFolder(access);
        string dataFilePath = Path.Combine(brainFolder, BrainFileNames.DataFile);
        string indexFilePath = Path.Combine(brainFolder, BrainFileNames.IndexFile);
        // The data and index files are extracted from the job archive only when present,
        // overwriting the brain folder copies.
        if (_syncDataStore.HasFile(jobId, SyncArchiveKind.JobArchive, BrainFileNames.DataFile))
          _syncDataStore.ExtractFile(jobId, SyncArchiveKind.JobArchive, BrainFileNames.DataFile, dataFilePath);
        if (_syncDataStore.HasFile(jobId, SyncArchiveKind.JobArchive, BrainFileNames.IndexFile)) _syncDataStore.ExtractFile(jobId, SyncArchiveKind.JobArchive, BrainFileNames.IndexFile, indexFilePath);
      }
      // Runs whether or not applyLocally is set, then queues a local-to-remote sync for the same
      // brain and accessor.
      _clientLogic.RefreshBrains();
      _clientLogic.RequestSync(brainId, accessorId, SyncDirection.LocalToRemote);
      // The notification type follows the path taken: access-control resolution when no
      // BrainAccess was supplied, snapshot resolution otherwise.
      if (!brainAccess.HasValue)
      {
        SyncNotifications.SendAccessControlResolved(new AccessControlResolvedMessage(accessorId, brainId, false));
      }
      else
      {
        SyncNotifications.SendSnapshotResolved(new SnapshotResolvedMessage(snapshot));
      }
      Log.Info(LogFormatter.Format(Decode(
        "",
        ""
        ) + (DateTime.Now - startTime)));
      // A conflict-count message is shown only for a positive count; zero conflicts show nothing.
      if (conflictCount > 0)
      {
        _taskStateService.ShowMessage(
        Localizer.GetText(Decode("4éûýëÔ\u0089çØÌ¬¸¥\u0090¾\u0082¢\u0086\u008Bkk\u007F}{gY@Z!!=20\u0011\u001F", ""), 0, false),
        string.Format(Localizer.GetText(Decode("\u009D¶\u0092\u0086\u0082\u0083ÐO`dtP]xVZ\n>#2\0\u0006\n\u0012<ðÿóúÈÊËÛÈ°", ""), 1, false), conflictCount));
      }
      return OperationResult<List<ThirdPartyConflictResolutionExecution>>.Success(executions);
    }
    catch (Exception ex)
    {
      // Cancellation is silent, while other exceptions are logged and shown with their message.
      // Both return a failure result without error details.
      if (ex is not OperationCanceledException)
      {
        Log.Error(LogFormatter.Format(Decode("ßÙËÊÆÉ\u00AD¤¼ù\u009B×\u0093", "¸È\u001EúÖõ¥*oªv\u001C"), ex));
        _taskStateService.ShowMessage(
        Localizer.GetText(Decode("èÅßÙÏ°å\u0097«\u0092\u0088\u009C±\u0095eg}~tNZYY", "þ\u009CM¸\u001D\u000B"), 0, false),
        Localizer.GetText(Decode("\u0016\u000B\u001D\u001B\tö§ÕåìÊÞæÔ¤°¿³¾\u0090\u008E\u0096", ""), 0, false) + Decode(
          "s\u008A",
          "ê\u007F^°î"
          ) + ex.Message);
      }
      return ResultFactory<OperationResult<List<ThirdPartyConflictResolutionExecution>>>.Failure((List<string>)null);
    }
    finally
    {
      // Runs on success, failure and cancellation alike. Job data is removed unless the settings
      // ask to keep it, and the task is marked closed with indeterminate progress.
      if (!DataExchangeSettings.KeepJobData) _syncDataStore.Delete(jobId);
      TaskState finishedState = TaskState.Create("", TaskState.Phase.Closed, TaskProgressKind.Indeterminate);
      finishedState.JobId = jobId;
      _taskStateService.UpdateTaskState(finishedState);
    }
  }

  /// <summary>
  /// Builds an export for the brain, compresses it to archivePath and reports progress in state. A
  /// fresh percentage-based task state is created when none is passed.
  /// </summary>
  public void ExportBrain(BrainAccess access, string archivePath, bool skipAccessControls, TaskState state)
  {
    if (state is null)
      state = TaskState.CreateForBrain(Localizer.GetText(Decode(
      "\u0087±\u00A0¸¬\u0091Â¶\u0082rfbcwKK",
      ""
      ), 0, false), access.AccessorId, access.BrainId, TaskState.Phase.Active, TaskProgressKind.Percentage);
    _taskStateService.UpdateTaskState(state);
    // The search index is rebuilt and committed first, so the export reads an up-to-date index.
    using (BrainSession session = _brainSessionFactory.Open(access))
    {
      _searchIndexer.Rebuild(session);
      session.Commit();
    }
    BrainExportSource source = BrainExportSource.Create(access);
    List<IClientSyncAccessControl> accessControls = new List<IClientSyncAccessControl>();
    // When exporting access controls, only those recorded as unresolved for this brain are
    // included.
    if (!skipAccessControls)
      foreach (UnresolvedSyncConflictAccessControl accessControl in _unresolvedAccessControls.GetByBrain(source.BrainId))
        accessControls.Add(accessControl);
    // Progress from the exporter is copied into the same state object and published on each
    // callback.
    _brainExporter.Export(source, accessControls, false, (message, progress) =>
    {
      state.Message = message;
      state.Progress = (int)progress;
      _taskStateService.UpdateTaskState(state);
    });
    state.Message = Localizer.GetText(Decode(
    "",
    "ìw\u0086ðÇÍ\u00ADô\u008E"
    ), 0, false);
    // Fixed at 95 once the export ends, leaving the last step for compression.
    state.Progress = 95;
    _taskStateService.UpdateTaskState(state);
    // An existing archive is deleted before compressing to the same path.
    if (File.Exists(archivePath)) File.Delete(archivePath);
    _syncDataStore.Compress(source.FolderPath, SyncArchiveKind.ExportArchive, CompressionSettings.Level, archivePath);
    // The working export folder is deleted once its contents are in the archive.
    _syncDataStore.Delete(source.FolderPath);
    state.Message = Localizer.GetText(Decode(
    "Dp\u007FyoP\u0005tP..==9\u0007",
    "ÓGh}\u009E"
    ), 0, false);
    state.Progress = 100;
    state.CurrentPhase = TaskState.Phase.Completed;
    _taskStateService.UpdateTaskState(state);
  }

  /// <summary>
  /// Turns a stage and a done/total count into a task update for the job. Each stage owns a fixed
  /// slice of 0–100, and the count interpolates within that slice.
  /// </summary>
  private void ReportResolutionProgress(Guid jobId, ConflictResolutionStage stage, int total, int done)
  {
    TaskState state = TaskState.Create("", TaskState.Phase.Active, TaskProgressKind.Percentage);
    state.JobId = jobId;
    int start = 0;
    int end = 0;
    // A stage matching none of these branches keeps start = end = 0, so Progress becomes 0.
    if (stage == ConflictResolutionStage.Preparing)
    {
      state.Message = Decode("¡\u008AodkfoJDV\u0018~2958\n\u0004\u0015\u0019\n¥ÞöùÎÚËÅ", "\u001B9\u0084\u0019»B");
      start = 0;
      end = 15;
    }
    else if (stage == ConflictResolutionStage.Comparing)
    {
      state.Message = Decode("EnLITKL/#3{.\0\u001E\u001C\r", "~<?\u001B");
      start = 15;
      end = 30;
    }
    else if (stage == ConflictResolutionStage.Loading)
    {
      state.Message = Decode("", "");
      start = 30;
      end = 45;
    }
    else if (stage == ConflictResolutionStage.Merging)
    {
      state.Message = Decode("", "");
      start = 45;
      end = 55;
    }
    else if (stage == ConflictResolutionStage.Applying)
    {
      state.Message = Decode("m6$1<\u0013\u0014\u0007\u001B\u001B£ÃÿìúÔÃÕ×â\u0080¤²³\u0096", "¬ö\u001Fz\u0089");
      start = 55;
      end = 65;
    }
    else if (stage == ConflictResolutionStage.Saving)
    {
      state.Message = Decode("¡\u008AodkfoJDV\u0018~2958\n\u0004\u0015\u0019\n¥ÊúöÄÛ", "Á¨>I±:Ó\u000F¢-");
      start = 65;
      end = 85;
    }
    else if (stage == ConflictResolutionStage.Finishing)
    {
      state.Message = Decode("ÊÓÇÌÓÎ·¢¼¾À®\u0080\u0081\u0099vesu\0nZPQ0", "_\u001Eç51Ë@J.¨\u009E");
      start = 85;
      end = 100;
    }
    // Example for Comparing (15–30) with done = 3 and total = 6: the fraction is 0.5, the offset
    // is 7.5, and Progress is 15 + 7 = 22.
    float fraction = (float)done / total;
    float offset = (end - start) * fraction;
    state.Progress = start + (int)offset;
    state.ProgressKind = TaskProgressKind.Percentage;
    // Percent is the stage-local completion, so it is 50 in that example even though overall
    // Progress is 22.
    state.Percent = (int)(fraction * 100f);
    _taskStateService.UpdateTaskState(state);
  }

  /// <summary>
  /// Shared static logger for the class, named through Decode like the exchange logger.
  /// </summary>
  private static readonly ILogger Log = LogManager.GetLogger(Decode(
  "",
  ""
  ));
}
}
