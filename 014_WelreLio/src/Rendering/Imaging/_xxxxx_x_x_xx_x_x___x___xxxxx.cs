/*
 * Loads images from files, embedded resources or remote URIs, fits them to each request's size,
 * and keeps them in a cache keyed by resource path. QueueLoad puts a request on a work queue,
 * which holds Load as its delegate. Load calls GetOrLoad, which either reuses the cached copy or
 * loads, resizes and optionally tints a new one. Load then resizes the cached entry again if the
 * fitted size has changed, raises ImageLoaded, and removes the request from the pending list. The
 * pending list is shared between the queueing side and Load, so every access to it is made under a
 * lock on the list.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.Rendering.Imaging
{
    /// <summary>
    /// A cached image together with its scaled and original sizes.
    /// </summary>

    public class                 CachedImage<T>
    {
        /// <summary>
        /// The image at its current scaled size, which is not necessarily the size of the source it
        /// was loaded from.
        /// </summary>
        public T                             Image
        {
            get;
            private set;
        }

        public SizeF                         Size
        {
            get;
            private set;
        }

        /// <summary>
        /// The size reported by the loader before any resizing. Fitting is always recomputed from
        /// this size, so repeated resizes never drift from the source.
        /// </summary>
        public SizeF                         OriginalSize
        {
            get;
            private set;
        }

        public int                           BitsPerPixel
        {
            get;
            private set;
        }

        /// <summary>
        /// Estimated byte size. The integer division happens first, so for 32 bpp and 100x50 this
        /// gives 4 * 100 * 50 = 20000. For 24 bpp it gives 3 bytes per pixel, and any value below 8
        /// gives 0.
        /// </summary>
        public int                           ByteCount
        {
            get;
            private set;
        }

        public DateTime?                    LastAccessed
        {
            get;
            set;
        }

        public                              CachedImage(
                                                T                   image,
                                                SizeF               size,
                                                SizeF               originalSize,
                                                int                 bitsPerPixel)
        {
            Image = image;
            Size = size;
            OriginalSize = originalSize;
            BitsPerPixel = bitsPerPixel;

            ByteCount =
                        (int)(bitsPerPixel / 8 *
                                    size.Width *
                                            size.Height);
        }
    }

    /// <summary>
    /// Models used when querying and managing images
    /// </summary>
    public struct               ImageRequest
    {
        /// <summary>
        /// Default-valued instance, with every property at its default.
        /// </summary>
        public static readonly ImageRequest Empty;

        /// <summary>
        /// Delegates to Resource, so it only means as much as the resource reference reports.
        /// </summary>
        public bool                 IsAvailable
        {
            get
            {
                return Resource.IsAvailable;
            }
        }

        public WelreLio.Resources.ResourceReference        Resource
        {
            get;
            set;
        }

        public SizeF                                                          RequestedSize
        {
            get;
            set;
        }

        public System.Guid                                                    Id
        {
            get;
            set;
        }

        public ShapeCollection                                        Shapes
        {
            get;
            set;
        }

        static ImageRequest()
        {
        }
    }

    public class                ImageLoadedEventArgs : EventArgs
    {
        public Guid                  Id
        {
            get;
            set;
        }
    }

    public class                ImageLoadResult<T>
    {
        public T                    Image {get;set;}

        public bool                 Success { get; set; }

        public SizeF                Size { get; set; }

        public int                  BitsPerPixel { get; set; }
    }

    public abstract class        ImageManager<TImage>
                                    :
                                    IImageManager
    {
        /// <summary>
        /// Work queue of requests. It is built in the constructor with Load as its delegate.
        /// </summary>
        private readonly WelreLio.Sys.WorkQueue<ImageRequest> _loadQueue;

        protected abstract ImageLoadResult<TImage> LoadFromStream(Stream stream);

        protected abstract ImageLoadResult<TImage> LoadFromUri(string uri);

        protected abstract ImageLoadResult<TImage> LoadFromFile(string path);

        protected abstract TImage Resize(TImage image, SizeF size);

        protected abstract TImage Tint(TImage image, RenderColor color);

        public abstract RenderColor GetAverageColor(ImageRequest request);

        public abstract RenderColor GetAverageColor(TImage image);

        public event EventHandler<ImageLoadedEventArgs>              ImageLoaded;

        /// <summary>
        /// Completed images keyed by resource path. Both GetOrLoad and Load replace entries here.
        /// </summary>
        private readonly ImageCache<TImage> _cache = new ImageCache<TImage>();

        /// <summary>
        /// Requests that are queued but not yet finished. QueueLoad uses this list to skip
        /// duplicates, and Load removes from it.
        /// </summary>
        private readonly List<ImageRequest>                     _pending = new List<ImageRequest>();

        public                       ImageManager()
        {
            // Load is passed to the queue as its delegate, together with the count 2, so queued
            // requests are handled outside the caller of QueueLoad.
            _loadQueue =
                new WelreLio.Sys.WorkQueue<ImageRequest>(
                                                                                              2,
                                                                                                     Load
                                                                                                        );
        }

        private void                OnImageLoaded(Guid id)
        {
            // The handler is checked for null first, because invoking an event that has no
            // subscribers would throw.
            if(ImageLoaded != null)
                ImageLoaded.Invoke(
                                                this,
                                                new ImageLoadedEventArgs()
                                                {
                                                    Id
                                                    =
                                                        id
                                                }
                );
        }

        public bool                     IsCached(ImageRequest request)
        {
            return _cache.       Contains(
                                        request);
        }

        /// <summary>
        /// Reverses a character XOR. The mask base is the sum of the first four key characters, so
        /// the key needs at least four characters. Each character is XORed with (base + 7*i) % 255,
        /// because % binds tighter than ^. At index 2, for example, the mask is (base + 14) % 255.
        /// </summary>
        private static string        Decode(string value, string key)
        {
            char a = (char)(key[0] +
                                key[1] +
                                    key[2] +
                                        key[3]);

            char[] b = value.ToCharArray();

            for(int i = 0; i < b.Length; i++) b[i] = (char)(b[i] ^ (a + i * 7) % 255);

            return new string(b);
        }

        public TImage            GetImage(ImageRequest request)
        {
            return _cache.GetImage(
                                            request);
        }

        public SizeF                GetSize(ImageRequest request)
        {
            return _cache.GetSize(request);
        }

        public void                 Remove(string path)
        {
            _cache.Remove(
                                            path);
        }

        public void                 QueueLoad(ImageRequest request)
        {
            // ImageRequest is a struct with no Equals override, so Contains compares all fields by
            // value. An identical request that is still pending is therefore not enqueued a second
            // time.
            lock(_pending)

                if(!_pending.Contains(request))
                {
                    _pending.Add(request);

                    _loadQueue.Enqueue(request);
                }
        }

        public void                 Load(ImageRequest request)
        {
            // Null means the source failed to load. The method returns early, without raising the
            // event.
            CachedImage<TImage> MatchedCachedImage =
                        GetOrLoad(request);

            if(MatchedCachedImage == null)
                return;

            // Fits the original size rather than the cached size, so the comparison below reflects
            // what this request wants.
            SizeF aMeasure = 

            ImageSizing.FitToRequest(
                MatchedCachedImage.OriginalSize,
                request.RequestedSize,
                request.Shapes,
                        false);

            // Requested size differs from the cached one
            if(MatchedCachedImage.Size != aMeasure)
            {
                // Logs the old size, the new size and the path before replacing the entry.
                Log.Write(
                    WelreLio.Sys.Logging.LogText.Format(
                        Decode(
                            ",àÿúàÈÆÈ\u0096Ô©ªµ¼À\u0081\u009C\u009A\u0091$p\"d\0SA\u0015Gr7qp$T\u0010]", 
                            "\u0089hÀËJã/\u008Eöp*j"),
                        new object[] {
                            MatchedCachedImage.Size,
                            aMeasure,
                            request.Resource.
                                Path}),
                    84);

                // Scales the cached image, not a fresh load. The original size and bit depth carry
                // over so later fits still start from the source dimensions.
                CachedImage<TImage> ResizedImage =
                    new CachedImage<TImage>(
                        Resize(MatchedCachedImage.Image, aMeasure),
                        aMeasure,
                        MatchedCachedImage.OriginalSize,
                        MatchedCachedImage.BitsPerPixel);

                _cache.Set(
                        request.Resource.
                            Path,

                        ResizedImage);
            }

            // Raised only after the cache holds the final size, so handlers that read GetImage see
            // the resized entry.
            OnImageLoaded(
                request.Id);

            // Removed last, so an identical request cannot be queued again while this one is still
            // being processed.
            lock(_pending)
                _pending.Remove(request);
        }

        /// <summary>
        /// Returns the cached entry when it is at least as wide as the fitted size. Otherwise it
        /// loads from the source, stores the result under the resource path and returns it. On load
        /// failure it returns null.
        /// </summary>
        private CachedImage<TImage>      GetOrLoad(ImageRequest request)
        {
            bool MustLoad = false;

            CachedImage<TImage> MatchedCachedImage =
                        _cache.Find(request);

            if(MatchedCachedImage == null)
            {
                MustLoad = true;
            }
            else
            {
                SizeF aMeasure =
                    ImageSizing.FitToRequest(
                        MatchedCachedImage.OriginalSize,
                        request.RequestedSize,
                        request.Shapes,
                                false);

                // Only a wider target forces a reload, because enlarging the smaller cached copy
                // would lose detail. A narrower target is left for Load to resize from the cache.
                if(aMeasure.Width > MatchedCachedImage.Size.Width)
                    MustLoad = true;
            }

            if(MustLoad)
            {
                ImageLoadResult<TImage> Payload;

                TImage           LoadedImage;

                SizeF            Size;

                SizeF            DipMeasure;

                SizeF            ClampedSize;

                // Chooses the loader by resource kind. Embedded resources are read from the
                // assembly that defines IImageManager, and the stream is disposed once decoding
                // returns. Any other kind throws.
                if(request.Resource.Kind ==
                        WelreLio.Resources.ResourceTypes.SourceKind.File)
                    Payload = LoadFromFile(
                                    request.Resource.
                                        Path);

                else if(request.Resource.Kind ==
                        WelreLio.Resources.ResourceTypes.SourceKind.Embedded)
                    using(Stream ManifestStream =
                            typeof(IImageManager).Assembly.GetManifestResourceStream(request.Resource.Path))
                            Payload = LoadFromStream(ManifestStream);

                else if(request.Resource.Kind ==
                        WelreLio.Resources.ResourceTypes.SourceKind.Remote)
                    Payload = LoadFromUri(
                                    request.Resource.
                                        Path);

                else
                    throw new Exception(
                        Decode("Î\u0086ĐÑ\\2%', #!ċŵ{ÑĳĕĭÜöĵÙÝÚÝć", "O\u009Cà\"O")
                            + "Kind" 
                            + Decode("_éã´", "\u009C\u0016ýÎøa")

                            + "Resource");

                // A failed load is logged with the path. No cache entry is written.
                if(!Payload.Success)
                {
                    Log.Write(
                        WelreLio.Sys.Logging.LogText.Format(
                            Decode("ÎîÿñÁÏ\u0092Í¯ç¢º½\u0087Ê\u0098\u0095a`k5g\u0013W", ""), 
                            new object[]{
                                request.Resource.
                                    Path}),
                        142);
                    return null;
                }

                // By default the image keeps its loaded size. These locals are replaced below only
                // when both the fitted size and the clamped size differ from it.
                LoadedImage = Payload.Image;
                Size = Payload.Size;
                DipMeasure =
                    ImageSizing.        FitToRequest(
                        Payload.Size,

                        request.RequestedSize,
                        request.Shapes,

                        false);

                // Applies a limit of 20000 to the loaded size, for comparison against the fitted
                // size.
                ClampedSize =
                    ImageSizing.Clamp(
                                        Payload.Size,
                                        20000
                                    );

                // Resizes only when both derived sizes differ from the loaded size. If only one
                // differs, the image is stored at its loaded size.
                if(DipMeasure != Payload.Size &&
                    ClampedSize != Payload.Size)
                {
                    // Disambiguate the factored size
                    if(ClampedSize.Width > DipMeasure.Width)
                        Size = ClampedSize;
                    else
                        Size = DipMeasure;

                    // Resizes from the freshly loaded image. The loaded instance is then disposed
                    // when it implements IDisposable, because only the resized copy is kept.
                    LoadedImage =
                        Resize(
                                    Payload.Image,
                                        Size);

                    (Payload.Image as IDisposable)
                        ?.Dispose();
                }

                // Tint dark images
                if(request.Resource.
                    AllowTint)
                    if(GetAverageColor(LoadedImage).

                            Brightness < 64)
                        LoadedImage =
                            Tint(
                                            LoadedImage,
                                            RenderColor.
                                                White);

                // Stores the final size as Size and the loader's size as OriginalSize, which is
                // what later fitting in Load and GetOrLoad relies on.
                MatchedCachedImage =
                    new CachedImage<TImage>(LoadedImage, Size, Payload.Size, Payload.BitsPerPixel);

                _cache.Set(
                        request.Resource.
                            Path,

                        MatchedCachedImage);
            }

            return MatchedCachedImage;
        }

        /// <summary>
        /// Static logger shared by every ImageManager of the same TImage type. It is created when
        /// the type initializes.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.       ILogger                           Log =

                                                WelreLio.Sys.Logging.

                                                    LogManager.
                                                        GetLogger(
                                                Decode("\u009Fº¼¢\u0095\u008F\u009C\u0092*L`xPOGVOm\u0003<98\u000F\u0003\u0013UËäñðûèÍÝÛ¦\u00AD½", "³ßöÓ\x13\x16"));
    }
}
