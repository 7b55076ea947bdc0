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

        // The start names the log file of the run; lines go there as well as to the console.
        public static void SetLogFile(string path)
        {
            var config = NLog.LogManager.Configuration;
            config.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Fatal, new FileTarget("file") { FileName = path, Layout = "${longdate} ${level:uppercase=true} ${logger}: ${message}${onexception:inner= ${exception}}" });
            NLog.LogManager.Configuration = config;
        }

        internal sealed class Logger : ILogger, WelreLio.Common.Logging.ILogger, WelreLio.Diagnostics.Logging.ILogger, WelreLio.Logging.ILogger,
            WelreLio.Sys.Logs.ILogger, WelreLio.SysV2.Diagnostics.ILogger, WelreLio.Sys.Utils.ILogger,
            WelreLio.Core.Logging.ILogger, WelreLio.Core.Diagnostics.ILogger, WelreLio.Log.ILogger, WelreLio.Data.Logging.ILogger, WelreLio.Shared.Logging.ILogger,
            WelreLio.Infrastructure.Logging.ILogger, WelreLio.Sys.Log.ILogger, WelreLio.OTHER.ToolsAndExtensions.ILogger,
            WelreLio.Utils.Logging.ILogger, WelreLio.Sys.Diagnostics.ILogger, WelreLio.Bcl.Logging.ILogger, WelreLio.Common.Diagnostics.ILogger, WelreLio.Utilities.Logging.ILogger,
            WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger,
            WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger,
            WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger,
            WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger,
            WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger,
            WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger,
            WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger,
            WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger,
            WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger,
            WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger,
            WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger,
            WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger,
            WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger,
            WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger,
            WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger,
            WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger,
            WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger,
            WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger,
            WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger,
            WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger,
            WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger,
            WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger,
            WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger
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
            public void LogWarning(string message, int line = 0) => Put(NLog.LogLevel.Warn, message, line);
            public void LogError(string message, int line = 0) => Put(NLog.LogLevel.Error, message, line);
        }
    }
}
