/*
 * Removes one brain's local data and database rows under an operation lock, and builds the
 * combined list of local and remote brains for an account. The removal reports its stages through
 * a single progress object whose percentage climbs from 1 to 100. It clears per-folder native
 * state, deletes database rows over two connections, deletes the folder tree, and drops the
 * matching entry from the in-memory record collection only after everything else has succeeded.
 * The listing merges locally known entries with the account's remote list, skipping ids that are
 * already present, and saves any status change on local entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    public partial class ___xxx_x___x__xx___xx_xx : IClientLogic
    {
        /// <summary>
        /// Exceptions are caught, logged and reported rather than thrown, except when a debugger is
        /// attached. Progress messages are only published when reportProgress is true.
        /// </summary>
        public void ___xx__x_x_xx___xxxx(
            ___x_xx_xx__x__x_x_xxx_ brainContext, string brainName,
            _x_xx_x_x_x_x___x___xx operationLock,
            bool reportProgress = true)
        {
            _xxxxx__x_x_xx_x____x_xx.___x__x_xxxxx_x____x__(brainContext);

            var progress = ______x______xx_x_____xx._xxxxxx___x___xx__xx___x(__x____x____x___xxx__x_x.
                GetText(_x___xx__xx_x___xxxxx__x("›²fo½aq‘\u009E\x05Üç\x03", "\u000B½\u008B\u0081"), 0, false),
                ______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.__x___xxx__x___xx_x__x, ___xxxx_xxx__x_xxx_x_xx.
                ___x_xxxxxxx_xx_____xx);
            // The percentage starts at 1 so the first published update already shows activity.
            progress.__xxxx_x_x___xxxx_xxx_ = 1;
            if (reportProgress) __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(progress);
            _xx__x_xxxxxxxx___x_xx(brainContext,
                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x._x_xxx__x_xxxx___x__xx_x);
            // The same message built from the context's two ids is sent before the lock is taken,
            // on the early-exit path and on failure; only the completion message at the end passes
            // the extra true flag.
            _x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(
                new _xx________xx_xxxxxx_xxx(brainContext.__x_xx_xxxxxx__x__xxxxx_,
                    brainContext.___x__x__xxxx_xx__x____x));

            // Every exit from this block, including both early returns and a rethrow, releases the
            // lock when the using statement disposes its handle.
            using (operationLock.__x_______x__xxxx_x___x(null))
            {
                try
                {
                    // When this check is true, nothing is deleted. The state is set to the same
                    // value used when other records still share the brain's id, and the method
                    // returns before the completion message and the 100% update.
                    if (_xxxx____x_x__x______x_(brainContext))
                    {
                        _xx__x_xxxxxxxx___x_xx(brainContext,
                            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x._xxxx_x__x___xxxxx___x);
                        _x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(
                            new _xx________xx_xxxxxx_xxx(brainContext.__x_xx_xxxxxx__x__xxxxx_,
                                brainContext.___x__x__xxxx_xx__x____x));

                        if (reportProgress)
                        {
                            progress._x_x___xx_x_x________xx =
                                ______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.__x_x___xx_xxx_x___;
                            __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(progress);

                            __x__xxx_xxxx__x_x_xxx.__xxx_xx_xx_xxxxxxx___xx(
                                __x____x____x___xxx__x_x.GetText(_x___xx__xx_x___xxxxx__x(
                                    "ÚÌÍßÕ¦æ\u008B³±\u0081\u009F\u0097»sifx3pBFU%", "Ê\u0002»\u0016\u001FßP^àTiv\nX"), 0, false),
                                __x____x____x___xxx__x_x.GetText(
                                    _x___xx__xx_x___xxxxx__x("Hz{MGH\u0018y!'7-\u0005%\u001C\u0014\u0015í¤×ñóÃäÚî±¬", "|r¹c\u0002ôNí\u009F"),
                                    0, false));
                        }

                        return;
                    }

                    // Single throws if no record or more than one record matches both ids; the
                    // catch below turns that into a logged failure, and the record collection is
                    // left unchanged.
                    var brainRecord = _x_____xxxxxx_xxxxxx____.Single(record =>
                        record.__x_____xxxxx___xxxxx_xx ==
                        brainContext.___x__x__xxxx_xx__x____x &&
                        record._xxx___x__x___xx__xxx__x ==
                        brainContext.__x_xx_xxxxxx__x__xxxxx_);

                    progress.__xxxx_x_x___xxxx_xxx_ = 5;
                    if (reportProgress) __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(progress);

                    var brainFolder = _xxxxx__x_x_xx_x____x_xx.___xx_x___x_x_xxx__xx_xx(brainContext);
                    var brainDirectory = new System.IO.DirectoryInfo(brainFolder);
                    // The subdirectory count is taken once and reused as the divisor for both
                    // progress ranges below, so the deletion loop scales against the count taken
                    // here.
                    var directoryCount = brainDirectory.GetDirectories().Count();

                    var nativeUtilities = ___x_xx____x_xx_xx_xx___.__xx___x_xx__x____xxx_x_<INativeCoreUtilities>();
                    var i = 0;
                    foreach (var dir in brainDirectory.GetDirectories())
                    {
                        // Each subdirectory's full path is passed to the native utility with false
                        // before any database row or file is removed.
                        nativeUtilities._xx_x_xxx___xx______x(dir.FullName, false);

                        // Maps this loop onto 5 to 25 percent. With 4 subdirectories, i = 2 gives
                        // 5 + (int)(0.5 * 20) = 15. The float cast stops integer division from
                        // always giving 0, and with no subdirectories the loop body never runs, so
                        // the count is never used as a divisor.
                        progress.__xxxx_x_x___xxxx_xxx_ = 5 + (int)((float)i / directoryCount * 20);
                        if (reportProgress) __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(progress);

                        i++;
                    }

                    progress.__xxxx_x_x___xxxx_xxx_ = 25;
                    if (reportProgress) __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(progress);

                    using (var connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
                    {
                        // The settings query is filtered by one context id, and the row is then
                        // picked by the other. SingleOrDefault returns null when no row matches,
                        // which skips the call below, but it throws if several rows match.
                        var brainSettings = connection
                            .___x_xxxxxx_x_x_x__x__x_(brainContext.__x_xx_xxxxxx__x__xxxxx_)
                            .SingleOrDefault(settings =>
                                settings._____x_x__xxx__x__x_xx ==
                                brainContext.___x__x__xxxx_xx__x____x);
                        if (brainSettings != null)
                            connection.__xxx_x__x___xxx_x_x___<_xx___x_xxx_xx_x___xx__x>(brainSettings);

                        var brainState = connection.__x___x_xx___x_xxxx_x__x(
                            brainContext.___x__x__xxxx_xx__x____x, brainContext.__x_xx_xxxxxx__x__xxxxx_);
                        if (brainState != null)
                            connection.__xxx_x__x___xxx_x_x___<__x_xxx___xx___xx___x_>(
                                brainState);

                        // This closing call runs after all row operations and before the using
                        // block disposes the connection.
                        connection._xx__x_xxxx_x__xxxx__x__();
                    }

                    // This call takes the context between the two connection blocks, so it runs
                    // after the settings and state rows have been handled and before the record
                    // row is.
                    _x__xx_x___x__x__x_x_x__(brainContext);

                    using (var connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
                    {
                        connection.__xxx_x__x___xxx_x_x___<__x_x____x___xxxx_x_x__>(
                            brainRecord);

                        // The in-memory collection still holds brainRecord at this point, so the
                        // key comparison excludes it. A count of zero means no other record shares
                        // this brain's id, and only then are the shared access rows and the
                        // id-level row handled.
                        if (_x_____xxxxxx_xxxxxx____.Count(record =>
                                record.__x__xxxx_x_xx__x_x__x != brainRecord.__x__xxxx_x_xx__x_x__x &&
                                record.__x_____xxxxx___xxxxx_xx == brainRecord.__x_____xxxxx___xxxxx_xx) == 0)
                        {
                            foreach (_xx_x_xx_x___xxxx_x_xx__ accessRecord in
                                __xx__xxxx_______xxxx__._xxxxxxxx___x_x_x_x__x_x(brainRecord
                                    .__x_____xxxxx___xxxxx_xx))
                                connection.__xxx_x__x___xxx_x_x___<_xx_x_xx_x___xxxx_x_xx__>(
                                    accessRecord);

                            // The generic call here receives the id itself rather than a row
                            // object.
                            connection.__xxx_x__x___xxx_x_x___<_x_xx__xxx______x____xx_>(
                                brainRecord.__x_____xxxxx___xxxxx_xx);
                        }
                        else
                        {
                            // When another record still uses this brain id, the shared rows are
                            // kept and only the state is updated.
                            _xx__x_xxxxxxxx___x_xx(brainContext,
                                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x._xxxx_x__x___xxxxx___x);
                        }

                        connection._xx__x_xxxx_x__xxxx__x__();
                    }

                    progress.__xxxx_x_x___xxxx_xxx_ = 30;
                    if (reportProgress) __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(progress);

                    if (System.IO.Directory.Exists(brainFolder))
                    {
                        var j = 0;
                        foreach (var dir in brainDirectory.GetDirectories())
                        {
                            System.IO.Directory.Delete(dir.FullName, true);
                            // Maps this loop onto 30 to 85 percent. With 4 subdirectories, j = 2
                            // gives 30 + (int)(0.5 * 55) = 57. The directory is listed again here,
                            // but the divisor is the count taken earlier.
                            progress.__xxxx_x_x___xxxx_xxx_ = 30 + (int)((float)j / directoryCount * 55);
                            if (reportProgress) __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(progress);
                            j++;
                        }

                        // Recursive deletion also removes any files left directly in the folder
                        // after its subdirectories have gone.
                        System.IO.Directory.Delete(brainFolder, true);
                    }

                    progress.__xxxx_x_x___xxxx_xxx_ = 90;
                    if (reportProgress) __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(progress);

                    // Removing the record last keeps it in the collection if any earlier step
                    // throws.
                    _x_____xxxxxx_xxxxxx____.Remove(brainRecord);
                }
                catch (Exception ex)
                {
                    _x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(
                        new _xx________xx_xxxxxx_xxx(brainContext.__x_xx_xxxxxx__x__xxxxx_,
                            brainContext.___x__x__xxxx_xx__x____x));

                    // The exception is wrapped together with a short text and logged with the
                    // numeric code 1636.
                    ___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(
                        __xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("\u008BÇ\u0083", ""), ex), 1636);
                    // The bare throw keeps the original stack trace for the debugger; without a
                    // debugger the failure is only logged and reported.
                    if (System.Diagnostics.Debugger.IsAttached) throw;

                    if (reportProgress)
                        __x__xxx_xxxx__x_x_xxx.__xxx_xx_xx_xxxxxxx___xx(
                            __x____x____x___xxx__x_x.GetText(_x___xx__xx_x___xxxxx__x(
                                "ôÞß©£´ô¥\u008D\u0083\u0093\u0089`Na{HF\u0001bT0'7", "v?_\u009B°Ø\u009C\u0014á{7¦Ö"), 0, false),
                            __x____x____x___xxx__x_x.GetText(
                                _x___xx__xx_x___xxxxx__x("0\u0012ãåÿð°áÉßßµ\u00AD\u008D¤¼\u008D\u0085Ü¼sz`d", "·ÝÀW\u0015\u007f{\u0016×ÇK"), 0, false));

                    // Returning here skips the completion message and the final progress update.
                    return;
                }
            }

            _x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(
                new _xx________xx_xxxxxx_xxx(brainContext.__x_xx_xxxxxx__x__xxxxx_,
                    brainContext.___x__x__xxxx_xx__x____x, true));

            if (reportProgress)
            {
                progress.__xxxx_x_x___xxxx_xxx_ = 100;
                // The completion text is formatted with brainName as its only argument.
                progress._x___xx__x___x_x_x_x__xx = __x____x____x___xxx__x_x.GetText(
                    _x___xx__xx_x___xxxxx__x("¨\u009A\u009Bnfw9Z@@VN$\n=74\nE6\u001Cìâúðø", "ÐW²\u0012\u009C²)d;Pw"),
                    new[] { brainName });
                progress._x_x___xx_x_x________xx = ______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.
                    ___x_xxxxxxx_xx_____xx;

                __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(progress);
            }
        }

        /// <summary>
        /// The three flags control which sources are added. Remote entries are only added when
        /// accountId is neither the fixed local-account id nor Guid.Empty.
        /// </summary>
        public List<_x__xx_xxx_xxxxxx__xx_> _x_xxx_xx_x_x___xxx__xx_(Guid accountId,
            bool includeLocalAccount, bool includeLocal, bool includeRemote)
        {
            var result = new List<_x__xx_xxx_xxxxxx__xx_>();

            if (includeLocalAccount)
            {
                // Entries for the fixed local-account id are loaded with a null account object.
                result.AddRange(___x_xx_xxxx_x____xxx___(
                    _x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____, null));
            }

            if (accountId != _x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____ &&
                accountId != Guid.Empty)
            {
                // This stays null unless includeLocal is set, and a null value later skips the
                // status sync against the remote list.
                List<_x__xx_xxx_xxxxxx__xx_> localBrains = null;
                var account = _x__x___x_xxx_x_x_x__x(accountId);
                if (includeLocal)
                {
                    localBrains = ___x_xx_xxxx_x____xxx___(accountId, account);
                    result.AddRange(localBrains);
                }

                if (includeRemote)
                {
                    var accountInfo = ____x_x_x___x____x_x___(accountId);
                    // The remote list comes from the account object fetched above, and the call's
                    // result carries either data or errors.
                    var brainListResult = account._x_xx_____x__xx_____xxx();
                    if (brainListResult.Succeeded())
                    {
                        var remoteBrains = brainListResult.Data;
                        foreach (var brainInfo in remoteBrains)
                        {
                            // Skips a remote brain whose id is already in the result, whether it
                            // came from the local lists or from an earlier remote item. This
                            // removes duplicates but keeps the first entry found.
                            if (result.Any(entry =>
                                    entry.__x_x__x_xx____x_x__x_xx == brainInfo.
                                        _x__x_x_xx_xx___x_x__x))
                                continue;

                            var brainFolder = __xxxx__x_xx_.__xxx__xx___xx_x___x____(
                                brainInfo._x__x_x_xx_xx___x_x__x, false);

                            var brainAccess = __x_x_x__x_x____xx_xx___(
                                accountId,
                                brainInfo._x__x_x_xx_xx___x_x__x);

                            // Remote entries get a fixed status and no second record, and the
                            // first id-based lookup is called with true, while the status sync
                            // below calls it with false.
                            result.Add(new _x__xx_xxx_xxxxxx__xx_(
                                brainInfo,
                                accountId,
                                accountInfo,
                                account,
                                _xx_x__xxx__x__xxxx_x__x(
                                    accountId,
                                    brainInfo._x__x_x_xx_xx___x_x__x, true),
                                null,
                                _x___x_____x___xx_xx__.__xx___xxx__x_x_xxx____x,
                                true,
                                brainFolder,
                                brainAccess,
                                true)
                            );
                        }

                        if (localBrains != null)
                            foreach (var localBrainInfo in localBrains)
                            {
                                // This initial value is always overwritten by one of the two
                                // branches below.
                                var newStatus = _x___x_____x___xx_xx__.__xxxx___x_xxx___x_xxx__;
                                // A local brain with no remote entry of the same id gets one
                                // status, and a brain that is also remote gets the other. The
                                // check scans the whole remote list once for each local entry.
                                if (remoteBrains.Count(remote =>
                                        remote._x__x_x_xx_xx___x_x__x == localBrainInfo.
                                            __x_x__x_xx____x_x__x_xx) == 0)
                                    newStatus = _x___x_____x___xx_xx__.__x___x_x___x___x_xxxx_;
                                else
                                    newStatus = _x___x_____x___xx_xx__.___xx_xxxx_______x____x;

                                // The status is only written back when it has changed, so
                                // unchanged entries cause no persistence call.
                                if (newStatus != localBrainInfo._x_x______x___xx_____x)
                                {
                                    localBrainInfo._x_x______x___xx_____x = newStatus;
                                    // The lambda copies the new status onto the stored record
                                    // found through the id-based lookup.
                                    _x_xx____x__x__x___xx__x(
                                        _xx_x__xxx__x__xxxx_x__x(accountId,
                                            localBrainInfo.__x_x__x_xx____x_x__x_xx, false),
                                        record =>
                                        {
                                            record._x__xx_x___x_____x__x__ =
                                                localBrainInfo._x_x______x___xx_____x;
                                        });
                                }
                            }
                    }
                    else
                    {
                        // On failure, the first error text, or an empty string if there are none,
                        // is published as an Error notification for the account. Local statuses
                        // are left unchanged in that case.
                        __x__xxx_xxxx__x_x_xxx.__x__xx___xx______xx_x(______x______xx_x_____xx.______x____x_xx_xx__x___(
                            brainListResult.Errors.FirstOrDefault() ?? "",
                            accountId,
                            ______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Error,
                            ___xxxx_xxx__x_xxx_x_xx.None));
                    }
                }
            }

            return result;
        }
    }
}
