/*
 * Moves a local brain onto a newly generated Guid, rewriting its database, item folders and client
 * records for the new identity while reporting progress from 1 to 100. The main method marks the
 * brain as upgrading, checks that its folder can be renamed and backs up the database file. It
 * then updates the database, remaps each item folder through one shared id map, updates the client
 * database and re-adds the brain to its collection under the new id. The smaller methods read and
 * write per-brain settings and sync records, each through its own short-lived client connection,
 * and one clears a shared collection under a lock.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;
using WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;
using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;
using WelreLio.____xx_x_xxxxx_xxxxx___._x_xxx_xxx_x_xx____xx_xx;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxx____x_x_xx_xx__x_x__;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    public partial class ___xxx_x___x__xx___xx_xx : IClientLogic
    {
        /// <summary>
        /// Returns an error response for each failure it checks rather than throwing, and reports
        /// progress at fixed points: 1, 5, 15, 25, then 25 to 95 across the item folders, then 95
        /// and 100.
        /// </summary>
        public __xxxxx___xxx_xxx_xxx_x_ _xx_x_x_________xxx__x_(___x_xx_xx__x__x_x_xxx_ brain, Action<int> reportProgress)
        {
            // Only local brains are handled; any other value returns an error before any state
            // changes or files are touched.
            if (brain.__xx__x_xx___x____xx_xxx != ___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_.Local)
            {
                return ResponseBase<__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { _____x_x_x_xx______xx_x_ });
            }
            _xxxxxx_xxx__x_x_xx___x_ collection = _xx__x___xxx_xx___xxxx__(brain.__x_xx_xxxxxx__x__xxxxx_);
            _x_xxx________x_xxxxx_ lookupResult = collection.__x__x_xxx__x_x____xxx(brain.___x__x__xxxx_xx__x____x);
            INativeCoreUtilities nativeUtilities = ___x_xx____x_xx_xx_xx___.__xx___x_xx__x____xxx_x_<INativeCoreUtilities>();
            // The lookup runs before the native utilities are fetched but is checked only here, so
            // a failed lookup returns before any progress is reported.
            if (!lookupResult.Succeeded())
            {
                return ResponseBase<__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { __xxx_______x_____x___xx });
            }
            reportProgress(1);
            // The Upgrading state is set before the folder check; the folder-in-use exit and the
            // database-failure exit set it back to Ready and send the same notification again.
            _xx__x_xxxxxxxx___x_xx(brain, ___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x.Upgrading);
            _x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(new _xx________xx_xxxxxx_xxx(brain.__x_xx_xxxxxx__x__xxxxx_, brain.___x__x__xxxx_xx__x____x, false));
            Guid oldBrainId = brain.___x__x__xxxx_xx__x____x;
            // The new id is random; every later step uses this old and new pair.
            Guid newBrainId = Guid.NewGuid();
            ___x_xx_xxxx___x____x_._xxxxx_xxxx___x__xxx__(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("ÐòÀÆÈßÓ£ë\u0090«\u0081\u008E\u0080Õ»QBV9FUAX\u001C8z,x+\tM\u000FJÿ", ""), new object[] { oldBrainId, newBrainId }), 1296);
            // Nothing on disk has changed yet when this check runs, so the in-use exit only has to
            // restore the state.
            if (IsBrainFolderInUse(brain))
            {
                _xx__x_xxxxxxxx___x_xx(brain, ___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x.Ready);
                _x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(new _xx________xx_xxxxxx_xxx(brain.__x_xx_xxxxxx__x__xxxxx_, brain.___x__x__xxxx_xx__x____x, false));
                return ResponseBase<__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { _xxxxxxx_xx___x__x__xx__ });
            }
            string brainFolder = _xxxxx__x_x_xx_x____x_xx.___xx_x___x_x_xxx__xx_xx(brain);
            reportProgress(5);
            string databasePath = Path.Combine(brainFolder, __xxx_x_x__xx_xx__x__x.__xx__x__x__xx_xxx__x_._x_xxx__x___xx_x_xx__x__);
            string backupPath = databasePath + _x___xx__xx_x___xxxxx__x("!t|O", "");
            // File.Copy without overwrite throws if the target exists, so a leftover backup from
            // an earlier run is deleted first.
            if (File.Exists(backupPath))
            {
                File.Delete(backupPath);
            }
            File.Copy(databasePath, backupPath);
            reportProgress(15);
            try
            {
                // The first call gives the brain's database the new id and the second completes
                // the change; any exception goes to the restore path below.
                using (___x___xxxxxxxxx_x__x__x connection = __xxxx____x_xx_xx_xx_._xx__x____x___xxx__x_x__(brain))
                {
                    connection.__xx___x__xxx___xxxxxx__(newBrainId);
                    connection.___xx_x__xx_x_xx_xx__xxx();
                }
            }
            catch (Exception ex)
            {
                ___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("", "¨(^5\u0015Z\u0098^'"), new object[] { ex }), 1330);
                // The restore deletes any file already at a suffixed path, moves the failed
                // database aside under a suffixed name and moves the backup back into place, so
                // the brain keeps its pre-upgrade database file.
                if (File.Exists(databasePath + _x___xx__xx_x___xxxxx__x("", "D\u0013<Ö\u0002ëB")))
                {
                    File.Delete(databasePath + _x___xx__xx_x___xxxxx__x("ªíóðÌÂÊ", ""));
                }
                File.Move(databasePath, databasePath + _x___xx__xx_x___xxxxx__x("³ÂÊÛÕ¥£", "º)Ðèèº\u009FV_È"));
                File.Move(backupPath, databasePath);
                _xx__x_xxxxxxxx___x_xx(brain, ___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x.Ready);
                _x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(new _xx________xx_xxxxxx_xxx(brain.__x_xx_xxxxxx__x__xxxxx_, brain.___x__x__xxxx_xx__x____x, false));
                return ResponseBase<__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { __xxx_______x_____x___xx });
            }
            reportProgress(25);
            try
            {
                // The same map instance is passed to every file rewrite and used for every
                // attachment and folder rename in the loop, so all translations draw on one
                // mapping from the old brain id to the new one.
                _x__xxx__x_x_xxx_x______ idMap = new _x__xxx__x_x_xxx_x______(oldBrainId, newBrainId);
                string[] directories = Directory.GetDirectories(brainFolder);
                int directoryCount = directories.Count();
                int processedCount = 0;
                foreach (string directory in directories)
                {
                    Guid itemId = Guid.Empty;
                    // Only subfolders whose name parses as a non-empty Guid in the given format
                    // are processed; other folders are left alone but still counted for progress.
                    if (Guid.TryParseExact(Path.GetFileName(directory), _x___xx__xx_x___xxxxx__x("ö", ""), out itemId) && itemId != Guid.Empty)
                    {
                        // The Notes and Properties files under each item are rewritten with the
                        // map, and the last argument tells the rewrite which kind of file it
                        // handles.
                        ____x__xx___x__x_xxx_xx_._xx__________xx__xxxxxx(oldBrainId, newBrainId, idMap, Path.Combine(directory, _xxx____x__xx_x_xxxxxxxx, ___x_____x__x__xxxxx__xx._xx__x_x_x_x_xx___x__xx(___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.Notes)), ___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.Notes);
                        ____x__xx___x__x_xxx_xx_._xx__________xx__xxxxxx(oldBrainId, newBrainId, idMap, Path.Combine(directory, _xxx____x__xx_x_xxxxxxxx, ___x_____x__x__xxxxx__xx._xx__x_x_x_x_xx___x__xx(___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.Properties)), ___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.Properties);
                        // Every file matching the pattern directly inside the item folder is also
                        // rewritten as Properties.
                        foreach (string file in Directory.GetFiles(directory, _x___xx__xx_x___xxxxx__x("èç½³", "4¦R\u0095")))
                        {
                            ____x__xx___x__x_xxx_xx_._xx__________xx__xxxxxx(oldBrainId, newBrainId, idMap, file, ___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.Properties);
                        }
                        string attachmentFolder = Path.Combine(directory, ___x_____x__x__xxxxx__xx._xxxxxxx_xx__xx___x__x_, ___x_____x__x__xxxxx__xx._xx_xx____xx_xxxx__xxxx_);
                        if (Directory.Exists(attachmentFolder))
                        {
                            foreach (string file in Directory.GetFiles(attachmentFolder))
                            {
                                Guid oldId;
                                // Attachments named by a Guid are renamed to the mapped id with
                                // their extension kept, so a file "{old}.png" becomes
                                // "{mapped}.png"; files with other names stay as they are.
                                if (File.Exists(file) && Guid.TryParse(Path.GetFileNameWithoutExtension(file), out oldId))
                                {
                                    Guid newId = idMap._xx___xxx___x_x_xx__x_x(oldId);
                                    string newPath = Path.Combine(Path.GetDirectoryName(file), newId.ToString() + Path.GetExtension(file));
                                    File.Move(file, newPath);
                                }
                            }
                        }
                        // The native utility call runs on the folder while it still has its old
                        // name.
                        nativeUtilities._xx_x_xxx___xx______x(directory, false);
                        // The item folder is renamed to the mapped id of its own parsed name,
                        // after all of its contents have been rewritten.
                        Directory.Move(directory, Path.Combine(brainFolder, idMap._xx___xxx___x_x_xx__x_x(itemId).ToString()));
                    }
                    processedCount++;
                    // Progress spans 25 to 95; with 4 folders, after the second one it is 25 +
                    // (int)(2 / 4 * 70) = 60. An empty brain folder skips the loop, so this
                    // division never runs with a zero count.
                    reportProgress(25 + (int)((float)processedCount / (float)directoryCount * 70f));
                }
            }
            catch (Exception ex)
            {
                ___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("JrsMMK\u0016I+k?8\u000B\u0002N\u0014\\àâðöøÃ\u008DÝÕâ½¸²þ\u0091\u0084\u009C\u008Fead7xJ@W_3fo\u0013%\u0007\u000E\u0002\réèà¯¼Ø\u009AÌ", ""), new object[] { ex }), 1387);
                return ResponseBase<__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { __xxx_______x_____x___xx });
            }
            reportProgress(95);
            try
            {
                // The client-level connection is given both ids, and its second call runs before
                // the connection is disposed.
                using (_x__x_xx___xxxx_x_x__x_ clientConnection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
                {
                    clientConnection._______xxxx_x__xx_xx_x__(oldBrainId, newBrainId);
                    clientConnection._xx__x_xxxx_x__xxxx__x__();
                }
            }
            catch (Exception ex)
            {
                ___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("é×Ô¨®¶ù\u0094\u0088Î\u0096\u0094eeu|\0E\\TU-j6-6\u0002M\u001D\u0015¢äõãÿ\u0085ÈÒÎ\u00A0ª®¥¸ÊË·\u0081bm\u007FbtKE\u0008\u0019;w3", ""), new object[] { ex }), 1401);
                return ResponseBase<__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { __xxx_______x_____x___xx });
            }
            _xx_x____x__xx_x___xxx();
            // After the client database is updated, the brain is registered in the collection
            // under the new id. A lookup by that id must then succeed before the method reports
            // success.
            collection._xx_x___xxx_x__xxxxx__x_(newBrainId);
            reportProgress(100);
            if (!collection.__x__x_xxx__x_x____xxx(newBrainId).Succeeded())
            {
                return ResponseBase<__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[] { __xxx_______x_____x___xx });
            }
            // Ready is set through the overload that takes the new id and the collection id.
            _xx__x_xxxxxxxx___x_xx(newBrainId, brain.__x_xx_xxxxxx__x__xxxxx_, ___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x.Ready);
            _x_xx_x__xxx_x_xx__x__x.___xxx_____xxxx__x__xxx(new _xx________xx_xxxxxx_xxx(brain.__x_xx_xxxxxx__x__xxxxx_, brain.___x__x__xxxx_xx__x____x, false));
            // The success response is built with a null Hashtable.
            return __xxxxx___xxx_xxx_xxx_x_.___x__x_x_xxxxxxxx_x____((Hashtable)null);
        }

        private string GetSettingKey(Guid brainId)
        {
            // The key is a fixed prefix followed by the brain id formatted by a helper, so each
            // brain gets its own setting.
            return _x___xx__xx_x___xxxxx__x("", "y\u0088Àìæz0QN-jÑ") + ____xxx__xx_x__x__x_x_xx.__x__xxx___x__x_xxxxx_xx(brainId);
        }

        /// <summary>
        /// Returns 0 when the setting is missing, empty or not an integer; for example "3" gives 3
        /// and "abc" gives 0.
        /// </summary>
        public int _xx__x_x______x_x___x(Guid brainId)
        {
            using (_x__x_xx___xxxx_x_x__x_ connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                string value = connection._____xx_xxx__xxxx____xxx(GetSettingKey(brainId));
                if (string.IsNullOrEmpty(value))
                {
                    return 0;
                }
                int version;
                if (int.TryParse(value, out version))
                {
                    return version;
                }
                return 0;
            }
        }

        public void ___x_x_xxx_xxx__x__x_xx_(Guid brainId, int version)
        {
            using (_x__x_xx___xxxx_x_x__x_ connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                // The version is stored as a decimal string, which is the form the reader parses
                // with int.TryParse. It is saved before the connection is disposed.
                connection.__x_x_____x__x___x_xxx_(GetSettingKey(brainId), version.ToString());
                connection._xx__x_xxxx_x__xxxx__x__();
            }
        }

        public DateTime _x_xxx__x___xxxxx_x_(Guid brainId)
        {
            using (_x__x_xx___xxxx_x_x__x_ connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                // The record is fetched with a null user and a false flag; DateTime.MinValue is
                // returned when there is no record or it has no date.
                DateTime? syncDate = _x__x__xx_x___x__x_x__xx(connection, brainId, null, false)?.___xxxxxxx_x____x_xxxx_x;
                return syncDate ?? DateTime.MinValue;
            }
        }

        public void _xx_x__xxx_xxx_______xx_(Guid brainId, Guid userId, DateTime syncDate)
        {
            using (_x__x_xx___xxxx_x_x__x_ connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                // With the flag set to true and a user id given, the result is used without a null
                // check, so this call must return a record.
                _x_xx__xxx______x____xx_ record = _x__x__xx_x___x__x_x__xx(connection, brainId, userId, true);
                record.___xxxxxxx_x____x_xxxx_x = syncDate;
                connection.___x_x_xx_xxxx___xx_(record);
                connection._xx__x_xxxx_x__xxxx__x__();
            }
        }

        public string _xx_x_____x__xxx_x_xx_x_(Guid brainId)
        {
            using (_x__x_xx___xxxx_x_x__x_ connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                // Returns an empty string when there is no record or its token is null.
                return _x__x__xx_x___x__x_x__xx(connection, brainId, null, false)?._x__xxx__xxxx_xxxxx____ ?? "";
            }
        }

        public void __xxx_xx_x_x_x_x__x_xxx(Guid brainId, Guid userId, string syncToken)
        {
            using (_x__x_xx___xxxx_x_x__x_ connection = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                // Uses the same fetch-with-flag, assign, write and save sequence as the sync-date
                // setter.
                _x_xx__xxx______x____xx_ record = _x__x__xx_x___x__x_x__xx(connection, brainId, userId, true);
                record._x__xxx__xxxx_xxxxx____ = syncToken;
                connection.___x_x_xx_xxxx___xx_(record);
                connection._xx__x_xxxx_x__xxxx__x__();
            }
        }

        public void _x__x___xx_xx_x_xxxxxx__()
        {
            // The shared collection is cleared only while the lock field is held.
            lock (_x___xxx__xxx_xxxx__xxx)
            {
                __x_x_x__x__x_x_xx___x.Clear();
            }
        }

        /// <summary>
        /// Probes by renaming the folder to a suffixed name and back. If the first move throws for
        /// any reason, such as an open handle, a missing folder or no permission, the folder counts
        /// as in use and nothing has changed.
        /// </summary>
        private bool IsBrainFolderInUse(___x_xx_xx__x__x_x_xxx_ brain)
        {
            string folder = _xxxxx__x_x_xx_x____x_xx.___xx_x___x_x_xxx__xx_xx(brain);
            string renamedFolder = folder + _x___xx__xx_x___xxxxx__x("\u0012+", "tÀÑ8¡¾,¯Æ");
            try
            {
                Directory.Move(folder, renamedFolder);
            }
            catch (Exception)
            {
                return true;
            }
            try
            {
                // If the rename back fails, the folder is left under the suffixed name, so the
                // method logs that path and throws instead of returning.
                Directory.Move(renamedFolder, folder);
            }
            catch (Exception)
            {
                ___x_xx_xxxx___x____x_.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__xx_x___xxxxx__x("cMZV$,o\"2D\u0019\u0017\u0017áêëµþÑËØÖ\u009F\u00A0¢¸¿\u0087\u009BÐ\u008CÎ{-vzAB\u0010CQe#!3\u0006\u0001\u0001\u0017\u0011¤íýõÄÂÜ\u0095Ò¢§´", "}¸æ\u0008:JF0b-\u0098"), new object[] { renamedFolder }), 1515);
                throw new Exception(__xxx_______x_____x___xx);
            }
            return false;
        }
    }
}
