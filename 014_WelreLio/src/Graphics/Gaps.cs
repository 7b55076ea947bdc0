// Gap: the types the graphics contracts (GraphicsContracts.cs) hand on in their signatures, declared nowhere.
// RenderSurface: what IGraphicsManager.CreateSurface makes and IStageController.GetSurface returns (Stages/StageControllerBase.2.cs
// holds one); InputEvent: the input IStageController.HandleInput takes (Core/Previews/ThumbnailStageController.cs); Vector2D: the
// points IPlatformGraphics draws at; IPathCommand: one command of a path IPlatformGraphics.DrawPath draws. No caller reads a member.
namespace WelreLio.Rendering
{
    public class RenderSurface
    {
    }
}

namespace WelreLio.Graphics
{
    public class InputEvent
    {
    }

    public struct Vector2D
    {
    }
}

namespace WelreLio.Graphics.Drawing.Paths
{
    public interface IPathCommand
    {
    }
}
