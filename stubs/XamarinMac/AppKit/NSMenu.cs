// Stand-in for Xamarin.Mac's Foundation.NSAppleScript and NSAppleEventDescriptor. AppleScript does not exist here:
// a script reports an error.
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
