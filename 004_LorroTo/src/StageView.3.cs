using AppKit;
using Foundation;
using ObjCRuntime;
using SkiaSharp.Views.Mac;
using WelreLio;
using WelreLio._x_x__xxx_x____xxx_x_xx;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x;
using WebKit;
using Xwt.Mac;

namespace LorroTo
{
    [Register("StageView")]
    public class StageView : SKCanvasView, IStageView
    {
        readonly __x_x_xx___xxx___x_xxx stageHandler;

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
            get
            {
                return true;
            }
        }

        public StageView(IStageController controller)
        {
            PaintSurface += OnPaintSurface;
            stageHandler = new __x_x_xx___xxx___x_xxx(this, controller);
        }

        public override void DidChangeBackingProperties()
        {
            base.DidChangeBackingProperties();
            stageHandler._____x_x_xx_xxxxxx___x_();
        }

        void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            e.Surface.Canvas.Translate(0, (float)(Bounds.Height * Window.BackingScaleFactor));
            e.Surface.Canvas.Scale(1.0f, -1.0f);
            stageHandler._xx__x_x__xxx_x_xx_x__x(e.Surface);
        }

        public override void UpdateTrackingAreas()
        {
            base.UpdateTrackingAreas();
            stageHandler._xxx_xx_x_x__x_xx__x_xx();
        }

        public override void MouseMoved(NSEvent theEvent)
        {
            base.MouseMoved(theEvent);
            stageHandler.__x___x_xxx_xxx___x_xx__(theEvent);
        }

        public override void MagnifyWithEvent(NSEvent theEvent)
        {
            base.MagnifyWithEvent(theEvent);
            stageHandler._x_x___xxxx___xxx_xx_x_(theEvent);
        }

        public override void MouseDown(NSEvent theEvent)
        {
            base.MouseDown(theEvent);
            stageHandler._x__x__xxxx_x_x_xx_x_xx_(theEvent);
        }

        public override void MouseUp(NSEvent theEvent)
        {
            base.MouseUp(theEvent);
            stageHandler._xx__xx_xxx_x__x_xxx(theEvent);
        }

        public override void MouseDragged(NSEvent theEvent)
        {
            base.MouseDragged(theEvent);
            stageHandler.___xxxxx_____xxxx_xx_xxx(theEvent);
        }

        public override void RightMouseDown(NSEvent theEvent)
        {
            base.RightMouseDown(theEvent);
            stageHandler._xx___xxx_______xx___x__(theEvent);
        }

        public override void RightMouseUp(NSEvent theEvent)
        {
            base.RightMouseUp(theEvent);
            stageHandler.__xxx_xxx_x_x___x_xxxx(theEvent);
        }

        public override void RightMouseDragged(NSEvent theEvent)
        {
            base.RightMouseDragged(theEvent);
            stageHandler._xxxx_______xxxxx_xxxx(theEvent);
        }

        public override void PressureChange(NSEvent theEvent)
        {
            stageHandler._________xx_x__x_xx_x_x(theEvent);
        }

        public override void ScrollWheel(NSEvent theEvent)
        {
            base.ScrollWheel(theEvent);
            stageHandler.__xxxx___x____xx_x____(theEvent);
        }

        public void __xxxxxx____x___x__x_xx_()
        {
            stageHandler.___xxx______x___xx__x___();
        }
    }
}
