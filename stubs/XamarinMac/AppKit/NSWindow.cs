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
	[Flags]
	public enum NSWindowStyle : ulong
	{
		FullScreen = 1 << 14,
		FullSizeContentView = 1 << 15,
	}

	public enum NSWindowLevel : long
	{
		ModalPanel = 8,
	}

	public enum NSWindowOrderingMode : long
	{
		Below = -1,
		Above = 1,
	}

	public enum NSWindowDepth
	{
		TwentyfourBitRgb = 0x208,
	}

	public class NSScreen : NSObject
	{
		public static NSScreen MainScreen { get; } = new NSScreen ();

		public CGRect Frame => new CGRect (0, 0, 1920, 1080);
		public nfloat BackingScaleFactor => 1;
	}

	public class NSWindow : NSResponder
	{
		readonly List<NSWindow> childWindows = new List<NSWindow> ();
		NSView contentView;
		CGRect frame;

		public NSWindow () { }
		protected NSWindow (NativeHandle handle) : base (handle) { }
		public NSWindow (NSCoder coder) : base (coder) { }

		public event EventHandler DidResize;
		public event EventHandler DidBecomeKey;
		public event EventHandler DidResignKey;
		public event EventHandler WillClose;

		public bool IsVisible { get; set; }
		public bool IsKeyWindow { get; private set; }
		public bool IsMiniaturized { get; private set; }
		public string Title { get; set; } = string.Empty;
		public NSWindowStyle StyleMask { get; set; }
		public NSWindowLevel Level { get; set; }
		public NSAppearance Appearance { get; set; }
		public NSColor BackgroundColor { get; set; }
		public bool IsOpaque { get; set; } = true;
		public bool HasShadow { get; set; } = true;
		public bool IsMovable { get; set; } = true;
		public bool MovableByWindowBackground { get; set; }
		public bool TitlebarAppearsTransparent { get; set; }
		public bool AcceptsMouseMovedEvents { get; set; }
		public bool ReleasedWhenClosed { get; set; } = true;
		public NSWindowDepth DepthLimit { get; set; }
		public NSWindow ParentWindow { get; private set; }
		public NSScreen Screen => NSScreen.MainScreen;
		public nfloat BackingScaleFactor => Screen.BackingScaleFactor;
		public CGPoint MouseLocationOutsideOfEventStream { get; internal set; }
		public NSResponder FirstResponder { get; private set; }

		public NSView ContentView {
			get => contentView;
			set {
				contentView = value;
				if (value != null) {
					value.window = this;
					value.Frame = new CGRect (CGPoint.Empty, frame.Size);
				}
			}
		}

		public CGRect Frame => frame;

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

		public void Miniaturize (NSObject sender) => IsMiniaturized = true;
		public void Deminiaturize (NSObject sender) => IsMiniaturized = false;
		public void Zoom (NSObject sender) { }
		public void ToggleFullScreen (NSObject sender) => StyleMask ^= NSWindowStyle.FullScreen;

		// Takes the window off the screen without closing it.
		public void OrderOut (NSObject sender) => IsVisible = false;

		// Puts the window in the middle of its screen, a little above the centre as AppKit does (a third of the free height above).
		public void Center ()
		{
			var screen = Screen.Frame;
			frame = new CGRect (screen.X + (screen.Width - frame.Width) / 2, screen.Y + (screen.Height - frame.Height) * 2 / 3, frame.Width, frame.Height);
		}
		public void SelectNextKeyView (NSObject sender) { }
		public void SelectPreviousKeyView (NSObject sender) { }

		public bool MakeFirstResponder (NSResponder aResponder)
		{
			if (FirstResponder != null && FirstResponder != aResponder && !FirstResponder.ResignFirstResponder ())
				return false;
			FirstResponder = aResponder;
			return aResponder == null || aResponder.BecomeFirstResponder ();
		}

		public void AddChildWindow (NSWindow childWin, NSWindowOrderingMode place)
		{
			childWin.ParentWindow?.RemoveChildWindow (childWin);
			childWindows.Add (childWin);
			childWin.ParentWindow = this;
		}

		public void RemoveChildWindow (NSWindow childWin)
		{
			childWindows.Remove (childWin);
			childWin.ParentWindow = null;
		}

		public CGRect ConvertRectToScreen (CGRect aRect) => new CGRect (aRect.X + frame.X, aRect.Y + frame.Y, aRect.Width, aRect.Height);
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
