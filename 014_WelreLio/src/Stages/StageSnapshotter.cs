/*
 * Saves a snapshot of a stage to a new file. It creates an offscreen renderer of the given width
 * and height for the stage, invalidates the stage, and writes the renderer's output to a path
 * under the snapshot folder. It returns that path.
 */
using System.IO;
using WelreLio.Core;
using static WelreLio.Data.Storage.StoragePaths;

namespace WelreLio.Stages
{
    public class StageSnapshotter
    {
        private readonly WelreLio.Data.Storage.StoragePaths _storagePaths;
        private readonly IGraphicsManager _graphicsManager;

        public StageSnapshotter(IGraphicsManager graphicsManager, WelreLio.Data.Storage.StoragePaths storagePaths)
        {
            _storagePaths = storagePaths;
            _graphicsManager = graphicsManager;
        }

        public string TakeSnapshot(StageControllerBase stage, string extension, int width, int height)
        {
            var rendererSource = _graphicsManager.CreateOffscreenRenderer(stage, width, height);

            // Invalidate sets the dirty flag and runs the callbacks; it does not call Render
            // itself.
            stage.Invalidate();

            string newSnapPath = _storagePaths.GetSnapshotFolder() + extension;

            // FileMode.CreateNew throws IOException if a file already exists at the path, so an
            // existing snapshot is never overwritten.
            using (var fs = new FileStream(newSnapPath, FileMode.CreateNew))
            {
                // The flag passed to Save is true only when extension equals one fixed string.
                rendererSource.Save(fs, extension == DecodeString("\u0086ØÓß´", "õ\t=l6ñÔOÇÕ\u0080")); // Saving
            }

            return newSnapPath;
        }

        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] txt = text.ToCharArray();
            for (int i = 0; i < txt.Length; i++) { txt[i] = (char)(txt[i] ^ (c + i * 7) % 255); }
            return new string(txt);
        }
    }
}
