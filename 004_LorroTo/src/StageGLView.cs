/*
 * Provides a SkiaSharp OpenGL view for a stage that hands painting, mouse, trackpad, scroll,
 * tracking-area and scale-change events to a StageInputHandler. Each AppKit override first calls
 * the base implementation, except PressureChange. DrawRect holds back a frame when the window's
 * backing scale factor changes after the first draw. It reshapes the view and schedules a fresh
 * redraw instead. The IStageView method only subscribes the handler to frame ticks.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using SkiaSharp.Views.Mac;
using WelreLio;
using WelreLio.StageContracts;
using Xwt;

namespace LorroTo
{
	[Register("StageGLView")]
    public partial class StageGLView : SKGLView, IStageView
    {
        private readonly StageInputHandler inputHandler;
        private const int RefreshInterval = 16;
		/// <summary>
		/// Stays zero until the first DrawRect, which is how DrawRect tells the first draw from a
		/// later scale change.
		/// </summary>
		private nfloat backingScaleFactor;

		public override bool AcceptsFirstResponder()
		{
			return true;
		}

		public override bool AcceptsFirstMouse(NSEvent theEvent)
		{
			return true;
		}

		/// <summary>
		/// Returning true puts the origin at the top-left, with y growing downward.
		/// </summary>
		public override bool IsFlipped => true;

		public override void DidChangeBackingProperties()
        {
            base.DidChangeBackingProperties();
            // Lets the handler update its scale after the window's backing scale changes, for
            // example when it moves to a display with a different scale.
            inputHandler.UpdateScale();
        }

        public override void DrawRect(CGRect dirtyRect)
        {
            if (backingScaleFactor != Window.BackingScaleFactor)
            {
                // Example: moving from a 1x to a 2x display gives a stored 1 against a window
                // value of 2; the stored value is not 0, so this frame is skipped.
                var isFirstDraw = backingScaleFactor == 0;
                backingScaleFactor = Window.BackingScaleFactor;
                if (!isFirstDraw)
                {
                    // Reshape adjusts the view for the new backing size. Invoke with a zero delay
                    // marks the view dirty on a later pass, so the next DrawRect paints at the new
                    // scale instead of this one.
                    Reshape();
                    Invoke(() => NeedsDisplay = true, 0d);
                    return;
                }
            }
            base.DrawRect(dirtyRect);
        }

        void HandlePaintSurface(object sender, SKPaintGLSurfaceEventArgs e)
        {
            // Each frame's drawing goes to the handler with the surface Skia supplies.
            inputHandler.Render(e.Surface);
        }

        public override void UpdateTrackingAreas()
        {
            base.UpdateTrackingAreas();
            // The handler rebuilds its tracking area whenever AppKit asks the view to update
            // tracking areas.
            inputHandler.ResetTrackingArea();
        }

        #region Mouse dispatching

        public override void MouseMoved(NSEvent theEvent)
        {
            base.MouseMoved(theEvent);
            inputHandler.OnMouseDown(theEvent);
        }

        public override void MagnifyWithEvent(NSEvent theEvent)
        {
            base.MagnifyWithEvent(theEvent);
            // Trackpad pinch gestures go to OnMagnify.
            inputHandler.OnMagnify(theEvent);
        }

        public override void MouseDown(NSEvent theEvent)
        {
            base.MouseDown(theEvent);
            inputHandler.OnLeftMouseDown(theEvent);
        }

        public override void MouseUp(NSEvent theEvent)
        {
            base.MouseUp(theEvent);
            inputHandler.OnLeftMouseUp(theEvent);
        }

        public override void MouseDragged(NSEvent theEvent)
        {
            base.MouseDragged(theEvent);
            inputHandler.OnRightMouseDown(theEvent);
        }

        public override void RightMouseDown(NSEvent theEvent)
        {
            base.RightMouseDown(theEvent);
            inputHandler.OnRightMouseDownAlt(theEvent);
        }

        public override void RightMouseUp(NSEvent theEvent)
        {
            base.RightMouseUp(theEvent);
            inputHandler.OnRightMouseUp(theEvent);
        }

        public override void RightMouseDragged(NSEvent theEvent)
        {
            base.RightMouseDragged(theEvent);
            inputHandler.OnOtherMouseDown(theEvent);
        }

        public override void PressureChange(NSEvent theEvent)
        {
            // Pressure changes go only to the handler; the base method is not called.
            inputHandler.OnPressureChanged(theEvent);
        }

        public override void ScrollWheel(NSEvent theEvent)
        {
            base.ScrollWheel(theEvent);
            inputHandler.OnScrollWheel(theEvent);
        }

        #endregion

        #region IStageView

        public void ProcessPendingAnimationsIfAny()
        {
            // No animation work runs here directly; the call only subscribes the handler to frame
            // ticks.
            inputHandler.SubscribeFrameTick();
        }

        #endregion
    }
}
