/*
 * Runs two sync jobs for a brain: the first public method receives an exchange, adds missing
 * access records, post-processes received files and copies two brain files out of the sync data
 * store; the second sends a brain and writes an upload package to a given file path. Both report
 * through the shared status notifier, the first through ReportProgress, which maps each stage onto
 * a fixed percent band. String literals pass through Decode, a character-wise XOR routine.
 * Whatever the outcome, the receive method ends by publishing a hidden stopped status for its job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
using WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___;
using WelreLio.___x___________xx_x_xx.__xx__x_xxx__x____x_x_;
using WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x;

namespace WelreLio.___x___________xx_x_xx
{
    public class _xx__xxx____x_xxxxx_x_x_
    {
        /// <summary>
        /// Holds per-job sync data; the receive method reads brain files from it and clears the
        /// job's entry in its finally block, and the send method writes the upload package through
        /// it.
        /// </summary>
        private readonly ISyncDataStore _syncDataStore;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly IFileSystemEventProcessor _fileSystemEventProcessor;
        /// <summary>
        /// Shared sink for every status object this class publishes, including the per-stage
        /// progress built in ReportProgress.
        /// </summary>
        private readonly _x_xxxxxx_x__xx_x__x___x _statusNotifier;
        private readonly _xxx_xx_xxxx_xxx_xx__xx _exchangeReceiver;
        private readonly _xxx_x__x_xxx____x_x_xx _exchangeSender;
        private readonly ___xx_xxx______xx__x_x__ _jobPreparer;
        private readonly IClientDataConnectionManager _connectionManager;
        private readonly IClientLogic _clientLogic;
        /// <summary>
        /// Used with a connection from the brain connection factory: once per received file in the
        /// receive method, and once before sending in the send method.
        /// </summary>
        private readonly ___xx_x______x_xx___xx_x _brainStore;
        private readonly _x_x__xx__xx_xxxxxx__x_ _brainConnectionFactory;
        private readonly IDataExchangeLogger _exchangeLogger;
        /// <summary>
        /// Source of existing access records, queried by brain id to find which accessors still
        /// need a record and, in the send method, to supply the accessor list.
        /// </summary>
        private readonly __xxx_xx______xxxxx_ _accessRepository;

        public _xx__xxx____x_xxxxx_x_x_(
            ISyncDataStore _____xx__x___xxxxxxxxxx,
            IBrainFilePathResolverFactory _x_x___xx____x__x__x_x_x,
            IFileSystemEventProcessor __xxx__x__xx_x_x__xx__xx,
            _x_xxxxxx_x__xx_x__x___x ___x__xx_x__xxxx___x__x_,
            _xxx_xx_xxxx_xxx_xx__xx __xxx_x__xxxx_x____xx___,
            _xxx_x__x_xxx____x_x_xx _xxx___xxx___xxx_x_x___x,
            ___xx_xxx______xx__x_x__ _x___x__xxxx__x__xx_x__x,
            IClientDataConnectionManager ____x____x__xxxx__xxx__x,
            IClientLogic _xxx___x_xxxx_____xxx_x_,
            ___xx_x______x_xx___xx_x __x____xxxx__x__x_xxx_,
            _x_x__xx__xx_xxxxxx__x_ ____x__x____xx___x_x____,
            IDataExchangeLoggerProvider __x____x_x_xx_x_x___xx,
            __xxx_xx______xxxxx_ ____xxxxx__xxx_x_xxx___x)
        {
            _syncDataStore = _____xx__x___xxxxxxxxxx;
            _pathResolverFactory = _x_x___xx____x__x__x_x_x;
            _fileSystemEventProcessor = __xxx__x__xx_x_x__xx__xx;
            _statusNotifier = ___x__xx_x__xxxx___x__x_;
            _exchangeReceiver = __xxx_x__xxxx_x____xx___;
            _exchangeSender = _xxx___xxx___xxx_x_x___x;
            _jobPreparer = _x___x__xxxx__x__xx_x__x;
            _connectionManager = ____x____x__xxxx__xxx__x;
            _clientLogic = _xxx___x_xxxx_____xxx_x_;
            _brainStore = __x____xxxx__x__x_xxx_;
            _brainConnectionFactory = ____x__x____xx___x_x____;
            _accessRepository = ____xxxxx__xxx_x_xxx___x;

            // The logger comes from the provider rather than being injected directly, so this
            // field is the only one not assigned from a constructor argument.
            _exchangeLogger = __x____x_x_xx_x_x___xx.____xxx__xxx_x_x_xx___x_(Decode("³Ckpas€U!'5§µµ", "R`=bÔ"));
        }

        /// <summary>
        /// Returns a result wrapping the items collected from the receiver callbacks, or a failure
        /// result with a null list when any step throws, including cancellation.
        /// </summary>
        public _xxxx_xx_x_xxxx_xx_xx<List<_xxx___x____x_>> _xxx_x__x_x_x____x__x_x_(Guid ______x_____xxx______x, Guid _x_x_x_x_x_x_____x_x__x_, Guid ___xxxx_____xx_x_x__xx_,
            string ___x___x_____xx__xxx__x_,
            _x_x_x_____xxxxxxxxx__xx? __xx_xxxxx_xx____xxx_x,
            IEnumerable<_x_xxx_xx_x___xx___xx_x_> __x____xx__x___x______,
            bool __xx_xx__xxxx_xxx__x_x__,
            int _x___x___xxx_x_xx_x_xxxx,
            CancellationToken? __xx___xxx__xx_x_xxxx_x,
            Action<string, int> __x________xxxx__xxx_x_)
        {
            try
            {
                // Start time, used only for the elapsed-time log entry after the work completes.
                var till = DateTime.Now;
                _x_x_x_____xxxxxxxxx__xx brainPermission;
                _x_x_____x______x_x___xx job;
                _xxx_x_xx____x_xxxxx_x_x exchangeState;
                _xxx_xx____x____x___x jobResult;

                // A supplied permission selects the first branch below, which also creates an
                // exchange state; otherwise a permission is built from the accessor list and the
                // fuller receive path runs.
                if (__xx_xxxxx_xx____xxx_x.HasValue)
                {
                    brainPermission = __xx_xxxxx_xx____xxx_x.Value;
                }
                else
                {
                    // Single throws unless exactly one accessor matches the given accessor id;
                    // that exception is caught below and turned into a failure result.
                    var accessType = __x____xx__x___x______.Single(_ => _.AccessorId == ___xxxx_____xx_x_x__xx_).AccessType;

                    brainPermission = new _x_x_x_____xxxxxxxxx__xx(___xxxx_____xx_x_x__xx_, ___x___x_____xx__xxx__x_,
                        _x_x_x_x_x_x_____x_x__x_, _x_x_x_x_x_x_____x_x__x_.ToString(), accessType, true);
                }
                job = new _x_x_____x______x_x___xx(______x_____xxx______x, ___xxxx_____xx_x_x__xx_,
                    ___x___x_____xx__xxx__x_, _x_x_x_x_x_x_____x_x__x_, brainPermission);

                // Stays null in the second branch; it is read again at the end, where only the
                // first branch passes it on.
                exchangeState = null;
                var list = new List<_xxx___x____x_>();

                // The disposable scope from the file-system event processor, keyed by two
                // identifiers taken from the permission, covers only the receive steps; it is
                // disposed before the optional file post-processing starts.
                using (_fileSystemEventProcessor.__x_xx__x__x_x__x_x_xxx(new Tuple<Guid, Guid>(brainPermission._x__x_x__x__xx___xx_x_, brainPermission._xx___x_xx____x___)))
                {
                    if (__xx_xxxxx_xx____xxx_x.HasValue)
                    {
                        // The exchange state is created from the same identifier that was passed
                        // as the permission's third constructor argument in the other branch.
                        exchangeState = _xxx_x_xx____x_xxxxx_x_x._xxxx_xx_xxxxx__x_xx_xx_(_x_x_x_x_x_x_____x_x__x_);
                        _jobPreparer._xx________x_x_x_x_xxx_x(job, true, true);
                        // Each item the receiver reports is appended to the list that becomes the
                        // method's return value.
                        jobResult = _exchangeReceiver._x_xx___x__x___x_x__xxxx(job, false, exchangeState, __xx___xxx__xx_x_xxxx_x, ReportProgress,
                            p =>
                            {
                                list.Add(p);
                            });
                    }
                    else
                    {
                        // The two flags passed here are false, against true in the branch above.
                        _jobPreparer._xx________x_x_x_x_xxx_x(job, false, false);

                        _clientLogic.__x_____xxxx_x__xxxxx__x(job);

                        _exchangeLogger.__xxxxxx_x_xxxx____x___x(___x_xxx____x___xxx__xx._x_x__xx_x_xxxxxxx_x__x, job, Decode("", ""), 97);

                        // Unlike the branch above, no exchange state is passed, and a second
                        // receiver call follows that appends to the same list.
                        jobResult = _exchangeReceiver._x_xx___x__x___x_x__xxxx(job, false, null, __xx___xxx__xx_x_xxxx_x, ReportProgress,
                            p =>
                            {
                                list.Add(p);
                            });

                        _exchangeReceiver.____xxxx_xx_x_xx_xx___xx(job, ReportProgress,
                            p =>
                            {
                                list.Add(p);
                            });

                        #region  UpdateBrainHandler
                        using (var connection = _connectionManager.___xxx__xx_____________x())
                        {
                            // Records are fetched only for the first accessor's brain id, so First
                            // throws on an empty accessor list, which is caught below.
                            var accessRecords = _accessRepository.____xxx__xx__x_x_____(__x____xx__x___x______.First().BrainId);
                            // Keeps each accessor whose brain id and accessor id pair has no
                            // matching record; duplicates in the input yield duplicate new
                            // records.
                            var missing =
                                from accessor in __x____xx__x___x______
                                where accessRecords.Count(
                                record =>
                                    record.___xx_xx__xx___xx_xxx_ == accessor.BrainId
                                    && record.___x_x__x_x_____x__xxx_ == accessor.AccessorId
                                ) == 0 select accessor;

                            foreach (var accessor in missing)
                            {
                                // Each new record gets a fresh id and copies the accessor's brain
                                // id, accessor id and access type.
                                connection._xx___x__x__xx_xxxx_x__x(new ____x_x_xx__x_xxxx_x__x_
                                {
                                    ___x____xx_____x__xx_xxx = Guid.NewGuid(),
                                    ___xx_xx__xx___xx_xxx_ = accessor.BrainId,
                                    ___x_x__x_x_____x__xxx_ = accessor.AccessorId,
                                    _xxxx__xxx__xxx_____x__x = accessor.AccessType
                                });
                            }

                            // Called once after all records are added through this connection.
                            connection.__xx_xxx_x_xxxx_x__xxxxx();
                        }
                        #endregion
                    }
                }

                // The flag turns on post-processing of received files and the copy of the two
                // brain files into the brain folder.
                if (__xx_xx__xxxx_xxx__x_x__)
                {
                    if (jobResult._xxx__x__x_x___x_xxxxxx.Count > 0)
                    {
                        using (var connection = _brainConnectionFactory.__x__xx_xxx_______x___(brainPermission))
                        {
                            // Cancellation is checked before every file, so a request stops the
                            // loop between files and the catch block treats it as cancellation
                            // without notifying.
                            for (int i = 0; i < jobResult._xxx__x__x_x___x_xxxxxx.Count; i++)
                            {
                                if (__xx___xxx__xx_x_xxxx_x != null)
                                    __xx___xxx__xx_x_xxxx_x.Value.ThrowIfCancellationRequested();

                                var fileId = jobResult._xxx__x__x_x___x_xxxxxx[i];

                                // Progress is reported every 100 files, starting with the first (i
                                // = 0).
                                if (i % 100 == 0)
                                {
                                    var message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "¾\u001Fþõ´á×ÝâD§AÌ"), new string[] { i.ToString(Decode("&_", "çBþ?\u008C\\²5Æ9¼Ì1")), jobResult._xxx__x__x_x___x_xxxxxx.Count.ToString(Decode("¥Â", "")) });
                                    // Maps the loop position onto 81 to 98 percent; for example i
                                    // = 500 of 1000 gives 81 + (int)(18 * 0.5) = 90.
                                    var percent = 81 + (int)(18f * i / jobResult._xxx__x__x_x___x_xxxxxx.Count);
                                    __x________xxxx__xxx_x_(message, percent);
                                    var logMessage = Decode("ÞâýÁÓÇÛÛã£²·±ÜÍ", "") + i + Decode("DDR", "w¼Ëds") + jobResult._xxx__x__x_x___x_xxxxxx.Count + Decode("N", "¹iuÇ\u0086Ö");
                                    _exchangeLogger.__xxxxxx_x_xxxx____x___x(___x_xxx____x___xxx__xx._x_x__xx_x_xxxxxxx_x__x, job, logMessage, 140);
                                }

                                _brainStore._x__x___xx___xxx______x_(connection, fileId, false);
                            }

                            // Called once after every file id has been handled on this connection.
                            connection.__x_xxxxx_x__x_xx__x___x();
                        }
                    }

                    // Both target paths sit in the folder resolved for this permission, under the
                    // two file-name constants also used as keys in the store.
                    var brainFolder = _pathResolverFactory.___x_xx__x_____xx__x____(brainPermission);
                    var idFilePath = Path.Combine(brainFolder, _xxxx__xx_xxx_xx_xx___.__x____x_xxx_x__x_x__x);
                    var relationsFilePath = Path.Combine(brainFolder, _xxxx__xx_xxx_xx_xx___.__x_xx___xxx___xxx____x);

                    // Each file is copied to its path only if the store reports an entry for it,
                    // so a missing entry is skipped without error.
                    if (_syncDataStore.___xxx_xx__xx_x_xxxxx_x_(______x_____xxx______x, _x__x__x_xx___xxx_x_____.BrainFiles, _xxxx__xx_xxx_xx_xx___.__x____x_xxx_x__x_x__x))
                    {
                        _syncDataStore.___xx____xx_x_x____x_x__(______x_____xxx______x, _x__x__x_xx___xxx_x_____.BrainFiles, _xxxx__xx_xxx_xx_xx___.__x____x_xxx_x__x_x__x, idFilePath);
                    }

                    if (_syncDataStore.___xxx_xx__xx_x_xxxxx_x_(______x_____xxx______x, _x__x__x_xx___xxx_x_____.BrainFiles, _xxxx__xx_xxx_xx_xx___.__x_xx___xxx___xxx____x))
                    {
                        _syncDataStore.___xx____xx_x_x____x_x__(______x_____xxx______x, _x__x__x_xx___xxx_x_____.BrainFiles, _xxxx__xx_xxx_xx_xx___.__x_xx___xxx___xxx____x, relationsFilePath);
                    }
                }

                _clientLogic._xx_xxx___x_x_____xx__x_();

                _clientLogic._xxx____xx__xx_x___x_x_x(_x_x_x_x_x_x_____x_x__x_, ___xxxx_____xx_x_x__xx_, __xx____xxxxxxx___xxxxx.______xxx____x_x__x_xxxx_x_);

                // A supplied permission publishes an event carrying the exchange state; otherwise
                // the event carries the accessor and the identifier used for the permission.
                if (!__xx_xxxxx_xx____xxx_x.HasValue)
                {
                    __xx__xx_x_xxx_x_x_x_xx._xxxxxx___xxx____xxx_x_(new ___xx___xxxx_x_x_xxxxx_(___xxxx_____xx_x_x__xx_, _x_x_x_x_x_x_____x_x__x_, false));
                }
                else
                {
                    __xx__xx_x_xxx_x_x_x_xx._x_x__x___x___xxxxxxx__(new _x_xxxx__xxx__xxx_______(exchangeState));
                }

                Logger._x_xxx______x_xx___x__x(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("", "cböì\u001D\u0003S,") + (DateTime.Now - till)), 172);

                // An extra notification is shown only for a positive count; the count is formatted
                // into the localized message text.
                if (_x___x___xxx_x_xx_x_xxxx > 0)
                {
                    _statusNotifier.___xx_x_xxx_____xxx____x(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("9\u001A\u000Eêþç´èÅßÙÏ°\u0083³½¯\u0095\u009E\u009D\u009DjnvXTSOVT./?,,", ""), 0, false),
                        string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("·k}{iV\u0007yZN*>'\u0012\0\u000C \u0004\rìêüüÄæÚÁÝ\u00A0¢¼½±\u0092\u009E", ")Ò\u0018êµ\u00A0Î§T>Ò"), 1, false), _x___x___xxx_x_xx_x_xxxx));
                }

                return _xxxx_xx_x_xxxx_xx_xx<List<_xxx___x____x_>>.___x______xx___x_x_____x(list);
            }
            catch (Exception exception)
            {
                // Cancellation skips logging and the error notification but still returns the same
                // failure result.
                if (!(exception is OperationCanceledException))
                {
                    Logger._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Decode("oI[Z69=4\u000CI\u000BG\u0003", "0½Cø\u008AG\n"), exception), 182);

                    // The shown text is a localized message followed by the exception message.
                    _statusNotifier.___xx_x_xxx_____xxx____x(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("JgawmR\u0003qI0&\"\u00137\u0004\0\u001C\u001DÕáûúø", ""), 0, false),
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0089VG\u008F×ÛïÁß¶ÑÕÓåØÕdSpó", "8[0\u001Bø\u001BÛ"), 0, false) + Decode("q\u0088", "DO\u0012ÕS6\u0003") + exception.Message);
                }

                return __xxx_xxxx_____xxx_xxxx_<_xxxx_xx_x_xxxx_xx_xx<List<_xxx___x____x_>>>._xx__x__x_xx___x_x____xx((List<string>)null);
            }
            finally
            {
                // The job's sync data is cleared unless the static flag is set, and this happens
                // on success, failure and cancellation alike.
                if (!______xxx____xx_x__._xx_x__x___xxx_x__xx_)
                    _syncDataStore._xxxxxxx_xxx_xxx__x___x(______x_____xxx______x);

                // The final status has an empty message, the stopped state and hidden visibility,
                // and is tagged with the job id so it replaces that job's progress display.
                var status = ____xxxxxxxxx_x_xx___xxx.___x____xxx_x__x__x_xx__("", ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Stopped, __xx_x_x_x_xxxxxx_x_x_x.Hidden);
                status.__x___x__xxxxx_xxx__x___ = ______x_____xxx______x;
                _statusNotifier._xx____x____xx_xx___x__x(status);
            }
        }

        /// <summary>
        /// When no status object is given, one is created as visible and in progress; the same
        /// object is then updated and published at each step until it is marked completed.
        /// </summary>
        public void _xx_____x__x____xxxxx__(_x_x_x_____xxxxxxxxx__xx ___xx___x_xx_xxxxxxxx, string __x_x____xxxx__xx_x___xx, bool ____xx___xx___xx__xxx_x, ____xxxxxxxxx_x_xx___xxx _xx_x__x_x__x______x_)
        {
            if (_xx_x__x_x__x______x_ == null)
            {
                _xx_x__x_x__x______x_ = ____xxxxxxxxx_x_xx___xxx.__x______x______x______x(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("–Â{¨lŸ…G¾zZìŒ¨öœÖte`G¯|?ó‡Éd¡¸{ _ ", ""), 0, false),
                    ___xx___x_xx_xxxxxxxx._xx___x_xx____x___,
                    ___xx___x_xx_xxxxxxxx._x__x_x__x__xx___xx_x_,
                    ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.InProgress,
                    __xx_x_x_x_xxxxxx_x_x_x.Visible);
            }

            _statusNotifier._xx____x____xx_xx___x__x(_xx_x__x_x__x______x_);

            // The brain store step runs on its own connection, finished and disposed before the
            // send job is built.
            using (var connection = _brainConnectionFactory.__x__xx_xxx_______x___(___xx___x_xx_xxxxxxxx))
            {
                _brainStore.___x_x___xx_x_x___xx(connection);

                connection.__x_xxxxx_x__x_xx__x___x();
            }

            var job = _xxxxxxx_xx_x_x_xxxx__xx.___x_xxxxxxx__xx____xxxx(___xx___x_xx_xxxxxxxx);

            var accessors = new List<_x_xxx_xx_x___xx___xx_x_>();

            // When the flag is false, the accessor list is filled from the repository records for
            // the job's brain, each converted by an explicit cast; otherwise an empty list is
            // sent.
            if (!____xx___xx___xx__xxx_x)
            {
                foreach (var record in _accessRepository.____xxx__xx__x_x_____(job.__x___xxxx_xx______x_xx))
                {
                    accessors.Add((_x_xxx_xx_x___xx___xx_x_)record);
                }
            }

            // The sender's progress callback writes its message and percent, truncated from double
            // to int, into the shared status and republishes it.
            _exchangeSender.____x_x__xx_xx__x__x(job, accessors, false, (string message, double percent) =>
            {
                _xx_x__x_x__x______x_._____xxx___xx__x_xxx_xx = message;
                _xx_x__x_x__x______x_._x_xxx__x__xxxx__xxx_xxx = (int)percent;
                _statusNotifier._xx____x____xx_xx___x__x(_xx_x__x_x__x______x_);
            });

            _xx_x__x_x__x______x_._____xxx___xx__x_xxx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÀÁ", "D«\u0087f¼a7±"), 0, false);
            // Fixed at 95 after sending; only the final step below moves it to 100.
            _xx_x__x_x__x______x_._x_xxx__x__xxxx__xxx_xxx = 95;
            _statusNotifier._xx____x____xx_xx___x__x(_xx_x__x_x__x______x_);

            // Any file already at the target path is removed before the package is written there.
            if (File.Exists(__x_x____xxxx__xx_x___xx))
            {
                File.Delete(__x_x____xxxx__xx_x___xx);
            }

            _syncDataStore._x__x_xxx__x__x___xx_(job.___xxx_____x_xx_x_xxx__x, _x__x__x_xx___xxx_x_____.UploadPackage, ___xxxxx___xx____xxxx_x_._x___xxx____x___x_x_xx_, __x_x____xxxx__xx_x___xx);

            // The job's sync data is cleared once the package has been written.
            _syncDataStore._xxxxxxx_xxx_xxx__x___x(job.___xxx_____x_xx_x_xxx__x);

            _xx_x__x_x__x______x_._____xxx___xx__x_xxx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÀÁ", ""), 0, false);
            _xx_x__x_x__x______x_._x_xxx__x__xxxx__xxx_xxx = 100;

            _xx_x__x_x__x______x_.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Completed;
            _statusNotifier._xx____x____xx_xx___x__x(_xx_x__x_x__x______x_);
        }

        /// <summary>
        /// Symmetric XOR: the same key turns plain text into encoded text and back; the key needs
        /// at least four characters because the first four are read.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, wrapped to 16 bits by the char
            // cast.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var result = text.ToCharArray();
            // Modulo binds tighter than XOR, so each character is XORed with (seed + 7i) mod 255;
            // for example seed 100 at i = 2 gives mask 114.
            for (int i = 0; i < result.Length; i++)
                result[i] = (char)(result[i] ^ (seed + i * 7) % 0xff);
            return new string(result);
        }

        /// <summary>
        /// Publishes an in-progress status whose percent lies in a band fixed by the stage and
        /// whose second counter is the plain completion percent of that stage.
        /// </summary>
        private void ReportProgress(Guid jobId, ___x__xxxx_x__x___x_____ stage, int total, int done)
        {
            var status = ____xxxxxxxxx_x_xx___xxx.___x____xxx_x__x__x_xx__("", ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.InProgress, __xx_x_x_x_xxxxxx_x_x_x.Visible);
            status.__x___x__xxxxx_xxx__x___ = jobId;
            var from = 0;
            var to = 0;
            // The bands run from 0 to 15, 15 to 30, 30 to 45, 45 to 55, 55 to 65, 65 to 85 and 85
            // to 100; a stage not listed keeps both bounds at 0.
            if (stage == ___x__xxxx_x__x___x_____.Init)
            {
                status._____xxx___xx__x_xxx_xx = Decode("V\u007F{xGZC^P\"l\u0012.\u0015\t\u000C\u001E\u0010áåæ¹òÂÍÚÎ§¹", "¬Õ½ÅÆÌn\r\u0015\u009C");
                from = 0;
                to = 15;
            }
            else if (stage == ___x__xxxx_x__x___x_____.WrittingProgress)
            {
                status._____xxx___xx__x_xxx_xx = Decode("m6$1<\u0013\u0014\u0007\u001B\u001B£ÆøöôÕ", "");
                from = 15;
                to = 30;
            }
            else if (stage == ___x__xxxx_x__x___x_____.Zipping)
            {
                status._____xxx___xx__x_xxx_xx = Decode("þÇÓ\u00A0¯¢«¶\u0088\u008AÔ¯ked\u007FwR^", "");
                from = 30;
                to = 45;
            }
            else if (stage == ___x__xxxx_x__x___x_____.Metrics)
            {
                status._____xxx___xx__x_xxx_xx = Decode("ÏÔÂ×Þ±º¹¹¹Å©\u0085\u009Fl}c", "+Á7{:à\u0080\u008D}");
                from = 45;
                to = 55;
            }
            else if (stage == ___x__xxxx_x__x___x_____.Uploading)
            {
                status._____xxx___xx__x_xxx_xx = Decode("]ftALCDW++s\u0013\u000F\u001C\n\u0004\u0013åç²ÐÔÂÃÆ", "°i®D4ú]üE");
                from = 55;
                to = 65;
            }
            else if (stage == ___x__xxxx_x__x___x_____.Finishing)
            {
                status._____xxx___xx__x_xxx_xx = Decode("ûÀÖ£¢½¦µ\u008D\u008DÑ¹tsovtNO_L\u001F\0$8>\u0011", "À5·ýtZQ\tê\\");
                from = 65;
                to = 85;
            }
            else if (stage == ___x__xxxx_x__x___x_____.Finished)
            {
                status._____xxx___xx__x_xxx_xx = Decode("", "ó÷ú");
                from = 85;
                to = 100;
            }
            // Float division, so the fraction is not truncated to 0 for partial progress.
            var fraction = (float)done / (float)total;
            var span = (to - from) * fraction;
            // For example, Zipping with done 5 of total 10 gives 30 + (int)(15 * 0.5) = 37.
            status._x_xxx__x__xxxx__xxx_xxx = from + (int)span;

            status.______x_xxx____xx____xxx = __xx_x_x_x_xxxxxx_x_x_x.Visible;
            // Second counter: done 5 of total 10 gives 50, independent of the stage band.
            status.__x_xx_xxx__xxxxx_xx____ = (int)(fraction * 100);

            _statusNotifier._xx____x____xx_xx___x__x(status);
        }

        /// <summary>
        /// One static logger shared by all instances, used for the elapsed-time entry and for
        /// unexpected exceptions in the receive method.
        /// </summary>
        static readonly ILogger Logger = _xx___x_xx__x___x_x_x_x.GetLogger(Decode("¯koSj~OC\u001Ax. 59*K9\0\u001FóÁâæòÖß÷Á°¨¼¡", ""));
    }
}
