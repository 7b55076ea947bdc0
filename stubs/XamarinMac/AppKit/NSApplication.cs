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

		internal static void Log (string message) => Console.WriteLine ("[AppKit] " + message);

		public static void Init ()
		{
			if (shared != null)
				return;
			shared = new NSApplication ();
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
			NSRunLoop.Main.Run ();
			Log ("NSApplication.Main: main loop ended");
			Environment.Exit (0); // NSApplicationMain does not return: Terminate ends the process
		}

		public void Terminate (NSObject sender)
		{
			Log ("Terminate");
			Delegate?.WillTerminate (new NSNotification ("NSApplicationWillTerminateNotification", this));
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

	public class NSApplicationDelegate : NSObject
	{
		public virtual void WillFinishLaunching (NSNotification notification) { }
		public virtual void DidFinishLaunching (NSNotification notification) { }
		public virtual void WillTerminate (NSNotification notification) { }
	}
}
