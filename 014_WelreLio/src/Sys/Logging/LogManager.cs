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

        public static ILogger CreateLogger(string name)
        {
            return GetLogger(name);
        }

        // The start names the log file of the run; lines go there as well as to the console.
        public static void SetLogFile(string path)
        {
            var config = NLog.LogManager.Configuration;
            config.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, new FileTarget("file") { FileName = path, Layout = "${longdate} ${level:uppercase=true} ${logger}: ${message}${onexception:inner= ${exception}}" });
            NLog.LogManager.Configuration = config;
        }

        internal sealed class Logger : ILogger, WelreLio.Common.Logging.ILogger, WelreLio.Diagnostics.Logging.ILogger, WelreLio.Logging.ILogger
        {
            private readonly NLog.Logger logger;

            public Logger(NLog.Logger logger)
            {
                this.logger = logger;
            }

            public string Name => logger.Name;

            private void Put(NLog.LogLevel level, string message, int line, Exception exception = null)
            {
                logger.Log(level, exception, line != 0 ? message + " (#" + line + ")" : message);
            }

            public void Trace(string message, int line = 0) => Put(NLog.LogLevel.Trace, message, line);
            public void Debug(string message, int line = 0) => Put(NLog.LogLevel.Debug, message, line);
            public void Info(string message, int line = 0) => Put(NLog.LogLevel.Info, message, line);
            public void Warn(string message, int line = 0) => Put(NLog.LogLevel.Warn, message, line);
            public void Warning(string message, int line = 0) => Put(NLog.LogLevel.Warn, message, line);
            public void Error(string message, int line = 0) => Put(NLog.LogLevel.Error, message, line);
            public void Error(string message, Exception exception) => Put(NLog.LogLevel.Error, message, 0, exception);
            public void Log(string message, int line = 0) => Put(NLog.LogLevel.Info, message, line);
            public void Write(string message, int line = 0) => Put(NLog.LogLevel.Info, message, line);
            public void LogDebug(string message, int line = 0) => Put(NLog.LogLevel.Debug, message, line);
            public void LogInfo(string message, int line = 0) => Put(NLog.LogLevel.Info, message, line);
            public void LogWarning(string message, int line = 0) => Put(NLog.LogLevel.Warn, message, line);
            public void LogError(string message, int line = 0) => Put(NLog.LogLevel.Error, message, line);
        }
    }
}
