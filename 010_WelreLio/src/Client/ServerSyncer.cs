/*
 * Pulls a brain's entries from the server and exports a brain to an archive file, reporting
 * progress, notifications and log lines along the way. PullEntries builds a pull job, runs the
 * entry puller while file-system watching is suspended, then writes the pulled entries into the
 * local brain file and copies the brain files out of the sync data store. OnPullStageProgress maps
 * each pull stage onto a slice of an overall percentage. ExportBrain flushes pending changes into
 * the brain file, exports it with its accessors, and stores the archive at the target path. Both
 * operations clear their sync data once finished; for a pull, RetainSyncData can keep it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Client.Data;
using WelreLio.Client.Storage;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Sync;
using WelreLio.Sys.Logging;

namespace WelreLio.Client;

public class ServerSyncer
{
    /// <summary>
    /// Holds the staged data for each sync operation, keyed by a sync data id; it is cleared at the
    /// end of every pull unless RetainSyncData is set, and after every export.
    /// </summary>
    private readonly ISyncDataStore                _syncDataStore;
    private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
    private readonly IFileSystemEventProcessor     _fileSystemEventProcessor;
    private readonly StatusReporter                _statusReporter;
    private readonly EntryPuller                   _entryPuller;
    private readonly BrainExporter                 _brainExporter;
    private readonly JobCoordinator                _jobCoordinator;
    private readonly IClientDataConnectionManager  _connectionManager;
    private readonly IClientLogic                  _clientLogic;
    private readonly EntryFileService              _entryFileService;
    private readonly BrainFileProvider             _brainFileProvider;
    /// <summary>
    /// Log channel for data exchange messages, obtained once from the provider in the constructor.
    /// </summary>
    private readonly IDataExchangeLogger           _exchangeLogger;
    /// <summary>
    /// Stores which accessors have access to which brain; a first pull adds new records to it, and
    /// ExportBrain reads from it.
    /// </summary>
    private readonly BrainAccessRepository         _accessRepository;

    public ServerSyncer
    (
        ISyncDataStore                syncDataStore,
        IBrainFilePathResolverFactory filePathResolverFactory,
        IFileSystemEventProcessor     fileSystemEventProcessor,
        StatusReporter                statusReporter,
        EntryPuller                   entryPuller,
        BrainExporter                 brainExporter,
        JobCoordinator                jobCoordinator,
        IClientDataConnectionManager  connectionManager,
        IClientLogic                  clientLogic,
        EntryFileService              entryFileService,
        BrainFileProvider             brainFileProvider,
        IDataExchangeLoggerProvider   exchangeLoggerProvider,
        BrainAccessRepository         accessRepository
    )
    {
        _syncDataStore            = syncDataStore;
        _filePathResolverFactory  = filePathResolverFactory;
        _fileSystemEventProcessor = fileSystemEventProcessor;
        _statusReporter           = statusReporter;
        _entryPuller              = entryPuller;
        _brainExporter            = brainExporter;
        _jobCoordinator           = jobCoordinator;
        _connectionManager        = connectionManager;
        _clientLogic              = clientLogic;
        _entryFileService         = entryFileService;
        _brainFileProvider        = brainFileProvider;
        _accessRepository         = accessRepository;

        // The logger name is resolved through Unscramble at construction time, so every exchange
        // log line from this instance goes to that one channel.
        _exchangeLogger = exchangeLoggerProvider.GetLogger(Unscramble("y\\^\0;1>0K/\u001F\u0013äæû¸È×ÎÀð\u00AD·¡§¨¦\u0092\u0081\u0097rs", "g\u0003 ¢7òæþ"));
    }

    /// <summary>
    /// Returns the entries reported by both the pull and, on a first pull, the push. Any exception,
    /// including cancellation, is turned into a failure result rather than rethrown. A non-null
    /// knownAccess means the brain is already set up locally, and only a session pull runs. A null
    /// knownAccess means a first pull: the access is built from the accessor list, and new access
    /// records are stored.
    /// </summary>
    public Result<List<SyncedEntry>> PullEntries
    (
        Guid                       syncDataId,
        Guid                       brainId,
        Guid                       accessorId,
        string                     accessToken,
        BrainAccess?               knownAccess,
        IEnumerable<BrainAccessor> accessors,
        bool                       fetchFiles,
        int                        newEntryCount,
        CancellationToken?         cancellationToken,
        Action<string, int>        reportProgress)
    {
        try
        {
            // Start time used only for the duration written to the log after a successful pull.
            var         started = DateTime.Now;
            BrainAccess access;
            PullJob     job;
            SyncSession session;
            PullResult  result;

            if (knownAccess.HasValue) access = knownAccess.Value;
            else
            {
                // Single throws if the accessors contain no match, or more than one, for
                // accessorId. The catch block below turns that into a failure result.
                var accessType = accessors.Single(accessor => accessor.AccessorId == accessorId).AccessType;

                // Builds an access for a brain not yet known locally, using the brain id's string
                // form as its fifth argument.
                access = new(accessorId, accessToken, brainId, brainId.ToString(), accessType, true);
            }

            job     = new(syncDataId, accessorId, accessToken, brainId, access);
            session = null;

            var pulledEntries = new List<SyncedEntry>();

            // Watching is suspended for this accessor and brain while entries are written, and it
            // resumes when the using block disposes the handle.
            using (_fileSystemEventProcessor.SuspendWatching(new Tuple<Guid, Guid>(access.AccessorId, access.BrainId)))
            {
                if (knownAccess.HasValue)
                {
                    // Only the known-access path starts a session. It is later passed to the
                    // SessionPulledEvent, so on the first-pull path session stays null.
                    session = SyncSession.Start(brainId);

                    _jobCoordinator.Register(job, true, true);

                    // Every entry the puller reports is appended to pulledEntries, which becomes
                    // the success value.
                    result = _entryPuller.Pull(job, false, session, cancellationToken, OnPullStageProgress, entry => pulledEntries.Add(entry));
                }
                else
                {
                    // On a first pull, the job is registered with both flags false and the client
                    // logic is told the pull is starting before any data moves.
                    _jobCoordinator.Register(job, false, false);

                    _clientLogic.OnPullStarting(job);

                    _exchangeLogger.Log(DataExchangeLogLevel.Info, job, Unscramble("", "±Q/ÑüÈnð\u00A0"), 97);

                    result = _entryPuller.Pull(job, false, null, cancellationToken, OnPullStageProgress, entry => pulledEntries.Add(entry));

                    // After pulling, the first-pull path also pushes. Entries reported by the push
                    // land in the same pulledEntries list.
                    _entryPuller.Push(job, OnPullStageProgress, entry => pulledEntries.Add(entry));

                    using (var connection = _connectionManager.OpenConnection())
                    {
                        // Existing access records are loaded for the brain of the first accessor
                        // only, so this step assumes all accessors belong to one brain. First
                        // throws if accessors is empty.
                        var knownAccesses = _accessRepository.GetAccesses(accessors.First().BrainId);

                        // Inserts a record only for accessors with no existing record of the same
                        // brain and accessor id, so repeating a first pull adds no duplicates.
                        foreach (var accessor in accessors.Where(accessor => knownAccesses.Count(known => known.BrainId == accessor.BrainId
                                                                                                         && known.AccessorId == accessor.AccessorId) == 0))
                            connection.Insert(new BrainAccessRecord
                            {
                                Id         = Guid.NewGuid(),
                                BrainId    = accessor.BrainId,
                                AccessorId = accessor.AccessorId,
                                AccessType = accessor.AccessType
                            });

                        // Insertions are committed once, after the loop, while the connection is
                        // still open.
                        connection.SaveChanges();
                    }
                }
            }

            // File writing happens outside the suspended-watching scope.
            if (fetchFiles)
            {
                string firstFilePath;
                string secondFilePath;

                // The brain file is opened only when at least one entry id was pulled, but the
                // extraction below runs whenever fetchFiles is true.
                if (result.EntryIds.Count > 0)
                    using (var brainFile = _brainFileProvider.Open(access))
                    {
                        for (var index = 0; index < result.EntryIds.Count; index++)
                        {
                            // Cancellation is checked before each entry, so a cancelled pull stops
                            // between entry writes.
                            if (cancellationToken.HasValue) cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested();
                            var entryId = result.EntryIds[index];

                            // Progress is reported every 100 entries, starting with index 0, to
                            // limit report and log traffic.
                            if (index % 100 == 0)
                            {
                                var message = Localizer.GetText(Unscramble("", "\u0012_ËU\u000C\u0093\\ø¦v¦xÒ\u008A"),
                                                            new[]
                                                            {
                                                                index.ToString(Unscramble("Ü©", "")),
                                                                result.EntryIds.Count.ToString(Unscramble("ö\u008F", ""))
                                                            });

                                // Maps the write loop onto 81 to 99 percent. For example, index 50
                                // of 100 entries gives 81 + (int)(18 × 50 / 100) = 90.
                                var percent = 81 + (int)(18f * index / result.EntryIds.Count);

                                reportProgress(message, percent);

                                _exchangeLogger.Log(DataExchangeLogLevel.Info,
                                                    job,
                                                    string.Concat(Unscramble("", "\u0092÷ÖÍôÕ\u0085Xy®×"),
                                                                  $"{index}",
                                                                  Unscramble("", ""),
                                                                  $"{result.EntryIds.Count}",
                                                                  Unscramble("R", "\u0014Wc\u00AD·j\u0016¹(")),
                                                    140);
                            }

                            _entryFileService.WriteEntry(brainFile, entryId, false);
                        }

                        // The brain file is saved once, after all entries are written.
                        brainFile.Save();
                    }

                var brainDirectory = _filePathResolverFactory.GetBrainDirectory(access);

                firstFilePath  = Path.Combine(brainDirectory, BrainFileNames.Primary);
                secondFilePath = Path.Combine(brainDirectory, BrainFileNames.Secondary);

                // Each of the two brain files is copied from the sync data store into the brain
                // directory only if the store holds it, overwriting what the path resolves to.
                if (_syncDataStore.HasFile(syncDataId, SyncDataArea.BrainFiles, BrainFileNames.Primary))
                    _syncDataStore.ExtractFile(syncDataId, SyncDataArea.BrainFiles, BrainFileNames.Primary, firstFilePath);

                if (_syncDataStore.HasFile(syncDataId, SyncDataArea.BrainFiles, BrainFileNames.Secondary))
                    _syncDataStore.ExtractFile(syncDataId, SyncDataArea.BrainFiles, BrainFileNames.Secondary, secondFilePath);
            }

            // Brains are refreshed before the state is set to Pulled, so the state applies to the
            // refreshed brain list.
            _clientLogic.RefreshBrains();
            _clientLogic.SetBrainState(brainId, accessorId, BrainSyncState.Pulled);

            // A first pull raises a brain-pulled event; a known-access pull raises a
            // session-pulled event carrying the session started above.
            if (!knownAccess.HasValue)
                SyncEvents.RaiseBrainPulled(new BrainPulledEvent(accessorId, brainId, false));
            else
                SyncEvents.RaiseSessionPulled(new SessionPulledEvent(session));

            Logger.Info(LogFormat.Format(string.Concat(Unscramble("", ""), $"{DateTime.Now - started}"), Array.Empty<object>()), 172);

            // The notification appears only when the caller passes a positive newEntryCount,
            // whatever the pull actually returned.
            if (newEntryCount > 0)
                _statusReporter.ShowNotification(
                                                 Localizer.GetText(Unscramble("+\u0004\0\u0018\u000Cñ¢Ú÷ÑÇÝÂõ¥¯\u009D«\u0090\u008F\u008F\u009B\u0099`JfmADFXY->\"", "{6«\u0005<\u008C\""), 0, false),
                                                 string.Format(
                                                               Localizer.GetText(Unscramble("w(<<(\u0015F&\u001B\rëùæÑÁÃáÇÌ««¿½»§\u0099\u0080\u009A`b|}qR^", "Ê(\u008D½d\u008D"), 1, false),
                                                               newEntryCount));

            return Result<List<SyncedEntry>>.Success(pulledEntries);
        }
        catch (Exception exception)
        {
            // Cancellation is not logged and shows no notification, but it still returns the same
            // failure result as other errors.
            if (exception is not OperationCanceledException)
            {
                Logger.Error(LogFormat.Format(Unscramble("", "\u0094;>ª"), new object[] { exception }), 182);

                _statusReporter.ShowNotification(Localizer.GetText(Unscramble("", "fÙôTã\u008A¼â\u0080\n"), 0, false),
                                                 string.Concat(Localizer.GetText(Unscramble("", "o¡\u0085ÖÑÆ\u0086W½µ·\\F\u0017=¬"), 0, false),
                                                               Unscramble("èã", "9Ô+©¿Â\u00A02"),
                                                               exception.Message));
            }

            return ResultBuilder<Result<List<SyncedEntry>>>.Failure((List<string>)null);
        }
        finally
        {
            // Runs on success, failure and cancellation. The staged sync data is removed unless
            // the options say to keep it, and a closed, background progress report is always sent
            // for this sync data id.
            if (!DataExchangeOptions.RetainSyncData)
                _syncDataStore.Clear(syncDataId);

            var closingProgress = ProgressArguments.Create("", ProgressArguments.ProgressStatus.Closed, ProgressVisibility.Background);
            closingProgress.SyncDataId = syncDataId;
            _statusReporter.Report(closingProgress);
        }
    }

    /// <summary>
    /// Reports every step through one ProgressArguments instance, mutating and re-reporting it. If
    /// the caller passes null, a foreground progress for this brain and accessor is created.
    /// Percentages come from the exporter, then 95, then 100 with Completed status.
    /// </summary>
    public void ExportBrain(BrainAccess access, string targetPath, bool withoutAccessors, ProgressArguments progress)
    {
        if (progress is null)
            progress = ProgressArguments.ForBrain(Localizer.GetText(Unscramble(",\u0008\u0007\u0011÷ø½ßÙØÀÄÉ\u00AD¥µ", "'åÊ\u0091½\"\u009B\u001B"), 0, false),
                                                  access.BrainId,
                                                  access.AccessorId,
                                                  ProgressArguments.ProgressStatus.Active,
                                                  ProgressVisibility.Foreground);

        _statusReporter.Report(progress);

        ExportData          exportData;
        List<BrainAccessor> accessors;

        // Pending changes are flushed into the brain file and saved before exporting, so the
        // export sees current content.
        using (var brainFile = _brainFileProvider.Open(access))
        {
            _entryFileService.SyncPendingChanges(brainFile);
            brainFile.Save();
        }

        // ExportData carries the sync data id under which the export is staged and later cleared.
        exportData = ExportData.Create(access);
        accessors  = new List<BrainAccessor>();

        // With withoutAccessors set, an empty accessor list is passed to the exporter.
        if (!withoutAccessors)
            foreach (var record in _accessRepository.GetAccesses(exportData.BrainId))
                accessors.Add((BrainAccessor)record);

        // Exporter progress is copied into the shared progress object; the percent is truncated to
        // an int.
        _brainExporter.Export(exportData, accessors, false, (message, percent) =>
        {
            progress.Message = message;
            progress.Percent = (int)percent;
            _statusReporter.Report(progress);
        });

        progress.Message = Localizer.GetText(Unscramble("Æòá÷íÒ\u0083÷×§¨¾¾°\u0082¹\u0083", "¢a\u000Eq"), 0, false);
        progress.Percent = 95;

        _statusReporter.Report(progress);

        // Any existing file at the target path is deleted before the archive is stored there.
        if (File.Exists(targetPath)) File.Delete(targetPath);

        _syncDataStore.StoreFile(exportData.SyncDataId, SyncDataArea.ExportArchive, BrainFileKinds.Export, targetPath);

        // The staged export data is cleared once the archive has been stored at the target path.
        _syncDataStore.Clear(exportData.SyncDataId);

        progress.Message = Localizer.GetText(Unscramble("", "\u0092\u00ADú\u0096úýeÖ´|N\u0011\r"), 0, false);
        progress.Percent = 100;
        progress.Status  = ProgressArguments.ProgressStatus.Completed;

        _statusReporter.Report(progress);
    }

    /// <summary>
    /// Reverses a simple character XOR. The seed is the sum of the key's first four characters,
    /// truncated to a char. Each character at index i is XORed with (seed + i × 7) % 255, because %
    /// binds tighter than ^. Applying the same key again restores the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] characters = text.ToCharArray();

        for (int i = 0; i < characters.Length; i++) characters[i] = (char)(characters[i] ^ (seed + i * 7) % 255);

        return new string(characters);
    }

    /// <summary>
    /// Converts a stage's current/total counts into an overall percentage. Each known stage owns a
    /// fixed range: Entries 0–15, Relations 15–30, Attachments 30–45, Resolving 45–55, Deletions
    /// 55–65, Unlinking 65–85, Cleanup 85–100. An unlisted stage keeps the range 0–0.
    /// </summary>
    private void OnPullStageProgress
    (
        Guid      syncDataId,
        PullStage stage,
        int       total,
        int       current)
    {
        var progress = ProgressArguments.Create("", ProgressArguments.ProgressStatus.Active, ProgressVisibility.Foreground);
        progress.SyncDataId = syncDataId;

        int stageStart = 0;
        int stageEnd   = 0;

        if (stage == PullStage.Entries)
        {
            progress.Message = Unscramble("ÀåñÆÉÀÉ¨¦¨ö\u009C\u0090\u009F\u0093\u009Aiejxi\u0004yWZ/5*&", "S]\"½é¯");

            stageStart = 0;
            stageEnd   = 15;
        }
        else if (stage == PullStage.Relations)
        {
            progress.Message = Unscramble("", "");

            stageStart = 15;
            stageEnd   = 30;
        }
        else if (stage == PullStage.Attachments)
        {
            progress.Message = Unscramble("þÇÓ\u00A0¯¢«¶\u0088\u008AÔ¯ked\u007FwR^", "ö%\u0007\u008B'øÅQ");

            stageStart = 30;
            stageEnd   = 45;
        }
        else if (stage == PullStage.Resolving)
        {
            progress.Message = Unscramble("JSGLSN7\"<>@\"\u0018\u0010\u0012÷ù", "(ùê\r\u009ElàH1{");

            stageStart = 45;
            stageEnd   = 55;
        }
        else if (stage == PullStage.Deletions)
        {
            progress.Message = Unscramble("", "ë&L\u000BËü:\u001FÎ+ö\u009F");

            stageStart = 55;
            stageEnd   = 65;
        }
        else if (stage == PullStage.Unlinking)
        {
            progress.Message = Unscramble("HmINQH1 >0~$\u0018\u0007\u001BâàâóóÐ\u008BôÐ¬¢½", "\u0003üç0=;Ç±2Áìù\u001E°ôdø\t");

            stageStart = 65;
            stageEnd   = 85;
        }
        else if (stage == PullStage.Cleanup)
        {
            progress.Message = Unscramble("}FT!,#$7\u000B\u000BS3ïüêäóÅÇ\u0092ð´¢£¦", "u\u0090j¼\u0003Õj");

            stageStart = 85;
            stageEnd   = 100;
        }

        // Example: Attachments with current 2 of total 4 gives fraction 0.5 and advance 7.5, so
        // Percent is 30 + 7 = 37 and StagePercent is 50.
        var stageFraction = current / (float)total;
        var stageAdvance  = (stageEnd - stageStart) * stageFraction;

        progress.Percent = stageStart + (int)stageAdvance;

        // Visibility is set to Foreground again, matching the value passed to Create.
        progress.Visibility = ProgressVisibility.Foreground;

        progress.StagePercent = (int)(stageFraction * 100f);

        _statusReporter.Report(progress);
    }

    /// <summary>
    /// Static logger shared by all instances, used for the pull duration and error lines.
    /// </summary>
    private static readonly ILogger Logger =
        LogManager.GetLogger(Unscramble("\\gs_VJ[Wn\u0004\"<9\r\u001E_-\u000CãÿÝöÒÆÂÃû½¼¼¨\u0095", "ç_\u0008¸|¼Jóü\u0080o"));
}
