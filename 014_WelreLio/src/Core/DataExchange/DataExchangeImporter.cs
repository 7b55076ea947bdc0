/*
 * Loads an exchange package from a job's exchange data area into a brain's database, then writes
 * the attachment files into the blob store. Import reads the brain info record, then runs
 * ImportFile over one JSON-lines file per entity kind in a fixed order: attachments, links,
 * thoughts, calendar events, then settings, modification log, access records, deletions, usage and
 * property records. Each file gets its own session. Per-entity callbacks feed the change tracker,
 * the progress callback and LogProgress, and they collect state that later steps read: the
 * attachments to store, the source directories to clean, type ids taken from links, and the
 * deletion list. When deleteMissingItems is set, the ids seen during import decide which rows are
 * removed before attachment blobs are written. ImportSyncPoints is a separate entry point that
 * only loads sync points.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Utilities;


namespace WelreLio.Core.DataExchange
{
    /// <summary>
    /// Holds no per-import state in fields; everything an import collects lives in locals of
    /// Import, so one instance can run several jobs one after another.
    /// </summary>
    public class DataExchangeImporter
    {
        private readonly DataExchangeOptions options;
        private readonly ICoreBlobStore blobStore;
        private readonly ISyncDataStore dataStore;
        private readonly IBrainFilePathResolverFactory pathResolverFactory;
        private readonly IBrainDataConnectionManager connectionManager;
        private readonly INativeCoreUtilities nativeUtilities;
        private readonly IDataExchangeLogger logger;
        /// <summary>
        /// Decimal 5,000: LogProgress writes a debug line each time the running item count is a
        /// multiple of this.
        /// </summary>
        private const int ProgressLogInterval = 0x1388;
        /// <summary>
        /// Decimal 50,000: ImportFile flushes the session once per this many records inside a file.
        /// </summary>
        private const int SaveInterval = 0xC350;
        /// <summary>
        /// Decimal 10,000: during the attachment move phase a forced garbage collection runs each
        /// time the moved count is a multiple of this.
        /// </summary>
        private const int GarbageCollectInterval = 0x2710;
        /// <summary>
        /// Decimal 500,000: caps the per-file set of new ids kept for duplicate detection, which
        /// bounds its memory on very large files.
        /// </summary>
        private const int MaxTrackedNewIds = 0x7a120;

        public DataExchangeImporter(DataExchangeOptions options, ICoreBlobStore blobStore, ISyncDataStore dataStore, IBrainFilePathResolverFactory pathResolverFactory, IBrainDataConnectionManager connectionManager, INativeCoreUtilities nativeUtilities, IDataExchangeLoggerProvider loggerProvider)
        {
            this.options = options;
            this.blobStore = blobStore;
            this.dataStore = dataStore;
            this.pathResolverFactory = pathResolverFactory;
            this.connectionManager = connectionManager;
            this.nativeUtilities = nativeUtilities;
            logger = loggerProvider.GetLogger(DecodeString("", "W\u00f8\u001b\u00ec\u00c1\u0099\u00bd\u001e;\u00e4"));
        }
        private static string DecodeString(string value, string key)
        {
            // The mask seed is the sum of the key's first four characters; the rest of the key
            // does not affect the result.
            var e = (char)(key[0] + key[1] + key[2] + key[3]);
            var s = value.ToCharArray();
            // Each character is XORed with (seed + 7 × index) mod 255, so applying the same key
            // twice gives back the input; with seed 300, index 2 uses (300 + 14) % 255 = 59.
            for (var t = 0; t < s.Length; t++)
                s[t] = (char)(s[t] ^ ((e + (t * 7)) % 255));
            return new string(s);
        }
        /// <summary>
        /// Called from every per-entity callback with the running index, which each caller
        /// increments before the call, so current starts at 1.
        /// </summary>
        public void LogProgress(IDataExchangeJob job, string itemName, int total, int current)
        {
            // Debug lines appear only at multiples of 5,000, which keeps logging light on files
            // with many records.
            if (current % ProgressLogInterval is 0)
            {
                // Percentage as a double: current 5,000 of total 20,000 gives 25.00.
                var e = (current * 100d) / total;
                logger.Log(DataExchangeLogLevel.Debug, job, DecodeString("\r\u0045\u0003\u006a\u004f\u0171\u00ff\u006d\u002b\u0036\u00d5", "\rE\u0003jOÙm+6Õ") + $"{current:N0}" + DecodeString("=KM\u0012", "Û|×ì#\u0008:P") + $"{total:N0}" + DecodeString("\u0093\u0092", "\u008FØª\u00A0Ijaà\u008Cºç<s") + $"{e:N2}" + DecodeString("ST¤", "XÏ'']+äó]") + itemName + DecodeString("<LH[]\\2>z", "\x19b3\x1618\x1605\x15bf\x14b9\x10eb\xc56\x6f36\x1600\x262b"), 48);
            }

            // Only the final item of a file (current equal to total) produces the info-level
            // summary; an empty file never calls this at all.
            if (current != total)
                return;
            var s = itemName;
            // The item name is shortened at a decoded marker and trimmed, so the summary shows
            // only its leading part.
            if (s.IndexOf(DecodeString("¯", "é¨\u0006;ð")) is not -1)
                s = s[..s.IndexOf(DecodeString("K", "\x686\x65e\x631\x637\x613\x617\x600\x603\x602"))].Trim();
            logger.Log(DataExchangeLogLevel.Info, job, DecodeString("\u0004 >>-\r\t\u0017Z", "\xeb\x3c2\x357\x3d8\x3b4\x3bc\x3d5\x390\x3b5\x3a5\x3a6\x390\x3bb\x3cc\x383\x3b1\x3a0\x39b\x3d6\x3c7\x3a1\x3b6\x3a5\x3d1\x3d7\x3d3\x3d5\x3d5\x3d2\x37b\x3a2\x39c\x3b1\x390\x39d\x39c") + s + DecodeString("×Ó&DzhG[DRZe", "\x383\x39b\x394\x387\x389\x390") + $"{current:N0}", 56);
        }

        /// <summary>
        /// Returns only the thought ids collected from attachments whose source is a thought;
        /// links, thoughts and other kinds are reported through changeTracker instead.
        /// </summary>
        public ImportResult Import(IDataExchangeJob job, bool deleteMissingItems, ImportChangeTracker changeTracker, CancellationToken? cancellationToken, Action<Guid, DataExchangeStep, int, int> progress, Action<SyncEntity> onEntityFailed)
        {
            ExchangeBrainInfo brainInfo;
            // Only the first line of the brain info file is read and parsed as JSON; its format
            // version and attachment file states drive the attachment filter below.
            using (var reader = dataStore.OpenText(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.BrainInfo))
            {
                var line = reader.ReadLine();
                brainInfo = JsonConvert.DeserializeObject<ExchangeBrainInfo>(line);
            }

            logger.Log(DataExchangeLogLevel.Info, job, string.Concat(DecodeString("7èüüèÕÁÁÑ\u009D\u0086¹³°\u008EÇ", "\u0086\u007FÃ´"), $"{brainInfo.BrainId}", DecodeString("\x3\x6\x303\x1ee", "®Ï\u0015ý\u0010Æ$mw"), $"{brainInfo.ExchangeFormatVersion}", DecodeString(")", "èIíß\u000B'\u00ADSG\u0017O")), 71);

            // Null when missing items are not deleted; ImportFile uses a null-conditional add, so
            // no ids are tracked in that case.
            var seenIds = deleteMissingItems ? new HashSet<Guid>() : null;
            // Filled only for attachments attached to thoughts, and it becomes the import result.
            var changedThoughtIds = new HashSet<Guid>();
            var attachments = new List<Attachment>();
            // Attachment source ids whose local directories get cleaned in Full mode; the HashSet
            // keeps each id once.
            var sourceDirectories = new HashSet<Guid>();
            // Maps a thought id (ThoughtIdB of a type or supertype link) to ThoughtIdA; a later
            // link for the same thought overwrites an earlier one.
            var typeIds = new Dictionary<Guid, Guid>();
            var attachmentIndex = 0;
            // Line counts serve as progress totals, which assumes one record per line in each
            // exchange file.
            var attachmentCount = dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.Attachments);
            // A separate session per file keeps bulk mode and pending saves scoped to that file.
            using (var session = connectionManager.OpenSession(job.Brain))
            {
                // ImportFile calls this after name sanitization and before the entity is inserted
                // or updated.
                ImportFile<Attachment>(job, ExchangeFileNames.Attachments, seenIds, session, cancellationToken, onEntityFailed, attachment =>
                {
                    if (attachment.SourceType is Attachment.SourceKind.Thought)
                        changedThoughtIds.Add(attachment.SourceId);
                    if (attachment.SourceType is Attachment.SourceKind.Thought)
                        changeTracker?.ThoughtsChanged(new[] { attachment.SourceId });
                    else if (attachment.SourceType is Attachment.SourceKind.Link)
                        changeTracker?.LinksChanged(new[] { attachment.SourceId });
                    changeTracker?.AttachmentsChanged(new[] { attachment.Id });
                    if (attachment.IsNotes)
                        changeTracker?.NotesChanged(attachment.SourceId, true);
                    // An internal file is kept for storing when the format version is below 4, or
                    // when its file state is Included; a non-internal attachment is kept only if
                    // it is a web link or an external file. With version 3 every internal file
                    // qualifies. With version 4 the id must have a state entry.
                    if (attachment.IsInternalFile ? (brainInfo.ExchangeFormatVersion < 4 || brainInfo.AttachmentFileStates[attachment.Id] is AttachmentFileState.Included) : attachment.Type is (AttachmentType.WebLink or AttachmentType.ExternalFile))
                    {
                        attachments.Add(attachment);
                        // Source directories are collected only for Full-mode imports into brains
                        // that are not hosted.
                        if (options.Mode is ExportMode.Full && !job.Brain.IsHosted && !sourceDirectories.Contains(attachment.SourceId))
                            sourceDirectories.Add(attachment.SourceId);
                    }

                    progress(job.JobId, DataExchangeStep.InsertingAttachments, attachmentCount, ++attachmentIndex);
                    LogProgress(job, DecodeString("Dxg{B@BSS0", "Ã\u000Cú:\u0096"), attachmentCount, attachmentIndex);
                });
            }

            var linkIndex = 0;
            var linkCount = dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.Links);
            using (var session = connectionManager.OpenSession(job.Brain))
            {
                // Links are imported before thoughts so that typeIds is complete when thoughts
                // arrive.
                ImportFile<Link>(job, ExchangeFileNames.Links, seenIds, session, cancellationToken, onEntityFailed, link =>
                {
                    changeTracker?.ThoughtsChanged(new[] { link.ThoughtIdA, link.ThoughtIdB });
                    if (link.Kind is LinkKind.TypeLink)
                        changeTracker?.TypesChanged();
                    if (link.Meaning is LinkMeaning.Type or LinkMeaning.SuperType)
                        typeIds[link.ThoughtIdB] = link.ThoughtIdA;
                    // A link starting at the brain's pins thought marks the pin list as changed.
                    if (link.ThoughtIdA == SpecialThoughtIds.GetPinsId(job.BrainKey))
                        changeTracker?.PinsChanged();
                    progress(job.JobId, DataExchangeStep.InsertingLinks, linkCount, ++linkIndex);
                    LogProgress(job, DecodeString("\u0015\t\t\u0005", "\x886\x878\x869\x87e\x873"), linkCount, linkIndex);
                });
            }

            var thoughtIndex = 0;
            var thoughtCount = dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.Thoughts);
            using (var session = connectionManager.OpenSession(job.Brain))
            {
                ImportFile<Thought>(job, ExchangeFileNames.Thoughts, seenIds, session, cancellationToken, onEntityFailed, thought =>
                {
                    changeTracker?.ThoughtsChanged(new[] { thought.Id });
                    if (thought.Kind is ThoughtKind.Type)
                        changeTracker?.TypesChanged();
                    if (thought.Kind is ThoughtKind.Tag)
                        changeTracker?.TagsChanged();
                    // Because onEntity runs before Insert or Update, setting TypeId here changes
                    // the row that gets written.
                    if (typeIds.ContainsKey(thought.Id))
                        thought.TypeId = typeIds[thought.Id];
                    progress(job.JobId, DataExchangeStep.InsertingThoughts, thoughtCount, ++thoughtIndex);
                    LogProgress(job, DecodeString("\x34a\x33c\x33c\x338\x448\x43b\x43e\x43f\x42e\x45d\x11\x26\x10", "\u000BÒÔªN´\u0095\u00948"), thoughtCount, thoughtIndex);
                });
            }

            var eventIndex = 0;
            var eventCount = dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.CalendarEvents);
            using (var session = connectionManager.OpenSession(job.Brain))
            {
                ImportFile<CalendarEvent>(job, ExchangeFileNames.CalendarEvents, seenIds, session, cancellationToken, onEntityFailed, calendarEvent =>
                {
                    changeTracker?.CalendarEventsChanged(new[] { calendarEvent.Id });
                    progress(job.JobId, DataExchangeStep.InsertingCalendarEvents, eventCount, ++eventIndex);
                    LogProgress(job, DecodeString("\x100c\xfff\xffd\xfed\xfdd", "\xc\xe\x1\x8\x2"), eventCount, eventIndex);
                });
            }

            // Stops before the internal-item files even if the calendar file had no records to
            // trigger ImportFile's per-record check.
            if (cancellationToken is not null)
            {
                var token = cancellationToken.GetValueOrDefault();
                token.ThrowIfCancellationRequested();
            }

            // The six internal files share one counter and one summed total, so progress for
            // InsertingInternalItems runs from 1 to the combined line count.
            var internalIndex = 0;
            var internalTotal = 0;
            internalTotal += dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.Settings);
            internalTotal += dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.ModificationLog);
            internalTotal += dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.AccessRecords);
            internalTotal += dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.Deletions);
            internalTotal += dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.UsageRecords);
            internalTotal += dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.PropertyRecords);
            using (var session = connectionManager.OpenSession(job.Brain))
            {
                ImportFile<BrainSetting>(job, ExchangeFileNames.Settings, seenIds, session, cancellationToken, onEntityFailed, setting =>
                {
                    changeTracker?.SettingsChanged();
                    if (setting.GetKey() is BrainSettingKey.WallpaperImageLocation)
                        changeTracker?.WallpaperChanged();
                    progress(job.JobId, DataExchangeStep.InsertingInternalItems, internalTotal, ++internalIndex);
                    LogProgress(job, DecodeString("}U6,\"9?\t%\u0007\u001Fìû¯ê½æÙÓÐ®\u0094«¡¨\u008A\u0084\u0096", "\x829\x841\x810\x87a\x875\x87d\x87a\x854\x877\x863\x860\x854\x83b\x8cd\x8b2\x888\x889\x8b9\x889\x883\x887\x884"), internalTotal, internalIndex);
                });
            }

            using (var session = connectionManager.OpenSession(job.Brain))
            {
                ImportFile<ModificationLogEntry>(job, ExchangeFileNames.ModificationLog, seenIds, session, cancellationToken, onEntityFailed, entry =>
                {
                    progress(job.JobId, DataExchangeStep.InsertingInternalItems, internalTotal, ++internalIndex);
                    LogProgress(job, DecodeString("\x209\x203\x1f1\x210\x20c\x1f1\x205\x208\x1f7\x200\x206\x20a\x20c\x1f9\x4c79\x4c70\x4c49\x4c6a\x4c67\x4c42\x4c7c\x4c75\x4c73", "q\\ºZ\u001D5|Joñ\u009F¨"), internalTotal, internalIndex);
                });
            }

            using (var session = connectionManager.OpenSession(job.Brain))
            {
                ImportFile<AccessRecord>(job, ExchangeFileNames.AccessRecords, seenIds, session, cancellationToken, onEntityFailed, record =>
                {
                    progress(job.JobId, DataExchangeStep.InsertingInternalItems, internalTotal, ++internalIndex);
                    LogProgress(job, DecodeString("5íþôêñÇÁýÏ§¤£÷¢Å®\u0081\u009BkgEd{W", "Þ N/À\u0080P"), internalTotal, internalIndex);
                });
            }

            // Kept in memory because the deleteMissingItems step splits these records by type to
            // remove the matching rows.
            var deletions = new List<Deletion>();
            using (var session = connectionManager.OpenSession(job.Brain))
            {
                // Null seen set: deletion records' own ids are not counted as seen.
                ImportFile<Deletion>(job, ExchangeFileNames.Deletions, null, session, cancellationToken, onEntityFailed, deletion =>
                {
                    deletions.Add(deletion);
                    changeTracker?.ItemDeleted(deletion);
                    progress(job.JobId, DataExchangeStep.InsertingInternalItems, internalTotal, ++internalIndex);
                    LogProgress(job, DecodeString("\x230\x220\x224\x230\x21d\x234\x22e\x211\x238\x226\x238\x22e\x224\x226\x230", "Új@×\u0095\u000E"), internalTotal, internalIndex);
                });
            }

            using (var session = connectionManager.OpenSession(job.Brain))
            {
                ImportFile<UsageRecord>(job, ExchangeFileNames.UsageRecords, seenIds, session, cancellationToken, onEntityFailed, usage =>
                {
                    progress(job.JobId, DataExchangeStep.InsertingInternalItems, internalTotal, ++internalIndex);
                    LogProgress(job, DecodeString("ÎàáùÑÄÐÔö²¨¹¨Â\u0095Ð±\u0097cap_GOYYW1%<4", ""), internalTotal, internalIndex);
                });
            }

            using (var session = connectionManager.OpenSession(job.Brain))
            {
                ImportFile<PropertyRecord>(job, ExchangeFileNames.PropertyRecords, seenIds, session, cancellationToken, onEntityFailed, property =>
                {
                    progress(job.JobId, DataExchangeStep.InsertingInternalItems, internalTotal, ++internalIndex);
                    LogProgress(job, DecodeString("\x775\x765\x777\x778\x769\x75b\x758\x766\x76e\x766\x76c\x767", "j\u0085\u0018Öy"), internalTotal, internalIndex);
                });
            }

            // Non-recursive clean of the collected source directories before any deletions or
            // attachment writes.
            if (options.Mode is ExportMode.Full)
                CleanSourceDirectories(job.Brain, sourceDirectories, false);

            if (deleteMissingItems)
            {
                var brain = job.Brain;
                using (var session = connectionManager.OpenSession(job.Brain))
                {
                    // The ids not in seenIds are copied into a set first, because the same
                    // collection is both logged and deleted.
                    var missingIds = new HashSet<Guid>(session.GetIdsNotIn<Deletion>(seenIds));
                    foreach (var id in missingIds)
                        logger.Log(DataExchangeLogLevel.Debug, job, DecodeString("X\u00fe?G\u0017\u00b8\u00c0", "Xþ?G\u0017¸À") + $"{id}", 343);
                    session.DeleteByIds<Deletion>(missingIds);
                    session.SaveChanges();
                }

                // These LINQ queries are lazy and are evaluated only when the session calls below
                // enumerate them.
                var thoughtIds = deletions.Where(deletion =>
                        deletion.Type is Deletion.DeletionType.Thought)
                    .Select(deletion => deletion.Id);
                var linkIds = deletions.Where(deletion =>
                        deletion.Type is Deletion.DeletionType.Link)
                    .Select(deletion => deletion.Id);
                var attachmentIds = deletions.Where(deletion =>
                        deletion.Type is Deletion.DeletionType.Attachment)
                    .Select(deletion => deletion.Id);
                var propertyIds = deletions.Where(deletion =>
                        deletion.Type is Deletion.DeletionType.Property)
                    .Select(deletion => deletion.Id);
                List<Attachment> deletedAttachments;
                using (var session = connectionManager.OpenSession(job.Brain))
                {
                    // Deleted attachments are loaded before their rows go, so their blobs and
                    // source directories can still be handled afterwards.
                    deletedAttachments = session.GetByIds<Attachment>(new HashSet<Guid>(attachmentIds));
                    session.DeleteByIds<Thought>(thoughtIds);
                    session.DeleteByIds<Link>(linkIds);
                    session.DeleteByIds<Attachment>(attachmentIds);
                    session.DeleteByIds<PropertyRecord>(propertyIds);
                    session.SaveChanges();
                }

                if (options.Mode is ExportMode.Full)
                {
                    CleanSourceDirectories(job.Brain, sourceDirectories, false);
                    // Deleted attachments' source ids join sourceDirectories for brains that are
                    // not hosted, so the final recursive clean also covers them.
                    if (!brain.IsHosted)
                    {
                        foreach (var attachment in deletedAttachments)
                            sourceDirectories.Add(attachment.SourceId);
                    }
                }

                // Blob removal runs in every mode, not only Full, whenever missing items are
                // deleted.
                blobStore.DeleteAttachments(job.Brain, new(deletedAttachments));
            }

            // Move phase: writes the file or reference for each attachment collected earlier, in
            // the order read.
            using (var session = connectionManager.OpenSession(job.Brain))
            {
                int updatedCount = 0, movedCount = 0;
                var paths = new HashSet<string>();
                foreach (var attachment in attachments)
                {
                    cancellationToken?.ThrowIfCancellationRequested();
                    // The relative package path is the source id folder plus the resolver's file
                    // name; it is used both as the duplicate key and to open the stream.
                    var path = Path.Combine(attachment.SourceId.ToString(), BrainFilePathResolver.GetAttachmentFileName(attachment));
                    // A second attachment with the same path is skipped with a warning and does
                    // not advance movedCount.
                    if (paths.Contains(path))
                    {
                        logger.Log(DataExchangeLogLevel.Warn, job, DecodeString("\x81R", "\u0081Rx,SÖ\u0013ËÚR¾_R") + $"{attachment.Id}" + DecodeString("k\t", "KØï7f\u0015Ùlf-(õ3\u009D") + path + DecodeString("v", "J\x07"), 398);
                        continue;
                    }

                    paths.Add(path);
                    // movedCount starts at 0, so a collection runs before the first attachment and
                    // then after every 10,000 moved.
                    if (movedCount % GarbageCollectInterval is 0)
                    {
                        logger.Log(DataExchangeLogLevel.Debug, job, DecodeString("\x1e\x61\x2d\x25\x3d\x1f\x31\x25\x39\x24\x29\x36\x29", "go¦ð") + $"{movedCount}" + DecodeString("AGO", "\u00A0ê×ýGùyVj") + $"{attachments.Count}" + DecodeString("~", "\u000E¥ö¥ð\u0087gIÕ"), 410);
                        GC.Collect();
                    }

                    // Progress is reported every 100 attachments, starting at 0.
                    if (movedCount % 100 == 0)
                    {
                        progress(job.JobId, DataExchangeStep.MovingAttachments, attachments.Count, movedCount);
                        logger.Log(DataExchangeLogLevel.Debug, job, DecodeString(":\u0006\u0012öàþð¾ÄØÇÛ¢\u00A0¢³³\u0090\u0098ÈÙ", "äªuhÅ\u0012 \u000E#ïÈ") + $"{movedCount}" + DecodeString("WQ¥", "j\u0012A¹ô±²") + $"{attachments.Count}" + DecodeString("\0", ""), 416);
                    }

                    try
                    {
                        // Web links and external files have no bundled data, so only a reference
                        // is stored.
                        if (attachment.Type is AttachmentType.WebLink or AttachmentType.ExternalFile)
                        {
                            blobStore.StoreAttachmentReference(job.Brain, attachment);
                        }
                        else
                        {
                            using (var stream = dataStore.OpenStream(job.JobId, DataStoreArea.Exchange, path, FileAccess.Read, 0L, 0L))
                            {
                                var result = blobStore.StoreAttachment(job.Brain, attachment, stream, true);
                                // A failed store is only logged; the length check below still runs
                                // on the same path.
                                if (!result.IsSuccess())
                                {
                                    logger.Log(DataExchangeLogLevel.Error, job, DecodeString("æØÃ×Íæ®»«\u009B\u0080\u009E\u0090Þgy`zAA]RP1l'5A\n\u0003\u0019\u001F¤øæöÒÂ\u008E", "³ÓØÈÒºÕØÞÐÖŬÏ»¿»¸½­½ÆÃº¹²¾ÞÔÕµµðÇÇÃÍÁÅðÍÍÃÏÂÅÏÈ×ÄÌÀÏÛ×ÊÝÛÕÊìÇÎÇÆÆñÛêËÁÆõ×ÙÚåóãÆðÙðÛÙîêïîÓõñêôÏÛÂÆÜÞÜ×Þ") + result.Errors[0] + DecodeString("É", "ûøj\u0088Ó®Þq\u0097¶"), 426);
                                }

                                var length = dataStore.GetFileLength(job.JobId, DataStoreArea.Exchange, path);
                                // If the packaged file's size differs from the recorded
                                // DataLength, the row is corrected; a record saying 10 with a file
                                // of 12 bytes is updated to 12.
                                if (length != attachment.DataLength)
                                {
                                    attachment.DataLength = length;
                                    session.Update(attachment, false, false);
                                    updatedCount++;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception for one attachment is logged with its path and recorded
                        // length, and the loop continues.
                        logger.Log(DataExchangeLogLevel.Error, job, DecodeString("×áÃÂÞÁÕ¬¤ñ¼ª\u0094\u0084\u009A\u009C#c|hpTY\u0014T$i6>2\0L", "èÇÁ á)") + path + DecodeString("3X\x0f\x0b\r\x10;5_8%\x18IéÂ÷ë×Ô¾", "Ã¾¢ÆµÔú\x05·÷ÎÓÓ\x07\x01±µ\x10\x12ÝÝ") + $"{attachment.DataLength}" + DecodeString("\u008F\u009C", "!OOD]OJMVL;p<u;?O") + $"{ex}", 439);
                    }

                    // Also counts attachments whose store failed or threw.
                    movedCount++;
                }

                // One save commits all DataLength corrections made in the loop.
                session.SaveChanges();
            }

            // The final clean is recursive, unlike the earlier ones, and runs after all blobs are
            // stored.
            if (options.Mode is ExportMode.Full)
                CleanSourceDirectories(job.Brain, sourceDirectories, true);

            return new ImportResult(changedThoughtIds.ToList());
        }

        /// <summary>
        /// Loads sync points on their own, without change tracking, seen-id tracking or
        /// cancellation; the default argument is a null token.
        /// </summary>
        public void ImportSyncPoints(IDataExchangeJob job, Action<Guid, DataExchangeStep, int, int> progress, Action<SyncEntity> onEntityFailed)
        {
            int syncPointCount;
            var syncPointIndex = 0;
            using (var session = connectionManager.OpenSession(job.Brain))
            {
                // A missing file is a warning, not an error: the method returns without importing
                // anything.
                if (!dataStore.FileExists(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.SyncPoints))
                {
                    logger.Log(DataExchangeLogLevel.Warn, job, DecodeString("WO\u0007}LR j\u000176\u0008\u0019\u0007U¢ÚûþîÕÅÝÝï", "·}\u0080c\u009A@\u001BY~."), 463);
                    return;
                }

                syncPointCount = dataStore.CountLines(job.JobId, DataStoreArea.Exchange, ExchangeFileNames.SyncPoints);
                ImportFile<SyncPoint>(job, ExchangeFileNames.SyncPoints, null, session, default, onEntityFailed, syncPoint =>
                {
                    syncPointIndex++;
                    progress(job.JobId, DataExchangeStep.InsertingSyncPoints, syncPointCount, syncPointIndex);
                });
            }
        }

        /// <summary>
        /// Deletes each existing source directory that the brain's path resolver maps an id to; ids
        /// without a directory are skipped.
        /// </summary>
        private void CleanSourceDirectories(BrainDescriptor brain, HashSet<Guid> sourceIds, bool recursive)
        {
            var e = pathResolverFactory.Create(brain);
            foreach (var t in sourceIds)
            {
                var directory = e.GetSourceDirectory(t);
                if (Directory.Exists(directory))
                    nativeUtilities.DeleteDirectory(directory, recursive);
            }
        }

        /// <summary>
        /// Streams one JSON-lines file of SyncRecord&lt;T&gt; into the session in bulk mode. For
        /// each record it adds the id to seenIds, sanitizes attachment names, runs the caller's
        /// callback, and then inserts or updates the entity. A failing insert or update goes to
        /// onEntityFailed. Exceptions from the callback or from cancellation are not caught here;
        /// they leave through the finally block.
        /// </summary>
        private void ImportFile<T>(IDataExchangeJob job, string fileName, HashSet<Guid> seenIds, BrainDataSession session, CancellationToken? cancellationToken, Action<T> onEntityFailed, Action<T> onEntity)
            where T : SyncEntity, new()
        {
            int e = 0;
            using (var s = dataStore.OpenText(job.JobId, DataStoreArea.Exchange, fileName))
            {
                // Ids of new records inserted from this file only, used to skip a repeated insert
                // of the same id.
                var t = new HashSet<Guid>();
                try
                {
                    session.BeginBulk();
                    foreach (var record in JsonLines.ReadAll<SyncRecord<T>>(s))
                    {
                        cancellationToken?.ThrowIfCancellationRequested();
                        seenIds?.Add(record.Entity.Id);
                        // For file, link and folder attachments, the name and location are
                        // sanitized; if either changes, both are replaced before the callback and
                        // the write.
                        if (record.Entity is Attachment)
                        {
                            var attachment = record.Entity as Attachment;
                            if (attachment.Type is AttachmentType.InternalFile or AttachmentType.WebLink or AttachmentType.ExternalFile or AttachmentType.InternalFolder)
                            {
                                var name = FileNameSanitizer.Sanitize(attachment.Name, false, true);
                                var location = FileNameSanitizer.Sanitize(attachment.Location, true, true);
                                if (name != attachment.Name || location != attachment.Location)
                                {
                                    logger.Log(DataExchangeLogLevel.Warn, job, DecodeString("öÏ¥¡²êlárÍ!_", "{£®\u0084²âlárÍ!_\u0002") + attachment.Name + DecodeString("\u0084\u008DÃÒ¶¡ðõ", "¾Éæ7S¯") + name + DecodeString("\u0080\u0087", "kV?¡iÇï&\u0011"), 522);
                                    attachment.Name = name;
                                    attachment.Location = location;
                                }
                            }
                        }

                        // Runs outside the inner try, so callback changes such as a thought's
                        // TypeId are applied before the write.
                        onEntity(record.Entity);
                        try
                        {
                            if (record.Entity is ModificationLogEntry)
                            {
                                var entry = record.Entity as ModificationLogEntry;
                                // Old and new values longer than 1,024 characters are cut to their
                                // first 1,024.
                                if (entry.OldValue != null && entry.OldValue.Length > 1024)
                                    entry.OldValue = entry.OldValue.Substring(0, 1024);
                                if (entry.NewValue != null && entry.NewValue.Length > 1024)
                                    entry.NewValue = entry.NewValue.Substring(0, 1024);
                            }

                            if (record.IsNew)
                            {
                                // A repeated new id is logged and not inserted, and onEntityFailed
                                // is not called for it.
                                if (t.Contains(record.Entity.Id))
                                {
                                    logger.Log(DataExchangeLogLevel.Warn, job, DecodeString("ôµÎ\u0095½|", "ôµÎ\u0095½|") + $"{record.Entity.Id}" + DecodeString("ja", "jKí¤ô"), 546);
                                }
                                else
                                {
                                    session.Insert(record.Entity);
                                    // Once 500,000 ids are tracked, later new ids are still
                                    // inserted but no longer checked for duplicates.
                                    if (t.Count < MaxTrackedNewIds)
                                        t.Add(record.Entity.Id);
                                }
                            }
                            else
                            {
                                // Existing records are updated in place; the two false arguments
                                // are the same ones the move phase passes.
                                session.Update(record.Entity, false, false);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Log(DataExchangeLogLevel.Error, job, DecodeString(".\0\u000Bïõ®üòÐÏÃÌÖ¨ªô´\u0090É\u0085\u0087\u009Agy}uE\tUYJ,8*z", "c\ns\u008AÐú@|ìS") + record.Entity + DecodeString("37\u0001", ";lóOùC") + record.Entity.Id + DecodeString("ÛÜMx\\|W\u001D\u000E", "\u0004xí\u008B") + record.IsNew + DecodeString("\u008A", "V") + $"{ex}", 562);
                            onEntityFailed.Invoke(record.Entity);
                        }

                        e++;
                        // e is incremented first, so saves happen after record 49,999, 99,999 and
                        // so on.
                        if (e % SaveInterval == 49999)
                            session.SaveChanges();
                    }
                }
                finally
                {
                    // Bulk mode ends and pending changes are saved even when the loop throws or is
                    // cancelled, so records read before the failure are still committed.
                    session.EndBulk();
                    session.SaveChanges();
                }
            }
        }
    }
}
