/*
 * Abstract base for an image manager that is generic over the image type: subclasses supply the
 * decoding, resizing and conversion steps, and this class handles queuing, caching and
 * notification. A caller queues a request through _xx__xxxxx_____x__xx__, which records it as
 * pending and hands it to a work queue. The queue calls _xx_x_xxx____xxxxxx___, which uses
 * LoadImage to reuse or rebuild the cached entry and then resizes it to the request's target size.
 * When that is done it raises _xx_xx_____xx_xxx___ with the request's Guid and drops the request
 * from the pending list. The lookup methods read straight from the same cache.
 */
namespace WelreLio.__xxx___xxxx_xxx_xxxx_xx.______xxxx_xx_x__xxxxx_x
{
    using CoreFx.System.Drawing;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using WelreLio.__xx_x___xx_xxx_xxx_x__._x_x___xxx_xxx___x_xx.__xx______xxxx_x;
    using WelreLio._xx_xx__xx__xxxxx_x_xx__;
    using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
    using WelreLio._xx_xx_x___xxx_x_xx__;
    using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

    public abstract class _x__xx__xxx_x__xx_xx_x__<TImage> : IImageManager
    {
        /// <summary>
        /// The three factories take a stream, a string and a string. LoadImage picks one of them
        /// from the request's kind field, and the result's flag tells it whether loading succeeded.
        /// </summary>
        protected abstract _______xx_x_xxx_x_xx_x<TImage> _x___x______xx_x__xx__xx(Stream stream);
        protected abstract _______xx_x_xxx_x_xx_x<TImage> _xxxx_x____xx_x____xxxx(string source);
        protected abstract _______xx_x_xxx_x_xx_x<TImage> _xx_x_x_____x__xxxxxx__x(string path);

        /// <summary>
        /// Must return an image scaled to the given size. LoadImage and _xx_x_xxx____xxxxxx___ both
        /// call it with a size they have already computed.
        /// </summary>
        protected abstract TImage ___xx_x__x_x_x__x_x_x_xx(
            TImage image,
            CoreFx.System.Drawing.SizeF size);

        /// <summary>
        /// Converts an image to the given kind. LoadImage only calls it when the request's flag is
        /// set and the image scores below 64.
        /// </summary>
        protected abstract TImage _x__x_____x_x_x_xx__xxx(
            TImage image,
            _xx_xx_x__xxxxxxxx__x_x kind);

        public abstract _xx_xx_x__xxxxxxxx__x_x ___xx____x___xxxxxx_x_(
            __xx_xx___xx__xx_xxx_xx_ request);

        public abstract _xx_xx_x__xxxxxxxx__x_x ___xx____x___xxxxxx_x_(
            TImage image);

        public event EventHandler<__xxxx_________x__x_x_x>? _xx_xx_____xx_xxx___;
        /// <summary>
        /// The null-conditional Invoke makes this do nothing when there are no subscribers.
        /// </summary>
        private void RaiseImageReady(Guid id)
        {
            this._xx_xx_____xx_xxx___?.Invoke(this, new __xxxx_________x__x_x_x
            {
                _xxx___xxxx___x__x_x_x_x = id,
            });
        }

        /// <summary>
        /// Holds one entry per image id string; a later store under the same id replaces the
        /// earlier entry.
        /// </summary>
        private readonly ___x_____xx_x_x_x___xx__<TImage> imageCache =
            new ___x_____xx_x_x_x___xx__<TImage>();

        /// <summary>
        /// Lists the requests that are queued or in progress. It is also the lock object that
        /// guards them across queue callbacks.
        /// </summary>
        private readonly List<__xx_xx___xx__xx_xxx_xx_> pendingRequests =
            new List<__xx_xx___xx__xx_xxx_xx_>();

        private readonly _xxxx_____xx_x_xxx_x____<__xx_xx___xx__xx_xxx_xx_> loadQueue;

        public _x__xx__xxx_x__xx_xx_x__()
        {
            // Binds _xx_x_xxx____xxxxxx___ as the handler the queue runs for every request passed
            // to it.
            this.loadQueue = new _xxxx_____xx_x_xxx_x____<__xx_xx___xx__xx_xxx_xx_>(
                2,
                this._xx_x_xxx____xxxxxx___);
        }

        public bool ____xx___x_x__xx_x_x_xx(__xx_xx___xx__xx_xxx_xx_ request)
        {
            return this.imageCache._x_____xx___x__xxx____x(request);
        }

        public TImage __xx_x_x_x_x_xxx__xxxx__(__xx_xx___xx__xx_xxx_xx_ request)
        {
            return this.imageCache._____x__x__xxxx_x_x_x__x(request);
        }

        public CoreFx.System.Drawing.SizeF __x_x__xxxx_xxxxxx__x_x_(__xx_xx___xx__xx_xxx_xx_ request)
        {
            return this.imageCache.__xxxxx_xx__xx_x_xxx_xx_(request);
        }

