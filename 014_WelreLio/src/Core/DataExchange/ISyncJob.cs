/*
 * A sync job: the common job members plus the result of syncing the brain.
 */
using WelreLio.Core.Brains;

namespace WelreLio.Core.DataExchange
{
    public partial interface ISyncJob : IDataExchangeJob, IDataExchangeLoggable
    {
        SyncResult SyncBrainResult { get; }
    }
}
