/*
 * Imports a staged exchange package into a brain's database and blob store. ImportData reads the
 * header, then streams each JSON-lines entity file through ImportEntities in a fixed order:
 * attachments, links, thoughts, calendar events, then internal items. Per-entity callbacks record
 * changes in the tracker, collect attachments whose content must be copied, and carry type links
 * over to thoughts. A full import then prunes deletion records and applies the imported deletions,
 * after which staged attachment content is copied into the blob store. On Windows, thought folder
 * attributes are set around these steps; ImportSyncPoints imports sync points separately, and log
 * text is produced by Unscramble.
 */
namespace WelreLio.Core.DataExchange
{
    //--------------------------------------------------------------------------------

    public class BrainDataImporter
    {
        //----------------------------------------------------------------------------

        private const int ProgressLogInterval = 5000;
        /// <summary>
        /// ImportEntities calls SaveChanges whenever the processed count modulo this value equals
        /// this value minus one, so at 49,999, 99,999 and so on, as well as once at the end.
        /// </summary>
        private const int SaveBatchSize = 50000;
        /// <summary>
        /// In the attachment move loop, a forced garbage collection runs whenever the moved count
        /// is a multiple of this value. That includes the very first attachment, where the count is
        /// 0.
        /// </summary>
        private const int GcInterval = 10000;
        /// <summary>
        /// This caps how many new ids ImportEntities remembers per file for duplicate detection.
        /// Once the set holds 500,000 ids, later inserted ids are not recorded, so a repeat of one
        /// of them is inserted again instead of being reported.
        /// </summary>
        private const int MaxTrackedNewIds = 500000;

        /// <summary>
        /// These dependencies are injected once and only read afterwards. Each import pass opens
        /// and disposes its own connection through the connection manager rather than holding one
        /// open for the whole import.
        /// </summary>
        private readonly CorePlatformInfo _platformInfo;
        private readonly WelreLio.Core.Data.ICoreBlobStore _blobStore;
        private readonly WelreLio.Core.Data.ISyncDataStore _syncDataStore;
        private readonly WelreLio.Core.Files.IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly WelreLio.Core.Data.IBrainDataConnectionManager _connectionManager;
        private readonly INativeCoreUtilities _nativeUtilities;
        private readonly IDataExchangeLogger _logger;

        //----------------------------------------------------------------------------

        public BrainDataImporter(CorePlatformInfo platformInfo,
            WelreLio.Core.Data.ICoreBlobStore blobStore,
            WelreLio.Core.Data.ISyncDataStore syncDataStore,
            WelreLio.Core.Files.IBrainFilePathResolverFactory filePathResolverFactory,
            WelreLio.Core.Data.IBrainDataConnectionManager connectionManager,
            INativeCoreUtilities nativeUtilities,
            IDataExchangeLoggerProvider loggerProvider)
        {
            _platformInfo = platformInfo;
            _blobStore = blobStore;
            _syncDataStore = syncDataStore;
            _filePathResolverFactory = filePathResolverFactory;
            _connectionManager = connectionManager;
            _nativeUtilities = nativeUtilities;
            // The logger is obtained once per importer from the provider. The category name is
            // produced at run time by Unscramble instead of being written as a literal.
            _logger = loggerProvider.GetLogger(Unscramble("", ""));
        }

        //----------------------------------------------------------------------------

        public void LogProgress(IDataExchangeJob job,
            string itemName, int total, int current)
        {
            // Emits a debug line only on every 5,000th item, so a file of 12,000 records logs at
            // 5,000 and 10,000. Callers pre-increment their counter before calling, so current
            // starts at 1 and never hits 0 here.
            if (current % ProgressLogInterval == 0)
            {
                // The percentage is computed in double to avoid integer truncation. For example,
                // 10,000 of 25,000 gives 40.00, which is formatted with two decimals.
                double percent = current * 100d / total;

                _logger.Log(
                    WelreLio.Core.Model.ExchangeLogLevel.Debug,
                    job,
                    Unscramble("º\u0094qlbc{A\u000C", "\u0083ç\u007F\tôj9") + $"{current:N0}" +
                        Unscramble("\u0007AS\u001C", "[\u0084KûqýØ") + $"{total:N0}" +
                        Unscramble("ÒÑ", "0AÂ¾VÆ") + $"{percent:N2}" +
                        Unscramble("", "Fq\u0084m") + itemName +
                        Unscramble("", ""), 47);
            }

            // The last item of a file triggers one Info summary. This depends on the caller's
            // total matching the number of records actually passed to the callback.
            if (current == total)
            {
                string name = itemName;
                // When the item name contains a marker string, it is cut at the index found for a
                // marker and trimmed. Only the shortened name goes into the summary line.
                if (name.IndexOf(Unscramble("t", "")) != -1)
                {
                    name = name.Remove(name.IndexOf(
                        Unscramble("\u008D", ""))).Trim();
                }

                _logger.Log(
                    WelreLio.Core.Model.ExchangeLogLevel.Info,
                    job,
                    Unscramble("ÅãÿñìÎÈÐ\u009B", "+31ó\u0086,\u0086U©\u0008dÝDc") + name +
                        Unscramble("ÀÊÎ¼\u0092wn`mEC\u000E", "") + $"{current:N0}", 55);
            }
        }

        //----------------------------------------------------------------------------

