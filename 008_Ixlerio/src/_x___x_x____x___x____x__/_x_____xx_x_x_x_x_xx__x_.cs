/*
 * Keeps a vertical layout for a scrollable list of entries: each slot holds a start position, a
 * size and the measured entry. The layout is filled in around a start index, sized from that
 * partial measurement, and then completed by a background task that measures every entry and moves
 * all positions so entry 0 starts at zero. Registered articles supply the measurements and receive
 * change notifications. Insert and remove events from the owner, plus per-entry recalculation,
 * keep the slot positions, the scroll offset and a per-index cache of element lists in step.
 * _layoutLock, _articlesLock and _elementCacheLock each guard their own state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio._x_x_xxxxx_x____x__xx_x_x_;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Ixlerio.___x_x__xxxxxxx__x__x_x_;
using Ixlerio._x___x_x____x___x____x__._xxx_x_x_x__xx__x_xx_;
using Ixlerio._x___x_x____x___x____x__._xxx_xx__xxxx_x_x_x_x_;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace Ixlerio._x___x_x____x___x____x__
{
    public class _x_____xx_x_x_x_x_xx__x_ : IDisposable
    {
        // ---------------------------------------------------------------
        // PUBLIC PROPERTIES
        // ---------------------------------------------------------------

        public readonly _xx__xx__x_xx__x___x_xx_ ______x_____xx_x_x_x__xx;
        /// <summary>
        /// Set once by the constructor from displayedEntries, like the readonly fields below it;
        /// they never change afterwards.
        /// </summary>
        public readonly int __x_x____xx_x_xx__x_x_;
        public readonly int __x__xxx_xx_xxx_xx__xx_x;
        public readonly bool ___x__x_xx_x____x_x_xxxx;
        public readonly bool ___x_xxxxx___xxx__x;
        public readonly ___x___xx____xxx_x__xx_x ___xx__x__xxxx_xx_x__xx_;
        /// <summary>Helper created when the first article is registered.</summary>
        private   _x__xx_x___x__x_xx____ _rowPool = null;

        /// <summary>The first registered article, or null.</summary>
        internal _xxxxxxx__xxx_x_x_xx_xx __xx__x_____xx__x_x__x => _articles.Count > 0 ? _articles[0] : null;

        /// <summary>The last time the scroll offset was set to a different value.</summary>
        public DateTime __x____x_xx_xxxx_xxxx_xx { get; set; }

        /// <summary>
        /// Backing field for the scroll offset. The reset method sets it directly, so the change
        /// time is not updated in that case.
        /// </summary>
        private float _scrollOffset;
        /// <summary>Scroll offset; setting a new value records the time of the change.</summary>
        public float __xx_x__xxxxx_____x__
        {
            get { return _scrollOffset; }
            set
            {
                // Writes take _layoutLock. Calls made from code that already holds it re-enter the
                // lock, which C# Monitor locks allow on the same thread.
                lock (_layoutLock)
                {
                    // The change time is recorded only when the value really differs, so writing
                    // the same offset again leaves the timestamp unchanged.
                    if (_scrollOffset != value)
                    {
                        _scrollOffset = value;
                        __x____x_xx_xxxx_xxxx_xx = DateTime.UtcNow;
                    }
                }
            }
        }

        /// <summary>
        /// Reverses a character mask. The seed is the sum of the first four key characters, so the
        /// key needs at least four characters. Because % binds tighter than ^, each character is
        /// XORed with (seed + i * 7) % 255, where i is its position. The same call therefore both
        /// masks and unmasks a string.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        // ---------------------------------------------------------------
        // CALCULATED PROPERTIES

        /// <summary>Returns true while at least one article is registered.</summary>
        public bool __xxx____xxx____x__xx_x_ => _articles.Count > 0;

        // ---------------------------------------------------------------

        /// <summary>Returns true while the entry sizes are being cached in the background.</summary>
        public bool _xx______x____x_x___x__x { get; private set; } = false;



        // ---------------------------------------------------------------
        // MEMBER VARIABLES
        // ---------------------------------------------------------------

        internal readonly _x_xx__xx__xx_x___xx_x<string, float> __x___x_x__xxx_xx___xx_x = new _x_xx__xx__xx_x___xx_x<string, float>(10000, 5);
        /// <summary>
        /// Guards _articles. The background task and NotifyArticles take this lock before reading
        /// the first article or looping over the list.
        /// </summary>
        private readonly object _articlesLock = new object();
        private readonly List<_xxxxxxx__xxx_x_x_xx_xx> _articles = new List<_xxxxxxx__xxx_x_x_xx_xx>();

        // Guards the element cache below
        private readonly object _elementCacheLock = new object();

        // Element lists returned for each displayed entry, keyed by local index
        private _x_xx__xx__xx_x___xx_x<int, List<_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>>> _elementCache = new _x_xx__xx__xx_x___xx_x<int, List<_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>>>(1000, 5);
        /// <summary>
        /// Hit and store counters for the element cache. Both are incremented only while
        /// _elementCacheLock is held.
        /// </summary>
        private int _cacheHits;
        private int _cacheStores;


        // Variables and properties related to the scrollable space, internal use only.
        private readonly object _layoutLock = new object();
        /// <summary>
        /// Slot list indexed by entry index. It is rebuilt by the layout method and cleared on
        /// reset.
        /// </summary>
        private List<_x__x__xx_________xx__> _layout = new List<_x__x__xx_________xx__>(new List<_x__x__xx_________xx__>());
        /// <summary>
        /// When false, element-list lookups neither read from nor write to the element cache.
        /// </summary>
        private bool _useElementCache = true;           // determines if element lists get stored in the cache

        // ---------------------------------------------------------------
        // CONSTRUCTORS / DESTRUCTORS
        // ---------------------------------------------------------------

        public _x_____xx_x_x_x_x_xx__x_(_xx__xx__x_xx__x___x_xx_ owner, int displayedEntries, int totalEntries, bool dynamicHeight, bool cacheScrollPosition, ___x___xx____xxx_x__xx_x uiInterface)
        {
            // Keeps the configuration values the other members read later.
            ______x_____xx_x_x_x__xx = owner;
            __x_x____xx_x_xx__x_x_ = displayedEntries;
            __x__xxx_xx_xxx_xx__xx_x = totalEntries;
            ___x__x_xx_x____x_x_xxxx = dynamicHeight;
            ___x_xxxxx___xxx__x = cacheScrollPosition;
            ___xx__x__xxxx_xx_x__xx_ = uiInterface;

            // Clears all cached state before the event handlers are attached, so the first insert
            // or remove event starts from an empty layout.
            _x_x_x__xx___x__x__xxx();
            // Inserts and removals on the owner are routed to the two handlers below. Dispose
            // detaches them again.
            ______x_____xx_x_x_x__xx._x__xx_____xx_x___xx_ += _x___xxxxx_xxx___x_xx_x_;
            ______x_____xx_x_x_x__xx.__xx__x___x___x_xxx_x_x += __xxx_x__xx_xxx____x;
        }

        public void Dispose()
        {
            // Clears the caches, detaches the same two handlers and disposes the row pool only if
            // an article was ever registered.
            _x_x_x__xx___x__x__xxx();
            ______x_____xx_x_x_x__xx._x__xx_____xx_x___xx_ -= _x___xxxxx_xxx___x_xx_x_;
            ______x_____xx_x_x_x__xx.__xx__x___x___x_xxx_x_x -= __xxx_x__xx_xxx____x;
            _rowPool?.Dispose();
        }

        // ---------------------------------------------------------------
        // PUBLIC METHODS
        // ---------------------------------------------------------------


        /// <summary>
        /// Clears the element cache, the cached entry positions, the scroll offset and the string-keyed cache.
        /// </summary>
        public void _x_x_x__xx___x__x__xxx()
        {
            // Each store is cleared under its own lock. Setting _scrollOffset to zero directly
            // makes the gated members treat the layout as not built.
            lock (_elementCacheLock) { _elementCache.___x__xxx_x_xx_x_xx__xxx(); }
            lock (_layoutLock) { _layout.Clear(); _scrollOffset = 0; }
            __x___x_x__xxx_xx___xx_x.___x__xxx_x_xx_x_xx__xxx();
        }

        /// <summary>
        ///   Unregisters an article.
        /// </summary>
        public void ____x_xx_x__x___x____x_x(_xxxxxxx__xxx_x_x_xx_xx article)
        {
            // Removing the last article makes the background sizing loop stop at its next check.
            lock (_articlesLock) { _articles.Remove(article); }
        }

        /// <summary>
        ///   Registers an article and creates the helper on first use.
        /// </summary>
        public void _xx____x__x__xx_x_____x_(_xxxxxxx__xxx_x_x_xx_xx article)
        {
            lock (_articlesLock) { _articles.Add(article); }

            // The row pool is created only once, with the first registration. Methods that use
            // _rowPool need at least one prior registration.
            if (_rowPool == null)
            {
                _rowPool = new _x__xx_x___x__x_xx____(this, ______x_____xx_x_x_x__xx);
            }
        }

        /// <summary>
        ///   Builds the entry positions around the start index, sets the scroll offset and starts caching all entry sizes.
        /// </summary>
        internal void _x____x_xxxxx_____xxx_x_(float startOffset, int startIndex, float scrollOffset)
        {
            // The entry count comes from the owner. Every loop below runs over exactly this many
            // slots.
            int entryCount = ______x_____xx_x_x_x__xx._xxx__x_x__xxx__x_xx_x;
            // fill in entry sizes forward and backward from the start index
            float forwardHeight = 0, backwardHeight = 0; int forwardCount = 0, backwardCount = 0;
            lock (_layoutLock)
            {
                // Entries before the start index get placeholder slots at float.MinValue with no
                // entry. The backward pass can overwrite some of them.
                for (int i = 0; i < startIndex; i++) _layout.Add(new _x__x__xx_________xx__(float.MinValue, null, true));
                float position = startOffset;
                for (int i = startIndex; i < entryCount; i++)
                {
                    // Entries are measured forward only until the measured height reaches the
                    // forward threshold. Every later index gets a float.MaxValue placeholder
                    // instead.
                    if (forwardHeight < _xx_____x_x__x_x_xxx___x._xx_xx_xx_x_xx_x___x____)
                    {
                        _xxxx____x_xxxxx__x__x_x entry = __xx__x_____xx__x_x__x.__xx___xxxx_____xx_x_x__(i);
                        _layout.Add(new _x__x__xx_________xx__(position, entry, false));
                        position += entry._x_x_xx__x__x__xxx__xxxx;
                        forwardHeight += entry._x_x_xx__x__x__xxx__xxxx;
                        forwardCount++;
                    }
                    else _layout.Add(new _x__x__xx_________xx__(float.MaxValue, null, true));
                }
                // The backward pass starts again from startOffset and subtracts each height before
                // storing it, so entry startIndex-1 ends exactly where the start entry begins.
                position = startOffset;
                for (int i = startIndex - 1; i >= 0; i--)
                {
                    if (backwardHeight >= _xx_____x_x__x_x_xxx___x._____xxxx_x__xxxx_xxxxx_) break;
                    _xxxx____x_xxxxx__x__x_x entry = __xx__x_____xx__x_x__x.__xx___xxxx_____xx_x_x__(i);
                    position -= entry._x_x_xx__x__x__xxx__xxxx;
                    _layout[i] = new _x__x__xx_________xx__(position, entry, false);
                    backwardHeight += entry._x_x_xx__x__x__xxx__xxxx;
                    backwardCount++;
                }

                // With no offset given, the total is estimated from the average measured height.
                // For example, 400 units over 4 measured entries gives 100; with 50 entries that
                // is 5000, minus the first article's value, and the first article is then told to
                // refresh.
                if (scrollOffset == 0)
                {
                    // re-center the offset
                    float averageHeight = (forwardHeight + backwardHeight) / (forwardCount + backwardCount);
                    __xx_x__xxxxx_____x__ = (averageHeight * entryCount) - __xx__x_____xx__x_x__x._x____xxx_x_x__x____xx;
                    __xx__x_____xx__x_x__x._xx_xx___xxx_____xx_xxxx();
                }
                else
                    __xx_x__xxxxx_____x__ = scrollOffset;
            }

            // Sizing of every entry continues in the background after this method returns.
            CacheEntrySizesAsync(startOffset, startIndex, scrollOffset);
        }


        /// <summary>
        /// The task is started and not awaited. It holds _layoutLock for the whole loop, so other
        /// layout work waits until it finishes.
        /// </summary>
        private void CacheEntrySizesAsync(float startOffset, int startIndex, float scrollOffset)
        {
            int entryCount = ______x_____xx_x_x_x__xx._xxx__x_x__xxx__x_xx_x;
            // cache all entry sizes
            Task.Run(() =>
            {
                float position = startOffset;
                lock (_layoutLock)
                {
                    // Set inside the lock, so readers see true only once the task owns the layout.
                    _xx______x____x_x___x__x = true;
                    float forwardHeight = 0, backwardHeight = 0;

                    for (int i = 0; i < entryCount; i++)
                    {
                        // Visits every index once, first forward from the start and then backward.
                        // With 10 entries and start 7, the order is 7, 8, 9, then step -1 gives 6,
                        // then 5, and so on down to 0.
                        int step = i;
                        int index = startIndex + step;
                        if (index >= entryCount) { step = -(index - entryCount + 1); index = startIndex + step; }

                        // Stops early when all articles have been unregistered. In that case the
                        // flag below is not cleared and positions are not realigned.
                        if (!__xxx____xxx____x__xx_x_) break;

                        _xxxx____x_xxxxx__x__x_x entry;
                        lock (_articlesLock)
                        {
                            if (__xx__x_____xx__x_x__x == null) break;
                            entry = __xx__x_____xx__x_x__x.__xx___xxxx_____xx_x_x__(index);
                        }

                        // Forward entries are placed at the running position before it advances.
                        // Backward entries first subtract their height, mirroring the first
                        // backward pass.
                        if (step >= 0)
                        {
                            _layout[index] = new _x__x__xx_________xx__(position, entry, false);
                            forwardHeight += entry._x_x_xx__x__x__xxx__xxxx;
                            position = startOffset + forwardHeight;
                        }
                        else
                        {
                            backwardHeight += entry._x_x_xx__x__x__xxx__xxxx;
                            position = startOffset - backwardHeight;
                            _layout[index] = new _x__x__xx_________xx__(position, entry, false);
                        }
                    }

                    if (__xxx____xxx____x__xx_x_)
                    {
                        _xx______x____x_x___x__x = false;
                        // After a full pass the offset becomes the measured total height minus the
                        // first article's value, replacing the earlier estimate.
                        __xx_x__xxxxx_____x__ = forwardHeight + backwardHeight - __xx__x_____xx__x_x__x._x____xxx_x_x__x____xx;
                        if (entryCount > 0)
                        {
                            // Subtracting the first slot's start from every slot moves entry 0 to
                            // position zero. The first article receives the same shift.
                            float shift = -_layout[0]._x__xx__xx_xxxx___xxxx_;       // realigns positions so the first entry starts at zero
                            foreach (_x__x__xx_________xx__ slot in _layout) slot._x__xx__xx_xxxx___xxxx_ += shift;
                            __xx__x_____xx__x_x__x?.__xx_xxxxxx___x___x_xx_(shift);
                        }
                    }
                }
            });
        }

        // recalculates an entry for the renderer
        public void __x___x___xx__xxx__xx(int index)
        {
            // Does nothing until the layout has been built, which is signalled by a nonzero scroll
            // offset.
            if (!_xxxx_x__xx_x___xxx_x__x) return;

            // An index equal to the slot count is treated as a newly appended entry. Only existing
            // entries have a cached element list to drop.
            bool isNew = index >= _layout.Count;
            if (!isNew) lock (_elementCacheLock) { _elementCache.__xxxx__x_xxxxx___x_xx_x(index); }

            float oldHeight = isNew ? 0 : _layout[index]._x____xx__x_xxxx_x__xx_x;
            _xxxx____x_xxxxx__x__x_x entry = __xx__x_____xx__x_x__x.__xx___xxxx_____xx_x_x__(index);
            // The size difference drives everything below. For example, an entry going from 30 to
            // 45 gives a delta of 15, so every later slot and the scroll offset move by 15.
            float delta = entry._x_x_xx__x__x__xxx__xxxx - oldHeight;
            __xx__x_____xx__x_x__x?.___xxx_xxxxx___x_x_xx_xx(index, delta);

            // When the size is unchanged, articles are still told the entry changed, but the
            // layout is not touched.
            if (delta == 0 && !isNew) { NotifyArticles(index, false); return; }
            lock (_layoutLock)
            {
                if (!isNew)
                {
                    // store the updated entry
                    _layout[index]._xxxx__xx_x__x_xx_xx_xx = entry;

                    ShiftPositions(index + 1, delta);  // recalculate entry positions relative to the entry we just altered
                }
                else
                    _layout.Add(new _x__x__xx_________xx__(_layout[index - 1]._x_xxxx_xxx_x_x_xxxxx_xx, entry, false));

                if (delta != 0) __xx_x__xxxxx_____x__ += delta;
            }

            // Articles are notified after _layoutLock is released, and sizeChanged reflects
            // whether the delta was nonzero.
            NotifyArticles(index, delta != 0);
        }

        /// <summary>
        /// offsetChange defaults to zero, and only the removal handler passes a value.
        /// </summary>
        private void NotifyArticles(int index, bool sizeChanged, float offsetChange = 0)
        {
            lock (_articlesLock)
                foreach (_xxxxxxx__xxx_x_x_xx_xx article in _articles) article._xxxxxx_xxx_xxxx___x___x(index, sizeChanged, offsetChange);
        }

        // meant to be called by the renderer, any time some extra caching can be done in the background
        internal void __xxxxx____xx____xx_x_xx()
        {
            // Empties the whole element cache, so the next lookups rebuild their element lists.
            lock (_elementCacheLock) { _elementCache.___x__xxx_x_xx_x_xx__xxx(); }
        }

        /// <summary>
        /// Cached element lists are renumbered first, so keys still match entry indices after the
        /// insertion.
        /// </summary>
        internal void _x___xxxxx_xxx___x_xx_x_(object sender, _x_x____xx_xxx_xx_x__xxx e)
        {
            ShiftCachedRanges(e._xx_xxxxxxxx_x_xx__x__, e.__x__x___xxx____x_x);

            lock (_layoutLock)
            {
                // adopt the new element dimensions
                float position;
                // New slots start at the position of the slot they displace, or at the end of the
                // last slot when appending. They carry no entry until recalculated.
                if (e._xx_xxxxxxxx_x_xx__x__ < _layout.Count)
                    position = _layout[e._xx_xxxxxxxx_x_xx__x__]._x__xx__xx_xxxx___xxxx_;
                else
                    position = _layout[_layout.Count - 1]._x_xxxx_xxx_x_x_xxxxx_xx;

                for (int i = 0; i < e.__x__x___xxx____x_x; i++)
                    _layout.Insert(e._xx_xxxxxxxx_x_xx__x__, new _x__x__xx_________xx__(position, null, false));

                // broadcast the changed size to everything else
                NotifyArticles(e._xx_xxxxxxxx_x_xx__x__, true);
            }
        }
        /// <summary>
        /// Cached lists for the removed range are dropped, and later lists are moved down by the
        /// removed count.
        /// </summary>
        internal void __xxx_x__xx_xxx____x(object sender, _x_x____xx_xxx_xx_x__xxx e)
        {
            ShiftCachedRanges(e._xx_xxxxxxxx_x_xx__x__, -e.__x__x___xxx____x_x);

            lock (_layoutLock)
            {
                // adopt the new element dimensions
                float removedHeight = 0;
                // Heights are summed as a negative amount. For example, removing entries of 20 and
                // 30 gives -50: later slots and the scroll offset move up by 50, and articles
                // receive +50.
                for (int i = 0; i < e.__x__x___xxx____x_x; i++)
                    removedHeight -= _layout[e._xx_xxxxxxxx_x_xx__x__ + i]._x____xx__x_xxxx_x__xx_x;

                for (int i = 0; i < e.__x__x___xxx____x_x; i++)
                    _layout.RemoveAt(e._xx_xxxxxxxx_x_xx__x__);

                // broadcast the changed size to everything else
                ShiftPositions(e._xx_xxxxxxxx_x_xx__x__, removedHeight);
                __xx_x__xxxxx_____x__ += removedHeight;
                NotifyArticles(e._xx_xxxxxxxx_x_xx__x__, true, -removedHeight);
            }
        }

        // --------------------------------------------
        // CUSTOM METHODS
        // --------------------------------------------

        internal int _x____x____x_x_x_xx_xx__(int index) { return !______x_____xx_x_x_x__xx._x__xxx___x___xx____x_x_(index) ? 1 : _rowPool._xxx_____x_x_xx_____(index); }

        /// <summary>
        /// Needs the row pool, so an article must have been registered first.
        /// </summary>
        internal ___________xxxxx_x_x_xxx ____xx__xxx_x__x__xxx(int index) => _rowPool.__xxxx___x_xx_____x_x__x(index);

        /// <summary>
        /// Moves the positions of all entries from the given index on by the given amount.
        /// </summary>
        private void ShiftPositions(int startIndex, float amount)
        {
            // Callers hold _layoutLock when calling this.
            for (int i = startIndex; i < _layout.Count; i++) _layout[i]._x__xx__xx_xxxx___xxxx_ += amount;
        }


        /// <summary>Moves or drops the cached element lists at or after a given local index.</summary>
        private void ShiftCachedRanges(int startIndex, int shift)
        {
            // A zero shift is rejected with an exception.
            if (shift == 0) throw new Exception(DecodeString("²m|ptvB\rP^.=1", "Ã?U£¬Î"));
            lock (_elementCacheLock)
            {
                // Only keys at or after startIndex are affected. Sorting fixes the order used by
                // both branches.
                List<int> keys = _elementCache._xxxx_xxx___x____xxxx_x_().Where(key => key >= startIndex).ToList();
                keys.Sort();
                // Growth is handled from the highest key down, so each move lands on a key already
                // vacated. For example, with start 5 and shift 2, key 7 moves to 9, then 6 to 8,
                // then 5 to 7.
                if (shift > 0)  // offset the locations of the values by shift
                {
                    for (int i = keys.Count - 1; i >= 0; i--)
                    {
                        int key = keys[i];
                        // Each cached element is also told its new index, so the stored lists
                        // agree with their keys.
                        foreach (_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x> elements in _elementCache.__x__xxxxxxxx__x_x_xx__(key)) foreach (object element in elements) ((____xx_x___xxxxx_x___x_x)element)._x___x_xx__x_x_xx__xx_x_(key + shift);
                        _elementCache.____xx__xxxx_x__x_xx_x_x(key, key + shift);
                    }
                    return;
                }
                for (int i = 0; i < keys.Count; i++)
                {
                    int key = keys[i];
                    // With a negative shift, keys in [startIndex, startIndex - shift) belong to
                    // removed entries and are dropped. The rest move down in ascending order. For
                    // example, with start 5 and shift -2, keys 5 and 6 are dropped, 7 becomes 5
                    // and 8 becomes 6.
                    if (key < startIndex - shift) { _elementCache.__xxxx__x_xxxxx___x_xx_x(key); continue; }

                    foreach (_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x> elements in _elementCache.__x__xxxxxxxx__x_x_xx__(key)) foreach (object element in elements) ((____xx_x___xxxxx_x___x_x)element)._x___x_xx__x_x_xx__xx_x_(key + shift);
                    _elementCache.____xx__xxxx_x__x_xx_x_x(key, key + shift);
                }
            }
        }

        /// <summary>
        /// Index 0 always reports position 0 without reading its slot.
        /// </summary>
        internal float ____xxxx_x_xxxxxx_x_x_x_(int index) => index == 0 ? 0 : _layout[index]._x__xx__xx_xxxx___xxxx_;
        internal float __x_x_x_xx_xx____xx___x(int index) => _layout[index]._x____xx__x_xxxx_x__xx_x;
        internal float _x_x_xx_x_xxx_x____xx__(int index) => _layout[index]._x_xxxx_xxx_x_x_xxxxx_xx;

        /// <summary>
        /// A nonzero scroll offset is used as the signal that the layout has been built. Lookups
        /// and recalculation return early while it is zero.
        /// </summary>
        internal bool _xxxx_x__xx_x___xxx_x__x => _scrollOffset != 0;

        /// <summary>
        /// Binary search for the slot containing position. offset is the negated distance into that
        /// slot. For example, with slots at 0, 40 and 80 that are 40 high each, position 50 returns
        /// 1 with offset -10.
        /// </summary>
        internal int _x_xx___x_xxxx_xx_xx_xx_(float position, out float offset, bool unused/*unused for now*/)
        {
            if (!_xxxx_x__xx_x___xxx_x__x) { offset = 0; return 0; }

            int low = 0, last = _layout.Count - 1, high = last;
            while (low <= high)
            {
                int middle = low + (high - low) / 2;
                _x__x__xx_________xx__ slot = _layout[middle];

                if (slot._x__xx__xx_xxxx___xxxx_ <= position && slot._x__xx__xx_xxxx___xxxx_ + slot._x____xx__x_xxxx_x__xx_x > position) { offset = -(position - slot._x__xx__xx_xxxx___xxxx_); return middle; }
                if (slot._x__xx__xx_xxxx___xxxx_ <= position) low = middle + 1;
                else                                          high = middle - 1;
            }
            // When the position lies before every slot, index 0 is returned and offset is
            // positive.
            if (low == 0) { offset = -(position - _layout[0]._x__xx__xx_xxxx___xxxx_); return 0; }

            // When no slot contains the position and it lies past the first slot, the last index
            // is returned with offset measured from that slot's start.
            offset = -(position - _layout[_layout.Count - 1]._x__xx__xx_xxxx___xxxx_); return last;
        }

        /// <summary>
        /// Returns the element lists for an entry, from the cache when present; with cachedOnly set, returns null on a cache miss.
        /// </summary>
        internal List<_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>> __x_xx_____xxx__xxxxx_(int index, bool cachedOnly = false)
        {
            lock (_elementCacheLock)
            {
                int key = index;
                List<_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>> cached;
                // Cache hits return the stored list itself, so callers share it with the cache.
                if (_useElementCache && _elementCache._x______xxxx____x_xxx___(key, out cached)) { _cacheHits++; return cached; }
                if (cachedOnly) return null;

                // When a nested value on the first article equals this index, a second nested
                // value is passed on; otherwise -1 is passed.
                int editIndex = __xx__x_____xx__x_x__x._xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xxx__x_xx__xx______x_x.__x_x_xxx_x_xxxxx__x_xx == index ? __xx__x_____xx__x_x__x._xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xxx__x_xx__xx______x_x.__x__x___xxx_x_____xxx_ : -1;
                List<_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x>> elements = __xx__x_____xx__x_x__x._x____xxx___x_xxxxx_xxx_(index, __xx__x_____xx__x_x__x.__x_x_xx_xx_xx_xxxx_xxxx, editIndex);

                // The list is built and stored while _elementCacheLock is still held, so
                // concurrent lookups for other indices wait.
                if (_useElementCache) { _elementCache.__xxx___x__x___x__xx____(key, elements); _cacheStores++; }
                return elements;
            }
        }

        /// <summary>
        /// Placeholder slots, and slots inserted by the insert handler, return null here until they
        /// are measured.
        /// </summary>
        internal _xxxx____x_xxxxx__x__x_x ___xxxxx____x_x__x_xxx_x(int index) => _layout[index]._xxxx__xx_x__x_xx_xx_xx;

        private static readonly ILogger Log = _xx_x_x__xxx____x_x__.GetLogger(DecodeString("", ".!O»\u0092Q\u0090{m"));
    }
}
