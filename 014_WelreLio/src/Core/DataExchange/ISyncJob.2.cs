using WelreLio;

namespace WelreLio.Core.DataExchange {
	/// <summary>
	/// A data-exchange job that also states which way it syncs.
	/// </summary>
	public interface ISyncJob : IDataExchangeJob {
		WelreLio.Core.Model.SyncDirection Direction{ get; }
	}
}
