// Stand-in for Xwt's macOS backend entry points (Xwt.Mac): the engine's application object and its events, the backend
// settings the front end sets, and the view helpers it calls. The application object hears the host's termination
// (NSApplicationWillTerminateNotification) and raises Terminating; files and reopen requests come from no dock here.
using System;
using AppKit;
using CoreGraphics;
using Foundation;

namespace Xwt.Mac
{
	public class OpenFilesEventArgs : EventArgs
	{
		public OpenFilesEventArgs (string[] filenames) { Filenames = filenames; }
		public string[] Filenames { get; }
	}

	public class TerminationEventArgs : EventArgs
	{
		public NSApplicationTerminateReply Reply { get; set; } = NSApplicationTerminateReply.Now;
	}

	public class HandleReopenEventArgs : EventArgs
	{
	}

	public class AppDelegate : NSApplicationDelegate
	{
		internal AppDelegate ()
		{
			NSNotificationCenter.DefaultCenter.AddObserver (new NSString ("NSApplicationWillTerminateNotification"), n => {
				var args = new TerminationEventArgs ();
				Terminating?.Invoke (this, args);
			});
		}

		public event EventHandler<OpenFilesEventArgs> OpenFilesRequest;
		public event EventHandler<TerminationEventArgs> Terminating;
		public event EventHandler<HandleReopenEventArgs> HandleReopen;
	}

	public static class MacEngine
	{
		static AppDelegate app;

		public static AppDelegate App => app ?? (app = new AppDelegate ());
	}

	public class WindowBackend
	{
		public static bool SetReleasedWhenClosed { get; set; } = true;
	}

	public class ViewBackend
	{
		public static bool UseLayers { get; set; } = true;
	}

	public static class Util
	{
		public static nfloat WidgetX (this NSView v) => v.Frame.X;
		public static nfloat WidgetY (this NSView v) => v.Frame.Y;
	}

	public class CustomAlignedContainer : NSView
	{
		public NSView Child { get; set; }
	}
}
