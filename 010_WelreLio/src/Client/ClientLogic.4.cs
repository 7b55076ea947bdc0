/*
 * Converts a mirrored brain into a standalone one under a fresh id, and reads and writes per-brain
 * sync state in the client database. DetachMirroredBrain checks the brain type and marks the
 * subscription as converting. It then backs up the brain database, rewrites the brain id in it,
 * and converts each mirrored client folder through MirrorConverter with one shared BrainIdMapper.
 * Finally it renames the brain in the client database and registers it under the new id, reporting
 * progress at fixed points from 1 to 100. The sync helpers each open their own client connection,
 * and the setters save changes before it is disposed.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Results;
using WelreLio.Client.Entities;

namespace WelreLio.Client
{
    public partial class ClientLogic : IClientLogic
    {
        /// <summary>
        /// Returns a failure with nothing changed when the brain is not a mirror or cannot be
        /// loaded. The progress callback is invoked unconditionally, so it must not be null.
        /// </summary>
        public OperationResult DetachMirroredBrain(BrainInfo brainInfo, Action<int> progress)
        {
            if (brainInfo.BrainType != CoreEnums.BrainType.Mirror)
            {
                return OperationResult.Fail(_xx_xxxx_x__x__xxxx_xxx_);
            }

            var client = GetClient(brainInfo.ClientId);

            var brainResult = client.GetBrain(brainInfo.BrainId);
            var nativeUtilities = _xxx_x__xxxx__x__xx_x__.Resolve<INativeCoreUtilities>();
            if (!brainResult.IsSuccess())
            {
                return OperationResult.Fail(__x__xxxx___xxx_____xx__);
            }

            progress(1);

            // The lock-check branch and the database-rollback branch below both set the status
            // back to Active before returning.
            SetSubscriptionStatus(brainInfo, CoreEnums.SubscriptionStatus.Converting);

            EventHub.Publish(new BrainStatusChangedEvent(brainInfo.ClientId, brainInfo.BrainId, false));
            // The old id is captured for the id mapper and the client-database rename, and a new
            // random id is created to replace it.
            var oldBrainId = brainInfo.BrainId;
            var newBrainId = Guid.NewGuid();

            __x__x_x___x_xxx__x_x.Info(LogFormatter.Format(DecryptString("@bpvxOCS\u001B\0;1>0E+&3Å¨éäòÉ\u008BÉ\u0089½çººü\u0098Û\u008C", "î\u009D5A§z5í"),
                                    new object[] { oldBrainId, newBrainId }));

            // Checked before any file is touched, so a folder held open elsewhere leaves the brain
            // files unchanged.
            if (IsBrainFolderLocked(brainInfo))
            {
                SetSubscriptionStatus(brainInfo, CoreEnums.SubscriptionStatus.Active);
                EventHub.Publish(new BrainStatusChangedEvent(brainInfo.ClientId, brainInfo.BrainId, false));
                return OperationResult.Fail(____xxxxxxx__x__xxx_x__x);
            }

            var brainFolder = _xxx___x_xxxxx___x__xx_x.GetBrainFolder(brainInfo);

            progress(5);
            var brainFile = Path.Combine(brainFolder, CoreConstants.Files.BrainDatabase);
            //create a backup of welrelio file first
            var backupFile = brainFile + DecryptString("'rvu", "");
            if (File.Exists(backupFile))
            {
                File.Delete(backupFile);
            }
            File.Copy(brainFile, backupFile);

            progress(15);
            try
            {
                // Rewrites the brain id inside the brain database itself. If this throws, the
                // catch below puts the backup copy back in place.
                using (var connection = _x_x_x_x_xx___x_xx______.OpenConnection(brainInfo))
                {
                    connection.ChangeBrainId(newBrainId);
                    connection.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                __x__x_x___x_xxx__x_x.Error(LogFormatter.Format(DecryptString("\u008E®¿±\u0081\u008FÒ\u008Dn(l~|JLW\u0019\"5/<2C\r\u0004\u0011\u001B¦\u00A0´ôÎÍ\u0090Óß±\u00AD±»\u0092\u008DÏ\u0081\u0094i`3xD\u0008]SN0$ <\u0004IN0\u0004àïáìöÉÃ\u008E\u009B¹ù\u00AD", "N¼qL72i"), new object[] { ex }));

                //restore welrelio file from the backup
                if (File.Exists(brainFile + DecryptString("s\u0002\n\u001B\u0015åã", "`è\u009DvßÂUE")))
                {
                    File.Delete(brainFile + DecryptString("¦é÷ôÈÎÖ", ""));
                }
                // The possibly half-written database is moved aside under another suffix, and the
                // backup takes its original name, so the brain keeps its old id.
                File.Move(brainFile, brainFile + DecryptString("\u0081ÐÜ\u00AD§·½", "üd¶\u0097\u0005¶s"));
                File.Move(backupFile, brainFile);
                SetSubscriptionStatus(brainInfo, CoreEnums.SubscriptionStatus.Active);
                EventHub.Publish(new BrainStatusChangedEvent(brainInfo.ClientId, brainInfo.BrainId, false));
                return OperationResult.Fail(__x__xxxx___xxx_____xx__);
            }
            progress(25);

            try
            {
                // One mapper serves every client folder, so an old id maps to the same new id in
                // converted content, icon file names and folder names.
                var idMapper = new BrainIdMapper(oldBrainId, newBrainId);
                string[] clientFolders = Directory.GetDirectories(brainFolder);
                int folderCount = clientFolders.Count();
                int foldersDone = 0;
                foreach (var clientFolder in clientFolders)
                {
                    var clientId = Guid.Empty;
                    // Only subfolders whose name parses as a non-empty Guid in the given format
                    // are converted. Other subfolders are still counted for progress but left as
                    // they are.
                    if (Guid.TryParseExact(Path.GetFileName(clientFolder), DecryptString("×", "«â[©\u0001¨PR\u000Cºç"), out clientId) && clientId != Guid.Empty)//mirrored client
                    {
                        MirrorConverter.ConvertPath(oldBrainId, newBrainId, idMapper, Path.Combine(clientFolder,
                                        ___xx_x_xx_x_x_xxxx___xx,
                                        BrainPaths.GetFolderName(CoreEnums.FolderType.Brain)),
                                        CoreEnums.FolderType.Brain);

                        MirrorConverter.ConvertPath(oldBrainId, newBrainId, idMapper, Path.Combine(clientFolder,
                                        ___xx_x_xx_x_x_xxxx___xx,
                                        BrainPaths.GetFolderName(CoreEnums.FolderType.Files)),
                                        CoreEnums.FolderType.Files);

                        //convert files in root folder
                        foreach (var file in Directory.GetFiles(clientFolder, DecryptString("94LL", "\u0088º>\u0091ÄÊu+åW¼î«Á")))
                        {
                            MirrorConverter.ConvertPath(oldBrainId, newBrainId, idMapper, file, CoreEnums.FolderType.Files);
                        }

                        //rename files named by id
                        var idFolder = Path.Combine(clientFolder,
                                        BrainPaths.DataFolderName,
                                        BrainPaths.IconsFolderName);
                        if (Directory.Exists(idFolder))
                        {
                            foreach (var idFile in Directory.GetFiles(idFolder))
                            {
                                Guid oldId;
                                // Icon files named by a Guid are renamed to the mapped id with the
                                // same extension, for example <oldId>.png becomes <newId>.png.
                                // Files whose names do not parse are skipped.
                                if (File.Exists(idFile) && Guid.TryParse(Path.GetFileNameWithoutExtension(idFile), out oldId))
                                {
                                    Guid newId = idMapper.MapId(oldId);
                                    string newIdFile = Path.Combine(Path.GetDirectoryName(idFile), newId.ToString() + Path.GetExtension(idFile));
                                    File.Move(idFile, newIdFile);
                                }
                            }
                        }

                        //rename client folder
                        nativeUtilities.SetFolderReadOnly(clientFolder, false);
                        Directory.Move(clientFolder, Path.Combine(brainFolder, idMapper.MapId(clientId).ToString()));
                    }
                    foldersDone++;
                    // Spreads the loop over 25 to 95 percent. With 4 folders, after the second one
                    // the value is 25 + 0.5 * 70 = 60. With no subfolders the body never runs, so
                    // the division is never reached.
                    progress(25 + (int)((float)foldersDone / (float)folderCount * 70f));
                }
            }
            catch (Exception ex)
            {
                __x__x_x___x_xxx__x_x.Error(LogFormatter.Format(DecryptString("àÌÝ×§\u00ADð£±Å\u0081\u0092\u0091g)q7}MM]]$h&8}\u0010\u0003\u0017YôïáàûËÞ\u0091ÞÐª©±©ÌÉµ\u008F\u009Dc}`rMG\n\u0017Eu1", ""), new object[] { ex }));

                return OperationResult.Fail(__x__xxxx___xxx_____xx__);
            }

            progress(95);
            try
            {
                // Renames the brain's entry in the client database from the old id to the new one,
                // after the files already use the new id.
                using (var clientConnection = ____xxxxx__xx__xx_x___xx.OpenConnection())
                {
                    clientConnection.RenameBrain(oldBrainId, newBrainId);
                    clientConnection.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                __x__x_x___x_xxx__x_x.Error(LogFormatter.Format(DecryptString("tX)++1|\u0017\u0005Q\u001B\u0017çãóþ\u0082ËÂÖ×«ì´¯\u0088\u008CÏ\u009F\u0093%avn@\u0008KWI%)3*\u0005IN0\u0004àïáìöÉÃ\u008E\u009B¹ù\u00AD", "7ªC\rI\u001E\u009AÓ|"), new object[] { ex }));

                return OperationResult.Fail(__x__xxxx___xxx_____xx__);
            }

            // Clients are reloaded before the new id is added. The detach is reported as failed if
            // the brain cannot then be loaded under that id.
            ReloadClients();
            client.AddBrain(newBrainId);
            progress(100);
            if (!client.GetBrain(newBrainId).IsSuccess())
            {
                return OperationResult.Fail(__x__xxxx___xxx_____xx__);
            }
            // Active is set for the new id, because the brain is now registered under it.
            SetSubscriptionStatus(newBrainId, brainInfo.ClientId, CoreEnums.SubscriptionStatus.Active);

            EventHub.Publish(new BrainStatusChangedEvent(brainInfo.ClientId, brainInfo.BrainId, false));
            return OperationResult.Success(null);
        }

        private string GetSyncVersionKey(Guid brainId)
        {
            // The key ends with GuidHelper.ToKey of the brain id, so each brain's version is
            // stored under its own setting.
            return DecryptString("", "") + GuidHelper.ToKey(brainId);
        }

        public int GetSyncVersion(Guid brainId)
        {
            using (var clientConnection = ____xxxxx__xx__xx_x___xx.OpenConnection())
            {
                string value = clientConnection.GetSetting(GetSyncVersionKey(brainId));
                // A missing or empty setting and a non-integer value both yield 0. For example,
                // "12" gives 12 and "abc" gives 0.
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

        public void SetSyncVersion(Guid brainId, int version)
        {
            using (var clientConnection = ____xxxxx__xx__xx_x___xx.OpenConnection())
            {
                // Stored as the decimal string of the version, which GetSyncVersion parses back
                // with int.TryParse.
                clientConnection.SetSetting(GetSyncVersionKey(brainId), version.ToString());
                clientConnection.SaveChanges();
            }
        }

        public DateTime GetLastSyncTime(Guid brainId)
        {
            using (var clientConnection = ____xxxxx__xx__xx_x___xx.OpenConnection())
            {
                var syncState = clientConnection.Find<BrainSyncState>(brainId);
                // A brain with no sync record reports DateTime.MinValue.
                return syncState?.LastSyncTime ?? DateTime.MinValue;
            }
        }

        public void SetLastSyncTime(Guid brainId, Guid clientId, DateTime lastSyncTime)
        {
            using (var clientConnection = ____xxxxx__xx__xx_x___xx.OpenConnection())
            {
                var syncState = clientConnection.Find<BrainSyncState>(brainId);
                // When no record exists but the brain is registered for this client,
                // SetSubscriptionStatus is called and the record is looked up again. If it is
                // still missing, an exception is thrown.
                if (syncState == null && BrainRegistry.Exists(brainId, clientId))
                {
                    SetSubscriptionStatus(brainId, clientId, CoreEnums.SubscriptionStatus.Active);
                    syncState = clientConnection.Find<BrainSyncState>(brainId);

                    if (syncState == null)
                    {
                        throw new Exception(DecryptString("ôØ©««±ü\u0097\u0085Ñ\u009Brboay\u0003yTJI#?\u0016)\u0003\0\u001EW\u0018êþ³÷ÄÜÎÔÏ¥¢¼", "SßJ5t\u0086\u009B4©"));
                    }
                }

                syncState.LastSyncTime = lastSyncTime;
                clientConnection.Update<BrainSyncState>(syncState);
                clientConnection.SaveChanges();
            }
        }

        public void ClearClientCache()
        {
            // The clear runs inside a lock on this object, so it is serialized with any other code
            // that locks the same object.
            lock (_xxx__x_x_xxx__xx_x__)
            {
                _x_x__xxx__xxx___xx__.Clear();
            }
        }
        /// <summary>
        /// Tests whether the brain folder is in use by renaming it to a sibling name and back. If
        /// the first rename fails, the folder is reported as locked. If the rename back fails, the
        /// folder is left under the test name, so the error is logged and an exception is thrown
        /// instead of returning.
        /// </summary>
        private bool IsBrainFolderLocked(BrainInfo brainInfo)
        {
            var brainFolder = _xxx___x_xxxxx___x__xx_x.GetBrainFolder(brainInfo);
            var testFolder = brainFolder + DecryptString("Qî", "w7kbQ\u00148\u0093¡");

            try
            {
                Directory.Move(brainFolder, testFolder);
            }
            catch (Exception)
            {
                return true;
            }

            try
            {
                Directory.Move(testFolder, brainFolder);
            }
            catch (Exception)
            {
                __x__x_x___x_xxx__x_x.Error(LogFormatter.Format(DecryptString("êÒÓ\u00AD\u00AD«ö©\u008BË\u0080\u009Coibs=FYSP.g(:0\u0007\u000F\u0003X\u0004¶ð´ùÃÊÛ\u0097Êªì¼¨\u0088\u008F\u0086\u0098\u009Ci,uuMLJD\u001D**?<",
                                                     "\u001C?§©\u00ADåþ\u009CÐ"),
                                                    new object[] { testFolder }));
                throw new Exception(__x__xxxx___xxx_____xx__);
            }

            return false;
        }
    }
}
