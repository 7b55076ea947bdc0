/*
 * Offscreen renderer contract whose single method renders into a caller-supplied stream.
 */
namespace WelreLio.Rendering {
    public interface IOffscreenStageRenderer {
        void Render(System.IO.Stream output);
    }
}
