// Stand-in for Xamarin.Mac's AppKit.NSMenu, NSMenuItem, NSTextInputContext, NSAppleScript, NSAppleEventManager and
// NSCIImageRep. Menus keep their items; no menu is shown, so PopUpMenu returns without a choice. AppleScript and Apple
// events do not exist here: a script reports an error, and the event handler is kept.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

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


	}

}
