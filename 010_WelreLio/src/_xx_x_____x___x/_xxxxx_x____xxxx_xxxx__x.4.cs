/*
 * Gives a brain a new, freshly generated Guid and moves everything keyed by the old id over to it.
 * The public method runs as a fixed sequence: check the brain is Downstream and opens, switch it
 * to ClosingClient, probe that its folder can be renamed, then back up and update the database.
 * After that it renames GUID-named subfolders and files through one shared migrator, updates
 * client records, and reopens the brain under the new id as Running. Progress goes to the caller's
 * callback as a rising percentage from 1 to 100, and failed steps mostly return an error result
 * rather than throw. A second public method empties the waiter collection under the lock that
 * guards it.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xxxxx_x____xxxx_xxxx__x
    {
        #region Open Methods
        /// <summary>
        /// Gives welrelio a new identifier, migrating its files and client records to it
        /// </summary>
        public WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx
            _x____x_xxxxxxxx_xx__xx(WelreLio._____x__x__x__xxx_______.
            __x___x_x__x_x_xx_x_x_ __x____xxxxxxxxxx_x_x__x,
            Action<int> __xx_xxxxx__xx__xx_x)
        {
            // Only a brain whose state field equals Downstream may be re-identified; any other
            // value returns the _xx_xx__x_x__x_____x error before any state change or file work.
            if (__x____xxxxxxxxxx_x_x__x._x_______x_x_x__x__x_ != WelreLio._____x__x__x__xxx_______.
                    __xxxx___x_xx___x_xx_xx_._x_xxxxxxx__x_x_x___xxx_.Downstream)
            {
                return WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______.
                    _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new[] { _xx_xx__x_x__x_____x });
            }

            // This manager instance is reused at the end to act on the new id and to open the
            // brain under it, so one instance handles both identifiers.
            var brainManager = ___x_xx_x___xxx_____x_(__x____xxxxxxxxxx_x_x__x.___xxx__xx_xx__x__x___x_);

            // The same open method is called again near the end with the new id; this result is
            // only inspected below, after the native utilities are resolved.
            var openResult = brainManager._x_x_x_xxx__x_x__xx_xx_(__x____xxxxxxxxxx_x_x__x.__xx_xxx__xx_xxx__xxx_);

            // Resolved here but used only inside the folder loop, once per GUID-named subfolder,
            // after that folder's files are renamed.
            var nativeUtilities =
                _x__x_x__x_x_x__xx_x_xx.
                    ____x_x_xx__xxxxxx_x__xx<WelreLio._____x__x__x__xxx_______.
                    INativeCoreUtilities>();

            // The result is cast to the concrete ServiceResult type to read IsSuccess; a result of
            // another runtime type would throw InvalidCastException here instead of returning an
            // error.
            if (
                !((WelreLio._____x__x__x__xxx_______.
                    _xxxxxxxxxxx__x__x_x_x_.
                    ServiceResult
                    <WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.
                    _xx_x_xx__x_x_xx_x_xx__>)openResult).
                        IsSuccess())
            {
                return
                    WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______.
                        _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new[]
                                                                                      {
                                                                                          _x_x__x_xxx__xxx_x_x___
                                                                                      });
            }

            // The callback is invoked directly at every step, so a null delegate throws
            // NullReferenceException at this first call, after the checks but before any state
            // change.
            __xx_xxxxx__xx__xx_x(1);

            // ClosingClient is set before the folder probe; the in-use branch and the database
            // catch below set Running again before they return.
            __xx_xxxxx__x__x_xx__xxx(__x____xxxxxxxxxx_x_x__x,
                                                WelreLio._____x__x__x__xxx_______.
                                                    __xxxx___x_xx___x_xx_xx_.__xxxxx_xxx__x__x___x_.
                                                    ClosingClient);

            // Each call to the state setter in this method is followed immediately by this same
            // static call, here and after each of the three later switches to Running.
            WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._x___x_x_xxxxxxx__xx_x__();

            // The old id is read from the brain before anything is renamed. Both ids then go
            // unchanged to the migrator, the per-file helper and the client update, while the
            // database connection receives only the new one.
            Guid oldBrainId = __x____xxxxxxxxxx_x_x__x.__xx_xxx__xx_xxx__xxx_;
            Guid newBrainId = Guid.NewGuid();
            // Passes a message formatted with both ids, tagged 1180, to the same sink the catch
            // blocks later use with 1214, 1271 and 1285, so it is sent before any file changes.
            _x__xx_xxx___xxx__x___x_.
                _____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.
                    __x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("\u0001!199\u000C\u0002\u0014ZÃúîÿó\u0084ìçð\u0084ç¨§³\u008EÊ\u008AÈ}'zz<X\u001BL",
                                                                    "\u0003Lóþ\u0085ã"),
                                                new object[] { oldBrainId, newBrainId }), 1180);

            // The probe returns true when the folder cannot be moved; then state goes back to
            // Running and __xx_xxx__x_xxx_x_xxx_x_ is returned with no files touched. An exception
            // the probe throws is not caught here.
            if (_xx__xxxx_x___x___xx__(__x____xxxxxxxxxx_x_x__x))
            {
                __xx_xxxxx__x__x_xx__xxx(__x____xxxxxxxxxx_x_x__x,
                                                    WelreLio._____x__x__x__xxx_______.
                                                        __xxxx___x_xx___x_xx_xx_.__xxxxx_xxx__x__x___x_.Running);

                WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._x___x_x_xxxxxxx__xx_x__();

                return
                    WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______.
                        _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new[]
                                                                                      {
                                                                                          __xx_xxx__x_xxx_x_xxx_x_
                                                                                      });
            }

            // Every path below is built from this folder: the database file, its backup and the
            // subfolders that get renamed.
            string brainFolder = __xx_xxx_x_xx__xxx_x_x._x_xxxx__x___x_____xx___(__x____xxxxxxxxxx_x_x__x);

            // For restoring the database on error
            __xx_xxxxx__xx__xx_x(5);
            string databasePath = Path.Combine(brainFolder,
                                                            WelreLio._____x__x__x__xxx_______.
                                                                _x_xx__x_x_x_xx_______x_.
                                                                ____xx_xxx____x__xxxxx__._xx__xxx___x_x_x__xx__xx);
            // The backup name is the database's full path with a suffix appended, so it lies in
            // the brain folder itself, not in any subdirectory walked later.
            string backupPath = databasePath +
                                                            _xxx__xx__xxx__xx_xx_x("ú¹\u0083\u0082", "Epê4«<");
            // File.Copy without the overwrite flag throws IOException if the destination exists,
            // so a backup left by an earlier run is deleted first.
            if (File.Exists(backupPath))
            {
                File.Delete(backupPath);
            }
            // The copy holds the database file as it was before the update below.
            File.Copy(databasePath, backupPath);

            __xx_xxxxx__xx__xx_x(15);

            try
            {

                // An exception inside the using block disposes the connection before the catch
                // body runs, so the file moves there happen after the connection is closed.
                using (
                    var connection =
                        _xx_x__xxx__x_x_xxx__.
                            _xxxxxx____xxx__x_xx_xxx(__x____xxxxxxxxxx_x_x__x))
                {
                    // The connection gets the new id, then the parameterless call runs on the same
                    // connection before it is disposed.
                    connection._x_x_x_x_x___x_xxxxx_xxx(newBrainId);

                    connection.
                        ____x_x_x__x_x_x_xx_xxx();
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported with code 1214 and the files are swapped back. An
                // existing file at the database path plus a suffix is deleted, the current
                // database is moved to the database path plus a suffix, and the backup is moved
                // into the database path.
                _x__xx_xxx___xxx__x___x_.
                    __x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.
                        __x_xx_xx_xxx_x_xxxx_x_x(
                            _xxx__xx__xxx__xx_xx_x("", "õ\u0083&p-ß"), new object[] { ex }),
                                                                           1214);

                if (
                    File.Exists(
                                                   databasePath + _xxx__xx__xxx__xx_xx_x("H\u000B\u0015\u0012îìô", "Ö7\u0091Æ")))
                {
                    File.Delete(
                                                   databasePath + _xxx__xx__xxx__xx_xx_x("J\r\u0013\u0010ìâê", "mµ\\ä\u001Dùi|\u0008EbòõS"));
                }

                // File.Move throws if its destination exists; an exception here or in the next
                // move leaves the catch block and propagates out of the method.
                File.Move(
                    databasePath,
                    databasePath + _xxx__xx__xxx__xx_xx_x("WææçùùÇ", "ô±B\u0090xZhâTÜ\u0010\r"));
                // Because the backup is moved rather than copied, no backup file remains on this
                // path.
                File.Move(
                    backupPath,
                    databasePath);

                // State returns to Running before the _x_x__x_xxx__xxx_x_x___ error is returned.
                __xx_xxxxx__x__x_xx__xxx(__x____xxxxxxxxxx_x_x__x,
                                                    WelreLio._____x__x__x__xxx_______.
                                                        __xxxx___x_xx___x_xx_xx_.__xxxxx_xxx__x__x___x_.Running);

                WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._x___x_x_xxxxxxx__xx_x__();

                return
                    WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______.
                        _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new[]
                                                                                      {
                                                                                          _x_x__x_xxx__xxx_x_x___
                                                                                      });
            }

            // The range from 25 to 95 is spent on the folder loop below.
            __xx_xxxxx__xx__xx_x(25);

            try
            {
                // One migrator instance serves every helper call and every rename in the loop,
                // built from the old and new brain ids.
                WelreLio._____x__x__x__xxx_______._x____x_x_x_xx_xxx___x__ migrator = new
                    WelreLio._____x__x__x__xxx_______._x____x_x_x_xx_xxx___x__(
                        oldBrainId,
                    newBrainId);
                // Only direct subdirectories are listed, as full paths, so they can go straight to
                // Path.Combine and Directory.Move.
                string[] subFolders
                    = Directory.GetDirectories(
                                                                                         brainFolder);
                // The count includes folders whose names are not GUIDs; those are skipped but
                // still advance foldersDone, so the last entry always brings progress to 95.
                int folderCount = subFolders.Count();
                int foldersDone = 0;
                foreach (var subFolder in
                    subFolders)
                {
                    // TryParseExact with the given format rejects names in any other form, and
                    // Guid.Empty is excluded as well; such folders are left untouched.
                    Guid folderId = Guid.Empty;
                    if (Guid.TryParseExact(Path.GetFileName(subFolder),
                                                        _xxx__xx__xxx__xx_xx_x("8", ""),
                                                        out folderId)
                        && folderId != Guid.Empty)
                    {
                        // The attachment location inside the folder is handed to the per-file
                        // helper with the Attachment kind, together with both ids and the
                        // migrator.
                        WelreLio._____x__x__x__xxx_______.
                            _x__xx__xx___xx__xxxx_x.
                            _x__xxx___x_xxx__x_xx(
                                                            oldBrainId,
                                                            newBrainId,
                                                            migrator,
                                                            Path.Combine(subFolder,
                                                                         ________xx_x___xxx_x_x_x,
                                                                         WelreLio._____x__x__x__xxx_______.
                                                                             ___x_____xx_x_x_xxxx___.
                                                                             _xxx__xx_xxxxx__xxx_x_.
                                                                             ____x____x__xx_____x__(
                                                                             WelreLio._____x__x__x__xxx_______.
                                                                             __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Attachment)),
                            WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Attachment);

                        // Same helper call for the Notes location, with the Notes kind.
                        WelreLio._____x__x__x__xxx_______.
                            _x__xx__xx___xx__xxxx_x.
                            _x__xxx___x_xxx__x_xx(
                                                            oldBrainId,
                                                            newBrainId,
                                                            migrator,
                                                            Path.Combine(subFolder,
                                                                         ________xx_x___xxx_x_x_x,
                                                                         WelreLio._____x__x__x__xxx_______.
                                                                             ___x_____xx_x_x_xxxx___.
                                                                             _xxx__xx_xxxxx__xxx_x_.
                                                                             ____x____x__xx_____x__(
                                                                             WelreLio._____x__x__x__xxx_______.
                                                                             __xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Notes)),
                            WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Notes);

                        // Files directly in the subfolder that match the search pattern also go to
                        // the helper as Notes; GetFiles without a SearchOption searches only the
                        // top directory.
                        foreach (var file in
                            Directory.GetFiles(
                                                                subFolder,
                                                                _xxx__xx__xxx__xx_xx_x("ÉÄ\u009C\u009C",
                                                                                       "t\u008EZ\u0086fªä#Ð\u009Ez¢õA\u008Aman")))
                        {
                            WelreLio._____x__x__x__xxx_______.
                                _x__xx__xx___xx__xxxx_x.
                                _x__xxx___x_xxx__x_xx(
                                                                    oldBrainId,
                                                                    newBrainId,
                                                                    migrator,
                                                                    file,
                                                                    WelreLio._____x__x__x__xxx_______.
                                                                        __xxxx___x_xx___x_xx_xx_.
                                                                        _x___x_xx___xxxx__xx__.Notes);
                        }
                        // Named files live at a fixed subpath of the folder; when it does not
                        // exist, this step renames nothing.
                        string namedFilesFolder =
                            Path.Combine
                                (subFolder,
                                 WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___.
                                     _xxx__xx_xxxxx__xxx_x_._xxxxx______xx_x_xx__x_,
                                 WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___.
                                     _xxx__xx_xxxxx__xxx_x_._xxx___xxx_xxx_xx_x_xx_);
                        if (Directory.Exists(namedFilesFolder))
                        {
                            foreach (
                                var filePath in
                                    Directory.GetFiles(namedFilesFolder)
                                )
                            {
                                Guid oldFileId;
                                // File.Exists skips entries gone since the listing. Guid.TryParse
                                // accepts any standard Guid format, unlike the exact parse used
                                // for folders, so a braced Guid name is also renamed.
                                if (File.Exists(filePath)
                                    &&
                                    Guid.TryParse(Path.GetFileNameWithoutExtension(filePath),
                                                      out
                                                          oldFileId))
                                {
                                    // Only the name changes: directory and extension are kept. A
                                    // file named with old id A and extension .png becomes the
                                    // migrator's mapping of A, written by Guid.ToString in
                                    // hyphenated lower-case form, plus .png.
                                    Guid newFileId =
                                        migrator
                                            .__xxxx______x_xx__x___x(
                                                oldFileId);
                                    string newFilePath =
                                        Path.Combine(Path.GetDirectoryName(filePath),
                                                         newFileId.ToString() +
                                                         Path.GetExtension(filePath));
                                    // File.Move throws if the target name exists; any exception in
                                    // the loop ends the whole loop and goes to the catch below.
                                    File.Move(filePath,
                                                          newFilePath);
                                }
                            }
                        }

                        // Called with the subfolder's old path and false, after its contents are
                        // renamed and before the folder itself is moved.
                        nativeUtilities
                            .___xxx_xx____x_x____xx__(subFolder, false);

                        // The folder is renamed last, to the migrator's mapping of its own Guid,
                        // so every path built above still used the old folder name.
                        Directory.Move(subFolder,
                                       Path.
                                           Combine(brainFolder, migrator.
                                                               __xxxx______x_xx__x___x(folderId).
                                                               ToString()));
                    }

                    // With 4 subfolders, after the third one 3/4 × 70 = 52.5 truncates to 52 and
                    // 77 is reported; after the fourth, 25 + 70 = 95. An empty list never enters
                    // the loop, so folderCount is never a zero divisor here.
                    foldersDone++;
                    __xx_xxxxx__xx__xx_x(
                        25 +
                    (int)((float)foldersDone / (float)folderCount *
                                   70));
                }

            }
            catch (Exception ex)
            {
                // Folder failures are reported with code 1271 and return _x_x__x_xxx__xxx_x_x___;
                // this branch neither reverts renames already done nor changes the brain's state.
                _x__xx_xxx___xxx__x___x_.
                    __x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.
                        __x_xx_xx_xxx_x_xxxx_x_x(
                            _xxx__xx__xxx__xx_xx_x("tX)++1|\u0017\u0005Q\u0015\u001Eíè´ú\u0082ÊØÖÐ¢©ó³\u008FÈ\u009B\u009E\u0098%x{uTOGB\u001D\"$>=\u0005\u0015@U9ûéôèëÏÂÚ\u0081â²àª",
                                                   "¼Lô4¥8`\u000F\u0008nÛü\u009B"), new object[] { ex }), 1271);

                return
                    WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______.
                        _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new[]
                                                                                      {
                                                                                          _x_x__x_xxx__xxx_x_x___
                                                                                      });
            }

            // 95 marks the switch from files to client records.
            __xx_xxxxx__xx__xx_x(95);

            try
            {
                // This connection comes from a static factory with no brain argument, unlike the
                // per-brain database connection; it receives both ids, and the second call runs
                // before the using block disposes it.
                using (
                    var clientConnection =
                        _x__x___xx_x___x_____xx_.
                            _x_xxxxxx_x___xxx_xx_x_())
                {
                    clientConnection.
                        ___x____x__x______xxx_(
                            oldBrainId,
                            newBrainId);

                    clientConnection.
                        __________xx___x_xx__xx();
                }

            }
            catch (Exception ex)
            {
                // Client-record failures are reported with code 1285; as in the folder branch,
                // earlier steps are not reverted and state is not changed.
                _x__xx_xxx___xxx__x___x_.
                    __x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.
                        __x_xx_xx_xxx_x_xxxx_x_x(
                            _xxx__xx__xxx__xx_xx_x(
                                                   "\u009E¾\u008F\u0081\u0091\u009F#~~8|NLZ\\'i2%?\u000C\u0002S\u001Dôáë¶ôÊ\u008BßÜ´¦î±½\u0097\u008B\u0093\u0099sb 5Y[ITHK/\":aB\u0012@\n",
                                                   ""), new object[]
                                                            {
                                                                ex
                                                            }),
                                                                           1285);
                return
                    WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______.
                        _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new[]
                                                                                      {
                                                                                          _x_x__x_xxx__xxx_x_x___
                                                                                      });

            }

            // Runs after all file and record work and before the manager is given the new id.
            ____x_x_x_x__xxx__x___x_();

            // The manager receives the new id before the open below, which calls the same method
            // as the opening check but with newBrainId.
            brainManager._x__x_xx_x_xxxx_x___x_xx(
                newBrainId);

            __xx_xxxxx__xx__xx_x(100);

            // If opening under the new id fails, the error is returned without a state change, so
            // on this path the brain stays in ClosingClient.
            if (!((WelreLio._____x__x__x__xxx_______.
                _xxxxxxxxxxx__x__x_x_x_.
                ServiceResult
                <WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.
                _xx_x_xx__x_x_xx_x_xx__>)brainManager._x_x_x_xxx__x_x__xx_xx_(
                newBrainId)).IsSuccess())
            {
                return
                    WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______.
                        _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(new[]
                                                                                      {
                                                                                          _x_x__x_xxx__xxx_x_x___
                                                                                      });
            }

            // This overload gets the new id and the same brain field used to obtain the manager at
            // the start, rather than the brain object.
            __xx_xxxxx__x__x_xx__xxx(
                newBrainId,
                __x____xxxxxxxxxx_x_x__x.___xxx__xx_xx__x__x___x_,
                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxxx_xxx__x__x___x_.
                    Running);

            WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._x___x_x_xxxxxxx__xx_x__();

            // The null is cast to Hashtable so the compiler picks that overload of the success
            // factory.
            return WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx.
                        _xx_______xx__x__x______((Hashtable)null);
        }

        #endregion

        #region Close Methods

        /// <summary>
        /// Clear the in sync waiters
        /// </summary>
        public void _xxxx______x_______x_xx_()
        {
            // While this lock is held, any code that also locks the same object sees the
            // collection either before or after the clear, never partway through it.
            lock (_x_xxx___x_xxx___xxxx__x)
            {
                __xxx_x__xx___x____x_x__.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Checks whether welrelio folder is in use by renaming it and back
        /// </summary>
        private bool _xx__xxxx_x___x___xx__(WelreLio._____x__x__x__xxx_______.
            __x___x_x__x_x_xx_x_x_ brain)
        {
            // The probe moves the brain folder to a sibling path with a suffix and then back; any
            // exception from the first move, whatever its cause, is read as the folder being in
            // use.
            string brainFolder =
                __xx_xxx_x_xx__xxx_x_x.
                    _x_xxxx__x___x_____xx___(brain);
            string tempFolder = brainFolder + _xxx__xx__xxx__xx_xx_x("\u0091®", "á\u0094C\u0003a");

            try
            {
                Directory.Move(brainFolder, tempFolder);
            }
            catch (Exception)
            {
                // Nothing changed on disk when the first move fails, so returning true needs no
                // cleanup.
                return true;
            }
            try
            {
                // The move back is the only step that can leave the folder at the temporary path.
                Directory.Move(tempFolder, brainFolder);
            }
            catch (Exception)
            {
                // On failure the temporary path is reported with code 1328 and an exception
                // carrying _x_x__x_xxx__xxx_x_x___ is thrown; the folder stays under the temporary
                // name.
                _x__xx_xxx___xxx__x___x_.
                    __x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.
                        __x_xx_xx_xxx_x_xxxx_x_x(
                            _xxx__xx__xxx__xx_xx_x(".\u000E\u001F\u0011áï²íÏ\u0087ÜÐÒ¢§´ø½\u0094\u008C\u009D\u0095#l~t{C_\u0014@r4p5?\u0006\u0007S\u000Eî¨àäôÃÂÜØ¬ç¨º°\u0087\u008F\u0083Ønfcp",
                                                   "ÂiæU?\u0013Aª¡jzÊzÂ"), new object[] { tempFolder }), 1328);

                throw new Exception(_x_x__x_xxx__xxx_x_x___);
            }

            // Both moves succeeded, so the folder is back at its original path and counts as free.
            return false;
        }
    }
}
