/*
 * Imports a job's exchange data folder into a brain database. ImportData reads the header record,
 * then loads attachments, links, thoughts, calendar events and six kinds of internal records, each
 * file in its own transaction. It then applies tombstone deletions if asked and copies the
 * attachment files into the blob store. Every file goes through ImportEntities, which streams JSON
 * lines, cleans up attachment names, runs a per-entity callback and then inserts or updates each
 * record. The callbacks fill local sets and maps that later phases read, so the order of the
 * phases matters; ImportSyncPoints loads one more file in a separate call.
 */
namespace WelreLio.Core.Exchange
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Newtonsoft.Json;
    using WelreLio.Core.Data;
    using WelreLio.Core.Files;
    using WelreLio.Core.Model;

    /// <summary>
    /// Keeps no per-import state in fields: every collection an import builds is a local of
    /// ImportData, and the fields hold only the injected services.
    /// </summary>
    public class DataExchangeImporter
    {
        private readonly IProductInfo _product;
        private readonly ICoreBlobStore _blobStore;
        private readonly IExchangeFileSystem _exchangeFileSystem;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly INativeCoreUtilities _nativeCoreUtilities;
        private readonly IDataExchangeLogger _logger;

        /// <summary>
        /// Number of processed records between two debug progress lines in ImportEntities; for
        /// example, rows 5000, 10000 and 15000 are logged.
        /// </summary>
        private const int ProgressLogInterval = 5000;
        /// <summary>
        /// Number of moved attachments between forced garbage collections in the attachment move
        /// loop; because the check is modulo, the first attachment (count 0) also triggers a
        /// collection.
        /// </summary>
        private const int GarbageCollectInterval = 10000;

        public DataExchangeImporter(
            IProductInfo product, 
            ICoreBlobStore blobStore, 
            IExchangeFileSystem exchangeFileSystem, 
            IBrainFilePathResolverFactory brainFilePathResolverFactory, 
            IBrainDataConnectionManager conn, 
            INativeCoreUtilities nativeCoreUtilities,
            IDataExchangeLoggerProvider logProvider)
        {
            this._product = product;
            this._blobStore = blobStore;
            this._exchangeFileSystem = exchangeFileSystem;
            this._filePathResolverFactory = brainFilePathResolverFactory;
            this._connectionManager = conn;
            this._nativeCoreUtilities = nativeCoreUtilities;
            // The logger is created once here, with a name built by Decode, and is shared by every
            // import this instance runs.
            this._logger = logProvider.CreateLogger(Decode("5\0\n4\u000Fåâü·ãÈÜÐ\u0092\u0087«¥¹\u009A\u009E\u008E\u009C\u009Ammt6UUBZr/9?%*\0\u001E", "~gG4\u0081"));
        }

        /// <summary>
        /// Runs the full import for one job and returns the ids of the thoughts that own imported
        /// attachments; progressAction receives the job id, phase kind, estimated total and running
        /// count, and errorAction receives each entity whose insert or update threw.
        /// </summary>
        public DataExchangeImportResult ImportData(
            IDataExchangeJob job, 
            bool applyDeletions, 
            IImportChangeTracker changeTracker,
            CancellationToken? cancelToken, 
            Action<Guid, DataExchangeBlockKind, int, int> progressAction, 
            Action<BrainEntity> errorAction)
        {
            // All exchange files for the job are resolved relative to this folder, and so are the
            // attachment source files in the move phase.
            var dataFolder = this._exchangeFileSystem.GetDataFolder(job.Id);

            ExchangeFile exchangeFile;
            // Only the first line of the header file is parsed as the ExchangeFile; its format
            // version and per-attachment file states drive the move decisions below.
            using (var sr = new StreamReader(Path.Combine(dataFolder, ExchangeFileNames.HeaderFile), ExchangeFileNames.FileEncoding))
            {
                var first = sr.ReadLine();
                exchangeFile = JsonConvert.DeserializeObject<ExchangeFile>(first);
            }

            this._logger.Log(
                DataExchangeLogLevel.Info, 
                job, 
                Decode("", "\u0016ù\u000B#àc³.¨") + string.Format("{0}", exchangeFile.BrainId) + Decode("BA5\u000F\u001DííýýÄ\u0088éÙÏ©ª¦ù", "") + string.Format("{0}", exchangeFile.ExchangeFormatVersion) + Decode("\u008B", "EÃET+·NiÂ\u0019{\u0017\u0090z"),
                52);

            // importedIds collects the id of every entity loaded from the data files except
            // tombstones; it is used later to find tombstones that an import has overridden.
            var importedIds = new HashSet<Guid>();
            var thoughtsWithAttachments = new HashSet<Guid>();
            var attachmentsToMove = new List<Attachment>();
            var attachmentFolderSources = new HashSet<Guid>();
            // thoughtTypes maps a thought id (ThoughtIdB of a type link) to its type thought
            // (ThoughtIdA); it is filled while links load and read while thoughts load, which is
            // why links are imported before thoughts.
            var thoughtTypes = new Dictionary<Guid, Guid>();

            var attachmentCount = 0;
            // The total is the number of newline characters in the file, so it equals the record
            // count only when each JSON record sits on its own newline-terminated line.
            var attachmentTotal = WelreLio.Sys.FileUtilities.CountCharacter('\n', Path.Combine(dataFolder, ExchangeFileNames.AttachmentsFile));
            // Each entity file is committed in its own transaction, so a failure or cancellation
            // in a later phase leaves the earlier phases committed.
            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                this.ImportEntities<Attachment>(
                    job, 
                    Path.Combine(dataFolder, ExchangeFileNames.AttachmentsFile), 
                    importedIds, 
                    tran, 
                    cancelToken, 
                    errorAction, 
                    attachment =>
                    {
                        // The callbacks run before the entity is written, so any change they make
                        // to the entity is what gets stored, and an exception they throw is not
                        // caught by ImportEntities and ends the import.
                        if (attachment.SourceType == AttachmentSourceType.Thought)
                        {
                            thoughtsWithAttachments.Add(attachment.SourceId);
                        }
                        if (attachment.SourceType == AttachmentSourceType.Thought)
                        {
                            changeTracker?.ThoughtsChanged(new[] { attachment.SourceId });
                        }
                        else if (attachment.SourceType == AttachmentSourceType.Link)
                        {
                            changeTracker?.LinksChanged(new[] { attachment.SourceId });
                        }
                        if (attachment.IsIcon)
                        {
                            changeTracker?.IconChanged(attachment.SourceId, true);
                        }
                        changeTracker?.AttachmentsChanged(new[] { attachment.Id });

                        bool needsMove;
                        // An attachment is queued for the file move when it is an internal file
                        // the export actually carries, or when it is an internal or notes folder;
                        // all other attachment types only get their database row.
                        if (attachment.IsInternalFile)
                        {
                            // Before exchange format 4 there is no per-attachment file state, so
                            // every internal file is assumed to be present in the data folder.
                            if (exchangeFile.ExchangeFormatVersion < 4)
                            {
                                needsMove = true;
                            }
                            else
                            {
                                // From format 4 on, the header must have an entry for every
                                // internal-file attachment, because the dictionary indexer throws
                                // KeyNotFoundException for a missing id and that exception escapes
                                // the callback.
                                needsMove = exchangeFile.AttachmentFileStates[attachment.Id] == AttachmentFileState.Included;
                            }
                        }
                        else if (attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.NotesFolder)
                        {
                            needsMove = true;
                        }
                        else
                        {
                            needsMove = false;
                        }

                        if (needsMove)
                        {
                            attachmentsToMove.Add(attachment);
                            // Source folders are collected only for desktop brains that already
                            // exist, so that watching can be switched off while their attachment
                            // files change.
                            if (this._product.Platform == ProductPlatform.Desktop && !job.Brain.IsNew)
                            {
                                attachmentFolderSources.Add(attachment.SourceId);
                            }
                        }

                        attachmentCount++;
                        progressAction.Invoke(job.Id, DataExchangeBlockKind.InsertingAttachments,
                            attachmentTotal,
                            attachmentCount);
                    });

                tran.Commit();
            }

            var linkCount = 0;
            var linkTotal = WelreLio.Sys.FileUtilities.CountCharacter('\n', Path.Combine(dataFolder, ExchangeFileNames.LinksFile));
            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                this.ImportEntities<Link>(
                    job, 
                    Path.Combine(dataFolder, ExchangeFileNames.LinksFile), 
                    importedIds, 
                    tran, 
                    cancelToken, 
                    errorAction, 
                    link =>
                    {
                        changeTracker?.ThoughtsChanged(new[] { link.ThoughtIdA, link.ThoughtIdB });
                        if (link.Kind == LinkKind.TypeLink)
                        {
                            changeTracker?.TypesChanged();
                        }
                        // Both TypeOf and SuperTypeOf links record ThoughtIdA as the type of
                        // ThoughtIdB; if several such links name the same ThoughtIdB, the last one
                        // read wins.
                        if (link.Meaning == LinkMeaning.TypeOf ||
                            link.Meaning == LinkMeaning.SuperTypeOf)
                        {
                            thoughtTypes[link.ThoughtIdB] = link.ThoughtIdA;
                        }
                        // Root links are recognised by comparing ThoughtIdA with the root thought
                        // id derived from the brain id.
                        if (link.ThoughtIdA == SystemThoughtIds.GetRootThoughtId(job.BrainId))
                        {
                            changeTracker?.RootLinksChanged();
                        }

                        linkCount++;
                        progressAction.Invoke(job.Id, DataExchangeBlockKind.InsertingLinks,
                            linkTotal,
                            linkCount);
                    });

                tran.Commit();
            }

            var thoughtCount = 0;
            var thoughtTotal = WelreLio.Sys.FileUtilities.CountCharacter('\n', Path.Combine(dataFolder, ExchangeFileNames.ThoughtsFile));
            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                this.ImportEntities<Thought>(
                    job, 
                    Path.Combine(dataFolder, ExchangeFileNames.ThoughtsFile), 
                    importedIds, 
                    tran,
                    cancelToken, 
                    errorAction, 
                    thought =>
                    {
                        changeTracker?.ThoughtsChanged(new[] { thought.Id });
                        if (thought.Kind == ThoughtKind.Type)
                        {
                            changeTracker?.TypesChanged();
                        }
                        if (thought.Kind == ThoughtKind.Tag)
                        {
                            changeTracker?.TagsChanged();
                        }
                        // Overrides the imported TypeId only for thoughts that a type link in this
                        // import pointed at; other thoughts keep the TypeId from their record.
                        if (thoughtTypes.ContainsKey(thought.Id))
                        {
                            thought.TypeId = thoughtTypes[thought.Id];
                        }

                        thoughtCount++;
                        progressAction.Invoke(
                            job.Id, 
                            DataExchangeBlockKind.InsertingThoughts,
                            thoughtTotal,
                            thoughtCount);
                    });

                tran.Commit();
            }

            var calendarEventCount = 0;
            var calendarEventTotal = WelreLio.Sys.FileUtilities.CountCharacter('\n', Path.Combine(dataFolder, ExchangeFileNames.CalendarEventsFile));
            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                this.ImportEntities<CalendarEvent>(
                    job, 
                    Path.Combine(dataFolder, ExchangeFileNames.CalendarEventsFile), 
                    importedIds, 
                    tran, 
                    cancelToken, 
                    errorAction, 
                    calendarEvent =>
                    {
                        changeTracker?.CalendarEventsChanged(new[] { calendarEvent.Id });
                        calendarEventCount++;
                        progressAction.Invoke(
                            job.Id, 
                            DataExchangeBlockKind.InsertingCalendarEvents,
                            calendarEventTotal,
                            calendarEventCount);
                    });

                tran.Commit();
            }

            // Cancellation is checked here between phases in addition to the per-record checks
            // inside ImportEntities.
            cancelToken?.ThrowIfCancellationRequested();

            var internalCount = 0;
            // The six internal files share one total and one running count, so the
            // InsertingInternalItems progress climbs across all of them instead of restarting for
            // each file.
            var internalTotal = 0;

            var settingsFile = Path.Combine(dataFolder, ExchangeFileNames.SettingsFile);
            internalTotal += WelreLio.Sys.FileUtilities.CountCharacter('\n', settingsFile);
            var modificationsFile = Path.Combine(dataFolder, ExchangeFileNames.ModificationsFile);
            internalTotal += WelreLio.Sys.FileUtilities.CountCharacter('\n', modificationsFile);
            var usageRecordsFile = Path.Combine(dataFolder, ExchangeFileNames.UsageRecordsFile);
            internalTotal += WelreLio.Sys.FileUtilities.CountCharacter('\n', usageRecordsFile);
            var tombstonesFile = Path.Combine(dataFolder, ExchangeFileNames.TombstonesFile);
            internalTotal += WelreLio.Sys.FileUtilities.CountCharacter('\n', tombstonesFile);
            var viewStatesFile = Path.Combine(dataFolder, ExchangeFileNames.ViewStatesFile);
            internalTotal += WelreLio.Sys.FileUtilities.CountCharacter('\n', viewStatesFile);
            var bookmarksFile = Path.Combine(dataFolder, ExchangeFileNames.BookmarksFile);
            internalTotal += WelreLio.Sys.FileUtilities.CountCharacter('\n', bookmarksFile);

            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                this.ImportEntities<BrainSetting>(
                    job, 
                    settingsFile, 
                    importedIds, 
                    tran, 
                    cancelToken, 
                    errorAction, 
                    setting =>
                {
                    changeTracker?.SettingsChanged();
                    // Any setting triggers SettingsChanged, and the wallpaper location setting
                    // also triggers WallpaperChanged.
                    if (setting.GetKey() == BrainSettingKey.WallpaperImageLocation)
                    {
                        changeTracker?.WallpaperChanged();
                    }
                    internalCount++;
                    progressAction.Invoke(
                        job.Id, 
                        DataExchangeBlockKind.InsertingInternalItems,
                        internalTotal,
                        internalCount);
                });

                tran.Commit();
            }

            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                this.ImportEntities<Modification>(
                    job, 
                    modificationsFile, 
                    importedIds, 
                    tran, 
                    cancelToken, 
                    errorAction, 
                    modification =>
                    {
                        internalCount++;
                        progressAction.Invoke(
                            job.Id,
                            DataExchangeBlockKind.InsertingInternalItems,
                            internalTotal,
                            internalCount);
                    });

                tran.Commit();
            }

            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                this.ImportEntities<UsageRecord>(
                    job, 
                    usageRecordsFile, 
                    importedIds, 
                    tran, 
                    cancelToken, 
                    errorAction, 
                    usageRecord =>
                    {
                        internalCount++;
                        progressAction.Invoke(
                            job.Id, 
                            DataExchangeBlockKind.InsertingInternalItems,
                            internalTotal,
                            internalCount);
                    });

                tran.Commit();
            }

            // Imported tombstones are kept in memory so that the deletion step can act on them
            // after they are stored.
            var tombstones = new List<Tombstone>();
            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                // Null is passed for importedIds so that tombstone ids never enter the set that is
                // later used to look up overridden tombstones.
                this.ImportEntities<Tombstone>(
                    job, 
                    tombstonesFile, 
                    null, 
                    tran, 
                    cancelToken, 
                    errorAction, 
                    tombstone =>
                    {
                        tombstones.Add(tombstone);
                        changeTracker?.TombstoneImported(tombstone);
                        internalCount++;
                        progressAction.Invoke(
                            job.Id,
                            DataExchangeBlockKind.InsertingInternalItems,
                            internalTotal,
                            internalCount);
                    });
                tran.Commit();
            }

            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                this.ImportEntities<ViewState>(
                    job, 
                    viewStatesFile, 
                    importedIds, 
                    tran, 
                    cancelToken, 
                    errorAction, 
                    viewState =>
                    {
                        internalCount++;
                        progressAction.Invoke(
                            job.Id, 
                            DataExchangeBlockKind.InsertingInternalItems,
                            internalTotal,
                            internalCount);
                    });

                tran.Commit();
            }

            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                this.ImportEntities<Bookmark>(
                    job, 
                    bookmarksFile, 
                    importedIds, 
                    tran, 
                    cancelToken, 
                    errorAction, 
                    bookmark =>
                    {
                        internalCount++;
                        progressAction.Invoke(
                            job.Id,
                            DataExchangeBlockKind.InsertingInternalItems,
                            internalTotal,
                            internalCount);
                    });

                tran.Commit();
            }

            // Disables directory watching on the collected attachment folders before deletions and
            // file copies touch them; it is switched back on at the end of the import.
            if (this._product.Platform == ProductPlatform.Desktop)
            {
                this.SetAttachmentFolderWatching(job.Brain, attachmentFolderSources, false);
            }

            // When applyDeletions is false, imported tombstones are stored but nothing they name
            // is deleted.
            if (applyDeletions)
            {
                IEnumerable<Guid> deletedThoughtIds;
                IEnumerable<Guid> deletedLinkIds;
                IEnumerable<Guid> deletedAttachmentIds;
                IEnumerable<Guid> deletedBookmarkIds;
                List<Attachment> deletedAttachments;

                using (var tran = this._connectionManager.BeginTransaction(job.Brain))
                {
                    // Tombstones are looked up using the ids of everything imported in this run,
                    // and the ones returned are deleted so that stale tombstones do not remain for
                    // entities that the import has just written.
                    var tombstoneIds = new HashSet<Guid>(tran.GetIds<Tombstone>(importedIds));
                    foreach (var tombstoneId in tombstoneIds)
                    {
                        this._logger.Log(
                            DataExchangeLogLevel.Debug, 
                            job, 
                            Decode("", "JØÍ§") + string.Format("{0}", tombstoneId),
                            337);
                    }
                    tran.Delete<Tombstone>(tombstoneIds);
                    tran.Commit();
                }

                // These queries are lazy and are evaluated when the Delete calls below enumerate
                // them, filtering the imported tombstones by type.
                deletedThoughtIds = tombstones
                    .Where(tombstone => tombstone.Type == TombstoneType.Thought)
                    .Select(tombstone => tombstone.Id);
                deletedLinkIds = tombstones
                    .Where(tombstone => tombstone.Type == TombstoneType.Link)
                    .Select(tombstone => tombstone.Id);
                deletedAttachmentIds = tombstones
                    .Where(tombstone => tombstone.Type == TombstoneType.Attachment)
                    .Select(tombstone => tombstone.Id);
                deletedBookmarkIds = tombstones
                    .Where(tombstone => tombstone.Type == TombstoneType.Bookmark)
                    .Select(tombstone => tombstone.Id);

                using (var tran = this._connectionManager.BeginTransaction(job.Brain))
                {
                    // The attachment rows are read before their deletion in the same transaction,
                    // because their source ids and blob data are still needed after the rows are
                    // gone.
                    deletedAttachments = tran.GetByIds<Attachment>(new HashSet<Guid>(deletedAttachmentIds));
                    tran.Delete<Thought>(deletedThoughtIds);
                    tran.Delete<Link>(deletedLinkIds);
                    tran.Delete<Attachment>(deletedAttachmentIds);
                    tran.Delete<Bookmark>(deletedBookmarkIds);
                    tran.Commit();
                }

                // The source folders of deleted attachments join the watched set, and watching is
                // switched off for the whole set again so that those folders are also quiet while
                // their blobs are removed.
                if (this._product.Platform == ProductPlatform.Desktop)
                {
                    foreach (var deletedAttachment in deletedAttachments)
                    {
                        attachmentFolderSources.Add(deletedAttachment.SourceId);
                    }
                    this.SetAttachmentFolderWatching(job.Brain, attachmentFolderSources, false);
                }

                // Blob data is removed only after the deletion transaction has committed.
                this._blobStore.DeleteAttachments(job.Brain, new HashSet<Attachment>(deletedAttachments));
            }

            // This resolver points at the data folder, so attachment paths here are the exported
            // copies rather than the brain's own attachment locations.
            var pathResolver = this._filePathResolverFactory.CreateResolverForFolder(dataFolder);
            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                var movedCount = 0;
                // movedPaths guards against two queued attachments resolving to the same exported
                // file; the second one is logged as a warning and skipped, and it does not advance
                // movedCount.
                var movedPaths = new HashSet<string>();
                foreach (var attachment in attachmentsToMove)
                {
                    cancelToken?.ThrowIfCancellationRequested();

                    var attachmentPath = pathResolver.GetAttachmentPath(attachment);
                    if (movedPaths.Contains(attachmentPath))
                    {
                        this._logger.Log(
                            DataExchangeLogLevel.Warn, 
                            job, 
                            Decode("Ãü÷ÕÜÚÔ¦è¬¹\u00AD\u009DË\u009D\u009F!lzfqMHSM%g(<0\u0006J\u0010\u000C\u000BçîüöÇÇÄ\u0097", "2A°l'ÙJ") + string.Format("{0}", attachment.Id) + Decode("á\u0093", "'&Y\u001BâÖ\u008B\u0016") + attachmentPath + Decode("\u0088", "\u00AD\u00152à\u0097zÇé<ÖÆí\u0091"),
                            393);
                    }
                    else
                    {
                        movedPaths.Add(attachmentPath);

                        // Forces a collection before attachment 0, 10000, 20000 and so on;
                        // movedCount only grows for non-duplicate attachments, so skipped
                        // duplicates do not shift the schedule.
                        if (movedCount % GarbageCollectInterval == 0)
                        {
                            this._logger.Log(
                                DataExchangeLogLevel.Debug, 
                                job, 
                                Decode("ðÒ¶¨»·\u0087Ç©¶Üe\u007F2xTSOVT./?,eF", "") + string.Format("{0}", movedCount) + Decode("Þ)-", "\u000B¸(\u0013À|à\u009B2") + string.Format("{0}", attachmentsToMove.Count) + Decode("&", "ÊÚ\u008EÓU"),
                                405);
                            GC.Collect();
                        }

                        // Progress is reported and logged before attachment 0, 100, 200 and so on,
                        // so the last report can lag the true count by up to 99.
                        if (movedCount % 100 == 0)
                        {
                            progressAction.Invoke(job.Id, 
                                DataExchangeBlockKind.MovingAttachments,
                                attachmentsToMove.Count,
                                movedCount);
                            this._logger.Log(
                                DataExchangeLogLevel.Debug, 
                                job, 
                                Decode("", "\u0093\u0095ÍbætT÷") + string.Format("{0}", movedCount) + Decode("Û,*", "è\u0095ß\u009D") + string.Format("{0}", attachmentsToMove.Count) + Decode("ª", ""),
                                411);
                        }

                        try
                        {
                            // Folder attachments are handed to the blob store without opening any
                            // source file; only file attachments are streamed from the data
                            // folder.
                            if (attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.NotesFolder)
                            {
                                this._blobStore.StoreAttachmentFolder(job.Brain, attachment);
                            }
                            else
                            {
                                using (var stream = File.OpenRead(attachmentPath))
                                {
                                    var result = this._blobStore.StoreAttachment(
                                        job.Brain,
                                        attachment,
                                        stream,
                                        true);

                                    // A failed store result is only logged with its first error,
                                    // and the loop goes on to the length check and to the next
                                    // attachment.
                                    if (!result.IsSuccess())
                                    {
                                        this._logger.Log(
                                            DataExchangeLogLevel.Error,
                                            job,
                                            Decode("", "ö[\"\u0012°ºÀN") + result.Errors[0] + Decode("\u009F", ""),
                                            421);
                                    }
                                }

                                // We need to store the actual length...
                                var actualLength = new FileInfo(attachmentPath).Length;
                                // The stored DataLength is corrected to the exported file's real
                                // size, and the row is updated only when the two differ, inside
                                // the move transaction.
                                if (actualLength != attachment.DataLength)
                                {
                                    attachment.DataLength = actualLength;
                                    tran.Update<Attachment>(attachment, false, true, false);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception while copying one attachment is logged with its path,
                            // recorded length and exception, and does not stop the loop.
                            this._logger.Log(
                                DataExchangeLogLevel.Error, 
                                job, 
                                Decode("", "") + attachmentPath + Decode("", "") + string.Format("{0}", attachment.DataLength) + Decode("8)", "ât}-\u0080Ú") + string.Format("{0}", ex),
                                434);
                        }

                        // Counts attempted moves, including ones that failed, so progress still
                        // advances past broken files.
                        movedCount++;
                    }
                }

                tran.Commit();
            }

            // Watching is switched back on for every collected folder, including the folders of
            // deleted attachments.
            if (this._product.Platform == ProductPlatform.Desktop)
            {
                this.SetAttachmentFolderWatching(job.Brain, attachmentFolderSources, true);
            }

            // Returns the distinct ids of thoughts that own at least one imported attachment,
            // whether or not the attachment file was moved.
            return new DataExchangeImportResult(thoughtsWithAttachments.ToList());
        }

        /// <summary>
        /// Loads the sync point file of a job in one transaction, without cancellation support;
        /// unlike ImportData it adds no ids to any imported set.
        /// </summary>
        public void ImportSyncPoints(
            IDataExchangeJob job, 
            Action<Guid, DataExchangeBlockKind, int, int> progressAction, 
            Action<BrainEntity> errorAction)
        {
            int r;
            var count = 0;
            using (var tran = this._connectionManager.BeginTransaction(job.Brain))
            {
                var f = Path.Combine(
                    this._exchangeFileSystem.GetDataFolder(job.Id), ExchangeFileNames.SyncPointsFile);
                // A missing sync point file is treated as a warning, not an error: the method
                // returns before Commit, so the opened transaction is disposed with nothing
                // written.
                if (!File.Exists(f))
                {
                    this._logger.Log(DataExchangeLogLevel.Warn, job, Decode("", ""),
                        460);
                    return;
                }
                // The newline count becomes the total for every progress call, and the lambda
                // captures it together with count.
                r = WelreLio.Sys.FileUtilities.CountCharacter('\n', f);

                this.ImportEntities<SyncPoint>(
                    job, 
                    f, 
                    null, 
                    tran, 
                    null, 
                    errorAction, 
                    syncPoint =>
                    {
                        count++;
                        progressAction.Invoke(
                            job.Id, 
                            DataExchangeBlockKind.InsertingSyncPoints,
                            r,
                            count);
                    });

                tran.Commit();
            }
        }

        /// <summary>
        /// Turns an encoded literal back into text: each character is XORed with (seed + 7 × index)
        /// mod 255, where the seed is the sum of the key's first four character codes truncated to
        /// a char; for example, with seed 300 the character at index 2 is XORed with (300 + 14) mod
        /// 255 = 59.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum wraps at 65536 when cast to char, and the mod 255 below keeps every mask
            // within 0 to 254, so only the low bits of each character change.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }

        /// <summary>
        /// Switches native directory watching on or off for the attachment folder of each given
        /// source in the brain; sources whose folder does not exist on disk are skipped.
        /// </summary>
        private void SetAttachmentFolderWatching(IBrainInfo brain, HashSet<Guid> sourceIds, bool enabled)
        {
            var resolver = this._filePathResolverFactory.CreateResolver(brain);
            foreach (var sourceId in sourceIds)
            {
                var folder = resolver.GetAttachmentFolder(sourceId);
                if (Directory.Exists(folder))
                {
                    this._nativeCoreUtilities.SetDirectoryWatching(folder, enabled);
                }
            }
        }

        /// <summary>
        /// Streams one JSON-lines file of ExchangeRecord&lt;T&gt;, fixing attachment names,
        /// truncating long modification values and running entityAction before inserting new
        /// records or updating existing ones; write errors are logged and reported per record,
        /// while cancellation and callback exceptions escape to the caller.
        /// </summary>
        private void ImportEntities<T>(
            IDataExchangeJob job, 
            string filePath, 
            HashSet<Guid> importedIds, 
            IBrainTransaction tran, 
            CancellationToken? cancelToken, 
            Action<T> errorAction, 
            Action<T> entityAction) 
                where T : BrainEntity, new()
        {
            var row = 0;
            var name = typeof(T).Name;

            // The newline count serves only as the denominator for the percentage in the progress
            // log.
            var allLines = WelreLio.Sys.FileUtilities.CountCharacter('\n', filePath);

            // Records are read one at a time, so a large file is never fully held in memory by
            // this loop.
            foreach (var record in JsonLineReader.ReadAll<ExchangeRecord<T>>(filePath))
            {
                cancelToken?.ThrowIfCancellationRequested();
                // The id is added before the write, so it stays in the set even if the insert or
                // update below fails.
                importedIds?.Add(record.Entity.Id);

                if (record.Entity is Attachment)
                {
                    var attachment = record.Entity as Attachment;
                    // Only these four attachment types carry file-system names and locations;
                    // other types keep their name and location as imported.
                    if (attachment.Type == AttachmentType.ExternalFile ||
                        attachment.Type == AttachmentType.InternalFolder ||
                        attachment.Type == AttachmentType.NotesFolder ||
                        attachment.Type == AttachmentType.ExternalFolder)
                    {
                        // We need to patch names/locations if required
                        var sanitizedName = WelreLio.Sys.PathUtilities.Sanitize(attachment.Name, false, true);
                        var sanitizedLocation = WelreLio.Sys.PathUtilities.Sanitize(attachment.Location, true, true);

                        if (sanitizedName != attachment.Name ||
                            sanitizedLocation != attachment.Location)
                        {
                            this._logger.Log(
                                DataExchangeLogLevel.Warn, 
                                job, 
                                Decode("", "â£Ú\u009CB¹Y\u0007\u0083ÛXg°") + attachment.Name + Decode("X¡ÿæâõ\u0084\u0089", "Z@\u0013Ì\u001FÀÈ") + sanitizedName + Decode("mx", ""), 
                                527);
                            attachment.Name = sanitizedName;
                            attachment.Location = sanitizedLocation;
                        }
                    }
                }

                // Called outside the try block: an exception thrown by the callback is not
                // reported through errorAction and ends the whole import.
                entityAction.Invoke(record.Entity);

                try
                {
                    if (record.Entity is Modification)
                    {
                        // Values might be too long for the receiving row
                        var modification = record.Entity as Modification;
                        // Old and new values are cut to their first 1024 characters; null values
                        // are left as they are.
                        if (modification.OldValue != null && modification.OldValue.Length > 1024)
                            modification.OldValue = modification.OldValue.Substring(0, 1024);
                        if (modification.NewValue != null && modification.NewValue.Length > 1024)
                            modification.NewValue = modification.NewValue.Substring(0, 1024);
                    }

                    // IsNew comes from the exchange record and chooses an insert or an update; an
                    // insert of an existing id or an update of a missing one surfaces, if it
                    // throws, in the catch below.
                    if (record.IsNew)
                    {
                        tran.Insert<T>(record.Entity);
                    }
                    else
                    {
                        tran.Update<T>(
                            record.Entity, 
                            false, 
                            true, 
                            false);
                    }
                }
                catch (Exception ex)
                {
                    // A failed write is logged with the entity, its id, its IsNew flag and the
                    // exception, and the loop continues with the next record.
                    this._logger.Log(
                        DataExchangeLogLevel.Error, 
                        job, 
                        Decode("¤\u009A\u009D\u0099\u008F%e}iDZ[_S#k=+@\u0012\u001E\u0011\u001D÷ãÿÿ¿ÃÃÀÒ¶°ð", "\u000Cü\tÏæ½\rÑs¢\u009A") + string.Format("{0}", record.Entity) + Decode("äæò", "Ú\u000E,¯\u0088ÙY") + string.Format("{0}", record.Entity.Id) + Decode("ôÁ¡\u009C¸\u0098r63", "") + string.Format("{0}", record.IsNew) + Decode("h", "") + string.Format("{0}", ex),
                        559);
                    // The Action<BrainEntity> supplied by ImportData binds to this Action<T>
                    // parameter through delegate contravariance.
                    errorAction.Invoke(record.Entity);
                }

                row++;
                if (row % ProgressLogInterval == 0)
                {
                    // Decimal arithmetic avoids integer truncation before scaling; for example,
                    // row 5000 of 20000 lines gives 5000 / 20000 × 100 = 25.
                    var percent = (int)(((decimal)row) / (decimal)allLines * 100);
                    this._logger.Log(
                        DataExchangeLogLevel.Debug, 
                        job, 
                        Decode("ÌâàÿÓÜÊÒ\u009D", "") + string.Format("{0:#,#}", row) + Decode("\u008DÛÝâ", "") + string.Format(
                            "{0:#,#}", allLines) + Decode("ïþ", "") + string.Format("{0}", percent) + Decode("âçõ", "£üµqq\u008E") +
                        name + Decode("<LH[]\\2>z", "DeÌ¥ª´ü²Þ\u008AÂM1"),
                        570);
                }
            }

            // Logs the type name and the number of records processed, counting records whose write
            // failed.
            this._logger.Log(
                DataExchangeLogLevel.Info, 
                job,
                Decode("aG[U0\"4<\u007F", "ëj\u0005Ë÷½«Ú") + name + Decode("", "ìsßp\u0089õ") + string.Format("{0:#,0}", row), 
                574);
        }
    }
}
