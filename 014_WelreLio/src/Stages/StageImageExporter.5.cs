/*
 * Exports a stage to an image file. The exporter builds an offscreen renderer for a controller,
 * invalidates the controller, then saves the renderer's output to a new file in the temp folder.
 * StageControllerBase tracks invalidation with a flag that Invalidate sets and Update clears after
 * calling the subclass's Render.
 */
using System;
using System.IO;
using WelreLio.Model.Services;
using WelreLio.Graphics;

namespace WelreLio.Stages
{
    public class StageImageExporter
    {
        private readonly IPathProvider _pathProvider;
        private readonly IGraphicsManager _graphicsManager;


        public StageImageExporter(IGraphicsManager graphicsManager, IPathProvider pathProvider)
        {
            _pathProvider = pathProvider;
            _graphicsManager = graphicsManager;
        }


        public string ExportImage(StageControllerBase controller, string fileName, int width, int height)
        {

            var renderer = _graphicsManager.CreateOffscreenRenderer(controller, width, height);

            controller.Invalidate();



            // The file name is appended with no separator, so GetTempFolder must return a path
            // that ends in one. CreateNew throws IOException if the file already exists.
            string path = _pathProvider.GetTempFolder() + fileName;
            using (FileStream stream = new FileStream(path, FileMode.CreateNew))
            {
                // The second argument is true only when fileName equals one fixed name.
                renderer.Save(stream, fileName == Decode("\u001FOZ$=", "ìw¯\u001Dë\u0006aý\u0081^¤xs"));
            }
            return path;
        }

        private static string Decode(string value, string key)
        {
            char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }
    }


    public abstract class StageControllerBase : IStageController
    {
        private bool _isInvalidated;
        private bool _isResetPending;
        protected readonly Stage _stage;

        public abstract void Render();
        public abstract void OnInvalidated();

        public Stage GetStage()
        {
            return _stage;
        }

        public Action Invalidated { get; set; }


        public bool IsAnimating()
        {
            return false;
        }
        public StageControllerBase(Stage stage)
        {
            _stage = stage;
        }

        public void OnViewportChanged(Viewport viewport, bool animate)
        {
        }

        /// <summary>
        /// The flag is set before the Invalidated callback and the OnInvalidated hook run, so a
        /// render is already pending when they execute.
        /// </summary>
        public void Invalidate()
        {
            _isInvalidated = true;
            Invalidated?.Invoke();
            OnInvalidated();
        }


        private void RenderIfNeeded()
        {
            // A pending reset only restores font size 12 and leaves _isInvalidated set, so the
            // next Update performs the render.
            if (_isResetPending)
            {
                _stage.FontSize = 12;
                _isResetPending = false;
            }
            else
            {
                Render();
                _isInvalidated = false;
            }
        }
        public void Update()
        {
            if (_isInvalidated)
                RenderIfNeeded();
        }
    }
}
