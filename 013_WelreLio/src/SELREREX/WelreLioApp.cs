using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using Microsoft.Win32;
using Xwt;
using WelreLio.Sys.Logging;
using WelreLio.Core;
using WelreLio.Engine;
using WelreLio.Desktop;
using WelreLio.Windows;
using WelreLio.Windows.Integration;

namespace SELREREX
{
	public class WelreLioApp
	{
		private const string MUTEX_NAME = "06cfd1a4-aea6-4d30-87fb-1f574da8a2d9";
		private const string URL_PIPE_NAME = "ebd22f14-8836-47a6-9e9c-8a64eb46d122";
		private const int ConnectToInstanceTimeout = 250;
		private const int MAX_MESSAGE_SIZE_KB = 5;

		private static readonly ILogger logger = LogCreator.Logger("SELREREX.WelreLioApp");

		private static Mutex applicationMutex = new Mutex(false, MUTEX_NAME);
		private static string? paramsBaseBoardProduct = null;
		private static string? pendingFileOpenRequest;
		private static string? PendingUrlNavigationRequest { get; set; }

		public static string GoodLaunch = "GoodLaunch";

		// https://learn.microsoft.com/en-us/windows/win32/api/shellscalingapi/ne-shellscalingapi-process_dpi_awareness
		[DllImport("SHCore.dll", SetLastError = true)]
		private static extern bool SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness);

		// https://learn.microsoft.com/en-us/windows/win32/hidpi/dpi-awareness-context
		[DllImport("User32.dll", SetLastError = true)]
		private static extern bool SetProcessDpiAwarenessContext(DPI_AWARENESS_CONTEXT awareness);

		private enum PROCESS_DPI_AWARENESS
		{
			Process_DPI_Unaware = 0,
			Process_System_DPI_Aware = 1,
			Process_Per_Monitor_DPI_Aware = 2
		}

		private enum DPI_AWARENESS_CONTEXT
		{
			DPI_AWARENESS_CONTEXT_UNAWARE = -1,
			DPI_AWARENESS_CONTEXT_SYSTEM_AWARE = -2,
			DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE = -3,
			DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2 = -4,
			DPI_AWARENESS_CONTEXT_UNAWARE_GDISCALED = -5
		}

		public static string ApplicationLaunchPath { get; private set; }

		[STAThread]
		private static void Main(string[] args)
		{	
			// Set Per-Monitor Aware V2 DPI mode first, before any window creation.
			try
			{
				try
				{
					SetProcessDpiAwarenessContext(DPI_AWARENESS_CONTEXT.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2);
				}
				catch
				{
					SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.Process_Per_Monitor_DPI_Aware);
				}
			}
			catch
			{ }
			ApplicationLaunchPath = System.Reflection.Assembly.GetEntryAssembly().Location;
			// Resolves the launcher next to the entry assembly: WelreLio.exe first, then
			// WelreLio.Windows.App.exe in the same folder. Relaunches and the Send To shortcut both
			// point at this path, so a missing file stops startup here.
			ApplicationLaunchPath = System.IO.Directory.GetParent(ApplicationLaunchPath).FullName + "\\WelreLio.exe";
			if (!System.IO.File.Exists(ApplicationLaunchPath))
			{
				ApplicationLaunchPath = System.IO.Directory.GetParent(ApplicationLaunchPath).FullName + "\\WelreLio.Windows.App.exe";
			}
			if (!System.IO.File.Exists(ApplicationLaunchPath))
			{
				throw new Exception("Can't find the .exe file. Expected at " + ApplicationLaunchPath);
			}

			bool isGoodLaunch = false;
			// The GoodLaunch marker is only ever added by StartNewInstance. When present it is
			// stripped, so the argument parsing below sees the same args the user passed to the
			// first process.
			if (args.Length > 0 && args[0] == GoodLaunch)
			{
				isGoodLaunch = true;
				string[] strippedArgs = new string[args.Length - 1];
				for (int i = 1; i < args.Length; i++)
				{
					strippedArgs[i - 1] = args[i];
				}
				args = strippedArgs;
			}

			logger.Info($"isGoodLaunch {isGoodLaunch}");

