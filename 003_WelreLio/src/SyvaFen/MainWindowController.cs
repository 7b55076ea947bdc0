/*
 * Runs the helper's single job on a background thread while the window shows an animated progress
 * bar and a status line. After the window loads, the worker reads the arguments and waits for the
 * given process ID to disappear. It then either reopens an application or refills a destination
 * directory from a freshly extracted zip. UI changes are marshalled to the main thread, and the
 * worker finishes by asking the application to terminate.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO.Compression;

using Foundation;
using AppKit;

namespace SyvaFen
{
	[Register ("MainWindowController")]
	public class MainWindowController : NSWindowController
	{
		const string RestartAction = "Restart";
		const string InstallAction = "Install";

		#region Computed Properties
		[Outlet]
		NSProgressIndicator ProgressIndicator { get; set; }

		[Outlet]
		NSTextField StatusLabel { get; set; }
		#endregion

		void ReleaseDesignerOutlets ()
		{
			if (StatusLabel != null) {
				StatusLabel.Dispose ();
				StatusLabel = null;
			}

			if (ProgressIndicator != null) {
				ProgressIndicator.Dispose ();
				ProgressIndicator = null;
			}
		}

		#region Constructors

		// Called when created from unmanaged code
		public MainWindowController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public MainWindowController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		/// <summary>
		/// Loads the window from the nib named MainWindow; AppDelegate uses this constructor.
		/// </summary>
		public MainWindowController () : base ("MainWindow")
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}
		#endregion

		/// <summary>
		/// The work runs on its own thread because it sleeps and blocks, which would freeze the
		/// main run loop and the spinner.
		/// </summary>
		public override void WindowDidLoad ()
		{
			base.WindowDidLoad ();

			ProgressIndicator.StartAnimation (null);

			var workThread = new Thread (DoThreadWork);
			workThread.Start ();
		}

		private void DoThreadWork ()
		{
			var args = CommandLineArguments.Get ();
			// Bad arguments show an alert and quit without touching any process or files.
			if (!args.IsValid) {
				ShowAlert ("Error", "The helper app has been started with invalid arguments");

				NSApplication.SharedApplication.InvokeOnMainThread (() => {
					NSApplication.SharedApplication.Terminate (this);
				});
				return;
			}

			if (args.Action == RestartAction) {
				UpdateStatus ("Waiting for WelreLio to quit");

				WaitForProcessToExit (args.ProcessId);

				UpdateStatus ("Restarting WelreLio");

				// open is run directly, not through a shell, so the path is passed as one argument
				// even if it has spaces.
				Process.Start (new ProcessStartInfo ("open") { UseShellExecute = false, ArgumentList = { args.ApplicationPath } });
			}
			else if (args.Action == InstallAction) {		
				try {
					// The zip is extracted beside itself, and its contents are expected in a
					// folder named WelreLio 14.app there; if that folder is absent, CopyDirectory
					// throws and the catch below reports it.
					string sourceDirectory = Path.GetDirectoryName(args.SourcePath);
					string tempDirectory = Path.Combine (sourceDirectory, "WelreLio 14.app");

					UpdateStatus ("Waiting for WelreLio to quit");

					WaitForProcessToExit (args.ProcessId);

					UpdateStatus ("Updating WelreLio");

					// Clean up any previously extracted zip at tempDirectory
					if (Directory.Exists (tempDirectory))
						Directory.Delete (tempDirectory, true);

					Unzip (args.SourcePath, sourceDirectory);

					// Only the destination's contents are removed, not the folder itself, so it is
					// emptied and then refilled by the copy.
					if (Directory.Exists (args.DestinationPath)) {
						var localDirectories = Directory.EnumerateDirectories (args.DestinationPath, "*.*", SearchOption.TopDirectoryOnly);
						foreach (var localDirectory in localDirectories) {
							Directory.Delete (localDirectory, true);
						}

						var localFiles = Directory.EnumerateFiles (args.DestinationPath, "*.*", SearchOption.TopDirectoryOnly);
						foreach (var localFile in localFiles) {
							File.Delete (localFile);
						}
					}

					// Now, copy what we extracted to the ultimate WelreLio directory
					CopyDirectory (tempDirectory, args.DestinationPath, true, true);

					UpdateStatus ("Update Complete");

					Thread.Sleep (1500);

					Process.Start (new ProcessStartInfo ("open") { UseShellExecute = false, ArgumentList = { args.DestinationPath } });
				} catch (Exception ex) {
					ShowAlert ("Error Updating", $"An error occurred: {ex}");
				}
			}

			Thread.Sleep (1500);

			NSApplication.SharedApplication.InvokeOnMainThread (() => {
				NSApplication.SharedApplication.Terminate (this);
			});
		}

		/// <summary>
		/// Copies files first, then recurses into subdirectories: src/a.txt and
		/// src/Contents/Info.plist become dest/a.txt and dest/Contents/Info.plist, creating dest
		/// and dest/Contents as needed.
		/// </summary>
		static void CopyDirectory (string sourceDirectory, string destinationDirectory, bool copySubDirectories, bool overwrite)
		{
			var sourceDirectoryInfo = new DirectoryInfo (sourceDirectory);

			if (!sourceDirectoryInfo.Exists) {
				throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirectory);
			}

			DirectoryInfo[] sourceSubDirectories = sourceDirectoryInfo.GetDirectories();

			if (!Directory.Exists (destinationDirectory)) {
				Directory.CreateDirectory (destinationDirectory);
			}

			FileInfo[] files = sourceDirectoryInfo.GetFiles ();
			foreach (FileInfo file in files) {
				string temporaryPath = Path.Combine (destinationDirectory, file.Name);
				file.CopyTo (temporaryPath, overwrite);
			}

			if (copySubDirectories) {
				foreach (DirectoryInfo subDirectory in sourceSubDirectories) {
					string temporaryPath = Path.Combine (destinationDirectory, subDirectory.Name);
					CopyDirectory (subDirectory.FullName, temporaryPath, copySubDirectories, overwrite);
				}
			}
		}

		private void UpdateStatus (string message)
		{
			NSApplication.SharedApplication.InvokeOnMainThread (() => StatusLabel.StringValue = message);
		}

		private void WaitForProcessToExit (int processId)
		{
			// Polls the process list every 500 ms until no process has this ID; if none matches at
			// the first check, it returns at once.
			var currentProcess = Process.GetProcesses ().SingleOrDefault (p => p.Id == processId);
			while (currentProcess != null) {
				Thread.Sleep (500);
				currentProcess = Process.GetProcesses ().SingleOrDefault (p => p.Id == processId);
			}
		}

		private void Unzip (string sourcePath, string sourceDirectory)
		{
			ZipFile.ExtractToDirectory (sourcePath, sourceDirectory);

			// Scans everything under the directory, not only what was just extracted, and marks
			// files in any Contents/MacOS folder executable so bundle binaries can launch.
			var files = Directory.GetFiles (sourceDirectory, "*", SearchOption.AllDirectories);
			foreach (var file in files)
			{
				if (file.Contains ("/Contents/MacOS/"))
					SetExecuteBit (file);
			}
		}

		private void SetExecuteBit (string filePath)
		{
			// Waits for chmod to finish, so the bit is set before the next file or the copy step.
			var process = new Process {
				StartInfo = new ProcessStartInfo {
					FileName = "/bin/chmod",
					ArgumentList = { "+x", filePath },
					RedirectStandardOutput = true,
					UseShellExecute = false,
					CreateNoWindow = true
				}
			};
			process.Start ();
			process.WaitForExit ();
		}

		private void ShowAlert (string title, string message)
		{
			// InvokeOnMainThread waits for the block, so the worker stays paused until the user
			// dismisses the modal alert.
			NSApplication.SharedApplication.InvokeOnMainThread (() => {
				var alert = new NSAlert () {
					AlertStyle = NSAlertStyle.Informational,
					MessageText = title,
					InformativeText = message
				};
				alert.RunModal ();
			});
		}

		/// <summary>
		/// Hides the base Window with the MainWindow type; the cast assumes the nib's window is a
		/// MainWindow.
		/// </summary>
		public new MainWindow Window {
			get { return (MainWindow)base.Window; }
		}
	}
}
