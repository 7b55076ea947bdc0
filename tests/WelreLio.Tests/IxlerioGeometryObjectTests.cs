using System;
using CalsaVia;
using Ixlerio.Tools;
using SkiaSharp;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioGeometryObjectTests
    {
        // A solid rect is filled with the solid colour; a value rect with its type's transparency blended from the
        // (bright) base colour toward black; a hidden rect and a value type the tool does not list are not drawn.
        [Fact]
        public void GeometryObject_FillsSolidAndValueRectsAndSkipsHiddenOnes()
        {
            var typeShown = Guid.NewGuid();
            var tool = new Tool();
            tool.Transparency[typeShown] = 50;
            var preferences = new DocumentPreferences
            {
                SolidFillColor = SKColors.Red,
                ValueBaseColor = SKColors.White,
                StrokeColor = SKColors.Blue,
            };
            var geometry = new GeometryObject(tool, preferences);
            geometry.FillRect(new SKRect(0, 0, 20, 20), FillKind.Solid, 1, false, false, null, null);
            geometry.FillRect(new SKRect(30, 0, 50, 20), typeShown);
            geometry.FillRect(new SKRect(60, 0, 80, 20), Guid.NewGuid());
            geometry.FillRect(new SKRect(90, 0, 110, 20), FillKind.Solid, 1, true, false, null, null);

            using var bitmap = new SKBitmap(120, 30);
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.Green);
                geometry.ReDraw(canvas, new SKRect(0, 0, 120, 30), false);
            }

            Assert.Equal(SKColors.Red, bitmap.GetPixel(10, 10));
            Assert.Equal(new SKColor(128, 128, 128), bitmap.GetPixel(40, 10));
            Assert.Equal(SKColors.Green, bitmap.GetPixel(70, 10));
            Assert.Equal(SKColors.Green, bitmap.GetPixel(100, 10));
        }
    }
}
