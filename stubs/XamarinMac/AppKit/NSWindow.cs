// Stand-in for Xamarin.Mac's AppKit.NSWindow and NSWindowController. No window server: a window keeps its state;
// a controller made from a nib name "loads" it by creating the window class registered under that name and an
// object for each [Outlet] property of the controller (the nib files are not part of the tree), then calls WindowDidLoad.
using System;
using System.Reflection;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
	public class NSWindow : NSResponder
	{
		public NSWindow () { }
		protected NSWindow (NativeHandle handle) : base (handle) { }
		public NSWindow (NSCoder coder) : base (coder) { }

		public bool IsVisible { get; private set; }

		public void MakeKeyAndOrderFront (NSObject sender)
		{
			IsVisible = true;
			NSApplication.Log ("window shown: " + GetType ().FullName);
		}
	}

	public class NSWindowController : NSResponder
	{
		readonly string windowNibName;
		NSWindow window;

		public NSWindowController () { }
		protected NSWindowController (NativeHandle handle) : base (handle) { }
		public NSWindowController (NSCoder coder) : base (coder) { }
		public NSWindowController (string windowNibName) { this.windowNibName = windowNibName; }
		public NSWindowController (NSWindow window) { this.window = window; }

		public virtual NSWindow Window {
			get {
				if (window == null && windowNibName != null)
					LoadWindow ();
				return window;
			}
			set { window = value; }
		}

		public virtual void WindowDidLoad () { }

		void LoadWindow ()
		{
			var type = NSApplication.FindRegisteredType (GetType ().Assembly, windowNibName);
			window = type != null ? (NSWindow)Activator.CreateInstance (type, new NSCoder ()) : new NSWindow ();
			foreach (var property in GetType ().GetProperties (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (property.GetCustomAttribute<OutletAttribute> () != null && property.CanWrite && property.GetValue (this) == null)
					property.SetValue (this, Activator.CreateInstance (property.PropertyType));
			}
			NSApplication.Log ("window loaded: " + windowNibName);
			WindowDidLoad ();
		}
	}
}
