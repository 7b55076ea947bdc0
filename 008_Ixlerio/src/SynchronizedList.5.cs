/*
 * Wraps an existing List<T> as an IList<T> whose members each lock the list's own SyncRoot, so
 * this wrapper and any code locking that same SyncRoot exclude each other. The wrapper keeps no
 * copy, and changes made through it or through the original list affect the same storage.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio {
    [Serializable]
    internal class SynchronizedList<T> : IList<T>, ICollection<T>, IEnumerable<T>, global::System.Collections.IEnumerable {
        private List<T> items;
        
        private object syncRoot;
        
        internal SynchronizedList(List<T> list) {
            items = list;
            // Using the list's SyncRoot rather than a private object lets code that holds the
            // original list lock on the same object as this wrapper.
            syncRoot = ((global::System.Collections.ICollection)list).SyncRoot;
        }
        
        public int Count {
            get {
                lock (syncRoot) {
                    return items.Count;
                }
            }
        }
        
        /// <summary>
        /// Read without locking, because this value does not change as items are added or removed.
        /// </summary>
        public bool IsReadOnly {
            get {
                return ((ICollection<T>)items).IsReadOnly;
            }
        }
        
        public void Add(T item) {
            lock (syncRoot) {
                items.Add(item);
            }
        }
        
        public void Clear() {
            lock (syncRoot) {
                items.Clear();
            }
        }
        
        public bool Contains(T item) {
            lock (syncRoot) {
                return items.Contains(item);
            }
        }
        
        public void CopyTo(T[] array, int arrayIndex) {
            lock (syncRoot) {
                items.CopyTo(array, arrayIndex);
            }
        }
        
        public bool Remove(T item) {
            lock (syncRoot) {
                return items.Remove(item);
            }
        }

        /// <summary>
        /// Only the creation of the enumerator is locked; the iteration that follows runs unlocked,
        /// and a concurrent change makes the List enumerator throw InvalidOperationException on its
        /// next step.
        /// </summary>
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
            lock (syncRoot) {
                return ((global::System.Collections.IEnumerable)items).GetEnumerator();
            }
        }
        
        /// <summary>
        /// Works the same way for the generic enumerator; callers must lock the SyncRoot themselves
        /// to keep other threads out while they iterate.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator() {
            lock (syncRoot) {
                return ((IEnumerable<T>)items).GetEnumerator();
            }
        }
        
        public T this[int index] {
            get {
                lock (syncRoot) {
                    return items[index];
                }
            }
            set {
                lock (syncRoot) {
                    items[index] = value;
                }
            }
        }
        
        public int IndexOf(T item) {
            lock (syncRoot) {
                return items.IndexOf(item);
            }
        }
        
        public void Insert(int index, T item) {
            lock (syncRoot) {
                items.Insert(index, item);
            }
        }
        
        public void RemoveAt(int index) {
            lock (syncRoot) {
                items.RemoveAt(index);
            }
        }
    }
}
