/*
 * Loads images for the desktop UI, choosing between SkiaSharp decoding and the Xwt loader by file
 * suffix. It also supplies previews and file icons. Files the Xwt loader rejects fall back to
 * Skia. Placeholder files share one embedded icon, loaded on first use and kept in a static field.
 */
using System;
using System.IO;
using System.Reflection;
using SkiaSharp;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.SkiaCommon;
using WelreLio.Sys.Logging;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	public class ImageLoader
	{
		private static readonly ILogger _logger = LogManager.GetLogger(Decrypt("\u00ADimMd|ME\u001C}%4%!3\u0013D5\u001D\u000CíùûëëÄÑÐÛ\u0088\u00AD½»\u0086\u008D\u009D", "Jæ%£¯\u0091Âº"));

		private static Image _placeholderIcon;

		public Image LoadImage(string path, int width = -1, int height = -1)
		{
			// Skia decodes files with this suffix at the requested size. The bitmap is disposed
			// once the platform image has been made from it.
			if (path.EndsWith(Decrypt("Ösqi", ""), StringComparison.OrdinalIgnoreCase))
			{
				SKBitmap bitmap = SkiaImageLoader.LoadBitmap(path, width, height);
				Image image = App.Platform.ToImage(bitmap);
				bitmap.Dispose();
				return image;
			}
			if (path.EndsWith(Decrypt("z,\u0007\u000B\0", "\u0095\u008CçJÄM?wç®µ"), StringComparison.OrdinalIgnoreCase))
			{
				_logger.Warn(LogFormat.Format(Decrypt("Ôûæøú\u0084ØÞÖ·ç¾§³\u0080\u008F\u0082\u008B sa5pLKU\u0018^fc#>\0\u0019P\u001E\u0013äëö´", "")), 27);
				// Skia decodes the file and re-encodes it as PNG at quality 100 in memory. The
				// stream is rewound so Image.FromStream reads from the start.
				using (SKBitmap decoded = SKBitmap.Decode(path))
				{
					using (MemoryStream stream = new MemoryStream())
					{
						decoded.Encode(stream, SKEncodedImageFormat.Png, 100);
						stream.Seek(0L, SeekOrigin.Begin);
						return Image.FromStream(stream);
					}
				}
			}
			Image loaded;
			try
			{
				loaded = Image.FromFile(path);
			}
			catch (NotSupportedException)
			{
				// When Xwt cannot read the format, Skia is tried instead; null is returned if it
				// also yields no bitmap.
				using (SKBitmap fallback = SkiaImageLoader.LoadBitmap(path, width, height))
				{
					if (fallback != null)
					{
						return App.Platform.ToImage(fallback);
					}
				}
				return null;
			}
			// The image is resized only when both width and height are given; a single dimension
			// is ignored on this path.
			if (width != -1 && height != -1)
			{
				return loaded.WithBoxSize(width, height);
			}
			return loaded;
		}

		public Image LoadResource(string resourceName)
		{
			// Names with this prefix are looked up in the assembly that defines ApiClient.
			if (resourceName.StartsWith(Decrypt("", "")))
			{
				return Image.FromResource(typeof(ApiClient).Assembly, resourceName);
			}
			return Image.FromResource(resourceName);
		}

		public Image LoadResource(Assembly assembly, string resourceName)
		{
			return Image.FromResource(assembly, resourceName);
		}

		public Image LoadPreview(string path, long maxFileSize = 200000L)
		{
			// The limit defaults to 200000 bytes. A missing or larger file shows its file icon
			// instead of being decoded.
			if (File.Exists(path) && new FileInfo(path).Length <= maxFileSize)
			{
				return LoadImage(path);
			}
			return GetFileIcon(path, null);
		}

		public Image GetFileIcon(string path, int? size)
		{
			if (Path.GetExtension(path) == FileConstants.PlaceholderExtension)
			{
				// Loaded once and then shared by every later call.
				if (_placeholderIcon == null)
				{
					_placeholderIcon = App.Images.LoadResource(Decrypt(",\u0017ãÏæúËÇ\u009EóÛ¶§§µ\u0091Æ¦\u009B\u009Cbi`4eMIWH(?\u001B:\u000F\t\u001D[9íéãáïÒÈÐ\u0095²§·", "ûóä£Äö\u0002VM"));
				}
				if (!size.HasValue)
				{
					return _placeholderIcon;
				}
				return _placeholderIcon.WithSize(size.Value);
			}
			return App.Platform.GetFileIcon(path, size);
		}

		private static string Decrypt(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
