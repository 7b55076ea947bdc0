/*
 * Loads images from URLs, embedded resources or files in queued background work, scales them and
 * keeps them in a cache keyed by source location, while subclasses do the decoding, resizing and
 * color work. RequestImage records a request in a pending list and queues it. The queue calls
 * ProcessRequest, which gets an image through LoadImage, either from the cache or by a fresh load,
 * and resizes it to the size the request asks for. It then raises ImageLoaded with the request id
 * and removes the request from the pending list. Callers read results through IsLoaded, GetImage
 * and GetImageSize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelreLio.Utilities;
using WelreLio.Utilities.Diagnostics;
using WelreLio.Model;
using CoreFx.System.Drawing;
namespace WelreLio.Rendering.Images;
public class CachedImage<T> {
    public T Image { get; private set; }
    public SizeF Size { get; private set; }
    public SizeF OriginalSize { get; private set; }
    public int BitsPerPixel { get; private set; }
    public int MemorySize { get; private set; }
    public DateTime? LastAccess { get; set; }
    /// <summary>
    /// bitsPerPixel / 8 is integer division done first: 32 bpp at 100 by 50 gives 4 * 5000 = 20000,
    /// while 12 bpp truncates to 1 byte per pixel.
    /// </summary>
    public CachedImage(T image, SizeF size, SizeF originalSize, int bitsPerPixel) { Image = image; Size = size; OriginalSize = originalSize; BitsPerPixel = bitsPerPixel; MemorySize = (int)(bitsPerPixel / 8 * size.Width * size.Height); }
}
public struct ImageRequest {
    /// <summary>
    /// The default struct value, whose Source is whatever ImageSource defaults to.
    /// </summary>
    public static readonly ImageRequest Empty;
    public bool IsValid { get { return Source.IsValid; } }
    public ImageSource Source { get; set; }
    public SizeF DesiredSize { get; set; }
    public Guid Id { get; set; }
    public ImageScaling Scaling { get; set; }
}
public class ImageLoadedEventArgs : EventArgs {
    public Guid RequestId { get; set; }
}
public class ImageLoadResult<T> {
    public T Image { get; set; }
    public bool Success { get; set; }
    public SizeF Size { get; set; }
    public int BitsPerPixel { get; set; }
}
public abstract class ImageManagerBase<TImage> : IImageManager {
    private readonly Utilities.WorkQueue<ImageRequest> _loadQueue;
    protected abstract ImageLoadResult<TImage> LoadFromStream(Stream stream);
    protected abstract ImageLoadResult<TImage> LoadFromFile(string path);
    protected abstract ImageLoadResult<TImage> LoadFromUrl(string url);
    protected abstract TImage Resize(TImage image, SizeF size);
    protected abstract TImage ApplyBackground(TImage image, RgbaColor color);
    public abstract RgbaColor GetAverageColor(ImageRequest request);
    public abstract RgbaColor GetAverageColor(TImage image);
    public event EventHandler<ImageLoadedEventArgs> ImageLoaded;
    private readonly ImageCache<TImage> _cache = new ImageCache<TImage>();
    private readonly List<ImageRequest> _pendingRequests = new List<ImageRequest>();
    /// <summary>
    /// Every request taken from the queue is handed to ProcessRequest.
    /// </summary>
    public ImageManagerBase() { _loadQueue = new Utilities.WorkQueue<ImageRequest>(2, ProcessRequest); }
    private void OnImageLoaded(Guid requestId) { if (ImageLoaded != null) { ImageLoaded(this, new ImageLoadedEventArgs { RequestId = requestId }); } }
    public bool IsLoaded(ImageRequest request) { return _cache.Contains(request); }
    public TImage GetImage(ImageRequest request) { return _cache.GetImage(request); }
    public SizeF GetImageSize(ImageRequest request) { return _cache.GetSize(request); }
    public void RemoveImage(string location) { _cache.Remove(location); }
    /// <summary>
    /// The lock plus the Contains check keep an equal request from being queued twice while it is
    /// still pending.
    /// </summary>
    public void RequestImage(ImageRequest request) { lock (_pendingRequests) { if (!_pendingRequests.Contains(request)) { _pendingRequests.Add(request); _loadQueue.Enqueue(request); } } }
    private static string DecodeString(string encoded, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
    public void ProcessRequest(ImageRequest request) {
        CachedImage<TImage> cached = LoadImage(request);
        if (cached == null) { return; }
        // The cached image may have been loaded for a different request, so the size is recomputed
        // for this request and the image is resized and re-cached under the same location when the
        // sizes differ.
        SizeF targetSize = ImageSizing.CalculateSize(cached.OriginalSize, request.DesiredSize, request.Scaling, false);
        if (cached.Size != targetSize) {
            ImageManagerBase<TImage>.Logger.Log(Utilities.Diagnostics.LogFormat.Format(DecodeString("¾\u0096\u0089ksyyy\u0005E^[&-o0/\u000B\u0006R\u0002°ú®áó\u0083Ñ\u0080Å\u009Fî¶æ¦Ë", ""), new object[] { cached.Size, targetSize, request.Source.Location }), 75);
            CachedImage<TImage> resized = new CachedImage<TImage>(Resize(cached.Image, targetSize), targetSize, cached.OriginalSize, cached.BitsPerPixel);
            _cache.Add(request.Source.Location, resized);
        }
        OnImageLoaded(request.Id);
        // Removal comes after the event, so an equal request made during the handlers is still
        // treated as pending and is not queued again.
        lock (_pendingRequests) { _pendingRequests.Remove(request); }
    }
    private CachedImage<TImage> LoadImage(ImageRequest request) {
        bool needsLoad = false;
        CachedImage<TImage> cached = _cache.Get(request);
        if (cached == null) { needsLoad = true; }
        else {
            SizeF targetSize = ImageSizing.CalculateSize(cached.OriginalSize, request.DesiredSize, request.Scaling, false);
            // A cached image is reused unless this request needs a wider image; only width is
            // compared, so a smaller target reuses the larger cached copy.
            if (targetSize.Width > cached.Size.Width) { needsLoad = true; }
        }
        if (needsLoad) {
            ImageLoadResult<TImage> result;
            TImage image;
            SizeF size, scaledSize, limitedSize;
            if (request.Source.Kind == ImageSourceInfo.SourceKind.Url) {
                result = LoadFromUrl(request.Source.Location); }
            else if (request.Source.Kind == ImageSourceInfo.SourceKind.Resource) {
                // Resources are read from the assembly that defines IImageManager, using the
                // location as the resource name.
                using (Stream stream = typeof(IImageManager).Assembly.GetManifestResourceStream(request.Source.Location)) {
                    result = LoadFromStream(stream); } } else if (request.Source.Kind == ImageSourceInfo.SourceKind.File) { result = LoadFromFile(request.Source.Location); } else { throw new Exception(ImageManagerBase<TImage>.DecodeString("\u00A0\u0092lj|}LBJ\u0015", "") + nameof(ImageSource.Kind) + ImageManagerBase<TImage>.DecodeString("×\u0091h-", "©\u0087nX?n5,Ðê") + nameof(ImageRequest.Source)); }
            // A failed load is logged and yields null, which makes ProcessRequest skip both the
            // event and the pending-list removal.
            if (!result.Success) {
                ImageManagerBase<TImage>.Logger.Log(Utilities.Diagnostics.LogFormat.Format(ImageManagerBase<TImage>.DecodeString("", "v\u0017\u0006À1DÕÆÃº&ã"), new object[] { request.Source.Location }), 133);
                return null; }
            image = result.Image;
            size = result.Size;
            scaledSize = ImageSizing.CalculateSize(result.Size, request.DesiredSize, request.Scaling, false);
            limitedSize = ImageSizing.LimitPixels(result.Size, 20_000);
            // A resize happens only when both the requested size and the pixel-limited size differ
            // from the loaded size. The wider of the two wins, so a scaled width of 800 against a
            // limited width of 160 keeps 800.
            if (scaledSize != result.Size && limitedSize != result.Size) {
                if (limitedSize.Width > scaledSize.Width) { size = limitedSize; } else { size = scaledSize; }
                image = Resize(result.Image, size);
                (result.Image as IDisposable)?.Dispose(); }
            if (request.Source.AdjustDarkImages) {
                // Images whose average brightness is below 64 get a white background, and only
                // when the source asks for dark-image adjustment.
                if (GetAverageColor(image).Brightness < 64) { image = ApplyBackground(image, RgbaColor.White); } }
            // The cache entry keeps both the stored size and the size as loaded, so later requests
            // can compute their target from the original dimensions.
            cached = new CachedImage<TImage>(image, size, result.Size, result.BitsPerPixel);
            _cache.Add(request.Source.Location, cached); }
        return cached;
    }
    private static readonly ILogger Logger = LogManager.GetLogger(DecodeString(")ìîÐëÁÎÀ\u009Bû±«¡°¶\u0085\u009EÚ²nkvqqA\u0003}V#.5\u001A?\u000B\r\u0014\u001Fó", ""));
}