        public ExchangeImportResult ImportData(IDataExchangeJob job,
            bool fullImport,
            ImportChangeTracker changeTracker,
            System.Nullable<System.Threading.CancellationToken> cancellationToken,
            System.Action<System.Guid,
                WelreLio.Core.Model.ImportStage, int, int>
                progress,
            System.Action<
                WelreLio.Core.Model.SyncEntity> onEntityError)
        {
            // The header is needed throughout the attachment pass. From format version 4 on, it
            // says whether each attachment's file content was included in the package.
            ExchangeHeader header;
            using (System.IO.StreamReader reader =
                _syncDataStore.OpenText(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.Header))
            {
                // Only the first line of the header file is read and deserialized, so the header
                // must be stored as a single line of JSON.
                string json = reader.ReadLine();
                header = Newtonsoft.Json.JsonConvert.DeserializeObject<ExchangeHeader>(json);
            }

            _logger.Log(
                WelreLio.Core.Model.ExchangeLogLevel.Info,
                job,
                Unscramble("", "F\u0019@¡Ö4Cq\u000C7") +
                    $"{header.BrainId}" +
                    Unscramble("÷ö\u00A0\u0094\u0090\u0092cgwr>cCAW <o", "") +
                    $"{header.ExchangeFormatVersion}" +
                    Unscramble("9", "^\u0016PK`|¬\n7"), 70);

            // Ids are only gathered for a full import, where they decide which existing deletion
            // records are stale. For an incremental import this stays null, and ImportEntities
            // then skips the tracking.
            System.Collections.Generic.HashSet<System.Guid> importedIds =
                fullImport ? new System.Collections.Generic.HashSet<System.Guid>() : null;

            // This collects the thought ids that received at least one attachment record. The set
            // removes duplicates, and it becomes the content of the returned ExchangeImportResult.
            System.Collections.Generic.HashSet<System.Guid> thoughtIdsWithAttachments =
                new System.Collections.Generic.HashSet<System.Guid>();

            // Attachments whose content or folder must be created in the blob store are gathered
            // here. They are only moved after every database pass has finished.
            System.Collections.Generic.List<
                WelreLio.Core.Model.Attachment>
                attachmentsToMove = new
                    System.Collections.Generic.List<
                        WelreLio.Core.Model.Attachment>();

            // On Windows, this holds the thought ids whose folders need their attributes updated
            // by UpdateThoughtFolders.
            System.Collections.Generic.HashSet<System.Guid> foldersToUpdate =
                new System.Collections.Generic.HashSet<System.Guid>();

            // Maps a thought id to its type's thought id, taken from InstanceOf and SubTypeOf
            // links. Links are imported before thoughts so the map is complete when thought
            // records are read; reversing that order would leave TypeId unset.
            System.Collections.Generic.Dictionary<System.Guid, System.Guid> typeIdsByThought =
                new System.Collections.Generic.Dictionary<System.Guid, System.Guid>();

            int attachmentCount = 0;
            // Totals come from the staged file's line count before importing. This assumes one
            // record per line, so progress reaches the total exactly when the last record is
            // handled.
            int attachmentTotal =
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.Attachments);

            // Each entity kind gets its own connection, disposed once that kind is done.
            // ImportEntities ends its batch and saves before returning, so disposal happens after
            // the data is committed.
            using (WelreLio.Core.Data.BrainDataConnection
                connection =
                    _connectionManager.OpenConnection(job
                        .Brain))
            {
                this.ImportEntities<
                    WelreLio.Core.Model.Attachment>(
                    job, ExchangeFileNames.Attachments, importedIds,
                    connection,
                    cancellationToken, onEntityError, (importedAttachment) =>
                    {
                        // This callback runs before the entity is inserted or updated, so it also
                        // runs for records whose database write later fails.
                        if (importedAttachment.SourceType ==
                            WelreLio.Core.Model.Attachment.
                                SourceKind.Thought)
                        {
                            thoughtIdsWithAttachments.Add(importedAttachment.SourceId);
                        }

                        if (importedAttachment.SourceType ==
                            WelreLio.Core.Model.Attachment.
                                SourceKind.Thought)
                        {
                            changeTracker?.AddThoughts(new System.Guid[]
                                {importedAttachment.SourceId});
                        }
                        else if (importedAttachment.SourceType ==
                                 WelreLio.Core.Model.Attachment.
                                     SourceKind.Link)
                        {
                            changeTracker?.AddLinks(new System.Guid[]
                                {importedAttachment.SourceId});
                        }

                        // Every attachment id is reported to the tracker. For attachments on
                        // thoughts or links, the owner id is reported as changed too.
                        changeTracker?.AddAttachments(new System.Guid[]{importedAttachment.Id});

                        // Notes attachments also mark their source's notes as changed. The second
                        // argument is passed as true.
                        if (importedAttachment.IsNotes)
                        {
                            changeTracker?.AddNotes(
                                new System.Nullable<System.Guid>(importedAttachment.SourceId), true);
                        }

                        // hasContent decides whether the attachment joins the move list.
                        // Attachments with internal content, and internal or notes folders,
                        // qualify; any other type has nothing in the staging area to copy.
                        bool hasContent;
                        if (importedAttachment.HasInternalContent)
                        {
                            // Packages from format version 4 on record whether each file was
                            // included. Older packages are assumed to always include internal
                            // content.
                            if (header.ExchangeFormatVersion >= 4)
                            {
                                // This looks up the attachment id in the header's file-state map.
                                // Only the Included state counts as having content to copy.
                                hasContent = header.AttachmentFileStates[
                                    importedAttachment.Id] ==
                                    WelreLio.Core.Model.AttachmentFileState
                                        .Included;
                            }
                            else
                            {
                                hasContent = true;
                            }
                        }
                        else if (importedAttachment.Type ==
                                 WelreLio.Core.Model.AttachmentType.InternalFolder
                                 || importedAttachment.Type ==
                                 WelreLio.Core.Model.AttachmentType.NotesFolder)
                        {
                            // Folders have no file to copy, but they still go on the move list so
                            // the move loop creates them through CreateFolder.
                            hasContent = true;
                        }
                        else
                        {
                            hasContent = false;
                        }

                        if (hasContent)
                        {
                            attachmentsToMove.Add(importedAttachment);

                            // Folder attribute updates apply only on Windows, and not when the
                            // brain sets SkipFolderAttributes. The source id is assumed to be the
                            // thought whose folder holds the content.
                            if (_platformInfo.Platform == CorePlatform.Windows)
                            {
                                if (!job.Brain.SkipFolderAttributes)
                                {
                                    foldersToUpdate.Add(importedAttachment.SourceId);
                                }
                            }
                        }

                        // Progress is reported as total and current count for the
                        // InsertingAttachments stage. The count is pre-incremented, so the first
                        // call reports 1.
                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingAttachments, attachmentTotal, ++attachmentCount);
                        LogProgress(job,
                            Unscramble("", ""), attachmentTotal, attachmentCount);
                    });
            }


