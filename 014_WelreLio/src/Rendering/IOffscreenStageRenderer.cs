/*
 * Renders the stage into a stream the caller supplies, with a flag about restoring files after a
 * render crash.
 */
using System.IO;

namespace WelreLio.Rendering
{
    public interface IOffscreenStageRenderer
    {
        void RenderOffscreenStage(Stream outputStream, bool restoreFilesAfterRenderCrash);
    }
}
