/*
 * Job contract extending IDataExchangeLoggable with a Guid job id, a CoreContext and a JobStatus.
 */
using System;

using WelreLio;

using WelreLio.Core.Services;


using WelreLio.Graphics;

using WelreLio;

namespace WelreLio.Core.DataExchange {
	public interface IDataExchangeJob : IDataExchangeLoggable
	{
		System.Guid JobId { get; }

		CoreContext Context { get; }

		JobStatus Status { get; }
	}
}
