// Stand-in for Xamarin.Mac's AppKit.NSAlert. Headless: RunModal writes the alert to the log and returns the first button.
using Foundation;

namespace AppKit
{
	public enum NSAlertStyle : ulong
	{
		Informational = 1,
	}

	public class NSAlert : NSObject
	{
		public NSAlertStyle AlertStyle { get; set; }
		public string MessageText { get; set; }
		public string InformativeText { get; set; }

		public nint RunModal ()
		{
			NSApplication.Log ("NSAlert: " + MessageText + ": " + InformativeText);
			return 1000; // NSAlertFirstButtonReturn
		}
	}
}
