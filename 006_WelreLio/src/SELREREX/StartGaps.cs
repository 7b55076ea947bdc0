// Gaps of the Windows start (SELREREX.WelreLioApp): names it calls that no file declares, in the namespaces it imports
// (WelreLio.Support, WelreLio.Support.Files: imported by the Windows front end only) or names (WelreLio.Common.BasicLogger,
// its logger, which hands on to the program's logger, 014 WelreLio.Sys.Logging.LogManager). Only the members it calls.
using System;
using System.IO;

namespace WelreLio.Support
{
    public static class LogDirectory
    {
        public static class Names
        {
            // the folder of the logs under the application data directory (the client's diagnostics read
            // ApplicationDataDirectory/Logs/Output.log: 010 Client/DiagnosticsManager.cs)
            public const string LOG_DIRECTORY_NAME = "Logs";
        }
    }

    // The start's unhandled-exception handlers log through here: where the exception came from, and whether it ends the process.
    public static class ExceptionLogging
    {
        static readonly WelreLio.Sys.Logging.ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger("ExceptionLogging");

        public static void Log(string source, Exception exception, bool isTerminating)
        {
            logger.Error(string.Format("Unhandled exception ({0}{1})", source, isTerminating ? ", terminating" : ""), exception);
        }
    }
}

namespace WelreLio.Support.Files
{
    // The folders the start works out (application data, its temporary folder, the default brains folder) and registers
    // for the services to resolve.
    public class ApplicationPath
    {
        public string ApplicationDataDirectory { get; set; }
        public string TempApplicationDataDirectory { get; set; }
        public string DefaultBrainsDirectory { get; set; }
    }

    // Resolves a shortcut (.lnk) file to its target path; the start sets it to the Windows Script Host's reading.
    public static class LnkFiles
    {
        public static Func<string, string> GetLinkTarget { get; set; }
    }

    public static class BrainDirectories
    {
        // A brains folder is usable where it stands; otherwise the start falls back to the user-profile folder (as the
        // other Windows start, 013 SELREREX/WelreLioApp.cs, does when Documents\Brains does not exist).
        public static bool IsUsable(string path)
        {
            return Directory.Exists(path);
        }
    }
}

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

        // The start names the folder of the run's logs (under the application data directory); the log file goes there,
        // under the name the client's diagnostics read it by (010 Client/DiagnosticsManager.cs: Logs/Output.log).
        public static void SetApplicationLogDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
            WelreLio.Sys.Logging.LogManager.SetLogFile(Path.Combine(directory, "Output.log"));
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
