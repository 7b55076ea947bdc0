/*
 * Builds a scrolling Ixlerio sheet view inside a scroll content view that has a fixed vertical
 * scroller. Mouse events from that content view are sent on to the sheet. Resizing passes the new
 * size to the sheet and rebuilds the tracking rect. Pinch gestures are reported as a zoom factor.
 */
using System;
using AppKit;
using CoreGraphics;
using CalsaVia;
using ObjCRuntime;
using SkiaCommon;
using SkiaSharp;
using SkiaSharp.Views.Mac;
using IIxlerioCommon;
using System.ComponentModel;
using Foundation;
using Ixlerio.Interfaces;
using IxlerioKeyboardDevice;
using Sys;

namespace Ixlerio.MacCommon
{
	[Register("IxlerioScrollView")]
	[DesignTimeVisible(true)]
	public class MacIxlerioScrollView : NSView
	{
		/// <summary>
		/// This constructor does not call Setup, so Sheet stays null until Setup runs.
		/// </summary>
		public MacIxlerioScrollView(IntPtr handle) : base(handle) { }

		nint trackingArea;
		MacIxlerioScrollContentView scrollView;

		public MacIxlerioSheet Sheet { get; private set; }

		public MacIxlerioScrollView(IIxlerio ixlerio)
		{
			Setup(ixlerio);
		}

		public void Setup(IIxlerio ixlerio)
		{
			// Setup can succeed only once per instance; a second call throws.
			if (this.Sheet != null)
			{
				throw new Exception(@"?%x[3Ç");
			}

			Sheet = new MacIxlerioSheet(ixlerio, Bounds) { AutoresizingMask = NSViewResizingMask.WidthSizable };
			scrollView = new MacIxlerioScrollContentView(Bounds) { AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.WidthSizable, HasVerticalScroller = true, AutohidesScrollers = false };
			// Down, up and drag events reach the sheet only through these handlers.
			scrollView.MouseDownReceived += delegate(object sender, MacIxlerioMouseEventArgs e) {
				Sheet.MouseDown(e.Event);
			};
			scrollView.MouseUpReceived += delegate(object sender, MacIxlerioMouseEventArgs e) {
				Sheet.MouseUp(e.Event);
			};
			scrollView.MouseDraggedReceived += delegate(object sender, MacIxlerioMouseEventArgs e) {
				Sheet.MouseDragged(e.Event);
			};
			AddSubview(scrollView);
			scrollView.DocumentView = Sheet;
			// Load runs after the sheet becomes the document view.
			Sheet.Load();
			trackingArea = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
		}

		public event EventHandler<IxlerioMacViewMagnificationEvent> MagnificationCompleted;
		public override void MagnifyWithEvent(NSEvent theEvent)
		{
			base.MagnifyWithEvent(theEvent);
			var s = (float)theEvent.Magnification;
			// A magnification of 0.1 is reported as a factor of 1.1, and -0.1 as 0.9.
			MagnificationCompleted?.Invoke(this, new IxlerioMacViewMagnificationEvent(1 + s));
		}

		public override void MouseExited(NSEvent theEvent)
		{
			NSCursor.ArrowCursor.Set();
		}

		public override void SetFrameSize(CoreGraphics.CGSize newSize)
		{
			base.SetFrameSize(newSize);
			Sheet.Resize(newSize);
			// The old tracking rect is removed so that MouseExited follows the new bounds.
			RemoveTrackingRect(trackingArea);
			trackingArea = AddTrackingRect(Bounds, this, IntPtr.Zero, false);
		}		
	}
}
