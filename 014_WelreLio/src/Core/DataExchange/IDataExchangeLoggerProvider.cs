/*
 * Factory that returns an IDataExchangeLogger for a given category name.
 */
using WelreLio;

namespace WelreLio.Core.DataExchange {
	public partial interface IDataExchangeLoggerProvider
	{
		IDataExchangeLogger CreateLogger(string categoryName);
	}
}
