// Stand-in for Xamarin.Mac's AppKit drag-and-drop destination types (NSDragOperation, INSDraggingInfo and the older
// NSDraggingInfo), the text-input client protocol, NSAttributedString, a scroll view's clip view and NSPrintInfo, as the
// macOS editor views (002) use them. No window server: a drag is what the caller builds (the pasteboard it carries, the
// operations its source allows, where it is); a clip view's bounds origin is the scrolled position; nothing prints.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	// A scroll view's clip view: its bounds' origin is the scrolled position of the document.
	public class NSClipView : NSView
	{
		CGPoint boundsOrigin;


		public override CGRect Bounds { get => new CGRect (boundsOrigin, Frame.Size); set { boundsOrigin = value.Location; base.Bounds = value; } }

	}

}
