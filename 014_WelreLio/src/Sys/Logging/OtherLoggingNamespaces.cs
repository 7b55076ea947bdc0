// Gap: some files reach the same logger as WelreLio.Common.Logging, WelreLio.Diagnostics.Logging or WelreLio.Logging;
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
