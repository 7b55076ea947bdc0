/*
 * Loads an exported data set from a job folder through the connection manager, one entity file
 * after another, and then checks the attachment data files that come with it. Import reads a
 * one-line JSON header and then runs these files through ProcessFile, each phase on its own
 * connection: attachments, links, thoughts, calendar events and six internal-item files. The
 * per-record callbacks build shared local state. This state holds IDs for the scope object,
 * link-derived type replacements that the later thought pass reads, and the embedded attachments
 * and source IDs that the orphan-deletion and file-check steps use afterwards. ImportSyncPoints
 * runs one further file through the same ProcessFile path.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x
{
    /// <summary>
    /// Brain data exchange - zip.
    /// </summary>
    public class ZipDataExchangeImporter
    {
        #region Private Fields

        /// <summary>
        /// The one setting read here is compared with its default value at four points; only while
        /// it equals the default are source IDs gathered and their directories passed to
        /// DeleteCachedFiles.
        /// </summary>
        private readonly _____x_xxxx__xxxxx__x__x _settings;
        private readonly ICoreBlobStore _blobStore;
        private readonly __x_x_x___xxxxx_x___x___ _jobFolderProvider;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly INativeCoreUtilities _nativeUtilities;
        private readonly IDataExchangeLogger _logger;

        // Constants
        private const int ProgressLogInterval = 5000;
        /// <summary>
        /// GC.Collect runs when the processed attachment count is a multiple of this, so on the
        /// first attachment and then after every 10,000 more.
        /// </summary>
        private const int GarbageCollectInterval = 10000;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the services. The logger is created once here from the provider, named by
        /// this class's full type name, and is shared by both import methods and the private
        /// helpers.
        /// </summary>
        public ZipDataExchangeImporter(
            _____x_xxxx__xxxxx__x__x settings,
            ICoreBlobStore blobStore,
            __x_x_x___xxxxx_x___x___ jobFolderProvider,
            IBrainFilePathResolverFactory filePathResolverFactory,
            IBrainDataConnectionManager connectionManager,
            INativeCoreUtilities nativeUtilities,
            IDataExchangeLoggerProvider loggerProvider)
        {
            _settings = settings;
            _blobStore = blobStore;
            _jobFolderProvider = jobFolderProvider;
            _filePathResolverFactory = filePathResolverFactory;
            _connectionManager = connectionManager;
            _nativeUtilities = nativeUtilities;
            _logger = loggerProvider.__xxx_xx__xx_x_x__x_x_(typeof(ZipDataExchangeImporter).FullName);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Phases run in a fixed order that later phases rely on. Attachments come first so the
        /// embedded list and cached source IDs exist for the final steps, links come before
        /// thoughts so the type replacement map is full when thoughts are saved, and deletion
        /// records are read before the orphan step that splits them. Cancellation is checked for
        /// every record and between phases, and it throws rather than returning a partial result.
        /// The returned value wraps the source IDs gathered from attachments of one source type.
        /// </summary>
        public _xx_xx_x____x_x_x__x__x_ Import(IDataExchangeJob job, bool deleteOrphans, __x_xxxxxxx_x_x_xx_x__x_ scope, CancellationToken? cancellationToken, Action<Guid, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x, int, int> progress, Action<__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx> onError)
        {
            // Prepare paths
            _x_xxxx_xx_____x_xxx___x header;
            // The header, every entity file and the attachment data are all resolved under this
            // one folder, which the provider picks from a job property.
            string folder = _jobFolderProvider.__xxx___xxx_xxx_x__xx(job._x_xx_x_x_xx____x__xx_x);

            var importedIds = new HashSet<Guid>();
            // Only the first line of the header file is read and parsed as JSON, so the whole
            // header must sit on a single line.
            using (var reader = new StreamReader(Path.Combine(folder, _x___x__xxxxx_x_x_______.__x_x___xx_x____xxxxxx_x), _x___x__xxxxx_x_x_______._xxx_xx__x__xxxx_x_x_x__))
            {
                var headerLine = reader.ReadLine();
                header = JsonConvert.DeserializeObject<_x_xxxx_xx_____x_xxx___x>(headerLine);
            }
            // The Info entry records the brain ID and the exchange format version from the header;
            // the version also decides below how embedded attachments are recognised.
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("üÑ³¥£¬¶\u0088\u008AÔ¹qkxv?", "r×G$éèôÈçS¡¶") + string.Format("{0}", (object)header.BrainId) + _x__xx_x_x_x____x___xx___._xx_xx__x____x_x__x_xx_x + string.Format("{0}", (object)header.ExchangeFormatVersion) + DecodeString("F", "à\u0003)b\u009Dx/?"));

            // These collections outlive their phase: attachmentThoughtIds becomes the return
            // value, embeddedAttachments drives the file check at the end, cachedSourceIds feeds
            // every DeleteCachedFiles call, and typeReplacements is filled by links and read by
            // thoughts.
            var attachmentThoughtIds     = new HashSet<Guid>();
            List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> embeddedAttachments = new List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>();
            var cachedSourceIds          = new HashSet<Guid>();
            Dictionary<Guid, Guid> typeReplacements = new Dictionary<Guid, Guid>();
            int attachmentCount          = 0;

            // Attachment info
            {
                // The total for the progress callback comes from the helper given the newline
                // character and the attachment file path; ProcessFile does its own count of the
                // same file for its log lines.
                int attachmentTotal = WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', Path.Combine(folder, _x___x__xxxxx_x_x_______._x__xx_xx___x__xxx__xx_x));

                // Importing entities
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    // Each ProcessFile callback runs before its record is saved, so the callbacks
                    // only gather state and report progress. Attachment IDs also go into
                    // importedIds for the orphan query later.
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(job, Path.Combine(folder, _x___x__xxxxx_x_x_______._x__xx_xx___x__xxx__xx_x), importedIds, connection, cancellationToken, onError, attachment =>
                    {
                        // Attachments whose source has this type supply the source IDs returned to
                        // the caller; the same comparison is repeated below to hand the ID to the
                        // scope.
                        if (attachment.SourceType == __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.__xxx_xx____x__x_xx__xxx)
                        {
                            attachmentThoughtIds.Add(attachment.SourceId);
                        }

                        // Capture scope object IDs
                        if (attachment.SourceType == __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.__xxx_xx____x__x_xx__xxx)
                        {
                            scope?._xx_x_xx___x___xx____xx(new[] { attachment.SourceId });
                        }
                        else if (attachment.SourceType == __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___._x__xx___xxx_____xxxx)
                        {
                            scope?._xxxxx__xxxxxxxxx__xx___(new[] { attachment.SourceId });
                        }

                        // A set flag on the attachment adds one scope call with the source ID and
                        // true, apart from the ID calls around it.
                        if (attachment._x__xx____x_xx_xxx___x_)
                        {
                            scope?._x__x_x__x__xxx__x__x_x(attachment.SourceId, true);
                        }

                        scope?.__xxxxx__xx_xx_x__x__x_x(new[] { attachment.Id });

                        // Format version 4 and above keeps a state for each attachment file.
                        bool isEmbedded;
                        // Example: for a flagged attachment with header version 3, isEmbedded is
                        // true with no lookup. With version 4 or above, the header's
                        // AttachmentFileStates must hold the attachment ID, since the dictionary
                        // indexer throws KeyNotFoundException otherwise, and only the Included
                        // state counts. Unflagged attachments count as embedded only for the two
                        // listed types.
                        if (attachment._x__xxxxx___x_x__xxx_x)
                        {
                            if (header.ExchangeFormatVersion < 4)
                            {
                                isEmbedded = true;
                            }
                            else
                            {
                                isEmbedded = header.AttachmentFileStates[attachment.Id] == __xx_xxxxx___xxxx_x__x_.__xxxxxx_x_xxxxxxxxxxxxx.Included;
                            }
                        }
                        else if (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_ || attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xx___xx____xx__xxxxx_)
                        {
                            isEmbedded = true;
                        }
                        else
                        {
                            isEmbedded = false;
                        }

                        if (isEmbedded)
                        {
                            embeddedAttachments.Add(attachment);

                            // Source IDs are kept for cache handling only while the setting is at
                            // its default and the flag on the job's brain is false; whether an
                            // attachment is embedded does not depend on either.
                            if (_settings._x_xx__xx___x__x_x__xx_x == default)
                            {
                                if (!job._xx___x_xx________x__x._xxx__xx_xxxxxxx_x_x__x_)
                                {
                                    cachedSourceIds.Add(attachment.SourceId);
                                }
                            }
                        }

                        // attachmentCount counts every attachment record that reaches the
                        // callback, embedded or not, so the progress value tracks attachmentTotal.
                        attachmentCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingAttachments, attachmentTotal, attachmentCount);
                    });
                    // Each phase ends with this call on its connection before the using block
                    // disposes it; the phase's records were saved one at a time through that same
                    // connection.
                    connection._xx____x_xxxxx__x_x__xxx();
                }
            }

            // Thought links info
            {
                int linkCount = 0;
                int linkTotal = WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', Path.Combine(folder, _x___x__xxxxx_x_x_______._____x_xxx_xx_____xxxx_));

                // Importing entities
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(job, Path.Combine(folder, _x___x__xxxxx_x_x_______._____x_xxx_xx_____xxxx_), importedIds, connection, cancellationToken, onError, link =>
                    {
                        // Thought scope object IDs
                        scope?._xx_x_xx___x___xx____xx(new[] { link.ThoughtIdA, link.ThoughtIdB });

                        if (link.Kind == __xx_xxxxx___xxxx_x__x_.___xx__x_xx_x__x__xxxxx.__xxx___x_x_x__x_x__x_x_)
                        {
                            scope?.__xx__x__x___x___x___xxx();
                        }

                        // For the two listed meanings, thought B is given A as its type ID during
                        // the thoughts pass. Example: a link with A = T and B = X stores X → T,
                        // and when thought X is read later its TypeId is set to T before it is
                        // saved. If several such links share one B, the last one read wins.
                        if (link.Meaning == __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_._x_x_xxxxx_x_xx__xxx___x || link.Meaning == __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_._xx____x____xxxxx_xx_xx)
                        {
                            typeReplacements[link.ThoughtIdB] = link.ThoughtIdA;
                        }

                        // The right-hand value is derived by a helper from a job property; a link
                        // whose A side matches it adds one extra scope call.
                        if (link.ThoughtIdA == _x_xxx___xxx___x_x_xx_x_.___x__xxx____xx_xx_xxxxx(job._x_x_x__xxx_xxx_x___x))
                        {
                            scope?._xxxxx_xxx_x_x___xx_xx_();
                        }

                        linkCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingLinks, linkTotal, linkCount);
                    });
                    connection._xx____x_xxxxx__x_x__xxx();
                }
            }

            // Thought info
            {
                int thoughtCount = 0;
                int thoughtTotal = WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', Path.Combine(folder, _x___x__xxxxx_x_x_______.__xxx___xx___x___xx__x_x));

                // Importing entities
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(job, Path.Combine(folder, _x___x__xxxxx_x_x_______.__xxx___xx___x___xx__x_x), importedIds, connection, cancellationToken, onError, thought =>
                    {
                        // Thought scope object IDs
                        scope?._xx_x_xx___x___xx____xx(new[] { thought.Id });

                        if (thought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type)
                        {
                            scope?.__xx__x__x___x___x___xxx();
                        }

                        // tag thought layer
                        if (thought.Kind == __xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Tag)
                        {
                            scope?.__x_xx_xxx____xxx__xx_xx();
                        }

                        // Get new id replacement
                        if (typeReplacements.ContainsKey(thought.Id))
                        {
                            thought.TypeId = typeReplacements[thought.Id];
                        }

                        thoughtCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingThoughts, thoughtTotal, thoughtCount);
                    });
                    connection._xx____x_xxxxx__x_x__xxx();
                }
            }

            // Calendar event info
            {
                int eventCount = 0;
                int eventTotal = WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', Path.Combine(folder, _x___x__xxxxx_x_x_______.__x___x_xxx_xxx_x_____x));

                // Importing entities
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(job, Path.Combine(folder, _x___x__xxxxx_x_x_______.__x___x_xxx_xxx_x_____x), importedIds, connection, cancellationToken, onError, calendarEvent =>
                    {
                        // Calendar events only pass their IDs to the scope and advance their own
                        // progress counter.
                        scope?._x___x_xx_xx_xxxxx_____(new[] { calendarEvent.Id });

                        eventCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingCalendarEvents, eventTotal, eventCount);
                    });
                    connection._xx____x_xxxxx__x_x__xxx();
                }
            }

            // An explicit check between phases, so cancellation stops the import before the
            // internal items even when the calendar file held no records.
            cancellationToken?.ThrowIfCancellationRequested();

            // Internal items info
            {
                // internalTotal adds up the counts of all six internal files, and the six passes
                // below share internalCount, so progress reads as one phase. Example: files of 10,
                // 200, 0, 5, 0 and 30 lines give a total of 245, and the counter reaches 245 only
                // after the sixth pass.
                int internalCount  = 0;
                int internalTotal  = 0;
                string settingsPath = Path.Combine(folder, _x___x__xxxxx_x_x_______._______xxxx_xxxxx_xxx_xx);
                internalTotal     += WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', settingsPath);
                string historyPath = Path.Combine(folder, _x___x__xxxxx_x_x_______._xxx_x__x_x_x__xx_xxxx_x);
                internalTotal     += WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', historyPath);
                string thirdPath   = Path.Combine(folder, _x___x__xxxxx_x_x_______._____xx__xx__xxx_x_x___x);
                internalTotal     += WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', thirdPath);
                string deletionsPath = Path.Combine(folder, _x___x__xxxxx_x_x_______.___xxxx____xxx_xx_x_x_x_);
                internalTotal     += WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', deletionsPath);
                string fifthPath   = Path.Combine(folder, _x___x__xxxxx_x_x_______._x_x_xx_xxxx_xxx_xx__);
                internalTotal     += WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', fifthPath);
                string sixthPath   = Path.Combine(folder, _x___x__xxxxx_x_x_______._x____xxxx_______xx__);
                internalTotal     += WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', sixthPath);

                // Importing entities
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__>(job, settingsPath, importedIds, connection, cancellationToken, onError, setting =>
                    {
                        // Every setting record makes one scope call, and the wallpaper image
                        // location key makes a second.
                        scope?.____x___x_xx___xxxx_____();

                        if (setting._xxxx_xxx_xx__xx__xx_xx_() == __xx_xxxxx___xxxx_x__x_.BrainSettingKey.WallpaperImageLocation)
                        {
                            scope?.__xx__x_x__xxxx_xxxx_x_x();
                        }

                        internalCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingInternalItems, internalTotal, internalCount);
                    });
                    connection._xx____x_xxxxx__x_x__xxx();
                }

                // Importing entities
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(job, historyPath, importedIds, connection, cancellationToken, onError, history =>
                    {
                        internalCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingInternalItems, internalTotal, internalCount);
                    });
                    connection._xx____x_xxxxx__x_x__xxx();
                }

                // Importing entities
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_.__xxxxxxxxxx_xxx____xx_x>(job, thirdPath, importedIds, connection, cancellationToken, onError, item =>
                    {
                        internalCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingInternalItems, internalTotal, internalCount);
                    });
                    connection._xx____x_xxxxx__x_x__xxx();
                }

                // Importing entities
                List<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx> deletionRecords = new List<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>();
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    // importedIds is null here, so deletion record IDs never join the set given to
                    // the orphan query. Each record is kept in deletionRecords for the split below
                    // and is also handed to the scope.
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(job, deletionsPath, null, connection, cancellationToken, onError, deletionRecord =>
                    {
                        deletionRecords.Add(deletionRecord);
                        scope?.____xxxx_xxx___x_xxx_xx_(deletionRecord);

                        internalCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingInternalItems, internalTotal, internalCount);
                    });
                    connection._xx____x_xxxxx__x_x__xxx();
                }

                // Importing entities
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_._x_xx__xxxx_xxx_xxxxx__>(job, fifthPath, importedIds, connection, cancellationToken, onError, item =>
                    {
                        internalCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingInternalItems, internalTotal, internalCount);
                    });
                    connection._xx____x_xxxxx__x_x__xxx();
                }

                // Importing entities
                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    this.ProcessFile<__xx_xxxxx___xxxx_x__x_._x_x_xxxx______xxxxxx__>(job, sixthPath, importedIds, connection, cancellationToken, onError, item =>
                    {
                        internalCount++;
                        progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingInternalItems, internalTotal, internalCount);
                    });
                    connection._xx____x_xxxxx__x_x__xxx();
                }

                // Delete down-level attachments
                if (_settings._x_xx__xx___x__x_x__xx_x == default)
                {
                    DeleteCachedFiles(job._xx___x_xx________x__x, cachedSourceIds, false);
                }

                // Delete related orphan data
                if (deleteOrphans)
                {
                    List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> deletedAttachments;

                    using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                    {
                        // The connection query is given every ID imported in the earlier phases.
                        // The IDs it returns are logged one by one at Debug and then removed for
                        // the deletion-record entity type, and the HashSet drops duplicates first.
                        var orphanIds = new HashSet<Guid>(connection.__xx_x__xx_x_xx___x_xxx<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(importedIds));
                        foreach (var orphanId in orphanIds)
                        {
                            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Debug, job, DecodeString("àÎÞÜ´®\u00A0²ü·\u0085\u009C\u009Assa{y\u0003", "tBÜ\u0011hýt¬Ñì<Ì2") + string.Format("{0}", (object)orphanId));
                        }
                        connection.___xx_x_xxxx___xxxxxxxx<__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(orphanIds);
                        connection._xx____x_xxxxx__x_x__xxx();
                    }

                    // These are deferred LINQ queries over deletionRecords, split by record Type
                    // into four ID sequences; they are only evaluated when the connection calls
                    // below enumerate them.
                    var deletedThoughtIds    = from record in deletionRecords where record.Type == __xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx._xxxx_xx___xxxxx______.__xxx_xx____x__x_xx__xxx select record.Id;
                    var deletedLinkIds       = from record in deletionRecords where record.Type == __xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx._xxxx_xx___xxxxx______._x__xx___xxx_____xxxx select record.Id;
                    var deletedAttachmentIds = from record in deletionRecords where record.Type == __xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx._xxxx_xx___xxxxx______.___xx_______x_xxx_xx select record.Id;
                    var deletedEntryIds      = from record in deletionRecords where record.Type == __xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx._xxxx_xx___xxxxx______._x_x_x_xx____xx__x_x_xx select record.Id;
                    using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                    {
                        // The attachments named by deletion records are read before they are
                        // removed, so their source IDs and blob data can still be handled once the
                        // entities are gone.
                        deletedAttachments = connection._____xxx__xx___xx_xx_x<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(new HashSet<Guid>(deletedAttachmentIds));
                        connection.___xx_x_xxxx___xxxxxxxx<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(deletedThoughtIds);
                        connection.___xx_x_xxxx___xxxxxxxx<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(deletedLinkIds);
                        connection.___xx_x_xxxx___xxxxxxxx<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(deletedAttachmentIds);
                        connection.___xx_x_xxxx___xxxxxxxx<__xx_xxxxx___xxxx_x__x_._x_x_xxxx______xxxxxx__>(deletedEntryIds);
                        connection._xx____x_xxxxx__x_x__xxx();
                    }

                    // Source IDs of the deleted attachments join cachedSourceIds only after the
                    // DeleteCachedFiles call here. They are therefore first touched by the restore
                    // call at the end, and not at all when the brain flag is set.
                    if (_settings._x_xx__xx___x__x_x__xx_x == default)
                    {
                        DeleteCachedFiles(job._xx___x_xx________x__x, cachedSourceIds, false);

                        var brain = job._xx___x_xx________x__x;
                        if (!brain._xxx__xx_xxxxxxx_x_x__x_)
                        {
                            foreach (var deletedAttachment in deletedAttachments)
                            {
                                cachedSourceIds.Add(deletedAttachment.SourceId);
                            }
                        }
                    }

                    // The blob store receives the deleted attachments as a set after their
                    // entities are removed.
                    _blobStore.____xxx_x____x_x_____xx(job._xx___x_xx________x__x, new HashSet<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(deletedAttachments));
                }
            }

            // Check attachments existence
            {
                // The resolver built for the job folder maps each embedded attachment to the path
                // of its data file in the export.
                var pathResolver = _filePathResolverFactory._xx__xxxxx_xxxxxx___x_(folder);

                using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
                {
                    var processedCount = 0;
                    var updatedCount = 0;

                    // Paths already seen are skipped with a warning. When two attachments resolve
                    // to the same file, only the first is handled, and processedCount does not
                    // advance for the rest.
                    var knownPaths = new HashSet<string>();
                    foreach (var attachment in embeddedAttachments)
                    {
                        cancellationToken?.ThrowIfCancellationRequested();

                        string filePath = pathResolver.__xx_xxxxx__xxxx________(attachment);
                        if (knownPaths.Contains(filePath))
                        {
                            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, job, DecodeString("ÞÿòÒÙÙÙÙå¯¼ª\u0098È\u0080\u0090ÝaycvHKNBXd-;5\u0005G\u000F\u0001\u0008âéùõúÈÙ\u0094", "òµ$Àá$².\u000Bõ") + string.Format("{0}", (object)attachment.Id) + DecodeString("A3", "§a\u0084ÓÌ") + filePath + _x__xx_x_x_x____x___xx___.__xx_____xx_____xx_xx___x);
                            continue;
                        }
                        knownPaths.Add(filePath);

                        // Example: with 25,000 distinct embedded attachments, GC.Collect and its
                        // Debug log run at counts 0, 10,000 and 20,000. Progress with
                        // MovingAttachments is reported at 0, 100, 200 and so on up to 24,900.
                        if (processedCount % GarbageCollectInterval == 0)
                        {
                            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Debug, job, DecodeString("\u0081¡§¿\u008A\u0084\u0096ØGD.th\u0003KEL^%%9>\u000C\u001DJW", "¿ìz\u00A0\u0086³aA\u0005") + string.Format("{0}", (object)processedCount) + _x__xx_x_x_x____x___xx___.__x__xxx___x_x_xxx_____x + string.Format("{0}", (object)embeddedAttachments.Count) + DecodeString("(", "8Ìr\u008EÆÐ]!Ç»ù"));
                            GC.Collect();
                        }
                        if (processedCount % 100 == 0)
                        {
                            progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.MovingAttachments, embeddedAttachments.Count, processedCount);
                            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Debug, job, DecodeString("ªwegsOO\u000FWI0*11\r\u0002\0\u0001\u000F¹ª", "ë#_\u008F:^\u009FB¾U¸h") + string.Format("{0}", (object)processedCount) + _x__xx_x_x_x____x___xx___.__xxx__x_xxx___x_xxx_x + string.Format("{0}", (object)embeddedAttachments.Count) + DecodeString("9", "î¥G;¬ê1V"));
                        }

                        #region Check file existe and length

                        // Any exception for one attachment is logged with its path and recorded
                        // DataLength, and the loop goes on. processedCount still advances because
                        // the catch block does not skip the increment.
                        try
                        {
                            // The two types treated as embedded regardless of the header are
                            // passed to the blob store without a stream; all others are opened
                            // from their file in the folder.
                            if (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_ ||
                                attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xx___xx____xx__xxxxx_)
                            {
                                _blobStore._x____xxx_xx_____x_xxx_x(job._xx___x_xx________x__x, attachment);
                            }
                            else
                            {
                                long fileLength;

                                using (FileStream stream =
                                    File.OpenRead(filePath))
                                {
                                    ___xxx_x__xx__xxxx__x__x._x_xxx_x______xxx_____x_ result =
                                        _blobStore._xx_xx_xx__xx__xx____x(
                                            job._xx___x_xx________x__x,
                                            attachment,
                                            stream, true);

                                    // On failure only the first error in the result is logged, and
                                    // the length check below still runs on the file.
                                    if (!result
                                            .Succeeded())
                                    {
                                        _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Error, job, _x__xx_x_x_x____x___xx___.__xx_____xx____x__xxx__x_xxxx_ + result.Errors[0] + DecodeString("s", "$£\u00A0ô\u00913E#¦"));
                                    }
                                }

                                // The length is read from disk after the stream is closed. When it
                                // differs from DataLength, the attachment is updated with the real
                                // length through this phase's connection. Example: a recorded 0
                                // with a 2,048-byte file gives DataLength 2,048 and one update.
                                fileLength =
                                    new FileInfo(filePath).Length;

                                if (fileLength != attachment.DataLength)
                                {
                                    attachment.DataLength =
                                        fileLength;

                                    connection.__x_____x__x_xx_x__x_x__<__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(
                                        attachment, false, true, false);

                                    updatedCount++;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Error, job, DecodeString("WaCB^AU,$q<*\u0014\u0004\u001A\u001C¢àýçñ×Ø\u0093Õ§è©¿±\u0081Ë", "v\u009D(Õñ2@OX") + filePath + _x__xx_x_x_x____x___xx___.__x_x__xxxx_xx__x + string.Format("{0}", (object)attachment.DataLength) + DecodeString("ëø", "Î¹×q=øÀ\u0011") + string.Format("{0}", (object)ex));
                        }

                        #endregion

                        processedCount++;
                    }
                    connection._xx____x_xxxxx__x_x__xxx();
                }

                // Restore attachments
                if (_settings._x_xx__xx___x__x_x__xx_x == default)
                {
                    // Sets the flag with true on the directories flagged at the start, plus any
                    // source IDs added from deleted attachments.
                    DeleteCachedFiles(job._xx___x_xx________x__x, cachedSourceIds, true);
                }
            }

            // The list holds distinct source IDs because they were gathered in a HashSet; their
            // order is not defined.
            return new _xx_xx_x____x_x_x__x__x_(attachmentThoughtIds.ToList());
        }

        /// <summary>
        /// Uses the same ProcessFile path as Import but passes no cancellation token and captures
        /// no IDs. A missing file logs a warning and returns before any progress is reported.
        /// </summary>
        public void ImportSyncPoints(IDataExchangeJob job, Action<Guid, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x, int, int> progress, Action<__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx> onError)
        {
            int syncPointTotal;
            int syncPointCount = 0;
            using (var connection = _connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
            {
                var filePath = Path.Combine(_jobFolderProvider.__xxx___xxx_xxx_x__xx(job._x_xx_x_x_xx____x__xx_x), _x___x__xxxxx_x_x_______.__xxx__xxxxxx_xxxx_x_x_);
                if (!File.Exists(filePath))
                {
                    _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, job, DecodeString("Îè®ÆåÍÉ\u0091èÐ¯£\u00A0¨ÌÉ£\u009C\u0097v}}uE\u0007", ""));
                    return;
                }
                syncPointTotal = WelreLio.___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', filePath);
                // With null for importedIds and for the token, records are neither collected nor
                // cancellable.
                ProcessFile<__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx>(job, filePath, null, connection, null, onError, syncPoint =>
                {
                    syncPointCount++;
                    progress.Invoke(job._x_xx_x_x_xx____x__xx_x, __xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x.InsertingSyncPoints, syncPointTotal, syncPointCount);
                });
                connection._xx____x_xxxxx__x_x__xxx();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each character is XORed with (k + 7i) mod 255, where k is the sum of the first four key
        /// characters cast to char and i is the position; % binds tighter than ^, so the mod
        /// applies before the XOR. Example: if the four key characters sum to 300, position 0 is
        /// XORed with 45 and position 1 with 52. The key needs at least four characters.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char kxor = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (kxor + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Processes the local cache folders of the specified sources.
        /// </summary>
        private void DeleteCachedFiles(_x_x______x_x__xx_xxx__ brain, HashSet<Guid> sourceIds, bool restore)
        {
            // The resolver here is built for the brain rather than the job folder. Sources whose
            // directory does not exist are skipped, and restore is passed straight through as the
            // flag value.
            var pathResolver = _filePathResolverFactory._______xx__x__xxxx_x(brain);
            foreach (var sourceId in sourceIds)
            {
                string directory = pathResolver.__x__xxxx__xxx__xxxxx__x(sourceId);
                if (Directory.Exists(directory))
                    _nativeUtilities.SetFinderFlag(directory, restore);
            }
        }

        /// <summary>
        /// Processes the specified file.
        /// </summary>
        private void ProcessFile<T>(IDataExchangeJob job, string filePath, HashSet<Guid> importedIds, __xx_xxxxxx__xx_x_x____ connection, CancellationToken? cancellationToken, Action<T> onError, Action<T> beforeSave) where T : __xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx, new()
        {
            // A reader yields wrappers that hold the entity and an IsNew flag. Each record is
            // inserted when new and updated otherwise. A failed save is logged, passed to onError
            // and skipped, so the rest of the file still loads.
            int count = 0;
            string typeName = typeof(T).Name;
            // This line count is used only for the percentage in the Debug log; it is read
            // separately from the records themselves.
            int totalLines = ___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_.___xxxx________xx__xxxx('\n', filePath);
            foreach (_xx__xxxx_xxxx_xx___x_x<T> record in _x_x__xx_____xx_x_x_xx__._x_________x_xxxxx__x__x<_xx__xxxx_xxxx_xx___x_x<T>>(filePath))
            {
                // Checked before each record, so cancellation leaves the earlier records of the
                // file saved.
                cancellationToken?.ThrowIfCancellationRequested();

                // Capture imported entity ids
                if (importedIds != null)
                {
                    // IDs are added before the save, so an entity whose save fails still counts as
                    // imported for the orphan query.
                    importedIds.Add(record.Entity.Id);
                }

                // Normalize attachment name and location.
                if (record.Entity is __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______)
                {
                    var attachment = record.Entity as __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______;
                    // For the four listed attachment types, the helper normalizes name and
                    // location with different flags. A change is logged at Warn with the old and
                    // new names, and both fields are replaced before the callback sees the record.
                    if (attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x || 
                        attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._xxxx_xx___x_x__x__xxxx_ || 
                        attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_xx___xx____xx__xxxxx_ || 
                        attachment.Type == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.___xxx__x___xxxx_____x_x)
                    {
                        string name = ___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x__xxxx_x_xx____xxxx_x_(attachment.Name, false, true);
                        string location = ___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x__xxxx_x_xx____xxxx_x_(attachment.Location, true, true);
                        if (name != attachment.Name || location != attachment.Location)
                        {
                            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, job, _x__xx_x_x_x____x___xx___.__xxx_xx_x_x_x____x__x + attachment.Name + _x__xx_x_x_x____x___xx___.__x__xx__x_xx_x_x_x_xx + name + DecodeString("õð", "äF*\u0082æ¼GTFe;"));

                            attachment.Name = name;
                            attachment.Location = location;
                        }
                    }
                }

                // Call before local save
                beforeSave.Invoke(record.Entity);

                // Save the entity
                try
                {
                    // INFO: Clipping very long OldValue/NewValue strings in historical records.
                    if (record.Entity is __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x)
                    {
                        var history = record.Entity as __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x;
                        // Example: an OldValue of 3,000 characters is cut to its first 1,024. Null
                        // values and values of 1,024 characters or fewer are left as they are.
                        if (history.OldValue != null && history.OldValue.Length > 1024)
                        {
                            history.OldValue = history.OldValue.Substring(0, 1024);
                        }

                        if (history.NewValue != null && history.NewValue.Length > 1024)
                        {
                            history.NewValue = history.NewValue.Substring(0, 1024);
                        }
                    }

                    // IsNew on the wrapper decides between insert and update; the update call
                    // passes the same flags as the length fix in Import.
                    if (record.IsNew)
                    {
                        connection._xxx_x___x__x___xxx_xx__(record.Entity);
                    }
                    else
                    {
                        connection.__x_____x__x_xx_x__x_x__(record.Entity, false, true, false);
                    }
                }
                catch (Exception ex)
                {
                    // The error log carries the entity, its ID, IsNew and the exception. Since
                    // beforeSave has already run, the callback's counters and scope calls include
                    // records that then fail.
                    _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Error, job, DecodeString("*\u0004\u000Fëù²ðÎÔËÇÈª¤¶ø°\u0094Í\u0081\u008BgkeqqA\rQU6 $.~", "\u0014\u001ANò") + string.Format("{0}", (object)record.Entity) + _x__xx_x_x_x____x___xx___.__x__xx_______xx_x + string.Format("{0}", (object)record.Entity.Id) + _x__xx_x_x_x____x___xx___.__xxxx__x_x_x_xxxx_x___ + string.Format("{0}", (object)record.IsNew) + _x__xx_x_x_x____x___xx___.__x__x_xx_x_xxxx_xx__x_ + string.Format("{0}", (object)ex));

                    // NOTE: Call with the entity.
                    onError.Invoke(record.Entity);
                }

                count++;

                // Example: a file of 12,000 lines logs Debug progress at 5,000 records (41
                // percent) and 10,000 records (83 percent); the int cast truncates the decimal
                // result.
                if (count % ProgressLogInterval == 0)
                {
                    int percent = (int)((decimal)count / (decimal)totalLines * 100M);
                    _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Debug, job, _x__xx_x_x_x____x___xx___.__xx_____xx + count.ToString("#,#") + DecodeString("&br;", "\u0007x¤áÝFÑ") + totalLines.ToString("#,#") + DecodeString("\u0084\u0083", "\u000C5ölVñ4Å¦s") + percent.ToString() + DecodeString("\\©§", "ì\"Û\u008EH\u0098Â") + typeName + DecodeString("\u0081ÇÍÜØ§¿¡÷", "R÷\tN`òÃ"));
                }
            }

            // The Info summary gives the record type name and the final count, which includes
            // records whose save failed.
            _logger._x___xx_x___x_xx___x__x_(__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, _x__xx_x_x_x____x___xx___.__xxx_x_x_x_xx___xx + typeName + DecodeString("& 4RLZUEJ (s", "Aî\u0015À1\u0006") + count.ToString("#,0"));
        }

        #endregion
    }
}
