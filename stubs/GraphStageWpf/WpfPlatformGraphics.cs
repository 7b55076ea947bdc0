// Stand-in for the graph renderer's WPF back end, WelreLio.WinUI.Platform.Wpf.WpfPlatformGraphics, which 006's
// WpfGraphicsManager gives each stage it creates (part of the renderer the stage stand-in, stubs/GraphStage/Stage.cs, stands
// for, as SkiaPlatformGraphics is on macOS; declared nowhere under this name: 006's scrambled WPF platform graphics
// _xxxxxxx__xx_xx__xx___x.cs is a version on another drawing API, whose contract, colours, image references, caches and
// settings stand nowhere). Only what its callers use: the constructor (WpfGraphicsManager) and, as the stage's back end,
// Begin with the WPF drawing context 013's offscreen renderer (Imaging/OffscreenStageRenderer.cs) opens, the canvas a frame
// is drawn on and text measured with the system's typeface. The frame is drawn with SkiaSharp and handed to the drawing
// context as one bitmap, as the SkiaSharp WPF element (stubs/SkiaSharp.Views.WPF) does.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CoreFx.System.Drawing;
using SkiaSharp;

namespace WelreLio.WinUI.Platform.Wpf
{
    internal sealed class WpfPlatformGraphics : WelreLio.Graphics.IStagePlatformGraphics
    {
        private DrawingContext drawingContext;

        private SKSurface frame;

        private int frameWidth;

        private int frameHeight;

        public WpfPlatformGraphics(WpfImageManager imageManager, WelreLio.Hosting.HostServices hostServices)
        {
        }

        public void Begin(object target)
        {
            drawingContext = (DrawingContext)target;
        }

        public SKCanvas OpenCanvas(int width, int height)
        {
            frame?.Dispose();
            frameWidth = System.Math.Max(1, width);
            frameHeight = System.Math.Max(1, height);
            frame = SKSurface.Create(new SKImageInfo(frameWidth, frameHeight, SKColorType.Bgra8888, SKAlphaType.Premul));
            return frame.Canvas;
        }

        public void Flush()
        {
            frame.Canvas.Flush();
            using (SKImage image = frame.Snapshot())
            using (SKBitmap bitmap = SKBitmap.FromImage(image))
            {
                BitmapSource source = BitmapSource.Create(frameWidth, frameHeight, 96, 96, PixelFormats.Pbgra32, null,
                    bitmap.Bytes, bitmap.RowBytes);
                source.Freeze();
                drawingContext.DrawImage(source, new Rect(0, 0, frameWidth, frameHeight));
            }
            frame.Dispose();
            frame = null;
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
            return SKTypeface.FromFamilyName(fontName);
        }
    }
}