			// Recognised argument forms are "baseboardproduct <value>", "url <value>", or a single
			// file path. Keyword matching is case-insensitive, and any further args are ignored.
			if (args.Length >= 2 && args[0].ToLower() == "baseboardproduct")
			{
				paramsBaseBoardProduct = args[1];
				logger.Info("BaseBoardProduct set to " + paramsBaseBoardProduct);
			}
			else if (args.Length >= 2 && args[0].ToLower() == "url")
			{
				var navigationArg = args[1];

				// A running instance that accepts the URL handles it, and this process exits
				// before touching the mutex. Otherwise the URL is kept and handled once the UI has
				// initialised.
				if (InstancePipe.TryNotifyRunningInstance(navigationArg))
				{
					logger.Info("Notified existing instance of URL");
					return;
				}
				else
				{
					PendingUrlNavigationRequest = navigationArg;
				}
			}
			else if (args.Length > 0)
			{
				// File paths travel as a URL with the file-handling prefix, so the receiving
				// instance can tell them apart from plain navigation URLs.
				string fullPath = DataExchangePackage.WelreLioFormatURLForFileHandling + args[0];
				if (InstancePipe.TryNotifyRunningInstance(fullPath))
				{
					logger.Info("Notified existing instance of request to open file");
					return;
				}
				else
				{
					pendingFileOpenRequest = fullPath;
				}
			}

			// Ensure only one instance of the app is running
			if (!AcquireMutex())
			{
				logger.Info("Mutex unavailable. Presenting existing instance.");
				// If the mutex is held but nobody answers on the pipe, the holder is taken to be
				// hung. It is killed and the mutex is tried once more; a second failure is only
				// logged and startup carries on.
				if (!InstancePipe.TryPresentRunningInstance())
				{
					logger.Info("Failed to present existing instance - killing process.");
					KillOtherInstances();
					if (!AcquireMutex())
					{
						logger.Error($"Failed to acquire mutex after {nameof(KillOtherInstances)}");
					}
				}
				else
				{
					logger.Info("Successfully sent message to other instance.");
					MessageBox.Show(
						"Another instance of WelreLio is already running.\n" +
						"\n" +
						"Can't find it? Open Task Manager, go to Details, find \"WelreLio.exe\", click it, then click \"End task\" at the top right.");
					return;
				}
			}

			// A first launch always relaunches itself with the GoodLaunch marker and exits, so the
			// UI only ever runs in the child process. StartNewInstance releases the mutex before
			// starting the child so the child can acquire it.
			if (!isGoodLaunch)
			{
				logger.Info("Relaunching with args: " + string.Join(" ", args));
				StartNewInstance(args);
				return;
			}

			RunApplication();

