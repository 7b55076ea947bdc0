/*
 * Imports a brain's exchange data from a job's Import folder into the brain's database. It reads
 * the JSON header, then streams attachments, links, thoughts, calendar events and six kinds of
 * internal records through ImportEntities, opening a new connection for each stage. Per-type
 * callbacks notify an optional ImportChangeSet, report progress and gather state that later steps
 * need: link type assignments fill a map that is applied to thoughts read afterwards, and
 * attachments with files or external targets are queued. When imported ids are tracked, Deletion
 * records found for those ids are dropped and the rest are applied to thoughts, links, attachments
 * and annotations. The queued attachments then go to the blob store, and when Platform is 0
 * directory monitoring is turned off during the work. ImportSyncPoints is a separate entry point
 * that imports only sync point records.
 */
using Humanizer;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Core.Data;
using WelreLio.Core.Platform.Runtime;
using WelreLio.Core.Files;

namespace WelreLio.Core.DataExchange;


/// <summary>
/// Holds only injected services and constants; all per-import state lives in locals of
/// ImportBrainData and is captured by the per-type callbacks, so an instance carries no data from
/// one import to the next.
/// </summary>
public class BrainDataImporter
{
    /// <summary>
    /// Read only for its Platform value, which decides whether attachment directory monitoring is
    /// managed.
    /// </summary>
    private readonly CoreEnvironment _environment;
    /// <summary>
    /// Receives attachment file contents and external registrations, and deletes the files of
    /// attachments removed by imported deletions.
    /// </summary>
    private readonly ICoreBlobStore _blobStore;
    /// <summary>
    /// Reads the job's Import folder: the header, the per-type record files, the record counts used
    /// as progress totals, and the attachment file streams addressed by relative path.
    /// </summary>
    private readonly ISyncDataStore _syncDataStore;
    private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
    /// <summary>
    /// A new connection is opened for each stage and disposed when that stage's using block ends.
    /// </summary>
    private readonly IBrainDataConnectionManager _connectionManager;
    private readonly INativeCoreUtilities _nativeUtilities;
    private readonly IDataExchangeLogger _logger;
    /// <summary>
    /// Debug progress lines are written every 5000 records; with a total of 25000 they come at
    /// 5000, 10000 and so on, and at 10000 the percentage is 10000*100/25000 = 40.00.
    /// </summary>
    private const int ProgressLogInterval = 5000;
    /// <summary>
    /// Mid-file save threshold used by ImportEntities; see the modulo check there for the exact
    /// records it fires on.
    /// </summary>
    private const int SaveBatchSize = 50000;
    /// <summary>
    /// GC.Collect runs whenever the count of processed queued attachments is a multiple of this,
    /// including the first attachment at count zero.
    /// </summary>
    private const int GarbageCollectInterval = 10000;
    /// <summary>
    /// Caps the per-file set of inserted ids used to spot duplicate new records, which bounds its
    /// memory on very large files.
    /// </summary>
    private const int MaxTrackedNewIds = 500000;
    public BrainDataImporter(CoreEnvironment environment, ICoreBlobStore blobStore, ISyncDataStore syncDataStore, IBrainFilePathResolverFactory filePathResolverFactory, IBrainDataConnectionManager connectionManager, INativeCoreUtilities nativeUtilities, IDataExchangeLoggerProvider loggerProvider)
    {
        _environment = environment;
        _blobStore = blobStore;
        _syncDataStore = syncDataStore;
        _filePathResolverFactory = filePathResolverFactory;
        _connectionManager = connectionManager;
        _nativeUtilities = nativeUtilities;
        // The logger's category name comes from DecodeString.
        _logger = loggerProvider.GetLogger(DecodeString("", "èfSUô\u0008l"));
    }
    /// <summary>
    /// Called after each record with the running count. It writes a Debug line at every multiple of
    /// ProgressLogInterval and one Info summary when the count reaches the total. An empty file,
    /// whose callback never runs, produces neither.
    /// </summary>
    public void LogProgress(IDataExchangeJob job, string itemName, int total, int count)
    {
        if (count % ProgressLogInterval == 0)
        {
            // Multiplying by 100d first makes the division floating point; count is at least 1
            // here because callers increment it before calling.
            double percent = count * 100d / total;
            _logger.Log(Model.ExchangeLogLevel.Debug, job, DecodeString("7ëÿöèÕÍË\u0096", "lQµ\u000B\"\u0008Å5") + $"{count:N0}" + DecodeString("l<<A", "Ú×õ£°ò@ë\u0005W") + $"{total:N0}" + DecodeString("\\«", "L9\u0088n{ÆÏI") + $"{percent:N2}" + DecodeString("@ES", "¸µ3ÃiþR\u0084Ô(\u0089b") + itemName + DecodeString("?IO^^!=#y", "vÊÉ\u0014º¡üu"));
        }
        // Both branches can fire in one call: with a total of 5000, the last record gets both the
        // Debug line and the Info summary.
        if (count == total)
        {
            string name = itemName;
            // If the item name contains a decoded marker, the name is cut at the marker's position
            // and trimmed before it goes into the summary.
            if (name.IndexOf(DecodeString("\u0085", "}eµaF´FÂ+")) != -1)
            {
                name = name.Remove(name.IndexOf(DecodeString("O", "z©·W\u008A"))).Trim();
            }
            _logger.Log(Model.ExchangeLogLevel.Info, job, DecodeString("v^P,?;?\u0005H", "qã\u0018Âø\u0094Üúm\u0015íDNwÍ") + name + DecodeString("", "á0Ëa=\u0004ä") + $"{count:N0}");
        }
    }
    /// <summary>
    /// Rebuilds a string by XORing each character with a value derived from the key. The first four
    /// key characters are summed and truncated to a char, and position i then uses (that sum + 7*i)
    /// % 255, so each character is changed by a value from 0 to 254 that shifts along the string.
    /// Because it is an XOR, applying it again with the same key gives back the input.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char keyValue = (char) (key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char) (chars[i] ^ ((keyValue + (i * 7)) % 255));
        }

        return new string(chars);
    }
    /// <summary>
    /// Runs the full import and returns the ids of thoughts that own at least one imported
    /// attachment. Stage order matters: links are read before thoughts so type assignments can be
    /// copied onto thoughts, and deletions are applied only after all inserts. Cancellation is
    /// checked for each record and between stages and ends the method with an
    /// OperationCanceledException; ImportEntities saves the current stage's pending changes first.
    /// When changeSet is null, no change notifications are made.
    /// </summary>
    public ImportResult ImportBrainData(IDataExchangeJob job, bool trackImportedIds, ImportChangeSet changeSet, CancellationToken? cancellationToken, Action<Guid, Model.ImportStage, int, int> reportProgress, Action<Model.BrainEntity> onEntityFailed)
    {
        ExchangeHeader header;
        HashSet<Guid> importedIds;
        string headerLine;
        // The header file's first line is a single JSON object, and only that line is read.
        using (StreamReader reader = _syncDataStore.OpenReader(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.Header))
        {
            headerLine = reader.ReadLine();
            header = JsonConvert.DeserializeObject<ExchangeHeader>(headerLine);
        }
        _logger.Log(Model.ExchangeLogLevel.Info, job, DecodeString("jGAWM2$:<B+\u0002\u0016\u0017ë¬", "Äw\u0017Ï®{j\u0091ô") + $"{header.BrainId}" + DecodeString("", "") + $"{header.ExchangeFormatVersion}" + DecodeString("\u0012", ""));
        // With tracking off, importedIds stays null, ImportEntities collects no ids, and the block
        // that handles stale deletions and applies deletions is skipped.
        importedIds = trackImportedIds ? new HashSet<Guid>() : null;
        // Filled from every thought-sourced attachment read, whether or not its file is stored
        // later; it becomes the method's result.
        HashSet<Guid> thoughtIdsWithAttachments = new HashSet<Guid>();
        // Holds attachments whose file data or external target is handed to the blob store after
        // all records are in the database.
        List<Model.Attachment> attachmentsToStore = new List<Model.Attachment>();
        // Source ids whose attachment directories have monitoring turned off during the import and
        // back on at the end; it is filled only when Platform is 0 and the brain is not remote.
        HashSet<Guid> attachmentSourceIds = new HashSet<Guid>();
        // Maps ThoughtIdB of each InstanceOf or SubTypeOf link to its ThoughtIdA, which becomes
        // the TypeId of that thought when it is read. A later link for the same key overwrites the
        // earlier one.
        Dictionary<Guid, Guid> thoughtTypeIds = new Dictionary<Guid, Guid>();
        int attachmentCount = 0;
        // Totals are record counts taken before reading, so progress includes records whose insert
        // or update later fails.
        int attachmentTotal = _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.Attachments);
        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            // The callback runs after name sanitizing and before the insert or update, so its
            // counting lines run even for records that fail to save.
            this.ImportEntities<Model.Attachment>(job, ExchangeFileNames.Attachments, importedIds, connection, cancellationToken, onEntityFailed, new Action<Model.Attachment>(attachment =>
            {
                if (attachment.SourceType == Model.Attachment.AttachmentSourceType.Thought)
                {
                    thoughtIdsWithAttachments.Add(attachment.SourceId);
                }

                if (attachment.SourceType == Model.Attachment.AttachmentSourceType.Thought)
                {
                    changeSet?.ThoughtsChanged(new[] { attachment.SourceId });
                }
                else if (attachment.SourceType == Model.Attachment.AttachmentSourceType.Link)
                {
                    changeSet?.LinksChanged(new[] { attachment.SourceId });
                }
                else
                {
                    _ = attachment.SourceType;
                }

                changeSet?.AttachmentsChanged(new[] { attachment.Id });
                // Notes attachments mark their source's thought content as changed, using SourceId
                // as the thought id.
                if (attachment.IsNotes)
                {
                    changeSet?.ThoughtContentChanged(attachment.SourceId, true);
                }

                // A file-backed attachment is queued when the header version is below 4; from
                // version 4 on, it is queued only when the header marks its file as Included.
                // ExternalFile and ExternalFolder attachments without file data are always queued
                // so they can be registered, and any other attachment is not queued.
                bool include;
                if (attachment.HasFileData)
                {
                    if (header.ExchangeFormatVersion < 4)
                    {
                        include = true;
                    }
                    else
                    {
                        include = header.AttachmentFileStates[attachment.Id] == Model.AttachmentFileState.Included;
                    }
                }
                else if (attachment.Type == Model.AttachmentType.ExternalFile || attachment.Type == Model.AttachmentType.ExternalFolder)
                {
                    include = true;
                }
                else
                {
                    include = false;
                }

                if (include)
                {
                    attachmentsToStore.Add(attachment);
                    // Directories are tracked only when Platform is 0 and the brain is not remote.
                    if (_environment.Platform == 0)
                    {
                        if (!job.Brain.IsRemote)
                        {
                            attachmentSourceIds.Add(attachment.SourceId);
                        }
                    }
                }

                int previous = attachmentCount;
                attachmentCount = previous + 1;
                // reportProgress is called for every record, whereas LogProgress writes only at
                // intervals and at the end.
                reportProgress(job.JobId, Model.ImportStage.InsertingAttachments, attachmentTotal, attachmentCount);
                LogProgress(job, DecodeString("", ""), attachmentTotal, attachmentCount);
            }));
        }

        int linkCount = 0;
        int linkTotal = _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.Links);
        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            // Links are imported before thoughts so that thoughtTypeIds is complete when thought
            // records are read.
            this.ImportEntities<Model.Link>(job, ExchangeFileNames.Links, importedIds, connection, cancellationToken, onEntityFailed, new Action<Model.Link>(link =>
            {
                changeSet?.ThoughtsChanged(new[] { link.ThoughtIdA, link.ThoughtIdB });
                if (link.Kind == Model.LinkKind.TypeAssignment)
                {
                    changeSet?.TypesChanged();
                }

                // For these two link meanings, the A thought is recorded as the TypeId to give the
                // B thought.
                if (link.Meaning == Model.LinkMeaning.InstanceOf || link.Meaning == Model.LinkMeaning.SubTypeOf)
                {
                    thoughtTypeIds[link.ThoughtIdB] = link.ThoughtIdA;
                }

                // Home links are detected by comparing ThoughtIdA with the home thought id for
                // job.SourceBrainId.
                if (link.ThoughtIdA == WellKnownThoughts.GetHomeThoughtId(job.SourceBrainId))
                {
                    changeSet?.HomeLinksChanged();
                }

                int previous = linkCount;
                linkCount = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingLinks, linkTotal, linkCount);
                LogProgress(job, DecodeString("ìÎÀÞ", ""), linkTotal, linkCount);
            }));
        }

        int thoughtCount = 0;
        int thoughtTotal = _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.Thoughts);
        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            // Thought records are changed in the callback before ImportEntities saves them, so the
            // TypeId set here is the one inserted or updated.
            this.ImportEntities<Model.Thought>(job, ExchangeFileNames.Thoughts, importedIds, connection, cancellationToken, onEntityFailed, new Action<Model.Thought>(thought =>
            {
                changeSet?.ThoughtsChanged(new[] { thought.Id });
                if (thought.Kind == Model.ThoughtKind.Type)
                {
                    changeSet?.TypesChanged();
                }

                if (thought.Kind == Model.ThoughtKind.Tag)
                {
                    changeSet?.TagsChanged();
                }

                // Thoughts with no matching link keep the TypeId from the file.
                if (thoughtTypeIds.ContainsKey(thought.Id))
                {
                    thought.TypeId = thoughtTypeIds[thought.Id];
                }

                int previous = thoughtCount;
                thoughtCount = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingThoughts, thoughtTotal, thoughtCount);
                LogProgress(job, DecodeString("*íãæýÉÜÜ", "õ%jøRó\u008E\u0085a¦\u0008Bè°"), thoughtTotal, thoughtCount);
            }));
        }

        int calendarEventCount = 0;
        int calendarEventTotal = _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.CalendarEvents);
        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            this.ImportEntities<Model.CalendarEvent>(job, ExchangeFileNames.CalendarEvents, importedIds, connection, cancellationToken, onEntityFailed, new Action<Model.CalendarEvent>(calendarEvent =>
            {
                changeSet?.CalendarEventsChanged(new[] { calendarEvent.Id });
                int previous = calendarEventCount;
                calendarEventCount = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingCalendarEvents, calendarEventTotal, calendarEventCount);
                LogProgress(job, DecodeString("ÉðôúÈÉÕÉ\u0087¿µ¹ª", "ç9ôt0"), calendarEventTotal, calendarEventCount);
            }));
        }

        // Cancellation check between the user-content stages and the internal-item stages.
        CancellationToken token;
        if (cancellationToken.HasValue)
        {
            token = cancellationToken.GetValueOrDefault();
            token.ThrowIfCancellationRequested();
        }

        // One running count and one total cover six files, so InsertingInternalItems progress
        // climbs across all of them; for example, 10 settings and 90 log entries put the count at
        // 100 after the second file.
        int internalItemCount = 0;
        int internalItemTotal = 0;
        internalItemTotal += _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.Settings);
        internalItemTotal += _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.ModificationLog);
        internalItemTotal += _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.Preferences);
        internalItemTotal += _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.Deletions);
        internalItemTotal += _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.Shares);
        internalItemTotal += _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.Annotations);
        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            // Any setting marks settings as changed, and the wallpaper location key also flags a
            // wallpaper change.
            this.ImportEntities<Model.BrainSetting>(job, ExchangeFileNames.Settings, importedIds, connection, cancellationToken, onEntityFailed, new Action<Model.BrainSetting>(setting =>
            {
                changeSet?.SettingsChanged();
                if (setting.GetKey() == Model.BrainSettingKey.WallpaperImageLocation)
                {
                    changeSet?.WallpaperChanged();
                }

                int previous = internalItemCount;
                internalItemCount = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingInternalItems, internalItemTotal, internalItemCount);
                LogProgress(job, DecodeString("", "´D\u0093-¿"), internalItemTotal, internalItemCount);
            }));
        }

        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            this.ImportEntities<Model.ModificationLogEntry>(job, ExchangeFileNames.ModificationLog, importedIds, connection, cancellationToken, onEntityFailed, new Action<Model.ModificationLogEntry>(entry =>
            {
                int previous = internalItemCount;
                internalItemCount = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingInternalItems, internalItemTotal, internalItemCount);
                LogProgress(job, DecodeString("", "5Ö¶\u00920_ÒròFa"), internalItemTotal, internalItemCount);
            }));
        }

        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            this.ImportEntities<Model.Preference>(job, ExchangeFileNames.Preferences, importedIds, connection, cancellationToken, onEntityFailed, new Action<Model.Preference>(preference =>
            {
                int previous = internalItemCount;
                internalItemCount = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingInternalItems, internalItemTotal, internalItemCount);
                LogProgress(job, DecodeString("", "ý5]/ä\u0082Ó@_øøó"), internalItemTotal, internalItemCount);
            }));
        }

        List<Model.Deletion> deletions = new List<Model.Deletion>();
        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            // Deletions pass null for importedIds, so their ids are not tracked as imported; each
            // one is kept in memory so it can be applied below.
            this.ImportEntities<Model.Deletion>(job, ExchangeFileNames.Deletions, null, connection, cancellationToken, onEntityFailed, new Action<Model.Deletion>(deletion =>
            {
                deletions.Add(deletion);
                changeSet?.ItemDeleted(deletion);
                int previous = internalItemCount;
                internalItemCount = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingInternalItems, internalItemTotal, internalItemCount);
                LogProgress(job, DecodeString("", "\u0014\twÊ\u0005?\u00A0\t"), internalItemTotal, internalItemCount);
            }));
        }

        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            this.ImportEntities<Model.Share>(job, ExchangeFileNames.Shares, importedIds, connection, cancellationToken, onEntityFailed, new Action<Model.Share>(share =>
            {
                int previous = internalItemCount;
                internalItemCount = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingInternalItems, internalItemTotal, internalItemCount);
                LogProgress(job, DecodeString("Oc`~PGQ[w1)>)A\u0014O0\u0014áçöÝÅÁÇÛÕ·£¾¶", "èÒ\u00128}-ö¬D\u0008nì9"), internalItemTotal, internalItemCount);
            }));
        }

        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            this.ImportEntities<Model.Annotation>(job, ExchangeFileNames.Annotations, importedIds, connection, cancellationToken, onEntityFailed, new Action<Model.Annotation>(annotation =>
            {
                int previous = internalItemCount;
                internalItemCount = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingInternalItems, internalItemTotal, internalItemCount);
                LogProgress(job, DecodeString("", "då(AW.\u007Fú\u000BO\u0086\u009Bèbcb>"), internalItemTotal, internalItemCount);
            }));
        }

        // Monitoring is turned off for the collected attachment directories before deletions are
        // applied and files are written.
        if (_environment.Platform == 0)
        {
            SetAttachmentDirectoriesMonitoring(job.Brain, attachmentSourceIds, false);
        }

        // Reached only when tracking was requested, because this block relies on importedIds being
        // non-null.
        if (trackImportedIds)
        {
            IEnumerable<Guid> deletedThoughtIds, deletedLinkIds, deletedAttachmentIds, deletedAnnotationIds;
            List<Model.Attachment> deletedAttachments;
            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                // Deletion ids that the connection returns for the ids imported in this run are
                // logged one by one, then removed and saved.
                HashSet<Guid> staleDeletionIds = new HashSet<Guid>(connection.GetIdsReferencing<Model.Deletion>(importedIds));
                foreach (Guid deletionId in staleDeletionIds)
                {
                    _logger.Log(Model.ExchangeLogLevel.Debug, job, DecodeString("", "\u0017ÊÔ×\u0083S¿ýýT") + $"{deletionId}");
                }

                connection.DeleteByIds<Model.Deletion>(staleDeletionIds);
                connection.SaveChanges();
            }

            // These are lazy LINQ queries over the deletions list, evaluated each time they are
            // consumed below; deletedAttachmentIds is enumerated twice.
            deletedThoughtIds = deletions.Where(deletion => deletion.Type == Model.Deletion.DeletedItemType.Thought).Select(deletion => deletion.Id);
            deletedLinkIds = deletions.Where(deletion => deletion.Type == Model.Deletion.DeletedItemType.Link).Select(deletion => deletion.Id);
            deletedAttachmentIds = deletions.Where(deletion => deletion.Type == Model.Deletion.DeletedItemType.Attachment).Select(deletion => deletion.Id);
            deletedAnnotationIds = deletions.Where(deletion => deletion.Type == Model.Deletion.DeletedItemType.Annotation).Select(deletion => deletion.Id);
            using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
            {
                // Attachment rows are read before they are deleted, so their SourceId and
                // HasLocalFile are still available for monitoring and file cleanup afterwards.
                deletedAttachments = connection.GetByIds<Model.Attachment>(new HashSet<Guid>(deletedAttachmentIds));
                connection.DeleteByIds<Model.Thought>(deletedThoughtIds);
                connection.DeleteByIds<Model.Link>(deletedLinkIds);
                connection.DeleteByIds<Model.Attachment>(deletedAttachmentIds);
                connection.DeleteByIds<Model.Annotation>(deletedAnnotationIds);
                connection.SaveChanges();
            }

            // Source directories of deleted attachments are added to the set after monitoring is
            // turned off, so they are included when monitoring is turned back on at the end.
            if (_environment.Platform == 0)
            {
                SetAttachmentDirectoriesMonitoring(job.Brain, attachmentSourceIds, false);
                BrainInfo brain = job.Brain;
                if (!brain.IsRemote)
                {
                    foreach (Model.Attachment deletedAttachment in deletedAttachments)
                    {
                        attachmentSourceIds.Add(deletedAttachment.SourceId);
                    }
                }
            }

            // Only deleted attachments with a local file are passed to the blob store for file
            // removal, and this runs on every platform.
            _blobStore.DeleteAttachmentFiles(job.Brain, new HashSet<Model.Attachment>(deletedAttachments.Where(deletedAttachment => deletedAttachment.HasLocalFile)));
        }

        // Queued attachments are stored one by one on a single connection; DataLength corrections
        // are collected as updates and saved once after the loop.
        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            int updatedCount = 0;
            int processedCount = 0;
            // When two queued attachments resolve to the same relative path, only the first is
            // stored; the later one is logged as a warning and is not counted in processedCount.
            HashSet<string> seenPaths = new HashSet<string>();
            foreach (Model.Attachment attachment in attachmentsToStore)
            {
                if (cancellationToken.HasValue)
                {
                    token = cancellationToken.GetValueOrDefault();
                    token.ThrowIfCancellationRequested();
                }

                // The file is looked up under a folder named after the SourceId, combined with the
                // resolved attachment file name.
                string relativePath = Path.Combine(attachment.SourceId.ToString(), BrainFilePathResolver.GetAttachmentFileName(attachment));
                if (seenPaths.Contains(relativePath))
                {
                    _logger.Log(Model.ExchangeLogLevel.Warn, job, DecodeString("éª¡¿¦´\u008A\u008CÒ\u009Anxv6rB\u000BVL0+'6=\u0017\u000FQ\u001E\u0016êè´úÖÝÑÔÖ¨©½®Á", "\u0085DN¢e") + $"{attachment.Id}" + DecodeString("\u0002r", "\u0095fÑT\u0084") + relativePath + DecodeString("³", ""));
                }
                else
                {
                    seenPaths.Add(relativePath);
                    // Because processedCount starts at 0, both the GC check and the progress check
                    // fire on the first stored attachment, then every 10000 and every 100
                    // attachments respectively.
                    if (processedCount % GarbageCollectInterval == 0)
                    {
                        _logger.Log(Model.ExchangeLogLevel.Debug, job, DecodeString("\u000F?%=\u000C\u0002\u0014ZÆË¯÷é\u0084ÊÆÍ¡¤¦¸¹\u008D\u009EËØ", "jCÛ¿Ñsyâ") + $"{processedCount}" + DecodeString("H@V", "$j\u009D<\u0005f¿Õ>") + $"{attachmentsToStore.Count}" + DecodeString("\u0005", "´æw\u0018nÑ9\t#É"));
                        GC.Collect();
                    }

                    if (processedCount % 100 == 0)
                    {
                        reportProgress(job.JobId, Model.ImportStage.MovingAttachments, attachmentsToStore.Count, processedCount);
                        _logger.Log(Model.ExchangeLogLevel.Debug, job, DecodeString("´\u0098\u0098\u008Ciii5}W^P[W+(:/\u0011SP", "") + $"{processedCount}" + DecodeString("¬¼º", "R\u0085;y¼\u0004Mb±Ì¹\u0089:") + $"{attachmentsToStore.Count}" + DecodeString("1", "*Ðw¬e¬ú"));
                    }

                    try
                    {
                        // External files and folders are registered with the blob store instead of
                        // being read from the Import folder.
                        if (attachment.Type == Model.AttachmentType.ExternalFile || attachment.Type == Model.AttachmentType.ExternalFolder)
                        {
                            _blobStore.RegisterExternalAttachment(job.Brain, attachment);
                        }
                        else
                        {
                            using (Stream stream = _syncDataStore.OpenStream(job.JobId, Model.DataExchangeFolder.Import, relativePath, FileAccess.Read, 0, 0))
                            {
                                // A failed store logs only the first error and does not stop the
                                // length check or the loop.
                                WelreLio.Core.Results.OperationResult result = _blobStore.StoreAttachment(job.Brain, attachment, stream, true);
                                if (!result.IsSuccess())
                                {
                                    _logger.Log(Model.ExchangeLogLevel.Error, job, DecodeString("", "") + result.Errors[0] + DecodeString("\u0089", ""));
                                }

                                // The record's DataLength is replaced by the actual file length
                                // when the two differ; a record that says 1000 bytes for a
                                // 1024-byte file is updated to 1024.
                                long fileLength = _syncDataStore.GetFileLength(job.JobId, Model.DataExchangeFolder.Import, relativePath);
                                if (fileLength != attachment.DataLength)
                                {
                                    attachment.DataLength = fileLength;
                                    connection.Update<Model.Attachment>(attachment, false, false);
                                    updatedCount++;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception for one attachment is logged with its path and length, the
                        // loop moves on, and processedCount is still incremented.
                        _logger.Log(Model.ExchangeLogLevel.Error, job, DecodeString("ãÕ×Þ²½¹¸°Å\u0088\u0086\u0088kgw7wH\\\\H5h 0}\u0002\u0002\u001E\u001C\u00A0", "©)\u001B¸¥º\u0010³") + relativePath + DecodeString("", "") + $"{attachment.DataLength}" + DecodeString("³°", "fÕ!,Á\u00AD\u0017\u000Bµ¯\u0088ï") + $"{ex}");
                    }

                    processedCount++;
                }
            }

            connection.SaveChanges();
        }

        // Monitoring is switched back on for every collected directory, including, when tracking
        // was on, the source directories of deleted attachments of a local brain.
        if (_environment.Platform == 0)
        {
            SetAttachmentDirectoriesMonitoring(job.Brain, attachmentSourceIds, true);
        }

        // Each thought id appears once, in the set's enumeration order.
        return new ImportResult(thoughtIdsWithAttachments.ToList());
    }
    /// <summary>
    /// Imports only the sync point file, without cancellation, id tracking or progress logging. If
    /// the file is missing, it logs a warning and imports nothing.
    /// </summary>
    public void ImportSyncPoints(IDataExchangeJob job, Action<Guid, Model.ImportStage, int, int> reportProgress, Action<Model.BrainEntity> onEntityFailed)
    {
        int total;
        int count = 0;
        using (BrainDataConnection connection = _connectionManager.OpenConnection(job.Brain))
        {
            if (!_syncDataStore.FileExists(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.SyncPoints))
            {
                _logger.Log(Model.ExchangeLogLevel.Warn, job, DecodeString("\u000C&p\u0004'\u000B\u000FS*îááâî\u008A\u008BáÒ©·¾¼²\u0084Ä", "d¸i»\u009C+º\u000EPn"));
                return;
            }

            total = _syncDataStore.CountRecords(job.JobId, Model.DataExchangeFolder.Import, ExchangeFileNames.SyncPoints);
            // The count starts at 0 and rises by one per record, reported against the total
            // counted just before.
            this.ImportEntities<Model.SyncPoint>(job, ExchangeFileNames.SyncPoints, null, connection, default(CancellationToken?), onEntityFailed, new Action<Model.SyncPoint>(syncPoint =>
            {
                int previous = count;
                count = previous + 1;
                reportProgress(job.JobId, Model.ImportStage.InsertingSyncPoints, total, count);
            }));
        }
    }
    /// <summary>
    /// Turns file monitoring on or off for each source id's attachment directory, resolving paths
    /// through a resolver created for the brain. Directories that do not exist are skipped, so ids
    /// without files cost only a path lookup.
    /// </summary>
    private void SetAttachmentDirectoriesMonitoring(BrainInfo brain, HashSet<Guid> sourceIds, bool enabled)
    {
        WelreLio.Core.Files.BrainFilePathResolver resolver = _filePathResolverFactory.CreateResolver(brain);
        foreach (Guid sourceId in sourceIds)
        {
            string directory = resolver.GetAttachmentDirectory(sourceId);
            if (Directory.Exists(directory))
            {
                _nativeUtilities.SetDirectoryMonitoring(directory, enabled);
            }
        }
    }
    /// <summary>
    /// Streams one JSON-lines file of ExchangeRecord&lt;T&gt; into the database inside a
    /// bulk-insert section. For each record it checks cancellation, adds the id to importedIds when
    /// one is given, sanitizes file-type attachment names, calls onEntityRead, then inserts new
    /// records or updates existing ones. Insert and update errors are logged and passed to
    /// onEntityFailed without stopping the file, while cancellation, read errors and exceptions
    /// from onEntityRead propagate. Callers pass an Action&lt;BrainEntity&gt; as onEntityFailed,
    /// which fits Action&lt;T&gt; through delegate contravariance.
    /// </summary>
    private void ImportEntities<T>(IDataExchangeJob job, string fileName, HashSet<Guid> importedIds, BrainDataConnection connection, CancellationToken? cancellationToken, Action<T> onEntityFailed, Action<T> onEntityRead) where T : Model.BrainEntity, new()
    {
        int processed = 0;
        using (StreamReader reader = _syncDataStore.OpenReader(job.JobId, Model.DataExchangeFolder.Import, fileName))
        {
            // The set is created per file, so duplicate new records are caught only within one
            // file.
            HashSet<Guid> insertedIds = new HashSet<Guid>();
            try
            {
                connection.BeginBulkInsert();
                foreach (ExchangeRecord<T> record in JsonLineReader.ReadLines<ExchangeRecord<T>>(reader))
                {
                    if (cancellationToken.HasValue)
                    {
                        cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested();
                    }

                    if (importedIds != null)
                    {
                        // Ids are added before any save attempt, so records that later fail still
                        // count as imported.
                        importedIds.Add(record.Entity.Id);
                    }

                    if ((object) record.Entity is Model.Attachment)
                    {
                        Model.Attachment attachment = (object) record.Entity as Model.Attachment;
                        // Only these four file and folder attachment types have Name and Location
                        // sanitized; the sanitized values replace the originals before the
                        // callback and the save.
                        if (attachment.Type == Model.AttachmentType.InternalFile || attachment.Type == Model.AttachmentType.ExternalFile || attachment.Type == Model.AttachmentType.ExternalFolder || attachment.Type == Model.AttachmentType.InternalFolder)
                        {
                            string sanitizedName = WelreLio.Sys.FileNameSanitizer.Sanitize(attachment.Name, false, true);
                            string sanitizedLocation = WelreLio.Sys.FileNameSanitizer.Sanitize(attachment.Location, true, true);
                            if (sanitizedName != attachment.Name || sanitizedLocation != attachment.Location)
                            {
                                _logger.Log(Model.ExchangeLogLevel.Warn, job, DecodeString("{UGR$/:4\u0006H\u0006\u001A\u0011áìóõ\u0080ÁÇÙÙ\u00AD«¼½ÿÄ", "`\u0088>\u0002©/0Pøi") + attachment.Name + DecodeString("+0`wQD\u0013\u0018", "1ï ÇóÂ\u0007×Ñ\u0091´") + sanitizedName + DecodeString("}H", "jQ¨ú»\u0017{Á"));
                                attachment.Name = sanitizedName;
                                attachment.Location = sanitizedLocation;
                            }
                        }
                    }

                    // The callback runs outside the inner try, so an exception it throws ends the
                    // whole file instead of being reported through onEntityFailed.
                    onEntityRead(record.Entity);
                    try
                    {
                        if ((object) record.Entity is Model.ModificationLogEntry)
                        {
                            Model.ModificationLogEntry logEntry = (object) record.Entity as Model.ModificationLogEntry;
                            // Old and new values longer than 1024 characters are cut to their
                            // first 1024; null values are left as they are.
                            if (logEntry.OldValue != null && logEntry.OldValue.Length > 1024)
                            {
                                logEntry.OldValue = logEntry.OldValue.Substring(0, 1024);
                            }

                            if (logEntry.NewValue != null && logEntry.NewValue.Length > 1024)
                            {
                                logEntry.NewValue = logEntry.NewValue.Substring(0, 1024);
                            }
                        }

                        // IsNew chooses between Insert and Update; a new record whose id was
                        // already inserted from this file is logged and skipped.
                        if (record.IsNew)
                        {
                            if (insertedIds.Contains(record.Entity.Id))
                            {
                                _logger.Log(Model.ExchangeLogLevel.Warn, job, DecodeString("äÓÕ\u00AD»¹¹¹Å\u0088\u0086\u008An`svj@\u000CZ^aj", "¥Ü¯{n\u0011±\u0095KDûÍ") + $"{record.Entity.Id}" + DecodeString("K^", "¸\u009AY¼·Ó}å\u0013¹9nú\u000CKp\u0002"));
                            }
                            else
                            {
                                connection.Insert(record.Entity);
                                // Once 500000 ids are tracked, further new ids are inserted
                                // without being remembered, so duplicates past that point are not
                                // detected here.
                                if (insertedIds.Count < MaxTrackedNewIds)
                                {
                                    insertedIds.Add(record.Entity.Id);
                                }
                            }
                        }
                        else
                        {
                            connection.Update(record.Entity, false, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Log(Model.ExchangeLogLevel.Error, job, DecodeString("", "") + $"{record.Entity}" + DecodeString("EAS", "m$pcÙf") + $"{record.Entity.Id}" + DecodeString("", "¦&\u001AnÙGé") + $"{record.IsNew}" + DecodeString("\u009C", "ó\r\u009D÷¥ð6ÞdmS") + $"{ex}");
                        onEntityFailed(record.Entity);
                    }

                    processed++;
                    // With SaveBatchSize at 50000, this fires when processed is 49999, 99999,
                    // 149999 and so on; the finally block saves whatever remains.
                    if (processed % SaveBatchSize == 49999)
                    {
                        connection.SaveChanges();
                    }
                }

                // Returning from inside the try still runs the finally block.
                return;
            }
            finally
            {
                // EndBulkInsert and a final SaveChanges run whether the loop ends normally, is
                // cancelled or throws, so records handled before the stop are still saved.
                connection.EndBulkInsert();
                connection.SaveChanges();
            }
        }
    }
}
