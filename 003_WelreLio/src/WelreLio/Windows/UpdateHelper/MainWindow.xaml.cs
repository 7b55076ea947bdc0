/*
 * Drives the update window. It waits for the running WelreLio process to exit, then either
 * relaunches it (Restart) or writes the install directory to the registry and runs the installer
 * silently (Install), then closes itself. Work runs on a thread-pool task started at load, and
 * every UI change goes through the Dispatcher. For Install, a pipe listener starts first. When
 * "done" arrives, either from this helper when no installer file exists or from a helper started
 * with Action Done, CompleteInstallProcess reads the directory back and launches the application
 * from there.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;

namespace WelreLio.Windows.UpdateHelper
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Parsed in the constructor from Environment.GetCommandLineArgs, whose first element is
        /// the executable path and matches no key.
        /// </summary>
        private readonly CommandLineArguments commandLineArguments;

        [DllImport("user32.dll")]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32.dll")]
        static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
        /// <summary>
        /// Win32 system-menu Close command, plus the flags that select an item by command and gray
        /// it out.
        /// </summary>
        const uint SC_CLOSE = 0xF060, MF_BYCOMMAND = 0x0000, MF_GRAYED = 0x0001;

        public MainWindow()
        {
            commandLineArguments = CommandLineArguments.Parse(Environment.GetCommandLineArgs());
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (commandLineArguments.Action == "Install")
            {
                // Started before BeginUpdate so the listener already exists when LaunchInstaller
                // may signal it.
                DeploymentIpc.StartListening(CompleteInstallProcess);
            }

            progressBar1.IsIndeterminate = true;

            IntPtr hMenu = GetSystemMenu(new System.Windows.Interop.WindowInteropHelper(this).Handle, false);
            if (hMenu != IntPtr.Zero)
            {
                // Grays out Close, which also disables the title-bar close button, so the window
                // cannot be closed mid-update.
                EnableMenuItem(hMenu, SC_CLOSE, MF_GRAYED);
            }

            // Runs off the UI thread because the process wait below can block for up to 15
            // seconds.
            Task.Run(BeginUpdate);
        }

        private void BeginUpdate()
        {
            if (commandLineArguments.Action == "Restart")
            {
                this.Dispatcher.Invoke(() =>
                {
                    StatusLabel.Content = "Waiting for WelreLio to close...";
                });

                WaitForProcess(commandLineArguments.ProcessId);
                StartWelreLioAndShutDown(commandLineArguments.ApplicationPath);
            }
            else if (commandLineArguments.Action == "Install")
            {
                try
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        StatusLabel.Content = "Waiting for WelreLio to close...";
                    });

                    WaitForProcess(commandLineArguments.ProcessId);

                    this.Dispatcher.Invoke(() =>
                    {
                        StatusLabel.Content = "Starting update...";
                    });

                    string registryKeyName = "SOFTWARE\\WelreLio";
                    FileVersionInfo welreLioFileInfo = FileVersionInfo.GetVersionInfo(Path.Combine(commandLineArguments.InstalledDirectory, "WelreLio.exe"));
                    // Versions above 9 use a suffixed key. Product major 12 gives
                    // SOFTWARE\WelreLio 12. Product major 1 with file major 11 gives
                    // SOFTWARE\WelreLio 11. Otherwise the base name stays.
                    if (welreLioFileInfo.ProductMajorPart > 9)
                    {
                        registryKeyName += " " + welreLioFileInfo.ProductMajorPart.ToString();
                    }
                    else if (welreLioFileInfo.ProductMajorPart == 1 && welreLioFileInfo.FileMajorPart > 9)
                    {
                        registryKeyName += " " + welreLioFileInfo.FileMajorPart.ToString();    
                    }

                    // OpenSubKey returns null when the key is absent; SetValue then throws, and
                    // the catch below reports it and shuts down.
                    var subKey = OpenSubKey(registryKeyName, true);
                    
                    subKey.SetValue("InstallDir", commandLineArguments.InstalledDirectory, RegistryValueKind.String);

                    // The installer is not awaited; completion arrives later as the pipe's "done"
                    // message.
                    LaunchInstaller(commandLineArguments.InstallerPath);

                    this.Dispatcher.Invoke(() =>
                    {
                        StatusLabel.Content = "Updating WelreLio...";
                    });
                }
                catch(Exception ex)
                {
                    MessageBox.Show($"Exception: {ex}", "Alert", MessageBoxButton.OK, MessageBoxImage.Warning);
                    this.Dispatcher.Invoke(() =>
                    {
                        Application.Current.Shutdown();
                    });
                }
            }
        }

		private void CompleteInstallProcess()
        {
            var registryKeyName = "SOFTWARE\\WelreLio";
            // Here the suffix comes from the Version argument instead, so Version 10.x opens
            // SOFTWARE\WelreLio 10; Install therefore needs Version supplied.
            if (commandLineArguments.Version.Major > 9)
            {
                registryKeyName += " " + commandLineArguments.Version.Major.ToString();
            }
            var subKey = OpenSubKey(registryKeyName, false);
            string installDir = (string)subKey.GetValue("InstallDir", "");
            StartWelreLioAndShutDown(Path.Combine(installDir, "WelreLio.exe"));
        }

        private RegistryKey OpenSubKey(string keyName, bool writable)
        {
            // Forces the 64-bit registry view whether this process runs as 32- or 64-bit.
            var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            return hklm.OpenSubKey(keyName, writable);
        }

        private void StartWelreLioAndShutDown(string applicationPath)
        {
            // Hands the quoted path to explorer.exe so the shell opens it; the quotes keep a path
            // with spaces as one argument.
            Process.Start("explorer.exe", "\"" + applicationPath + "\"");

            this.Dispatcher.Invoke(() =>
            {
                progressBar1.Visibility = Visibility.Hidden;

                if (commandLineArguments.Action == "Install")
                {
                    StatusLabel.Content = "Update Complete!";
                }
                else
                {
                    StatusLabel.Content = "Restarting...";
                }
            });

            Thread.Sleep(750);

            this.Dispatcher.Invoke(() =>
            {
                // kill the app
                Application.Current.Shutdown();
            });
        }

        private void WaitForProcess(int processId)
        {
            // Matching the name as well as the id keeps an unrelated process that reuses the id
            // from being waited on or killed.
            var welreLioProcess = Process.GetProcesses().SingleOrDefault(p => p.Id == processId && p.ProcessName.Contains("WelreLio"));
            if (welreLioProcess == null)
            {
                return;
            }

            if (!welreLioProcess.WaitForExit(15000))
            {
                welreLioProcess.Kill();
            }
        }

        private void LaunchInstaller(string installerPath)
        {
            var fileExists = File.Exists(installerPath);
            if (fileExists)
            {
                var info = new ProcessStartInfo();
                info.UseShellExecute = true;
                info.FileName = installerPath;

                var now = DateTime.Now;
                // The log goes beside the installer, named with the local time to the second.
                var logFileName = Path.Combine(Path.GetDirectoryName(installerPath), $"install_{now:yyyyMMdd-HHmmss}.log");

                info.Arguments = $"/quiet /log \"{logFileName}\"";

                var process = new Process();
                process.StartInfo = info;
                var processStarted = process.Start();

                if (!processStarted)
                {
                    MessageBox.Show($"Failed to start installer from {installerPath}", "Alert", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                // With no installer to run, the helper signals its own listener so the install
                // flow still ends in CompleteInstallProcess.
                DeploymentIpc.NotifyHelperDone();
            }
        }
    }
}
