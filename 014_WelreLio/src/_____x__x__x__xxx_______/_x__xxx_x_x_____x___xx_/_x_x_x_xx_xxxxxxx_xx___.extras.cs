/*
 * Sends Entity Framework Core log output to the application's own loggers. A static helper
 * registers a LoggerFactory holding one new provider on the context options. EF then requests one
 * logger per category, and each wraps an application logger fetched under the same category name.
 * Every message is formatted, passed through an application helper and routed by level.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using AppLogging = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_
{
    internal sealed class _x_x_x_xx_xxxxxxx_xx___ : ILoggerProvider
    {
        /// <summary>
        /// Each call builds a fresh LoggerFactory, so it belongs in the context's options
        /// configuration.
        /// </summary>
        public static void _xx__x__xxx_xx_x_x__xxx(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseLoggerFactory(new LoggerFactory(new[] { new _x_x_x_xx_xxxxxxx_xx___() }));
        }

        public ILogger CreateLogger(string categoryName)
        {
            return new DatabaseLogger(categoryName);
        }

        public void Dispose()
        {
        }

        private sealed class DatabaseLogger : ILogger
        {
            private readonly AppLogging.ILogger _appLogger;

            public DatabaseLogger(string categoryName)
            {
                _appLogger = AppLogging.__x__xx_x_xxxx__x_x_x__x.GetLogger(categoryName);
            }

            public IDisposable BeginScope<TState>(TState state)
            {
                // Scopes are not tracked; a no-op disposable keeps callers' using blocks valid.
                return new EmptyScope();
            }

            public bool IsEnabled(LogLevel logLevel)
            {
                // Every level reports enabled, so EF formats even Trace messages and none are
                // filtered here.
                return true;
            }

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
                Func<TState, Exception, string> formatter)
            {
                // The exception reaches the output only through the formatter's text.
                var message = AppLogging.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(formatter(state, exception));
                // Critical and Error share one sink, as do Debug and Trace; LogLevel.None matches
                // no case, so that message is formatted but dropped.
                switch (logLevel)
                {
                    case LogLevel.Critical:
                    case LogLevel.Error:
                        _appLogger.__x__x__xx__x_xx_x_xx_x_(message);
                        break;
                    case LogLevel.Warning:
                        _appLogger.__xx_xx_xx_x__xxxx__x(message);
                        break;
                    case LogLevel.Information:
                        _appLogger._____x_x___x_xxxxx_x_x_x(message);
                        break;
                    case LogLevel.Debug:
                    case LogLevel.Trace:
                        _appLogger._xxxxxx__xx_xxx_xxxx___x(message);
                        break;
                }
            }

            private sealed class EmptyScope : IDisposable
            {
                public void Dispose()
                {
                }
            }
        }
    }
}
