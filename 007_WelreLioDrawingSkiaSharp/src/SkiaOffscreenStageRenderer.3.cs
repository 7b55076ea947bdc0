using System.IO;
using SkiaSharp;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using WelreLio.__x__x__xxxxx__xxxxxxx_;

namespace WelreLio.Drawing.SkiaSharp
{
    public sealed class SkiaOffscreenStageRenderer : IOffscreenStageRenderer
    {
        //------------------------------------------------------------------------

        private readonly __x__x_x__x_x____xxx_x stage;
        private readonly IStageController stageController;

        private readonly int
            width, height;

        //------------------------------------------------------------------------

        public SkiaOffscreenStageRenderer(
            IStageController stageController,
            int width,
            int height)
        {
            this.stageController = stageController;

            //-------------------------------------------------------------------

            this.width = width;
            this.height = height;

            //-------------------------------------------------------------------

            stage = stageController.___x___x__xxx_xx_xxxxx();

            stage.
                ___x__xxx__xxxx__x______ = this;

            stage.
                _x___xxx__xxxxx___x_xx__(width, height);

            stageController.
                _x__x__x_____xx_x_xx_xxx = () => { };
        }

        //------------------------------------------------------------------------

        public void ___xx__xx__x____x_x_____(Stream output)
        {
            SKImage snapshot;

            using (var surface = SKSurface.Create(width, height,
                SKImageInfo.PlatformColorType, SKAlphaType.Premul))
            {
                stageController._x_xx_xxx__x___x_xxx_x_x();
                stage.__x_x_xx_x_xx__x__x__x_x.__xx__x__x____x_xxx_(surface);
                stage.__x__xxxx_x__x_x__xx__x_();

                snapshot = surface.Snapshot();
            }

            snapshot.Encode().SaveTo(output);
        }
        
        //------------------------------------------------------------------------
    }
}