			// Reached only after the Xwt run loop returns, so the mutex is held for the whole UI
			// lifetime.
			applicationMutex.ReleaseMutex();
		}

		/// <summary>
		/// Acquire the system-wide Mutex, but do it in a way that doesn't thread block.
		/// </summary>
		private static bool AcquireMutex()
		{
			try
			{
				// A zero timeout makes this a non-blocking try.
				return applicationMutex.WaitOne(TimeSpan.Zero, true);
			}
			catch (AbandonedMutexException)
			{
				return true;
			}
		}

		private static void KillOtherInstances()
		{
			int currentProcessId = Process.GetCurrentProcess().Id;

			// Matches both executable names the launcher may resolve to, and skips this process. A
			// kill failure, such as denied access or an already-exited process, is logged and the
			// loop goes on.
			foreach (var process in Process.GetProcesses())
			{
				if (process.ProcessName.Equals("WelreLio", StringComparison.OrdinalIgnoreCase) ||
					process.ProcessName.Equals("WelreLio.Windows.App", StringComparison.OrdinalIgnoreCase))
				{
					if (process.Id != currentProcessId)
					{
						try
						{
							process.Kill();
							logger.Warn($"Killed process: {process.ProcessName} with ID {process.Id}");
						}
						catch (Exception ex)
						{
							logger.Warn($"Failed to kill process: {process.ProcessName} with ID {process.Id}. Reason: {ex.Message}");
						}
					}
				}
			}
		}

		private static void StartNewInstance(string[] args)
		{
			// Requires that this process owns the mutex; ReleaseMutex throws otherwise. Main only
			// calls this after AcquireMutex succeeded.
			applicationMutex.ReleaseMutex();
			Process newInstance = new Process();
			newInstance.StartInfo.FileName = ApplicationLaunchPath;
			newInstance.StartInfo.ArgumentList.Add(GoodLaunch);
			if (args != null)
			{
				foreach (string arg in args)
				{
					newInstance.StartInfo.ArgumentList.Add(arg);
				}
			}
			newInstance.Start();
		}

		/// <summary>
		/// This function does what normally happens if you launch this app normally and don't have another copy already running.
		/// </summary>
		private static void RunApplication()
		{
			// Guards against another instance winning the race between the parent releasing the
			// mutex and this child starting.
			if (InstancePipe.TryPresentRunningInstance())
			{
				logger.Info("Application is already running. Presenting existing instance.");
				return;
			}

			Param s_params = new Param();
			s_params.AppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WelreLio");
			s_params.Indexes = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
					"WelreLio", "Index");
			// Sizes are decimal megabytes: 50 × 1000 × 1000 = 50,000,000 bytes.
			s_params.MinSizeToRunCrossFileCopyDetection = 50L * 1000L * 1000L; // 50 megabytes
			s_params.MinSizeFileToCopy = 1L * 1000L * 1000L; // 1 megabytes
			s_params.AppFallback = AppOptions.AppFallback.BestOf;
			s_params.RunCrossFileCopyDetection = true;
			s_params.UseMemoryMapping = true;
			s_params.CloseChildProcesses = false;
			s_params.IsServerProcess = false;
			s_params.IsInteractive = true;

			// The check writes and deletes a real file, so permission problems surface here before
			// logging and services start writing to AppData.
			if (!VerifyAccessToDirectory(s_params.AppData))
			{
				System.Windows.MessageBox.Show($"Windows denied access to {s_params.AppData}\n\n" +
					$"This indicates a problem with your environment. It may be caused by overly aggressive anti-virus software, insufficient user permissions, a corrupted Windows user profile, or other unknown issues with your Windows installation.",
					"WelreLio Cannot Start", MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			s_params.BrainsDirOld = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "BrnTmp");
			// Look in Documents first.
			string BrainsDirMyDocuments = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Brains");
			string BrainsDirUserProfile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Brains");
			// Prefers Documents\Brains if it exists and falls back to UserProfile\Brains, even
			// when that folder does not exist yet.
			s_params.BrainsDir = FileSystem.DirectoryExists(BrainsDirMyDocuments) ? BrainsDirMyDocuments : BrainsDirUserProfile;

			// If the brains folder already exists, ensure that the folder name case matches.
			if (Directory.Exists(s_params.BrainsDir))
			{
				try
				{
					s_params.BrainsDir = GetProperDirectoryCapitalization(new DirectoryInfo(s_params.BrainsDir));
				}
				catch (Exception e)
				{
					logger.Error($"Exception caught while trying to validate path to Brains directory: {e}");
				}
			}
			logger.Info("Using default brains location: " + s_params.BrainsDir);

			// The log path is set only after the AppData access check, so earlier log output goes
			// wherever LogCreator defaults to.
			LogCreator.SetLogFilePath(Path.Combine(s_params.AppData, Constants.Files.LogFileName));
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			Xwt.Application.UnhandledException += XwtApplication_UnhandledException;
			Xwt.Application.Initialize(Xwt.ToolkitType.Wpf);

			try
			{
				// Touching a system font forces WPF font initialisation. A failing type
				// initializer is logged with its whole inner-exception chain instead of ending
				// startup.
				Xwt.Drawing.Font.SystemMonospaceFont.ToString();
			}
			catch (TypeInitializationException tex) when (tex.TypeName == "System.Windows.Media.Fonts")
			{
				// We just try to evaluate a system font to check if Xwt.Application.Initialize fails.
				// If it does, this will throw an exception and we log it.
				string exceptionMessage = $"Exception raised during Font initialization: {tex.GetType()}: {tex.Message}";
				for (Exception cause = tex.InnerException; cause != null; cause = cause.InnerException)
				{
					exceptionMessage += $" ---> {cause.GetType()}: {cause.Message}";
				}
				logger.Warn(exceptionMessage);
			}

			// Prevent paste operations from triggering native undo
			Xwt.WPFBackend.TextEntryBackend.SUPPRESS_NATIVE_UNDO_COMMAND = true;

			// Resolves .lnk files via the Windows Script Host COM object. Only the target path is
			// read.
			PlatformServices.Current.Shell.ResolveShortcutTargetPath = (shortcutFilename) =>
			{
				IWshRuntimeLibrary.WshShell wsh = new IWshRuntimeLibrary.WshShell();
				IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)wsh.CreateShortcut(shortcutFilename);
				return shortcut.TargetPath;
			};

			NativeDependencies.Initialize();
			PlatformRegistration.Services.Register();
			// Must run after the platform services are registered. It uses the baseboardproduct
			// command-line value when one was given.
			DetectHardware();
			PlatformWiring.Configure();

			// Override default preferences in the registry
			LoadDefaultPreferenceOverrides();

			// Start setting up Desktop Core
			TinyIoC.TinyIoCContainer ourContainer = new TinyIoC.TinyIoCContainer();
			// A single TinyIoC container backs both the resolver and the DesktopCoreContainer, so
			// both see the same registrations.
			IDependencyResolver fauxDependencyResolverToWorkAroundTwoContainerImplementations = new DefaultDependencyResolver(ourContainer);
			var desktopCoreContainer = new DesktopCoreContainer(fauxDependencyResolverToWorkAroundTwoContainerImplementations);

			ContainerSetup.Defaults.Register(ourContainer, desktopCoreContainer, s_params);

			((IDesktopCoreInitializer)desktopCoreContainer).Initialize(null);

			string? brainsLocation = fauxDependencyResolverToWorkAroundTwoContainerImplementations.Resolve<IBrainLocationResolver>().LocationInUse;
			// The canned "not specified" string is turned into null, so the core startup falls
			// back to its own default location.
			if (brainsLocation == Strings.CannedValueNotSpecified)
			{
				brainsLocation = null;
			}
			Ixlerio.Startup.CoreStartup.s_ixlerioBrainsLocationDefault = brainsLocation;
			Ixlerio.Startup.CoreStartup.s_ixlerioAppDataLocationCommon = fauxDependencyResolverToWorkAroundTwoContainerImplementations.Resolve<Param>().AppData;

			Cursors cursors = new Cursors();
			cursors.BeginInitializing();
			// Initialisation is queued on the UI thread and starts only once Application.Run pumps
			// messages. Pending requests are handed over after the app has initialised, and each
			// is cleared before it is handled so it runs once.
			Xwt.Application.Invoke(async () =>
			{
				await desktopCoreContainer.InitializeAppAsync(fauxDependencyResolverToWorkAroundTwoContainerImplementations, () =>
				{
					if (PendingUrlNavigationRequest != null)
					{
						string url = PendingUrlNavigationRequest;
						PendingUrlNavigationRequest = null;
						DesktopFrontendEngine.HandleUrlNavigationRequest(url);
					}

					if (pendingFileOpenRequest != null)
					{
						string file = pendingFileOpenRequest;
						pendingFileOpenRequest = null;
						DesktopFrontendEngine.HandleWelreLioCoreRequest(new[] { file });
					}
				});
				Shortcuts.LoadDefaultAppShortcuts();
			}, true);
			// End of Desktop Core setup

			InstancePipe.StartServer();

			System.Windows.Application.Current.DispatcherUnhandledException += Application_DispatcherUnhandledException;

			System.Windows.Application.Current.Deactivated += (sender, e) =>
			{
				DesktopFrontendEngine.UpdatePDFInWebViewDebouncedOnWindowFocus();
			};

			// Enable send-to for this app
			try
			{
				EnableWindowsExplorerSendTo();
			}
			catch (Exception e)
			{
				logger.Warn($"Exception while enabling Windows Explorer `Send to` function: {e}");
			}

			// And go!
			Xwt.Application.Run();
			// Runs after the run loop exits, on shutdown.
			Xwt.Application.Dispose();
		}

		/// <summary>
		/// Applies preference defaults that are stored in the Windows Registry (HKLM)
		/// before the app launches.
		/// </summary>
		private static void LoadDefaultPreferenceOverrides()
		{
			// The registry key is specific to the major version of the executing assembly.
			var verNo = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
			// Uses the major version only, so for example 3.2.1 reads HKLM\Software\WelreLio 3,
			// through the 64-bit registry view.
			var settingsLocation = $"Software\\WelreLio {verNo.Major}";
			var defaultPrefOverrides = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, settingsLocation, "PreferenceDefaults");
			if (!string.IsNullOrWhiteSpace(defaultPrefOverrides))
			{
				foreach (var kvp in ParseKeyValuePairs(defaultPrefOverrides))
				{
					string key = kvp.Key;
					// Bare keys get the preferences. prefix: "theme=dark" sets preferences.theme,
					// while "ui.theme=dark" is used as given.
					if (!key.Contains('.'))
					{
						key = $"preferences.{key}";
					}
					Preferences.SetPreferenceValue(key, kvp.Value);
				}
			}
		}

		private static Dictionary<string, string> ParseKeyValuePairs(string input)
		{
			var result = new Dictionary<string, string>();
			// Format is "k=v|k=v". The value runs to the end of the segment and may contain '='.
			// An empty or '='-less segment is logged and skipped, and a repeated key keeps its
			// last value.
			var pairs = input.Split('|');
			foreach (var pair in pairs)
			{
				var idx = pair.IndexOf('=');
				if (idx >= 0)
				{
					string key = pair.Substring(0, idx);
					string value = pair.Substring(idx + 1);
					result[key] = value;
				}
				else
				{
					logger.Warn($"Invalid pair: {pair}");
				}
			}
			return result;
		}

		private static bool VerifyAccessToDirectory(string applicationDataDirectory)
		{
			try
			{
				string verifyDirectory = Path.Combine(applicationDataDirectory, "Verify");
				Directory.CreateDirectory(verifyDirectory);
				string testFile = Path.Combine(verifyDirectory, "test.txt");
				File.WriteAllText(testFile, "Verified access at " + DateTime.UtcNow.ToString(), Encoding.UTF8);
				File.Delete(testFile);
				Directory.Delete(verifyDirectory);
				logger.Info("Verified access to application data directory: " + applicationDataDirectory);
			}
			catch (Exception e)
			{
				logger.Error($"Exception while verifying access to application data directory {applicationDataDirectory}.\n{e}");
				return false;
			}
			return true;
		}

		private static void DetectHardware()
		{
			string? baseBoardProduct = HKLM_GetString("HARDWARE\\DESCRIPTION\\System\\BIOS", "BaseBoardProduct");
			string? systemManufacturer = HKLM_GetString("HARDWARE\\DESCRIPTION\\System\\BIOS", "SystemManufacturer");
			logger.Info("Registry hardware info: " + systemManufacturer + " - " + baseBoardProduct);
			if (paramsBaseBoardProduct != null)
			{
				baseBoardProduct = paramsBaseBoardProduct;
			}
			HardwareProfile.SetBaseBoardProduct(baseBoardProduct);
		}

		/// <summary>
		/// Reads a string value from the specified HKLM registry path and key.
		/// Returns an empty string if the key cannot be opened.
		/// </summary>
		private static string? HKLM_GetString(string path, string key)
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
			{ }
			return "";
		}
		/// <summary>
		/// Gets the actual capitalization of a directory
		/// </summary>
		/// <param name="dirInfo">A DirectoryInfo object representing the directory in question</param>
		/// <returns>A string representing the directory with proper capitalization</returns>
		/// <remarks>
		/// This effectively recurses the path, getting the proper capitalization
		/// of the directory only (one above the "last" subfolder).  The recursion
		/// allows for checking the case all the way up to the drive leter.
		/// This is done because the drive letter/root folder will return its
		/// proper name via this method (as opposed to FileInfo, against which
		/// this will not work).
		/// </remarks>
		private static string GetProperDirectoryCapitalization(DirectoryInfo dirInfo)
		{
			// At the root, Parent is null and the recursion stops. GetDirectories with the exact
			// name matches case-insensitively on Windows, which yields the stored casing.
			DirectoryInfo? parentDirInfo = dirInfo.Parent;
			if (null == parentDirInfo)
			{
				return dirInfo.Name;
			}
			return Path.Combine(GetProperDirectoryCapitalization(parentDirInfo),
								parentDirInfo.GetDirectories(dirInfo.Name, SearchOption.TopDirectoryOnly)[0].Name);
		}

		private static void EnableWindowsExplorerSendTo()
		{
			// The shortcut is rewritten on every launch, so it always targets the current
			// executable path.
			var shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.SendTo) + "\\BrainBox.lnk";
			var targetPath = ApplicationLaunchPath;

			// remove percent encoding from the path if it has any
			targetPath = System.Net.WebUtility.UrlDecode(targetPath);

			targetPath = targetPath.Replace('/', '\\');

			//create the shortcut
			IWshRuntimeLibrary.WshShell wsh = new IWshRuntimeLibrary.WshShell();
			IWshRuntimeLibrary.IWshShortcut shortcut = wsh.CreateShortcut(shortcutPath) as IWshRuntimeLibrary.IWshShortcut;
			shortcut.TargetPath = targetPath;
			shortcut.Description = Strings.GetString("Inbox.WindowsSentToDescription");
			shortcut.Save();
		}

		/// <summary>
		/// This function is executed any time that an unhandled exception is thrown by an XWT-created object.
		/// </summary>
		/// <param name="sender"> The object that signaled this event. </param>
		/// <param name="e"> Arguments of this event. </param>
		private static void XwtApplication_UnhandledException(object sender, ExceptionEventArgs e)
		{
			CrashHandler.HandleUnhandledException("XWT", e.ErrorException, false);
		}

		/// <summary>
		/// This function is executed any time that an unhandled exception reaches the WPF dispatcher.
		/// </summary>
		/// <param name="sender"> The object that signaled this event. </param>
		/// <param name="e"> Arguments of this event. </param>
		private static void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			// Only error 87 or 122 from GetWindowText is swallowed; every other dispatcher
			// exception is left unhandled.
			var win32Exception = e.Exception as System.ComponentModel.Win32Exception ?? e.Exception?.InnerException as System.ComponentModel.Win32Exception;
			if (win32Exception != null)
			{
				if (win32Exception.NativeErrorCode == 87 || win32Exception.NativeErrorCode == 122 /* Windows error code for "the data area passed to the system call is too small" */)
				{
					if (e.Exception.ToString().Contains("GetWindowText"))
					{
						logger.Warn($"Ignoring Win32Exception from WindowAutomationPeer.GetWindowText (error {win32Exception.NativeErrorCode}) - known WPF framework bug that can be safely ignored");
						e.Handled = true;
						return;
					}
				}
			}
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// This is a known WPF edge case that we don't want to report
			if ((e.ExceptionObject is OverflowException) &&
				e.ExceptionObject.ToString().Contains("System.Windows.Shell.WindowChromeWorker._HandleNCHitTest"))
			{
				logger.Warn($"Ignoring exception {((Exception)e.ExceptionObject).Message} because it is a known issue in Windows code that can be safely ignored (WIN-9392)");
				return;
			}

			CrashHandler.HandleUnhandledException("AppDomain", e.ExceptionObject as Exception, true);
		}

		public static bool TryNotifyRunningApp(string? urlOrFilePath, bool isOpenFile)
		{
			using (var pipeClient = new NamedPipeClientStream(URL_PIPE_NAME))
			{
				bool couldNotConnect = false;
				try
				{
					// Waits at most 250 ms. Only a timeout counts as no instance; other connection
					// errors propagate.
					pipeClient.Connect(ConnectToInstanceTimeout);
				}
				catch (TimeoutException)
				{
					couldNotConnect = true;
				}

				if (!couldNotConnect)
				{
					if (isOpenFile)
					{
						urlOrFilePath = DataExchangePackage.WelreLioFormatURLForFileHandling + urlOrFilePath;
					}
					// A null argument throws from GetBytes.
					byte[] binMessage = Encoding.UTF8.GetBytes(urlOrFilePath);
					pipeClient.Write(binMessage, 0, binMessage.Length);
					return true;
				}

				// We keep two kinds of pending requests: one for files, and one for URLs
				if (isOpenFile)
				{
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
}
