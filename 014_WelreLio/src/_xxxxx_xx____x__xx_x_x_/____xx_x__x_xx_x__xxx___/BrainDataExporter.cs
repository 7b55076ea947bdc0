/*
 * Builds an export package for one sync job by writing a series of record files and then zipping
 * them together with the attachment blobs. Export goes through a fixed sequence of stages; each
 * stage opens its own connector from the connection manager, reads one record type, writes it
 * through a StreamWriter from the sync data store and reports progress. VerifyStoredCount then
 * checks the connector against the list returned by the writer helper. After the record stages,
 * the attachment blobs go into a zip stream, followed by a manifest of per-attachment states and
 * every record file. The result is then filled from two more calls to the sync data store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x;
namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___ {

    /// <summary>
    ///     Desktop data sync: exports welrelio's data files and all attachment files into the ZIP package.
    /// </summary>
    public class BrainDataExporter {
        /// <summary>
        /// Supplies the attachment mode that Export checks twice: once to decide whether requested
        /// attachment ids are fetched, and once to decide whether certain extensions are stored
        /// without compression.
        /// </summary>
        private readonly ______x_xx___x__xxxxx_xx _settings;
        /// <summary>
        /// Used to open a fresh, disposable connector for each export stage and for each count
        /// check, keyed by the same property of the sync object.
        /// </summary>
        private readonly _xx_x___x__x_x___xxxx_.IBrainDataConnectionManager _connectionManager;
        private readonly _xxxx_xxxxxx__x_x___x__x.IBrainFilePathResolverFactory _filePathResolverFactory;
        /// <summary>
        /// Gives one disposable blob per attachment while the zip is being written; the blob's flag
        /// decides whether its content is zipped or the attachment is marked missing.
        /// </summary>
        private readonly _xx_x___x__x_x___xxxx_.ICoreBlobStore _blobStore;
        /// <summary>
        /// Creates the StreamWriter for every record file, the zip stream, and the read streams
        /// used by AddFileToZip and at the end of Export.
        /// </summary>
        private readonly _xx_x___x__x_x___xxxx_.ISyncDataStore _syncDataStore;
        private readonly IDataExchangeLogger _logger;
        /// <summary>
        /// Holds lowercase, dot-prefixed extension strings that Export compares exactly against
        /// Path.GetExtension output. It is filled once in the static constructor.
        /// </summary>
        private static readonly string[] StoredExtensions;

        /// <summary>
        /// Runs once per process, before any instance is created, so StoredExtensions is ready
        /// before the first Export.
        /// </summary>
        static BrainDataExporter() {
            // Each entry is produced by Decode from a value/key pair, so the array's contents are
            // only known at run time.
            StoredExtensions = new[] { Decode("-cbw", ""), Decode("?roA", "\"ß\u00ADa%F\u001F7á"), Decode("|4\u0010S", ""), Decode("f?8:", ""), Decode("x*\u0005\u001D", ""), Decode("\tYP^3", "V\u0092lÑa\u0086"), Decode("9dL\\", "") };
            // Registers the code-page encodings provider so that Encoding.GetEncoding can return
            // legacy code pages that .NET Core does not include by default. This is process-wide
            // and only has to happen once.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Stores the injected services and creates the logger from the provider, passing a name
        /// that is computed with Decode.
        /// </summary>
        public BrainDataExporter(______x_xx___x__xxxxx_xx settings, _xx_x___x__x_x___xxxx_.ICoreBlobStore blobStore, _xx_x___x__x_x___xxxx_.ISyncDataStore syncDataStore, _xx_x___x__x_x___xxxx_.IBrainDataConnectionManager connectionManager, _xxxx_xxxxxx__x_x___x__x.IBrainFilePathResolverFactory filePathResolverFactory, IDataExchangeLoggerProvider loggerProvider) {
            _settings = settings;
            _connectionManager = connectionManager;
            _filePathResolverFactory = filePathResolverFactory;
            _blobStore = blobStore;
            _syncDataStore = syncDataStore;
            _logger = loggerProvider.__xx__x_x_xxx_xx____x__x(Decode("\u0084¿»§\u009E\u0092\u0093l'Sxl@\u0002w[5)\n.>\u000C\n\u001C\u001Eå©ÄæóÍïÉÈÐ´¹±©", "\u008Dî!3ä+W\u0089ÒOC"));
        }
        /// <summary>
        /// Compares the number of items the connector reports for T against the number the export
        /// expected to write, and logs a warning with both counts when they differ. It only logs;
        /// it never throws or changes the result.
        /// </summary>
        private void VerifyStoredCount<T>(_xx_____xx_xxx_xx_xx___ sync, List<__xxx__x_x__xx_x__x_x_> written) where T : _x_xx___________xxxx_x__ {
            IEnumerable<__xxx__x_x__xx_x__x_x_> expected;
            // A sync point equal to DateTime.MinValue is treated as "no previous point", so every
            // written item is expected.
            if (sync.__xxx__x__xxxxxxx____x.NewSyncPointDateTime == DateTime.MinValue) expected = written;
            else {
                // The cut-off is moved back from the sync point by a fixed TimeSpan, so items
                // changed shortly before the point are still counted. With a one-hour offset, a
                // point of 12:00 gives a cut-off of 11:00.
                DateTime since = sync.__xxx__x__xxxxxxx____x.NewSyncPointDateTime - _x__x__x_x_xxx_x_xx_x__.__x_xxxxx___xxx_xxx_;
                // An item counts if either of its two date values is at or after the cut-off. With
                // the cut-off at 11:00, an item with dates 10:30 and 11:15 is kept, while one with
                // 10:30 and 10:45 is dropped.
                expected = written.Where(item => item.___x_xx_x_x_xx___xxxxxx >= since || item.___x__x_xxxxxxxx__xx_ >= since);
            }
            using _xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____);
            // Count() evaluates the lazy Where once here. The connector receives the same sequence
            // and may enumerate it again, which is harmless because it is backed by the in-memory
            // list.
            int expectedCount = expected.Count();
            int storedCount = connector._xxxxxx_x_x_x_x_xx___xx_<T>(sync, expected);
            // The counts are formatted with group separators, for example 12345 as "12,345" under
            // an English culture.
            if (storedCount != expectedCount) _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Warn, sync, Decode("¦\u0092\u0081\u009Dcskq<WE\u0011MO\", >B:\t\u0019\u001DÖéýîèÌ\u008FÙÛä", "\u0089yÇ\u0019!") + $"{expectedCount:#,0}" + Decode("\u0092Ü®³§¡µ\u0086\u0099ÝØbrz5}ELT[K#)t", "rÜtîªÜ\t»Ú\u001EE\u00166\u000E]\u0007ý") + $"{storedCount:#,0}" + Decode("\u0012", ""));
        }
        /// <summary>
        /// Turns value into text by XOR-ing each character with a position-dependent mask derived
        /// from key. Every log message, progress text and format string in this class is built this
        /// way.
        /// </summary>
        private static string Decode(string value, string key) {
            // The seed is the sum of the key's first four character codes, truncated to 16 bits by
            // the char cast.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            // Because % binds tighter than ^, each character is XOR-ed with (seed + 7·i) mod 255.
            // For a seed of 300 at position 3 that gives (300 + 21) % 255 = 66, so the mask always
            // stays between 0 and 254.
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        /// <summary>
        /// A lazy iterator over the stage's main record type that skips records with a null Name
        /// and logs a warning with each skipped Id. Skipped records are never written, so
        /// VerifyStoredCount does not expect them either.
        /// </summary>
        private IEnumerable<_x_xx__x__x____x_x_x_x> GetNamedThoughts(_xx_____xx_xxx_xx_xx___ sync) {
            using _xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____);
            foreach (_x_xx__x__x____x_x_x_x thought in connector._xxxx_x__xxxx_xx___x_x<_x_xx__x__x____x_x_x_x>(sync.__xxx__x__xxxxxxx____x)) {
                if (thought.Name == null) _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Warn, sync, Decode("®necjHFH\u0016i,$'>\u0008\u0013N\u0002\u0015÷â±ÖÊêá\u0094Õ£¤µíþ", "") + $"{thought.Id}");
                else yield return thought;
            }
        }
        /// <summary>
        /// Convenience overload that exports with an empty list of additional records.
        /// </summary>
        public ____xxx_x_x___xx__x__x Export(_xx_____xx_xxx_xx_xx___ sync, bool lightExport, Action<string, double> progress) => Export(sync, new List<_xx___x__xx_________x__x>(), lightExport, progress);
        /// <summary>
        /// Runs the stages strictly in order, because later steps depend on earlier ones. The
        /// attachment stage fills attachmentsToZip and part of the manifest, the zip loop completes
        /// the manifest, and only then is the manifest written and every record file added to the
        /// zip. Progress goes from 10 up to 70 across the stages.
        /// </summary>
        public ____xxx_x_x___xx__x__x Export(_xx_____xx_xxx_xx_xx___ sync, List<_xx___x__xx_________x__x> additionalRecords, bool lightExport, Action<string, double> progress) {
            // The result starts with default values. The two attachment checks may set flags on
            // it, and the end of the method fills two more properties.
            ____xxx_x_x___xx__x__x result = new ();
            List<__xxx__x_x__xx_x__x_x_> written;
            // The manifest records the brain id, exchange format version 5, and later one state
            // per attachment id. It is serialized only after the zip loop has set those states.
            _xxx_xxxxxxxx___xxx__xx manifest = new() { BrainId = sync._xx_x__x_x_xxx_x__xxxx_, ExchangeFormatVersion = 5 };
            List<_xx_x___x_______xxx__> attachmentsToZip;
            // Each record file is written to the same store location under its own name constant.
            // The same constants are listed in packageFiles, so every file written here is later
            // copied into the zip.
            using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x.__xx__xxxx_x_x___x__x__)) {
                // The helper's returned list replaces written after each stage, and
                // VerifyStoredCount and the log line use that list.
                written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(GetNamedThoughts(sync), writer, count => {
                    // Progress is reported only at multiples of ten, so 10 and 20 trigger an
                    // update and 15 does not. The percentage stays fixed within a stage, here 10.
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("z>=;)\u0016G5\u000F\u000EêþçÿÅüÇÙÈ££¦ª", "\u00ADâAm>w@¥\u008F\u0093"), new[] { count.ToString(Decode("Ã¤", "")) }), 10d);
                });
            }
            // Runs after the writer is disposed, so the file is closed before the counts are
            // compared.
            VerifyStoredCount<_x_xx__x__x____x_x_x_x>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("2\u0006õãáîÄÌ\u008F", "") + $"{written.Count:#,0}" + Decode("U(ëåäÿ÷ÒÞ", "\u0011lï\u0008½%gUËÔ"));
            // Sends the final total for the stage regardless of whether it is a multiple of ten.
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("z>=;)\u0016G5\u000F\u000EêþçÿÅüÇÙÈ££¦ª", ""), new[] { written.Count.ToString(Decode("þ\u0087", "»*\u00A0*ÙYr\u0017")) }), 10d);
            // Same pattern as the previous stage: a new connector, a lazy query from the sync
            // point, a dedicated file name, and progress at 20.
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                IEnumerable<_xxxxxx____x_x__x__xxxxx> links = connector._xxxx_x__xxxx_xx___x_x<_xxxxxx____x_x__x__xxxxx>(sync.__xxx__x__xxxxxxx____x);
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x.___xx_x____x_x_x_xx_xxx_)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(links, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("¸}||hU\u0006jNM+9&<\u0004+\u0007\u001B\u0017ð", ""), new[] { count.ToString(Decode("»Ì", "")) }), 20d);
                });
            }
            // Checks the second record type against the list returned by its writer.
            VerifyStoredCount<_xxxxxx____x_x__x__xxxxx>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("³\u0085ucanDL\u000F", "\u008E¶x9ÛZ$¨") + $"{written.Count:#,0}" + Decode("\u0080ëÇÛ×°", "krÈù"));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("\u0015/.\n\u001E\u0007TÄðÿùïÐÎÖõ©©¥¦", "~\u0004|Q»¥m"), new[] { written.Count.ToString(Decode("è\u009D", "\u0083H¥5\u000F¿%")) }), 20d);
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                // Third record type, written with progress at 25.
                IEnumerable<_x_x_x____xx_x_xxxx__xxx> records = connector._xxxx_x__xxxx_xx___x_x<_x_x_x____xx_x_xxxx__xxx>(sync.__xxx__x__xxxxxxx____x);
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x._xx_xx_xxx_xxx_x__xxx___)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(records, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("Dp\u007FyoP\u0005wA0(<!9\u00079\u0014\u000C\u000Bïãóè", "\u009CF¡|Ê\u0096\""), new[] { count.ToString(Decode("j\u001B", "")) }), 25d);
                });
            }
            VerifyStoredCount<_x_x_x____xx_x_xxxx__xxx>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("", "\u0082É\u0090óWº") + $"{written.Count:#,0}" + Decode("", "PîBÚz³NsåÆ$\u008E\u000E"));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("", "=Y',\\\u0003\u00AD¬`1õí:\u000C"), new[] { written.Count.ToString(Decode("òó", "Ç×ù#\u0083\u000B\r\u0019¸áÌ^")) }), 25d);
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                // Materialized with ToList because the list is extended, sorted, filtered several
                // times and written.
                List<_xx_x___x_______xxx__> attachments = connector._xxxx_x__xxxx_xx___x_x<_xx_x___x_______xxx__>(sync.__xxx__x__xxxxxxx____x).ToList();
                // The pattern binds before &&, so this reads as (mode is one of the two
                // attachment-only modes) && (the id list is not null). In any other mode the
                // explicit id list is ignored.
                if (_settings._xxx_xxxx____x_xx_xx_x is ____x_x___xxx__xx_____x_.FullAttachmentsOnly or ____x_x___xxx__xx_____x_.IncrementalAttachmentsOnly && sync.__x__x_x__xx___x______ != null) {
                    List<Guid> missingIds = new();
                    // Ids already returned by the sync-point query are only logged. The others are
                    // collected so they can be fetched in one request.
                    foreach (Guid id in sync.__x__x_x__xx___x______) {
                        if (attachments.Any(attachment => attachment.Id == id)) _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("Âõ÷ÏÕÇÛÛã¸´®º\u0094\u0099Ô\u0089f{d}lR\rRT0i\u0011#*\u0004\u000F\u001B\u0017äæû¶", "") + $"{id}" + Decode("7|@ORO2-o?)D\u0002\u0001YáëüðýÇÓ\u0091ÈÞ´¹ô´\u0084É\u0084\u009F\u009B&iqwVH\u001E", "\u00ADôÃ°«\u0001\u0081ª"));
                        else missingIds.Add(id);
                    }
                    // The HashSet removes duplicate missing ids, so an id listed twice is
                    // requested once. Whatever comes back is appended, which means an id that is
                    // not found simply adds nothing.
                    List<_xx_x___x_______xxx__> requested = connector.__x_x____x__x_______x_x_<_xx_x___x_______xxx__>(new HashSet<Guid>(missingIds));
                    attachments.AddRange(requested);
                }
                // Sorting by Id fixes the order in which attachments are written and zipped, no
                // matter where each one came from.
                attachments = attachments.OrderBy(static (_xx_x___x_______xxx__ attachment) => attachment.Id).ToList();
                // Attachments matching this predicate raise a result flag and are logged with Id
                // and Location. They stay in the list, so they are still written and still
                // considered for the zip.
                List<_xx_x___x_______xxx__> invalid = attachments.Where(static (_xx_x___x_______xxx__ attachment) => attachment._xxx__xx__x___x__xx_xxx()).ToList();
                if (invalid.Count > 0)
                {
                    result.__x_xx_xx_xx____xxx_xx = true;
                    foreach (_xx_x___x_______xxx__ invalidAttachment in invalid) _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Warn, sync, Decode("", "§\\´WH6BÇp") + $"{invalidAttachment.Id}" + Decode("F\u0005\u0015\u0008¢àüûûÂÍß\u009A¢\u00A0®¤¼\u0087\u009F\u0097\u008Br(fx=M_A\u0019.&#0fC", "") + invalidAttachment.Location);
                }
                // Only attachments with the given flag set and a Location longer than 150
                // characters are reported. A 151-character location counts; a 150-character one
                // does not.
                List<_xx_x___x_______xxx__> longLocations = attachments.Where(static (_xx_x___x_______xxx__ attachment) => attachment._xx___x_xxxxx_xxx____x_ && attachment.Location.Length > 150).ToList();
                if (longLocations.Count > 0)
                {
                    result._xx__x__x_____x___xxx_ = true;
                    StringBuilder details = new StringBuilder();
                    // Collects SourceId and Location for every long entry into one text, so a
                    // single warning lists all of them.
                    foreach (_xx_x___x_______xxx__ longAttachment in longLocations) details.Append(Decode("", "\u0002ªW_z¬Ò \\K\u008B") + longAttachment.SourceId.ToString() + Decode("", "\u000Bê%!q") + longAttachment.Location + Decode("\u0087", ""));
                    string detailText = details.ToString();
                    _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Warn, sync, Decode("HzxM\\^C[7)7z", "") + $"{longLocations.Count}" + Decode("\u009B«§¤²¬\u008B\u008D\u009FÚc}dv}MAVT5;o!4\u0010\u0003R\u0015ïééµìÂÞÙË\u0085Ì", "N\rV\n\u000FèòÚ\u001F") + detailText);
                }
                // The attachment file holds the full sorted list, including attachments that will
                // not be zipped.
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x.__x_x__x__xxxxxx_xxxx_)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(attachments, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("\u00062!7-\u0012C1\u0003òæâãûÁíÇÎ\u00A0«§»¸\u008A\u009F\u0081", ""), new[] { count.ToString(Decode("¹Î", ";uðV\u000B:")) }), 34d);
                });
                // In a light export, only attachments with the first flag are zipped and the rest
                // are marked ExcludedLight in the manifest. Otherwise a different flag selects
                // what is zipped, and attachments that fail it get no manifest state at this
                // point.
                if (lightExport) {
                    attachmentsToZip = new List<_xx_x___x_______xxx__>();
                    foreach (_xx_x___x_______xxx__ candidate in attachments) if (candidate.__x____xx_xx_x_x__xx_xx_) attachmentsToZip.Add(candidate);
                    else manifest.AttachmentFileStates[candidate.Id] = _x___xxxx__xxxxxxxxx__x_.ExcludedLight;
                }
                else attachmentsToZip = attachments.Where(static (_xx_x___x_______xxx__ attachment) => attachment.___x___x___x_xxxxxxx_x_).ToList();
            }
            // Runs after the connector block, so the attachment file is closed before the count
            // check.
            VerifyStoredCount<_xx_x___x_______xxx__>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("", "\\1bÍ¢¯\u0007") + $"{written.Count:#,0}" + Decode("", "áÉ\n%uÜ\u00A0D"));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("RfUCANo\r7&2\u0016\u001F\u0017\u001DÁóúôÿËÇÔÖËµ", "Áæ\u0097ÖIE\u0099mKÆ\u008Dë\u0015¼dØÈ"), new[] { written.Count.ToString(Decode(">G", "\u0001;Ö]\u0007÷")) }), 34d);
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                // Fifth record type, written with progress at 36.
                IEnumerable<_xxxx_____x___xx___xxx> records = connector._xxxx_x__xxxx_xx___x_x<_xxxx_____x___xx___xxx>(sync.__xxx__x__xxxxxxx____x);
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x._xxxx__x___xx_x______x__)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(records, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("3\u0005ôäàí\u008EâÖÅÓ±¾´¼\u0092\u0089\u0089\u009D\u009DjiplvICxT%:", ""), new[] { count.ToString(Decode("í\u009A", "çâÍ\u000BXP(ûÈ")) }), 36d);
                });
            }
            VerifyStoredCount<_xxxx_____x___xx___xxx>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("t@O)? >\u0006I", "¼¬ðÖ¤\u00AD³bè\u0093") + $"{written.Count:#,0}" + Decode("·ÓÊÈÚÜ¨«®¢´\u008B\u0085¾\u0096f{", ""));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("=\u0007öâæï\u008CìÈÇÑ·¸¶¾¬\u0087\u008B\u009F\u009BlornHGAzR#8", "ê4#6y\u0012A\u0083\u00A0Gá{"), new[] { written.Count.ToString(Decode("\u0094Ñ", "Ö\u0092tüªòc")) }), 36d);
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                // Records whose UserId is Guid.Empty are filtered out before writing, so they are
                // neither exported nor expected by the count check.
                IEnumerable<_x_xx_xx_______xxxxxx___> records = connector._xxxx_x__xxxx_xx___x_x<_x_xx_xx_______xxxxxx___>(sync.__xxx__x__xxxxxxx____x).Where(static (_x_xx_xx_______xxxxxx___ record) => record.UserId != Guid.Empty);
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x._x___x_xxxxxx___xx_x___)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(records, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("", "\u0087lÃ\u0016#|\u00AD"), new[] { count.ToString(Decode("}\n", "\u0018\u0080-md°°")) }), 37d);
                });
            }
            VerifyStoredCount<_x_xx_xx_______xxxxxx___>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("äÐßÙÏ°®¶ù", "\u0016¨É\u0019") + $"{written.Count:#,0}" + Decode("", "ê\u0086õÝ\u0099S\u001Bc"));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("ÏéèðÔÙ\u009Aþº¹¿¥ª\u0080\u0088±\u0088c`~Bm@^@", "\u007F½Óy®þø"), new[] { written.Count.ToString(Decode("\u009Aë", "iûøv\u000CßÏ")) }), 37d);
            // The remaining typed stages follow the same pattern, with progress at 38, 39 and then
            // 40 for the last three.
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                IEnumerable<_x__xx__x_xxxxxxxxx_x> records = connector._xxxx_x__xxxx_xx___x_x<_x__xx__x_xxxxxxxxx_x>(sync.__xxx__x__xxxxxxx____x);
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x.___x_xxxx__xxx_xxxx_xxxx)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(records, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("®\u008A\u0089nz{8X\\[]K4\"*\u0006%\r\t!\u0017\u0016èùç", "\u000CNAPJ"), new[] { count.ToString(Decode("a\u0006", "|\u000E\u00ADöÀ\r3t")) }), 38d);
                });
            }
            VerifyStoredCount<_x__xx__x_xxxxxxxxx_x>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("", "") + $"{written.Count:#,0}" + Decode("y3\u001E\0\u0016,ìãÿìì", "®ty¼tY\u0012T\u0014ÂÙl"));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("hLK-;$y\u001B\u001D\u001C\u001C\u0008õíëÅäÊÈâÖ©©º¦", "<\u0007?ª«ÑÅ\u00ADª"), new[] { written.Count.ToString(Decode("\u0010U", "b£Ýzõ>Õ\u0003×n£\u001D")) }), 38d);
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                IEnumerable<_x_x__xxx___x_x_xx_x__x_> records = connector._xxxx_x__xxxx_xx___x_x<_x_x__xxx___x_x_xx_x__x_>(sync.__xxx__x__xxxxxxx____x);
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x.__xx_____xx_____xx_xx)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(records, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode(")\u000B\nîúû¸ØÜÛÝË´¢ª\u0081³\u008E\u0088\u0082\u008Coikf", "\u001Bk\u001CÉ&\u0006¢Ù\u00A0"), new[] { count.ToString(Decode("6O", "")) }), 39d);
                });
            }
            VerifyStoredCount<_x_x__xxx___x_x_xx_x__x_>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("", "Øsï\u0017j5") + $"{written.Count:#,0}" + Decode("", ""));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("åßÞÚÎ·ä\u0094\u00A0¯\u0089\u009F\u0080\u009Eg^~u}UY[U':", "~ätÈ&ûIº/è:\u0082"), new[] { written.Count.ToString(Decode("¾Ç", "")) }), 39d);
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                IEnumerable<_x_x_x_xxxxx__x_xxx___x_> records = connector._xxxx_x__xxxx_xx___x_x<_x_x_x_xxxxx__x_xxx___x_>(sync.__xxx__x__xxxxxxx____x);
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x._x_x_xx____x_x_xxx_x)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(records, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("\u008D·¦²\u0096\u009FÜ¼yx`diAOqX,\" 1=\u0011/\u0007\u001D\u0011òþ", ""), new[] { count.ToString(Decode("\u0097Ð", "")) }), 40d);
                });
            }
            VerifyStoredCount<_x_x_x_xxxxx__x_xxx___x_>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("SeTD@M%#n", "Y\u009C2í»Ò") + $"{written.Count:#,0}" + Decode("", ""));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("(\u000C\u000Bíûä¹ÛÝÜÜÈµ\u00AD«\u0095¼\u0088\u008E\u009C\u009D`zJ`xJ_A", ""), new[] { written.Count.ToString(Decode("Ì¹", "K¯ÂÄ\u008Fëúä\u008DÐùZ")) }), 40d);
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                IEnumerable<_xx___x____xx__xx___x__> records = connector._xxxx_x__xxxx_xx___x_x<_xx___x____xx__xx___x__>(sync.__xxx__x__xxxxxxx____x);
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x._x_xxxxxx_xxx_xx____x___)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(records, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("", "Há\u008Eýlê\u007F,ø"), new[] { count.ToString(Decode("\u000B|", "ð\u000EC\u0003á)")) }), 40d);
                });
            }
            VerifyStoredCount<_xx___x____xx__xx___x__>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("êÎÍ«¹¦¼\u0084Ç", "s¾ö\u0086\u0019<OR ") + $"{written.Count:#,0}" + Decode("ÛEctt{bHRR, $>1\u000B\u001F", "À\u0017@ãæi½mÖYT"));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("]gVBFOl\u000C('1\u0017\u0018\u0016\u001EÇáêúùàÎÔÐ®®º¼³\u008D", "%0zHÆBÔ4\u001A¬[#"), new[] { written.Count.ToString(Decode("wp", "»¿ôÈîÀ\\\u0002¬`H\u0001")) }), 40d);
            using (_xx_x___x__x_x___xxxx_.__x_____x___xx_xxx___x_x connector = _connectionManager.___x_x_x______xx____x__x(sync._xx_xx____x_xx_____x____))
            {
                IEnumerable<_x__xxx_xx___x_x_xx__> records = connector._xxxx_x__xxxx_xx___x_x<_x__xxx_xx___x_x_xx__>(sync.__xxx__x__xxxxxxx____x);
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x._x_xx__xx_x________x_x_)) written = _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx(records, writer, count => {
                    if (count % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("", "¿Õ\u0099\u001B§"), new[] { count.ToString(Decode(">G", "\u0094X\u0007|6B<P«Þ=¨\u009B")) }), 40d);
                });
            }
            VerifyStoredCount<_x__xxx_xx___x_x_xx__>(sync, written);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("gQ@XL1)7z", "ö°ªÏ\u008A«") + $"{written.Count:#,0}" + Decode("Ò¿hmcrTJXFX.$+&", "|7æXñB\u008A0ø"));
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("ËíìÌØÅ\u0096ú¾½»©\u0096\u008C\u0094±\u0097capRLZDVP&) ", ""), new[] { written.Count.ToString(Decode("ºË", "½wjU K¥\u0016DÆ")) }), 40d);
            // The additional records go through the non-generic overload with no progress
            // callback, and no count check follows, because they do not come from the connector.
            using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x.__x__x____xxxxxx_xxxx)) _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx((IEnumerable)additionalRecords, writer);
            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("ÁóâöÒÓËÑ\u009C", "?¢ò¯Â") + $"{additionalRecords.Count}" + Decode("p\u0015,\u0004\u0005\u001D;âëêåîáÅÆË©¢½", "\u008AeÆ\u0099\u00ADi"));
            // This progress message uses a GetText overload with a count of 0 and a false flag
            // instead of an argument array.
            progress(___xxx_x_xxxx_x____x___x.GetText(Decode("", "0hvØ^Û"), 0, false), 41d);
            // The zip stream stays open until the manifest and every package file have been added.
            // Disposing it at the end of this block finishes the archive before the result is
            // read.
            using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream zip = _syncDataStore._xx_x__x__x___xx__x_xxx_(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_))
            {
                // Tracks entry names already used, so two attachments that map to the same name
                // produce only one entry.
                HashSet<string> entryNames = new();
                int zipped = 0;
                foreach (_xx_x___x_______xxx__ attachment in attachmentsToZip)
                {
                    // Each blob is disposed right after its content has been copied into the zip,
                    // so only one blob is open at a time.
                    using (_x_____x___xx___x_____xx.___x_xx_xxx__xxxxx___xxx blob = _blobStore._______xxxxx_xxx___x_xx_(sync._xx_xx____x_xx_____x____, attachment))
                    {
                        // When the blob reports no content, the attachment is marked
                        // ExcludedMissing and logged as an error. The continue skips the zipped
                        // counter, so zipped counts only attachments whose blob was available.
                        if (!blob.____xxxxx__xx_xxx_x_x_x)
                        {
                            manifest.AttachmentFileStates[attachment.Id] = _x___xxxx__xxxxxxxxx__x_.ExcludedMissing;
                            _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Error, sync, Decode("ÄøçÿÌØÛßÓ£ë¦¶À\u0086\u008A\u0091ÜE\u007FfxCOCPR7j340\u0004M\0\u0014¢èâôöÌÚÖ\u0096áªº¢ý\u0090\u0083\u0097Ùcd`t=@DWJ`)!!|\u0006\u0012\u0018\u000B\u000B¨\u00ADÝß\u0098\u0089", "d\u00A0n\u0012âõ\t\u00801<¶òÍÌ") + $"{attachment.Id}" + Decode("", "á\u0011øÛ") + attachment.Location);
                            continue;
                        }
                        string entryName;
                        // Every entry name starts with the attachment's SourceId, so attachments
                        // from different sources with equal locations do not collide. The
                        // attachment type decides which constant folder segments come before the
                        // Location, and one type uses a fixed constant instead of the Location.
                        if (attachment.Type == __x_x_x__xxxx_xxx_x.__x_x_x__xxx___x_xxx__x || attachment.Type == __x_x_x__xxxx_xxx_x._xx_x_x_x_x__x___xx__x) entryName = $"{attachment.SourceId}" + Decode("î", "") +
                                                                                    _xxxx__x_x___xx_xx_x_x__.__xxx_x_x__xxx_xx_xx__xx +
                                                                                    Decode("Å", "\u0014ÅÐ@-ª") + attachment.Location;
                        else if (attachment.Type == __x_x_x__xxxx_xxx_x._x_x_xxxxx___x_x__x__x_) entryName = $"{attachment.SourceId}" + Decode("¤", "×Ñ\u0002ßÁ") +
                                                                                    _xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx +
                                                                                    Decode("\u001E", "Áü\u0006l\u0004xÌ5") + _xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx +
                                                                                    Decode("\u0001", "\u0085ýÚÏ1\u001A") + attachment.Location;
                        else if (attachment.Type == __x_x_x__xxxx_xxx_x._x_xxxx__x__x_x_xx_x___) entryName = $"{attachment.SourceId}" + Decode("G", "¿í\u001F\u009B=õchüÇs") +
                                                                                    _xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx +
                                                                                    Decode("¥", "æÚddG´8") + attachment.Location;
                        else if (attachment.Type == __x_x_x__xxxx_xxx_x.___xx___x______x__x__x_) entryName = $"{attachment.SourceId}" + Decode("Ù", "¢\u001ENçô%uú\u001B\u0019Û") +
                                                                                    _xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx +
                                                                                    Decode("\u000B", "§ôõ\u0091tnã") + _xxxx__x_x___xx_xx_x_x__.__x___x_xx_x_x_xx_xx_;
                        else entryName = $"{attachment.SourceId}" + Decode("\u00A0", "\u0091©ÞuYÊµ") + attachment.Location;
                        // A duplicate name is only logged and its blob is not added. The state
                        // assignment after this if/else runs for both branches, so the duplicate
                        // is also marked Included.
                        if (entryNames.Contains(entryName)) _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Warn, sync,
                            Decode("¡jz1}qR_M\u001B#%\"2?\u0001\u0015S\u001Fùáüâî\u009E\u008B", "") + entryName + Decode("\u0083\u0094ÿ·¹¼¾½\u0084\u0098\u0096Úc}dv}MAVT5h=3>\u000B\u0019\u0016Yæèüµý×ÞÐÛ×«¨º¯Â", "\u008A°Õ\u009C") + $"{attachment.Id}" + Decode("\u000C", ")3x^Y¨xUOy")); else
                        {
                            entryNames.Add(entryName);
                            // Level 6 is the default deflate level for every entry, including the
                            // record files added later.
                            int compressionLevel = 6; // Deflated
                            if (_settings._xxx_xxxx____x_xx_xx_x is ____x_x___xxx__xx_____x_.FullAttachmentsOnly or ____x_x___xxx__xx_____x_.IncrementalAttachmentsOnly)
                            {
                                // Path.GetExtension returns the extension with its dot, and
                                // ToLower makes the exact Contains comparison case-insensitive for
                                // the entry name.
                                string extension = Path.GetExtension(entryName).ToLower();
                                // Level 0 stores the entry uncompressed. This only applies in the
                                // two attachment-only modes, and only for extensions listed in
                                // StoredExtensions.
                                if (StoredExtensions.Contains(extension)) compressionLevel = 0; // stored;
                            }
                            _xxxx__x_x___xx_xx_x_x__._xxxxx_x___x_xxx_xxxx__x(zip, entryName, blob.__xx__x_x____xx_xxxxx__x, compressionLevel);
                        }
                        // Only attachments whose blob had content reach this line.
                        manifest.AttachmentFileStates[attachment.Id] = _x___xxxx__xxxxxxxxx__x_.Included;
                    }
                    zipped++;
                    // Zip progress fills the range 40 to 70. After 25 of 100 attachments it
                    // reports 40 + 0.25 × 30 = 47.5. The loop body never runs for an empty list,
                    // so the division cannot be by zero.
                    if (zipped % 10 == 0) progress(___xxx_x_xxxx_x____x___x.GetText(Decode("Í÷æòÖß\u009Cü¸·¡§¨\u0086\u008E°\u008Ctfm}qFDE~V*('", ""), new[] { zipped.ToString(Decode("\u00A0Å", "")), attachmentsToZip.Count.ToString(Decode("U\u0012", "\u000Bu\u0087\u0013SÖ ù")) }), 40d + (zipped / (double)attachmentsToZip.Count) * 30d);
                }
                // The logged count includes duplicates that were skipped but not attachments whose
                // blob was missing.
                _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("äÐßÙÏ°®¶ù", "") + $"{zipped}" + Decode("", "\u009EI\u009C3|à:R"));
                // The manifest is written only now, after the loop has set every attachment state,
                // and its writer is closed before AddFileToZip reads the file back.
                using (StreamWriter writer = _syncDataStore._x_x__x_x__x_xx__x_____x(sync.__x___xx_x___x_x_x_x_, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, ______xx_xxxxx_______x.___x_xxx__xx__xxx___xx)) _x__x_x__xx__xx__x_._x__x_xx_xx_xx_x__x_xxx((IEnumerable)new[] { manifest }, writer);
                // Lists all thirteen files written by this method, with the manifest first. Every
                // file written earlier, including the additional records file, appears here.
                string[] packageFiles = new[]
                    { ______xx_xxxxx_______x.___x_xxx__xx__xxx___xx, ______xx_xxxxx_______x.__xx__xxxx_x_x___x__x__, ______xx_xxxxx_______x.___xx_x____x_x_x_xx_xxx_, ______xx_xxxxx_______x._xx_xx_xxx_xxx_x__xxx___, ______xx_xxxxx_______x.__x_x__x__xxxxxx_xxxx_, ______xx_xxxxx_______x._xxxx__x___xx_x______x__, ______xx_xxxxx_______x._x___x_xxxxxx___xx_x___, ______xx_xxxxx_______x.___x_xxxx__xxx_xxxx_xxxx, ______xx_xxxxx_______x.__xx_____xx_____xx_xx, ______xx_xxxxx_______x._x_x_xx____x_x_xxx_x, ______xx_xxxxx_______x.__x__x____xxxxxx_xxxx, ______xx_xxxxx_______x._x_xxxxxx_xxx_xx____x___, ______xx_xxxxx_______x._x_xx__xx_x________x_x_ };
                // Each file is read back from the store location it was written to and added under
                // its own name.
                foreach (string packageFile in packageFiles) AddFileToZip(zip, sync.__x___xx_x___x_x_x_x_, packageFile);
                _logger._xxxx_x_x_____xx__xx_xx(_x_xx__x__x_xx_x__xx__x.Info, sync, Decode("ççô\u008Cé¶¾²\u0080\u009FÓ\u009Bfmus>QC\u0013U4<?#)", "Rav\u0083~±\u0006¼·"));
            }
            // These calls run after the zip stream is disposed. They use the brain id with a
            // different location constant and a shared name constant.
            result._x_x____x_xx_________xxx = _syncDataStore.___xxx_x_xx_x___x_xx_xx_(sync.__x___xx_x___x_x_x_x_,
                __x__xxx_x____x__x_xxxx_.___xxxx__xxxxx__x__, _xxxx__x_x___xx_xx_x_x__._xx_xxx__x___x__x__xx_x_);
            using Stream packageStream = _syncDataStore.__xx__xxxx_x_x____xx_xx_(sync.__x___xx_x___x_x_x_x_,
                __x__xxx_x____x__x_xxxx_.___xxxx__xxxxx__x__, _xxxx__x_x___xx_xx_x_x__._xx_xxx__x___x__x__xx_x_,
                FileAccess.Read);
            // The stream is opened read-only and disposed when Export returns, after this value
            // has been computed from it.
            result._x__x_xx_xx_xxx____x_x_x = _xx___x___xxxxxx_xxxxxx._xxxxx_x__x_x___xxxx____.____xx__xx_xxxx_xx_x_(packageStream);

            return result;
        }

        /// <summary>
        /// Opens one record file read-only from the location the record writers use, and copies it
        /// into the zip under the same file name.
        /// </summary>
        private void AddFileToZip(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zip, Guid brainId, string fileName)
        {
            using Stream stream = _syncDataStore.__xx__xxxx_x_x____xx_xx_(brainId, __x__xxx_x____x__x_xxxx_.__xx__x____xxx__x__xx_x_, fileName, FileAccess.Read);
            // Record files always use deflate level 6; only attachment entries can be stored
            // uncompressed.
            _xxxx__x_x___xx_xx_x_x__._xxxxx_x___x_xxx_xxxx__x(zip, fileName, stream, 6); // Deflated
        }
    }
}
