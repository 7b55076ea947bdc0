/*
 * Gives a locally stored brain a fresh GUID and keeps per-brain revision, sync-time and sync-token
 * values in the client database. The re-key runs in stages. It marks the brain Updating and probes
 * its folder by renaming it. It then backs up and updates the brain database, and rewrites
 * settings files, icon file names and GUID-named subfolders through one BrainIdMap. Last, it
 * replaces the id in the client database and registers the new id in the catalog. The accessors
 * further down each open their own client connection, and the setters save before returning.
 */
using System.Collections;
using System.IO.Compression;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using WelreLio.Client.Data;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Results;
using System.IO;

namespace WelreLio.Client
{
    public partial class ClientLogic : IClientLogic
    {
        /// <summary>
        /// Works only on Local brains that the catalog for the brain's server still returns.
        /// Expected failures come back as failed results, but an exception thrown by the folder
        /// probe is not caught here. Progress goes to the callback at fixed points: 1, 5, 15, 25,
        /// then up to 95 across the subfolders, then 100.
        /// </summary>
        public OperationResult ReassignBrainId(BrainInfo brain, Action<int> reportProgress)
        {
            if (brain.StorageType != BrainStorageType.Local)
            {
                return Result<OperationResult>.Fail(new string[] { _x_xxxxx_x_xxxxx__xx_xx_ });
            }

            var catalog = GetBrainCatalog(brain.ServerUrl);
            var brainResult = catalog.GetBrain(brain.Id);
            var nativeUtilities = _xx_x____x_x__x_x_xxxx_.Resolve<INativeCoreUtilities>();
            if (!brainResult.IsSuccess)
            {
                return Result<OperationResult>.Fail(new string[] { ___xx___xxxxx__xxx_xx });
            }

            reportProgress(1);

            // From here on, each early exit before the database is changed sets the state back to
            // Ready and publishes a change event again.
            SetBrainState(brain, BrainState.Updating);

            BrainEvents.Publish(new BrainChangedEvent(brain.ServerUrl, brain.Id, false));

            var oldId = brain.Id;
            var newId = Guid.NewGuid();

            // The old and new ids are passed as format arguments to the Info call.
            ___x___x__x___x_x__xxx.Info(LogText.Format(Decode("ÏûûÏÏÆØÚä\u0089\u00A0¸\u0089\u0089Î²©MO2\u007FRHC\u0015Gs7q,0F\u0016E\u0006", "D¡<jÞñ³hÞqß"), oldId, newId), 1296);

            // If renaming the folder fails, another process is taken to hold it, so nothing has
            // been changed yet.
            if (IsBrainFolderInUse(brain))
            {
                SetBrainState(brain, BrainState.Ready);

                BrainEvents.Publish(new BrainChangedEvent(brain.ServerUrl, brain.Id, false));

                return Result<OperationResult>.Fail(new string[] { __x_x_xxx____x______xxx_ });
            }

            var brainFolder = _xx__xxx_x__xx___xxxxx.GetBrainFolder(brain);

            reportProgress(5);

            var databasePath = Path.Combine(brainFolder, BrainFiles.Database.FileName);
            // The backup sits beside the database under the same name plus a suffix.
            var databaseBackupPath = databasePath + Decode("Û\u009Ee`", "");

            // File.Copy without the overwrite flag throws when the target exists, so a backup left
            // from an earlier run is removed first.
            if (File.Exists(databaseBackupPath))
            {
                File.Delete(databaseBackupPath);
            }

            File.Copy(databasePath, databaseBackupPath);

            reportProgress(15);

            try
            {
                using (var connection = _x_xxx_xxxxx_xx_x__x____.OpenConnection(brain))
                {
                    connection.ChangeBrainId(newId);
                    connection.SaveChanges();
                }
            }
            catch (Exception exception)
            {
                ___x___x__x___x_x__xxx.Error(LogText.Format(Decode("", ""), exception), 1330);

                // File.Move also throws on an existing destination, so any file already at the
                // set-aside path is removed before the failed database is moved there.
                if (File.Exists(databasePath + Decode("", "\u0085b¶&ÁU(")))
                {
                    File.Delete(databasePath + Decode("", "Ç©½ÇSá"));
                }

                // The failed database is moved aside and the backup copied before the change is
                // moved back into place, so the brain keeps its old id.
                File.Move(databasePath, databasePath + Decode("", "`øu\u0005p\u007FàMl\r"));
                File.Move(databaseBackupPath, databasePath);

                SetBrainState(brain, BrainState.Ready);

                BrainEvents.Publish(new BrainChangedEvent(brain.ServerUrl, brain.Id, false));

                return Result<OperationResult>.Fail(new string[] { ___xx___xxxxx__xxx_xx });
            }

            reportProgress(25);

            try
            {
                // One map is shared by the settings rewrites, the icon renames and the folder
                // rename, so all of them translate ids the same way.
                var idMap = new BrainIdMap(oldId, newId);

                var subFolders = Directory.GetDirectories(brainFolder);
                var folderCount = subFolders.Count();
                var processedCount = 0;

                foreach (var subFolder in subFolders)
                {
                    // Only subfolders whose name parses as a non-empty GUID in the given format
                    // are rewritten. Other subfolders are left as they are but still count toward
                    // progress.
                    if (Guid.TryParseExact(
                            Path.GetFileName(subFolder),
                            Decode("\u0082", ""),
                            out var folderId) && folderId != Guid.Empty)
                    {
                        SettingsFileIdRewriter.Rewrite(oldId, newId, idMap, Path.Combine(subFolder,
                                _x_xxx_xx__xx_xxxxxx_x__,
                                BrainFolderLayout.GetSettingsFileName(BrainFileKind.BrainSettings)),
                            BrainFileKind.BrainSettings);

                        SettingsFileIdRewriter.Rewrite(oldId, newId, idMap, Path.Combine(subFolder,
                                _x_xxx_xx__xx_xxxxxx_x__,
                                BrainFolderLayout.GetSettingsFileName(BrainFileKind.ThoughtSettings)),
                            BrainFileKind.ThoughtSettings);

                        // Every file in the subfolder that matches the search pattern is rewritten
                        // as thought settings.
                        foreach (var settingsFile in Directory.GetFiles(subFolder,
                                     Decode("\u0097ê¦¶", "]Q\u009Cr/")))
                        {
                            SettingsFileIdRewriter.Rewrite(oldId, newId, idMap, settingsFile,
                                BrainFileKind.ThoughtSettings);
                        }

                        var resourceFolder = Path.Combine(subFolder,
                            BrainFolderLayout.ResourcesFolder,
                            BrainFolderLayout.IconsFolder);

                        if (Directory.Exists(resourceFolder))
                        {
                            foreach (var resourceFile in Directory.GetFiles(resourceFolder))
                            {
                                // Icons named by a GUID are renamed to the mapped GUID and keep
                                // their extension, so "<old>.png" becomes "<mapped>.png". Other
                                // icon names stay unchanged.
                                if (File.Exists(resourceFile) && Guid.TryParse(Path.GetFileNameWithoutExtension(resourceFile), out var resourceId))
                                {
                                    var mappedId = idMap.Map(resourceId);
                                    var mappedPath = Path.Combine(Path.GetDirectoryName(resourceFile)!,
                                        mappedId + Path.GetExtension(resourceFile));

                                    File.Move(resourceFile, mappedPath);
                                }
                            }
                        }

                        nativeUtilities.ReleaseDirectory(subFolder, false);

                        // The subfolder is renamed last, after the files inside it, so the paths
                        // built above stay valid while they are in use.
                        Directory.Move(subFolder,
                            Path.Combine(brainFolder, idMap.Map(folderId).ToString()));
                    }

                    processedCount++;
                    // The subfolder stage spans 25 to 95. For example, after 2 of 4 folders: 25 +
                    // (int)(0.5 × 70) = 60. The loop body runs only when folderCount is at least
                    // 1, so the division never sees zero.
                    reportProgress(25 + (int) ((float) processedCount / folderCount * 70f));
                }
            }
            catch (Exception exception)
            {
                ___x___x__x___x_x__xxx.Error(LogText.Format(Decode("mSP,\"*u(\u000CJ\u001C\u0019\u0014ã\u00ADõ»ÁÁÑÙÙ\u00A0ìº´Á\u009C\u0087\u0093Ýqd|oF@[\u0016[+'6<\u0012IN0\u0004àïáìöÉÃ\u008E\u009B¹ù\u00AD", ""), exception),
                    1387);

                return Result<OperationResult>.Fail(new string[] { ___xx___xxxxx__xxx_xx });
            }

            reportProgress(95);

            try
            {
                // The client database is updated only after every folder has been renamed.
                using (var clientConnection = ____________x__x_x___xxx.OpenConnection())
                {
                    clientConnection.ReplaceBrainId(oldId, newId);
                    clientConnection.SaveChanges();
                }
            }
            catch (Exception exception)
            {
                ___x___x__x___x_x__xxx.Error(LogText.Format(Decode(
                        "¶\u0096\u0097jhp;VF\u0010TV$\"4?A\n\u001D\u0017\u0014ê«õìÉÃ\u008EÜÒã§´¬¾Æ\u0089\u0095\u008Fbhpkz\u0008\rqC!, #7\n\u0002IZú¸ò", "\u0095JÑ?£½°eiô´3fÁ"), exception),
                    1401);

                return Result<OperationResult>.Fail(new string[] { ___xx___xxxxx__xxx_xx });
            }

            // The brain list is reloaded before the new id is registered and looked up in the
            // catalog.
            ReloadBrains();

            catalog.RegisterBrain(newId);

            reportProgress(100);

            // If the catalog cannot return the brain under its new id, the result is a failure,
            // even though the files and databases already carry that id.
            if (!catalog.GetBrain(newId).IsSuccess)
            {
                return Result<OperationResult>.Fail(new string[] { ___xx___xxxxx__xxx_xx });
            }

            SetBrainState(newId, brain.ServerUrl, BrainState.Ready);

            BrainEvents.Publish(new BrainChangedEvent(brain.ServerUrl, brain.Id, false));

            return OperationResult.Success((Hashtable) null);
        }

