/*
 * Reads and saves per-brain sync state and sync-mode settings for ClientLogic. ModifySyncState and
 * SetLastSyncTime find the single state in __xx__x__xx_x_x_x___xxx_ that matches a brain and
 * account key, change it, then update it through a new connection from _xxxx_xx_xx___xx_x____x_
 * and commit. Both SetSyncMode overloads pass to SaveSyncMode, which inserts or updates the
 * brain's auto-sync setting within one connection. GetDataLocation goes from branch to brain
 * settings to return both location values. The static fields get their values from Decode calls
 * when the type is initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLioCore;

using SkiaSharp;
using WelreLio.Shared;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.Sys.Logging;
using WelreLio.Shared.Sync;
using WelreLio.Client.Sync;
using BrainSyncState = WelreLio.Client.Model.ClientBrain;
using BrainSyncSetting = WelreLio.Client.Model.BrainAutoSync;

namespace WelreLio.Client {
    public partial class ClientLogic : IClientLogic {

        #region public


        /// <summary>
        /// The caller's delegate runs on the matched object before the update, so all its changes
        /// are saved in one commit; Single throws if no state, or more than one, matches the key,
        /// and then nothing is written.
        /// </summary>
        public void ModifySyncState(BrainAccountKey key, Action<BrainSyncState> modify) {
            var state = __xx__x__xx_x_x_x___xxx_.Single(s => s.BrainId == key.BrainId
            && s.AccountId == key.AccountId);
            modify.Invoke(state);
            using (var connection = _xxxx_xx_xx___xx_x____x_.CreateConnection()) {
                connection.Update(state);
                connection.Commit();
            }
        }

        /// <summary>
        /// Uses the same lookup as ModifySyncState but changes only LastSyncTime; an unmatched key
        /// throws from Single before any connection is opened.
        /// </summary>
        public void SetLastSyncTime(BrainAccountKey key, DateTime lastSyncTime) {
            var state = __xx__x__xx_x_x_x___xxx_.Single(s => s.BrainId == key.BrainId
            && s.AccountId == key.AccountId);
            state.LastSyncTime = lastSyncTime;
            using (var connection = _xxxx_xx_xx___xx_x____x_.CreateConnection()) {
                connection.Update(state);
                connection.Commit();
            }
        }
        #endregion

       
        #region ISyncLogic Members


        /// <summary>
        /// Both out values come from the same BrainSettings object, and the branch and brain
        /// lookups are chained with no null check between them.
        /// </summary>
        public void GetDataLocation(Guid branchId, Guid brainId, out string dataLocation, out string @required) {

            var settings = GetBranch(branchId).GetBrain(brainId).BrainSettings;

            dataLocation = settings.DataLocation;
            @required = settings.RequiredDataLocation;
        }

        /// <summary>
        /// Both overloads do the same work through SaveSyncMode; this one only unpacks the key.
        /// </summary>
        public void SetSyncMode(BrainAccountKey key, BrainSyncTypes.SyncMode syncMode) {

            SaveSyncMode(key.BrainId, key.AccountId, syncMode);
        }


        public void SetSyncMode(Guid brainId, Guid accountId, BrainSyncTypes.SyncMode syncMode) {
            SaveSyncMode(brainId, accountId, syncMode);
        }

        /// <summary>
        /// The lookup, the insert or update, and the commit all use one connection.
        /// </summary>
        private void SaveSyncMode(Guid brainId, Guid accountId, BrainSyncTypes.SyncMode syncMode) {
            using (var connection = _xxxx_xx_xx___xx_x____x_.CreateConnection()) {
                var setting = FindSyncSetting(connection, brainId);

                // Ignore mode keeps no account, so an empty account id is stored; any other mode
                // stores the Guid in its string form.
                var account = syncMode == BrainSyncTypes.SyncMode.Ignore ? "" : accountId.ToString();

                // If no setting was found for the brain (default), a new one is inserted with the
                // mode and account; otherwise the found one is overwritten and updated.
                if (setting == default) {

                    setting = new BrainSyncSetting() { BrainId = brainId,
                        SyncMode = syncMode, AccountId = account
                    };

                    connection.Insert(setting);

                }
                else {
                    setting.SyncMode = syncMode;
                    setting.AccountId = account;
                    connection.Update(setting);
                }

                connection.Commit();
            }
        }
        #endregion

        #region Brain exceptions

        /// <summary>
        /// Carries pairs of ints in Conflicts and single ints in Missing, with no message text;
        /// being private and nested, it can only be thrown or caught by type inside ClientLogic.
        /// </summary>
        private class BrainConflictException : Exception {
            public readonly List<Tuple<int, int>> Conflicts;
            public readonly List<int> Missing;
            public BrainConflictException(List<Tuple<int, int>> conflicts, List<int> missing) {
                Conflicts = conflicts;
                Missing = missing;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// These values are computed by Decode during static initialization, so an exception thrown
        /// by Decode here surfaces as a TypeInitializationException on the first use of
        /// ClientLogic.
        /// </summary>
        private static readonly ILogger Logger =
            LogManager.GetLogger(Decode("ÄÿûçÞÒÓ¯æ\u008Cº´\u0081\u0085\u0086×BdfssPg]^)$", "øî¼ë¼,\u0096Î°Z"));
        private static readonly string SettingsKey = Decode("¡²\u00ADV${',\u001A\u0019GR\u000F';\"bPCIQ]Ô©", "\u0096U[£ø=*dd\u001A");
        private static Regex PrimaryPattern = new Regex(Decode("#Ñ£\u00AD¥äÎÉÜÈ°ô\u008Aèòß°ßÒ'", "J\u0014Â\\k«7\u0089Ü&ÅË"));
        private static Regex SecondaryPattern = new Regex(Decode("ÞÅ¦ª\u00A0çÃÖÑËµó\u008FëÏÐ\u00ADÜ×\"", ""));
        public static readonly string DataFileName = Decode("÷Î·¢µ·®\u0082\u0099²\u0089moWkRH\\jr,>\u0010<2\u000F\u0003", "");
        public static readonly string SettingsFileName = Decode("ÐëìÏÊÚõ§¾\u0097¢·\u0081©\u0081\u0088m{OT\u007FKXa_/)\"3\u001B\u000B\u0007\u0016\u001Cò", "");
        public static readonly string CacheFolderName = Decode("(\u0003\u0004\u0017ââÝÿÖïÚßÙ\u0081¹\u00A0¶\u0092¸»\u009B\u0097jdeweU\\ZN", "");
        /// <summary>
        /// Unlike the fields above, this value is not decoded but taken straight from the shared
        /// constants.
        /// </summary>
        private static readonly string BrainFileExtension =  WelreLio.Shared.Constants.FileNames.BrainExtension ;
        private static bool initialized = false;
        #endregion
    }
}
