/*
 * Starts the desktop application on Windows in two stages. A first run sets per-monitor DPI
 * awareness, hands a url or file argument to an already-running instance when one accepts it,
 * takes a named mutex, then restarts the same executable with the GoodLaunch marker prepended and
 * returns; only the marked run builds the application. That run probes the local data folder,
 * picks the brains folder, initializes Xwt on WPF and CefSharp, applies hardware info and registry
 * preference defaults, fills the dependency container and blocks in the event loop. A url or file
 * request that could not be handed off waits in static fields until the callback given to
 * Bootstrapper.StartAsync consumes it once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using Microsoft.Search.Interop;
using Microsoft.Win32;
using WelreLio.WindowsFrontEnd.FrontEndPlatform;
using WelreLio.Core;
using WelreLio.Desktop;
using WelreLio.Desktop.Platform;
using WelreLio.Support;
using WelreLio.Support.Files;
using WelreLio.Tui;
using TinyIoC;
using Xwt;
using Xwt.Drawing;

namespace SELREREX
{
    /// <summary>
    /// Every member is static; Main is the entry point, and the other methods are steps it calls in
    /// a fixed order or state those steps share.
    /// </summary>
    public class WelreLioApp
    {
        static readonly WelreLio.Common.BasicLogger.ILogger logger = WelreLio.Common.BasicLogger.LogManager.GetLogger("SELREREX.WelreLioApp");
        
        /// <summary>
        /// The constructor takes no ownership, so AcquireMutex's one wait is the only hold that
        /// the release before a relaunch has to undo.
        /// </summary>
        static private Mutex applicationMutex = new Mutex(false, MUTEX_NAME);
        /// <summary>
        /// Every launch of this executable opens a mutex under this same fixed name, so they all
        /// contend for one system mutex; with no Global\ prefix the name lives in the logon
        /// session's namespace.
        /// </summary>
        private const string MUTEX_NAME = "06cfd1a4-aea6-4d30-87fb-1f574da8a2d9";
        /// <summary>
        /// Pipe name that TryNotifyRunningApp connects to as a client on the local machine, where a
        /// running instance would be the server.
        /// </summary>
        private const string URL_PIPE_NAME = "ebd22f14-8836-47a6-9e9c-8a64eb46d122";

        /// <summary>
        /// Milliseconds given to NamedPipeClientStream.Connect; a connect that takes longer is
        /// treated as no instance listening.
        /// </summary>
        private const int ConnectToInstanceTimeout = 250;
        private const int MAX_MESSAGE_SIZE_KB = 5;

        /// <summary>
        /// Numeric values match the Windows PROCESS_DPI_AWARENESS constants, because the enum is
        /// passed straight through to SHCore.
        /// </summary>
        enum PROCESS_DPI_AWARENESS
        {
            Process_DPI_Unaware = 0,
            Process_System_DPI_Aware = 1,
            Process_Per_Monitor_DPI_Aware = 2
        }

        /// <summary>
        /// The negative numbers are the predefined awareness-context values Windows accepts in
        /// place of a real context handle.
        /// </summary>
        enum DPI_AWARENESS_CONTEXT
        {
            DPI_AWARENESS_CONTEXT_UNAWARE = (-1),
            DPI_AWARENESS_CONTEXT_SYSTEM_AWARE = (-2),
            DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE = (-3),
            DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = (-4),
            DPI_AWARENESS_CONTEXT_UNAWARE_GDISCALED = (-5)
        }

        /// <summary>
        /// Used only as the fallback when the User32 context call throws, which is the case where
        /// that export is missing.
        /// </summary>
        [DllImport("SHCore.dll", SetLastError = true)]
        static extern bool SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness);

        [DllImport("User32.dll", SetLastError = true)]
        static extern bool SetProcessDpiAwarenessContext(DPI_AWARENESS_CONTEXT awareness);

        /// <summary>
        /// Filled from a "baseboardproduct &lt;value&gt;" argument pair; DetectHardware prefers it
        /// over the registry value.
        /// </summary>
        private static string paramsBaseBoardProduct = null;

        /// <summary>
        /// File path waiting to be opened once startup finishes; Main and TryNotifyRunningApp set
        /// it, and the StartAsync callback clears it.
        /// </summary>
        static private string pendingFileOpenRequest = null;

        /// <summary>
        /// A process runs the application only when this exact, case-sensitive text is its first
        /// argument; StartNewInstance is what prepends it.
        /// </summary>
        public static string GoodLaunch = "GoodLaunch";

        [STAThread]
        static void Main(string[] args)
        {
            // The outer catch swallows a failure of the fallback call as well, so DPI setup can
            // never stop the launch.
            try
            {
                // This needs to be set early, so that .NET thinks we're DPI Aware and doesn't
                // do the weird scaling/blurry stuff

                try
                {
                    // Only an exception reaches the fallback; a false return value is not checked.
                    SetProcessDpiAwarenessContext(DPI_AWARENESS_CONTEXT.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2);
                }
                catch
                {
                    // older OSes may not support it
                    SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.Process_Per_Monitor_DPI_Aware);
                }
            }
            catch
            {
            }

            bool isGoodLaunch = false;

            // For args {"GoodLaunch", "url", "x"} the marker is stripped, leaving {"url", "x"} for
            // the parsing below, so both launch stages parse the same arguments.
            if (args.Length != 0 && args[0] == GoodLaunch)
            {
                isGoodLaunch = true;

                // Remove the first argument
                string[] args2 = new string[args.Length - 1];
                for (int i = 1; i < args.Length; i++)
                {
                    args2[i - 1] = args[i];
                }
                args = args2;
            }
            
            logger.Info(string.Format("isGoodLaunch {0}", isGoodLaunch));
            
            // Note that baseboardproduct must be passed along as an arg to subsequent launches
            if (args.Length >= 2 && args[0].ToLower() == "baseboardproduct")
            {
                // The keyword is compared case-insensitively; only the next argument is read, and
                // this branch makes no handoff to a running instance.
                paramsBaseBoardProduct = args[1];
                logger.Info("BaseBoardProduct set to " + paramsBaseBoardProduct);
            }
            else if (args.Length >= 2 && args[0].ToLower() == "url")
            {
                // The url goes first to SingleInstance.SendArguments; if that returns true, this
                // process has nothing more to do and exits.
                var url = args[1];

                // notify an already-running instance of the request, if there is one
                if (SingleInstance.SendArguments(url))
                {
                    logger.Info("Notified existing instance of URL");
                    return;
                }
                // Kept for this process's startup callback; during the first stage the same
                // arguments are also passed to the relaunched process, which parses them again.
                PendingUrlNavigationRequest = url;
            }
            else if (args.Length != 0)
            {
                // Any other first argument is treated as a file path and sent with the
                // OpenFileScheme prefix, so a path such as C:\docs\a.txt goes out as that prefix
                // followed by C:\docs\a.txt.
                var openFileRequest = WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx.OpenFileScheme + args[0];

                // notify an already-running instance of the request, if there is one
                if (SingleInstance.SendArguments(openFileRequest))
                {
                    logger.Info("Notified existing instance of request to open file");
                    return;
                }
                // Only the bare path is kept; the prefix is needed only for the handoff message.
                pendingFileOpenRequest = args[0];
            }

            // A false return means another process currently holds the mutex.
            if (!AcquireMutex())
            {
                logger.Info("Mutex unavailable. Presenting existing instance.");
                // If the holder cannot be reached, processes with the two listed names are killed
                // and the mutex is tried again; when that still fails the error is logged and
                // startup continues anyway.
                if (!SingleInstance.NotifyRunningInstance())
                {
                    logger.Info("Failed to present existing instance - killing process.");
                    KillOtherInstances();
                    if (!AcquireMutex())
                    {
                        logger.Error("Failed to acquire mutex after KillOtherInstances");
                    }
                }
                else
                {
                    logger.Info("Successfully sent message to other instance.");
                    // The holder was reached, so this process only shows the notice and exits.
                    MessageBox.Show("Another instance of WelreLio is already running.\n\nCan't find it? Open Task Manager, go to Details, find \"WelreLio.exe\", click it, then click \"End task\" at the top right.");
                    return;
                }
            }

            // In the first stage the relaunch releases this stage's mutex hold so the child can
            // take it; in the marked stage the hold lasts until the event loop ends.
            if (!isGoodLaunch)
            {
                logger.Info("Relaunching with args: " + string.Join(" ", args));
                StartNewInstance(args);
            }
            else
            {
                // This will block until closed
                RunApplication();

                // Released on the same thread that acquired it, since a mutex is owned per thread;
                // this lets a later launch acquire it.
                applicationMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Tries to take the mutex without waiting and reports whether the calling thread now owns
        /// it.
        /// </summary>
        private static bool AcquireMutex()
        {
            try
            {
                // A zero timeout never blocks: it returns true at once when free and false at once
                // when another process holds it.
                return applicationMutex.WaitOne(TimeSpan.Zero, true);
            }
            catch (AbandonedMutexException)
            {
                // From MSDN: https://docs.microsoft.com/en-us/dotnet/api/system.threading.abandonedmutexexception?view=net-5.0 
                // "When this exception is thrown, you can assume that you have ownership of the mutex. Typically, you should handle this exception by simply reporting it, because its occurrence usually indicates a serious coding error."
                return true;
            }
        }

        /// <summary>
        /// Sends a url or file request to a listening instance as raw UTF-8 bytes with no length
        /// prefix or terminator; only a connect timeout counts as "no listener", and other
        /// exceptions propagate to the caller.
        /// </summary>
        public static bool TryNotifyRunningApp(string urlOrFilePath, bool isOpenFile)
        {
            using (NamedPipeClientStream pipeStream = new NamedPipeClientStream(URL_PIPE_NAME))
            {
                bool connectFail = false;
                try
                {
                    // Blocks for at most ConnectToInstanceTimeout milliseconds and throws
                    // TimeoutException if no server accepts.
                    pipeStream.Connect(ConnectToInstanceTimeout);
                }
                catch (TimeoutException)
                {
                    connectFail = true;
                }

                if (!connectFail)
                {
                    if (isOpenFile)
                    {
                        urlOrFilePath = WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx.OpenFileScheme + urlOrFilePath;
                    }
                    byte[] buffer = Encoding.UTF8.GetBytes(urlOrFilePath);
                    // The whole message goes out in one write; disposing the stream at the end of
                    // the using block closes the pipe, which gives the reader its end of data.
                    pipeStream.Write(buffer, 0, buffer.Length);
                    return true;
                }
                else
                {
                    // Other instance is not listening. Keep the request so it is handled after startup.
                    if (isOpenFile)
                    {
                        // On this path the path is stored without the OpenFileScheme prefix,
                        // because the prefix is only added once a connection exists.
                        pendingFileOpenRequest = urlOrFilePath;
                    }
                    else
                    {
                        PendingUrlNavigationRequest = urlOrFilePath;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Url waiting for the startup callback, which navigates to it once and resets it to null.
        /// </summary>
        private static string PendingUrlNavigationRequest { get; set; }

        /// <summary>
        /// Kills every process whose name matches either listed name, ignoring case, except the
        /// current one; a failed kill is logged at Debug level and the loop moves on.
        /// </summary>
        private static void KillOtherInstances()
        {
            int currentProcessId = Process.GetCurrentProcess().Id;
            foreach (Process process in Process.GetProcesses())
            {
                if (process.ProcessName.Equals("WelreLio", StringComparison.OrdinalIgnoreCase) ||
                    process.ProcessName.Equals("WelreLio.Windows.App", StringComparison.OrdinalIgnoreCase))
                {
                    if (process.Id != currentProcessId)
                    {
                        try
                        {
                            // Kill returns without waiting for the process to end; once a killed
                            // owner has exited, its mutex is marked abandoned, which AcquireMutex
                            // counts as ownership.
                            process.Kill();
                            logger.Debug(string.Format("Killed process: {0} with ID {1}", process.ProcessName, process.Id));
                        }
                        catch (Exception ex)
                        {
                            logger.Debug(string.Format("Failed to kill process: {0} with ID {1}. Reason: {2}", process.ProcessName, process.Id, ex.Message));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Relaunches this executable with the marker and the current arguments, each wrapped in
        /// double quotes, so {"url", "a b"} becomes GoodLaunch "url" "a b".
        /// </summary>
        private static void StartNewInstance(string[] args)
        {
            // run a new one
            applicationMutex.ReleaseMutex();

            var exePath = Assembly.GetEntryAssembly().Location;
            var p = new Process();
            p.StartInfo.FileName = exePath;
            if (args != null)
            {
                p.StartInfo.Arguments = GoodLaunch + " " + string.Join(" ", args.Select(s => "\"" + s + "\""));
            }
            else
            {
                p.StartInfo.Arguments = GoodLaunch;
            }

            // Start does not wait for the child; Main then returns and this process ends.
            p.Start();
        }

        /// <summary>
        /// Builds and runs the whole application and returns only after the event loop has ended.
        /// </summary>
        private static void RunApplication()
        {
            // A running instance may have appeared between the mutex check and this point; if it
            // accepts the notice, this process starts nothing.
            if (SingleInstance.NotifyRunningInstance())
            {
                logger.Info("Application is already running. Presenting existing instance.");
                return;
            }

            var applicationPath = new ApplicationPath();

            // Ensure app directory in appdata exists
            applicationPath.ApplicationDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WelreLio");
            // Without a writable data folder, logging, the CEF cache and settings have nowhere to
            // go, so startup stops with a message.
            if (!VerifyAccessToDirectory(applicationPath.ApplicationDataDirectory))
            {
                MessageBox.Show("Windows denied access to " + applicationPath.ApplicationDataDirectory + "\n\nThis indicates a problem with your environment. It may be caused by overly aggressive anti-virus software, insufficient user permissions, a corrupted Windows user profile, or other unknown issues with your Windows installation.", "WelreLio Cannot Start", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            applicationPath.TempApplicationDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "BrnTmp");

            // First, check documents directory.
            var brainsDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Brains");
            // If not usable, fall back to the User directory
            var userBrainsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Brains");
            
            // The Documents location wins whenever BrainDirectories.IsUsable accepts it; otherwise
            // the folder under the user profile is used, whether it exists or not.
            applicationPath.DefaultBrainsDirectory = BrainDirectories.IsUsable(brainsDirPath) ? brainsDirPath : userBrainsPath;
            
            // Only an existing folder can be re-cased, because the lookup lists real
            // subdirectories; an exception there is logged and the path is left unchanged.
            if (Directory.Exists(applicationPath.DefaultBrainsDirectory))
            {
                try
                {
                    // For example, C:\Users\me\documents\brains becomes
                    // C:\Users\me\Documents\Brains when the folders are cased that way on disk.
                    applicationPath.DefaultBrainsDirectory = GetProperDirectoryCapitalization(new DirectoryInfo(applicationPath.DefaultBrainsDirectory));
                }
                catch (Exception ex)
                {
                    logger.Error(string.Format("Exception caught while trying to validate path to Brains directory: {0}", ex));
                }
            }
            
            logger.Info("Using default brains location: " + applicationPath.DefaultBrainsDirectory);

            // The log folder must be set before anything is logged to file, and CEF writes its own
            // log into the same folder below.
            var logsDirectoryPath = Path.Combine(applicationPath.ApplicationDataDirectory, LogDirectory.Names.LOG_DIRECTORY_NAME);
            WelreLio.Common.BasicLogger.LogManager.SetApplicationLogDirectory(logsDirectoryPath);

            // ---------- logging starts here  ------------------------
            
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            
            // Subscribed before Initialize so errors raised during toolkit setup are also logged.
            Xwt.Application.UnhandledException += XwtApplication_UnhandledException;
            Xwt.Application.Initialize(ToolkitType.Wpf);

            try
            {
                // This performs a manual initialization, to see the error message detail
                // as to why the font initialization failed
                var foont = Font.SystemMonospaceFont;
                // ToString forces the font to load now; only a type-initialization failure in
                // System.Windows.Media.Fonts is caught, and any other exception still propagates.
                foont.ToString();
            }
            catch (TypeInitializationException ex) when (ex.TypeName == "System.Windows.Media.Fonts")
            {
                // Builds a single line such as "T1: msg ---> T2: inner msg" by walking the whole
                // InnerException chain.
                string message = string.Format("Exception raised during Font initialization: {0}: {1}", ex.GetType(), ex.Message);

                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                {
                    message += string.Format(" ---> {0}: {1}", inner.GetType(), inner.Message);
                }

                // Don't allow this exception to escape the application
                logger.Debug(message);
            }

            Xwt.WPFBackend.TextEntryBackend.SUPPRESS_NATIVE_UNDO_COMMAND = true;
            
            // Provide simple function that doesn't require lazy loading of an entire library if ShortcutTargetFile is all that's needed
            LnkFiles.GetLinkTarget = (shortcutFilename) =>
            {
                // A new shell COM object is created on each call; CreateShortcut on an existing
                // .lnk file loads it, so TargetPath reads its target without saving anything.
                var shl = new IWshRuntimeLibrary.WshShell();

                return ((IWshRuntimeLibrary.IWshShortcut)shl.CreateShortcut(shortcutFilename)).TargetPath;
            };

            // CefSharp reads this flag only at initialization, so it has to be set before
            // Cef.Initialize.
            CefSharp.CefSharpSettings.LegacyJavascriptBindingEnabled = true;

            // The subprocess executable is looked up beside the entry assembly; cache and log live
            // under the data folder checked earlier.
            var settings = new CefSharp.Wpf.CefSettings()
                           {
                               BrowserSubprocessPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "WelreLio.BrowserSubprocess.exe"),
                               CachePath = Path.Combine(applicationPath.ApplicationDataDirectory, "CEFCache"),
                               LogFile = Path.Combine(logsDirectoryPath, "CEF.log")
                           };
            // Pages can request internal: URLs, which CEF routes to ResourceSchemeHandlerFactory.
            settings.RegisterScheme(new CefSharp.CefCustomScheme { SchemeName = "internal", SchemeHandlerFactory = new WelreLio.WindowsPlatform.ResourceSchemeHandlerFactory() });
            // CEF is initialized once here and shut down once after the event loop ends.
            CefSharp.Cef.Initialize(settings);

            BrnManager.SetTempAppDirIfNeeded();
            BrnSetup.Verifier.VerifySetup();

            // Must run before the container is built, which then sees the board name it sets.
            DetectHardware();

            Statics.RetrieveAppStatistics();

            // Registry defaults are written into SettingsStore before the container is built.
            LoadDefaultPreferenceOverrides();

            var diContainer = new TinyIoCContainer();

            IDependencyResolver dependencyResolver = new TinyIoCDependencyResolver(diContainer);
            var desktopCoreContainer = new CentralManagerV3(dependencyResolver);
            StaticHelpers.ApplicationDIOperations.RegisterDIObjectsForAppStartUp(diContainer, desktopCoreContainer, applicationPath);

            ((ICentralManagerV3)desktopCoreContainer)._x____x_xx_xxx__x_xxxx(null);

            var specialUserFolder = dependencyResolver.Resolve<IPreferencesProvider>().SpecialUserFolder;
            // Choosing the default folder is stored as null, which means no save-directory
            // override.
            if (specialUserFolder == Constants.BrainDefaultFolder)
            {
                specialUserFolder = null;
            }

            Ixlerio.IxlerioContext.Settings.FileSaveDirOverride = specialUserFolder;

            // Different than XWT settings which only apply to UI
            // This is the global logging folder override
            Ixlerio.IxlerioContext.Settings.LoggerPathOverride = dependencyResolver.Resolve<ApplicationPath>().ApplicationDataDirectory;

            var patchbayXHLoader = new PatchbayXHTMLXMLLoader();
            patchbayXHLoader.LoadDefaultPatchbay();
            
            // -- OnStartup
            Xwt.Application.Invoke(async () =>
            {
                // The callback clears each pending field before using its value, so a request is
                // handled once; the url is handled before the file.
                await Bootstrapper.StartAsync(desktopCoreContainer, dependencyResolver,
                () =>
                {
                    if (PendingUrlNavigationRequest != null)
                    {
                        var url = PendingUrlNavigationRequest;
                        PendingUrlNavigationRequest = null;
                        WindowManager.HandleLink(url);
                    }

                    if (pendingFileOpenRequest != null)
                    {
                        var urlOrFilePath = pendingFileOpenRequest;
                        pendingFileOpenRequest = null;
                        WindowManager.OpenFiles(new string[] { urlOrFilePath });
                    }
                });

                // VerifySearchIndex always runs, adding its scope rule, and the warning appears
                // only when that fails and the user has not turned off the indexer.
                if (!VerifySearchIndex() && !Bootstrapper.Preferences.DoNotUseWindowsIndexer)
                {
                    // The prompt's native WPF window is set topmost so it is not hidden behind the
                    // main window.
                    var windowsSearchPrompt = new WarningPromptWindow(((IPreferencesProvider)Bootstrapper.Preferences).StatusTemplate);
                    (Toolkit.CurrentEngine.GetNativeWindow(windowsSearchPrompt) as Xwt.WPFBackend.WindowFrameBackend).Window.Topmost = true;
                    windowsSearchPrompt.Show(WindowManager.Current);
                }

                StartupTasks.Run();
            }, true);

            // Starts SingleInstance listening only after the startup work has been queued.
            SingleInstance.StartListening();

            // Dismisses any open tooltip whenever the WPF application loses activation.
            System.Windows.Application.Current.Deactivated += (sender, e) => { WindowManager.DismissToolTip(); };

            try
            {
                EnableWindowsExplorerSendTo();
            }
            catch (Exception ex)
            {
                // Unlikely that this will throw an exception, but want to ensure that weirdness in
                // here won't block the app from launching.
                logger.Debug(string.Format("Exception while enabling Windows Explorer `Send to` function: {0}", ex));
            }

            // Blocks until the Xwt event loop exits; everything after it is shutdown.
            Xwt.Application.Run(); // start the main event loop

            Xwt.Application.Dispose(); // then cleanup when done

            // CEF shutdown comes last, after the toolkit and its windows are disposed.
            CefSharp.Cef.Shutdown();
        }

        /// <summary>
        /// Reads a pipe-separated key=value list from the 64-bit HKLM view and writes each pair
        /// into SettingsStore; a key with no dot gets the "preferences." prefix, so
        /// "Theme=Dark|ui.zoom=2" stores preferences.Theme=Dark and ui.zoom=2.
        /// </summary>
        private static void LoadDefaultPreferenceOverrides()
        {
            const string systemKey = @"Software\WelreLio 13";

            string preferenceDefaultsValue = WelreLio.RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, systemKey, "PreferenceDefaults");
            
            if (!string.IsNullOrWhiteSpace(preferenceDefaultsValue))
            {
                var expectedPreferencePrefix = "preferences";
                var preferenceDefaults = ParseKeyValuePairs(preferenceDefaultsValue);
                foreach (var preferenceDefault in preferenceDefaults)
                {
                    var preferenceKey = preferenceDefault.Key;
                    var preferenceValue = preferenceDefault.Value;
                    if (!preferenceKey.Contains(@"."))
                    {
                        preferenceKey = expectedPreferencePrefix + @"." + preferenceKey;
                    }
                    SettingsStore.SetValue(preferenceKey, preferenceValue);
                }
            }
        }

        // Parses the input string into a dictionary where the keys are the left sides of the equal signs
        // and the values are the right side of the equal sign.
        private static Dictionary<string, string> ParseKeyValuePairs(string input)
        {
            // Splits only at the first '=', so "a=b=c" gives key "a" and value "b=c"; nothing is
            // trimmed, a repeated key keeps its last value, and an empty segment, such as after a
            // trailing '|', is logged as invalid.
            var result = new Dictionary<string, string>();

            // Split the string by the pipe symbol
            var pairs = input.Split('|');

            foreach (var pair in pairs)
            {
                // Find the index of the equal sign
                var indexOfEqual = pair.IndexOf('=');
                if (indexOfEqual >= 0)
                {
                    // Split the pair into key and value
                    var key = pair.Substring(0, indexOfEqual);
                    var value = pair.Substring(indexOfEqual + 1);

                    // Add the key and value to the dictionary
                    result[key] = value;
                }
                else
                {
                    logger.Debug("Invalid pair: " + pair); // Log if there's no equal sign
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a Verify subfolder, which also creates the data folder if it is missing, then
        /// writes and deletes a file in it; any exception in these steps returns false.
        /// </summary>
        private static bool VerifyAccessToDirectory(string applicationDataDirectory)
        {
            try // Verify user has access to machine - there are many conditions under which this might not even work
            {
                var testDir = Path.Combine(applicationDataDirectory, "Verify");
                Directory.CreateDirectory(testDir);
                var testFile = Path.Combine(testDir, "test.txt");
                File.WriteAllText(testFile, "Verified access at " + DateTime.UtcNow.ToString(), Encoding.UTF8);
                File.Delete(testFile);
                Directory.Delete(testDir);
                logger.Info("Verified access to application data directory: " + applicationDataDirectory);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception while verifying access to application data directory {0}.\n{1}", applicationDataDirectory, ex));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The registry values are logged even when a baseboardproduct argument overrides the board
        /// name passed on.
        /// </summary>
        private static void DetectHardware()
        {
            string boardName = HKLM_GetString(@"HARDWARE\DESCRIPTION\System\BIOS", "BaseBoardProduct");
            string boardMaker = HKLM_GetString(@"HARDWARE\DESCRIPTION\System\BIOS", "SystemManufacturer");
            logger.Info("Registry hardware info: " + boardMaker + " - " + boardName);
            
            if (paramsBaseBoardProduct != null)
            {
                boardName = paramsBaseBoardProduct;
            }

            HardwareInfo.SetBaseBoardProduct(boardName);
        }

        /// <summary>
        /// Returns "" when the key is missing or on any exception, including a non-string value
        /// failing the cast; a missing value under an existing key returns null.
        /// </summary>
        private static string HKLM_GetString(string path, string key)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
                if (rk == null)
                {
                    return "";
                }
                return (string)rk.GetValue(key);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Rebuilds the path from the root down, taking each name as the file system reports it;
        /// the root is returned as given, so the drive letter keeps its case.
        /// </summary>
        private static string GetProperDirectoryCapitalization(DirectoryInfo dirInfo)
        {
            DirectoryInfo parentDirInfo = dirInfo.Parent;
            if (null == parentDirInfo)
                return dirInfo.Name;
            // The name is used as a search pattern and the first match is taken.
            return Path.Combine(GetProperDirectoryCapitalization(parentDirInfo),
                                parentDirInfo.GetDirectories(dirInfo.Name)[0].Name);
        }

        // Place a shortcut into the `Send to` folder in the user's profile. This allows brainbox files to be correctly
        // forwarded into the app.
        private static void EnableWindowsExplorerSendTo()
        {

            // Create BrainBox shortcut
            var sendToDir = Environment.GetFolderPath(Environment.SpecialFolder.SendTo);
            // The shortcut is created and saved on every launch, replacing any existing file at
            // this path.
            var lnkFile = sendToDir + @"\BrainBox.lnk";

            // CodeBase is a file URI, so the path is percent-decoded and its forward slashes are
            // turned back into backslashes, e.g. Program%20Files becomes Program Files.
            var path = new Uri(Assembly.GetExecutingAssembly().CodeBase).AbsolutePath;
            path = WebUtility.UrlDecode(path);
            path = path.Replace('/', '\\');

            // Create link
            IWshRuntimeLibrary.IWshShortcut link = (IWshRuntimeLibrary.IWshShortcut)new IWshRuntimeLibrary.WshShell().CreateShortcut(lnkFile);
            link.TargetPath = path;
            link.Description = Constants.GetStringW("Inbox.WindowsSentToDescription", 0, false);

            // Save
            link.Save();
        }

        /// <summary>
        /// Toolkit-level errors are logged under the "XWT" tag with the flag false, while AppDomain
        /// errors pass true.
        /// </summary>
        private static void XwtApplication_UnhandledException(object sender, ExceptionEventArgs e)
        {
            ExceptionLogging.Log("XWT", e.ErrorException, false);
        }

        /// <summary>
        /// Ignores exactly one case, an OverflowException whose text contains
        /// WindowChromeWorker._HandleNCHitTest; all other exceptions are logged.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Known issue in Windows code, described here: https://github.com/dotnet/wpf/issues/1361

            if (e.ExceptionObject is OverflowException && e.ExceptionObject.ToString().Contains("System.Windows.Shell.WindowChromeWorker._HandleNCHitTest"))
            {
                logger.Debug(string.Format("Ignoring exception {0} because it is a known issue in Windows code that can be safely ignored (WIN-9392)", ((Exception)e.ExceptionObject).Message));
                return;
            }
            // The cast yields null when the thrown object is not an Exception.
            ExceptionLogging.Log("AppDomain", e.ExceptionObject as Exception, true);
        }

        /// <summary>
        /// Adds an include rule for the brain list folder to the SystemIndex crawl scope on each
        /// call and commits it with SaveAll; any exception in that step returns false, logged at
        /// Debug level for COM errors and at Error level otherwise.
        /// </summary>
        static bool VerifySearchIndex()
        {
            string scopeRuleDir = Bootstrapper.Paths.GetBrainListPath();
            // Welrelio list folder is created first because a crawl scope rule is added for a
            // folder path.
            Directory.CreateDirectory(scopeRuleDir);
            try
            {
                ISearchManager manager = new CSearchManager();
                ISearchCrawlScopeManager scopeManager = manager.GetCatalog("SystemIndex").GetCrawlScopeManager();
                // The arguments are the folder, 1 to include it, and 0 for the follow flags.
                scopeManager.AddDefaultScopeRule(scopeRuleDir, 1, 0u);
                scopeManager.SaveAll();
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                logger.Debug("Failed to setup search scope. Check if Windows Search service is disabled. Exception: {0}", ex);
                return false;
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Exception caught while verifying WDS scope for [{0}]: {1}", scopeRuleDir, ex));
                return false;
            }
            return true;
        }
    }
}
