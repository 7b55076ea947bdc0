/*
 * Renders a stage into an output stream, optionally including its background.
 */
using System.IO;

namespace WelreLio.Rendering {
    public interface IOffscreenStageRenderer {
        void RenderTo(Stream output, bool includeBackground);
    }
}
