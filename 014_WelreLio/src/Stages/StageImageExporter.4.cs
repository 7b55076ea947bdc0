/*
 * Renders a stage through an offscreen renderer of the requested size and writes the image to a
 * new file in the export folder. It returns the full path of that file.
 */
using CoreFx.System.Drawing;
using System.IO;
using WelreLio.Graphics;
using WelreLio.Common.IO;

namespace WelreLio.Stages
{
    public class StageImageExporter
    {
        private readonly PathProvider _pathProvider;
        private readonly IGraphicsManager _graphicsManager;
        public StageImageExporter(IGraphicsManager graphicsManager,
            PathProvider pathProvider)
        {
            _pathProvider = pathProvider;
            _graphicsManager = graphicsManager;
        }

        public string ExportImage(StageController stage,
            string fileName, int width, int height)
        {
            IOffscreenStageRenderer xoffscreenStageRenderer =
                _graphicsManager.CreateOffscreenRenderer(stage, width,
                    height);
            // Marks the stage dirty after the offscreen renderer for it exists.
            stage.Invalidate();
            // Joined by plain concatenation, so the export folder string must already end with a
            // path separator.
            string path = _pathProvider.GetExportFolder() + fileName;
            // CreateNew throws IOException if the file already exists, so an export never
            // overwrites a file; the stream is disposed once SaveImage returns.
            using (FileStream xfileStream = new FileStream(path, FileMode.CreateNew))
                xoffscreenStageRenderer.SaveImage(xfileStream,
                    fileName == Decode("\u008DÝÔÚÏ", "+^\u009B~J"));
            return path;
        }

        /// <summary>
        /// Same XOR algorithm as the other Decode methods, used here for that comparison string.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char sub = (char) (key[0] + key[1] + key[2] + 
                               key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ (sub + (i * 7)) % 255);
            return new string(chars);
        }
    }
}
