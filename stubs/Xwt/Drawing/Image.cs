// Stand-in for the Xwt UI toolkit (headless): images keep their size and source bytes and draw nothing.
using System;
using System.IO;
using System.Reflection;

namespace Xwt.Drawing
{
	public enum ImageFileType { Png, Jpeg }
	public enum ImageFormat { Other }

	public class Image : IDisposable
	{
		internal byte[] Data;
		Size size;
		bool hasSize;

		protected Image ()
		{
		}

		protected Image (Image source)
		{
			Data = source.Data;
			NativeImage = source.NativeImage;
			size = source.size;
			hasSize = source.hasSize;
			Alpha = source.Alpha;
			Tag = source.Tag;
		}

		internal Image (byte[] data, Size size)
		{
			Data = data;
			this.size = size;
			hasSize = true;
		}

		public object Tag { get; set; }

		/// <summary>The platform image this one wraps, if it was made from one.</summary>
		internal object NativeImage;

		public double Alpha { get; private set; } = 1;

		public Size Size => hasSize ? size : DefaultSize;

		internal virtual Size DefaultSize => Size.Zero;
		public double Width => Size.Width;
		public double Height => Size.Height;

		public static Image FromResource (string resource) => FromResource (Assembly.GetCallingAssembly (), resource);

		public static Image FromResource (Assembly assembly, string resource)
		{
			if (string.IsNullOrEmpty (resource)) // no such resource: the same placeholder as for a missing one
				return new Image (Array.Empty<byte> (), new Size (16, 16));
			using (var s = assembly.GetManifestResourceStream (resource)) {
				if (s == null)
					return new Image (Array.Empty<byte> (), new Size (16, 16));
				return FromStream (s);
			}
		}

		/// <summary>Wraps a platform image (e.g. an NSImage); its size is set with WithSize.</summary>
		public static Image FromNativeImage (object nativeImage)
			=> new Image (Array.Empty<byte> (), new Size (16, 16)) { NativeImage = nativeImage };

		public static Image FromFile (string file)
		{
			using (var s = File.OpenRead (file))
				return FromStream (s);
		}

		public static Image FromStream (Stream stream)
		{
			var ms = new MemoryStream ();
			stream.CopyTo (ms);
			var data = ms.ToArray ();
			return new Image (data, ReadSize (data));
		}

		/// <summary>Reads the pixel size from a PNG, GIF or BMP header; other formats get a nominal size.</summary>
		static Size ReadSize (byte[] d)
		{
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
				return new Size ((d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19], (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23]);
			if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F')
				return new Size (d[6] | (d[7] << 8), d[8] | (d[9] << 8));
			if (d.Length >= 26 && d[0] == 'B' && d[1] == 'M')
				return new Size (BitConverter.ToInt32 (d, 18), Math.Abs (BitConverter.ToInt32 (d, 22)));
			return new Size (16, 16);
		}

		public Image WithSize (double width, double height) => new Image (this) { size = new Size (width, height), hasSize = true };
		public Image WithSize (Size size) => WithSize (size.Width, size.Height);
		public Image WithSize (double squaredSize) => WithSize (squaredSize, squaredSize);
		public Image WithBoxSize (double maxWidth, double maxHeight)
		{
			var s = Size;
			if (s.Width <= 0 || s.Height <= 0)
				return WithSize (maxWidth, maxHeight);
			double f = Math.Min (maxWidth / s.Width, maxHeight / s.Height);
			return WithSize (s.Width * f, s.Height * f);
		}
		public Image WithBoxSize (double maxSize) => WithBoxSize (maxSize, maxSize);

		public BitmapImage ToBitmap () => new BitmapImage (this);
		public BitmapImage ToBitmap (double scaleFactor, ImageFormat format = ImageFormat.Other) => new BitmapImage (this);

		public void Save (string file, ImageFileType fileType)
		{
			File.WriteAllBytes (file, Data ?? Array.Empty<byte> ());
		}

		public virtual void Dispose ()
		{
		}
	}

	public class BitmapImage : Image
	{
		internal BitmapImage (Image source) : base (source)
		{
		}

		public int PixelWidth => (int)Width;
		public int PixelHeight => (int)Height;

		public Color GetPixel (int x, int y) => Colors.Transparent;
		public void SetPixel (int x, int y, Color color)
		{
		}
	}

	/// <summary>An image drawn by code on demand; headless, so it keeps its size only.</summary>
	public abstract class DrawingImage : Image
	{
		protected DrawingImage ()
		{
		}

		internal override Size DefaultSize => GetDefaultSize ();

		/// <summary>The size the image has unless one is asked for.</summary>
		protected virtual Size GetDefaultSize () => new Size (16, 16);

		protected virtual void OnDraw (Context ctx, Rectangle bounds)
		{
		}
	}
}
