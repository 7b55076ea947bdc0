/*
 * Imports a data exchange package from the sync store into a brain's database. It reads a JSON
 * header first, then streams each record file line by line through ImportRecords. ImportRecords
 * inserts or updates each entity in bulk mode and calls a per-type callback that reports changes,
 * progress and log lines. Files are read in a fixed order, with links before thoughts, because the
 * link callback fills a map of type IDs that the thought callback applies before each thought is
 * stored. On a full sync the IDs seen are collected so that stale deletion records can be purged
 * and deleted items removed. Attachment file data is then copied into the blob store, and on
 * Windows content indexing is switched off for the affected thought folders until the copy ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Engine.Files;
using WelreLio.Engine.Model;
using WelreLio.Engine.Storage;
using WelreLio.Utilities;

namespace WelreLio.Engine.DataExchange;

/// <summary>
/// Holds only injected services and constants, and every field is readonly. All per-import state
/// lives in locals of Import, so separate calls share no mutable data through the instance.
/// </summary>
public class DataExchangeImporter
{
    private readonly IRuntimeEnvironment _environment;
    private readonly ICoreBlobStore _blobStore;
    private readonly ISyncDataStore _syncDataStore;
    private readonly IBrainFilePathResolverFactory _pathResolverFactory;
    private readonly IBrainDataConnectionManager _connectionManager;
    private readonly INativeCoreUtilities _nativeUtilities;
    private readonly IDataExchangeLogger _logger;

    /// <summary>
    /// A debug progress line is written each time the running count is a multiple of this, for
    /// example at 5,000, 10,000 and so on.
    /// </summary>
    private const int ProgressLogInterval = 5000;
    /// <summary>
    /// Used by ImportRecords to commit partway through a large file. The check there shows exactly
    /// when it fires.
    /// </summary>
    private const int CommitInterval = 50000;
    /// <summary>
    /// In the attachment-file loop, every index that is a multiple of this writes a debug line and
    /// forces a garbage collection.
    /// </summary>
    private const int AttachmentLogInterval = 10000;
    /// <summary>
    /// Caps the per-file set of inserted IDs used to spot duplicate new records. Once the set holds
    /// this many IDs, further inserts are not tracked and so cannot be caught as duplicates.
    /// </summary>
    private const int MaxTrackedNewIds = 500000;

    public DataExchangeImporter(
        IRuntimeEnvironment environment,
        ICoreBlobStore blobStore,
        ISyncDataStore syncDataStore,
        IBrainFilePathResolverFactory pathResolverFactory,
        IBrainDataConnectionManager connectionManager,
        INativeCoreUtilities nativeUtilities,
        IDataExchangeLoggerProvider loggerProvider)
    {
        _environment = environment;
        _blobStore = blobStore;
        _syncDataStore = syncDataStore;
        _pathResolverFactory = pathResolverFactory;
        _connectionManager = connectionManager;
        _nativeUtilities = nativeUtilities;
        // The logger is fetched once here and shared by every method of the instance.
        _logger = loggerProvider.GetLogger(DecodeString("", "6\u000F±ÔºÂ¨<y\n"));
    }

    /// <summary>
    /// Callers pass a count that has already been incremented, so count starts at 1. A debug line
    /// is written when count is a multiple of ProgressLogInterval, and an info summary is written
    /// when count reaches total. Both can fire on the same call, for example when count and total
    /// are both 10,000.
    /// </summary>
    public void LogProgress(IDataExchangeJob job, string activity, int total, int count)
    {
        if (count % ProgressLogInterval == 0)
        {
            // Computed as a double. For example, count 5,000 of total 20,000 gives 25, shown as
            // 25.00 with the N2 format.
            var percent = count * 100.0 / total;

            _logger.Log(
                ExchangeLogLevel.Debug,
                job,
                DecodeString(".\0\u0006\u0019ñþôü¿", "")
                + $"{count:N0}"
                + DecodeString("\u0099¯¡î", "")
                + $"{total:N0}"
                + DecodeString("p\u007F", "ê\u000BÒ\u0087ô=")
                + $"{percent:N2}"
                + DecodeString("cdt", "Ó\u001E_ô$\u000C")
                + activity
                + DecodeString("Øoedp\u007FWY\u001F", "ÚMQ\u007F@øü»-"));
        }

        // Only the call whose count equals total writes the completion line.
        if (count == total)
        {
            var name = activity;
            // When the searched marker occurs in the activity text, the name is cut at the
            // position found on the next line and trimmed before logging.
            var index = name.IndexOf(DecodeString("!", "OQÞÝ\u009El%I»[J"));
            if (index != -1)
                name = name.Remove(name.IndexOf(DecodeString("Ì", "ð´\u0014ö\u0005ZÓP)s"))).Trim();

            _logger.Log(
                ExchangeLogLevel.Info,
                job,
                DecodeString("±\u0097hdgsGM\u0010", "")
                + name
                + DecodeString("", "\u000CÉþi\u008Aèå")
                + $"{count:N0}");
        }
    }

    /// <summary>
    /// Runs the whole import for one job and returns the IDs of thoughts that received attachments.
    /// progress receives the job ID, the stage, the total and the running count. onFailed receives
    /// each entity whose insert or update threw. changes and cancellationToken may be null; a null
    /// changes skips every notification.
    /// </summary>
    public DataImportResult Import(IDataExchangeJob job, bool isFullSync, ChangeNotifier changes, CancellationToken? cancellationToken, Action<Guid, DataExchangeStage, int, int> progress, Action<BrainEntity> onFailed)
    {
        DataExchangeHeader header;
        // Only the first line of the header file is read, as a single JSON object. Its format
        // version decides below how the presence of attachment files is read.
        using (var reader = _syncDataStore.OpenReader(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.Header))
        {
            var line = reader.ReadLine();
            header = Newtonsoft.Json.JsonConvert.DeserializeObject<DataExchangeHeader>(line);
        }

        _logger.Log(
            ExchangeLogLevel.Info,
            job,
            DecodeString("", "Á3å\u008A]Äém")
            + $"{header.BrainId}"
            + DecodeString("", "ã¨p\u00107")
            + $"{header.ExchangeFormatVersion}"
            + DecodeString("¢", "\u0088Ø\u001E\u000CÕÍbÍ"));

        // Only a full sync collects imported IDs. When the set is null, ImportRecords skips
        // collecting and the purge step further down does not run.
        var importedIds = isFullSync
            ? new HashSet<Guid>()
            : null;
        // Returned to the caller at the end. It gets the source ID of each attachment whose owner
        // kind is Thought.
        var thoughtsWithChangedAttachments = new HashSet<Guid>();

        // Attachments that carry a file, kept in file order for the copy phase that runs after all
        // records are stored.
        var attachments = new List<Attachment>();

        // Thought folders whose content indexing is toggled on Windows. Only brains that are not
        // on a network location add to it.
        var attachmentFolderIds = new HashSet<Guid>();
        // Maps a link's ThoughtIdB to its ThoughtIdA for InstanceOf and SubTypeOf links. The
        // thought import reads this map, so the links file must be imported before the thoughts
        // file.
        var typeIds = new Dictionary<Guid, Guid>();

        var attachmentCount = 0;
        // Totals come from line counts of each file, so reported progress runs from 1 up to that
        // number.
        var attachmentTotal = _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.Attachments);
        // Each record file gets its own connection. ImportRecords puts it in bulk-import mode and
        // commits before the connection is disposed.
        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<Attachment>(
                job,
                DataExchangeFileNames.Attachments,
                importedIds,
                connection,
                cancellationToken,
                onFailed,
                attachment =>
                {
                    // Reports the owning thought or link as changed. Other owner kinds only get
                    // the attachment notice below.
                    switch (attachment.SourceType)
                    {
                        case Attachment.SourceKind.Thought:
                            thoughtsWithChangedAttachments.Add(attachment.SourceId);
                            changes?.ThoughtsChanged(new[] { attachment.SourceId });
                            break;

                        case Attachment.SourceKind.Link:
                            changes?.LinksChanged(new[] { attachment.SourceId });
                            break;
                    }

                    changes?.AttachmentsChanged(new[] { attachment.Id });

                    if (attachment.IsNotes)
                        changes?.NotesChanged(attachment.SourceId, true);

                    bool hasFile;

                    // Decides whether this attachment has file data that the copy phase must
                    // handle later.
                    if (attachment.HasFileData)
                    {
                        // Headers before format version 4 carry no per-attachment file states, so
                        // every attachment with file data is assumed to have its file in the
                        // package.
                        if (header.ExchangeFormatVersion < 4)
                        {
                            hasFile = true;
                        }
                        else
                        {
                            // From version 4 on, the header lists a file state for each
                            // attachment, and only attachments marked Included are queued.
                            hasFile = header.AttachmentFileStates[attachment.Id] == AttachmentFileState.Included;
                        }
                    }
                    else if (attachment.Type == AttachmentType.NotesImage || attachment.Type == AttachmentType.NotesFile)
                    {
                        // Notes images and notes files are queued even without file data. The copy
                        // phase sends them to ImportContentBlob instead of reading a package file.
                        hasFile = true;
                    }
                    else
                    {
                        hasFile = false;
                    }

                    if (hasFile)
                    {
                        // Capture the attachment's metadata and remember who owns it.

                        attachments.Add(attachment);

                        // Network brains are left out, so their folders never have indexing turned
                        // off or back on.
                        if (_environment.Platform == RuntimePlatform.Windows)
                        {
                            if (! job.Brain.IsNetworkLocation)
                            {
                                attachmentFolderIds.Add(attachment.SourceId);
                            }
                        }
                    }

                    // The pre-increment makes the first report 1 of total and the last report
                    // total of total.
                    progress(job.JobId, DataExchangeStage.InsertingAttachments, attachmentTotal, ++attachmentCount);

                    LogProgress(
                        job,
                        DecodeString("{5<.55\t\u000E\u001C\r", ""),
                        attachmentTotal,
                        attachmentCount);
                });

        var linkCount = 0;
        var linkTotal = _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.Links);
        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<Link>(
                job,
                DataExchangeFileNames.Links,
                importedIds,
                connection,
                cancellationToken,
                onFailed,
                link =>
                {
                    // Both ends of every link are reported as changed thoughts.
                    changes?.ThoughtsChanged(new[] { link.ThoughtIdA, link.ThoughtIdB });

                    if (link.Kind == LinkKind.Type)
                    {
                        // When a link Type is added, new thoughts might
                        // be added to the 'hidden' category.
                        changes?.TypesChanged();
                    }

                    // When several such links share the same ThoughtIdB, the last one in the file
                    // wins.
                    if (link.Meaning == LinkMeaning.InstanceOf
                        || link.Meaning == LinkMeaning.SubTypeOf)
                    {
                        typeIds[link.ThoughtIdB] = link.ThoughtIdA;
                    }

                    // A link from this brain's background thought signals a background knowledge
                    // change.
                    if (link.ThoughtIdA == BrainIds.GetBackgroundThoughtId(job.BrainId))
                    {
                        changes?.BackgroundKnowledgeChanged();
                    }

                    progress(job.JobId, DataExchangeStage.InsertingLinks, linkTotal, ++linkCount);

                    LogProgress(
                        job,
                        DecodeString("\r!!=", "¤0xó\u0004¨üdÂôÀ³"),
                        linkTotal,
                        linkCount);
                });

        var thoughtCount = 0;
        var thoughtTotal = _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.Thoughts);
        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<Thought>(
                job,
                DataExchangeFileNames.Thoughts,
                importedIds,
                connection,
                cancellationToken,
                onFailed,
                thought =>
                {
                    changes?.ThoughtsChanged(new[] { thought.Id });

                    if (thought.Kind == ThoughtKind.Type)
                    {
                        // When a thought Type is added, new thoughts might
                        // be added to the 'hidden' category.
                        changes?.TypesChanged();
                    }

                    if (thought.Kind == ThoughtKind.Tag)
                    {
                        changes?.TagsChanged();
                    }

                    // This callback runs before the thought is stored, because ImportRecords calls
                    // onRecord before Insert or Update. The TypeId assigned here is therefore
                    // saved with the thought.
                    if (typeIds.ContainsKey(thought.Id))
                        thought.TypeId = typeIds[thought.Id];

                    progress(job.JobId, DataExchangeStage.InsertingThoughts, thoughtTotal, ++thoughtCount);

                    LogProgress(
                        job,
                        DecodeString("", ""),
                        thoughtTotal,
                        thoughtCount);
                });

        var calendarEventCount = 0;
        var calendarEventTotal = _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.CalendarEvents);
        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<CalendarEvent>(
                job,
                DataExchangeFileNames.CalendarEvents,
                importedIds,
                connection,
                cancellationToken,
                onFailed,
                calendarEvent =>
                {
                    changes?.CalendarEventsChanged(new[] { calendarEvent.Id });
                    progress(job.JobId, DataExchangeStage.InsertingCalendarEvents, calendarEventTotal, ++calendarEventCount);

                    LogProgress(
                        job,
                        DecodeString("", "°m\u000E\u0005e="),
                        calendarEventTotal,
                        calendarEventCount);
                });

        // Checked once more between the main entity files and the internal-item files.
        // ImportRecords also checks before each record.
        cancellationToken?.ThrowIfCancellationRequested();

        // Import internal items

        var internalItemCount = 0;
        // All six internal-item files share one counter and one total, so their progress appears
        // as a single stage.
        var internalItemTotal = 0;
        internalItemTotal += _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.Settings);
        internalItemTotal += _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.ModificationLog);
        internalItemTotal += _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.PinnedThoughts);
        internalItemTotal += _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.DeletedItems);
        internalItemTotal += _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.ThoughtVisits);
        internalItemTotal += _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.ResourceImages);

        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<BrainSetting>(
                job,
                DataExchangeFileNames.Settings,
                importedIds,
                connection,
                cancellationToken,
                onFailed,
                setting =>
                {
                    changes?.SettingsChanged();

                    if (setting.GetKey() ==
                        BrainSettingKey.WallpaperImageLocation)
                    {
                        changes?.WallpaperChanged();
                    }

                    progress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);

                    LogProgress(
                        job,
                        DecodeString("<\u0012÷ïãöþÊäÀÞ¯ºð«þ§\u009E\u0092\u0093lZucjLBT", "(\u0091Ve`¢W"),
                        internalItemTotal,
                        internalItemCount);
                });

        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<ModificationLogEntry>(
                job,
                DataExchangeFileNames.ModificationLog,
                importedIds,
                connection,
                cancellationToken,
                onFailed,
                entry =>
                {
                    progress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);

                    LogProgress(
                        job,
                        DecodeString("äÚÏ§»¾¶²¬\u0098\u0096\u0097q)l7SJHZ\\(+.\"4\u000B\u0005>\u0016ç", "Eò¯Å\u0091r\u009FéÁý("),
                        internalItemTotal,
                        internalItemCount);
                });

        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<PinnedThought>(
                job,
                DataExchangeFileNames.PinnedThoughts,
                importedIds,
                connection,
                cancellationToken,
                onFailed,
                pinned =>
                {
                    progress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);

                    LogProgress(
                        job,
                        DecodeString("5íþôêñÇÁýÏ§¤£÷¢Å®\u0081\u009BkgEd{W", "«ÉJ¼±Ò\u0011ï\u0085\u00AD3vò\ná@"),
                        internalItemTotal,
                        internalItemCount);
                });

        // Deleted items are kept in memory for the full-sync deletion step.
        var deletedItems = new List<DeletedItem>();
        // Passes null instead of importedIds, so the IDs of deletion records are not collected
        // with the other IDs.
        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<DeletedItem>(
                job,
                DataExchangeFileNames.DeletedItems,
                null,
                connection,
                cancellationToken,
                onFailed,
                deletedItem =>
                {
                    deletedItems.Add(deletedItem);
                    changes?.ItemDeleted(deletedItem);

                    progress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);

                    LogProgress(
                        job,
                        DecodeString("UM^TJQ'!\u001D/\u0007\u0004\u0003W\u0002¥Øü÷ÃÛÛÙÓ¡", ""),
                        internalItemTotal,
                        internalItemCount);
                });

        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<ThoughtVisit>(
                job,
                DataExchangeFileNames.ThoughtVisits,
                importedIds,
                connection,
                cancellationToken,
                onFailed,
                visit =>
                {
                    progress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);

                    LogProgress(
                        job,
                        DecodeString("Yyj@^][-\u0001;30\u0017K\u000EYÆîëùøçÏ×ÑÑ¯¹½´\u008C", ""),
                        internalItemTotal,
                        internalItemCount);
                });

        using (var connection = _connectionManager.OpenConnection(job.Brain))
            ImportRecords<ResourceImage>(
                job,
                DataExchangeFileNames.ResourceImages,
                importedIds,
                connection,
                cancellationToken,
                onFailed,
                image =>
                {
                    progress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);

                    LogProgress(
                        job,
                        DecodeString("", "\u001B\u0010ÁaÂ\u0081\u0092+}Ä0H¦-áuÒ"),
                        internalItemTotal,
                        internalItemCount);
                });

        // Turns indexing off on the collected thought folders before any blob work starts. It is
        // turned back on after the copy loop.
        if (_environment.Platform == RuntimePlatform.Windows)
            SetContentIndexing(job.Brain, attachmentFolderIds, false);

        if (isFullSync)
        {
            IEnumerable<Guid> deletedThoughtIds;
            IEnumerable<Guid> deletedLinkIds;
            IEnumerable<Guid> deletedAttachmentIds;
            IEnumerable<Guid> deletedResourceImageIds;
            List<Attachment> removedAttachments;

            using (var connection = _connectionManager.OpenConnection(job.Brain))
            {
                // Stored deletion records whose IDs are not in importedIds are collected, logged
                // one by one at debug level and then removed. importedIds holds IDs from every
                // file imported with it, and the deleted-items file is not among them.
                var staleDeletionIds = new HashSet<Guid>(connection.GetIdsNotIn<DeletedItem>(importedIds));

                foreach (var staleDeletionId in staleDeletionIds)
                {
                    _logger.Log(
                        ExchangeLogLevel.Debug,
                        job,
                        DecodeString("", "") + $"{staleDeletionId}");
                }

                connection.DeleteByIds<DeletedItem>(staleDeletionIds);
                connection.Commit();
            }

            // These LINQ queries are deferred and read deletedItems when they are enumerated.
            // deletedAttachmentIds is enumerated twice below: once to load the attachments and
            // once to delete them.
            deletedThoughtIds = from item in deletedItems where item.Type == DeletedItem.ItemKind.Thought select item.Id;
            deletedLinkIds = from item in deletedItems where item.Type == DeletedItem.ItemKind.Link select item.Id;
            deletedAttachmentIds = from item in deletedItems where item.Type == DeletedItem.ItemKind.Attachment select item.Id;
            deletedResourceImageIds = from item in deletedItems where item.Type == DeletedItem.ItemKind.ResourceImage select item.Id;

            using (var connection = _connectionManager.OpenConnection(job.Brain))
            {
                // Attachment rows are fetched before they are deleted, so their blobs and folders
                // can still be handled afterwards.
                removedAttachments = connection.GetByIds<Attachment>(new HashSet<Guid>(deletedAttachmentIds));

                connection.DeleteByIds<Thought>(deletedThoughtIds);
                connection.DeleteByIds<Link>(deletedLinkIds);
                connection.DeleteByIds<Attachment>(deletedAttachmentIds);
                connection.DeleteByIds<ResourceImage>(deletedResourceImageIds);
                connection.Commit();
            }

            // Indexing is switched off again for the current folders, and only then are the
            // folders of removed attachments added. The final call at the end therefore turns
            // indexing on for those added folders too.
            if (_environment.Platform == RuntimePlatform.Windows)
            {
                SetContentIndexing(job.Brain, attachmentFolderIds, false);

                var brain = job.Brain;

                if (! brain.IsNetworkLocation)
                {
                    foreach (var removedAttachment in removedAttachments)
                        attachmentFolderIds.Add(removedAttachment.SourceId);
                }
            }

            // Only removed attachments that have a blob are passed to the blob store for deletion.
            _blobStore.DeleteBlobs(job.Brain,
                new HashSet<Attachment>(
                    from removed in removedAttachments where removed.HasBlob select removed));
        }

        // Import attachment files

        using (var connection = _connectionManager.OpenConnection(job.Brain))
        {
            // index counts the attachments processed and drives progress and logging. Skipped
            // duplicates do not advance it.
            int index = 0, staleCount = 0;

            // Two attachments that resolve to the same relative path would read the same package
            // file, so every later one is skipped with a warning.
            var seenPaths = new HashSet<string>();

            foreach (var attachment in attachments)
            {
                cancellationToken?.ThrowIfCancellationRequested();

                // The package stores each file under a folder named by the source ID, as SourceId
                // followed by the file name the resolver gives for the attachment.
                var path = Path.Combine(attachment.SourceId.ToString(), BrainFilePathResolver.GetAttachmentFileName(attachment));

                if (seenPaths.Contains(path))
                {
                    _logger.Log(
                        ExchangeLogLevel.Warn,
                        job,
                        DecodeString("î¯¢¢©\u0089\u0089\u0089Õ\u009Fk{k9OA\u000EQI3&8;>\u0012\u0008T\u001Dëåõ·ÿÑØÒÙ©¥ª¸©Ä", "")
                        + $"{attachment.Id}"
                        + DecodeString("Ö¦", "hWû;¶ÖLÜ\u0083")
                        + path
                        + DecodeString("O", "=»\u0085\u0093y"));
                    continue;
                }

                seenPaths.Add(path);

                // Fires at index 0, 10,000, 20,000 and so on, logging the position and then
                // forcing a collection.
                if (index % AttachmentLogInterval == 0)
                {
                    _logger.Log(
                        ExchangeLogLevel.Debug,
                        job,
                        DecodeString("", "Û¾\u000CØüÝ\u009B")
                        + $"{index}"
                        + DecodeString("%#3", "D¹P¶{\u009Auá")
                        + $"{attachments.Count}"
                        + DecodeString("Ý", "%Ú\u0097\\p+e"));

                    GC.Collect();
                }

                // Progress is reported every 100 attachments, starting at index 0, so the first
                // report shows 0 done.
                if (index % 100 == 0)
                {
                    // Fire the progress callback

                    progress(job.JobId, DataExchangeStage.MovingAttachments, attachments.Count, index);

                    _logger.Log(
                        ExchangeLogLevel.Debug,
                        job,
                        DecodeString("", "") + $"{index}"
                        + DecodeString("h`v", "i³4öLHËî,W\u0089êi\u009A")
                        + $"{attachments.Count}"
                        + DecodeString("Ò", "%\u0086,%?\u008F\""));
                }

                try
                {
                    switch (attachment.Type)
                    {
                        // Notes content goes through ImportContentBlob and does not open a package
                        // file.
                        case AttachmentType.NotesImage:
                        case AttachmentType.NotesFile:
                            _blobStore.ImportContentBlob(job.Brain, attachment);
                            break;

                        default:
                            // Other types read the package file at path and pass the stream to the
                            // blob store.
                            using (var stream = _syncDataStore.OpenFile(job.JobId, SyncFolders.DataExchange, path, FileAccess.Read, 0, 0))
                            {
                                var result = _blobStore.StoreAttachmentData(job.Brain, attachment, stream, true);

                                // A failed store logs only its first error, and the length check
                                // below still runs.
                                if (! result.IsSuccess())
                                {
                                    _logger.Log(
                                        ExchangeLogLevel.Error,
                                        job,
                                        DecodeString("5\u0005\u000Cêþ³ùÎØÖßÓ£ë³\u00AD\u0094\u0086\u008D\u009D\u0091aef9TH\u000EWP,(q++\t\u001F\u0011[", "/#ÎO")
                                        + result.Errors[0]
                                        + DecodeString("<", "\u0092¶i_së\u0091["));
                                }

                                // When the package file's length differs from the recorded
                                // DataLength, the row is updated with the real length on this
                                // connection. That update is committed after the loop.
                                var fileLength = _syncDataStore.GetFileLength(job.JobId, SyncFolders.DataExchange, path);

                                if (fileLength != attachment.DataLength)
                                {
                                    // Sync file has a different length than recorded; store the actual length.

                                    attachment.DataLength = fileLength;

                                    connection.Update(attachment, false, false);

                                    staleCount++;
                                }
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception for one attachment is logged with its path and recorded
                    // length, and the loop moves on to the next attachment.
                    _logger.Log(
                        ExchangeLogLevel.Error,
                        job,
                        DecodeString("", "~r=ÂP1:Êé4")
                        + path
                        + DecodeString("", "iA\u009Apt¾e")
                        + $"{attachment.DataLength}"
                        + DecodeString("F£", ".£\u001E\u008C!ó)\"r")
                        + $"{ex}");
                }

                index++;
            }

            // Commits the length corrections made inside the loop.
            connection.Commit();
        }

        // Re-enables indexing for every folder collected, including those of removed attachments
        // on a full sync.
        if (_environment.Platform == RuntimePlatform.Windows)
            SetContentIndexing(job.Brain, attachmentFolderIds, true);

        return new DataImportResult(thoughtsWithChangedAttachments.ToList());
    }

    /// <summary>
    /// Returns value with each character XORed by (seed + i * 7) % 255. seed is the sum of key's
    /// first four characters, cut to a 16-bit char. For example, with a seed of 100, index 2 uses
    /// (100 + 14) % 255 = 114. Only the first four key characters matter. Applying the method twice
    /// with the same key gives back the input, because the same mask is used each time.
    /// </summary>
    private static string DecodeString(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

        var chars = value.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(((chars[i]) ^ ((((seed + i * 7) % 255)))));

        return new string(chars);
    }

    /// <summary>
    /// Imports the sync-points file on its own, separately from Import. A missing file only logs a
    /// warning and returns. The method passes no cancellation token and no ID set, so it cannot be
    /// cancelled and never feeds the full-sync purge.
    /// </summary>
    public void ImportSyncPoints(IDataExchangeJob job, Action<Guid, DataExchangeStage, int, int> progress, Action<BrainEntity> onFailed)
    {
        int syncPointTotal;
        var syncPointCount = 0;

        using (var connection = _connectionManager.OpenConnection(job.Brain))
        {
            if (! _syncDataStore.FileExists(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.SyncPoints))
            {
                _logger.Log(
                    ExchangeLogLevel.Warn,
                    job,
                    DecodeString("Æà¶ÎÝÅÑ\u0099\u0090¨§»¨\u0090ÄÑ«kn~euMM\u001F", "å\u0015ù\u0093ª"));

                return;
            }

            syncPointTotal = _syncDataStore.CountLines(job.JobId, SyncFolders.DataExchange, DataExchangeFileNames.SyncPoints);

            ImportRecords<SyncPoint>(job, DataExchangeFileNames.SyncPoints, null, connection, default(CancellationToken?), onFailed, syncPoint =>
            {
                progress(job.JobId, DataExchangeStage.InsertingSyncPoints, syncPointTotal, ++syncPointCount);
            });
        }
    }

    /// <summary>
    /// For each thought ID, the brain's path resolver gives the folder, and the native
    /// content-indexed flag is set on it. Folders that do not exist on disk are skipped.
    /// </summary>
    private void SetContentIndexing(BrainInfo brain, HashSet<Guid> thoughtIds, bool indexed)
    {
        var resolver = _pathResolverFactory.Create(brain);

        foreach (var thoughtId in thoughtIds)
        {
            var folder = resolver.GetThoughtFolder(thoughtId);

            if (Directory.Exists(folder))
                _nativeUtilities.SetContentIndexed(folder, indexed);
        }
    }

    /// <summary>
    /// Streams one JSON-lines file of ExchangeRecord&lt;T&gt; into the database inside a
    /// bulk-import session. For each record it adds the ID to importedIds when that set is given,
    /// sanitizes file attachment names and runs onRecord. It then inserts new records or updates
    /// existing ones. A failing insert or update is logged and passed to onFailed without stopping
    /// the file. EndBulkImport and a final Commit run even when reading or cancellation throws.
    /// </summary>
    private void ImportRecords<T>(
        IDataExchangeJob job,
        string fileName,
        HashSet<Guid> importedIds,
        IDataAccessConnection connection,
        CancellationToken? cancellationToken,
        Action<T> onFailed,
        Action<T> onRecord)
        where T : BrainEntity, new()
    {
        var count = 0;

        using (var reader = _syncDataStore.OpenReader(job.JobId, SyncFolders.DataExchange, fileName))
        {
            // Tracks only the IDs inserted from this file, so a second new record with the same ID
            // is skipped.
            var insertedIds = new HashSet<Guid>();

            try
            {
                connection.BeginBulkImport();

                foreach (ExchangeRecord<T> record in JsonLineReader.ReadAll<ExchangeRecord<T>>(reader))
                {
                    cancellationToken?.ThrowIfCancellationRequested();

                    if (importedIds != null)
                        importedIds.Add(record.Entity.Id);

                    // For file-backed attachment types, Name and Location are run through the
                    // sanitizer. If either changes, a warning is logged and both are replaced
                    // before onRecord sees the entity.
                    if (record.Entity is Attachment attachment)
                    {
                        if (attachment.Type == AttachmentType.InternalFile
                            || attachment.Type == AttachmentType.NotesImage
                            || attachment.Type == AttachmentType.NotesFile
                            || attachment.Type == AttachmentType.ExternalFile)
                        {
                            var name = FileNameSanitizer.Sanitize(attachment.Name, false, true);
                            var location = FileNameSanitizer.Sanitize(attachment.Location, true, true);

                            if (name != attachment.Name || location != attachment.Location)
                            {
                                _logger.Log(
                                    ExchangeLogLevel.Warn,
                                    job,
                                    DecodeString("\u007FQK.(3>0\u0002L\u001A\u0016ííè÷ñ\u0084ÍÛÕ¥©¯¸¹ÃÈ", "oÎ)Å\u0098")
                                     + attachment.Name + DecodeString("(1ovRE\u0014\u0019", "Ëp\u0084IBÖ³=\ró#\u008A\u00AD")
                                     + name + DecodeString("\r\u0018", ""));

                                attachment.Name = name;
                                attachment.Location = location;
                            }
                        }
                    }

                    onRecord(record.Entity);

                    try
                    {
                        // Modification log values are cut to their first 1024 characters. For
                        // example, a 1500-character OldValue keeps characters 0 to 1023.
                        if (record.Entity is ModificationLogEntry entry)
                        {
                            // Some exported databases contain values over 1024 characters.

                            if (entry.OldValue?.Length > 1024)
                                entry.OldValue = entry.OldValue[..1024];

                            if (entry.NewValue?.Length > 1024)
                                entry.NewValue = entry.NewValue[..1024];
                        }

                        // IsNew selects Insert; otherwise the stored row is updated in place.
                        if (record.IsNew)
                        {
                            if (insertedIds.Contains(record.Entity.Id))
                            {
                                _logger.Log(
                                    ExchangeLogLevel.Warn,
                                    job,
                                    DecodeString("", "") + $"{record.Entity.Id}" + DecodeString("\r\u0018", "®úÚª\u00AD(ÃþF\u008A"));
                            }
                            else
                            {
                                connection.Insert(record.Entity);

                                // Beyond MaxTrackedNewIds entries, inserted IDs are no longer
                                // remembered for the duplicate check.
                                if (insertedIds.Count < MaxTrackedNewIds)
                                    insertedIds.Add(record.Entity.Id);
                            }
                        }
                        else
                        {
                            connection.Update(record.Entity, false, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Log(
                            ExchangeLogLevel.Error,
                            job,
                            DecodeString("¿p{\u007Fe>LB@_3<&8:D\u0004\0Yõ÷êôèÊÄÖ\u0098Ú¨¹½¯\u009BÉ", "\u009COï\u001F!3S+Ôt/fPS\u001D") + $"{record.Entity}" +
                            DecodeString("ËßÙ", "") + $"{record.Entity.Id}" +
                            DecodeString("Z[ËúÞòé\u009F\u008C", "|TË×TëU\u008BsQ") + $"{record.IsNew}" +
                            DecodeString("\u0084", "") + $"{ex}");

                        onFailed(record.Entity);
                    }

                    // The count includes records whose insert or update failed.
                    count++;

                    // Commits when the remainder is 49,999, which is after records 49,999, 99,999
                    // and so on. The finally block commits whatever remains.
                    if (count % CommitInterval == CommitInterval - 1)
                    {
                        // Make sure we don't fill up memory before committing

                        connection.Commit();
                    }
                }
            }
            finally
            {
                // Runs after a normal finish and after an exception, so bulk mode is always closed
                // and pending rows are committed.
                connection.EndBulkImport();
                connection.Commit();
            }
        }
    }
}
