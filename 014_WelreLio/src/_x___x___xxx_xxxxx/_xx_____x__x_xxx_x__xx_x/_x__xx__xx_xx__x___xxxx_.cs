/*
 * Keeps an in-memory cache of values of type T, grouped by source path and keyed within each group
 * by a SizeF, with one lock guarding every public operation. Adding an entry creates its group on
 * first use and tracks the widest size seen. Once the summed byte counts of all entries reach 100
 * MB, it evicts other entries until the total drops toward 75 MB. Lookups turn a request's path,
 * width and height into a size key through a shared helper that uses the group's original size. A
 * hit stamps the entry with the current UTC time, which sets its place in the eviction order.
 */
using CoreFx.System.Drawing;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using System;
using System.Linq;
using System.Collections.Generic;

namespace WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x
{

    public class _x__xx__xx_xx__x___xxxx_<T>
    {
        /// <summary>
        /// Passed with the first entry's size to the helper that sets a new group's initial
        /// LargestSize.
        /// </summary>
        public const Int32 __x_xxxx_xxx_x__x___xx__ = 20000;
        /// <summary>
        /// Compared against the summed size of all entries after each add; reaching it starts a
        /// trim.
        /// </summary>
        const Int32 CleanupThresholdMegabytes = 100;
        /// <summary>
        /// A trim aims to free enough bytes to bring the total down to this many megabytes.
        /// </summary>
        const Int32 CleanupTargetMegabytes = 75;
        static readonly ILogger Logger = __xxxx__xxx__xx____xxx_.GetLogger(Decode("ÊÍÉñÈ\u00A0¡¡ø\u009A\u0096\u008A\u0082\u0091hk|8TIJUP. `\u001C1\u0002\r\u00145\u001EèìóþÐíÑÃß\u0096¸¼¨\u0084", "½\u0014³\u0019çÙ"));

        /// <summary>
        /// Holds all cached sizes for one path. OriginalSize is fixed from the entry that created
        /// the group and is the base for every size-key computation on later requests.
        /// </summary>
        class CacheGroup
        {
            public CacheGroup(_xxxxx__xx______x___xx_x<T> entry)
            {
                this.OriginalSize = entry.__xx_xxxx_xxxxxx__x____;
                this.LargestSize = _xxx_x_xxxx_xxx_x_xxx___.__x______xxx__xxxxx_xx_(entry.__xx_xxxx_xxxxxx__x____, __x_xxxx_xxx_x__x___xx__);
                this.Entries = new Dictionary<SizeF, _xxxxx__xx______x___xx_x<T>>();
            }

            public SizeF OriginalSize { get; private set; }
            public SizeF LargestSize { get; set; }
            public Dictionary<SizeF, _xxxxx__xx______x___xx_x<T>> Entries { get; private set; }
        }

        /// <summary>
        /// Every public member locks on this object, so group and entry changes never interleave
        /// across threads.
        /// </summary>
        readonly Object _syncRoot = new Object();
        PathDictionary _groups = new PathDictionary();

        /// <summary>
        /// Path-keyed dictionary that treats backslashes and forward slashes alike, so "a\b" and
        /// "a/b" reach the same group. Only these hidden members normalize the key; calls made
        /// through a base Dictionary reference or through Values bypass it.
        /// </summary>
        class PathDictionary : Dictionary<String, CacheGroup>
        {
            public new Boolean ContainsKey(String key)
            {
                Reconfig(ref key);
                return base.ContainsKey(key);
            }
            public new CacheGroup this[String key]
            {
                get
                {
                    Reconfig(ref key);
                    return base[key];
                }
                set
                {
                    Reconfig(ref key);
                    base[key] = value;
                }
            }
            public new void Add(String key, CacheGroup value)
            {
                Reconfig(ref key);
                base.Add(key, value);
            }
            public new Boolean Remove(String key)
            {
                Reconfig(ref key);
                return base.Remove(key);
            }

            /// <summary>
            /// Rewrites the caller's key in place. A null key stays null, and the base dictionary
            /// then throws ArgumentNullException.
            /// </summary>
            String Reconfig(ref String key)
            {
                if (key == null) return null;
                return key = key.Replace('\\', '/');
            }
        }

