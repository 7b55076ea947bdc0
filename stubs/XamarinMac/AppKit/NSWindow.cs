// Stand-in for Xamarin.Mac's AppKit.NSWindow, NSScreen and NSWindowController. No window server: a window keeps its state
// and raises its notifications when the code's own calls change it; the screen is one display of a fixed size.
// A controller made from a nib name "loads" it by creating the window class registered under that name and an
// object for each [Outlet] property of the controller (the nib files are not part of the tree), then calls WindowDidLoad.
using System;
using System.Collections.Generic;
using System.Reflection;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
	public class NSScreen : NSObject
	{
		public static NSScreen MainScreen { get; } = new NSScreen ();

		public nfloat BackingScaleFactor => 1;
	}

	public class NSWindow : NSResponder
	{
		readonly List<NSWindow> childWindows = new List<NSWindow> ();
		CGRect frame;

		public NSWindow () { }
		protected NSWindow (NativeHandle handle) : base (handle) { }
		public NSWindow (NSCoder coder) : base (coder) { }

		public event EventHandler DidBecomeKey;
		public event EventHandler DidResignKey;
		public event EventHandler WillClose;

		public bool IsVisible { get; set; }
		public bool IsKeyWindow { get; private set; }
		public string Title { get; set; } = string.Empty;
		public NSWindow ParentWindow { get; private set; }
		public NSScreen Screen => NSScreen.MainScreen;
		public nfloat BackingScaleFactor => Screen.BackingScaleFactor;

		public void MakeKeyAndOrderFront (NSObject sender)
		{
			IsVisible = true;
			MakeKeyWindow ();
			NSApplication.Log ("window shown: " + GetType ().FullName + (Title.Length > 0 ? " \"" + Title + "\"" : ""));
		}

		void MakeKeyWindow ()
		{
			if (IsKeyWindow)
				return;
			var previous = NSApplication.SharedApplication?.KeyWindow;
			if (previous != null && previous != this) {
				previous.IsKeyWindow = false;
				previous.DidResignKey?.Invoke (previous, EventArgs.Empty);
			}
			IsKeyWindow = true;
			if (NSApplication.SharedApplication != null)
				NSApplication.SharedApplication.KeyWindow = this;
			DidBecomeKey?.Invoke (this, EventArgs.Empty);
		}

		public void Close ()
		{
			WillClose?.Invoke (this, EventArgs.Empty);
			IsVisible = false;
			ParentWindow?.RemoveChildWindow (this);
		}

		public void RemoveChildWindow (NSWindow childWin)
		{
			childWindows.Remove (childWin);
			childWin.ParentWindow = null;
		}

		public CGPoint ConvertPointFromScreen (CGPoint point) => new CGPoint (point.X - frame.X, point.Y - frame.Y);
		public CGPoint ConvertScreenToBase (CGPoint point) => ConvertPointFromScreen (point);
	}

	public class NSWindowController : NSResponder
	{
		readonly string windowNibName;
		NSWindow window;

		protected NSWindowController (NativeHandle handle) : base (handle) { }
		public NSWindowController (NSCoder coder) : base (coder) { }
		public NSWindowController (string windowNibName) { this.windowNibName = windowNibName; }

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
