/*
 * Builds the Skia-backed graphics objects: stages for on-screen surfaces and offscreen renderers
 * for stage controllers. One image manager, created from the injected native loader, is shared by
 * every stage this instance creates, together with the injected typeface manager.
 */
using WelreLio;
using WelreLio.SkiaCommon;

namespace WelreLio.Drawing.SkiaSharp;

public sealed class SkiaGraphicsManager : WelreLio.Graphics.IGraphicsManager
{
	private readonly SkiaImageManager imageManager;

	private readonly ISkiaTypefaceManager typefaceManager;

	public WelreLio.Graphics.Imaging.IImageManager ImageManager => imageManager;

	public WelreLio.Rendering.IOffscreenStageRenderer CreateOffscreenRenderer(WelreLio.Graphics.IStageController stageController, int width, int height)
	{
		// The renderer takes its stage from the controller's surface rather than from CreateStage,
		// so it does not get this manager's shared image manager directly.
		return new SkiaOffscreenStageRenderer(stageController, width, height);
	}

	public SkiaGraphicsManager(ISkiaNativeImageLoader nativeImageLoader, ISkiaTypefaceManager typefaceManager)
	{
		imageManager = new SkiaImageManager(nativeImageLoader);
		this.typefaceManager = typefaceManager;
	}

	public WelreLio.Rendering.RenderSurface CreateSurface()
	{
		return CreateStage();
	}

	public WelreLio.Graphics.Stage CreateStage()
	{
		return new WelreLio.Graphics.Stage(new SkiaPlatformGraphics(imageManager, typefaceManager), 0f);
	}
}