        /// <summary>
        /// True only when the path has a group and that group holds the size key computed for the
        /// requested width and height.
        /// </summary>
        public Boolean _____x__xxxxxxxxx_x__x__(_____x_x_xxxxx_x__xx_x_x request)
        {
            lock (_syncRoot)
            {
                if (!_groups.ContainsKey(request._x_x___xx__x__xxxx___xx.__xxxxx_x___xxx___xx_xxx))
                    return false;

                var group = _groups[request._x_x___xx__x__xxxx___xx.__xxxxx_x___xxx___xx_xxx];
                return group.Entries.ContainsKey(_xxx_x_xxxx_xxx_x_xxx___._xxxx__x_xxx_x_x_x______(group.OriginalSize, request._xx_xx_xxx_xx__x__x__xx_, request._xx____x_x__x_x_xxx__, false));

            }
        }

        /// <summary>
        /// Adds or replaces the entry for its size within the path's group. The first entry for a
        /// path also fixes that group's OriginalSize.
        /// </summary>
        public void ___x__x___x__xx____xxxx_(String path, _xxxxx__xx______x___xx_x<T> entry)
        {
            lock (_syncRoot)
            {
                if (!_groups.ContainsKey(path))
                    _groups.Add(path, new CacheGroup(entry));
                var group = _groups[path];
                if (entry._x_x__x_xxx_x_xx_xx___x_.Width > group.LargestSize.Width)
                    group.LargestSize = entry._x_x__x_xxx_x_xx_xx___x_;
                // An entry with a size already present overwrites the old one and takes over its
                // key.
                group.Entries[entry._x_x__x_xxx_x_xx_xx___x_] = entry;
                var totalMegabytes = GetTotalMegabytes();
                // The trim runs inside the same lock, so no reader sees the cache above the
                // threshold mid-trim.
                if (totalMegabytes >= CleanupThresholdMegabytes)
                {
                    TrimCache(entry);
                    Logger.__xxxx__x_x_x_xxx_x_x_x_(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("\0=69\0L\u0010\u001Bâàê¶íÑÙÕÜ¤éî\u009B³\u0094Ê\u0090\u0088puamuNKE]S?m/kXY^G]ø¬ÞØ", "WÌ}§ù>Üi"), new object[] { GetTotalMegabytes() }));
                }
            }
        }

        /// <summary>
        /// Computes a seed by summing the first four key characters. It then XORs each character
        /// with (seed + 7·i) mod 255. The key must have at least four characters, and applying the
        /// method twice with the same key restores the input.
        /// </summary>
        static String Decode(String text, String key)
        {
            var seed = (Char) (key[0] + key[1] + key[2] + key[3]);
            var s = text.ToCharArray();
            for (int i = 0; i < s.Length; i++) s[i] = (Char) (s[i] ^ ((seed + i * 7) % 255));
            return new String(s);
        }

        /// <summary>
        /// Adds the byte counts of all entries in all groups as an integer, then divides by
        /// 1,048,576 to get megabytes.
        /// </summary>
        private Single GetTotalMegabytes()
        {
            var t = 0;
            foreach (var item in _groups.Values)
                foreach (var entry in item.Entries.Values)
                    t += entry.__xx___xxxx_x____xxx_xxx;
            return t / 1024f / 1024f;
        }

