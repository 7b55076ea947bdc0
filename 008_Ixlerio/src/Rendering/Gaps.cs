// Types that RenderElement names and no file declares.
namespace Ixlerio.Rendering
{
    /// <summary>The context a RenderElement draws in.</summary>
    public class RenderContext
    {
    }

    /// <summary>The style a RenderElement draws with.</summary>
    public class RenderStyle
    {
    }
}
