/*
 * Logging contract for data exchange: each entry carries a severity, a loggable source and a
 * message, synchronously or as a task.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WelreLio.Core.Logging;
namespace WelreLio.Core.DataExchange {
  public interface IDataExchangeLogger {
    /// <summary>
    /// When callers omit lineNumber, the compiler fills in the caller's source line number.
    /// </summary>
    void Log(DELogSeverity severity, IDataExchangeLoggable source, string message, [CallerLineNumber] int lineNumber = 0);
    Task LogAsync(DELogSeverity severity, IDataExchangeLoggable source, string message, [CallerLineNumber] int lineNumber = 0);
  }
}
