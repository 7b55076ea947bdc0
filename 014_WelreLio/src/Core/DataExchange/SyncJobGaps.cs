// Gap: a sync job's brain and brain database, which SyncContext takes from the job (job.Brain, job.Database); neither the
// members nor the database's type are declared anywhere. The brain is the brain's header (BrainInfo); the database
// names no member of its own.
namespace WelreLio.Core.DataExchange
{
    public partial interface ISyncJob
    {
        BrainInfo Brain { get; }

        DatabaseInfo Database { get; }
    }

    public class DatabaseInfo
    {
    }
}
