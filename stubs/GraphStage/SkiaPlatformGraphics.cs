// Stand-in for the graph renderer's SkiaSharp back end, WelreLio.Drawing.SkiaSharp.SkiaPlatformGraphics, which 007's
// SkiaGraphicsManager gives each stage it creates (declared nowhere; part of the renderer the stage stand-in stands for).
// Only the members its callers use: the render target a frame is drawn on (SkiaOffscreenStageRenderer) and text measured
// with the typeface manager's typeface (010 Client/EmojiPngMaker.cs), both handed on to SkiaSharp; as the stage's back end
// (IStagePlatformGraphics, Stage.cs), the render target's canvas.
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio.SkiaCommon;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class SkiaPlatformGraphics : WelreLio.Graphics.IStagePlatformGraphics
    {
        private readonly ISkiaTypefaceManager typefaceManager;

        public SkiaPlatformGraphics(SkiaImageManager imageManager, ISkiaTypefaceManager typefaceManager)
        {
            this.typefaceManager = typefaceManager;
        }

        internal SKSurface RenderTarget { get; private set; }

        public void SetRenderTarget(SKSurface surface)
        {
            RenderTarget = surface;
        }

        public void Begin(object target)
        {
            SetRenderTarget((SKSurface)target);
        }

        public SKCanvas OpenCanvas(int width, int height)
        {
            return RenderTarget.Canvas;
        }

        public void Flush()
        {
            RenderTarget.Canvas.Flush();
        }

        public SizeF MeasureText(string text, string fontName, float fontSize)
        {
            using (SKPaint paint = new SKPaint())
            {
                paint.Typeface = GetTypeface(fontName);
                paint.TextSize = fontSize;
                SKRect bounds = new SKRect();
                float width = paint.MeasureText(text, ref bounds);
                return new SizeF(width, paint.FontSpacing);
            }
        }

        public SKTypeface GetTypeface(string fontName)
        {
            return typefaceManager.GetTypeface(fontName);
        }
    }
}
