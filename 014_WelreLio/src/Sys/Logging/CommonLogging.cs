// Gap: WelreLio.Common.Logging is the same logger under another name in some files; it hands on to WelreLio.Sys.Logging.
using System;

namespace WelreLio.Common.Logging
{
    public interface ILogger : WelreLio.Sys.Logging.ILogger
    {
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name)
        {
            return (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(name);
        }

        public static ILogger GetLogger(Type type)
        {
            return (ILogger)WelreLio.Sys.Logging.LogManager.GetLogger(type);
        }
    }
}