        public void _x_x_xx_xx_x____x___x(string imageId)
        {
            this.imageCache._x____x__xxxxx__x__x__xx(imageId);
        }

        /// <summary>
        /// Builds a seed by adding the first four characters of key, so key needs at least four
        /// characters. Each character is XORed with (seed + index * 7) % 255, because % binds
        /// tighter than ^. For a seed of 10, index 3 is XORed with 31. XOR undoes itself, so
        /// encoding twice with the same key gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(
                key[0] +
                key[1] +
                key[2] +
                key[3]);

            char[] chars = text.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);

            return new string(chars);
        }

        public void _xx__xxxxx_____x__xx__(__xx_xx___xx__xx_xxx_xx_ request)
        {
            // Deduplicates by Contains, which compares with the request's Equals. A matching
            // request that is still pending is ignored, and it can be queued again once its
            // handling has removed it.
            lock (this.pendingRequests)
                if (!this.pendingRequests.Contains(request))
                {
                    this.pendingRequests.Add(request);
                    this.loadQueue.__x_xxxx___xxxxxxxxxx__x(request);
                }
        }

        public void _xx_x_xxx____xxxxxx___(
            __xx_xx___xx__xx_xxx_xx_ request)
        {
            // When LoadImage returns null, this returns without raising the event and without
            // removing the request from the pending list.
            var loaded = LoadImage(request);
            if (loaded == null) return;

            // The target is fitted from the entry's original size rather than its current size.
            SizeF targetSize = 
                _xxx_____x_x_x_xxx_xxx__._x___xx_xx_____x_x__xx_x(
                    loaded.__xxx_xxxxx_x_xxx___x,
                    request._xxx__xxxx_x__x_x_xx___x,
                    request.__x_x_xxxx_xxxx_xxxx_xx_,
                    false);

            // The cached entry may be larger than this request needs, because LoadImage reuses any
            // entry that is at least as wide. This block scales it down to the exact target and
            // overwrites the cache entry.
            if(loaded.____x_x_xxxxxxxxxxx__xx != targetSize)
            {
                Logger._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                    DecodeString("'\u0019ðãëññÁ\u008DÝÖ£®µ÷¸\u0097\u0083\u009EÚy9m7jJ\u000CH\u000B<hg-o\u0019B", "ù7-\u0017å¥\rª"),
                    new object[] { loaded.____x_x_xxxxxxxxxxx__xx, targetSize, request._x_xxxx_xxx____xxx_x__x_._xxx___x_x___x_xxx__xxx_ }));

                _x___x____x__xxxx_xxxxx_<TImage> resized =
                    new _x___x____x__xxxx_xxxxx_<TImage>(
                        ___xx_x__x_x_x__x_x_x_xx(
                            loaded._x_xxxx__x_xxx_xx__x__,
                            targetSize),
                        targetSize,
                        loaded.__xxx_xxxxx_x_xxx___x,
                        loaded._xxxx___x___x___xx_x_x_);
                this.imageCache._xxx_xxxx_xxxxx_x__xx__x(
                    request._x_xxxx_xxx____xxx_x__x_._xxx___x_x___x_xxx__xxx_,
                    resized);
            }

            // Raised whether or not a resize happened. Removal from the pending list comes
            // afterwards, so an identical request made during the event is still treated as a
            // duplicate.
            this.RaiseImageReady(request.__xxx___x___x__x___x___);
            lock (this.pendingRequests)
                this.pendingRequests.Remove(request);
        }

        private _x___x____x__xxxx_xxxxx_<TImage> LoadImage(
            __xx_xx___xx__xx_xxx_xx_ request)
        {
            bool needsLoad = false;
            // A new load happens when nothing is cached, or when the required width is larger than
            // the stored width. For example, with a stored width of 200, a required width of 400
            // reloads, while a required width of 100 reuses the entry.
            var cached = imageCache._xxxx__xxxxxxxxx__x___x_(request);

            if (cached == null)
            {
                needsLoad = true;
            }
            else
            {
                CoreFx.System.Drawing.SizeF requiredSize = 
                    _xxx_____x_x_x_xxx_xxx__._x___xx_xx_____x_x__xx_x(
                        cached.__xxx_xxxxx_x_xxx___x,
                        request._xxx__xxxx_x__x_x_xx___x,
                        request.__x_x_xxxx_xxxx_xxxx_xx_,
                        false);

                if (requiredSize.Width > cached.____x_x_xxxxxxxxxxx__xx.Width)
                    needsLoad = true;
            }

            if (needsLoad)
            {
                _______xx_x_xxx_x_xx_x<TImage> source;
                TImage image;
                SizeF size, fittedSize, limitedSize;

                // Dispatches on the request's kind field to one of the three factories, and any
                // other kind throws. For the embedded-resource kind, the stream comes from the
                // assembly that declares IImageManager and is disposed after the factory returns.
                if (request._x_xxxx_xxx____xxx_x__x_._x__xxx___xxxxx__xx_x_x_ == _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xxxx__x_____xxx_x_xxx)
                {
                    source = this._xx_x_x_____x__xxxxxx__x(request._x_xxxx_xxx____xxx_x__x_._xxx___x_x___x_xxx__xxx_);
                }
                else if (request._x_xxxx_xxx____xxx_x__x_._x__xxx___xxxxx__xx_x_x_ == _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._xx_x_xx_____xxxxxx_x__)
                {
                    using (var memStream = typeof(IImageManager).Assembly.GetManifestResourceStream(request._x_xxxx_xxx____xxx_x__x_._xxx___x_x___x_xxx__xxx_))
                    {
                        source = this._x___x______xx_x__xx__xx(memStream);
                    }
                }
                else if (request._x_xxxx_xxx____xxx_x__x_._x__xxx___xxxxx__xx_x_x_ == _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxxx_x_x__xx______xxxx._x___x_x_xxx__x_x_____x)
                {
                    source = this._xxxx_x____xx_x____xxxx(request._x_xxxx_xxx____xxx_x__x_._xxx___x_x___x_xxx__xxx_);
                }
                else
                {
                    throw new Exception(DecodeString("üÞßß«¨¿¿\u0085È", "y\u0001\u007F¯ãÎ«") + "_x__xxx___xxxxx__xx_x_x_"
                        + DecodeString("©ÿù¾", "kôk½Ð9\u0005,Ý") + "_x_xxxx_xxx____xxx_x__x_");
                }

                // A failed load is logged and nothing is cached, so a later request for the same
                // image tries again.
                if (!source._x_xxxxx_x______xx___xx)
                {
                    Logger._x_x__xx___x_x___x__xx_x(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        DecodeString("mSP,\"*u(\u000CJ\u001D\u0017\u001Eâ\u00ADýöÃÎÕ\u0097Åõ±", "EÁë8#ÉÔ4"),
                        new object[] { request._x_xxxx_xxx____xxx_x__x_._xxx___x_x___x_xxx__xxx_ }));
                    return null;
                }

                image = source._____x_xx__xx___xxxxx_;
                size = source.__x___xxx___xx_xxx_xxx_x;
                fittedSize = _xxx_____x_x_x_xxx_xxx__._x___xx_xx_____x_x__xx_x(source.__x___xxx___xx_xxx_xxx_x, request._xxx__xxxx_x__x_x_xx___x, request.__x_x_xxxx_xxxx_xxxx_xx_, false);
                limitedSize = _xxx_____x_x_x_xxx_xxx__.______x__x____xxxx_xxx__(source.__x___xxx___xx_xxx_xxx_x, 20_000);

                // The source is rescaled only when both candidate sizes differ from the source
                // size, and the wider of the two is used. A fitted width of 300 with a limited
                // width of 800 gives 800. If either candidate equals the source size, the source
                // image is kept at full size.
                if (fittedSize != source.__x___xxx___xx_xxx_xxx_x && limitedSize != source.__x___xxx___xx_xxx_xxx_x)
                {
                    // We need to resize it
                    if (limitedSize.Width > fittedSize.Width)
                    {
                        size = limitedSize;
                    }
                    else
                    {
                        size = fittedSize;
                    }

                    // The original image is disposed once a scaled copy exists. When no resize
                    // happens, the source image itself goes into the cache.
                    image = this.___xx_x__x_x_x__x_x_x_xx(source._____x_xx__xx___xxxxx_, size);

                    (source._____x_xx__xx___xxxxx_ as IDisposable)?.Dispose();
                }

                // The score check uses the image overload of ___xx____x___xxxxxx_x_, so it runs on
                // the image after any resize.
                if (request._x_xxxx_xxx____xxx_x__x_._xx_xxxx__x__xx__x_xxx_)
                {
                    if (this.___xx____x___xxxxxx_x_(image).__xx___x__xx__xxx_x____ < 64)
                    {
                        image = this._x__x_____x_x_x_xx__xxx(image, _xx_xx_x__xxxxxxxx__x_x.______xx_x__x___x___x__x);
                    }
                }

                // Stores the image, its current size, the source's original size and the source's
                // fourth value. The original size is what later fits are computed from.
                cached = new _x___x____x__xxxx_xxxxx_<TImage>(image, size, source.__x___xxx___xx_xxx_xxx_x, source.___x______x_xxxxx_x____x);

                this.imageCache._xxx_xxxx_xxxxx_x__xx__x(request._x_xxxx_xxx____xxx_x__x_._xxx___x_x___x_xxx__xxx_, cached);
            }

            return cached;
        }

        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each TImage has its own
        /// logger instance.
        /// </summary>
        private static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger Logger = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(DecodeString("ePZ\u0004?52\u000CG7\u0005\u001FõäúùÒ\u0086æÛÜ£¢¼¾Î®\u0083\u0094\u009BaFswA@KG", ""));
    }
}
