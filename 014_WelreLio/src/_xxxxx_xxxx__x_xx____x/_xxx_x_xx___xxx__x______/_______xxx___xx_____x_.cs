/*
 * Builds an export package for one context by running a fixed series of stages. Each stage reads
 * one kind of record through a fresh connection, writes the records to a named file in the sync
 * store, and checks the written count against the store. Attachments are then filtered, and their
 * blobs are packed with the record files into a zip. Every stage reports progress at a fixed
 * percentage through the callback, and blob packing moves it from 40 to 70. The result carries
 * flags raised along the way and a value computed from a stream read back from the store at the
 * end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_;
using WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x;
using WelreLio.LoggingAndErrors;
using WelreLio.TTHHHTHHH22TTT;
using WelreLio.x_xccc_xxxxxxccx ;
using WelreLio.XCCXXCX1_XX_xxxxc;
using WelreLio.XCCXXCX1_XX_xxxxc._x__x_xx__x_____xxxx__;
using WelreLio.XCCXXCX1_XX_xxxxc._xx_x_____xx________;
using WelreLio.XccxccxxxxXXXxcx;
using WelreLio.XXXcXXxx_xx_xxxxxxc;
using WelreLio.Z11ZZ1_acccc;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio.XCCXXCX1_XX_xxxxc._exext_xxxx_x;
using WelreLio._xxxxx_xxxx__x_xx____x._____x____xxxxxx__x_x__x;
using WelreLio.CcxcxcxxccxxcxIIITT;
using WelreLio._xxxxx_xxxx__x_xx____x.Z11ZZ1_acccc;
using WelreLio.T1__T1T_IIIIIIIII__I_;

namespace WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______
{
    /// <summary>
    /// The constructor supplies every collaborator, and the public entry points share no per-call
    /// state through fields. Each export builds its own package, lists and zip inside the method.
    /// </summary>
    public class _______xxx___xx_____x_
    {
        /// <summary>
        /// Holds the file extensions whose zip entries are written at compression level 0, and only
        /// in Server or Cloud host mode. The static constructor fills it once per process.
        /// </summary>
        private static readonly string[] UncompressedExtensions;
        private readonly IDataExchangeLogger _logger;
        private readonly ____xx__xxxx_xx__x____xx _settings;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly ICoreBlobStore _blobStore;
        private readonly ISyncDataStore _syncStore;

        /// <summary>
        /// Runs once before first use of the type, so the extension table and the encoding provider
        /// are ready before any export starts.
        /// </summary>
        static _______xxx___xx_____x_()
        {
            // Each entry is the output of Decode on a literal pair and is compared later against a
            // lower-cased Path.GetExtension result.
            UncompressedExtensions = new[]
            {
                Decode("×h{`", "]è/\u0084øL{Òç½á¡"),
                Decode("c>+\u0005", ""),
                Decode("\u0093©»æ", "\u0097WýÐý¤."),
                Decode("&\u007Fxz", "Î\u0004òB"),
                Decode("s\u0013\n\u0004", "ÚkÒDÎ8"),
                Decode(" byAZ", "È\u001Bx±U¬\u001BV"),
                Decode("ï²¦¦", "")
            };
            // Registering CodePagesEncodingProvider makes legacy code-page encodings available
            // through Encoding.GetEncoding on .NET Core. The registration is process-wide, not
            // limited to this class.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Stores the injected services without null checks. The only call made here is the logger
        /// lookup on loggerProvider, so that argument must be non-null.
        /// </summary>
        public _______xxx___xx_____x_(____xx__xxxx_xx__x____xx settings, ICoreBlobStore blobStore, ISyncDataStore syncStore, IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory pathResolverFactory, IDataExchangeLoggerProvider loggerProvider)
        {
            _settings = settings;
            _connectionManager = connectionManager;
            _pathResolverFactory = pathResolverFactory;
            _blobStore = blobStore;
            _syncStore = syncStore;
            // The logger is created once per instance, under a name produced by Decode, and is
            // shared by every stage of every export run on this instance.
            _logger = loggerProvider.___xx__xx_x__xxxxxx_x_(Decode("úÝÙ\u0081¸°±±È®\u009B\u0089f$UykGhLX*(>0;K&\0\u0015ïÍ÷æòÖß×Ë", "\u00AD(\u0005ÓIgÚ"));
        }

        /// <summary>
        /// Checks one record type after it has been written and only warns on a mismatch. A
        /// differing count never stops the export or changes the result.
        /// </summary>
        private void VerifyRowCount<T>(_____xx_x_x____x__xx_x context, List<_x_x_____x_xx_x___xx> rows) where T : _xx___x_x_x_x__xx_xx____
        {
            IEnumerable<_x_x_____x_xx_x___xx> expected;
            // A sync point of DateTime.MinValue means a full export, so every written row is
            // expected.
            if (context.__xxxx_x__xxx_x_xx___x_x.NewSyncPointDateTime == DateTime.MinValue)
            {
                expected = rows;
            }
            else
            {
                // For an incremental export, the cutoff is the sync point minus a fixed offset, so
                // rows changed slightly before the sync point are also expected.
                DateTime cutoff = context.__xxxx_x__xxx_x_xx___x_x.NewSyncPointDateTime - _x__x__xxxx__x_x_xx._x____xxx___x______xx_x;
                // A row counts if either of its two timestamps is at or after the cutoff. For
                // example, with a cutoff of 09:55, a row with one timestamp at 08:00 and the other
                // at 10:00 is included. The query is lazy and is enumerated again by each
                // consumer.
                expected = rows.Where(row => row.__xx_____xxxx__xxxxxxxx_ >= cutoff || row.__x_xx_xx_xx___x___x____ >= cutoff);
            }

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                // Count() runs the Where filter once here, and the connection call below receives
                // the same lazy sequence. The filter is therefore evaluated again there, over the
                // same unchanged list.
                int expectedCount = expected.Count();
                int storedCount = connection._x___x_xxx_x__x__x_____<T>(context, expected);
                // Only the totals are compared, so equal counts made up of different rows pass
                // unnoticed.
                if (storedCount != expectedCount)
                {
                    _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Warn, context, Decode("ù»º´»«\u0083\u0089Ô\u008Fl*dh{GYQ\u001B\u00110>4\r\0\u0002\u00073å¨àð½", "2¹~R6µY¡ã\u0095Yi\u001C") + $"{expectedCount:#,0}" + Decode("", "näw§y") + $"{storedCount:#,0}" + Decode("«", "æóo;&Àûu\u008E_%"), 79);
                }
            }
        }

        /// <summary>
        /// Iterator, so the connection opens on the first MoveNext rather than at the call. It is
        /// disposed when enumeration ends or the enumerator is disposed, which lets the consumer
        /// hold it open across the whole write.
        /// </summary>
        private IEnumerable<_x_x__xxxx_xxxx_____x> EnumerateNamedEntries(_____xx_x_x____x__xx_x context)
        {
            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                foreach (var entry in connection.__xx_xxx____xx_xx_x_<_x_x__xxxx_xxxx_____x>(context.__xxxx_x__xxx_x_xx___x_x))
                {
                    // Entries with a null Name are logged by Id and skipped, so they never reach
                    // the written file. This also lowers the row count that VerifyRowCount later
                    // compares.
                    if (entry.Name == null)
                        _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Warn, context, Decode("éª¡¿¦´\u008A\u008CÒ\u00ADigzquP\u000BEP4/n\u001B\t/&Q\u0016\u001Eëè®»", "T\u00931¡Fh»/A") + $"{entry.Id}", 92);
                    else
                        yield return entry;
                }
            }
        }

        /// <summary>
        /// Reverses a character-wise XOR. The seed is the sum of the first four key characters
        /// truncated to a char, and character i is XORed with (seed + 7*i) % 255. For seed 100,
        /// character 2 is XORed with 114, because 100 + 14 = 114. Applying the same key again
        /// restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // Reads key[0] through key[3] directly, so the key must be at least four characters
            // long.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so only the mask is reduced modulo 255. The
                // character code itself is not reduced.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Convenience overload that runs the full export with an empty list of extra items.
        /// </summary>
        public _x_x__x__x__x_x_xxx___ _____xx_x__xx_xxxxxx__xx(_____xx_x_x____x__xx_x context, bool lightExport, Action<string, double> progress)
        {
            return _____xx_x__xx_xxxxxx__xx(context, new List<_x_xx_xx_____x______x_>(), lightExport, progress);
        }

        /// <summary>
        /// Runs the stages in a fixed order. Each record file must be written before the zip step,
        /// because the zip step reads those files back by name. The package object collects
        /// per-attachment states along the way and is written last. The progress callback receives
        /// a message and a percentage.
        /// </summary>
        public _x_x__x__x__x_x_xxx___ _____xx_x__xx_xxxxxx__xx(_____xx_x_x____x__xx_x context, List<_x_xx_xx_____x______x_> extraItems, bool lightExport, Action<string, double> progress)
        {
            var result = new _x_x__x__x__x_x_xxx___();
            // The package records the context's id and a fixed format version of 5. Its attachment
            // state map is filled during attachment filtering and blob packing.
            var package = new __xxxxx___x_x_x_xxx_xxx { BrainId = context._xx__x_xx_x_x__x___xx___, ExchangeFormatVersion = 5 };
            List<_x_x_____x_xx_x___xx> rows;
            List<_x__x_xx__x_x_xxx_xx_x> attachmentsToPack;

            // The writer is opened before enumeration starts, so it and the connection inside
            // EnumerateNamedEntries are both open during the write.
            using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx._xxxx_x_______xxxxx__xx))
            {
                // The helper writes each item to the writer and returns the list that is then
                // verified and counted. It calls the callback with a running count.
                rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<_x_x__xxxx_xxxx_____x>(EnumerateNamedEntries(context), writer, count =>
                {
                    // Progress fires only when the running count is a multiple of ten, for example
                    // 10, 20, 30, which keeps callback traffic low on large sets.
                    if (count % 10 == 0)
                        progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("", ""), new[] { count.ToString(Decode("\u0001f", "/\u001DJ¸³\u00A0£7Û")) }), 10d);
                });
            }
            // Verification runs after the writer's using block, so the file has been disposed
            // before counts are compared.
            VerifyRowCount<_x_x__xxxx_xxxx_____x>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("", "ùÀ\rõ\u0003\u000E") + $"{rows.Count:#,0}" + Decode("?rE[N%!$$", ""), 131);
            // Every stage ends with a final report at the same percentage as its per-ten updates,
            // carrying the total count.
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("\r7&2\u0016\u001F\\<ø÷áçèÆÎåÐÐ³ª¼¯\u0091", "ø*ÑSé8"), new[] { rows.Count.ToString(Decode("F?", "4·\u0007\u0015³Õu")) }), 10d);

            // The same pattern repeats for every remaining record type. Each stage opens a new
            // connection, reads all rows for the sync point lazily, streams them to the type's
            // named file, verifies, logs the count and reports progress at that stage's fixed
            // percentage.
            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                // The query is not materialized here, so rows are pulled from the connection while
                // the writer consumes them. Both must stay open for the whole write.
                var items = connection.__xx_xxx____xx_xx_x_<__xxxx__xxx__xx_xxx_xx_x>(context.__xxxx_x__xxx_x_xx___x_x);
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx.__xx__x_x_x_x__x__xxxx))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<__xxxx__xxx__xx_xxx_xx_x>(items, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("KmlLXE\u0016z>=;)\u0016\u000C\u0014;\u0017ëçà", "·¼q("), new[] { count.ToString(Decode("Ì¹", "")) }), 20d);
                    });
                }
            }
            VerifyRowCount<__xxxx__xxx__xx_xxx_xx_x>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("KmlLXE][f", "") + $"{rows.Count:#,0}" + Decode("Òµhfde", "áì®uú"), 149);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("", ""), new[] { rows.Count.ToString(Decode("1¶", "")) }), 20d);

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                var items = connection.__xx_xxx____xx_xx_x_<__xxx__x____xxxx_xxx__>(context.__xxxx_x__xxx_x_xx___x_x);
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx._x_xx___x_x_x__xx__xx__))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<__xxx__x____xxxx_xxx__>(items, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("\u0014 /\t\u001F\0UÇñàøìÑÉ×é¤¼»¿³\u0083\u0098", "]\u0013'¹\u001CÊ©¹oÂ"), new[] { count.ToString(Decode("\u008Bü", "\u00AD\rý\r\u0091Ûú²")) }), 25d);
                    });
                }
            }
            VerifyRowCount<__xxx__x____xxxx_xxx__>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("", "\u0097\u008F¯i") + $"{rows.Count:#,0}" + Decode("", "¬º}Ê_\u0019Ó"), 167);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("\t+*\u000E\u001A\u001BX8üûýëÔÂÊæÙ·¾¸¶¸\u0095", "@é\u009F\u0082Ö"), new[] { rows.Count.ToString(Decode("Þ§", "iõLä¢[L")) }), 25d);

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                // Attachments are materialized because this list is searched, extended, sorted,
                // filtered several times, written and later used to pick the blobs to pack.
                var attachments = connection.__xx_xxx____xx_xx_x_<_x__x_xx__x_x_xxx_xx_x>(context.__xxxx_x__xxx_x_xx___x_x).ToList();
                var hostMode = _settings._x_xx_x_x_xx__x____xxx_;
                // Only Server and Cloud host modes count as hosted, both here and for the
                // compression rule in the zip step.
                bool hosted = hostMode == _xx_xx___x_x__x____x__.Server || hostMode == _xx_xx___x_x__x____x__.Cloud;
                // When hosted and the context supplies a list of ids, attachments with those ids
                // are added even if the sync-point query did not return them.
                if (hosted && context._x__x_x_x_xxx__x_x_x_xx != null)
                {
                    var missingIds = new List<Guid>();
                    // Each requested id is checked against the current list by a linear scan. Ids
                    // already present are only logged, and the rest are queued for loading.
                    foreach (Guid id in context._x__x_x_x_xxx__x_x_x_xx)
                    {
                        if (attachments.Any(attachment => attachment.Id == id))
                            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("", "") + $"{id}" + Decode("", "¾m£\u00A0Ù|"), 186);
                        else
                            missingIds.Add(id);
                    }
                    // The HashSet removes duplicate ids from the request, so an id listed twice is
                    // loaded once. Loaded attachments are appended before sorting.
                    var loaded = connection.__xxxxx_x____x___xx_xxxx<_x__x_xx__x_x_xxx_xx_x>(new HashSet<Guid>(missingIds));
                    attachments.AddRange(loaded);
                }

                // Sorting by Id makes the written attachment file and the order of blobs in the
                // zip independent of query order. OrderBy is stable for equal Ids.
                attachments = attachments.OrderBy(attachment => attachment.Id).ToList();

                // Any attachment for which this check returns true sets a result flag and is
                // logged with its location. It stays in the list and is still written and possibly
                // packed.
                var flagged = attachments.Where(attachment => attachment.__x__xx__xx__x__xxx_x_x()).ToList();
                if (flagged.Count > 0)
                {
                    result.__xxxxxx__xx_x_xxx_xxx_x = true;
                    foreach (var attachment in flagged)
                        _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Warn, context, Decode("", "") + $"{attachment.Id}" + Decode("", "ó4Î\u0095#ç\ta\u0016\u008E[C6") + attachment.Location, 209);
                }

                // A location longer than 150 characters counts, so 151 qualifies and 150 does not,
                // but only when the attachment's flag is also set. These raise a second result
                // flag and produce one combined warning listing source id and location for each.
                var longPaths = attachments.Where(attachment => attachment._x__xx_xxxx_xx___x_xxxx_ && attachment.Location.Length > 150).ToList();
                if (longPaths.Count > 0)
                {
                    result.___xx_xxx_x_xxx_____xx_x = true;
                    var details = new StringBuilder();
                    foreach (var attachment in longPaths)
                        details.Append(Decode("DqP^P_\u0008,uv", "") + attachment.SourceId.ToString() + Decode("", "") + attachment.Location + Decode("\u001F", ""));
                    _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Warn, context, Decode("ÉýùÎÝÁÂØ¶®¶ù", "") + $"{longPaths.Count}" + Decode("\u000F_S0. 7\u0001\u000BN\u0014\u0008÷ëòðòÃÃÀÈâ¾¹£¶Å\u0080\u009C\u0094e)`vjM_\t0", "") + details.ToString(), 222);
                }

                // The attachment file receives every attachment in the list, including ones later
                // left out of the zip by the light or include rules.
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx._xxx__xx_x__x_xxxxx_xxx_))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<_x__x_xx__x_x_xxx_xx_x>(attachments, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("ÁóâöÒÓ\u0080ðÄ³¥£¬º\u0082¬\u0080\u008FbiyuzHYG", "\u000BßÒÆ¨\u001E"), new[] { count.ToString(Decode("\u009Cé", "")) }), 34d);
                    });
                }

                // Light export packs only attachments with the first flag set and marks every
                // other one ExcludedLight in the package.
                if (lightExport)
                {
                    attachmentsToPack = new List<_x__x_xx__x_x_xxx_xx_x>();
                    foreach (var attachment in attachments)
                    {
                        // Every attachment gets a light-mode decision here, either packed or
                        // recorded as ExcludedLight.
                        if (attachment._x___x_x_xxxxx_x___x)
                            attachmentsToPack.Add(attachment);
                        else
                            package.AttachmentFileStates[attachment.Id] = _xx_x_x___xxx_xxxx___x.ExcludedLight;
                    }
                }
                else
                {
                    // Full export packs attachments with a different flag set. Attachments without
                    // it get no state entry here, so they appear in the map only if a later step
                    // adds them.
                    attachmentsToPack = attachments.Where(attachment => attachment.___xx_x___x_xx__xxxxx_x).ToList();
                }
            }
            // Verification and logging run after the connection is disposed, using the rows
            // returned by the attachment write.
            VerifyRowCount<_x__x_xx__x_x_xxx_xx_x>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("*\u000E\rëùæüÄ\u0087", "D!\u008FzÐBïYj;") + $"{rows.Count:#,0}" + Decode("¡ÉûâüÇÃßÜ®³½", ""), 255);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("", ""), new[] { rows.Count.ToString(Decode("£Ä", "\u0012´ÌZ¥y(")) }), 34d);

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                var items = connection.__xx_xxx____xx_xx_x_<_x_x__x___x____xx__xxxx_>(context.__xxxx_x__xxx_x_xx___x_x);
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx._________xxx__x_xx____x_))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<_x_x__x___x____xx__xxxx_>(items, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("ø¼»½«\u0094É«\u008D\u008Ckyf|DjAQU%#29+\u000F\u0002\u001A7íîã", "\u000CG\u001BOPîR"), new[] { count.ToString(Decode("µ3", "hí´ð\u0008CP")) }), 36d);
                    });
                }
            }
            VerifyRowCount<_x_x__x___x____xx__xxxx_>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("þº¹¿¥ª\u0080\u0088Ó", "a\n\u000BE\u001DKÝíæX\u009C") + $"{rows.Count:#,0}" + Decode("þ¨\u0083\u0097\u0093d`svjLC]v./<", "°:Q¢7Ü"), 273);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("", "öjdÞï¢ç6P"), new[] { rows.Count.ToString(Decode("N7", "\u000Cr1Pçý")) }), 36d);

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                // Items with an empty UserId are dropped before writing. The verified rows are
                // therefore only those with a user.
                var items = connection.__xx_xxx____xx_xx_x_<__x__xxx_xx_x_x_xxxxxxxx>(context.__xxxx_x__xxx_x_xx___x_x).Where(item => item.UserId != Guid.Empty);
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx.___xx___xxxxx___x___xxx_))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<__x__xxx_xx_x_x_xxxxxxxx>(items, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("¯\u0089\u0088ouz;Y[Z^JK#)\u0016)\u0003\0\u001E\"\ràþà", ""), new[] { count.ToString(Decode("&_", "5^T\u0080<dýS\u000C")) }), 37d);
                    });
                }
            }
            VerifyRowCount<__x__xxx_xx_x_x_xxxxxxxx>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("", "#ákt&&¸¥>") + $"{rows.Count:#,0}" + Decode("", "ÇÕoL\u0016U\u0008$"), 293);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("cUDT0=~\u0012&\u0015\u0003\u0001\u000EäìÍäüÍÅçÊ¥µ½", "C@WKñf"), new[] { rows.Count.ToString(Decode("tq", "")) }), 37d);

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                var items = connection.__xx_xxx____xx_xx_x_<__x_xx__x__xx__xxxx_x_xx>(context.__xxxx_x__xxx_x_xx___x_x);
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx._____xxxx__xx_xx__x____x))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<__x_xx__x__xx__xxxx_x_xx>(items, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("ü¸·¡§¨Í¯\u0089\u0088ouzpxpS_[o)$:/\u0011", "J!ëbc\t¶}\u0087\u0095"), new[] { count.ToString(Decode("g\0", "!´úX\u0091üsù")) }), 38d);
                    });
                }
            }
            VerifyRowCount<__x_xx__x__xx__xxxx_x_xx>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("ÄðÿùïÐÎÖ\u0099", "~I¢\u0017æ\u0085GÁ<") + $"{rows.Count:#,0}" + Decode("", "/\u0013ðõÛÝÈê½ú²]"), 311);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("\r7&2\u0016\u001F\\<ø÷áçèÆÎâÁÑ¥\u009D»²\u008C\u009D\u0083", "r\u00ADk¼,o_Óù\u0014@\u009AA°åT"), new[] { rows.Count.ToString(Decode("\u0001f", "¶pP×jOxâ\u0006BÛ~n`")) }), 38d);

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                var items = connection.__xx_xxx____xx_xx_x_<_____x____xx__xxxxxx_>(context.__xxxx_x__xxx_x_xx___x_x);
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx._xxxx_xx_xx_xxxx__x_x_x_))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<_____x____xx__xxxxxx_>(items, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("¸}||hU\u0006jNM+9&<\u00043\u0001\u0018\u001EðþþöúÕ", "ø.<\u009A"), new[] { count.ToString(Decode("\u009Bì", "\u0008ü<\u0094}e#;Y")) }), 39d);
                    });
                }
            }
            VerifyRowCount<_____x____xx__xxxxxx_>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("", "°ÃE/") + $"{rows.Count:#,0}" + Decode("", "\u000E¿\u00A0Î÷I\u0096Ì"), 329);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("`TCU3<a\u0013%\u0014\u0004\0\råãÚúñÁÙÅ×Ñ£¾", "\u0080ÜÐöH\u0095¶\\¨Îw"), new[] { rows.Count.ToString(Decode("?H", "þ&mÞ\u0007*\u001FÒ")) }), 39d);

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                var items = connection.__xx_xxx____xx_xx_x_<__x___xx_xxxxxx__xx___x_>(context.__xxxx_x__xxx_x_xx___x_x);
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx.__x_x___xx_x_x__xxxxx__))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<__x___xx_xxxxxx__xx___x_>(items, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("FrawmR\u0003qC2&\"#;\u0001/\u0012\u0016äæë÷ïáÝ××´´", "É©\u009Dñð~ôÇ\u0094"), new[] { count.ToString(Decode("*[", "\u0080[S5×\u00A0\u009B\u00AD\u009CÜíhJQ")) }), 40d);
                    });
                }
            }
            VerifyRowCount<__x___xx_xxxxxx__xx___x_>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("LhgqWXV^a", "\"¹0üÓïxÑ\u000BÔ4Ë'W") + $"{rows.Count:#,0}" + Decode("^ÆíÿÿÏÌÎÄø²®¼\u00AD\u0093", "\u009F\u000F(§q®"), 347);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("QcRFBC\u0010\04#5\u0013\u001C\n\u0012>åç÷÷ÄÆÜðÊ¦¤¥«", "Y¿)Ñ½K²N\u0081"), new[] { rows.Count.ToString(Decode("»Ì", "\u0081·jR\r\r3Ç(")) }), 40d);

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                var items = connection.__xx_xxx____xx_xx_x_<_xxxxx_x____x_x_x__xxxx>(context.__xxxx_x__xxx_x_xx___x_x);
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx.__x__xx__x_x_xxxx__x_x_))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<_xxxxx_x____x_x_x__xxxx>(items, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("", ""), new[] { count.ToString(Decode("Ø\u00AD", "")) }), 40d);
                    });
                }
            }
            VerifyRowCount<_xxxxx_x____x_x_x__xxxx>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("ÀôãõÓÜÊÒ\u009D", "`\u0092%mÏc$åX\u001Ay") + $"{rows.Count:#,0}" + Decode("", "Ö`ÃÒ¦mKm\u008BPâÃ \u0081"), 365);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("MwfrV_\u001C|87!'(\u0006\u000E7\u0011\u001AêéÐþÄÀÞÞÊ¬£½", "0O\u0005\u0083"), new[] { rows.Count.ToString(Decode("\u0081æ", "")) }), 40d);

            using (var connection = _connectionManager._x__xxx_xxxxx__xxxxx__x(context._x_xxx___xxx_xxx__xx_xx))
            {
                var items = connection.__xx_xxx____xx_xx_x_<___x___x__x_xxxx_x__x___>(context.__xxxx_x__xxx_x_xx___x_x);
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx.__xxx_x____x_x_xxx______))
                {
                    rows = _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__<___x___x__x_xxxx_x__x___>(items, writer, count =>
                    {
                        if (count % 10 == 0)
                            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("", "\u0082¸I½äÕ"), new[] { count.ToString(Decode("ªÛ", "3X\u0010I\u008BXW")) }), 40d);
                    });
                }
            }
            VerifyRowCount<___x___x__x_xxxx_x__x___>(context, rows);
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode(")\u000B\nîúûóù\u0084", "") + $"{rows.Count:#,0}" + Decode("", ""), 383);
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("¼yx`di\nnJI/5:08%\u0003\u0014\u0014\u001BÏãçïÃÇÓÒÍ", "Uê3\u0086¨ØÙ"), new[] { rows.Count.ToString(Decode("è\u009D", "")) }), 40d);

            // Extra items from the caller are written through the non-generic overload. They are
            // not counted against the store, and only the list size is logged.
            using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx.__x_xx_x_____xxxx_x____x))
            {
                _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__((IEnumerable)extraItems, writer);
            }
            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("(\u000C\u000Bíûäòú\u0085", "") + $"{extraItems.Count}" + Decode("", "AHð\u0011À\u00876Ó"), 392);
            // Reports 41 percent, while blob packing below starts its own scale at 40, so the next
            // reported value can be lower than this one.
            progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("UonJ^G\u0014\u00040?9/\u0010\u000E\u0016;òæçûÝÀÉÔËÌ", ""), 0, false), 41d);

            // Everything added to the zip happens inside this block. The package file and the
            // record files are added here, after all of them have been written.
            using (var zip = _syncStore.__xxxx_x_xx_xxx_xxxx__(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx))
            {
                // Tracks names already written to the zip so that two attachments mapping to the
                // same entry name do not both get written.
                var entryNames = new HashSet<string>();
                int processed = 0;
                // Blobs are opened one at a time and disposed before the next, so only one blob
                // stream is open at once.
                foreach (var attachment in attachmentsToPack)
                {
                    using (var blob = _blobStore._x__x____x______xxxx_(context._x_xxx___xxx_xxx__xx_xx, attachment))
                    {
                        // An attachment whose blob check fails is marked ExcludedMissing, logged
                        // as an error and skipped. The continue also skips the processed counter,
                        // so the progress figure and the logged total count only blobs that
                        // passed.
                        if (!blob.____xxx___xxx__x__xx_xxx)
                        {
                            package.AttachmentFileStates[attachment.Id] = _xx_x_x___xxx_xxxx___x.ExcludedMissing;
                            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Error, context, Decode("", "Ck÷ ýÜr") + $"{attachment.Id}" + Decode("", "") + attachment.Location, 409);
                            continue;
                        }

                        string entryName;
                        // The entry name always starts with the source id. The type then decides
                        // whether fixed folder names are placed between the id and the location.
                        if (attachment.Type == _x_xx__x_xxxx__x_xxxxx_x._xx___x__x_x___x_ || attachment.Type == _x_xx__x_xxxx__x_xxxxx_x._xxx_x_xxxxxx__xxxxxxx_x)
                        {
                            entryName = $"{attachment.SourceId}" + Decode("w", "") + __xxx___x_xxxxxxx_x_x__._xxx_x_x___x_x__xxx__x_ + Decode("P", "") + attachment.Location;
                        }
                        else if (attachment.Type == _x_xx__x_xxxx__x_xxxxx_x._x_x__x_x_xx_xxx_x_xx_x_)
                        {
                            entryName = $"{attachment.SourceId}" + Decode("^", "") + __xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x + Decode("M", "£\rw:ç\"ÜS") + __xxx___x_xxxxxxx_x_x__._xxx___xxx____x_x___x + Decode("^", "Öq\u001B\u000E55|\u0086\u000CÊíÅK\u0090åGè") + attachment.Location;
                        }
                        else if (attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.__xxx___x_x_____x__xx_x)
                        {
                            entryName = $"{attachment.SourceId}" + Decode("ô", "¿\u009F\u0085ö'`\n") + __xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x + Decode("\u0017", "QÒl§êB") + attachment.Location;
                        }
                        else if (attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.__x_____x_x__xx____xx___)
                        {
                            // For this type the entry name ends in a fixed constant instead of the
                            // attachment's location.
                            entryName = $"{attachment.SourceId}" + Decode("Í", "gé©çSÕæ@ \u0018O«") + __xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x + Decode("#", "\u009C5òG\u0014Ä") + __xxx___x_xxxxxxx_x_x__.____xxxxx_x____x_x___x_x;
                        }
                        else
                        {
                            // Any other type uses the source id and location alone.
                            entryName = $"{attachment.SourceId}" + Decode("\u00AD", "§\u0090¸\u0091ì") + attachment.Location;
                        }

                        // On a name collision the later attachment's blob is not written, yet the
                        // Included assignment after the else still runs for it.
                        if (entryNames.Contains(entryName))
                        {
                            _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Warn, context, Decode("", "p3pì\rÔ6b^") + entryName + Decode("fo\u0012(\u0014\u0007\u001B\u001Aáóëµý×ÞÐÛ×«¨º¯Â\u009B\u0095\u0094\u0091ti4}M[\u0010VJ1-02\u000C\r\u0001\u0002]", "d\u0089ü] ®\u001CÊ7") + $"{attachment.Id}" + Decode("Ë", "¹X¼&\u0086?7g(ðF"), 438);
                        }
                        else
                        {
                            // The name is recorded before writing, so a later attachment with the
                            // same name is caught even if this write throws and the exception is
                            // handled further up.
                            entryNames.Add(entryName);
                            // Level 6 is the default for every entry, and the record files added
                            // through AddFileToZip also use 6.
                            int compressionLevel = 6;
                            var mode = _settings._x_xx_x_x_xx__x____xxx_;
                            bool hosted = mode == _xx_xx___x_x__x____x__.Server || mode == _xx_xx___x_x__x____x__.Cloud;
                            // The compression level can drop to 0 only in hosted mode. Other modes
                            // compress every extension.
                            if (hosted)
                            {
                                // Path.GetExtension keeps the leading dot and returns an empty
                                // string when there is none. The lower-cased value must match a
                                // table entry exactly.
                                string extension = Path.GetExtension(entryName).ToLower();
                                if (UncompressedExtensions.Contains(extension))
                                    compressionLevel = 0;
                            }
                            // The blob stream is handed to the zip helper while the using block
                            // still holds it open.
                            __xxx___x_xxxxxxx_x_x__.__x____x__x__xx___x__x_x(zip, entryName, blob._xxxxx_x_______________, compressionLevel);
                        }
                        package.AttachmentFileStates[attachment.Id] = _xx_x_x___xxx_xxxx___x.Included;
                    }

                    // Counts only attachments that reached the name step, including name
                    // collisions.
                    processed++;
                    if (processed % 10 == 0)
                    {
                        // Progress maps packed blobs onto 40 to 70 percent. For example, 50 of 200
                        // gives 40 + 0.25 × 30 = 47.5. The loop body only runs when the list is
                        // non-empty, so the division never has a zero denominator.
                        progress(_xxx_xx_x_x__xx__x_____x.GetText(Decode("", "©m\u0019\u009EõïÙ¡0"), new[] { processed.ToString(Decode("Z+", "u\u0093:Ð$j®SB\u008BÖÙ=\u0081")), attachmentsToPack.Count.ToString(Decode(")^", "¼/\u0098âý")) }), 40d + (double)processed / attachmentsToPack.Count * 30d);
                    }
                }
                _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("_YX@DI!/r", "ÕÝ7/\u007F6YÖ«") + $"{processed}" + Decode("", "y\u0082F\u000Có{\u000B\u0001"), 467);

                // The package is written last among the files, after every attachment state has
                // been set, and is added to the zip first through the list below.
                using (var writer = _syncStore._xxxx___x_xx___x_xxx_(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, __xx_x__x_xx_x__xx__xx._xx____x___xx_xx_x__xxx))
                {
                    _xxx____x__x__xxxxxxxxxx._xxxxx_x__x_xx_xxx__((IEnumerable)new[] { package }, writer);
                }

                // This list must name every file written above, or that file is left out of the
                // zip. The package file is the one addition not produced by a record stage.
                var fileNames = new[]
                {
                    __xx_x__x_xx_x__xx__xx._xx____x___xx_xx_x__xxx,
                    __xx_x__x_xx_x__xx__xx._xxxx_x_______xxxxx__xx,
                    __xx_x__x_xx_x__xx__xx.__xx__x_x_x_x__x__xxxx,
                    __xx_x__x_xx_x__xx__xx._x_xx___x_x_x__xx__xx__,
                    __xx_x__x_xx_x__xx__xx._xxx__xx_x__x_xxxxx_xxx_,
                    __xx_x__x_xx_x__xx__xx._________xxx__x_xx____x_,
                    __xx_x__x_xx_x__xx__xx.___xx___xxxxx___x___xxx_,
                    __xx_x__x_xx_x__xx__xx._____xxxx__xx_xx__x____x,
                    __xx_x__x_xx_x__xx__xx._xxxx_xx_xx_xxxx__x_x_x_,
                    __xx_x__x_xx_x__xx__xx.__x_x___xx_x_x__xxxxx__,
                    __xx_x__x_xx_x__xx__xx.__x_xx_x_____xxxx_x____x,
                    __xx_x__x_xx_x__xx__xx.__x__xx__x_x_xxxx__x_x_,
                    __xx_x__x_xx_x__xx__xx.__xxx_x____x_x_xxx______
                };
                // Each file is read back from the same store id and category it was written to.
                foreach (string fileName in fileNames)
                {
                    AddFileToZip(zip, context._xx__xxx___x____x_xxxxxx, fileName);
                }
                _logger._xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_.Info, context, Decode("ª´¡»Übb~|S\u0007OQX&.q,0F\u0002\u0001\u000Fòüä", "6{\u0012\u001Dèàö"), 495);
            }

            // These calls run after the zip block has disposed its stream. They use a different
            // category and a fixed name, one call setting a result field and the other reading a
            // stream.
            result.__xxx_xxx__x________xxxx = _syncStore._______x__xx___x_xx___(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx.____xxx_____x_xxxx_xx__x, __xxx___x_xxxxxxx_x_x__.__x_x_xx__xxx__xxx__x__x);
            // The stream is opened read-only with both numeric arguments set to zero, and a static
            // helper computes a second result field from it.
            using (var stream = _syncStore._x_xx____x_x_xxxxxx__(context._xx__xxx___x____x_xxxxxx, ___xx_xxx_xx_xxx__x___xx.____xxx_____x_xxxx_xx__x, __xxx___x_xxxxxxx_x_x__.__x_x_xx__xxx__xxx__x__x, FileAccess.Read, 0L, 0L))
            {
                result.__x__x_xx_xxx_xxx___x_xx = WelreLio._x_x_xxx__x____x_xx_xx.___x_x___xxxx__x_xxx__x.___x__x_xxxx_xxx_xxx____(stream);
            }
            return result;
        }

        /// <summary>
        /// Copies one stored file into the zip under its own name at compression level 6. The file
        /// must already exist in the export category for the given store id.
        /// </summary>
        private void AddFileToZip(ZipOutputStream zip, Guid storeId, string fileName)
        {
            using (var stream = _syncStore._x_xx____x_x_xxxxxx__(storeId, ___xx_xxx_xx_xxx__x___xx._xxxxxxxxxxxxx_____xxxxx, fileName, FileAccess.Read, 0L, 0L))
            {
                // The entry keeps the stored file name, so names inside the zip match the
                // constants used when the files were written.
                __xxx___x_xxxxxxx_x_x__.__x____x__x__xx___x__x_x(zip, fileName, stream, 6);
            }
        }
    }
}
