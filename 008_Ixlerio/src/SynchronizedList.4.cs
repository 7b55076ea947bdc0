/*
 * Wraps a caller-supplied List<T> as an IList<T> whose members each lock that list's SyncRoot. The
 * reference is kept rather than copied, so other code that locks the same SyncRoot is serialized
 * with this wrapper. Writes made directly to the original list skip the lock but are still visible
 * here.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections;

namespace Ixlerio
{
    // A custom thread-safe IList wrapper class
    [Serializable]
    internal class SynchronizedList<T> : IList<T>
    {
        private List<T> items = null;
        private object syncRoot = null;

        internal SynchronizedList(List<T> list)
        {
            this.items = list;
            // Reusing the list's own SyncRoot instead of a new object lets holders of the
            // underlying list coordinate with this wrapper.
            this.syncRoot = ((ICollection)list).SyncRoot;
        }

        /// <summary>
        /// Each member is atomic on its own, but a Count read followed by an indexer call can see
        /// the list change in between; sequences need an outer lock on the same root.
        /// </summary>
        public int Count
        {
            get
            {
                lock (syncRoot)
                {
                    return items.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // Left unlocked because it reads no changing state; List<T> reports false here.
                return ((IList<T>)items).IsReadOnly;
            }
        }

        public void Add(T item)
        {
            lock (syncRoot)
            {
                items.Add(item);
            }
        }

        public void Clear()
        {
            lock (syncRoot)
            {
                items.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (syncRoot)
            {
                return items.Contains(item);
            }
        }

        /// <summary>
        /// The copy is made under the lock, so it is a consistent snapshot; bounds errors come from
        /// List&lt;T&gt;.CopyTo.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (syncRoot)
            {
                items.CopyTo(array, arrayIndex);
            }
        }

        public bool Remove(T item)
        {
            lock (syncRoot)
            {
                return items.Remove(item);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Only creating the enumerator is locked. Iterating afterwards is not, so a concurrent
            // write makes MoveNext throw InvalidOperationException unless the caller holds the
            // underlying SyncRoot for the whole loop.
            lock (syncRoot)
            {
                return items.GetEnumerator();
            }
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            lock (syncRoot)
            {
                return ((IEnumerable<T>)items).GetEnumerator();
            }
        }

        public T this[int index]
        {
            get
            {
                lock (syncRoot)
                {
                    // An out-of-range index throws from List<T> inside the lock, and the lock is
                    // still released on the way out.
                    return items[index];
                }
            }
            set
            {
                lock (syncRoot)
                {
                    items[index] = value;
                }
            }
        }

        public int IndexOf(T item)
        {
            lock (syncRoot)
            {
                return items.IndexOf(item);
            }
        }

        public void Insert(int index, T item)
        {
            lock (syncRoot)
            {
                // The index may equal Count, which appends; anything larger throws
                // ArgumentOutOfRangeException.
                items.Insert(index, item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (syncRoot)
            {
                items.RemoveAt(index);
            }
        }
    }
}
