/*
 * Imports one data exchange job's folder into a brain's store and then moves its attachment files
 * into blob storage. The first line of a header file is read as JSON, and then each entity file
 * goes through ImportFile on its own connection in a fixed order: attachments, links, thoughts,
 * calendar events, then settings, changes, extras, removals, records and items. The per-file
 * callbacks share state. Seen ids feed the optional purge, link-derived type ids are applied to
 * thoughts, and the collected attachments drive the later file move. Attachment folder flags are
 * set false before the move and true after it, and sync points are imported separately by the
 * second public method.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x
{
    /// <summary>
    /// Holds no per-job state in fields; everything gathered during one import lives in locals of
    /// the main import method, so one instance can serve several jobs run one after another.
    /// </summary>
    public class _x___x____xx___xx___x_x
    {
        /// <summary>
        /// Its one consulted member decides whether attachment source folders get their Finder flag
        /// refreshed; the same comparison is repeated before each RefreshAttachmentFolders call.
        /// </summary>
        readonly _xxxxxxxxxx_x___x__xx__x options;
        readonly WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.ICoreBlobStore blobStore;
        readonly WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_.______x_x__x_x_xx___xxx exchangeFolders;
        readonly WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_.IBrainFilePathResolverFactory pathResolverFactory;
        /// <summary>
        /// Every import phase opens a separate connection from this manager for the job's brain and
        /// disposes it when that phase ends.
        /// </summary>
        readonly WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.IBrainDataConnectionManager connectionManager;
        readonly INativeCoreUtilities nativeUtilities;
        readonly IDataExchangeLogger logger;
        /// <summary>
        /// ImportFile writes a debug progress line each time this many records of one file have
        /// been handled.
        /// </summary>
        const int ProgressLogInterval = 5000;
        /// <summary>
        /// The attachment move loop forces a garbage collection each time the moved count is a
        /// multiple of this, including at zero before the first file.
        /// </summary>
        const int CollectInterval = 10000;
        /// <summary>
        /// Only stores the collaborators; the logger is requested from the provider once here and
        /// reused for every job.
        /// </summary>
        public _x___x____xx___xx___x_x(
            _xxxxxxxxxx_x___x__xx__x options,
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.ICoreBlobStore blobStore,
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_.______x_x__x_x_xx___xxx exchangeFolders,
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_.IBrainFilePathResolverFactory pathResolverFactory,
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.IBrainDataConnectionManager connectionManager,
            INativeCoreUtilities nativeUtilities,
            IDataExchangeLoggerProvider loggerProvider)
        {
            this.options = options;
            this.blobStore = blobStore;
            this.exchangeFolders = exchangeFolders;
            this.pathResolverFactory = pathResolverFactory;
            this.connectionManager = connectionManager;
            this.nativeUtilities = nativeUtilities;
            this.logger = loggerProvider._xxxx_x__x_______xx_xx__(Unscramble("", ""));
        }
        /// <summary>
        /// Returns a result built from the source ids of attachments whose source type is the first
        /// of the checked kinds. tracker, cancellationToken and the provider-style callbacks are
        /// optional or called per entity; reportProgress is called without a null check, so callers
        /// must pass one. A cancellation surfaces as an exception from any phase and leaves earlier
        /// phases already written.
        /// </summary>
        public ____x_x__xx_x____xxxxxx_ __xx__x_xx______x_xxxxx(IDataExchangeJob job, bool purgeRemoved, _xxxx_xxxxxx_x__xxxxx_x tracker, CancellationToken? cancellationToken, Action<Guid, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx, int, int> reportProgress, Action<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx> onEntityFailed)
        {
            _x____x____x_xxx__xx_x_x header;
            var folder = exchangeFolders.____xx___x_xx___xxxx(job._xxxx____xxxxx_xxxx__xx_);
            // Only the first line of the header file is read, so the header must be a single-line
            // JSON object; any later lines are ignored.
            using (var reader = new StreamReader(Path.Combine(folder, _x_x_x____xxx______._xx_x___x__x_xxx_xxxxx_x), _x_x_x____xxx______.___x_xx__xx_xx__xx_xxx))
            {
                var headerLine = reader.ReadLine();
                header = JsonConvert.DeserializeObject<_x____x____x_xxx__xx_x_x>(headerLine);
            }
            logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Info, job, Unscramble("ïÀÄÔ°½¹¹¹Å®\u0081\u009Bkg0", "ðL¾ª\u009FF\u0088\u000CPM l6Òr¢®\u0080") + $"{header.BrainId}" + Unscramble("QP:þîüúÌÎÕ\u0097øª¾¾»\u0095È", "\u0084\u001F¢+IaÕ") + $"{header.ExchangeFormatVersion}" + Unscramble("\u0016", "\"²\ta\u0086Õ}"), 52);
            // Collects the id of every entity that passes through ImportFile, except removals and
            // sync points, which pass null; the purge step later hands this set to the connection.
            var seenIds = new HashSet<Guid>();
            var attachedThoughtIds = new HashSet<Guid>();
            var attachments = new List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>();
            var attachmentFolderIds = new HashSet<Guid>();
            // Filled from links and read while thoughts import, which is why links must be
            // imported before thoughts.
            var typeIdsByThought = new Dictionary<Guid, Guid>();
            var attachmentCount = 0;
            // The helper is given the newline character and the attachment file path, and its
            // result is used only as the progress total, so records and progress agree only if
            // each record sits on its own line.
            var totalAttachments = WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', Path.Combine(folder, _x_x_x____xxx______.___x_xxxx__x__xxx_xxxx__));
            using (var attachmentConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                // The callback runs before ImportFile writes the record, and after any name and
                // location fix-up, so every collection here sees the cleaned values.
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(job, Path.Combine(folder, _x_x_x____xxx______.___x_xxxx__x__xxx_xxxx__), seenIds, attachmentConnection, cancellationToken, onEntityFailed, attachment =>
                {
                    if (attachment.SourceType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x._x_x_x_xxx__x__x___x_x__)
                    {
                        attachedThoughtIds.Add(attachment.SourceId);
                    }
                    if (attachment.SourceType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x._x_x_x_xxx__x__x___x_x__)
                    {
                        tracker?.__x___x__x__x_x_xxx_x__(new[] { attachment.SourceId });
                    }
                    else if (attachment.SourceType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x._xxx____x_xxx_____x_x_x_)
                    {
                        tracker?._x_xx__x__x_x__x__x(new[] { attachment.SourceId });
                    }
                    if (attachment.____x_xxxx_xxxx_xxx_x_)
                    {
                        tracker?.__x_x_x__xx________xx_xx(attachment.SourceId, true);
                    }
                    tracker?.__xxx__xxxx_xx_x__xxxx_(new[] { attachment.Id });
                    // Worked cases: with the flag set and format version 3, the attachment is
                    // always included; with the flag set and version 5, it is included only when
                    // its state in the header map is Included; without the flag, it is included
                    // only when its Type is one of the two listed kinds, the same two that the
                    // move loop later hands to the blob store without a file stream.
                    var include = attachment._x____xxx_x____xxx___xxx ? (header.ExchangeFormatVersion >= 4 ? header.AttachmentFileStates[attachment.Id] == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x_xxxx___xx_.Included : true) : attachment.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx || attachment.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._x____x__xxx_xxx__x__x;
                    if (include)
                    {
                        attachments.Add(attachment);
                        // Folder ids are only gathered under the matching option and when the
                        // brain's flag is false, so in other cases RefreshAttachmentFolders later
                        // receives an empty set from this phase.
                        if (this.options._x_x__xxx__x_xxx____xxx_ == global::WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____x_xxxx_x____xxxx_x._x_x_xxx_x_xxx_xxxxx_x_)
                        {
                            if (!job._x_x_xx_x__xx_x_x_x_x_xx.__xx__x_xxx_xxx_xxxxxxx_)
                            {
                                attachmentFolderIds.Add(attachment.SourceId);
                            }
                        }
                    }
                    // Counted for every attachment record, included or not, so the progress
                    // reaches the total even when many are skipped.
                    attachmentCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingAttachments, totalAttachments, attachmentCount);
                });
                // Each phase ends with this call on its connection before the using block disposes
                // it.
                attachmentConnection._xxxx_____xx_xxx_xx___x_();
            }
            var linkCount = 0;
            var totalLinks = WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', Path.Combine(folder, _x_x_x____xxx______.___xx_x_xx_xxxx_____xx__));
            using (var linkConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>(job, Path.Combine(folder, _x_x_x____xxx______.___xx_x_xx_xxxx_____xx__), seenIds, linkConnection, cancellationToken, onEntityFailed, link =>
                {
                    tracker?.__x___x__x__x_x_xxx_x__(new[] { link.ThoughtIdA, link.ThoughtIdB });
                    if (link.Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx___x_xxx___xxx____.___x_x_x_x_xx__xx____xxx)
                    {
                        tracker?.__x_xx__xx_x_x_x_x____x();
                    }
                    // For the two listed meanings, thought B is given thought A as its type; if
                    // several such links name the same B, the last one read wins.
                    if (link.Meaning == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__._x__xx____xx_x__xx_x || link.Meaning == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x____x__x__._xx_x_xxxx__xx__xx_xx_x)
                    {
                        typeIdsByThought[link.ThoughtIdB] = link.ThoughtIdA;
                    }
                    // Compares the link's first thought with a value derived from the job, so the
                    // tracker is told once per link that starts there.
                    if (link.ThoughtIdA == ___xxx__xx__x_x__x_._______xx_xx__x__xx_x_x(job.__x_xxxx_xx______xx_x_x_))
                    {
                        tracker?.__x_x__x_x_______x__x();
                    }
                    linkCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingLinks, totalLinks, linkCount);
                }
                     );
                linkConnection._xxxx_____xx_xxx_xx___x_();
            }
            var thoughtCount = 0;
            var totalThoughts = WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', Path.Combine(folder, _x_x_x____xxx______._xxx_xx______x__xxx_x_x_));
            using (var thoughtConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(job, Path.Combine(folder, _x_x_x____xxx______._xxx_xx______x__xxx_x_x_), seenIds, thoughtConnection, cancellationToken, onEntityFailed, thought =>
                {
                    tracker?.__x___x__x__x_x_xxx_x__(new[] { thought.Id });
                    if (thought.Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type)
                    {
                        tracker?.__x_xx__xx_x_x_x_x____x();
                    }
                    if (thought.Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag)
                    {
                        tracker?._xx__xxx_x___xxx_xxx___();
                    }
                    // Sets TypeId before ImportFile writes the thought, so the stored thought
                    // carries the type taken from the links phase.
                    if (typeIdsByThought.ContainsKey(thought.Id))
                    {
                        thought.TypeId = typeIdsByThought[thought.Id];
                    }
                    thoughtCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingThoughts, totalThoughts, thoughtCount);
                }
                     );
                thoughtConnection._xxxx_____xx_xxx_xx___x_();
            }
            var eventCount = 0;
            var totalEvents = WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', Path.Combine(folder, _x_x_x____xxx______.__xx__x_xx_x__x___xx_x__));
            using (var eventConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx___xxx_x__xxxxx>(job, Path.Combine(folder, _x_x_x____xxx______.__xx__x_xx_x__x___xx_x__), seenIds, eventConnection, cancellationToken, onEntityFailed, calendarEvent =>
                {
                    tracker?.__x_xx___xx__xx_xxxxxx(new[] { calendarEvent.Id });
                    eventCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingCalendarEvents, totalEvents, eventCount);
                }
                     );
                eventConnection._xxxx_____xx_xxx_xx___x_();
            }
            // An extra cancellation point between the entity phases and the internal item phases;
            // ImportFile also checks before every record.
            if (cancellationToken.HasValue)
                cancellationToken.Value.ThrowIfCancellationRequested();
            var itemCount = 0;
            // The six internal item files share one total and one counter, so a single
            // InsertingInternalItems progress runs across all of them in the order they are
            // imported.
            var totalItems = 0;
            var settingsPath = Path.Combine(folder, _x_x_x____xxx______._x__xx_x_x__x___x__x_xx);
            totalItems += WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', settingsPath);
            var changesPath = Path.Combine(folder, _x_x_x____xxx______._xx_xxx__x__x__xxxx____);
            totalItems += WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', changesPath);
            var extrasPath = Path.Combine(folder, _x_x_x____xxx______.____xxx_xxxx__xx__x_x_xx);
            totalItems += WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', extrasPath);
            var removalsPath = Path.Combine(folder, _x_x_x____xxx______._____x___xx__x_xxxxxxxx_);
            totalItems += WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', removalsPath);
            var recordsPath = Path.Combine(folder, _x_x_x____xxx______.___xx____x__xxxx_x___x_x);
            totalItems += WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', recordsPath);
            var itemsPath = Path.Combine(folder, _x_x_x____xxx______._x_xx_xxxxx_x__xx_x_xx);
            totalItems += WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', itemsPath);
            using (var settingsConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___x__x_xxx_____x__xxxx>(job, settingsPath, seenIds, settingsConnection, cancellationToken, onEntityFailed, setting =>
                {
                    tracker?._xxx_xx____xx___x____();
                    // Settings are compared by key, and only the wallpaper image location key
                    // triggers the extra tracker call.
                    if (setting._x__xxx_x_xx_x_x_xx____x() == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.BrainSettingKey.WallpaperImageLocation)
                    {
                        tracker?._xx___x_x_x_xxx__xxxx_x_();
                    }
                    itemCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingInternalItems, totalItems, itemCount);
                }
                         );
                settingsConnection._xxxx_____xx_xxx_xx___x_();
            }
            using (var changesConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___xx__xx___x__xx_xxx_>(job, changesPath, seenIds, changesConnection, cancellationToken, onEntityFailed, change =>
                {
                    itemCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingInternalItems, totalItems, itemCount);
                }
                     );
                changesConnection._xxxx_____xx_xxx_xx___x_();
            }
            using (var extrasConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxx_x__x_x_x_>(job, extrasPath, seenIds, extrasConnection, cancellationToken, onEntityFailed, extra =>
                {
                    itemCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingInternalItems, totalItems, itemCount);
                }
                     );
                extrasConnection._xxxx_____xx_xxx_xx___x_();
            }
            // Kept in memory because the purge step later splits them by Type into the ids to
            // delete.
            var removals = new List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x>();
            using (var removalsConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                // Passing null for seenIds keeps removal ids out of the set that the purge step
                // hands to the connection.
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x>(job, removalsPath, null, removalsConnection, cancellationToken, onEntityFailed, removal =>
                {
                    removals.Add(removal);
                    tracker?.__xx____xxx__xxxxxx___xx(removal);
                    itemCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingInternalItems, totalItems, itemCount);
                }
                     );
                removalsConnection._xxxx_____xx_xxx_xx___x_();
            }
            using (var recordsConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____x_x____xx____>(job, recordsPath, seenIds, recordsConnection, cancellationToken, onEntityFailed, record =>
                {
                    itemCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingInternalItems, totalItems, itemCount);
                }
                     );
                recordsConnection._xxxx_____xx_xxx_xx___x_();
            }
            using (var itemsConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                this.ImportFile<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxx_x_xx_x_xxxxxxxxx>(job, itemsPath, seenIds, itemsConnection, cancellationToken, onEntityFailed, item =>
                {
                    itemCount++;
                    reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingInternalItems, totalItems, itemCount);
                }
                     );
                itemsConnection._xxxx_____xx_xxx_xx___x_();
            }
            // First folder refresh, with afterImport false, covering the folders gathered during
            // the attachment phase.
            if (this.options._x_x__xxx__x_xxx____xxx_ == global::WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____x_xxxx_x____xxxx_x._x_x_xxx_x_xxx_xxxxx_x_)
                this.RefreshAttachmentFolders(job._x_x_xx_x__xx_x_x_x_x_xx, attachmentFolderIds, false);
            if (purgeRemoved)
            {
                IEnumerable<Guid> removedThoughtIds;
                IEnumerable<Guid> removedLinkIds;
                IEnumerable<Guid> removedAttachmentIds;
                IEnumerable<Guid> removedItemIds;
                List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx> removedAttachments;
                using (var purgeConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
                {
                    // The ids the connection returns for the removal type, given the seen ids, are
                    // logged one by one at debug level and then deleted in the next call.
                    var staleRemovalIds = new HashSet<Guid>(purgeConnection.__xx__xx___x_xxx____xxx_<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x>(seenIds));
                    foreach (var staleId in staleRemovalIds)
                        logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Debug, job, Unscramble("\u0085\u00AD£³©\u008D\u0085\u0095ÙUgbtnPD\\\\`", "¸[}0") + $"{staleId}", 337);
                    purgeConnection._xxx__x__xx_x___xxx__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x>(staleRemovalIds);
                    purgeConnection._xxxx_____xx_xxx_xx___x_();
                }
                // These LINQ queries are deferred and are evaluated when the connection calls
                // enumerate them; removedAttachmentIds is enumerated twice, once for the lookup
                // set and once for the delete.
                removedThoughtIds = removals.Where(removal => removal.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x.___x__xxxx_xxx_x_xxxx_x._x_x_x_xxx__x__x___x_x__).Select(removal => removal.Id);
                removedLinkIds = removals.Where(removal => removal.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x.___x__xxxx_xxx_x_xxxx_x._xxx____x_xxx_____x_x_x_).Select(removal => removal.Id);
                removedAttachmentIds = removals.Where(removal => removal.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x.___x__xxxx_xxx_x_xxxx_x.___x_x__xx___x__x___x__).Select(removal => removal.Id);
                removedItemIds = removals.Where(removal => removal.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_____x__x__________x.___x__xxxx_xxx_x_xxxx_x.__x_____xxx_x_xx_x_xxx).Select(removal => removal.Id);
                using (var purgeConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
                {
                    // The removed attachments are loaded before they are deleted, so their
                    // SourceIds and blob data can still be used for the folder refresh and the
                    // blob store call after the delete.
                    removedAttachments = purgeConnection.__xxxx______xx_xx_xx__x_<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(new HashSet<Guid>(removedAttachmentIds));
                    purgeConnection._xxx__x__xx_x___xxx__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(removedThoughtIds);
                    purgeConnection._xxx__x__xx_x___xxx__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>(removedLinkIds);
                    purgeConnection._xxx__x__xx_x___xxx__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(removedAttachmentIds);
                    purgeConnection._xxx__x__xx_x___xxx__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxx_x_xx_x_xxxxxxxxx>(removedItemIds);
                    purgeConnection._xxxx_____xx_xxx_xx___x_();
                }
                if (this.options._x_x__xxx__x_xxx____xxx_ == global::WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____x_xxxx_x____xxxx_x._x_x_xxx_x_xxx_xxxxx_x_)
                {
                    // Adds the sources of removed attachments to the folders gathered earlier, so
                    // those folders are refreshed too, again with afterImport false.
                    foreach (var removedAttachment in removedAttachments)
                        attachmentFolderIds.Add(removedAttachment.SourceId);
                    this.RefreshAttachmentFolders(job._x_x_xx_x__xx_x_x_x_x_xx, attachmentFolderIds, false);
                }
                blobStore._x_x___xxx___xxx_x_x(job._x_x_xx_x__xx_x_x_x_x_xx, new HashSet<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>(removedAttachments));
            }
            // The resolver is built from the exchange folder, so the paths it returns point at
            // files inside the job's folder.
            var resolver = pathResolverFactory._xxxxx__xx___xx__x_x____(folder);
            using (var moveConnection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                var moved = 0;
                // Two attachments resolving to the same file path are handled only once; the
                // second is logged as a warning, skipped, and not counted in moved.
                var handledPaths = new HashSet<string>();
                foreach (var attachment in attachments)
                {
                    if (cancellationToken.HasValue)
                        cancellationToken.Value.ThrowIfCancellationRequested();
                    string filePath = resolver.__xxx_xxx__xx__xxx____x(attachment);
                    if (handledPaths.Contains(filePath))
                        logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Warn, job, Unscramble("åÖ\u00AD»¢°\u008E\u0080Î\u0096\u0093tr2vF\u0007J@L/#29+\u0003M\u0012\u0012îì°öêÑÍÐÒ¬\u00AD¡¢ý", "") + $"{attachment.Id}" + Unscramble("\ro", "\u00034A´c=") + filePath + Unscramble("B", "\u001FyºËö\u0010ü\t"), 393);
                    else
                    {
                        handledPaths.Add(filePath);
                        // moved starts at zero, so a collection also runs before the first file;
                        // with 25,000 files it runs at 0, 10,000 and 20,000.
                        if (moved % CollectInterval == 0)
                        {
                            logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Debug, job, Unscramble("\u0085¥£»¶\u0088\u008AÔ¼@*pl?GY@Z!!=20\u0011VS", "") + $"{moved}" + Unscramble("\u009Eêì", "¤ã\u0086¯®Ï\u0085\"1É") + $"{attachments.Count}" + Unscramble("\u0094", "ÃRs1\u0080"), 405);
                            System.GC.Collect();
                        }
                        // Progress is reported at moved values 0, 100, 200 and so on; with 250
                        // moves the last report shows 200 of 250.
                        if (moved % 100 == 0)
                        {
                            reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.MovingAttachments, attachments.Count, moved);
                            logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Debug, job, Unscramble("", "pæÏm¯Ro") + $"{moved}" + Unscramble("%#3", "") + $"{attachments.Count}" + Unscramble("á", "(\u001F\u000B}®Dç"), 411);
                        }
                        try
                        {
                            // The two kinds that the include rule admits without a file are passed
                            // to the blob store by attachment alone; every other kind is read from
                            // its resolved path.
                            if (attachment.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx || attachment.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._x____x__xxx_xxx__x__x)
                            {
                                blobStore.___xx__x______x_x_x_x__(job._x_x_xx_x__xx_x_x_x_x_xx, attachment);
                            }
                            else
                            {
                                long length;
                                using (var stream = System.IO.File.OpenRead(filePath))
                                {
                                    // The stream is opened read-only and passed with true; a
                                    // failing result logs only its first error and the loop
                                    // continues with the length check.
                                    var result = blobStore.___xxxx_xx_x___x_xx____(job._x_x_xx_x__xx_x_x_x_x_xx, attachment, stream, true);
                                    if (!result._x_xx__x_x__x_xx____x())
                                        logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Error, job, Unscramble("", "") + result.Errors[0] + Unscramble("w", "óÌk-A9³6\u0012¾a"), 421);
                                }
                                // The file length is read after the stream is disposed; if it
                                // differs from the stored DataLength, the attachment is updated
                                // with the measured length through this phase's connection.
                                length = new FileInfo(filePath).Length;
                                if (length != attachment.DataLength)
                                {
                                    attachment.DataLength = length;
                                    moveConnection._xxx____x___x_xx__x__(attachment, false, true, false);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception for one attachment, such as a missing file, is logged
                            // with its path and stored length, and the loop goes on to the next
                            // one.
                            logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Error, job, Unscramble("ÊîþÁÛÆÐ¯©î±©\u0091\u0083\u009F\u009F ncesQ^\u0011WYf+=7\u0007I", "y\u000Fó\u0013ÚÆ?Àà$Éï") + filePath + Unscramble("", "") + $"{attachment.DataLength}" + Unscramble("÷ô", " S,.0i!") + $"{ex}", 434);
                        }
                        // Incremented whether or not the move succeeded, so the GC and progress
                        // intervals count attempts rather than successes.
                        moved++;
                    }
                }
                moveConnection._xxxx_____xx_xxx_xx___x_();
            }
            // Second folder refresh, with afterImport true, run only after all attachment files
            // have been handled.
            if (this.options._x_x__xxx__x_xxx____xxx_ == global::WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____x_xxxx_x____xxxx_x._x_x_xxx_x_xxx_xxxxx_x_)
                this.RefreshAttachmentFolders(job._x_x_xx_x__xx_x_x_x_x_xx, attachmentFolderIds, true);
            return new ____x_x__xx_x____xxxxxx_(attachedThoughtIds.ToList());
        }
        /// <summary>
        /// Imports sync points from the job's exchange folder on one connection; it takes no
        /// cancellation token, so ImportFile never checks for cancellation here, and sync point ids
        /// are not added to any seen set.
        /// </summary>
        public void __xx___x______x____x__x_(IDataExchangeJob job, Action<Guid, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx, int, int> reportProgress, Action<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx> onEntityFailed)
        {
            var syncPointCount = 0;
            using (var connection = connectionManager.____x_____x_x__x__xxxx(job._x_x_xx_x__xx_x_x_x_x_xx))
            {
                var path = Path.Combine(exchangeFolders.____xx___x_xx___xxxx(job._xxxx____xxxxx_xxxx__xx_), _x_x_x____xxx______._x_x_______xx______x__x);
                // A missing sync point file only logs a warning and skips the phase, so the final
                // call on the connection is not made in that case.
                if (!System.IO.File.Exists(path))
                {
                    logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Warn, job, Unscramble(")\u0001U/úäò¸ÏÉÄÚÏ±çð\u0084µ\u008C\u009C\u0083\u0093ln>", "ï\u00841Á"), 460);
                }
                else
                {
                    var totalSyncPoints = WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', path);
                    this.ImportFile<WelreLio.Core.Model._xx__xxxx___xxxxx_____x>(job, path, null, connection, default(System.Nullable<CancellationToken>), onEntityFailed, syncPoint =>
                    {
                        syncPointCount++;
                        reportProgress(job._xxxx____xxxxx_xxxx__xx_, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xxx_xxxxx_xx__x__xx.InsertingSyncPoints, totalSyncPoints, syncPointCount);
                    }
                         );
                    connection._xxxx_____xx_xxx_xx___x_();
                }
            }
        }
        /// <summary>
        /// Sets the Finder flag to afterImport on each source folder that exists on disk; ids whose
        /// directory is absent are skipped without any log.
        /// </summary>
        void RefreshAttachmentFolders(___xx_xxxxx__xx_x__xx_x_ brain, HashSet<Guid> sourceIds, bool afterImport)
        {
            var resolver = pathResolverFactory.____x__x___xx_____x_x_x(brain);
            foreach (var sourceId in sourceIds)
            {
                var directory = resolver._x_xxx_x_xxx_x___x_xx__(sourceId);
                if (Directory.Exists(directory))
                    this.nativeUtilities.SetFinderFlag(directory, afterImport);
            }
        }
        /// <summary>
        /// Streams the records of one exchange file and writes each entity. A record marked IsNew
        /// is inserted and any other record is updated. A failed write is logged and reported
        /// through onFailure while the loop goes on. onFailure is passed the caller's base-typed
        /// callback, which Action's contravariance allows.
        /// </summary>
        void ImportFile<T>(IDataExchangeJob job, string filePath,
    HashSet<Guid> seenIds,
    WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.______x_____xxxxx_xxx___ connection, CancellationToken? cancellationToken,
    Action<T> onFailure, Action<T> onEntity)
            where T : WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx, new()
        {
            var imported = 0;
            var typeName = typeof(T).Name;
            // Used only for the percentage in the periodic progress log line.
            var total = WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_._xxx_xx____xxx__x____xx_('\n', filePath);
            foreach (var record in __x__x_xx_xxxx_xx_x__xxx._xxx_xxx_xx_x__xx_x___xx<_xx__x___x_xx_x_xxx___xx<T>>(filePath))
            {
                if (cancellationToken.HasValue)
                    cancellationToken.Value.ThrowIfCancellationRequested();
                // Null means the caller does not want these ids tracked, as for removals and sync
                // points.
                if (seenIds != null)
                    seenIds.Add(record.Entity.Id);
                if (record.Entity is WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx)
                {
                    var attachment = record.Entity as WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx;
                    // Only the four listed attachment kinds have their name and location cleaned;
                    // the helper is called with different flags for the name (false, true) and for
                    // the location (true, true).
                    if (attachment.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.___xxx_____x__x_x_x || attachment.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx || attachment.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._x____x__xxx_xxx__x__x || attachment.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxxxx_____x__x____x__xx)
                    {
                        var fixedName = WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.__x_xx_____xxx__xxx(attachment.Name, false, true);
                        var fixedLocation = WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.__x_xx_____xxx__xxx(attachment.Location, true, true);
                        // The warning and the reassignment happen only when either value actually
                        // changed.
                        if (fixedName != attachment.Name || fixedLocation != attachment.Location)
                        {
                            logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Warn, job, Unscramble("¾\u0096\u008Anhs~pB\u000CZV--(71D\r\u001B\u0015åéïøù\u0083\u0088", "1Þ\u000CÐ>ã_k&¯:") + attachment.Name + Unscramble("²·éÌØÛ\u009Aã", "") + fixedName + Unscramble("X¯", "ò¾#¥#/"), 517);
                            attachment.Name = fixedName;
                            attachment.Location = fixedLocation;
                        }
                    }
                }
                // onEntity runs before the change truncation and before the write, so callbacks
                // see the full change values, and they run even if the write then fails.
                onEntity(record.Entity);
                try
                {
                    if (record.Entity is WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___xx__xx___x__xx_xxx_) {
                        var change = record.Entity as WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___xx__xx___x__xx_xxx_;
                        // Old and new change values longer than 1,024 characters are cut to their
                        // first 1,024; null values and shorter ones are left alone.
                        if (change.OldValue != null && change.OldValue.Length > 1024)
                            change.OldValue = change.OldValue.Substring(0, 1024);
                        if (change.NewValue != null && change.NewValue.Length > 1024)
                            change.NewValue = change.NewValue.Substring(0, 1024);
                    }
                    if (record.IsNew)
                        connection._x___xx_xxxx_xxx_x_x____<T>(record.Entity);
                    else
                        connection._xxx____x___x_xx__x__<T>(record.Entity, false, true, false);
                }
                catch (Exception ex)
                {
                    logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Error, job, Unscramble("¿p{\u007Fe>LB@_3<&8:D\u0004\0Yõ÷êôèÊÄÖ\u0098Ú¨¹½¯\u009BÉ", "À®ø\u0092$ì") + $"{record.Entity}" + Unscramble("82\u0006", "") + $"{record.Entity.Id}" + Unscramble("U¢ÀãÙûÒ\u0096\u0093", "i ç\n\u000B5Á\u0018\u0094") + $"{record.IsNew}" + Unscramble(">", "\u0090íEp}Õ") + $"{ex}", 549);
                    onFailure(record.Entity);
                }
                // Counts failed records too, so the final log reports records processed, not
                // records written.
                imported++;
                if (imported % ProgressLogInterval == 0)
                {
                    // Decimal division truncated to an int; for example, 5,000 of 12,000 gives
                    // 41.666…, logged as 41.
                    var percent = (int)(((decimal)imported / (decimal)total * 100M));
                    logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Debug, job, Unscramble("w+?6(\u0015\r\u000BV", "ö\u008F-\u008AZS¿Ä\u008FèT»\u000B") + $"{imported:#,#}" + Unscramble("\u0017Q#l", "æcûðLF6@¸") + $"{total:#,#}" + Unscramble("\u000F\u001E", "íÐ\u001ER%^\u000BÝ\u0080@") + $"{percent}" + Unscramble("puC", "ÐP¼woK") + typeName + Unscramble("", "\u009E¨¤Ø°"), 560);
                }
            }
            logger._x_x__xx_xxxxxx_xxx_xx_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xx______xx_x_xxx_xx.Info, job, Unscramble("", "<÷ÑVÕ57c\u0083") + typeName + Unscramble("", "") + $"{imported:#,0}", 564);
        }
        /// <summary>
        /// Reverses a character-wise XOR. A seed is taken as the 16-bit sum of key's first four
        /// characters, so key needs at least four characters, and each character is XORed with
        /// (seed + 7·i) mod 255. For example, a seed of 300 gives masks 45, 52 and 59 for positions
        /// 0, 1 and 2. Because XOR is its own inverse, applying it twice with the same key returns
        /// the input.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; ++i) {
                // The modulus binds tighter than XOR, so each mask stays between 0 and 254 and
                // only the low byte of a character can change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new String(chars);
        }
    }
}
