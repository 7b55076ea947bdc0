// Gaps of the Windows start (SELREREX.WelreLioApp): names it calls that no file declares, in the namespaces it imports
// (WelreLio.Support, WelreLio.Support.Files: imported by the Windows front end only) or names (WelreLio.Common.BasicLogger,
// its logger, which hands on to the program's logger, 014 WelreLio.Sys.Logging.LogManager). Only the members it calls.
// Also: the start's helpers that no file declares (the other Windows start, 013 SELREREX/WelreLioApp.cs,
// calls other names at these steps, declared nowhere either), the preferences it resolves, the notes engine's settings it
// sets, and the preference and path members it reads on the UI's start (Bootstrapper.Preferences and .Paths are the start's
// settings and paths, 015 Desktop/DesktopAppGaps.cs). Where no file shows what a helper does, it says so and does nothing.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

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

    public static class Constants
    {
        // The user's brains folder as the preferences give it when the user has chosen none: the start then sets no save-folder
        // override. A value chosen here (no file of the tree gives it; the other Windows start compares a canned "not
        // specified" text at this step, declared nowhere): no folder, the empty text.
        public const string BrainDefaultFolder = "";

        // The start's translated texts: the core's text lookup (014 Localization.GetText), called in the same form.
        public static string GetStringW(string key, int index, bool useFallback) => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, useFallback);
    }

    // The preferences the start resolves: the user's brains folder (the default folder when none is chosen) and the text the
    // start's Windows Search warning shows. Nothing registers them (the start's registration step does not).
    public interface IPreferencesProvider
    {
        string SpecialUserFolder { get; }
        string StatusTemplate { get; }
    }

    // The main board's product name that the start reads from the registry or takes from the command line.
    public static class HardwareInfo
    {
        public static string BaseBoardProduct { get; private set; }

        public static void SetBaseBoardProduct(string product)
        {
            BaseBoardProduct = product;
        }
    }

    // The program's temporary folder (BrnTmp in the user profile, the folder the start gives as the temporary application
    // data directory) takes the system's place for this process when the system's temporary folder is missing.
    public static class BrnManager
    {
        public static void SetTempAppDirIfNeeded()
        {
            if (Directory.Exists(Path.GetTempPath()))
            {
                return;
            }
            var tempDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "BrnTmp");
            Directory.CreateDirectory(tempDirectory);
            Environment.SetEnvironmentVariable("TMP", tempDirectory);
            Environment.SetEnvironmentVariable("TEMP", tempDirectory);
        }
    }

    // Checks what the start sets up beside the program: the browser's subprocess that the start gives the browser
    // (WelreLio.BrowserSubprocess.exe in the program's folder); a missing one is logged.
    public static class BrnSetup
    {
        public static class Verifier
        {
            static readonly WelreLio.Sys.Logging.ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger("BrnSetup");

            public static void VerifySetup()
            {
                var subprocessPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "WelreLio.BrowserSubprocess.exe");
                if (!File.Exists(subprocessPath))
                {
                    logger.Error("Missing from the installation: " + subprocessPath);
                }
            }
        }
    }

    // The figures of the run that the start logs once: the system, the process's word size, the processors and the runtime.
    public static class Statics
    {
        static readonly WelreLio.Sys.Logging.ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger("Statics");

        public static void RetrieveAppStatistics()
        {
            logger.Info(string.Format("OS {0}, 64-bit process {1}, processors {2}, runtime {3}", Environment.OSVersion, Environment.Is64BitProcess, Environment.ProcessorCount, Environment.Version));
        }
    }

    // The default patchbay the start loads before the UI starts: no file of the tree holds a patchbay or reads one, so
    // there is nothing to load.
    public class PatchbayXHTMLXMLLoader
    {
        public void LoadDefaultPatchbay()
        {
        }
    }

    // The tasks the start runs once the windows stand: no file of the tree names one (the other Windows start loads its
    // default shortcuts at this step, declared nowhere), so none runs.
    public static class StartupTasks
    {
        public static void Run()
        {
        }
    }

    // The warning the start shows when Windows Search cannot index the brains: its text and an OK button that closes it,
    // centred over the window given.
    public class WarningPromptWindow : Xwt.Window
    {
        public WarningPromptWindow(string text)
        {
            var box = new Xwt.VBox();
            box.PackStart(new Xwt.Label(text) { Wrap = Xwt.WrapMode.Word });
            var okButton = new Xwt.Button(Xwt.Command.Ok.Label);
            okButton.Clicked += (sender, e) => Close();
            box.PackEnd(okButton);
            Content = box;
        }

        public void Show(Xwt.WindowFrame owner)
        {
            var center = owner.Bounds.Center;
            Location = new Xwt.Point(center.X - Size.Width / 2, center.Y - Size.Height / 2);
            Show();
        }
    }

    // The preference and path members the Windows start reads on the UI's start: whether the user has turned the Windows
    // indexer off (no file of the tree sets it: off stays false) and the folder of the brain list, the data folder the
    // brains lie in (015 BrainList lists the brains of the data folder).
    public static class StartPreferenceNames
    {
        extension(WelreLio.Desktop.AppSettings settings)
        {
            public bool DoNotUseWindowsIndexer => false;
        }

        extension(WelreLio.Desktop.AppPaths paths)
        {
            public string GetBrainListPath() => paths.DataFolder;
        }
    }
}

namespace Ixlerio
{
    // The notes engine's settings that the start sets: the folder it saves files to (the user's brains folder when one is
    // chosen) and the folder its log goes to. Nothing in the tree reads them yet.
    public class IxlerioContext
    {
        public static IxlerioContextSettings Settings { get; } = new IxlerioContextSettings();
    }

    public class IxlerioContextSettings
    {
        public string FileSaveDirOverride { get; set; }
        public string LoggerPathOverride { get; set; }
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
