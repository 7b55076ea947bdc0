/*
 * Runs one data exchange job for a brain and an accessor, and separately exports a brain's content
 * and access entries to a file, reporting progress to the UI in both cases. The exchange method
 * either reuses a supplied access with a new transport, or builds an access from the entry list
 * and records any access entries the repository does not yet hold. It can then post-process the
 * changed item ids and copy stored sync files into the brain's folder. On every outcome, its
 * finally block clears the job's sync data unless a runtime flag is set, and posts a Done status.
 * Importer stage callbacks go through OnAdviceProgress, which maps each stage to its own band of
 * the overall percentage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AccessEntry = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx___x_x_x_____xxx_x;
using AdviceResult = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx;
using AdviceStage = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x;
using BrainAccess = WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x;
using ClientState = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__xxxx______xxx_x____;
using ConfigFiles = WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.__xx__x_x_x_x____x___x;
using ConfigKind = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x;
using EventHub = WelreLio._x_x___xxx_xx___xxx__x_._xx_____x__xx____x__x__;
using ExchangeJob = WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.__x_xxxxxxx____xx_x__x_x;
using ExchangeProcess = WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.__xxxxx_x_xx_xx__xxx____;
using ExportDescriptor = WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.____x_xx__xxxx_xx_xx_;
using FileKinds = WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_;
using LogCategory = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x;
using Logging = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using ResultTask = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx>>;
using RuntimeFlags = WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.__x_x_x________xxx_xxxx_;
using StatusInfo = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_;
using StatusKind = WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_;
using StatusState = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_;
using StoredAccess = WelreLio.___x__xx_xxx__x__xx_xx_._xxx_x_xx_x________xx_.___x__xx__xx______xx__x_;
using Texts = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__;
using Transport = WelreLio._x_x___xxx_xx___xxx__x_.__x___xxx_x______xxxxxx_;
namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    /// <summary>
    /// Holds only injected collaborators and no per-job state, so jobs share nothing beyond these
    /// services and the static logger.
    /// </summary>
    public class _xx_x_x_x__x___x_x__x_x
    {
        private readonly WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ISyncDataStore _syncDataStore;
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly IFileSystemEventProcessor _fileSystemEventProcessor;
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._xx_____x_x_xxxx_x__xx__ _uiService;
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.BrainDataImporter _exchangeProcessor;
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.___xx_x_xxxxx_x_x_x_x _exporter;
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.__xx_xx_xx__x_xxxx_x____ _jobRecorder;
        private readonly WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x.IClientDataConnectionManager _connectionManager;
        private readonly IClientLogic _clientLogic;
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._x_x__xx_xx_xxxx_xxx_xxx _contentProcessor;
        /// <summary>
        /// Opens disposable sessions for a given access. Both the post-processing loop and the
        /// export step open one and call it once after their work and before disposal.
        /// </summary>
        private readonly _x___xxx_____xxx_xx__x_ _sessionFactory;
        /// <summary>
        /// Not injected directly: it is obtained once from the logger provider in the constructor
        /// and then shared by every job this instance runs.
        /// </summary>
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.IDataExchangeLogger _exchangeLogger;
        private readonly WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x._xxx___x_x___xxx___x_x _accessRepository;
        public _xx_x_x_x__x___x_x__x_x(WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ISyncDataStore syncDataStore, WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.IBrainFilePathResolverFactory filePathResolverFactory, IFileSystemEventProcessor fileSystemEventProcessor, WelreLio._x_x___xxx_xx___xxx__x_._xx_____x_x_xxxx_x__xx__ uiService, WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.BrainDataImporter exchangeProcessor, WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.___xx_x_xxxxx_x_x_x_x exporter, WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.__xx_xx_xx__x_xxxx_x____ jobRecorder, WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x.IClientDataConnectionManager connectionManager, IClientLogic clientLogic, WelreLio._x_x___xxx_xx___xxx__x_._x_x__xx_xx_xxxx_xxx_xxx contentProcessor, _x___xxx_____xxx_xx__x_ sessionFactory, WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.IDataExchangeLoggerProvider exchangeLoggerProvider, WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x._xxx___x_x___xxx___x_x accessRepository)
        {
            _syncDataStore = syncDataStore;
            _filePathResolverFactory = filePathResolverFactory;
            _fileSystemEventProcessor = fileSystemEventProcessor;
            _uiService = uiService;
            _exchangeProcessor = exchangeProcessor;
            _exporter = exporter;
            _jobRecorder = jobRecorder;
            _connectionManager = connectionManager;
            _clientLogic = clientLogic;
            _contentProcessor = contentProcessor;
            _sessionFactory = sessionFactory;
            _accessRepository = accessRepository;
            // The provider is asked for a logger under a fixed name, so all exchange log entries
            // from this class go to the same logger.
            _exchangeLogger = exchangeLoggerProvider.__xxx___x__x_x_xx____x(DecodeString("¦\u0091dJ}wtJ\u0005qU)\" !r6\u0019\u0014\n6ëýûéÖìÈÇÑ·¸", "²Züè0\u000Fl'ý\rÕpÄ"));
        }
        /// <summary>
        /// Each character is XORed with a mask that grows by 7 per position, taken modulo 255. The
        /// mask is based on a seed formed from the first four key characters. For example, with a
        /// seed of 10 the character at index 2 is XORed with (10 + 14) % 255 = 24.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The four characters are added as integers and then cast to char, so the seed wraps
            // at 16 bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            // The % operator binds tighter than ^, so the modulo applies to the mask before the
            // XOR.
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        /// <summary>
        /// Returns a task-style result holding the AdviceResult items the importer reports through
        /// its callbacks. Any exception is caught and turned into a failure result. When
        /// existingAccess has no value, accesses must hold exactly one entry for accessorId;
        /// otherwise Single throws and the catch path logs it and shows an error. The progress
        /// callback is used only while changed items are being post-processed.
        /// </summary>
        public ResultTask _x_x__xx_xx_xxx_____xx_x(Guid jobId, Guid brainId, Guid accessorId, string accessToken, BrainAccess? existingAccess, IEnumerable<AccessEntry> accesses, bool processChanges, int warningCount, CancellationToken? cancellationToken, Action<string, int> progress)
        {
            try
            {
                // Captured so the elapsed time of the whole job can be logged on success.
                var started = DateTime.Now;
                BrainAccess access;
                if (existingAccess.HasValue)
                {
                    access = existingAccess.Value;
                }
                else
                {
                    // Throws when there are no entries or several entries for this accessor.
                    // Because this succeeds, accesses is known to be non-empty when First() is
                    // called below.
                    var accessType = accesses.Single(entry => entry.AccessorId == accessorId).AccessType;
                    // A fresh access uses brainId both as a Guid and as its string form.
                    access = new BrainAccess(accessorId, accessToken, brainId, brainId.ToString(), accessType, true);
                }
                var job = new ExchangeJob(jobId, accessorId, accessToken, brainId, access);
                // Only assigned in the existing-access branch. The event further down that
                // receives it is raised only in that same branch, so it is never null there.
                Transport transport = null;
                ExchangeProcess process;
                // Filled by the delegates handed to the importer, so it holds whatever results the
                // importer reported before it returned.
                List<AdviceResult> results = new List<AdviceResult>();
                // The disposable scope covers only the exchange itself. It is released before
                // post-processing and before sync files are written into the brain folder.
                using (_fileSystemEventProcessor.__x_xx_x___x_x_x_xxxx_xx(new Tuple<Guid, Guid>(access.___xx_xxxxx__x_x__xxxx_, access.__x_xxx__x_x_x_____x___)))
                {
                    if (existingAccess.HasValue)
                    {
                        // Reusing an access means the exchange runs over a transport created for
                        // the brain. The job is recorded with both flags set to true.
                        transport = Transport._x_xx___xxxxxxxx__xxxxxx(brainId);
                        _jobRecorder.__xxx__xxxx_x_xx_x_x_x(job, true, true);
                        process = _exchangeProcessor._xx____x___xxxx__x__x_x(job, false, transport, cancellationToken, OnAdviceProgress, delegate (AdviceResult result) {
                            results.Add(result);
                        });
                    }
                    else
                    {
                        // A new access is recorded with both flags false, and client logic
                        // receives the job before the exchange starts.
                        _jobRecorder.__xxx__xxxx_x_xx_x_x_x(job, false, false);
                        _clientLogic.__x_xx___x_xxx___x__x_xx(job);
                        _exchangeLogger.___x_x_x_____xx___x_xxxx(LogCategory.Info, job, DecodeString("\0>$;\u0017\u0018\u0016\u001E¡Æêá½æÙÓÐ®", "ñ/3ôq"), 107);
                        // Runs without a transport. The second importer call then runs directly
                        // after it, using the same progress handler and result collector.
                        process = _exchangeProcessor._xx____x___xxxx__x__x_x(job, false, null, cancellationToken, OnAdviceProgress, delegate (AdviceResult result) {
                            results.Add(result);
                        });
                        _exchangeProcessor.__xx_xx_x__x__x__x___x__(job, OnAdviceProgress, delegate (AdviceResult result) {
                            results.Add(result);
                        });
                        using (var connection = _connectionManager.__xxx___xx_xxx___x__x__x())
                        {
                            // Stored accesses are loaded once, by the first entry's BrainId,
                            // before any inserts.
                            List<StoredAccess> storedAccesses = _accessRepository.__x___xxx_x_x___xxx___x(accesses.First().BrainId);
                            // Only entries with no stored record matching both BrainId and
                            // AccessorId are inserted. Because the stored list is read once before
                            // the loop, two identical entries in accesses both pass this filter.
                            foreach (AccessEntry entry in accesses.Where(delegate (AccessEntry candidate) {
                                return storedAccesses.Count(stored => stored.__xxx__xxxxx__x___x____x == candidate.BrainId && stored._xxxx__xx___x__xxx__xxx == candidate.AccessorId) == 0;
                            }))
                            {
                                // Each inserted record gets a newly generated Guid as its
                                // identifier.
                                connection._xx_x_x_______x_x____x(new StoredAccess
                                {
                                    _x_xxxx_xxx___x_x____x_x = Guid.NewGuid(),
                                    __xxx__xxxxx__x___x____x = entry.BrainId,
                                    _xxxx__xx___x__xxx__xxx = entry.AccessorId,
                                    _x__x__x__x__xx_x____xx = entry.AccessType
                                });
                            }
                            // Called once, after all inserts and while the connection is still
                            // open.
                            connection.__x_x_x_x_xx_xx___xx_xx();
                        }
                    }
                }

                // When processChanges is false, no items are post-processed and no sync files are
                // copied, but client state, events and the final status still run.
                if (processChanges)
                {
                    string dataFile;
                    string indexFile;
                    // A session is opened only when the exchange reported at least one changed
                    // item id.
                    if (process._x_x__x___xxx_xx_xx__xxx.Count > 0)
                    {
                        using (var session = _sessionFactory._xx___xx__xx_x__xx_x_x_x(access))
                        {
                            for (int i = 0; i < process._x_x__x___xxx_xx_xx__xxx.Count; i++)
                            {
                                // Checked before each item. A cancellation ends up in the catch
                                // block, which returns a failure result without logging or showing
                                // an error.
                                cancellationToken?.ThrowIfCancellationRequested();
                                Guid itemId = process._x_x__x___xxx_xx_xx__xxx[i];
                                // Reports on items 0, 100, 200 and so on, so the first item always
                                // produces a progress message.
                                if (i % 100 == 0)
                                {
                                    string message = Texts.GetText(DecodeString("", "wõ{é5"), new[] { i.ToString(DecodeString("1¶", "Äâµ\"á")), process._x_x__x___xxx_xx_xx__xxx.Count.ToString(DecodeString("ú\u008B", "Ü4àÂO")) });
                                    // Maps the loop into roughly 81–98 percent. For example, i =
                                    // 50 of 200 gives 81 + (int)(18 × 50 / 200 = 4.5) = 85.
                                    // Because i stays below Count, the value never reaches 99.
                                    int percent = 81 + (int)(18f * i / process._x_x__x___xxx_xx_xx__xxx.Count);
                                    progress(message, percent);
                                    _exchangeLogger.___x_x_x_____xx___x_xxxx(LogCategory.Info, job, DecodeString("MoBL@R,.p>=\n\u0002IZ", "") + i + DecodeString("\u0096\u0092ä", "") + process._x_x__x___xxx_xx_xx__xxx.Count + DecodeString("b", "\u0008éP\n\u009AÝº\nè"), 150);
                                }
                                _contentProcessor._x__xx___xx_x_x_x_x_xx_(session, itemId, false);
                            }
                            session.______x__x_x__xxxxx();
                        }
                    }
                    // The two target paths are built from the brain folder resolved for this
                    // access, even when the store holds neither file.
                    string brainFolder = _filePathResolverFactory._x______xx__x_xxxx__xxx_(access);
                    dataFile = Path.Combine(brainFolder, ConfigFiles._xxxxx_xxxx__xx__x_x_x);
                    indexFile = Path.Combine(brainFolder, ConfigFiles.___xx___xx___xxx_x_xx_x);
                    // Each of the two sync files is written to its path only if the store reports
                    // it exists for this job under the Sync kind.
                    if (_syncDataStore._xxx____x__x___x_xxx_xxx(jobId, ConfigKind.Sync, ConfigFiles._xxxxx_xxxx__xx__x_x_x))
                    {
                        _syncDataStore._x_xx_x__xxxx__xxx__xx(jobId, ConfigKind.Sync, ConfigFiles._xxxxx_xxxx__xx__x_x_x, dataFile);
                    }
                    if (_syncDataStore._xxx____x__x___x_xxx_xxx(jobId, ConfigKind.Sync, ConfigFiles.___xx___xx___xxx_x_xx_x))
                    {
                        _syncDataStore._x_xx_x__xxxx__xxx__xx(jobId, ConfigKind.Sync, ConfigFiles.___xx___xx___xxx_x_xx_x, indexFile);
                    }
                }

                // Client state is set back to Idle for this brain and accessor after the work, and
                // only on the success path.
                _clientLogic.__x_xx__x_x__x_x__x_x_x_();
                _clientLogic.____x__xxx_x__xxx___xx(brainId, accessorId, ClientState.Idle);
                // A new access raises the event carrying the accessor and brain ids. A reused
                // access raises the event carrying its transport.
                if (!existingAccess.HasValue)
                {
                    EventHub._xxx_xx__xx_xxxx_x__x_xx(new WelreLio._x_x___xxx_xx___xxx__x_.__x_x___x_xx____x_xxx_x(accessorId, brainId, false));
                }
                else
                {
                    EventHub._xxxxxxx___xx__x_x__x___(new WelreLio._x_x___xxx_xx___xxx__x_._x________xxx_____x_x_x_(transport));
                }
                Logger.__xxx_xxx_x_xxxxx_xx__xx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("ºme{jHBJ\u0015u.:>*+F$\u001AA¢", "@\u00AD¨fúL©²") + (DateTime.Now - started), Array.Empty<object>()), 182);
                // A warning dialog appears only for a positive count, with the count formatted
                // into its message.
                if (warningCount > 0)
                {
                    _uiService._x______xx_xxx_x__x(Texts.GetText(DecodeString("", ""), 0, false), string.Format(Texts.GetText(DecodeString("\"\u001F\tïõú»ÕÎÚÞÊË\u008E¬°\u0094\u0090\u0099\u0098\u0096\u0090ciUoVHS_S \"')", "4ªß¬\u000ERWIÀf"), 1, false), warningCount));
                }
                return ResultTask._x____x_xx_xxx_x__xx__xx(results);
            }
            catch (Exception ex)
            {
                // Cancellation is swallowed silently. Every other exception is logged and shown to
                // the user with its message appended.
                if (!(ex is OperationCanceledException))
                {
                    Logger.________x_xxx___x__xxxxx(Logging._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("", "UM~A½_\\È²"), new object[] { ex }), 192);
                    _uiService._x______xx_xxx_x__x(Texts.GetText(DecodeString("ô©»½«\u0094É«\u0087\u008EkyVpAKARh*>==", "òµ3áidy\u008Fäç`é³"), 0, false), Texts.GetText(DecodeString("\u0099º®\u008A\u009E\u0087ÔG{bxlpBVB1-,\"8\0", ""), 0, false) + DecodeString("«¢", "¯6@{ZçÓ+\u0017Ðfv") + ex.Message);
                }
                // The failure result carries a null list of strings.
                return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<ResultTask>.__xx_x____xx___xx_x__xx_(default(List<string>));
            }
            finally
            {
                // Runs after success, failure and cancellation alike. The job's sync data is
                // cleared unless the runtime flag is set.
                if (!RuntimeFlags._xx____x_xxxxxxx_xxx_x__) _syncDataStore._____xx_xx___xxxxxx_x__(jobId);
                // The Done status is tagged with jobId so the UI can match it to this job.
                StatusInfo status = StatusInfo._x_x____x_xx___x___x___x("", StatusState.Done, StatusKind.None);
                status._xx___xx__xxx__xx___x_x = jobId;
                _uiService._xx_____xx__xx_xx__xxxxx(status);
            }
        }
        /// <summary>
        /// Exports in a fixed order: content processing in a session, then the descriptor, then the
        /// access entries, then the exporter, and finally the file write. When status is null, a
        /// Running progress status is created from the access. There is no catch, so exceptions
        /// reach the caller and the status is left at its last reported value.
        /// </summary>
        public void _______x_x_xxx_x__x__x_x(BrainAccess access, string outputFile, bool skipStoredAccesses, StatusInfo status)
        {
            if (status == null) status = StatusInfo._x__xxx_x__xx_x__xx__x__(Texts.GetText(DecodeString("", ""), 0, false), access.__x_xxx__x_x_x_____x___, access.___xx_xxxxx__x_x__xxxx_, StatusState.Running, StatusKind.Progress);
            _uiService._xx_____xx__xx_xx__xxxxx(status);

            ExportDescriptor descriptor;
            using (var session = _sessionFactory._xx___xx__xx_x__xx_x_x_x(access))
            {
                // The content processor runs inside its own session, and the session call follows
                // before disposal, before the descriptor is built.
                _contentProcessor._x__xxxxxx__x_x_x___xx_(session);
                session.______x__x_x__xxxxx();
            }
            descriptor = ExportDescriptor._xxx__xxx__x_x__x_x_x_x(access);
            List<AccessEntry> accessEntries = new List<AccessEntry>();
            // When skipStoredAccesses is true, the exporter receives an empty list instead of the
            // repository's entries.
            if (!skipStoredAccesses)
            {
                foreach (AccessEntry entry in _accessRepository.__x___xxx_x_x___xxx___x(descriptor.__x_xxx___xxx__x________))
                {
                    accessEntries.Add(entry);
                }
            }
            // The exporter's double percentage is truncated when stored, so 42.9 is shown as 42.
            _exporter._xx_xxxxxx__xx_x_xxxx___(descriptor, accessEntries, false, delegate (string message, double percent) {
                status._xxxxxxxx_xxx_x_xx_xx_x = message;
                status.__x____xx_xx_xx_____x_xx = (int)percent;
                _uiService._xx_____xx__xx_xx__xxxxx(status);
            });
            status._xxxxxxxx_xxx_x_xx_xx_x = Texts.GetText(DecodeString("", ""), 0, false);
            // Fixed at 95 once the exporter returns, before the output file is written.
            status.__x____xx_xx_xx_____x_xx = 95;
            _uiService._xx_____xx__xx_xx__xxxxx(status);
            // Any existing output file is deleted first, so the store writes to a fresh path.
            if (File.Exists(outputFile)) File.Delete(outputFile);

            _syncDataStore._xx_x_xxx_x_xxxxx_x_xxx(descriptor.___x__x_____xx_xxx_xxxxx, ConfigKind.Export, FileKinds.__x____x_x______xx, outputFile);
            // The descriptor's sync data is cleared only after the export file has been written
            // from it.
            _syncDataStore._____xx_xx___xxxxxx_x__(descriptor.___x__x_____xx_xxx_xxxxx);
            status._xxxxxxxx_xxx_x_xx_xx_x = Texts.GetText(DecodeString("\u000C('1\u0017\u0018]<èææåõÁÏ", "\u0004á·«+"), 0, false);
            status.__x____xx_xx_xx_____x_xx = 100;
            // Completed marks the export's end. This differs from the exchange method, which posts
            // a separate Done status.
            status.____xxxxxxx_xxx__x__x___ = StatusState.Completed;
            _uiService._xx_____xx__xx_xx__xxxxx(status);
        }
        /// <summary>
        /// Each stage owns a fixed band of the overall percentage: 0–15, 15–30, 30–45, 45–55,
        /// 55–65, 65–85 and 85–100, in declaration order. An unlisted stage leaves both bounds at 0
        /// and reports 0.
        /// </summary>
        private void OnAdviceProgress(Guid jobId, AdviceStage stage, int total, int done)
        {
            StatusInfo status = StatusInfo._x_x____x_xx___x___x___x("", StatusState.Running, StatusKind.Progress);
            status._xx___xx__xxx__xx___x_x = jobId;
            int from = 0;
            int to = 0;
            if (stage == AdviceStage.Preparing)
            {
                status._xxxxxxxx_xxx_x_xx_xx_x = DecodeString("\u0002+\u000F\u0004\u000B\u0006\u000Fêäö¸ÞÒÙÕØª¤µ¹ªÅ¾\u0096\u0099m{td", "");
                from = 0;
                to = 15;
            }
            else if (stage == AdviceStage.Comparing)
            {
                status._xxxxxxxx_xxx_x_xx_xx_x = DecodeString("", "");
                from = 15;
                to = 30;
            }
            else if (stage == AdviceStage.Reading)
            {
                status._xxxxxxxx_xxx_x_xx_xx_x = DecodeString("¤\u0089litklOCS\u001B\u0016!?\"9\r\u0018\0", "he\u007F§øl-");
                from = 30;
                to = 45;
            }
            else if (stage == AdviceStage.Uploading)
            {
                status._xxxxxxxx_xxx_x_xx_xx_x = DecodeString("Qz`uxWX[W'g\u000B#9\r\u001E\u0002", "-`T\u001F\u0099");
                from = 45;
                to = 55;
            }
            else if (stage == AdviceStage.Downloading)
            {
                status._xxxxxxxx_xxx_x_xx_xx_x = DecodeString("³\u0098\u009E\u009Bet}|rD\nxVK#?::\u000EI9\u0003\u001Bèÿ", "ÉÆÓ\u007FT");
                from = 55;
                to = 65;
            }
            else if (stage == AdviceStage.Merging)
            {
                status._xxxxxxxx_xxx_x_xx_xx_x = DecodeString("", "wu)]BÅïT·¨]å");
                from = 65;
                to = 85;
            }
            else if (stage == AdviceStage.Finishing)
            {
                status._xxxxxxxx_xxx_x_xx_xx_x = DecodeString("¢\u008BnkjenMEU\u0019\t):0.\r\u000B\u001DX6òèùè", "Ü\u001AÉ2äp\u008D¦Q[");
                from = 85;
                to = 100;
            }
            // Float division means a total of 0 raises no exception; the ratio becomes NaN or
            // infinity before the int casts. For example, Merging with done 5 of total 10 gives
            // ratio 0.5, an overall value of 65 + 10 = 75 and a stage value of 50.
            float ratio = (float)done / (float)total;
            float span = (float)(to - from) * ratio;
            status.__x____xx_xx_xx_____x_xx = from + (int)span;
            status.__xxxx_x__x_x_x____x_x_ = StatusKind.Progress;
            status.__xxxxxxxx__x____xx___xx = (int)(ratio * 100f);
            _uiService._xx_____xx__xx_xx__xxxxx(status);
        }
        /// <summary>
        /// Initialised once for the class with a fixed name. It handles the elapsed-time log and
        /// the error log, separately from the per-job exchange logger.
        /// </summary>
        private static readonly Logging.ILogger Logger = Logging._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(DecodeString("\u000C7\u0003/\u0006\u001Aëç¾ÔòÌÉÝÎï\u009D¼³¯\u00AD\u0086\u0082\u0096s|JnmKYF", ""));
    }
}
