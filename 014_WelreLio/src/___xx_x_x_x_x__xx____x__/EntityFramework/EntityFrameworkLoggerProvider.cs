/*
 * Routes Entity Framework Core log output into the application's own logging. ConfigureLogging
 * installs a LoggerFactory holding one provider on the options builder. The provider creates an
 * EntityFrameworkLogger per requested category, each wrapping the application logger obtained for
 * that category name. Every message is formatted before dispatch and passed to the application
 * call matching its level.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using AppLogging = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework
{
	internal sealed class EntityFrameworkLoggerProvider : ILoggerProvider, IDisposable
	{
		private sealed class EntityFrameworkLogger : ILogger
		{
			private sealed class NullScope : IDisposable
			{
				public void Dispose()
				{
				}
			}

			private readonly AppLogging.ILogger _logger;

			/// <summary>
			/// Scopes are not tracked; the returned object does nothing on dispose.
			/// </summary>
			public IDisposable BeginScope<TState>(TState state)
			{
				return new NullScope();
			}

			/// <summary>
			/// Every level reports as enabled, so EF Core formats and forwards all messages.
			/// </summary>
			public bool IsEnabled(LogLevel logLevel)
			{
				return true;
			}

			public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
			{
				AppLogging._xx_x_x___x_xxx_xx_x_ message = AppLogging._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(formatter.Invoke(state, exception), Array.Empty<object>());
				// Critical and Error share one call, as do Debug and Trace; LogLevel.None and any
				// other value match no case and are dropped.
				switch (logLevel)
				{
				case LogLevel.Critical:
				case LogLevel.Error:
					_logger._xxxxxx_xxx____________x(message, 46);
					break;
				case LogLevel.Warning:
					_logger._x___x_x_xxx_xxx_xxx_x(message, 50);
					break;
				case LogLevel.Information:
					_logger.___xx__x__xx___x__x_x_x(message, 54);
					break;
				case LogLevel.Debug:
				case LogLevel.Trace:
					_logger.____xx_xxxx___xxxx_xxx(message, 59);
					break;
				}
			}

			public EntityFrameworkLogger(string categoryName)
			{
				_logger = AppLogging.__x_xx__x_x____x____x_x_.GetLogger(categoryName);
			}
		}

		public static void ConfigureLogging(DbContextOptionsBuilder builder)
		{
			builder.UseLoggerFactory(new LoggerFactory(new EntityFrameworkLoggerProvider[1] { new EntityFrameworkLoggerProvider() }));
		}

		public ILogger CreateLogger(string categoryName)
		{
			return new EntityFrameworkLogger(categoryName);
		}

		/// <summary>
		/// The provider holds no resources, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
