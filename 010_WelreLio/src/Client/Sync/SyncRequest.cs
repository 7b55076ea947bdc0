/*
 * Holds the parameters of one incoming data exchange request as a sync job. Initialize copies
 * every field from a DataExchangeReceiveRequest into properties that only this class can set.
 * Until Initialize runs, each property keeps its type's default value.
 */
using System;
using System.Collections.Generic;
using DataExchangeProtocol;
using WelreLio.Core;
using WelreLio.Core.Algorithms;
using WelreLio.Core.DataExchange;

namespace WelreLio.Client.Sync
{
    public sealed class SyncRequest : ISyncJob, IDataExchangeJob, IDataExchangeLoggable
    {
        public Guid OriginUniqueGuid { get; private set; }
        public Guid DestinationUniqueGuid { get; private set; }
        public Guid Hash { get; private set; }
        public Guid PatchHash { get; private set; }
        public long PatchId { get; private set; }
        public long TransferId { get; private set; }
        public long CreatedById { get; private set; }
        public AlgorithmType HandlingAlgorithmType { get; private set; }
        public TransferAlgorithmType TransferAlgorithmType { get; private set; }
        public AlgorithmType PatchAlgorithmType { get; private set; }
        public bool ContinuousSynchronization { get; private set; }
        public bool BidirectionalSynchronization { get; private set; }
        public DataExchangeStates OriginState { get; private set; }
        public AccessContext AccessContext { get; private set; }
        /// <summary>
        /// Assigned the request's own list reference, so changes made through either object are
        /// visible in both.
        /// </summary>
        public List<Guid> IgnoredOrigins { get; private set; }
        public bool TriggerPatch { get; private set; }

        /// <summary>
        /// Can be called again to overwrite all properties with another request's values. Nothing
        /// is merged.
        /// </summary>
        public void Initialize(DataExchangeReceiveRequest request)
        {
            OriginUniqueGuid = request.Origin;
            DestinationUniqueGuid = request.Destination;
            Hash = request.Hash;
            PatchHash = request.PatchHash;
            TransferAlgorithmType = request.TransferAlgorithmType;
            HandlingAlgorithmType = request.HandlingAlgorithmType;
            PatchAlgorithmType = request.PatchAlgorithmType;
            PatchId = request.PatchId;
            TransferId = request.TransferId;
            CreatedById = request.CreatedById;
            ContinuousSynchronization = request.ContinuousSynchronization;
            BidirectionalSynchronization = request.BidirectionalSynchronization;
            OriginState = request.OriginState;
            AccessContext = request.AccessContext;
            TriggerPatch = request.TriggerPatch;

            IgnoredOrigins = request.IgnoredOrigins;
        }
    }
}
