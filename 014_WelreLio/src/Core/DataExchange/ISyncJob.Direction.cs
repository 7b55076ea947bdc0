/*
 * Extends the job contract with a SyncDirection for the synchronization.
 */
using WelreLio;

namespace WelreLio.Core.DataExchange {
	public partial interface ISyncJob : IDataExchangeJob {
		WelreLio.Core.Brains.SyncDirection Direction{ get; }
	}
}
