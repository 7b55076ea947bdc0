/*
 * Removes a brain's local data in staged steps while updating one progress object, and builds a
 * combined list of brains drawn from a fixed local-machine account, an account's local entries and
 * that account's server. The removal method works inside the disposable scope obtained from
 * lockProvider. It clears per-directory native state, removes stored records through two separate
 * contexts, and deletes the folder tree. It then drops the in-memory record. Before the scope,
 * after an early exit and on failure it publishes a message carrying the brain's two identifiers
 * with false; it publishes the same message with true only after the scope completes normally. The
 * listing method adds remote-only entries after local ones and writes back any changed local
 * state.
 */
using WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_;
using WelreLio._x__xx_____x____xx_xx_x_.__x__x___xxxxxx__xx_xxxx;
using WelreLio._x__xx_____x____xx_xx_x_._xx_xx__xx____x_xxxxx_xx;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio._x__xx_____x____xx_xx_x_
{
    public partial class _xxxxxx___x_xx_xx__x___ : IClientLogic
    {
        /// <summary>
        /// Progress is always computed, but showProgress only controls whether each update is
        /// displayed; with false the final 100 and completion text are never set.
        /// </summary>
        public void ___xx_______xxx_x_xxxxxx(______x_x___xx______xx brain, string filePath,
            ____x___xx__xx__xx_xx lockProvider, bool showProgress = true)
        {
            _xx___x_x____x__x____xxx._x_____x___x___x___x_x_(brain);

            var progress = _x__x__xxx__x__x__x_x__x._xx_x___xxxx_xx__xx____x(
                _xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("\u001A\u000C\r\u001F\u0015æ¦ËóñÁß×û²¦§»ò§\u008F\u009D\u009Dtn`r", ""), 0, false),
                _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.___x_x_x___xxx___xxx_____x,
                _x_xx_x_xxx_x_xxxxxx_x_x.Progress);
            // Starts at 1 so the first displayed update shows that work has begun before any
            // removal step runs.
            progress.__x___xxxxxx_x__xxx__ = 1;

            if (showProgress)
            {
                _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(progress);
            }

            // This state change and the false message below happen before the scope is entered, so
            // they are issued even if obtaining the scope blocks or throws.
            _x______xxxx_xxxx__(brain, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xx__x__xx_xx__xx_x.___x___xx___________x__xx);

            WelreLio._xxxxx_xxxx__x_xx____x.___x_xxx___xx_x_x______x.__x___x__x__xx_xxxx_xxx_(
                new ___xxx_______x_x__xx_x__(
                    brain.______xxxx_x_x_x_____xx_,
                    brain._x_xxx___x_xxx_x_xx_x_x,
                    false)
            );

            // The disposable returned here is held until the block exits, including the early
            // return at the end of the first branch and the return in the catch, both of which
            // skip the true message after the block.
            using (lockProvider.___x____xxx_xxx_xxx___x(null))
            {
                try
                {
                    // When this check on the brain is true, nothing is removed: the brain gets the
                    // second state value, another false message and a warning, and the method
                    // returns.
                    if (_xxx_xxxxx_x_xxx_xx__(brain))
                    {
                        _x______xxxx_xxxx__(brain, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xx__x__xx_xx__xx_x.______x______xx_xx_x_x___);

                        WelreLio._xxxxx_xxxx__x_xx____x.___x_xxx___xx_x_x______x.__x___x__x__xx_xxxx_xxx_(
                            new ___xxx_______x_x__xx_x__(
                                brain.______xxxx_x_x_x_____xx_,
                                brain._x_xxx___x_xxx_x_xx_x_x,
                                false)
                        );

                        if (showProgress)
                        {
                            progress.__x_x__xxx__xx__xx_x_x_x = _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Warning;
                            _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(progress);
                            _xx__x_xx__xx___xx_xx__._xxxxxxxx__x_x_x_x___x_x(
                                _xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("\u0085¡®º²\u0083Å¶\u009Cmm{s_VJ[Wn\u0013'!0\u0006", "-2a\u0001}hâÚ\u0001"), 0, false),
                                _xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("", ""), 0, false));
                        }

                        return;
                    }

                    // Single throws if no record or more than one matches both identifiers; that
                    // exception lands in the catch below, so nothing has been removed yet at that
                    // point.
                    var brainRecord =
                        _xxxxxxx_xx_x_x___x___xx.Single(record =>
                            record._x_x_x___xx__x___xxx__ == brain._x_xxx___x_xxx_x_xx_x_x
                            && record.__xx_xx_xx____xx_x_xx_xx ==
                            brain.______xxxx_x_x_x_____xx_);

                    progress.__x___xxxxxx_x__xxx__ = 5;
                    if (showProgress)
                    {
                        _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(progress);
                    }

                    // folderInfo and folderCount are captured once here and reused by the deletion
                    // loop further down, so both loops see the same directory count.
                    var folder = _xx___x_x____x__x____xxx._x_xxxx__x_xxx_x____xx(brain);
                    var folderInfo =  new DirectoryInfo(folder);
                    // With zero subdirectories neither loop body runs, so the divisions by
                    // folderCount are never evaluated.
                    var folderCount = folderInfo.GetDirectories().Count();
                    var nativeUtilities = ___x____xx_x__x_xxx__.___xxxx_xxx____xxx_xx<INativeCoreUtilities>();
                    var index = 0;

                    foreach (var directory in folderInfo.GetDirectories())
                    {
                        nativeUtilities._xx__x_xxxxx_x__x__x_x_(directory.FullName, false);
                        // Maps the loop onto 5..25 using the index before increment, e.g. 4
                        // directories give 5, 10, 15 and 20. The loop never reaches 25 itself,
                        // which is why 25 is set explicitly afterwards.
                        progress.__x___xxxxxx_x__xxx__ = 5 + (int)((float)index / folderCount * 20);

                        if (showProgress)
                        {
                            _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(progress);
                        }

                        index += 1;
                    }

                    progress.__x___xxxxxx_x__xxx__ = 25;

                    if (showProgress)
                    {
                        _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(progress);
                    }

                    // The first context removes the stored item and the settings only when each
                    // exists, then ends with the same closing call used by the second context.
                    using (var context = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____())
                    {
                        var storedItem = context.___xx__xxxx____xx_xx_xx(brain.______xxxx_x_x_x_____xx_).SingleOrDefault(item =>
                                item._x_xx_xxx_x_x_x___xx_x__ == brain._x_xxx___x_xxx_x_xx_x_x);

                        if (storedItem != null)
                        {
                            context._xxx__xxxx__xx__x_xx___(storedItem);
                        }

                        var settings = context._x___xxx__xx_xxxxx_xx__x(
                            brain._x_xxx___x_xxx_x_xx_x_x,
                            brain.______xxxx_x_x_x_____xx_);

                        if (settings != null)
                        {
                            context._xxx__xxxx__xx__x_xx___(settings);
                        }

                        context.__xxx_xxx_x_xx__xx_();
                    }

                    // Runs between the two contexts, so the first context's removals are finished
                    // before this call and the record removal that follows.
                    _xx_xxx_xx_xxx_x_x__xx_(brain);

                    using (var context = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____())
                    {
                        context._xxx__xxxx__xx__x_xx___(brainRecord);

                        // Counts other records, those with a different value in the first compared
                        // field, that share this record's grouping value. The shared items and the
                        // grouping value itself are removed only when no such record remains;
                        // otherwise the brain is given the second state value instead.
                        if (_xxxxxxx_xx_x_x___x___xx.Count(record => record.___x_x__xxxx_xxx_xxxxx__ != brainRecord.___x_x__xxxx_xxx_xxxxx__ &&
                                                                     record._x_x_x___xx__x___xxx__ == brainRecord._x_x_x___xx__x___xxx__) == 0)
                        {
                            // Each item tied to the grouping value is removed before the grouping
                            // value, so nothing is left referring to it.
                            foreach (var item in ___xxx_x____x_xx_x_____.__x___________x______xx_(brainRecord._x_x_x___xx__x___xxx__))
                            {
                                context._xxx__xxxx__xx__x_xx___(item);
                            }

                            context._xxx__xxxx__xx__x_xx___(brainRecord._x_x_x___xx__x___xxx__);
                        }
                        else
                        {
                            _x______xxxx_xxxx__(brain, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___xx_xx__x__xx_xx__xx_x.______x______xx_xx_x_x___);
                        }

                        context.__xxx_xxx_x_xx__xx_();
                    }

                    progress.__x___xxxxxx_x__xxx__ = 30;

                    if (showProgress)
                    {
                        _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(progress);
                    }

                    // Each subdirectory is deleted recursively before the parent folder, so
                    // progress can advance per directory instead of jumping in a single call.
                    if (Directory.Exists(folder))
                    {
                        var deleted = 0;

                        foreach (var directory in folderInfo.GetDirectories())
                        {
                            Directory.Delete(directory.FullName, true);
                            // Spreads deletion over 30..85 using the count before increment, e.g.
                            // 4 directories give 30, 43, 57 and 71 after the int cast truncates
                            // 13.75, 27.5 and 41.25.
                            progress.__x___xxxxxx_x__xxx__ = 30 + (int)((float)deleted / folderCount * 55);

                            if (showProgress)
                            {
                                _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(progress);
                            }

                            deleted += 1;
                        }

                        Directory.Delete(folder, true);
                    }

                    progress.__x___xxxxxx_x__xxx__ = 90;

                    if (showProgress)
                    {
                        _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(progress);
                    }

                    // The in-memory record is dropped last, after storage and disk removal
                    // succeeded, so a failure earlier leaves it in the collection.
                    _xxxxxxx_xx_x_x___x___xx.Remove(brainRecord);
                }
                catch (Exception ex)
                {
                    // On any failure the false message is published again, the exception is logged
                    // with code 1636, and a bare throw rethrows with the original stack only while
                    // a debugger is attached; otherwise an error notice is shown and the method
                    // returns.
                    WelreLio._xxxxx_xxxx__x_xx____x.___x_xxx___xx_x_x______x.__x___x__x__xx_xxxx_xxx_(
                        new ___xxx_______x_x__xx_x__(
                            brain.______xxxx_x_x_x_____xx_,
                            brain._x_xxx___x_xxx_x_xx_x_x,
                            false)
                    );

                    __xx_x_xx__x___x__x_x___._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("ô¦à", ""), new object[] { ex }), 1636);

                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }

                    if (showProgress)
                    {
                        _xx__x_xx__xx___xx_xx__._xxxxxxxx__x_x_x_x___x_x(
                            _xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("\u008D¹¶²\u008A\u008BÝ¾geuc{g^RS/f\u001B?)\u0008\u000E", "ó\u001BÑè¼\u0011÷\u0090Ât:"), 0, false),
                            _xxx_xx_x_x__xx__x_____x.GetText(___x_xx_xx_x_xxxxxxxx_x_("bDUW-.~\u0013;\t\t\u0007\u001FÃúîÿó\u008AîÀË¯µ", "'qÀÌ&Ä\u0084=~¸"), 0, false));
                    }

                    return;
                }
            }

            // Reached only when the locked block completed without the early return or an
            // exception, and is the only place the message is published with true.
            WelreLio._xxxxx_xxxx__x_xx____x.___x_xxx___xx_x_x______x.__x___x__x__xx_xxxx_xxx_(
                new ___xxx_______x_x__xx_x__(
                    brain.______xxxx_x_x_x_____xx_,
                    brain._x_xxx___x_xxx_x_xx_x_x,
                    true)
            );

            if (showProgress)
            {
                progress.__x___xxxxxx_x__xxx__ = 100;
                // The completion text is formatted with filePath as its single argument.
                progress.__x__xx_x__x___xx_xx__x_ = _xxx_xx_x_x__xx__x_____x.GetText(
                    ___x_xx_xx_x_xxxxxxxx_x_("SwD@\\]o\u000C*:8\u0010\u000E0\u000Báîà»ØÆÆÔÌÚ¢", "\u00061?\u00A0+ìÆ\\W"),
                    new string[] { filePath });

                progress.__x_x__xxx__xx__xx_x_x_x = _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__._xxxx_xxx____x_xxx_x_;

                _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(progress);
            }
        }

        /// <summary>
        /// Entries are appended in a fixed order: local-machine entries first, then the account's
        /// local entries, then server entries that match neither, so local data wins on duplicate
        /// identifiers.
        /// </summary>
        public List<__xxxxxxx_x_x_x__x__xx_> _xx_x_xx___x_xxx__x____x(Guid accountId, bool includeLocalMachine, bool includeLocal, bool includeServer)
        {
            var brains = new List<__xxxxxxx_x_x_x__x__xx_>();

            // The local-machine entries are fetched with the fixed account identifier and no
            // service.
            if (includeLocalMachine)
            {
                brains.AddRange(_x_xxxxxx__xx_x_x_xx_xxx(
                    __x__xxx__xxx_x___xxxxx_.__x__xxx_x__x___x__xxx_x, null));
            }

            // The fixed local-machine identifier and Guid.Empty both skip the account branch, so a
            // call with either returns at most the local-machine entries.
            if (accountId != __x__xxx__xxx_x___xxxxx_.__x__xxx_x__x___x__xxx_x &&
                accountId != Guid.Empty)
            {
                // Stays null unless includeLocal is true, which means local state is only
                // reconciled against the server when both includeLocal and includeServer are set.
                List<__xxxxxxx_x_x_x__x__xx_> localBrains = null;
                var service = __x___x_x_xx_xx_x_xxxx_(accountId);

                if (includeLocal)
                {
                    localBrains = _x_xxxxxx__xx_x_x_xx_xxx(accountId, service);
                    brains.AddRange(localBrains);
                }

                if (includeServer)
                {
                    var serverInfo = _x__xx__xx_xxxx__x___xx_(accountId);
                    var result = service.__x___x___xx___x____x__();

                    // When the server call fails, the list still holds whatever local entries were
                    // added and the first error, or an empty string, is shown for the account.
                    if (result._x___xxx_x_x__x_x_x__x_())
                    {
                        var remoteBrains = result.Data;

                        foreach (var brainInfo in remoteBrains)
                        {
                            // Any entry already present, including local-machine ones, blocks a
                            // server entry with the same identifier from being added twice.
                            if (!brains.Any(item =>
                                    item._x___xxx_xx_xxx_x____xx == brainInfo.___x___x_xx__xxxxxxx_xx_))
                            {
                                var folderName = ___xx___xx______xx_xxxx.____x_xx_xx_x_xxxx_x___x(
                                    brainInfo
                                        .___x___x_xx__xxxxxxx_xx_, false);

                                var syncStatus = ____x_xx_x___x_xx_____x_(
                                    accountId,
                                    brainInfo.___x___x_xx__xxxxxxx_xx_);

                                // Server-only entries are built with the account's service and
                                // server info, with true passed where the lookup helper gets false
                                // for local entries, and the first state value.
                                brains.Add(new __xxxxxxx_x_x_x__x__xx_(
                                    brainInfo,
                                    accountId,
                                    serverInfo,
                                    service,
                                    ____xxx____xxx____xx__(
                                        accountId,
                                        brainInfo.___x___x_xx__xxxxxxx_xx_,
                                        true),
                                    null,
                                    _x__xx_xx___xxx___x_xxx.__x_xx____xx_xxxxx_xxx_x,
                                    true,
                                    folderName,
                                    syncStatus,
                                    true));
                            }
                        }

                        if (localBrains != null)
                        {
                            foreach (var localBrainInfo in localBrains)
                            {
                                _x__xx_xx___xxx___x_xxx state;

                                // A local entry with no server counterpart gets one state value,
                                // and one that matches a server identifier gets the other, e.g. an
                                // entry present only on disk takes the first.
                                if (remoteBrains.Count(remote =>
                                        remote
                                            .___x___x_xx__xxxxxxx_xx_ ==
                                        localBrainInfo
                                            ._x___xxx_xx_xxx_x____xx) ==
                                    0)
                                {
                                    state = _x__xx_xx___xxx___x_xxx.__x_xxxx_x_xx_xx_xxx____;
                                }
                                else
                                {
                                    state = _x__xx_xx___xxx___x_xxx._x_xx_x__xxx_xxxxx_xx__;
                                }

                                // The state is written back through the record callback only when
                                // it changed, so unchanged entries cause no write.
                                if (state != localBrainInfo.__xx_x__x_xxx__xxxx__x_x)
                                {
                                    localBrainInfo.__xx_x__x_xxx__xxxx__x_x = state;

                                    _x__xx____x_xx_xxxxx_x(____xxx____xxx____xx__(
                                        accountId,
                                        localBrainInfo._x___xxx_xx_xxx_x____xx,
                                        false),
                                        record =>
                                        {
                                            record.__xx_x__x______x_____x = localBrainInfo.__xx_x__x_xxx__xxxx__x_x;
                                        });
                                }
                            }
                        }
                    }
                    else
                    {
                        // The notice carries the account identifier so it can be tied to the
                        // account whose server call failed.
                        _xx__x_xx__xx___xx_xx__._x___xxx_x_xxxxxx_x_x__x(_x__x__xxx__x__x__x_x__x.__x_xx__x_xxxxx_____(
                            result.Errors.FirstOrDefault() ?? String.Empty,
                            accountId,
                            _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Error,
                            _x_xx_x_xxx_x_xxxxxx_x_x.___xx_xx_x_xx_x_x__x_x));
                    }
                }
            }

            return brains;
        }
    }
}
