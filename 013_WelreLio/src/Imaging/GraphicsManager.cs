/*
 * Hands out graphics objects for the stage. One BitmapImageLoader is both exposed as ImageManager
 * and passed to each WpfPlatformGraphics from CreateGraphics, so they share the same loader
 * instance. Offscreen renderers are built without the options.
 */
using CoreFx.System.Drawing;
using WelreLio.Rendering;
using WelreLio.Rendering.Images;
using WelreLio.Stage;

namespace WelreLio.Imaging
{
	internal sealed class GraphicsManager : IGraphicsManager
	{
		private readonly AppOptions _options;

		private readonly BitmapImageLoader _imageLoader = new BitmapImageLoader();

		public IImageManager ImageManager
		{
			get
			{
				return _imageLoader;
			}
		}

		public GraphicsManager(AppOptions options)
		{
			_options = options;
		}

		public StageGraphics CreateGraphics()
		{
			return new StageGraphics(new WpfPlatformGraphics(_imageLoader, _options), 0);
		}

		public IOffscreenStageRenderer CreateOffscreenRenderer(IStageController stageController, int width, int height)
		{
			return new OffscreenStageRenderer(stageController, width, height);
		}
	}
}
