/*
 * Scroll view that reports mouse down, up and drag as events instead of handling them itself, so
 * an owner such as ZoomContainerView can pass them on.
 */
using System;
using AppKit;
using CoreGraphics;

namespace Ixlerio.Views
{
    public class EventScrollView : NSScrollView
    {
        /// <summary>
        /// True makes the origin the top-left corner, with y growing downward.
        /// </summary>
        public override bool IsFlipped {
            get { return true; }
        }

        public EventScrollView (CGRect frame)
            : base (frame)
        {
            ScrollerStyle = NSScrollerStyle.Overlay;
        }

        public event EventHandler<NSEventArgs> MouseDownEvent;
        public event EventHandler<NSEventArgs> MouseUpEvent;
        public event EventHandler<NSEventArgs> MouseDraggedEvent;

        /// <summary>
        /// There is no base call, so the scroll view's own handling of these events is skipped;
        /// with no subscriber the event is simply dropped.
        /// </summary>
        public override void MouseDown (NSEvent theEvent)
        {
            MouseDownEvent?.Invoke (this, new NSEventArgs (theEvent));
        }

        public override void MouseUp (NSEvent theEvent)
        {
            MouseUpEvent?.Invoke (this, new NSEventArgs (theEvent));
        }

        public override void MouseDragged (NSEvent theEvent)
        {
            MouseDraggedEvent?.Invoke (this, new NSEventArgs (theEvent));
        }
    }
}
