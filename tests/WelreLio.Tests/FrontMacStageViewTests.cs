using System;
using System.Collections.Generic;
using AppKit;
using CoreGraphics;
using WelreLio.Graphics;
using WelreLio.Rendering;
using WelreLio.StageModel;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the stage view registers with the frame timer on the main loop
    public class FrontMacStageViewTests
    {
        // The macOS stage view (004 StageView and its input handler, DrawingView.stage.cs): a left press and its release
        // over the view reach the stage controller's input as one drag, pressed at the view point and then completed.
        [Fact]
        public void PressAndReleaseReachControllerAsOneDrag()
        {
            var controller = new RecordingController();
            var view = new LorroTo.StageView(controller) { Frame = new CGRect(0, 0, 200, 100) };
            try
            {
                view.MouseDown(new NSEvent { LocationInWindow = new CGPoint(30, 40) });
                view.MouseUp(new NSEvent { LocationInWindow = new CGPoint(50, 60) });
            }
            finally
            {
                view.ProcessPendingAnimationsIfAny();
            }

            Assert.Equal(2, controller.Events.Count);
            PointerEvent press = controller.Events[0], release = controller.Events[1];
            Assert.Equal(EventKind.Drag, press.Kind);
            Assert.False(press.IsComplete);
            Assert.Equal(30f, press.StartPoint.X);
            Assert.Equal(40f, press.StartPoint.Y);
            Assert.Equal(EventKind.Drag, release.Kind);
            Assert.True(release.IsComplete);
            Assert.Equal(30f, release.StartPoint.X);
            Assert.Equal(50f, release.CurrentPoint.X);
            Assert.Equal(60f, release.CurrentPoint.Y);
        }

        // A secondary press held still past the half-second hold: the next poll on a frame's tick sends the press on as a
        // secondary drag, started at the press point.
        [Fact]
        public void SecondaryPressHeldStillDragsOnFrameTick()
        {
            var controller = new RecordingController();
            var view = new LorroTo.StageView(controller) { Frame = new CGRect(0, 0, 200, 100) };
            try
            {
                view.RightMouseDown(new NSEvent { LocationInWindow = new CGPoint(30, 40) });
                System.Threading.Thread.Sleep(600);
                WelreLio.Common.RenderEvents.__x____x__x__x__xx__xx();
            }
            finally
            {
                view.ProcessPendingAnimationsIfAny();
            }

            Assert.Equal(2, controller.Events.Count);
            PointerEvent held = controller.Events[1];
            Assert.Equal(EventKind.SecondaryDrag, held.Kind);
            Assert.False(held.IsComplete);
            Assert.Equal(30f, held.StartPoint.X);
            Assert.Equal(40f, held.StartPoint.Y);
        }

        // The GPU stage view (004 StageGLView): made with a controller, it registers with the frame timer (005 FrameTimer)
        // and on a frame's tick asks the controller whether to redraw: an animating stage marks the view for display.
        [Fact]
        public void FrameTickRedrawsViewOfAnimatingStage()
        {
            var controller = new RecordingController { Animating = true };
            var view = new LorroTo.StageGLView(controller) { Frame = new CGRect(0, 0, 200, 100) };
            try
            {
                view.NeedsDisplay = false;
                System.Threading.Thread.Sleep(50);
                WelreLio.Common.RenderEvents.__x____x__x__x__xx__xx();
                Assert.True(view.NeedsDisplay);
            }
            finally
            {
                view.ProcessPendingAnimationsIfAny();
            }
        }

        class RecordingController : IStageController
        {
            readonly Stage stage = new Stage(new WelreLio.Drawing.SkiaSharp.SkiaPlatformGraphics(null, null), 0f);

            public List<PointerEvent> Events { get; } = new List<PointerEvent>();

            public RenderSurface GetSurface() => stage;

            public Action RedrawRequested { get; set; }

            public bool Animating { get; set; }

            public bool IsAnimating() => Animating;

            public void HandleInput(InputEvent inputEvent, bool handled = false) => Events.Add((PointerEvent)inputEvent);

            public void Activate() { }

            public void Deactivate() { }

            public bool Step() => false;
        }
    }
}