        /// <summary>
        /// Evicts entries other than the one just added, until the freed bytes cover the excess
        /// over the target. Groups left empty stay in the dictionary.
        /// </summary>
        private void TrimCache(_xxxxx__xx______x___xx_x<T> keptEntry)
        {
            // For example, a total of 110 MB gives (110 − 75) × 1,048,576 = 36,700,160 bytes to
            // free.
            var bytesToFree = (GetTotalMegabytes() - CleanupTargetMegabytes) * 1024 * 1024;
            var freedBytes = 0;
            // Each tuple holds the last-read time, the byte count, the size key and the owning
            // group, so an entry can be removed from its group later.
            var candidates = new List<Tuple<DateTime?, Int32, SizeF, CacheGroup>>();
            foreach (var item in _groups.Values)
                foreach (var it in item.Entries.Values)
                    if (it != keptEntry)
                        candidates.Add(new Tuple<DateTime?, Int32, SizeF, CacheGroup>(it.___xxx__x_xxx_xxxxxx_xx, it.__xx___xxxx_x____xxx_xxx,
                                                                                                       it._x_x__x_xxx_x_xx_xx___x_, item));
            Logger.__xxxx__x_x_x_xxx_x_x_x_(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("", "\u009DÆÚó\u000FàÂÂ")));
            // First pass: entries never read (no timestamp) go first, largest byte count first.
            foreach (var itU in candidates.Where(c => !c.Item1.HasValue).OrderByDescending(c => c.Item2))
            {
                freedBytes += itU.Item4.Entries[itU.Item3].__xx___xxxx_x____xxx_xxx;
                itU.Item4.Entries.Remove(itU.Item3);
                // Stops as soon as enough has been freed, so the second pass runs only if the
                // never-read entries were not enough.
                if (freedBytes >= bytesToFree)
                    return;
            }
            Logger.__xxxx__x_x_x_xxx_x_x_x_(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("", "\u00ADdé°+;x\u0088'"), new object[] { GetTotalMegabytes() }));
            Logger.__xxxx__x_x_x_xxx_x_x_x_(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("DnPNU\u0017\u0016\u001682=\u0004H]_Sª¥", "3 ÌóSÂ")));
            // Second pass: entries that have been read, oldest read time first.
            foreach (var it in candidates.Where(c => c.Item1.HasValue).OrderBy(c => c.Item1))
            {
                freedBytes += it.Item4.Entries[it.Item3].__xx___xxxx_x____xxx_xxx;
                it.Item4.Entries.Remove(it.Item3);
                if (freedBytes >= bytesToFree)
                    return;
            }
        }

        /// <summary>
        /// Returns the size key a request maps to in its path's group. It uses the dictionary
        /// indexer, so an unknown path throws KeyNotFoundException.
        /// </summary>
        public SizeF _xx______x_x_xxxx____x_(_____x_x_xxxxx_x__xx_x_x request)
        {
            lock (_syncRoot)
            {
                var groups = _groups;
                var source = request._x_x___xx__x__xxxx___xx;
                var group = groups[source.__xxxxx_x___xxx___xx_xxx];
                var width = request._xx_xx_xxx_xx__x__x__xx_;
                var height = request._xx____x_x__x_x_xxx__;
                return _xxx_x_xxxx_xxx_x_xxx___._xxxx__x_xxx_x_x_x______(group.OriginalSize, width, height, false);
            }
        }

        /// <summary>
        /// Returns the cached value for the request's computed size key and records the read time.
        /// </summary>
        public T __x__xxx___xx__x__x___x(_____x_x_xxxxx_x__xx_x_x request)
        {
            lock (_syncRoot)
            {
                var groups = _groups;
                var source = request._x_x___xx__x__xxxx___xx;
                if (groups.ContainsKey(source.__xxxxx_x___xxx___xx_xxx))
                {
                    var currentGroups = _groups;
                    source = request._x_x___xx__x__xxxx___xx;
                    var group = currentGroups[source.__xxxxx_x___xxx___xx_xxx];
                    var width = request._xx_xx_xxx_xx__x__x__xx_;
                    var height = request._xx____x_x__x_x_xxx__;
                    var t = _xxx_x_xxxx_xxx_x_xxx___._xxxx__x_xxx_x_x_x______(group.OriginalSize, width, height, false);
                    if (group.Entries.ContainsKey(t))
                    {
                        var entry = group.Entries[t];
                        // Setting the timestamp moves this entry out of the first eviction pass
                        // and into the oldest-read ordering.
                        entry.___xxx__x_xxx_xxxxxx_xx = DateTime.UtcNow;
                        return entry.__xx_xxx__xxx_xxxxx_xxx_;
                    }
                }
            }
            // Reached when the path or the computed size is absent, giving the default value of T.
            return default(T);
        }
        /// <summary>
        /// Returns the entry at the group's LargestSize, else the entry at its OriginalSize, else
        /// null when neither exists or the path is unknown.
        /// </summary>
        public _xxxxx__xx______x___xx_x<T> _xxxxx___x__xxx____xx_x(_____x_x_xxxxx_x__xx_x_x request)
        {
            lock (_syncRoot)
            {
                if (_groups.ContainsKey(request._x_x___xx__x__xxxx___xx.__xxxxx_x___xxx___xx_xxx))
                {
                    var group = _groups[request._x_x___xx__x__xxxx___xx.__xxxxx_x___xxx___xx_xxx];
                    if (group.Entries.ContainsKey(group.LargestSize))
                        return group.Entries[group.LargestSize];
                    else if (group.LargestSize != group.OriginalSize && group.Entries.ContainsKey(group.OriginalSize))
                        return group.Entries[group.OriginalSize];
                }
                return null;
            }
        }

        /// <summary>
        /// Drops the whole group for the path with all its sizes. The path is normalized first, and
        /// an unknown path has no effect.
        /// </summary>
        public void ___x___x_x__x_____x__xx(String path)
        {
            lock (_syncRoot)
            {
                _groups.Remove(path);
            }
        }
    }
}
