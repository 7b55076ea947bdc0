// Stand-in for the graph renderer's stage, WelreLio.Graphics.Stage: the renderer that lays the brain's thoughts, links
// and labels out as shapes on layers and draws them (a whole renderer; no file of the tree declares it under any name,
// no served package is it). Written from its callers (007 SkiaGraphicsManager.CreateStage, SkiaOffscreenStageRenderer,
// 010 Client/EmojiPngMaker.cs) with only the members they call: it keeps its size, owner, colours and the text shapes
// added to its layers; Render hands the drawing on to SkiaSharp on the target its platform graphics was given.
// It is the surface of the built contracts (IGraphicsManager.CreateSurface, IStageController.GetSurface).
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio.Drawing.SkiaSharp;

namespace WelreLio.Graphics
{
    public class Stage : WelreLio.Rendering.RenderSurface
    {
        private readonly List<StageTextItem> items = new List<StageTextItem>();

        public Stage(SkiaPlatformGraphics platformGraphics, float topInset)
        {
            PlatformGraphics = platformGraphics;
        }

        public SkiaPlatformGraphics PlatformGraphics { get; }

        public object Owner { get; set; }

        public float Width { get; private set; }

        public float Height { get; private set; }

        public Color BackgroundGradientEdgeColor { get; set; }

        public Color BackgroundGradientCenterColor { get; set; }

        public Color FillColor { get; set; }

        /// <summary>The shapes added to a layer, in the order they were added.</summary>
        public IReadOnlyList<StageTextItem> Items => items;

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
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
        /// first, onto the platform graphics' render target.
        /// </summary>
        public void Render()
        {
            SKCanvas canvas = PlatformGraphics.RenderTarget.Canvas;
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
                    paint.Typeface = PlatformGraphics.GetTypeface(item.FontName);
                    paint.TextSize = item.FontSize;
                    canvas.Save();
                    canvas.RotateDegrees(item.Rotation, item.Location.X, item.Location.Y);
                    canvas.DrawText(item.Text, item.Location.X, item.Location.Y + item.FontSize, paint);
                    canvas.Restore();
                }
            }
            canvas.Flush();
        }

        private static SKColor ToSKColor(Color color)
        {
            return new SKColor((uint)color.ToArgb());
        }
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
