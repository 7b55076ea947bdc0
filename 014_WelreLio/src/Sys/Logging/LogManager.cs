// Gap: LogManager.GetLogger is called by the project's classes and defined nowhere; it hands on to NLog.
using System;
using NLog.Config;
using NLog.Targets;

namespace WelreLio.Sys.Logging
{
    public static class LogManager
    {
        static LogManager()
        {
            if (NLog.LogManager.Configuration == null)
            {
                var config = new LoggingConfiguration();
                config.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, new ConsoleTarget("console") { Layout = "${time} ${level:uppercase=true} ${logger}: ${message}${onexception:inner= ${exception}}" });
                NLog.LogManager.Configuration = config;
            }
        }

        public static ILogger GetLogger(string name)
        {
            return new Logger(NLog.LogManager.GetLogger(string.IsNullOrEmpty(name) ? "WelreLio" : name));
        }

        public static ILogger GetLogger(Type type)
        {
            return GetLogger(type?.FullName);
        }

        internal sealed class Logger : ILogger, WelreLio.Common.Logging.ILogger, WelreLio.Diagnostics.Logging.ILogger, WelreLio.Logging.ILogger
        {
            private readonly NLog.Logger logger;

            public Logger(NLog.Logger logger)
            {
                this.logger = logger;
            }

            public string Name => logger.Name;
            public void Trace(string message) => logger.Trace(message);
            public void Debug(string message) => logger.Debug(message);
            public void Info(string message) => logger.Info(message);
            public void Warn(string message) => logger.Warn(message);
            public void Warn(string message, Exception exception) => logger.Warn(exception, message);
            public void Warning(string message) => logger.Warn(message);
            public void Error(string message) => logger.Error(message);
            public void Error(Exception exception) => logger.Error(exception, exception?.Message);
            public void Error(string message, Exception exception) => logger.Error(exception, message);
            public void Error(Exception exception, string message) => logger.Error(exception, message);
            public void Fatal(string message, Exception exception) => logger.Fatal(exception, message);
        }
    }
}
