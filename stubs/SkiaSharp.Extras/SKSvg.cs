// Stand-in for SkiaSharp.Extended's SKSvg (no registry serves SkiaSharp.Extended.Svg): it hands the
// SVG document on to Svg.Skia, which parses it and records it as an SKPicture.
using System.IO;

namespace SkiaSharp.Extended.Svg
{
    public class SKSvg
    {
        private readonly global::Svg.Skia.SKSvg _svg = new global::Svg.Skia.SKSvg();

        /// <summary>The recorded drawing of the last loaded document (null before a load).</summary>
        public SKPicture Picture => _svg.Picture;

        /// <summary>The document's size: the bounds of its recorded picture.</summary>
        public SKSize CanvasSize => Picture?.CullRect.Size ?? SKSize.Empty;

        public SKPicture Load(Stream stream)
        {
            return _svg.Load(stream);
        }
    }
}
