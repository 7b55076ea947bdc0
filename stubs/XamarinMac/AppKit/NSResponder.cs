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
		public virtual bool BecomeFirstResponder () => true;
		public virtual bool ResignFirstResponder () => true;
		public virtual void MouseDown (NSEvent theEvent) { }
		public virtual void MouseUp (NSEvent theEvent) { }
		public virtual void MouseDragged (NSEvent theEvent) { }
		public virtual void MouseMoved (NSEvent theEvent) { }
		public virtual void MouseExited (NSEvent theEvent) { }
		public virtual void RightMouseDown (NSEvent theEvent) { }
		public virtual void RightMouseUp (NSEvent theEvent) { }
		public virtual void RightMouseDragged (NSEvent theEvent) { }
		public virtual void ScrollWheel (NSEvent theEvent) { }
		public virtual void MagnifyWithEvent (NSEvent theEvent) { }
		public virtual void PressureChange (NSEvent theEvent) { }
		public virtual void KeyDown (NSEvent theEvent) { }
		public virtual void FlagsChanged (NSEvent theEvent) { }
	}

	public class NSView : NSResponder
	{
		readonly List<NSView> subviews = new List<NSView> ();
		CGRect frame;

		public NSView () { }
		public NSView (CGRect frameRect) { frame = frameRect; }
		protected NSView (NativeHandle handle) : base (handle) { }

		public static NSString FrameChangedNotification => new NSString ("NSViewFrameDidChangeNotification");
		public static NSString BoundsChangedNotification => new NSString ("NSViewBoundsDidChangeNotification");

		public virtual CGRect Frame {
			get => frame;
			set {
				frame = value;
				SetFrameSize (value.Size);
			}
		}

		public virtual CGRect Bounds { get => new CGRect (CGPoint.Empty, frame.Size); set => frame.Size = value.Size; }
		public NSView Superview { get; private set; }
		public NSView[] Subviews => subviews.ToArray ();
		public virtual NSWindow Window => Superview?.Window ?? window;
		internal NSWindow window;
		public NSViewResizingMask AutoresizingMask { get; set; }
		public bool Hidden { get; set; }
		bool wantsLayer;
		public bool WantsLayer { get => wantsLayer; set { wantsLayer = value; if (value && Layer == null) Layer = new CoreAnimation.CALayer { Frame = frame }; } }
		public CoreAnimation.CALayer Layer { get; set; }
		public bool NeedsDisplay { get; set; }
		public bool PostsFrameChangedNotifications { get; set; }
		public bool PostsBoundsChangedNotifications { get; set; }
		public virtual bool IsFlipped => false;
		public NSView NextKeyView { get; set; }
		public bool AutoresizesSubviews { get; set; } = true;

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

		public void SetNeedsDisplayInRect (CGRect invalidRect) => NeedsDisplay = true;

		public CGPoint ConvertPointFromView (CGPoint aPoint, NSView aView) => Offset (aPoint, aView, -1);
		public CGRect ConvertRectToView (CGRect aRect, NSView aView) => new CGRect (Offset (aRect.Location, aView, 1), aRect.Size);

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
		public NSTrackingArea[] TrackingAreas () => trackingAreas.ToArray ();
		public void AddTrackingArea (NSTrackingArea area) => trackingAreas.Add (area);
		public void RemoveTrackingArea (NSTrackingArea area) => trackingAreas.Remove (area);

		int lastTrackingTag;
		public nint AddTrackingRect (CGRect aRect, NSObject anObject, IntPtr data, bool assumeInside) => ++lastTrackingTag;
		public void RemoveTrackingRect (nint tag) { }

		// Drag destination: the types the view accepts, and the hooks a drag calls (none by itself here).
		public string[] RegisteredDragTypes { get; private set; } = new string[0];
		// The input context of a text-input client. No input method runs here, so it consumes no event.
		NSTextInputContext inputContext;
		public NSTextInputContext InputContext => this is INSTextInputClient ? inputContext ??= new NSTextInputContext () : null;

		// The part of the bounds not clipped by an enclosing clip view (views are not clipped otherwise here).
		public CGRect VisibleRect ()
		{
			CGRect visible = Bounds;
			for (var v = Superview; v != null; v = v.Superview) {
				if (!(v is NSClipView clip))
					continue;
				CGRect clipRect = clip.Bounds;
				CGPoint origin = ConvertPointFromView (clipRect.Location, clip);
				nfloat left = (nfloat)Math.Max (visible.X, origin.X), top = (nfloat)Math.Max (visible.Y, origin.Y);
				nfloat right = (nfloat)Math.Min (visible.Right, origin.X + clipRect.Width), bottom = (nfloat)Math.Min (visible.Bottom, origin.Y + clipRect.Height);
				visible = right > left && bottom > top ? new CGRect (left, top, right - left, bottom - top) : new CGRect (left, top, 0, 0);
			}
			return visible;
		}

		// Scrolls the nearest enclosing clip view by the least amount that shows the rectangle; false when nothing moved.
		public bool ScrollRectToVisible (CGRect rect)
		{
			for (var v = Superview; v != null; v = v.Superview) {
				if (!(v is NSClipView clip))
					continue;
				CGRect target = new CGRect (ConvertRectToView (rect, clip).Location, rect.Size);
				CGRect shown = clip.Bounds;
				nfloat x = shown.X, y = shown.Y;
				if (target.X < x) x = target.X; else if (target.Right > shown.Right) x = target.Right - shown.Width;
				if (target.Y < y) y = target.Y; else if (target.Bottom > shown.Bottom) y = target.Bottom - shown.Height;
				if (x == shown.X && y == shown.Y)
					return false;
				clip.SetBoundsOrigin (new CGPoint (x, y));
				return true;
			}
			return false;
		}

		public void RegisterForDraggedTypes (string[] newTypes) => RegisteredDragTypes = newTypes ?? new string[0];
		public virtual NSDragOperation DraggingEntered (INSDraggingInfo sender) => NSDragOperation.None;
		public virtual NSDragOperation DraggingUpdated (INSDraggingInfo sender) => NSDragOperation.None;
		public virtual void DraggingExited (INSDraggingInfo sender) { }
		public virtual void DraggingEnded (INSDraggingInfo sender) { }
		public virtual bool PerformDragOperation (INSDraggingInfo sender) => false;
	}

	[Flags]
	public enum NSTrackingAreaOptions : ulong
	{
		MouseEnteredAndExited = 0x01,
		MouseMoved = 0x02,
		ActiveInActiveApp = 0x40,
		ActiveAlways = 0x80,
		InVisibleRect = 0x200,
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
		public NSControl () { }

		public virtual string StringValue { get; set; } = string.Empty;
	}

	public class NSCell : NSObject
	{
		NSTextView fieldEditor;

		// The field editor a cell edits its text in, one per cell here.
		public NSTextView FieldEditorForView (NSView view) => fieldEditor ?? (fieldEditor = new NSTextView ());
	}

	public class NSTextFieldCell : NSCell
	{
	}

	public class NSText : NSView
	{
	}

	public class NSTextView : NSText
	{
		public NSColor InsertionPointColor { get; set; }
	}

	public class NSImageView : NSControl
	{
		public NSImage Image { get; set; }
	}

	public class NSTextField : NSControl
	{
		string stringValue = string.Empty;

		public NSCell Cell { get; set; } = new NSTextFieldCell ();

		public NSTextField () { }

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

		NSView documentView;
		public NSView DocumentView {
			get => documentView;
			set {
				documentView?.RemoveFromSuperview ();
				documentView = value;
				if (value != null)
					ContentView.AddSubview (value);
			}
		}

		public NSScrollerStyle ScrollerStyle { get; set; }
		public bool AutohidesScrollers { get; set; }
		public bool HasVerticalScroller { get; set; }
		public NSColor BackgroundColor { get; set; }

		// The clip view the document view is scrolled in (the scroll view's own area).
		NSClipView contentView;
		public NSClipView ContentView {
			get {
				if (contentView == null)
					AddSubview (contentView = new NSClipView (new CGRect (CGPoint.Empty, Frame.Size)));
				return contentView;
			}
		}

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
