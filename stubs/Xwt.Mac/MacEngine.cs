// Stand-in for Xwt's macOS backend entry points (Xwt.Mac): the engine registered for ToolkitType.XamMac, its application
// object and events, the backends it makes for Xwt widgets and windows (native views and windows of the Xamarin.Mac
// stand-in), and the helpers the front end calls. Xwt's work runs on the host's main loop (NSApplication's), as Xwt.Mac
// dispatches through it. The application object hears the host's termination (NSApplicationWillTerminateNotification)
// and raises Terminating; file-open and reopen requests come from no dock here.
using System;
using System.Runtime.CompilerServices;
using AppKit;
using CoreGraphics;
using Foundation;
using Xwt.Backends;

namespace Xwt.Mac
{
	public class OpenFilesEventArgs : EventArgs
	{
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

	public class MacEngine : ToolkitEngineBackend
	{
		static AppDelegate app;

		public static AppDelegate App => app ?? (app = new AppDelegate ());

		[ModuleInitializer]
		internal static void Register () => Toolkit.RegisterBackend (ToolkitType.XamMac, new MacEngine ());

		MacEngine ()
		{
			new MacDesktopBackend ();
		}

		public override void InvokeAsync (Action action)
		{
			if (NSApplication.SharedApplication != null)
				NSApplication.SharedApplication.BeginInvokeOnMainThread (action);
			else
				base.InvokeAsync (action);
		}

		public override object CreateBackend (object frontend)
		{
			switch (frontend) {
			case TextEntry _: return new TextEntryBackend ();
			case Widget _: return new ViewBackend (new NSView ());
			case WindowFrame _: return new WindowBackend ();
			default: return null;
			}
		}

		public override object GetNativeWidget (Widget w) => (Toolkit.GetBackend (w) as ViewBackend)?.Widget;

		public override object GetNativeWindow (WindowFrame window) => (Toolkit.GetBackend (window) as WindowBackend)?.Window;
	}

	/// <summary>The engine's desktop backend; the host tells it when its screens changed (display or dock changes).</summary>
	public class MacDesktopBackend : DesktopBackend
	{
		internal MacDesktopBackend () { Instance = this; }

		public static MacDesktopBackend Instance { get; private set; }

		public void NotifyScreensChanged () => OnScreensChanged ();
	}

	public class WindowBackend : IWindowBackend
	{
		public static bool SetReleasedWhenClosed { get; set; } = true;

		public NSWindow Window { get; } = new NSWindow { ReleasedWhenClosed = SetReleasedWhenClosed };
	}

	public class ViewBackend : IWidgetBackend
	{
		public static bool UseLayers { get; set; } = true;

		public ViewBackend (NSView widget)
		{
			Widget = widget;
			widget.WantsLayer = UseLayers;
		}

		public NSView Widget { get; }
		public bool MouseDownCanMoveWindow { get; set; }
		public ViewBackend ViewObject => this;
		public NSView View => Widget;
	}

	public class TextEntryBackend : ViewBackend
	{
		public TextEntryBackend () : base (new NSTextField ()) { }

		public new NSTextField Widget => (NSTextField)base.Widget;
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

	public static class KeyboardUtil
	{
		// Maps a key event of AppKit (macOS virtual key codes, characters, modifier flags) to Xwt's.
		public static KeyEventArgs ToXwtKeyEventArgs (NSEvent e)
		{
			var modifiers = ModifierKeys.None;
			if (e.ModifierFlags.HasFlag (NSEventModifierMask.ShiftKeyMask)) modifiers |= ModifierKeys.Shift;
			if (e.ModifierFlags.HasFlag (NSEventModifierMask.ControlKeyMask)) modifiers |= ModifierKeys.Control;
			if (e.ModifierFlags.HasFlag (NSEventModifierMask.AlternateKeyMask)) modifiers |= ModifierKeys.Alt;
			if (e.ModifierFlags.HasFlag (NSEventModifierMask.CommandKeyMask)) modifiers |= ModifierKeys.Command;
			return new KeyEventArgs (ToKey (e), e.KeyCode, modifiers, e.IsARepeat, (long)(e.Timestamp * 1000));
		}

		static Key ToKey (NSEvent e)
		{
			switch (e.KeyCode) {
			case 36: return Key.Return;
			case 48: return Key.Tab;
			case 49: return Key.Space;
			case 51: return Key.BackSpace;
			case 53: return Key.Escape;
			case 114: return Key.Help;
			case 115: return Key.Home;
			case 116: return Key.PageUp;
			case 117: return Key.Delete;
			case 119: return Key.End;
			case 121: return Key.PageDown;
			case 123: return Key.Left;
			case 124: return Key.Right;
			case 125: return Key.Down;
			case 126: return Key.Up;
			case 122: return Key.F1;
			case 120: return Key.F2;
			case 99: return Key.F3;
			case 118: return Key.F4;
			case 96: return Key.F5;
			case 97: return Key.F6;
			case 98: return Key.F7;
			case 100: return Key.F8;
			case 101: return Key.F9;
			case 109: return Key.F10;
			case 103: return Key.F11;
			case 111: return Key.F12;
			}
			var text = e.CharactersIgnoringModifiers;
			return string.IsNullOrEmpty (text) ? 0 : (Key)text [0];
		}
	}
}
