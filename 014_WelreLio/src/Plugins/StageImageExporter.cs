/*
 * Renders a stage controller's scene offscreen and saves it as a new file in the model's export
 * folder. ExportImage creates a renderer of the requested size and activates the stage, which runs
 * StageReady and ClearRenderActions. It then writes the rendered output into the file and returns
 * the file's path.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Model.Data;

namespace WelreLio.Plugins
{
    public class StageImageExporter
    {
        #region -- Class-Level Declarations --

        private readonly BrainModel _model; // Model
        private readonly IGraphicsManager _graphicsManager;

        #endregion

        #region -- Construction --

        public StageImageExporter(IGraphicsManager graphicsManager, BrainModel model)
        {
            _model = model;
            _graphicsManager = graphicsManager;
        }

        #endregion

        #region -- Functions --

        /// <summary>
        /// The path is plain concatenation, so the export folder must end with a separator;
        /// FileMode.CreateNew throws IOException if the file already exists.
        /// </summary>
        public String ExportImage(StageControllerBase stageController, String fileName, Int32 width, Int32 height)
        {
            // Get Graphics.
            IOffscreenStageRenderer graphics = _graphicsManager.CreateOffscreenRenderer(stageController, width, height);

            // Set Rendering Mode.
            stageController.OnStageActivated();

            // Get Path.
            String fullExportFilePath = _model.GetExportFolder() + fileName;

            // Export!
            using (FileStream fStream = new FileStream(fullExportFilePath, FileMode.CreateNew))
            {
                // The using block closes the stream even if rendering throws, but the created file
                // remains.
                graphics.RenderToStream(fStream);
            }

            // Return Path.
            return fullExportFilePath;
        }

        #endregion
    }
}
