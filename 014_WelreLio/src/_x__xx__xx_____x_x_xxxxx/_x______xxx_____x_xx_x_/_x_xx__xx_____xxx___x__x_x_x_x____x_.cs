/*
 * Provides an image manager base type together with its data types: a load result, a cache entry,
 * a request value and the arguments of the loaded event. Callers enqueue requests, which are
 * de-duplicated through a locked pending list and passed to a queue that calls the processing
 * method. That method loads the image or reuses a cache entry, downsizes it to the size fitted for
 * the request, stores it under the source name, raises the loaded event with the request's Guid
 * and then clears the pending entry. Derived classes supply loading from streams, paths or source
 * strings, plus resizing and format conversion.
 */
using WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx___.__x_xx______x__x;
using WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx___.x______x_xx_x_x_x_xx;
using CoreFx.System.Drawing;
using WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx___.____x_xxx__xx_xxxxx_xx_x;
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._x_xx__xx_____xxx___x__x._x______xxx_____x_xx_x_;
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio._x__xx__xx_____x_x_xxxxx._x______xxx_____x_xx_x_
{
    /// <summary>
    /// Result of one load attempt; the loader reads the image, size and integer only when the flag
    /// is true.
    /// </summary>
    public class _x___x___x_xx_x_x_x_xxx_<T>
    {
        public T _x_x__x__xxx_x_xx____x_ { get; set; }
        public bool _x__x__xx_x__x_____x_x_ { get; set; }
        public SizeF _____x_____xxxxxxx_xx__ { get; set; }
        public int ___xxxx__x_x____xxxxxxxx { get; set; }
    }

    public class __x_____x___xx_xx_x__x_x<T>
    {
        public T __xxxx____x_xx__x_xxxx_ { get; private set; }
        public SizeF __x____x___xx____x__xx__ { get; private set; }
        public SizeF _x_x_xx_x_____xxx__x_x_x { get; private set; }
        public int ___xxxxxx__x_____x_x__xx { get; private set; }
        public int _______xxx_xxxx__xxxxxx_ { get; private set; }
        public DateTime? __xxxx__x__xx_xxx_xxxx__ { get; set; }

        public __x_____x___xx_xx_x__x_x(
            T image,
            SizeF size,
            SizeF originalSize,
            int bitsPerPixel)
        {
            __xxxx____x_xx__x_xxxx_ = image;
            __x____x___xx____x__xx__ = size;
            _x_x_xx_x_____xxx__x_x_x = originalSize;
            ___xxxxxx__x_____x_x__xx = bitsPerPixel;
            // Bits per pixel is divided by 8 in integer arithmetic before multiplying: 32 bpp at
            // 100×50 gives 4 × 5000 = 20000, while any value below 8 gives 0.
            _______xxx_xxxx__xxxxxx_ = (int)((bitsPerPixel / 8 * size.Width * size.Height));
        }
    }

    /// <summary>
    /// Used as a value in the pending list, so duplicate detection relies on value equality of its
    /// fields.
    /// </summary>
    public struct __xx_x_xx_x__xxxx_xxx_x
    {
        public static readonly __xx_x_xx_x__xxxx_xxx_x ___x_x_xx_x_x___x_x_x_x;
        public WelreLio._x_xx__xx_____xxx___x__x._xx___xxxxx_xx_xxx_xxx _xxxxx__x__x__x__x___x { get; set; }
        public Guid _xxxx____x__xxx_x_xx__x_ { get; set; }
        public SizeF _x_x__xxx__xxx_x__x_x_ { get; set; }
        public ___xxx_x_x__x_xx_ _xx___x___xxxx_xxxxxxxxx { get; set; }
        public bool ____x__xxx__xx_xxxx_xxx
        {
            get
            {
                return _xxxxx__x__x__x__x___x._x____xxx___x_xx__xxx_x;
            }
        }
    }

    public class _xx___x_x__xxx______x : EventArgs
    {
        public Guid _xxxx__x____xx_xx__xx_x { get; set; }
    }

    public abstract class ____xxx_x__xx_xxxxx_xx_x<TImage> : IImageManager
    {
        public event EventHandler<_xx___x_x__xxx______x> _xx____x__xxxxx__x_xxx_;

        private readonly WelreLio.__xxxxxx_x_x___x_xx___x.__x__xxxx__xxxxx__x_x_<__xx_x_xx_x__xxxx_xxx_x> loadQueue;
        protected abstract _x___x___x_xx_x_x_x_xxx_<TImage> __x__x__x___xxxx__(Stream stream);
        protected abstract _x___x___x_xx_x_x_x_xxx_<TImage> _x__x_x_x__xx_x___xx_xxx(string path);
        protected abstract _x___x___x_xx_x_x_x_xxx_<TImage> __xx_x_xxxxxxx__xxx__xxx(string source);
        protected abstract TImage ____xxxxxxxxx_x_x_x_xx_x(TImage image, SizeF size);
        protected abstract TImage _xxx_x_xx_x_xxxxxx_x___(TImage image, _xx__xxxxx_x___x____ format);

        public abstract _xx__xxxxx_x___x____ _xx_x_xx__xx_xxx_x__xxx_(
            __xx_x_xx_x__xxxx_xxx_x request);

        public abstract _xx__xxxxx_x___x____ _xx_x_xx__xx_xxx_x__xxx_(
            TImage image);
        private readonly ___xx____x_x_x__xx_x_xxx<TImage> imageCache = new ___xx____x_x_x__xx_x_xxx<TImage>();

        private void OnImageLoaded(Guid id)
        {
            if (_xx____x__xxxxx__x_xxx_ != null)
                _xx____x__xxxxx__x_xxx_.Invoke(this, new _xx___x_x__xxx______x() { _xxxx__x____xx_xx__xx_x = id });
        }

        private readonly List<__xx_x_xx_x__xxxx_xxx_x> pendingRequests = new List<__xx_x_xx_x__xxxx_xxx_x>();

        public ____xxx_x__xx_xxxxx_xx_x()
        {
            // The queue is built with 2 and the processing method, which it invokes for each
            // enqueued request.
            this.loadQueue = new WelreLio.__xxxxxx_x_x___x_xx___x.__x__xxxx__xxxxx__x_x_<__xx_x_xx_x__xxxx_xxx_x>(2, new Action<__xx_x_xx_x__xxxx_xxx_x>(_xx_xxx_xx_x_xxxxx____xx));
        }
        public bool _xx__x_xxx_x_xx_x_x_x_(__xx_x_xx_x__xxxx_xxx_x request)
        {
            return imageCache._x_x__x____xxx________xx(request);
        }

        public TImage ___xx__x__xxxxx_xx_x_x_(
            __xx_x_xx_x__xxxx_xxx_x request)
        {
            return imageCache._x___x___xx___xx_xxx_xx_(request);
        }

        public SizeF _x__x_x_x____xx_x_xxxx_(
            __xx_x_xx_x__xxxx_xxx_x request)
        {
            return imageCache._x_xxx__xxx__xx_______xx(request);
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void _xx__xx_xxxxx_x__x___xxx(string name)
        {
            imageCache._x___x_x____x_xx_xxx__(name);
        }
        /// <summary>
        /// A static field in a generic class, so each closed TImage type gets its own logger
        /// instance.
        /// </summary>
        private static readonly WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger Logger = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(Decode("<\u0007\u0013?öêû÷\u008EàÜÔÌ«£²«ñ¯\u0080\u0095\u009Cjdv6VKLS^\u000F(>69\0\u001E", "\u001Cr\u000CÍè"));
        /// <summary>
        /// Adds and enqueues the request only when no equal request is pending; the lock keeps the
        /// check and the add atomic across threads.
        /// </summary>
        public void __xxx___xxxxx_x_xx_____x(__xx_x_xx_x__xxxx_xxx_x request)
        {
            lock (pendingRequests)
            {
                if (!pendingRequests.Contains(request))
                {
                    pendingRequests.Add(request);
                    loadQueue._x__x__x___x___x_______x(request);
                }
            }
        }

        /// <summary>
        /// Called by the queue for each request.
        /// </summary>
        public void _xx_xxx_xx_x_xxxxx____xx(__xx_x_xx_x__xxxx_xxx_x request)
        {
            __x_____x___xx_xx_x__x_x<TImage> entry = LoadImage(request);
            if (entry == null)
            {
                return;
            }
            // The cache may hold a larger image than this request needs, so the entry is compared
            // against the size fitted for this request.
            SizeF fitSize = __x_xx___xxxx_x_x__x__x_.___xxx_xxxx_____xxxxxxxx(entry._x_x_xx_x_____xxx__x_x_x, request._x_x__xxx__xxx_x__x_x_, request._xx___x___xxxx_xxxxxxxxx, false);
            // On a mismatch, the entry is resized to the fitted size and replaces the cached one,
            // while the original size and bits per pixel are kept.
            if (entry.__x____x___xx____x__xx__ != fitSize)
            {
                Logger.______x_x_xxxx__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(Decode("E{VEIS//o?0\u0005\u000C\u0017Yæõáø¼Ø\u009AÌ\u0098Ë©í¯ê\u009FÉØ\u008CÌ{$", ")VÒÄA"), new object[] { entry.__x____x___xx____x__xx__, fitSize, request._xxxxx__x__x__x__x___x.__xxx____xx_xxx__xx_ }), 75);
                __x_____x___xx_xx_x__x_x<TImage> resized = new __x_____x___xx_xx_x__x_x<TImage>(____xxxxxxxxx_x_x_x_xx_x(entry.__xxxx____x_xx__x_xxxx_, fitSize), fitSize, entry._x_x_xx_x_____xxx__x_x_x, entry.___xxxxxx__x_____x_x__xx);
                imageCache.___x_xx_x_x_xx__x_xxx___(request._xxxxx__x__x__x__x___x.__xxx____xx_xxx__xx_, resized);
            }
            // The event fires before the request leaves the pending list, so an equal request
            // enqueued from a handler at that moment is still treated as a duplicate.
            OnImageLoaded(request._xxxx____x__xxx_x_xx__x_);
            lock (pendingRequests)
            {
                pendingRequests.Remove(request);
            }
        }

        /// <summary>
        /// Returns the cached entry unless none exists or it is narrower than the size fitted for
        /// the request; a smaller request reuses a larger entry, which the caller then downsizes.
        /// </summary>
        private __x_____x___xx_xx_x__x_x<TImage> LoadImage(__xx_x_xx_x__xxxx_xxx_x request)
        {
            bool needsLoad = false;
            __x_____x___xx_xx_x__x_x<TImage> cached = imageCache._x_xx__x_____x___x___xx_(request);
            if (cached == null)
            {
                needsLoad = true;
            }
            else
            {
                SizeF fitSize = __x_xx___xxxx_x_x__x__x_.___xxx_xxxx_____xxxxxxxx(cached._x_x_xx_x_____xxx__x_x_x, request._x_x__xxx__xxx_x__x_x_, request._xx___x___xxxx_xxxxxxxxx, false);
                if (fitSize.Width > cached.__x____x___xx____x__xx__.Width)
                {
                    needsLoad = true;
                }
            }
            if (needsLoad)
            {
                _x___x___x_xx_x_x_x_xxx_<TImage> loadResult;
                TImage image;
                SizeF size;
                SizeF fittedSize;
                SizeF limitedSize;
                if (request._xxxxx__x__x__x__x___x.__x___x_x______x_x_x_x__ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x_x_x_x_x____xx___xx_.__x_xx____x_xx__x_x_xx__)
                {
                    loadResult = __xx_x_xxxxxxx__xxx__xxx(request._xxxxx__x__x__x__x___x.__xxx____xx_xxx__xx_);
                }
                else if (request._xxxxx__x__x__x__x___x.__x___x_x______x_x_x_x__ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x_x_x_x_x____xx___xx_._x_x_x__x_xxxxx__xx____)
                {
                    // The resource is looked up by name in the assembly that defines
                    // IImageManager, and the stream is disposed once the stream loader returns.
                    using (Stream resourceStream = typeof(IImageManager).Assembly.GetManifestResourceStream(request._xxxxx__x__x__x__x___x.__xxx____xx_xxx__xx_))
                    {
                        loadResult = __x__x__x___xxxx__(resourceStream);
                    }
                }
                else if (request._xxxxx__x__x__x__x___x.__x___x_x______x_x_x_x__ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x_x_x_x_x____xx___xx_.___x_xxxx_xxx_xx___xxxxx)
                {
                    loadResult = _x__x_x_x__xx_x___xx_xxx(request._xxxxx__x__x__x__x___x.__xxx____xx_xxx__xx_);
                }
                else
                {
                    // A source kind other than the three handled kinds throws, so the caller's
                    // cache and pending list are left as they were.
                    throw new Exception(Decode("$iW|.Y11Z35)", "OMþ/tÝSeÒz\u0008") + "__x___x_x______x_x_x_x__" + Decode("Ã\u0085\u009FØ", "ÇÌ\u008CÂ\t9Û6") + "_xxxxx__x__x__x__x___x");
                }
                // A failed load logs the source name and returns null, and nothing is cached.
                if (!loadResult._x__x__xx_x__x_____x_x_)
                {
                    Logger.______x_x_xxxx__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(Decode("ÔøÉËËÑ\u009C·¥ñ´°\u0087\u0089Ô\u0092nkv}?]\u001DI", "tFD@ä¤"), new object[] { request._xxxxx__x__x__x__x___x.__xxx____xx_xxx__xx_ }), 133);
                    return null;
                }
                image = loadResult._x_x__x__xxx_x_xx____x_;
                size = loadResult._____x_____xxxxxxx_xx__;
                fittedSize = __x_xx___xxxx_x_x__x__x_.___xxx_xxxx_____xxxxxxxx(loadResult._____x_____xxxxxxx_xx__, request._x_x__xxx__xxx_x__x_x_, request._xx___x___xxxx_xxxxxxxxx, false);
                limitedSize = __x_xx___xxxx_x_x__x__x_._x___xxx_xx__x_x_xx_x__(loadResult._____x_____xxxxxxx_xx__, 20000);
                // Resizes only when both the fitted size and the size passed through the helper
                // with 20000 differ from the loaded size, keeping whichever is wider; for example,
                // limited width 20000 against fitted width 300 keeps the limited size, and the
                // caller's later fit check shrinks it further.
                if (fittedSize != loadResult._____x_____xxxxxxx_xx__ && limitedSize != loadResult._____x_____xxxxxxx_xx__)
                {
                    if (limitedSize.Width > fittedSize.Width)
                    {
                        size = limitedSize;
                    }
                    else
                    {
                        size = fittedSize;
                    }
                    // The new image replaces the loaded one, which is disposed if it implements
                    // IDisposable.
                    image = ____xxxxxxxxx_x_x_x_xx_x(loadResult._x_x__x__xxx_x_xx____x_, size);
                    ((object)loadResult._x_x__x__xxx_x_xx____x_ as IDisposable)?.Dispose();
                }
                // When the source's flag is set and the image's format value is below 64, the
                // image is converted to a fixed format before caching.
                if (request._xxxxx__x__x__x__x___x.__xx___x____xxx____)
                {
                    if (_xx_x_xx__xx_xxx_x__xxx_(image).____xxx__xx_x_x_xxx_x_x < 64)
                    {
                        image = _xxx_x_xx_x_xxxxxx_x___(image, _xx__xxxxx_x___x____.___xxx_xx________xx_);
                    }
                }
                // Stores the loaded original size and bits per pixel with the possibly reduced
                // image, so later fit checks use the source dimensions.
                cached = new __x_____x___xx_xx_x__x_x<TImage>(image, size, loadResult._____x_____xxxxxxx_xx__, loadResult.___xxxx__x_x____xxxxxxxx);
                imageCache.___x_xx_x_x_xx__x_xxx___(request._xxxxx__x__x__x__x___x.__xxx____xx_xxx__xx_, cached);
            }

            return cached;
        }
    }
}
