using System;
using System.IO;
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio.Client;
using WelreLio.Drawing.SkiaSharp;
using WelreLio.Graphics;
using WelreLio.Rendering;
using WelreLio.SkiaCommon;
using Xunit;
using Color = WelreLio.Graphics.ArgbColor;

namespace WelreLio.Tests
{
    // The graphics manager (007 SkiaGraphicsManager, what the macOS start registers as IGraphicsManager) and the emoji
    // maker (010 Client/EmojiPngMaker.cs) on the stand-in for the graph renderer (stubs/GraphStage).
    public class DrawingStageTests
    {
        private sealed class DefaultTypefaces : ISkiaTypefaceManager
        {
            public SKTypeface GetTypeface(string familyName) => SKTypeface.Default;

            public SKTypeface GetTypefaceForCharacter(string familyName, bool useEmbeddedFont, char character) => SKTypeface.Default;
        }

        // A stage controller as the offscreen renderer asks for one: it hands out the graphics manager's surface
        // and counts the frames it is asked to prepare.
        private sealed class SurfaceController : IStageController
        {
            private readonly RenderSurface surface;

            public SurfaceController(RenderSurface surface)
            {
                this.surface = surface;
            }

            public int Steps { get; private set; }

            public RenderSurface GetSurface() => surface;

            public Action RedrawRequested { get; set; }

            public bool IsAnimating() => false;

            public void HandleInput(InputEvent inputEvent, bool handled = false)
            {
            }

            public void Activate()
            {
            }

            public void Deactivate()
            {
            }

            public bool Step()
            {
                Steps++;
                return false;
            }
        }

        private static SkiaGraphicsManager CreateGraphicsManager()
        {
            return new SkiaGraphicsManager(new NullSkiaNativeImageLoader(), new DefaultTypefaces());
        }

        // The offscreen renderer sizes the controller's stage, prepares one frame and writes it as a PNG of that size.
        [Fact]
        public void OffscreenRendererWritesTheControllersStageAsAPngOfTheGivenSize()
        {
            IGraphicsManager graphicsManager = CreateGraphicsManager();
            var stage = Assert.IsType<Stage>(graphicsManager.CreateSurface());
            stage.BackgroundGradientCenterColor = stage.BackgroundGradientEdgeColor = Color.FromArgb(255, 200, 40, 10);
            var controller = new SurfaceController(stage);

            IOffscreenStageRenderer renderer = graphicsManager.CreateOffscreenRenderer(controller, 64, 32);
            using (var output = new MemoryStream())
            {
                renderer.Render(output);

                using (SKBitmap png = SKBitmap.Decode(output.ToArray()))
                {
                    Assert.Equal(64, png.Width);
                    Assert.Equal(32, png.Height);
                    Assert.Equal(new SKColor(200, 40, 10), png.GetPixel(32, 16));
                }
            }
            Assert.Equal(1, controller.Steps);
        }

        // With a visible shadow, the glyph is centred and its shadow, at alpha 140, sits 3% of the stage further
        // right and down on the layer below it.
        [Fact]
        public void EmojiWithShadowPutsAShadowBelowTheCentredGlyph()
        {
            Stage stage = CreateGraphicsManager().CreateStage();
            stage.SetSize(256, 256);
            Color foreground = Color.FromArgb(255, 10, 20, 30);
            Color shadow = Color.FromArgb(255, 90, 80, 70);
            var maker = new EmojiPngMaker("A", foreground, shadow, "Sans", stage);

            maker.DoRelayout();
            maker.DoAddToStage();

            Assert.Equal(2, stage.Items.Count);
            StageTextItem shadowItem = stage.Items[0];
            StageTextItem glyphItem = stage.Items[1];
            Assert.Equal(0, shadowItem.Layer);
            Assert.Equal(Color.FromArgb(140, shadow), shadowItem.Color);
            Assert.Equal(1, glyphItem.Layer);
            Assert.Equal(foreground, glyphItem.Color);
            Assert.Equal(190f, glyphItem.FontSize);
            Assert.Equal("Sans", glyphItem.FontName);
            float width = stage.PlatformGraphics.MeasureText("A", "Sans", 190f).Width;
            Assert.Equal(128f - width / 2f, glyphItem.Location.X, 3);
            Assert.Equal(50f, glyphItem.Location.Y);
            Assert.Equal(glyphItem.Location.X + 256f * 0.03f, shadowItem.Location.X, 3);
            Assert.Equal(50f + 256f * 0.03f, shadowItem.Location.Y, 3);
        }

        // A fully transparent shadow selects colour-emoji mode: one glyph in Helvetica at size 240, 40 units down,
        // no shadow; a second run replaces the stage's shapes.
        [Fact]
        public void ColourEmojiHasNoShadowAndFixedMetrics()
        {
            Stage stage = CreateGraphicsManager().CreateStage();
            stage.SetSize(256, 256);
            var maker = new EmojiPngMaker("A", Color.FromArgb(255, 1, 2, 3), Color.FromArgb(0, 0, 0, 0), "Sans", stage);

            maker.DoRelayout();
            maker.DoAddToStage();
            maker.DoAddToStage();

            StageTextItem glyphItem = Assert.Single(stage.Items);
            Assert.Equal("Helvetica", glyphItem.FontName);
            Assert.Equal(240f, glyphItem.FontSize);
            Assert.Equal(new PointF(0, 40), glyphItem.Location);
        }
    }
}
