/*
 * Builds an output data set for one sync run by comparing the records in a previous and a current
 * area of the sync store, one record type at a time, and writing out the current records that pass
 * a set of rules. The entry method first writes a JSON header that carries the config's BrainId.
 * It then loads the transferred-id set and calls SyncItems once for each record type, passing that
 * type's file name. Each SyncItems call fetches known ids over a data connection, streams both
 * line-per-record JSON files through SortedMerger to pair records by Id, and asks ShouldWrite
 * whether to write each current record. After all passes, unless a static flag is set, both input
 * areas are passed to the store's ___x__x_x_x_________ method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;
using WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____.____xx__x__xx__xx_x_x__
{
    public class _xx_x__x_xxx__x___x__xx_ {
        public static readonly TimeSpan ___x_x_xx___x___x____x__ = TimeSpan.FromMinutes(2);
        #region Properties

        private readonly ISyncDataStore syncDataStore;
        private readonly IBrainFilePathResolverFactory filePathResolverFactory;
        /// <summary>
        /// Opened once at the start of every SyncItems call, only to fetch the known-id set for
        /// that record type.
        /// </summary>
        private readonly IBrainDataConnectionManager dataConnectionManager;
        /// <summary>
        /// Supplies the ids that the account pass uses to suppress records.
        /// </summary>
        private readonly _x_____x___x_x_x_____x_ transferTracker;
        private readonly IDataExchangeLogger logger;
        #endregion

        /// <summary>
        /// Stores the collaborators and builds a logger from the provider, using a name produced by
        /// Decode.
        /// </summary>
        public _xx_x__x_xxx__x___x__xx_(ISyncDataStore syncDataStore, IBrainFilePathResolverFactory filePathResolverFactory,
            IBrainDataConnectionManager dataConnectionManager, _x_____x___x_x_x_____x_ transferTracker, IDataExchangeLoggerProvider loggerProvider
)
        {
            this.syncDataStore = syncDataStore;
            this.filePathResolverFactory = filePathResolverFactory;
            this.dataConnectionManager = dataConnectionManager;
            this.transferTracker = transferTracker;
            logger =
                loggerProvider.___x__x_xx_xx__xxx_x__xx(Decode("ÄÿûçÞÒÓ¯æ\u008C¹¯\u0081Å¶\u0098uiJn~LJ\\^%i\u001D,2\0'\u0014\n\u0018ãÿ", "KQ*Éé·\u0090h(å^"));
        }

        /// <summary>
        /// Runs one full sync for the config. It writes a header record to the output area, then
        /// performs one SyncItems pass for each record type. One pass filters out transferred
        /// accounts, and another copies each written item's file. The passes run in sequence, and
        /// the final step on the input areas comes only after every pass has finished reading them.
        /// </summary>
        public void ___x___x__x_xx_x_xxx(__xxx__x____xxx___xxxxx config) {
            logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Info,
                config,
                Decode("‚¡©šsˆpgcŸr¯ºµ77Ç«Ãæ‘ybqtH9$$§Š'(«¦ˆëí•ú»›¼®³ˆµ¶°¦g…h^0žœ¥‹¸", "jnÊF8<ø8\u008Fß\u0095"), 33);

            HashSet<Guid> transferredIds;
            // The header is one JSON object holding only BrainId, written to the output area's
            // header file. The using block closes the writer before any pass starts.
            using (var writer = syncDataStore._____xxxx_xxx_xxx_xx_x__(config.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._____x_xx_x__xx_x_x_xx__, _x___x_x_xxxxxxx_____xx._x__x_xxxx_xxxx___x_xx__)) {
                var json = JsonConvert.SerializeObject(new _x_xxxxxx______x___x { BrainId = config._x____xx_x_xxxxxx__x_x__ });
                writer.Write(json);
            }

            // The transferred-id set is loaded once and used only by the account pass below. Every
            // other pass gets a new empty set.
            transferredIds = transferTracker._x__xxxxxx_______x_x_xx_(config);

            this.SyncItems<_xx_x_____xx__x____x__x>(config, _x___x_x_xxxxxxx_____xx.__x__xxxx___xx_x_x_x___, transferredIds);
            this.SyncItems<_xx__x_x_x_x___xx__>(config, _x___x_x_xxxxxxx_____xx._____x___x_xx__x___x_xx);
            this.SyncItems<_xx_x_x__xxxx_x_x___x__x>(config, _x___x_x_xxxxxxx_____xx.__xx__xx___x_xx___x_x__x);
            // The callback runs only for records that ShouldWrite accepted, and only after the
            // record has been written to the output file.
            this.SyncItems<_____xx_xx_xxx___xx_x>(config, _x___x_x_xxxxxxx_____xx._xx___x_x__xx__xx___xx,
                item => {
                    // Items of the three listed Type values are written, but no file is copied for
                    // them.
                    if (item.Type != _xx___xxx____xxxxxxxxxxx.___xxxxx__xxx__xxx__xxxx
                        && item.Type != _xx___xxx____xxxxxxxxxxx._xx_xx_xx__xxxxx_xx__
                        && item.Type != _xx___xxx____xxxxxxxxxxx._x__xx__x_xxx_x__xx_xx) {
                        string relativePath;
                        try {
                            Path.Combine(item.Location);
                        } catch (ArgumentException ex) {
                            logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Error, config,
                                Decode("¦\u009C\u0092\u0089in|me_MPL7#>6eF", "") + ex.Message + Decode("\u0004{SM(}n", "") + item.Location, 58);
                        }

                        // Builds the relative path as a folder named after SourceId, followed by
                        // the name the helper derives from the item.
                        relativePath = Path.Combine(item.SourceId.ToString(), _xxxx_x_x_xxx__x__xxxx__.____xx___xxx_xx_x___x__(item));
                        // If the file is missing from the current area, the code logs an error and
                        // returns from the lambda. Only this item's copy is skipped; the record is
                        // already written, and the merge continues with the next record.
                        if (!syncDataStore.__xx__x__x_________x(config.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._____xxx__xx__x_xx_x, relativePath)) {
                            logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Error, config,
                                Decode("RC_S^&i1#*\u0004\u000F\u001B\u0017äæû¶ûÍÇ×\u0099¤¨«¦²Ä\u009EÑ\u009Dxn}a2\u0003iPVQ)9t8\r\u0019\tW\nê¬ÿõÂÉÃ\u0098\u009D\u0081³¢¼\u0083\u0093\u008B\u0091ÜwdgkCB\u000EE]7\"kx", "") + relativePath, 64);
                            return;
                        }

                        // Passes the current area, the output area and the relative path to the
                        // store for this item's file.
                        syncDataStore.___x_xx_____x_____x____(config.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._____xxx__xx__x_xx_x, _xx___xx__xx_____xxx_x__._____x_xx_x__xx_x_x_xx__, relativePath);
                    }
                });
            this.SyncItems<_______x___xx_x__x______>(config, _x___x_x_xxxxxxx_____xx._x_x____xxx____xxxxxx___);
            this.SyncItems<__x__x_x____x_x____xxx>(config, _x___x_x_xxxxxxx_____xx.__x_x_x_x_xx__x_x__xx_x_);
            this.SyncItems<_x___xx______xx__xxx_x__>(config, _x___x_x_xxxxxxx_____xx.____x_x__x__x_x__x_xxx_x);
            this.SyncItems<_xxxxx_x__x___x_____x_xx>(config, _x___x_x_xxxxxxx_____xx._x_x_x____xx_xx_xx__xx_);
            this.SyncItems<_xx_xx_x__x___xx____x_>(config, _x___x_x_xxxxxxx_____xx.___x_x_x_xxx_xxxx__x__x);
            this.SyncItems<______x_x_x_xxx_xx_xx_xx>(config, _x___x_x_xxxxxxx_____xx._xxxx_____xxx___x____xx_);
            this.SyncItems<__xx___xxxx_xxxxx___x__>(config, _x___x_x_xxxxxxx_____xx._x_xx__x__x__xxxxxx__x);

            // This step must stay after every SyncItems call, because each pass still reads from
            // both areas.
            if (!_x___x_x_xxxxxxx_____xx.__x__xxx__xxxxxx_xx__x__) {
                syncDataStore.___x__x_x_x_________(config.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_x_x_x_____xx_x_x);
                syncDataStore.___x__x_x_x_________(config.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._____xxx__xx__x_xx_x);
            }
        }

        /// <summary>
        /// Convenience overload: no transferred ids and a no-op callback.
        /// </summary>
        private void SyncItems<T>(__xxx__x____xxx___xxxxx config, string fileName)
            where T : _x_xxx___xxxx_xx__xx_xxx, new() =>
            this.SyncItems<T>(config, fileName, new HashSet<Guid>(), _ => { });

        /// <summary>
        /// Convenience overload: transferred ids, with a no-op callback.
        /// </summary>
        private void SyncItems<T>(__xxx__x____xxx___xxxxx config, string fileName, HashSet<Guid> transferredIds)
            where T : _x_xxx___xxxx_xx__xx_xxx, new() =>
                this.SyncItems<T>(config, fileName, transferredIds, _ => { });

        /// <summary>
        /// Convenience overload: a callback, with an empty transferred-id set.
        /// </summary>
        private void SyncItems<T>(__xxx__x____xxx___xxxxx config, string fileName, Action<T> onWritten)
            where T : _x_xxx___xxxx_xx__xx_xxx, new() =>
            this.SyncItems<T>(config, fileName, new HashSet<Guid>(), onWritten);

        /// <summary>
        /// Merges one record type. It fetches the ids known as of the new sync point, reads the
        /// same file name from the previous and current areas, and writes each accepted current
        /// record to that file name in the output area, then calls onWritten. Records that exist
        /// only in the previous area are never written.
        /// </summary>
        private void SyncItems<T>(__xxx__x____xxx___xxxxx config, string fileName, HashSet<Guid> transferredIds, Action<T> onWritten)
            where T : _x_xxx___xxxx_xx__xx_xxx, new() {
            HashSet<Guid> knownIds;
            // The connection is closed before any file is opened, so the known-id set is loaded
            // once for the whole pass.
            using (var connection = dataConnectionManager.
                           _xxxxxx_x___xx_x__x_x(config.__xxxxx__xxxx___xxxx___x)) {
                knownIds = connection._xx____xx_x__x____xxxxx<T>(config._x__x_____xx_xx_xxxxxxxx.NewSyncPointDateTime);
            }

            // The order of the using blocks matters: the left (previous) reader feeds the merger's
            // first argument and the right (current) reader feeds its second, which is how
            // ShouldWrite receives them.
            using (var previousReader = syncDataStore.__xx_x__xx___xxxxx_xxxx_(config.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._xx_x_x_x_____xx_x_x, fileName))
            using (var currentReader = syncDataStore.__xx_x__xx___xxxxx_xxxx_(config.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._____xxx__xx__x_xx_x, fileName))
            using (var writer = syncDataStore._____xxxx_xxx_xxx_xx_x__(config.___x____xxx____x__x__x, _xx___xx__xx_____xxx_x__._____x_xx_x__xx_x_x_xx__, fileName))
            using (var merger = SortedMerger<T>.Create(previousReader, currentReader))
                merger.Run(
                    (previous, current) => {
                        if (this.ShouldWrite<T>(config, previous, current, knownIds, transferredIds)) {
                            _xxxx__x_x_xxx_xxx_xxx_x._x_x_x__xx_xxxxx__x__x_(current, writer);
                            onWritten(current);
                        }
                    });
        }

        /// <summary>
        /// Performs a merge join of two files that each hold one JSON record per line. Pairing by
        /// Id works only if both files are sorted by Id in ascending order. If they are not, a
        /// record present in both files is reported as two one-sided calls.
        /// </summary>
        class SortedMerger<TItem> : IDisposable
            where TItem : _xx_xxx__xxx_xx___xxxx_ {
            private readonly LineReader left;
            private readonly LineReader right;

            public static SortedMerger<TItem> Create(StreamReader leftReader, StreamReader rightReader) =>
                    new SortedMerger<TItem>(LineReader.Create(leftReader),
                        LineReader.Create(rightReader));

            private SortedMerger(LineReader left, LineReader right) {
                this.left = left;
                this.right = right;
            }

            /// <summary>
            /// Primes both readers with their first line, then repeats Step until one side runs out
            /// and the other has been drained.
            /// </summary>
            public void Run(Action<TItem, TItem> action) {
                left.ReadNext();
                right.ReadNext();
                bool more;

                do { more = Step(action); }
                while (more);
            }


            /// <summary>
            /// Each call handles either one matching pair or one run of records on a single side.
            /// Example with left ids 1,3 and right ids 2,3: the first call emits (1, null) and
            /// stops when 3 &gt; 2. The second call emits (null, 2) and stops when the ids are
            /// equal. The third emits (3, 3). The fourth finds both sides empty and returns false.
            /// </summary>
            private bool Step(Action<TItem, TItem> action) {
                // Once either side is empty, every record left on the other side is emitted with a
                // default partner, and the loop ends.
                if (left.Current == null || right.Current == null) {
                    while (left.Current != null) {
                        action(left.Current, default);
                        left.ReadNext();
                    }

                    while (right.Current != null) {
                        action(default, right.Current);
                        right.ReadNext();
                    }

                    return false;
                }

                int comparison = left.Current.Id.CompareTo(right.Current.Id);
                if (comparison == 0) {
                    action(left.Current, right.Current);
                    left.ReadNext();
                    right.ReadNext();
                    return true;
                }
                // When the two Ids become equal inside either loop, the loop exits without
                // emitting them; the next Step call pairs them.
                if (comparison < 0) {
                    while (comparison < 0) {
                        action(left.Current, default);
                        left.ReadNext();
                        // Stops before comparing, because the comparison would dereference a null
                        // Current.
                        if (left.Current == null) break;
                        comparison = left.Current.Id.CompareTo(right.Current.Id);
                    }
                }
                else if (comparison > 0) {
                    while (comparison > 0) {
                        action(default, right.Current);
                        right.ReadNext();
                        if (right.Current == null) break;
                        comparison = left.Current.Id.CompareTo(right.Current.Id);
                    }
                }

                return true;
            }

            public void Dispose() {
                left.Dispose();
                right.Dispose();
            }

            /// <summary>
            /// Wraps a StreamReader and exposes the most recently parsed line as Current. A default
            /// Current means the end of the stream.
            /// </summary>
            class LineReader : IDisposable {
                public TItem Current { get; private set; }
                private readonly StreamReader reader;

                public static LineReader Create(StreamReader reader) =>
                        new LineReader(reader);

                /// <summary>
                /// Parses one line into TItem. At end of stream, Current is reset to default, and
                /// the merger treats that as exhaustion.
                /// </summary>
                public TItem ReadNext() {
                    var line = reader.ReadLine();
                    if (line != null)
                        Current = JsonConvert.DeserializeObject<TItem>(line);
                    else
                        Current = default;
                    return Current;
                }

                private LineReader(StreamReader reader) { this.reader = reader; }

                public void Dispose() { reader.Dispose(); }
            }
        }
        /// <summary>
        /// Decides whether the current record of a merged pair is written. When both records exist:
        /// transferred accounts are skipped; a stored record that has just become forgotten is
        /// skipped; a record whose forgotten date was cleared is written; otherwise the record is
        /// written only if its modification time is later. Example: previous 10:00 and current
        /// 10:05 is written, while equal times are skipped.
        /// </summary>
        private bool ShouldWrite<T>(__xxx__x____xxx___xxxxx config, T previous, T current, HashSet<Guid> knownIds,
            HashSet<Guid> transferredIds)
                where T : _x_xxx___xxxx_xx__xx_xxx {
            if (previous != null && current != null) {
                if (typeof(T) == typeof(_xx_x_____xx__x____x__x)) {
                    //Brain needs to see if account was transferred
                    var account = current as _xx_x_____xx__x____x__x;
                    if (transferredIds.Contains(account.Id)) {
                        logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Info,
                            config,
                            Decode("?ìä÷ôöÅÙ\u008E\u009B", "Hã\u0085ÊËÕ»Í") + account.Type
                            + Decode("Ù", "") + account.Id
                            + Decode("E\u001B\u0012\t¡åàòôÂÂ×Ýà«¡¶½\u008F\u0086\u0088Øaij5xFFTLZ\"m&>\u000F\u0006\u0004\u0012\u0012ü¢³ÈÄÅÀÂØä¨º¸\u008E\u0080\u008BÕ\u008Bmg~9BB\u000EGY)/2,:\u0002M\u0015\u0015æ©âòèÀÞÇß¥æ", "\u0097UÍªM"), 142);
                        return false;
                    }
                }

                if (typeof(T) == typeof(_xx__x_x_x_x___xx__)) {
                    //Test forgottendatetime
                    var previousStored = previous as _xx__x_x_x_x___xx__;
                    var currentStored = current as _xx__x_x_x_x___xx__;

                    if (currentStored.ForgottenDateTime != null && previousStored.ForgottenDateTime == null) {
                        logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Info, config,
                            Decode("óØÐ£\u00A0º¹\u0095ÒÏ¢\u0095jytrU\u0008", "\u00A0Yx>¸¶Þõº\u0095") + currentStored.Id
                            + Decode("õ«\u0082\u0099Ñ\u0095ocgsuFN\u0011TP%,87\u001BI\u0011\u0019\u001A¥êüèÆÇÛÂØªë\u00A0¼\u008D\u0088\u009A\u0090\u0090}%2KEJAAYc)991\u0001\u0008T\u000Cëåü·üÀ\u008CÁß«\u00AD¬¢¸\u0080Å", "A\u000B;NyE1"), 154);
                        return false;
                    }
                    if (previousStored.ForgottenDateTime != null && currentStored.ForgottenDateTime == null) {
                        logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Info, config,
                            Decode("¥\u0082\u009A\u009Docrl%\u0006y\\T7.8#~", "") + currentStored.Id
                            + Decode("\rCZ1i=8:\u000C\n\u001A\u001Få¨ýóðËß×Õ¹ç¯»¸Ã\u008C\u009E\u008AghzayM\n]W\\'!8\"LI\"\u0012\u0013êøöºÂÀÎØÚ¡ë¥°\u008C\u008BÎ\u009A\u008AayekISK\u0015P,)04\u007F\u0005\u0005\u0015\u0015åì¾", "gL<=¤AlK$ëY["), 159);
                        return true;
                    }
                }

                // A strict comparison, so identical timestamps count as unchanged.
                if (current.ModificationDateTime > previous.ModificationDateTime) {
                    logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Info,
                        config,
                        Decode("|)#27\u000B\n\u0004M^", "[fÞ\u009E^~[%å\u000C\u001F") + typeof(T).Name
                        + Decode("?", "9ù_\u008C@+") + current.Id
                        + Decode("\u0007YTOc'><6\0\u0004\u0011\u001F¢åÿôÿÉÀÊ\u009A\u00A0¼ï", "ú·l\u0008¬Ã\u00A0u\u000B\u001A") + previous.ModificationDateTime
                        + Decode("ĜΓ\nDB guid: ", "qÃ¦Õ¼×b") + current.ModificationDateTime
                        + Decode("-*C}rIYQ\u001B!!199\0L\u0004\u0013íä¯ùëÁÙÅË©³«õ°\u008C\u0089\u0090\u0094 dftrDO\u001F", "Ì¡g-È;Ýè\u0015Ãö"), 166);
                    return true;
                }

                logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Info,
                    config,
                    Decode("", "¯ÉÂ\u0010ÎÅÓ´.«") + typeof(T).Name
                    + Decode("H", "") + current.Id
                    + Decode("é§¶\u00ADÅ\u0081\u009C\u009Ekoyrz\u0005@\\Y $#/}\u0005\u001FR", "+³ñøW\u009CÞ.¨\u0002Ä") + previous.ModificationDateTime
                    + Decode("¦ʧྟζξ` DB: ρяሩ1250₼࿧۞ấુĝЎᏯǓЪӮα\n; Differences -like up to 2 secs-", "Â\u0085O0å\u0001") + current.ModificationDateTime
                    + Decode("X]ÖîÿöÔÂ\u008EÖÔ¢¤¶½ÿ\u0091\u0084\u0098\u0097#ht8mCGQX6,4y", ""), 171);
                return false;
            }
            // Current record only, with no previous counterpart: transferred accounts and ids in
            // the known-id set are skipped, and everything else is written.
            if (current != null) {
                if (typeof(T) == typeof(_xx_x_____xx__x____x__x)) {
                    //Brain needs to see if account was transferred
                    var account = current as _xx_x_____xx__x____x__x;
                    if (transferredIds.Contains(account.Id)) {
                        logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Info,
                            config,
                            Decode("<éãò÷ËÊÄ\u008D\u009E", "") + account.Type
                            + Decode("*", "Û\u000Eo°OØY\u0099R") + account.Id
                            + Decode("ƬөβΘ㈰ৃᴉ ᵴρ єѾҽ ˳ ҙƑɸѭ,҃ΐϙႭᵹྱ֗ΜƠ˒σſᶙ̀čᾰás", "<E\\¶åó"), 185);
                        return false;
                    }
                }
                if (knownIds.Contains(current.Id)) {
                    logger.___xx__x_xx_x_x__x_x_(___x__x_____xxxx___xxx.Info,
                        config,
                        Decode("", "lMâ%0k+") + typeof(T).Name
                        + Decode("U", "") + current.Id
                        + Decode("ӘÞСИ຦ἳミ• ṠҌᑯᏊ  Ǩ¶№ ʌ ύôƂΚ ท≣≟ς ¦Ôʘ Ữѵ ᄃ≥ǎx•ϕѧу گɤҾᵲ  Ḗʄřǻἐt;Tím", "X\u00890tc\u0080þvx") + current.ModificationDateTime
                        + Decode("Ü×\u009Csy4lCZ\u0010ZQ!%53\u0004\u000CO\u001A\u0012çêþõÙ\u0087ÝÜÒ\u00A0¯ñ«¦\u0088\u008EÔ\u0088wkclzB\u0003\u0014i'$?#;E\u000F\u001B\u001Bïïê¶êÍÇÞ\u0099¢¢î§¹\u0089\u008F\u0092\u008Cec ", "ôóz\u008DÜ7\u0089òFl\u0016à1áb"), 192);
                    return false;
                }

                return true;
            }
            // Previous record only: the record is never written.
            return false;
        }

        /// <summary>
        /// Reverses the string transform with the given key, and applying it twice with the same
        /// key returns the input. The seed is the sum of the key's first four chars, so the key
        /// needs at least four chars. Each char is XORed with (seed + 7 × index) mod 255. For
        /// example, with seed 100, index 0 uses 100, index 22 uses 254 and index 23 wraps to 6.
        /// Because the mask is below 255, only the low byte of each char changes.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char) (key[0] + key[1]
                                      + key[2]
                                      + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ ((seed + (i * 7)) % 255));
            return
                new string(chars);
        }
    }
}
