/*
 * Renders a stage off screen to an image file in the export folder and returns the file's path.
 */
using System.IO;
using WelreLio.Core;
using WelreLio.Rendering;

namespace WelreLio.Stages
{
    public class StageImageExporter
    {
        private readonly FileLocations.FolderProvider _folderProvider;
        private readonly IGraphicsManager _graphicsManager;

        public StageImageExporter(IGraphicsManager graphicsManager, FileLocations.FolderProvider folderProvider)
        {
            _folderProvider = folderProvider;
            _graphicsManager = graphicsManager;
        }

        public string ExportImage(
            StageControllerBase stage, string fileName, int width, int height)
        {
            var renderer = _graphicsManager.CreateOffscreenRenderer(
                stage, width, height);

            // Marks the stage dirty and fires its invalidation callbacks after the renderer exists
            // and before anything is written to the file.
            stage.Invalidate();

            // The folder and file name are joined with no separator, so the folder text must end
            // with one.
            var path = _folderProvider.GetExportFolder() + fileName;

            // CreateNew throws IOException if the file already exists, so an earlier export is
            // never overwritten. The stream is closed once rendering finishes.
            using (var stream = new FileStream(path, FileMode.CreateNew))
            {
                renderer.RenderTo(stream);
            }

            return path;
        }
    }
}