        /// <summary>
        /// The setting key is a fixed prefix followed by the formatted brain id, which gives one
        /// revision setting per brain.
        /// </summary>
        private string BuildRevisionKey(Guid brainId)
        {
            return Decode("", "&èQÏ`«Á\u000EÃ\u0082ý") +
                   GuidFormatter.Format(brainId);
        }

        /// <summary>
        /// Returns 0 when the setting is missing, empty or not an integer. For example, "abc" gives
        /// 0 and "12" gives 12.
        /// </summary>
        public int GetBrainRevision(Guid brainId)
        {
            using var connection = ____________x__x_x___xxx.OpenConnection();

            var value = connection.GetSetting(
                BuildRevisionKey(brainId));

            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            return int.TryParse(value, out var revision) ? revision : 0;
        }

        /// <summary>
        /// Stores the revision as its decimal string, which GetBrainRevision reads back with
        /// int.TryParse.
        /// </summary>
        public void SetBrainRevision(Guid brainId, int revision)
        {
            using var connection = ____________x__x_x___xxx.OpenConnection();
            connection.SetSetting(
                BuildRevisionKey(brainId),
                revision.ToString()
            );
            connection.SaveChanges();
        }

        public DateTime GetLastSyncTime(Guid brainId)
        {
            using var connection = ____________x__x_x___xxx.OpenConnection();
            // The record is looked up with a default user id and false as the last argument. When
            // no record comes back, DateTime.MinValue is returned.
            return GetBrainSyncRecord(connection, brainId, default, false)?.LastSyncTime ?? DateTime.MinValue;
        }

