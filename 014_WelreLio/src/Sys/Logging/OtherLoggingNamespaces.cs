// Gap: some files reach the same logger as WelreLio.Common.Logging, WelreLio.Diagnostics.Logging, WelreLio.Logging or
// WelreLio.Log (Log.GetLogger);
// these names hand on to WelreLio.Sys.Logging.
using System;

namespace WelreLio.Common.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
    public class LogText : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormat : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormatter : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Diagnostics.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
    public class LogText : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormatter : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
    public class LogText : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormat : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormatter : WelreLio.Sys.Logging.LogMessage { }
}

// WelreLio.Sys.Logs (LoggerFactory.CreateLogger, LoggerMessage.Define), WelreLio.SysV2.Diagnostics (Logger.GetLogger,
// AppendLine, LogText.Format) and WelreLio.Sys.Utils (LogProvider.CreateLogger, TextFormatter.Format): the same logger.
namespace WelreLio.Sys.Logs
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }
}

namespace WelreLio.SysV2.Diagnostics
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
        void AppendLine(string message, int line = 0) => Info(message, line);
    }

    public static class Logger
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public class LogText : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Sys.Utils
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogProvider
    {
        public static ILogger CreateLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public class TextFormatter : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Log
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class Log
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }
}

// WelreLio.Data.Logging, WelreLio.Shared.Logging, WelreLio.Infrastructure.Logging (LogManager.GetLogger), WelreLio.Sys.Log
// (LogFactory.GetLogger) and WelreLio.OTHER.ToolsAndExtensions (LoggerFactory.Get), with the log-line builders their files
// name: the same logger.
namespace WelreLio.Data.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }
}

namespace WelreLio.Shared.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormatter : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Infrastructure.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }
}

namespace WelreLio.Sys.Log
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogFactory
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.OTHER.ToolsAndExtensions
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }
}

// WelreLio.Utils.Logging, WelreLio.Sys.Diagnostics, WelreLio.Bcl.Logging and WelreLio.Common.Diagnostics (LogManager.GetLogger
// and the log-line builders their files name): the same logger.
namespace WelreLio.Utils.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormat : WelreLio.Sys.Logging.LogMessage { }
    public class LogText : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Sys.Diagnostics
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Bcl.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }
}

namespace WelreLio.Common.Diagnostics
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
    }

    public class LogFormat : WelreLio.Sys.Logging.LogMessage { }
}

// WelreLio.Sys.Logging (LogFactory.GetLogger, as WelreLio.Core's LinkRewriter names it): the same logger.
namespace WelreLio.Sys.Logging
{
    public static class LogFactory
    {
        public static ILogger GetLogger(string name) => LogManager.GetLogger(name);
    }
}
