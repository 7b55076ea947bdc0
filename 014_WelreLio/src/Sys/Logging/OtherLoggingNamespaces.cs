// Gap: some files reach the same logger as WelreLio.Common.Logging, WelreLio.Diagnostics.Logging, WelreLio.Logging,
// WelreLio.Core.Logging, WelreLio.Utilities.Logging, WelreLio.Utils.Logging, WelreLio.Shared.Logging,
// WelreLio.Infrastructure.Logging, WelreLio.Data.Logging or WelreLio.Sys.Logs;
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
        public static void SetLogFile(string path) => WelreLio.Sys.Logging.LogManager.SetLogFile(path);
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
    public class LogText : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormat : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormatter : WelreLio.Sys.Logging.LogMessage { }
    public class LogEntry : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Diagnostics.Logging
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
    public class LogEntry : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Logging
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
    public class LogEntry : WelreLio.Sys.Logging.LogMessage { }
}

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

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
    public class LogText : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormat : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormatter : WelreLio.Sys.Logging.LogMessage { }
    public class StringFormatter : WelreLio.Sys.Logging.LogMessage { }
    public class LogEntry : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Utilities.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(Type type) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
    }

    public static class LoggerFactory
    {
        public static ILogger CreateLogger(string name) => LogManager.GetLogger(name);
    }

    public class LogMessage : WelreLio.Sys.Logging.LogMessage { }
    public class LogText : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormat : WelreLio.Sys.Logging.LogMessage { }
    public class LogFormatter : WelreLio.Sys.Logging.LogMessage { }
    public class MessageFormatter : WelreLio.Sys.Logging.LogMessage { }
}

namespace WelreLio.Utils.Logging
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

namespace WelreLio.Shared.Logging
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

namespace WelreLio.Infrastructure.Logging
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

namespace WelreLio.Data.Logging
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

namespace WelreLio.Sys.Logs
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogUtil
    {
        public static ILogger GetLog(string name) => (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        public static ILogger GetLogger(string name) => GetLog(name);
    }

    public static class LoggerFactory
    {
        public static ILogger CreateLogger(string name) => LogUtil.GetLog(name);
    }
}
