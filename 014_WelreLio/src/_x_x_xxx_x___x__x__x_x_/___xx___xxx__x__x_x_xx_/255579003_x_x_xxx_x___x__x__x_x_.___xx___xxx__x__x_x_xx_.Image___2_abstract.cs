/*
 * Loads, scales and caches images for keyed requests and announces each finished request through
 * an event. A request is queued only if an equal key is not already pending. The queue then calls
 * back into the handler, which fetches or loads the image through GetOrLoadImage, resizes the
 * cached copy when its size differs from the fitted size, raises the event and clears the pending
 * entry. Subclasses supply the format-specific work of decoding from a stream, a path or a source
 * string, resizing and format conversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CoreFx.System.Drawing;

using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x_xx___x___xxx__xxx_;

namespace WelreLio._x_x_xxx_x___x__x__x_x_.___xx___xxx__x__x_x_xx_
{
    public abstract class _x_x_x_x_xx__x_____x___x<TImage> : IImageManager
    {
        public event System.EventHandler<____xxx_xx___x_x___x_x> _xxxx_x____xxxx_x___xxx;

        /// <summary>
        /// The queue is built in the constructor with its per-key callback, so every enqueued key
        /// comes back into the load handler.
        /// </summary>
        private readonly WelreLio._x__x_xx___x___xxx__xxx_._xxxx__xxx____x_x__xx__x<__x__xx_x_xx_x__xxxxxx_> _loadQueue;

        protected abstract _x_xx______x__xx_x_xxx_<TImage> ___x_xx____x_xxx_xx__x_(System.IO.Stream stream);
        protected abstract _x_xx______x__xx_x_xxx_<TImage> _______xxx__x_xx_xxx____(string path);
        protected abstract _x_xx______x__xx_x_xxx_<TImage> _xxx_xxx_x__x__x__xx__x_(string source);
        protected abstract TImage __xx___x___xx_x__x__x_x_(TImage image, SizeF size);
        protected abstract TImage _x__xxxx__xx____xxx_xxxx(TImage image, ___xx_x____x_x____xx___ format);

        public abstract ___xx_x____x_x____xx___ __xxxx__x___x_xxx_x__xxx(__x__xx_x_xx_x__xxxxxx_ imageKey);
        public abstract ___xx_x____x_x____xx___ __xxxx__x___x_xxx_x__xxx(TImage image);

        private readonly __________xxx_____xx__x<TImage> _cache = new __________xxx_____xx__x<TImage>();
        /// <summary>
        /// Holds the keys that are queued or being handled. It is guarded by locking on the list
        /// itself, and Contains compares the struct keys field by field.
        /// </summary>
        private readonly System.Collections.Generic.List<__x__xx_x_xx_x__xxxxxx_> _pendingKeys = new System.Collections.Generic.List<__x__xx_x_xx_x__xxxxxx_>();

        public _x_x_x_x_xx__x_____x___x()
        {
            _loadQueue = new WelreLio._x__x_xx___x___xxx__xxx_._xxxx__xxx____x_x__xx__x<__x__xx_x_xx_x__xxxxxx_>(2, _x__xxxxxxx_x__xx__xxxx_);
        }

        /// <summary>
        /// Builds the event data from the request id and raises the event only when a subscriber is
        /// attached.
        /// </summary>
        void OnImageLoaded(Guid imageId)
        {
            if (_xxxx_x____xxxx_x___xxx != null)
            {
                _xxxx_x____xxxx_x___xxx(this, new ____xxx_xx___x_x___x_x { ___xxxx_x__x____x____xxx = imageId });
            }
        }

        public bool __x_xxx_x_____xxx__x_xx(__x__xx_x_xx_x__xxxxxx_ imageKey)
        {
            return _cache.___x_x__xx_xxx___xx__x_(imageKey);
        }

        public TImage _x___x_x_x___xx_x_xx__x_(__x__xx_x_xx_x__xxxxxx_ imageKey)
        {
            return _cache._xxxxxx__x_xx_x_x__x__x(imageKey);
        }

        public SizeF ____xx_xx_xxx_x_xxx__x(__x__xx_x_xx_x__xxxxxx_ imageKey)
        {
            return _cache._xx_xx____x____x__x_(imageKey);
        }

        public void ___xxxx_x__xx_xx_x__xx__(string source)
        {
            _cache.____xxxxx__xx__x__x____(source);
        }

        /// <summary>
        /// The check and the add happen under one lock, so two threads asking for an equal key
        /// enqueue it only once. Repeat requests are ignored until the handler removes the key.
        /// </summary>
        public void _x__xxx__x_xxxxxxx_xxxx_(__x__xx_x_xx_x__xxxxxx_ imageKey)
        {
            lock (_pendingKeys)
            {
                if (!_pendingKeys.Contains(imageKey))
                {
                    _pendingKeys.Add(imageKey);
                    _loadQueue.___xx__xx_xxxx_xx_x__x_(imageKey);
                }
            }
        }

        /// <summary>
        /// Runs for each dequeued key. When loading fails it returns before raising the event.
        /// </summary>
        public void _x__xxxxxxx_x__xx__xxxx_(__x__xx_x_xx_x__xxxxxx_ imageKey)
        {
            var cached = GetOrLoadImage(imageKey);

            if (cached == null)
            {
                return;
            }

            // The wanted size is recomputed from the original size, not from the cached size, so
            // each request fits the source image afresh.
            var requestedSize = _xxxx__x____x_____xx_x._xxxx_x____x_xxxxxx_____(cached.__x_x__xxx_xxxx_x__xx_xx, imageKey.___xxxx__x___x__xx__xx_x, imageKey.___________x_x_xx_____xx, false);
            // Any mismatch, larger or smaller, is served by resizing the cached image rather than
            // reloading from the source. The result replaces the cache entry and keeps the
            // original size and bits per pixel.
            if (cached._xx_x_x_x_xxxx____xxxxx != requestedSize)
            {
                _logger.__x_x_____xx_xx__x__xxx_(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode(".æùøâöÈÊ\u0094Ò¯¨·²þ\u0083\u009E\u009C\u0097\"r j>QC\u0013Ap5o~&V\u0016[", "\u0008X=Þ,w"), new object[] { cached._xx_x_x_x_xxxx____xxxxx, requestedSize, imageKey._xxxxxxx__x_x_xxx_x._x__x_x__xx__x______xxx }), 74);

                var resized = new _xx__xxx_xxxx_xxx___xxx_<TImage>(
                    __xx___x___xx_x__x__x_x_(cached._xxxx__xx_xx_xxxx__x_xx, requestedSize),
                    requestedSize,
                    cached.__x_x__xxx_xxxx_x__xx_xx,
                    cached.___x__x__x___xxx_xx_x_x_
                );

                _cache.__xxx____xxx_x__xxxx____(imageKey._xxxxxxx__x_x_xxx_x._x__x_x__xx__x______xxx, resized);
            }
            // The event fires whether or not a resize took place.
            OnImageLoaded(imageKey.__xxxx__x__x__xxx_x_xx_x);

            // Removal comes after the event, so a request for an equal key made while the event is
            // handled is still treated as a duplicate.
            lock (_pendingKeys)
            {
                _pendingKeys.Remove(imageKey);
            }
        }

        /// <summary>
        /// Returns the cached entry, or loads from the source when there is none or the cached copy
        /// is too narrow. Returns null when loading fails.
        /// </summary>
        private _xx__xxx_xxxx_xxx___xxx_<TImage> GetOrLoadImage(__x__xx_x_xx_x__xxxxxx_ imageKey)
        {
            bool needsLoad = false;
            var cached = _cache._x_x_xx_x_xxx_xxx_x__x__(imageKey);

            if (cached == null)
            {
                needsLoad = true;
            }
            else
            {
                var requestedSize = _xxxx__x____x_____xx_x._xxxx_x____x_xxxxxx_____(cached.__x_x__xxx_xxxx_x__xx_xx, imageKey.___xxxx__x___x__xx__xx_x, imageKey.___________x_x_xx_____xx, false);
                // Only a wider request forces a reload. For example, with 200 cached, a request
                // for 300 reloads while a request for 150 reuses the cache and is scaled in the
                // handler.
                if (requestedSize.Width > cached._xx_x_x_x_xxxx____xxxxx.Width)
                {
                    needsLoad = true;
                }
            }

            if (needsLoad)
            {
                _x_xx______x__xx_x_xxx_<TImage> loaded;
                TImage image;
                SizeF size, fittedSize, limitedSize;

                // The source kind picks the loader: one kind uses the string loader, the default
                // kind reads a manifest resource named by the source from the assembly of
                // IImageManager, and another kind uses the path loader. Any other kind throws.
                if (imageKey._xxxxxxx__x_x_xxx_x.__x__x_xxxx__xxxxxx_x_xx == _x_x_____x_xx_xx___x_x_._x_______x_xx__xx_x___xx.__x___x_x_xx_xxxx__xxxx_)
                {
                    loaded = _xxx_xxx_x__x__x__xx__x_(imageKey._xxxxxxx__x_x_xxx_x._x__x_x__xx__x______xxx);
                }
                else if (imageKey._xxxxxxx__x_x_xxx_x.__x__x_xxxx__xxxxxx_x_xx == default(_x_x_____x_xx_xx___x_x_._x_______x_xx__xx_x___xx))
                {
                    using (Stream resourceStream = typeof(IImageManager).Assembly.GetManifestResourceStream(imageKey._xxxxxxx__x_x_xxx_x._x__x_x__xx__x______xxx))
                    {
                        loaded = ___x_xx____x_xxx_xx__x_(resourceStream);
                    }
                }
                else if (imageKey._xxxxxxx__x_x_xxx_x.__x__x_xxxx__xxxxxx_x_xx == _x_x_____x_xx_xx___x_x_._x_______x_xx__xx_x___xx.___xx__xxxx__xx_xx_x___)
                {
                    loaded = _______xxx__x_xx_xxx____(imageKey._xxxxxxx__x_x_xxx_x._x__x_x__xx__x______xxx);
                }
                else
                {
                    throw new Exception(Decode("", "h»\u00AD\u001F\n`\u0089") + "__x__x_xxxx__xxxxxx_x_xx" + Decode("Ð\u0098\u0090&", "=gcè\u0001%(") + "_xxxxxxx__x_x_xxx_x");
                }

                // A failed load is logged and nothing is written to the cache.
                if (!loaded.__xx_xx__xx___x___x_x__x)
                {
                    _logger.__x_x_____xx_xx__x__xxx_(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("", "n¾²¥ã;éY\u001D\u0008¼"), new object[] { imageKey._xxxxxxx__x_x_xxx_x._x__x_x__xx__x______xxx }), 132);
                    return null;
                }

                image = loaded.__x_x__x__x______x___x;
                size = loaded.__x_______x__xx__x_x_x_;
                fittedSize = _xxxx__x____x_____xx_x._xxxx_x____x_xxxxxx_____(loaded.__x_______x__xx__x_x_x_, imageKey.___xxxx__x___x__xx__xx_x, imageKey.___________x_x_xx_____xx, false);
                limitedSize = _xxxx__x____x_____xx_x._____xx__x_x______x_xx_x(loaded.__x_______x__xx__x_x_x_, (20000));
                // Resizing happens only when both the fitted size and the capped size differ from
                // the loaded size, and the wider of the two is kept. For example, if fitting gives
                // 800 wide and the 20000 cap gives 20000 wide, the image is scaled to the capped
                // size.
                if (fittedSize != loaded.__x_______x__xx__x_x_x_ && limitedSize != loaded.__x_______x__xx__x_x_x_)
                {
                    if (limitedSize.Width > fittedSize.Width)
                    {
                        size = limitedSize;
                    }
                    else
                    {
                        size = fittedSize;
                    }

                    // After a resize the original loaded image is disposed when it supports
                    // IDisposable. Without a resize, the loaded image itself is cached.
                    image = __xx___x___xx_x__x__x_x_(loaded.__x_x__x__x______x___x, size);

                    (loaded.__x_x__x__x______x___x as IDisposable)?.Dispose();
                }

                // When the source object requests it, images whose format value is below 64 are
                // converted to the fixed format before caching.
                if (imageKey._xxxxxxx__x_x_xxx_x.___x_x_xx__xx__x___xxxx)
                {
                    if (__xxxx__x___x_xxx_x__xxx(image)._xxx_x____xx_x_x____x__x < 64)
                    {
                        image = _x__xxxx__xx____xxx_xxxx(image, ___xx_x____x_x____xx___._xxx_x_xx_xx______xx_xxx);
                    }
                }

                // The entry keeps the chosen size plus the loaded size and bits per pixel, and the
                // byte estimate follows from these.
                cached = new _xx__xxx_xxxx_xxx___xxx_<TImage>(
                    image,
                    size,
                    loaded.__x_______x__xx__x_x_x_,
                    loaded._x_x__xxx__x_x__xxx___xx
                );

                // Stored under the source string, so the handler's later resize overwrites this
                // same entry.
                _cache.__xxx____xxx_x__xxxx____(imageKey._xxxxxxx__x_x_xxx_x._x__x_x__xx__x______xxx, cached);
            }

            return cached;
        }

        /// <summary>
        /// XORs each character with (keySum + i * 7) % 255, where keySum is the sum of the key's
        /// first four characters. The key needs at least four characters. For example, with a
        /// keySum of 10, index 2 uses 24, and applying the same step twice restores the input.
        /// </summary>
        static string Decode(string encoded, string key)
        {
            char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (keySum + i * 7) % 255);
            }

            return new string(chars);
        }

        readonly static ILogger _logger = _x___xxxx_x_____xxx.GetLogger(Decode("#\u0016àÎáûÈÆ\u0081ñÏ¥»º°\u0083\u0094À¼\u0091el{wG\tgX]$/\u001C91\u0007\n\u0011\t", ""));
    }
}
