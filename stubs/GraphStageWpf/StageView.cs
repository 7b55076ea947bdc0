// Stand-in for the graph renderer's WPF view side (part of the renderer the stage stand-in, stubs/GraphStage/Stage.cs, stands
// for; declared nowhere): the element a WPF stage view derives from, the view's model of a stage and the stage's overlay pass.
// Only what their caller, 013's WPF stage view (WindowsApp/Stage/WpfStageView.cs), uses: the element opens a drawing context on
// its frame visual and asks WPF to render it; the model hands size, scale, view and hit tests on to the stage; the overlay pass
// draws the stage through its platform back end (the WPF one, WpfPlatformGraphics.cs) onto the given drawing context, as 013's
// offscreen renderer does.
using System.Windows;
using System.Windows.Media;
using CoreFx.System.Drawing;
using WelreLio.Graphics;

namespace WelreLio.Stage
{
    public class SkiaStageElement : FrameworkElement
    {
        private readonly DrawingVisual frame = new DrawingVisual();

        public SkiaStageElement()
        {
            AddVisualChild(frame);
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => frame;

        protected void PaintGraphics()
        {
            InvalidateVisual();
        }

        protected DrawingContext OpenDrawingContext()
        {
            return frame.RenderOpen();
        }
    }

    /// <summary>The view's model of a stage: the stage's size, scale and host view, hit tests and the overlay pass.</summary>
    public sealed class StageViewModel
    {
        private readonly WelreLio.Graphics.Stage stage;

        public StageViewModel(WelreLio.Graphics.Stage stage)
        {
            this.stage = stage;
            Overlays = new StageOverlays(stage);
        }

        public object View
        {
            get => stage.HostView;
            set => stage.HostView = value;
        }

        public float DpiScale
        {
            get => stage.Scale;
            set => stage.Scale = value;
        }

        public StageOverlays Overlays { get; }

        public void SetSize(float width, float height)
        {
            stage.SetSize(width, height);
        }

        public object HitTest(PointF point, StageEventFlags eventType, NotesStrokeOrStagePart part)
        {
            return stage.HitTest(point, default, default);
        }

        public void EndFrame()
        {
        }
    }

    public sealed class StageOverlays
    {
        private readonly WelreLio.Graphics.Stage stage;

        internal StageOverlays(WelreLio.Graphics.Stage stage)
        {
            this.stage = stage;
        }

        public void Draw(DrawingContext drawingContext)
        {
            stage.Platform.Begin(drawingContext);
            stage.Render();
        }
    }
}
