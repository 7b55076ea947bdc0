/*
 * Imports one exchange job's records from a sync data store into a brain database, then copies
 * attachment file contents into blob storage. The main import method reads a JSON header from the
 * first line of one file. It then runs ImportEntities once per entity file, each on its own
 * connection, in a fixed order: attachments, links, thoughts, calendar events, settings,
 * modifications, entries, deletions, records and notes. The per-entity callbacks feed an optional
 * change tracker, the progress callback and the progress logger. They also fill local collections
 * (type ids by thought, attachments needing files, folder ids, deletions) that later steps read.
 * Optional removal of items missing from the import, deletion handling, attachment file copying
 * and folder passes follow, and a separate method imports sync points on their own.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio.garvabex.__x___xx____xx__x_xxx_xx;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_;


namespace WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx
{
    /// <summary>
    /// All fields are readonly and set only in the constructor; the collections used during an
    /// import are locals of the import method, so nothing collected in one call carries over into
    /// the next.
    /// </summary>
    public class _x_xxx__xxx_xxx__xxxx
    {
        #region private readonly member variables

        /// <summary>
        /// Only its __xx____xxxxxx__x__xxx__ value is read. When that value is zero, attachment
        /// folder ids are gathered and the folder passes run; for any other value, both steps are
        /// skipped.
        /// </summary>
        private readonly _x________xxxx_x_x_x__x _environment;
        /// <summary>
        /// Receives attachment contents, either with a stream read from the sync store or without
        /// one for two attachment types, and also receives the set of deleted attachments.
        /// </summary>
        private readonly ICoreBlobStore _blobStore;
        /// <summary>
        /// Source of the header line, the entity files, the per-file counts, the attachment streams
        /// and their lengths. Every call is addressed by the job's _x____x_xx__xxxx___x___ together
        /// with the same ___x_xxx_x___x__x_xxxx_ constant.
        /// </summary>
        private readonly ISyncDataStore _syncDataStore;
        /// <summary>
        /// Used only by ProcessAttachmentFolders, which builds a new resolver for the given brain
        /// on each call.
        /// </summary>
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        /// <summary>
        /// Supplies a fresh BrainDatabaseContext for each import phase; each context is disposed
        /// when its using block ends, so no connection is shared between phases.
        /// </summary>
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly INativeCoreUtilities _nativeUtilities;
        private readonly IDataExchangeLogger _logger;

        #endregion

        /// <summary>
        /// The counts passed to __xx_x_xx_xx__x_x_xxx_xx start at 1, so the Debug progress line
        /// appears at 5,000, 10,000, 15,000 and so on.
        /// </summary>
        private const int ProgressLogInterval = 5_000;
        /// <summary>
        /// ImportEntities saves when its running count modulo this equals 49,999, so the saves
        /// happen after records 49,999, 99,999 and so on; its finally block saves whatever remains.
        /// </summary>
        private const int SaveBatchSize = 50_000;
        /// <summary>
        /// In the attachment file loop, a processedCount of 0, 10,000, 20,000 and so on logs a
        /// Debug line and forces a full garbage collection.
        /// </summary>
        private const int AttachmentCollectInterval = 10_000;

        // ---------------------------------------------------------------------
        // ++ Initialization
        // ---------------------------------------------------------------------

        #region Constructors/destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="_x_xxx__xxx_xxx__xxxx"/> class.
        /// </summary>
        public _x_xxx__xxx_xxx__xxxx(_x________xxxx_x_x_x__x environment, ICoreBlobStore blobStore, ISyncDataStore syncDataStore, IBrainFilePathResolverFactory filePathResolverFactory, IBrainDataConnectionManager connectionManager, INativeCoreUtilities nativeUtilities, IDataExchangeLoggerProvider loggerProvider)
        {
            _environment = environment;
            _blobStore = blobStore;
            _syncDataStore = syncDataStore;
            _filePathResolverFactory = filePathResolverFactory;
            _connectionManager = connectionManager;
            _nativeUtilities = nativeUtilities;
            // The logger is requested once, under a name produced by DecodeString; the provider
            // itself is not stored.
            _logger = loggerProvider.___xx__xx___xx_xxx__x_x_(DecodeString("ªnhViC@^\u0019}*>6t%\t\u001B\u00178üèúøÎÀË\u009Bö°¥¿\u0091²\u0096\u0082\u0086\u008Ffx", "ÁÉg\u000C\u000FÃ"));
        }

        #endregion

        // ---------------------------------------------------------------------
        // ++ Public methods
        // ---------------------------------------------------------------------

        #region Public methods

        public void __xx_x_xx_xx__x_x_xxx_xx(IDataExchangeJob job, string itemName, int total, int current)
        {
            // Two independent checks, which can both fire on one call (for example current = total
            // = 5,000). The percent uses double arithmetic: current 10,000 of total 40,000 gives
            // 25.00.
            if (current % ProgressLogInterval == 0)
            {
                double percent = current * 100d / total; _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Debug, job, string.Concat(new string[] {
                DecodeString("t*87+\u0014\u0002\nU", "\u00136'Ì¦\u001F%)Ül\u008D'Úye"), $"{current:N0}",
                DecodeString("c%7x", "\u008B\u0008[T@üÚâ4\\UÑ"), $"{total:N0}",
                DecodeString("ED", ""), $"{percent:N2}", DecodeString("Z¯\u00AD", "!±þ\u00ADØ\u009As"),
                itemName,DecodeString("b&2=;\u0006\u0018\0T", "")
                        }), 45);
            }
            // Completion is logged at Info only when current equals total exactly, so a count that
            // never reaches total never produces this line.
            if (current == total)
            {
                string name = itemName;

                // If the name contains the first decoded marker, it is cut at the first occurrence
                // of the second decoded marker and trimmed. Only the local copy is shortened for
                // the log line; itemName is passed in unchanged.
                if (name.IndexOf(DecodeString("»", "ØâË@Q\u009EzÝ")) != -1) { name = name.Remove(name.IndexOf(DecodeString("à", "rá]ê\u0018"))).Trim(); } _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, string.Concat(DecodeString("_IIGFT&.q", ""), name, DecodeString("þÈÌº\u0094qlbc{A\u000C", "\u0016µºX\"dkm¸w×Z"), $"{current:N0}"), 53);
            }
        }

        /// <summary>
        /// Returns a result built from the SourceIds of imported attachments whose SourceType is
        /// __x_______x_xx__x_xxxx__. changeTracker and cancellationToken may be null: every tracker
        /// call is null-conditional, and every token use is guarded by HasValue. Each phase's
        /// callback runs before its entity is written, because ImportEntities invokes onEntity
        /// before the insert or update.
        /// </summary>
        public _xx__x_xxxxx____ _xxx__xxx_x_x_x___x_____(IDataExchangeJob job, bool removeMissing, _xx____x____xxx__x_xx_ changeTracker, CancellationToken? cancellationToken, Action<Guid, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__, int, int> progress, Action<_x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__> onEntityFailed)
        {
            _x_xxxx_x_____xxx_x_x___ header;

            using (StreamReader reader = _syncDataStore.___x_____x_xxx__x__x___x(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_, __xxxxxx__x_x___xx__x_xx.____xx__x_x_x____xxx_x__))
            {
                // Only the first line of this file is read, as the header; the reader is disposed
                // right after, and later phases open the entity files separately.
                string headerLine = reader.ReadLine();
                header = JsonConvert.DeserializeObject<_x_xxxx_x_____xxx_x_x___>(headerLine);
            } _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, string.Concat(new string[] {
            DecodeString("", "6\"\u009EÝ<Ð\u000C5Ë±"),
            $"{header.BrainId}",DecodeString(":\tmWUU%%5<@!\u0001\u0007\u0011âþ±", ">\u0018c`òk"),$"{header.ExchangeFormatVersion}",DecodeString("K", "Ú.kí\u008F*U_")
                 }), 68);
            // With removeMissing false this stays null, and ImportEntities then records no ids.
            // With it true, the set collects the ids from every phase except deletions, which pass
            // null explicitly.
            HashSet<Guid> importedIds = removeMissing ? new HashSet<Guid>() : null;
            // Collected as a set so that repeated SourceIds collapse; it becomes the method's
            // return value.
            HashSet<Guid> attachmentThoughtIds = new HashSet<Guid>();
            // Filled in import order during the attachment phase and consumed only by the file
            // loop near the end of the method.
            List<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx> attachmentsWithFiles = new List<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>();
            HashSet<Guid> attachmentFolderIds = new HashSet<Guid>();
            // Filled by the link phase and read by the thought phase, so links must be imported
            // before thoughts. When several qualifying links share a ThoughtIdB, the last one read
            // wins.
            Dictionary<Guid, Guid> typeIdsByThought = new Dictionary<Guid, Guid>();
            // The total is counted before the phase starts, so each progress call can report the
            // position as count out of total.
            int attachmentCount = 0; int attachmentTotal = _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_,
            __xxxxxx__x_x___xx__x_xx._x___x_x_____x______x__); using (BrainDatabaseContext attachmentConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                this.ImportEntities<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(job, __xxxxxx__x_x___xx__x_xx._x___x_x_____x______x__,
                importedIds, attachmentConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx attachment) =>
                {
                    // This matches the same SourceType value as the check that follows; this check
                    // feeds the return value, and the next one feeds the tracker.
                    if (attachment.SourceType == _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.__x_______x_xx__x_xxxx__)
                    {
                        attachmentThoughtIds.Add(attachment.SourceId);
                    }

                    if (attachment.SourceType == _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.__x_______x_xx__x_xxxx__)
                    {
                        changeTracker?.__x_x___xx__x_x_xxx_x_x_(attachment.SourceId);
                    }
                    else if (attachment.SourceType == _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__._xx_x__x____x_xxxx___)
                    {
                        changeTracker?._x__xx__x___x__x_xxxx__(attachment.SourceId);
                    }
                    else
                    {
                        // Other SourceType values lead to no tracker call here.
                        _ = attachment.SourceType;
                    }

                    // The id of every attachment is reported to the tracker, whatever its
                    // SourceType.
                    changeTracker?._x_x_____xx__xx___x_(attachment.Id);

                    if (attachment.___x_x___x_xxxxxx__x_x)
                    {
                        // For flagged attachments, the tracker receives the SourceId together with
                        // true.
                        changeTracker?._x___xx__x_x_xxx_x___x_(attachment.SourceId, true);
                    }

                    bool includeFile;
                    // The file-inclusion rule for flagged attachments depends on the header. For
                    // example, with ExchangeFormatVersion 3 the file is always taken, while with
                    // version 4 or later it is taken only when the header's AttachmentFileStates
                    // entry for the attachment's Id is Included.
                    if (attachment._x__xx_xxx_xx_____x_xxx_)
                    {
                        if (header.ExchangeFormatVersion < 4)
                        {
                            // Attachments were always included before Exchange Format version 4
                            includeFile = true;
                        }
                        else
                        {
                            includeFile = (header.AttachmentFileStates[attachment.Id] == _x____x___x__x__xx_xx__._x_x_x____xxxx____x__.Included);
                        }
                    }
                    else if (attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx._x_x___xx_x_xx_xx_xxxx_ || attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.____xxx_x___xxx_xx__xxx)
                    {
                        // These two types are selected without looking at the header. The file
                        // loop later hands them to the blob store without opening a stream.
                        includeFile = true;
                    }
                    else
                    {
                        includeFile = false;
                    }

                    if (includeFile)
                    {
                        attachmentsWithFiles.Add(attachment);

                        // Folder ids are gathered only when the environment value is zero and the
                        // brain's __x_xx_xx_________x____x flag is false; the same two conditions
                        // govern the deleted-attachment folders further on.
                        if (_environment.__xx____xxxxxx__x__xxx__ == 0)
                        {
                            if (job.__xx______xxxx_x_____x_x.__x_xx_xx_________x____x == false)
                            {
                                attachmentFolderIds.Add(attachment.SourceId);
                            }
                        }
                    }

                    // The pre-increment makes the first reported count 1, so the last callback
                    // reports attachmentTotal when the file holds exactly that many records.
                    progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingAttachments, attachmentTotal, ++attachmentCount);
                    __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString("ºw~p{wKHZO", ""), attachmentTotal, attachmentCount);
                });
            }

            int linkCount = 0; int linkTotal = _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_,
            __xxxxxx__x_x___xx__x_xx.__x_xx_x_xxxx__xxxx__x_); using (BrainDatabaseContext linkConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                // Every link reports both of its endpoint thought ids to the tracker.
                this.ImportEntities<_x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__>(job, __xxxxxx__x_x___xx__x_xx.__x_xx_x_xxxx__xxxx__x_, importedIds, linkConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__ link) =>
                {
                    changeTracker?.__x_x___xx__x_x_xxx_x_x_(link.ThoughtIdA, link.ThoughtIdB);

                    if (link.Kind == _x____x___x__x__xx_xx__.___xxxx_xxxxxxx_xx_xxx__._xxx_x_xxxxx__xx____x_x)
                    {
                        changeTracker?._x_xxxx_x_xxxx_x__xxx_x_();
                    }

                    if (link.Meaning == _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x._xxx____x___xx_xx__ || link.Meaning == _x____x___x__x__xx_xx__._xxxx____xx___x___xxxx_x.____xx_xxxx__xx_xxxx__x)
                    {
                        // For example, a link whose Meaning is one of the two listed values, with
                        // A = T1 and B = T2, stores T1 under key T2; when thought T2 is imported
                        // later, its TypeId becomes T1.
                        typeIdsByThought[link.ThoughtIdB] = link.ThoughtIdA;
                    }

                    // The tracker gets this extra call when the link starts at the id produced
                    // from the job's __x__x_xx___x_____xxx_xx by that static conversion.
                    if (link.ThoughtIdA == __x_____xxxx__xxxx_xxxx_._xx_____x_xxx_x__x___x_(job.__x__x_xx___x_____xxx_xx))
                    {
                        changeTracker?.__xxx_xx___x_xx_xxx__x_x();
                    }

                    progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingLinks, linkTotal, ++linkCount);
                    __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString("Dfxv", ""), linkTotal, linkCount);
                });
            }

            int thoughtCount = 0; int thoughtTotal = _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_,
            __xxxxxx__x_x___xx__x_xx._____x_x_xx__x_xxxx_xx_x); using (BrainDatabaseContext thoughtConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                this.ImportEntities<_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(job, __xxxxxx__x_x___xx__x_xx._____x_x_xx__x_xxxx_xx_x, importedIds, thoughtConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x thought) =>
                {
                    // The Type and Tag kinds trigger their own extra tracker calls, in addition to
                    // the per-thought call.
                    changeTracker?.__x_x___xx__x_x_xxx_x_x_(thought.Id);

                    if (thought.Kind == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Type)
                    {
                        changeTracker?._x_xxxx_x_xxxx_x__xxx_x_();
                    }

                    if (thought.Kind == _x____x___x__x__xx_xx__.__x______x___xxxx__x_x_x.Tag)
                    {
                        changeTracker?._x_x____x__x__xx_xx();
                    }

                    if (typeIdsByThought.ContainsKey(thought.Id))
                    {
                        // Because this assignment happens in the callback, it takes effect before
                        // ImportEntities inserts or updates the thought, so the stored record
                        // carries the TypeId taken from the link phase.
                        thought.TypeId = typeIdsByThought[thought.Id];
                    }

                    progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingThoughts, thoughtTotal, ++thoughtCount);
                    __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString("", "j;«\u0091&ÏÐÊ\u00A0"), thoughtTotal, thoughtCount);
                });
            }

            int eventCount = 0; int eventTotal = _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_,
            __xxxxxx__x_x___xx__x_xx._x_____xx__xx____x__xx__); using (BrainDatabaseContext eventConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                this.ImportEntities<_x____x___x__x__xx_xx__._x_x_x_x___x_x_x__xxx_xx>(job, __xxxxxx__x_x___xx__x_xx._x_____xx__xx____x__xx__,
                importedIds, eventConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__._x_x_x_x___x_x_x__xxx_xx calendarEvent) =>
                {
                    // Calendar events only report their id to the tracker and update progress.
                    changeTracker?.___xx___xxx___x___xx__xx(calendarEvent.Id);
                    progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingCalendarEvents, eventTotal, ++eventCount);
                    __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString("\t04:\u0008\t\u0015\tÇÿõùê", "AàßHD\u000C"), eventTotal, eventCount);
                });
            }

            if (cancellationToken.HasValue)
            {
                // This is an extra cancellation check between the public-item phases and the
                // internal ones; ImportEntities also checks the token before each record.
                cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested();
            }

            // internalTotal is the sum of the counts of six files: settings, modifications,
            // entries, deletions, records and notes. The six phases share one internalCount, so
            // with 10 settings and 5 modifications the counts run from 1 to 10 and then from 11 to
            // 15, against a single total.
            int internalCount = 0; int internalTotal = 0; internalTotal += _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___,
             _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_, __xxxxxx__x_x___xx__x_xx._xxxx___xxxxxx_x_x___); internalTotal += _syncDataStore._x__xxx_x___xxxx__x____(
             job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_, __xxxxxx__x_x___xx__x_xx._xxx_xx_x_x___xx_xx);
            internalTotal += _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_,
            __xxxxxx__x_x___xx__x_xx._xx__x_xxxxx___x______x_); internalTotal += _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_,
            __xxxxxx__x_x___xx__x_xx._xx__xxxxx_xx_xx_x_xxx_x); internalTotal += _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_,
            __xxxxxx__x_x___xx__x_xx._xxxxxx_xxx_x____x__xx); internalTotal += _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_,
            __xxxxxx__x_x___xx__x_xx._xx_x___x__xx_xxx___x_x_); using (BrainDatabaseContext settingConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                this.ImportEntities<_x____x___x__x__xx_xx__.__xxx__x_x_xx___x__x_>(job, __xxxxxx__x_x___xx__x_xx._xxxx___xxxxxx_x_x___, importedIds, settingConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__.__xxx__x_x_xx___x__x_ setting) =>
                {
                    changeTracker?.___xxx__xx_____x__xxx__();

                    // A setting whose key is WallpaperImageLocation triggers an additional tracker
                    // call beyond the per-setting one.
                    if (setting.___xx_x__x_xxx_xx___xx__() == _x____x___x__x__xx_xx__.BrainSettingKey.WallpaperImageLocation)
                    {
                        changeTracker?._x_xx_xxx_x_x_x_x_x_xxxx();
                    }

                    progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingInternalItems, internalTotal, ++internalCount);
                    __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString("û×´¢¼»½\u008F£\u0085\u009Dmt.i<aXPQQ\u0015( /\u000B\u0007\u0017", "¾PbAU¥0"), internalTotal, internalCount);
                });
            }
            using (BrainDatabaseContext modificationConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                // Modification values longer than 1,024 characters are truncated inside
                // ImportEntities, not in this callback.
                this.ImportEntities<_x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x>(job, __xxxxxx__x_x___xx__x_xx._xxx_xx_x_x___xx_xx, importedIds, modificationConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x modification) =>
                {
                    progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingInternalItems, internalTotal, ++internalCount);
                    __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString("Àþãû×ÂÒÖ\u0088¼ª»®Ä\u0097Ò´nlfptG", "JFP/)\u0002:;"), internalTotal, internalCount);
                });
            }
            using (BrainDatabaseContext entryConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                this.ImportEntities<_x____x___x__x__xx_xx__.___xx___xx_x_xxxx__x_x_>(job, __xxxxxx__x_x___xx__x_xx._xx__x_xxxxx___x______x_, importedIds, entryConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__.___xx___xx_x_xxxx__x_x_ item) =>
                {
                    progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingInternalItems, internalTotal, ++internalCount);
                    __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString("", "¸\u00815P"), internalTotal, internalCount);
                });
            } List<_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx> deletions = new List<_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>();
            // Passing null for the id set keeps deletion record ids out of importedIds. Each
            // deletion is also kept in a list so that the removeMissing step can act on it by
            // type.
            using (BrainDatabaseContext deletionConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                this.ImportEntities<_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(job, __xxxxxx__x_x___xx__x_xx._xx__xxxxx_xx_xx_x_xxx_x,
                null, deletionConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx deletion) =>
                {
                    deletions.Add(deletion); changeTracker?.___xx_xx__xxx_x_xx___x__(deletion);
                    progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingInternalItems, internalTotal, ++internalCount);
                    __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString("µj\u007FwkNFB|H&'\"x#F9\u001B\u0016àúäøðÀ", "\u0005Ý3æî3\u008CO!"), internalTotal, internalCount);
                });
            } using (BrainDatabaseContext recordConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                this.ImportEntities<_x____x___x__x__xx_xx__.___x__x__xxxx_xxx___x_x_>(job, __xxxxxx__x_x___xx__x_xx._xxxxxx_xxx_x____x__xx, importedIds, recordConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__.___x__x__xxxx_xxx___x_x_ item) =>
                {
                    progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingInternalItems, internalTotal, ++internalCount);
                    __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString(":\u0014õíýøüÈâÆÜ\u00AD´î©ü¥\u0083\u0094\u0094dCksuMCEQP(", "ï8}ÍDr.¿"), internalTotal, internalCount);
                });
            } using (BrainDatabaseContext noteConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                this.ImportEntities<_x____x___x__x__xx_xx__._xxxxxxx____xx__x_xxxxx_>(job, __xxxxxx__x_x___xx__x_xx._xx_x___x__xx_xxx___x_x_,
                importedIds, noteConnection, cancellationToken, onEntityFailed, (_x____x___x__x__xx_xx__._xxxxxxx____xx__x_xxxxx_ item) =>
                    {
                progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingInternalItems, internalTotal, ++internalCount);
                __xx_x_xx_xx__x_x_xxx_xx(job, DecodeString("¦\u0098\u0089`~}{Ma[SP7k.y&\u000E\u000B\u0019\u0018ÊäâìþÈÎÑ", "Ê6Ò\u001CZôúO»"), internalTotal, internalCount);
                    });
            }


            // First folder pass, with complete set to false, run after every import phase has
            // finished.
            if (_environment.__xx____xxxxxx__x__xxx__ == 0)
            {
                ProcessAttachmentFolders(job.__xx______xxxx_x_____x_x, attachmentFolderIds, false);
            }

            if (removeMissing)
            {
                using (BrainDatabaseContext cleanupConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
                {
                    // The id set built on the cleanup connection from importedIds is logged at
                    // Debug one id per line, then passed to the removal call, and the result is
                    // saved.
                    HashSet<Guid> staleIds = new HashSet<Guid>(cleanupConnection._x__x_xx_x_x____x_x_x__x<_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(importedIds));

                    foreach (Guid staleId in staleIds)
                    {
                        _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Debug, job, string.Concat(DecodeString("6\u001CìâúüòÄ\u008Aå×Ò¤¾\u00A0´\u008C\u008CÐ", "æé+v=9JñX\u008C?\u0080þV\u008B*"), $"{staleId}"), 340);
                    }

                    cleanupConnection._xx_xxx_xx__xxx___x____<_x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(staleIds);
                    cleanupConnection.___x___xx______x__x____x();
                }

                // These four Where/Select queries are deferred. They are evaluated only when the
                // removal calls enumerate them, by which time the deletions list is complete.
                var deletedThoughtIds = deletions.Where(deletion => deletion.Type ==
                _x____x___x__x__xx_xx__._x_____x__x_x______xxxxx._xxxxx_xx_xx__xxxxx___xx.__x_______x_xx__x_xxxx__).Select(deletion => deletion.Id); var deletedLinkIds = deletions.Where(deletion => deletion.Type ==
                _x____x___x__x__xx_xx__._x_____x__x_x______xxxxx._xxxxx_xx_xx__xxxxx___xx._xx_x__x____x_xxxx___).Select(deletion => deletion.Id); var deletedAttachmentIds = deletions.Where(deletion => deletion.Type ==
                _x____x___x__x__xx_xx__._x_____x__x_x______xxxxx._xxxxx_xx_xx__xxxxx___xx.__x__xxxx___xx_xxx_x_x_x).Select(deletion => deletion.Id); var deletedNoteIds = deletions.Where(deletion => deletion.Type ==
                _x____x___x__x__xx_xx__._x_____x__x_x______xxxxx._xxxxx_xx_xx__xxxxx___xx._xx_x_xxx_x_xxx_xxx__x_x).Select(deletion => deletion.Id); List<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx> deletedAttachments; using (BrainDatabaseContext deleteConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
                {
                    // The deleted attachments are fetched before the removals on the same
                    // connection, so their SourceIds are still available for the folder step and
                    // the blob store afterwards; a single save follows all four removals.
                    deletedAttachments = deleteConnection._xx___xxx_xx__xx__xxxxx_<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(new HashSet<Guid>(deletedAttachmentIds)); deleteConnection._xx_xxx_xx__xxx___x____<_x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(deletedThoughtIds); deleteConnection._xx_xxx_xx__xxx___x____<_x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__>(deletedLinkIds); deleteConnection._xx_xxx_xx__xxx___x____<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(deletedAttachmentIds); deleteConnection._xx_xxx_xx__xxx___x____<_x____x___x__x__xx_xx__._xxxxxxx____xx__x_xxxxx_>(deletedNoteIds); deleteConnection.___x___xx______x__x____x();
                }

                if (_environment.__xx____xxxxxx__x__xxx__ == 0)
                {
                    // The SourceIds of deleted attachments are added only after this pass, so
                    // their folders are first handled by the final pass, which runs with complete
                    // set to true.
                    ProcessAttachmentFolders(job.__xx______xxxx_x_____x_x, attachmentFolderIds, false);
                    __xx_xx___xx__x_xxx____x brain = job.__xx______xxxx_x_____x_x; if (!brain.__x_xx_xx_________x____x)
                    {
                        foreach (_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx deletedAttachment in deletedAttachments)
                        {
                            attachmentFolderIds.Add(deletedAttachment.SourceId);
                        }
                    }
                }

                // The blob store receives the deleted attachments as a set, even when the
                // environment value is not zero.
                _blobStore._x__xx____xx_xx_x_x_xxxx(job.__xx______xxxx_x_____x_x, new HashSet<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(deletedAttachments));
            } using (BrainDatabaseContext fileConnection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                // seenPaths makes sure each relative path is handled at most once; updatedCount
                // counts the attachments whose stored DataLength was corrected.
                int updatedCount = 0; int processedCount = 0; HashSet<string> seenPaths = new HashSet<string>();


                foreach (_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx attachment in attachmentsWithFiles)
                {
                    if (cancellationToken.HasValue)
                    {
                        cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested();
                    }

                    // The relative path is the attachment's SourceId string joined, with the
                    // platform separator, to the name returned by the static call on that
                    // attachment.
                    string relativePath = Path.Combine(attachment.SourceId.ToString(), ___xxxx_xx___x_xx__xxx.__x___x___xx_xx_xx___x_x(attachment));

                    // A later attachment that maps to an already-seen path is logged as a warning
                    // and skipped; it does not advance processedCount or report progress.
                    if (seenPaths.Contains(relativePath))
                    {
                        _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Warn, job, string.Concat(new string[] {
                    DecodeString("£\u009C\u0097v}}uE\tSXN<l<<A\u000C\u001A\u0006\u0011íèóíÅ\u0087ÈÜÐ¦ê°¬«\u0087\u008E\u009C\u0096fde8", "\u001A\u001EñÆçrSÍK"),$"{attachment.Id}",DecodeString("ÛX", ""),relativePath,DecodeString("T", "")
                     }), 395);
                        continue;
                    }

                    seenPaths.Add(relativePath);

                    if (processedCount % AttachmentCollectInterval == 0)
                    {
                        _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Debug, job, string.Concat(new string[] {
                    DecodeString("", ""),$"{processedCount}",DecodeString("44\u0002", ""),$"{attachmentsWithFiles.Count}",DecodeString("ê", "Ü¾\n\u001FÆ-º'")
                        }), 407);

                        GC.Collect();
                    }

                    // Progress is reported before the current attachment is handled, so the
                    // reported values are 0, 100, 200 and so on; the final count is not reported
                    // by this loop.
                    if (processedCount % 100 == 0)
                    {
                        progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.MovingAttachments, attachmentsWithFiles.Count, processedCount);
                        _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Debug, job, string.Concat(new string[] {
                    DecodeString("ÖúæâôÊÌ\u0092Ø´³¯¶´\u008E\u008F\u009F\u008Cs=.", "\u0007ýºÁùPcV¼\u001E\u0088çÜ"),$"{processedCount}",DecodeString("SU¡", "<d'«m\u009A¾òÍ"),$"{attachmentsWithFiles.Count}",DecodeString("Ë", "\u0018\u001F}13;Rà~")
                        }), 413);
                    }

                    try
                    {
                        if (attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx._x_x___xx_x_xx_xx_xxxx_ || attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.____xxx_x___xxx_xx__xxx)
                        {
                            _blobStore.__x____x__xx_x___xx_xx_x(job.__xx______xxxx_x_____x_x, attachment);
                        }
                        else
                        {
                            // The stream is opened read-only and disposed once the blob store call
                            // and the length check are done; the final true argument is passed
                            // straight to the blob store.
                            using (var stream = _syncDataStore.__x__x__x__x_xx_xx_x_x_(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_, relativePath, FileAccess.Read, 0, 0))
                            {
                                __x_xxx__x_x__xxx___xxxx.__x_xxx__xxx_xx_x_xx_ result = _blobStore._xx_xxx__xxxx_x__x_____(job.__xx______xxxx_x_____x_x, attachment, stream, true);
                                // When the result reports failure, only its first error is logged,
                                // and the length check below still runs.
                                if (!result._xx_x_xxxx__x_x_xxx_x__())
                                {
                                    _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Error, job, DecodeString("÷\u008B´\u00A6¬¯çëå½³©¢\u0099ª®¼\u008Cø!\u0019Å?\"\u0095ñB", "%*i7%\u00191-")
                                    + result.Errors[0] + DecodeString("×", "ù!\u0019Å?\"\u0095ñB"), 423);
                                }

                                // If the length in the sync store differs from the recorded
                                // DataLength, the record is updated on fileConnection; those
                                // updates are saved once, after the loop.
                                long length = _syncDataStore.__x_xx__xxxxxxxxx_xxxxxx(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_, relativePath);

                                if (length != attachment.DataLength)
                                {
                                    attachment.DataLength = length;
                                    fileConnection._x____xxxxxx____xxxxx___<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(attachment, false, false);

                                    ++updatedCount;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one attachment is logged with its path, recorded length and
                        // exception, and the loop moves on to the next attachment.
                        _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Error, job, string.Concat(new string[] {
                    DecodeString("\u00AD\u0097\u0095\u0098uxzuO\u0008KCO-%5y\t\n\u001E\u001A\u000E÷ªþþ¿ÀÄØÞâ", "ÅÏ\u008FÃ+J\u0015Ö\u0082ìýÆvG"),relativePath,DecodeString("", ""),$"{attachment.DataLength}",DecodeString("éú", "êÎÆSÓÜ·.Þ"),$"{ex}"
                        }), 436);
                    }

                    // The counter advances whether the attachment succeeded or failed, but not for
                    // skipped duplicates.
                    ++processedCount;
                }

                fileConnection.___x___xx______x__x____x();
            }

            if (_environment.__xx____xxxxxx__x__xxx__ == 0)
            {
                // Final folder pass with complete set to true. It covers the ids gathered during
                // import and, when removeMissing ran, the SourceIds of the deleted attachments.
                ProcessAttachmentFolders(job.__xx______xxxx_x_____x_x, attachmentFolderIds, true);
            }

            // The list is built from a HashSet, so its order is not tied to the order of import.
            return new _xx__x_xxxxx____(attachmentThoughtIds.ToList());
        }

        public void ___x__x_x_x_xxx_xx_x_xxx(IDataExchangeJob job, Action<Guid, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__, int, int> progress, Action<_x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__> onEntityFailed)
        {
            // Insert sync points received from the other end.
            int syncPointTotal;
            // Sync points use a single connection, no id tracking, and default for the token,
            // which is null for CancellationToken?, so ImportEntities skips every cancellation
            // check.
            int syncPointCount = 0; using (BrainDatabaseContext connection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
            {
                // If the existence check on the sync point file returns false, a warning is logged
                // and nothing is imported; otherwise the count is read first so that progress can
                // report count out of total.
                if (_syncDataStore.__xx__x__xxx_xx________(job._x____x_xx__xxxx___x___,
                _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_, __xxxxxx__x_x___xx__x_xx.__x_xx_xx__xx____xxxxx_) == false)
                {
                    _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Warn, job, DecodeString("", ""), 460);
                    return;
                } syncPointTotal = _syncDataStore._x__xxx_x___xxxx__x____(job._x____x_xx__xxxx___x___,
            _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_, __xxxxxx__x_x___xx__x_xx.__x_xx_xx__xx____xxxxx_); this.ImportEntities<_x____x___x__x__xx_xx__._xx_xxx_x_x____x_x_x__xx>(job, __xxxxxx__x_x___xx__x_xx.__x_xx_xx__xx____xxxxx_, null,
            connection, default, onEntityFailed, (_x____x___x__x__xx_xx__._xx_xxx_x_x____x_x_x__xx syncPoint) => { progress(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__.InsertingSyncPoints, syncPointTotal, ++syncPointCount); });
            }
        }

        #endregion

        // ---------------------------------------------------------------------
        // ++ Private methods
        // ---------------------------------------------------------------------

        #region Private methods

        private static string DecodeString(string value, string key)
        {
            // The seed is the sum of the first four key characters, cast to char; any further key
            // characters are ignored. Each character is XORed with (seed + 7i) mod 255. For
            // example, with seed 400 the masks are 145 for i = 0 and 152 for i = 1. Since XOR
            // undoes itself, running the output through again with the same key restores the
            // input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = value.ToCharArray(); for (int i = 0; i < chars.Length; ++i) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); return new string(chars);
        }

        private void ProcessAttachmentFolders(__xx_xx___xx__x_xxx____x brain, HashSet<Guid> sourceIds, bool complete)
        {
            // A new resolver is created for each call, and it is used only to map each source id
            // to its folder path.
            ___xxxx_xx___x_xx__xxx resolver = _filePathResolverFactory._xxxx___xx__xx___x__x_x(brain);
            foreach (Guid sourceId in sourceIds)
            {
                string folder = resolver._x_______x_xxxx___x__x_x(sourceId);
                // Ids whose folder does not exist are skipped silently; the complete flag is
                // passed on unchanged to the native utility.
                if (Directory.Exists(folder)) { _nativeUtilities.___xx_x_x____xxx___x_xx(folder, complete); }
            }
        }

        /// <summary>
        /// T must derive from the shared entity base and have a parameterless constructor. Because
        /// Action&lt;T&gt; is contravariant, callers can pass a failure callback typed on the base
        /// class. Records are read from the named file one at a time, so memory use does not grow
        /// with the file size beyond what the callers collect.
        /// </summary>
        private void ImportEntities<T>(IDataExchangeJob job, string fileName,
        HashSet<Guid> importedIds, BrainDatabaseContext connection, CancellationToken? cancellationToken,
        Action<T> onEntityFailed, Action<T> onEntity) where T : _x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__, new()
        {
            int count = 0; using (StreamReader reader = _syncDataStore.___x_____x_xxx__x__x___x(job._x____x_xx__xxxx___x___, _x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_, fileName))
            {
                // The begin call runs before the first record. The finally block always runs the
                // closing call and a save, including after cancellation, after an exception thrown
                // by onEntity, and after the normal return.
                try { connection._xxxxxx__xxx__xxx______x(); foreach (_xx__x_x_x______x_x__x<T> record in _x___xx_x_x___x_xx_x__xx.___xx__x_x__xxxxx_xx_x_x<_xx__x_x_x______x_x__x<T>>(reader))
                    {
                        if (cancellationToken.HasValue) { cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested(); }
                        // Ids are added before the entity is written, so an entity whose insert or
                        // update fails still counts as imported.
                        if (importedIds != null) importedIds.Add(record.Entity.Id);
                        if (record.Entity is _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx)
                        {
                            _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx attachment = record.Entity as _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx;
                            // For the four listed attachment types, Name and Location are passed
                            // through the static normalizer (Name with false and true, Location
                            // with true and true). If either value changes, a warning is logged
                            // and both normalized values replace the originals before the callback
                            // sees the attachment.
                            if (attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.__xx_xx_xx____xxxxxxx_ ||
                            attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx._x_x___xx_x_xx_xx_xxxx_ ||
                            attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.____xxx_x___xxx_xx__xxx ||
                            attachment.Type == _x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx.___x_xx__x_xxx______x___)
                            {
                                string name = _x__x____xx___x__x_xx_x_._xxxx______x_xx___xx_xx._x____x__x_xxx_xx_xxxxxx(attachment.Name, false, true);
                                string location = _x__x____xx___x__x_xx_x_._xxxx______x_xx___xx_xx._x____x__x_xxx_xx_xxxxxx(attachment.Location, true, true);
                                if (name != attachment.Name || location != attachment.Location)
                                {
                                    _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Warn, job, DecodeString("\u007FQK.(3>0\u0002L\u001A\u0016ííè÷ñ\u0084ÍÛÕ¥©¯¸¹ÃÈ", "") + attachment.Name + DecodeString("\u007FD\u001C\u001B\rè§¬", "ýá¨ÔåóøñÑ¾") + name + DecodeString("29", "öÍ»\u008F\u0086ªN\u000B"), 527);
                                    attachment.Name = name;
                                    attachment.Location = location;
                                }
                            }
                        }
                        // The callback runs before the write so that its changes to the entity,
                        // such as a thought's TypeId, are stored. An exception from the callback
                        // is not caught by the per-record handler below; it ends the whole import.
                        onEntity.Invoke(record.Entity);
                        try
                        {
                            if (record.Entity is _x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x)
                            {
                                _x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x modification = record.Entity as _x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x;
                                // Both values are capped at 1,024 characters; a value of 1,500
                                // characters keeps only its first 1,024, and null values are left
                                // as they are.
                                if (modification.OldValue != null && modification.OldValue.Length > 1024)
                                {
                                    modification.OldValue = modification.OldValue.Substring(0, 1024);
                                }
                                if (modification.NewValue != null && modification.NewValue.Length > 1024)
                                {
                                    modification.NewValue = modification.NewValue.Substring(0, 1024);
                                }
                            }
                            // IsNew in each record chooses between an insert and an update; the
                            // update is called with both flags false.
                            if (record.IsNew) { connection.___x___xxxxx__x_x_xx___x<T>(record.Entity); }
                            else
                            {
                                connection._x____xxxxxx____xxxxx___<T>(record.Entity, false, false);
                            }
                        }
                        catch (Exception ex) { _logger.__x__x___x_x_x_xxx__x_xx(_x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Error, job, string.Concat(new string[] {

                    DecodeString("\u009D\u00AD\u0094\u0082\u0086Ûjdb}mRDZ\\b&\"w+\u0015\u0008\u0012\u000Eèæè¶øÊßÛÍ¹ç", "¼8óï\u0081+"),$"{record.Entity}",DecodeString("j|x", "%\u000Cj®è\u0086§Å~:\\®o"),$"{record.Entity.Id}",DecodeString("òÃ£\u0082¶ep45", "\u009F0ÇEbD"),$"{record.IsNew}",DecodeString("3", ""),$"{ex}"
                            }), 558);

                            // A failed write is logged with the entity, its Id, IsNew and the
                            // exception; the caller is then notified, and the loop carries on with
                            // the next record.
                            onEntityFailed(record.Entity); }
                        count++;
                        // The count includes failed records, so the periodic saves happen after a
                        // fixed number of records read, not after a fixed number of successful
                        // writes.
                        if (count % SaveBatchSize == 49_999)
                        {
                            connection.___x___xx______x__x____x();
                        }
                    } return;
                }
                finally { connection._xxxx_xx_x__x_____xx___(); connection.___x___xx______x__x____x(); }
            }
        }

        #endregion
    }
}
