/*
 * Moves a locally stored brain to a newly generated Guid and reports progress from 1 to 100 as it
 * goes. The main database file is backed up before the new id is written, and restored if that
 * step throws. Each child folder named by a Guid then has its notes, content and attachments
 * rewritten or renamed through one shared id mapper and is itself renamed. After that the client
 * records are switched from the old id to the new one. The smaller members read and write
 * per-brain values, each on its own client connection that is disposed on return; one clears a
 * shared cache under a lock.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_;
using WelreLio._x_x___x_xx_xx_xx______x.__x____x_xxxxxx_x___xxx_;
using WelreLio._x_x___x_xx_xx_xx______x._x___x_x___x_x__x_____xx;
using WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    public partial class __xx_x__xxxx_xxx__xxx__x : IClientLogic
    {
        /// <summary>
        /// Runs a fixed order of steps: guards, a status change to Updating, a folder-in-use probe,
        /// a file backup, a database id change, folder rewriting, a client record update, then a
        /// reload under the new id. Each failure path returns an error result, and the success path
        /// returns a result built from a null Hashtable.
        /// </summary>
        public ___x__xxx__xx___xx__x_ _xx_____xxx_x___x_______(_xx_xxx_xx_xx__xxxxx___ registration, Action<int> reportProgress)
        {
            // Only registrations of the Local kind are handled; any other kind returns an error
            // before any status or file is touched.
            if (registration.__xx__xx_x____xx_xx_x != ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x___x____x___xx.Local)
            {
                return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[] { _x__xx_x___xx___xxxxx_x });
            }
            _____xxx_____x_x_____xx_ brainInfo = _xx__x__xxx_xx__xxx_xx(registration._x_xxx_xxxxxx_x_xx__);
            _x_xx_xxx__xx_xx___xx brainResult = brainInfo.__xxx_xx_x______x__xx__x(registration._xx_xxx________xxx___x_x);
            INativeCoreUtilities nativeUtilities = __x_xxxxx__x_x_x_x__x_x_._xx____x_x____xx___xxxx_<INativeCoreUtilities>();
            // The brain must load under its current id before anything changes, so a missing or
            // broken brain ends here with nothing modified.
            if (!((___xx_xx___x_x_x_x__xxxx<_x_xx_xxx__xx_xx___xx>)brainResult)._x_xx_x__xx_xxx__xx_x())
            {
                return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[] { _______xxx_x___x__x__xx_ });
            }
            reportProgress(1);
            // Status goes to Updating and a change event is raised before any file work, so
            // listeners see the brain as busy for the whole run.
            ____xx_______x__xxxx_(registration, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x.Updating);
            ___x___xx_xxxx___xx___x_._xx_x___xxxx___x__x____x(new _x__xxxxxxx__x_x____xxxx(registration._x_xxx_xxxxxx_x_xx__, registration._xx_xxx________xxx___x_x, false));
            // The old id is kept in a local because the registration's id field is still passed to
            // later events and calls while the new id is being applied.
            Guid oldBrainId = registration._xx_xxx________xxx___x_x;
            Guid newBrainId = Guid.NewGuid();
            _x___x_xxxxxx_xx_xxx_xxx._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xx__xx___xxx__x____("=ííýýÈÆÈ\u0096ÿ¶ª»·À\u00A0»¼¸$m`vM\u0007U\u0005Ac>>x$W\u0010", "Ð¼öKæ¿FÑy-â=T\u0014\u0080Ì6¥\u008C\u0091eÊÆ"), new object[] { oldBrainId, newBrainId }), 1296);
            // A true result means the brain folder could not be renamed. The status is put back to
            // Ready and an error returns before any backup or change is made.
            if (_x_x_xx_xx__x_xx_xxx(registration))
            {
                ____xx_______x__xxxx_(registration, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x.Ready);
                ___x___xx_xxxx___xx___x_._xx_x___xxxx___x__x____x(new _x__xxxxxxx__x_x____xxxx(registration._x_xxx_xxxxxx_x_xx__, registration._xx_xxx________xxx___x_x, false));
                return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[] { _x__xx__x___xx_x____x });
            }
            string brainFolder = __x_xx_x__xx__x__xx___x_.__x_x__x__xx_xx_xx_xxx_x(registration);
            reportProgress(5);
            string target = Path.Combine(brainFolder, _x___xxxx__xx___xxx__x__._x___xx__xxxxx_____xx);
            // The backup sits next to the target under a suffixed name. Any stale backup is
            // deleted first, because File.Copy without overwrite throws if the destination exists.
            string sourceBackup = target + __xx__xx___xxx__x____("Â\u0091\u009Bi", "\u008CÏñÜJÌR");
            if (File.Exists(sourceBackup))
            {
                File.Delete(sourceBackup);
            }
            File.Copy(target, sourceBackup);
            // Progress of 15 marks the point where the backup exists and the database is still
            // unchanged.
            reportProgress(15);
            try
            {
                // The new id is written through a connection to the brain itself and committed.
                // The connection is disposed before the catch block runs, which matters because
                // the catch moves the file that connection had open.
                using (__x__xx___x_xx__x_x_x_x brainConnection = _x__x_xx_xxx__x__xx__.__x_xx__x__xxx_xxxxxx_x_(registration))
                {
                    brainConnection._xxxx_xxxx_xxx_x____x___(newBrainId);
                    brainConnection.__xxxx_x_xxxx___x__xx__x();
                }
            }
            catch (Exception ex)
            {
                _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xx__xx___xxx__x____(">\u001Eïáñÿ\u0082Ýß\u0097Ý\u00AD\u00AD½½\u0084È\u008D\u0084\u009Clb3}TAK\u0016\u0010d$>=@\u0003\u000F\u0001\u001Dáëâý¿ÑÄØ×â«µ÷¬\u0080\u009F\u0087\u0095plt9>`TP_1<&93^K\tIý", "bAlh¹X\u0082-\u0001rÛ§è#^ï¹ç"), new object[] { ex }), 1330);
                // On failure the partly changed target is moved aside under a suffixed name, after
                // any earlier file of that name is deleted. The backup is then moved back into the
                // target path, so the database is again the one copied at 15 percent.
                if (File.Exists(target + __xx__xx___xxx__x____("\tHTU//5", "qWZ\u0004\u0086")))
                {
                    File.Delete(target + __xx__xx___xxx__x____("Òbj{uEC", "\u0008@\u008E&ñö\u00AD§tY"));
                }
                File.Move(target, target + __xx__xx___xxx__x____("<\u007FANBPX", "vé7zRä£\u0087"));
                File.Move(sourceBackup, target);
                ____xx_______x__xxxx_(registration, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x.Ready);
                ___x___xx_xxxx___xx___x_._xx_x___xxxx___x__x____x(new _x__xxxxxxx__x_x____xxxx(registration._x_xxx_xxxxxx_x_xx__, registration._xx_xxx________xxx___x_x, false));
                return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[] { _______xxx_x___x__x__xx_ });
            }
            reportProgress(25);
            try
            {
                // A single mapper is shared by every folder so that an old id seen in any file or
                // folder name maps to the same new id everywhere.
                __xxx___xxxxxx__x_x_x_xx idMapper = new __xxx___xxxxxx__x_x_x_xx(oldBrainId, newBrainId);
                string[] directories = Directory.GetDirectories(brainFolder);
                int total = directories.Count();
                int done = 0;
                foreach (string directory in directories)
                {
                    // Only child folders whose name parses as a Guid in the given format and is
                    // not Guid.Empty are rewritten and renamed. Other folders are skipped but
                    // still counted for progress.
                    Guid directoryId = Guid.Empty;
                    if (Guid.TryParseExact(Path.GetFileName(directory), __xx__xx___xxx__x____("«", "ØbBr9"), out directoryId) && directoryId != Guid.Empty)
                    {
                        // The notes file and the content file of the folder are each rewritten
                        // from old ids to new ids with their matching kind.
                        _x_xx_xxx__x__xx_x_x_x__._x_xxx_xxxx_xx_x_x_xx_x(oldBrainId, newBrainId, idMapper, Path.Combine(directory, ____xx_x_xxx_x_xxx_xx_xx, __xx___xx___xxxx__x____.__xxxxx____x_xxxxxxxx__(____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.Notes)), ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.Notes);
                        _x_xx_xxx__x__xx_x_x_x__._x_xxx_xxxx_xx_x_x_xx_x(oldBrainId, newBrainId, idMapper, Path.Combine(directory, ____xx_x_xxx_x_xxx_xx_xx, __xx___xx___xxxx__x____.__xxxxx____x_xxxxxxxx__(____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.Content)), ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.Content);
                        // Extra files matching the search pattern are all rewritten as the Content
                        // kind.
                        string[] files = Directory.GetFiles(directory, __xx__xx___xxx__x____("?2NN", "¬õè"));
                        foreach (string file in files)
                        {
                            _x_xx_xxx__x__xx_x_x_x__._x_xxx_xxxx_xx_x_x_xx_x(oldBrainId, newBrainId, idMapper, file, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___xx_x__xxxx_xxx__xxxxx.Content);
                        }
                        string path = Path.Combine(directory, __xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx, __xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx);
                        if (Directory.Exists(path))
                        {
                            string[] attachments = Directory.GetFiles(path);
                            foreach (string attachment in attachments)
                            {
                                // An attachment is renamed only when its name without extension
                                // parses as a Guid. It then takes the mapped id and keeps its
                                // extension, so a.png becomes b.png.
                                if (File.Exists(attachment) && Guid.TryParse(Path.GetFileNameWithoutExtension(attachment), out var attachmentId))
                                {
                                    Guid newId = idMapper.__xxx_xxxxxx____x_xxx_xx(attachmentId);
                                    string newPath = Path.Combine(Path.GetDirectoryName(attachment), newId.ToString() + Path.GetExtension(attachment));
                                    File.Move(attachment, newPath);
                                }
                            }
                        }
                        // The folder is passed to the native helper with false before it is moved,
                        // once all the renames inside it are done.
                        nativeUtilities._x__xx___xx__xxx_x__x_(directory, false);
                        // The folder takes the mapped form of its own Guid name. The same mapper
                        // call is used for attachment ids, so references in rewritten files line
                        // up with the new folder name.
                        Directory.Move(directory, Path.Combine(brainFolder, idMapper.__xxx_xxxxxx____x_xxx_xx(directoryId).ToString()));
                    }
                    done++;
                    // Progress spans 25 to 95 over the folder list. For example, with 4 folders
                    // and 2 done, it is 25 + (int)(0.5 × 70) = 60. An empty folder list skips the
                    // loop, so the division never runs with a zero total.
                    reportProgress(25 + (int)((float)done / (float)total * 70f));
                }
            }
            catch (Exception ex2)
            {
                _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xx__xx___xxx__x____("\\@ACSYd?=y\r\u0006\u0005\u0010\\âªòðþÈÊÑ\u009B«§ð£¶\u0080Ì\u0087\u0092m|w\u007Fj\u0005J\\V%-=x}!\u0013\u0011\u001Cðóçúò\u0099\u008AÊ\u0088Â", "Íó\u009C»"), new object[] { ex2 }), 1387);
                return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[] { _______xxx_x___x__x__xx_ });
            }
            reportProgress(95);
            try
            {
                using (_xx_x_x_xxx_x_______xx clientConnection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_())
                {
                    // The client database swaps its records from the old id to the new one and
                    // commits. This runs after all file changes, so the client only points at the
                    // new id once the folders carry it.
                    clientConnection._x_xx_xx___x_xx_x___xxx(oldBrainId, newBrainId);
                    clientConnection._x_x__x___xxxxxxxx___xx_();
                }
            }
            catch (Exception ex3)
            {
                _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xx__xx___xxx__x____("", "Ê¹\u008A\u008DljY"), new object[] { ex3 }), 1401);
                return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[] { _______xxx_x___x__x__xx_ });
            }
            _x_x_x_x__xx__xxx__xx();
            // The in-memory brain info takes the new id and must then load under it, which checks
            // the whole change from end to end.
            brainInfo._xx_x_xxxx_xx_x__x___x(newBrainId);
            reportProgress(100);
            if (!((___xx_xx___x_x_x_x__xxxx<_x_xx_xxx__xx_xx___xx>)brainInfo.__xxx_xx_x______x__xx__x(newBrainId))._x_xx_x__xx_xxx__xx_x())
            {
                return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[] { _______xxx_x___x__x__xx_ });
            }
            // The ready status is stored under the new id, while the event below still carries the
            // ids held in the registration object.
            ____xx_______x__xxxx_(newBrainId, registration._x_xxx_xxxxxx_x_xx__, ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx______xxx_x_x__x_x.Ready);
            ___x___xx_xxxx___xx___x_._xx_x___xxxx___x__x____x(new _x__xxxxxxx__x_x____xxxx(registration._x_xxx_xxxxxx_x_xx__, registration._xx_xxx________xxx___x_x, false));
            return ___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_((Hashtable)null);
        }

        /// <summary>
        /// Builds the per-brain key for the stored integer by joining a fixed prefix with the
        /// formatted brain id, so each brain has its own entry.
        /// </summary>
        private string _x_xx_x_xx___x_x_x__x_x_(Guid brainId)
        {
            return __xx__xx___xxx__x____("3ïìêîËÁÙÁÐ¯©ã", "4Ý\u0001g\u009F") + _x____x__xxx____x_xx____.___x___x__x_x__x_x__x__x(brainId);
        }

        /// <summary>
        /// Reads the stored integer for a brain. A missing, empty or non-numeric stored value all
        /// return 0, so callers cannot tell "never set" apart from a stored 0.
        /// </summary>
        public int _____xx__xxx_x_x_x___x(Guid brainId)
        {
            using _xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_();
            string text = connection.__xxxx__x_x__x_x_xxxxxx_(_x_xx_x_xx___x_x_x__x_x_(brainId));
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            if (int.TryParse(text, out var result))
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Stores the value as its default ToString form under the same key the reader uses, and
        /// commits before the connection is disposed.
        /// </summary>
        public void _xxx_x___xx_x__xxx_x__x(Guid brainId, int value)
        {
            using _xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_();
            connection._x_xx__x_xxxx_x_x_xxx__(_x_xx_x_xx___x_x_x__x_x_(brainId), value.ToString());
            connection._x_x__x___xxxxxxxx___xx_();
        }

        public DateTime __xx_x_x____xx____x_xxx_(Guid brainId)
        {
            using _xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_();
            // Looks up with a null workspace and false. A missing registration yields
            // DateTime.MinValue rather than an exception.
            return __xxx__x__xx_xx_xxx(connection, brainId, null, false)?.___x___x___xxx_xx_xx ?? DateTime.MinValue;
        }

        public void _x_xxxxx_x_x_____x__x__(Guid brainId, Guid workspaceId, DateTime date)
        {
            using _xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_();
            // Passes the given workspace id and true, and uses the result without a null check.
            // The date is then saved and committed on the same connection.
            _xx_xx_xx__xx_x_xx__ workspaceRegistration = __xxx__x__xx_xx_xxx(connection, brainId, workspaceId, true);
            workspaceRegistration.___x___x___xxx_xx_xx = date;
            connection.__xxx_x_xxx__x_xx_xx_x(workspaceRegistration);
            connection._x_x__x___xxxxxxxx___xx_();
        }

        public string _x__xxx_xxx_x__x__xxxx_(Guid brainId)
        {
            using _xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_();
            // A missing registration yields an empty string.
            return __xxx__x__xx_xx_xxx(connection, brainId, null, false)?._xx______xxxxxxxx__xx_xx ?? "";
        }

        public void _xx_xx_xxxx_____xxx_x_xx(Guid brainId, Guid workspaceId, string value)
        {
            using _xx_x_x_xxx_x_______xx connection = __x___x__x_x_x_x__xxxx_x.__x_xxx___x_xxxx___xxx_();
            // Uses the same lookup as the date setter, then saves the text value and commits.
            _xx_xx_xx__xx_x_xx__ workspaceRegistration = __xxx__x__xx_xx_xxx(connection, brainId, workspaceId, true);
            workspaceRegistration._xx______xxxxxxxx__xx_xx = value;
            connection.__xxx_x_xxx__x_xx_xx_x(workspaceRegistration);
            connection._x_x__x___xxxxxxxx___xx_();
        }

        public void _xxxx_xxxxx__x_xx_xxxx__()
        {
            // The clear runs under the shared lock object, so it cannot interleave with other code
            // that locks the same object around this collection.
            lock (___xx__xx__x___xxx_xx_xx)
            {
                _x____xx___xxxxxx____x__.Clear();
            }
        }

        /// <summary>
        /// Checks whether the brain folder is in use by renaming it to a suffixed name and back. It
        /// returns true if the first rename throws and false if both renames succeed.
        /// </summary>
        private bool _x_x_xx_xx__x_xx_xxx(_xx_xxx_xx_xx__xxxxx___ registration)
        {
            string text = __x_xx_x__xx__x__xx___x_.__x_x__x__xx_xx_xx_xxx_x(registration);
            string text2 = text + __xx__xx___xxx__x____("G\u001C", "Ò%\u0081ð\u0004{+");
            try
            {
                Directory.Move(text, text2);
            }
            catch (Exception)
            {
                // Any exception on the first rename counts as "in use"; the folder keeps its
                // original name, so nothing needs undoing.
                return true;
            }
            try
            {
                Directory.Move(text2, text);
            }
            catch (Exception)
            {
                // If the folder was renamed but cannot be renamed back, the temporary path is
                // logged and an exception is thrown, since the brain now sits at the wrong path
                // and returning false or true would both mislead the caller.
                _x___x_xxxxxx_xx_xxx_xxx._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xx__xx___xxx__x____("gIFZX k&6@\u0015\u000B\u001B\u001Dîï±úíÇÄÚ\u009B¤¦¼³»\u0097Ì\u0088Ê\u007F)rv}N\u000CGUa'=?:\r\u0005\u0013\u0015\u00A0ááùøÆØ\u0091ÖÞ«¨", "ãÙýe÷V\u000FY"), new object[] { text2 }), 1515);
                throw new Exception(_______xxx_x___x__x__xx_);
            }
            return false;
        }
    }
}
