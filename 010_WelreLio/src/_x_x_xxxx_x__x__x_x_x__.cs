/*
 * Deletes a stored brain from disk and from two database contexts while reporting staged progress,
 * and builds the list of brains a user can see from default, local and online sources. Deletion
 * walks through fixed progress points: 1, 5, 25, 30, 90 and finally 100. It removes the matching
 * in-memory entry only after every disk and database step has succeeded. The listing merges online
 * results into the local ones by brain id and writes back any local state that changed. Both
 * methods report through the same progress reporter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_;

namespace WelreLio
{
    namespace _x_x_x_xxxx_xxxxx__xx_xx
    {
        public partial class _x_x_xxxx_x__x__x_x_x__
        {
            #region Methods
            /// <summary>
            /// Progress only reaches the reporter when reportProgress is true, but the brain state
            /// changes and the deletions happen either way. Any exception inside the session scope
            /// is logged and swallowed, unless a debugger is attached.
            /// </summary>
            public void ___xxxx_x_xx_x___x___xx_(_x__xxx_x__x_x__xx_xxx_ brain, string brainName, _x_x_x__x_________x___x session, bool reportProgress = true)
            {
                _xx_xxx__xxxxx____xxx_x_._x_x___xxx___x_xxxxxx_(brain);
                // The progress object is created once and changed in place, so every report call
                // sends the same instance with its new percentage or state.
                ___xxx______xx__xx__xx_x progress = ___xxx______xx__xx__xx_x.__x_x__x__x_x___x_xx__xx(Translator.GetText(__x_x____x__x_x_x_x_x_x_("µ\u0091akar2gO]]K#\u000F&:\u000B\u0007^3\u001BééçóÏÏ", "R®Ã-¸-\u0019y\t\u0091"), 0, false), ___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.InProgress, __xx____x_xxxx__x_xxx___.Local);
                progress._xxxxxxx_x__xxxxx_x_____ = 1;
                if (reportProgress) _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(progress);
                // Sets this state before the check below, so a brain that passes that check still
                // ends up with a new state even though nothing is deleted.
                ___xx__x_xx__xx_______xx(brain, _x__xxx_xx_x______xxx.SubmittingDownload);
                __x_x_xxxxxx_x__xxx_xxxx._xx__x_x________xx_xx_x();
                // The session scope wraps every database and disk step, so it is disposed on both
                // the early returns and the normal path.
                using (session.__xxxx____xxx__xx_x__x_(null))
                {
                    try
                    {
                        // When this check holds, deletion is refused: the state is changed,
                        // progress is marked as aborted, a message is shown and the method returns
                        // without touching files or records.
                        if (__xx__xxx__x_xx__xxxxx_x(brain))
                        {
                            ___xx__x_xx__xx_______xx(brain, _x__xxx_xx_x______xxx.InitiatingTransfer);
                            __x_x_xxxxxx_x__xxx_xxxx._xx__x_x________xx_xx_x();
                            if (reportProgress)
                            {
                                progress._x____x__xxxx_xx_xx_xxx = ___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Aborted;
                                _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(progress);
                                _x___xxx_xx___xx_x___x__._xxx_x_xxxxx_x_xxxx_xx__(Translator.GetText(__x_x____x__x_x_x_x_x_x_("cGTP,-\u007F\u001C:\n\u0008\0\u001EÀûñþð\u008BøÚÎ\u00AD\u00AD", "¦\u0013ú"), 0, false), Translator.GetText(__x_x____x__x_x_x_x_x_x_("", "\u0012W'\u009B2ø½Íõ"), 0, false));
                            }
                            return;
                        }
                        // Single throws if no entry or more than one entry matches both keys. The
                        // catch block below handles that the same way as any other failure.
                        _xx_xxx__xxx_x___xxx_x_ entry = System.Linq.Enumerable.Single(____x_x__xxx_xx_xx_x_xxx, item => item._x__xx______x_x_xxx_x_x == brain.___xxx_xx__x__xx_x___x__ && item._x_x_xxx_xxx__x_x_xxx_x == brain.____x____xxxxx_xxxxxx_);
                        progress._xxxxxxx_x__xxxxx_x_____ = 5;
                        if (reportProgress) _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(progress);
                        var brainFolder = _xx_xxx__xxxxx____xxx_x_.___xx__x_xxx__x_______(brain);
                        var folderInfo = new DirectoryInfo(brainFolder);
                        // The count is taken once and used as the divisor for both progress loops.
                        // With no subdirectories both loops are skipped, so nothing is divided by
                        // zero.
                        var folderCount = folderInfo.GetDirectories().Count();
                        var def = ___x______xxx_xxx__xxx_.__xx_xxx_x__xxxx_xx_xx<INativeCoreUtilities>();
                        int cou = 0;
                        foreach (var directory in folderInfo.GetDirectories())
                        {
                            def.__x____x_x__x_x__xx_xxxx(directory.FullName, false);
                            // The percentage moves from 5 towards 25 across this loop. With 10
                            // subdirectories and cou at 2, it is 5 + 0.2 × 20 = 9. On the last
                            // pass (cou = 9) it is 23, and the line after the loop sets it to 25.
                            progress._xxxxxxx_x__xxxxx_x_____ = 5 + (int)(((float)cou) / ((float)folderCount) * 20);
                            if (reportProgress) _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(progress);
                            cou++;
                        }
                        progress._xxxxxxx_x__xxxxx_x_____ = 25;
                        if (reportProgress) _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(progress);
                        using (var context = __xxx___x__xx_xxx__x_.__xx__x___x_xxx_xx_x__x_())
                        {
                            // The record is queried by one brain key and filtered by the other.
                            // SingleOrDefault returns null when nothing matches, and throws if
                            // more than one record matches.
                            var existingRecord = context.____xxx_xx____xx_x___x(brain.____x____xxxxx_xxxxxx_).SingleOrDefault(record => record.__xx__xx__xxx__xx_______ == brain.___xxx_xx__x__xx_x___x__);
                            if (existingRecord != null) context._x____x_xxx___xx_xx___x<__x_x__xx_xxxx_xx_xx__>(existingRecord);

                            // Both removals are saved together by the call that follows, before
                            // the second context is opened.
                            var syncRecord = context._xxx_x___xxx____xx_x_x_x(brain.___xxx_xx__x__xx_x___x__, brain.____x____xxxxx_xxxxxx_);
                            if (syncRecord != null) context._x____x_xxx___xx_xx___x<_xxxxxx____xx__xxxxxxxx_>(syncRecord);
                            context._xxx___xxx_xx___xxx__x();
                        }
                        __xx_x_x____xx_x__x_____(brain);
                        using (var context = __xxx___x__xx_xxx__x_.__xx__x___x_xxx_xx_x__x_())
                        {
                            context._x____x_xxx___xx_xx___x<_xx_xxx__xxx_x___xxx_x_>(entry);
                            // The in-memory collection still holds this entry until it is removed
                            // at the end of the try block. That is why entries with the same id
                            // are excluded from the count. A count of zero means no other entry
                            // shares the key, so its dependent records and the shared object are
                            // removed as well.
                            if (System.Linq.Enumerable.Count(____x_x__xxx_xx_xx_x_xxx, item => item._xxx___x____xxxxx___xxx_ != entry._xxx___x____xxxxx___xxx_ && item._x__xx______x_x_xxx_x_x == entry._x__xx______x_x_xxx_x_x) == 0)
                            {
                                foreach (var lb in context._x__xx_x_xxxxx__x_x___x_(entry._x__xx______x_x_xxx_x_x))
                                {
                                    context._x____x_xxx___xx_xx___x<_xx_x_xxx__x___xxx_xx__x>(lb);
                                }
                                context._x____x_xxx___xx_xx___x<_x_x___x___xxx_x__xx__xx>(entry._x__xx______x_x_xxx_x_x);
                            }
                            else
                            {
                                // Another entry still uses the shared key, so those records are
                                // kept and only the brain's state is changed.
                                ___xx__x_xx__xx_______xx(brain, _x__xxx_xx_x______xxx.InitiatingTransfer);
                            }

                            context._xxx___xxx_xx___xxx__x();
                        }

                        progress._xxxxxxx_x__xxxxx_x_____ = 30;
                        if (reportProgress) _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(progress);
                        // Directories are enumerated again here rather than reusing the earlier
                        // listing. Each one is deleted recursively before the root folder itself.
                        if (Directory.Exists(brainFolder))
                        {
                            var deletedCount = 0;
                            foreach (var directory in folderInfo.GetDirectories())
                            {
                                Directory.Delete(directory.FullName, true);
                                // The percentage moves from 30 towards 85. For example, the fifth
                                // of 10 directories (deletedCount 4) gives 30 + 0.4 × 20 … more
                                // precisely 30 + 0.4 × 55 = 52. It then jumps to 90 once the
                                // folder is gone.
                                progress._xxxxxxx_x__xxxxx_x_____ = 30 + (int)(((float)deletedCount) / ((float)folderCount) * 55);
                                if (reportProgress) _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(progress);
                                deletedCount++;
                            }
                            Directory.Delete(brainFolder, true);
                        }
                        progress._xxxxxxx_x__xxxxx_x_____ = 90;
                        if (reportProgress) _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(progress);

                        // The entry is removed from memory last, so a failure in any earlier step
                        // leaves it listed.
                        ____x_x__xxx_xx_xx_x_xxx.Remove(entry);
                    }
                    catch (Exception ex)
                    {
                        __x_x_xxxxxx_x__xxx_xxxx._xx__x_x________xx_xx_x();
                        // The exception is passed into the formatted log message, and the number
                        // is sent alongside it.
                        _x_x__xxxxxx__xx_xx__x_._xx_x___xx_xxxx_xx_x__x(_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(__x_x____x__x_x_x_x_x_x_("s?k", "¤Æk14UÏ\u0090ÖmO"), new object[] { ex }), 1449);
                        // A bare throw keeps the original stack trace when a debugger is attached.
                        // Otherwise the failure ends here and the method returns without sending
                        // the completed report.
                        if (Debugger.IsAttached)
                            throw;
                        if (reportProgress) _x___xxx_xx___xx_x___x__._xxx_x_xxxxx_x_xxxx_xx__(Translator.GetText(__x_x____x__x_x_x_x_x_x_("@bsuO@\0qY//%=\u001D\u0014\u000C\u001D\u0015¬ÝùãòÀ", "À\u000FjÉ¯E"), 0, false), Translator.GetText(__x_x____x__x_x_x_x_x_x_("pR#%?0p!\t\u001F\u001FõíÍäüÍÅ\u009Cü²µ¡§", "\u009EâÝÔ³"), 0, false));
                        return;
                    }
                }
                // Only reached after the try block finished without returning, so the completed
                // report is never sent for a refused or failed deletion.
                __x_x_xxxxxx_x__xxx_xxxx._xx__x_x________xx_xx_x();
                if (reportProgress)
                {
                    progress._xxxxxxx_x__xxxxx_x_____ = 100;
                    // brainName is passed as the only argument for the translated completion text.
                    progress._xxx__xx__xx_xxxx_x___x = Translator.GetText(__x_x____x__x_x_x_x_x_x_("çÃÐÔÐ¡ã\u0090¾\u008E\u008C\u0084\u0092¼tl}u\u000CmU[[1)7", "\u008C\u0084\u0092¼t\u0007l}u\u000CmU[[1)7"), new string[] { brainName });
                    progress._x____x__xxxx_xx_xx_xxx = ___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Completed;
                    _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(progress);
                }
            }

            /// <summary>
            /// The default set is added first, then the local brains, then online brains whose id
            /// is not already in the result. A user id that is empty or equal to the default id
            /// gets only the default set.
            /// </summary>
            public List<_x_x___xxx__xx_x_x_xx__> _xx_xxxx_x_xx_x__xx___x(Guid userId, bool includeDefault, bool includeLocal, bool includeOnline)
            {
                var result = new List<_x_x___xxx__xx_x_x_xx__>();

                if (includeDefault)
                {
                    // Default brains are fetched with no brain service, unlike the user's own
                    // brains, which use the service created below.
                    result.AddRange(____xx__xxxx_x_x_x_xxx__(___xx________xx_xxxx__x._x______xx_x_______xxxx, null));
                }

                if (userId != ___xx________xx_xxxx__x._x______xx_x_______xxxx && userId != Guid.Empty)
                {
                    List<_x_x___xxx__xx_x_x_xx__> brains = null;
                    var brainService = _x_x__xxx_xxx_xxx_xxxx_x(userId);
                    // The brains variable stays null unless includeLocal is set. As a result, the
                    // state reconciliation further down only runs when both local and online
                    // results are requested.
                    if (includeLocal || includeOnline)
                    {
                        if (includeLocal)
                        {
                            brains = ____xx__xxxx_x_x_x_xxx__(userId, brainService);
                            result.AddRange(brains);
                        }

                        if (includeOnline)
                        {
                            var accountInfo = _xx__xxx_xx_____xx__x_(userId);
                            var onlineResult = brainService._x_xx__x_xxx__x___xxxxx();
                            if (onlineResult._x_x___xxxxx__xxxx___x__())
                            {
                                var onlineBrains = onlineResult.Data;
                                foreach (var brainInfo in onlineBrains)
                                {
                                    // This check runs against the whole result so far, including
                                    // default, local and already added online brains. An online
                                    // brain is added only when its id is not already present.
                                    if (
                                        result.Count(item => item.___xxxxx______x_xx__xxx_ == brainInfo._x___xx__x_xx_x___x_____) <= 0)
                                    {
                                        string brainTitle = _xx_xx_x__xxxx__x__x_xxx._____xx_xx________xx___x(brainInfo._x___xx__x_xx_x___x_____);

                                        var brainDetails = __x_____x__xx__xxxx_x_x_(userId, brainInfo._x___xx__x_xx_x___x_____);

                                        result.Add(new _x_x___xxx__xx_x_x_xx__(brainInfo, userId,
                                                                                        accountInfo, brainService,
                                                                                _x_x___x_x__x____xx_x_xx(userId, brainInfo._x___xx__x_xx_x___x_____, true), null, _x_xxx________x_x____x_._xx____xxxx_xx____xxx_xx, 
                                                                                true, brainTitle, brainDetails));

                                    }
                                }

                                // Local brains get one state if the online list has their id and
                                // another if it does not. The value assigned first is always
                                // overwritten.
                                if (brains != null)
                                {
                                    foreach (var localBrainInfo in brains)
                                    {
                                        _x_xxx________x_x____x_ state = _x_xxx________x_x____x_.______x__xxx_x____xx_xxx;
                                        if (
                                            onlineBrains.Count(item => item._x___xx__x_xx_x___x_____ == localBrainInfo.___xxxxx______x_xx__xxx_) == 0)
                                        {
                                            state = _x_xxx________x_x____x_.___x__x__x_x____x_xx___x;
                                        }
                                        else
                                        {
                                            state = _x_xxx________x_x____x_.____xx____xxx_xxx_xx_x__;
                                        }

                                        // A record is written only when the computed state differs
                                        // from the stored one, so unchanged brains cost no
                                        // database update.
                                        if (state != localBrainInfo.___x_xx_____x__x___xxx_)
                                        {
                                            localBrainInfo.___x_xx_____x__x___xxx_ = state;
                                            // The same lookup used when building online items is
                                            // called here with false. The callback copies the new
                                            // state into the stored record.
                                            __x_xx_x__xx_x___x_xx_(_x_x___x_x__x____xx_x_xx(userId, localBrainInfo.___xxxxx______x_xx__xxx_, false), record =>
                                            {
                                                record.__xxxxx______x_____x = localBrainInfo.___x_xx_____x__x___xxx_;
                                            });
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A failed online query is reported as an error on the client
                                // side, using the first error if there is one. The result still
                                // holds whatever default and local brains were added.
                                _x___xxx_xx___xx_x___x__.__xxxxxx____x__x____x_(___xxx______xx__xx__xx_x._x_xxxx_x_xx___xxxxxx___(onlineResult.Errors.FirstOrDefault() ?? "", userId, ___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Error, __xx____x_xxxx__x_xxx___.Client));
                            }
                        }
                    }
                }

                // Because each source is appended in turn, the returned list is ordered as default
                // brains, then local brains, then online brains.
                return result;
            }
            #endregion
        }
    }
}
