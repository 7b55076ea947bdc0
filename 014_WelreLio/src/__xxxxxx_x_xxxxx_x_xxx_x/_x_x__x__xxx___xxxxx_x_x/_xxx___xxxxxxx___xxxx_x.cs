/*
 * Loads images for items, keeps them in a cache at a size fitted to each item, and resizes or
 * regenerates them in the background. Callers queue an item. The queue runs the update method with
 * a concurrency of two. That method gets or builds the cache entry, replaces it with a resized
 * copy when the required size has changed, and then raises the updated event with the item's id.
 * Subclasses supply the format-specific loading, resizing and transformation through the abstract
 * members. A shared pending list, guarded by a lock, keeps an item from being queued twice while
 * its update is still outstanding.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.___x_x_x_x________x.____xx_x_xx__x_x_xx;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.__xxxxx_____x_x__xxx__.__xxxxx_xxx______x_x__x_;
using WelreLio.__xxxxx_x_x_x______xxx___;
using WelreLio.__xxxxx_x_xx__xx_x___xxx;
using WelreLio.__xxxxx_x_xxx_x__xx___;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using __xxx__xx_xx_x__x_xx_x_;
using _x__x____x__xx_x_x;
using _xx_x_x__xxxxxx;
using ___xxxxx__x___xx____;
using ___xxx___x____xx;
using ___xxx_x_x__xxxx;
using ____xxx_x___xx_x___;

#endregion

namespace WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._x_x__x__xxx___xxxxx_x_x
{
	/// <summary>
	/// Generic over the concrete image type so that the caching and sizing logic here is
	/// independent of any imaging library.
	/// </summary>
	public abstract class _xxx___xxxxxxx___xxxx_x<TImage> : IImageManager
	{
		#region IImageManager

		// Raised when an item is updated
		public event EventHandler<_x_x__x_x_x_x___xx_> _x_xxxxx_xxx_xxxxx_x_;

		public bool _xxxxxxxx__xxx__xxx_xx(__xx_x__x__xx_xx__x__ item)
		{
			return cache._x_xx__xxx_xxx___x____(item);
		}

		// Decodes an encoded string
		static string DecodeString(string text, string key)
		{
			// The seed is the sum of the first four key characters, wrapped to 16 bits by the char
			// cast, so the key needs at least four characters.
			char seed = (char) (
					 key[0] +
					 key[1] +
					 key[2] +
					 key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with a mask that grows by 7 per position, modulo 255.
				// For example, a seed of 300 gives masks 45 and 52 at positions 0 and 1, so
				// applying the same key twice returns the input.
				chars[i] = (char)(
					 chars[i] ^
					 ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		// Gets an item

		public TImage _x_xxx_x_x___x__x____x__(__xx_x__x__xx_xx__x__ item)
		{
			return cache.__x_x_x____x_x_x_xx(item);
		}

		// Gets the dimensions of an item

		public CoreFx.System.Drawing.___xxxx_x_xxx__x__x_xxx __x_xx___x__xx__xxx___(__xx_x__x__xx_xx__x__ item)
		{
			return cache._x__x___x_xx_x_x_x_x_xx(item);
		}

		public void _x___xxx___xx__xx__xx_xx(string key)
		{
			cache._xx_xxxxxx___x__xxx____(key);
		}

		// Queues the specified item for updating
		public void _xxx___x____x_x_x_x__(__xx_x__x__xx_xx__x__ item)
		{
			// Checking and adding under one lock keeps two threads from both queuing the same
			// item; List.Contains compares items with Equals.
			lock (pendingItems)
			{
				if (!pendingItems.Contains(item))
				{
					pendingItems.Add(item);
					updateQueue._x_x_x__xxxx_xx__xxxx__(item);
				}
			}
		}

		// Actually updates an item
		public void ______xx____xxx_xxx_x_xx(__xx_x__x__xx_xx__x__ item)
		{
			// Returns null when no image source could be loaded, and in that case no event is
			// raised.
			___xx_____xxxxxxxxxxx<TImage> entry = GetOrCreateEntry(item);
			if (entry == null)
			{
				return;
			}
			CoreFx.System.Drawing.___xxxx_x_xxx__x__x_xxx targetSize;
			// Recomputes the wanted size from the entry's stored size and two item properties, so
			// a change in those properties triggers a resize here.
			targetSize = __x__xxx_xx__x__x_x_xx__.___x_xxx__xxxxx_x_xxx___(entry.__xx_xx____x__x___xxxxx_, item._x__x______xx__xxx_x__, item._x_xxx_x_____xx__xx_xx_, false);
			if (entry._xx_x_xx_xx__x___xx__xxx != targetSize)
			{
				Logger._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("¾\u0096\u0089ksyyy\u0005E^[&-o0/\u000B\u0006R\u0002°ú®áó\u0083Ñ\u0080Å\u009Fî¶æ¦Ë", "G\u009D\u009Bl¬P"), new object[] { entry._xx_x_xx_xx__x___xx__xxx, targetSize, item._x_xxxxxxxx_x__xxx_x_x__._xx_xxxx_x_xx_x_x }), 84);
				// Resizes from the entry's image rather than reloading from the source, and keeps
				// the entry's other two values unchanged.
				TImage resizedImage =
				_x__xxx_xxxxxx_xxx_xxx(entry._____xxxx__xx___xxxxx_x_, targetSize);
				___xx_____xxxxxxxxxxx<TImage> resizedEntry = new ___xx_____xxxxxxxxxxx<TImage>(resizedImage, targetSize, entry.__xx_xx____x__x___xxxxx_, entry.___x_x_x___x_xxx____xx_x);
				// The cache is keyed by the item's source key, so items that share a source share
				// one entry.
				cache.__x_____xxx_xxxx_xxx_xx(item._x_xxxxxxxx_x__xxx_x_x__._xx_xxxx_x_xx_x_x, resizedEntry);
			}
			OnItemUpdated(item.____x___xx_x__xxxx);
			// The item leaves the pending list only after its event is raised, so a re-queue
			// during the update is ignored.
			lock (pendingItems)
			{
				pendingItems.Remove(item);
			}
		}

		#endregion
		readonly WelreLio._xxx__xxx__xx__x__x_xxxx._x____xx__x_______xx<__xx_x__x__xx_xx__x__> updateQueue;

		/// <summary>
		/// The logger is obtained once per closed generic type, because static fields are per
		/// TImage.
		/// </summary>
		static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger =
			WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DecodeString("", "3\u0002\u000BËü*Ü\u008Dó"));
		const int QueueConcurrency = 2;
		readonly _x_xx_x__x____xxxx__x_<TImage> cache = new _x_xx_x__x____xxxx__x_<TImage>();

		readonly List<__xx_x__x__xx_xx__x__> pendingItems = new List<__xx_x__x__xx_xx__x__>();

		public _xxx___xxxxxxx___xxxx_x()
		{
			// The update method is handed to the queue, which runs at most QueueConcurrency
			// updates as the queue schedules them.
			updateQueue = new WelreLio._xxx__xxx__xx__x__x_xxxx._x____xx__x_______xx<__xx_x__x__xx_xx__x__>(QueueConcurrency, ______xx____xxx_xxx_x_xx);
		}

		protected abstract _x_xx__xxx_xx__xx____x__<TImage> _x______xx_x__xx_xx__x_(Stream stream);

		protected abstract _x_xx__xxx_xx__xx____x__<TImage> _xx___xx____xx_xx__xx___(string location);

		protected abstract _x_xx__xxx_xx__xx____x__<TImage> __xxxxx_xx__xx_x_xx_x___(string location);

		protected abstract TImage _x__xxx_xxxxxx_xxx_xxx(TImage image, CoreFx.System.Drawing.___xxxx_x_xxx__x__x_xxx size);

		protected abstract TImage _x__xx_xxxxx_x_xx__xx_x_(TImage image, _xx_x_xx_x_x___xx_xxxx_ target);

		public abstract _xx_x_xx_x_x___xx_xxxx_ ____xxxx__xxxxx________x(__xx_x__x__xx_xx__x__ item);

		public abstract _xx_x_xx_x_x___xx_xxxx_ ____xxxx__xxxxx________x(TImage image);

		void OnItemUpdated(Guid id)
		{
			// Copying the delegate to a local first means an unsubscribe on another thread between
			// the null check and the call cannot cause a null invocation.
			var handler = _x_xxxxx_xxx_xxxxx_x_;
			if (handler != null)
			{
				handler(this, new _x_x__x_x_x_x___xx_ { _____x_x_xxx________x_ = id });
			}
		}

		___xx_____xxxxxxxxxxx<TImage> GetOrCreateEntry(__xx_x__x__xx_xx__x__ item)
		{
			var needsGeneration = false;
			// An existing entry is reused unless the size now required is larger than the stored
			// size in the compared dimension; a smaller requirement keeps the larger cached image.
			var entry = cache._xxxx_x_x__x___x____xx__(item);
			if (entry == null)
			{
				needsGeneration = true;
			}
			else
			{
				var requiredSize =
				__x__xxx_xx__x__x_x_xx__.___x_xxx__xxxxx_x_xxx___(entry.__xx_xx____x__x___xxxxx_, item._x__x______xx__xxx_x__, item._x_xxx_x_____xx__xx_xx_, false);
				// Matching of dimensions
				if (requiredSize.__x_xxxx______x_x__x_xx_ >
					entry._xx_x_xx_xx__x___xx__xxx.__x_xxxx______x_x__x_xx_)
				{
					needsGeneration = true;
				}
			}
			if (needsGeneration)
			{
				_x_xx__xxx_xx__xx____x__<TImage> source;

				// The item's source kind selects the loader: one kind and another non-default kind
				// pass the key as a location to the two location loaders, and the default kind
				// reads an embedded resource.
				if(item._x_xxxxxxxx_x__xxx_x_x__.__x_x_x___xx__xxxxxx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._________x___xxxxxxx_x__.___xx____x___x___xx__x_)
				{
					source = __xxxxx_xx__xx_x_xx_x___(item._x_xxxxxxxx_x__xxx_x_x__._xx_xxxx_x_xx_x_x);
				} else if(item._x_xxxxxxxx_x__xxx_x_x__.__x_x_x___xx__xxxxxx_ == default(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._________x___xxxxxxx_x__)) // built-in resource
				{
					// The resource is looked up in the assembly that defines IImageManager.
					// GetManifestResourceStream returns null for an unknown name, and the stream
					// is disposed as soon as the loader returns, so the loader must read
					// everything it needs before returning.
					using (Stream stream = typeof(IImageManager).Assembly.GetManifestResourceStream(item._x_xxxxxxxx_x__xxx_x_x__._xx_xxxx_x_xx_x_x))
					{
						source = _x______xx_x__xx_xx__x_(stream);
					}
				}
				else if(item._x_xxxxxxxx_x__xxx_x_x__.__x_x_x___xx__xxxxxx_ == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._________x___xxxxxxx_x__._____x_xxx_xxxxxx__x___x)
				{
					source = _xx___xx____xx_xx__xx___(item._x_xxxxxxxx_x__xxx_x_x__._xx_xxxx_x_xx_x_x);
				}
				else
				{
					throw new Exception(DecodeString("«heuuFEUS\u001E", "ØüIßà\u001B[¼\u009Eô§ºf") + "__x_x_x___xx__xxxxxx_" + DecodeString("Ûld1", "t\u0081°U*)") + "_x_xxxxxxxx_x__xxx_x_x__");
				}

				// A failed load is logged and returns null without caching, so a later request
				// tries the load again.
				if (!source._xx________xxx_xxxxx_xx_)
				{
					Logger._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("¯\u0091\u009E\u0092ci4oM\t\\X_!l:7\0\u000F\nV\u0006´ö",
					"×²çwÈú¾²È¯\u008B²´\nC\u0002"), new object[] { item._x_xxxxxxxx_x__xxx_x_x__._xx_xxxx_x_xx_x_x }), 142);

					return null;
				}

				var image = source.__xx__xx___x_xx______xx_;
				var imageSize = source._xx_____xxx_xx__xxxxxx_;
				var fittedSize = __x__xxx_xx__x__x_x_xx__.___x_xxx__xxxxx_x_xxx___(source._xx_____xxx_xx__xxxxxx_, item._x__x______xx__xxx_x__, item._x_xxx_x_____xx__xx_xx_, false);
				// The capped size is derived from the source size with a limit of 20000.
				var cappedSize = __x__xxx_xx__x__x_x_xx__.___xxxx__x_x___xxx_x__(source._xx_____xxx_xx__xxxxxx_, 20000);
				// Resizing happens only when both the fitted and the capped size differ from the
				// source size; the larger of the two in the compared dimension is used, and the
				// original image is then disposed if it is disposable.
				if (fittedSize != source._xx_____xxx_xx__xxxxxx_ &&
					cappedSize != source._xx_____xxx_xx__xxxxxx_)
				{
					if (cappedSize.__x_xxxx______x_x__x_xx_ >
						fittedSize.__x_xxxx______x_x__x_xx_)
					{
						imageSize = cappedSize;
					}
					else
					{
						imageSize = fittedSize;
					}

					image = _x__xxx_xxxxxx_xxx_xxx(source.__xx__xx___x_xx______xx_, imageSize);
					(source.__xx__xx___x_xx______xx_ as IDisposable)?.Dispose(); // Free original resources
				}

				if (item._x_xxxxxxxx_x__xxx_x_x__._xxx___xxxxxx____x_)
				{
					// When the item's flag is set, the image is transformed toward the fixed
					// target if the measured value is below 64.
					if (____xxxx__xxxxx________x(image).__xx_xx_x_x_x_x_xxx_x___ < 64)
					{
						image = _x__xx_xxxxx_x_xx__xx_x_(image, _xx_x_xx_x_x___xx_xxxx_._x___xx_xxx___xxxxx_x_xx);
					}
				}
				

				// The entry stores the chosen size and the source's original size, which later
				// size checks use as their basis.
				entry = new ___xx_____xxxxxxxxxxx<TImage>(image, imageSize, source._xx_____xxx_xx__xxxxxx_, source._x____xx_xxx_x_xxxxxxxxx);
				cache.__x_____xxx_xxxx_xxx_xx(item._x_xxxxxxxx_x__xxx_x_x__._xx_xxxx_x_xx_x_x, entry);
			}
			return entry;
		}
	}
}