            int linkCount = 0;
            int linkTotal =
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.Links);

            using (WelreLio.Core.Data.BrainDataConnection
                connection =
                    _connectionManager.OpenConnection(job
                        .Brain))
            {
                this.ImportEntities<
                    WelreLio.Core.Model.Link>(
                    job, ExchangeFileNames.Links, importedIds,
                    connection,
                    cancellationToken, onEntityError, (link) =>
                    {
                        // Both endpoints of each link are marked as changed thoughts.
                        changeTracker?.AddThoughts(new System.Guid[]
                        {
                            link.ThoughtIdA, link.ThoughtIdB
                        });

                        // Type links also mark the type hierarchy as changed. This is checked
                        // separately from the meaning test below.
                        if (link.Kind ==
                            WelreLio.Core.Model.LinkKind.Type)
                        {
                            changeTracker?.MarkTypesChanged();
                        }

                        if (link.Meaning ==
                            WelreLio.Core.Model.LinkMeaning.InstanceOf
                            || link.Meaning ==
                            WelreLio.Core.Model.LinkMeaning.SubTypeOf)
                        {
                            // ThoughtIdB is treated as the instance or subtype and ThoughtIdA as
                            // its type. If several such links name the same B, the last one read
                            // wins.
                            typeIdsByThought[link.ThoughtIdB] =
                                link.ThoughtIdA;
                        }

                        // A link starting at the brain's home thought flags the home links as
                        // changed.
                        if (link.ThoughtIdA ==
                            BrainHelper.GetHomeThoughtId(
                                job.BrainDetails))
                        {
                            changeTracker?.MarkHomeLinksChanged();
                        }

                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingLinks, linkTotal, ++linkCount);

                        LogProgress(job,
                            Unscramble("", "\u001CÊ)Y×V"),
                            linkTotal, linkCount);

                    });
            }

            int thoughtCount = 0;
            int thoughtTotal =
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.Thoughts);

            using (WelreLio.Core.Data.BrainDataConnection
                connection =
                    _connectionManager.OpenConnection(job
                        .Brain))
            {
                // Thoughts are inserted after links, so the typeIdsByThought map built from the
                // link pass can be applied to them.
                this.ImportEntities<
                    WelreLio.Core.Model.Thought>(
                    job, ExchangeFileNames.Thoughts, importedIds,
                    connection,
                    cancellationToken, onEntityError, (thought) =>
                    {
                        changeTracker?.AddThoughts(new System.Guid[]
                            {thought.Id});

                        // A thought's kind can flag a change in types or in tags. Both flags are
                        // set independently, based on the Kind field.
                        if (thought.Kind ==
                            WelreLio.Core.Model.ThoughtKind.Type)
                        {
                            changeTracker?.MarkTypesChanged();
                        }

                        if (thought.Kind ==
                            WelreLio.Core.Model.ThoughtKind.Tag)
                        {
                            changeTracker?.MarkTagsChanged();
                        }

                        // TypeId is set before ImportEntities writes the thought, because the
                        // callback runs ahead of Insert or Update. The type link's target is
                        // therefore saved with the thought.
                        if (typeIdsByThought.ContainsKey(thought.Id))
                        {
                            thought.TypeId =
                                new System.Nullable<System.Guid>(
                                    typeIdsByThought[thought.Id]);
                        }

                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingThoughts, thoughtTotal, ++thoughtCount);
                        LogProgress(job,
                            Unscramble("m((;24\u0017\u0019", "ìb\"Çòì¯ú4L"),
                            thoughtTotal, thoughtCount);
                    }
                );
            }

            int eventCount = 0;
            int eventTotal =
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.CalendarEvents);
            using (WelreLio.Core.Data.BrainDataConnection
                connection =
                    _connectionManager.OpenConnection(job
                        .Brain))
            {
                this.ImportEntities<
                    WelreLio.Core.Model.CalendarEvent>(
                    job, ExchangeFileNames.CalendarEvents, importedIds,
                    connection,
                    cancellationToken, onEntityError, (calendarEvent) =>
                    {
                        changeTracker?.AddCalendarEvents(new System.Guid[]
                            {calendarEvent.Id});

                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingCalendarEvents, eventTotal,
                            ++eventCount);
                        LogProgress(job,
                            Unscramble("¿egwwDF\\pJ&$%", "÷\u0080x\u000Cà"),
                            eventTotal, eventCount);
                    }
                );
            }


            // Cancellation is checked once here between the main entity passes and the internal
            // items, in addition to the per-record checks inside ImportEntities.
            if (cancellationToken != null)
            {
                System.Threading.CancellationToken token =
                    (System.Threading.CancellationToken)cancellationToken;
                token.ThrowIfCancellationRequested();
            }

            // The six internal item files share a single progress counter and stage. Their line
            // counts are added together so that progress runs from 1 up to the combined total
            // across all six passes.
            int internalCount = 0;
            int internalTotal =
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.BrainSettings);
            internalTotal +=
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.ModificationLog);
            internalTotal +=
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.ContentNodes);
            internalTotal +=
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.Deletions);
            internalTotal +=
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.SearchSettings);
            internalTotal +=
                _syncDataStore.CountLines(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.SequenceItems);

            using (WelreLio.Core.Data.BrainDataConnection
                connection =
                    _connectionManager.OpenConnection(job
                        .Brain))
            {
                this.ImportEntities<
                    WelreLio.Core.Model.BrainSetting>(
                    job, ExchangeFileNames.BrainSettings, importedIds,
                    connection,
                    cancellationToken, onEntityError,
                    (setting) =>
                    {
                        changeTracker?.MarkSettingsChanged();

                        // Any setting marks the settings as changed. Only the wallpaper image
                        // location key also marks the wallpaper as changed.
                        if (setting.GetKey() ==
                            WelreLio.Core.Model.BrainSettingKey
                                .WallpaperImageLocation)
                        {
                            changeTracker?.MarkWallpaperChanged();
                        }

                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingInternalItems, internalTotal,
                            ++internalCount);
                        LogProgress(job,
                            Unscramble("", ",írÌÝ»"), internalTotal,
                            internalCount);
                    });
            }

            // Modification log entries only report progress here. ImportEntities cuts their old
            // and new values to 1,024 characters before writing them.
            using (WelreLio.Core.Data.BrainDataConnection
                connection =
                    _connectionManager.OpenConnection(job
                        .Brain))
            {
                this.ImportEntities<
                    WelreLio.Core.Model.ModificationLogEntry>(
                    job, ExchangeFileNames.ModificationLog, importedIds,
                    connection,
                    cancellationToken, onEntityError,
                    (logEntry) =>
                    {
                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingInternalItems, internalTotal,
                            ++internalCount);
                        LogProgress(job,
                            Unscramble(
                                "g[H&8?93/\u0019\u0011\u0016ñ©ì·ÓÊÈÚÜ¨«®¢´\u008B\u0085¾\u0096f", "®°ÜñmÞ\u0096"),
                            internalTotal, internalCount);
                    });
            }

            using (WelreLio.Core.Data.BrainDataConnection
                connection = _connectionManager.OpenConnection(job
                .Brain))
            {
                this.ImportEntities<
                    WelreLio.Core.Model.ContentNode>(
                    job, ExchangeFileNames.ContentNodes, importedIds,
                    connection,
                    cancellationToken, onEntityError,
                    (contentNode) =>
                    {
                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingInternalItems, internalTotal,
                            ++internalCount);
                        LogProgress(job,
                            Unscramble("", ""), internalTotal,
                            internalCount);
                    });
            }

            // Imported deletion records are kept in memory. A full import later turns them into
            // actual deletions of thoughts, links, attachments and sequence items.
            System.Collections.Generic.List<WelreLio.Core.Model.DeletedEntity>
                deletions = new
                    System.Collections.Generic.List
                        <WelreLio.Core.Model.DeletedEntity>();

            using (WelreLio.Core.Data.BrainDataConnection
                connection = _connectionManager.OpenConnection(job
                .
                Brain))
            {
                // A null id set is passed here, so deletion records are never added to
                // importedIds. That is why the stale check below can compare stored deletion
                // records against ids of other imported entities.
                this.ImportEntities<
                    WelreLio.Core.Model.DeletedEntity>(
                    job, ExchangeFileNames.Deletions, null,
                    connection,
                    cancellationToken, onEntityError,
                    (deletion) =>
                    {
                        deletions.Add(deletion);

                        // Each deletion is reported to the tracker as soon as it is read, whether
                        // the import is full or incremental.
                        changeTracker?.AddDeletion(deletion);

                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingInternalItems, internalTotal,
                            ++internalCount);
                        LogProgress(job,
                            Unscramble("ËçäòìËÍßóµ\u00AD¢¥ý\u0098Ë¦\u0096lj|brJN", ""),
                            internalTotal, internalCount);
                    });
            }

            using (WelreLio.Core.Data.BrainDataConnection
                connection = _connectionManager.OpenConnection(job
                .Brain))
            {
                this.ImportEntities<
                    WelreLio.Core.Model.SearchSetting>(
                    job, ExchangeFileNames.SearchSettings, importedIds,
                    connection,
                    cancellationToken, onEntityError,
                    (searchSetting) =>
                    {
                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingInternalItems, internalTotal,
                            ++internalCount);
                        LogProgress(job,
                            Unscramble("7ëøöèÏÉÃÿÉ¡¦¡ù\u009CÇ¨\u009C\u0099hoV|FN@\\H*%?",
                                "À\u0012p;"), internalTotal,
                            internalCount);
                    });
            }

            using (WelreLio.Core.Data.BrainDataConnection
                connection = _connectionManager.OpenConnection(job
                .Brain))
            {
                this.ImportEntities<
                    WelreLio.Core.Model.SequenceItem>(
                    job, ExchangeFileNames.SequenceItems, importedIds,
                    connection,
                    cancellationToken, onEntityError,
                    (sequenceItem) =>
                    {
                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .InsertingInternalItems, internalTotal,
                            ++internalCount);
                        LogProgress(job,
                            Unscramble(
                                "Jde}mHLXr6,=$~\u0019L5\u0013ääëßó×ßÓ×£¢", ""), internalTotal,
                            internalCount);
                    });
            }


            // The first attribute update runs with finished set to false, on the folders gathered
            // during the attachment pass.
            if (_platformInfo.Platform == CorePlatform.Windows)
            {
                UpdateThoughtFolders(job.Brain, foldersToUpdate, false);
            }

            // Only a full import removes data. Incremental imports skip straight to moving
            // attachment content.
            if (fullImport)
            {
                using (WelreLio.Core.Data.BrainDataConnection
                    connection = _connectionManager.OpenConnection(job
                    .
                    Brain))
                {
                    // Fetches the ids of stored deletion records that are not in importedIds, and
                    // copies them into a set. The set is then used both for logging and for the
                    // delete.
                    System.Collections.Generic.HashSet<System.Guid> staleIds = 
                        new System.Collections.Generic.HashSet<System.Guid>(
                            connection.GetIdsExcept<
                                WelreLio.Core.Model.DeletedEntity>(
                                importedIds));

                    foreach (System.Guid staleId in staleIds)
                    {
                        _logger.Log(
                            WelreLio.Core.Model.ExchangeLogLevel.Debug,
                            job,
                            Unscramble("*\u0010\u0010æþøöø\u0086ùÛÖ\u00A0º¤¸°\u0080Ì", "(Ý08¦çQªZ") +
                                $"{staleId}", 342);
                    }
                    
                    // Removes those deletion records and saves them on this connection before the
                    // deletions themselves are applied.
                    connection.DeleteByIds<
                        WelreLio.Core.Model.DeletedEntity>(
                        (System.Collections.Generic.IEnumerable<System.Guid>)staleIds);
                    
                    connection.SaveChanges();
                }
                
                // Deleted ids are split by entity kind using lazy LINQ queries over the deletions
                // list. They are only evaluated when the delete calls below use them.
                System.Collections.Generic.IEnumerable<System.Guid> 
                    deletedThoughtIds = System.Linq.Enumerable.Select(
                        System.Linq.Enumerable.Where(deletions,
                        (d) =>
                                d.Type ==
                                WelreLio.Core.Model.DeletedEntity.
                                    EntityKind.Thought
                    ), (d) =>
                            d.Id);
                
                System.Collections.Generic.IEnumerable<System.Guid> deletedLinkIds  =
                    System.Linq.Enumerable.Select(
                        System.Linq.Enumerable.Where(deletions,
                            (d) =>
                                d.Type ==
                                WelreLio.Core.Model.DeletedEntity.
                                    EntityKind.Link
                        ),
                        (d) =>
                            d.Id);
                
                System.Collections.Generic.IEnumerable<System.Guid> deletedAttachmentIds = 
                    System.Linq.Enumerable.Select(
                        System.Linq.Enumerable.Where(deletions,
                            (d) =>
                                d.Type ==
                                WelreLio.Core.Model.DeletedEntity.
                                    EntityKind.Attachment
                        ),
                        (d) =>
                            d.Id);

                System.Collections.Generic.IEnumerable<System.Guid> deletedSequenceItemIds =
                    System.Linq.Enumerable.Select(
                        System.Linq.Enumerable.Where(deletions,
                            (d) =>
                                d.Type ==
                                WelreLio.Core.Model.DeletedEntity.
                                    EntityKind.SequenceItem
                        ),
                        (d) =>
                            d.Id);
                
                // deletedAttachments is loaded before the attachment rows are deleted. After that
                // point, their source ids and content can no longer be found in the database.
                System.Collections.Generic.List<WelreLio.Core.Model.Attachment>
                    deletedAttachments = null;
                using (WelreLio.Core.Data.BrainDataConnection
                    connection = _connectionManager.OpenConnection(job
                    .
                    Brain))
                {
                    deletedAttachments = connection.GetByIds<WelreLio.Core.Model.Attachment>(
                        new System.Collections.Generic.HashSet<System.Guid>(deletedAttachmentIds)
                    );

                    // Thoughts, links, attachments and sequence items are deleted by id, then
                    // saved in one SaveChanges call on this connection.
                    connection.DeleteByIds<
                        WelreLio.Core.Model.Thought>(
                        deletedThoughtIds);
                    
                    connection.DeleteByIds<
                        WelreLio.Core.Model.Link>(
                        deletedLinkIds);
                    
                    connection.DeleteByIds<
                        WelreLio.Core.Model.Attachment>(
                        deletedAttachmentIds);
                    
                    connection.DeleteByIds<
                        WelreLio.Core.Model.SequenceItem>(
                        deletedSequenceItemIds);

                    connection.SaveChanges();
                }


                // On Windows, attributes are refreshed with finished set to false. After that, the
                // source folders of deleted attachments are added so the final update after moving
                // includes them.
                if (_platformInfo.Platform == CorePlatform.Windows)
                {
                    UpdateThoughtFolders(job.Brain, foldersToUpdate,
                        false);

                    if (!job.Brain.SkipFolderAttributes)
                    {
                        foreach (WelreLio.Core.Model.Attachment deletedAttachment in deletedAttachments)
                        {
                            foldersToUpdate.Add(deletedAttachment.SourceId);
                        }
                    }
                }

                // Stored content of the deleted attachments is removed from the blob store. This
                // uses the entities loaded before the database delete.
                _blobStore.DeleteContent(job.Brain,
                    new System.Collections.Generic.HashSet
                        <WelreLio.Core.Model.Attachment>(
                            deletedAttachments));
            }

            // The content move runs on its own connection. DataLength corrections are written
            // through it and saved once after the loop.
            using (WelreLio.Core.Data.BrainDataConnection
                connection =
                    _connectionManager.OpenConnection(job
                .
                Brain))
            {
                int movedCount = 0;
                // Tracks relative staging paths already handled, so that two attachments resolving
                // to the same file are not stored twice.
                System.Collections.Generic.HashSet<string> movedPaths = new System.Collections.Generic.HashSet<string>();

                foreach (WelreLio.Core.Model.Attachment attachment in attachmentsToMove)
                {
                    if (cancellationToken != null)
                    {
                        System.Threading.CancellationToken
                            token = (System.Threading.CancellationToken)cancellationToken;
                        token.ThrowIfCancellationRequested();
                    }

                    // Staged content sits under a folder named after the source id. The file name
                    // comes from BrainFilePathResolver for the attachment; the same path is also
                    // used for folder attachments, which are only checked for duplicates.
                    string relativePath =
                        System.IO.Path.Combine(attachment.SourceId.ToString(),
                            WelreLio.Core.Files.BrainFilePathResolver.
                                GetAttachmentFileName(attachment));

                    if (movedPaths.Contains(relativePath))
                    {
                        _logger.Log(
                            WelreLio.Core.Model.ExchangeLogLevel.Warn,
                            job,
                            Unscramble("\u0017 ;)\u0010\u000E\0\u0012\\àåáá¿ÉË\u0094ß·¹¼¾½\u0084\u0098\u0096Úd`|r>DXG[\" \"33\u0010K",
                                "") + $"{attachment.Id}" + Unscramble("\u008Aê", ")×³õW`") +
                            relativePath + Unscramble("\u001C", ""), 397);
                        // Skipped duplicates do not increase movedCount, so progress and garbage
                        // collection checks count only attachments that were actually processed.
                        continue;
                    }

                    movedPaths.Add(relativePath);

                    if (movedCount % GcInterval == 0)
                    {
                        _logger.Log(
                            WelreLio.Core.Model.ExchangeLogLevel.Debug, job,
                            Unscramble("RtPJYYYe\u000B\u0010z\0\u001CO\u0017\tðêññÍÂÀÁ\u0086ã", "") +
                            $"{movedCount}" + Unscramble("", "ù<|òoÑ\u008Bs\u0091Ë¡\u001B/Î") +
                            $"{attachmentsToMove.Count}" + Unscramble("d", ""), 409);
                        System.GC.Collect();
                    }

                    // Progress and a debug line are sent every 100 attachments, including the
                    // first one at count 0. Because movedCount is incremented afterwards, the
                    // reported value is the number finished before this item.
                    if (movedCount % 100 == 0)
                    {
                        progress.Invoke(job.JobId,
                            WelreLio.Core.Model.ImportStage
                                .MovingAttachments, attachmentsToMove.Count, movedCount);

                        _logger.Log(
                            WelreLio.Core.Model.ExchangeLogLevel.Debug, job,
                            Unscramble("\u0098¤´\u0090\u0082\u009C\u009E!i{b|GC_\\.3=o|", "") +
                            $"{movedCount}" + Unscramble("CEQ", "") +
                            $"{attachmentsToMove.Count}" + Unscramble("\u0018", "¬ô\u0080\u0014¡Æà"), 415);
                    }

                    try
                    {
                        // Folder attachments are created directly in the blob store. Any other
                        // attachment streams its staged file into StoreContent.
                        if (attachment.Type ==
                            WelreLio.Core.Model.AttachmentType.InternalFolder
                            || attachment.Type ==
                            WelreLio.Core.Model.AttachmentType.NotesFolder)
                        {
                            _blobStore.CreateFolder(job.Brain,
                                attachment);
                        }
                        else
                        {
                            using System.IO.Stream contentStream = 
                                _syncDataStore.OpenStream(job.JobId,
                                WelreLio.Core.Model.SyncStoreArea.Import,
                                relativePath,
                                System.IO.FileAccess.Read, 0, 0);

                            // The stream is opened for reading with both numeric arguments set to
                            // 0. The using declaration disposes it at the end of this else block.
                            WelreLio.Core.Results.OperationResult storeResult = 
                                _blobStore.StoreContent(job.Brain,
                                attachment, contentStream, true);
                            
                            // On failure, only the first error is logged. The method then carries
                            // on with the length check instead of skipping to the next attachment.
                            if (!storeResult.Succeeded())
                            {
                                _logger.Log(
                                    WelreLio.Core.Model.ExchangeLogLevel.Error, job,
                                    Unscramble("ÙÑØÞÊ\u009F¥¢¤¢\u008B\u0087\u0097×\u009FryuxJDUYJe8<z\u0003\u0004\0\u0014]÷ÿýëÅ\u0087", "j\u008Aè¾éÂ") +
                                    storeResult.Errors[0] + Unscramble("\u001C", "wõG}°õ^e.&÷_èÈ"), 425);
                            }

                            // The length of the staged file overrides the recorded DataLength
                            // whenever they differ. The corrected attachment is updated without
                            // committing until SaveChanges runs after the loop.
                            long storedLength =
                                _syncDataStore.GetFileLength(job.JobId,
                                    WelreLio.Core.Model.SyncStoreArea.Import,
                                    relativePath);
                            
                            if (storedLength != attachment.DataLength)
                            {
                                attachment.DataLength = storedLength;
                                connection.Update<WelreLio.Core.Model.Attachment>(attachment, false,
                                    false);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception for one attachment is logged with its path, length and the
                        // exception, and the loop moves on. One bad file does not stop the move of
                        // the rest.
                        _logger.Log(
                            WelreLio.Core.Model.ExchangeLogLevel.Error, job,
                            Unscramble("ñÃ¡¬\u00A0£·\u008A\u0082Ó\u009Ew{yyy\u0005E^J.:;v2\u0002K\u0014\u0010ìâ®", "") +
                            relativePath + Unscramble("è¸¿©\u008CË\u009E\u009Coo{~=", "") +
                            $"{attachment.DataLength}" + Unscramble("'\u0004", "") +
                            $"{ex}", 438);
                    }

                    movedCount++;
                }

                // This commits every DataLength update made during the loop in one call.
                connection.SaveChanges();
            }

            // The final attribute pass runs with finished set to true, after all content has been
            // written.
            if (_platformInfo.Platform == CorePlatform.Windows)
            {
                UpdateThoughtFolders(job.Brain, foldersToUpdate, true);
            }

            // The result lists each thought that got an attachment in this import once, with no
            // repeats, because the ids come from a set.
            return new ExchangeImportResult(System.Linq.Enumerable.ToList(thoughtIdsWithAttachments));
        }

        //----------------------------------------------------------------------------

        public void ImportSyncPoints(IDataExchangeJob job,
            System.Action<System.Guid, WelreLio.Core.Model.ImportStage
                , int, int>
                progress,
            System.Action<
                WelreLio.Core.Model.SyncEntity> onEntityError)
        {
            // Sync points use one connection held by a using declaration for the whole method,
            // with no cancellation and no id tracking.
            int syncPointCount = 0;

            using WelreLio.Core.Data.BrainDataConnection
                connection =
                    _connectionManager.OpenConnection(job
                        .Brain);

            // When the package has no sync points file, a warning is logged and nothing is
            // imported. This is not treated as an error.
            if (!_syncDataStore.FileExists(
                    job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.SyncPoints))
            {
                _logger.Log(
                    WelreLio.Core.Model.ExchangeLogLevel.Warn, job,
                    Unscramble("Lf0DgKO\u0013j.!!\".JK!\u0012é÷þüòÄ\u0084", "ò¤\u0010Zp$"),
                    462);

                return;
            }

            int syncPointTotal =
                _syncDataStore.CountLines(job.JobId,
                    WelreLio.Core.Model.SyncStoreArea.Import,
                    ExchangeFileNames.SyncPoints);

            // Passes null for both the id set and the cancellation token, so every record is
            // processed and none is recorded for stale checks.
            this.ImportEntities<
                WelreLio.Core.Model.SyncPoint>(
                job, ExchangeFileNames.SyncPoints, (System.Collections.Generic.HashSet<System.Guid>)null,
                connection,
                default(System.Nullable<System.Threading.CancellationToken>), onEntityError,
                (syncPoint) =>
                {
                    progress.Invoke(job.JobId, WelreLio.Core.Model.ImportStage
                        .InsertingSyncPoints, syncPointTotal, ++syncPointCount);
                });
        }

        //----------------------------------------------------------------------------

        private void UpdateThoughtFolders(BrainInfo brain,
            System.Collections.Generic.HashSet<System.Guid> thoughtIds, bool finished)
        {
            // A path resolver is created per call for the given brain. Thought ids whose folder
            // does not exist on disk are skipped.
            WelreLio.Core.Files.BrainFilePathResolver pathResolver =
                _filePathResolverFactory.Create(brain);

            foreach (System.Guid thoughtId in thoughtIds)
            {
                string folderPath = pathResolver.GetThoughtFolderPath(thoughtId);
                if (System.IO.Directory.Exists(folderPath))
                {
                    // Passes the finished flag through to the native utility for each folder that
                    // exists.
                    _nativeUtilities.SetFolderAttributes(folderPath, finished);
                }
            }
        }

        //----------------------------------------------------------------------------

        private void ImportEntities<T>(IDataExchangeJob job,
            string fileName,
            System.Collections.Generic.HashSet<System.Guid> importedIds,
            WelreLio.Core.Data.BrainDataConnection connection,
            System.Nullable<System.Threading.CancellationToken> cancellationToken,
            System.Action<T> onError,
            System.Action<T> onEntity
        ) where T :
            WelreLio.Core.Model.SyncEntity,
            new()
        {
            // processedCount counts every record, successful or failed, and drives the periodic
            // SaveChanges.
            int processedCount = 0;
            using (System.IO.StreamReader reader =
                   _syncDataStore.OpenText(job.JobId,
                       WelreLio.Core.Model.SyncStoreArea.Import,
                       fileName))
            {
                // insertedIds is local to one file. It only catches repeated new records within
                // the same file, not across different files.
                System.Collections.Generic.HashSet<System.Guid> insertedIds =
                    new System.Collections.Generic.HashSet<System.Guid>();

                try
                {
                    // The batch is always closed and saved in the finally block. A cancellation or
                    // an exception from a callback still commits the records written so far before
                    // it propagates.
                    connection.BeginBatch();

                    foreach (ExchangeRecord<T> 
                        record in
                       JsonLines.ReadObjects<ExchangeRecord<T>>(reader))
                    {
                        // Cancellation is checked before each record. A cancelled token throws
                        // OperationCanceledException out of the import.
                        if (cancellationToken != null)
                        {
                            cancellationToken.Value.ThrowIfCancellationRequested();
                        }

                        // The id is recorded before the write, so it counts as imported for the
                        // stale check even if the insert later fails.
                        if (importedIds != null)
                        {
                            importedIds.Add(record.Entity.Id);
                        }

                        if (record.Entity is
                            WelreLio.Core.Model.Attachment)
                        {
                            WelreLio.Core.Model.Attachment attachment =
                                record.Entity as WelreLio.Core.Model.Attachment;

                            // Only internal and notes attachment types have their name and
                            // location sanitized. That is presumably because these values build
                            // file paths; other attachment types are left as they are.
                            if (attachment.Type ==
                                WelreLio.Core.Model.AttachmentType.
                                    InternalFile
                                || attachment.Type ==
                                WelreLio.Core.Model.AttachmentType.
                                    InternalFolder
                                || attachment.Type ==
                                WelreLio.Core.Model.AttachmentType.
                                    NotesFolder
                                || attachment.Type ==
                                WelreLio.Core.Model.AttachmentType.
                                    NotesFile)
                            {
                                string sanitizedName = 
                                    WelreLio.Utilities.FileNameHelper.
                                        Sanitize(attachment.Name, false, true);

                                string sanitizedLocation = 
                                    WelreLio.Utilities.FileNameHelper.
                                        Sanitize(attachment.Location, true, true);

                                // When sanitizing changes either value, a warning is logged, and
                                // both sanitized values replace the originals before the callback
                                // and the write.
                                if (sanitizedName != attachment.Name
                                    || sanitizedLocation != attachment.Location)
                                {
                                    _logger.Log
                                    (
                                        WelreLio.Core.Model.ExchangeLogLevel.Warn,
                                        job,
                                        Unscramble(
                                            "OA[^X#. 2|\n\u0006\u001D\u001D\u0018çá´ýËÅÕÙß¨©óø", "") +
                                        attachment.Name + Unscramble(
                                            "EN\u0002\u0015÷â±º", "\u001BðÙ\u0081!t:\u0002") +
                                        sanitizedName + Unscramble("-8", "Ö¿j\u000Eq»ä·¸\u001D"),
                                        521
                                    );

                                    attachment.Name = sanitizedName;
                                    attachment.Location = sanitizedLocation;
                                }
                            }
                        }

                        // The callback runs outside the inner try, so an exception thrown by it is
                        // not passed to onError. It ends this file's import instead.
                        onEntity.Invoke(record.Entity);

                        try
                        {
                            if (record.Entity is
                                WelreLio.Core.Model.ModificationLogEntry)
                            {
                                WelreLio.Core.Model.ModificationLogEntry
                                    logEntry =
                                        record.Entity as WelreLio.Core.Model.ModificationLogEntry;

                                // Old and new values longer than 1,024 characters are cut to their
                                // first 1,024. Null and shorter values stay as they are.
                                if (logEntry.OldValue != null &&
                                    logEntry.OldValue.Length > 1024)
                                {
                                    logEntry.OldValue =
                                        logEntry.OldValue.Substring(0, 1024);
                                }

                                if (logEntry.NewValue != null &&
                                    logEntry.NewValue.Length > 1024)
                                {
                                    logEntry.NewValue =
                                        logEntry.NewValue.Substring(0, 1024);
                                }
                            }

                            // IsNew in the record chooses between Insert and Update. Update is
                            // called with both flags set to false.
                            if (record.IsNew)
                            {
                                // A repeated new id within this file is logged and skipped instead
                                // of inserted again.
                                if (insertedIds.Contains(record.Entity.Id))
                                {
                                    _logger.Log(
                                        WelreLio.Core.Model.ExchangeLogLevel.Warn,
                                        job,
                                        Unscramble(
                                            "\u008C«½µ\u0093\u0081\u0081\u0091ÝaycvHKNBXd\"6yB",
                                            "\u00A0»\u009CÌ\u0016") + $"{record.Entity.Id}"
                                        + Unscramble("ûÎ", "Øó\u0001\u000Cí¢"), 545);
                                }
                                else
                                {
                                    connection.Insert<T>(
                                        record.Entity);

                                    if (insertedIds.Count < MaxTrackedNewIds)
                                    {
                                        insertedIds.Add(record.Entity.Id);
                                    }
                                }
                            }
                            else
                            {
                                connection.Update<T>(record.Entity,
                                    false, false);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // A failed write is logged with the entity, its id, the IsNew flag and
                            // the exception. onError is then called, and the loop carries on with
                            // the next record.
                            _logger.Log(
                                WelreLio.Core.Model.ExchangeLogLevel.Error,
                                job,
                                Unscramble("", "") + $"{record.Entity}"
                                + Unscramble("_«\u00AD", "") +
                                $"{record.Entity.Id}" +
                                Unscramble("ÃÔ²pDto%\u0006", "-½\u0085}l#H") +
                                $"{record.IsNew}" + Unscramble("\u009C", "2X(ã3") +
                                $"{ex}", 561
                            );

                            onError.Invoke(record.Entity);
                        }

                        processedCount++;

                        // With a batch size of 50,000, this saves when processedCount is 49,999,
                        // 99,999 and so on. The last partial batch is saved in the finally block.
                        if (processedCount % SaveBatchSize ==
                            SaveBatchSize - 1)
                        {
                            connection.SaveChanges();
                        }
                    }
                }
                finally
                {
                    // EndBatch is followed by a final SaveChanges, so every file import ends
                    // committed, even when it is cut short.
                    connection.EndBatch();
                    connection.SaveChanges();
                }
            }
        }
        
        //----------------------------------------------------------------------------

        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, wrapped into a char. A key
            // with fewer than four characters throws when indexed.
            char seed = (char)(key[0] + key[1] + key[2] +
                            key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7 * index) modulo 255. With a seed of 100,
                // the masks are 100, 107, 114 and so on. XOR is its own inverse, so applying the
                // same key twice gives back the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        //---------------------------------------------------------------------------
    }
}
