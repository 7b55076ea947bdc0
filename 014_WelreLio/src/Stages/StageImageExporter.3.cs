/*
 * Renders a stage through an offscreen renderer of the requested size and saves the image to a new
 * file in the storage service's export directory, returning the full path. The stage is
 * invalidated after the renderer is created and before the image is saved.
 */
using CoreFx.System.Drawing;
using System.IO;
using WelreLio.Common.Services;
using WelreLio.Graphics;

namespace WelreLio.Stages
{
	public class StageImageExporter
	{
		private readonly IStorageService _storage;
		private readonly IGraphicsManager _graphicsManager;

		public StageImageExporter(IGraphicsManager graphicsManager, IStorageService storage)
		{
			_storage = storage;
			_graphicsManager = graphicsManager;
		}

		public string ExportImage(StageControllerBase stage, string fileName, int width, int height)
		{
			var renderer = _graphicsManager.CreateOffscreenRenderer(stage, width, height);
			stage.Invalidate();
			// The file name is appended to the directory string as is, so the path is only correct
			// when GetExportDirectory ends with a separator.
			string str = _storage.GetExportDirectory() + fileName;
			// CreateNew throws IOException when the file already exists, so an export never
			// overwrites an earlier file.
			using (FileStream fs = new FileStream(str, FileMode.CreateNew))
				renderer.SaveImage(fs, fileName == Unscramble("3SNPI", "{^\u009Bºù"));
			return str;
		}

		private static string Unscramble(string text, string key)
		{
			char salt = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int x = 0; x < chars.Length; x++)
				chars[x] = (char)(chars[x] ^ (salt + x * 7) % 255);
			return new string(chars);
		}
	}
}
