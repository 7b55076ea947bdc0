using AppKit;
using Foundation;
using ObjCRuntime;
using SkiaSharp.Views.Mac;
using WelreLio;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
namespace LorroTo
{
    [Register("StageView")]
    public class StageView : SKCanvasView, IStageView
    {
        private readonly _x_xxxxxxx__x_xx_xx___ _controller;

        public override bool AcceptsFirstResponder()
        {
            return true;
        }

        public override bool AcceptsFirstMouse(NSEvent theEvent)
        {
            return true;
        }

        public override bool IsFlipped
        {
            get { return true; }
        }

        public StageView(IStageController stageController)
        {
            PaintSurface += OnPaintSurface;
            _controller = new _x_xxxxxxx__x_xx_xx___(this, stageController);
        }

        public override void DidChangeBackingProperties()
        {
            base.DidChangeBackingProperties();
            _controller._x__xxx__xx_x_xx__x__xx();
        }

        private void OnPaintSurface(object sender,
                                    SKPaintSurfaceEventArgs e)
        {
            e.Surface.Canvas.Translate(0.0f, 
            (float)(Bounds.Height * Window.BackingScaleFactor));
            e.Surface.Canvas.Scale(1, -1);
            _controller._x_xxx_x_xx____x____x__(e.Surface);
        }

        public override void UpdateTrackingAreas()
        {
            base.UpdateTrackingAreas();
            _controller.__x_x__x_x_xxx_____xxxx();
        }

        public override void MouseMoved(NSEvent theEvent)
        {
            base.MouseMoved(theEvent);
            _controller.__xxx_______xxxxxxx__x_(theEvent);
        }

        public override void MagnifyWithEvent(NSEvent theEvent)
        {
            base.MagnifyWithEvent(theEvent);
            _controller._xxxxx__xxx____xx_x__xx(theEvent);
        }

        public override void MouseDown(NSEvent theEvent)
        {
            base.MouseDown(theEvent);
            _controller._x_x__x__x_x_x____xx__x(theEvent);
        }

        public override void MouseUp(NSEvent theEvent)
        {
            base.MouseUp(theEvent);
            _controller._xx_xxxxx_xx_x_x___xx_x_(theEvent);
        }

        public override void MouseDragged(NSEvent theEvent)
        {
            base.MouseDragged(theEvent);
            _controller.____xxx__xx__x_xxx_x(theEvent);
        }

        public override void RightMouseDown(NSEvent theEvent)
        {
            base.RightMouseDown(theEvent);
            _controller._xxx___x_x____xxxxx_x__x(theEvent);
        }

        public override void RightMouseUp(NSEvent theEvent)
        {
            base.RightMouseUp(theEvent);
            _controller._xx_x_x__xxx_xx__x_xx__x(theEvent);
        }

        public override void RightMouseDragged(NSEvent theEvent)
        {
            base.RightMouseDragged(theEvent);
            _controller.__xxx_x___xxx_xxxx__xxxx(theEvent);
        }

        public override void PressureChange(NSEvent theEvent)
        {
            _controller._x_xx_xx_x__x__xxx_xx___(theEvent);
        }

        public override void ScrollWheel(NSEvent theEvent)
        {
            base.ScrollWheel(theEvent);
            _controller.__x___x_x_xx_x_x_xx____(theEvent);
        }

        public void ___xxxx_xx__xxx_x_xx_x_x()
        {
            _controller._____x__x_xxx______xx__();
        }
    }
}
