/*
 * Loads Xwt images from files, embedded resources or file icons. LoadImage picks a route by file
 * suffix. One suffix goes through a bitmap loader and a conversion, another is decoded with
 * SkiaSharp and re-encoded as PNG in memory, and any other file uses Image.FromFile, falling back
 * to the bitmap loader for unsupported formats. LoadImageOrIcon sends existing files up to
 * maxFileSize bytes to LoadImage and all other paths to LoadFileIcon. LoadFileIcon gives files
 * with the cache extension one shared default icon.
 */
using System;
using System.IO;
using System.Reflection;
using SkiaSharp;
using WelreLio.__x___x___xx__x_x_xxxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx {
	public class ImageLoader {

		/// <summary>
		/// Static, so it is loaded once and shared by every ImageLoader.
		/// </summary>
		private static Image defaultIcon;
		private static readonly _x_xx_x_xx__x_x_xx_x_x_.ILogger Log = _x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(DecodeString("£\u0096cOfzKG\u001Es[6''5\u0011F+\u0013\u000EïÿýééÊÏÒÙ\u008E«¿¹¸\u0083\u009F", "°\u0008kÓ³\\Ç"));

		public Image LoadImage(string path, int width = -1, int height = -1) {
			// Suffix checks ignore case. This branch passes width and height to the bitmap loader
			// and disposes the bitmap once it has been converted.
			if (path.EndsWith(DecodeString("\u0002@L&", "CR[;V"), StringComparison.OrdinalIgnoreCase)) {
				var bitmap = WelreLio._x__xx___x___xxx___xx__.___xx___xxx__xxxxx_x_x.___x__xx___x___x_x____xx(path, width, height);
				var loadedImage = __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xx___xx__x___x_____xx(bitmap);
				bitmap.Dispose();
				return loadedImage;
			}
			if (path.EndsWith(DecodeString("J\u001C\u0017\u001Bð", ""), StringComparison.OrdinalIgnoreCase)) {
				Log.__xxxx__x__xxxxx__xxx(_x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(DecodeString("\u009A¥´\u008A\u008CÒ\u008Amgx6mVDQ\\34n!3C\u0006\u001E\u0019\u001B¦ì´µÕÌÒÇ\u009E¬¡²½\u0084Æ", "ûògy\u0010ÑØ"), Array.Empty<object>()), 27);
				// Decoded at its own size; width and height are not used on this route.
				using (var bitmap = SKBitmap.Decode(path)) {
					using (var stream = new MemoryStream()) {
						bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
						// Rewinds the stream, because Encode leaves its position at the end and
						// FromStream would otherwise read nothing.
						stream.Seek(0L, SeekOrigin.Begin);
						return Image.FromStream(stream);
					}
				}
			}
			Image image;
			try {
				image = Image.FromFile(path);
			}
			catch (NotSupportedException) {
				using (var bitmap = WelreLio._x__xx___x___xxx___xx__.___xx___xxx__xxxxx_x_x.___x__xx___x___x_x____xx(path, width, height)) {
					if (bitmap != null) {
						return __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xx___xx__x___x_____xx(bitmap);
					}
				}
				return null;
			}
			// Resizing needs both dimensions: LoadImage(p, 64) leaves height at -1 and returns the
			// image at its own size.
			if (width != -1 && height != -1) {
				return image.WithBoxSize(width, height);
			}
			return image;
		}
		
		public Image LoadResourceImage(string resourceName) {
			// Names with this prefix load from the assembly that holds the referenced type; all
			// others go to the single-argument overload.
			if (resourceName.StartsWith(DecodeString("ùÜÞ\u0080»±¾°Ë¯\u009C\u0088g'", "\u0014¥@³8Àµ\u009F"))) {
				return Image.FromResource(typeof(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_).Assembly, resourceName);
			}
			return Image.FromResource(resourceName);
		}

		private static string DecodeString(string value, string key) {
			// Same transform as in AccountHandler: the key needs at least four characters, and
			// each char is XORed with (seed + 7i) mod 255.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (var i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		
		public Image LoadResourceImage(Assembly assembly, string resourceName) {
			return Image.FromResource(assembly, resourceName);
		}
		
		public Image LoadImageOrIcon(string path, long maxFileSize = 200000L) {
			// A missing file, or one larger than maxFileSize, gets an icon instead; with the
			// default limit, a 250000-byte file goes to LoadFileIcon. LoadImage is called without
			// a size, so no resizing happens.
			if (File.Exists(path) && new FileInfo(path).Length <= maxFileSize) {
				return LoadImage(path);
			}
			return LoadFileIcon(path);
		}
		
		public Image LoadFileIcon(string path, int? size = null) {
			// Path.GetExtension includes the leading dot, and the comparison is exact and
			// case-sensitive.
			if (Path.GetExtension(path) == WelreLio._xxx_____xx_x_x_xx__x._____xx__xx_xxxx__xxx._x_x_xx_x_xx__xx_xx_xx_x) {
				// Loaded on first use, then reused for every matching path.
				if (defaultIcon == null) {
					defaultIcon = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.__x_xxx_x_____xx_____x(DecodeString("D\u007F{g^RS/f\u000B3.\u000F\u001F\u001D\t®ÎãôûÆÙ\u009FüÚ\u00A0¬¡·\u0096\u00A0\u0093\u0098\u0090u#QuA[IGJ (}*\u000F\u000F", ""));
				}
				// A requested size is applied on each call; without one, the shared icon is
				// returned as it is.
				return size.HasValue ? defaultIcon.WithSize(size.Value) : defaultIcon;
			}
			// Every other path goes to another component, together with the optional size.
			return __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_.__x__x__xx___x_xxxxx____(path, size);
		}
	}
}
