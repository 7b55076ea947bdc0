/*
 * Declares the data exchange job contracts and their logging. A job carries an id, a brain and a
 * sync state, and a sync job adds options. Loggers are obtained per category from a provider.
 * Every job is also loggable, so it can be passed as the source of a Log or LogAsync call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x
{
    public interface IDataExchangeJob : IDataExchangeLoggable
    {
        Guid JobId { get; }
        __x_x___x_xx__xxx__x_ Brain { get; }
        _xx_xx__xx__x_xxxxxxxxx_ SyncState { get; }
    }

    public interface ISyncJob : IDataExchangeJob, IDataExchangeLoggable
    {
        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx___xxx______xx_xx Options { get; }
    }

    public interface IDataExchangeLogger
    {
        /// <summary>
        /// When omitted, lineNumber is filled in automatically with the caller's source position
        /// through CallerLineNumber.
        /// </summary>
        void Log(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.ExchangeLogLevel level, IDataExchangeLoggable source, string message,
                   [CallerLineNumber] int lineNumber = 0);
        Task LogAsync(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.ExchangeLogLevel level, IDataExchangeLoggable source, string message,
                             [CallerLineNumber] int lineNumber = 0);
    }

    public interface IDataExchangeLoggerProvider
    {
        IDataExchangeLogger GetLogger(string category);
    }
}
