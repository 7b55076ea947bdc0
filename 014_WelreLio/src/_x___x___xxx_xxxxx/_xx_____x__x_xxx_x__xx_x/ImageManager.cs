/*
 * Loads images in the background and caches them per source location. RequestImage drops requests
 * already pending and queues the rest, and the queue calls ProcessRequest for each one.
 * ProcessRequest gets a cached or freshly loaded image from Load and resizes it to the request's
 * fitted size when needed. It then raises ImageLoaded and clears the pending entry. Subclasses
 * supply loading from a file, a stream or a name, plus resizing, recoloring and average color.
 */
namespace WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x
{
	using CoreFx;
	using CoreFx.System.Drawing;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___;
	using _xxxx_xxx__x_xxx_x_x__x_ = WelreLio.Graphics.ArgbColor;

	public abstract class ImageManager<TImage> :
		IImageManager
	{
		private readonly WelreLio.__x___x___xx__x_x_xxxxx
			.WorkQueue<ImageRequest> loadQueue;

		protected abstract LoadedImage<TImage> LoadFromStream(Stream stream);

		protected abstract LoadedImage<TImage> LoadFromName(string name);

		protected abstract LoadedImage<TImage> LoadFromFile(string fileName);

		protected abstract TImage Resize(TImage image, SizeF size);

		protected abstract TImage Recolor(TImage image, _xxxx_xxx__x_xxx_x_x__x_ color);

		public abstract _xxxx_xxx__x_xxx_x_x__x_ GetAverageColor(ImageRequest request);

		public abstract _xxxx_xxx__x_xxx_x_x__x_ GetAverageColor(TImage image);

		public event EventHandler<ImageLoadedEventArgs> ImageLoaded;

		private readonly ImageCache<TImage> cache =
			new ImageCache<TImage>();

		/// <summary>
		/// Requests queued but not yet processed, guarded by locking the list itself; matching uses
		/// struct equality, so requests that differ only in Id count as distinct.
		/// </summary>
		private readonly List<ImageRequest>
			pending =
			new List<ImageRequest>();

		public ImageManager()
		{
			loadQueue =
					new WelreLio.__x___x___xx__x_x_xxxxx.WorkQueue<ImageRequest>
					(2, ProcessRequest);
		}

		void OnImageLoaded(Guid id)
		{
			ImageLoaded?.Invoke(
				this,
				new ImageLoadedEventArgs
				{
					Id = id
				});
		}

		public bool IsCached(ImageRequest request)
		{
			return cache.Contains(request);
		}

		public TImage GetImage(ImageRequest request)
		{
			return cache.Get(request);
		}

		public SizeF GetImageSize(ImageRequest request)
		{
			return cache.GetImageSize(request);
		}

		public void RemoveImage(string path)
		{
			cache.Remove(path);
		}

		public void RequestImage(ImageRequest request)
		{
			// The lock makes the check and the add atomic against the removal in ProcessRequest,
			// so a request equal to one still pending is not queued twice.
			lock (pending)
			{
				// Used to check if already waiting for this image
				if (!pending.Contains(request))
				{
					pending.Add(request);

					loadQueue.Enqueue(request);
				}
			}
		}

		public void ProcessRequest(ImageRequest request)
		{
			CachedImage<TImage> cached = Load(request);

			// When Load returns null, this returns before raising ImageLoaded and before removing
			// the request from pending.
			if (cached == null)
			{ return; }

			SizeF size = WelreLio.Core.Maths.SizeMath.ZoomSize(cached.OriginalSize, request.Size, request.SizeMode, false);

			// An entry fitted for another request size is resized from its held image and replaces
			// the entry under the same location, keeping the original size and bit depth.
			if (cached.Size != size)
			{
				Log.__xxxx__x_x_x_xxx_x_x_x_(
					WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
						Decode("", "\u0008\u0090ç\u000C"),
						new object[] { cached.Size, size, request.Source.Location }),
					74);

				CachedImage<TImage> resized =
					new CachedImage<TImage>(Resize(cached.Image, size), size, cached.OriginalSize, cached.BitsPerPixel);

				cache.Add(request.Source.Location, resized);
			}

			// Raised after the cache update, so the new entry is already stored when handlers run.
			OnImageLoaded(request.Id);

			lock (pending)
			{ pending.Remove(request); }
		}

