// Stand-in for Xamarin.Mac's AppKit.NSResponder and NSView: the bases of windows and controls; they keep what the code sets.
using Foundation;
using ObjCRuntime;

namespace AppKit
{
	public class NSResponder : NSObject
	{
		public NSResponder () { }
		protected NSResponder (NativeHandle handle) : base (handle) { }
		public NSResponder (NSCoder coder) { }
	}

	public class NSView : NSResponder
	{
		public NSView () { }
		protected NSView (NativeHandle handle) : base (handle) { }
		public NSView (NSCoder coder) : base (coder) { }
	}

	public class NSControl : NSView
	{
		public NSControl () { }
		protected NSControl (NativeHandle handle) : base (handle) { }
		public NSControl (NSCoder coder) : base (coder) { }

		public virtual string StringValue { get; set; } = string.Empty;
	}

	public class NSTextField : NSControl
	{
		string stringValue = string.Empty;

		public NSTextField () { }
		protected NSTextField (NativeHandle handle) : base (handle) { }
		public NSTextField (NSCoder coder) : base (coder) { }

		// Headless: the text a field shows is written to the log.
		public override string StringValue {
			get => stringValue;
			set {
				stringValue = value ?? string.Empty;
				NSApplication.Log ("NSTextField: " + stringValue);
			}
		}
	}

	public class NSProgressIndicator : NSView
	{
		public NSProgressIndicator () { }
		protected NSProgressIndicator (NativeHandle handle) : base (handle) { }
		public NSProgressIndicator (NSCoder coder) : base (coder) { }

		bool animating;

		public void StartAnimation (NSObject sender) => animating = true;
	}
}
