/*
 * Removes one local item and builds a combined list of items, reporting progress through a shared
 * notification object. The removal method checks the target first and may stop early. Otherwise it
 * runs a native step over each subfolder, deletes the target's sync state, entry and record from
 * storage, deletes its folder from disk and finally drops it from the in-memory list. Events
 * raised with a false flag mark the start and any failure, and one raised with true marks success.
 * The listing method merges entries for a fixed id, local entries for a given id and entries
 * reported by that id's server, then updates the stored status of local entries against the
 * server's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;
using WelreLio._x_x___x_xx_xx_xx______x._x___x_x___x_x__x_____xx;
using WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_;

namespace WelreLio._x_x___x_xx_xx_xx______x {
    public partial class __xx_x__xxxx_xxx__xxx__x : IClientLogic {
        /// <summary>
        /// Removes the item named by the first argument. The string is used only in the final
        /// success text, and the third argument supplies a scope held for the whole removal. When
        /// the flag is false, every notification is skipped but the work and the events still
        /// happen.
        /// </summary>
        public void __x_x_x_x_xxxxxx_x__x_x_(_xx_xxx_xx_xx__xxxxx___ _xxxxx_xxx____xxxxxxxxxx, string __xxx____x_x__xxx_x_xxx_, ____xxxxx_xx___xxxx__ ____x___xx___x____x____, bool _x_x__xxx____x___xxxx = true) {
            __x_xx_x__xx__x__xx___x_.__x__xxxx_xx_x_xxxxx_x__(_xxxxx_xxx____xxxxxxxxxx);
            // One notification instance is created here and reused: each later step changes its
            // progress or type and passes the same object again.
            _xx__xxx__x__x_x____x__x notification = _xx__xxx__x__x_x____x__x._x_____xx_xx_xxxxxxxx_xx(_x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____(" \u0002\u0013\u0015ïà\u00A0ÑùÏÏÅÝý´¬½µÌ\u00AD\u0095\u009B\u009Brdz|", ""), 0, false), _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.progress, _xxxx_____x_x_x_xxxx_xxx.normal);
            notification.__xxxx_xxxxxx_x__xxxx_x = 1;
            if (_x_x__xxx____x___xxxx) {
                __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(notification);
            }
            // The start event carries false; the matching event with true is raised only at the
            // end, after the whole removal has succeeded.
            ____xx_______x__xxxx_(_xxxxx_xxx____xxxxxxxxxx, __x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x.active);
            ___x___xx_xxxx___xx___x_._xx_x___xxxx___x__x____x(new _x__xxxxxxx__x_x____xxxx(_xxxxx_xxx____xxxxxxxxxx._x_xxx_xxxxxx_x_xx__, _xxxxx_xxx____xxxxxxxxxx._xx_xxx________xxx___x_x, false));
            // The scope is disposed on every exit from this block: the early return, the return in
            // the catch, and a rethrow under the debugger.
            using (____x___xx___x____x____._xx___x_x_xxxx_x_xx_x_xx(null)) {
                try {
                    // When this check is true, nothing is deleted. The status goes back to
                    // initializing, the notification becomes info, a message is shown and the
                    // method returns before the success event.
                    if (_x_x_xx_xx__x_xx_xxx(_xxxxx_xxx____xxxxxxxxxx)) {
                        ____xx_______x__xxxx_(_xxxxx_xxx____xxxxxxxxxx, __x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x.initializing);
                        ___x___xx_xxxx___xx___x_._xx_x___xxxx___x__x____x(new _x__xxxxxxx__x_x____xxxx(_xxxxx_xxx____xxxxxxxxxx._x_xxx_xxxxxx_x_xx__, _xxxxx_xxx____xxxxxxxxxx._xx_xxx________xxx___x_x, false));
                        if (_x_x__xxx____x___xxxx) {
                            notification.___x_xx_xx___x_xx____x_ = _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.info;
                            __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(notification);
                            __xxxx_xx___x__x_x____xx.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("", "m\u00ADvïÖ¬-\u0011\u0006"), 0, false), _x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("\u001A\u000C\r\u001F\u0015æ¦ËóñÁß×û²¦§»ò¥\u0083\u009D\u009DIi[fy", ""), 0, false));
                        }
                        return;
                    }
                    // Single throws when zero or several list entries match both keys; the catch
                    // below turns that into the failure path.
                    _x______x___xx_x___xxxx_ localBrain = ___xxxxx_x_xx__x__xx___x.Single(b => b._xxx__x_xxx_____xx__xxx == _xxxxx_xxx____xxxxxxxxxx._xx_xxx________xxx___x_x && b._xx_x______xx_xxxx_xx == _xxxxx_xxx____xxxxxxxxxx._x_xxx_xxxxxx_x_xx__);
                    notification.__xxxx_xxxxxx_x__xxxx_x = 5;
                    if (_x_x__xxx____x___xxxx) {
                        __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(notification);
                    }
                    string brainFolder = __x_xx_x__xx__x__xx___x_.__x_x__x__xx_xx_xx_xxx_x(_xxxxx_xxx____xxxxxxxxxx);
                    DirectoryInfo brainDirectory = new DirectoryInfo(brainFolder);
                    // The subfolder count is taken once and used as the divisor for both progress
                    // loops. With no subfolders neither loop runs, so no division by zero happens.
                    int subFolderCount = brainDirectory.GetDirectories().Count();
                    INativeCoreUtilities nativeUtilities = __x_xxxxx__x_x_x_x__x_x_._xx____x_x____xx___xxxx_<INativeCoreUtilities>();
                    int index = 0;
                    foreach (DirectoryInfo subDirectory in brainDirectory.GetDirectories()) {
                        nativeUtilities._x__xx___xx__xxx_x__x_(subDirectory.FullName, false);
                        // Progress moves from 5 toward 25. With 4 subfolders the indexes 0 to 3
                        // give 5, 10, 15 and 20, and 25 is set after the loop.
                        notification.__xxxx_xxxxxx_x__xxxx_x = 5 + (int)(index / (float)subFolderCount * 20f);
                        if (_x_x__xxx____x___xxxx) {
                            __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(notification);
                        }
                        index++;
                    }
                    notification.__xxxx_xxxxxx_x__xxxx_x = 25;
                    if (_x_x__xxx____x___xxxx) {
                        __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(notification);
                    }
                    using (_xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_()) {
                        // SingleOrDefault throws if more than one sync state matches; a missing
                        // one is simply skipped.
                        __x___x___xxxxx__xxxxx syncState = connection.____xxx__xx__xx____xxxxx(_xxxxx_xxx____xxxxxxxxxx._x_xxx_xxxxxx_x_xx__).SingleOrDefault(s => s.___x__xxxx_xxx___x_x_x == _xxxxx_xxx____xxxxxxxxxx._xx_xxx________xxx___x_x);
                        if (syncState != null) {
                            connection.___x__xxxxx____x____x_xx(syncState);
                        }
                        _x___xx_x_xxxx_x_xxxxx_x entry = connection._x_xx__xx_x_x__xxxxxxx_(_xxxxx_xxx____xxxxxxxxxx._xx_xxx________xxx___x_x, _xxxxx_xxx____xxxxxxxxxx._x_xxx_xxxxxx_x_xx__);
                        if (entry != null) {
                            connection.___x__xxxxx____x____x_xx(entry);
                        }
                        connection._x_x__x___xxxxxxxx___xx_();
                    }
                    ___x__xx__x_x_xxx___x__(_xxxxx_xxx____xxxxxxxxxx);
                    using (_xx_x_x_xxx_x_______xx dataConnection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_()) {
                        dataConnection.___x__xxxxx____x____x_xx(localBrain);
                        // The list still holds this entry here, so other entries are counted by a
                        // different id but the same shared value. Only when none remain are the
                        // shared value's items and the value itself removed; otherwise the status
                        // is set to initializing again.
                        if (___xxxxx_x_xx__x__xx___x.Count(b => b._x_x_xx_xxx__xx_xx__x_x != localBrain._x_x_xx_xxx__xx_xx__x_x && b._xxx__x_xxx_____xx__xxx == localBrain._xxx__x_xxx_____xx__xxx) == 0) {
                            foreach (___xx___xx___xx__xx___x_ item in ___x_x____x_xx_xxxx__x_.__xx__x__x_x____xxxx_(localBrain._xxx__x_xxx_____xx__xxx)) {
                                dataConnection.___x__xxxxx____x____x_xx(item);
                            }
                            dataConnection.___x__xxxxx____x____x_xx(localBrain._xxx__x_xxx_____xx__xxx);
                        } else {
                            ____xx_______x__xxxx_(_xxxxx_xxx____xxxxxxxxxx, __x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x.initializing);
                        }
                        dataConnection._x_x__x___xxxxxxxx___xx_();
                    }
                    notification.__xxxx_xxxxxx_x__xxxx_x = 30;
                    if (_x_x__xxx____x___xxxx) {
                        __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(notification);
                    }
                    if (System.IO.Directory.Exists(brainFolder)) {
                        int deleteIndex = 0;
                        // Each subfolder is deleted recursively, then the folder itself. With 4
                        // subfolders progress reads 30, 43, 57 and 71 before the jump to 90.
                        foreach (DirectoryInfo subDirectory in brainDirectory.GetDirectories()) {
                            Directory.Delete(subDirectory.FullName, true);
                            notification.__xxxx_xxxxxx_x__xxxx_x = 30 + (int)((deleteIndex / (float)subFolderCount) * 55);
                            if (_x_x__xxx____x___xxxx) {
                                __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(notification);
                            }
                            deleteIndex++;
                        }
                        Directory.Delete(brainFolder, true);
                    }
                    notification.__xxxx_xxxxxx_x__xxxx_x = 90;
                    if (_x_x__xxx____x___xxxx) {
                        __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(notification);
                    }
                    // The in-memory entry is removed last, so a failure in storage or disk work
                    // leaves it in the list.
                    ___xxxxx_x_xx__x__xx___x.Remove(localBrain);
                } catch (Exception ex) {
                    // On failure, the event is raised with false, the exception is logged with
                    // code 1636, and the method returns without the success event.
                    ___x___xx_xxxx___xx___x_._xx_x___xxxx___x__x____x(new _x__xxxxxxx__x_x____xxxx(_xxxxx_xxx____xxxxxxxxxx._x_xxx_xxxxxx_x_xx__, _xxxxx_xxx____xxxxxxxxxx._xx_xxx________xxx___x_x, false));
                    _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xx__xx___xxx__x____("*h\"", "\u0017\u001Fù!4×"), new object[]
                    {
                        ex
                    }), 1636);
                    // With a debugger attached, the exception is rethrown with its original stack
                    // instead of showing the failure message.
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                    if (_x_x__xxx____x___xxxx) {
                        __xxxx_xx___x__x_x____xx.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("dNOYS$d\u0015=3\u0003\u0019\u00119ðèùù°ñÅÇÖ¤", "\u0090\u000E§Ùä¾Êê\u0086¹9¹|"), 0, false), _x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("YMJ^V'i\n00\u0006\u001E\u0014:\rçäúµçÛÂØÌ", "\u009EDoÊ@\u0013F"), 0, false));
                    }
                    return;
                }
            }
            // Reached only when neither the early return nor the catch ran.
            ___x___xx_xxxx___xx___x_._xx_x___xxxx___x__x____x(new _x__xxxxxxx__x_x____xxxx(_xxxxx_xxx____xxxxxxxxxx._x_xxx_xxxxxx_x_xx__, _xxxxx_xxx____xxxxxxxxxx._xx_xxx________xxx___x_x, true));
            if (_x_x__xxx____x___xxxx) {
                notification.__xxxx_xxxxxx_x__xxxx_x = 100;
                notification.___xxxx_____xxx___x_x__ = _x__x__x_xx_x__x_x.GetText(__xx__xx___xxx__x____("", "\u0086ß\u001CX,"), new string[] { __xxx____x_x__xxx_x_xxx_ });
                notification.___x_xx_xx___x_xx____x_ = _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.success;
                __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(notification);
            }
        }

        /// <summary>
        /// Builds a list from up to three sources chosen by the flags: the fixed-id set, local
        /// entries for the given id, and entries listed by that id's server.
        /// </summary>
        public List<___x__x_x_xx__x___x> ______x___xx___xxx___xx(Guid _xx___xx_x_xx___xx__x_xx, bool _xx__xxxxx_x_x_x__xx__x, bool _x___xxx__xx_xx_x_xxxxxx, bool ___x_x__x___xx_xxxx_x__x) {
            List<___x__x_x_xx__x___x> result = new List<___x__x_x_xx__x___x>();
            if (_xx__xxxxx_x_x_x__xx__x) {
                // The fixed-id set is read with no server object.
                result.AddRange(__x_____x_x_xx__xxx___xx(___x_xx_xxxx__x_x_xx_._x__xx_x_xx__x_xx_____, null));
            }
            // An empty id or the fixed id adds nothing more, so only the first flag can add
            // entries in that case.
            if (_xx___xx_x_xx___xx__x_xx != ___x_xx_xxxx__x_x_xx_._x__xx_x_xx__x_xx_____ && _xx___xx_x_xx___xx__x_xx != Guid.Empty) {
                List<___x__x_x_xx__x___x> localBrains = null;
                // The server is looked up whenever this branch runs, even if both later flags are
                // false.
                _xx_x__xxxxxx_x_x__x____ server = _xxxx_x___xx_xx_x_x__x__(_xx___xx_x_xx___xx__x_xx);
                if (_x___xxx__xx_xx_x_xxxxxx) {
                    localBrains = __x_____x_x_xx__xxx___xx(_xx___xx_x_xx___xx__x_xx, server);
                    result.AddRange(localBrains);
                }
                if (___x_x__x___xx_xxxx_x__x) {
                    ___x_x__xx_x___xx_xx__xx user = __x______x_x_x__x__x_xxx(_xx___xx_x_xx___xx__x_xx);
                    _xx_xx__x__x__xxx_xx_xx_ response = server.__xx_x_xxxx___x___xx_x();
                    if (response._x_xx_x__xx_xxx__xx_x()) {
                        List<__x_xxxxxx_xxxx___x___._x__x_xx___x_xx_____x._xxxxxx___xxx______x___x> remoteBrains = response.Data;
                        foreach (__x_xxxxxx_xxxx___x___._x__x_xx___x_xx_____x._xxxxxx___xxx______x___x brainInfo in remoteBrains) {
                            // A remote entry is added only when no entry already in the result has
                            // the same id, so local and fixed-set entries take precedence over
                            // server data.
                            if (!result.Any(b => b._xxx_xx_x_xxx__xx___x_ == brainInfo.__xxx___x__xxx__x_x_xxx)) {
                                string brainPath = ___x_____x_x___x_x_x___.__xx___xx_xx_x____xxx__(brainInfo.__xxx___x__xxx__x_x_xxx, false);
                                __x_xxxxxx_xxxx___x___._xx__x_x___xx_xxxx_xx__ brainSettings = _xxxx_xx____xxxxxx_xxxx(_xx___xx_x_xx___xx__x_xx, brainInfo.__xxx___x__xxx__x_x_xxx);
                                // Entries known only to the server are built with a fixed status
                                // and a path resolved from their id.
                                result.Add(new ___x__x_x_xx__x___x(brainInfo, _xx___xx_x_xx___xx__x_xx, user, server, this._xxxxx__x____xxx_xx___(_xx___xx_x_xx___xx__x_xx, brainInfo.__xxx___x__xxx__x_x_xxx, true), null, _xx_____xx__x_____x_x_.__x__xx__xxxx___xxx_xxxx, true, brainPath, brainSettings, true));
                            }
                        }
                        // Local entries are checked only when they were loaded, that is when the
                        // local flag was set.
                        if (localBrains != null) {
                            foreach (___x__x_x_xx__x___x localBrainInfo in localBrains) {
                                _xx_____xx__x_____x_x_ status = _xx_____xx__x_____x_x_.___x_xx_xxx___x_xxxxxx_x;
                                // A local entry missing from the server list gets one status, and
                                // one the server lists gets the other; the starting value is
                                // always overwritten.
                                if (remoteBrains.Count(b => b.__xxx___x__xxx__x_x_xxx == localBrainInfo._xxx_xx_x_xxx__xx___x_) == 0) {
                                    status = _xx_____xx__x_____x_x_._x__xxxx_x__xxxxxx_xxx;
                                } else {
                                    status = _xx_____xx__x_____x_x_.__x__xxx_xxx____x__xxx__;
                                }
                                // The stored record is updated only when the status changed, so
                                // unchanged entries cause no write.
                                if (status != localBrainInfo.__x___x____x__x___xxx__x) {
                                    localBrainInfo.__x___x____x__x___xxx__x = status;
                                    _xx__x____x__xx___xxxx__(this._xxxxx__x____xxx_xx___(_xx___xx_x_xx___xx__x_xx, localBrainInfo._xxx_xx_x_xxx__xx___x_, false), b => {
                                        b._x_xxx___x____x_xx_xx__ = localBrainInfo.__x___x____x__x___xxx__x;
                                    });
                                }
                            }
                        }
                    } else {
                        // On a failed server response, the first error (or an empty string) is
                        // shown as a failed notification, and the entries gathered so far are
                        // still returned.
                        __xxxx_xx___x__x_x____xx.___x__x__xxxx_xxxx___x_(_xx__xxx__x__x_x____x__x._xxxxx____x_x_x_______(response.Errors.FirstOrDefault() ?? "", _xx___xx_x_xx___xx__x_xx, _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.failed, _xxxx_____x_x_x_xxxx_xxx.infinite));
                    }
                }
            }
            return result;
        }
    }
}
