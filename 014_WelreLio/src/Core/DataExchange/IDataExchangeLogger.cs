/*
 * Logging contract taking a severity, a loggable source and a message, in blocking and
 * Task-returning forms.
 */
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

using WelreLio;

namespace WelreLio.Core.DataExchange {
	public interface IDataExchangeLogger {
		/// <summary>
		/// When lineNumber is omitted, the compiler fills in the caller's source line.
		/// </summary>
		void Log(WelreLio.Core.Model.LogSeverity severity, IDataExchangeLoggable source, string message, [CallerLineNumber] int lineNumber = 0);
		Task LogAsync(WelreLio.Core.Model.LogSeverity severity, IDataExchangeLoggable source, string message, [CallerLineNumber] int lineNumber = 0);
	}
}
