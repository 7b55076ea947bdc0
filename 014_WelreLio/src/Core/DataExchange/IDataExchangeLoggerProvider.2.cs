/*
 * Creates data exchange loggers on demand, each one identified by a name string.
 */
namespace WelreLio.Core.DataExchange {
  public interface IDataExchangeLoggerProvider {
    IDataExchangeLogger CreateLogger(string name);
  }
}
