// Stand-in for Xamarin.Mac's AppKit.NSClipView, a scroll view's clip view, as the macOS editor views (002) use it:
// its bounds origin is the scrolled position.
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
