/*
 * Extends sync jobs, which are both data exchange jobs and loggable sources, with a logger
 * property.
 */
using WelreLio.Core.Logging;
namespace WelreLio.Core.DataExchange {
  public partial interface ISyncJob : IDataExchangeJob, IDataExchangeLoggable {
    ILogger Logger { get; }
  }
}
