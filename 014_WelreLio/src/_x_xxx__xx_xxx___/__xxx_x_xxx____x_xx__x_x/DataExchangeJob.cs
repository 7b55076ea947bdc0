/*
 * An immutable job record: every property is get-only and set once in the constructor. SyncState
 * starts with its new sync point stamped with the UTC time of construction.
 */
using System;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x
{
    public sealed class DataExchangeJob : IDataExchangeJob, IDataExchangeLoggable
    {
        public __x_x___x_xx__xxx__x_ Brain { get; }
        public Guid SessionId { get; }
        public _xx_xx__xx__x_xxxxxxxxx_ SyncState { get; }
        public Guid UserId { get; }
        public Guid JobId { get; }

        /// <summary>
        /// Each job builds its own sync state object, so no two jobs share one.
        /// </summary>
        public DataExchangeJob(Guid userId, Guid jobId, string description, Guid sessionId, __x_x___x_xx__xxx__x_ brain)
        {
            Brain = brain;
            SessionId = sessionId;
            SyncState = new _xx_xx__xx__x_xxxxxxxxx_() { NewSyncPointDateTime = DateTime.UtcNow };
            UserId = userId;
            JobId = jobId;
        }
    }
}
