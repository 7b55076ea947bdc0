/*
 * Loads Xwt images from files and embedded resources, choosing how to load a file by its
 * extension. One extension goes through a bitmap helper and a conversion step, another is decoded
 * with SkiaSharp and re-encoded as PNG in memory, and the rest go to Image.FromFile, with the
 * bitmap helper as a fallback. LoadPreview and LoadFileIcon pick between the full image and an
 * icon, and one icon is cached in a static field. IocRegistration fills a TinyIoC container and
 * then passes it on to a further registration call. Every string literal is run through
 * DecodeString before use.
 */
using SkiaSharp;
using System;
using System.IO;
using System.Reflection;
using TinyIoC;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	public class ImageFactory
	{
		public ImageFactory()
		{
		}

		public Image LoadImage(string path, int width = -1, int height = -1)
		{
			// The helper's bitmap is disposed as soon as the conversion returns, so only the
			// converted image leaves this branch.
			if (path.EndsWith(DecodeString("¥áïÇ", "\u0015¬K~P"), StringComparison.OrdinalIgnoreCase))
			{
				var bitmap = _______xx_x__xx____x_x__.__x_xxxxxxxxx_xxxxxx__x.__xx__xx__xx_xxxx__xxxxx(path, width, height);
				var svg = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x__x_x_____x_xxxx_xxxxx(bitmap);
				bitmap.Dispose();
				return svg;
			}

			// A message is logged before decoding, and SkiaSharp then re-encodes the file at
			// quality 100 so that Xwt gets a PNG stream it can read.
			if (path.EndsWith(DecodeString("Òsnpi", ""), StringComparison.OrdinalIgnoreCase))
			{
				Logger.__xx_xxxxxxxx___xxxxx_xx(
						_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
								DecodeString("&\tèæè¶îÈÄÅ\u0099°µ¡¶¹\u0090\u0099Ñ\u008Co'bz}G\nP\u0018\u00111(6+B\0\u001D\u0016\u0019à¢", ""),
								Array.Empty<object>()
						),
						27
				);

				using (var bitmap = SKBitmap.Decode(path))
				using (var stream = new MemoryStream())
				{
					bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);

					// Encode leaves the stream positioned at its end, so without this rewind
					// FromStream would read no data.
					stream.Seek(0, SeekOrigin.Begin);
					return Image.FromStream(stream);
				}
			}

			Image image;
			// FromFile throws NotSupportedException for formats it cannot read; the fallback
			// returns null when the helper also yields nothing, so callers must handle a null
			// image.
			try
			{
				image = Image.FromFile(path);
			}
			catch (NotSupportedException)
			{
				using (var bitmap = _______xx_x__xx____x_x__.__x_xxxxxxxxx_xxxxxx__x.__xx__xx__xx_xxxx__xxxxx(path, width, height))
				{
					if (bitmap != null) return _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x__x_x_____x_xxxx_xxxxx(bitmap);
				}

				return null;
			}

			// Resizing needs both dimensions: with width 100 and height -1 the image keeps its own
			// size.
			if (width != -1 && height != -1)
			{
				return image.WithBoxSize(width, height);
			}

			return image;
		}

		public Image LoadResource(string resourceName)
		{
			// Names with this prefix are read from the assembly that defines the named type; any
			// other name goes to Xwt's single-argument overload.
			if (resourceName.StartsWith(
					DecodeString("ðÃ×û²¦§»ò\u00A0\u0085\u0083\u009D.", "ößeh\u001E\u0011wðO7")
			))
			{
				return Image.FromResource(typeof(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x).Assembly, resourceName);
			}

			return Image.FromResource(resourceName);
		}

		public Image LoadResource(Assembly assembly, string resourceName)
		{
			return Image.FromResource(assembly, resourceName);
		}

		/// <summary>
		/// With the default limit, a 150,000-byte file is loaded at full size through LoadImage,
		/// while a 250,000-byte file or a missing path gets its file icon with no size.
		/// </summary>
		public Image LoadPreview(string path, long maxFileSize = 200_000)
		{
			if (File.Exists(path) &&
					new FileInfo(path).Length <= maxFileSize)
			{
				return LoadImage(path);
			}

			return LoadFileIcon(path, null);
		}

		public Image LoadFileIcon(
				string path,
				int? size
		)
		{
			// Path.GetExtension includes the leading dot, and == compares case-sensitively, unlike
			// the case-insensitive checks in LoadImage.
			if (Path.GetExtension(path) == ___xx_xxx_________xx_x__.__x__xxxxx__xx__xx__x__x.__xxx__xxx________xx)
			{
				// The icon is loaded on first use and then shared by every instance through the
				// static field.
				if (_extensionIcon == null)
				{
					_extensionIcon =
							_xxx_x__x__x__xxxx__xx__.Images.LoadResource(
									DecodeString("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009Cý¥¡¯\u00A0°\u0097£\u0092\u0097nt Pr@XHHK#)z+\u000C\u000E", "")
							);
				}

				// A requested size applies only to the returned image, and the cached icon keeps
				// its own size.
				return size.HasValue ? _extensionIcon.WithSize(size.Value) : _extensionIcon;
			}

			return _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_xxxxxx__xx_x__xxxx(path, size);
		}

		/// <summary>
		/// Each character is XORed with (key + 7·i) % 255, where key is the sum of the first four
		/// salt characters; with key 10, the character at index 2 is XORed with 24.
		/// </summary>
		private static string DecodeString(string value, string salt)
		{
			char key = (char)(salt[0]
				+ salt[1]
				+ salt[2]
				+ salt[3]);

			var b = value.ToCharArray();
			for (var i = 0; i < b.Length; i++)
			{
				b[i] = (char)(b[i] ^ ((key + i * 7) % 255));
			}

			return new string(b);
		}

		private static Image _extensionIcon;

		/// <summary>
		/// One logger is created for the type when the class is first used, and its name also comes
		/// from DecodeString.
		/// </summary>
		private static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger = _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(
				DecodeString("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;XFYZLP6\u00049:\u0005\u000C=\u0016\u0010äëöè", "")
		);
	}

	/// <summary>
	/// Singletons registered here return one shared instance each time they are resolved.
	/// </summary>
	public static class IocRegistration
	{
		/// <summary>
		/// Registers the dependencies in the IOC container.
		/// </summary>
		public static void RegisterDependencies(
				TinyIoCContainer container,
				_xxxxx_____xx_xx__x_xxxx.___xx_xx__xxxxxxxxxxx_x_ resolver,
				___xx_xxx_________xx_x__._xx___xxx_xxxxx____xxxx_ options
		)
		{
			container.Register<___xx_x__xx_xx___xxx_>().AsSingleton();
			// This factory resolves the singleton registered just above, so both types yield the
			// same object.
			container.Register<_xxxxx_____xx_xx__x_xxxx._x_x__x_xx_xxx__xxxxxxxx>(
					(iocContainer, parameters) =>
					{
						return iocContainer.Resolve<___xx_x__xx_xx___xxx_>();
					}
			);

			container.Register<_xxxxx_____xx_xx__x_xxxx._x_xxx_x__x_____xx__xxx>().AsSingleton();

			container.Register<___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx.ICoreBlobStore,
					___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx._xx__x___x_x_xx__xxx_._x____x___xxxxx__x_xx>()
			       .AsSingleton();

			container.Register<___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IBrainFilePathResolverFactory,
					_xxxxx_____xx_xx__x_xxxx._x__x__xxxxxx_x_x_x_x>()
			       .AsSingleton();

			container.Register<_xxxxx_____xx_xx__x_xxxx._x____________x_xx_x_x_>().AsSingleton();
			container.Register<_xxxxx_____xx_xx__x_xxxx.__xx__x_x_xxx___x______>().AsSingleton();

			container.Register<_xxxxx_____xx_xx__x_xxxx._xxx_xx_xx_x_xxxxx_xxx_x.IServerLogicConnectorFactory, _xxxxx_____xx_xx__x_xxxx._xxx_xx_xx_x_xxxxx_xxx_x._x_x_x_x_____x__x_>();
			container.Register<___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_.IDataExchangeLoggerProvider,
					___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._xxxxxx_xxxxxxx__xx>();
			container.Register<_xxxxx_____xx_xx__x_xxxx._x__xxxxx__x_xxxxxxx_x>().AsSingleton();

			// Runs after all the registrations above, with the same container, resolver and
			// options.
			_xxxxx_____xx_xx__x_xxxx.______xx_x__x____xx____x.__xxx__x___x___xxx_____(container, resolver, options);
		}
	}
}
