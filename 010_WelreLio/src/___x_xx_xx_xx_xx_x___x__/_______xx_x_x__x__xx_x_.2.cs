/*
 * Removes one brain from local storage, deleting its folders and its database entries while
 * reporting progress in steps, and builds the combined list of brain entries for an account from
 * offline, local and server sources. The removal method sets the brain's status and publishes an
 * event keyed by the brain's two ids before and after the work. It walks the brain's subfolders
 * twice, once through a native utility call and once to delete them, and passes the matching
 * entries to connection calls before it drops the in-memory entry. The list method adds a server
 * brain only when no entry with the same id is already in the list. It then checks each local
 * entry's status against the server's answer and stores any change through a delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using BrainInfo = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._____xxx___xxx___xxx_x__;
using BrainFilePaths = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.______xxxxx_xx__xxx____;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public partial class _______xx_x_x__x__xx_x_ : IClientLogic
    {
        /// <summary>
        /// Progress moves through fixed marks: 1 at start, 5 once the entry is found, 5 to 25 while
        /// subfolders pass through the native call, then 25, 30 after the database work, 30 to 85
        /// while subfolders are deleted, 90, and 100 on success. When showProgress is false the
        /// values are still set but never shown. Any exception inside the scope ends in the catch
        /// block, which reports the failure and returns, so callers see no exception unless a
        /// debugger is attached.
        /// </summary>
        public void _xx___xx___x_xx_xxx__xxx(__x__x_xxxxxx_x__xx____ brain, string brainName, _x_xxx_x_x_xxx__x_x_xx scope, bool showProgress = true)
        {
            ____xxxxxx_xxx_x__xx_xx_._xx_x_x_x_xx_x___x_x_x(brain);
            _x____x_____x_x___xxx_ progress = _x____x_____x_x___xxx_.___xxxxxx__xx_x_____xx__(_xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_(">èéãùú\u008Aï×Õ¥³«\u0097®\u0082\u0083\u009FÖDbbphJDV", "%Ï\u008Bù¯d÷\u0094P¦"), 0, false), (_x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__)0, (_x__xx_xxxx___x_x_xx____)1);
            progress._xxx_xxxx_x_xxx__xxxx = 1;
            if (showProgress)
            {
                _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(progress);
            }
            // Status 4 is set and the event with flag false is published before any work. The flag
            // true is sent only at the end, after every step has succeeded.
            __x__xxxx____xx_____x___(brain, (_______xxxx___x_xxx____x)4);
            __xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(brain._x__xxx__xx__x_x__xx__xx, brain._______xxx__xx_______x_, false));
            // The handle returned by scope stays open for all file and database work and is
            // disposed before the final success event.
            using (scope.___xx_x_x__x_xx_xx_xxxx_(null))
            {
                try
                {
                    // When this check holds, nothing is removed: the status becomes 1, a second
                    // false event is published, a message is shown, and the method returns without
                    // the final true event.
                    if (_xxxx_xxxxxxx__x_x_x(brain))
                    {
                        __x__xxxx____xx_____x___(brain, (_______xxxx___x_xxx____x)1);
                        __xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(brain._x__xxx__xx__x_x__xx__xx, brain._______xxx__xx_______x_, false));
                        if (showProgress)
                        {
                            progress.__x_xx_x___x__xxx_x_x___ = (_x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__)1;
                            _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(progress);
                            _xxx__x__x_x__x__x_x__x_.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("", "\u0006¡Ð\t2\u0011å=G?"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("¢\u0084\u0095\u0097lm?\\zJH@^\0;1>0K*\u001A\u0016äÁáÃîÁ", "ÀÑÉ\u008AÊúÌt"), 0, false));
                        }
                        return;
                    }
                    // Single throws when no entry, or more than one, matches both ids. That
                    // exception lands in the catch block, so the removal stops before any folder
                    // or database change.
                    _x__x___xxx____x__x_x_ localBrain = __x_xxx__x_x_____xx__xx_.Single((_x__x___xxx____x__x_x_ entry) =>
                        entry._x__x_xxx___xxxxxx___x == brain._______xxx__xx_______x_ && entry.__x_x__x___x_____xxxx__x == brain._x__xxx__xx__x_x__xx__xx);
                    progress._xxx_xxxx_x_xxx__xxxx = 5;
                    if (showProgress)
                    {
                        _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(progress);
                    }
                    string brainsFolder = ____xxxxxx_xxx_x__xx_xx_._x_______x____xx_x___xxx(brain);
                    DirectoryInfo brainsDir = new(brainsFolder);
                    // folderCount is read once and reused as the divisor for both progress loops.
                    // GetDirectories throws if the folder does not exist, and that also goes to
                    // the catch block.
                    int folderCount = brainsDir.GetDirectories().Count<DirectoryInfo>();
                    INativeCoreUtilities nativeUtilities = _x_xxxx_x___xxx__x__x.__x_xxx___xxxx__x__x_xx<INativeCoreUtilities>();
                    int index = 0;
                    foreach (DirectoryInfo directoryInfo in brainsDir.GetDirectories())
                    {
                        nativeUtilities._x__x_x_x_xx___x__xx___(directoryInfo.FullName, false);
                        // With 4 subfolders, index 0 to 3 gives 5, 10, 15 and 20, and the value
                        // reaches 25 only after the loop. With no subfolders the loop body never
                        // runs, so the zero divisor is never used.
                        progress._xxx_xxxx_x_xxx__xxxx = 5 + (int)((float)index / (float)folderCount * 20f);
                        if (showProgress)
                        {
                            _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(progress);
                        }
                        index++;
                    }
                    progress._xxx_xxxx_x_xxx__xxxx = 25;
                    if (showProgress)
                    {
                        _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(progress);
                    }
                    using (_xx_xxx_x_x__x__x_x__x_x connection = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
                    {
                        // SingleOrDefault returns null when no entry for this account matches the
                        // brain's id, and throws if more than one does. Each entry that is found
                        // goes to the same connection call, and the last call on the connection
                        // runs before it is disposed.
                        _x_xxx__xxx__xxx__xx_xx existingEntry = connection._x_x_xxxx___x___x__xx_xx(brain._x__xxx__xx__x_x__xx__xx).SingleOrDefault((_x_xxx__xxx__xxx__xx_xx entry) => entry._x___xx__x_x_xxxx_xxx_x == brain._______xxx__xx_______x_);
                        if (existingEntry != null)
                        {
                            connection._x_x_xxxxx_x_x___xx____x(existingEntry);
                        }
                        _xx_xxxxx____xxxxx__x_x_ brainEntry = connection._x_xxx_xx_xx___xx____x_x(brain._______xxx__xx_______x_, brain._x__xxx__xx__x_x__xx__xx);
                        if (brainEntry != null)
                        {
                            connection._x_x_xxxxx_x_x___xx____x(brainEntry);
                        }
                        connection._x_xxx_____xx_x__x______();
                    }
                    __xx__x_x_x___xx__x___(brain);
                    using (_xx_xxx_x_x__x__x_x__x_x connection = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
                    {
                        connection._x_x_xxxxx_x_x___xx____x(localBrain);
                        // The count looks for other entries that share localBrain's second key but
                        // have a different own id. Only when there are none are the training data
                        // and the record keyed by that shared value passed to the connection.
                        // Otherwise the brain's status is set back to 1 and they are left alone;
                        // for example, two entries sharing one key give a count of 1 and take the
                        // else branch.
                        if (__x_xxx__x_x_____xx__xx_.Count((_x__x___xxx____x__x_x_ entry) => entry.___xx___x_xxxx___x___xx_ != localBrain.___xx___x_xxxx___x___xx_ && entry._x__x_xxx___xxxxxx___x == localBrain._x__x_xxx___xxxxxx___x) == 0)
                        {
                            foreach (_x___xxxxx___xx__x_x_x_ trainData in _x___xx_x_x__x_xx___xxx.___x___x__xx____xxx____(localBrain._x__x_xxx___xxxxxx___x))
                            {
                                connection._x_x_xxxxx_x_x___xx____x(trainData);
                            }
                            connection._x_x_xxxxx_x_x___xx____x<_x___xx____x___x_xxxxx>(localBrain._x__x_xxx___xxxxxx___x);
                        }
                        else
                        {
                            __x__xxxx____xx_____x___(brain, (_______xxxx___x_xxx____x)1);
                        }
                        connection._x_xxx_____xx_x__x______();
                    }
                    progress._xxx_xxxx_x_xxx__xxxx = 30;
                    if (showProgress)
                    {
                        _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(progress);
                    }
                    if (Directory.Exists(brainsFolder))
                    {
                        int deletedCount = 0;
                        // GetDirectories reads the disk again here. Each subfolder is deleted
                        // recursively before the top folder, and progress still divides by the
                        // earlier folderCount: with 4 subfolders it shows 30, 43, 57 and 71, since
                        // 13.75, 27.5 and 41.25 are truncated.
                        foreach (DirectoryInfo folder in brainsDir.GetDirectories())
                        {
                            Directory.Delete(folder.FullName, true);
                            progress._xxx_xxxx_x_xxx__xxxx = 30 + (int)((float)deletedCount / (float)folderCount * 55f);
                            if (showProgress)
                            {
                                _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(progress);
                            }
                            deletedCount++;
                        }
                        Directory.Delete(brainsFolder, true);
                    }
                    progress._xxx_xxxx_x_xxx__xxxx = 90;
                    if (showProgress)
                    {
                        _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(progress);
                    }
                    // The in-memory entry is removed last, so a failure at any earlier step leaves
                    // it in the collection.
                    __x_xxx__x_x_____xx__xx_.Remove(localBrain);
                }
                catch (Exception ex)
                {
                    // The failure path publishes the event with false and logs the exception with
                    // code 1645. It rethrows only when a debugger is attached, and the bare throw
                    // keeps the original stack; otherwise a message is shown when showProgress is
                    // set.
                    __xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(brain._x__xxx__xx__x_x__xx__xx, brain._______xxx__xx_______x_, false));
                    __xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("\u0015E\u0001", "ù\"\u0003N\u0006\u0018"), new object[]
                    {
                        ex
                    }), 1645);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                    if (showProgress)
                    {
                        _xxx__x__x_x__x__x_x__x_.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("", "y\u0015êa¨!}m"), 0, false), _xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("ÊüýÏÅÖ\u0096û£¡±¯\u0087«\u0082\u0096\u0097h#QiPFB", "Ej*´yñ#\u0085"), 0, false));
                    }
                    return;
                }
            }
            // This line is reached only when the try block ends without returning, so the true
            // flag marks a completed removal.
            __xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(brain._x__xxx__xx__x_x__xx__xx, brain._______xxx__xx_______x_, true));
            if (showProgress)
            {
                progress._xxx_xxxx_x_xxx__xxxx = 100;
                // brainName fills the completion text. The final state 4 is set only when progress
                // is shown.
                progress._x_x___xx_x_xx_x_x_x_xxx = _xxxxx__xxxxxxx_xx____xx.GetText(__x_x_xx_xx_xx__x___xxx_("(\u001A\u001Bíçè¸ÙÁÇ×Í¥\u0085¼´µ\u008DÄµ\u009Dlbzpx", "AF/µ¤{1ø"), new string[] { brainName });
                progress.__x_xx_x___x__xxx_x_x___ = (_x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__)4;
                _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(progress);
            }
        }
        /// <summary>
        /// The three flags choose which sources are included. The account id must differ both from
        /// the constant id used for offline brains and from Guid.Empty before a service client is
        /// created, so for those ids only offline brains can appear.
        /// </summary>
        public List<___xx_xxxxx__x____xx_xx> ______x__x__xx_xx_______(Guid accountId, bool includeOfflineBrains, bool includeLocalBrains, bool includeServerBrains)
        {
            List<___xx_xxxxx__x____xx_xx> list = new();
            if (includeOfflineBrains)
            {
                // Offline entries are loaded with the constant id and no service client.
                list.AddRange(this._xx_____xx_xxx_x_x_____(_xx_xx____xx___x_x__x.___x_xxxx___x______xx__x._xx_x_x_x__xx_xx_x, null));
            }
            if (accountId != _xx_xx____xx___x_x__x.___x_xxxx___x______xx__x._xx_x_x_x__xx_xx_x && accountId != Guid.Empty)
            {
                // localBrains stays null when local brains are not requested, and that later skips
                // the status check.
                List<___xx_xxxxx__x____xx_xx> localBrains = null;
                WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x.___xxxx____x_____xx_x__ serviceClient = this._xxx_xxx_x____xx_xx_xxx_(accountId);
                if (includeLocalBrains)
                {
                    localBrains = this._xx_____xx_xxx_x_x_____(accountId, serviceClient);
                    list.AddRange(localBrains);
                }
                if (includeServerBrains)
                {
                    WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x._xx_x_x__xx____x__xxx_x account = this.__xx_xx__x_xx_x____x__(accountId);
                    WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.__x_x_xx_x_x_x___xx_xxxx brainsResult = serviceClient._x_xxx_x___x___x___xxx__();
                    if (brainsResult._xxx___x_x__x_x__x_x__x_())
                    {
                        List<BrainInfo> data = brainsResult.Data;
                        foreach (BrainInfo brainInfo in data)
                        {
                            // An id already in the list, whether from offline, local or an earlier
                            // server item, blocks the new entry. For example, local A plus server
                            // A and B yields one A and a new server entry B.
                            if (!list.Any((___xx_xxxxx__x____xx_xx entry) => entry._xxx_xx__xxxxxx_xx_xx_xx == brainInfo.__xxxx____xx_xx_xxxxxx))
                            {
                                string brainFolder = this._xx_x____xx___xx______x_.__x__xx_____x_xx___xx__(brainInfo.__xxxx____xx_xx_xxxxxx, false);
                                BrainFilePaths brainFilePaths = this.____x_xxx_____x____xx__x(accountId, brainInfo.__xxxx____xx_xx_xxxxxx);
                                // Server-only entries get a fixed status and a record lookup with
                                // the final argument true, unlike the false used when updating
                                // local entries.
                                list.Add(new ___xx_xxxxx__x____xx_xx(brainInfo, accountId, account, serviceClient, this._xxxx__xxx_xx_x_xxxxx_xx(accountId, brainInfo.__xxxx____xx_xx_xxxxxx, true), null, _xx____xxxxx__x__xx____x._xxxx_xxx_xx__xxxxxx_x_x, true, brainFolder, brainFilePaths, true));
                            }
                        }
                        if (localBrains != null)
                        {
                            foreach (___xx_xxxxx__x____xx_xx localBrainInfo in localBrains)
                            {
                                _xx____xxxxx__x__xx____x status;
                                // A local entry missing from the server data gets the first
                                // status, and one present there gets the second. With server ids A
                                // and B, local A gets the second status and local C the first.
                                if (data.Count((BrainInfo entry) =>
                                           entry.__xxxx____xx_xx_xxxxxx == localBrainInfo._xxx_xx__xxxxxx_xx_xx_xx) == 0)
                                {
                                    status =
                                        _xx____xxxxx__x__xx____x.___x___x_x_x_x_xxxx_x___;
                                }
                                else
                                {
                                    status =
                                        _xx____xxxxx__x__xx____x._xx__xxxxx___x_xx__x_x_x;
                                }
                                // Only a changed status is written, through a delegate that copies
                                // it onto the stored entry, so unchanged entries cause no update
                                // call.
                                if (status != localBrainInfo.__xxx__xx__x_x_xx_x__xx_)
                                {
                                    localBrainInfo.__xxx__xx__x_x_xx_x__xx_ = status;
                                    this._xxx_xx_xxxx__x_x_xxx__x(this._xxxx__xxx_xx_x_xxxxx_xx(accountId, localBrainInfo._xxx_xx__xxxxxx_xx_xx_xx, false), delegate (_x__x___xxx____x__x_x_ entry)
                                    {
                                        entry._x___x_x___xx_x___x____ = localBrainInfo.__xxx__xx__x_x_xx_x__xx_;
                                    });
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the result check fails, no server entries are added and local
                        // statuses stay unchanged. The first error, or an empty string, is shown
                        // for this account in state 3.
                        _xxx__x__x_x__x__x_x__x_._xx____x______x_xx_xxxxx(_x____x_____x_x___xxx_._xxxxxxx___xx___xx_xxx(brainsResult.Errors.FirstOrDefault() ?? "", accountId, (_x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__)3, (_x__xx_xxxx___x_x_xx____)0));
                    }
                }
            }
            // Entries come back in the order offline, local, then server-only.
            return list;
        }
    }
}
