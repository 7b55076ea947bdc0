/*
 * Imports the data files of one exchange job into a brain's database and returns the ids of the
 * thoughts whose attachments were touched. The main import method first reads a JSON header line.
 * It then feeds each entity file in a fixed order through ImportEntities: attachments, links,
 * thoughts, calendar events, and then six internal-item files that share one progress counter.
 * Each file uses its own connection. The per-entity callbacks notify the optional change collector
 * and gather state that later phases use: the link-to-type map, the attachments to move, the
 * folder ids and the deletion records. After the imports, the method optionally removes deleted
 * records, copies the attachment files into the blob store and, in Compact format, clears
 * attachment folders.
 */
using System;
using WelreLio;
using System.IO;
using System.Collections.Generic;
using WelreLio._x_xx__x_x__xx_xxxx____x;
using WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WelreLio._xx__xx___xxxx_x___x____.____xx__x__xx__xx_x_x__;
using static WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____.____xx__x__xx__xx_x_x__
{
    /// <summary>
    /// Applies exchanged data files into the current brain databases.
    /// </summary>
    public class DataExchangeApplier
    {
        /// <summary>
        /// Settings object; only its format value is read here, and it decides whether attachment
        /// folders are collected and cleared.
        /// </summary>
        private readonly __x_x_xx__x__xx__xxxx_x_ _settings;
        /// <summary>
        /// Receives attachment contents during the move phase and the list of deleted attachments
        /// at the end of the removal phase.
        /// </summary>
        private readonly ICoreBlobStore _blobStore;
        /// <summary>
        /// Source of the exchange files: it reports whether a file exists, counts its items, opens
        /// text readers and streams, and gives file lengths, all keyed by the job's id.
        /// </summary>
        private readonly ISyncDataStore _syncDataStore;
        /// <summary>
        /// Produces a per-brain path resolver that maps a folder id to a directory path in
        /// DeleteAttachmentFolders.
        /// </summary>
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        /// <summary>
        /// Opens a fresh connection for the job's brain; every import phase opens and disposes its
        /// own connection.
        /// </summary>
        private readonly IBrainDataConnectionManager _connectionManager;
        /// <summary>
        /// Used only to act on attachment folder directories, with a flag that says whether
        /// contents go too.
        /// </summary>
        private readonly INativeCoreUtilities _nativeUtilities;
        /// <summary>
        /// Logger obtained once from the provider in the constructor and shared by all methods.
        /// </summary>
        private readonly IDataExchangeLogger _logger;
        /// <summary>
        /// Debug progress is written only when the running index is a multiple of this value, for
        /// example at items 5,000, 10,000 and so on.
        /// </summary>
        private const int ProgressLogInterval = 5000;
        /// <summary>
        /// Batch size for the periodic connection call in ImportEntities; because of the check used
        /// there, the call fires at counts 49,999, 99,999 and so on.
        /// </summary>
        private const int SaveBatchSize = 50000;
        /// <summary>
        /// During the move phase, a forced garbage collection and a debug log happen every 10,000
        /// moved attachments, counting from zero.
        /// </summary>
        private const int AttachmentGcInterval = 10000;
        /// <summary>
        /// Caps the set of new ids kept per file for duplicate detection, which bounds its memory
        /// on very large files.
        /// </summary>
        private const int MaxTrackedNewIds = 500000;

        /// <summary>
        /// Stores the injected services and asks the provider for a logger under a fixed encoded
        /// name.
        /// </summary>
        public DataExchangeApplier(
            __x_x_xx__x__xx__xxxx_x_ settings,
            ICoreBlobStore blobStore,
            ISyncDataStore syncDataStore,
            IBrainFilePathResolverFactory filePathResolverFactory,
            IBrainDataConnectionManager connectionManager,
            INativeCoreUtilities nativeUtilities,
            IDataExchangeLoggerProvider loggerProvider)
        {
            _settings = settings;
            _blobStore = blobStore;
            _syncDataStore = syncDataStore;
            _filePathResolverFactory = filePathResolverFactory;
            _connectionManager = connectionManager;
            _nativeUtilities = nativeUtilities;
            _logger = loggerProvider.___x__x_xx_xx__xxx_x__xx(DecodeString("Dîi\u0097õöþa42211UD", "Hú\u009E\u000E\u007FïáÒ\b)9b d"));
        }

        /// <summary>
        /// Writes progress logs for one entity file. It writes a debug line with the counts and a
        /// percentage every ProgressLogInterval items, and an info line once current reaches total.
        /// For example, current 10,000 of total 40,000 gives 25.00 percent. The final line fires
        /// only when the caller's count matches the pre-counted total exactly.
        /// </summary>
        public void __xx_xx__xx__xx_xxxx_x__(IDataExchangeJob job, string name, int total, int current)
        {
            if (current % ProgressLogInterval == 0)
            {
                // The cast to double keeps the percentage fractional, so 7,500 of 20,000 gives
                // 37.5 rather than an integer-divided result.
                var percent = ((double)current) * 100.0 / total;
                _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Debug, job,
                    DecodeString("\b\a!−÷¢ÑÝ÷", "jd\nLXQ:\\") + $"{current:N0}" + DecodeString("T\u0014ä©", "!-三") + $"{total:N0}" + DecodeString("32", "0Õä(G\u0090") + $"{percent:N2}" + DecodeString("\\©§", "VKíé|") + name + DecodeString("", ""));
            }
            if (current == total)
            {
                var trimmedName = name;
                // If the name contains a marker string, it is cut at the first occurrence of that
                // marker and trimmed, so the completion line shows only the leading part of the
                // name.
                if (trimmedName.IndexOf(DecodeString("\u008C", "÷åx\u009A\u00ADÆÀ6")) != -1)
                {
                    trimmedName = trimmedName.Remove(trimmedName.IndexOf(DecodeString("ê", "\u00994Sugèz~m\\lPþdWi")));
                    trimmedName = trimmedName.Trim();
                }
                _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Info, job,
                    DecodeString("\u001B\r\u0005\u001B\nèâêµ", "Û\u008ER\u00A0Õ¨\u0012 %Ì") + trimmedName + DecodeString("", "\u02795t") + $"{current:N0}");
            }
        }

        /// <summary>
        /// Applies a job's exchange files to its brain and returns a result built from the affected
        /// thought ids. When removeDeleted is set, it also tracks every imported id and then
        /// removes obsolete records and the entities named in deletion records. The change
        /// collector may be null; every notification uses ?. and is skipped in that case. The order
        /// of the phases matters. Links must be read before thoughts so their type mapping can be
        /// applied. Attachments are moved only after all database phases, and the final folder
        /// clean-up comes last.
        /// </summary>
        public _x_xxx___x_xx_xxxxx_x_x ___xx____xx__xx__x_x_xx_(
            IDataExchangeJob job,
            bool removeDeleted,
            _xxx_x__x__x_x____x_x_x changes,
            System.Threading.CancellationToken? cancellationToken,
            Action<Guid, _x_xx____xx__xx___x_xx__, int, int> reportProgress,
            Action<_x_xxx___xxxx_xx__xx_xxx> onImportError)
        {
            // The header is the first line of one exchange file, deserialized with Json.NET; its
            // format version and per-attachment file states steer the attachment decision below.
            _x_xxxxxx______x___x header;
            using (var reader = _syncDataStore.__xx_x__xx___xxxxx_xxxx_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx._x__x_xxxx_xxxx___x_xx__))
            {
                var headerLine = reader.ReadLine();
                header = Newtonsoft.Json.JsonConvert.DeserializeObject<_x_xxxxxx______x___x>(headerLine);
            }
            _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Info, job,
                DecodeString("r/9?%*\u000C\u0002\u0014ZÃúîÿó\u0084", "\u0002#ä1\u0002fÉ") + $"{header.BrainId}" +
                DecodeString("JY=\u0007ååõõÅÌ\u0090ñÑ·¡²®Á", "") + $"{header.ExchangeFormatVersion}" + DecodeString("l", "~。쎒෿⊓ꯍ먮"));

            /* Declare has-dependencies variables here, outside of the loops: */
            var hasDependenciesTrackingIds = removeDeleted ? new HashSet<Guid>() : null;
            // Collects the SourceId of each attachment whose source is the thought kind; this is
            // the method's return value.
            var affectedThoughtIds = new HashSet<Guid>();
            // Attachments whose files must be copied in the move phase, filled during the
            // attachment import.
            var attachmentsToMove = new List<_____xx_xx_xxx___xx_x>();
            // Source ids whose attachment folders are cleared in Compact format; it is added to
            // here and in the removal phase.
            var attachmentFolderIds = new HashSet<Guid>();
            // Maps a thought id (ThoughtIdB) to a type id (ThoughtIdA), built from links and
            // applied while thoughts are imported.
            var typeIdsByThought = new Dictionary<Guid, Guid>();

            // Pre-counted total used as the denominator for the attachment progress reports.
            var attachmentCount = _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx._xx___x_x__xx__xx___xx);

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                int index = 0;
                // Attachments are imported first; the callback runs for every parsed attachment
                // before it is written, so the per-attachment bookkeeping happens even if the
                // write then fails.
                ImportEntities<_____xx_xx_xxx___xx_x>(job, _x___x_x_xxxxxxx_____xx._xx___x_x__xx__xx___xx, hasDependenciesTrackingIds, connection,
                    cancellationToken, onImportError, (attachment) =>
                    {
                        if (attachment.SourceType == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.___x_x____x_x_____x____)
                        {
                            affectedThoughtIds.Add(attachment.SourceId);
                        }

                        // Thought-sourced and the other listed source type go to different change
                        // notifications; any other source type notifies neither.
                        if (attachment.SourceType == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.___x_x____x_x_____x____)
                        {
                            changes?._x_xxx_x_x__x_xxx__x__(attachment.SourceId);
                        }
                        else if (attachment.SourceType == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x._x_x_xxx____x_xxxxxxxx_x)
                        {
                            changes?.______x__x__xx___x_xxx__(attachment.SourceId);
                        }

                        changes?.______x_xx_x_x_x_xx____(attachment.Id);

                        // When this attachment flag is set, the change collector is told about the
                        // source id with the value true.
                        if (attachment.__xx__xxxxx__xx____xx)
                        {
                            changes?.__xx_xx_xxx_xxx___xxx___(attachment.SourceId, true);
                        }

                        // Decides whether the file must be moved. When the flag is set, the move
                        // happens if the header format version is below 4 (the file-state lookup
                        // is then skipped by short-circuit) or if the header lists this
                        // attachment's file as Included. When the flag is clear, only the two
                        // listed attachment types are moved.
                        if (attachment._x_xx__xx___xxxx_xxx_x__
                            ? (header.ExchangeFormatVersion < 4
                                || header.AttachmentFileStates[attachment.Id] == __x______x_xx_xx__xx__x_.Included)
                            : (attachment.Type == _xx___xxx____xxxxxxxxxxx.___xx_xx_xxxx__x___x__
                                || attachment.Type == _xx___xxx____xxxxxxxxxxx.__x__xx_x___x_x___x_xx_x))
                        {
                            attachmentsToMove.Add(attachment);

                            // In Compact format, the source folder is remembered for clean-up
                            // unless the brain's own flag is set.
                            if (_settings._xxx_x_xx_x__x_xx_xx_xx_ == Format.Compact)
                            {
                                if (!job.____x_x___xx_xxxxx__x___.____xxxxx__x___x_______x)
                                {
                                    attachmentFolderIds.Add(attachment.SourceId);
                                }
                            }
                        }

                        // The pre-increment makes the first report 1 and the last equal to the
                        // count, which lets the completion log in the progress method fire.
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingAttachments, attachmentCount, ++index);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("Ý×ÞÐÛ×«¨º¯", "í\\É\u0088"), attachmentCount, index);
                    });
            }

            int linkIndex = 0;
            var linkCount = _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx.__xx__xx___x_xx___x_x__x);

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                // Links come before thoughts because the type map built here is read in the
                // thought callback.
                ImportEntities<_xx_x_x__xxxx_x_x___x__x>(job, _x___x_x_xxxxxxx_____xx.__xx__xx___x_xx___x_x__x, hasDependenciesTrackingIds, connection,
                    cancellationToken, onImportError, (_xx_x_x__xxxx_x_x___x__x link) =>
                    {
                        changes?._x_xxx_x_x__x_xxx__x__(link.ThoughtIdA, link.ThoughtIdB);
                        if (link.Kind == _x_x_xx_x_x__x_x__x__x_x._xx_x_x__xx__x___xxx)
                        {
                            changes?.__xxx__xxxxx___x_____x__();
                        }
                        // For the two listed meanings, the link records ThoughtIdA as the type of
                        // ThoughtIdB. If several such links target one thought, the last one read
                        // wins.
                        if (link.Meaning == _x_x_xxx__x_xxx_xx_x_.__x___xxx____xxx__x_____ || link.Meaning == _x_x_xxx__x_xxx_xx_x_._xx_xxx_xx__xxx_x__xx_x_)
                        {
                            typeIdsByThought[link.ThoughtIdB] = link.ThoughtIdA;
                        }
                        // A link whose ThoughtIdA equals the id derived from the job's value
                        // triggers an extra change notification.
                        if (link.ThoughtIdA == _x_xx_x__x_xxx_x__x_xx.___xxx__x_x___xx__x_x_(job._x____xx_x_xxxxxx__x_x__))
                        {
                            changes?._x_xxx__x_xxx__x__xxxx__();
                        }

                        linkIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingLinks, linkCount, linkIndex);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("ñ\u00AD¥¹", "Õk\u0081ú1Ãd"), linkCount, linkIndex);
                    });
            }

            int thoughtIndex = 0;
            var thoughtCount = _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx._____x___x_xx__x___x_xx);

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                // Thoughts are written after the callback runs, so a TypeId assigned from the link
                // map is the value that gets saved.
                ImportEntities<_xx__x_x_x_x___xx__>(job, _x___x_x_xxxxxxx_____xx._____x___x_xx__x___x_xx, hasDependenciesTrackingIds, connection,
                    cancellationToken, onImportError, (_xx__x_x_x_x___xx__ thought) =>
                    {
                        changes?._x_xxx_x_x__x_xxx__x__(thought.Id);
                        // Type and Tag thoughts each raise their own extra change notification on
                        // top of the per-thought one.
                        if (thought.Kind == __x_x_____xxx_xxx__xx__x.Type)
                        {
                            changes?.__xxx__xxxxx___x_____x__();
                        }
                        if (thought.Kind == __x_x_____xxx_xxx__xx__x.Tag)
                        {
                            changes?._x___xxxxxx_x_xxx_xxxxxx();
                        }
                        if (typeIdsByThought.ContainsKey(thought.Id))
                        {
                            thought.TypeId = typeIdsByThought[thought.Id];
                        }
                        
                        thoughtIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingThoughts, thoughtCount, thoughtIndex);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("o*&%06\u0011\u001F", ""), thoughtCount, thoughtIndex);
                    });
            }

            int calendarEventIndex = 0;
            var calendarEventCount = _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx.___x_x_x_xxx_xxxx__x__x);

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                ImportEntities<_xx_xx_x__x___xx____x_>(job, _x___x_x_xxxxxxx_____xx.___x_x_x_xxx_xxxx__x__x, hasDependenciesTrackingIds, connection,
                    cancellationToken, onImportError, (_xx_xx_x__x___xx____x_ calendarEvent) =>
                    {
                        changes?._x____x_______x_x_x_x___(calendarEvent.Id);

                        calendarEventIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingCalendarEvents, calendarEventCount, calendarEventIndex);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("", ""), calendarEventCount, calendarEventIndex);
                    });
            }

            // Cancellation is checked once between the entity phases and the internal-item phases,
            // in addition to the per-item checks inside ImportEntities.
            cancellationToken?.ThrowIfCancellationRequested();

            int internalItemIndex = 0;
            // One total is summed over the six internal-item files, so the six phases below
            // advance a single shared index and report under one progress stage.
            int internalItemCount = 0;
            internalItemCount += _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx._x_x____xxx____xxxxxx___);
            internalItemCount += _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx.__x_x_x_x_xx__x_x__xx_x_);
            internalItemCount += _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx.____x_x__x__x_x__x_xxx_x);
            internalItemCount += _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx.__x__xxxx___xx_x_x_x___);
            internalItemCount += _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx._xxxx_____xxx___x____xx_);
            internalItemCount += _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx._x_xx__x__x__xxxxxx__x);

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                ImportEntities<_______x___xx_x__x______>(job, _x___x_x_xxxxxxx_____xx._x_x____xxx____xxxxxx___, hasDependenciesTrackingIds, connection,
                    cancellationToken, onImportError, (_______x___xx_x__x______ setting) =>
                    {
                        changes?.___x_x_xxxxxxxx__x_x__xx();
                        // Any setting raises a settings change, and the wallpaper image location
                        // key raises a second notification.
                        if (setting.___x_xx_x___x_xxx__x___() == BrainSettingKey.WallpaperImageLocation)
                        {
                            changes?.__x__x_xxx___xx__xx_xxxx();
                        }

                        internalItemIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingInternalItems, internalItemCount, internalItemIndex);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("N`ayQDPTv2(9(B\u0015P5\u000CäåýÉÄÜÛßÓ£", "Áð8\u001C^\nÐN"), internalItemCount, internalItemIndex);
                    });
            }

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                ImportEntities<__x__x_x____x_x____xxx>(job, _x___x_x_xxxxxxx_____xx.__x_x_x_x_xx__x_x__xx_x_, hasDependenciesTrackingIds, connection,
                    cancellationToken, onImportError, (__x__x_x____x_x____xxx item) =>
                    {
                        internalItemIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingInternalItems, internalItemCount, internalItemIndex);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("䛂劝ͽ䑰丌ᷱﰒ婯ﴲ", "ð\u00892;ýÜnó\u00ADñ") , internalItemCount, internalItemIndex);
                    });
            }

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                ImportEntities<_x___xx______xx__xxx_x__>(job, _x___x_x_xxxxxxx_____xx.____x_x__x__x_x__x_xxx_x, hasDependenciesTrackingIds, connection,
                    cancellationToken, onImportError, (_x___xx______xx__xxx_x__ item) =>
                    {
                        internalItemIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingInternalItems, internalItemCount, internalItemIndex);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("ùÙÊ\u00A0¾½»\u008D¡\u009B\u0093\u0090v,o:cZN_S\u001187+", "[µ<c") , internalItemCount, internalItemIndex);
                    });
            }

            // Deletion records are kept in memory so the removal phase can split their ids by
            // record type.
            List<_xx_x_____xx__x____x__x> deletionRecords =  new List<_xx_x_____xx__x____x__x>();

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                // Null is passed for the tracking set so the deletion records' own ids are not
                // counted as imported.
                ImportEntities<_xx_x_____xx__x____x__x>(job, _x___x_x_xxxxxxx_____xx.__x__xxxx___xx_x_x_x___, null, connection,
                    cancellationToken, onImportError, (_xx_x_____xx__x____x__x record) =>
                    {
                        deletionRecords.Add(record);
                        changes?._xxx____x__x_x___x_x_x_(record);
                        internalItemIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingInternalItems, internalItemCount, internalItemIndex);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("\\rWOCV^*\u0004 >\u000F\u001AP\u000B^ÑãþøÒÜÀØØ", ">ç/¿Ê¨\u0007ï\u0085ô"), internalItemCount, internalItemIndex);
                    });
            }

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                ImportEntities<______x_x_x_xxx_xx_xx_xx>(job, _x___x_x_xxxxxxx_____xx._xxxx_____xxx___x____xx_, hasDependenciesTrackingIds, connection,
                    cancellationToken, onImportError, (______x_x_x_xxx_xx_xx_xx item) =>
                    {
                        internalItemIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingInternalItems, internalItemCount, internalItemIndex);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("ÏãàþÐÇÑÛ÷±©¾©Á\u0094Ï°\u0094``w^DNFXT0\"=7", "K8/Ó\u0014®l\u009E.T;\u001B") , internalItemCount, internalItemIndex);
                    });
            }

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                ImportEntities<__xx___xxxx_xxxxx___x__>(job, _x___x_x_xxxxxxx_____xx._x_xx__x__x__xxxxxx__x, hasDependenciesTrackingIds, connection,
                    cancellationToken, onImportError, (__xx___xxxx_xxxxx___x__ item) =>
                    {
                        internalItemIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingInternalItems, internalItemCount, internalItemIndex);
                        __xx_xx__xx__xx_xxxx_x__(job, DecodeString("", ""), internalItemCount, internalItemIndex);
                    });
            }

            // The first folder pass runs with deleteContents false, after all database imports and
            // before any removal or file move.
            if (_settings._xxx_x_xx_x__x_xx_xx_xx_ == Format.Compact)
            {
                DeleteAttachmentFolders(job.____x_x___xx_xxxxx__x___, attachmentFolderIds, false);
            }

            // The removal phase runs only when removeDeleted is set, which is also the only case
            // where the tracking set is non-null.
            if (removeDeleted)
            {
                IEnumerable<Guid> deletedThoughtIds;
                IEnumerable<Guid> deletedLinkIds;
                IEnumerable<Guid> deletedAttachmentIds;
                IEnumerable<Guid> deletedOtherIds;
                List<_____xx_xx_xxx___xx_x> deletedAttachments;

                using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
                {
                    // The connection is given every id tracked in this import and returns a set of
                    // deletion-record ids, which are logged one by one and then deleted from the
                    // deletion-record table.
                    var obsoleteRecordIds = new HashSet<Guid>(connection._xx____x_x_xxx__xxxx_x_<_xx_x_____xx__x____x__x>(hasDependenciesTrackingIds));

                    foreach (var item in obsoleteRecordIds)
                    {
                        _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Debug, job,
                            DecodeString("쐢莒茭", "\u001BßÎþÉ\u008C=4ß") + $"{item}");
                    }

                    connection.____x_x__x_x_x_xxx_x_xx_<_xx_x_____xx__x____x__x>(obsoleteRecordIds);

                    connection._x___x_xx__xxx_xxxx__xxx();
                }

                // These LINQ queries are deferred; they run when the connection enumerates them
                // below, and deletedAttachmentIds is enumerated twice.
                deletedThoughtIds = deletionRecords.Where(record => record.Type == _xx_x_____xx__x____x__x._x__xxxx_xxx___x__x__x_x.___x_x____x_x_____x____).Select(record => record.Id);
                deletedLinkIds = deletionRecords.Where(record => record.Type == _xx_x_____xx__x____x__x._x__xxxx_xxx___x__x__x_x._x_x_xxx____x_xxxxxxxx_x).Select(record => record.Id);
                deletedAttachmentIds = deletionRecords.Where(record => record.Type == _xx_x_____xx__x____x__x._x__xxxx_xxx___x__x__x_x._x_xx_x__x__xxx_x_____xx).Select(record => record.Id);
                deletedOtherIds = deletionRecords.Where(record => record.Type == _xx_x_____xx__x____x__x._x__xxxx_xxx___x__x__x_x._x__xx____x__xxxxxx___).Select(record => record.Id);

                using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
                {
                    // The deleted attachments are loaded before their rows are removed so the list
                    // can be handed to the blob store after the connection closes.
                    deletedAttachments = connection._xx_x__xx_x_x_x___x_xx<_____xx_xx_xxx___xx_x>(new HashSet<Guid>(deletedAttachmentIds));
                    connection.____x_x__x_x_x_xxx_x_xx_<_xx__x_x_x_x___xx__>(deletedThoughtIds);
                    connection.____x_x__x_x_x_xxx_x_xx_<_xx_x_x__xxxx_x_x___x__x>(deletedLinkIds);
                    connection.____x_x__x_x_x_xxx_x_xx_<_____xx_xx_xxx___xx_x>(deletedAttachmentIds);
                    connection.____x_x__x_x_x_xxx_x_xx_<__xx___xxxx_xxxxx___x__>(deletedOtherIds);
                    connection._x___x_xx__xxx_xxxx__xxx();
                }

                // The folder pass here repeats the earlier non-destructive call. The source
                // folders of deleted attachments are added only afterwards, so they are handled
                // only by the final pass, with deleteContents true.
                if (_settings._xxx_x_xx_x__x_xx_xx_xx_ == Format.Compact)
                {
                    DeleteAttachmentFolders(job.____x_x___xx_xxxxx__x___, attachmentFolderIds, false);

                    var brain = job.____x_x___xx_xxxxx__x___;

                    if (!brain.____xxxxx__x___x_______x)
                    {
                        foreach (var attachment in deletedAttachments)
                        {
                            attachmentFolderIds.Add(attachment.SourceId);
                        }
                    }
                }

                _blobStore.__x___xx_xx__xxxxx__xxx_(job.____x_x___xx_xxxxx__x___, new HashSet<_____xx_xx_xxx___xx_x>(deletedAttachments));
            }

            // Moves the attachment files. Each attachment's relative path is its SourceId folder
            // combined with a file name computed from the attachment. A repeated path is logged
            // and skipped, and it does not advance the moved count. Errors are logged per
            // attachment, and the loop moves on to the next one.
            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                int updatedAttachmentCount = 0;
                int movedAttachmentCount = 0;
                HashSet<string> seenPaths = new HashSet<string>();
                foreach (var attachment in attachmentsToMove)
                {
                    cancellationToken?.ThrowIfCancellationRequested();

                    // The path doubles as the key for duplicate detection and as the file name
                    // opened in the sync data store.
                    string path = Path.Combine(attachment.SourceId.ToString(),
                        _xxxx_x_x_xxx__x__xxxx__.____xx___xxx_xx_x___x__(attachment));
                    if (seenPaths.Contains(path))
                    {
                        _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Warn, job,
                            DecodeString("§\u0090jzaqqA\rWT20p88E\u0008\u0006\níáì÷éÁ\u008BÔÐ¬¢î´¨\u0097\u008B\u0092\u0090mb`a<", "곂") + $"{attachment.Id}" +
                            DecodeString("ZÚ", "\u000Fá·Ñã\u009BM") +
                            path +
                            DecodeString("\u001E", "¥µny.gÔ3Ô'"));
                        continue;
                    }
                    seenPaths.Add(path);

                    // Because movedAttachmentCount starts at zero, the collection and log also run
                    // before the first attachment, then at 10,000, 20,000 and so on.
                    if (movedAttachmentCount % AttachmentGcInterval == 0)
                    {
                        _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Debug, job,
                            DecodeString("k[I! >0~\"/S\u001Bõ¨îâéÅÈÚÔ¥©ºïü", "°\u0015Æ\u00A0ô") + $"{movedAttachmentCount}" + DecodeString(" (.", ":R") + $"{attachmentsToMove.Count}" + DecodeString("o", "L."));
                        System.GC.Collect();
                    }

                    // Progress is reported before the increment at every hundredth count. For 250
                    // attachments the reports show 0, 100 and 200.
                    if (movedAttachmentCount % 100 == 0)
                    {
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.MovingAttachments, attachmentsToMove.Count, movedAttachmentCount);
                        _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Debug, job,
                            DecodeString("\u0015;9#7\u000B\u000BS\u001BõüîõõÉÎÜÍ³ýî", "á¥îË") + $"{movedAttachmentCount}" + DecodeString("^.", "m4E¾»~P\u0085¾+ýQD") + $"{attachmentsToMove.Count}" + DecodeString("§", "\x1a컬멚ꩲ:"));
                    }

                    try
                    {
                        // The two listed types go through one blob store call without reading a
                        // file; every other type is streamed from the exchange file at path.
                        if (attachment.Type == _xx___xxx____xxxxxxxxxxx.___xx_xx_xxxx__x___x__ || attachment.Type == _xx___xxx____xxxxxxxxxxx.__x__xx_x___x_x___x_xx_x)
                        {
                            _blobStore._xxxxxx____x_x__x__x__xx(job.____x_x___xx_xxxxx__x___, attachment);
                        }
                        else
                        {
                            using (var file = _syncDataStore._x_xxxxx_xx_x____x_____x(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, path, FileAccess.Read, 0, 0))
                            {
                                var result = _blobStore._x___x_xx_xxx_x___xx_x__(job.____x_x___xx_xxxxx__x___, attachment, file, true);
                                // A failed result is logged with its first error only; the code
                                // still goes on to check the length.
                                if (!result._x_x_xxxxx______xxxx____())
                                {
                                    _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Error, job,
                                        DecodeString("", " \r㱣䳔෼9㲴") + $"{result.Errors[0]}" + DecodeString("Ø", "Î@Z\u008Dª"));
                                }

                                // If the exchange file's length differs from the stored
                                // DataLength, the record is corrected and updated;
                                // updatedAttachmentCount counts these corrections.
                                var length = _syncDataStore._x__xx_____x_x__x_x_x_x(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, path);
                                if (length != attachment.DataLength)
                                {
                                    attachment.DataLength = length;
                                    connection._xx_xxxxx___x__x_x__xx_x<_____xx_xx_xxx___xx_x>(attachment, false, false);
                                    updatedAttachmentCount++;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Error, job,
                            DecodeString("Z^NQK6 ?9~\u0001\u0019\u0001\u0013ïï¯ÿðÔÄÀÍà¨¨õº\u008A\u0086\u0094Ø", "왘뉳檶\"ዂs隳뒖") + path +
                            DecodeString("垸殒瀆艩鹜", "äõ{x\u0019P\u009AÖ[º¨ì") + $"{attachment.DataLength}" +
                            DecodeString("kx", "Χ\x14눺延℞؛") + ex);
                    }

                    // This line is also reached after a caught exception, so failed moves advance
                    // the count like successful ones.
                    movedAttachmentCount++;
                }

                connection._x___x_xx__xxx_xxxx__xxx();
            }

            // The final pass runs with deleteContents true, after the files have been moved and
            // after the deleted attachments' folders were added.
            if (_settings._xxx_x_xx_x__x_xx_xx_xx_ == Format.Compact)
            {
                DeleteAttachmentFolders(job.____x_x___xx_xxxxx__x___, attachmentFolderIds, true);
            }

            // The result wraps a list copy of the affected thought ids gathered during the
            // attachment import.
            return new _x_xxx___x_xx_xxxxx_x_x(affectedThoughtIds.ToList());
        }

        /// <summary>
        /// Imports the sync-point file on its own, with no cancellation token and no id tracking.
        /// If the file does not exist, it logs a warning and returns without importing anything.
        /// </summary>
        public void __x_x_xx_xxx_x_x_x__xx__(IDataExchangeJob job, Action<Guid, _x_xx____xx__xx___x_xx__, int, int> reportProgress, Action<_x_xxx___xxxx_xx__xx_xxx> onImportError)
        {
            int syncPointIndex = 0;

            using (var connection = _connectionManager._xxxxxx_x___xx_x__x_x(job.____x_x___xx_xxxxx__x___))
            {
                if (!_syncDataStore.__xx__x__x_________x(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx._x_x_x____xx_xx_xx__xx_))
                {
                    _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Warn, job, DecodeString("\a쌆Gᕊⳬ鼜丌뢚취\u0012\u0015x#摝뷭㪂", ".ù¸ÂÀs®åu\u0017\u0089"));
                    return;
                }
                int syncPointCount = _syncDataStore.__x_xx__x___xxx______x_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, _x___x_x_xxxxxxx_____xx._x_x_x____xx_xx_xx__xx_);

                ImportEntities<_xxxxx_x__x___x_____x_xx>(job, _x___x_x_xxxxxxx_____xx._x_x_x____xx_xx_xx__xx_, null, connection, default(System.Threading.CancellationToken?), onImportError,
                    (_xxxxx_x__x___x_____x_xx syncPoint) =>
                    {
                        syncPointIndex++;
                        reportProgress(job.___x____xxx____x__x__x, _x_xx____xx__xx___x_xx__.InsertingSyncPoints, syncPointCount, syncPointIndex);
                    });
            }
        }

        /// <summary>
        /// For each folder id, the resolver gives a directory path, and the native utility is
        /// called only when that directory exists; deleteContents is passed through unchanged.
        /// </summary>
        private void DeleteAttachmentFolders(_x_xxxx_x_x_xxxxx___x__x brain, HashSet<Guid> attachmentFolderIds, bool deleteContents)
        {
            var pathResolver = _filePathResolverFactory._x_xx___x__xx_x___xx_x__(brain);

            foreach (var attachmentId in attachmentFolderIds)
            {
                string path = pathResolver._xx__x_xxxx_xxxx__x_x___(attachmentId);
                if (Directory.Exists(path))
                {
                    _nativeUtilities.__x_x__xxx____xxx_____(path, deleteContents);
                }
            }
        }

        /// <summary>
        /// Streams one exchange file and writes each parsed entity to the connection. New entities
        /// are inserted once per tracked id, and other entities are updated. Per-item write errors
        /// are logged and passed to onError, and the loop goes on. Cancellation exceptions escape,
        /// but the finally block still runs the two closing connection calls. When importedIds is
        /// non-null, it receives every parsed id, including the ids of items whose write failed.
        /// </summary>
        private void ImportEntities<T>(
            IDataExchangeJob job,
            string fileName,
            HashSet<Guid> importedIds,
            ____xxxx__xx___x______x_ connection,
            System.Threading.CancellationToken? cancellationToken,
            Action<T> onError,
            Action<T> onImported) where T : _x_xxx___xxxx_xx__xx_xxx, new()
        {
            int importCount = 0;
            using (var reader = _syncDataStore.__xx_x__xx___xxxxx_xxxx_(job.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_____xxx_x_x___, fileName))
            {
                HashSet<Guid> newIds = new HashSet<Guid>();
                try
                {
                    // This call is paired with the first call in the finally block, so it ends the
                    // same way whether the loop completes or throws.
                    connection.__x_xx__xx_x__x__xx_x();

                    // Each line read from the file is parsed as a wrapper that holds the entity
                    // and an IsNew flag.
                    foreach (var import in _xxxx__x_x_xxx_xxx_xxx_x.__x__x___x__xxxxx__xxx<___x_x__x_____xxxx_x___x<T>>(reader))
                    {
                        // The token is optional, so it is checked only when present; the
                        // sync-point import passes none.
                        if (cancellationToken.HasValue)
                        {
                            cancellationToken.Value.ThrowIfCancellationRequested();
                        }

                        if (importedIds != null)
                        {
                            importedIds.Add(import.Entity.Id);
                        }

                        // Name and Location are normalized only for the four listed attachment
                        // types, and a warning is logged only when either value actually changed.
                        if (import.Entity is _____xx_xx_xxx___xx_x attachment)
                        {
                            if (attachment.Type == _xx___xxx____xxxxxxxxxxx._x__x__x_x_xx__x_xxxxx_ || attachment.Type == _xx___xxx____xxxxxxxxxxx.___xx_xx_xxxx__x___x__ || attachment.Type == _xx___xxx____xxxxxxxxxxx.__x__xx_x___x_x___x_xx_x || attachment.Type == _xx___xxx____xxxxxxxxxxx.__x__xxx_x_xx__x_xxx)
                            {
                                string name = WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.___xx_xx__x___x_x____x__(attachment.Name, false, true);
                                string location = WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.___xx_xx__x___x_x____x__(attachment.Location, true, true);

                                // NOTE: When this import has just been done from an older export,
                                // the Name and Location haven't yet had their syhbols converted. (It's done later.)
                                // If we were to save those to the db here, it would conflict with 
                                // the keypoint data,
                                // so we do these replacements here, so this doesn't happen.

                                if (name != attachment.Name || location != attachment.Location)
                                {
                                    _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Warn,
                                        job, DecodeString("羓譟ᡨ騾ṁ굣턈\x7f꓂ﰁ؜╶雌䍱AȲ嫡퉊", "£PK\u0083Ö\u0019í") + attachment.Name +
                                            DecodeString("(1ovRE\u0014\u0019", "P'\u0019y~¨;5Eð\u000F\"®ÕWÜ") + name + DecodeString("BI", "Aë\u0091¡\u009B¢Úq)"));
                                    attachment.Name = name;
                                    attachment.Location = location;
                                }
                            }
                        }

                        // The callback sees the entity after normalization and before the write,
                        // so changes it makes (such as a thought's TypeId) are saved. It runs even
                        // when the write below then fails.
                        onImported(import.Entity);

                        try
                        {
                            // NOTE: Old databases had values in the thoughtJumps table larger than 2000
                            // and we just truncate them in the import.
                            if (import.Entity is __x__x_x____x_x____xxx)
                            {
                                // Both values are cut to their first 1,024 characters; null values
                                // and shorter values are left as they are.
                                var change = import.Entity as __x__x_x____x_x____xxx;

                                if (change.OldValue != null && change.OldValue.Length > 1024)
                                {
                                    change.OldValue = change.OldValue.Substring(0, 1024);
                                }

                                if (change.NewValue != null && change.NewValue.Length > 1024)
                                {
                                    change.NewValue = change.NewValue.Substring(0, 1024);
                                }
                            }

                            if (import.IsNew)
                            {
                                // A new id seen earlier in the same file is logged and not
                                // inserted again, so only the first copy is kept.
                                if (newIds.Contains(import.Entity.Id))
                                {
                                    _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Warn,
                                        job, DecodeString("/\n\u001A\u0014ðàþð¾ÁÙÃÖ¨«®¢¸Ä\u0082\u0096Ù#", "ɬꬺ팂楬㸇") + import.Entity.Id + DecodeString("ª¡", "4\x04"));
                                }
                                else
                                {
                                    connection._x__xxx___xx_____xx_xx_<T>(import.Entity);

                                    // Once 500,000 ids are tracked, later new ids are not
                                    // recorded, so the duplicate check covers only the first
                                    // 500,000 inserts.
                                    if (newIds.Count < MaxTrackedNewIds)
                                    {
                                        newIds.Add(import.Entity.Id);
                                    }
                                }
                            }
                            else
                            {
                                // Entities not marked new are written with the update call, with
                                // both flags false, the same call the move phase uses to correct
                                // DataLength.
                                connection._xx_xxxxx___x__x_x__xx_x<T>(import.Entity, false, false);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.___xx__x_xx_x_x__x_x_(__xxx_xx__x_x__xxxx__x_x.___x__x_____xxxx___xxx.Error, job,
                                DecodeString("\t\a\b\u0011\x1f㌤⨜涙淈龚뒄鵂漖랓棒醰둙錆㮉掫腫鯐ꊿ汯", "YÝ¬T\u0082}8ì6ô\u0085") +
                                import.Entity +
                                DecodeString("¿\u008B\u008D", "BY\u009Dfnä\u008E´¶") + $"{import.Entity.Id}" +
                                DecodeString("&/_njNE\u0003`", "HÏ×\u0018N.¯") + $"{import.IsNew}" +
                                DecodeString("ü", "]6\u001CGLéË") + ex);

                            // onError receives the entity whose write failed; importCount is still
                            // incremented below, so failed items count toward the batch.
                            onError(import.Entity);
                        }

                        importCount++;

                        // importCount is already incremented here, so the modulo reaches 49,999
                        // after the 49,999th item and then after every further 50,000 items.
                        if (importCount % SaveBatchSize == 49999)
                        {
                            connection._x___x_xx__xxx_xxxx__xxx();
                        }
                    }
                }
                finally
                {
                    connection.________xx_xx_xxxxxx_();
                    connection._x___x_xx__xxx_xxxx__xxx();
                }
            }
        }

        /// <summary>
        /// Turns a text string into another by XOR with a rolling key. The key is the sum of the
        /// first four characters of keyText, and character i is XORed with (key + 7·i) modulo 255.
        /// For example, keyText "ABCD" gives 65+66+67+68 = 266, so index 0 uses 11 and index 1 uses
        /// 18. Because XOR undoes itself, the same routine also produces the encoded form from
        /// plain text.
        /// </summary>
        private static string DecodeString(string text, string keyText)
        {
            // The sum is cast to char and keyText is read at indexes 0 to 3, so keyText must hold
            // at least four characters.
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so each mask lies between 0 and 254 and
                // only ever changes the low byte of the character.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
