using WelreLio.__xx____x____xxxx_____xx;
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class SkiaOffscreenStageRenderer : WelreLio.____x__x__xx_x_xx____xx.IOffscreenStageRenderer
    {
        const int EncodeQuality = 65;

        readonly WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx _drawingContext;
        readonly WelreLio.__xx____x____xxxx_____xx.IStageController _stageController;

        readonly int _width;
        readonly int _height;

        public SkiaOffscreenStageRenderer(WelreLio.__xx____x____xxxx_____xx.IStageController stageController, int width, int height)
        {
            _stageController = stageController;
            _width = width;
            _height = height;

            _drawingContext = stageController.__x_xxxx______x_xx_xxx_x();
            _drawingContext.__x__xx__xxxx___x_x___xx = this;
            _drawingContext.__xxx_x_xxxx_____xxx_xx(width, height);

            stageController._x____x_x__x__x_x_x_xxx_ = () => { };
        }

        public void _xx_x___x_xx____x__x__(System.IO.Stream output, bool useWebp)
        {
            SKImage image;
            using (var surface = SKSurface.Create(_width, _height, SKImageInfo.PlatformColorType, SKAlphaType.Premul))
            {
                _stageController._xxx_xxxx_xx__xx__xx_x();

                _drawingContext.______xxxxx__xxxxxx_xxx_.__xxxx_xxxxxxx_x_xx__x_(surface);
                _drawingContext.__x_x__x_xx__xxxxxx_xx_x();

                image = surface.Snapshot();
            }

            image.Encode(useWebp ? SKEncodedImageFormat.Webp : SKEncodedImageFormat.Png, EncodeQuality).SaveTo(output);
        }
    }
}
