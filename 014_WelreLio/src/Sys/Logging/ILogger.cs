// Gap: the program's logger, called by ~1600 files (WelreLio.Sys.Logging.LogManager.GetLogger / ILogger) and defined nowhere.
using System;

namespace WelreLio.Sys.Logging
{
    public interface ILogger
    {
        string Name { get; }
        void Trace(string message);
        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Warn(string message, Exception exception);
        void Warning(string message);
        void Error(string message);
        void Error(Exception exception);
        void Error(string message, Exception exception);
        void Error(Exception exception, string message);
        void Fatal(string message, Exception exception);
    }
}
