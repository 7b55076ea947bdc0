// Stand-in for the graph renderer's stage, WelreLio.Graphics.Stage: the renderer that lays the brain's thoughts, links
// and labels out as shapes on layers and draws them (a whole renderer; no file of the tree declares it under any name,
// no served package is it). Written from its callers (007 SkiaGraphicsManager.CreateStage, SkiaOffscreenStageRenderer,
// 010 Client/EmojiPngMaker.cs, and the macOS stage views' input handler, 004 DrawingView.stage.cs, which holds it as its
// StageLayout) with only the members they call: it keeps its size, owner, colours, host view, scale and the text shapes
// added to its layers; Render hands the drawing on to SkiaSharp on the target its platform graphics was given (Painter.Paint
// on a view's surface); HitTest answers the topmost shape under a point.
// It is the surface of the built contracts (IGraphicsManager.CreateSurface, IStageController.GetSurface).
// A stage draws through its platform back end (IStagePlatformGraphics): the Skia one (SkiaPlatformGraphics, on a Skia
// surface) or the WPF one of the Windows front end (006 WpfGraphicsManager's WpfPlatformGraphics, stubs/GraphStageWpf, on a
// WPF drawing context), which 013's WPF offscreen renderer reaches as the stage's Platform and binds with Begin.
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio.Drawing.SkiaSharp;
using WelreLio.StageModel;
using Color = WelreLio.Graphics.ArgbColor;

namespace WelreLio.Graphics
{
    public class Stage : WelreLio.Rendering.RenderSurface
    {
        private readonly List<StageTextItem> items = new List<StageTextItem>();

        public Stage(SkiaPlatformGraphics platformGraphics, float topInset)
        {
            PlatformGraphics = platformGraphics;
            Platform = platformGraphics;
        }

        public Stage(IStagePlatformGraphics platformGraphics, float topInset)
        {
            Platform = platformGraphics;
        }

        public SkiaPlatformGraphics PlatformGraphics { get; }

        /// <summary>The platform back end the stage draws through.</summary>
        public IStagePlatformGraphics Platform { get; }

        public object Owner { get; set; }

        public float Width { get; private set; }

        public float Height { get; private set; }

        public Color BackgroundGradientEdgeColor { get; set; }

        public Color BackgroundGradientCenterColor { get; set; }

        public Color FillColor { get; set; }

        /// <summary>The shapes added to a layer, in the order they were added.</summary>
        public IReadOnlyList<StageTextItem> Items => items;

        /// <summary>The view the stage is shown in.</summary>
        public object HostView { get; set; }

        /// <summary>The view's backing scale factor.</summary>
        public float Scale { get; set; } = 1f;

        /// <summary>What draws the stage onto a view's surface: the stage itself.</summary>
        public Stage Painter => this;

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>Draws the stage onto the given surface (a view's frame).</summary>
        public void Paint(SKSurface surface)
        {
            PlatformGraphics.SetRenderTarget(surface);
            Render();
        }

        /// <summary>The frame is drawn: the view's surface is no longer the target.</summary>
        public void EndFrame()
        {
            PlatformGraphics.SetRenderTarget(null);
        }

        /// <summary>The topmost shape whose box holds the point, or null.</summary>
        public object HitTest(PointF point, EventKind kind, MouseButton button)
        {
            foreach (StageTextItem item in items.OrderByDescending(item => item.Layer))
            {
                SizeF size = Platform.MeasureText(item.Text, item.FontName, item.FontSize);
                if (point.X >= item.Location.X && point.X <= item.Location.X + size.Width &&
                    point.Y >= item.Location.Y && point.Y <= item.Location.Y + size.Height)
                    return item;
            }
            return null;
        }

        public void Clear()
        {
            items.Clear();
        }

        public StageTextItem CreateText(PointF location, string fontName, float fontSize, string text, float rotation)
        {
            return new StageTextItem(this, location, fontName, fontSize, text, rotation, FillColor);
        }

        internal void Add(StageTextItem item)
        {
            items.Add(item);
        }

        /// <summary>
        /// Draws the background (a radial gradient from the centre colour to the edge colour) and the shapes, lowest layer
        /// first, onto the canvas of the platform back end's target, and hands the frame to the target.
        /// </summary>
        public void Render()
        {
            SKCanvas canvas = Platform.OpenCanvas((int)Width, (int)Height);
            canvas.Clear(SKColors.Transparent);
            using (SKPaint background = new SKPaint())
            {
                background.Shader = SKShader.CreateRadialGradient(new SKPoint(Width / 2f, Height / 2f), System.Math.Max(1f, System.Math.Max(Width, Height) / 2f),
                    new[] { ToSKColor(BackgroundGradientCenterColor), ToSKColor(BackgroundGradientEdgeColor) }, SKShaderTileMode.Clamp);
                canvas.DrawRect(new SKRect(0, 0, Width, Height), background);
            }
            foreach (StageTextItem item in items.OrderBy(item => item.Layer))
            {
                using (SKPaint paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = ToSKColor(item.Color);
                    paint.Typeface = Platform.GetTypeface(item.FontName);
                    paint.TextSize = item.FontSize;
                    canvas.Save();
                    canvas.RotateDegrees(item.Rotation, item.Location.X, item.Location.Y);
                    canvas.DrawText(item.Text, item.Location.X, item.Location.Y + item.FontSize, paint);
                    canvas.Restore();
                }
            }
            Platform.Flush();
        }

        private static SKColor ToSKColor(Color color)
        {
            return new SKColor((uint)color.ToArgb());
        }
    }

    /// <summary>
    /// The platform back end a stage draws through: Begin binds it to the native target (a Skia surface, a WPF drawing
    /// context), OpenCanvas gives the canvas a frame of the given size is drawn on, Flush hands the drawn frame to the target.
    /// </summary>
    public interface IStagePlatformGraphics
    {
        void Begin(object target);

        SKCanvas OpenCanvas(int width, int height);

        void Flush();

        SizeF MeasureText(string text, string fontName, float fontSize);

        SKTypeface GetTypeface(string fontName);
    }

    /// <summary>A text shape of the stage with the fill colour it was created with; drawn once added to a layer.</summary>
    public class StageTextItem
    {
        private readonly Stage stage;

        internal StageTextItem(Stage stage, PointF location, string fontName, float fontSize, string text, float rotation, Color color)
        {
            this.stage = stage;
            Location = location;
            FontName = fontName;
            FontSize = fontSize;
            Text = text;
            Rotation = rotation;
            Color = color;
        }

        public PointF Location { get; }

        public string FontName { get; }

        public float FontSize { get; }

        public string Text { get; }

        public float Rotation { get; }

        public Color Color { get; }

        public int Layer { get; private set; }

        public void AddToLayer(int layer)
        {
            Layer = layer;
            stage.Add(this);
        }
    }
}
