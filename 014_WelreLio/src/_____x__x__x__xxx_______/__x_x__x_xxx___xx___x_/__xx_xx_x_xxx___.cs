/*
 * Renders a square preview image of a brain into the caller's stream. Settings and attachments
 * come from the repository. The chosen attachment is copied from the blob store into a temporary
 * file, and that file's path is passed to a BrainPreviewStage. An offscreen renderer from the
 * graphics manager then draws that stage into the output, and the temporary file is deleted
 * afterwards if it exists.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio._x__xx________xx___x___x;
using WelreLio.__x_______xx__xxxxx____x;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._____x__x__x__xxx_______.__x_x__x_xxx___xx___x_
{
	public class __xx_xx_x_xxx___
	{
		/// <summary>
		/// Width and height in pixels for the offscreen renderer, so the preview is always square.
		/// </summary>
		public const int _x__xxxx__xxxxx_x__xx___ = 512;
		private readonly _x_xxx_x_x__x_xxx__x_ _brainRepository;
		private readonly ICoreBlobStore _blobStore;
		private readonly IGraphicsManager _graphicsManager;
		private readonly _x_____x_xx___xxx__x____ _tempFileProvider;

		public __xx_xx_x_xxx___(_x_xxx_x_x__x_xxx__x_ brainRepository, ICoreBlobStore blobStore,
			IGraphicsManager graphicsManager, _x_____x_xx___xxx__x____ tempFileProvider)
		{
			_brainRepository = brainRepository;
			_blobStore = blobStore;
			_graphicsManager = graphicsManager;
			_tempFileProvider = tempFileProvider;
		}

		private static readonly ILogger Log = __x__xx_x_xxxx__x_x_x__x.GetLogger(Unscramble("", ",O\u000CKø\u0019jM\u0007"));

		public void ____x_xx_xxxx_xx_x__x(__x___x_x__x_x_xx_x_x_ context, Stream output)
		{
			____xxxx___x_xxxxxx__x_x settings = _brainRepository._xx___x_x_xx__x_xx_x_x(context).BrainSettings;
			// Returns before anything is written to output when this lookup on the context value
			// and the settings yields null.
			if (__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___x____x__xx___xxxxx._xx_x__xx___xx___(context.__xx_xxx__xx_xxx__xxx_, settings) == null) return;
			// Only the first attachment of the query is used, and .Result blocks until the
			// repository task has finished.
			___x_____xxx__x_x_______ blob = _brainRepository.__xxx_x_xxxxx_xxx_xxx_x(context, context.__xx_xxx__xx_xxx__xxx_, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._xx__x_x_xx____xx__x_x,
				___x_____xxx__x_x_______.___xxxxxxxxxxx_x______).Result.Data.Attachments.FirstOrDefault();
			// hasImage is set only from this first query, so it stays false even when the fallback
			// query below supplies the blob.
			bool hasImage = blob != null && _blobStore._xx_x_xxx______xx_xx___(context, blob);
			if (!hasImage)
			{
				blob = _brainRepository.__xxx_x_xxxxx_xxx_xxx_x(context, context.__xx_xxx__xx_xxx__xxx_, ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._xx__x_x_xx____xx__x_x,
					___x_____xxx__x_x_______._____x___xx__x_xxx__xxxx).Result.Data.Attachments.FirstOrDefault();
			}

			// An empty path means there is no image file; the catch block restores it, and the
			// final delete checks for it.
			string imagePath = "";
			try
			{
				if (blob != null)
				{
					// The stream is copied only when the returned flag is set, and it is closed
					// after the file's using block has flushed and released the file.
					__xx_x_xxxx___x___xx_x x = _blobStore.__x_xx_xxxx__xx__x__x(context, blob);
					if (x._x_x_xxxx_____xx___xx__)
					{
						imagePath = _tempFileProvider.____xxxxxx__xxx___x__x_();
						using (FileStream file = File.OpenWrite(imagePath)) x._x_xxxxx_xxx_x__xxx_x_.CopyTo(file);
						x._x_xxxxx_xxx_x__xxx_x_.Close();
					}
				}
			}
			catch (Exception ex1)
			{
				// Logs the blob location together with the exception text, then rendering
				// continues without an image path.
				Log.__x__x__xx__x_xx_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("8üè÷éÔÎÁÛ\u009C¯¥°¼¶\u0088\u008AÔ\u0092nkv}?@BF\u001B ;1>0ED",
					"»7R8ÞÇÜþïcg\u0004\u001B\u00186") + blob.Location + Unscramble("<<\u0019\n", "/\u0000\u0003") + string.Format("{0}", ex1), Array.Empty<object>()), 74);
				imagePath = "";
			}

			_xxx_xx_xxx_xxx__x__xx__ stage =
				_graphicsManager._x_xx_xxxxx___xxx_x_x();
			BrainPreviewStage controller =
				new BrainPreviewStage(settings, hasImage, imagePath, stage);
			IOffscreenStageRenderer renderer =
				_graphicsManager.__xx_x__xx_xxx___xx_(controller, _x__xxxx__xxxxx_x__xx___,
					_x__xxxx__xxxxx_x__xx___);
			// Runs after the renderer has been built around the controller and before the renderer
			// writes to output.
			controller._xxx_x___xx_x__x___xx_xx();
			renderer.__x_x_xx___x_x_x____xx_(output);
			if (imagePath != "" && File.Exists(imagePath)) File.Delete(imagePath);
		}

		/// <summary>
		/// Applies an XOR mask: seed is the sum of key's first four characters cast to char, and
		/// character i is XORed with (seed + 7i) % 255, since % binds tighter than ^. For key
		/// characters summing to 300, index 2 uses (300 + 14) % 255 = 59. The mask never exceeds
		/// 254, so only the low byte of each character changes.
		/// </summary>
		private static string Unscramble(string value, string key)
		{
			var seed = (char) (key[0] + key[1] +
			                   key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++) chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
