/*
 * Graphics entry point that exposes the image manager and creates drawing contexts and fixed-size
 * offscreen renderers for a stage.
 */
using WelreLio;
using WelreLio.Graphics.Images;
using WelreLio.Graphics;

namespace WelreLio.Graphics {
    public interface IGraphicsManager
    {
        IImageManager ImageManager { get; }
        GraphicsContext CreateContext();
        WelreLio.Rendering.IOffscreenStageRenderer CreateOffscreenRenderer(WelreLio.Graphics.IStageController stage, int width, int height);
    }
}
