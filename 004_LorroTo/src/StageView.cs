/*
 * Draws the stage with SkiaSharp and forwards AppKit mouse, trackpad and scroll events to a
 * StageInputHandler built from the stage controller. AppKit sees a flipped view, and painting
 * flips the Skia canvas before rendering. Backing-scale changes and tracking-area rebuilds are
 * passed to the handler as well.
 */
using AppKit;
using Foundation;
using SkiaSharp.Views.Mac;
using StageContracts;
using WelreLio.Stage;

namespace LorroTo
{
   /// <summary>
   /// Register exposes the class to the Objective-C runtime under this name.
   /// </summary>
   [Register("StageView")]
   public class StageView : SKCanvasView, IStageView
   {
      private readonly StageInputHandler _inputHandler;

      /// <summary>
      /// Returning true lets the view become first responder and receive events sent to it.
      /// </summary>
      public override bool AcceptsFirstResponder()
      {
         return true;
      }

      /// <summary>
      /// A click in an inactive window is delivered to the view, not used only to activate the
      /// window.
      /// </summary>
      public override bool AcceptsFirstMouse(NSEvent theEvent)
      {
         return true;
      }

      /// <summary>
      /// A flipped view puts the AppKit coordinate origin at the top-left.
      /// </summary>
      public override bool IsFlipped
      {
         get { return true; }
      }

      public StageView(IStageController stageController)
         : base()
      {
         PaintSurface += OnPaintSurface;

         _inputHandler = new StageInputHandler(this, stageController);
      }

      public override void DidChangeBackingProperties()
      {
         base.DidChangeBackingProperties();

         // The handler updates its scale after the base class has applied the new backing
         // properties.
         _inputHandler.UpdateScale();
      }

      private void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
      {
         // Flip the Y axis on the canvas
         e.Surface.Canvas.Translate(0, (float)(Bounds.Height * Window.BackingScaleFactor));
         e.Surface.Canvas.Scale(1, -1);

         _inputHandler.Render(e.Surface);
      }

      public override void UpdateTrackingAreas()
      {
         base.UpdateTrackingAreas();

         // The handler resets its tracking area after the base class has rebuilt the tracking
         // areas.
         _inputHandler.ResetTrackingArea();
      }

      public override void MouseMoved(NSEvent theEvent)
      {
         base.MouseMoved(theEvent);

         _inputHandler.OnMouseDown(theEvent);
      }

      public override void MagnifyWithEvent(NSEvent theEvent)
      {
         base.MagnifyWithEvent(theEvent);

         _inputHandler.OnMagnify(theEvent);
      }

      public override void MouseDown(NSEvent theEvent)
      {
         base.MouseDown(theEvent);

         _inputHandler.OnLeftMouseDown(theEvent);
      }

      public override void MouseUp(NSEvent theEvent)
      {
         base.MouseUp(theEvent);

         _inputHandler.OnLeftMouseUp(theEvent);
      }

      public override void MouseDragged(NSEvent theEvent)
      {
         base.MouseDragged(theEvent);

         _inputHandler.OnRightMouseDown(theEvent);
      }

      public override void RightMouseDown(NSEvent theEvent)
      {
         base.RightMouseDown(theEvent);

         _inputHandler.OnRightMouseDownAlt(theEvent);
      }

      public override void RightMouseUp(NSEvent theEvent)
      {
         base.RightMouseUp(theEvent);

         _inputHandler.OnRightMouseUp(theEvent);
      }

      public override void RightMouseDragged(NSEvent theEvent)
      {
         base.RightMouseDragged(theEvent);

         _inputHandler.OnOtherMouseDown(theEvent);
      }

      public override void PressureChange(NSEvent theEvent)
      {
         // Unlike the other event overrides, this one skips the base call and goes straight to the
         // handler.
         _inputHandler.OnPressureChanged(theEvent);
      }

      public override void ScrollWheel(NSEvent theEvent)
      {
         base.ScrollWheel(theEvent);

         _inputHandler.OnScrollWheel(theEvent);
      }

      public void ProcessPendingAnimationsIfAny()
      {
         _inputHandler.SubscribeFrameTick();
      }
   }
}
