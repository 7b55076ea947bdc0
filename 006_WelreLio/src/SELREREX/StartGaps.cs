// Gaps of the Windows start (SELREREX.WelreLioApp): names it calls that no file declares, in the namespaces it imports
// (WelreLio.Support, WelreLio.Support.Files: imported by the Windows front end only). Only the members it calls.
using System;
using System.IO;

namespace WelreLio.Support
{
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
