/*
 * Imports a job's exchange folder into a brain's data store. It reads the header line, then
 * streams each per-entity JSON-lines file through one generic routine that inserts or updates
 * records. Per-type callbacks invalidate caches, report progress and collect state for later
 * steps. Stages run in a fixed order, and each saves its own connection before the next starts:
 * attachments, links, thoughts, calendar events, then settings, change log, view records,
 * tombstones, pinned items and notes. When the caller asks for it, tombstones then drive
 * deletions; after that, attachment files are placed in the blob store and item folders may be
 * removed, while sync points are imported by a separate call.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys;

namespace WelreLio.Core.BrainDataExchange
{
    /// <summary>
    /// Holds only its injected collaborators and a logger. Each import keeps its working state in
    /// locals and closures, so nothing carries over from one call to the next.
    /// </summary>
    public class DataExchangeImporter
    {
        /// <summary>
        /// Number of records between debug progress logs in ImportEntities; with 12,000 records, a
        /// log appears after 5,000 and after 10,000.
        /// </summary>
        const int ProgressLogInterval = 5000;
        /// <summary>
        /// Attachment copies between forced garbage collections. The check also fires when the
        /// count is zero, so collections run before copies 0, 10,000, 20,000 and so on.
        /// </summary>
        const int GarbageCollectInterval = 10000;

        private readonly CoreSettings _settings;
        private readonly ICoreBlobStore _blobStore;
        private readonly ExchangeFolderLocator _exchangeFolders;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly INativeCoreUtilities _nativeUtilities;
        private readonly IDataExchangeLogger _logger;

        /// <summary>
        /// Stores the collaborators as given and builds the logger once from the provider, using a
        /// category name produced by DecodeString.
        /// </summary>
        public DataExchangeImporter(
            CoreSettings settings,
            ICoreBlobStore blobStore,
            ExchangeFolderLocator exchangeFolders,
            IBrainFilePathResolverFactory filePathResolverFactory,
            IBrainDataConnectionManager connectionManager,
            INativeCoreUtilities nativeUtilities,
            IDataExchangeLoggerProvider loggerProvider
            )
        {
            _settings = settings;
            _blobStore = blobStore;
            _exchangeFolders = exchangeFolders;
            _filePathResolverFactory = filePathResolverFactory;
            _connectionManager = connectionManager;
            _nativeUtilities = nativeUtilities;

            _logger = loggerProvider.CreateLogger(DecodeString("1êøä%\u0082\u0011ð,µ\u008F", "WÛ\u009F\u0019A.=¾"));
        }

        /// <summary>
        /// XORs each character with a value built from the key. The seed is the sum of the first
        /// four key characters, taken as a char, and character i is XORed with (seed + 7 * i) %
        /// 255; with a seed of 100, index 2 is XORed with 114. Only the first four key characters
        /// matter, running the routine twice with the same key returns the input, and an empty
        /// encoded string comes back empty.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Runs the whole import for one job and returns the ids of thoughts that own an imported
        /// attachment. A null cacheInvalidator skips every invalidation, and a null
        /// cancellationToken skips every cancellation check. reportProgress gets the job id, stage,
        /// total and current count, and onFailure gets each entity whose insert or update threw.
        /// </summary>
        public DataImportResult ImportData(
            IDataExchangeJob job,
            bool applyDeletions,
            IBrainCacheInvalidator cacheInvalidator,
            CancellationToken? cancellationToken,
            Action<Guid, DataExchangeStage, int, int> reportProgress,
            Action<BrainEntity> onFailure)
        {
            ExchangeHeader header;
            HashSet<Guid> importedIds;
            string settingsPath, changeLogPath, viewRecordsPath, tombstonesPath, pinnedItemsPath, notesPath;
            BrainFilePathResolver exchangePaths;
            string headerLine;

            // Every exchange file for the job is read from this one folder.
            string folder = _exchangeFolders.GetJobFolder(job.JobId);

            // Only the first line of the header file is read and deserialized; any further lines
            // are ignored.
            using (StreamReader reader = new StreamReader(Path.Combine(folder, ExchangeFileNames.HeaderFile), ExchangeFileNames.FileEncoding))
            {
                headerLine = reader.ReadLine();
                header = JsonConvert.DeserializeObject<ExchangeHeader>(headerLine);
            }

            _logger.Log(
                ExchangeLogLevel.Info, 
                job,
                DecodeString("1¶¦5s±|3bú", "w©áÎØÖs×") + string.Format("{0}", header.BrainId) + DecodeString("N]9ûéùùñÁÈ\u0094ý\u00AD»½¶ªÅ", "2ñáhÊÔ\u001Dä`ø") + string.Format("{0}", header.ExchangeFormatVersion) + DecodeString("O", "\u0088cS'VñÍ"),
                /*line:*/ 62);

            // Gathers the id of every record read from the entity files, except tombstones and
            // sync points. It is used later to find tombstones that the imported records revive.
            importedIds = new HashSet<Guid>();
            // Source ids of thoughts that own at least one imported attachment; this set becomes
            // the method's result.
            HashSet<Guid> thoughtIdsWithAttachments = new HashSet<Guid>();

            // Attachments whose file or reference is placed in the blob store after all records
            // are saved.
            List<Attachment> attachmentsToCopy = new List<Attachment>();
            // Source item ids whose folders are removed when the RemoveAttachmentFolders setting
            // is Yes.
            HashSet<Guid> foldersToDelete = new HashSet<Guid>();
            // Maps a thought id (ThoughtIdB of an instance or subtype link) to its type id
            // (ThoughtIdA); a later link for the same thought overwrites an earlier one.
            Dictionary<Guid, Guid> typeIdsByThought = new Dictionary<Guid, Guid>();

            int attachmentCount = 0;
            // Progress totals come from counting newline characters in each file, while the count
            // rises once per record handled.
            int attachmentTotal = FileUtility.CountCharacter('\n', Path.Combine(folder, ExchangeFileNames.AttachmentsFile));
            // Each stage opens its own connection and saves once at its end, so a stage's changes
            // are saved before the next stage starts reading.
            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                this.ImportEntities<Attachment>(
                    job,
                    Path.Combine(folder, ExchangeFileNames.AttachmentsFile),
                    importedIds, connection, cancellationToken,
                    onFailure, attachment =>
                    {
                        // Only thought-owned attachments feed the result set; attachments owned by
                        // links are not recorded there.
                        if (attachment.SourceType == Attachment.SourceKind.Thought)
                            thoughtIdsWithAttachments.Add(attachment.SourceId);

                        if (attachment.SourceType == Attachment.SourceKind.Thought)
                        {
                            cacheInvalidator?.InvalidateThoughts(new[] { attachment.SourceId });
                        }
                        else if (attachment.SourceType == Attachment.SourceKind.Link)
                        {
                            cacheInvalidator?.InvalidateLinks(new[] { attachment.SourceId });
                        }

                        // A blob fragment invalidates every cached attachment of its source, not
                        // only its own id.
                        if(attachment.IsBlobFragment)
                        {
                            cacheInvalidator?.InvalidateAttachmentsOf(
                             attachment.SourceId,
                             true
                             );
                        }
                         
                        cacheInvalidator?.InvalidateAttachments(new[] { attachment.Id });

                        // Decides whether this attachment goes onto attachmentsToCopy for the copy
                        // loop further down.
                        bool copyFile;
                        // With a header format below 4, every referenced attachment is copied;
                        // from format 4 on, it is copied only when AttachmentFileStates marks its
                        // id Included. For example, version 3 copies, and version 5 with a state
                        // other than Included skips the file.
                        if (attachment.IsReferenced)
                        {
                            // For format 4 and onward we have explicit states on attachments
                            // and soft references => the same target item can be linked without the items themselves being included
                            if (header.ExchangeFormatVersion < 4)
                                copyFile = true;
                            else
                                copyFile = header.AttachmentFileStates[attachment.Id] == AttachmentFileState.Included;
                        }
                        else if (attachment.Type == AttachmentType.WebLink ||
                            attachment.Type == AttachmentType.ExternalFolder)
                        {
                            // Web links and external folders are queued even when not referenced;
                            // the copy loop stores them as references rather than files.
                            copyFile = true;
                        }
                        else
                        {
                            // Any other unreferenced attachment has nothing to bring over.
                            copyFile = false;
                        }

                        if (copyFile)
                        {
                            attachmentsToCopy.Add(attachment);

                            // Folder removal is scheduled only when the setting is Yes and the
                            // brain does not use shared attachment folders.
                            if (_settings.RemoveAttachmentFolders == YesNo.Yes && !job.Brain.UsesSharedAttachmentFolders)
                                foldersToDelete.Add(attachment.SourceId);
                        }

                        // Attachment progress is reported for every record, counting from 1,
                        // against the newline total.
                        reportProgress(job.JobId, DataExchangeStage.InsertingAttachments, attachmentTotal, ++attachmentCount);
                    }
                    );
                // Attachment records are saved before any link is read.
                connection.SaveChanges();
            }

            int linkCount = 0;
            int linkTotal = FileUtility.CountCharacter('\n', Path.Combine(folder, ExchangeFileNames.LinksFile));
            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                this.ImportEntities<Link>(job,
                    Path.Combine(folder, ExchangeFileNames.LinksFile),
                    importedIds, connection, cancellationToken, onFailure,
                    link =>
                    {
                        cacheInvalidator?.InvalidateThoughts(new[]
                        {
                            link.ThoughtIdA,
                            link.ThoughtIdB
                        });

                        // A link of kind Type refreshes the whole types cache.
                        if (link.Kind == LinkKind.Type)
                            cacheInvalidator?.InvalidateTypes();

                        // Type membership arrives through links. It is stored here and applied
                        // when the thought itself is imported in the next stage, which is why
                        // links precede thoughts.
                        if (link.Meaning == LinkMeaning.InstanceOfType ||
                            link.Meaning == LinkMeaning.SubTypeOfType)
                        {
                            typeIdsByThought[link.ThoughtIdB] = link.ThoughtIdA;
                        }

                        // A link whose first end is the brain's root thought changes the root's
                        // children, so that cache is refreshed as well.
                        if (link.ThoughtIdA == SpecialThoughtIds.GetRootId(job.BrainId))
                        {
                            cacheInvalidator?.InvalidateRootChildren();
                        }

                        reportProgress(job.JobId, DataExchangeStage.InsertingLinks, linkTotal, ++linkCount);
                    }
                    );
                connection.SaveChanges();
            }

            int thoughtCount = 0;
            int thoughtTotal = FileUtility.CountCharacter('\n', Path.Combine(folder, ExchangeFileNames.ThoughtsFile));
            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                this.ImportEntities<Thought>(job,
                    Path.Combine(folder, ExchangeFileNames.ThoughtsFile),
                    importedIds, connection, cancellationToken, onFailure,
                    thought =>
                    {
                        cacheInvalidator?.InvalidateThoughts(new[]
                        {
                            thought.Id
                        });

                        if (thought.Kind == ThoughtKind.Type)
                            cacheInvalidator?.InvalidateTypes();

                        if (thought.Kind == ThoughtKind.Tag)
                            cacheInvalidator?.InvalidateTags();

                        // onEntity runs before the write in ImportEntities, so the type id set
                        // here is the one stored; thoughts with no entry keep the TypeId read from
                        // the file.
                        if (typeIdsByThought.ContainsKey(thought.Id))
                            thought.TypeId = typeIdsByThought[thought.Id];

                        reportProgress(job.JobId, DataExchangeStage.InsertingThoughts, thoughtTotal, ++thoughtCount);
                    }
                    );
                connection.SaveChanges();
            }

            int calendarEventCount = 0;
            int calendarEventTotal = FileUtility.CountCharacter('\n', Path.Combine(folder, ExchangeFileNames.CalendarEventsFile));
            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                this.ImportEntities<CalendarEvent>(job,
                    Path.Combine(folder, ExchangeFileNames.CalendarEventsFile),
                    importedIds, connection, cancellationToken, onFailure,
                    calendarEvent =>
                    {
                        cacheInvalidator?.InvalidateCalendarEvents(new[]
                        {
                            calendarEvent.Id
                        });
                        reportProgress(job.JobId, DataExchangeStage.InsertingCalendarEvents, calendarEventTotal, ++calendarEventCount);
                    }
                    );
                connection.SaveChanges();
            }

            // Checks cancellation once between stages, on top of the per-record checks in
            // ImportEntities.
            cancellationToken?.ThrowIfCancellationRequested();

            int internalItemCount = 0;
            // One total spans all six internal-item files, so their stages share one progress
            // counter. Files of 10, 20, 0, 5, 0 and 15 lines give a total of 50, and the count
            // keeps rising across stages instead of restarting.
            int internalItemTotal = 0;

            settingsPath = Path.Combine(folder, ExchangeFileNames.SettingsFile);
            internalItemTotal += FileUtility.CountCharacter('\n', settingsPath);

            changeLogPath = Path.Combine(folder, ExchangeFileNames.ChangeLogFile);
            internalItemTotal += FileUtility.CountCharacter('\n', changeLogPath);

            viewRecordsPath = Path.Combine(folder, ExchangeFileNames.ViewRecordsFile);
            internalItemTotal += FileUtility.CountCharacter('\n', viewRecordsPath);

            tombstonesPath = Path.Combine(folder, ExchangeFileNames.TombstonesFile);
            internalItemTotal += FileUtility.CountCharacter('\n', tombstonesPath);
            
            pinnedItemsPath = Path.Combine(folder, ExchangeFileNames.PinnedItemsFile);
            internalItemTotal += FileUtility.CountCharacter('\n', pinnedItemsPath);

            notesPath = Path.Combine(folder, ExchangeFileNames.NotesFile);
            internalItemTotal += FileUtility.CountCharacter('\n', notesPath);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                this.ImportEntities<BrainSetting>(job,
                    settingsPath, importedIds, connection, cancellationToken, onFailure,
                    setting =>
                    {
                        cacheInvalidator?.InvalidateSettings();

                        // Every setting refreshes the settings cache; only the wallpaper-location
                        // key also refreshes the wallpaper.
                        if (setting.GetKey() == BrainSettingKey.WallpaperImageLocation)
                            cacheInvalidator?.InvalidateWallpaper();

                        reportProgress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);
                    }
                    );
                connection.SaveChanges();
            }

            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                this.ImportEntities<ChangeLogEntry>(job, changeLogPath, importedIds, connection, cancellationToken, onFailure,
                    entry =>
                    {
                        reportProgress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);
                    }
                    );
                connection.SaveChanges();
            }

            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                this.ImportEntities<ViewRecord>(job, viewRecordsPath, importedIds, connection, cancellationToken, onFailure,
                    viewRecord =>
                    {
                        reportProgress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);
                    }
                    );
                connection.SaveChanges();
            }

            // Tombstones are kept in memory for the deletion step below.
            List<Tombstone> tombstones = new List<Tombstone>();
            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                // Null is passed here so tombstone ids stay out of importedIds, which holds only
                // the ids the revival check compares against.
                this.ImportEntities<Tombstone>(job, tombstonesPath, null, connection, cancellationToken, onFailure,
                    tombstone =>
                    {
                        tombstones.Add(tombstone);
                        cacheInvalidator?.InvalidateDeleted(tombstone);
                        reportProgress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);
                    }
                    );
                connection.SaveChanges();
            }

            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                this.ImportEntities<PinnedItem>(job, pinnedItemsPath, importedIds, connection, cancellationToken, onFailure,
                    pinnedItem =>
                    {
                        reportProgress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);
                    }
                    );
                connection.SaveChanges();
            }

            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                this.ImportEntities<Note>(job, notesPath, importedIds, connection, cancellationToken, onFailure,
                    note =>
                    {
                        reportProgress(job.JobId, DataExchangeStage.InsertingInternalItems, internalItemTotal, ++internalItemCount);
                    }
                    );
                connection.SaveChanges();
            }

            // First folder pass, run before deletions and before any file is copied, with
            // finalPass false.
            if (_settings.RemoveAttachmentFolders == YesNo.Yes)
            {
                DeleteItemFolders(job.Brain, foldersToDelete, false);
            }

            // Without applyDeletions, tombstones are still stored and their cache entries
            // invalidated, but no record is removed.
            if (applyDeletions)
            {
                // These LINQ queries are lazy and are evaluated when the connection consumes them;
                // the tombstones list no longer changes by then.
                IEnumerable<Guid> deletedThoughtIds = tombstones.Where((tombstone) =>
                {
                    return tombstone.Type == Tombstone.EntityKind.Thought;
                }).Select((tombstone) => { return tombstone.Id; });

                IEnumerable<Guid> deletedLinkIds = tombstones.Where((tombstone) =>
                {
                    return tombstone.Type == Tombstone.EntityKind.Link;
                }).Select((tombstone) => { return tombstone.Id; });

                IEnumerable<Guid> deletedAttachmentIds = tombstones.Where((tombstone) =>
                {
                    return tombstone.Type == Tombstone.EntityKind.Attachment;
                }).Select((tombstone) => { return tombstone.Id; });

                IEnumerable<Guid> deletedNoteIds = tombstones.Where((tombstone) =>
                {
                    return tombstone.Type == Tombstone.EntityKind.Note;
                }).Select((tombstone) => { return tombstone.Id; });

                List<Attachment> deletedAttachments;
                using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
                {
                    // A tombstone whose id matches a record imported in this job counts as
                    // revived. It is logged at debug level and removed, so that record is no
                    // longer marked as deleted.
                    HashSet<Guid> revivedIds = new HashSet<Guid>(connection.GetExistingIds<Tombstone>(importedIds));
                    foreach (Guid revivedId in revivedIds)
                    {
                        _logger.Log(
                            ExchangeLogLevel.Debug,
                            job, 
                            DecodeString("¿fftlvHJ\u0014o-$2$*\n\u0002\u0016Z", "") + string.Format("{0}", revivedId),
                            /*line:*/ 347);
                    }
                    connection.DeleteByIds<Tombstone>(revivedIds);
                    connection.SaveChanges();
                }

                using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
                {
                    // Deleted attachments are loaded before their rows are removed, so their files
                    // can be removed from the blob store afterward.
                    deletedAttachments = connection.GetByIds<Attachment>(new HashSet<Guid>(deletedAttachmentIds));
                    connection.DeleteByIds<Thought>(deletedThoughtIds);
                    connection.DeleteByIds<Link>(deletedLinkIds);
                    connection.DeleteByIds<Attachment>(deletedAttachmentIds);
                    connection.DeleteByIds<Note>(deletedNoteIds);
                    connection.SaveChanges();
                }

                // Runs the folder pass again after deletions. The folders of deleted attachments
                // are added to the set only afterwards, so they are covered by the final pass
                // after copying, when the brain has no shared folders.
                if (_settings.RemoveAttachmentFolders == YesNo.Yes)
                {
                    DeleteItemFolders(job.Brain, foldersToDelete, false);

                    Brain brain = job.Brain;
                    if (!brain.UsesSharedAttachmentFolders)
                    {
                        foreach (Attachment deletedAttachment in deletedAttachments)
                        {
                            foldersToDelete.Add(deletedAttachment.SourceId);
                        }
                    }
                }

                // Files of deleted attachments are removed through the blob store whether or not
                // folder removal is on.
                _blobStore.RemoveAttachmentFiles(job.Brain, new HashSet<Attachment>(deletedAttachments));
            }

            // Source paths are resolved against the exchange folder, not against the brain's own
            // folders.
            exchangePaths = _filePathResolverFactory.CreateForFolder(folder);
            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                int updatedCount = 0;
                int copiedCount = 0;
                // Source paths already handled. A later attachment with the same path is logged as
                // a warning and skipped, and it does not advance copiedCount.
                HashSet<string> copiedPaths = new HashSet<string>();

                foreach (Attachment attachment in attachmentsToCopy)
                {
                    cancellationToken?.ThrowIfCancellationRequested();

                    string sourcePath = exchangePaths.GetAttachmentPath(attachment);

                    if (copiedPaths.Contains(sourcePath))
                    {
                        _logger.Log(
                            ExchangeLogLevel.Warn,
                            job,
                            DecodeString("éª¡¿¦´\u008A\u008CÒ\u009Anxv6rB\u000BVL0+'6=\u0017\u000FQ\u001E\u0016êè´úÖÝÑÔÖ¨©½®Á", "t`úê})") + string.Format("{0}", attachment.Id) + DecodeString("'U", "=\u0090\u0095£Cw\tG") + sourcePath + DecodeString("\u0094", "¢Õ\u009F±\u0004æCÜ~-"),
                            /*line:*/ 404);
                    }
                    else
                    {
                        copiedPaths.Add(sourcePath);

                        // Because copiedCount starts at zero, this fires before the very first
                        // copy as well as at every multiple of GarbageCollectInterval.
                        if (copiedCount % GarbageCollectInterval == 0)
                        {
                            _logger.Log(
                                ExchangeLogLevel.Debug,
                                job,
                                DecodeString("", "Ë©\u0099üÌãevfM") + string.Format("{0}", copiedCount) + DecodeString("èàö", "ÒIfF\u000C") + string.Format("{0}", attachmentsToCopy.Count) + DecodeString("\u0090", "¦ó`Ã\u000F\u001C¹Ù,Ô8Üñ"),
                                /*line:*/ 416);
                            System.GC.Collect();
                        }
                        // Progress for this stage is reported every 100 copies, starting at 0, and
                        // the value sent is the count before the current copy.
                        if (copiedCount % 100 == 0)
                        {
                            reportProgress(job.JobId, DataExchangeStage.MovingAttachments, attachmentsToCopy.Count, copiedCount);

                            _logger.Log(
                                ExchangeLogLevel.Debug,
                                job,
                                DecodeString("\\`pTN@R\u001C\">%9<\u000E\0\u0011\u0015öúª·", "") + string.Format("{0}", copiedCount) + DecodeString("K]Y", "\u001A\u0003Õxü(%à") + string.Format("{0}", attachmentsToCopy.Count) + DecodeString("µ", "À\u0001\u00AD,·ÙRÐ*\u00123q"),
                                /*line:*/ 422);
                        }

                        try
                        {
                            // Web links and external folders have no file in the exchange folder,
                            // so only a reference is stored.
                            if (attachment.Type == AttachmentType.WebLink || attachment.Type == AttachmentType.ExternalFolder)
                            {
                                _blobStore.StoreReference(job.Brain, attachment);
                            }
                            else
                            {
                                long fileLength;

                                // The stream is closed before the length check runs. A failed
                                // store is logged with its first error, but the length check still
                                // follows.
                                using (FileStream stream = File.OpenRead(sourcePath))
                                {
                                    StoreResult result = _blobStore.StoreFile(
                                                          job.Brain,
                                                          attachment, stream, true);

                                    if (!result.IsSuccess())
                                    {
                                        _logger.Log(
                                             ExchangeLogLevel.Error,
                                             job,
                                             DecodeString("'\u001B\u0002\u0018\u000C¥ïüêØÁÁÑ\u009D¥¿¦¸\u0083\u008F\u0083\u0090\u0092p+fv\0EBZ^c9%7-\u0003M", "\u001BZxt4Øñ") + result.Errors[0] + DecodeString("\0", "·þM*Òf©"),
                                             /*line:*/ 432);
                                    }
                                }
                                // DataLength is corrected from the real file size and written
                                // through the same connection. If the record says 1,000 bytes and
                                // the file has 1,024, DataLength becomes 1,024 and updatedCount
                                // rises by one.
                                fileLength = new FileInfo(sourcePath).Length;
                                if (fileLength != attachment.DataLength)
                                {
                                    attachment.DataLength = fileLength;
                                    connection.Update<Attachment>(attachment, false, true, false);
                                    updatedCount++;
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // Any exception for one attachment is logged with its path, expected
                            // length and the exception itself, and the loop moves on to the next
                            // attachment.
                            _logger.Log(
                                 ExchangeLogLevel.Error,
                                 job,
                                 DecodeString("", "¥¢Á\\\u0083ó\u0015") + sourcePath + DecodeString("", "Û\nJ\u0014-ñ©Ç") + string.Format("{0}", attachment.DataLength) + DecodeString("\u001B\u0008", "\u0018Zü±fÛæ#Ý\u001A") + string.Format("{0}", ex),
                                 /*line:*/ 445);
                        }
                        // copiedCount also advances after a failure, so it counts attempts rather
                        // than successful copies.
                        copiedCount++;
                    }
                }
                // Saves the DataLength corrections made while copying.
                connection.SaveChanges();
            }

            // Final folder pass with finalPass true, run after every copy has been attempted.
            if (_settings.RemoveAttachmentFolders == YesNo.Yes)
                DeleteItemFolders(job.Brain, foldersToDelete, true);

            // The ids come out in HashSet order, so callers get them in no particular order.
            return new DataImportResult(thoughtIdsWithAttachments.ToList());
        }

        /// <summary>
        /// Imports the job's sync point file on its own connection, separately from ImportData. A
        /// missing file is logged as a warning and nothing is imported. No cancellation token is
        /// passed, and no ids are collected.
        /// </summary>
        public void ImportSyncPoints(IDataExchangeJob job, Action<Guid,
            DataExchangeStage, int, int> reportProgress,
            Action<BrainEntity> onFailure)
        {
            int syncPointTotal;
            int syncPointCount = 0;

            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                string syncPointsPath = Path.Combine(
                    _exchangeFolders.GetJobFolder(job.JobId),
                    ExchangeFileNames.SyncPointsFile
                    );

                if (!File.Exists(syncPointsPath))
                {
                    _logger.Log(
                        ExchangeLogLevel.Warn,
                        job,
                        DecodeString("\"\u001CZÒñáõ½ôÄÛ×´´àõ\u008F\u0088\u0083\u0081\u0088iii;", "÷\tà\u008AÂ"),
                        /*line:*/ 471);
                    return;
                }

                // The newline total is used only for progress reporting.
                syncPointTotal = FileUtility.CountCharacter('\n', syncPointsPath);

                this.ImportEntities<SyncPoint>(
                    job,
                    syncPointsPath, null, connection, default(CancellationToken?),
                    onFailure, syncPoint =>
                    {

                        // The counter is captured by the closure and incremented once per record
                        // before progress is reported, so the first record reports 1.
                        int previousCount = syncPointCount;
                        syncPointCount = previousCount + 1;

                        reportProgress(
                            job.JobId,
                            DataExchangeStage.InsertingSyncPoints,
                            syncPointTotal,
                            syncPointCount);
                    });

                connection.SaveChanges();
            }
        }

        /// <summary>
        /// Removes the folder of each listed item under the brain's own paths and skips ids whose
        /// folder does not exist. finalPass is passed unchanged to the native delete, and an empty
        /// set does nothing.
        /// </summary>
        void DeleteItemFolders(Brain brain, HashSet<Guid> itemIds, bool finalPass)
        {
            BrainFilePathResolver brainPaths = _filePathResolverFactory.CreateForBrain(brain);
            foreach (Guid itemId in itemIds)
            {
                string itemFolder = brainPaths.GetItemFolder(itemId);
                if (Directory.Exists(itemFolder))
                {
                    _nativeUtilities.DeleteDirectory(itemFolder, finalPass);
                }
            }
        }

        /// <summary>
        /// Streams one JSON-lines file of ExchangeRecord&lt;T&gt; records. For each one, it checks
        /// cancellation, records the id, sanitizes external attachment fields, runs onEntity, then
        /// inserts or updates the entity. A failed write is logged and handed to onFailure, and the
        /// loop goes on. Cancellation throws out of the loop, so the caller's SaveChanges for that
        /// stage is never reached.
        /// </summary>
        void ImportEntities<T>(
            IDataExchangeJob job,
            string filePath,
            HashSet<Guid> importedIds,
            BrainDataConnection connection,
            CancellationToken? cancellationToken,
            Action<T> onFailure,
            Action<T> onEntity)
             where T : BrainEntity, new()
        {
            int processed = 0;
            string typeName = typeof(T).Name;
            // Counted here only for the percentage shown in debug logs.
            int total = FileUtility.CountCharacter('\n', filePath);

            foreach (ExchangeRecord<T> record in JsonLineReader.ReadLines<ExchangeRecord<T>>(filePath))
            {
                cancellationToken?.ThrowIfCancellationRequested();

                // importedIds is null for tombstones and sync points.
                if (importedIds != null)
                    importedIds.Add(record.Entity.Id);

                if (record.Entity is Attachment)
                {
                    Attachment attachment = record.Entity as Attachment;

                    // Only attachments that point outside the brain have their Name and Location
                    // sanitized. When either one changes, a warning shows the old and new name,
                    // and both fields take the sanitized values.
                    if (attachment.Type == AttachmentType.ExternalFile ||
                        attachment.Type == AttachmentType.WebLink ||
                        attachment.Type == AttachmentType.ExternalFolder ||
                        attachment.Type == AttachmentType.ExternalLink)
                    {
                        string name = UrlSanitizer.Sanitize(attachment.Name, false, true);
                        string location = UrlSanitizer.Sanitize(attachment.Location, true, true);

                        if (name != attachment.Name || location != attachment.Location)
                        {
                            _logger.Log(
                                ExchangeLogLevel.Warn,
                                job,
                                DecodeString("ÅûÕÀÒÙ¨¦¨ö´\u0088\u0087\u0097\u009E`d/ptHN\\X-\"nw", "ål^æë|¤Ù}\u000Eu") + attachment.Name + DecodeString("æë¥°\u0094\u008FÎ×", "Ö\u0092É\u0091¢") + name + DecodeString("]¨", "c@E\u0096)"),
                                /*line:*/ 528);

                            attachment.Name = name;
                            attachment.Location = location;
                        }
                    }
                }

                // onEntity runs before the write, so callbacks can alter the entity, as the
                // thought stage does with TypeId. It also runs for records whose write later
                // fails.
                onEntity(record.Entity);

                try
                {
                    // Change log values longer than 1,024 characters are cut to their first 1,024;
                    // a 1,500-character value keeps 1,024, and null values are left alone.
                    if (record.Entity is ChangeLogEntry)
                    {
                        ChangeLogEntry entry = record.Entity as ChangeLogEntry;

                        if (entry.OldValue != null && entry.OldValue.Length > 1024)
                            entry.OldValue = entry.OldValue.Substring(0, 1024);
                        if (entry.NewValue != null && entry.NewValue.Length > 1024)
                            entry.NewValue = entry.NewValue.Substring(0, 1024);
                    }

                    // The record's IsNew flag from the exchange file chooses between insert and
                    // update.
                    if (record.IsNew)
                    {
                        connection.Insert(record.Entity);
                    }
                    else
                    {
                        connection.Update(record.Entity, false, true, false);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Log(
                        ExchangeLogLevel.Error,
                        job,
                        DecodeString("HfiM[\u0010^P6)!.\u0008\u0006\u0008V\u0012ö«çéÄÆÚÜÒ¤ê´¶«\u008F\u0099\u008DÛ", "?ïD\u0099øR\u008A#") + string.Format("{0}", record.Entity) + DecodeString(">\u0008\u000C", "oéÛè*\u0088EÈ") + string.Format("{0}", record.Entity.Id) + DecodeString("", "ìßaùì\u0081Ø×CKsh<") + string.Format("{0}", record.IsNew) + DecodeString("/", "²2ÈwA\u0084") + string.Format("{0}", ex),
                        /*line:*/ 560);
                    onFailure(record.Entity);
                }

                ++processed;
                if (processed % ProgressLogInterval == 0)
                {
                    // The percentage uses decimal division truncated to an int: 5,000 of 12,000
                    // gives 41.
                    var percent = (int)(((decimal)processed / total) * 100.0M);
                    _logger.Log(
                        ExchangeLogLevel.Debug,
                        job,
                        DecodeString("Jdb}mRHP\u001B", "") + string.Format("{0:#,#}", processed) + DecodeString("ý\u008B\u008DÒ", "íBdI\u008D\u008D") + string.Format("{0:#,#}", total) + DecodeString("\u0088\u0087", "õ=\u0015`t") + string.Format("{0}", percent) + DecodeString("\u009Céç", "") + typeName + DecodeString("", "\u001EÁ²@\u0002"),
                        /*line:*/ 571);
                }
            }

            // Logs the final count of processed records, including those whose write failed.
            _logger.Log(
                ExchangeLogLevel.Info,
                job,
                DecodeString("D`~~mMIW\u001A", "") + typeName + DecodeString("ÔÖ#C\u007FkzTYQ_b", "õ:ßäVfí\u00A0&£×") + string.Format("{0:#,0}", processed),
                /*line:*/ 575);
        }

    }
}
