/*
 * Tracks per-row pin state for the rows of a CacheContainer and refreshes rows once their
 * staggered delays run out. ExpiringCache keeps one SlotRecord per container row. Pinning a row
 * increments a hold count on every row beneath it in the level hierarchy, and unpinning decrements
 * it. Each row whose count crosses between zero and one is refreshed at once or queued in a
 * pending set that the view's tick handler drains as deadlines pass. Container insert, change,
 * remove and collapse events keep the slot list aligned and drop pins that no longer hold
 * anything. RefCounter is a separate per-key counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace Ixlerio.Caching
{
    public partial class CacheContainer
    {
        private partial class SlotInfo
        {
            /// <summary>
            /// Stores the stage, index and version passed in, without validation.
            /// </summary>
            public SlotInfo(
                CacheContainer.Stage stage,
                int index,
                int version)
            {
                Stage = stage;
                Index = index;
                Version = version;
            }
        }

        enum StateKind
        {
            Idle,
            Loading,
            Loaded,
            Failed,
        }

        enum Level
        {
            Unset,
            Low,
            Medium,
            High,
            Top,
        }

        enum Mode
        {
            None,
            Single,
            Pair,
            Triple,
            Quad,
        }

        enum Stage
        {
            Initial,
            Ready,
            Busy,
            Waiting,
            Done,
            Closed,
        }
    }
    public class ExpiringCache
    {
        class SlotRecord
        {
            /// <summary>
            /// Set only on the row that Pin was called on; descendants are tracked through PinCount
            /// instead.
            /// </summary>
            public bool IsPinnedFlag;

            /// <summary>
            /// Number of pinned ancestors currently holding this row; Unpin never takes it below
            /// zero.
            /// </summary>
            public int PinCount;
            /// <summary>
            /// Deadline after which OnTick refreshes the row; DateTime.MinValue marks an immediate
            /// refresh.
            /// </summary>
            public DateTime ExpiresAt;
        }

        private CacheContainer _container;
        private Ixlerio.IIxlerioWrapperView
            _view;
        private const float BaseFactor = 0.6f;
        private void Subscribe()
        {
            _view.AddTickHandler(OnTick);
        }
        private void OnTick(object sender, EventArgs e)
        {
            // With nothing pending, a tick costs only this check.
            if (_pending.Count == 0)
            {
                return;
            }

            // Expired indexes are removed after the loop, because removing from a HashSet while
            // enumerating it throws InvalidOperationException.
            var expired = new List<int>();
            foreach (var index in _pending)
            {
                if (_slots[index].ExpiresAt < DateTime.UtcNow)
                {
                    expired
                        .Add(index);

                    RefreshSlot(
                        index);
                }
            }

            foreach (var index in expired)
            {
                _pending
                    .Remove(index);
            }
        }
        private void Schedule(
            int index,
            int delayIndex)
        {
            // A zero delay refreshes now and withdraws any earlier pending deadline, so the row is
            // not refreshed again on a later tick.
            if (delayIndex == 0)
            {
                _slots[index].ExpiresAt = DateTime.MinValue;
                RefreshSlot(index);
                if (_pending.Contains(
                    index))
                {
                    _pending.Remove(
                        index);
                }
            }
            else
            {
                var step = delayIndex;
                var factor = GetDelayFactor(step);
                // The delay is 33 ms times the factor. For example, delayIndex 3 gives factor 3,
                // so the row is due in 99 ms.
                _slots[index].ExpiresAt = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * factor);
                if (!_pending.Contains(
                    index))
                {
                    _pending.Add(
                        index);
                }
            }
        }

        /// <summary>
        /// Maps a stagger position onto a roughly logarithmic step count against doubling
        /// thresholds of BaseFactor: 1.2, 2.4, 4.8 and so on up to 153.6. For example, 1 gives 1, 2
        /// gives 2, 5 gives 4, and anything from 154 upward gives 9.
        /// </summary>
        private int GetDelayFactor(
            int value)
        {
            if (value < BaseFactor * 2.0f) { return 1; }
            if (value < BaseFactor * 4.0f) { return 2; }
            if (value < BaseFactor * 8.0f) { return 3; }
            if (value < BaseFactor * 16.0f) { return 4; }
            if (value < BaseFactor * 32.0f) { return 5; }
            if (value < BaseFactor * 64.0f) { return 6; }
            if (value < BaseFactor * 128.0f) { return 7; }
            if (value < BaseFactor * 256.0f) { return 8; }
            return 9;
        }

        /// <summary>
        /// Detaches OnTick from the view when the cache is finalized.
        /// </summary>
        ~ExpiringCache()
        {
            _view.RemoveTickHandler(OnTick);
        }

        private List<SlotRecord> _slots =
            new List<SlotRecord>();
        private HashSet<int> _pending =
            new HashSet<int>();

        public ExpiringCache(
            CacheContainer container,
            Ixlerio.IIxlerioWrapperView view
            )
        {
            _container = container;
            _view = view;

            _container.Inserted += OnInserted;
            _container.Changed += OnChanged;
            _container.Removed += OnRemoved;
            _container.Collapsed += OnCollapsed;
            // Slots are sized to the container before the tick handler is attached, so OnTick
            // never sees an unsized list.
            Rebuild();
            Subscribe();
        }

        /// <summary>
        /// Resets every slot to unpinned and unscheduled, one per current container row.
        /// </summary>
        public void Rebuild()
        {
            _slots.Clear();
            _pending.Clear();
            for (int i = 0; i < _container.ItemCount; i++)
            {
                _slots
                    .Add(new SlotRecord());
            }
        }

        public void DumpPinned()
        {
            {
                int i = 0;
                foreach (var slot in _slots)
                {
                    // Lists rows held by an ancestor, not rows pinned directly.
                    if (slot.PinCount > 0)
                    {
                        Console.WriteLine(Decode("´mov|N\u001D\u000E", "¥Wö\tüÅ¿WJ\u0094cµ\u0014\u001F") + $"{i}");
                    }

                    i++;
                }
            }
        }

        private void RefreshSlot(
            int index)
        {
            // Indexes at or past the container's current row count are skipped.
            if (index < _container.ItemCount)
            {
                _container.Refresh(index, RefreshMode.Normal, new SheetCell(new ColumnIndex()));
            }
        }
        public void Pin(
            int index,
            bool staggered)
        {
            // Only rows with children can be pinned; a repeat pin returns before touching any
            // counts.
            if (_container.HasChildren(index))
            {
                if (_slots[index].IsPinnedFlag)
                {
                    return;
                }
                _slots[index].IsPinnedFlag = true;
                RefreshSlot(
                    index);
                var level = _container.GetLevel(
                    index);
                var delayIndex = 0;
                // Descendants are the rows after index with a deeper level. The walk stops at the
                // first row at the same or a shallower level.
                for (var i = index + 1;
                    i < _container.ItemCount; i++)
                {
                    if (_container.GetLevel(i) <= level)
                    {
                        break;
                    }

                    _slots[i].PinCount += 1;
                    // Only the transition from 0 to 1 schedules a refresh. Rows already held by
                    // another ancestor keep their state.
                    if (_slots[i].PinCount == 1)
                    {
                        Schedule(
                            i,
                            staggered ? delayIndex++ : 0);
                    }
                }
            }
        }
        public void Unpin(
            int index,
            bool staggered)
        {
            _slots[index].IsPinnedFlag = false;

            RefreshSlot(
                index);
            var delayIndex = 0;
            var level = _container.GetLevel(
                index);
            // Walks the descendants of the row, skipping rows nobody holds.
            for (var i = index + 1; i < _slots.Count; i++)
            {
                if (_container.GetLevel(i) <= level)
                {
                    break;
                }
                // Rows with no holds are left at zero and do not consume a stagger position.
                if (_slots[i].PinCount == 0)
                {
                    continue;
                }
                _slots[i].PinCount -= 1;
                // A row is rescheduled only when its last hold is released.
                if (_slots[i].PinCount == 0)
                {
                    Schedule(
                        i,
                        staggered ? delayIndex++ : 0);
                }
            }
        }

        public bool IsPinned(
            int index)
        {
            if (index >= _slots.Count)
            {
                return false;
            }
            return _slots[index].IsPinnedFlag;
        }
        /// <summary>
        /// Reports whether any ancestor holds the row. When checkExpiry is set and the row's
        /// deadline is still in the future, the result is inverted.
        /// </summary>
        public bool IsAvailable(
            int index,
            bool checkExpiry)
        {
            if (index >= _slots.Count)
            {
                return false;
            }
            bool available = _slots[index].PinCount > 0;
            if (checkExpiry && _slots[index].ExpiresAt > DateTime.UtcNow)
            {
                available = !available;
            }
            return available;
        }

        private void OnInserted(object sender, DocumentChangeArgs args)
        {
            var start = args.Index;
            for (var i = 0; i < args.Count; i++)
            {
                _slots
                    .Insert(start, new SlotRecord());
            }
        }
        private void OnChanged(object sender, DocumentChangeArgs args)
        {
            var index = args.Index;
            // When the changed row is held, the nearest earlier row that is pinned but not itself
            // held is unpinned without staggering. Only the first match is affected.
            if (IsAvailable(
                index,
                false))
            {
                for (var i = index - 1;
                    i >= 0; i--)
                {
                    if (IsPinned(i) &&
                        !IsAvailable(i, false))
                    {
                        Unpin(i, false);
                        break;
                    }
                }
            }
        }
        private void OnRemoved(object sender, DocumentChangeArgs args)
        {
            // Pending indexes are cleared rather than shifted before the slot range is removed.
            _pending.Clear();
            _slots.RemoveRange(args.Index, args.Count);
        }
        private void OnCollapsed(object sender, DocumentChangeArgs args)
        {
            // The first condition keeps the index lookup within the list when the collapsed row is
            // last.
            bool nextHeld = args.Index < _slots.Count - 1 &&
                _slots[args.Index + 1].PinCount > 0;

            // A pinned row is released if it has lost its children or if the row after it is no
            // longer held.
            if (_slots[args.Index].IsPinnedFlag &&
                (!_container.HasChildren(
                    args.Index)
                    || !nextHeld))
            {
                Unpin(
                    args.Index, false);
            }
        }

        /// <summary>
        /// Returns true when any descendant of index, found with the same level walk as Pin, falls
        /// within the inclusive range from..to. Pin state is not consulted.
        /// </summary>
        internal bool HasPinnedBetween(int index, int from, int to)
        {
            var level = _container.GetLevel(index);
            for (var i = index + 1; i < _container.ItemCount; i++)
            {
                if (_container.GetLevel(i) <= level)
                {
                    break;
                }
                if (i >= from && i <= to)
                {
                    return true;
                }
            }
            return false;
        }

        static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, so the key must have at least
            // four characters. Each text character is XORed with (seed + 7*i) % 255, which means
            // applying the same key twice restores the input.
            char seed = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(
                    chars[i] ^
                        (seed + i * 0x07) % 0xFF);
            return new String(chars);
        }
    }
    public class RefCounter
    {
        private Dictionary<CacheKey, int> _counts =
            new Dictionary<CacheKey, int>();

        /// <summary>
        /// Unknown keys start at 0. Decrements are applied even at zero, so a count can go
        /// negative.
        /// </summary>
        public void Adjust(CacheUpdate update)
        {
            if (!_counts.ContainsKey(update.Key))
            {
                _counts[update.Key] = 0;
            }

            _counts[update.Key] +=
                update.IsIncrement ?
                1 : -1;
        }
        /// <summary>
        /// A key counts as held only while its count is strictly positive; missing keys are not
        /// held.
        /// </summary>
        public bool IsHeld(CacheKey key)
        {
            return _counts.ContainsKey(key)
                && _counts[key] > 0;
        }
        public void Clear()
        {
            _counts.Clear();
        }
    }
}
