using System.Drawing;
using CoreFx.System.Drawing;
using CoreFx.System.Windows.Media;
using PointF = CoreFx.System.Drawing.PointF;
using Matrix = CoreFx.System.Windows.Media.Matrix;
using WelreLio.Common.Diagnostics;
using System.Windows.Media;

namespace WelreLio.WinUI.Platform.Wpf
{
    internal sealed class WpfGraphicsManager :
        Rendering.IGraphicsManager
    {
        private readonly Hosting.HostServices _hostServices;
        private readonly WpfImageManager _imageManager = new WpfImageManager();

        public WpfGraphicsManager(Hosting.HostServices hostServices)
        {
            _hostServices = hostServices;
        }

        public Rendering.Images.IImageManager ImageManager => _imageManager;

        public Rendering.StageView CreateStageView()
        {
            return new Rendering.StageView(new WpfPlatformGraphics(_imageManager, _hostServices), 0f);
        }

        public Export.IOffscreenStageRenderer CreateOffscreenRenderer(Rendering.IStageController stageController, int width, int height)
        {
            return new WpfOffscreenStageRenderer(stageController, width, height);
        }
    }
}
