/*
 * Holds the identifiers and source of one external data exchange job, all set once in the
 * constructor and exposed through get-only properties.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using WelreLio.Sys;
using WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x;
using System.Security.Policy;
using ICSharpCode.SharpZipLib.Checksum;
using WelreLio.__x___x__x___x_x__xxx____;

namespace WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x
{
    /// <summary>
    /// Represents a data exchange job for synchronizing data from an external source.
    /// </summary>
    public sealed class ExternalDataExchangeJob : IDataExchangeJob, IDataExchangeLoggable
    {
        public _xx_xxx_xx_xx__xxxxx___ __x___x___x__x__x_xxxxxx { get; }
        public Guid _xxx__xx__x_x__x__xxx_ { get; }
        public _x_x______xx___xxx_x_xxx _x__x_x__x__xx_xx_xx__x { get; }
        public Guid __________xxx___x__x_ { get; }
        public Guid _xx___x_________xx_xxxx_ { get; }
    

        /// <summary>
        /// Maps each argument onto a property: jobId, targetId and sourceId are stored as given,
        /// and source is assigned as passed.
        /// </summary>
        public ExternalDataExchangeJob(Guid jobId, Guid targetId, String jobName, Guid sourceId, _xx_xxx_xx_xx__xxxxx___ source)
        {
            __x___x___x__x__x_xxxxxx = source;
            _xxx__xx__x_x__x__xxx_ = sourceId;
            // Set when the job object is built, so the new sync point is the UTC time of
            // construction, not of any later run.
            _x__x_x__x__xx_xx_xx__x = new() { NewSyncPointDateTime = DateTime.UtcNow };
            __________xxx___x__x_ = jobId;
            _xx___x_________xx_xxxx_ = targetId;
        }
    }
}
