// Stand-in for Xamarin.Mac's AppKit.NSMenu, NSMenuItem, NSTextInputContext, NSAppleScript, NSAppleEventManager and
// NSCIImageRep. Menus keep their items; no menu is shown, so PopUpMenu returns without a choice. AppleScript and Apple
// events do not exist here: a script reports an error, and the event handler is kept.
using System;
using System.Collections.Generic;
using CoreGraphics;
using CoreImage;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
	public class NSMenuItem : NSObject
	{
		public NSMenuItem () { }
		public NSMenuItem (string title, EventHandler handler) { Title = title; Activated += handler; }

		public static NSMenuItem SeparatorItem => new NSMenuItem { IsSeparatorItem = true };

		public event EventHandler Activated;

		public string Title { get; set; }
		public bool IsSeparatorItem { get; private set; }
		public Selector Action { get; set; }
	}

	public class NSMenu : NSObject
	{
		readonly List<NSMenuItem> items = new List<NSMenuItem> ();

		public NSMenu () { }

		public void AddItem (NSMenuItem newItem) => items.Add (newItem);

		public bool PopUpMenu (NSMenuItem item, CGPoint location, NSView view) => false;
	}

	public class NSTextInputContext : NSObject
	{
		public static NSString KeyboardSelectionDidChangeNotification { get; } = new NSString ("NSTextInputContextKeyboardSelectionDidChangeNotification");

		// No input method composes text here: no event is consumed.
		public bool HandleEvent (NSEvent theEvent) => false;

		// The input source this machine's session uses, as macOS names its input sources.
		public string SelectedKeyboardInputSource => "com.apple.keylayout." + (Environment.GetEnvironmentVariable ("XKB_DEFAULT_LAYOUT") ?? "US");
	}

	public class NSCIImageRep : NSObject
	{
		public NSCIImageRep (CIImage image) { CIImage = image; }
		public CIImage CIImage { get; }
		public CGImage CGImage => CIImage?.ToCGImage ();
	}
}

namespace Foundation
{
	public class NSAppleScript : NSObject
	{
		public NSAppleScript (string source) { Source = source; }
		public string Source { get; }

		public NSAppleEventDescriptor ExecuteAndReturnError (out NSDictionary errorInfo)
		{
			errorInfo = new NSDictionary (new NSString ("NSAppleScriptErrorMessage"), new NSString ("AppleScript is not available on this machine"));
			AppKit.NSApplication.Log ("NSAppleScript: not run (no AppleScript here)");
			return null;
		}
	}

	public class NSAppleEventDescriptor : NSObject
	{
		readonly List<NSAppleEventDescriptor> items = new List<NSAppleEventDescriptor> ();

		public string StringValue { get; }
		public nint NumberOfItems => items.Count;
		public NSAppleEventDescriptor DescriptorAtIndex (nint index) => index >= 1 && index <= items.Count ? items [(int)index - 1] : null;
	}

	public enum AEEventClass : uint
	{
		Internet = 0x4755524c, // 'GURL'
	}

	public enum AEEventID : uint
	{
		GetUrl = 0x4755524c, // 'GURL'
	}

	public class NSAppleEventManager : NSObject
	{
		readonly Dictionary<(AEEventClass, AEEventID), (NSObject Target, Selector Selector)> handlers = new Dictionary<(AEEventClass, AEEventID), (NSObject, Selector)> ();

		public static NSAppleEventManager SharedAppleEventManager { get; } = new NSAppleEventManager ();

		public void SetEventHandler (NSObject handler, Selector handleEventSelector, AEEventClass eventClass, AEEventID eventID)
		{
			handlers [(eventClass, eventID)] = (handler, handleEventSelector);
		}
	}
}
