using System;
using System.Collections.Generic;
using WelreLio._____x__x__x_xx___x_x_;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    /// <summary>
    /// This represents a local sync job.
    /// </summary>
    public class LocalSyncJob : IDataExchangeLoggable
    {
        /// <summary>
        /// Brain Id.
        /// </summary>
        public Guid _xx_xx___xx___x___x_____ { get; }

        /// <summary>
        /// Destination Brain Id (convenience).
        /// </summary>
        public Guid _x_x___xxxxxx_x__xx_ => ____x______xxxxx______x.__xx_xxx__xx_xxx__xxx_;

        /// <summary>
        /// Destination Brain.
        /// </summary>
        public __x___x_x__x_x_xx_x_x_ ____x______xxxxx______x { get; }

        /// <summary>
        /// Sync Options.
        /// </summary>
        public SyncWindow _xx___xxxx__x_xxx_x_ { get; }

        public List<Guid> _x_____xx______x_xx_xxxx { get; }

        /// <summary>
        /// Private constructor to force use of Factory methods.
        /// </summary>
        private LocalSyncJob(Guid brainId, __x___x_x__x_x_xx_x_x_ destinationBrain, SyncWindow options, List<Guid> idList)
        {
            _xx_xx___xx___x___x_____ = brainId;
            ____x______xxxxx______x = destinationBrain;
            _xx___xxxx__x_xxx_x_ = options;
            _x_____xx______x_xx_xxxx = idList;
        }

        /// <summary>
        /// Factory method that creates a sync job.
        /// </summary>
        /// <param name="destinationBrain">Destination brain config.</param>
        public static LocalSyncJob __x_x___x__x___x__xxxx_(__x___x_x__x_x_xx_x_x_ destinationBrain)
        {
            SyncWindow options = new SyncWindow
            {
                BrainId = destinationBrain.__xx_xxx__xx_xxx__xxx_,
                WindowOpenDateTime = DateTime.MinValue,
                WindowCloseDateTime = DateTime.MaxValue
            };

            return (new LocalSyncJob(_____xxxx_xx___xxx____._x___xx_x_xx_____xxxx_xx(), destinationBrain, options, new List<Guid>()));
        }

        public static LocalSyncJob __x___x__x_x_x_xxx_xx__x(ISyncJob syncJob, List<Guid> idList)
        {
            return (new LocalSyncJob(syncJob._xx_xx___xx___x___x_____, syncJob._x_xxx____xx_xx_x__, syncJob.______xx___x__xx___x__xx, idList));
        }
    }
}
