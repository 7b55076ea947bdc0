// Stand-in for Xamarin.Mac's AppKit drag-and-drop destination types (NSDragOperation, INSDraggingInfo), the text-input
// client protocol, NSAttributedString, a scroll view's clip view and NSPrintInfo, as the macOS editor views (002) use
// them. No window server: a clip view's bounds origin is the scrolled position; nothing prints.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Flags]
	public enum NSDragOperation : ulong
	{
		None = 0,
		Copy = 1,
		Link = 2,
		Move = 16,
	}

	public interface INSDraggingInfo
	{
		NSDragOperation DraggingSourceOperationMask { get; }
		NSPasteboard DraggingPasteboard { get; }
		CGPoint DraggingLocation { get; }
	}

	// The text-input protocol: the views implement its methods under their [Export] selectors; nothing here calls them.
	public interface INSTextInputClient
	{
	}
}

namespace Foundation
{
	// A string with attributes; the views read only its text.
	public class NSAttributedString : NSObject
	{
		public NSAttributedString (string str) { Value = str ?? string.Empty; }

		public string Value { get; }

		public override string ToString () => Value;
	}
}

namespace AppKit
{
	// A scroll view's clip view: its bounds' origin is the scrolled position of the document.
	public class NSClipView : NSView
	{
		CGPoint boundsOrigin;

		public NSClipView (CGRect frameRect) : base (frameRect) { }

		public override CGRect Bounds { get => new CGRect (boundsOrigin, Frame.Size); set { boundsOrigin = value.Location; base.Bounds = value; } }

		public void SetBoundsOrigin (CGPoint newOrigin) => boundsOrigin = newOrigin;
	}

	// Printing settings; there is no printer here.
	public class NSPrintInfo : NSObject
	{
	}
}
