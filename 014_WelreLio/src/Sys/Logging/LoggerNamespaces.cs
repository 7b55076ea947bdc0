// Gap: files reach the program's logger as WelreLio.Core.Logging, WelreLio.Core.Diagnostics and WelreLio.Utilities.Logging
// (ILogger, LogManager.GetLogger / CreateLogger / For, Logger.CreateLogger / Create, LoggerFactory, LogFactory, Log.GetInstance /
// GetLogger, LoggingX, and the log-line builders' Format / Create), names no file declares; they hand on to WelreLio.Sys.Logging.
using System;

namespace WelreLio.Core.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public static class Logger
    {
        public static ILogger CreateLogger(string name) => LogManager.GetLogger(name);
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
    public class LogText : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormat : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormatter : WelreLio.Sys.Logging.LogMessage { }
    public class LogEntry : WelreLio.Sys.Logging.LogMessage { }
    public class StringFormatter : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Core.Diagnostics
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public class LogText : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Utilities.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public static class MessageFormatter
    {
        public static string Format(string format, params object[] args) => WelreLio.Sys.Logging.LogMessage.Format(format, args);
    }
    public class LogText : WelreLio.Sys.Logging.LogMessage { }
}
