// Stand-in for Xamarin.Mac's AppKit.NSApplication: Init/Main create the shared application, call its delegate's
// WillFinishLaunching and DidFinishLaunching, and run the main loop (Foundation.NSRunLoop.Main) until Terminate.
using System;
using System.Linq;
using System.Reflection;
using Foundation;

namespace AppKit
{
	public class NSApplication : NSResponder
	{
		static NSApplication shared;

		public static NSApplication SharedApplication => shared;

		public NSApplicationDelegate Delegate { get; set; }

		public NSWindow KeyWindow { get; internal set; }

		NSWindow modalWindow;

		public NSWindow ModalWindow => modalWindow;

		// Runs the main loop's queued work until StopModal, as a modal session does.
		public nint RunModalForWindow (NSWindow theWindow)
		{
			var outer = modalWindow;
			modalWindow = theWindow;
			theWindow.MakeKeyAndOrderFront (this);
			NSRunLoop.Main.RunUntil (() => modalWindow != theWindow);
			modalWindow = outer;
			return -1000; // NSModalResponseStop
		}

		public void StopModal () => modalWindow = null;

		internal static void Log (string message) => Console.WriteLine ("[AppKit] " + message);

		public static void Init ()
		{
			if (shared != null)
				return;
			shared = new NSApplication ();
			System.Threading.SynchronizationContext.SetSynchronizationContext (new AppKitSynchronizationContext ());
			Log ("NSApplication.Init: shared application created");
		}

		public static void Main (string[] args)
		{
			Init ();
			var app = shared;
			// The main nib of a Xamarin.Mac app holds the object registered as "AppDelegate" as the application's delegate;
			// no nib is loaded here, so that class is created from the program's assembly.
			if (app.Delegate == null) {
				var type = FindRegisteredType (Assembly.GetEntryAssembly (), "AppDelegate");
				if (type != null)
					app.Delegate = (NSApplicationDelegate)Activator.CreateInstance (type);
			}
			Log ("NSApplication.Main: delegate " + (app.Delegate?.GetType ().FullName ?? "(none)"));
			NSRunLoop.Main.BeginInvoke (() => {
				var notification = new NSNotification ("NSApplicationWillFinishLaunchingNotification", app);
				Log ("WillFinishLaunching");
				app.Delegate?.WillFinishLaunching (notification);
				Log ("DidFinishLaunching");
				app.Delegate?.DidFinishLaunching (new NSNotification ("NSApplicationDidFinishLaunchingNotification", app));
			});
			// No user here to choose Quit: XAMARIN_MAC_QUIT_AFTER_SECONDS asks the application to terminate after that time,
			// through the same Terminate that the Quit menu item calls.
			if (double.TryParse (Environment.GetEnvironmentVariable ("XAMARIN_MAC_QUIT_AFTER_SECONDS"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds)) {
				Log ("NSApplication.Main: Quit after " + seconds + " s");
				NSTimer.CreateScheduledTimer (seconds, false, _ => app.Terminate (app));
			}
			NSRunLoop.Main.Run ();
			Log ("NSApplication.Main: main loop ended");
			Environment.Exit (0); // NSApplicationMain does not return: Terminate ends the process
		}

		public void Terminate (NSObject sender)
		{
			Log ("Terminate");
			if (Delegate != null && Delegate.ApplicationShouldTerminate (this) != NSApplicationTerminateReply.Now) {
				Log ("Terminate: cancelled by the delegate");
				return;
			}
			var willTerminate = new NSNotification ("NSApplicationWillTerminateNotification", this);
			NSNotificationCenter.DefaultCenter.PostNotification (willTerminate);
			Delegate?.WillTerminate (willTerminate);
			NSRunLoop.Main.Stop ();
		}

		internal static Type FindRegisteredType (Assembly assembly, string name)
		{
			if (assembly == null)
				return null;
			Type[] types;
			try { types = assembly.GetTypes (); } catch (ReflectionTypeLoadException e) { types = e.Types.Where (t => t != null).ToArray (); }
			return types.FirstOrDefault (t => t.GetCustomAttribute<RegisterAttribute> (false)?.Name == name);
		}
	}

	public enum NSApplicationTerminateReply : ulong
	{
		Now = 1,
	}

	public class NSApplicationDelegate : NSObject
	{
		public virtual void WillFinishLaunching (NSNotification notification) { }
		public virtual void DidFinishLaunching (NSNotification notification) { }
		public virtual void WillTerminate (NSNotification notification) { }
		public virtual NSApplicationTerminateReply ApplicationShouldTerminate (NSApplication sender) => NSApplicationTerminateReply.Now;
	}
}
