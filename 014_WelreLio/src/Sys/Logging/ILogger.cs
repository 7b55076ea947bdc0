// Gap: the program's logger, called by ~1600 files (WelreLio.Sys.Logging.LogManager.GetLogger / ILogger) and defined nowhere.
// The number after a message, where the callers pass one, marks the place in the code that logged it.
using System;

namespace WelreLio.Sys.Logging
{
    public interface ILogger
    {
        string Name { get; }
        void Trace(string message, int line = 0);
        void Debug(string message, int line = 0);
        void Info(string message, int line = 0);
        void Warn(string message, int line = 0);
        void Warning(string message, int line = 0);
        void Error(string message, int line = 0);
        void Error(string message, Exception exception);
        void Log(string message, int line = 0);
        void Write(string message, int line = 0);
        void LogWarning(string message, int line = 0);
        void LogError(string message, int line = 0);
    }
}
