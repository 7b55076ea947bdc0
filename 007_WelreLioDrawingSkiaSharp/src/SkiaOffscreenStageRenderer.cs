/*
 * Renders a stage taken from a stage controller into an offscreen Skia surface and writes it as
 * PNG or WebP. The constructor binds the stage to this renderer at a fixed size; each render steps
 * the controller, draws, snapshots and encodes.
 */
using CoreFx.System.Drawing;
using SkiaSharp;
using WelreLio;
using WelreLio.Graphics;

namespace WelreLio.Drawing.SkiaSharp;

public sealed class SkiaOffscreenStageRenderer : WelreLio.Rendering.IOffscreenStageRenderer
{
	private const int EncodeQuality = 65;

	private readonly Stage stage;

	private readonly IStageController stageController;

	private readonly int width;

	private readonly int height;

	public SkiaOffscreenStageRenderer(IStageController stageController, int width, int height)
	{
		this.stageController = stageController;
		this.width = width;
		this.height = height;
		stage = (Stage)stageController.GetSurface();
		stage.Owner = this;
		stage.SetSize(width, height);
		// Redraw requests are replaced with a no-op, since frames are produced only when a render
		// method is called.
		stageController.RedrawRequested = delegate
		{
		};
	}

	public void Render(System.IO.Stream output)
	{
		RenderToStream(output, false);
	}

	public void RenderToStream(System.IO.Stream output, bool useWebp)
	{
		SKImage val;
		using (SKSurface sKSurface = SKSurface.Create(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul))
		{
			stageController.Step();
			stage.PlatformGraphics.SetRenderTarget(sKSurface);
			stage.Render();
			val = sKSurface.Snapshot();
		}
		val.Encode(useWebp ? SKEncodedImageFormat.Webp : SKEncodedImageFormat.Png, EncodeQuality).SaveTo(output);
	}
}
