/*
 * Tears down one stored item with staged progress reporting, and builds a combined list of items
 * from a fixed source, a local source and a remote service. The teardown runs inside a scope
 * opened on its third argument. It runs a native step on each subdirectory of the item's folder,
 * then passes matching records to a context method in two separate context blocks. It then deletes
 * the folder tree and removes the entry from an in-memory collection. Notifications carrying the
 * input's two identifying fields use false at the start and on failure, and true only after
 * success. The listing merges remote results by identifier and updates the state stored on each
 * local item according to whether the remote list still contains it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx;
using WelreLio.__xxx_x__xxx_x____x_x___._xxx_xx_______xxx__xx__;
using WelreLio.__xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx;
using WelreLio.__xxx_x__xxx_x____x_x___._x_xx__x___x__x_x___x_x_;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;

namespace WelreLio.__xxx_x__xxx_x____x_x___
{
    public partial class _x_xxx__xxxx_xx_xxxx : IClientLogic
    {
        /// <summary>
        /// The last flag gates every progress report and message box in this method; with it false
        /// the work still runs, but nothing is shown.
        /// </summary>
        public void ___x_xxxxxxx___xx_x___x_(________x__xxx_x____x_ ___xxxx_x__x_x___x__x_x, string _xxxx_xx_xxx__xx__xxxxx,
            __xx_xxxx_xx___x_x__xx_x ___x_xxxxx__x_xxxxx__x, bool _x_xxxx__xxxxx_x_x__x = true)
        {
            _x______xxx___xxxx_x__x.__x___x____x_xx_x__xx__x(___xxxx_x__x_x___x__x_x);

            // The progress object is reused for the whole run, and only its percentage and state
            // fields are changed between reports.
            var progress = _x_xxxxx___xxxx_x__x_x._xxxxxxxx_xxxx______x_x(
                _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                    __x_xxxxx_xx_xxxxx____x("ý©¦¢º»Í®\u0094\u0094eskWnBC_\u0016{#!1/\u000B\u0007\u0017", ""), 0,
                    false),
                _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.______xxxx___x_xxxx_x_x_x,
                ___x___xx_xx__x____xx_xx.WithProgress);

            progress.___xx_xx_x_xx_xxxx_xx_x_ = 1;

            if (_x_xxxx__xxxxx_x_x__x)
            {
                __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(progress);
            }

            // A status value is recorded for the item before any work starts; the same call with a
            // different value is repeated when the early check succeeds and when the shared parent
            // is still in use.
            _x_x__x_x______xx__x___x(___xxxx_x__x_x___x__x_x,
                ____xx__xxxx__x__x_xx_x.__x____xx_xx__xxx_x_xx.___xx__xxx_____xx_x__xx_x);

            // The false here, and in the catch block, is a notification sent before or without
            // success; only the call after the using block passes true.
            _x_xxx_xx__xx_x__x____x._xx_x_x__x_xx_xx_xx_x_x_(new __xxxx_x_x__x_xxx__x__(
                ___xxxx_x__x_x___x__x_x._x___xx_x_x___xx_x__x_x_, ___xxxx_x__x_x___x__x_x._xx_x___xxxxx__xxx__x,
                false));

            // Disposing this scope ends it on both the early return and the catch return, as well
            // as on normal completion.
            using (___x_xxxxx__x_xxxxx__x._x__x_xx_x__x_x__x_xxx__(null))
            {
                try
                {
                    // When this check passes, the method reports, shows a message and returns
                    // early, so the success notification after the using block is never sent for
                    // this case.
                    if (__x___xxxx__xx___x_x___x(___xxxx_x__x_x___x__x_x))
                    {
                        _x_x__x_x______xx__x___x(___xxxx_x__x_x___x__x_x,
                            ____xx__xxxx__x__x_xx_x.__x____xx_xx__xxx_x_xx.__x_xx______x____x_xx);
                        _x_xxx_xx__xx_x__x____x._xx_x_x__x_xx_xx_xx_x_x_(new __xxxx_x_x__x_xxx__x__(
                            ___xxxx_x__x_x___x__x_x._x___xx_x_x___xx_x__x_x_, ___xxxx_x__x_x___x__x_x._xx_x___xxxxx__xxx__x,
                            false));
                        if (_x_xxxx__xxxxx_x_x__x)
                        {
                            progress.___x_xxxxx_x_x___xx___x_ = _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.____xxx_xx____________;
                            __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(progress);
                            __xxx_xxxxx_x__x__x__x_x._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(__x_xxxxx_xx_xxxxx____x("+\u001F\u001Cèäõ·äÂÂÐÈ¦\u0088£¹¶\u0088Ã\u00A0\u0092wft",
                                    "\u001D-\u001B\no\r>\u001EöC«ê"), 0, false),
                                _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                    __x_xxxxx_xx_xxxxx____x("", ""),
                                    0, false));
                        }

                        return;
                    }

                    // Single throws unless exactly one collection entry matches both identifying
                    // fields; that exception lands in the catch below, so the method reports
                    // failure instead of crashing.
                    var entry = _xx___xxxxx_xxx__xxx_x_.Single(x =>
                        x._x_xxx__x_x__xx_x_x___x == ___xxxx_x__x_x___x__x_x._xx_x___xxxxx__xxx__x &&
                        x._xx___x_xx_x___x___x_x__ ==
                        ___xxxx_x__x_x___x__x_x._x___xx_x_x___xx_x__x_x_);
                    progress.___xx_xx_x_xx_xxxx_xx_x_ = 5;
                    if (_x_xxxx__xxxxx_x_x__x)
                    {
                        __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(progress);
                    }

                    // The folder path is resolved once and reused for the existence check and the
                    // final recursive delete.
                    var brainFolder = _x______xxx___xxxx_x__x._____x_____xxxx___xx_xx(___xxxx_x__x_x___x__x_x);
                    var brainDirectory = new DirectoryInfo(brainFolder);
                    // The count is taken before either loop and serves as the divisor for both
                    // progress ranges; with zero subdirectories neither loop body runs, so nothing
                    // is divided by zero.
                    var subdirectoryCount = brainDirectory.GetDirectories()
                        .Count();
                    var nativeUtilities = _xx_x_x__x_xx_x_x__x_xx
                        ._xx__xxx____x__x___x_x<INativeCoreUtilities>();
                    var processed = 0;
                    foreach (var subdirectory in brainDirectory.GetDirectories())
                    {
                        nativeUtilities.___xx_x___xxx__x__x____x(subdirectory.FullName, false);
                        // Progress covers 5 to 25 here, and processed is incremented after the
                        // report. With 4 subdirectories the reports are 5, 10, 15 and 20, and the
                        // fixed 25 follows.
                        progress.___xx_xx_x_xx_xxxx_xx_x_ = 5 + (int)((float)processed / subdirectoryCount * 20);
                        if (_x_xxxx__xxxxx_x_x__x)
                        {
                            __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(progress);
                        }

                        processed++;
                    }

                    progress.___xx_xx_x_xx_xxxx_xx_x_ = 25;
                    if (_x_xxxx__xxxxx_x_x__x)
                    {
                        __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(progress);
                    }

                    // The first context block looks up a record by one field, filtered on the
                    // other, and a second record by both fields, hands each one found to the same
                    // context method, and then calls a final context method once.
                    using (var context = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__())
                    {
                        var existingRecord = context._xx__x__xx___xx_xx__xxxx(___xxxx_x__x_x___x__x_x._x___xx_x_x___xx_x__x_x_)
                            .SingleOrDefault(x =>
                                x.__xxx___xxxx_x__x_____xx ==
                                ___xxxx_x__x_x___x__x_x._xx_x___xxxxx__xxx__x);
                        if (existingRecord != null)
                        {
                            context._____x_xxxx_____xxxxx(existingRecord);
                        }

                        var otherRecord = context._x__x_x__xxxx_x___xxx___(___xxxx_x__x_x___x__x_x._xx_x___xxxxx__xxx__x,
                            ___xxxx_x__x_x___x__x_x._x___xx_x_x___xx_x__x_x_);
                        if (otherRecord != null)
                        {
                            context._____x_xxxx_____xxxxx(otherRecord);
                        }

                        context._xxxx_x_xx____x__x_x_x();
                    }

                    __x_x_xxxx_xx__x____xx(___xxxx_x__x_x___x__x_x);


                    // A second context block deals with the entry itself, and with its parent
                    // object only when no other entry uses that parent.
                    using (var context = _xx_xxx_xxx___x___x___x_._x___x_xxxx___xxxx_xx__())
                    {
                        context._____x_xxxx_____xxxxx(entry);

                        // Entries are compared by a third field, so the entry being processed is
                        // excluded. A count of zero means no other entry still refers to the same
                        // parent.
                        if (_xx___xxxxx_xxx__xxx_x_.Count(x =>
                            x.__x__x____x___x__xxx___x !=
                            entry.__x__x____x___x__xxx___x &&
                            x._x_xxx__x_x__xx_x_x___x ==
                            entry._x_xxx__x_x__xx_x_x___x) == 0)
                        {
                            // Every item the helper returns for the parent goes through the
                            // context before the parent itself. That order keeps each child
                            // handled ahead of the object it hangs from.
                            foreach (var item in
                                _x_xxx_x_x_xxxx_xx___x__.__x_xx__xxxxx__xxxx_x_(entry
                                    ._x_xxx__x_x__xx_x_x___x))
                            {
                                context._____x_xxxx_____xxxxx(item);
                            }

                            context._____x_xxxx_____xxxxx(
                                entry._x_xxx__x_x__xx_x_x___x);
                        }
                        else
                        {
                            // When another entry still shares the parent, the parent is left alone
                            // and the same status value as the early-exit path is recorded.
                            _x_x__x_x______xx__x___x(___xxxx_x__x_x___x__x_x,
                                ____xx__xxxx__x__x_xx_x.__x____xx_xx__xxx_x_xx.__x_xx______x____x_xx);
                        }

                        context._xxxx_x_xx____x__x_x_x();
                    }

                    progress.___xx_xx_x_xx_xxxx_xx_x_ = 30;
                    if (_x_xxxx__xxxxx_x_x__x)
                    {
                        __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(progress);
                    }

                    // The existence check lets a folder that is already missing skip deletion
                    // without throwing.
                    if (Directory.Exists(brainFolder))
                    {
                        var deleted = 0;
                        // This re-reads the directory listing but still divides by the earlier
                        // count, so the bar moves in the same steps as the first loop.
                        foreach (var subdirectory in brainDirectory.GetDirectories())
                        {
                            Directory.Delete(subdirectory.FullName, true);

                            // Deletion covers 30 to 85. With 4 subdirectories the reports are 30,
                            // 43, 57 and 71, because (int) truncates 13.75, 27.5 and 41.25, and
                            // the fixed 90 follows.
                            progress.___xx_xx_x_xx_xxxx_xx_x_ = 30 + (int)((float)deleted / subdirectoryCount * 55);
                            if (_x_xxxx__xxxxx_x_x__x)
                            {
                                __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(progress);
                            }

                            deleted++;
                        }

                        // The recursive delete of the folder itself also removes any files left
                        // directly in it, which the subdirectory loop does not touch.
                        Directory.Delete(brainFolder, true);
                    }

                    progress.___xx_xx_x_xx_xxxx_xx_x_ = 90;
                    if (_x_xxxx__xxxxx_x_x__x)
                    {
                        __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(progress);
                    }

                    // The in-memory entry is removed last, so if an earlier step throws, the entry
                    // stays in the collection.
                    _xx___xxxxx_xxx__xxx_x_.Remove(entry);
                }
                catch (Exception ex)
                {
                    _x_xxx_xx__xx_x__x____x._xx_x_x__x_xx_xx_xx_x_x_(new __xxxx_x_x__x_xxx__x__(
                        ___xxxx_x__x_x___x__x_x._x___xx_x_x___xx_x__x_x_, ___xxxx_x__x_x___x__x_x._xx_x___xxxxx__xxx__x,
                        false));
                    // The exception is wrapped with a text argument and logged together with the
                    // numeric value 1636.
                    ___xxxxxx_x_xxxx___x__.__x__xx_xx_xx__x__xxx__(
                        _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                            __x_xxxxx_xx_xxxxx____x("£ï\u009B", ""),
                            ex), 1636);

                    // With a debugger attached the exception is rethrown. The failure notification
                    // has already been sent, but the message box below is skipped.
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    if (_x_xxxx__xxxxx_x_x__x)
                    {
                        __xxx_xxxxx_x__x__x__x_x._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(__x_xxxxx_xx_xxxxx____x("LfwqKL\u001C}%++!9!\u0018\u0010\u0011\u0011¨ÙýïÎÌ",
                                "\u000C²,\u001DÓ\u0088\u0014\u000B²TÇûä<"), 0, false),
                            _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                __x_xxxxx_xx_xxxxx____x("ZLM_U&f\u000B31\u0001\u001F\u0017;òæçû²æØÃ×Í", "gÒ\tÚ3%x/ov\u001F"),
                                0, false));
                    }

                    // Returning here means the success notification below is sent only when the
                    // try block finishes without an exception.
                    return;
                }
            }

            // This success notification is sent whether or not progress reporting is enabled; only
            // the final 100% report depends on the flag.
            _x_xxx_xx__xx_x__x____x._xx_x_x__x_xx_xx_xx_x_x_(new __xxxx_x_x__x_xxx__x__(
                ___xxxx_x__x_x___x__x_x._x___xx_x_x___xx_x__x_x_, ___xxxx_x__x_x___x__x_x._xx_x___xxxxx__xxx__x, true));
            if (_x_xxxx__xxxxx_x_x__x)
            {
                progress.___xx_xx_x_xx_xxxx_xx_x_ = 100;
                // The second argument inserted into the completion text is the method's string
                // parameter.
                progress.___x___x_x_x_x_x____xx__ =
                    _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                        __x_xxxxx_xx_xxxxx____x("", "\u0085:¼\\ñv"),
                        _xxxx_xx_xxx__xx__xxxxx);
                progress.___x_xxxxx_x_x___xx___x_ = _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.___xx_xx_xx__xxx__;
                __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(progress);
            }
        }

        /// <summary>
        /// The three flags choose the sources: the fixed source, the local list for the given id,
        /// and the remote service for that id. The result keeps that order.
        /// </summary>
        public List<_xx__xxx__xx_____xxxxx> _xxxx__xxx_xxx_x__xxxx_(Guid _x_x_xxx_x_xxx______x_x, bool _x_xx___xx__xx___xxxx_xx,
            bool __xx_x____xx_x_x_x_____x, bool _x__x_____xxx__xxxx___)
        {
            var result = new List<_xx__xxx__xx_____xxxxx>();

            // The fixed source is always queried with its own constant id and a null service,
            // whatever id was passed in.
            if (_x_xx___xx__xx___xxxx_xx)
            {
                result.AddRange(__x______x_x_xxxxxxx__xx(___x_x___xxxx_x_xx_
                    ._xxx_xxx_xxxxx___xxxxx, null));
            }

            // The local and remote sources are used only for a real id that is neither the
            // constant nor Guid.Empty. Passing the constant itself still returns only the
            // fixed-source items, if requested.
            if (_x_x_xxx_x_xxx______x_x != ___x_x___xxxx_x_xx_
                    ._xxx_xxx_xxxxx___xxxxx
                && _x_x_xxx_x_xxx______x_x != Guid.Empty)
            {
                // localBrains stays null unless the local flag is set, and that null is what skips
                // the reconciliation loop further down.
                List<_xx__xxx__xx_____xxxxx> localBrains = null;
                var service = _xx_xxxxx_xx__xx_x_xx__x(_x_x_xxx_x_xxx______x_x);
                if (__xx_x____xx_x_x_x_____x)
                {
                    localBrains = __x______x_x_xxxxxxx__xx(_x_x_xxx_x_xxx______x_x, service);
                    result.AddRange(localBrains);
                }

                if (_x__x_____xxx__xxxx___)
                {
                    var connectionInfo = _x__xx_____xx_x_xxx__x_x(_x_x_xxx_x_xxx______x_x);
                    var response = service._xx_________xx__x___x_x();
                    // When the response fails, nothing remote is added and local states are left
                    // unchanged. The first error text, or an empty string, is reported instead.
                    if (response.___xxx_xxxxx___x_xxx_xxx())
                    {
                        var remoteBrains = response.Data;
                        foreach (var brainInfo in remoteBrains)
                        {
                            // Remote items are matched by identifier against everything already in
                            // the result, including fixed-source items. A match means the remote
                            // copy is skipped.
                            if (!result.Any(x =>
                                    x.___x__x_xxx__xx_x__xxxx_ ==
                                    brainInfo._x_x_x__xxx___x___x_x__))
                            {
                                var name = _____xx_x__xxxxxx_x_xx_x._____xx____xxx____xxxx_(
                                    brainInfo._x_x_x__xxx___x___x_x__, false);
                                var permissions = __xxx_____xx_x_x_xx___x(_x_x_xxx_x_xxx______x_x,
                                    brainInfo._x_x_x__xxx___x___x_x__);
                                // A remote-only item is built with a fixed state value and the
                                // connection info and service looked up for this id.
                                result.Add(new _xx__xxx__xx_____xxxxx(brainInfo, _x_x_xxx_x_xxx______x_x,
                                    connectionInfo, service, _xx_xx_x_x__x__xxxxx__xx(_x_x_xxx_x_xxx______x_x,
                                        brainInfo._x_x_x__xxx___x___x_x__, true), null,
                                    __x__xxxx_x_xxxx__xx_x__.___xx_xx_xx__xxx__, true,
                                    name, permissions, true));
                            }
                        }

                        if (localBrains != null)
                        {
                            foreach (var localBrainInfo in localBrains)
                            {
                                var state = __x__xxxx_x_xxxx__xx_x__._x_x__x______x_____x_x__;
                                // A local item missing from the remote list gets one state, and a
                                // present one gets the other. For example, a local id that appears
                                // in the remote data takes the second branch.
                                if (remoteBrains.Count(x =>
                                    x._x_x_x__xxx___x___x_x__ ==
                                    localBrainInfo.___x__x_xxx__xx_x__xxxx_) == 0)
                                {
                                    state = __x__xxxx_x_xxxx__xx_x__.__xx__xx_xxxx_____xxx;
                                }
                                else
                                {
                                    state = __x__xxxx_x_xxxx__xx_x__.______xx___xx__xx_xxxx_x;
                                }

                                // State is written back only when it changed. The new value is set
                                // on the in-memory item and then passed through a callback to the
                                // stored record found by the id pair.
                                if (state != localBrainInfo.__x____x_xx_x___xx_x__xx)
                                {
                                    localBrainInfo.__x____x_xx_x___xx_x__xx = state;
                                    _xxx___xx__x__x_xx_xxxxx(
                                        _xx_xx_x_x__x__xxxxx__xx(_x_x_xxx_x_xxx______x_x,
                                            localBrainInfo.___x__x_xxx__xx_x__xxxx_, false), x =>
                                        {
                                            x._xx_xxx__x__x_x_xxx__xxx =
                                                localBrainInfo.__x____x_xx_x___xx_x__xx;
                                        });
                                }
                            }
                        }
                    }
                    else
                    {
                        __xxx_xxxxx_x__x__x__x_x._xx_x_x_x_x_xx__xxxxxx_x(
                            _x_xxxxx___xxxx_x__x_x._x_____xxxxx_xx_x___x_x_(
                                response.Errors.FirstOrDefault() ?? "", _x_x_xxx_x_xxx______x_x,
                                _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.___xx___xxxx_x_x__x,
                                ___x___xx_xx__x____xx_xx.__x___xx_x_xxxx_x_xx_));
                    }
                }
            }

            // The list may be empty when every flag is false, or when the id rules out the local
            // and remote sources and the fixed-source flag is off.
            return result;
        }
    }
}
