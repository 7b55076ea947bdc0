/*
 * Caches scaled variants of images, grouped per source path, and evicts variants when their summed
 * byte count grows too large. Paths are normalized so backslashes and forward slashes match, and
 * each path maps to one entry holding its original size, its largest known size and a dictionary
 * of variants keyed by exact size. Every public method takes the same lock. Add stores a variant,
 * and once the total reaches 100 MB, Trim removes other variants until usage should be near 75 MB.
 * Get stamps the returned variant with the current UTC time, and Trim uses that stamp to choose
 * which variants to remove first.
 */
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____
{
    using WelreLio._x_xxx__xx_xxx___;

    public class ScaledImageCache<T>
    {
        /// <summary>
        /// Per-path record. OriginalSize and the initial LargestSize come from the first item added
        /// for the path, and later Adds only replace LargestSize when a wider variant arrives.
        /// </summary>
        class ImageEntry
        {
            public SizeF OriginalSize { get; private set; }
            public SizeF LargestSize { get; set; }
            public Dictionary<SizeF, ___x_xx_______x__x__x_xx<T>> Variants { get; private set; }
            public ImageEntry(___x_xx_______x__x__x_xx<T> item)
            {
                OriginalSize = item._xx__xxxx____x_xx__xx_xx;
                LargestSize = _xxxx__xxxx__x_x__x_x_._xxxx____x__x_x_xxxxx__x(item._xx__xxxx____x_xx__xx_xx, MaxDimension);
                Variants = new Dictionary<SizeF, ___x_xx_______x__x__x_xx<T>>();
            }
        }

        /// <summary>
        /// Normalizes keys only when called through this type, because these members hide the base
        /// Dictionary members rather than overriding them. A reference typed as the base Dictionary
        /// would bypass normalization.
        /// </summary>
        class PathDictionary : Dictionary<string, ImageEntry>
        {
            public bool ContainsKey(string path)
            {
                return base.ContainsKey(NormalizeKey(path));
            }

            public ImageEntry this[string path]
            {
                get
                {
                    return base[NormalizeKey(path)];
                }
                set
                {
                    base[NormalizeKey(path)] = value;
                }
            }

            public void Add(string path, ImageEntry value)
            {
                base.Add(NormalizeKey(path), value);
            }

            public bool Remove(string path)
            {
                return base.Remove(NormalizeKey(path));
            }

            string NormalizeKey(string path)
            {
                // A null path stays null, and the base Dictionary then rejects it with
                // ArgumentNullException.
                if (path == null)
                {
                    return null;
                }
                // "a\\b.png" and "a/b.png" therefore share one entry.
                return path.Replace('\\', '/');
            }
        }

        public const int MaxDimension = 20000;
        private const int MaxCacheMegabytes = 100;
        private const int TrimTargetMegabytes = 75;

        readonly object _syncRoot = new object();

        PathDictionary _entries = new PathDictionary();

        public bool Contains(__xxx_x_x_x_x_x_xxxx_x request)
        {
            lock (_syncRoot)
            {
                if (!_entries.ContainsKey(request.__x___x_xxxxx_x__x___x._x__x_xx__x_x_xx_x__xx_))
                {
                    return false;
                }

                var entry = _entries[request.__x___x_xxxxx_x__x___x._x__x_xx__x_x_xx_x__xx_];

                // The target size is computed from the stored original size, not taken from the
                // request, so the variant lookup needs an exact SizeF match with the key used when
                // the variant was added.
                var size = _xxxx__xxxx__x_x__x_x_.__xx_x_x_xxx_xx_xx_xx_x(
                    entry.OriginalSize,
                    request.___x_x_xx_xxx_xx____x___,
                    request.___x___x__xxxxxx__x__,
                    false
                );

                return entry.Variants.ContainsKey(size);
            }
        }

        public void Add(string path, ___x_xx_______x__x__x_xx<T> item)
        {
            lock (_syncRoot)
            {
                // Only the first item for a path creates the entry, so its original size is the
                // one kept for all later requests.
                if (!_entries.ContainsKey(path))
                {
                    _entries.Add(path, new ImageEntry(item));
                }

                var entry = _entries[path];

                // Only width is compared, so a variant that is taller but not wider leaves
                // LargestSize unchanged.
                if (item._xx__x_x__x_x_xx_x.Width > entry.LargestSize.Width)
                {
                    entry.LargestSize = item._xx__x_x__x_x_xx_x;
                }
                
                // A variant with the same size key replaces the earlier one without any check.
                entry.Variants[item._xx__x_x__x_x_xx_x] = item;

                // The check runs after the insert, so the new item counts toward the limit, and
                // Trim is told to spare it.
                if (GetUsedMegabytes() >= MaxCacheMegabytes)
                {
                    Trim(item);
                    Log.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble(" \u001D\u0016\u0019à¬ðûÂÀÊ\u0096Í±¹µ¼\u0084ÉÎ»\u0093s+siPUAMU.+%=3\u001FM\u000FK¸¹¾§½Ø\u008Cþø", ",o\u008E?\u00AD±"), new object[] { GetUsedMegabytes() }), 108);
                }
            }
        }

        /// <summary>
        /// Sums the byte field of every variant in an int and has no lock of its own, so callers
        /// must hold _syncRoot. For example, 104,857,600 bytes gives exactly 100.0.
        /// </summary>
        float GetUsedMegabytes()
        {
            int totalBytes = 0;

            foreach (var entry in _entries.Values)
            {
                foreach (var item in entry.Variants.Values)
                {
                    totalBytes += item._x_xx_x_x_xx___x_xx_x_x;
                }
            }

            return totalBytes / (float)1024 / (float)1024;
        }

        void Trim(___x_xx_______x__x__x_xx<T> keep)
        {
            // For example, at 110 MB used this is 35 * 1,048,576 = 36,700,160 bytes.
            float bytesToFree = (GetUsedMegabytes() - TrimTargetMegabytes) * 1024 * 1024;

            int freedBytes = 0;
            // Candidates are copied into a list first so the Variants dictionaries can be changed
            // inside the removal loops below. Each tuple holds the access stamp, byte count, size
            // key and owning entry.
            var candidates = new List<Tuple<DateTime?, int, SizeF, ImageEntry>>();

            foreach (var entry in _entries.Values)
            {
                foreach (var item in entry.Variants.Values)
                {
                    if (item != keep)
                    {
                        candidates.Add(new Tuple<DateTime?, int, SizeF, ImageEntry>(item._x__x_xxx__xx__x__xx___x, item._x_xx_x_x_xx___x_xx_x_x, item._xx__x_x__x_x_xx_x, entry));
                    }
                }
            }

            Log.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble("", "9ã#\u000CÖôúò"), Array.Empty<object>()), 141);

            // The first pass removes only variants that have never been stamped by Get, largest
            // byte count first, so that as few removals as possible free the needed space.
            foreach (var candidate in candidates.Where(c => c.Item1 == null).OrderByDescending(c => c.Item2))
            {
                freedBytes += candidate.Item4.Variants[candidate.Item3]._x_xx_x_x_xx___x_xx_x_x;
                // Only the variant is removed, and the ImageEntry stays in _entries even when its
                // Variants dictionary becomes empty.
                candidate.Item4.Variants.Remove(candidate.Item3);
                if (freedBytes >= bytesToFree)
                {
                    return;
                }
            }

            Log.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble("", ""), new object[] { GetUsedMegabytes() }), 151);

            Log.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble("", "'ÒpÈ"), Array.Empty<object>()), 153);

            // The second pass continues the same freedBytes total and removes the remaining
            // stamped variants oldest first, because ascending order on the nullable DateTime puts
            // the earliest access first.
            foreach (var candidate in candidates.Where(c => c.Item1 != null).OrderBy(c => c.Item1))
            {
                freedBytes += candidate.Item4.Variants[candidate.Item3]._x_xx_x_x_xx___x_xx_x_x;
                candidate.Item4.Variants.Remove(candidate.Item3);
                if (freedBytes >= bytesToFree)
                {
                    return;
                }
            }
        }

        public SizeF GetScaledSize(__xxx_x_x_x_x_x_xxxx_x request)
        {
            lock (_syncRoot)
            {
                var entries = _entries;

                var source = request.__x___x_xxxxx_x__x___x;

                // Unlike Contains and Get, this does not check for the path first, so the
                // Dictionary indexer throws KeyNotFoundException for a path that was never added
                // or has been removed.
                return _xxxx__xxxx__x_x__x_x_.__xx_x_x_xxx_xx_xx_xx_x(entries[source._x__x_xx__x_x_xx_x__xx_].OriginalSize, request.___x_x_xx_xxx_xx____x___, request.___x___x__xxxxxx__x__, false);
            }
        }

        public T Get(__xxx_x_x_x_x_x_xxxx_x request)
        {
            lock (_syncRoot)
            {
                var entries = _entries;

                var source = request.__x___x_xxxxx_x__x___x;

                if (entries.ContainsKey(source._x__x_xx__x_x_xx_x__xx_))
                {
                    var current = _entries;

                    source = request.__x___x_xxxxx_x__x___x;

                    var entry = current[source._x__x_xx__x_x_xx_x__xx_];

                    var size = _xxxx__xxxx__x_x__x_x_.__xx_x_x_xxx_xx_xx_xx_x(entry.OriginalSize, request.___x_x_xx_xxx_xx____x___, request.___x___x__xxxxxx__x__, false);

                    // A miss here, or an unknown path, falls through to default(T) after the lock
                    // is released.
                    if (entry.Variants.ContainsKey(size))
                    {
                        var item = entry.Variants[size];
                        // This stamp moves the variant out of Trim's first pass and places it by
                        // recency in the second pass.
                        item._x__x_xxx__xx__x__xx___x = new Nullable<DateTime>(DateTime.UtcNow);
                        return item.___xxxx_xx______xx____x;
                    }
                }
            }

            return default(T);
        }

        public ___x_xx_______x__x__x_xx<T> GetLargest(__xxx_x_x_x_x_x_xxxx_x request)
        {
            lock (_syncRoot)
            {
                if (_entries.ContainsKey(request.__x___x_xxxxx_x__x___x._x__x_xx__x_x_xx_x__xx_))
                {
                    var entry = _entries[request.__x___x_xxxxx_x__x___x._x__x_xx__x_x_xx_x__xx_];

                    // LargestSize may have no variant, because it can come from the helper at
                    // entry creation or its variant may have been trimmed. The original size is
                    // then tried as a fallback, and null is returned if neither exists.
                    if (entry.Variants.ContainsKey(entry.LargestSize))
                    {
                        return entry.Variants[entry.LargestSize];
                    }

                    if (entry.LargestSize != entry.OriginalSize && entry.Variants.ContainsKey(entry.OriginalSize))
                    {
                        return entry.Variants[entry.OriginalSize];
                    }
                }
            }

            return null;
        }

        public void Remove(string path)
        {
            lock (_syncRoot)
            {
                // Removes the whole entry with all of its variants. An unknown path is ignored.
                _entries.Remove(path);
            }
        }

        static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four chars, so the key must have at least
            // four characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] array = text.ToCharArray();

            for (int i = 0; i < array.Length; i++)
            {
                // Because % binds tighter than ^, each char is XORed with (seed + 7i) mod 255, so
                // calling this again with the same key restores the input.
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }

            return new string(array);
        }

        /// <summary>
        /// Initialized once per closed generic type. The logger is obtained under a name produced
        /// by Unscramble.
        /// </summary>
        private static readonly ILogger Log = _x___x_xx___x____x_xxx__
            .GetLogger(Unscramble("©miQh@AA\u0018z6*\"1\t\u0004\u001D[5îëöññÁ\u0083ýÖ£®µ\u009A¿\u008B\u008D\u0094\u009FpMqc\u007FvX\\H$", "©ù{Þd\u001FézHTÅî2\u008C"));
    }
}
