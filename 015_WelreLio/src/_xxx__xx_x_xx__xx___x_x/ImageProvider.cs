/*
 * Loads images for the Xwt UI, choosing a loading path from the file extension. Some formats go
 * through a sizing bitmap helper, one is decoded with SkiaSharp and re-encoded to PNG, and the
 * rest use Xwt directly with a fallback when Xwt rejects the format. LoadImageOrThumbnail picks
 * between a full load and a thumbnail by file size. One thumbnail extension is served from a
 * placeholder image that is cached statically.
 */
using System;
using System.IO;
using SkiaSharp;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio.____x_x_xxx___x_x__xx___;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class ImageProvider
	{
		private static readonly ILogger Logger = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È©\u0091\u0088h~~hVKLS^\u000F(>69\0\u001E", "û&tßye"));
		/// <summary>
		/// Static, so all instances share one placeholder; it is filled the first time
		/// LoadThumbnail needs it.
		/// </summary>
		private static Image _placeholderImage;

		public ImageProvider()
		{
		}

		/// <summary>
		/// A width or height of -1 means no size was requested.
		/// </summary>
		public Image LoadImage(string path, int width = -1,
			int height = -1)
		{
			if (path.EndsWith(DecodeString("\u0004BNX", "gC\u0007xzôí"), StringComparison.OrdinalIgnoreCase))
			{
				var bitmap = _x___x_xxxxx_____x___x_.__x___x_xxxxxxx__x___xxx(
					path, width, height);
				// The helper's bitmap is disposed once it has been converted to an Image.
				var image = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xxxx___x_xx_x_xx_xxx_xx(bitmap);
				bitmap.Dispose();
				return image;
			}
			else if (path.EndsWith(DecodeString("b$?\u0003\u0018", "¶\u0080Þ6è¯-§sä"), StringComparison.OrdinalIgnoreCase))
			{
				// This branch ignores width and height and returns the image at its decoded size.
				Logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("\u0017:999E\u001F\u001F\u0015ö¨ÿäòÇÎÁÊà³¡õ°\u008C\u008B\u0095Øa' byAZ\u0011QR'*1u", ""), Array.Empty<object>()), 27);
				Image convertedImage = null;
				using (var bitmap = SKBitmap.Decode(path))
				{
					using (var stream = new MemoryStream())
					{
						bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
						// Encode leaves the stream at its end; without rewinding, FromStream would
						// find no data.
						stream.Seek(0, SeekOrigin.Begin);
						convertedImage = Image.FromStream(stream);
					}
				}

				return convertedImage;
			}
			else
			{
				Image loadedImage = null;
				try
				{
					loadedImage = Image.FromFile(path);
				}
				catch (NotSupportedException)
				{
					// The fallback receives the requested size directly, and a null bitmap makes
					// the method return null.
					using (var bitmap = _x___x_xxxxx_____x___x_.__x___x_xxxxxxx__x___xxx(path, width,
						height))
					{
						if (bitmap != null)
						{
							loadedImage = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xxxx___x_xx_x_xx_xxx_xx(bitmap);
							return loadedImage;
						}
					}

					return null;
				}

				// Resizing happens only when both dimensions are given; passing only one returns
				// the image at its original size.
				if ((width != -1) && (height != -1))
					return loadedImage.WithBoxSize(width, height);

				return loadedImage;
			}
		}

		public Image LoadResourceImage(string resourceName)
		{
			// Names with this prefix load from the assembly that contains the referenced type; all
			// other names use Xwt's default lookup.
			if (resourceName.StartsWith(DecodeString("KNHvI# >y\u001D\n\u001E\u0016T", "")))
				return Image.FromResource(typeof(______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____).Assembly,
					resourceName);
			return Image.FromResource(resourceName);
		}

		public Image LoadResourceImage(System.Reflection.Assembly assembly,
			string resourceName)
		{
			return Image.FromResource(assembly, resourceName);
		}

		public Image LoadImageOrThumbnail(string path, long maxFileSize = 200000)
		{
			// With the default limit, a 150000-byte file loads in full, while a 300000-byte or
			// missing file goes to LoadThumbnail.
			if (File.Exists(path) && new FileInfo(path).Length <= maxFileSize)
				return LoadImage(path);
			return LoadThumbnail(path, null);
		}

		public Image LoadThumbnail(string path, int? size)
		{
			if (Path.GetExtension(path) == __x________x__xxxxxx_._xx__xx__xx_x_x__x_xx___)
			{
				// The placeholder is loaded once, then rescaled to the requested size on each
				// call.
				if (_placeholderImage == null) _placeholderImage = ___xx__xx__xx___xxx_x_x.__x__________xxxxx_x_xxx.__x_x_x_x_x_xxx_xxx__x__("WelreLio.___xxx_x_x_xx__x_x____x_x_x.undone_xxx_.jpg");
				return _placeholderImage.WithSize((double)size.Value);
			}

			return ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.___xxx__xx__xx____x_x_(path, size);
		}

		private static string DecodeString(string value, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (var index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));

			return new string(chars);
		}
	}
}
