using WelreLio.__xx____x____xxxx_____xx;
using SkiaSharp;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class SkiaGraphicsManager : IGraphicsManager
    {
        readonly SkiaImageManager _imageManager;
        readonly WelreLio._x_x__xx__x_x__xxx_xx_x.ISkiaTypefaceManager _typefaceManager;

        public WelreLio.__xx____x____xxxx_____xx._xxxx_x__x__x__x_x__xx.IImageManager __xx_x_x__x__x__xxx_x_x_ => _imageManager;

        public WelreLio.____x__x__xx_x_xx____xx.IOffscreenStageRenderer _xxx_xxxx_x___xxx_x___x_(WelreLio.__xx____x____xxxx_____xx.IStageController stageController, int width, int height)
        {
            var renderer = new SkiaOffscreenStageRenderer(stageController, width, height);
            return renderer;
        }

        public SkiaGraphicsManager(ISkiaNativeImageLoader imageLoader, WelreLio._x_x__xx__x_x__xxx_xx_x.ISkiaTypefaceManager typefaceManager)
        {
            _imageManager = new SkiaImageManager(imageLoader);
            _typefaceManager = typefaceManager;
        }

        public WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx ___xx_xxx____xxx___x_x_()
        {
            return new WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx(new __xx_xx___xxx______xx(_imageManager, _typefaceManager), 0f);
        }
    }
}
