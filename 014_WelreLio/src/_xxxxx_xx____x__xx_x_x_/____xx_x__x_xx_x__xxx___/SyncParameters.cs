/*
 * Captures selected values from a sync job, plus a caller-given flag, in read-only properties. It
 * implements IDataExchangeLoggable, so the conflict walk can pass it to its logger's warning
 * calls.
 */
using System;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___
{
    // small parameter object for syncing methods 
    public class SyncParameters : IDataExchangeLoggable
    {
        public Guid _xx_x__x_x_xxx_x__xxxx_ { get; }
        public Guid __x___xx_x___x_x_x_x_ { get; }
        public bool Flag { get; }
        public __xx_xxx_x_____xxxxxxx__ SyncState { get; }
        public __x____xx__xxx_x____xxxx ConnectionInfo { get; }

        /// <summary>
        /// Each job property is read once here, so the parameters keep the values the job held at
        /// construction.
        /// </summary>
        public SyncParameters(ISyncJob syncJob, bool flag)
        {
            __x___xx_x___x_x_x_x_ = syncJob.__x___xx_x___x_x_x_x_;
            _xx_x__x_x_xxx_x__xxxx_ = syncJob._xx_x__x_x_xxx_x__xxxx_;
            Flag = flag;
            SyncState = syncJob.____x__x__xxxxx_xx_x;
            ConnectionInfo = syncJob._x___xx_xx__x_xx_xx____x;
        }
    }
}
