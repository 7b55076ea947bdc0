using System;

namespace WelreLio.Synchronization.Exchange
{
    /// <summary>
    /// Every property is get-only and set once in the constructor, so a job's identity and type
    /// cannot change after creation. Only the contents of ExportInfo can change.
    /// </summary>
    public sealed class ChildDataExchangeJob : IDataExchangeJob, IDataExchangeLoggable
    {
        #region Public Properties

        /// <summary>
        /// The data exchange job type
        /// </summary>
        public DataExchangeJobType JobType { get; }

        /// <summary>
        /// Child's unique id
        /// </summary>
        public Guid ChildId { get; }

        /// <summary>
        /// Export process info
        /// </summary>
        public ExportProcessInfo ExportInfo { get; }

        /// <summary>
        /// Id of the source system (parent)
        /// </summary>
        public Guid SourceId { get; }

        /// <summary>
        /// Id of the target system (child)
        /// </summary>
        public Guid TargetId { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an instance of the data exchange job
        /// </summary>
        /// <param name="sourceId">Source system id</param>
        /// <param name="targetId">Target system id</param>
        /// <param name="sourceName">Source name</param>
        /// <param name="childId">Unique child id</param>
        /// <param name="jobType">Job type</param>
        public ChildDataExchangeJob(
            Guid sourceId, 
            Guid targetId, 
            string sourceName, 
            Guid childId,
            DataExchangeJobType jobType)
        {
            JobType = jobType;

            ChildId = childId;
            // The new sync point is stamped in UTC when the job is created, not when the export
            // runs, so any delay before execution falls inside the next sync window.
            ExportInfo = new ExportProcessInfo()
            {
                NewSyncPointDateTime = DateTime.UtcNow
            };
            
            // The ids are stored as given, with no check that they differ or are non-empty.
            SourceId = sourceId;
            TargetId = targetId;
        }

        #endregion
    }
}
