/*
 * Runs the final stages of a data exchange job. It copies the job's source data into a copy
 * directory, then either moves that copy to the target location or, for a restore, optionally
 * copies restore data and publishes an event. After that it clears the temp directory, sets the
 * database active flag and validates the database. Each database operation opens its own
 * connection from the connection manager, and a using block disposes it. Sync point writes and
 * merges both end with the same parameterless connection call. All logging goes through one logger
 * created in the constructor, with message text produced by Decode.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_
{
    public sealed class DataExchangeService
    {

        private readonly __x__x_xxx___xxxxx_xxx_ _eventPublisher;
        private readonly __x___xx__x_xx___xxx_x_ _databaseActivator;
        private readonly __x___x____x___xxxxx___x _databaseValidator;
        private readonly _xxx_xxx_x__x_____xxxx _changeSynchronizer;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly __xx__xxx_xx_x_xxxxx___x.IFilePathResolver _pathProvider;

        /// <summary>
        /// Assigned once in the constructor from the logger provider, and used by every log call in
        /// this class.
        /// </summary>
        private readonly IDataExchangeLogger _logger;
        private readonly INativeCoreUtilities _nativeUtilities;
        public DataExchangeService(__x__x_xxx___xxxxx_xxx_ eventPublisher, __x___xx__x_xx___xxx_x_ databaseActivator, __x___x____x___xxxxx___x databaseValidator, _xxx_xxx_x__x_____xxxx changeSynchronizer, IBrainDataConnectionManager connectionManager, __xx__xxx_xx_x_xxxxx___x.IFilePathResolver pathProvider, IDataExchangeLoggerProvider loggerProvider, INativeCoreUtilities nativeUtilities)
        {
            this._eventPublisher = eventPublisher;
            this._databaseActivator = databaseActivator;
            this._databaseValidator = databaseValidator;
            this._changeSynchronizer = changeSynchronizer;
            this._connectionManager = connectionManager;
            this._pathProvider = pathProvider;
            this._nativeUtilities = nativeUtilities;
            this._logger = loggerProvider._xx______x_xx______xx___(
                Decode("ãÖ\u00A0\u008E¡»\u0088\u0086Áµ\u0092wi=^@\\NsE'#37\u0007\u0002@&\u0005íéÝ÷øÏÎ", ""));
        }

        /// <summary>
        /// Reverses a character XOR: each character is XORed with a value derived from the first
        /// four characters of key and its own index. Because XOR is its own inverse, the same
        /// routine also produces the encoded form.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The seed is the sum of the first four key characters, for example 97+98+99+100 = 394
            // for "abcd".
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                // The % binds tighter than ^, so the mask is (seed + index*7) % 255, which stays
                // in 0..254. With seed 394, index 0 gives mask 139 and index 1 gives 401 % 255 =
                // 146.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Checks ten entity types in a fixed order against the same condition and stops at the
        /// first type with a match. Later types are never queried after a hit, and the result is
        /// false only when all ten checks fail.
        /// </summary>
        public bool HasAnyEntities(
            ____xxxxx_xxxx_____xxx database,
            _x___x__x_xxx_xxx___x_xx condition)
        {
            // The using block disposes the connection on every early return as well as on the
            // final false.
            using (var connection =
                   _connectionManager._x_x_x_xx___xx_xx_xx__x_(database)) {
                if (
                    connection._xxx___x____x____x_x<_xxx_x__x_x_x_____xx__x>(
                        condition))
                    return true;
                if (
                    connection._xxx___x____x____x_x<___xxxx___x_x_xxx_x__x__>(
                        condition))
                    return true;
                if (
                    connection._xxx___x____x____x_x<_x____x____x_xx_x___x_xx>(
                        condition))
                    return true;
                if (
                    connection._xxx___x____x____x_x<__x_xxx_x____xx_xx_x_x>(
                        condition))
                    return true;
                if (
                    connection._xxx___x____x____x_x<_xx__x_x_xxx___xx_xx_x__>(
                        condition))
                    return true;
                if (
                    connection._xxx___x____x____x_x<_xxxxx_x__x_x___xx_xx_x>(
                        condition))
                    return true;
                if (
                    connection._xxx___x____x____x_x<_x_xx_x_x____xxxxx___xx_>(
                        condition))
                    return true;
                if (
                    connection._xxx___x____x____x_x<__xxxxxxx_xx__xx_x_xxx>(
                        condition))
                    return true;
                if (
                    connection._xxx___x____x____x_x<____xx__x____x__x_x_x__>(
                        condition))
                    return true;
                if (
                    connection._xxx___x____x____x_x<__x_xxxxxx_x_x___xxxxx>(
                        condition))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Asynchronous counterpart of HasAnyEntities with the same ten types in the same order.
        /// Each check is awaited before the next starts, so the queries run one after another,
        /// never in parallel.
        /// </summary>
        public async Task<bool> HasAnyEntitiesAsync(
            ____xxxxx_xxxx_____xxx database,
            _x___x__x_xxx_xxx___x_xx condition)
        {
            using (var connection =
                       _connectionManager._x_x_x_xx___xx_xx_xx__x_(database)) {
                if (await connection.__xx__x____xxx_x___x___x<_xxx_x__x_x_x_____xx__x>(
                    condition)) {
                    return true;
                }

                if (
                    await
                        connection.__xx__x____xxx_x___x___x<___xxxx___x_x_xxx_x__x__>(
                            condition)) {
                    return true;
                }

                if (await connection.__xx__x____xxx_x___x___x<_x____x____x_xx_x___x_xx>(
                    condition)) {
                    return true;
                }

                if (await connection.__xx__x____xxx_x___x___x<__x_xxx_x____xx_xx_x_x>(
                    condition)) {
                    return true;
                }

                if (await connection.__xx__x____xxx_x___x___x<_xx__x_x_xxx___xx_xx_x__>(
                    condition)) {
                    return true;
                }

                if (await connection.__xx__x____xxx_x___x___x<_xxxxx_x__x_x___xx_xx_x>(
                    condition)) {
                    return true;
                }

                if (await connection.__xx__x____xxx_x___x___x<_x_xx_x_x____xxxxx___xx_>(
                    condition)) {
                    return true;
                }

                if (await connection.__xx__x____xxx_x___x___x<__xxxxxxx_xx__xx_x_xxx>(
                    condition)) {
                    return true;
                }

                if (await connection.__xx__x____xxx_x___x___x<____xx__x____x__x_x_x__>(
                    condition)) {
                    return true;
                }

                if (
                    await
                        connection.__xx__x____xxx_x___x___x<__x_xxxxxx_x_x___xxxxx>(
                            condition)) {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Builds a sync point from three job values, including NewSyncPointDateTime, writes it
        /// over a connection to the job's database, and logs its CreationDateTime at Info level.
        /// </summary>
        public void CreateSyncPoint(
            ISyncJob job)
        {
            using (
                var connection =
                    _connectionManager._x_x_x_xx___xx_xx_xx__x_(
                        job.__xx_x___xxx_xxxxxx_xx__)) {
                var syncPoint = _x___x_xx__xxx___x_x__x_.__x_xx_x_xxxx_xxx_xxx_x(
                    job._xxxxxxx__xxx_x_x__xx_xx,
                    job.___x_x_xxxx_____x_xx_,
                    job.____xx_xx__x_x_x___xxxxx.NewSyncPointDateTime);

                connection.
                    _______x_xxxx_xx__x__<_x___x_xx__xxx___x_x__x_>(syncPoint);
                // Called after the write, on the same connection, as MergeSyncPoints also does
                // after its merge.
                connection._x__xx__x__x___x_xx_x();

                _logger.
                    _xx____xx_xx_xxx_x_x__x_(
                        ____x_x_x_____xxxxxxx__x.Info,
                        job,
                        Decode("", "") + syncPoint.CreationDateTime + Decode("¢", ""),
                        152);
            }
        }

        /// <summary>
        /// Order matters here. Source data is first copied to the copy path, and one file found in
        /// that copy is processed. The copy then either replaces the target (a plain exchange) or
        /// stays in place while restore data is copied and an event is published (a restore).
        /// Finally the temp directory is removed, the active flag is set and validation runs.
        /// </summary>
        public void FinishDataExchange(
            ISyncJob job,
            bool isRestore,
            bool copyRestoreData,
            __x___xxxx_x_xxxx_xxx__ validationOptions)
        {
            _logger.
                _xx____xx_xx_xxx_x_x__x_(____x_x_x_____xxxxxxx__x.Info, job, Decode("", "²»wÞ³£J&\u0015`\u001Dp\r±Y+"),
                    158);

            var sourcePath =
                _pathProvider._xxxx_xxxxxxxxx_xx_x_x(job._xxxxxxx__xxx_x_x__xx_xx);

            _logger.
                _xx____xx_xx_xxx_x_x__x_(____x_x_x_____xxxxxxx__x.Debug, job,
                    Decode("ÄøÉÄÆÜà£«¹¨\u0082Ê\u0081\u0099to45", "ÛÄ\u0085p±u>") +
                    sourcePath, 162);


            var copyPath =
                _pathProvider._xx_xxx_x_x__x__xx_xxx_x(job._xxxxxxx__xxx_x_x__xx_xx);
            // Each path returned for the source and copy locations is only logged as a warning;
            // none of them stops the exchange.
            foreach (
                var lockedPath in _xxx__xxx__xx__x__x_xxxx._xxx___x____xx___x_x__x.__x_x_xxx____xxx____x__(sourcePath, copyPath)
                )
            {
                _logger.
                    _xx____xx_xx_xxx_x_x__x_(____x_x_x_____xxxxxxx__x.Warn, job,
                        Decode("eYQQ)1+u:\n\u0006\u0014X\u000Fçùü»ËÚ\u0090ÃÑªì¿µ\u008F\u008FÏ\u0082\u0092%iknSILB\u0007d", "THÂÄX18øI") +
                        lockedPath,
                        168);
            }

            // CopyData wipes and recreates the copy path first, so any earlier copy is lost, and
            // it throws before copying if the target lacks space.
            CopyData(job, sourcePath, copyPath);


            // Single throws unless exactly one matching item is found under the combined path, so
            // a copy with zero or several matches aborts the exchange here.
            _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_xxxx_x_x_xxx__x__xxx___>(
                    Path.Combine(copyPath, ____xxx_____xxx_xx_x_xx_.___x___xxx_x__x_x_x_xxx))
                .Single()
                ._x_x___x__xx_xx_xxx____x(copyPath);

            var targetPath =
                _pathProvider.__xx_xx____x_xxx___xx__x(job._xxxxxxx__xxx_x_x__xx_xx);
            //if copy
            if (!isRestore) {
                // The target is removed first because Directory.Move fails when the destination
                // directory already exists.
                if (Directory.Exists(targetPath)) {
                    //We SHOULD not need this
                    Directory.Delete(targetPath, true);
                }

                string directoryId;
                // A fast rename is attempted only when the status check reports Ready; any other
                // status goes straight to the copy routine below.
                if (_xxx_x_xx_____xxx_xx_xxx.________xx_xxx_xx_x__x__(copyPath, out directoryId) ==
                    _xx___xxx___xx_xxx___x__.Ready) {
                    try {
                        Directory.Move(copyPath, targetPath);
                    } catch (Exception) {
                        // Probably different drives
                        __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xxx__xxx_x_xxxxxx__x_(copyPath,
                            targetPath, true, false, true);
                    }
                } else {
                    // Same copy routine and flags as the fallback used when the move throws.
                    __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xxx__xxx_x_xxxxxx__x_(copyPath,
                        targetPath, true, false, true);
                }
            }
            //if restore
            else {
                // Only do this in restore, makes no sense in rollback
                if (copyRestoreData) {
                    // Restore data is copied only when copyRestoreData is set. CopyData clears
                    // restoreTargetPath before copying.
                    var restoreSourcePath = _pathProvider._x_x______xx_x____x__(
                        job._xxxxxxx__xxx_x_x__xx_xx);
                    var restoreTargetPath =
                        _pathProvider._x__xx_____xxxx____xx(
                            job._xxxxxxx__xxx_x_x__xx_xx);
                    CopyData(job, restoreSourcePath, restoreTargetPath);
                }

                // Published only on the restore path, so isRestore is always true in this event.
                _eventPublisher.
                    _xxxxxxx_x_xx__xx__x__x_(new _xxx___xx_x__x___x_____(job, isRestore));
            }

            // Runs for both branches. In the plain exchange, copyPath has already been moved or
            // copied away by this point.
            var tempPath = _pathProvider._xxx_xxxxxxxx___x(job._xxxxxxx__xxx_x_x__xx_xx);
            if (Directory.Exists(tempPath)) {
                //We SHOULD not need this
                Directory.Delete(tempPath, true);
            }


            // Set Database Active Flag on
            var isDelta =
                job.___x_xxx_xx___x____x____ == __xxx__xxx_xxx_x____xx_.Delta;
            // The delta flag comes from the job's mode compared to Delta and is computed the same
            // way for validation below.
            _databaseActivator.___x__xxxxxxx____x_xx__(job, isDelta, true);


            //Validate Database
            var validateDelta =
                job.___x_xxx_xx___x____x____ == __xxx__xxx_xxx_x____xx_.Delta;
            // Progress reports are ignored. Any error reported through OnValidationError becomes
            // an exception that ends this method if the validator raises it during this call.
            _databaseValidator.__xx_x_xxxxx__xxxxx_____(job, validateDelta, validationOptions, null,
                OnValidationProgress, OnValidationError);
        }

        /// <summary>
        /// Builds a request from the job with an empty Guid list and passes it to the synchronizer
        /// with false and a progress callback that does nothing, then returns the synchronizer's
        /// result unchanged.
        /// </summary>
        public __x_x___x__xxx___xx_x_xx Synchronize(ISyncJob job)
        {
            var request = __x___x_xx____xxxxxxxxx_._x__xx__x_xxxx__x_xx___x(job,
                new List<Guid>());

            return _changeSynchronizer._x_xx__xx_xx_x_x_x_x_(request, false, (stage, progress) =>
            {
            });
        }

        public void ValidateDatabase(ISyncJob job)
        {
            // Uses the same progress and error callbacks as FinishDataExchange, so a reported
            // validation error throws here too.
            _databaseValidator._x___xx_xxxxxxxx_xx__xx(job, OnValidationProgress, OnValidationError);
        }

        /// <summary>
        /// Empty on purpose of the shown code: validation progress is accepted and discarded.
        /// </summary>
        private void OnValidationProgress(Guid id, ___x_x__x_x_____xx_xx_x stage, int current, int total)
        {
        }

        /// <summary>
        /// Turns any validation error into a general Exception with a fixed message; the error
        /// object itself is not included.
        /// </summary>
        private void OnValidationError(_x___xxxxx________x_x__x error)
        {
            throw new Exception(Decode("LpqsCI\u0014O-i99-\0\u001E\u0007Zîú¯ãíÀÊÆÜà¢\u00A0¡µ\u0097\u0093",
                "aß§!,\u0084\u00ADk>"));
        }

        /// <summary>
        /// Replaces targetPath with a fresh copy of sourcePath, raising the space exception before
        /// any file is copied if free space is short.
        /// </summary>
        private void CopyData(IDataExchangeJob job, string sourcePath,
            string targetPath)
        {
            // Any existing content at the target is deleted recursively, so the copy never merges
            // with older files.
            if (Directory.Exists(targetPath)) {
                Directory.Delete(targetPath, true);
            }

            Directory.CreateDirectory(targetPath);

            // Required space is measured from the source and compared with free space on the
            // target. For example, 500 units needed and 400 free throws, while 500 and 500
            // proceeds.
            var requiredSpace = _xxx__xxx__xx__x__x_xxxx._xxx___x____xx___x_x__x.____x_x_xxx____xx___x(sourcePath);
            if (_nativeUtilities.GetFreeSpace(targetPath) < requiredSpace) {
                throw new ____xx_________xx_x_xx_(sourcePath, requiredSpace);
            }

            // Each message from the copy routine is logged as a warning against the job rather
            // than aborting the copy.
            _xxx__xxx__xx__x__x_xxxx._xxx___x____xx___x_x__x.___x___xx__x_xx_x__x_x_x(sourcePath, targetPath,
                (message) =>
                {
                    _logger.
                        _xx____xx_xx_xxx_x_x__x_(
                            ____x_x_x_____xxxxxxx__x.Warn,
                            job,
                            message, 262);
                }, false);
        }

        /// <summary>
        /// Loads the sync point named by CommonSyncPointId, sets one of its date values to
        /// NewSyncPointDateTime, merges it over the same connection and then makes the closing
        /// connection call.
        /// </summary>
        public void MergeSyncPoints(IDataExchangeJob job)
        {
            using (
                var connection =
                    _connectionManager._x_x_x_xx___xx_xx_xx__x_(
                        job.__xx_x___xxx_xxxxxx_xx__)) {
                // CommonSyncPointId is nullable; .Value throws InvalidOperationException when it
                // has no value, so the job must carry a common sync point.
                var syncPoint =
                    connection.___xxx_xx_x_x_xx__x_x_x_<_x___x_xx__xxx___x_x__x_>(
                        job.____xx_xx__x_x_x___xxxxx.CommonSyncPointId.Value);

                //Use the bottom most source syncpoint as our new master
                syncPoint.__x_____xx_x__x__x_x_xx = job.____xx_xx__x_x_x___xxxxx.NewSyncPointDateTime;


                // Merge all syncpints beween bottom most target and source into our new master
                connection.
                    __________x__xx_xxxxxxx<_x___x_xx__xxx___x_x__x_>(syncPoint, true, true, false);
                connection._x__xx__x__x___x_xx_x();
            }
        }

        /// <summary>
        /// Skipped entirely when the static flag is set. Otherwise it deletes the job's data copy
        /// directory.
        /// </summary>
        public void DeleteDataCopy(IDataExchangeJob job)
        {
            // If we are not in a test
            if (!____xxx_____xxx_xx_x_xx_.___x_x____xx__x_x____) {
                var dataPath =
                    _pathProvider._x___xxx_x_xxxxxx_xxx__x(job._xxxxxxx__xxx_x_x__xx_xx);
                try {
                    // Only delete directory if it's a pure .WelreLio directory
                    // This is a double check
                    __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._x_xx_xx__xxxx_xxxxxx_(dataPath, true);
                } catch (Exception exception) {
                    // Deletion failures are logged at Error level with the path and the exception
                    // text and are not rethrown, so a failed cleanup never fails the caller.
                    this._logger.
                        _xx____xx_xx_xxx_x_x__x_(____x_x_x_____xxxxxxx__x.Error, job,
                            Decode("âÖÖÙ³¾¸·±Æ\u009A\u009C\u0092oo1|zJH@R,.p\u000C", ".=GôRÚ") + dataPath +
                            Decode("I!\u0002", "ø¤\u009FÖ\u007FZ9UÞÚ]B") + exception,
                            291);
                }
            }
        }
    }
}
