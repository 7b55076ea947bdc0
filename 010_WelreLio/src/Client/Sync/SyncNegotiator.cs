using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client.Connectors;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Response;
using WelreLio.Sys;

namespace WelreLio.Client.Sync
{
    /// <summary>
    ///     This class provides methods for the client to deal with sync negotiation.
    /// </summary>
    public sealed class SyncNegotiator
    {
        /// <summary>
        ///     The data exchange logger for this negotiator.
        /// </summary>
        private readonly IDataExchangeLogger dataExchangeLogger;

        private readonly ClientLogic clientLogic;
        private readonly IBrainDataConnectionManager brainDataConnectionManager;
        private readonly SyncLogic syncLogic;
        private readonly IClientDataConnectionManager clientDataConnectionManager;

        /// <summary>
        /// The logger name is passed as a fixed string so log output keeps a stable name regardless
        /// of the runtime type name.
        /// </summary>
        public SyncNegotiator(ClientLogic clientLogic, IBrainDataConnectionManager brainDataConnectionManager, SyncLogic syncLogic, IClientDataConnectionManager clientDataConnectionManager, IDataExchangeLoggerProvider dataExchangeLoggerProviderFactory)
        {
            this.clientLogic = clientLogic;
            this.brainDataConnectionManager = brainDataConnectionManager;
            this.syncLogic = syncLogic;
            this.clientDataConnectionManager = clientDataConnectionManager;
            this.dataExchangeLogger = dataExchangeLoggerProviderFactory.GetLogger("WelreLio.Client.Sync.SyncNegotiator"); // do not use GetType().FullName. This file is obfuscated.
        }

        #region Sync Negotiation

        /// <summary>
        ///     Creates an query using the supplied accessContext and predictedSyncJobType.
        /// </summary>
        /// <returns>
        ///     A response object.
        /// </returns>
        public SyncNegotiationResponse Negotiate(ClientSyncJob job)
        {
            // Resolved before the pre-sync check so the same user's connector is used for
            // InitializeSync below.
            ServerLogicConnectorBase serverLogic = clientLogic.GetServerLogicConnector(job.UserId);

            //Check if there are changes on the client if there is connectivity and if the client is able to sync
            GenericResponse<ClientPreSyncStatus> preSyncResponse = GetClientPreSyncStatus(job.AccessContext, job.PredictedSyncJobType, shouldCheckDataIntegrity: true);
            // The pre-sync check runs with the data integrity check on, so invalid attachment
            // paths stop the negotiation here.
            if (preSyncResponse.HasErrors())
            {
                return preSyncResponse.ConvertTo<SyncNegotiationResponse>();
            }

            ClientPreSyncStatus clientPreSyncStatus = preSyncResponse.Item;
            // A refusal is returned as an error, but the consecutive error flag from the pre-sync
            // status is carried over so callers can decide on back-off.
            if (!clientPreSyncStatus.CanSync)
            {
                var res = Response<SyncNegotiationResponse>.CreateError("Cannot sync: " + clientPreSyncStatus.LocalizedFailReason);
                res.ShouldIncreaseConsecutiveErrorCount = clientPreSyncStatus.ShouldIncreaseConsecutiveErrorCount;
                return res;
            }

            // No upload and no download is easy.
            if (!clientPreSyncStatus.LocalHasChanges && !clientPreSyncStatus.RemoteHasChanges)
            {
                // Nothing to transfer, so the server is never asked to initialize a sync.
                return new SyncNegotiationResponse { ChangesExist = false };
            }

            SyncJobType actualSyncType = clientPreSyncStatus.ActualSyncType;

            EntityQuery query;
            List<Guid> attachmentsToRevert;

            // Only a two-way exchange has a common sync point; its window comes from the pre-sync
            // query.
            if (actualSyncType == SyncJobType.DataExchange)
            {
                query = clientPreSyncStatus.EntityQuery;

                // Because we use complex queries in the server, the 'normal' EntityQuery doesn't work for the Revert.
                // So we ask the client to collect it, again.
                using (ClientDataConnection conn = clientDataConnectionManager.GetConnection())
                {
                    // Only attachment ids are sent to the server; the list may be empty.
                    attachmentsToRevert = conn.GetAttachmentsToRevert(job.UserId, job.BrainId).Select(a => a.AttachmentId).ToList();
                }

                if (attachmentsToRevert.Count > 0)
                {
                    // No need to localize. This is temporary anyway. :-)
                    dataExchangeLogger.Log(LogLevel.Information, job, $"Reverting {attachmentsToRevert.Count:#,0} Attachments");
                }
            }
            else
            {
                DateTime now = DateTime.UtcNow;
                // Upload and download use a window from DateTime.MinValue, so every entity up to
                // now plus the tolerance is included.
                query = new EntityQuery() { BrainId = job.BrainId, NewSyncPointDateTime = now, WindowOpenDateTime = DateTime.MinValue, WindowCloseDateTime = now + SyncMerger.SYNC_TIME_TOLERANCE };
                attachmentsToRevert = new List<Guid>();
            }

            // The sync type sent is the one decided in the pre-sync step, not the job's predicted
            // type.
            GenericResponse<AccessType> initializeSyncResponse = serverLogic.InitializeSync(job.Id, job.BrainId, query, clientPreSyncStatus.ActualSyncType, attachmentsToRevert, job.IsLightSync);
            if (!initializeSyncResponse.IsSuccess())
            {
                return initializeSyncResponse.ConvertTo<SyncNegotiationResponse>();
            }

            // We are good! Only thing left is to return the status.
            return new SyncNegotiationResponse { ActualSyncType = clientPreSyncStatus.ActualSyncType, EntityQuery = query, ChangesExist = true, AccessType = initializeSyncResponse.Item, AttachmentsToRevert = attachmentsToRevert };
        }

