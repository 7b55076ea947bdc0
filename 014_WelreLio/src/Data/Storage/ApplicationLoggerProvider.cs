/*
 * Adapts Entity Framework Core logging to the application's own logger. EnableLogging installs a
 * LoggerFactory holding one provider, and that provider hands out one ApplicationLogger per
 * category name. Each logger formats the message with the supplied formatter, wraps it in an
 * application log event and forwards it at a mapped severity. Scopes are accepted but ignored.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace WelreLio.Data.Storage
{
    internal sealed class ApplicationLoggerProvider : ILoggerProvider
    {
        private sealed class ApplicationLogger : ILogger
        {
            private readonly WelreLio.Sys.App.ILogger logger_;

            public ApplicationLogger(string name)
            {
                logger_ = WelreLio.Sys.App.ApplicationEvents.CreateLogger(name);
            }

            public IDisposable BeginScope<TState>(TState state)
            {
                return new EmptyScope();
            }

            public bool IsEnabled(LogLevel logLevel)
            {
                return true;
            }

            /// <summary>
            /// Critical and Error both go to Error, and Trace and Debug both go to Debug. A level
            /// outside these cases, such as LogLevel.None, is formatted but not forwarded. Because
            /// IsEnabled always returns true, every message reaches this method.
            /// </summary>
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                var appLogEvent = WelreLio.Sys.App.LogEvent.Create(formatter(state, exception));
                switch (logLevel)
                {
                case LogLevel.Critical:
                case LogLevel.Error:
                    logger_.Error(appLogEvent);
                    break;
                case LogLevel.Warning:
                    logger_.Warning(appLogEvent);
                    break;
                case LogLevel.Information:
                    logger_.Info(appLogEvent);
                    break;
                case LogLevel.Trace:
                case LogLevel.Debug:
                    logger_.Debug(appLogEvent);
                    break;
                }
            }

            /// <summary>
            /// BeginScope returns this so callers can dispose it in a using block, and disposing it
            /// does nothing.
            /// </summary>
            private sealed class EmptyScope : IDisposable
            {
                public void Dispose()
                {
                }
            }
        }

        /// <summary>
        /// Call this while configuring the context options, before the context runs queries, so
        /// that EF Core's own log output goes through this provider.
        /// </summary>
        public static void EnableLogging(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseLoggerFactory(new LoggerFactory(new[] { new ApplicationLoggerProvider() }));
        }

        public ILogger CreateLogger(string name)
        {
            return new ApplicationLogger(name);
        }

        public void Dispose()
        {
        }
    }
}
