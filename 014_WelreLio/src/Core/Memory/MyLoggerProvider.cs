/*
 * Routes Entity Framework Core logging into the WelreLio system log. Configure puts a
 * LoggerFactory holding a new provider on the options builder. EF then asks that provider for a
 * logger per category, and each MyLogger wraps the system logger fetched for that category name.
 * Every level is reported as enabled, and Log maps EF levels onto the system logger's Error, Warn,
 * Info and Debug methods.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using SysLog = WelreLio.Sys.Logging;

namespace WelreLio.Core.Memory;

/// <summary>
/// 自定义日志提供者，用于输出日志到 WelreLio 系统。
/// </summary>
internal sealed class MyLoggerProvider : ILoggerProvider
{
    /// <summary>
    /// 配置数据库上下文选项，启用自定义日志记录器。
    /// </summary>
    /// <param name="builder">数据库上下文选项生成器。</param>
    public static void Configure(DbContextOptionsBuilder builder)
    {
        // The factory wraps a fresh provider rather than the application's host logging, so EF
        // output goes only to the WelreLio system log.
        builder.UseLoggerFactory(new LoggerFactory([new MyLoggerProvider()]));
    }

    /// <summary>
    /// 创建日志记录器。
    /// </summary>
    /// <param name="categoryName">日志类别名称。</param>
    /// <returns>返回 <see cref="ILogger"/> 的实例。</returns>
    [SuppressMessage("Style", "IDE0059:Unnecessary assignment of a value")]
    public ILogger CreateLogger(string categoryName)
    {
        // Each call builds a new MyLogger, so asking again for the same category fetches the
        // system logger from LogManager again.
        return new MyLogger(categoryName);
    }

    /// <summary>
    /// 释放资源。
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// 将日志转发到 WelreLio 系统日志的记录器。
    /// </summary>
    private sealed class MyLogger : ILogger
    {
        private readonly SysLog.ILogger _logger;

        public MyLogger(string categoryName)
        {
            _logger = SysLog.LogManager.GetLogger(categoryName);
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            // Scopes are accepted but ignored, and the returned object does nothing when it is
            // disposed.
            return new EmptyScope();
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            // Returning true for every level makes EF format and pass on every message, including
            // Trace and Debug.
            return true;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            // The message is built before the level switch, so the formatter runs even for a level
            // that is then dropped.
            var message = SysLog.LogMessage.Create(formatter(state, exception));
            switch (logLevel)
            {
                // Critical has no separate target and is logged as an error.
                case LogLevel.Error:
                case LogLevel.Critical:
                    _logger.Error(message);
                    return;
                case LogLevel.Warning:
                    _logger.Warn(message);
                    return;
                case LogLevel.Information:
                    _logger.Info(message);
                    return;
                // Trace and Debug share the Debug output.
                case LogLevel.Trace:
                case LogLevel.Debug:
                    _logger.Debug(message);
                    return;
                // Only LogLevel.None reaches this branch, and its message is discarded.
                default:
                    return;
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