        /// <summary>
        ///     Method that does a pre-sync. It will compare the local changes against remote changes, but doesn't do any sync / merging.
        /// </summary>
        /// <param name="brain">Welrelio to sync with.</param>
        /// <returns>An object with details on the sync status.</returns>
        public ClientPreSyncStatus GetClientPreSyncStatus(ExtendedBrainInfo brain)
        {
            return GetClientPreSyncStatus(brain.AccessContext, brain.PredictedSyncJobType, shouldCheckDataIntegrity: false).Item;
        }

        /// <summary>
        /// Returns success with CanSync false for refusals; errors are kept for transport or server
        /// failures.
        /// </summary>
        private GenericResponse<ClientPreSyncStatus> GetClientPreSyncStatus(AccessContext accessContext, SyncJobType predictedSyncJobType, bool shouldCheckDataIntegrity)
        {
            var result = new ClientPreSyncStatus();

            // Step 1: Check if we can sync.
            ServerLogicConnectorBase serverLogic = clientLogic.GetServerLogicConnector(accessContext.UserId);
            SyncEligibilityResponse syncAbilityResponse = serverLogic.GetSyncEligibility(accessContext.BrainId, DateTime.UtcNow);
            if (syncAbilityResponse.HasErrors()) return syncAbilityResponse.ConvertTo<GenericResponse<ClientPreSyncStatus>>();

            if (!syncAbilityResponse.CanSync)
            {
                result.CanSync = false;
                // Refusals count towards the consecutive error count except when sync services are
                // unavailable.
                result.ShouldIncreaseConsecutiveErrorCount = true;
                switch (syncAbilityResponse.FailReason)
                {
                    case SyncFailReason.TimeDifference:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.TimeDifference");
                        break;
                    case SyncFailReason.Unauthorized:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.Unauthorized");
                        break;
                    case SyncFailReason.MinimumClientVersion:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.MinimumClientVersion");
                        break;
                    case SyncFailReason.BrainIsAssigningNewGUID:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.BrainIsAssigningNewGUID");
                        break;
                    case SyncFailReason.BrainIsBackingUp:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.BrainIsBackingUp");
                        break;
                    case SyncFailReason.BrainIsInitializing:
                    case SyncFailReason.BrainIsUpdating:
                        result.LocalizedFailReason = Localization.GetText("Sync.ServerIsPreparing");
                        break;
                    case SyncFailReason.TeamBrainServicesRequired:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.TeamBrainServicesRequired");
                        break;
                    case SyncFailReason.ProServicesRequired:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.ProServicesRequired");
                        break;
                    case SyncFailReason.SyncRestriction:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.SyncRestriction");
                        break;
                    case SyncFailReason.SyncServicesUnavailable:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.SyncServicesUnavailable");
                        result.ShouldIncreaseConsecutiveErrorCount = false;
                        break;
                    default:
                        result.LocalizedFailReason = Localization.GetText("Sync.Error.UnknownBrainState");
                        break;
                }
                return GenericResponse<ClientPreSyncStatus>.CreateSuccess(result);
            }

            // Step 2: Determine the type of sync we should do.

            SyncJobType actualSyncType;

            // The user's meta brain always uses a two-way exchange, whatever was predicted.
            if (UserMetaBrainHelper.IsUserMetaBrainId(accessContext.BrainId, accessContext.UserId))
            {
                actualSyncType = SyncJobType.DataExchange;
            }
            else
            {
                actualSyncType = predictedSyncJobType;

                // Upload and DataExchange predictions are checked against the server: an existing
                // brain becomes DataExchange, an unknown one Upload. Download is kept as
                // predicted.
                if (predictedSyncJobType == SyncJobType.Upload || predictedSyncJobType == SyncJobType.DataExchange)
                {
                    // We're in the unpredicted environment. Have we ever synced with this brain? The server should know...
                    GenericResponse<bool> doesBrainExistResponse = serverLogic.DoesBrainExist(accessContext.BrainId);
                    if (doesBrainExistResponse.HasErrors()) return doesBrainExistResponse.ConvertTo<GenericResponse<ClientPreSyncStatus>>();

                    actualSyncType = doesBrainExistResponse.Item ? SyncJobType.DataExchange : SyncJobType.Upload;
                }
            }
            result.ActualSyncType = actualSyncType;

            // No sync point, so the sync type alone tells which side has changes.
            if (actualSyncType != SyncJobType.DataExchange)
            {
                result.CanSync = true;
                // Upload means only local changes, Download only remote ones.
                result.LocalHasChanges = actualSyncType == SyncJobType.Upload;
                result.RemoteHasChanges = actualSyncType == SyncJobType.Download;
                return GenericResponse<ClientPreSyncStatus>.CreateSuccess(result);
            }

            // Alright, we have a sync point...

            GenericResponse<EntityQuery> getEntityQueryResponse = GetEntityQuery(accessContext, serverLogic);
            if (getEntityQueryResponse.HasErrors()) return getEntityQueryResponse.ConvertTo<GenericResponse<ClientPreSyncStatus>>();
            EntityQuery query = getEntityQueryResponse.Item;

            // In case of a backup or revert, the check should check if any attachments could be invalid due to a missing file/directory
            if (shouldCheckDataIntegrity)
            {
                // Only attachments inside the exchange window are checked for invalid file paths.
                using (BrainDataConnection conn = this.brainDataConnectionManager.GetConnection(accessContext))
                {
                    if (conn.GetEntitiesForDataExchange<Attachment>(query).Any(a => a.HasInvalidFilePath()))
                    {
                        return GenericResponse<ClientPreSyncStatus>.CreateSuccess(new ClientPreSyncStatus { CanSync = false, LocalizedFailReason = Localization.GetText("Sync.Error.InvalidPaths"), ShouldIncreaseConsecutiveErrorCount = true });
                    }
                }
            }

            // Gather all accessors that possibly need to sync in this brain.
            var clientAccessors = new Dictionary<Guid, AccessType>();
            using (ClientDataConnection conn = this.clientDataConnectionManager.GetConnection())
            {
                foreach (ClientBrainAccessEntry entry in conn.GetBrainAccessEntriesForBrain(accessContext.BrainId))
                {
                    // Add throws on a duplicate accessor id, so one entry per accessor is expected
                    // for a brain.
                    clientAccessors.Add(entry.AccessorId, entry.AccessType);
                }
            }

            // Start remote query.
            Task<GenericResponse<PreSyncStatus>> serverTask = Task.Run(() => serverLogic.GetPreSyncStatus(accessContext.BrainId, query, clientAccessors));
            // The server query runs in parallel with the local change check below; .Result then
            // blocks until it finishes.
            serverTask.EnableExceptionLogging();

            // Query local db.
            bool clientModifications = this.syncLogic.GetHasChanges(accessContext, query);

            // Wait for remote query.
            GenericResponse<PreSyncStatus> preSyncStatusResponse = serverTask.Result;

            if (preSyncStatusResponse.HasErrors()) return preSyncStatusResponse.ConvertTo<GenericResponse<ClientPreSyncStatus>>();

            // Build the result object and return it.
            result.CanSync = true;
            result.LocalHasChanges = clientModifications;
            result.RemoteHasChanges = preSyncStatusResponse.Item.HasChanges;
            result.EntityQuery = query;
            return GenericResponse<ClientPreSyncStatus>.CreateSuccess(result);
        }
        #endregion

