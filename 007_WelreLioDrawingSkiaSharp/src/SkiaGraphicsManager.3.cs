using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____;
using WelreLio.___xx_xxxxx__xx_xxxx_xx_;
using WelreLio.__x__x__xxxxx__xxxxxxx_;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class SkiaGraphicsManager : IGraphicsManager
    {
        //------------------------------------------------------------------------

        private readonly SkiaImageManager imageManager;
        private readonly ISkiaTypefaceManager typefaceManager;

        //------------------------------------------------------------------------

        public IImageManager _____x_xx_xx_xx___x_x_x_ => imageManager;

        //------------------------------------------------------------------------

        public IOffscreenStageRenderer __x_x___x____x_x__x_x_x(
            IStageController stageController,
            int width,
            int height) =>
                new SkiaOffscreenStageRenderer(stageController, width, height);

        //------------------------------------------------------------------------

        public SkiaGraphicsManager(
            ISkiaNativeImageLoader nativeImageLoader,
            ISkiaTypefaceManager typefaceManager)
        {
            imageManager = new SkiaImageManager(nativeImageLoader);
            this.typefaceManager = typefaceManager;
        }

        //------------------------------------------------------------------------

        public __x__x_x__x_x____xxx_x
            __xxx_xxx___xx__xx__xxx_() =>
                new __x__x_x__x_x____xxx_x(new _____x__xx__xxx_xxx_xxx_(imageManager, typefaceManager), 0F);
        
        //------------------------------------------------------------------------
    }
}
