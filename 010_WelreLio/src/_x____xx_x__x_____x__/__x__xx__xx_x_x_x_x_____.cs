/*
 * Manages brain records and converts a local brain to a new identifier. The registration methods
 * write through a connection from ___x____xxxx__x__x___ and then update the in-memory list
 * _xxx__xxx__xx___xxx___xx, which the membership check reads. Job registration inserts an entry,
 * retrying its ordering number, upserts the brain and sync-state rows, and commits. It then checks
 * the brain lookup before handing the brain to _x__x__xx_x________xx__. Conversion sets the status
 * to Converting, backs up the database, rewrites it under a new Guid, renames folders and
 * attachments through an id map, repoints the stored records and reports progress from 1 to 100.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using WelreLio._x____xx_x__x_____x__._____x__xxx__xxxx_x_x_x;
using WelreLio._x____xx_x__x_____x__._x___x_xxx__x_xxxx_x_xxx;
using WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__;

namespace WelreLio._x____xx_x__x_____x__ {
    public partial class __x__xx__xx_x_x_x_x_____ : IClientLogic {
        /// <summary>
        /// Each encoded literal in these methods passes through this helper together with its key.
        /// The decoding itself is done by EncodedStringTable.
        /// </summary>
        private static string _x___xxxxxxxx__x_x_____(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Writes the brain's id and second key through a short-lived connection and only then adds
        /// the brain to the in-memory list. If the database call throws, the list is left
        /// unchanged.
        /// </summary>
        public void _x____x__xx_x_xxxx__xxx(_xxxxxxxxxxxx__xx__xxx_ brain) {
            using (__xxxx_x_x_xxx_x___xxx_ connection = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx()) {
                connection.__xxxx_x_xx___x_x__xx_xx(brain.___x___x___xxxxxxx__xxxx, brain._x__xx_xxxx__x_xx__x___);
                connection.____xxxx_x___x_();
            }
            _xxx__xxx__xx___xxx___xx.Add(brain);
        }

        /// <summary>
        /// Makes the database change first, then removes every list entry that matches both the id
        /// and the second key, so duplicates added earlier are removed too.
        /// </summary>
        public void _xx____xxxx_x___x_xx___x(_xxxxxxxxxxxx__xx__xxx_ brain) {
            using (__xxxx_x_x_xxx_x___xxx_ connection = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx()) {
                connection.__xxx_x_x__xxxx__xx_(brain.___x___x___xxxxxxx__xxxx, brain._x__xx_xxxx__x_xx__x___);
                connection.____xxxx_x___x_();
            }
            _xxx__xxx__xx___xxx___xx.RemoveAll(item => item.___x___x___xxxxxxx__xxxx == brain.___x___x___xxxxxxx__xxxx && item._x__xx_xxxx__x_xx__x___ == brain._x__xx_xxxx__x_xx__x___);
        }

        /// <summary>
        /// All checks and writes share one connection, and ____xxxx_x___x_ runs only after the
        /// entry, brain record and sync state are written. An exception before that point skips it.
        /// The brain lookup and the final call run after the connection is disposed.
        /// </summary>
        public void ___x_x_x_x_x_____x_x_xx_(IDataExchangeJob job) {
            using (__xxxx_x_x_xxx_x___xxx_ connection = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx()) {
                List<_xx_x__x_x__x__x__xx__> entries = connection.__x___x_xxx___xx_x___x_<_xx_x__x_x__x__x__xx__>();
                // A job whose two keys match any stored entry is rejected before anything is
                // written.
                if (entries.Any(existing => existing._xxxx__xx________x______ == job._xx__x___x_________x_xxx && existing._xx_xxxx__xxx___x____ == job.___x__xxx_xxx__x_x__)) {
                    throw new Exception(_x___xxxxxxxx__x_x_____("", "×Ãþ\u0019\u0005¸\u00ADð"));
                }

                _xx_x__x_x__x__x__xx__ entry = _xx_x__x_x__x__x__xx__.___xxxxxxxx___x__xx___xx(job._xx__x___x_________x_xxx, job.___x__xxx_xxx__x_x__);
                entry._xxx____x_xxxxx__x__x_ = 1;
                // The ordering number starts at 1 for an empty table, or at the highest stored
                // value plus one. The loop below increments before each insert, so with a stored
                // maximum of 7 the first value tried is 9.
                if (entries.Count > 0) {
                    entry._xxx____x_xxxxx__x__x_ = entries.Max(existing => existing._xxx____x_xxxxx__x__x_) + 1;
                }

                while (true) {
                    entry._xxx____x_xxxxx__x__x_++;
                    // The insert returns its failure instead of throwing it, and the SQLite error
                    // is found in InnerException.
                    Exception error = connection.__x___x__xxxx___x_x_x___<_xx_x__x_x__x__x__xx__>(entry);
                    if (error == null) {
                        break;
                    }
                    SqliteException sqliteError = error.InnerException as SqliteException;
                    // A retry with the next number happens only for a SQLite constraint violation
                    // (result code 19) whose message contains the decoded text. Any other failure
                    // is rethrown, so the loop ends either on success or on a different error.
                    if (sqliteError == null || sqliteError.SqliteErrorCode != 19 || !sqliteError.Message.Contains(_x___xxxxxxxx__x_x_____("'\u0007\u001B\u001CîóÌçýÊÄÂ\u0096ý´¬½µ©\u008C\u0089", ""))) {
                        throw error;
                    }
                }

                // The brain record is keyed by the job's key and the brain's second key. It is
                // inserted when missing and updated only when its third value differs, so an
                // unchanged record causes no write.
                _x___xx____x_____x___x brainRecord = ___xx__x_x_x_x_x__x_xx__._x____x_x__xxx_xx_x(job._xx__x___x_________x_xxx, job._xxxxxx_xxx__xxxxxxx_xxx._x__xx_xxxx__x_xx__x___);
                if (brainRecord == null) {
                    brainRecord = new _x___xx____x_____x___x(job._xx__x___x_________x_xxx, job._xxxxxx_xxx__xxxxxxx_xxx._x__xx_xxxx__x_xx__x___, job._xxxxxx_xxx__xxxxxxx_xxx._xxx_x__xxxxx___x____x);
                    connection.__xx_x_x___xxxx__x__xx__<_x___xx____x_____x___x>(brainRecord);
                } else if (brainRecord.___xx__x_xx__x_x_x___xx_ != job._xxxxxx_xxx__xxxxxxx_xxx._xxx_x__xxxxx___x____x) {
                    brainRecord.___xx__x_xx__x_x_x___xx_ = job._xxxxxx_xxx__xxxxxxx_xxx._xxx_x__xxxxx___x____x;
                    connection._xxx_x___xx_x_xx___xx__x<_x___xx____x_____x___x>(brainRecord);
                }

                // A sync state is created as Pending only when none exists for the job's key; an
                // existing one keeps its current state.
                __xx__xx__x_xxxx_x_xxx__ syncState = _x_________xxxx_x__xxx_x(connection, job._xx__x___x_________x_xxx, null, false);
                if (syncState == null) {
                    syncState = new __xx__xx__x_xxxx_x_xxx__ {
                        __x_x__x_x_x__xx__xxxxx_ = job._xx__x___x_________x_xxx,
                        _x______x_x___x___x__ = _xxxx____xxxx__xxx__xx.Pending
                    };
                    connection.__xx_x_x___xxxx__x__xx__<__xx__xx__x_xxxx_x_xxx__>(syncState);
                }
                connection.____xxxx_x___x_();
            }

            // This lookup runs after the commit, so when it throws, the rows written above stay
            // stored.
            if (!_x____xxxxxx_xxx__xxx__x._x_xx_x_x_x____x__xxxx(job._xxxxxx_xxx__xxxxxxx_xxx).___x__x____x__x_xxx_x___()) {
                throw new Exception(_x___xxxxxxxx__x_x_____("ÙÑØÞÊ\u009F¢¨¸¾\u0096\u0080\u009E\u0090Þiap;`[Q^Pe*:6\u0004\u001B", "alùÔC=`\u0087"));
            }
            _x__x__xx_x________xx__.__xxx___xx__x__x_x_xxx_(job._xxxxxx_xxx__xxxxxxx_xxx);
        }

        /// <summary>
        /// Reads only the in-memory list and matches on both keys, without touching the database.
        /// </summary>
        public bool _x_x__x_xxxxxxx__xx___xx(_xxxxxxxxxxxx__xx__xxx_ brain) {
            return _xxx__xxx__xx___xxx___xx.Any(item => item.___x___x___xxxxxxx__xxxx == brain.___x___x___xxxxxxx__xxxx && item._x__xx_xxxx__x_xx__x___ == brain._x__xx_xxxx__x_xx__x___);
        }

        /// <summary>
        /// Early exits return a failure result from __x___xx_x_xx___x___x_x_ carrying one message
        /// constant. Success returns with a null Hashtable, and reportProgress receives percentages
        /// rising from 1 to 100.
        /// </summary>
        public __xxx_xx_x__x_x______xx_ ___xxx_xx_x____xxx_xxxx(_xxxxxxxxxxxx__xx__xxx_ brain, Action<int> reportProgress) {
            // Only brains of kind Local are converted; any other brain is refused before its
            // status changes.
            if (brain._xxx_x__xxxxx___x____x != _xx____xxx__x__x_xx__.Local) {
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__(new string[] { ____x_xxxxx_xx___x__x___ });
            }

            __x_x_x_x___x_x__xx_x___ brainStore = __x__xxx_x__x_xx__xxxx_(brain._x__xx_xxxx__x_xx__x___);
            _xx_xx__xx_xx__xx_x__x_ lookup = brainStore._xxx___x_xx____xx___xx(brain.___x___x___xxxxxxx__xxxx);
            INativeCoreUtilities nativeUtilities = _xxx__xx_x___x_xx_xxx___.__x_x_x__xxx_x__xx__x_x_<INativeCoreUtilities>();
            if (!lookup.___x__x____x__x_xxx_x___()) {
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__(new string[] { __x_x_x___x___x_xxxxxxx_ });
            }

            reportProgress(1);
            // The status change and event come before any file work, so listeners see Converting
            // while the steps below run.
            _xxxx__xx_x_x_xxxxx__xx_(brain, _xxxx____xxxx__xxx__xx.Converting);
            _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(brain._x__xx_xxxx__x_xx__x___, brain.___x___x___xxxxxxx__xxxx, false));

            // The old id is captured before anything changes, because together with the new id and
            // the id map it drives every rewrite and rename below.
            Guid oldBrainId = brain.___x___x___xxxxxxx__xxxx;
            Guid newBrainId = Guid.NewGuid();
            _xxxx_x__________x___x_._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("\u0081¡±¹¹\u008C\u0082\u0094Ú@{q~p\u0005kfs\u0005h)$2\tK\tIý§úú¼Ø\u009BÌ", "Í\u0083\u009AÖ^|®A"), new object[] { oldBrainId, newBrainId }), 1296);

            // When this check on the brain is true, the conversion stops: the status returns to
            // Ready, the change is published and a failure result with its own message is
            // returned.
            if (____x_x_____x___xxxx_xxx(brain)) {
                _xxxx__xx_x_x_xxxxx__xx_(brain, _xxxx____xxxx__xxx__xx.Ready);
                _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(brain._x__xx_xxxx__x_xx__x___, brain.___x___x___xxxxxxx__xxxx, false));
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__(new string[] { _x_xxxx_xxxx_x_x_______x });
            }

            string brainFolder = __x__xxxx_xxxxx_xx____._xx_x_x_x_____x_xxxx_x_x(brain);
            reportProgress(5);

            string databasePath = Path.Combine(brainFolder, __x_xxx_xxx______x__x___.__xx___x_xx_____x__x_x);
            string backupPath = databasePath + _x___xxxxxxxx__x_x_____(";~BA", "");
            // File.Copy without overwrite throws when the target exists, so a backup left from an
            // earlier run is deleted first.
            if (File.Exists(backupPath)) {
                File.Delete(backupPath);
            }
            File.Copy(databasePath, backupPath);
            reportProgress(15);

            try {
                // The data connection receives the new id, then a second call is made before
                // disposal. Any exception thrown here lands in the catch that restores the backup.
                using (_x_xx___x_xx__x_xxx___xx dataConnection = _x__x__xx_x________xx__.___x__x__xxxxx_xxx_x_x__(brain)) {
                    dataConnection._____x_xx_x_x_x_x__xxx__(newBrainId);
                    dataConnection._xx__x_x_x_xx__xxxx___x_();
                }
            } catch (Exception error) {
                _xxxx_x__________x___x_.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("°\u009Cl`v~\u0001\\@\u0016^,*<>\u0005G\u000C\u0007\u001Dêä±ÿêÏÉ\u0094\u0096â¦¼³þ\u0081\u008D\u0087\u009B`hcr>RE_Va**v/\u0001\u0018\u0006\u0016òâê»¼æÒÒÝÏ²¤»µØÉ\u008BÇ\u0083", "Mè¥\u001BGc\u0099\u0090"), new object[] { error }), 1330);
                // Clears a file at a suffixed path and moves the current database aside to a
                // suffixed name. It then moves the backup copy back into the database path,
                // returns the status to Ready and publishes the change.
                if (File.Exists(databasePath + _x___xxxxxxxx__x_x_____("\u0087ÖÖ×©©·", "vó^à£³"))) {
                    File.Delete(databasePath + _x___xxxxxxxx__x_x_____("ï®®¿±\u0081\u008F", "ÊÂÌg\u009B¯@\u0015qÆÜéo¹"));
                }
                File.Move(databasePath, databasePath + _x___xxxxxxxx__x_x_____("\u0012%+84:\u0002", "ù26ÙCwi÷èØTñ\u0015"));
                File.Move(backupPath, databasePath);
                _xxxx__xx_x_x_xxxxx__xx_(brain, _xxxx____xxxx__xxx__xx.Ready);
                _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(brain._x__xx_xxxx__x_xx__x___, brain.___x___x___xxxxxxx__xxxx, false));
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__(new string[] { __x_x_x___x___x_xxxxxxx_ });
            }
            reportProgress(25);

            try {
                // Built from the old and new brain ids, the map returns the replacement Guid for
                // each folder and attachment id it is given.
                var idMap = new _xxxx_x__x_x___xx_xx_xxx(oldBrainId, newBrainId);
                string[] folders = Directory.GetDirectories(brainFolder);
                int folderCount = folders.Length;
                int processed = 0;
                foreach (string folder in folders) {
                    Guid folderId;
                    // Only subfolders whose name parses as a non-empty Guid in the decoded format
                    // are converted. Other folders are left alone but still count toward progress.
                    if (Guid.TryParseExact(Path.GetFileName(folder), _x___xxxxxxxx__x_x_____("Ñ", ""), out folderId) && folderId != Guid.Empty) {
                        // The same routine, given both ids and the shared map, rewrites the Data
                        // and Index files under the folder. It also rewrites every file matching
                        // the decoded pattern, treating each as Index.
                        _______xx_______xx_____x.___x__x_x__xx_x___xxx_xx(oldBrainId, newBrainId, idMap, Path.Combine(folder, _x__xx_x_x_x_xxxx____xxx, __x__xx_xx___x_x_xxx_x._xxxxxx_x_xx_x_x_xxxx_xx(_xxx_x_____xxx___x_____x.Data)), _xxx_x_____xxx___x_____x.Data);
                        _______xx_______xx_____x.___x__x_x__xx_x___xxx_xx(oldBrainId, newBrainId, idMap, Path.Combine(folder, _x__xx_x_x_x_xxxx____xxx, __x__xx_xx___x_x_xxx_x._xxxxxx_x_xx_x_x_xxxx_xx(_xxx_x_____xxx___x_____x.Index)), _xxx_x_____xxx___x_____x.Index);
                        foreach (string file in Directory.GetFiles(folder, _x___xxxxxxxx__x_x_____("wJ\u0006\u0016", "\u0098Úà\tïä\r"))) {
                            _______xx_______xx_____x.___x__x_x__xx_x___xxx_xx(oldBrainId, newBrainId, idMap, file, _xxx_x_____xxx___x_____x.Index);
                        }

                        string attachmentsFolder = Path.Combine(folder, __x__xx_xx___x_x_xxx_x._xx____x_x_x_xxxx___x_x_, __x__xx_xx___x_x_xxx_x.__xx____xx___x__xxxxx_);
                        if (Directory.Exists(attachmentsFolder)) {
                            foreach (string attachment in Directory.GetFiles(attachmentsFolder)) {
                                Guid attachmentId;
                                // Attachments whose base name parses as a Guid are renamed to the
                                // mapped id, keeping their directory and extension. For example, a
                                // file named by an old Guid with a .png extension becomes the
                                // mapped Guid plus .png.
                                if (File.Exists(attachment) && Guid.TryParse(Path.GetFileNameWithoutExtension(attachment), out attachmentId)) {
                                    Guid newAttachmentId = idMap._xxxx___x_x____x__xx(attachmentId);
                                    string newPath = Path.Combine(Path.GetDirectoryName(attachment), newAttachmentId.ToString() + Path.GetExtension(attachment));
                                    File.Move(attachment, newPath);
                                }
                            }
                        }

                        // The native utility runs while the folder still has its old path; the
                        // folder is then moved to a name taken from the mapped folder id.
                        nativeUtilities._xxx_xxx_x_x_xxxx__x_x__(folder, false);
                        Directory.Move(folder, Path.Combine(brainFolder, idMap._xxxx___x_x____x__xx(folderId).ToString()));
                    }
                    processed++;
                    // Progress spans 25 to 95 across the folders. With 4 folders, after the second
                    // it is 25 + (int)(0.5 * 70) = 60. The float cast stops integer division from
                    // truncating the fraction to 0, and with no folders the loop body never runs,
                    // so folderCount is never used as a zero divisor.
                    reportProgress(25 + (int)((float)processed / folderCount * 70f));
                }
            } catch (Exception error) {
                _xxxx_x__________x___x_.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("\u000C013\u0003\tT\u000Fí©ýöõÀ\u008CÒ\u009A¢\u00A0®¸º\u0081Ë\u009B\u0097!|gs=PC]L'/:u:\u000C\u0006\u0015\u001D\r¨\u00ADÑãÁÌÀÃ×ª¢éú\u009AØ\u0092", "I\u0089 WY<ö\u008Fû"), new object[] { error }), 1387);
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__(new string[] { __x_x_x___x___x_xxxxxxx_ });
            }
            reportProgress(95);

            try {
                using (__xxxx_x_x_xxx_x___xxx_ connection = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx()) {
                    // Stored records move from the old id to the new one only after the folders
                    // are converted, using a separate connection and commit.
                    connection._xxxxx_xxx__xx_xx___x___(oldBrainId, newBrainId);
                    connection.____xxxx_x___x_();
                }
            } catch (Exception error) {
                _xxxx_x__________x___x_.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("", ""), new object[] { error }), 1401);
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__(new string[] { __x_x_x___x___x_xxxxxxx_ });
            }

            _xxxxxxx___x_xx_x_xxx();
            // The store is told about the new id, and a lookup by that id must then succeed before
            // the status is set to Ready under the new id.
            brainStore._xx_x_x___x_x_x_xx_x_xx_(newBrainId);
            reportProgress(100);

            if (!brainStore._xxx___x_xx____xx___xx(newBrainId).___x__x____x__x_xxx_x___()) {
                return __x___xx_x_xx___x___x_x_<__xxx_xx_x__x_x______xx_>._x_xxx_x__xx____xx_xxx__(new string[] { __x_x_x___x___x_xxxxxxx_ });
            }

            _xxxx__xx_x_x_xxxxx__xx_(newBrainId, brain._x__xx_xxxx__x_xx__x___, _xxxx____xxxx__xxx__xx.Ready);
            // The event is built from the brain object that was passed in, as in the earlier
            // publications.
            _xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new ___xx_xx___xx_xxxxx_xx_x(brain._x__xx_xxxx__x_xx__x___, brain.___x___x___xxxxxxx__xxxx, false));
            return __xxx_xx_x__x_x______xx_._xx_x__x_____x_x_xxxxxxx((Hashtable)null);
        }

        /// <summary>
        /// Returns a decoded prefix followed by the value that _x__xxx_x__x____x___x_x_ produces
        /// for the id.
        /// </summary>
        private string _xx__xxx___xx___xx_xxx(Guid brainId) {
            return _x___xxxxxxxx__x_x_____("", "/Z\u0080£æx\u007FUM") + __xx_xxxxxxxxx_x__x__._x__xxx_x__x____x___x_x_(brainId);
        }
    }
}
