/*
 * Builds per-user brain information and lazily creates the per-user server-side objects that the
 * rest of the class reads from shared dictionaries. CreateBrainInfos walks a user's brain records
 * and skips any that are not connected or whose settings fail to load. For each remaining record
 * it puts settings, binding, path resolver and node connection into a BrainInfo. EnsureServerLogic
 * fills serverLogicRecords, serverLogicHandles and serverLogicConnectors under syncRoot, and the
 * Get accessors call it before reading those dictionaries. Further methods pick change records
 * whose queue item failed, reinstall them, and forward brain path parsing to one overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Sys.Logging;

namespace WelreLio.ClientSync
{
    public partial class SyncClientLogic : IClientLogic
    {
        /// <summary>
        /// Passes text and key to EncodedStringTable.Decode; in this file the result is used to
        /// build log messages.
        /// </summary>
        private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns one BrainInfo per record of this user that has a Connected queue item and, when
        /// storage is available, loadable settings; the list is empty if none qualify.
        /// </summary>
        List<BrainInfo> CreateBrainInfos(Guid userId, IServerLogicConnector connector)
        {
            var retVal = new List<BrainInfo>();
            // Runs EnsureServerLogic first, so one shared ServerLogicRecord exists before the loop
            // and is handed to every BrainInfo.
            var serverLogicRecord = GetServerLogicRecord(userId);
            var allocatedRecords = brainRecords.Where(x => x.UserId == userId).ToArray();
            for (int i = 0; i < allocatedRecords.Count(); i++)
            {
                var record = allocatedRecords[i];
                // The connection is disposed right after the queue check, so it is held only for
                // that lookup and not for the settings load below.
                using (var connection = connectionManager.OpenConnection())
                {
                    var queueItem = GetQueueItem(connection, record.BrainId, null, false);
                    if (queueItem == null || queueItem.Status != ConnectionStatus.Connected)
                    {
                        continue;
                    }
                }

                var binding = GetAccessInfo(userId, record.BrainId, false);
                var pathResolver = brainFilePathResolverFactory.Create(binding);
                var brainName = clientSettings.GetBrainName(record.BrainId, false);
                SettingsItem settingsItem;
                bool hasStorage;
                // Only available storage gets real settings; otherwise a SettingsItem carrying
                // just BrainId is built and hasStorage is false.
                if (brainDataConnectionManager.GetStorageState(binding) == BrainStorageState.Available)
                {
                    var result = serverLogicRecord.LoadBrainSettings(record.BrainId);
                    IResult<OperationResult> outcome = result;
                    if (!outcome.Succeeded())
                    {
                        // Logs the user id, the brain id and the first reported error, then skips
                        // this brain without adding it.
                        logger.Error(LogMessage.Format(DecryptString("", "") + userId + DecryptString("1\u0004I@X))tu", "{j8þã4¶»\u0002\u008D\u0080/Ò") + record.BrainId + DecryptString("\u0084\u0091ýÍ´¢¦áÂ", "") + outcome.Errors[0]));
                        continue;
                    }
                    settingsItem = SettingsItem.FromSettings(record.BrainId, result.BrainSettings);
                    hasStorage = true;
                }
                else
                {
                    settingsItem = new SettingsItem
                    {
                        BrainId = record.BrainId
                    };
                    hasStorage = false;
                }

                // A Mode of 0 is treated as unset and becomes ConnectionMode.Standard.
                var mode = record.Mode != 0 ? record.Mode : ConnectionMode.Standard;
                // This is null when the user has no entry in clientNodes.
                var nodeConnection = GetBrainNodeConnection(userId, settingsItem.BrainId);
                retVal.Add(new BrainInfo(settingsItem, userId, serverLogicRecord, connector, binding, pathResolver, mode, hasStorage, brainName, nodeConnection, true));
            }
            return retVal;
        }

        public BrainNodeConnection GetBrainNodeConnection(Guid userId, Guid brainId)
        {
            // SingleOrDefault throws if two client nodes share the Id and returns null if none
            // matches.
            var user = clientNodes.SingleOrDefault(userRecord => userRecord.Id == userId);
            if (user != null)
            {
                return BrainNodeConnection.Create(brainId, user.Id, user.Name, user.Address, user.Login, user.AccessKey, null);
            }
            return null;
        }

        /// <summary>
        /// Scans every ChangeRecord and keeps those whose queue item is Failed, Rejected or Broken
        /// and whose UserName is empty or equals the record's UserId as a string. For example, a
        /// Broken item with UserName empty is kept, while a Connected one is not.
        /// </summary>
        public List<ChangeRecord> GetClientBrainIfFilenameMatchesClientUserName()
        {
            var returnValue = new List<ChangeRecord>();
            using (var connection = connectionManager.OpenConnection())
            {
                foreach (var record in connection.Query<ChangeRecord>())
                {
                    try
                    {
                        var queueItem = GetQueueItem(connection, record.BrainId, null, false);
                        if (queueItem == null)
                        {
                            continue;
                        }
                        if (queueItem.Status == ConnectionStatus.Failed || queueItem.Status == ConnectionStatus.Rejected || queueItem.Status == ConnectionStatus.Broken)
                        {
                            if (string.IsNullOrEmpty(queueItem.UserName) || queueItem.UserName == record.UserId.ToString())
                            {
                                logger.Info(LogMessage.Format(DecryptString("", "") + queueItem.ItemId + DecryptString("", "\u000C\u009E\u0081¼Âï¿þX") + queueItem.Status + DecryptString("\u001B", "Ø@_¼\u00ADo\u00049\rD¯\u0013")));
                                returnValue.Add(record);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(LogMessage.Format(DecryptString("", "ôL9ÑmÜ\r\u008E\u000F\u0080N~\"") + e.Message + DecryptString("î", "hî\u000C\u0081\"\u0008wAÌ") + e.StackTrace));
                    }
                }
            }
            return returnValue;
        }

        public void ReinstallBrains(List<ChangeRecord> records, ServerLogicOptions options)
        {
            foreach (var record in records)
            {
                // Records are reinstalled one at a time with an empty string and false; an
                // exception from InstallBrain ends the loop, so later records are not handled.
                InstallBrain(GetAccessInfo(record.UserId, record.BrainId, false), "", options, false);
            }
        }

        public BrainInfo GetBrainInfo(Guid brainId, Guid userId)
        {
            // The first lookup passes false as the last flag; only when the brain is absent does
            // it retry with true. The method returns null if the brain is still not found.
            var entries = GetBrainEntries(userId, true, true, false);
            if (entries.SingleOrDefault(x => x.BrainId == brainId) == null)
            {
                entries = GetBrainEntries(userId, true, true, true);
            }
            return entries.SingleOrDefault(x => x.BrainId == brainId);
        }

        public ServerLogicRecord GetServerLogicRecord(Guid userId)
        {
            EnsureServerLogic(userId);
            // EnsureServerLogic always stores a record for the user before returning, so this key
            // is present after it succeeds.
            return serverLogicRecords[userId];
        }

        public ServerLogicHandle GetServerLogicHandle(Guid userId)
        {
            EnsureServerLogic(userId);
            return serverLogicHandles[userId];
        }

        public IServerLogicConnector GetServerLogicConnector(Guid userId)
        {
            EnsureServerLogic(userId);
            // The system user never gets a connector, so this returns null for it instead of
            // indexing a missing key.
            if (!serverLogicConnectors.ContainsKey(userId))
            {
                return null;
            }
            return serverLogicConnectors[userId];
        }

        void EnsureServerLogic(Guid userId)
        {
            lock (syncRoot)
            {
                // The early return makes repeated calls cheap; the whole check-and-create runs
                // under syncRoot, so concurrent callers build at most one record per user.
                if (serverLogicRecords.ContainsKey(userId))
                {
                    return;
                }

                var serverLogicRecord = dependencyResolver.Resolve<ServerLogicRecord>();
                List<Guid> brainIds;
                // The system user gets an empty brain list and no channel, handle or connector.
                if (userId != BrainRecord2.SystemUserId)
                {
                    // Single throws if the user or its token is missing or duplicated; the record
                    // is then not stored, so a later call tries again.
                    var user = clientNodes.Single(userRecord => userRecord.Id == userId);
                    brainIds = user.BrainIds;
                    var token = GetAuthTokens().Single(x => x.Id == user.TokenId);
                    var channel = dependencyResolver.Resolve<IServerChannelFactory>().Create(token, user);
                    var handle = new ServerLogicHandle(channel);
                    serverLogicHandles[userId] = handle;
                    var connector = dependencyResolver.Resolve<IServerLogicConnectorFactory>().Create(channel, userId);
                    serverLogicConnectors[userId] = connector;
                }
                else
                {
                    brainIds = new List<Guid>();
                }

                // The client-key lambda captures userId, and GetServerLogicConnection is passed as
                // the connection factory the record will call.
                serverLogicRecord.Initialize(brainIds, userId, ExchangeKind.Client, GetClientName(userId), brainId => GetClientKey(userId, brainId), GetServerLogicConnection);
                serverLogicRecords[userId] = serverLogicRecord;
            }
        }

        public ServerLogicConnection GetServerLogicConnection(Guid userId, Guid brainId, List<Guid> brainIds)
        {
            // The cast throws InvalidCastException if the store returns a connection of another
            // type.
            return (ServerLogicConnection)brainDataStore.CreateConnection(userId, brainId, brainIds);
        }

        public AuthToken GetAuthToken(Guid userId)
        {
            var user = clientNodes.Single(userRecord => userRecord.Id == userId);
            return GetAuthTokens().Single(x => x.Id == user.TokenId);
        }

        public bool IsTokenInUse(AuthToken token)
        {
            // Returns true when at least one client node refers to this token's Id.
            return clientNodes.Count(userRecord => userRecord.TokenId == token.Id) > 0;
        }

        public bool TryParseBrainPath(string path, out string serverName, out string brainName, out Guid brainId, out string relativePath)
        {
            // Passes false to the shared overload and discards the binding it produces.
            return TryParseBrainPath(false, path, out serverName, out brainName, out brainId, out relativePath, out ClientBinding _);
        }

        public bool TryParseBrainPath(string path, out string serverName, out string brainName, out Guid brainId, out string relativePath, out ClientBinding binding)
        {
            // Passes true so the shared overload also fills the binding.
            return TryParseBrainPath(true, path, out serverName, out brainName, out brainId, out relativePath, out binding);
        }
    }
}
