// Gap: WelreLio.Common.BasicLogger, the logger that the Windows start (SELREREX.WelreLioApp) names and no file declares.
// Only the members the start calls; it hands on to the program's logger (014 WelreLio.Sys.Logging.LogManager).
using System;
using System.IO;

namespace WelreLio.Common.BasicLogger
{
    public interface ILogger
    {
        void Info(string message);
        void Debug(string message);
        void Debug(string format, params object[] args);
        void Error(string message);
    }

    public static class LogManager
    {
        public static ILogger GetLogger(string name)
        {
            return new Logger(WelreLio.Sys.Logging.LogManager.GetLogger(name));
        }

        // The start names the folder of the run's logs (under the application data directory); the log file goes there.
        public static void SetApplicationLogDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
            WelreLio.Sys.Logging.LogManager.SetLogFile(Path.Combine(directory, "WelreLio.log"));
        }

        sealed class Logger : ILogger
        {
            readonly WelreLio.Sys.Logging.ILogger logger;

            public Logger(WelreLio.Sys.Logging.ILogger logger)
            {
                this.logger = logger;
            }

            public void Info(string message) => logger.Info(message);
            public void Debug(string message) => logger.Debug(message);
            public void Debug(string format, params object[] args) => logger.Debug(string.Format(format, args));
            public void Error(string message) => logger.Error(message);
        }
    }
}
