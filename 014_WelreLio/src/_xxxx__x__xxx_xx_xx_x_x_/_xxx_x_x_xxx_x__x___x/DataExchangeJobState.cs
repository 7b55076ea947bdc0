using System;
using WelreLio._xxx__x__x___xxx________x._x___x_x__x______x_x___;
using WelreLio._xxxx_._x_____x_x___._xxx__x__x___xxx________x__;
using WelreLio._xxxx_._x_____x_x___._x____x__x____x__x_________;
using WelreLio._xxxx_.__xxx_x_._x___x_x_x_x_x____x___.__x_x____x;
using WelreLio._xxxx_.__xxx_x_._x___x_xx_x_x______x_.______x__x_;
using WelreLio.__x_______xx__xx.__x__xx_.___x_x___x.__x__x__x___;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x
{
    /// <summary>
    /// Holds the state of a data exchange job
    /// </summary>
    public sealed class DataExchangeJobState : IDataExchangeJob, IDataExchangeLoggable
    {
        /// <summary>
        /// An initial gateway job
        /// </summary>
        public _x_x______x_x__xx_xxx__ _xx___x_xx________x__x { get; }

        /// <summary>
        /// Gets the exchange operation type
        /// </summary>
        public Guid _x_x_x__xxx_xxx_x___x { get; }

        /// <summary>
        /// Gets the data exchange operation process data
        /// </summary>
        public ___x____x_xxx_x__xxx_x__ ___xxx_x_x__x__x___x_ { get; }

        /// <summary>
        /// Gets the exchange operation id
        /// </summary>
        public Guid _x_xx_x_x_xx____x__xx_x { get; }

        /// <summary>
        /// Gets the associated root owner id
        /// </summary>
        public Guid _xxx_______x___xx_xx__x { get; }

        /// <summary>
        /// Creates a new process data job
        /// </summary>
        /// <param name="operationId">The exchange operation id</param>
        /// <param name="rootOwnerId">The root owner id</param>
        /// <param name="operationName">The operation name</param>
        /// <param name="operationTypeId">The exchange operation type</param>
        /// <param name="gatewayJob">The initial gateway job</param>
        public DataExchangeJobState(
            Guid operationId, Guid rootOwnerId,
            string operationName,      Guid operationTypeId,
            _x_x______x_x__xx_xxx__ gatewayJob)
        {
            // All properties are get-only and set only here, so a job's identity, type and owner
            // stay fixed for its lifetime.
            _xx___x_xx________x__x = gatewayJob;
            _x_x_x__xxx_xxx_x___x = operationTypeId;
            // The sync point is stamped once, in UTC, when the job is built, not when it runs.
            // Each job gets its own process data object.
            ___xxx_x_x__x__x___x_ = new ___x____x_xxx_x__xxx_x__
            {
                NewSyncPointDateTime = DateTime.UtcNow
            };
            _x_xx_x_x_xx____x__xx_x = operationId;
            _xxx_______x___xx_xx__x = rootOwnerId;
        }
    }
}