		private CachedImage<TImage> Load(ImageRequest request)
		{
			// Reloads from the source when nothing is cached or the fitted width exceeds the
			// cached width. With 200 cached, a fit of 400 reloads, while a fit of 150 reuses the
			// entry for ProcessRequest to shrink.
			var changed = false;
			var bitmapInfo = cache.GetBestQuality(request);
			if (bitmapInfo == null)
			{ changed = true; }
			else
			{
				SizeF contentSize = WelreLio.Core.Maths.SizeMath.ZoomSize(bitmapInfo.OriginalSize, request.Size, request.SizeMode, false);

				if (contentSize.Width > bitmapInfo.Size.Width)
				{ changed = true; }
			}

			if (changed)
			{
				LoadedImage<TImage> loaded;
				TImage image;
				SizeF size, fittedSize, limitedSize;

				// The source kind picks the loader. Resource names are looked up in the assembly
				// holding IImageManager, the stream is disposed after LoadFromStream, and any
				// other kind throws.
				if (request.Source.Kind == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.ImageSourceKind.____x__xxx_xx___xxx_)
				{
					loaded = LoadFromFile(request.Source.Location);
				}
				else if (request.Source.Kind == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.ImageSourceKind._xx__x_x_____x_xx__xx_)
				{
					using (Stream stream = typeof(IImageManager).Assembly.GetManifestResourceStream(request.Source.Location))
					{
						loaded = LoadFromStream(stream);
					}
				}
				else if (request.Source.Kind == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.ImageSourceKind._____x_______xxx_x__x__x)
				{
					loaded = LoadFromName(request.Source.Location);
				}
				else
				{
					throw new Exception(Decode("", ")I\nk¯'\u0015.") + "__x___x_xx__x__x___xx__x" + Decode("\u0086ÂÚ\u009B", "") + nameof(ImageRequest.Source));
				}

				// A failed load is logged and nothing is cached.
				if (!loaded.Success)
				{
					Log.__xxxx__x_x_x_xxx_x_x_x_(
						WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
							Decode("", "öÓz!\u008EEI×á"),
							new object[] { request.Source.Location }),
						132);
					return null;
				}

				image = loaded.Image;
				size = loaded.Size;
				fittedSize = WelreLio.Core.Maths.SizeMath.ZoomSize(loaded.Size, request.Size, request.SizeMode, false);
				limitedSize = WelreLio.Core.Maths.SizeMath.LimitArea(loaded.Size, 20000);

				// Resizes only when both sizes differ from the loaded one and picks the wider of
				// the two. For example, loaded width 1000, fitted 300 and limited 800 give 800.
				// The loaded image is then disposed if it is IDisposable.
				if (fittedSize != loaded.Size && limitedSize != loaded.Size)
				{
					if (limitedSize.Width > fittedSize.Width)
					{ size = limitedSize; }
					else
					{ size = fittedSize; }

					image = Resize(loaded.Image, size);
					(loaded.Image as IDisposable)?.Dispose();
				}

				// Tintable images whose average brightness is below 64 are recolored to White.
				if (request.Source.AllowTint)
				{
					if (GetAverageColor(image).Brightness < 64)
					{ image = Recolor(image, _xxxx_xxx__x_xxx_x_x__x_.White); }
				}

				// OriginalSize keeps the loaded size, which later ZoomSize calls fit against.
				bitmapInfo = new CachedImage<TImage>(image, size, loaded.Size, loaded.BitsPerPixel);

				cache.Add(request.Source.Location, bitmapInfo);
			}

			return bitmapInfo;
		}

		private static string Decode(string encoded, string key)
		{
			// Keys shorter than four characters leave the text unchanged; otherwise this applies
			// the same XOR as the element classes.
			if (key.Length < 4) return encoded;
			char seed =
				(char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);

			char[] cc = encoded.ToCharArray();
			for (int i = 0; i < cc.Length; i++)
			{
				cc[i] =
					(char)(cc[i] ^ ((seed + i * 7) % 255));
			}
			return new string(cc);
		}

		private static readonly WelreLio.__x___x___xx__x_x_xxxxx
			._x_xx_x_xx__x_x_xx_x_x_.ILogger Log =
			WelreLio.__x___x___xx__x_x_xxxxx
			._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_
			.GetLogger(Decode("ÊÊÊÊÊÊÊ", "¾\u0099Â|Æ0"));
	}
}
