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
		public NSMenu HelpMenu { get; set; }
		public bool Hidden { get; private set; }

		public void Hide (NSObject sender) => Hidden = true;
		public void UnhideAllApplications (NSObject sender) => Hidden = false;
		public void HideOtherApplications (NSObject sender) { }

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

		public bool SendAction (ObjCRuntime.Selector theAction, NSObject theTarget, NSObject sender)
		{
			var method = theTarget?.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (m => m.GetCustomAttribute<ExportAttribute> ()?.Selector == theAction.Name);
			if (method == null)
				return false;
			method.Invoke (theTarget, method.GetParameters ().Length == 1 ? new object[] { sender } : null);
			return true;
		}

		internal static void Log (string message) => Console.WriteLine ("[AppKit] " + message);

		public static void Init ()
		{
			if (shared != null)
				return;
			shared = new NSApplication ();
			System.Threading.SynchronizationContext.SetSynchronizationContext (new AppKitSynchronizationContext ());
			var program = Assembly.GetEntryAssembly ();
			if (program != null)
				System.Runtime.InteropServices.NativeLibrary.SetDllImportResolver (program, ResolveFramework);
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

		// The program imports host frameworks by their macOS paths; those with a stand-in beside this assembly load from it.
		static IntPtr ResolveFramework (string name, Assembly assembly, System.Runtime.InteropServices.DllImportSearchPath? path)
		{
			if (!name.StartsWith ("/System/Library/Frameworks/", StringComparison.Ordinal))
				return IntPtr.Zero;
			var standIn = System.IO.Path.Combine (AppContext.BaseDirectory, "lib" + System.IO.Path.GetFileName (name) + ".so");
			return System.IO.File.Exists (standIn) ? System.Runtime.InteropServices.NativeLibrary.Load (standIn) : IntPtr.Zero;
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
		public virtual void ScreenParametersChanged (NSNotification notification) { }
		public virtual NSApplicationTerminateReply ApplicationShouldTerminate (NSApplication sender) => NSApplicationTerminateReply.Now;
	}
}