        /// <summary>
        /// Returns the EntityQuery with a small time window from a previously negotiated common sync point.
        /// </summary>
        /// <returns>
        /// New entity query.
        /// </returns>
        private GenericResponse<EntityQuery> GetEntityQuery(AccessContext accessContext, ServerLogicConnectorBase serverLogicConnector)
        {
            // The window closes at now plus the tolerance, so entities stamped slightly ahead by
            // clock skew are still included.
            var entityQuery = new EntityQuery();
            entityQuery.BrainId = accessContext.BrainId;
            entityQuery.NewSyncPointDateTime = DateTime.UtcNow;
            entityQuery.WindowCloseDateTime = entityQuery.NewSyncPointDateTime + SyncMerger.SYNC_TIME_TOLERANCE;
            DateTime? commonSyncPointDateTime = null; // To calculate the lower bound of the window.

            // Because we are doing two queries (one local and one remote) in parallel and weights are known, we could do RTTs from both sides.
            // However, there is often little time difference as they are on the same network. Thus, we query remote and fill the local.
            var skip = 0;
            var hasFoundCommonSyncPoint = false;
            while (!hasFoundCommonSyncPoint)
            {
                // Get Common Sync Point from server.
                GenericResponse<List<Guid>> getSyncPointIdsResponse = serverLogicConnector.GetSyncPointIds(accessContext.BrainId, skip);
                if (!getSyncPointIdsResponse.IsSuccess()) return getSyncPointIdsResponse.ConvertTo<GenericResponse<EntityQuery>>();
                List<Guid> syncPointIds = getSyncPointIdsResponse.Item;
                // An empty page ends the search; if no point was found, the method returns an
                // error below.
                if (syncPointIds.Count == 0) break;

                using (BrainDataConnection conn = brainDataConnectionManager.GetConnection(accessContext))
                {
                    foreach (Guid syncPointId in syncPointIds)
                    {
                        SyncPoint syncPoint = conn.Get<SyncPoint>(syncPointId);
                        if (syncPoint == null) continue;

                        if (commonSyncPointDateTime == null)
                        {
                            // The first sync point known on both sides becomes the common point;
                            // the window opens one tolerance earlier. Example: point at 10:00:00
                            // with a 5 s tolerance gives a window opening at 09:59:55.
                            commonSyncPointDateTime = syncPoint.SyncPointDateTime - SyncMerger.SYNC_TIME_TOLERANCE;
                            entityQuery.CommonSyncPointId = syncPoint.Id;
                        }
                        else if (syncPoint.SyncPointDateTime >= commonSyncPointDateTime)
                        {
                            // Later points within the tolerance of the common point are kept as
                            // additional common points.
                            entityQuery.AdditionalCommonSyncPointIds.Add(syncPoint.Id);
                        }
                        else
                        {
                            // The first older point ends both the inner loop and the paging.
                            hasFoundCommonSyncPoint = true;
                            break;
                        }
                    }
                }

                // Skip advances by the page size, including ids skipped for being absent locally.
                skip += syncPointIds.Count;
            }
            // No shared sync point means a two-way exchange cannot be computed.
            if (commonSyncPointDateTime == null) return Response<GenericResponse<EntityQuery>>.CreateError(Localization.GetText("Sync.Error.NoCommonSyncPoint"));

            entityQuery.WindowOpenDateTime = commonSyncPointDateTime.Value;
            return GenericResponse<EntityQuery>.CreateSuccess(entityQuery);
        }
    }
}
