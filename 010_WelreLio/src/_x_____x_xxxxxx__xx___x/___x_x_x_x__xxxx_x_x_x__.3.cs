/*
 * Re-keys a stored file under a fresh GUID: it backs up and rewrites the file's database, remaps
 * and renames the GUID-named subfolders of its folder and their contents, updates a client-side
 * connection, then passes the new id to the account and checks that a lookup by it succeeds. The
 * failures it checks for return an error result, and progress goes to the callback as rising
 * percentages from 1 to 100. RegenerateIds calls IsFolderInUse before any data is touched. That
 * check renames the folder away and back to detect whether it is locked. ClearCache empties a
 * shared collection under a lock.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
	public partial class ___x_x_x_x__xxxx_x_x_x__
	{
        /// <summary>
        /// Checks whether a file with the same id and owner is already in the list
        /// </summary>
	    public bool ContainsFile(___xx_xxxxx__xx_x__xx_x_ file)
	    {
	        return __x___xxx___x__xx_x_x_.Any(f => f.__x___x_xx_xxxxxxx______ == file.__x___x_xx_xxxxxxx______ && f._x____xx__xxx_xx__xxxx_ == file._x____xx__xxx_xx__xxxx_);
	    }

        /// <summary>
        /// Gives the file a new id, remapping its contents and reporting progress.
        /// </summary>
	    public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx RegenerateIds(___xx_xxxxx__xx_x__xx_x_ file, Action<int> progress)
        {
            // Only a file in this one state may be re-keyed. Any other state returns an error
            // result before the account, the database or the folder are touched.
            if (file.__xxx_xxxx_x___x__xx____ != ______xx_____xx______xxx._xxxxxxxx_x__x_xxx_xx_x.__xx__x_xx___x_xx_xx___)
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx(new[] { _____x__x_xxx__xx__xx_x });

	        ___x__x____xxxxxxxxx___._xxxx__x_xxxx__x__x_x_x account = __xx_xx__xx_x_____x_____(file._x____xx__xxx_xx__xxxx_);
            // The account is found from the file's owner, and the lookup by the current id must
            // succeed (checked below) before any change is made.
            _x_________xxx___xx_xxx_._____x____xxx_____x__xxx lookup = account.___x____xxx_xxxxx___x_x(file.__x___x_xx_xxxxxxx______);
            INativeCoreUtilities nativeUtilities = ____xx__xx_xxx_xx_xxxx.___xxxx_xxxx__x__x_xx<INativeCoreUtilities>();

            if (!lookup._x_xx__x_x__x_xx____x())
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx(new[] { _xx__x___x_xxxxx_xx_x_x_ });

            progress.Invoke(1);

            // The file is moved into a working state for the rest of the run. The in-use and
            // database failure paths set it back to the starting state before returning, and
            // success puts the new id into that state.
            ___xx_x_x_xxxx_x_xxx(file, ______xx_____xx______xxx._xx___xx_x_xx_xxxxxx___x.__x_xxxx_xxxxx_x_xx_xx_xxx);
            __x_x_xx__xx____xx_x___x.__xxx__xx_x__xx_____x_xx();

            // The old id is captured before anything changes, because the log line, the id map and
            // the client update all need both ids.
            var oldId = file.__x___x_xx_xxxxxxx______;
            var newId = Guid.NewGuid();
            __x_xxx_xxx_x___x__xx_x_._xxx__x__x____xxx__x__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___x___xxxx_xx___xx_xx("ÍýýÍÍØÖØæ\u008F¦º\u008B\u0087Ð°«OI4}PF]\u0017Eu1s.\u000EH\u0014G\0", "£pa\u0019"), new object[] { oldId, newId }), 1180);

            // This runs before the database is copied or any folder is renamed, so a locked folder
            // returns with its data unchanged.
            if (IsFolderInUse(file)) {
                ___xx_x_x_xxxx_x_xxx(file, ______xx_____xx______xxx._xx___xx_x_xx_xxxxxx___x.__xx__x_xx___x_xx_xx___);
                __x_x_xx__xx____xx_x___x.__xxx__xx_x__xx_____x_xx();
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx(new[] { _xxx_x_xx_____x_xxxxx__x });
            }

            var brainFolder = _xxx_x_xxxxx_xx_xx_x__x_._xxx_x___x_xx___xx___x(file);

            progress.Invoke(5);

            var databasePath = Path.Combine(brainFolder, _xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._x_x_x____xxx______.__xxxx_xx_xxxx_xx_x____);

            // The backup sits next to the database under a suffix and is the copy that the
            // database failure path restores.
            var backupPath = databasePath + ___x___xxxx_xx___xx_xx("Wâæå", "HL\u0097Mã\u0007");

            // An older backup is removed first because File.Copy without the overwrite flag throws
            // when the target already exists.
            if (File.Exists(backupPath))
                File.Delete(backupPath);

            File.Copy(databasePath, backupPath);

            progress.Invoke(15);

            try
            {
                using (var connection = ______x_xxxx_x__x.____x_____x_x__x__xxxx(file))
                {
                    connection._xx_xxx_x__xxxxx_xxx__x(newId);
                    connection._xxxx_____xx_xxx_xx___x_();
                }
            }
            catch (Exception ex)
            {
                __x_xxx_xxx_x___x__xx_x_._x_______x_xx__x_xxx____(
                    __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___x___xxxx_xx___xx_xx("\u008C°±³\u0083\u0089Ô\u008Fl*rp~HJQ\u001B ;1>0E\u000B\u0006\u0013å¨¢¶òÈÏ\u0092Ý¡³¯·½\u0090\u008FÑ\u008Fikb5~F\nC]L2\"&>\u0006GP2\u0006æéãîÈÇÁ\u008C\u009D¿û¯", "¡\u0016t`\u001Bµ"), new object[] { ex }), 1214);

                // The partly rewritten database is moved aside under its own suffix, and any
                // earlier file at that name is removed first because File.Move throws if the
                // target exists. The backup is then moved back into the database path, so the
                // database again holds its pre-run contents.
                if (File.Exists(databasePath + ___x___xxxx_xx___xx_xx("3BJ[U%#", "¤öý\u0083\u001D")))
                    File.Delete(databasePath + ___x___xxxx_xx___xx_xx("6yGDX^&", "6T:SR\"\u009CmH«Zt½½\u0010\u0001"));
                File.Move(databasePath,
                    databasePath + ___x___xxxx_xx___xx_xx("¼ÿÁÎÂÐØ", "-p·=Vf\u009A\u0008©"));
                File.Move(backupPath, databasePath);

                ___xx_x_x_xxxx_x_xxx(file, ______xx_____xx______xxx._xx___xx_x_xx_xxxxxx___x.__xx__x_xx___x_xx_xx___);
                __x_x_xx__xx____xx_x___x.__xxx__xx_x__xx_____x_xx();

                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx(new[] { _xx__x___x_xxxxx_xx_x_x_ });
            }

            progress.Invoke(25);

            try
            {
                // The map is built from the old and new file ids and is then used to translate
                // both thought folder ids and stored file ids.
                var idMap = new _x__xxxx__xxx_x_xxx__x__(oldId, newId);
                var thoughtFolders = Directory.GetDirectories(brainFolder);
                var total = thoughtFolders.Count();
                var done = 0;

                foreach (var folder in thoughtFolders)
                {
                    // Only subfolders whose name parses as a GUID in the exact format and is not
                    // Guid.Empty are processed. Any other subfolder is still counted in done but
                    // left as it is.
                    var thoughtId = Guid.Empty;

                    if (Guid.TryParseExact(Path.GetFileName(folder), ___x___xxxx_xx___xx_xx("ó", "V£]`ùÝ"), out thoughtId) && thoughtId != Guid.Empty)
                    {
                        // Two fixed files under each thought folder, plus every attachment
                        // matching the pattern, are rewritten with the same old id, new id and
                        // map, each with its own content kind.
                        _x___x__________xx_xx_x_.___xx_xxxxx_xx__x_x__x_(oldId, newId, idMap, Path.Combine(folder, _xxx_xxxx_xxxx_xx_xx_xx, _x_xx__xxx____xxx_xx_x._x__xxx___xx____xxxx____(______xx_____xx______xxx._x___x_xx_x___xx_xx_x.__x_x_x__xxx_x_x_xx_xx)), ______xx_____xx______xxx._x___x_xx_x___xx_xx_x.__x_x_x__xxx_x_x_xx_xx);
                        _x___x__________xx_xx_x_.___xx_xxxxx_xx__x_x__x_(oldId, newId, idMap, Path.Combine(folder, _xxx_xxxx_xxxx_xx_xx_xx, _x_xx__xxx____xxx_xx_x._x__xxx___xx____xxxx____(______xx_____xx______xxx._x___x_xx_x___xx_xx_x.__x____x_x___x______xx)), ______xx_____xx______xxx._x___x_xx_x___xx_xx_x.__x____x_x___x______xx);

                        foreach (var attachment in Directory.GetFiles(folder, ___x___xxxx_xx___xx_xx("Ò.jj", "®äéÝJ")))
                            _x___x__________xx_xx_x_.___xx_xxxxx_xx__x_x__x_(oldId, newId, idMap, attachment, ______xx_____xx______xxx._x___x_xx_x___xx_xx_x.__x____x_x___x______xx);

                        var storeFolder = Path.Combine(folder, _x_xx__xxx____xxx_xx_x._x__xx_xxxxx___x__x_xx, _x_xx__xxx____xxx_xx_x.__xxx_x______x_____xx_);

                        if (Directory.Exists(storeFolder))
                        {
                            foreach (var storedFile in Directory.GetFiles(storeFolder))
                            {
                                Guid storedId;
                                // A stored file is renamed only if its name without the extension
                                // parses as a GUID. It gets the mapped id and keeps its extension,
                                // and files with other names stay as they are.
                                if (File.Exists(storedFile) && Guid.TryParse(Path.GetFileNameWithoutExtension(storedFile), out storedId))
                                {
                                    var newStoredId = idMap._xxxx_x___xxx___________(storedId);
                                    var target = Path.Combine(Path.GetDirectoryName(storedFile), newStoredId + Path.GetExtension(storedFile));

                                    File.Move(storedFile, target);
                                }
                            }
                        }

                        // The native call runs on the folder while it still has its old name,
                        // before it is moved.
                        nativeUtilities.__x_____x___x_____xx_x_x(folder, false);

                        // The thought folder is renamed to its mapped id inside the same parent
                        // folder.
                        Directory.Move(folder, Path.Combine(brainFolder, idMap._xxxx_x___xxx___________(thoughtId).ToString()));
                    }

                    done++;

                    // The loop fills the range 25 to 95. With 4 folders, after the second one the
                    // report is 25 + (int)(2/4f*70) = 60, and the last folder gives 95. The float
                    // cast stops integer division from reporting 25 until the end, and with zero
                    // folders the loop body never runs, so there is no division by zero.
                    progress.Invoke(25 + (int) ((float) done/total*70));
                }
            }
            catch (Exception ex)
            {
                __x_xxx_xxx_x___x__xx_x_._x_______x_xx__x_xxx____(
                    __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___x___xxxx_xx___xx_xx("ìÐÑÓ£©ô¯\u008DÉ\u009D\u0096\u0095c-u;AAQYY l:4A\u001C\u0007\u0013]ðãýìÇÏÚ\u0095Ú¬¦µ½\u00ADÈÍ±\u0083`oalvIC\u000E\u001B9y-", "<`\u0007\u0007òà\u009EW×ùú*þa"), new object[] { ex }), 1271);
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx(new[] { _xx__x___x_xxxxx_xx_x_x_ });
            }

            progress.Invoke(95);

            try
            {
                // The client-side store receives the old and new ids after all on-disk content has
                // been renamed.
                using (var clientConnection = _x_xxx__x__x_x_x_x_x__.__xxxx__x___xx_x___xxx())
                {
                    clientConnection.__x_______x__xx___xx_xxx(oldId, newId);
                    clientConnection._x____xx_xx_xx__xxx___x_();
                }
            }
            catch (Exception ex)
            {
                __x_xxx_xxx_x___x__xx_x_._x_______x_xx__x_xxx____(
                    __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___x___xxxx_xx___xx_xx("òÚ«¥µ³þ\u0091\u0083Ó\u0099jh~p{\u0005NA[(&o1(\r\u000FR\u0010î§ãðèÂ\u008AÕÙË§¯µ¨\u0087ÇÐ²\u0086ehdoKF^\r\u001E>|.", "éZõzÉ\u0090)"), new object[] { ex }), 1285);
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx(new[] { _xx__x___x_xxxxx_xx_x_x_ });
            }

            _x___x__xx_____xxxx_x___();
            // The account receives the new id only after the database, the folders and the client
            // store have all been updated.
            account.__xx_x_x_xxxx_xxxxx__xx(newId);

            progress.Invoke(100);

            // If the account cannot look up the new id, the call returns an error result even
            // though every earlier step has succeeded.
            if (!account.___x____xxx_xxxxx___x_x(newId)._x_xx__x_x__x_xx____x())
                return _x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx(new[] { _xx__x___x_xxxxx_xx_x_x_ });

            // The state is set by new id and owner, because the file object still carries the old
            // id.
            ___xx_x_x_xxxx_x_xxx(newId, file._x____xx__xxx_xx__xxxx_, ______xx_____xx______xxx._xx___xx_x_xx_xxxxxx___x.__xx__x_xx___x_xx_xx___);
            __x_x_xx__xx____xx_x___x.__xxx__xx_x__xx_____x_xx();

            // Success carries no data, so a null Hashtable is passed.
            return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_((Hashtable)null);
        }

        /// <summary>
        /// Reset all bookkeeping
        /// </summary>
		public void ClearCache()
		{
			// Taking the same lock as other users of the collection keeps the clear from
			// interleaving with their reads and writes.
			lock (_xx__x__xxx_x_x__xxx_x__) 
			{
				______xx_x_x__x__x__x_x.Clear();
			}
		}

        private bool IsFolderInUse(___xx_xxxxx__xx_x__xx_x_ file)
        {
            var folder = _xxx_x_xxxxx_xx_xx_x__x_._xxx_x___x_xx___xx___x(file);
            // The probe path is a sibling name formed by adding a suffix to the folder path.
            var probe = folder + ___x___xxxx_xx___xx_xx("û°", "òI1i-v\";Y¦\u0095");

            try
            {
                // Any exception from the rename counts as in use. That includes an open handle
                // inside the folder and a probe path that already exists.
                Directory.Move(folder, probe);
            }
            catch (Exception)
            {
                return true;
            }

            try
            {
                // If moving the folder back fails, it is left under the probe name. The code
                // therefore logs the probe path and throws rather than reporting the folder as
                // free.
                Directory.Move(probe, folder);
            }
            catch (Exception)
            {
                __x_xxx_xxx_x___x__xx_x_._x_______x_xx__x_xxx____(
                    __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(___x___xxxx_xx___xx_xx("àÌÝ×§\u00ADð£±Å\u009E\u0096\u0094cdu7|WMZTa. :9\u0001\u0019R\u0002°ú®÷ýÀÁ\u0091ÌÐæ¢¦²\u0085\u0080\u009E\u0096\u0092&k{wFLB\u0017P$!6", "·þR\u009Dµ"), new object[] { probe }), 1328);

                throw new Exception(_xx__x___x_xxxxx_xx_x_x_);
            }

            return false;
        }
    }
}
