// Stand-in for Xamarin.Mac's AppKit.NSResponder, NSView and basic controls. No window server: views keep the frame,
// subviews and settings the code gives them; the event methods are the overridable hooks the code implements.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
	[Flags]
	public enum NSViewResizingMask : ulong
	{
		WidthSizable = 2,
		HeightSizable = 16,
	}

	public class NSResponder : NSObject
	{
		public NSResponder () { }
		protected NSResponder (NativeHandle handle) : base (handle) { }
		public NSResponder (NSCoder coder) { }

		public virtual bool AcceptsFirstResponder () => false;
		public virtual void MouseDown (NSEvent theEvent) { }
		public virtual void MouseUp (NSEvent theEvent) { }
		public virtual void MouseDragged (NSEvent theEvent) { }
		public virtual void MouseMoved (NSEvent theEvent) { }
		public virtual void RightMouseDown (NSEvent theEvent) { }
		public virtual void RightMouseUp (NSEvent theEvent) { }
		public virtual void RightMouseDragged (NSEvent theEvent) { }
		public virtual void ScrollWheel (NSEvent theEvent) { }
		public virtual void MagnifyWithEvent (NSEvent theEvent) { }
		public virtual void PressureChange (NSEvent theEvent) { }
	}

	public class NSView : NSResponder
	{
		readonly List<NSView> subviews = new List<NSView> ();
		CGRect frame;

		public NSView () { }
		public NSView (CGRect frameRect) { frame = frameRect; }

		public virtual CGRect Frame {
			get => frame;
			set {
				frame = value;
				SetFrameSize (value.Size);
			}
		}

		public virtual CGRect Bounds { get => new CGRect (CGPoint.Empty, frame.Size); set => frame.Size = value.Size; }
		public NSView Superview { get; private set; }
		public virtual NSWindow Window => Superview?.Window ?? window;
		internal NSWindow window;
		public NSViewResizingMask AutoresizingMask { get; set; }
		public bool Hidden { get; set; }
		bool wantsLayer;
		public bool WantsLayer { get => wantsLayer; set { wantsLayer = value; if (value && Layer == null) Layer = new CoreAnimation.CALayer { Frame = frame }; } }
		public CoreAnimation.CALayer Layer { get; set; }
		public bool NeedsDisplay { get; set; }
		public virtual bool IsFlipped => false;

		public virtual void SetFrameSize (CGSize newSize) => frame.Size = newSize;
		public void SetBoundsSize (CGSize newSize) => Bounds = new CGRect (Bounds.Location, newSize);
		public virtual void DrawRect (CGRect dirtyRect) { }
		public virtual void UpdateTrackingAreas () { }
		public virtual void DidChangeBackingProperties () { }
		public virtual bool AcceptsFirstMouse (NSEvent theEvent) => false;
		public virtual bool MouseDownCanMoveWindow => false;

		public virtual void AddSubview (NSView aView)
		{
			aView.RemoveFromSuperview ();
			subviews.Add (aView);
			aView.Superview = this;
		}

		public void RemoveFromSuperview ()
		{
			Superview?.subviews.Remove (this);
			Superview = null;
		}

		public CGPoint ConvertPointFromView (CGPoint aPoint, NSView aView) => Offset (aPoint, aView, -1);

		// Window coordinates are the sum of the frames' origins up to the window's content.
		CGPoint Offset (CGPoint point, NSView other, int sign)
		{
			CGPoint mine = OriginInWindow (this), theirs = OriginInWindow (other);
			return new CGPoint (point.X + sign * (mine.X - theirs.X), point.Y + sign * (mine.Y - theirs.Y));
		}

		static CGPoint OriginInWindow (NSView view)
		{
			nfloat x = 0, y = 0;
			for (var v = view; v != null; v = v.Superview) {
				x += v.frame.X;
				y += v.frame.Y;
			}
			return new CGPoint (x, y);
		}

		readonly List<NSTrackingArea> trackingAreas = new List<NSTrackingArea> ();
		public void AddTrackingArea (NSTrackingArea area) => trackingAreas.Add (area);
		public void RemoveTrackingArea (NSTrackingArea area) => trackingAreas.Remove (area);
	}

	[Flags]
	public enum NSTrackingAreaOptions : ulong
	{
		MouseMoved = 0x02,
		ActiveInActiveApp = 0x40,
	}

	public class NSTrackingArea : NSObject
	{
		public NSTrackingArea (CGRect rect, NSTrackingAreaOptions options, NSObject owner, NSDictionary userInfo)
		{
			Rect = rect;
			Options = options;
		}

		public CGRect Rect { get; }
		public NSTrackingAreaOptions Options { get; }
	}

	public class NSControl : NSView
	{
		public virtual string StringValue { get; set; } = string.Empty;
	}

	public class NSTextField : NSControl
	{
		string stringValue = string.Empty;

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
		bool animating;

		public void StartAnimation (NSObject sender) => animating = true;
	}

	public enum NSScrollerStyle : long
	{
		Overlay = 1,
	}

	public class NSScrollView : NSView
	{
		public NSScrollView (CGRect frameRect) : base (frameRect) { }

		public NSScrollerStyle ScrollerStyle { get; set; }

		// The clip view the document view is scrolled in (the scroll view's own area).
		NSClipView contentView;

		public override void SetFrameSize (CGSize newSize)
		{
			base.SetFrameSize (newSize);
			contentView?.SetFrameSize (newSize);
		}
	}

	public class NSViewController : NSResponder
	{
		protected NSViewController (NativeHandle handle) : base (handle) { }
	}
}
