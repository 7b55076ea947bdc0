/*
 * Identifies a log source by two Guids: a log id and a session id.
 */
using System;
using WelreLio;

namespace WelreLio.Core.DataExchange {
	public interface IDataExchangeLoggable
	{
		System.Guid LogId { get; }

		System.Guid SessionId { get; }

	}
}
