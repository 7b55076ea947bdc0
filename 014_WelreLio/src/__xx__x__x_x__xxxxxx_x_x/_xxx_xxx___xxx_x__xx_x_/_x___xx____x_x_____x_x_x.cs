/*
 * Coordinates one data-exchange job between a per-brain connection and the sync data store.
 * Lookups open a connection for the given brain and probe ten entity types in a fixed order,
 * stopping at the first hit. The main import method checks the staged data and logs any problems,
 * then copies each named stream into a store target through ImportStream. It then hands the job to
 * the importer and finally to the sync runner, passing OnProgress and OnError as callbacks. Sync
 * points are written or updated through a connection, and every log text is produced by
 * DecodeString at run time.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using WelreLio.____x___xx____x__xx_x___;
    using WelreLio.__x_xxx___xxxxx__;
    using WelreLio.__x_xxx___xxxxx__.Contracts;
    using WelreLio.__xx__x__x_x__xxxxxx_x_x.______x___x__x_________;
    using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
    using WelreLio.__xxx_xxxxx_xxxx__xxx_;
    using WelreLio.__xxx_xxxxx_xxxx__xxx_.Contracts;

    public sealed class _x___xx____x_x_____x_x_x
    {
        DateTime _lastCheckTime = DateTime.MinValue;
        long _lastCheckedValue = -1;
        long _sizeLimit = 500000000000L;
        long _checkInterval = 5000;
        readonly _x__xxxx_x__xxx___x__x_x _summaryProvider;
        readonly __x_x_x_xxxxx_xx_x_xx_x_ _eventPublisher;
        readonly __x_xxxx_x_______x__xxx _importer;
        readonly IDataExchangeLogger _logger;
        readonly IBrainDataConnectionManager _connectionManager;
        readonly ISyncDataStore _syncDataStore;
        readonly INativeCoreUtilities _nativeUtilities;
        readonly __x_xx_xxxx_xx_______ _syncRunner;
        readonly __x__xx____xx_xxxx__xx_x _helper;

        /// <summary>
        /// Only stores the injected collaborators; no connection or stream is opened until a method
        /// needs one.
        /// </summary>
        public _x___xx____x_x_____x_x_x(
            __x_x_x_xxxxx_xx_x_xx_x_ eventPublisher,
            __x_xxxx_x_______x__xxx importer,
            __x_xx_xxxx_xx_______ syncRunner,
            _x__xxxx_x__xxx___x__x_x summaryProvider,
            IBrainDataConnectionManager connectionManager,
            ISyncDataStore syncDataStore,
            IDataExchangeLoggerProvider loggerProvider,
            INativeCoreUtilities nativeUtilities,
            __x__xx____xx_xxxx__xx_x helper)
        {
            _eventPublisher = eventPublisher;
            _importer = importer;
            _syncRunner = syncRunner;
            _summaryProvider = summaryProvider;
            _connectionManager = connectionManager;
            _syncDataStore = syncDataStore;
            _nativeUtilities = nativeUtilities;
            _helper = helper;
            // The logger is created once per instance under a name decoded at run time and shared
            // by every method for its job-scoped messages.
            _logger = loggerProvider.__x___xx_xxx_xx_xx_x__xx(DecodeString("µ\u0080\u008A´\u008Fde}4bG]S\u0013\0*&8%\u001F\r\u001D\u001Dííô¶ÌßÃ×÷\u00AD®¹´", "¦à9!G\u001D\u0018´"));
        }

        /// <summary>
        /// Probes the ten entity types one after another and returns true at the first type that
        /// reports the id, so later types are not queried once one matches. The using block
        /// disposes the connection on every return path, early ones included.
        /// </summary>
        public bool _xx_x_xxxxxxx_xx____x___(
            _xxx____xx_____xx___x_ brain,
            __xxxxx_xxx___xx__x_x_xx entityId)
        {
            using (__x_xx_xx_xxxxxx__xx___ connection = _connectionManager.__x_x____x_x_x_____x_(brain))
            {
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    _____xxxxx______xx_x___>(entityId))
                {
                    return true;
                }
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    __x_xx_xx__xx__x_x_xxx>(entityId))
                {
                    return true;
                }
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    _x_x_xxx_xxx___x____xxxx>(entityId))
                {
                    return true;
                }
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    _xxx____xxx_xxxxxx_xxx_>(entityId))
                {
                    return true;
                }
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    _xx_xx_____xxxxx___xx__x>(entityId))
                {
                    return true;
                }
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    _x_x_x___xxxx_x_x_x__xx_>(entityId))
                {
                    return true;
                }
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    ___xx____xxxxxxxx___>(entityId))
                {
                    return true;
                }
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    __xx_x__xx_____xx_xx__x_>(entityId))
                {
                    return true;
                }
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    ___x___x__x__xxx__x_x_x_>(entityId))
                {
                    return true;
                }
                if (connection._xx___xxx_xx_x_xxxxx____<__x_xxxxx____xxxx_x_xx_.
                    _xx_xx__xxx___xxxx_x_x_x>(entityId))
                {
                    return true;
                }

                // Reached only when none of the ten checks matched the id.
                return false;
            }
        }

        /// <summary>
        /// Same order and early exit as the synchronous lookup, but each check is awaited before
        /// the next one starts, so at most one query is outstanding at a time and the connection
        /// stays open until the last await finishes.
        /// </summary>
        public async Task<bool> _xx__x___xx______xx__x(
            _xxx____xx_____xx___x_ brain,
            __xxxxx_xxx___xx__x_x_xx entityId)
        {
            using (__x_xx_xx_xxxxxx__xx___ connection =
                _connectionManager.
                    __x_x____x_x_x_____x_(brain))
            {
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>(entityId))
                {
                    return true;
                }
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx>(entityId))
                {
                    return true;
                }
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>(entityId))
                {
                    return true;
                }
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_>(entityId))
                {
                    return true;
                }
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x>(entityId))
                {
                    return true;
                }
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_._x_x_x___xxxx_x_x_x__xx_>(entityId))
                {
                    return true;
                }
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_.___xx____xxxxxxxx___>(entityId))
                {
                    return true;
                }
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_.__xx_x__xx_____xx_xx__x_>(entityId))
                {
                    return true;
                }
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_.___x___x__x__xxx__x_x_x_>(entityId))
                {
                    return true;
                }
                if (await connection._xx__x___xx__xxx_xxxxxxx<
                    __x_xxxxx____xxxx_x_xx_._xx_xx__xxx___xxxx_x_x_x>(entityId))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Builds a sync point from the job's identifiers and new sync-point time, stores it, then
        /// makes the second connection call. Any exception from these steps is caught and written
        /// as a warning, so the caller gets no signal that it failed.
        /// </summary>
        public void _x___xxxxxx_x_x_x_x_x___(ISyncJob job)
        {
            using (__x_xx_xx_xxxxxx__xx___ connection =
                _connectionManager.
                    __x_x____x_x_x_____x_(job._____x__xxx__x_x_____xx))
            {
                try
                {
                    // The third argument is the job's NewSyncPointDateTime, and the success
                    // message below reports the sync point's CreationDateTime.
                    __x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_ syncPoint =
                        __x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_.
                            _x_x__x_xxxxx__xxx_xx___(job._xxxx_x_x_x_x__xxxxx__x_,
                                job.___xxx____xx_xxxxx_xxx,
                                job.__xxxx_x_x_____xx_xx__x_.NewSyncPointDateTime);

                    connection.__x__x_x__x_x__xxxx__<__x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_>(syncPoint);
                    // Runs after the store call and before the success log, so the Info line is
                    // written only when both connection calls return without throwing.
                    connection._x_xx_x_x_x_x_x__x_x_x_x();
                    
                    _logger.___x_____xxxxxx__xx__xx(
                        __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Info,
                        job,
                        DecodeString("öÎ¦«¥½»Æ\u0083\u0091\u008C#yhv|\u0006][R,=p\u007F", "\u009F\u0015*Ö<´¯?%©") + $"{syncPoint.CreationDateTime}" + DecodeString("¢", ""));
                }
                catch (Exception)
                {
                    _logger.___x_____xxxxxx__xx__xx(
                        __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Warn,
                        job,
                        DecodeString("", "\u007FP°O\u0005") + 
                        $"{job._xxxx_x_x_x_x__xxxxx__x_}" + 
                        DecodeString("", "óÅ\u0002\u000BV÷Eü")
                    );                    
                }
            }
        }

        /// <summary>
        /// Runs the import phase of a job in a fixed order: check the staged stream, copy the
        /// streams, call a store method for the job, run the importer, then start the sync runner.
        /// The import target depends on isFullSync, and only a full sync can add the attachment
        /// stream and publish the event.
        /// </summary>
        public void ____xx_x__x__x_x__xxxxxx(
            ISyncJob job,
            bool isFullSync,
            bool includeAttachments,
            __x_x_x_xx_x_xxxx___x_x options)
        {
            _logger.___x_____xxxxxx__xx__xx(__x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Info,
                job,
                DecodeString("y)-,=4\n\u000CR\u001Fïõ®ùóÍÍ\u0091ÈÞ²¥§", "\u008Dz.\u0004`¼Z")
            );

            try
            {
                // Opens the staged stream read-only and passes it, together with a second value
                // from the store, to a checker that yields problem strings, one warning per
                // string.
                using (Stream stream = _syncDataStore.__x_____xxxx___x__xxxx_(
                    job._xxxx_x_x_x_x__xxxxx__x_,
                    __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x._xx____xxxx_x____x_xx_x,
                    _x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x_x__xxx_x_xx_x__xxx__,
                    FileAccess.Read))
                {
                    foreach (string problem in __xxx_xxxxx_xxxx__xxx_._xx_x_xxx__xxxxxxx___xx.__x_x___x____x__x__xxx_(
                        stream,
                        _syncDataStore.________x___xx_xxx_x__())
                        )
                    {
                        _logger.___x_____xxxxxx__xx__xx(
                            __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Warn,
                            job,
                            DecodeString("\u001B\u0013\u000B\u0007\u001F\u000Bá«ôðÌÂ\u008EÅÝ·¢ñ±¬Æ\u0099\u009B\u0094#f~vx\u0006Y[\u001B'1$%?\u0006\u0018IZ",
                                "£}\u0015$\"\u009Cª") + problem
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or checking the stream is logged as a warning, and the
                // import below still runs.
                _logger.___x_____xxxxxx__xx__xx(
                    __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Warn,
                    job,
                    DecodeString("", "6pG\u0089'") + $"{ex}");
            }

            _logger.___x_____xxxxxx__xx__xx(
                __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Info,
                job,
                DecodeString("ÊÈÝÕØ©\u00A0¾°", "\\~ðÓfd"));

            // The non-full case copies the same named stream as the full case, but into a
            // different store target.
            if (isFullSync == false)
            {
                ImportStream(job,
                    _x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x_x__xxx_x_xx_x__xxx__,
                    __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.___x_xx_x_x_x_____x___x);
            }
            else
            {
                ImportStream(job,
                    _x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x_x__xxx_x_xx_x__xxx__,
                    __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.__x________x___x_xx____);

                // Attachments are copied only when both isFullSync and includeAttachments are
                // true, and before the event is published.
                if (includeAttachments)
                {
                    ImportStream(job,
                        _x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x__x__x____x_x___xxx,
                        __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.___xx___xx___xx__xx__x_);
                }

                // The event carries the job and isFullSync, which is always true in this branch.
                _eventPublisher._xxx_xx__x______xxx__xxx(
                    new __xxx_x___x___xxx__xx___(job, isFullSync));
            }

            _logger.___x_____xxxxxx__xx__xx(
                __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Info,
                job,
                DecodeString("¼\u0081\u009Frhb~pB\u000CUU3h?$2\u0007\u000E\u0001\nééé", ""));

            // Called with the job's id after every ImportStream call has returned and before the
            // importer runs.
            _syncDataStore.__xxx_____xxxx_xx__x(job._xxxx_x_x_x_x__xxxxx__x_);

            bool wasDelta = job._x__x_xxx_______x_______ == __x_xxxxx____xxxx_x_xx_._x__x_xxx___xxx____x_x.Delta;

            _logger.___x_____xxxxxx__xx__xx(
                __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Info,
                job,
                DecodeString("GlJOVI2!!1", "\u009B«?\u00901Íò¼òBZ\u0018V"));

            // The job's kind is read before this call and again after it, and only the second
            // reading goes to the sync runner.
            _importer._xx_x__xxx_____x__xx____(job, wasDelta, true);

            bool isDelta = job._x__x_xxx_______x_______ == __x_xxxxx____xxxx_x_xx_._x__x_xxx___xxx____x_x.Delta;

            _logger.___x_____xxxxxx__xx__xx(
                __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Info,
                job,
                DecodeString("bR_!5s.\u000EH\u0006\u001B\rëùæ·\u0080íÁ×èºº´âÿ", "½\u00ADýÆ")
                + $"{job._x__x_xxx_______x_______}"
                + DecodeString("\u0084ØÚÖµ«ª\u0085®\u008C\u0089\u0094\u008BsCkyyWC^VL|m", "ïM,;\u008BÜ¸B\u001A(Å") + $"{isDelta}"
            );

            // Passes null in the fourth argument. OnProgress ignores every report, and OnError
            // throws, so an error reported by the runner surfaces as an exception from this method
            // when the runner invokes it.
            _syncRunner._xx___xxxxxx_xxx_xx_x___(job,
                isDelta,
                options,
                null,
                OnProgress,
                OnError
            );
        }

        /// <summary>
        /// Wraps the job in a record with an empty Guid list and asks the summary provider for a
        /// summary, passing false and a callback that discards every progress message.
        /// </summary>
        public _xxxx__x___x___xx__xx _x_x_xx____x_________x(ISyncJob job)
        {
            ___xxx_______xx_x_xxxxxx record =
                ___xxx_______xx_x_xxxxxx.___x_x_xxxxx_xxx____xx__
                (job, new System.Collections.Generic.List<Guid>());

            return _summaryProvider._x_xx_x_xxxx__x___xxx_x_(record, false, (message, progress) => {});
        }

        /// <summary>
        /// Hands the job to the sync runner with the same progress and error callbacks as the
        /// import path, so a reported error also becomes an exception here.
        /// </summary>
        public void ___xx_x__x_xx_xx_xx_x_xx(ISyncJob job)
        {
            _syncRunner._x_x__x___x__x_xxx___x(
                job, OnProgress, OnError);
        }

        /// <summary>
        /// Derives a seed from the first four characters of the key and XORs each text character
        /// with a mask taken from the seed and the position. Because the mask never depends on the
        /// text, running the output through again with the same key restores the input.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            char seed;

            {
                // The four characters add up as an int, and the cast to char keeps the low 16
                // bits; a sum of 70000 becomes 70000 - 65536 = 4464.
                char sum = (char)(
                    key[0] +
                    key[1] +
                    key[2] +
                    key[3]
                );
            
                seed = sum;
            }

            {
                char[] chars =
                    text.ToCharArray();
            
                for (int i = 0; i < chars.Length; i++)
                {
                    // The mask is (seed + 7i) mod 255, so it stays in 0..254. With a seed of 300,
                    // index 0 gets 300 % 255 = 45 and index 2 gets 314 % 255 = 59.
                    chars[i] =
                    (char)(chars[i] ^ ((seed + (i * 7)) % 255));
                }
            
                return new string(chars);   
            }   
        }

        /// <summary>
        /// Ignores every progress report; it is passed so the runner has a callback to invoke.
        /// </summary>
        void OnProgress(
            Guid id,
            __x_xxxxx____xxxx_x_xx_._x___xxx_x__x_xx_x___x__ status,
            int current,
            int total)
        {

        }

        /// <summary>
        /// Turns any error the runner reports into an exception with a fixed decoded message; the
        /// error object itself is not included.
        /// </summary>
        void OnError(__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___ error)
        {
            throw new Exception(DecodeString("", "\u0087d*Å¾$0Û"));
        }

        /// <summary>
        /// Makes two passes over the same named stream. The first counts its entries and records
        /// the count for the target. The second splits the stream into lines and output streams
        /// owned by that target. The stopwatch covers both passes, so the closing log reports their
        /// total time.
        /// </summary>
        void ImportStream(
            IDataExchangeJob job,
            string streamName,
            __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x target)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            long count = 0;

            try
            {
                using (Stream stream = _syncDataStore.__x_____xxxx___x__xxxx_(
                    job._xxxx_x_x_x_x__xxxxx__x_,
                    __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x._xx____xxxx_x____x_xx_x,
                    streamName, FileAccess.Read))
                {
                    // If opening or counting throws, the exception is logged and count stays 0,
                    // and that 0 is still recorded and logged below.
                    count = __xxx_xxxxx_xxxx__xxx_._xx_x_xxx__xxxxxxx___xx._x__x_xxx_xx__x___xxx__(stream);
                }
            }
            catch (Exception ex)
            {
                _logger.___x_____xxxxxx__xx__xx(
                    __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Warn,
                    job,
                    DecodeString("", "") + $"{ex}");
            }

            // Records the count from the first pass against the target before any lines are
            // written, even when the count is 0 after a failure.
            _syncDataStore.__xx_x___x__x_xx____x_x_(
                job._xxxx_x_x_x_x__xxxxx__x_, target, count);

            // N0 prints the count with group separators and no decimals, for example 1234567
            // becomes 1,234,567 under a culture that uses commas; the c format prints elapsed time
            // as hh:mm:ss with a fraction, such as 00:00:02.5000000.
            _logger.___x_____xxxxxx__xx__xx(
                __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Info,
                job,
                DecodeString("", "1Ò\u000FÌÑ'") + $"{count:N0}" + 
                DecodeString("", "") + $"{stopwatch.Elapsed:c}");

            // The stream is opened a second time because the first pass read it through and
            // disposed it. Unlike the first open, this one has no catch, so a failure here
            // propagates to the caller.
            using (Stream source = _syncDataStore.__x_____xxxx___x__xxxx_(
                job._xxxx_x_x_x_x__xxxxx__x_,
                __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x._xx____xxxx_x____x_xx_x,
                streamName, FileAccess.Read))
            {
                // Wraps the source in a BufferedStream with a 10000-byte buffer; disposing the
                // outer using closes both streams.
                using (Stream buffered = new BufferedStream(source, 10000))
                {
                    // The splitter gets four callbacks. One stores each line under the job and
                    // target, one opens a named output stream, one answers every name-and-time
                    // query with false, and one forwards its messages to the log at Info.
                    __xxx_xxxxx_xxxx__xxx_._xx_x_xxx__xxxxxxx___xx._x__x_xxxx_xxxx_xxx__x__(
                        buffered,
                        line =>
                        {
                            _syncDataStore.____xxxx___x___xx_xx(
                                job._xxxx_x_x_x_x__xxxxx__x_, 
                                target,
                                line);
                        },
                        name =>
                        {
                            try
                            {
                                // Each output stream is opened for writing under the same job and
                                // target and wrapped in its own 10000-byte buffer.
                                return new
                                    BufferedStream(_syncDataStore.__x_____xxxx___x__xxxx_(
                                            job._xxxx_x_x_x_x__xxxxx__x_,
                                            target,
                                            name,
                                            FileAccess.Write),
                                        10000);
                            }
                            catch (Exception)
                            {
                                _logger.___x_____xxxxxx__xx__xx(
                                    __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Error,
                                    job,
                                    DecodeString("]C@\\RZe8<z\u0006\r\u001BV\u000Eðù÷øÍ\u0087ÈÚÎã½£±«\u008F\u0083\u0093Ûwe1~vJH\u0014", "íøù:ÅIì") + name);

                                // After logging the name that failed, the original exception is
                                // rethrown with its stack trace, which stops the split and leaves
                                // ImportStream.
                                throw;
                            }
                        },
                        (name, modified) => { return false; },
                        message =>
                        {
                            _logger.___x_____xxxxxx__xx__xx(
                                __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Info,
                                job,
                                message);
                        });
                }
            }

            // Written only if the second pass returns without throwing, and reports the time since
            // the stopwatch started, count phase included.
            _logger.___x_____xxxxxx__xx__xx(
                __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Info,
                job,
                DecodeString("«\u009D\u0095jyy}{\u0006XZK#*;>0\u0002BS?íéÿåøÀ\u008BÇ×°¦\u00AD¾ü\u0097\u0083\u009C\u009D:'", 
                    " 9¶Ýô\u0007ë\u0006") + $"{stopwatch.Elapsed:c}");
        }

        /// <summary>
        /// Loads the job's common sync point, sets its time to the job's new sync-point time, saves
        /// it with the flags true and false, then makes the same second connection call as the
        /// sync-point creation method. CommonSyncPointId is read through Value, so it must hold a
        /// value or an InvalidOperationException is thrown before anything is saved.
        /// </summary>
        public void _x____x_xx___xxx_____xx_(IDataExchangeJob job)
        {
            using (__x_xx_xx_xxxxxx__xx___ connection = 
                _connectionManager.
                __x_x____x_x_x_____x_(job._____x__xxx__x_x_____xx))
            {
                __x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_ syncPoint =
                    connection._xx_x___x__xx_x_xxxx_x_<__x_xxxxx____xxxx_x_xx_.
                        _xx_xx__xxx_xx_____xx_>(
                            job.__xxxx_x_x_____xx_xx__x_.
                            CommonSyncPointId.Value);

                syncPoint.__x_x_x__x_xx__xxxxxx_x = job.__xxxx_x_x_____xx_xx__x_.NewSyncPointDateTime;
                connection._x_xxxxx___x___x_xxxxx_<__x_xxxxx____xxxx_x_xx_.
                    _xx_xx__xxx_xx_____xx_>(
                        syncPoint, true, false);
                connection._x_xx_x_x_x_x_x__x_x_x_x();
            }
        }

        public void __xx_x___x_xxx______x__(IDataExchangeJob job)
        {
            // Runs the store call only while this static flag is false; otherwise the method does
            // nothing.
            if (____x_x_x_x_____x_xxxxx_.__x__x_xx_x_xx_xxx_x_xx_ == false)
            {
                try
                {
                    _syncDataStore._x_x____xxxxxxx__x_x__x(
                        job._xxxx_x_x_x_x__xxxxx__x_);
                }
                catch (Exception ex)
                {
                    // Failures are logged at Error level with the job's id and the exception text,
                    // and are not rethrown, so the caller cannot tell whether the store call
                    // succeeded.
                    _logger.___x_____xxxxxx__xx__xx(
                        __x_xxxxx____xxxx_x_xx_.___xx___xx__x_x____x_x_.Error,
                        job,
                        DecodeString("", "") + $"{job._xxxx_x_x_x_x__xxxxx__x_}" + 
                        DecodeString("\u00ADÍÞ", "\u0087À¼ëN\"ì7\u009B±Çi") + $"{ex}");
                }
            }
        }
    }
}
