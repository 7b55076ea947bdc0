// Gap: a sync job's brain and brain database, which SyncContext takes from the job (job.Brain, job.Database), and its
// filter and brain location, which SyncJobContext (WelreLio.DataExchange) takes (job.Filter, job.Location); neither the
// members nor the database's, filter's and location's types are declared anywhere. The brain is the brain's header
// (BrainInfo); the others name no member of their own.
namespace WelreLio.Core.DataExchange
{
    public partial interface ISyncJob
    {
        BrainInfo Brain { get; }

        DatabaseInfo Database { get; }

        WelreLio.DataExchange.SyncFilter Filter { get; }

        WelreLio.DataExchange.BrainLocation Location { get; }
    }

    public class DatabaseInfo
    {
    }
}

namespace WelreLio.DataExchange
{
    public class SyncFilter
    {
    }

    public enum BrainLocation
    {
    }
}
