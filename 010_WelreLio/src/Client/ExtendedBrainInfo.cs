/*
 * Wraps a brain's stored info together with the connectors, access context, path resolver, sync
 * status and availability that a client needs to work with that brain. Id, name, home thought,
 * thumbnail date and visibility read and write through to the wrapped BrainInfo, so changes made
 * here show in that object. The other values are fixed at construction, except BrainStatus and the
 * access context. PredictedSyncJobType turns the current status into the direction a sync would
 * run.
 */
using System;
using WelreLio.Client.Connectors;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;

namespace WelreLio.Client
{
    public class ExtendedBrainInfo
    {
        private BrainInfo brainInfo;

        public Guid Id => brainInfo.Id;

        public string Name
        {
            get => brainInfo.Name;
            set => brainInfo.Name = value;
        }

        public Guid HomeThoughtId
        {
            get => brainInfo.HomeThoughtId;
            set => brainInfo.HomeThoughtId = value;
        }

        public DateTime ThumbnailDate => brainInfo.ThumbnailDate;

        public BrainVisibility BrainVisibility => brainInfo.BrainVisibility;

        public BrainStatus BrainStatus { get; set; }

        public Guid UserId { get; private set; }

        public BrainLogicConnector BrainLogicConnector { get; private set; }
        public ServerLogicConnectorBase ServerLogicConnector { get; private set; }

        public AccessContext AccessContext { get; private set; }

        public BrainFilePathResolver BrainFilePathResolver { get; private set; }

        /// <summary>
        /// Replaces the context with a new one whose access type is Read and which keeps the user,
        /// account key, brain, brain key and pro flag. Code still holding the old context object
        /// keeps its old access type.
        /// </summary>
        public void MakeAccessContextReadOnly() => AccessContext = new AccessContext(AccessContext.UserId, AccessContext.AccountKey, AccessContext.BrainId, AccessContext.BrainKey, AccessType.Read, AccessContext.AllowPro);

        /// <summary>
        /// True only when the connector is a RemoteBrainLogicConnector or a subclass of it.
        /// </summary>
        public bool IsRemoteOnly => this.BrainLogicConnector is RemoteBrainLogicConnector;

        public SyncJobType PredictedSyncJobType
        {
            get
            {
                // Local brains sync up and remote ones sync down, while synced ones go both ways;
                // any other status throws.
                switch (this.BrainStatus)
                {
                    case BrainStatus.Local:
                        return SyncJobType.ToRemote;
                    case BrainStatus.Remote:
                        return SyncJobType.ToLocal;
                    case BrainStatus.Synced:
                        return SyncJobType.Both;
                    default:
                        throw new Exception("Unexpected BrainStatus");
                }
            }
        }

        public bool IsAvailable { get; }

        public string CachedThumbnailPath { get; }

        public BrainUser BrainUser { get; }

        /// <summary>
        /// Settings are applied to the wrapped BrainInfo, so Name and HomeThoughtId here reflect
        /// them afterwards.
        /// </summary>
        public void UpdateFromSettings(BrainSettings brainSettings)
        {
            brainInfo.UpdateFromSettings(brainSettings);
        }

        public ExtendedBrainInfo(BrainInfo brainInfo, 
            Guid userId, 
            BrainLogicConnector brainLogicConnector, 
            ServerLogicConnectorBase serverLogicConnector, 
            AccessContext accessContext, 
            BrainFilePathResolver brainFilePathResolver, 
            BrainStatus brainStatus, 
            bool isAvailable, 
            string cachedThumbnailPath,
            BrainUser brainUser)
        {
            this.brainInfo = brainInfo;
            UserId = userId;
            BrainLogicConnector = brainLogicConnector;
            ServerLogicConnector = serverLogicConnector;
            AccessContext = accessContext;
            BrainFilePathResolver = brainFilePathResolver;
            BrainStatus = brainStatus;
            IsAvailable = isAvailable;
            CachedThumbnailPath = cachedThumbnailPath;
            BrainUser = brainUser;
        }
    }
}
