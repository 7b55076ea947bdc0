/*
 * Renders a stage controller to an image file. It creates an offscreen renderer for the controller
 * at the given size, invalidates the controller, and saves the renderer's image to a new file in
 * the temp directory, returning its path.
 */
using System.IO;
using WelreLio.Graphics;
using WelreLio.Model.Storage;

namespace WelreLio.Stages {
    public class StageImageExporter {
        private readonly PathProvider pathProvider;
        private readonly IGraphicsManager graphicsManager;
        public StageImageExporter(IGraphicsManager graphicsManager, PathProvider pathProvider) {
            this.pathProvider = pathProvider;
            this.graphicsManager = graphicsManager;
        }

        public string ExportToFile(StageControllerBase controller, string fileName, int width, int height) {
            IOffscreenStageRenderer renderer = graphicsManager.CreateOffscreenRenderer(controller, width, height);
            controller.Invalidate();
            // fileName is joined to the directory by plain concatenation. CreateNew makes
            // FileStream throw IOException if that file already exists.
            string path = pathProvider.GetTempDirectory() + fileName;
            using (FileStream stream = new FileStream(path, FileMode.CreateNew)) {
                renderer.SaveImage(stream);
            }
            return path;
        }
    }
}
