/*
 * Keeps per-site sync bookkeeping. It finds the in-memory bill-structure chart entry for a
 * platform and site, changes it, and upserts it. It also records sync-order status per platform
 * and reads a site's Redis and MinIO hosts from the platform database config. Each write opens its
 * own sync-site data context, calls BulkUpsert and then SaveChanges, so each change is saved right
 * away and the context is disposed when the method ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using KzIxlerio.Common;
using WelreLio.Core;
using WelreLio.ClientSync.Data;
using WelreLio.ClientSync.Models;
using WelreLio.Sys.Logging;
using static WelreLio.Sys.Logging.LogManager;
using static WelreLio.Core.SyncEnums;

namespace WelreLio.ClientSync {

    public partial class ClientLogic : IClientLogic {

        /// <summary>
        /// Single throws unless exactly one chart entry matches both platform and site. The
        /// caller's action changes that shared entry before anything is written, so if the action
        /// throws, nothing is saved but the entry may already be partly changed.
        /// </summary>
        public void UpdateBillStructTypeChart(DBClientID dbClientID, Action<NoteStructTypeChartModel> action) {
            var b = _billStructChart.Single(x => x.PlatID == dbClientID.PlatformID && x.SiteID == dbClientID.SiteID);
            action(b);

            using var tl = _clientDataConnectionManager.SyncSiteDataContext();
            tl.BulkUpsert(b);
            tl.SaveChanges();
        }


        /// <summary>
        /// Uses the same lookup and upsert path as UpdateBillStructTypeChart, but sets only the
        /// struct timestamp.
        /// </summary>
        public void UpdateLastTimeOfStruct(DBClientID dbClientID, DateTime lastTime) {
            var b = _billStructChart.Single(x => x.PlatID == dbClientID.PlatformID && x.SiteID == dbClientID.SiteID);

            b.LastTimeOfStruct = lastTime; //最新时间时间
            using var tl = _clientDataConnectionManager.SyncSiteDataContext();
            tl.BulkUpsert(b);
            tl.SaveChanges();
        }

        /// <summary>
        /// Nothing is stored here. It reads the site's BrainSettings and returns the Redis host
        /// through host and the MinIO host through required.
        /// </summary>
        public void SaveRedisKeyFirstSyncState(Guid platformId, Guid siteId, out string host, out string required) {
            var l = GetPlatformDbConfigService(platformId).GetSiteDbConfig(siteId).BrainSettings;
            host = l.RedisHost;
            required = l.MinIOHost;
        }

        /// <summary>
        /// Both overloads pass straight through to SaveRedisKeyState.
        /// </summary>
        public void UpdateSyncOrderState(DBClientID dbClientID, SyncOrderStatus stateappend) {
            SaveRedisKeyState(dbClientID.PlatformID, dbClientID.SiteID, stateappend);
        }

        public void UpdateSyncOrderState(Guid platformId, Guid siteId, SyncOrderStatus stateappend) {
            SaveRedisKeyState(platformId, siteId, stateappend);
        }

        /// <summary>
        /// The state row is looked up by platform ID alone, so there is one row per platform.
        /// SyncOrder holds the site ID currently syncing and is cleared to an empty string once the
        /// status reaches FirstSyncEnd.
        /// </summary>
        private void SaveRedisKeyState(Guid platformId,Guid siteId, SyncOrderStatus stateappend) {
            using var tl = _clientDataConnectionManager.SyncSiteDataContext();
            var by = tl.Find<SyncOrderStateModel>(platformId);
            by.Status = stateappend;
            by.SyncOrder = stateappend == SyncOrderStatus.FirstSyncEnd ? "" : siteId.ToString();
            tl.BulkUpsert(by);
            tl.SaveChanges();
        }

        private static readonly ILogger _logger = GetLogger(nameof(ClientLogic));
        /// <summary>
        /// nameof passes the literal "_mapRelations" as the key that JsonHelper.Load reads.
        /// </summary>
        private static readonly string _mapRelations = JsonHelper.Load(nameof( _mapRelations));
        private static readonly Regex _mapContainer = new Regex(Nls._mapContainer);
        private static readonly Regex _mapClass = new Regex(Nls._mapClass);

        public static readonly string _validateDate = Nls._validateDate;
        public static readonly string _directoryExists = Nls._directoryExists;
        public static readonly string _end_json = Nls._end_json;
        private static readonly string _varName = WelreLio.Core.Constants.SyncKeys.VarName;

        private static bool __eof=false;

        /// <summary>
        /// Private exception whose only payload is the lists of integer ranges and indexes it
        /// carries.
        /// </summary>
        private class FixedTableNamePreviousException : Exception {
            public readonly List<Tuple<int, int>> Ranges;
            public readonly List<int> Indexes;
            public FixedTableNamePreviousException(List<Tuple<int, int>> ranges, List<int> indexes){
                Ranges = ranges;
                Indexes = indexes;
            }
        }

    }
}
