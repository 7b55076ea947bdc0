/*
 * Keeps several rendered sizes of each source image in memory, keyed by path and then by exact
 * size, and evicts images once their combined byte count reaches 100 MB. A path goes through a
 * slash-normalizing dictionary to one entry, and lookups derive the wanted size from that entry's
 * original size and the request before probing its size map. Add stores an image and then trims
 * back toward 75 MB. Get stamps an access time that decides eviction order, and GetBestQuality
 * falls back to the largest or original size. Every public member takes the same lock, and the
 * size and eviction helpers run only inside it.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_;
using static WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x;
using static WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x;
using WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x;

namespace WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___
{
    public class ImageCache<T>
    {
        public const int MaxPreviewArea = 20000;
        /// <summary>
        /// Guards _entries and the CachedImage objects in it, including their LastAccess stamps;
        /// each public member holds it for its whole body.
        /// </summary>
        object _syncRoot = new object();

        /// <summary>
        /// Maps path to entry. Keys are stored with backslashes turned into forward slashes, so
        /// both spellings of a path reach the same entry.
        /// </summary>
        PathKeyDictionary _entries = new PathKeyDictionary();
        /// <summary>
        /// Add trims once the total reaches this many megabytes, and ReduceCache frees down to
        /// TargetCacheSizeMb, leaving a 25 MB gap before the next trim.
        /// </summary>
        private const int MaxCacheSizeMb = 100;
        private const int TargetCacheSizeMb = 75;

        /// <summary>
        /// Gets a value indicating whether the cache contains a value for a given key.
        /// </summary>
        /// <param name="request">The cache key.</param>
        /// <returns>true if the value is available; else false.</returns>
        public bool Contains(ImageRequest request)
        {
            lock (_syncRoot)
            {
                // A path that was never added yields false before any size is computed.
                if (!_entries.ContainsKey(request.Source.Location))
                {
                    return false;
                }

                var entry = _entries[request.Source.Location];
                // The size is derived from the stored original size and must equal a stored key
                // exactly; Get derives it the same way, so true here means Get would find the
                // image at that moment.
                var size = WelreLio.Core.Maths.SizeMath.ZoomSize(entry.OriginalSize, request.Size, request.SizeMode, false);
                return entry.Images.ContainsKey(size);
            }
        }

        /// <summary>
        /// Caches the specified object for a given key.
        /// </summary>
        /// <param name="key">The object's key.</param>
        /// <param name="image">The object to be cached.</param>
        public void Add(string key, CachedImage<T> image)
        {
            lock (_syncRoot)
            {
                // The first image for a path creates the entry, and the entry takes its original
                // size from that image.
                if (!_entries.ContainsKey(key))
                {
                    _entries.Add(key, new ImageEntry(image));
                }

                var entry = _entries[key];
                // Only width is compared, so a taller but not wider image never becomes
                // LargestSize.
                if (image.Size.Width > entry.LargestSize.Width)  // only the 'larger' images are tracked
                {
                    entry.LargestSize = image.Size;
                }
                // An image of the same size for the same path replaces the earlier one.
                entry.Images[image.Size] = image;

                // The total already includes the new image, and trimming starts only at 100 MB, so
                // 99.9 MB triggers nothing.
                if (GetCacheSizeMb() >= MaxCacheSizeMb)
                {
                    // Passing the new image keeps it out of the candidates, so the image just
                    // added survives even if it is the biggest.
                    ReduceCache(image);      // we don't count the new object

                    Logger._____x_x___x_xxxxx_x_x_x(__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "Xs}ÆzÏö"), GetCacheSizeMb()), 118);
                }
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the first four
        /// key characters. A key shorter than four characters returns the text unchanged, and
        /// applying it twice with one key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            if (key.Length < 4) return text;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new String(chars);
        }

        /// <summary>
        /// Recomputed on each call by summing ByteCount over every stored image and dividing by
        /// 1024 twice; 52,428,800 bytes gives 50.0.
        /// </summary>
        private float GetCacheSizeMb()
        {
            int totalBytes = 0;
            foreach (var value in _entries.Values)
            {
                foreach (var inner in value.Images.Values)
                {
                    totalBytes += inner.ByteCount;
                }
            }
            return ((totalBytes / 1024f) / 1024f);
        }

        private void ReduceCache(CachedImage<T> excluded)
        {
            // The target is measured against a total that still counts the excluded image; at 110
            // MB this is 35 × 1,048,576 = 36,700,160 bytes.
            float bytesToFree = (GetCacheSizeMb() - TargetCacheSizeMb) * 1024 * 1024;
            int freedBytes = 0;

            // The candidates are copied into a list first, so the removals below change the
            // per-entry dictionaries while only this list is being enumerated.
            var candidates = new List<Tuple<DateTime?, int, SizeF, ImageEntry>>();
            foreach (var outer in _entries.Values)
            {
                foreach (var inner in outer.Images.Values)
                {
                    if (inner != excluded)
                    {
                        candidates.Add(new Tuple<DateTime?, int, SizeF, ImageEntry>(inner.LastAccess, inner.ByteCount, inner.Size, outer));
                    }
                }
            }

            Logger._____x_x___x_xxxxx_x_x_x(__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "µíRºÄ")), 151);

            // First pass: images never read through Get (no LastAccess), biggest first, so few
            // removals free many bytes.
            foreach (var del in candidates.Where(candidate => !candidate.Item1.HasValue).OrderByDescending(candidate => candidate.Item2))
            {
                freedBytes += del.Item4.Images[del.Item3].ByteCount;
                // Only this size is removed; an entry whose Images map becomes empty stays in
                // _entries.
                del.Item4.Images.Remove(del.Item3);

                // Returns as soon as the freed bytes reach the goal, so the second pass runs only
                // if all unread images together free too little.
                if (freedBytes >= bytesToFree)
                {
                    return;
                }
            }

            Logger._____x_x___x_xxxxx_x_x_x(__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "ï'\r¹ò"), GetCacheSizeMb()), 161);
            Logger._____x_x___x_xxxxx_x_x_x(__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "ò\u001E>íÏÃ±bZÒ\u0013ö\r²~\u008BA")), 163);
            // Second pass: images read at least once, least recently read first. If both passes
            // run out, the cache is left above the target.
            foreach (var del in candidates.Where(candidate => candidate.Item1.HasValue).OrderBy(candidate => candidate.Item1))
            {
                freedBytes += del.Item4.Images[del.Item3].ByteCount;
                del.Item4.Images.Remove(del.Item3);

                if (freedBytes >= bytesToFree)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Get image dimension.
        /// </summary>
        public SizeF GetImageSize(ImageRequest request)
        {
            lock (_syncRoot)
            {
                // The indexer throws for a path that was never added, so callers need a prior Add.
                // Unlike Contains and Get, this calls ZoomSize without the fourth argument.
                var entry = _entries[request.Source.Location];
                return WelreLio.Core.Maths.SizeMath.ZoomSize(entry.OriginalSize, request.Size, request.SizeMode);
            }
        }

        /// <summary>
        /// Returns the object from the cache.
        /// </summary>
        /// <param name="request">The object's key.</param>
        public T Get(ImageRequest request)
        {
            lock (_syncRoot)
            {
                if (_entries.ContainsKey(request.Source.Location))
                {
                    var entry = _entries[request.Source.Location];
                    var size = WelreLio.Core.Maths.SizeMath.ZoomSize(entry.OriginalSize, request.Size, request.SizeMode, false);
                    if (entry.Images.ContainsKey(size))
                    {
                        CachedImage<T> image = entry.Images[size];
                        // Stamping the access time moves this image out of the first eviction pass
                        // and into the second, where it is ordered by this time.
                        image.LastAccess = DateTime.UtcNow;
                        return image.Image;
                    }
                }
                // A miss on either the path or the size returns default(T).
                return default(T);
            }
        }


        /// <summary>
        /// returns a better quality version from the cache if available.
        /// returns null if not found.
        /// </summary>
        public CachedImage<T> GetBestQuality(ImageRequest request)
        {
            lock (_syncRoot)
            {
                if (_entries.ContainsKey(request.Source.Location))
                {
                    var entry = _entries[request.Source.Location];
                    // LargestSize is tried first. The original size is tried next, and is skipped
                    // when it equals LargestSize because that lookup has just failed. Neither
                    // lookup updates LastAccess.
                    if (entry.Images.ContainsKey(entry.LargestSize))
                    {
                        return (entry.Images[entry.LargestSize]);
                    }
                    else if (entry.LargestSize != entry.OriginalSize)
                    {
                        if (entry.Images.ContainsKey(entry.OriginalSize))
                        {
                            return (entry.Images[entry.OriginalSize]);
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Removes the object from the cache.
        /// </summary>
        /// <param name="key">The object's key.</param>
        public void Remove(string key)
        {
            lock (_syncRoot)
            {
                // Drops every cached size for the path; an unknown path is ignored.
                _entries.Remove(key);
            }
        }

        /// <summary>
        /// Holds all sizes of one source image. OriginalSize is fixed by the first image added and
        /// is the base for every later size lookup.
        /// </summary>
        private class ImageEntry
        {
            public SizeF OriginalSize { get; private set; }
            public SizeF LargestSize { get; set; }
            public Dictionary<SizeF, CachedImage<T>> Images { get; private set; }

            public ImageEntry(CachedImage<T> image)
            {
                OriginalSize = image.OriginalSize;
                // LargestSize starts at the original size capped to MaxPreviewArea pixels, and Add
                // raises it only when a wider image arrives.
                LargestSize = WelreLio.Core.Maths.SizeMath.LimitArea(image.OriginalSize, MaxPreviewArea);
                Images = new Dictionary<SizeF, CachedImage<T>>();
            }
        }

        /// <summary>
        /// Hides the Dictionary members used here with versions that normalize the key; calls made
        /// through a base Dictionary reference skip normalization.
        /// </summary>
        private class PathKeyDictionary : Dictionary<string, ImageEntry>
        {
            new public bool ContainsKey(string key)
            {
                return base.ContainsKey(NormalizeKey(key));
            }

            new public ImageEntry this[string key]
            {
                get
                {
                    return base[NormalizeKey(key)];
                }
                set
                {
                    base[NormalizeKey(key)] = value;
                }
            }

            new public void Add(string key, ImageEntry value)
            {
                base.Add(NormalizeKey(key), value);
            }

            new public bool Remove(string key)
            {
                return base.Remove(NormalizeKey(key));
            }

            /// <summary>
            /// Turns every backslash into a forward slash, so C:\a\b.png and C:/a/b.png share one
            /// entry; null passes through, and Dictionary then rejects it with
            /// ArgumentNullException.
            /// </summary>
            private string NormalizeKey(string key)
            {
                if (key == null)
                {
                    return null;
                }
                return key.Replace('\\', '/');
            }
        }

        /// <summary>
        /// Static, so each closed ImageCache&lt;T&gt; type has one logger shared by all its
        /// instances.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = GetLogger(Decode("¹\u009C\u009EAxpqq\u0008jFZ2!94-K%\u001E\u001Bæááñ³íÆÓÞ¥\u008A¯»½\u0084\u008F\u0083¼asoFhLXT", ""));
    }
}
