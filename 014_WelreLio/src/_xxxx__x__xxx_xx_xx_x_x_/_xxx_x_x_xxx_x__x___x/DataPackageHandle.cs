namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// DataPackageHandle that is about to be or has been received. WelreLio is not updated yet with the changes,
    /// which allows the receiver to inspect the changes before they are actually being applied to welreLio.
    /// </summary>
    public class DataPackageHandle : IDataExchangeLoggable
    {
        /// <summary>
        /// The Id of the package
        /// </summary>
        public Guid _x_xx_x_x_xx____x__xx_x { get; }

        /// <summary>
        /// Id of welreLio
        /// </summary>
        public Guid _x_x_x__xxx_xxx_x___x
        {
            get
            {
                return Changeset.Id;
            }
        }

        /// <summary>
        /// The main changeset
        /// </summary>
        public WelreLio.Synchronization.DataExchange.BrainInfo Changeset { get; }

        Guid IDataExchangeLoggable.JobId => _x_xx_x_x_xx____x__xx_x;

        Guid IDataExchangeLoggable.BrainId => _x_x_x__xxx_xxx_x___x;

        /// <summary>
        /// Description of the remote client that emitted this package for serialization
        /// </summary>
        public WelreLio.Synchronization.DataExchange.SyncWindow RemoteSyncInfo { get; }

        /// <summary>
        /// A place to add supporting items files if necessary
        /// </summary>
        public List<Guid> AdditionalItemIds { get; }

        /// <summary>
        /// Initializes a new instance of the type.
        /// </summary>
        /// <param name="packageId">
        /// Id of the package
        /// </param>
        /// <param name="changeset">
        /// Changeset
        /// </param>
        /// <param name="remoteSyncInfo">
        /// Remote client sync info
        /// </param>
        /// <param name="additionalItemIds">
        /// Additional item Ids in the package for files that are included conditionally
        /// </param>
        DataPackageHandle(
                Guid packageId,
                WelreLio.Synchronization.DataExchange.BrainInfo changeset,
                WelreLio.Synchronization.DataExchange.SyncWindow remoteSyncInfo,
                List<Guid> additionalItemIds)
        {
            _x_xx_x_x_xx____x__xx_x = packageId;
            Changeset = changeset;
            RemoteSyncInfo = remoteSyncInfo;
            AdditionalItemIds = additionalItemIds;
        }

        /// <summary>
        /// Creates package for initial full export
        /// </summary>
        /// <param name="changeset">Brain to export</param>
        /// <returns>DataPackageHandle</returns>
        public static DataPackageHandle CreateForFullExport(WelreLio.Synchronization.DataExchange.BrainInfo changeset)
        {
            var sync = new WelreLio.Synchronization.DataExchange.SyncWindow()
            {
                BrainId = changeset.Id,
                WindowOpenDateTime = DateTime.MinValue,
                WindowCloseDateTime = DateTime.MaxValue
            };

            return new DataPackageHandle(
                    WelreLio.Utilities.SequentialGuid.NewGuid(),
                    changeset,
                    sync,
                    new List<Guid>());
        }

        /// <summary>
        /// Creates package for a sync job
        /// </summary>
        /// <param name="syncJob">SyncJob</param>
        /// <param name="additionalItemIds">Additional Item ids</param>
        /// <returns>DataPackageHandle</returns>
        public static DataPackageHandle CreateForSyncJob(
                WelreLio.Synchronization.DataExchange.ISyncJob syncJob,
                List<Guid> additionalItemIds)
        {
            return new DataPackageHandle(
                    syncJob.JobId,
                    syncJob.Brain,
                    syncJob.SyncWindow,
                    additionalItemIds);
        }
    }
}
