/*
 * Does the helper's work once its window loads. On a background thread it reads the launch
 * arguments and waits for the given process to exit. It then either reopens the application, or
 * unpacks a zip, replaces the destination folder's contents and opens it. Status text reaches the
 * label through UpdateStatus, which marshals onto the main thread. Every path ends with the helper
 * terminating itself from the main thread. The install steps must run in order: clear the
 * extraction folder, unzip and mark executables, empty the destination, then copy.
 */
using AppKit;
using Foundation;
using System;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Diagnostics;

namespace SyvaFen
{
	public partial class MainWindowController : NSWindowController
	{
		public MainWindowController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Export ("initWithCoder:")]
		public MainWindowController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		public MainWindowController () : base ("MainWindow")
		{
			Initialize ();
		}

		void Initialize ()
		{
		}

		public override void WindowDidLoad ()
		{
			base.WindowDidLoad ();
			ProgressIndicator.StartAnimation (null);
			// The work runs off the main thread so the window and spinner keep updating while it
			// sleeps and polls.
			var thread = new Thread (DoThreadWork);
			thread.Start ();
		}

		void DoThreadWork ()
		{
			var args = CommandLineArguments.Get ();
			if (!args.IsValid) {
				UpdateStatus ("Invalid arguments");
				Thread.Sleep (2000);
				// Termination is dispatched to the main thread because AppKit calls must run
				// there.
				NSApplication.SharedApplication.InvokeOnMainThread (() => NSApplication.SharedApplication.Terminate (this));
				return;
			}


			if (args.Action == "Restart") {
				UpdateStatus ("Waiting for WelreLio to quit");
				WaitForProcessToExit (args.ProcessId);
				UpdateStatus ("Restarting WelreLio");
				var process = new Process ();
				process.StartInfo = new ProcessStartInfo ("open", QuoteArgument (args.ApplicationPath)) { UseShellExecute = false };
				process.Start ();
			}
			else if(args.Action == "Install") {
				var sourceDirectory = Path.GetDirectoryName (args.SourcePath);
				// Extraction must produce this fixed-name app folder beside the zip; if it does
				// not, CopyDirectory throws.
				var expandDirectory = Path.Combine (sourceDirectory, "WelreLio 13.app");

				UpdateStatus ("Waiting for WelreLio to quit");
				WaitForProcessToExit (args.ProcessId);

				UpdateStatus ("Updating WelreLio");
				// ensure there is no pre-existing destination folder
				if (Directory.Exists (expandDirectory)) {
					// ZipFile.ExtractToDirectory throws when a file it would write already exists,
					// so a folder left over from an earlier run is removed first.
					Directory.Delete (expandDirectory, true);
				}
				Unzip (args.SourcePath, sourceDirectory);

				// cleanup whatever is there
				if (Directory.Exists (args.DestinationPath)) {
					// Only the contents are removed, so the destination folder itself stays in
					// place for the copy.
					foreach (var directory in Directory.EnumerateDirectories (args.DestinationPath, "*.*", SearchOption.TopDirectoryOnly)) {
						Directory.Delete (directory, true);
					}
					foreach (var file in Directory.EnumerateFiles (args.DestinationPath, "*.*", SearchOption.TopDirectoryOnly)) {
						File.Delete (file);
					}
				}

				CopyDirectory (expandDirectory, args.DestinationPath, true, true);
				UpdateStatus ("Update Complete");
				Thread.Sleep (1500);

				var process = new Process ();
				process.StartInfo = new ProcessStartInfo ("open", QuoteArgument (args.DestinationPath)) { UseShellExecute = false };
				process.Start ();
			}

			// Both actions reach this pause, which leaves the final status visible before the
			// helper quits.
			Thread.Sleep (1500);
			NSApplication.SharedApplication.InvokeOnMainThread (() => NSApplication.SharedApplication.Terminate (this));
		}

		static string QuoteArgument (string value)
		{
			// Backslashes are escaped before quotes so the added escapes are not doubled. For
			// example, /A/"x" becomes "/A/\"x\"", and null becomes an empty quoted string.
			return "\"" + (value ?? string.Empty).Replace ("\\", "\\\\").Replace ("\"", "\\\"") + "\"";
		}

		static void CopyDirectory (string sourceDirectory, string destinationDirectory, bool copySubDirectories, bool overwrite)
		{
			DirectoryInfo sourceDirectoryInfo = new DirectoryInfo (sourceDirectory);

			// Check the source folder exists
			if (!sourceDirectoryInfo.Exists) {
				throw new DirectoryNotFoundException ("Source directory does not exist or could not be found: " + sourceDirectory);
			}

			// The subfolder list is taken before the destination is created, so the recursion
			// walks only the source's own folders.
			DirectoryInfo[] sourceDirectoryInfoDirectories = sourceDirectoryInfo.GetDirectories ();

			// Create the destination folder
			if (!Directory.Exists (destinationDirectory)) {
				Directory.CreateDirectory (destinationDirectory);
			}

			// Files
			FileInfo[] fileInfos = sourceDirectoryInfo.GetFiles ();
			foreach (FileInfo fileInfo in fileInfos) {
				// Build the destination path
				string temporaryDestinationPath = Path.Combine (destinationDirectory, fileInfo.Name);

				// Copy the file
				fileInfo.CopyTo (temporaryDestinationPath, overwrite);
			}

			// Copy sub folders
			if (copySubDirectories) {
				foreach (DirectoryInfo sourceDirectoryInfoDirectory in sourceDirectoryInfoDirectories) {
					// Build the destination path
					string temporaryDestinationPath = Path.Combine (destinationDirectory, sourceDirectoryInfoDirectory.Name);
					// Copy to sub path
					CopyDirectory (sourceDirectoryInfoDirectory.FullName, temporaryDestinationPath, copySubDirectories, overwrite);
				}
			}
		}

		void UpdateStatus (string message)
		{
			NSApplication.SharedApplication.InvokeOnMainThread (() => {
				// AppKit controls may only be changed on the main thread, so the background worker
				// never sets the label directly.
				StatusLabel.StringValue = message;
			});
		}

		void WaitForProcessToExit (int processId)
		{
			// Polls the whole process list every 500 ms until no process has this id. An id that
			// is already gone returns at once, and the wait has no timeout.
			var welreLioProcess = Process.GetProcesses ().SingleOrDefault(p => p.Id == processId);
			while(welreLioProcess != null) {
				Thread.Sleep (500);
				welreLioProcess = Process.GetProcesses ().SingleOrDefault (p => p.Id == processId);
			}
		}

		void Unzip (string sourcePath, string sourceDirectory)
		{
			ZipFile.ExtractToDirectory (sourcePath, sourceDirectory);
			
			// need to set the execute bit to ensure the application works
			var files = Directory.GetFiles (sourceDirectory, "*", SearchOption.AllDirectories);
			foreach (var file in files) {
				// Only files inside a bundle's Contents/MacOS folder, where its executables live,
				// are marked.
				if (file.Contains ("/Contents/MacOS/")) {
					SetExecuteBit (file);
				}
			}
		}

		const int UNIX_EXECUTE_PERMISSION = (1 << 31);
		void SetExecuteBit(string filePath)
		{
			// The constant is ORed into the existing attributes, so the other attribute flags are
			// kept.
			var attributes = (FileAttributes)((int)File.GetAttributes (filePath) | UNIX_EXECUTE_PERMISSION);
			File.SetAttributes (filePath, attributes);
		}

		public new MainWindow Window {
			get { return (MainWindow)base.Window; }
		}
	}
}
