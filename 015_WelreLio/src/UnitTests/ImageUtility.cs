/*
 * Loads Xwt images from files and embedded resources. Two file extensions are decoded through
 * SkiaSharp, and other files go to Xwt. If Xwt throws NotSupportedException, Skia is tried
 * instead. ImageFromFileWithSizeCheck loads small files directly and sends large or missing ones
 * to ImageFromFileWithSizeBox. That method gives brain files one shared, lazily loaded resource
 * image and resolves all other paths through the client. Every string literal passes through
 * Unscramble before use.
 */
using System;
using System.IO;
using WelreLio.Core.Core.Platforms;
using WelreLio.Core.Core.Models.Entities.Files;
using WelreLio.SkiaImaging;
using Xwt.Drawing;

namespace WelreLio.UnitTests {
	public class ImageUtility {
		/// <summary>
		/// Shared by all instances and loaded on the first brain-file request, with no locking.
		/// </summary>
		private static Image _image512x512;

		/// <summary>
		/// The two optional ints are a box width and height, where -1 means unset. The final box
		/// resize happens only when both are set.
		/// </summary>
		public Image ImageFromFile(string Path, int CheckAlreadyExistBlankFile = -1, int CheckAlreadyExistBlankFileH = -1) {
			if (Path.EndsWith(Unscramble(")}c{", "0Û±IÊÍ"), System.StringComparison.OrdinalIgnoreCase)) {
				SkiaSharp.SKBitmap SkiaSharpBitmap = SkiaSharpAdapter.LoadImageFromPathAsByte(Path, CheckAlreadyExistBlankFile, CheckAlreadyExistBlankFileH);
				Image NewIMage = Keyz.Client.GetImageFromSkiaBitMap(SkiaSharpBitmap);
				// The Skia bitmap is disposed once the client has converted it, so the returned
				// image must not depend on it.
				SkiaSharpBitmap.Dispose();
				return NewIMage;
			}
			if (Path.EndsWith(Unscramble("4VMMF", "\u008D\u0014n\nIäy'Ãq"), System.StringComparison.OrdinalIgnoreCase)) {
				_LoggerInstance.Write(Logging.LogText.Format(Unscramble("\u0086©\u0088\u0086\u0088Ö\u008Eicd:QZ@UX78r-\u000FG\u0002\u001A\u001Dçªð¸±ÑÈÖËâ\u00A0½¶¹\u0080Â", "ÜQw.\u0097LÉ"), Array.Empty<object>()), 27);

				// The file is re-encoded to PNG at quality 100 in memory. The stream is then
				// rewound so Image.FromStream reads from the start.
				using (SkiaSharp.SKBitmap SkiaSharpBitmap = SkiaSharp.SKBitmap.Decode(Path)) {
					using (MemoryStream Stream = new MemoryStream()) {
						SkiaSharpBitmap.Encode(Stream, SkiaSharp.SKEncodedImageFormat.Png, 100);
						Stream.Seek(0, SeekOrigin.Begin);

						return Image.FromStream(Stream);
					}
				}
			}
			Image LoadedImage;
			try
				{
				LoadedImage = Image.FromFile(Path);
			}
			catch (System.NotSupportedException) {
				using (SkiaSharp.SKBitmap bitmapSkia = SkiaSharpAdapter.LoadImageFromPathAsByte(Path, CheckAlreadyExistBlankFile, CheckAlreadyExistBlankFileH)) {
					if (bitmapSkia != null) {
						return Keyz.Client.GetImageFromSkiaBitMap(bitmapSkia);
					}
					return null;
				}
			}
			return (CheckAlreadyExistBlankFile != -1 && CheckAlreadyExistBlankFileH != -1) ?
				 LoadedImage.WithBoxSize(CheckAlreadyExistBlankFile, CheckAlreadyExistBlankFileH) : LoadedImage;
		}

		public Image ImageFromResource(string ResourcePath) {
			if (ResourcePath.StartsWith(Unscramble("j-)\u0011(\0\u0001\u0001X>ëù÷·", "µxâ-\u0015¢®²qí¼\u0019"))) {
				return Image.FromResource(typeof(CoreResources).Assembly, ResourcePath);
			}
			return Image.FromResource(ResourcePath);
		}

		public Image ImageFromResource(System.Reflection.Assembly ResourceAssembly, string ResourcePath) {
			return Image.FromResource(ResourceAssembly, ResourcePath);
		}

		private static readonly Logging.ILogger _LoggerInstance = Logging.Logger.GetNamedInstance(Unscramble("lW#\u000F&:\u000B\u0007^3\u001BöççõÑ\u0086ëÓÎ¯¿½©©\u008A\u008F\u0092\u0099Ij|xGB\\", "LV^7ºÑ"));
		/// <summary>
		/// Files larger than MaxSizeAllowed bytes (200000 by default), or files that don't exist,
		/// go through ImageFromFileWithSizeBox with no size instead of being loaded directly.
		/// </summary>
		public Image ImageFromFileWithSizeCheck(string Path, long MaxSizeAllowed = 200000) {
			if (System.IO.File.Exists(Path) && new System.IO.FileInfo(Path).Length <= MaxSizeAllowed) {
				return ImageFromFile(Path);
			}
				return ImageFromFileWithSizeBox(Path, null);
		}
		public Image ImageFromFileWithSizeBox(string ThePath, int? SizeBox) {
			// This extension test is exact and case-sensitive, unlike the EndsWith checks in
			// ImageFromFile.
			if (System.IO.Path.GetExtension(ThePath) == WelreLioFile.FileExtension) {
				if (_image512x512 == null) {
					_image512x512 = Keyz.Images.ImageFromResource(Unscramble("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7iJORY0d\u0015=9\u0007\u0018\u0018\u000FËêÿùí\u008BéÝÙ³±¿¢¸\u0080Å\u0082\u0097f", ""));
				}
				// When SizeBox is given, a sized image is returned; otherwise the shared instance
				// itself is returned.
				return SizeBox.HasValue ? _image512x512.WithSize(SizeBox.Value) : _image512x512;
			}
			return Keyz.Client.ResolveIntoImagePath(ThePath, SizeBox);
		}

		/// <summary>
		/// The seed is the sum of the first four Key characters, truncated to a char. Each
		/// character is XORed with ((Seed + Index * 7) % 255), because % binds tighter than ^. For
		/// example, seed 100 at index 2 uses 114. Applying the same key twice restores the text.
		/// </summary>
		private static string Unscramble(string Text, string Key) {
			char Seed = (char)(Key[0] + Key[1] + Key[2] + Key[3]);
			char[] Chars = Text.ToCharArray();
			for (int Index = 0; Index < Chars.Length; Index++) {
				Chars[Index] = (char)(Chars[Index] ^ (Seed + Index * 7) % 255);
			}
			return new string(Chars);
		}
	}
}