        public void SetLastSyncTime(
            Guid brainId,
            Guid userId,
            DateTime lastSyncTime
        )
        {
            using var connection = ____________x__x_x___xxx.OpenConnection();
            // This passes the caller's user id and true, then updates the returned record without
            // a null check.
            var record = GetBrainSyncRecord(connection, brainId, userId, true);
            record.LastSyncTime = lastSyncTime;
            connection.Update<BrainSyncRecord>(record);
            connection.SaveChanges();
        }

        public string GetSyncToken(Guid brainId)
        {
            using var connection = ____________x__x_x___xxx.OpenConnection();
            // Returns an empty string when there is no record or no token.
            return GetBrainSyncRecord(connection, brainId, default, false)
                ?.SyncToken ?? "";
        }

        public void SetSyncToken(
            Guid brainId,
            Guid userId,
            string syncToken
        )
        {
            using var connection = ____________x__x_x___xxx.OpenConnection();
            // This follows the same pattern as SetLastSyncTime: the record is fetched with true,
            // then one field is changed before the update is saved.
            var record = GetBrainSyncRecord(connection, brainId, userId, true);
            record.SyncToken = syncToken;
            connection.Update<BrainSyncRecord>(record);
            connection.SaveChanges();
        }
        
        public void ClearCache()
        {
            // The collection is cleared only while this lock object is held.
            lock (_xx__x__x__x__xxx_x_xxx)
            {
                __x_x_____xxx_xxxx____x.Clear();
            }
        }

        /// <summary>
        /// The folder counts as in use when it cannot be renamed to a sibling probe name. False
        /// comes back only when both the rename and the rename back succeed.
        /// </summary>
        private bool IsBrainFolderInUse(BrainInfo brain)
        {
            var brainFolder = _xx__xxx_x__xx___xxxxx.GetBrainFolder(brain);
            var probeFolder = brainFolder + Decode("Ú\u0093", "î.º \u0019\u009Böä\u00A0J\u00AD");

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
                // If the rename back fails, the brain folder is left under the probe name. That
                // path is logged and an exception is thrown instead of a result being returned.
                Directory.Move(probeFolder, brainFolder);
            }
            catch (Exception)
            {
                ___x___x__x___x_x__xxx.Error(LogText.Format(Decode(
                            "ü\u00A0¡£³¹Ä\u009F\u009DÙsmawpA\u000BPK!. u:\u000C\u0006\u0015\u001D\r¦ö¤æ\u0082ËÑÔÕå¸¼ú\u008E\u009A\u0086\u0091\u0094km\u007F:GGCRX6k<8\r\u0002",
                            ""),
                        probeFolder), 1515);

                throw new Exception(___xx___xxxxx__xxx_xx);
            }

            return false;
        }
    }
}
