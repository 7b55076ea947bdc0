/*
 * Renders a stage off screen at a given size and saves the image as a new file in the export
 * folder, returning the file's path.
 */
using System;
using System.IO;
using WelreLio.Graphics;
using WelreLio.Environments.Paths;

// ReSharper disable once CheckNamespace
namespace WelreLio.Rendering {
    public class StageImageExporter {
        private readonly PathProvider _pathProvider;
        private readonly IGraphicsManager _graphicsManager;

        public StageImageExporter(IGraphicsManager graphicsManager, PathProvider pathProvider) {
            _pathProvider = pathProvider;
            _graphicsManager = graphicsManager;
        }

        public String ExportImage(StageControllerBase stage, String fileName, int width, int height) {
            IOffscreenStageRenderer renderer = _graphicsManager.CreateOffscreenRenderer(stage, width, height);
            stage.Invalidate();
            // Folder and file name are joined by plain concatenation, so a separator must already
            // end the folder or start the name.
            String path = _pathProvider.GetExportFolder() + fileName;
            // CreateNew throws IOException if the file already exists, so an export never
            // overwrites one.
            using (FileStream stream = new FileStream(path, FileMode.CreateNew)) {
                renderer.WriteImage(stream);
            }
            return path;
        }
    }
}
