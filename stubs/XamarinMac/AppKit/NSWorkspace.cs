// Stand-in for Xamarin.Mac's AppKit.NSWorkspace and NSRunningApplication. They answer from this machine: the running
// application is this process; with no other windowed application here, it is also the frontmost one. Opening files and
// URLs goes through the machine's launcher (xdg-open) where there is one, else it fails and says so.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Foundation;

namespace AppKit
{
	public class NSRunningApplication : NSObject
	{
		public static NSRunningApplication CurrentApplication { get; } = new NSRunningApplication (Environment.ProcessId);

		NSRunningApplication (int pid) { ProcessIdentifier = pid; }

		public int ProcessIdentifier { get; }
		public string BundleIdentifier => NSBundle.MainBundle.BundleIdentifier;
	}

	public class NSWorkspace : NSObject
	{
		public static NSWorkspace SharedWorkspace { get; } = new NSWorkspace ();

		public static NSString DidActivateApplicationNotification { get; } = new NSString ("NSWorkspaceDidActivateApplicationNotification");

		public NSNotificationCenter NotificationCenter { get; } = new NSNotificationCenter ();

		public NSRunningApplication FrontmostApplication => NSRunningApplication.CurrentApplication;
		public NSRunningApplication MenuBarOwningApplication => NSRunningApplication.CurrentApplication;

		public bool OpenFile (string fullPath) => Launch (fullPath);
		public bool OpenFile (string fullPath, string appName) => Launch (fullPath);
		public bool OpenUrl (NSUrl url) => Launch (url.IsFileUrl ? url.Path : url.AbsoluteString);

		public bool SelectFile (string fullPath, string rootFullPath) => Launch (Path.GetDirectoryName (fullPath));

		// No icon service here: every file gets the generic document icon, a blank 32 x 32 image.
		public NSImage IconForFile (string fullPath)
		{
			using (var bitmap = new SkiaSharp.SKBitmap (32, 32))
			using (var image = SkiaSharp.SKImage.FromBitmap (bitmap))
			using (var png = image.Encode (SkiaSharp.SKEncodedImageFormat.Png, 100))
				return new NSImage (NSData.FromArray (png.ToArray ())) { Size = new CoreGraphics.CGSize (32, 32) };
		}

		public void RecycleUrls (NSArray urls, NSWorkspaceUrlHandler completionHandler)
		{
			var trash = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "Trash", "files");
			Directory.CreateDirectory (trash);
			var done = new NSMutableDictionary ();
			NSError error = null;
			foreach (var url in NSArray.FromArray<NSUrl> (urls)) {
				var target = Path.Combine (trash, Path.GetFileName (url.Path));
				try {
					if (Directory.Exists (url.Path))
						Directory.Move (url.Path, target);
					else
						File.Move (url.Path, target, true);
					done [url] = NSUrl.FromFilename (target);
				} catch (Exception) {
					error = new NSError (new NSString ("NSCocoaErrorDomain"), 513);
				}
			}
			completionHandler?.Invoke (done, error);
		}

		static bool Launch (string target)
		{
			try {
				Process.Start (new ProcessStartInfo ("xdg-open") { UseShellExecute = false, ArgumentList = { target } });
				return true;
			} catch (Exception e) {
				NSApplication.Log ("NSWorkspace: cannot open " + target + ": " + e.Message);
				return false;
			}
		}
	}

	public delegate void NSWorkspaceUrlHandler (NSDictionary newUrls, NSError error);
}
