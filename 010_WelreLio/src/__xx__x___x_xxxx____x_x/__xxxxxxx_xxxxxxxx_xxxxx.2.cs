/*
 * Moves a local brain to a freshly generated GUID identity and updates everything that carries the
 * old id. The main method runs its phases in a fixed order: pre-checks, a file backup of the
 * database, database rewrite, per-subfolder file and attachment renaming driven by one shared
 * `_xx_xx_____x_____x__xxx_` id map, a client-side update, and a final access check under the new
 * id. Progress goes through `progress` from 1 to 100. `IsBrainFolderInUse` probes the folder by
 * renaming it, and `______xxx_x_x___xxx_xx__` clears a collection under a lock.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__;
using WelreLio.__xx__x___x_xxxx____x_x._x__x_______x__x__xx__xx;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_;
using WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
    public partial class __xxxxxxx_xxxxxxxx_xxxxx
    {
        /// <summary>
        /// Returns a failure result holding a single error value at the first failing phase, or a
        /// success result at the end. Early returns before the Upgrading status is set leave the
        /// brain's status untouched.
        /// </summary>
        public __x__x__xxxx_xx______x_ __x__xxxx___x_x__x__x__(
            __x_x_xxxxxxxxx_xxx__x_ brainInfo,
            Action<int> progress)
        {
            // Only brains of the `Local` kind can be migrated; any other kind fails before any
            // file is touched.
            if (brainInfo.____x_xx_xx_x____xx__x_ != _x_x_x_x___x_xxxx______.Local)
            {
                return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new[] { _x______xxx__x__xxxxx__ });
            }

            var brainAccess = _x_x_xxx__x____x______x_(brainInfo.__xx___xxx__xx_____xx_);
            var accessResult = brainAccess._xx_x___xx_x__x_x_xxx_(brainInfo.__xx___xx_____x_____x__);
            var nativeUtilities = _x__xx_____xx_xxx___x___._xxx_x___xxxx_x____x____<INativeCoreUtilities>();
            // Access is checked under the old id here and again under the new id at the end, using
            // the same success test.
            if (!accessResult._x__xxxx___x_xxx__xxx__())
            {
                return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new[] { _xxxx___x__x_xxx___xx_x });               
            }


            progress.Invoke(1);
            // Each status change is followed by the same parameterless call on
            // `_____x___x_xxx__xxx__xxx`, as are the Ready resets further down.
            ___xxx____x_x_x___x__xxx(brainInfo, __x_xxx___xx_xxx_xx__x_x.Upgrading);
            _____x___x_xxx__xxx__xxx.___x_x__x_x__xxxxx__xx();


            var brainId = brainInfo.__xx___xx_____x_____x__;
            // The new identity is created once, and every later phase maps old ids to new ones
            // from this value.
            var newBrainId = Guid.NewGuid();

            __x__xxx__xx_xx_xx_x_x._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(____xxxxxx__x_x_x__x__xx("\u00248\u00175\"\u00149\u00055\u0002z  2\u00137\u00137)6", "\u000B\u0015éÑ;"), new object[] { brainId, newBrainId }), 1158);
            // The in-use check renames the brain folder. If the folder is busy, the status goes
            // back to Ready before returning, because the Upgrading status has already been set.
            if (IsBrainFolderInUse(brainInfo))
            {
                ___xxx____x_x_x___x__xxx(brainInfo, __x_xxx___xx_xxx_xx__x_x.Ready);
                _____x___x_xxx__xxx__xxx.___x_x__x_x__xxxxx__xx();

                return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new[] { __x_xx_xxxx___xx___x__x });
            };


            var brainFolder = _xx__x_xx___xx_xxxx_____._xx_x____x___xxx_x_x____(brainInfo);
            progress.Invoke(5);

            var databasePath = Path.Combine(brainFolder, _xxx_xx_x___x___x___.___x____xxxx_x_x_x_x_x__);

            var backupPath = databasePath + ____xxxxxx__x_x_x__x__xx("»þÂÁ", "");
            // `File.Copy` without overwrite throws when the target exists, so a leftover backup
            // from an earlier run is deleted first.
            if (File.Exists(backupPath)) File.Delete(backupPath);
            File.Copy(databasePath, backupPath);

            progress.Invoke(15);

            try
            {
                // The database is rewritten with the new id inside a `using` block, so the
                // connection is disposed even when one of the two calls throws.
                using (var connection = __xxxx____x__xxx_xxxx__x._x_x_x______xx__________(brainInfo))
                {
                    connection._x_xx_xx___xx___x_xxx_(newBrainId);
                    connection.___xxx___x_x________xx_();
                };
            }
            catch (Exception ex) {
                // Database rewrite failed: the log entry gets the exception, and the original file
                // is restored from the backup below.
                __x__xxx__xx_xx_xx_x_x.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(____xxxxxx__x_x_x__x__xx("\u0005+84:\u0002M\0\u0014¢êøöðÂÉ\u0093Ø³©¦¸ý\u0083\u009E\u009B\u009D!%/yq@\u000BVX4&,4/\u0006J\u0006\u0011\u0013ê\u00ADöþ\u0082ÛÕÄÊª¾¶¾ÏÈª\u008E\u009E`|gsNF\u0015\u0016Ft6", "?Ç)\u0013+"), new object[] { ex }), 1192);


                // The `-shm` file next to the database is deleted if present before the database
                // file is swapped back.
                if (File.Exists(databasePath + ____xxxxxx__x_x_x__x__xx("\u001F^^/!1?", "hÃÉ;\u0088÷P÷4®"))) File.Delete(databasePath + "-shm");
                // `File.Move` fails if the destination exists, so the modified database is moved
                // aside to a suffixed name first. The backup then takes back the original path.
                File.Move(databasePath, databasePath + ____xxxxxx__x_x_x__x__xx("V\u0019çäøþÆ", "\u0085Mg>ODLü0)"));
                File.Move(backupPath, databasePath);

                ___xxx____x_x_x___x__xxx(brainInfo, __x_xxx___xx_xxx_xx__x_x.Ready);
                _____x___x_xxx__xxx__xxx.___x_x__x_x__xxxxx__xx();
                
                return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new[] { _xxxx___x__x_xxx___xx_x });
            }

            progress.Invoke(25);
            


            try
            {

                // A single map, seeded with the old and new brain ids, is shared by every
                // subfolder, so the same old id always resolves to the same new id.
                var checksums = new _xx_xx_____x_____x__xxx_(brainId, newBrainId);

                var directories = Directory.GetDirectories(brainFolder);

                var directoryCount = directories.Count();

                var processedCount = 0;

                // All subfolders count toward progress, including those skipped because their name
                // is not a GUID.
                foreach (var directory in directories)
                {
                    var folderId = Guid.Empty;
                    // Only folders whose name parses with the given format to a non-empty GUID are
                    // treated as id folders. Anything else is left untouched.
                    if (Guid.TryParseExact(Path.GetFileName(directory), ____xxxxxx__x_x_x__x__xx("ì", "È")
                        , out folderId) && folderId != Guid.Empty)
                    {
                        // The Database-kind and Cache-kind files under each folder are processed
                        // with both brain ids and the shared map before the folder itself is
                        // renamed.
                        _xx_xxxx_x__x_x_x__xxx_._xx__xxxx____xx_xxx_x(
                            brainId,
                            newBrainId,
                            checksums,
                            Path.Combine(directory, __x__xxxx___x__x__x_x_xx, _xx___x_xx_x_x_xx_xxxx_.__x_x_xx_xx_xxx_xxx____x(__xx__xx_x_x_xxxx__x_x_.Database)),
                            __xx__xx_x_x_xxxx__x_x_.Database
                            );
                        _xx_xxxx_x__x_x_x__xxx_._xx__xxxx____xx_xxx_x(
                            brainId,
                            newBrainId,
                            checksums,
                            Path.Combine(directory, __x__xxxx___x__x__x_x_xx, _xx___x_xx_x_x_xx_xxxx_.__x_x_xx_xx_xxx_xxx____x(__xx__xx_x_x_xxxx__x_x_.Cache)),
                            __xx__xx_x_x_xxxx__x_x_.Cache
                            );

                        // Every file matching the pattern in the folder's top level is processed
                        // as the Cache kind.
                        foreach (var file in Directory.GetFiles(directory, ____xxxxxx__x_x_x__x__xx("§ºöÆ", "ð ¸ÃcmÜíÂ")))
                        {
                            _xx_xxxx_x__x_x_x__xxx_._xx__xxxx____xx_xxx_x(
                                brainId,
                                newBrainId,
                                checksums,
                                file,
                                __xx__xx_x_x_xxxx__x_x_.Cache
                                );
                        }

                        var attachmentsFolder = Path.Combine(directory, _xx___x_xx_x_x_xx_xxxx_.__x___x__xx_x___xx_x_xx,
                            _xx___x_xx_x_x_xx_xxxx_._x__x___xx__xx_x_x__x_x_);
                        if (Directory.Exists(attachmentsFolder))
                        {
                            foreach (var attachmentFile in Directory.GetFiles(attachmentsFolder))
                            {
                                Guid attachmentId;
                                // Only attachments whose file name without extension is a GUID are
                                // renamed. For example, `<guid>.png` becomes `<mapped guid>.png`,
                                // keeping the extension.
                                if (File.Exists(attachmentFile) && Guid.TryParse(Path.GetFileNameWithoutExtension(attachmentFile), out attachmentId))
                                {
                                    var newAttachmentId = checksums.__xxxxx_x__x_x__xxx___xx(attachmentId);
                                    var newAttachmentPath = Path.Combine(
                                        Path.GetDirectoryName(attachmentFile),
                                        newAttachmentId.ToString() + Path.GetExtension(attachmentFile)
                                        );
                                    File.Move(attachmentFile, newAttachmentPath);
                                }
                            }
                        }


                        // The folder is renamed only after its contents have been processed,
                        // because every path above was built from the old folder path.
                        nativeUtilities._x_x____x__xx_xx_x___xx(directory, false);
                        // The folder takes the mapped id of its old name and stays under
                        // `brainFolder`.
                        Directory.Move(directory, Path.Combine(brainFolder,
                            checksums.__xxxxx_x__x_x__xxx___xx(folderId).ToString()));
                    }
                    processedCount++;
                    // Folders fill the range from 25 to 95. For example, with 3 of 4 done: 25 +
                    // (int)(0.75 × 70) = 25 + 52 = 77. The loop never runs when there are no
                    // folders, so a zero count is never divided by.
                    progress.Invoke(25 + (int) ((float) processedCount / (float) directoryCount * 70f));
                }
            }
            catch (Exception ex)
            {
                // This handler only logs and returns the failure result. No backup restore or
                // Ready reset happens here.
                __x__xxx__xx_xx_xx_x_x.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(____xxxxxx__x_x_x__x__xx("ÏñþòÀÈ\u0093Î®è¢·¶\u0081Ë\u0093Ùb`nxzA\u000B[W`3&0|\u0017\u0002\u001E\r\u0018îù´ýÍÅÔÒÌëì\u0096¢\u0082\u008D\u009F\u0082\u0094jb):Z\u0018R", "®Çð\"ù¼ßõ"), new object[] { ex }), 1249);
                return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new[] { _xxxx___x__x_xxx___xx_x });
            }


            progress.Invoke(95);


            try
            {
                // The client-side store gets the old-to-new id pair, followed by a second call on
                // the same connection.
                using (var clientConnection = ______x_x_x_x_x_x___._xx____x__xxxxx__x__xx())
                {
                    clientConnection.___x_x____xxxx_x___xxx_(brainId, newBrainId);
                    clientConnection._xxx_xx_______x_xx____();
                }
            }
            catch (Exception ex)
            {
                __x__xxx__xx_xx_xx_x_x.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(____xxxxxx__x_x_x__x__xx("^~OAQ_b=?w=\r\r\u001D\u001Dä¨íäüÍÅ\u0092Þµ®ªõµ\u008DÊ\u009C\u009Dtf.q}WKSYL#ct\u001E\u001A\n\u0015\u0007\nìãý\u00A0\u0081Ó\u009FË", "IX+K0ä¿\u0018"), new object[] { ex }), 1263);
                return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new[] { _xxxx___x__x_xxx___xx_x });
            }



            _xx_x__xxx_xxxx_x_x_xxx();

            // The new id is passed to `brainAccess` before access under that id is checked.
            brainAccess._____x_xxx___x__x___x___(newBrainId);

            progress.Invoke(100);

            // A failed check under the new id returns failure without a Ready status call.
            if (!brainAccess._xx_x___xx_x__x_x_xxx_(newBrainId)._x__xxxx___x_xxx__xxx__()) return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new[] { _xxxx___x__x_xxx___xx_x });
            

            // The Ready status is recorded under the new id, together with the value from the
            // brain info that selected `brainAccess` at the start.
            ___xxx____x_x_x___x__xxx(
                newBrainId,
                brainInfo.__xx___xxx__xx_____xx_,
                __x_xxx___xx_xxx_xx__x_x.Ready);


            _____x___x_xxx__xxx__xxx.___x_x__x_x__xxxxx__xx();

            // On success, the result is built from a null `Hashtable`.
            return __x__x__xxxx_xx______x_._x__x_x_x_x______x_x__xx((Hashtable)null);
        }


   


        public void ______xxx_x_x___xxx_xx__() {
            // The clear is done while holding the lock on `_x_xxxx_x_x___xxxx_x___x`, so it does
            // not interleave with other code that locks on the same object.
            lock (this._x_xxxx_x_x___xxxx_x___x)
            {
                this._xx_x__xx__xxxxx__xx__x.Clear();
            }
        }


        /// <summary>
        /// Treats the folder as in use when it cannot be renamed to a probe name. Any exception
        /// from the first move, including one for a missing folder, returns true.
        /// </summary>
        private bool IsBrainFolderInUse(__x_x_xxxxxxxxx_xxx__x_ brainInfo)
        {
            var brainFolder = _xx__x_xx___xx_xxxx_____._xx_x____x___xxx_x_x____(brainInfo);
            var probeFolder = brainFolder + ____xxxxxx__x_x_x__x__xx("\u0003X", "A<z6~Ú\u0092");
           
            try
            {
                Directory.Move(brainFolder, probeFolder);
            }
            catch (Exception)
            {
                return true;
            }

            try
            {
                // The folder must return to its real path. If it cannot, it stays under the probe
                // name.
                Directory.Move(probeFolder, brainFolder);
            }
            catch (Exception)
            {
                // The probe path is logged and an exception is thrown with the same error value
                // used for failure results. This means the caller gets an exception rather than
                // true.
                __x__xxx__xx_xx_xx_x_x.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(____xxxxxx__x_x_x__x__xx("\u001796\n\u0008\u0010[öæ°åûËÍÞßáª½·´\u008AË\u0094\u0096mljd=_\u001BO\u0019\"&->|\u0017\u0005Q\u0017\rïêýõÃÅ\u0090ÑÑ©¨¶¨Á\u0086\u008E\u009B\u0098", ""), new object[] { probeFolder }), 1306);
                throw new Exception(_xxxx___x__x_xxx___xx_x);
            }
            // Both renames succeeded and the folder is back at its original path, so it is
            // reported as free.
            return false;
        }




    }
}
