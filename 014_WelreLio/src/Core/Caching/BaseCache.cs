/*
 * Keeps an in-memory cache of images at several sizes for each source path, under one lock shared
 * by every public method. Add stores an image and trims when the cache reaches its size limit.
 * GetImage and Contains map a request to a target size and look it up. GetImage also stamps the
 * access time that TrimCache later uses to choose what to evict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using CoreFx.System.Helper;
using WelreLio.Imaging;
namespace WelreLio.Core.Caching
{
    public class BaseCache<T>
    {
        /// <summary>
        /// Holds every cached size of one source. MaxSize starts as the original size constrained
        /// to MaxDimension and can grow as larger images are added.
        /// </summary>
        private class CacheEntry { public CoreFx.System.Drawing.SizeF OriginalSize { get; private set; }
            public CoreFx.System.Drawing.SizeF MaxSize { get; set; }
            public Dictionary<CoreFx.System.Drawing.SizeF, CachedImage<T>> Images { get; private set; }
            public CacheEntry(CachedImage<T> image) { OriginalSize = image.OriginalSize;
                // Backslashes become forward slashes in every key, so "a\b.png" and "a/b.png"
                // share one entry.
                MaxSize = SizeHelper.Constrain(image.OriginalSize, MaxDimension); Images = new Dictionary<CoreFx.System.Drawing.SizeF, CachedImage<T>>(); } } private class PathDictionary : Dictionary<string, BaseCache<T>.CacheEntry>
        {
            public bool ContainsKey(string path) { return base.ContainsKey(NormalizePath(path)); }
            public new BaseCache<T>.CacheEntry this[string path] { get { return base[NormalizePath(path)]; }
                set { base[NormalizePath(path)] = value; } }
            public void Add(string path, BaseCache<T>.CacheEntry value) { base.Add(NormalizePath(path), value); }
            public new bool Remove(string path) { return base.Remove(NormalizePath(path)); }
            /// <summary>
            /// A null path is passed through as a null key, which the base Dictionary rejects with
            /// ArgumentNullException.
            /// </summary>
            private string NormalizePath(string path) { if (path == null) { return null; }
                return path.Replace('\\', '/'); } }
        private object _lock = new object();
        private BaseCache<T>.PathDictionary _entries = new BaseCache<T>.PathDictionary();
        public const int MaxDimension = 20000;
        /// <summary>
        /// Reaching 100 MB triggers a trim that aims to bring the total back down to 75 MB.
        /// </summary>
        private const int MaxCacheSizeMb = 100;
        private const int TargetCacheSizeMb = 75;
        private static readonly WelreLio.Common.Logging.ILogger Log = WelreLio
            .Common.Logging.LogManager.GetLogger(Decode("", "º\u0019N¤SÄ\u000B¶"));
        /// <summary>
        /// Only checks whether the image exists, so unlike GetImage it leaves the access time
        /// unchanged.
        /// </summary>
        public bool Contains(ImageRequest request) { lock (_lock) { if (!_entries.ContainsKey(request.Source.Path))
                    { return false; }
                    var entry = _entries[request.Source.Path]; var targetSize = SizeHelper.GetTargetSize(entry.OriginalSize, request.MaxWidth, request.MaxHeight); return entry.Images.ContainsKey(targetSize); } }
        /// <summary>
        /// Each char is XORed with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four chars, so the key needs at least four chars.
        /// </summary>
        private static string Decode(string text, string key) { var seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = text.ToCharArray(); for (var i = 0; i < chars.Length; i++)
            { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); }
            return new string(chars); }
        public void Add(string path, CachedImage<T> image) { lock (_lock)
            { if (!_entries.ContainsKey(path)) { _entries.Add(path, new BaseCache<T>.CacheEntry(image)); }
                // Only the width is compared, so a new image replaces MaxSize just when it is
                // wider.
                var entry = _entries[path]; if (image.Size.Width > entry.MaxSize.Width)
                { entry.MaxSize = image.Size; }
                // An image of a size already stored replaces the old one.
                entry.Images[image.Size] = image; if (GetCacheSizeMb() >= MaxCacheSizeMb)
                { TrimCache(image); Log.Info(WelreLio.Common.Logging.LogFormatter.Format(Decode("\u0099º¿\u0082\u0089Ó\u0099cjxr>UYA]$,av\u0013\u000B\u001CR\u0018ð÷üúäÊÇÐÌÚª´ô\u00A0ÒÓÀÙÎ%p4V`", "°ûq²\u0013ßâí\u0010"), GetCacheSizeMb())); } } }
        /// <summary>
        /// Sums ByteCount over every size of every entry and converts bytes to MB.
        /// </summary>
        private float GetCacheSizeMb() { var totalBytes = 0; foreach (var entry in _entries.Values)
            { foreach (var image in entry.Images.Values) { totalBytes += image.ByteCount; } }
            return totalBytes / 1024f / 1024f; }
        private void TrimCache(CachedImage<T> keep)
        {
            // For example, at 110 MB this aims to free 35 MB. The image just added is excluded so
            // it survives the trim, and entries left with no images stay in the dictionary.
            var bytesToFree = (GetCacheSizeMb() - TargetCacheSizeMb) * 1024f * 1024f; var freedBytes = 0; var candidates = new List<Tuple<DateTime?, int, CoreFx.System.Drawing.SizeF, BaseCache<T>.CacheEntry>>();
            foreach (var entry in _entries.Values)
            { foreach (var image in entry.Images.Values)
                { if (image != keep)
                    { candidates.Add(new Tuple<DateTime?, int, CoreFx.System.Drawing.SizeF, BaseCache<T>.CacheEntry>(image.LastAccessedUtc, image.ByteCount, image.Size, entry)); } } }
            // The first pass evicts images that have never been read, largest first, and stops
            // once enough bytes are freed.
            Log.Info(WelreLio.Common.Logging.LogFormatter.Format(Decode("", "J,Z\u008F0¤Af\u0094·a"), Array.Empty<object>())); foreach (var candidate in candidates.Where(item => !item.Item1.HasValue).OrderByDescending(item => item.Item2))
                { freedBytes += candidate.Item4.Images[candidate.Item3].ByteCount; candidate.Item4.Images.Remove(candidate.Item3); if (freedBytes >= bytesToFree)
                    { return; } }
            Log.Info(WelreLio.Common.Logging.LogFormatter.Format(Decode("", "»\u0011KEX"), GetCacheSizeMb()));
            // The second pass evicts images that have been read, oldest access first, until the
            // target is met or no candidates remain.
            Log.Info(WelreLio.Common.Logging.LogFormatter.Format(Decode("ÎÐÞÔßáà\u009C¢¼\u0083\u008EÒË(&!8", "â\u000CQ^_AZÞ"), Array.Empty<object>())); foreach (var candidate in candidates.Where(item => item.Item1.HasValue).OrderBy(item => item.Item1))
                { freedBytes += candidate.Item4.Images[candidate.Item3].ByteCount; candidate.Item4.Images.Remove(candidate.Item3); if (freedBytes >= bytesToFree)
                    { return; } } }
        /// <summary>
        /// Throws KeyNotFoundException if the path has never been added.
        /// </summary>
        public CoreFx.System.Drawing.SizeF GetTargetSize(ImageRequest request) { lock (_lock)
            { var entries = _entries; var source = request.Source; return SizeHelper.GetTargetSize(entries[source.Path].OriginalSize, request.MaxWidth, request.MaxHeight); } }
        /// <summary>
        /// A hit records the current UTC time, which moves the image later in TrimCache's eviction
        /// order. A miss returns default(T).
        /// </summary>
        public T GetImage(ImageRequest request) { lock (_lock)
            { var entries = _entries; var source = request.Source; if (entries.ContainsKey(source.Path))
                { entries = _entries; source = request.Source; var entry = entries[source.Path]; var targetSize = SizeHelper.GetTargetSize(entry.OriginalSize, request.MaxWidth, request.MaxHeight); if (entry.Images.ContainsKey(targetSize))
                    { var image = entry.Images[targetSize]; image.LastAccessedUtc = new DateTime?(DateTime.UtcNow); return image.Image; } } }
            return default(T); }
        /// <summary>
        /// Tries MaxSize first and falls back to the original size. It returns null if neither is
        /// cached, for example after both were trimmed.
        /// </summary>
        public CachedImage<T> GetLargestImage(ImageRequest request) { lock (_lock)
            { if (_entries.ContainsKey(request.Source.Path))
                { var entry = _entries[request.Source.Path]; if (entry.Images.ContainsKey(entry.MaxSize))
                    { return entry.Images[entry.MaxSize]; }
                    else if (entry.MaxSize != entry.OriginalSize && entry.Images.ContainsKey(entry.OriginalSize))
                    { return entry.Images[entry.OriginalSize]; } } }
            return null; }
        /// <summary>
        /// Drops the entry for the path together with all of its sizes.
        /// </summary>
        public void Remove(string path) { lock (_lock)
            { _entries.Remove(path); } }
    }
}
