/*
 * Renders a stage controller to an image file. An offscreen renderer is created for the controller
 * at the requested size, the controller is started, and the renderer's image is written to a new
 * file in the export folder, whose path is returned.
 */
using System.IO;
using WelreLio.Graphics;
using WelreLio.Cloud;




namespace WelreLio.Rendering
{
    public class StageImageExporter
    {
        private readonly Cloud.Storage.PathProvider _pathProvider;
        private readonly IGraphicsManager _graphicsManager;






        public StageImageExporter(IGraphicsManager graphicsManager, Cloud.Storage.PathProvider pathProvider)
        {
            _pathProvider = pathProvider;
            _graphicsManager = graphicsManager;
        }



        public string ExportImage(StageControllerBase stageController, string fileName, int width, int height)
        {
            var renderer = _graphicsManager.CreateOffscreenRenderer(stageController, width, height);

            stageController.Start();

            // Plain concatenation, so the export folder string must end with a separator for
            // fileName to land inside it.
            var filePath = _pathProvider.GetExportFolder() + fileName;
            // CreateNew throws IOException when the file already exists, so an existing export is
            // never overwritten.
            using (FileStream fileStream = new FileStream(filePath, FileMode.CreateNew))
            {
                renderer.SaveImage(fileStream);
            }

            return filePath;
        }
    }
}
