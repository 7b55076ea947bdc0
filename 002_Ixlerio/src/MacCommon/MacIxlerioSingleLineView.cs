/*
 * Builds a one-line Ixlerio sheet inside a plain scroll view with auto-hiding scrollers. No mouse
 * forwarding is set up here. Resizing updates the sheet and the tracking rect, as in the scrolling
 * view.
 */
using System;
using AppKit;
using CoreGraphics;
using CalsaVia;
using ObjCRuntime;
using SkiaCommon;
using System.ComponentModel;
using Foundation;
using Ixlerio.Interfaces;
using IxlerioKeyboardDevice;
using Sys;

namespace Ixlerio.MacCommon
{
	[Register("IxlerioSingleLineView")]
	[DesignTimeVisible(true)]
	public class MacIxlerioSingleLineView : NSView
	{
		public MacIxlerioSingleLineView(IntPtr handle) : base(handle) { }

		nint trackingArea;
		NSScrollView scrollView;
		public MacIxlerioSheet Sheet { get; private set; }
		public MacIxlerioSingleLineView(IIxlerio ixlerio)
		{
			Setup(ixlerio);
		}

		public void Setup(IIxlerio ixlerio)
		{
			if (Sheet != null)
			{
				// Calling Setup again after a sheet exists throws.
				throw new Exception("");
			}

			Sheet = new MacIxlerioSheet(ixlerio, Bounds) { AutoresizingMask = NSViewResizingMask.WidthSizable };
			scrollView = new NSScrollView(Bounds) { AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.WidthSizable, AutohidesScrollers = true };
			AddSubview(scrollView);
			scrollView.DocumentView = Sheet;     
			Sheet.Load();
			// The bottom margin is set after Load, so it applies to the loaded sheet.
			Sheet.Margins.iBottom = 94;
			trackingArea = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
		}

		public override void MouseExited(NSEvent theEvent)
		{
			NSCursor.ArrowCursor.Set();
		}

		public override void SetFrameSize(CoreGraphics.CGSize newSize)
		{
			base.SetFrameSize(newSize);
			Sheet.Resize(newSize);
			RemoveTrackingRect(trackingArea);
			// The tracking rect is rebuilt on every size change, so the cursor reset in
			// MouseExited uses the current bounds.
			trackingArea = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
		}
	}   
}
