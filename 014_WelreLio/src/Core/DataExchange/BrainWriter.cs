/*
 * Imports a job's incoming exchange files into a brain's data store. ImportExchangeData reads the
 * manifest, then streams attachments, links, thoughts, calendar events and internal records
 * through the generic ImportEntities. ImportEntities inserts or updates each record on a
 * connection opened for that phase, and hands it to a per-type callback that raises change
 * notifications, reports progress and gathers state. That gathered state (type links, attachments
 * to copy, source directories, deletion records) drives the later steps: applying deletions when
 * removeMissing is set, copying attachment payloads into the blob store, and updating directory
 * attributes on desktop hosts. ImportSyncPoints runs the same ImportEntities path for sync points
 * alone, and every log text is built at run time by DecodeText.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace WelreLio.Core.DataExchange
{
    using WelreLio.Core.Blobs;
    using WelreLio.Core.Data;
    using WelreLio.Core.Model;
    using WelreLio.Core.Paths;
    using WelreLio.Sys;

    /// <summary>
    /// Holds only its collaborators; all per-import state lives in locals of ImportExchangeData, so
    /// an instance carries no data from one import to the next.
    /// </summary>
    public class BrainWriter
    {
        /// <summary>
        /// Its HostKind decides whether the desktop-only steps run: tracking attachment source ids
        /// and updating attachment directory attributes.
        /// </summary>
        private readonly ICoreEnvironment _environment;

        /// <summary>
        /// Receives attachment content during the move step, and removes the blobs of attachments
        /// deleted when missing items are removed.
        /// </summary>
        private readonly ICoreBlobStore _blobStore;

        /// <summary>
        /// Source of each incoming file for a job: the manifest, the per-entity JSON lines files,
        /// attachment payloads, the line counts used as progress totals, and file lengths.
        /// </summary>
        private readonly ISyncDataStore _syncDataStore;

        /// <summary>
        /// Builds a path resolver per brain so UpdateAttachmentDirectories can map a source id to
        /// its attachment directory.
        /// </summary>
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

        /// <summary>
        /// Each import phase opens its own connection from here and disposes it when that phase
        /// ends.
        /// </summary>
        private readonly IBrainDataConnectionManager _connectionManager;

        /// <summary>
        /// Used only by UpdateAttachmentDirectories to change the attributes of attachment
        /// directories that exist.
        /// </summary>
        private readonly INativeCoreUtilities _nativeUtilities;

        /// <summary>
        /// Created once in the constructor from a decoded category name.
        /// </summary>
        private readonly IDataExchangeLogger _logger;

        /// <summary>
        /// LogProgress writes a debug line whenever the running count is a multiple of this, for
        /// example at 5,000, 10,000 and 15,000 items.
        /// </summary>
        private const int ProgressLogInterval = 5000;

        /// <summary>
        /// ImportEntities saves when count modulo this equals 49,999, that is after records 49,999,
        /// 99,999 and so on, and once more in its finally block.
        /// </summary>
        private const int SaveBatchSize = 50000;

        /// <summary>
        /// The move loop forces a garbage collection and logs whenever processedCount is a multiple
        /// of this, including 0, so the first file copied triggers one.
        /// </summary>
        private const int CollectInterval = 10000;

        /// <summary>
        /// Caps the per-file set of inserted ids; once 500,000 are held, later new records are
        /// still inserted but not added, so a repeated id past that point is not caught as a
        /// duplicate.
        /// </summary>
        private const int MaxTrackedNewIds = 500000;

        /// <summary>
        /// Only stores dependencies; nothing is opened or read until an import method runs.
        /// </summary>
        public BrainWriter(ICoreEnvironment environment, ICoreBlobStore blobStore, ISyncDataStore syncDataStore, IBrainFilePathResolverFactory filePathResolverFactory, IBrainDataConnectionManager connectionManager, INativeCoreUtilities nativeUtilities, IDataExchangeLoggerProvider loggerProvider)
        {
            _environment = environment;
            _blobStore = blobStore;
            _syncDataStore = syncDataStore;
            _filePathResolverFactory = filePathResolverFactory;
            _connectionManager = connectionManager;
            _nativeUtilities = nativeUtilities;
            _logger = loggerProvider.CreateLogger(DecodeText("", "Ë\u0003Ö47\u0098"));
        }

        /// <summary>
        /// Called from the import callbacks right after each count increment, so current starts at
        /// 1 and equals total on the last counted record.
        /// </summary>
        public void LogProgress(IDataExchangeJob job, string itemName, int total, int current)
        {
            // Example: total 20,000 and current 5,000 gives 5,000 * 100.0 / 20,000 = 25.00 percent
            // in the debug line.
            if (current % ProgressLogInterval == 0)
            {
                double percent = current * 100.0 / total;

                _logger.Log(ExchangeLogLevel.Debug, job,
                    DecodeText("ÃÿëúÔÙÑßâ", "oª\u0097Ø¯¼") + $"{current:N0}" + DecodeText("×\u0091`-", "Í\u0002n¹\u000F¶§Z»è;\u0099T") + $"{total:N0}" + DecodeText("\u0081\u0080", "=\u001AúO\u0083>") + $"{percent:N2}" + DecodeText("÷ðÀ", "") + itemName + DecodeText("+}{JBMAOm", "YI²µ\u0013\u000Eõ\""), 47);
            }
            if (current == total)
            {
                // When a decoded marker text occurs in the name, the name is cut from the marker's
                // position onward and trimmed before the completion line is logged.
                string shortName = itemName;
                if (shortName.IndexOf(DecodeText("E", "ïw8\u0099Ã²ø\u00ADª\u0097X")) != -1)
                {
                    shortName = shortName.Remove(shortName.IndexOf(DecodeText("Ó", "\r_\u0091±(ïz\u0010"))).Trim();
                }

                _logger.Log(ExchangeLogLevel.Info, job,
                    DecodeText("éßÓ\u00AD¸º¼\u0084Ç", "\u000BÀþä\u0094\tHfã") + shortName + DecodeText("´¶\u0082àÞÄÛ·¸¶¾Á", "àá`q§ë") + $"{current:N0}", 55);
            }
        }

        /// <summary>
        /// Order matters: links are read before thoughts so the type map is ready when thoughts are
        /// read, and all entity files are loaded before deletions, file copies and directory
        /// updates. Cancellation throws OperationCanceledException, and phases already saved stay
        /// saved. Returns the ids of thoughts that own imported attachments.
        /// </summary>
        public ImportResult ImportExchangeData(IDataExchangeJob job, bool removeMissing, IBrainChangeNotifier notifier, CancellationToken? cancellationToken, Action<Guid, ExchangeStage, int, int> progress, Action<SyncEntity> onFailed)
        {
            ExchangeManifest manifest;
            HashSet<Guid> importedIds;

            string line;
            // Only the first line of the manifest file is parsed as JSON; it supplies the brain
            // id, the format version and the per-attachment file states.
            using (StreamReader reader = _syncDataStore.OpenReader(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.Manifest))
            {
                line = reader.ReadLine();
                manifest = JsonConvert.DeserializeObject<ExchangeManifest>(line);
            }

            _logger.Log(ExchangeLogLevel.Info, job,
                DecodeText("âßÉ¯µº¼²\u0084Ê³\u008Aan`5", "*¼ª\u001A\u0003ð80ÙSï]") + $"{manifest.BrainId}" + DecodeText("·§£Ùâ­Ôµ¼`", "¥\u0012v\u0096Ò") + $"{manifest.ExchangeFormatVersion}" + DecodeText("\u008E", ""), 70);

            // A null set tells ImportEntities not to collect ids; with removeMissing set, ids from
            // every file except deletions are gathered here for the stale-deletion step.
            importedIds = removeMissing ? new HashSet<Guid>() : null;

            // Ids of thoughts owning an imported attachment, collapsed by the set; this becomes
            // the ImportResult.
            HashSet<Guid> ownerThoughtIds = new HashSet<Guid>();
            // Attachments whose content is copied into the blob store after all records are in.
            List<Attachment> attachmentsToMove = new List<Attachment>();
            // Source ids whose attachment directories get attribute updates; filled only on
            // desktop hosts for brains that are not cloud-only.
            HashSet<Guid> attachmentSourceIds = new HashSet<Guid>();
            // Maps a thought id (ThoughtIdB of a type link) to its type thought id (ThoughtIdA); a
            // later link for the same thought overwrites an earlier one.
            Dictionary<Guid, Guid> thoughtTypeIds = new Dictionary<Guid, Guid>();

            int attachmentCount = 0;
            // The attachments file's line count is the progress total, one record per line.
            int attachmentTotal = _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.Attachments);

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                // The callback runs before the record is inserted or updated, so it sees the
                // sanitized name and location.
                ImportEntities<Attachment>(job, ExchangeFileNames.Attachments, importedIds, connection, cancellationToken, onFailed,
                    attachment =>
                    {
                        // Thought-owned attachments add their owner to the result; link-owned ones
                        // only raise a link notification below.
                        if (attachment.SourceType == Attachment.SourceKind.Thought)
                        {
                            ownerThoughtIds.Add(attachment.SourceId);
                        }

                        if (attachment.SourceType == Attachment.SourceKind.Thought)
                        {
                            notifier?.ThoughtsChanged(new Guid[] { attachment.SourceId });
                        }
                        else if (attachment.SourceType == Attachment.SourceKind.Link)
                        {
                            notifier?.LinksChanged(new Guid[] { attachment.SourceId });
                        }

                        notifier?.AttachmentsChanged(new Guid[] { attachment.Id });

                        // Icon attachments report an icon change on their source with true.
                        if (attachment.IsIcon)
                        {
                            notifier?.IconChanged(attachment.SourceId, true);
                        }

                        // Decides whether there is a payload to copy: file attachments from format
                        // versions below 4 are all taken, newer ones only when the manifest marks
                        // their file state Included; notes files and images are taken; every other
                        // type is not.
                        bool include;
                        if (attachment.IsFile)
                        {
                            if (manifest.ExchangeFormatVersion < 4)
                            {
                                include = true;
                            }
                            else
                            {
                                include = manifest.AttachmentFileStates[attachment.Id] == AttachmentFileState.Included;
                            }
                        }
                        else if (attachment.Type == AttachmentType.NotesFile || attachment.Type == AttachmentType.NotesImage)
                        {
                            include = true;
                        }
                        else
                        {
                            include = false;
                        }

                        if (include)
                        {
                            attachmentsToMove.Add(attachment);
                            // Directory tracking applies on desktop hosts only and is skipped for
                            // cloud-only brains.
                            if (_environment.HostKind == CoreHostKind.Desktop)
                            {
                                if (!job.Brain.IsCloudOnly)
                                {
                                    attachmentSourceIds.Add(attachment.SourceId);
                                }
                            }
                        }

                        attachmentCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingAttachments, attachmentTotal, attachmentCount);

                        LogProgress(job, DecodeText("Ý×ÞÐÛ×«¨º¯", "ê<¢ÒÎ,\nözy\u0015L\u0082"), attachmentTotal, attachmentCount);
                    });
            }

            int linkCount = 0;
            int linkTotal = _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.Links);

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                // Links are imported before thoughts so thoughtTypeIds is complete by the time
                // thought records are read.
                ImportEntities<Link>(job, ExchangeFileNames.Links, importedIds, connection, cancellationToken, onFailed,
                    link =>
                    {
                        // Both endpoints of each link are reported as changed thoughts when a
                        // notifier is given.
                        notifier?.ThoughtsChanged(new Guid[] { link.ThoughtIdA, link.ThoughtIdB });

                        if (link.Kind == LinkKind.TypeLink)
                        {
                            notifier?.TypesChanged();
                        }

                        if (link.Meaning == LinkMeaning.TypeOf || link.Meaning == LinkMeaning.SubTypeOf)
                        {
                            // Example: a TypeOf link with ThoughtIdA = T and ThoughtIdB = X stores
                            // X -> T, and when thought X is read later its TypeId is set to T.
                            thoughtTypeIds[link.ThoughtIdB] = link.ThoughtIdA;
                        }

                        // Links starting at the brain's special pins thought signal a pins change.
                        if (link.ThoughtIdA == SpecialThoughtIds.GetPinsThoughtId(job.BrainId))
                        {
                            notifier?.PinsChanged();
                        }

                        linkCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingLinks, linkTotal, linkCount);

                        LogProgress(job, DecodeText("ÂüòÈ", ""), linkTotal, linkCount);
                    });
            }

            int thoughtCount = 0;
            int thoughtTotal = _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.Thoughts);

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                // Changes this callback makes to a thought, such as TypeId, are persisted because
                // onRead runs before Insert or Update.
                ImportEntities<Thought>(job, ExchangeFileNames.Thoughts, importedIds, connection, cancellationToken, onFailed,
                    thought =>
                    {
                        notifier?.ThoughtsChanged(new Guid[] { thought.Id });

                        if (thought.Kind == ThoughtKind.Type)
                        {
                            notifier?.TypesChanged();
                        }

                        if (thought.Kind == ThoughtKind.Tag)
                        {
                            notifier?.TagsChanged();
                        }

                        // Only thoughts that appear as ThoughtIdB of a type link are changed;
                        // others keep the TypeId from the file.
                        if (thoughtTypeIds.ContainsKey(thought.Id))
                        {
                            thought.TypeId = thoughtTypeIds[thought.Id];
                        }

                        thoughtCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingThoughts, thoughtTotal, thoughtCount);

                        LogProgress(job, DecodeText("", "ÂI!¥yÐ\u001B\u0011"), thoughtTotal, thoughtCount);
                    });
            }

            int eventCount = 0;
            int eventTotal = _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.CalendarEvents);

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                ImportEntities<CalendarEvent>(job, ExchangeFileNames.CalendarEvents, importedIds, connection, cancellationToken, onFailed,
                    calendarEvent =>
                    {
                        notifier?.CalendarEventsChanged(new Guid[] { calendarEvent.Id });

                        eventCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingCalendarEvents, eventTotal, eventCount);

                        LogProgress(job, DecodeText("", "\u001D\u00A0à6P\u0017Ò4"), eventTotal, eventCount);
                    });
            }

            // Cancellation is checked once more between the entity files and the internal files;
            // per-record checks happen inside ImportEntities.
            CancellationToken token;
            if (cancellationToken.HasValue)
            {
                token = cancellationToken.GetValueOrDefault();
                token.ThrowIfCancellationRequested();
            }

            int internalCount = 0;
            // One shared total and counter span all six internal files, so progress covers them as
            // a single stage and the completion line in LogProgress appears once, on the final
            // record across the six files.
            int internalTotal = 0;

            internalTotal += _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.BrainSettings);
            internalTotal += _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.ModificationLog);
            internalTotal += _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.BrainUsers);
            internalTotal += _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.Deletions);
            internalTotal += _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.History);
            internalTotal += _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.ContentEntries);

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                ImportEntities<BrainSetting>(job, ExchangeFileNames.BrainSettings, importedIds, connection, cancellationToken, onFailed,
                    setting =>
                    {
                        notifier?.SettingsChanged();
                        // With a notifier, each setting raises a settings notification, and the
                        // wallpaper key adds a wallpaper one.
                        if (setting.GetKey() == BrainSettingKey.WallpaperImageLocation)
                        {
                            notifier?.WallpaperChanged();
                        }

                        internalCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingInternalItems, internalTotal, internalCount);

                        LogProgress(job, DecodeText("TJ_WK.&\"\u001C(\u0006\u0007\u0002X\u0003¦ÏæúËÇãÒÊ±¥½½", ""), internalTotal, internalCount);
                    });
            }

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                ImportEntities<ModificationLogEntry>(job, ExchangeFileNames.ModificationLog, importedIds, connection, cancellationToken, onFailed,
                    logEntry =>
                    {
                        internalCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingInternalItems, internalTotal, internalCount);

                        LogProgress(job, DecodeText("", "0\u0014t\u000B9(\"¯\u00AD\u0015"), internalTotal, internalCount);
                    });
            }

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                ImportEntities<BrainUserEntry>(job, ExchangeFileNames.BrainUsers, importedIds, connection, cancellationToken, onFailed,
                    userEntry =>
                    {
                        internalCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingInternalItems, internalTotal, internalCount);

                        LogProgress(job, DecodeText("", "9A\u0087Qö\u0090Pt"), internalTotal, internalCount);
                    });
            }

            // Deletion records are collected whether or not removeMissing is set, but they are
            // applied to other tables only when it is.
            List<DeletionRecord> deletions = new List<DeletionRecord>();
            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                // Null is passed for importedIds, so deletion record ids are never added to the
                // set used to find stale deletions.
                ImportEntities<DeletionRecord>(job, ExchangeFileNames.Deletions, null, connection, cancellationToken, onFailed,
                    deletion =>
                    {
                        deletions.Add(deletion);

                        // Each deletion is announced as it is read, before it is applied.
                        notifier?.EntityDeleted(deletion);

                        internalCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingInternalItems, internalTotal, internalCount);

                        LogProgress(job, DecodeText("¬\u0082\u0087\u009Fpgq{WQI^Ia4o\u00022\t\t\u0001\rïéë", "\u0086ËW<Ð"), internalTotal, internalCount);
                    });
            }

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                ImportEntities<HistoryEntry>(job, ExchangeFileNames.History, importedIds, connection, cancellationToken, onFailed,
                    historyEntry =>
                    {
                        internalCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingInternalItems, internalTotal, internalCount);

                        LogProgress(job, DecodeText("}U6,\"9?\t%\u0007\u001Fìû¯ê½âÂ×Õ¤\u0083«³µ\u008D\u0083\u0085\u0091oi", "»ì\u0093÷<\u0002i¢"), internalTotal, internalCount);
                    });
            }

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                ImportEntities<ContentEntry>(job, ExchangeFileNames.ContentEntries, importedIds, connection, cancellationToken, onFailed,
                    contentEntry =>
                    {
                        internalCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingInternalItems, internalTotal, internalCount);

                        LogProgress(job, DecodeText("àÞÃÛ·¢²¶¨\u009C\u008A\u009B\u008E%p3\\HMCRt*8&8\u000E\u0004\u000B", "Ó,ËÝêTß¸\u009A-X>ª¶"), internalTotal, internalCount);
                    });
            }

            // This call passes false before deletions and file copies; the matching call with true
            // follows the move loop.
            if (_environment.HostKind == CoreHostKind.Desktop)
            {
                UpdateAttachmentDirectories(job.Brain, attachmentSourceIds, false);
            }

            // Runs only on request, and without cancellation checks.
            if (removeMissing)
            {
                IEnumerable<Guid> deletedThoughtIds;
                IEnumerable<Guid> deletedLinkIds;
                IEnumerable<Guid> deletedAttachmentIds;
                IEnumerable<Guid> deletedContentEntryIds;
                List<Attachment> deletedAttachments;

                using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
                {
                    // Asks the connection for stored deletion record ids not among the ids
                    // imported from the other files in this job, logs each, and removes those
                    // records.
                    HashSet<Guid> staleDeletionIds = new HashSet<Guid>(connection.GetIdsNotIn<DeletionRecord>(importedIds));

                    foreach (Guid staleId in staleDeletionIds)
                    {
                        _logger.Log(ExchangeLogLevel.Debug, job, DecodeText("ñó\u0094¿", "") + $"{staleId}", 342);
                    }

                    connection.DeleteByIds<DeletionRecord>(staleDeletionIds);
                    connection.SaveChanges();
                }

                // These queries are lazy; they are evaluated over the deletions list when
                // DeleteByIds enumerates them.
                deletedThoughtIds = Enumerable.Select(
                    Enumerable.Where(deletions, deletion => deletion.Type == DeletionRecord.EntityKind.Thought),
                    deletion => deletion.Id);

                deletedLinkIds = Enumerable.Select(
                    Enumerable.Where(deletions, deletion => deletion.Type == DeletionRecord.EntityKind.Link),
                    deletion => deletion.Id);

                deletedAttachmentIds = Enumerable.Select(
                    Enumerable.Where(deletions, deletion => deletion.Type == DeletionRecord.EntityKind.Attachment),
                    deletion => deletion.Id);

                deletedContentEntryIds = Enumerable.Select(
                    Enumerable.Where(deletions, deletion => deletion.Type == DeletionRecord.EntityKind.ContentEntry),
                    deletion => deletion.Id);

                using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
                {
                    // Attachment rows are fetched before deletion so their source ids and blobs
                    // can still be handled after the rows are gone.
                    deletedAttachments = connection.GetByIds<Attachment>(new HashSet<Guid>(deletedAttachmentIds));
                    connection.DeleteByIds<Thought>(deletedThoughtIds);
                    connection.DeleteByIds<Link>(deletedLinkIds);
                    connection.DeleteByIds<Attachment>(deletedAttachmentIds);
                    connection.DeleteByIds<ContentEntry>(deletedContentEntryIds);
                    connection.SaveChanges();
                }

                // Source ids of deleted attachments are added after this false call, so for their
                // directories only the final call with true applies.
                if (_environment.HostKind == CoreHostKind.Desktop)
                {
                    UpdateAttachmentDirectories(job.Brain, attachmentSourceIds, false);
                    BrainInfo brain = job.Brain;
                    if (!brain.IsCloudOnly)
                    {
                        foreach (Attachment deletedAttachment in deletedAttachments)
                        {
                            attachmentSourceIds.Add(deletedAttachment.SourceId);
                        }
                    }
                }

                // Runs on every host kind, using the attachments fetched before their rows were
                // deleted.
                _blobStore.DeleteAttachments(job.Brain, new HashSet<Attachment>(deletedAttachments));
            }

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                int updatedCount = 0;

                int processedCount = 0;

                // relativePath is the source id folder plus the resolver's file name; a second
                // attachment mapping to the same path is logged as a warning and skipped, without
                // advancing processedCount.
                HashSet<string> seenPaths = new HashSet<string>();

                foreach (Attachment attachment in attachmentsToMove)
                {
                    // Checked before each file; a throw here leaves the loop before the
                    // SaveChanges at its end.
                    if (cancellationToken.HasValue)
                    {
                        token = cancellationToken.GetValueOrDefault();
                        token.ThrowIfCancellationRequested();
                    }

                    string relativePath = Path.Combine(attachment.SourceId.ToString(), BrainFilePathResolver.GetAttachmentFileName(attachment));

                    if (seenPaths.Contains(relativePath))
                    {
                        _logger.Log(ExchangeLogLevel.Warn, job,
                            DecodeText("öô\u0093Á", "") + $"{attachment.Id}" + DecodeText("_Ý", "") + relativePath + DecodeText("\u000B", "«\u008E.íy&"), 397);
                    }
                    else
                    {
                        seenPaths.Add(relativePath);
                        if (processedCount % CollectInterval == 0)
                        {
                            _logger.Log(ExchangeLogLevel.Debug, job,
                                DecodeText("ÜÎÚÌßÓ£ë\u0095\u009AÀ\u0086\u009AÕ\u009Dp\u007FszHJK[Hyj", "Õ³PÀlx\u009Dº\u0019ø") + $"{processedCount}" + DecodeText("½\u008B\u008B", "µñy|\u00912") + $"{attachmentsToMove.Count}" + DecodeText("Ã", "Äûõ7\u0005"), 409);

                            GC.Collect();
                        }

                        // Progress is reported every 100 processed files, starting at 0, so a list
                        // of 250 reports at 0, 100 and 200.
                        if (processedCount % 100 == 0)
                        {
                            progress.Invoke(job.JobId, ExchangeStage.MovingAttachments, attachmentsToMove.Count, processedCount);
                            _logger.Log(ExchangeLogLevel.Debug, job,
                                DecodeText("k1#%11\u0001M\u0015\u000FöèóÿóÀÂÇÉûè", "\u000E\u0092ÄÖ\n") + $"{processedCount}" + DecodeText("\u009Aîè", "4$A!:\u008E\u0092h") + $"{attachmentsToMove.Count}" + DecodeText("%", "²\u00AD\u009C\u000E "), 415);
                        }

                        try
                        {
                            // Notes files and images go to the blob store directly without an
                            // incoming payload; every other included attachment is read from the
                            // incoming folder at relativePath.
                            if (attachment.Type == AttachmentType.NotesFile || attachment.Type == AttachmentType.NotesImage)
                            {
                                _blobStore.StoreInlineAttachment(job.Brain, attachment);
                            }
                            else
                            {
                                using (Stream stream = _syncDataStore.OpenStream(job.JobId, ExchangeDirectory.Incoming, relativePath, FileAccess.Read, 0L, 0L))
                                {
                                    BlobWriteResult result = _blobStore.StoreAttachment(job.Brain, attachment, stream, true);
                                    // A failed store logs only its first error; the length check
                                    // below still runs.
                                    if (!result.Succeeded())
                                    {
                                        _logger.Log(ExchangeLogLevel.Error, job,
                                            DecodeText("æØÃ×Íæ®»«\u009B\u0080\u009E\u0090Þgy`zAA]RP1l'5A\n\u0003\u0019\u001F¤øæöÒÂ\u008E", "V^Á-\u0094\u000F#¶û7") + result.Errors[0] + DecodeText("Ò", ""), 425);
                                    }

                                    // The incoming file's length replaces the recorded DataLength
                                    // when they differ: a record with DataLength 0 and a 2,048
                                    // byte incoming file becomes 2,048 and its row is updated.
                                    long length = _syncDataStore.GetFileLength(job.JobId, ExchangeDirectory.Incoming, relativePath);
                                    if (length != attachment.DataLength)
                                    {
                                        attachment.DataLength = length;
                                        connection.Update<Attachment>(attachment, false, false);

                                        updatedCount++;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure for one file is logged with its path and recorded length,
                            // and the loop moves on; processedCount still advances.
                            _logger.Log(ExchangeLogLevel.Error, job,
                                DecodeText("", "") + relativePath + DecodeText("´ìËÝØ\u0097Ò\u00A0¢´®\u0089È", "") + $"{attachment.DataLength}" + DecodeText("\u0008\u0019", "") + $"{ex}", 438);
                        }

                        processedCount++;
                    }
                }

                // One save covers all DataLength updates made in the loop.
                connection.SaveChanges();
            }

            // The second attribute update passes true over every tracked source id, including
            // those of deleted attachments.
            if (_environment.HostKind == CoreHostKind.Desktop)
            {
                UpdateAttachmentDirectories(job.Brain, attachmentSourceIds, true);
            }

            // Order follows set enumeration, not import order.
            return new ImportResult(Enumerable.ToList(ownerThoughtIds));
        }

        /// <summary>
        /// Rebuilds a text from its encoded form: the seed is the sum of the key's first four
        /// characters, and each character is XORed with (seed + 7 * index) modulo 255. Example:
        /// seed 10 gives masks 10, 17 and 24 for positions 0, 1 and 2. Applying the same key twice
        /// restores the input.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Uses its own connection and no cancellation; when the sync points file is absent it logs
        /// a warning and returns without importing anything.
        /// </summary>
        public void ImportSyncPoints(IDataExchangeJob job, Action<Guid, ExchangeStage, int, int> progress, Action<SyncEntity> onFailed)
        {
            int syncPointTotal;
            int syncPointCount = 0;

            using (IBrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                bool missing = !_syncDataStore.FileExists(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.SyncPoints);
                if (missing)
                {
                    _logger.Log(ExchangeLogLevel.Warn, job, DecodeText("èêÎ¼¾»½ËÕ×ÛûÿØå", "çõG¥n«\"\u0013\u0006"), 463);
                    return;
                }
                // Counted only after the existence check, since counting needs the file.
                syncPointTotal = _syncDataStore.CountLines(job.JobId, ExchangeDirectory.Incoming, ExchangeFileNames.SyncPoints);

                ImportEntities<SyncPoint>(job, ExchangeFileNames.SyncPoints, null, connection, default(CancellationToken?), onFailed,
                    syncPoint =>
                    {
                        syncPointCount++;
                        progress.Invoke(job.JobId, ExchangeStage.InsertingSyncPoints, syncPointTotal, syncPointCount);
                    });
            }
        }

        /// <summary>
        /// For each source id whose attachment directory exists on disk, passes the directory and
        /// the flag to the native utilities; directories that don't exist are skipped silently.
        /// </summary>
        private void UpdateAttachmentDirectories(BrainInfo brain, HashSet<Guid> sourceIds, bool enable)
        {
            BrainFilePathResolver resolver = _filePathResolverFactory.Create(brain);
            foreach (Guid sourceId in sourceIds)
            {
                string directory = resolver.GetAttachmentDirectory(sourceId);
                if (Directory.Exists(directory))
                {
                    _nativeUtilities.UpdateDirectoryAttributes(directory, enable);
                }
            }
        }

        /// <summary>
        /// Streams one JSON lines file of ExchangeRecord&lt;T&gt;, sanitizing attachment names,
        /// calling onRead, then inserting new records or updating existing ones. Store failures per
        /// record are logged and passed to onFailed without stopping; exceptions from onRead or
        /// cancellation escape after the finally block re-enables tracking and saves.
        /// </summary>
        private void ImportEntities<T>(IDataExchangeJob job, string fileName, HashSet<Guid> importedIds, IBrainDataConnection connection, CancellationToken? cancellationToken, Action<T> onFailed, Action<T> onRead) where T : SyncEntity, new()
        {
            int count = 0;
            using (StreamReader reader = _syncDataStore.OpenReader(job.JobId, ExchangeDirectory.Incoming, fileName))
            {
                // Scoped to one file, so duplicate detection does not reach across files or calls.
                HashSet<Guid> insertedIds = new HashSet<Guid>();
                try
                {
                    // Change tracking stays off for the bulk load; the finally block turns it back
                    // on however the loop ends.
                    connection.DisableChangeTracking();

                    foreach (ExchangeRecord<T> record in JsonLinesReader.ReadLines<ExchangeRecord<T>>(reader))
                    {
                        if (cancellationToken.HasValue)
                        {
                            cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested();
                        }

                        if (importedIds != null)
                        {
                            // Ids are collected before any store attempt, so a record that fails
                            // to save still counts as imported.
                            importedIds.Add(record.Entity.Id);
                        }

                        if (record.Entity is Attachment)
                        {
                            Attachment attachment = record.Entity as Attachment;
                            // Only internal and notes file or folder types are sanitized; name and
                            // location go through FileNameSanitizer with different flags, and the
                            // record changes only when either result differs.
                            if (attachment.Type == AttachmentType.InternalFile ||
                                attachment.Type == AttachmentType.NotesFile ||
                                attachment.Type == AttachmentType.NotesImage ||
                                attachment.Type == AttachmentType.InternalFolder)
                            {
                                string name = FileNameSanitizer.Sanitize(attachment.Name, false, true);
                                string location = FileNameSanitizer.Sanitize(attachment.Location, true, true);
                                if (name != attachment.Name || location != attachment.Location)
                                {
                                    _logger.Log(ExchangeLogLevel.Warn, job,
                                        DecodeText("¥«°ÁÞÙÇËËákp¬c", "ÚÅ\u0011ÎÊgS\n\u0007²Ñ,\u000C¬\u009D") + attachment.Name +
                                        DecodeText("QZöáûþ½\u0086", "TªX\u001C´Ø\u0087") + name + DecodeText("\u0096\u0095", ""), 522);
                                    attachment.Name = name;
                                    attachment.Location = location;
                                }
                            }
                        }
                        // onRead runs outside the inner try, so an exception from a callback ends
                        // the whole file import instead of reaching onFailed.
                        onRead.Invoke(record.Entity);
                        try
                        {
                            if (record.Entity is ModificationLogEntry)
                            {
                                ModificationLogEntry logEntry = record.Entity as ModificationLogEntry;
                                // Old and new values longer than 1,024 characters are cut to their
                                // first 1,024; null values are left alone.
                                if (logEntry.OldValue != null && logEntry.OldValue.Length > 1024)
                                {
                                    logEntry.OldValue = logEntry.OldValue.Substring(0, 1024);
                                }

                                if (logEntry.NewValue != null && logEntry.NewValue.Length > 1024)
                                {
                                    logEntry.NewValue = logEntry.NewValue.Substring(0, 1024);
                                }
                            }

                            // IsNew from the exchange record chooses insert or update; updates
                            // pass false for both flags.
                            if (record.IsNew)
                            {
                                // A second new record whose id was already inserted from this file
                                // is logged and skipped.
                                if (insertedIds.Contains(record.Entity.Id))
                                {
                                    _logger.Log(ExchangeLogLevel.Warn, job,
                                        DecodeText("îÉÛÓ±£¿¿ÿ\u0082\u0098\u0084\u0097jiplz\u0006DP\u001B`", "·\u007F¦Ék-Æt") + $"{record.Entity.Id}" + DecodeText("xO", "¿X\u0081ÀÎØa\u0093\nÒN9"), 546);
                                }
                                else
                                {
                                    connection.Insert<T>(record.Entity);
                                    if (insertedIds.Count < MaxTrackedNewIds)
                                    {
                                        insertedIds.Add(record.Entity.Id);
                                    }
                                }
                            }
                            else
                            {
                                connection.Update<T>(record.Entity, false, false);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.Log(ExchangeLogLevel.Error, job,
                                DecodeText("", "\u00082à3µ") + $"{record.Entity}" + DecodeText("ìþú", "ÐGQc\u0010Æ+î°°") + $"{record.Entity.Id}" + DecodeText("\u00ADªØëÑÃÚ\u008E\u009B", "îù\u009C\u007F") + $"{record.IsNew}" + DecodeText("\u001B", "MÉ¸A") + $"{ex}", 562);
                            // onFailed gets the entity after logging, and the loop continues with
                            // the next record.
                            onFailed.Invoke(record.Entity);
                        }
                        count++;
                        // Example with 120,000 records: saves follow records 49,999 and 99,999,
                        // and the finally block saves the rest.
                        if (count % SaveBatchSize == 49999)
                        {
                            connection.SaveChanges();
                        }
                    }
                    return;
                }
                finally
                {
                    // Runs on normal completion and on exceptions, so records queued before a
                    // cancellation are still saved.
                    connection.EnableChangeTracking();

                    connection.SaveChanges();
                }
            }
        }
    }
}
