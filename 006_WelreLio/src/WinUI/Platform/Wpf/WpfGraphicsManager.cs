/*
 * Supplies the WPF implementations behind the graphics manager interface. It keeps one image
 * manager, shares it with every render surface it creates as a stage over WPF platform graphics,
 * and creates offscreen renderers for a stage controller at a given pixel size.
 */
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
        WelreLio.Graphics.IGraphicsManager
    {
        private readonly Hosting.HostServices _hostServices;
        /// <summary>
        /// Created once per manager and passed to each new surface, so every surface and every
        /// ImageManager caller uses the same instance.
        /// </summary>
        private readonly WpfImageManager _imageManager = new WpfImageManager();

        public WpfGraphicsManager(Hosting.HostServices hostServices)
        {
            _hostServices = hostServices;
        }

        public WelreLio.Graphics.Imaging.IImageManager ImageManager => _imageManager;

        public WelreLio.Rendering.RenderSurface CreateSurface()
        {
            return new WelreLio.Graphics.Stage(new WpfPlatformGraphics(_imageManager, _hostServices), 0f);
        }

        public WelreLio.Rendering.IOffscreenStageRenderer CreateOffscreenRenderer(WelreLio.Graphics.IStageController stageController, int width, int height)
        {
            return new WelreLio.Imaging.OffscreenStageRenderer(stageController, width, height);
        }
    }
}
