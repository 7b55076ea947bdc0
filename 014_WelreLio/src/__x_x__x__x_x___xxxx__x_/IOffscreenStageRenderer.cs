/*
 * Declares a single operation that writes a rendering into a caller-supplied stream.
 */
namespace WelreLio.__x_x__x__x_x___xxxx__x_
{
    public interface IOffscreenStageRenderer
    {
        void RenderTo(global::System.IO.Stream output, bool transparent);
    }
}
